/*
 * Holds flags shared across scenes in one instance that survives scene loads, and code sets
 * nextScene before the loading scene reads it. Awake removes a duplicate component, and Start
 * checks a static flag as a second guard.
 */
using UnityEngine;

public class GlobalData : SingletonMonoBehaviour<GlobalData> {
	/// <summary>
	/// データベースファイル名指定
	/// </summary>
	public const string DB_NM = "KKT.sqlite";

	public enum SCENE_TYPE
	{
		SCENE_NONE = 0,//シーン指定なしモード
		SCENE_TITLE = 1, //タイトルシーンモード
		SCENE_MAIN = 2, //メインゲームシーンモード
	};

	private static bool created = false;
	public bool serviceIsOn = true;
	public bool viewMovieAd;
	public bool returnTitleDispInterstitial;
	public bool returnTitleDispPleaseReview;
	public SCENE_TYPE nextScene;

	public bool isDispHeaderAd;


	void Awake()
	{
		if(this != Instance)
		{
			Destroy(this);
			return;
		}
		DontDestroyOnLoad(this.gameObject);
	}

	// Use this for initialization
	void Start () {
		// created is static and stays true across reloads, so any later instance that reaches
		// Start destroys its whole GameObject.
		if (!created) {
			// this is the first instance - make it persist
			DontDestroyOnLoad (this);
			created = true;
		} else {
			// this must be a duplicate from a scene reload - DESTROY!
			Destroy(this.gameObject);
		}
	}

	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// 起動時とタイトル以降のタイミングで分岐の値を初期化する。
	/// 諸々初期化されちゃったら困るものだけ記載する
	/// </summary>
	public void initAllReturnTitleDispContent()
	{
		returnTitleDispInterstitial		= false;
	}


}
