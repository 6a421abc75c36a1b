/*
 * Shows the machine's Settei level as an image when this object starts. It reads LocalData from
 * the scene object named ObjGameSceneManager, maps SETTEI_1 through SETTEI_6 to the PayOutNum1 to
 * PayOutNum6 sprites under Resources/Images/Num/PayOutNum, and assigns the sprite it finds.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultOpenSetteiController : MonoBehaviour
{
    #region SerializeField
    [SerializeField]
    private Image imgResultOpenSetteiNum;
    #endregion


    // Use this for initialization
    private void Start()
    {
        this.dispOpenSetteiNum();
    }

    // Update is called once per frame
    private void Update()
    {

    }


    #region Original Methods
    /// <summary>
    /// OpenSettei結果表示
    /// </summary>
    private void dispOpenSetteiNum()
    {
        // If that object carries no LocalData component, the image is left unchanged.
        LocalData localData = GameObject.Find("ObjGameSceneManager").GetComponent<LocalData>();
        if (null == localData)
        {
            return;
        }
        //読み込むフォルダ
        string dirPath = "Images/Num/PayOutNum/";
        //読み込むファイルのパス
        string imgFilePath = string.Empty;
        switch (localData.dGameEntity.Settei)
        {
            case LocalData.SETTEI.SETTEI_1:
                imgFilePath = dirPath + "PayOutNum1";
                break;
            case LocalData.SETTEI.SETTEI_2:
                imgFilePath = dirPath + "PayOutNum2";
                break;
            case LocalData.SETTEI.SETTEI_3:
                imgFilePath = dirPath + "PayOutNum3";
                break;
            case LocalData.SETTEI.SETTEI_4:
                imgFilePath = dirPath + "PayOutNum4";
                break;
            case LocalData.SETTEI.SETTEI_5:
                imgFilePath = dirPath + "PayOutNum5";
                break;
            case LocalData.SETTEI.SETTEI_6:
                imgFilePath = dirPath + "PayOutNum6";
                break;
        }

        //ファイルが見つかった場合は文字画像で表示
        Sprite imgOpenSetteiNum = Resources.Load<Sprite>(imgFilePath);
        // A failed load returns null, and the image then keeps the sprite it already had.
        if (null != imgOpenSetteiNum)
        {
            this.imgResultOpenSetteiNum.sprite = imgOpenSetteiNum;
        }
    }
    #endregion
}
