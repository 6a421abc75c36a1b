/*
 * Runs the settlement screen shown when a play session ends. dispResult converts the session's
 * medals into gold, credits it, decides which ad or review prompt to show on returning to the
 * title, and fills the digit images for the bonus and medal totals. A chain of DOTween delays
 * drives the rest: after one second the gold panel slides and fades in, then changingGoldIncrement
 * counts the displayed gold up one step per tick and ends on the payout; then the optional
 * level announcement and the return button appear. The count-up reads _currentDispChangingGold,
 * _changingGoldIncrementDuration and LocalData.changingGold, and dispResult sets all three before
 * the chain starts.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;



public class ResultController : MonoBehaviour
{
    #region SerializeField
    [SerializeField]
    private GameObject objMainSceneMngr;

    [SerializeField]
    private GameObject objUtil;

    /// <summary>
    /// Each total is drawn as one image per decimal place, and the underscores mark the place: N__
    /// holds hundreds, _N_ tens and __N ones.
    /// </summary>
    [SerializeField]
    private Image imgResultTotalBonusN__;

    [SerializeField]
    private Image imgResultTotalBonus_N_;

    [SerializeField]
    private Image imgResultTotalBonus__N;

    [SerializeField]
    private Image imgResultTotalSBigN__;

    [SerializeField]
    private Image imgResultTotalSBig_N_;

    [SerializeField]
    private Image imgResultTotalSBig__N;

    [SerializeField]
    private Image imgResultTotalNBigN__;

    [SerializeField]
    private Image imgResultTotalNBig_N_;

    [SerializeField]
    private Image imgResultTotalNBig__N;

    [SerializeField]
    private Image imgResultTotalRegN__;

    [SerializeField]
    private Image imgResultTotalReg_N_;

    [SerializeField]
    private Image imgResultTotalReg__N;

    /// <summary>
    /// The medal total uses five places, from ten-thousands down to ones.
    /// </summary>
    [SerializeField]
    private Image imgResultTotalGetMedalN____;

    [SerializeField]
    private Image imgResultTotalGetMedal_N___;

    [SerializeField]
    private Image imgResultTotalGetMedal__N__;

    [SerializeField]
    private Image imgResultTotalGetMedal___N_;

    [SerializeField]
    private Image imgResultTotalGetMedal____N;

    [SerializeField]
    private GameObject objLevelAnnounce;

    [SerializeField]
    private Image imgLevelAnnounceNum;

    /// <summary>
    /// Panel around txtGetGold that dispChangingGold slides and fades in, so it must carry a
    /// CanvasGroup and a RectTransform.
    /// </summary>
    [SerializeField]
    private GameObject imgGetGoldBase;

    [SerializeField]
    private TextMeshProUGUI txtGetGold;

    [SerializeField]
    private Button btnReturn;

    [SerializeField]
    private Button btnShare;

    [SerializeField]
    private Button btnExchange;
    #endregion



    #region PrivateValues
    private CommonUtil _commonUtil;
    private SpriteCache _spriteCache;
    private ServiceCheckUtil _serviceCheckUtil;
    private LocalData _localData;
    private DataController _dataCtrl;
    private MainSceneController _mainSceneCtrl;
    /// <summary>
    /// Gold value currently shown during the count-up; dispResult resets it to 0 and
    /// changingGoldIncrement raises it one step per tick.
    /// </summary>
    private int _currentDispChangingGold;
    /// <summary>
    /// Delay in seconds between count-up ticks, chosen in dispResult from the size of the payout.
    /// </summary>
    private float _changingGoldIncrementDuration;
    #endregion



    // Use this for initialization
    private void Awake()
    {
        // Components are looked up once here, so objUtil and objMainSceneMngr must carry them
        // before any other method runs.
        this._commonUtil = this.objUtil.GetComponent<CommonUtil>();
        this._spriteCache = this.objUtil.GetComponent<SpriteCache>();
        this._serviceCheckUtil = this.objUtil.GetComponent<ServiceCheckUtil>();
        this._localData = this.objMainSceneMngr.GetComponent<LocalData>();
        this._dataCtrl = this.objMainSceneMngr.GetComponent<DataController>();
        this._mainSceneCtrl = this.objMainSceneMngr.GetComponent<MainSceneController>();

        //レベルアナウンスを非表示
        this.objLevelAnnounce.SetActive(false);
    }

    /// <summary>
    /// スタート
    /// </summary>
    private void Start()
    {
        // Digit sprites are prepared before any getResultNum call, and the object then hides
        // itself until dispResult activates it.
        this._spriteCache.initResultNum();

        this.gameObject.SetActive(false);
    }

    // Update is called once per frame
    private void Update()
    {

    }

    #region Original Methods

    /// <summary>
    /// 精算結果表示
    /// </summary>
    public void dispResult()
    {
        // The payout is computed from the session's medals and added to the stored gold before
        // anything is shown.
        this._localData.changingGold = this._dataCtrl.getChangeGold(
            this._localData.dGameEntity.CurrentMedal);

        // updateGold receives current gold plus payout; the return button hidden next stays hidden
        // until changingGoldIncrementAfter shows it, so the player cannot leave during the
        // count-up.
        this._dataCtrl.updateGold(this._localData.dGameEntity.CurrentGold + this._localData.changingGold);

        //戻るボタンは非表示から
        this.btnReturn.gameObject.SetActive(false);

        // dispResultAllNum sets changingGold again from getChangingGold, and the count-up below
        // reads changingGold after this point.
        this.dispResultAllNum();

        //タイトルに戻る際にインタースティシャル広告を表示を無効
        GlobalData.Instance.returnTitleDispInterstitial = false;
        //タイトルに戻る際にレビュー依頼ポップアップを表示を無効
        GlobalData.Instance.returnTitleDispPleaseReview = false;

        //広告非表示サービスオプションに未加入なら
        if (false == this._serviceCheckUtil.checkCloseAdAll())
        {
            //システムマスタチェック
            MSystemAccess mSystemAccs = new MSystemAccess();
            // Both title-return flags were cleared above, so players with the ad-free option get
            // neither. Otherwise the review request wins when GameStartCount exceeds 6 and the
            // system row has ReviewFlg 0, and failing that the interstitial is enabled only when
            // CurrentMedal is at least 300.
            var mSystemEnt = mSystemAccs.selectData(
                MSystemAccess.SELECT_PATERN.M_SYSTEM_SELECT_BY_KEY,
                1, 0, 0);

            //ゲームプレイ回数が6回より多い  かつ  レビュー依頼ポップアップ表示が未実施なら
            if (this._localData.dGameEntity.GameStartCount > 6 && mSystemEnt.Count > 0 && 0 == mSystemEnt[0].ReviewFlg)
            {
                //タイトルに戻る際にレビュー依頼ポップアップを表示を有効
                GlobalData.Instance.returnTitleDispPleaseReview = true;
            }
            //獲得メダルが300枚未満なら
            else if (this._localData.dGameEntity.CurrentMedal < 300)
            {
                //タイトルに戻る際にインタースティシャル広告を表示を無効
                GlobalData.Instance.returnTitleDispInterstitial = false;
            }
            else
            {
                //タイトルに戻る際にインタースティシャル広告を表示を有効
                GlobalData.Instance.returnTitleDispInterstitial = true;
            }
        }

        // The screen is moved to its parent's origin before being activated, so it opens there
        // wherever it sat while hidden.
        this.gameObject.transform.localPosition = new Vector2(0.0f, 0.0f);
        this.gameObject.SetActive(true);

        // The shown gold restarts at 0 on every call, so a repeated settlement counts up from
        // scratch.
        this.txtGetGold.text = (this._currentDispChangingGold = 0).ToString();

        //払出枚数(this._localData.changingGold)によって、増加分表示間隔(秒)を帰る
        if (this._localData.changingGold < 50)
        {
            // Bigger payouts tick faster: under 50 uses 0.04 s, 50 to 499 uses 0.03 s, and 500 or
            // more uses 0.02 s. For example, 60 gold counted in steps of 2 takes 30 ticks, about
            // 0.9 s.
            this._changingGoldIncrementDuration = 0.04f;
        }
        else if (50 <= this._localData.changingGold && this._localData.changingGold < 500)
        {
            this._changingGoldIncrementDuration = 0.03f;
        }
        else
        {
            this._changingGoldIncrementDuration = 0.02f;
        }

        // Hidden here so that dispChangingGold can fade it in from zero alpha.
        this.imgGetGoldBase.SetActive(false);

        // One-second pause before the gold panel animation begins.
        DOVirtual.DelayedCall(1.0f,
        () =>
        {
            this.dispChangingGold();
        });
    }

    /// <summary>
    /// 精算結果数字表示
    /// </summary>
    public void dispResultAllNum()
    {
        this._localData.changingGold = this.getChangingGold(this._localData.dGameEntity.CurrentMedal);
        dispTotalBonusCount();
        dispTotalSBigCount();
        dispTotalNBigCount();
        dispTotalRegCount();
        dispTotalGetMedalCount();
    }

    #region 総ボーナス回数表示
    /// <summary>
    /// 総ボーナス回数表示
    /// </summary>
    private void dispTotalBonusCount()
    {
        // The overall total is the sum of the three bonus kinds. Each place is fetched with getVal
        // and mapped to a digit sprite through getResultNum, and only three places are displayed.
        int totalBonus = this._localData.dGameEntity.SBigBonusCount
            + this._localData.dGameEntity.NBigBonusCount
            + this._localData.dGameEntity.RegBonusCount;

        int val100 = this._commonUtil.getVal(CommonUtil.DIGIT_TARGET.DIGIT_100, totalBonus);
        int val10 = this._commonUtil.getVal(CommonUtil.DIGIT_TARGET.DIGIT_10, totalBonus);
        int val1 = this._commonUtil.getVal(CommonUtil.DIGIT_TARGET.DIGIT_1, totalBonus);

        this.imgResultTotalBonusN__.sprite = this._spriteCache.getResultNum(val100);
        this.imgResultTotalBonus_N_.sprite = this._spriteCache.getResultNum(val10);
        this.imgResultTotalBonus__N.sprite = this._spriteCache.getResultNum(val1);
    }
    #endregion

    /// <summary>
    /// Same three-place layout as the overall total, applied to SBigBonusCount alone; the NBig and
    /// Reg methods below follow the identical pattern.
    /// </summary>
    private void dispTotalSBigCount()
    {
        int val100 = this._commonUtil.getVal(CommonUtil.DIGIT_TARGET.DIGIT_100, this._localData.dGameEntity.SBigBonusCount);
        int val10 = this._commonUtil.getVal(CommonUtil.DIGIT_TARGET.DIGIT_10, this._localData.dGameEntity.SBigBonusCount);
        int val1 = this._commonUtil.getVal(CommonUtil.DIGIT_TARGET.DIGIT_1, this._localData.dGameEntity.SBigBonusCount);

        this.imgResultTotalSBigN__.sprite = this._spriteCache.getResultNum(val100);
        this.imgResultTotalSBig_N_.sprite = this._spriteCache.getResultNum(val10);
        this.imgResultTotalSBig__N.sprite = this._spriteCache.getResultNum(val1);
    }

    private void dispTotalNBigCount()
    {
        int val100 = this._commonUtil.getVal(CommonUtil.DIGIT_TARGET.DIGIT_100, this._localData.dGameEntity.NBigBonusCount);
        int val10 = this._commonUtil.getVal(CommonUtil.DIGIT_TARGET.DIGIT_10, this._localData.dGameEntity.NBigBonusCount);
        int val1 = this._commonUtil.getVal(CommonUtil.DIGIT_TARGET.DIGIT_1, this._localData.dGameEntity.NBigBonusCount);

        this.imgResultTotalNBigN__.sprite = this._spriteCache.getResultNum(val100);
        this.imgResultTotalNBig_N_.sprite = this._spriteCache.getResultNum(val10);
        this.imgResultTotalNBig__N.sprite = this._spriteCache.getResultNum(val1);
    }

    private void dispTotalRegCount()
    {
        int val100 = this._commonUtil.getVal(CommonUtil.DIGIT_TARGET.DIGIT_100, this._localData.dGameEntity.RegBonusCount);
        int val10 = this._commonUtil.getVal(CommonUtil.DIGIT_TARGET.DIGIT_10, this._localData.dGameEntity.RegBonusCount);
        int val1 = this._commonUtil.getVal(CommonUtil.DIGIT_TARGET.DIGIT_1, this._localData.dGameEntity.RegBonusCount);

        this.imgResultTotalRegN__.sprite = this._spriteCache.getResultNum(val100);
        this.imgResultTotalReg_N_.sprite = this._spriteCache.getResultNum(val10);
        this.imgResultTotalReg__N.sprite = this._spriteCache.getResultNum(val1);
    }

    /// <summary>
    /// CurrentMedal is spread across five places, from ten-thousands down to ones.
    /// </summary>
    private void dispTotalGetMedalCount()
    {
        int val10000 = this._commonUtil.getVal(CommonUtil.DIGIT_TARGET.DIGIT_10000, this._localData.dGameEntity.CurrentMedal);
        int val1000 = this._commonUtil.getVal(CommonUtil.DIGIT_TARGET.DIGIT_1000, this._localData.dGameEntity.CurrentMedal);
        int val100 = this._commonUtil.getVal(CommonUtil.DIGIT_TARGET.DIGIT_100, this._localData.dGameEntity.CurrentMedal);
        int val10 = this._commonUtil.getVal(CommonUtil.DIGIT_TARGET.DIGIT_10, this._localData.dGameEntity.CurrentMedal);
        int val1 = this._commonUtil.getVal(CommonUtil.DIGIT_TARGET.DIGIT_1, this._localData.dGameEntity.CurrentMedal);

        this.imgResultTotalGetMedalN____.sprite = this._spriteCache.getResultNum(val10000);
        this.imgResultTotalGetMedal_N___.sprite = this._spriteCache.getResultNum(val1000);
        this.imgResultTotalGetMedal__N__.sprite = this._spriteCache.getResultNum(val100);
        this.imgResultTotalGetMedal___N_.sprite = this._spriteCache.getResultNum(val10);
        this.imgResultTotalGetMedal____N.sprite = this._spriteCache.getResultNum(val1);
    }

    /// <summary>
    /// タイトルへ
    /// </summary>
    public void tapToTitle()
    {
        // The sound is triggered before the scene change request.
        AudioManager.Instance.PlaySE("se_main", 0f);
        this._mainSceneCtrl.sceneChengeToTitle();
    }

    /// <summary>
    /// SNSシェア
    /// </summary>
    public void tapShare()
    {
        AudioManager.Instance.PlaySE("se_main", 0f);
        this._commonUtil.OnShare();
    }

    /// <summary>
    /// 払出枚数
    /// </summary>
    /// <param name="medalCount">メダル枚数</param>
    /// <returns></returns>
    private int getChangingGold(int medalCount)
    {
        int retTotalVal = 0;

        // Gold is medals divided by the rate from checkConversionRate, with the fraction dropped
        // by the int cast; for example, 1000 medals at rate 3 gives 333.33, returned as 333.
        int conversionRateVal = this._serviceCheckUtil.checkConversionRate();   //メダル交換レート
        retTotalVal = (int)((float)medalCount / (float)conversionRateVal);

        return retTotalVal;
    }

    /// <summary>
    /// レベルアナウンス
    /// </summary>
    private void dispLevelAnnounce()
    {
        // The Settei value, cast to int, picks the digit sprite, so the level is drawn with the
        // same sprite set as the result totals.
        this.imgLevelAnnounceNum.sprite =
                this._spriteCache.getResultNum((int)this._localData.dGameEntity.Settei);

        AudioManager.Instance.PlaySE("se_peka", 0f);

        this.objLevelAnnounce.SetActive(true);
    }

    /// <summary>
    /// 獲得枚数線表示
    /// </summary>
    private void dispChangingGold()
    {
        // The panel is shifted 25 units right, then tweened back to its original x while its
        // CanvasGroup alpha rises from 0 to 1 over 0.5 s.
        float moveX = 25.0f;

        //表示位置を移動しておく
        this.imgGetGoldBase.transform.localPosition =
            new Vector2(this.imgGetGoldBase.transform.localPosition.x + moveX, this.imgGetGoldBase.transform.localPosition.y);

        RectTransform targetTransform = this.imgGetGoldBase.GetComponent<RectTransform>();
        CanvasGroup canvasGrp = imgGetGoldBase.GetComponent<CanvasGroup>();
        canvasGrp.alpha = 0f;
        this.imgGetGoldBase.SetActive(true);

        Sequence sequence = DOTween.Sequence();
        float duration = .5f;
        sequence.Append(
                targetTransform.DOLocalMoveX(targetTransform.localPosition.x - moveX, 0.5f)
            ).Join(
                DOTween.To(() => { return this.imgGetGoldBase.GetComponent<CanvasGroup>().alpha; },
                    alphaVal => { this.imgGetGoldBase.GetComponent<CanvasGroup>().alpha = alphaVal; },
                    1.0f, duration)
            ).AppendInterval(0.5f).OnComplete(() =>
            {
                // After a further 0.5 s hold, the count-up starts with the step size that
                // getIncrementVal picks for this payout.
                changingGoldIncrement(this._localData.changingGold
                    , getIncrementVal(this._localData.changingGold));
            }
        );
    }

    /// <summary>
    /// 獲得枚数増加
    /// </summary>
    /// <param name="changingGold">獲得枚数</param>
    /// <param name="incrementVal">増加値</param>
    private void changingGoldIncrement(int changingGold, int incrementVal)
    {
        // The counter is raised before the delay, so the check after the delay tests the next
        // value to show, and each tick schedules the next until that value exceeds the target; then
        // the payout itself is shown. For a payout of 61 with step 2 it shows 2, 4 and so on up to
        // 60, then 61. A payout of 0 goes straight to changingGoldIncrementAfter with no sound and
        // the text left at 0.
        this._currentDispChangingGold += incrementVal;
        DOVirtual.DelayedCall(this._changingGoldIncrementDuration,
        () =>
        {
            if (this._currentDispChangingGold <= changingGold)
            {
                AudioManager.Instance.PlaySE("se_gold", 0f);

                this.txtGetGold.text = this._currentDispChangingGold.ToString();
                this.changingGoldIncrement(changingGold, incrementVal);
            }
            else
            {
                this.txtGetGold.text = changingGold.ToString();
                this.changingGoldIncrementAfter();
            }
        });
    }

    /// <summary>
    /// 獲得枚数増加後
    /// </summary>
    private void changingGoldIncrementAfter()
    {
        //お客さまに設定を開かせるサービス当選時ならLVアナウンス表示
        if (this._serviceCheckUtil.checkOpenSetteiInSeisan())
        {
            // The level announcement appears only when checkOpenSetteiInSeisan reports that
            // service as active.
            this.dispLevelAnnounce();
        }
        DOVirtual.DelayedCall(0.1f,
        () =>
        {
            //戻るボタンを表示
            this.btnReturn.gameObject.SetActive(true);
            // The return button appears 0.1 s later and slides 10 units up over 0.5 s, measured
            // from its current position.
            this.btnReturn.transform.DOLocalMoveY(this.btnReturn.transform.localPosition.y + 10.0f, 0.5f);
        });
    }

    /// <summary>
    /// 増加値取得
    /// </summary>
    /// <param name="totalVal">払出枚数</param>
    /// <returns>メダル交換レートによって変化する払出枚数増加値</returns>
    private int getIncrementVal(int totalVal)
    {
        // The step size grows with the payout: 1 up to 30, 2 up to 100, 3 up to 200 and 4 above
        // that; for example, 150 gold counts in steps of 3.
        int retIncremtVal = 1;

        //払出枚数が30枚迄は+1を加算
        if (30 >= totalVal)
        {
            retIncremtVal = 1;
        }
        //払出枚数が30枚より大きく100枚迄なら+2を加算
        else if (30 < totalVal && 100 >= totalVal)
        {
            retIncremtVal = 2;
        }
        //払出枚数が100枚より大きく200枚迄なら+3を加算
        else if (100 < totalVal && 200 >= totalVal)
        {
            retIncremtVal = 3;
        }
        //払出枚数が200枚より大きければ+4を加算
        else
        {
            retIncremtVal = 4;
        }

        return retIncremtVal;
    }
    #endregion
}
