/*
 * Draws the title screen: the gold count, the six setting digits and their cross marks, the shared
 * alert panel, the service toggle sprite and the ad-completion flash. TitleController calls these
 * methods. showAlert stores the alert type in dispAlertType, so the button handlers can branch on
 * it after the panel closes. Its data comes from DGameDataAccess, ServiceCheckUtil and
 * GlobalData.serviceIsOn. Awake resolves MenuController and ServiceCheckUtil, so initDisp and
 * dispSetteiCloseStatus depend on Awake having run.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using DG.Tweening;
using UnityEngine.UI;

public class TitleDispController : MonoBehaviour
{
    [SerializeField] private GameObject pnlMenu;
    [SerializeField] private GameObject objUtil;

    [SerializeField] private TextMeshProUGUI txtCurrentGold; //プレイヤが現時点で保持しているゴールド

    // 設定表示
    // 数字
    [SerializeField] private GameObject objSetteiStatus;
    [SerializeField] private Image imgSetteiNum1;
    [SerializeField] private Image imgSetteiNum2;
    [SerializeField] private Image imgSetteiNum3;
    [SerializeField] private Image imgSetteiNum4;
    [SerializeField] private Image imgSetteiNum5;
    [SerializeField] private Image imgSetteiNum6;
    // ばつ印
    [SerializeField] private Image imgSetteiClose1;
    [SerializeField] private Image imgSetteiClose2;
    [SerializeField] private Image imgSetteiClose3;
    [SerializeField] private Image imgSetteiClose4;
    [SerializeField] private Image imgSetteiClose5;
    [SerializeField] private Image imgSetteiClose6;

    // アラートパネル
    [SerializeField] private GameObject pnlAlert;
    [SerializeField] private TextMeshProUGUI txtAlert;
    [SerializeField] private GameObject objAlertButtonA;
    [SerializeField] private GameObject objAlertButtonB;

    // レビュー促進アナウンス
    [SerializeField] private Image imgReviewAnnounce;
    // サービス設定、動画広告関係
    [SerializeField] private Button btnServiceSetting;
    [SerializeField] private Image imgAdMovieComp;

    private MenuController _menuCtrl;
    private ServiceCheckUtil _serviceCheckUtil;

    [SerializeField] private Sprite sprtServiceOn;
    [SerializeField] private Sprite sprtServiceOff;
    [SerializeField] private Sprite sprtAlertReviewPlease;
    [SerializeField] private Sprite sprtAlertReviewThnks;

    //**** 各種enum ****
    // アラートタイプ
    public enum ALERT_TYPE
    {
        NONE,
        SERVICE_NOT_ENOUGH_GOLD,
        SERVICE_SOLD_OUT,
        PLEASE_REVIEW,
        THENAKS_TO_REVIEW,
        AD_HIDDEN_COMP,
        SERVICE_OFF,
        AD_MOVIE_FAILED
    }
    /// <summary>
    /// The last type passed to showAlert. closeAlert does not clear it.
    /// </summary>
    public ALERT_TYPE dispAlertType;

    // アラートボタンタイプ
    public enum ALERT_BUTTON_TYPE
    {
        NONE,
        A,
        B
    }
    //**** enum ここまで ****

    void Awake()
    {
        _menuCtrl = pnlMenu.GetComponent<MenuController>();
        _serviceCheckUtil = objUtil.GetComponent<ServiceCheckUtil>();
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    //タイトル表示初期化
    public void initDisp()
    {
        _menuCtrl.closeMenu(false); // タイトルメニュー（タイトルメニュー）

        dispCurrentGold(); //画面左上にゴールド表示
        dispSetteiCloseStatus(SingletonMonoBehaviour<GlobalData>.Instance.serviceIsOn); // 設定表示（ばつ印の表示、非表示）
    }

    //所持ゴールド表示
    public void dispCurrentGold()
    {
        // プレイヤの所持ゴールドを画面左上から表示
        DGameDataAccess access = new DGameDataAccess();
        // Reads the game row with key 1. With no row, the gold shows as "0".
        List<DGameEntity> dataList = access.selectData(DGameDataAccess.SELECT_PATERN.D_GAME_SELECT_BY_KEY, 1, 0, 0);

        if (dataList.Count > 0)
        {
            txtCurrentGold.text = dataList[0].CurrentGold.ToString();
        }
        else
        {
            txtCurrentGold.text = "0";
        }
    }

    // 設定表示（ばつ印の表示、非表示）
    public void dispSetteiCloseStatus(bool enable)
    {
        // The close count is forced to 0 when GlobalData.serviceIsOn is false, whatever the enable
        // argument says.
        int setteiCloseCount = _serviceCheckUtil.checkCloseSettei();
        if (!SingletonMonoBehaviour<GlobalData>.Instance.serviceIsOn)
        {
            setteiCloseCount = 0;
        }

        //いったんすべて非表示
        imgSetteiClose1.gameObject.SetActive(false);
        imgSetteiClose2.gameObject.SetActive(false);
        imgSetteiClose3.gameObject.SetActive(false);
        imgSetteiClose4.gameObject.SetActive(false);
        imgSetteiClose5.gameObject.SetActive(false);
        imgSetteiClose6.gameObject.SetActive(false);

        // enableがTRUEならオン、FALSEならオフ
        if (enable)
        {
            //設定数値は白色
            imgSetteiNum1.color = Color.white;
            imgSetteiNum2.color = Color.white;
            imgSetteiNum3.color = Color.white;
            imgSetteiNum4.color = Color.white;
            imgSetteiNum5.color = Color.white;
            imgSetteiNum6.color = Color.white;

            // A count of 0 or less hides the whole cross group. Otherwise the first min(count, 5)
            // crosses show, so a count of 3 turns on crosses 1 to 3. This method never turns on
            // the sixth cross.
            if (setteiCloseCount <= 0)
            {
                // ばつ非表示
                objSetteiStatus.SetActive(false);
            }
            else
            {
                // ばつ表示
                objSetteiStatus.SetActive(true);

                // ばつ表示
                if (setteiCloseCount >= 1) { imgSetteiClose1.gameObject.SetActive(true); }
                if (setteiCloseCount >= 2) { imgSetteiClose1.gameObject.SetActive(true); imgSetteiClose2.gameObject.SetActive(true); }
                if (setteiCloseCount >= 3) { imgSetteiClose1.gameObject.SetActive(true); imgSetteiClose2.gameObject.SetActive(true); imgSetteiClose3.gameObject.SetActive(true); }
                if (setteiCloseCount >= 4) { imgSetteiClose1.gameObject.SetActive(true); imgSetteiClose2.gameObject.SetActive(true); imgSetteiClose3.gameObject.SetActive(true); imgSetteiClose4.gameObject.SetActive(true); }
                if (setteiCloseCount >= 5) { imgSetteiClose1.gameObject.SetActive(true); imgSetteiClose2.gameObject.SetActive(true); imgSetteiClose3.gameObject.SetActive(true); imgSetteiClose4.gameObject.SetActive(true); imgSetteiClose5.gameObject.SetActive(true); }
            }
        }
        else
        {
            //設定数値はグレー
            imgSetteiNum1.color = Color.gray;
            imgSetteiNum2.color = Color.gray;
            imgSetteiNum3.color = Color.gray;
            imgSetteiNum4.color = Color.gray;
            imgSetteiNum5.color = Color.gray;
            imgSetteiNum6.color = Color.gray;
        }
    }

    // 達成状況表示
    public void showCompAchievement()
    {
        GameObject achievementPrefab;

        achievementPrefab = (GameObject)Resources.Load("Prefabs/ObjAchievementReward");
        GameObject obj = Instantiate(achievementPrefab);
        obj.name = achievementPrefab.name;
        // The prefab is parented to the scene object named "Canvas", found by name. If no such
        // object exists, parentObj is null and SetParent throws.
        GameObject parentObj = GameObject.Find("Canvas");
        obj.transform.SetParent(parentObj.gameObject.transform, false);
    }

    // タイトル表示前のブラックアウト用画像を生成する
    public void instantiateTitleBlackOut()
    {
        // Instantiates the black-out prefab from Resources and parents it to the object named
        // "Canvas", keeping its local layout.
        GameObject blackOutImage = Instantiate(Resources.Load<GameObject>("Prefabs/ImgTitleBlackOut"));
        blackOutImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
    }

    // アラートを表示
    public void showAlert(ALERT_TYPE alertType)
    {
        // The type is stored first so that the OK, Yes and No handlers can read it. The review
        // image is hidden by default and shown only for the two review types, which leave the text
        // empty. NONE or an unlisted type shows the panel with empty text and leaves both buttons
        // as they were.
        dispAlertType = alertType;
        string alertMsg = string.Empty;
        imgReviewAnnounce.gameObject.SetActive(false);
        ALERT_BUTTON_TYPE alertBtnType = ALERT_BUTTON_TYPE.NONE;

        switch (alertType)
        {
            case ALERT_TYPE.SERVICE_NOT_ENOUGH_GOLD:
                alertMsg = "Not enough gold";
                alertBtnType = ALERT_BUTTON_TYPE.A;

                break;
            case ALERT_TYPE.SERVICE_SOLD_OUT:
                alertMsg = "Purchase completed";
                alertBtnType = ALERT_BUTTON_TYPE.A;

                break;
            case ALERT_TYPE.PLEASE_REVIEW:
                imgReviewAnnounce.GetComponent<Image>().sprite = sprtAlertReviewPlease;
                imgReviewAnnounce.gameObject.SetActive(true);
                alertBtnType = ALERT_BUTTON_TYPE.B;

                break;
            case ALERT_TYPE.THENAKS_TO_REVIEW:
                imgReviewAnnounce.GetComponent<Image>().sprite = sprtAlertReviewThnks;
                imgReviewAnnounce.gameObject.SetActive(true);
                alertBtnType = ALERT_BUTTON_TYPE.A;

                break;
            case ALERT_TYPE.AD_HIDDEN_COMP:
                alertMsg = "Advertisement removed";
                alertBtnType = ALERT_BUTTON_TYPE.A;

                break;
            case ALERT_TYPE.SERVICE_OFF:
                // <br> is a TextMeshPro rich-text line break.
                alertMsg = "The game service status has been changed<br><br>Disable level elimination<br>Disable bonus game addition";
                alertBtnType = ALERT_BUTTON_TYPE.A;

                break;
            case ALERT_TYPE.AD_MOVIE_FAILED:
                alertMsg = "Video playback failed...";
                alertBtnType = ALERT_BUTTON_TYPE.A;

                break;
        }

        txtAlert.text = alertMsg;

        switch (alertBtnType)
        {
            case ALERT_BUTTON_TYPE.A:
                objAlertButtonA.SetActive(true);
                objAlertButtonB.SetActive(false);

                break;
            case ALERT_BUTTON_TYPE.B:
                objAlertButtonA.SetActive(false);
                objAlertButtonB.SetActive(true);

                break;
        }

        // Recentres the panel before it is shown, so it appears in the middle wherever it was
        // moved.
        pnlAlert.transform.localPosition = new Vector2(0, 0); // アラートを画面真ん中に
        pnlAlert.SetActive(true); // アラート表示
    }

    // アラートを閉じる
    public void closeAlert()
    {
        pnlAlert.SetActive(false);
    }

    // サービス設定ボタン表示（ON OFF）
    public void dispServiceSetting(bool isOn)
    {
        // Only the button's Image sprite changes. The button's own state is left untouched.
        if (isOn)
        {
            btnServiceSetting.GetComponent<Image>().sprite = sprtServiceOn;
        }
        else
        {
            btnServiceSetting.GetComponent<Image>().sprite = sprtServiceOff;
        }
    }

    // 動画広告視聴成功
    public void adMovieCompFlash()
    {
        // The colours run red, magenta, blue, green and yellow, each a 0.075 second linear tween,
        // for a 0.375 second cycle.
        Color col_1 = new Color(1f, 0f, 0f);
        Color col_2 = new Color(1f, 0f, 1f);
        Color col_3 = new Color(0f, 0f, 1f);
        Color col_4 = new Color(0f, 1f, 0f);
        Color col_5 = new Color(1f, 1f, 0f);

        Sequence compSequence = DOTween.Sequence()
                            .Append(DOTween.To(() => imgAdMovieComp.color, color => imgAdMovieComp.color = color, col_1, 0.075f).SetEase(Ease.Linear))
                            .Append(DOTween.To(() => imgAdMovieComp.color, color => imgAdMovieComp.color = color, col_2, 0.075f).SetEase(Ease.Linear))
                            .Append(DOTween.To(() => imgAdMovieComp.color, color => imgAdMovieComp.color = color, col_3, 0.075f).SetEase(Ease.Linear))
                            .Append(DOTween.To(() => imgAdMovieComp.color, color => imgAdMovieComp.color = color, col_4, 0.075f).SetEase(Ease.Linear))
                            .Append(DOTween.To(() => imgAdMovieComp.color, color => imgAdMovieComp.color = color, col_5, 0.075f).SetEase(Ease.Linear));
        // SetLoops(-1) repeats the sequence without end. The sequence is not stored, so each call
        // starts a new one that this class cannot stop.
        compSequence.SetLoops(-1);
    }
}
