/*
 * Shows a payout count on three digit images and counts it up by one per step.
 * startDispPayOutIncrement sets the counter and shows the starting value. dispPayOutNumIncrement
 * then reschedules itself through DOTween delayed calls until the final value is reached. Its last
 * call hands control back to MainSceneController according to the bonus state in LocalData. The
 * counter lives in static fields, so every instance of this component shares it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PayOutController : MonoBehaviour
{
    [SerializeField]
    private GameObject objUtil;
    [SerializeField]
    private GameObject objMainMangaer;
    [SerializeField]
    private Image imgPayOutNumN__;
    [SerializeField]
    private Image imgPayOutNum_N_;
    [SerializeField]
    private Image imgPayOutNum__N;

    private CommonUtil _commonUtil;
    private SpriteCache _spriteCache;

    private LocalData _localData;
    private MainSceneController _mainSceneCtrl;

    /// <summary>
    /// Seconds between count steps; Start quarters it in high-speed debug mode, e.g. 0.2 becomes
    /// 0.05.
    /// </summary>
    public float deleyTime;

    private static int _currentDispNum;
    private static int _finalDispNum;

    // Use this for initialization
    void Awake()
    {
        _commonUtil = objUtil.GetComponent<CommonUtil>();
        _spriteCache = objUtil.GetComponent<SpriteCache>();

        _localData = objMainMangaer.GetComponent<LocalData>();
        _mainSceneCtrl = objMainMangaer.GetComponent<MainSceneController>();
    }

    // Use this for initialization
    void Start()
    {
        if (_mainSceneCtrl.isDebugHighSpeed)
        {
            deleyTime = deleyTime / 4;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Splits dispNum into hundreds, tens and ones through CommonUtil and shows one sprite per
    /// place, so only three places are drawn.
    /// </summary>
    public void dispPayOutNum(int dispNum)
    {
        int num100 = _commonUtil.getVal(CommonUtil.DIGIT_TARGET.DIGIT_100, dispNum);
        int num10 = _commonUtil.getVal(CommonUtil.DIGIT_TARGET.DIGIT_10, dispNum);
        int num1 = _commonUtil.getVal(CommonUtil.DIGIT_TARGET.DIGIT_1, dispNum);

        imgPayOutNumN__.sprite = _spriteCache.getSegSprite(num100);
        imgPayOutNum_N_.sprite = _spriteCache.getSegSprite(num10);
        imgPayOutNum__N.sprite = _spriteCache.getSegSprite(num1);
    }

    public void startDispPayOutIncrement(int currentNum, int finalNum)
    {
        _currentDispNum = currentNum;
        _finalDispNum = finalNum;
        dispPayOutNum(_currentDispNum);
        // The third argument makes the delay ignore Time.timeScale.
        DOVirtual.DelayedCall(deleyTime, () =>
        {
            dispPayOutNumIncrement();
        }, true);
    }

    public void dispPayOutNumIncrement()
    {
        // Example: from 3 to 6 the screen shows 3, then 4, 5 and 6 one delay apart, with the
        // payout sound on 4 and 6. The call after 6 takes the else branch, so finishing comes one
        // delay after the last number.
        if (_currentDispNum + 1 <= _finalDispNum)
        {
            _currentDispNum++;
            if (_currentDispNum % 2 == 0)
            {
                AudioManager.Instance.PlaySE("se_payout", 0f);
            }

            dispPayOutNum(_currentDispNum);
            DOVirtual.DelayedCall(deleyTime, () =>
            {
                dispPayOutNumIncrement();
            }, true);
        }
        else
        {
            // Exactly one of the three follow-ups below runs. On the first bonus payout the flag
            // is cleared before anything else, and the spin waits 0.25 seconds after
            // reelSpinBefore.
            _localData.dispGetMedalCount = _currentDispNum;

            if (_localData.isDispFirstBonusPayOut)
            {
                _localData.isDispFirstBonusPayOut = false;
                _mainSceneCtrl.reelSpinBefore();
                DOVirtual.DelayedCall(0.25f, () =>
                {
                    _mainSceneCtrl.startReelSpin();
                    _mainSceneCtrl.bonusGameTran(true);
                }, true);
            }
            else if (_localData.bonusGameNow)
            {
                if (_localData.remainingBonusGame > 0)
                {
                    _mainSceneCtrl.bonusGameTran(false);
                }
                else
                {
                    _mainSceneCtrl.bonusGameEndTran();
                }
            }
            else
            {
                _mainSceneCtrl.dispPayOutInZoneAfter();
            }

            // 持ちメダル数のヘッダー表示を更新する
            DataDispController dataDispController = GameObject.Find("PnlHeader").GetComponent<DataDispController>();
            // This header refresh runs at once in every branch, before the delayed bonus spin
            // starts.
            dataDispController.dispMedalCountData(_localData.dGameEntity.CurrentMedal);

        }
    }
}
