/*
 * Runs the loading scene between title and game. It reads GlobalData.nextScene and starts an async
 * load held back from activation. When loading reaches its ready point it fades the dark overlay,
 * and only then lets the new scene activate. _sceneLoaded passes the ready signal from the
 * coroutine to Update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class MiddleSceneController : MonoBehaviour {

	[SerializeField]
	private Image imgBackGround; // 背景の画像
	[SerializeField]
	private Image imgOverGround; // 読み込み前に透明度を自由に変更したい。

	private AsyncOperation _async;//読み込みに時間かかるので、DLの方法を工夫したやつ使ってる
	private bool _sceneLoaded;

	private string _nextSceneNm; // シーンの読み込み時の指定をするシーン名

	// Use this for initialization
	void Awake () {

		// Set in Awake so the overlay's starting alpha is in place before the first frame: 0.9 for
		// the title and 0.4 otherwise.
		setOverGroundAlpha();
	}

	void Start () 
	{
		//ガーベージコレクションを強制的に実行し、使用されていないメモリが解放　
		System.GC.Collect();
		//未使用のアセットを解放
		Resources.UnloadUnusedAssets();

		//GlobalDataから、呼ぶシーンの情報を分岐させる
		switch (GlobalData.Instance.nextScene)
		{
			// For SCENE_NONE no case matches and _nextSceneNm stays null.
			case GlobalData.SCENE_TYPE.SCENE_TITLE:
			_nextSceneNm = "TitleScene";
							
				break;
			case GlobalData.SCENE_TYPE.SCENE_MAIN:
				_nextSceneNm = "GameScene";

				break;
		}
		// 非同期読み込み開始
		StartCoroutine (loadScene ());
	}

	void Update ()
	{
		//非同期読み込みが終わったらシーン遷移
		if (_sceneLoaded) 
		{
			_sceneLoaded = false;
			//画像はこの間にfadeOutされる。
			overGroundFade (GlobalData.Instance.nextScene == GlobalData.SCENE_TYPE.SCENE_MAIN);
					
		}
	}

	//リソース不足の時は先行ロードしてシーン遷移するのが良い
	private IEnumerator loadScene(){
		// シーンの読み込み開始
		_async = SceneManager.LoadSceneAsync (_nextSceneNm);
		// シーンの読み込みスキップを有効にする
		_async.allowSceneActivation = false;
		// 進捗の確認
		//　falseの時は、while文で待つ
		while (_async.progress < 0.9f) {
			// With allowSceneActivation false, Unity holds progress at 0.9 until activation is
			// allowed, so this loop ends at 0.9 rather than at 1.
			yield return new WaitForEndOfFrame();
		}

		_sceneLoaded = true;
		//　true時
		yield return _async;
	}

	private void setOverGroundAlpha(){

		//透過設定 ターゲットのマテリアルで外部ファイルのfaderと同じ処理をする。
		//外部ファイルに飛ばしたくないから、一旦直でベタ書き
		if (GlobalData.Instance.nextScene == GlobalData.SCENE_TYPE.SCENE_TITLE) {
			imgOverGround.color = new Color (0F, 0F, 0F, 0.9F);

		} else {
			imgOverGround.color = new Color (0F, 0F, 0F, 0.4F);

		}
	}

	/// <summary>
	/// For example, going to the game the overlay moves from 0.4 to 0.9, and going to the title it
	/// moves from 0.9 to 0.1; both fades are linear over 0.5 s before sceneChange runs.
	/// </summary>
	private void overGroundFade(bool fadeToBlack) {
		Color conversionColor;
		if (fadeToBlack) 
		{
			conversionColor = new Color (0F, 0F, 0F, 0.9F);

		} else {
			conversionColor = new Color (0F, 0F, 0F, 0.1F);

		}

		//遷移の速度・イージング色指定
		float duration = 0.5f;
		DOTween.To(
			() => imgOverGround.color, 
			(Color color) => imgOverGround.color = color, 
			conversionColor, 
			duration
		).SetEase(Ease.Linear).OnComplete(() => sceneChange());

	}

	//画像が変わって、次のシーンに遷移
	private void sceneChange()
	{

		GlobalData.Instance.nextScene = GlobalData.SCENE_TYPE.SCENE_NONE;

		//フェードアウト行を抜けて、先に呼んでおいたシーンに飛ぶ処理
		_async.allowSceneActivation = true;




	}
}
