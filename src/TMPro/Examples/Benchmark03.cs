/*
 * Spawns NumberOfNPC yellow "@" labels when the scene starts. A SpawnType of 0 uses TextMeshPro,
 * and any other value uses a legacy TextMesh drawn with TheFont, so both paths render the same
 * content at the same size.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TMPro.Examples
{
    public class Benchmark03 : MonoBehaviour
    {
        public int SpawnType;
        public int NumberOfNPC = 12;
        public Font TheFont;

        void Awake()
        {

        }

        // Use this for initialization
        void Start()
        {
            // Every object is placed at the origin, so all the labels overlap exactly.
            for (int i = 0; i < NumberOfNPC; i++)
            {
                if (SpawnType == 0) // TMP
                {
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0, 0, 0);

                    TextMeshPro text0 = go.AddComponent<TextMeshPro>();

                    text0.alignment = TextAlignmentOptions.Center;
                    text0.fontSize = 96;
                    text0.text = "@";
                    text0.color = new Color32(255, 255, 0, 255);
                }
                else // TextMesh
                {
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0, 0, 0);

                    TextMesh text1 = go.AddComponent<TextMesh>();
                    // TheFont must be assigned whenever SpawnType is not 0, or this line throws.
                    // The renderer is given the font's material so the glyphs draw from that
                    // font's texture.
                    text1.GetComponent<Renderer>().sharedMaterial = TheFont.material;

                    text1.font = TheFont;
                    text1.anchor = TextAnchor.MiddleCenter;
                    text1.fontSize = 96;
                    text1.color = new Color32(255, 255, 0, 255);

                    text1.text = "@";
                }
            }
        }
    }

}
