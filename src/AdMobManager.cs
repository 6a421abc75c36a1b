using UnityEngine;

using GoogleMobileAds;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

public class AdMobManager : SingletonMonoBehaviour<AdMobManager>
{

	//usetで編集できますよ。
	public string Android_Banner;
	public string Android_Interstitial;
	public string ios_Banner;
	public string ios_Interstitial;

	//AdMob
	public BannerView bannerView;
	InterstitialAd interstitial;
	AdRequest request;

	bool is_close_interstitial = false;

	static AdMobManager instance;
	static bool isAwaked = false;

	void Awake()
	{

		if(this != Instance) {
			Destroy(this);
		}
		else {
			//広告を再生して一秒もたたない時に死ぬと再生されないので終了しないようにする。
			RequestInterstitial();
			RequestBanner();
			//広告の寿命を延ばす
			DontDestroyOnLoad(this.gameObject);

			instance = this;
		}
	}

	void Update()
	{
	}

	// BannerViewを生成して、AdRequestで広告の情報を取得した後、広告を表示
	public void RequestBanner()
	{

#if UNITY_EDITOR

		// ユニット ID
		string unitId = Android_Banner;

#elif UNITY_ANDROID

        string unitId = Android_Banner;

#elif UNITY_IPHONE

        string unitId = ios_Banner;
#endif

		if (instance == true)
		{
			//このインスタンスはある。生成は不要
			Debug.Log("_______バナーインスタンスの生成しない_______");
		}
		else 
		{
			// このインスタンスは無い、生成する必要がある
			Debug.Log("______________バナーインスタンスの生成する______________");

			// バナー表示の宣言
			//                unit id  広告の大きさ(sizeのFullのやつはないらしい)  広告をおく場所
			bannerView = new BannerView(unitId, AdSize.Banner, AdPosition.Bottom);

			// 広告の表示
			AdRequest request = new AdRequest.Builder().Build();
			bannerView.LoadAd(request);

		}
	}



	// BannerView の破棄
	public void destroyBanner()
	{
		if (bannerView != null)
		{
			bannerView.Destroy();
		}
	}


	// InterstitialAd 作成
	public void RequestInterstitial()
	{
#if UNITY_EDITOR

		// ユニット ID
		string unitId = Android_Interstitial;

#elif UNITY_ANDROID

        string unitId = Android_Interstitial;

#elif UNITY_IPHONE

        string unitId = ios_Interstitial;
#endif

		// インタースティシャル の宣言
		//					   unit id
		interstitial = new InterstitialAd(unitId);

		// AdRequest の生成
		AdRequest request = new AdRequest.Builder().Build();

		// 広告の受信に失敗したときにトリガが起動
		this.interstitial.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;

		// 広告が閉じたときにトリガが起動
		interstitial.OnAdClosed += this.HandleAdClosed;

		// 広告が表示されたことでアプリがバックグラウンドに遷移したときにトリガが起動
		this.interstitial.OnAdLeavingApplication += this.HandleInterstitialLeftApplication;

		// 広告のリクエスト
		interstitial.LoadAd(request);
	}

	// ユーザが広告を閉じたときに実行される
	void HandleAdClosed(object sender, System.EventArgs e)
	{
		// インタースティシャル広告を破棄する
		if (interstitial != null)
		{
			interstitial.Destroy();
		}
		// 次に備えて、キャッシュバッファにインタースティシャル広告をリクエストしておく
		RequestInterstitial();
	}

	// 広告の受信に失敗したときに実行される
	void HandleInterstitialFailedToLoad(object sender, System.EventArgs args)
	{
		// インタースティシャル広告を破棄する
		if (interstitial != null)
		{
			interstitial.Destroy();
		}
		// 次に備えて、キャッシュバッファにインタースティシャル広告をリクエストしておく
		RequestInterstitial();
	}

	// 広告が表示されたことでアプリがバックグラウンドに遷移したときに実行される
	void HandleInterstitialLeftApplication(object sender, System.EventArgs args)
	{
		// インタースティシャル広告を破棄する
		if (interstitial != null)
		{
			interstitial.Destroy();
		}
		// 次に備えて、キャッシュバッファにインタースティシャル広告をリクエストしておく
		RequestInterstitial();
	}

	//広告を呼ぶやつ
	public void dispInterstitial()
	{
		// インタースティシャル広告を表示する
		if (this.interstitial.IsLoaded())
		{
			this.interstitial.Show();
		}
	}

	//インタースティシャル広告の準備ができているか
	public bool isStandbyInterstitial()
	{
		return interstitial.IsLoaded();
	}

}
