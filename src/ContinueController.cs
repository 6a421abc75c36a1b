using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class ContinueController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void tapToPlayMainSE() {
	}

	public void sceneChangeToGameContinue() {
	
		GlobalData globalData = GameObject.Find ("ObjGlobalData").GetComponent<GlobalData>();

		// 選んだコンティニュー次第で、読むデータが異なる場合がある為
		// ここで既にゲームではない場合は、メインにしておく
		globalData.nextScene = GlobalData.SCENE_TYPE.SCENE_MAIN;

		SceneManager.LoadScene("MiddleScene");
	}
}
