/*
 * Groups shared helpers: extracting one decimal digit from an int, reading one field of the
 * current local time, opening the store page, and taking a trimmed screenshot for a native share
 * sheet. The share path runs as a coroutine so the screen is read after the frame has rendered.
 * The PNG is written to persistent storage before the share call receives its path.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class CommonUtil : MonoBehaviour {

	public enum DIGIT_TARGET {
		DIGIT_1 = 1,
		DIGIT_10,
		DIGIT_100,
		DIGIT_1000,
		DIGIT_10000,
		DIGIT_100000,
		DIGIT_1000000
	};

	public enum TIME_STAMP {
		TARGET_YEAR = 1,
		TARGET_MONTH,
		TARGET_DAY,
		TARGET_HOUR,
		TARGET_MINUTE,
		TARGET_SEC
	};

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// 指定桁数の値を取得
	/// </summary>
	/// <param name="digit">取得する桁</param>
	/// <param name="val">取得対象の値</param>
	/// <returns>指定桁の値／指定桁なしの場合は-1</returns>
	public int getVal(DIGIT_TARGET digit, int val) {

		int target_digit = -1;

		// 対象の値がマイナスかつ取得対象が一の位でない場合は-1を返す
		if (val < 0 && digit != DIGIT_TARGET.DIGIT_1) {
			return target_digit;
		}
		// Works on the decimal string, counting the wanted digit from the right end. For example,
		// val 4321 with DIGIT_100 takes the character at index 4-3=1, giving 3. A value with fewer
		// digits than the place, such as 7 for DIGIT_10, returns -1. A negative value is allowed
		// only for DIGIT_1, which reads its last character, so -7 gives 7.
		int val_digit = val.ToString().Length;		// 対象の値の桁数


		switch (digit) {
			case DIGIT_TARGET.DIGIT_1:
				target_digit = int.Parse(val.ToString().Substring(val_digit - 1, 1));
				break;
			case DIGIT_TARGET.DIGIT_10:
				if (val_digit >= 2) {
					target_digit = int.Parse(val.ToString().Substring(val_digit - 2, 1));
				}
				break;
			case DIGIT_TARGET.DIGIT_100:
				if (val_digit >= 3) {
					target_digit = int.Parse(val.ToString().Substring(val_digit - 3, 1));
				}
				break;
			case DIGIT_TARGET.DIGIT_1000:
				if (val_digit >= 4) {
					target_digit = int.Parse(val.ToString().Substring(val_digit - 4, 1));
				}
				break;
			case DIGIT_TARGET.DIGIT_10000:
				if (val_digit >= 5) {
					target_digit = int.Parse(val.ToString().Substring(val_digit - 5, 1));
				}
				break;
			case DIGIT_TARGET.DIGIT_100000:
				if (val_digit >= 6) {
					target_digit = int.Parse(val.ToString().Substring(val_digit - 6, 1));
				}
				break;
			case DIGIT_TARGET.DIGIT_1000000:
				if (val_digit >= 7) {
					target_digit = int.Parse(val.ToString().Substring(val_digit - 7, 1));
				}
				break;
		}

		return target_digit;
	}

	/// <summary>
	/// ローカルデータのタイムスタンプを取得
	/// </summary>
	/// <param name="timeStamp">取得する項目</param>
	/// <returns>年／月／日／時／分／秒／エラー（０）</returns>
	public int getLocalTimeStamp(TIME_STAMP timeStamp) {

		int target_value = 0;

		// Each case reads DateTime.Now on its own. A TIME_STAMP value outside the enum returns 0.
		switch (timeStamp) {
			case TIME_STAMP.TARGET_YEAR:
				target_value = System.DateTime.Now.Year;
				break;
			case TIME_STAMP.TARGET_MONTH:
				target_value = System.DateTime.Now.Month;
				break;
			case TIME_STAMP.TARGET_DAY:
				target_value = System.DateTime.Now.Day;
				break;
			case TIME_STAMP.TARGET_HOUR:
				target_value = System.DateTime.Now.Hour;
				break;
			case TIME_STAMP.TARGET_MINUTE:
				target_value = System.DateTime.Now.Minute;
				break;
			case TIME_STAMP.TARGET_SEC:
				target_value = System.DateTime.Now.Second;
				break;
		}


		return target_value;
	}


	/// <summary>
	/// 共有
	/// </summary>
	public void OnShare()
	{

		StartCoroutine( Share() );
	}

	/// <summary>
	/// 共有の実処理
	/// </summary>
	/// <returns>The share.</returns>
	private IEnumerator Share()
	{
		// スクリーンショットを撮る
		Texture2D texture = new Texture2D( Screen.width, Screen.height, TextureFormat.RGB24, true );
		// ReadPixels has to run after rendering of the frame completes, which this yield ensures.
		yield return new WaitForEndOfFrame();
		texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, true);
		texture.Apply();

		// スクリーンショットを画像として保存してパス取得
		string texture_url = Application.persistentDataPath + "/screenSht.png";

		// スクリーンショットに対してトリミングを
		// トリミング場所の指定
		int trimPx = (int)((float)texture.height * 0.16f);

		// Removes trimPx rows in total, half from the bottom and half from the top. For a height
		// of 1000, trimPx is 160 and rows 80 to 919 are kept.
		Color[] pixel = texture.GetPixels(0, trimPx/2, texture.width, texture.height - trimPx);
		Texture2D clipTex = new Texture2D(texture.width, texture.height - trimPx);
		clipTex.SetPixels(pixel);
		clipTex.Apply();
		byte[] bytes = clipTex.EncodeToPNG();

		// 使わなくなった画像を削除する
		Destroy(texture);
		Destroy(clipTex);

		// Any earlier file at the same path is deleted before the new PNG is written.
		if (File.Exists(texture_url))
		{
			File.Delete(texture_url);
		}

		File.WriteAllBytes(texture_url, bytes);

		// シェアするメッセージとURL設定
		string subject = "Bonus determined after only 1 spin!\nJapanese Slots\n" + "#KAKUTEI\n";
		string url = "iOS:https://apps.example/ios"
                       + "\nandroid:https://apps.example/android";

		// シェアする
		SocialConnector.SocialConnector.Share (subject, url, texture_url);
	}

	/// <summary>
	/// スクリーンショットの取得
	/// </summary>
	/// <param name="path"></param>
	private void CaptureScreenshot(string path) {

		// カメラに映った現在画面をキャプチャし、テクスチャ（Texture2D）を作成
		Texture2D orgTex = getScreenCapTexture();

		// トリミング場所の指定
		int trimPx = (int)((float)orgTex.height * 0.16f);

		// Applies the same centred trim as Share, to a capture taken at call time.
		Color[] pixel = orgTex.GetPixels(0, trimPx/2, orgTex.width, orgTex.height - trimPx);
		Texture2D clipTex = new Texture2D(orgTex.width, orgTex.height - trimPx);

		clipTex.SetPixels(pixel);
		clipTex.Apply();

		// スクリーンショット画像をPNGに変換
		byte[] bytes;
		bytes = clipTex.EncodeToPNG();

		// 使わなくなった画像を削除する
		Destroy(orgTex);

		// PNG画像を保存
		File.WriteAllBytes(path, bytes);

	}

	/// <summary>
	/// Reads the full screen into a new RGB24 texture with mipmaps. The caller receives ownership
	/// and destroys it, as CaptureScreenshot does.
	/// </summary>
	private Texture2D getScreenCapTexture() {
		Texture2D tmpTex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
		tmpTex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, true);
		tmpTex.Apply();
		return tmpTex;
	}

    /// <summary>
    /// Hands the store address to the platform through Application.OpenURL.
    /// </summary>
    public void toStorePage()
    {
        string url = string.Empty;
        url = "https://play.google.com/store/apps/details?id=com.example.slotapp";

        Application.OpenURL(url);
    }
}
