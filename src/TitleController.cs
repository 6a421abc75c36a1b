/*
 * Runs the title scene and routes its buttons. In Awake and Start it gets helper components from
 * serialized objects, clears GlobalData.viewMovieAd and builds the title display through
 * TitleDispController. It then opens at most one startup popup, chosen from TitleDataController
 * and GlobalData flags. Button handlers mostly pass work on to MenuController, TitleDispController
 * and CommonUtil. The alert handlers read TitleDispController.dispAlertType to choose the next
 * step. The movie-reward flow plays an ad, then hides the ad button, starts the completion flash
 * and sets viewMovieAd.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;
using DG.Tweening;

public class TitleController : MonoBehaviour
{
    [SerializeField] private Canvas canvas;
    [SerializeField] private GameObject objUtil;
    [SerializeField] private GameObject objWaitGage;

    /// <summary>
    /// Found by name in Awake and read in Start and in the first Update. If no scene object has
    /// that name, it stays null and those GetComponent calls throw a NullReferenceException.
    /// </summary>
    private GameObject _objAdfrMovieUtil;

    private CommonUtil _commonUtil;
    private ServiceCheckUtil _serviceCheckUtil;
    private CheckUtil _checkUtil;
    private AdfurikunMovieRewardUtility _adfrMovieRewardUtil;
    private GameObject _objMovieRewardSrcObject;

    private MenuController _menuCtrl;
    private TitleDispController _titleDispCtrl;
    private TitleDataController _titleDataCtrl;

    [SerializeField] private GameObject pnlMenu;
    [SerializeField] private UnityEngine.UI.Button btnAdMovie;
    [SerializeField] private Image imgAdMovieComp;

    // デバッグ用
    [SerializeField] private TextMeshProUGUI txtDebug1;
    [SerializeField] private TextMeshProUGUI txtDebug2;
    [SerializeField] private TextMeshProUGUI txtDebug3;

    /// <summary>
    /// Grows by one on each Update call, so it counts frames. With the 30 fps target set in Awake,
    /// it rises by about 30 per second.
    /// </summary>
    private int _titleDispMilliSec = 0;

    /// <summary>
    /// Update moves QUIT_WAIT to QUIT and QUIT to END, one step per frame. MAIN and END stay where
    /// they are.
    /// </summary>
    private enum SCENE_STATE
    {
        MAIN,
        QUIT_WAIT,
        QUIT,
        END
    }

    private WaitGageController _waitGageCtrl;

    /// <summary>
    /// Makes the registration block in Update run only on the first frame.
    /// </summary>
    private bool initialized = false;
    private SCENE_STATE sceneState = SCENE_STATE.MAIN;

    void Awake()
    {
        //フレームレート設定
        QualitySettings.vSyncCount = 0;
        // vSyncCount is set to 0 first because Unity ignores targetFrameRate while vSync is on.
        Application.targetFrameRate = 30;

        //マルチタップ不可
        Input.multiTouchEnabled = false;

        //フルスクリーン指定
        Screen.fullScreen = true;

        // All three utilities must be components on the same objUtil object. GetComponent returns
        // null for a missing one, and the later calls on it then fail.
        _commonUtil = objUtil.GetComponent<CommonUtil>();
        _serviceCheckUtil = objUtil.GetComponent<ServiceCheckUtil>();
        _checkUtil = objUtil.GetComponent<CheckUtil>();
        _objAdfrMovieUtil = GameObject.Find("AdfurikunMovieRewardUtility");
    }

    // Start is called before the first frame update
    void Start()
    {
        // Every Awake in the scene has run by now, so TitleDispController has already resolved its
        // own references before initDisp uses them.
        _menuCtrl = pnlMenu.GetComponent<MenuController>();
        _titleDispCtrl = canvas.GetComponent<TitleDispController>();
        _titleDataCtrl = this.gameObject.GetComponent<TitleDataController>();
        _waitGageCtrl = objWaitGage.GetComponent<WaitGageController>();
        _adfrMovieRewardUtil = _objAdfrMovieUtil.GetComponent<AdfurikunMovieRewardUtility>();

        // メンバ初期化
        SingletonMonoBehaviour<GlobalData>.Instance.viewMovieAd = false;

        // タイトル表示初期化
        imgAdMovieComp.gameObject.SetActive(false);
        // initDisp closes the menu and draws the gold and the setting cross marks.
        // dispServiceSetting then picks the on or off sprite for the service button.
        _titleDispCtrl.initDisp();
        _titleDispCtrl.dispServiceSetting(SingletonMonoBehaviour<GlobalData>.Instance.serviceIsOn);

        // 達成状況有無チェック
        if (_titleDataCtrl.checkCompAchievement())
        {
            // Because this is an else-if chain, at most one popup opens: an achievement reward
            // beats the interstitial wait gauge, which beats the review prompt.
            _titleDispCtrl.showCompAchievement(); // 達成状況表示
        }
        else if (SingletonMonoBehaviour<GlobalData>.Instance.returnTitleDispInterstitial) // ゲーム終了画面で表示するインステ存在有無チェック
        {
            dispInterstitialWaitGage(); // インステ広告表示
        }
        else if (SingletonMonoBehaviour<GlobalData>.Instance.returnTitleDispPleaseReview) // ゲーム終了画面から来ており、レビューを促す条件を満たしているか
        {
            _waitGageCtrl.dispWaitGage(WaitGageController.WAIT_TYPE.PLEASE_REVIEW); // レビュー促進表示
        }

        // 動画広告表示有無チェック
        if (_checkUtil.checkDispAdMovieButton())
        {
            // The button shows only if the check allows it and an ad is already prepared at this
            // moment. In this file, only playAdMovieAfter changes the button later.
            btnAdMovie.gameObject.SetActive(_adfrMovieRewardUtil.isPreparedMovieReward());
        }
        else
        {
            btnAdMovie.gameObject.SetActive(false);
        }

        // 広告非表示有無チェック
        if (_serviceCheckUtil.checkCloseAdAll())
        {
            // Hides the banners from both ad providers when the service check says all ads are
            // closed.
            hiddenAdBanner();
        }
    }

    // Update is called once per frame
    void Update()
    {
        _titleDispMilliSec += 1;

        // Runs once, on the first frame after Start. It fetches the reward component again and
        // registers this GameObject as the reward utility's source object.
        if (!initialized)
        {
            initialized = true;
            _adfrMovieRewardUtil = _objAdfrMovieUtil.GetComponent<AdfurikunMovieRewardUtility>();
            _adfrMovieRewardUtil.setMovieRewardSrcObject(this.gameObject);
        }

        switch (sceneState)
        {
            case SCENE_STATE.MAIN:
                //処理分けはなし

                break;
            case SCENE_STATE.QUIT_WAIT:
                sceneState = SCENE_STATE.QUIT;

                break;
            case SCENE_STATE.QUIT:
                sceneState = SCENE_STATE.END;

                break;
            case SCENE_STATE.END:

                break;
        }
    }

    // タイトル遷移時のシーン切替
    public void sceneChangeToMain()
    {
        // シーンチェンジ前にデータアクセスクラスでデータ消す
        DAchievementAccess access = new DAchievementAccess();
        // Every achievement row is deleted before leaving. When the title scene next runs,
        // checkCompAchievement returns true only if new rows were written in between.
        access.deleteDataAll();

        SingletonMonoBehaviour<GlobalData>.Instance.nextScene = GlobalData.SCENE_TYPE.SCENE_MAIN;
        // GlobalData.nextScene is set to SCENE_MAIN just before MiddleScene loads.
        SceneManager.LoadScene("MiddleScene");
    }

    // メニュー閉じる
    private void closeMenu()
    {
        pnlMenu.SetActive(false);
    }

    //メニュー開く
    public void showTitleMenu(MenuController.TITLE_MENU titleMenu)
    {
        // TITLE_MENU values with no case here do nothing.
        switch (titleMenu)
        {
            case MenuController.TITLE_MENU.SERVICE_SHOP:
                _menuCtrl.showServiceShop();

                break;
            case MenuController.TITLE_MENU.ACHIEVEMENT:
                _menuCtrl.showAchievement();

                break;
            case MenuController.TITLE_MENU.HISTORY:
                _menuCtrl.showHistory();

                break;
        }
    }

    // タイトルメニュー閉じる
    public void closeTitleMenu()
    {
        _menuCtrl.closeMenu(true);
    }

    // かいせつ表示
    public void dispKaiseki()
    {
        GameObject kaisekiObj;

        // Loads the prefab from a Resources folder. Instantiate names the clone with a "(Clone)"
        // suffix, so the prefab's name is copied back onto it.
        kaisekiObj = (GameObject)Resources.Load("Prefabs/ObjKaiseki");
        GameObject obj = Instantiate(kaisekiObj);
        obj.name = kaisekiObj.name;

        // Passing false keeps the prefab's local layout under the canvas, and the next line then
        // centres it.
        obj.transform.SetParent(canvas.gameObject.transform, false);
        obj.transform.localPosition = new Vector2(0, 0);
    }

    // アラート「OK」押された時
    public void alertOk()
    {
        _titleDispCtrl.closeAlert();

        // closeAlert only hides the panel and leaves dispAlertType as it was, so the switch still
        // sees the alert that was open. PLEASE_REVIEW moves on to the thank-you alert, and its OK
        // opens the store page. Any other type just closes.
        switch (_titleDispCtrl.dispAlertType)
        {
            case TitleDispController.ALERT_TYPE.PLEASE_REVIEW:
                _titleDispCtrl.showAlert(TitleDispController.ALERT_TYPE.THENAKS_TO_REVIEW);

                break;
            case TitleDispController.ALERT_TYPE.THENAKS_TO_REVIEW:
                // ストアに飛ばす
                _commonUtil.toStorePage();
                _titleDispCtrl.closeAlert();

                break;
        }
    }

    // アラート「はい」押された時
    public void alertYes()
    {
        _titleDispCtrl.closeAlert();

        // For PLEASE_REVIEW this matches alertOk. Every other type only closes, so "Yes" never
        // opens the store page from here.
        switch (_titleDispCtrl.dispAlertType)
        {
            case TitleDispController.ALERT_TYPE.PLEASE_REVIEW:
                _titleDispCtrl.showAlert(TitleDispController.ALERT_TYPE.THENAKS_TO_REVIEW);

                break;
            default:

                break;
        }
    }

    // アラート「いいえ」押された時
    public void alertNo()
    {
        _titleDispCtrl.closeAlert();
    }

    // レビュー促進アラート時
    public void pleaseReviewOk()
    {
        // レビュー表示
        _titleDispCtrl.closeAlert();
        // Closes whatever alert is open, then shows the review prompt, which uses button set B.
        _titleDispCtrl.showAlert(TitleDispController.ALERT_TYPE.PLEASE_REVIEW);
    }

    // サービス設定表示「オンオフ」押された時
    public void changeServiceSetting()
    {
        // オンとオフを切り替える
        SingletonMonoBehaviour<GlobalData>.Instance.serviceIsOn = !SingletonMonoBehaviour<GlobalData>.Instance.serviceIsOn;
        // The button sprite changes at once. The cross marks and the off notice are handled
        // separately in changeServiceSettingAfter.
        _titleDispCtrl.dispServiceSetting(SingletonMonoBehaviour<GlobalData>.Instance.serviceIsOn);
    }

    // サービス設定表示「オンオフ」押されて状況替わった後
    public void changeServiceSettingAfter()
    {
        // Redraws the cross marks for the new state. Turning the service off also shows the
        // SERVICE_OFF alert, while turning it on shows nothing.
        _titleDispCtrl.dispSetteiCloseStatus(SingletonMonoBehaviour<GlobalData>.Instance.serviceIsOn);

        if(!SingletonMonoBehaviour<GlobalData>.Instance.serviceIsOn) // オフになった場合
        {
            // サービスがオフになったと表示
            _titleDispCtrl.showAlert(TitleDispController.ALERT_TYPE.SERVICE_OFF);
        }
    }

    // ゲーム終了画面から戻ったタイミングでインステ広告の待ち時間表示
    public void dispInterstitialWaitGage()
    {
        // Shows the wait gauge set to the interstitial wait type.
        _waitGageCtrl.dispWaitGage(WaitGageController.WAIT_TYPE.AD_INTERSTITIAL);
    }

    // ゲーム終了画面から戻ったタイミングで動画広告の待ち時間表示
    public void dispAdMovieWaitGage()
    {
        // Shows the wait gauge set to the movie-ad wait type.
        _waitGageCtrl.dispWaitGage(WaitGageController.WAIT_TYPE.AD_MOVIE);
    }

    //動画広告再生
    public void playMovieAd()
    {
        // If an ad is prepared, it plays and the completion display runs 0.25 seconds later
        // through a DOTween delayed call. If not, the failure alert shows and the ad is
        // initialized again so that a later tap can succeed.
        if (_adfrMovieRewardUtil.isPreparedMovieReward())
        {
            _adfrMovieRewardUtil.playMovieReward();

            // 少し経ってから視聴後の処理
            DOVirtual.DelayedCall(0.25f, () =>
            {
                playAdMovieAfter();
            });
        }
        else
        {
            // 失敗ですよと表示
            _titleDispCtrl.showAlert(TitleDispController.ALERT_TYPE.AD_MOVIE_FAILED);

            // 動画広告再度初期化
            _adfrMovieRewardUtil.initializeMovieReward();
        }
    }

    /// <summary>
    /// Marks the ad as watched: the button is hidden, the completion image appears and starts its
    /// endless colour cycle, and GlobalData.viewMovieAd becomes true.
    /// </summary>
    private void playAdMovieAfter()
    {
        // ボタン非表示
        btnAdMovie.gameObject.SetActive(false);
        // ＞＞表示
        imgAdMovieComp.gameObject.SetActive(true);
        _titleDispCtrl.adMovieCompFlash();
        // viewMovieAdをTRUE
        SingletonMonoBehaviour<GlobalData>.Instance.viewMovieAd = true;
    }

    // 動画視聴のコールバック
    private void MovieRewardCallback(ArrayList vars)
    {
        // vars must hold at least three items, in the order int, string, string. Fewer items throw
        // an ArgumentOutOfRangeException, and other types throw an InvalidCastException.
        int movieStatus = (int)vars[0]; // 動画広告状態
        string appID = (string)vars[1]; // アプリID
        string userID = (string)vars[2]; // ユーザーID

        // The int status is cast to the utility's ADF_MovieStatus enum. Only finished and failed
        // playback lead to any action.
        switch ((AdfurikunMovieRewardUtility.ADF_MovieStatus)movieStatus)
        {
            case AdfurikunMovieRewardUtility.ADF_MovieStatus.PrepareSuccess: // 準備完了
                break;
            case AdfurikunMovieRewardUtility.ADF_MovieStatus.StartPlaying: // 再生開始
                break;
            case AdfurikunMovieRewardUtility.ADF_MovieStatus.FinishedPlaying: // 再生終了
                // Runs the same completion routine that playMovieAd schedules after its 0.25
                // second delay.
                playAdMovieAfter();
                break;
            case AdfurikunMovieRewardUtility.ADF_MovieStatus.FailedPlaying: // 再生失敗
                // 失敗ですよと表示
                _titleDispCtrl.showAlert(TitleDispController.ALERT_TYPE.AD_MOVIE_FAILED);
                break;
            case AdfurikunMovieRewardUtility.ADF_MovieStatus.AdClose: // 広告クローズ
                break;
            default:
                break;
        }
    }

    // バナー広告非表示
    public void hiddenAdBanner()
    {
        SingletonMonoBehaviour<AdMobManager>.Instance.destroyBanner();
        // Index 0 is the first entry of the banner list. It is marked invisible and then hidden.
        AdfurikunUtility.instance.bannerAd[0].visible = false;
        AdfurikunUtility.instance.hideBannerAd(0);
    }

    //**** デバッグ専用メソッド *******

    // デバッグ用トランザクション別対応処理
    public void debugTran(int debugNo)
    {
        // Debug-only handler. Numbers other than 1 to 3 do nothing.
        switch (debugNo)
        {
            case 1: // ゴールド999999 にする
                _titleDataCtrl.debugGoldMax();
                _titleDispCtrl.dispCurrentGold();
                break;
            case 2: // UA初回起動チェック、ゲーム履歴作成
                SingletonMonoBehaviour<UnityAnalyticsManager>.Instance.sendCustomEvent(UnityAnalyticsManager.EVENT_TYPE.FIRST_GAME_PLAY);

                break;
            case 3: // アラート表示（レビュー促進）
                _titleDispCtrl.showAlert(TitleDispController.ALERT_TYPE.PLEASE_REVIEW);

                break;
        }
    }

    //アラートを表示（デバッグ専用）
    public void showAlert(TitleDispController.ALERT_TYPE alertType)
    {
        _titleDispCtrl.showAlert(alertType);
    }

    //インタースティシャル広告表示（デバッグ専用）
    public void showInterStitial()
    {
        // If an interstitial is ready, it is shown; if not, a new one is requested. The debug text
        // fields report which branch ran.
        if (SingletonMonoBehaviour<AdMobManager>.Instance.isStandbyInterstitial())
        {
            txtDebug1.text = "standby ok interstitial!";
            txtDebug2.text = string.Empty;
            txtDebug3.text = string.Empty;

            SingletonMonoBehaviour<AdMobManager>.Instance.dispInterstitial();
        }
        else
        {
            txtDebug1.text = "not standby interstitial!";
            txtDebug2.text = "let's reload";
            txtDebug3.text = string.Empty;

            SingletonMonoBehaviour<AdMobManager>.Instance.RequestInterstitial();
        }
    }

    //アドフリくん動画表示（デバッグ専用）
    public void showMovieAd()
    {
        // Works like playMovieAd but without the delayed completion step or the failure alert.
        if (_adfrMovieRewardUtil.isPreparedMovieReward())
        {
            _adfrMovieRewardUtil.playMovieReward();
        }
        else
        {
            _adfrMovieRewardUtil.initializeMovieReward();
        }
    }

    //**** デバッグ専用メソッドここまで *******

    //ストアページに飛ばす
    public void toStorePage()
    {
        // Passes the request on to CommonUtil, which alertOk also uses for the same purpose.
        _commonUtil.toStorePage();
    }
}
