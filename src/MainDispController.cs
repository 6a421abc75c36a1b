/*
 * Drives the main screen's visuals: background and bonus overlay sprites with DOTween fades, the
 * enabled or disabled look of the three stop buttons, the visibility of the bell and suika
 * counters, and a service-off notice. Awake loads the two stop-button sprites from Resources so
 * stopButtonSpriteChange has them to swap in. Start reads the service flag from the GlobalData
 * singleton once.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

/// <summary>
/// メイン画面の画像切り替え制御
/// </summary>
public class MainDispController : MonoBehaviour
{
    [SerializeField] private Image imgBackGround;
    [SerializeField] private Image imgBonusBackGround;

    [SerializeField] private Button btnStopButtonL;
    [SerializeField] private Button btnStopButtonC;
    [SerializeField] private Button btnStopButtonR;

    //bgログエリア.
    [SerializeField] private GameObject pnlFotter;
    [SerializeField] private GameObject objDataBellCount;
    [SerializeField] private GameObject objDataSuikaCount;

    [SerializeField] private GameObject objPushButton;
    [SerializeField] private GameObject btnPush;

    [SerializeField] private GameObject txtServiceOff;

    /// <summary>
    /// Loaded in Awake from Resources paths rather than assigned in the Inspector; if a path does
    /// not resolve, Resources.Load returns null and that null is what gets assigned to the button
    /// image.
    /// </summary>
    private Sprite sprtEnableStopButton;
    private Sprite sprtDisbleStopButton;

    [SerializeField] private Sprite sprtBG_Normal;
    [SerializeField] private Sprite sprtBG_Zone;
    [SerializeField] private Sprite sprtBG_Reg;
    [SerializeField] private Sprite sprtBG_NBig;
    [SerializeField] private Sprite sprtBG_SBig;

    /// <summary>
    /// ゲーム起動時処理
    /// </summary>
    void Awake()
    {
        sprtEnableStopButton = Resources.Load<Sprite>("Images/StopButton/ButtonStartTrue");
        sprtDisbleStopButton = Resources.Load<Sprite>("Images/StopButton/ButtonStartFalse");

    }

    /// <summary>
    /// 処理開始処理
    /// </summary>
    void Start()
    {
        // The notice is shown exactly when serviceIsOn is false; the flag is read only here, so
        // later changes do not update the notice through this class.
        txtServiceOff.SetActive(!SingletonMonoBehaviour<GlobalData>.Instance.serviceIsOn);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 背景画像切り替え
    /// </summary>
    /// <param name="bonusType"></param>
    /// <param name="isZone"></param>
    public void setBackGround(LocalData.BONUS_TYPE bonusType, bool isZone)
    {

        // In a zone, the base image switches to the zone sprite and the overlay fades to full
        // transparency over 0.5 seconds, keeping its current sprite, so the zone background shows
        // through.
        if (isZone)
        {
            imgBackGround.sprite = sprtBG_Zone;
            DOTween.To(() => imgBonusBackGround.color, color => imgBonusBackGround.color = color, new Color(1f, 1f, 1f, 0f),0.5f);
        }
        else
        {
            // Outside a zone, only the overlay sprite changes; imgBackGround keeps what it had,
            // and an unlisted bonus type leaves the previous overlay sprite in place.
            switch (bonusType)
            {
                case LocalData.BONUS_TYPE.BONUS_NONE:
                    imgBonusBackGround.sprite = sprtBG_Normal;
                    break;
                case LocalData.BONUS_TYPE.BONUS_REG:
                    imgBonusBackGround.sprite = sprtBG_Reg;
                    break;
                case LocalData.BONUS_TYPE.BONUS_N_BIG:
                    imgBonusBackGround.sprite = sprtBG_NBig;
                    break;
                case LocalData.BONUS_TYPE.BONUS_S_BIG:
                    imgBonusBackGround.sprite = sprtBG_SBig;
                    break;
                default:
                    break;
            }
            // Alpha is set to 0 before the tween so the overlay fades in from transparent to
            // opaque over 0.5 seconds, whatever its alpha was before.
            imgBonusBackGround.color = new Color(1f, 1f, 1f, 0f);
            DOTween.To(() => imgBonusBackGround.color, color => imgBonusBackGround.color = color, new Color(1f, 1f, 1f, 1f), 0.5f);
        }
    }

    /// <summary>
    /// ストップボタンの押下可能／不可の表示切り替え
    /// </summary>
    /// <param name="stopButton1Enable"></param>
    /// <param name="stopButton2Enable"></param>
    /// <param name="stopButton3Enable"></param>
    public void stopButtonSpriteChangeAll(bool stopButton1Enable, bool stopButton2Enable, bool stopButton3Enable)
    {
        stopButtonSpriteChange(1, stopButton1Enable);
        stopButtonSpriteChange(2, stopButton2Enable);
        stopButtonSpriteChange(3, stopButton3Enable);
    }

    /// <summary>
    /// ストップボタンの押下可能／不可の表示切り替え
    /// </summary>
    /// <param name="stopButtonNum"></param>
    /// <param name="enable"></param>
    public void stopButtonSpriteChange(int stopButtonNum, bool enable)
    {
        // Buttons are numbered 1 for left, 2 for centre and 3 for right; any other number is
        // ignored.
        switch (stopButtonNum)
        {
            case 1:
                btnStopButtonL.GetComponent<Image>().sprite = enable ? sprtEnableStopButton : sprtDisbleStopButton;
                break;
            case 2:
                btnStopButtonC.GetComponent<Image>().sprite = enable ? sprtEnableStopButton : sprtDisbleStopButton;
                break;
            case 3:
                btnStopButtonR.GetComponent<Image>().sprite = enable ? sprtEnableStopButton : sprtDisbleStopButton;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// BIG中の小役カウンタの表示切り替え
    /// </summary>
    /// <param name="isDisp"></param>
    public void dispBonusKoyakuCountData(bool isDisp)
    {
        // The bell and suika counters are shown or hidden together.
        objDataBellCount.SetActive(isDisp);
        objDataSuikaCount.SetActive(isDisp);

    }

}
