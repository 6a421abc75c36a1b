/*
 * Routes the main screen's three reel stop buttons and a few menu buttons to MainSceneController.
 * Each stop button works as a press/release pair. The press records which button went down, then
 * either stops that reel with a sound or, when the button is disabled, raises the shared
 * isDisableTapNow flag. The matching release picks the follow-up transition from that flag and the
 * button's enable flag. The controller is looked up in Start, so taps are handled only after it.
 */
using UnityEngine;
using DG.Tweening;

public class MainTapManager : MonoBehaviour
{
    [SerializeField]
    private GameObject objMainMngr;

    private MainSceneController _mainSceneCtrl;

    /// <summary>
    /// Which stop button is currently held down; NONE means no press is waiting for its release.
    /// </summary>
    public enum STOP_BUTTON
    {
        NONE,
        LEFT,
        CENTER,
        RIGHT
    }

    public STOP_BUTTON tap_down_stop_button;

    // Start is called before the first frame update
    void Start()
    {
        _mainSceneCtrl = objMainMngr.GetComponent<MainSceneController>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Press handler for the left button; the controller numbers reels 1 left, 2 center, 3 right.
    /// The enable flag is not changed here and is cleared only on release, so the release handler
    /// still sees it as true after a successful stop.
    /// </summary>
    public void tapStopL()
    {
        tap_down_stop_button = STOP_BUTTON.LEFT;
        if (_mainSceneCtrl.stopButtonL_enable)
        {
            AudioManager.Instance.PlaySE("se_reel_stop", 0f);

            _mainSceneCtrl.reelStop(1);
        }
        else
        {
            // This class only ever sets this flag to true; it makes the matching release take the
            // disabled-tap transition instead of the normal one.
            _mainSceneCtrl.isDisableTapNow = true;
        }
    }

    public void tapStopC()
    {
        tap_down_stop_button = STOP_BUTTON.CENTER;
        if (_mainSceneCtrl.stopButtonC_enable)
        {
            AudioManager.Instance.PlaySE("se_reel_stop", 0f);

            _mainSceneCtrl.reelStop(2);
        }
        else
        {
            _mainSceneCtrl.isDisableTapNow = true;

        }
    }

    public void tapStopR()
    {
        tap_down_stop_button = STOP_BUTTON.RIGHT;
        if (_mainSceneCtrl.stopButtonR_enable)
        {
            AudioManager.Instance.PlaySE("se_reel_stop", 0f);

            _mainSceneCtrl.reelStop(3);
        }
        else
        {
            _mainSceneCtrl.isDisableTapNow = true;

        }
    }

    /// <summary>
    /// A release that does not match the recorded press is ignored and keeps that record, e.g.
    /// press LEFT then release CENTER leaves LEFT recorded. A matching release always resets the
    /// record to NONE, even when neither branch runs.
    /// </summary>
    public void tapUpStopL()
    {
        if (tap_down_stop_button != STOP_BUTTON.LEFT)
        {
            return;
        }

        if(_mainSceneCtrl.isDisableTapNow)
        {
            _mainSceneCtrl.tapUpStopButtonDisableNowTran(1);
        }
        else if (_mainSceneCtrl.stopButtonL_enable)
        {
            _mainSceneCtrl.stopButtonL_enable = false;
            _mainSceneCtrl.tapUpStopButtonTran(1);
        }
        tap_down_stop_button = STOP_BUTTON.NONE;
    }

    public void tapUpStopC()
    {
        if (tap_down_stop_button != STOP_BUTTON.CENTER)
        {
            return;
        }

        if (_mainSceneCtrl.isDisableTapNow)
        {
            _mainSceneCtrl.tapUpStopButtonDisableNowTran(2);
        }
        else if (_mainSceneCtrl.stopButtonC_enable)
        {
            _mainSceneCtrl.stopButtonC_enable = false;
            _mainSceneCtrl.tapUpStopButtonTran(2);
        }
        tap_down_stop_button = STOP_BUTTON.NONE;
    }

    public void tapUpStopR()
    {
        if (tap_down_stop_button != STOP_BUTTON.RIGHT)
        {
            return;
        }

        if (_mainSceneCtrl.isDisableTapNow)
        {
            _mainSceneCtrl.tapUpStopButtonDisableNowTran(3);
        }
        else if (_mainSceneCtrl.stopButtonR_enable)
        {
            _mainSceneCtrl.stopButtonR_enable = false;
            _mainSceneCtrl.tapUpStopButtonTran(3);
        }
        tap_down_stop_button = STOP_BUTTON.NONE;
    }

    public void tapKaiseki()
    {
        playSystemSE();
        _mainSceneCtrl.showKaiseki();
    }

    public void tapSeisan()
    {
        playSystemSE();
        _mainSceneCtrl.startSeisan();
    }

    public void tapShare()
    {
        playMainSE();
        // The share helper is found by object name on every tap rather than cached.
        CommonUtil commonUtil = GameObject.Find("ObjUtil").GetComponent<CommonUtil>();
        commonUtil.OnShare();
    }


    public void playMainSE()
    {
        AudioManager.Instance.PlaySE("se_main", 0f);
    }

    public void playSystemSE()
    {
        AudioManager.Instance.PlaySE("se_system", 0f);
    }

    public void tapDebug(int num)
    {
        // Only 1 reaches the controller's debug hook; 2 and any other value do nothing.
        switch (num)
        {
            case 1:
                _mainSceneCtrl.debug(1);
                break;
            case 2:
                break;
        }
    }
}
