/*
 * Runs one play session of a three-reel slot machine scene in Unity. Awake collects the other
 * controller components, and Start resets the display, draws the first bonus and peka pattern, and
 * spins the reels. Play then cycles through reelSpinBefore, reelStop for each button,
 * tapUpStopButtonTran, allReelStopAfter and the next startReelSpin, with the waits scheduled
 * through DOTween delayed calls and Invoke. The game state lives in the shared LocalData
 * component, and these methods read and write it to decide whether a spin is a zone game, a
 * replay, a peka game or a bonus-hit game. A bonus hit goes through allReelStopBonusAfter into
 * per-game bonusGameTran calls; bonusGameEndTran then forces the reels stopped and calls
 * startZoneTran, which draws the next bonus and relights the zone LEDs before spinning again. When
 * no zone and no bonus remain, startSeisan shows the settlement wait gauge, and sceneChengeToTitle
 * saves data and leaves through MiddleScene.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Has no game state of its own apart from the public stop-button flags; every per-game value it
/// branches on is read from or written to LocalData.
/// </summary>
public class MainSceneController : MonoBehaviour {

    /// <summary>
    /// Supplies MainDispController and is the parent that showKaiseki attaches the analysis panel
    /// to.
    /// </summary>
    [SerializeField]
    private GameObject canvas;      //キャンバス
    [SerializeField]
    private GameObject objUtil;     //ユーティリティ
    [SerializeField]
    private GameObject pnlMain;     //メインパネル
    [SerializeField]
    private GameObject pnlHeader;     //ヘッダーパネル
    [SerializeField]
    private GameObject pnlResult;     //結果画面パネル
    [SerializeField]
    private GameObject imgReelL;     //リールL
    [SerializeField]
    private GameObject imgReelC;     //リールC
    [SerializeField]
    private GameObject imgReelR;     //リールR
    [SerializeField]
    private GameObject objPushButton;     //押せ！ボタン
    [SerializeField]
    private GameObject objPayOut;      //ペイアウト部分全般
    [SerializeField]
    private GameObject objBonusGameCount;      //ボーナスゲーム回数全般
    [SerializeField]
    private GameObject objAchievement;      //アチーブメント
    [SerializeField]
    private GameObject objWaitGage;      //ウェイトゲージ
    
    //デバッグ用
    [SerializeField]
    private TextMeshProUGUI txtDebug01;
    [SerializeField]
    private TextMeshProUGUI txtDebug02;
    [SerializeField]
    private TextMeshProUGUI txtDebug03;
    [SerializeField]
    private TextMeshProUGUI txtDebug04;
    [SerializeField]
    private TextMeshProUGUI txtDebug05;
    [SerializeField]
    private TextMeshProUGUI txtDebug06;
    [SerializeField]
    private TextMeshProUGUI txtDebug07;

    /// <summary>
    /// Cloned by showKaiseki each time it is called.
    /// </summary>
    [SerializeField]
    private GameObject objKaisekiPrfb;      //解析画面プレハブ


    /// <summary>
    /// Taken from this same GameObject in Awake; nearly every method reads or changes its fields,
    /// so the order of calls decides what each method sees.
    /// </summary>
    private LocalData _localData;      //ローカルデータスクリプト
    private MainDispController _mainDispCtrl;      //メイン表示コントロールスクリプト
    private DataDispController _dataDispCtrl;      //データ表示コントロールスクリプト
    private DataController _dataCtrl;      //データコントロールスクリプト
    private EffectController _effectCtrl;      //演出コントロールスクリプト
    private LotTransaction _lotTran;      //抽選トランザクションスクリプト
    private ReelController _reelCtrlL;      //リールL用コントロールスクリプト
    private ReelController _reelCtrlC;      //リールC用コントロールスクリプト
    private ReelController _reelCtrlR;      //リールR用コントロールスクリプト
    private PayOutController _payOutCtrl;      //払い出しコントロールスクリプト
    private BonusGameCountController _bonusGameCountCtrl;      //ボーナスゲーム回数コントロールスクリプト
    private PushButtonController _pushButtonCtrl;      //押せ！ボタンコントロールスクリプト
    private ServiceCheckUtil _serviceCheckUtil;      //サービス抽選ユーティリティスクリプト
    private AchievementCheckUtil _achievementCheckUtil;      //アチーブメントチェックスクリプト
    private AchievementDispController _achievementDispCtrl;      //アチーブメント表示コントロールスクリプト
    private ResultController _resultCtrl;      //圧勝リザルトコントロールスクリプト
    private WaitGageController _waitGageCtrl;      //ウェイトゲージコントロールスクリプト

    /// <summary>
    /// The three flags are set together by stopButtonAllEnable, stopButtonAllDisable and
    /// MainBlackOutClearAfterTran, and cleared one at a time in tapUpStopButtonTran; each value is
    /// also passed to MainDispController to choose the button sprite.
    /// </summary>
    public bool stopButtonL_enable;      //左停止ボタン操作可否フラグ
    public bool stopButtonC_enable;      //中停止ボタン操作可否フラグ
    public bool stopButtonR_enable;      //右停止ボタン操作可否フラグ
    /// <summary>
    /// Cleared in Start and in tapUpStopButtonDisableNowTran; nothing in this class sets it to
    /// true.
    /// </summary>
    public bool isDisableTapNow;      //押した停止ボタンがもともと操作不可だったか判定フラグ
    public bool isDebug;      //デバッグ判定フラグ
    //////////////////////
    //デバッグ用
    public float bonusKoyakuDelayTime;      //ボーナス小役演出間隔
    public bool isDebugHighSpeed;      //リール高速動作判定フラグ
    //////////////////////
    //-------------------------------------------------------------------------------



    private void Awake() {
        
        // On most platforms Unity ignores Application.targetFrameRate while vSyncCount is nonzero,
        // so vsync is switched off first for the 45 FPS cap to apply.
        QualitySettings.vSyncCount = 0;         //VSYNCをOFFにする

        Application.targetFrameRate = 45;       //アプリケーションのFPSを45にする   

        //各スクリプト取得
        _localData = gameObject.GetComponent<LocalData>();
        _dataCtrl = gameObject.GetComponent<DataController>();
        _lotTran = gameObject.GetComponent<LotTransaction>();
        _effectCtrl = GetComponent<EffectController>();
        _mainDispCtrl = canvas.GetComponent<MainDispController>();
        _dataDispCtrl = pnlHeader.GetComponent<DataDispController>();
        _reelCtrlL = imgReelL.GetComponent<ReelController>();
        _reelCtrlC = imgReelC.GetComponent<ReelController>();
        _reelCtrlR = imgReelR.GetComponent<ReelController>();
        _payOutCtrl = objPayOut.GetComponent<PayOutController>();
        _bonusGameCountCtrl = objBonusGameCount.GetComponent<BonusGameCountController>();
        _pushButtonCtrl = objPushButton.GetComponent<PushButtonController>();
        _serviceCheckUtil = objUtil.GetComponent<ServiceCheckUtil>();
        _achievementCheckUtil = objUtil.GetComponent<AchievementCheckUtil>();
        _achievementDispCtrl = objAchievement.GetComponent<AchievementDispController>();
        _waitGageCtrl = objWaitGage.GetComponent<WaitGageController>();
        _resultCtrl = pnlResult.GetComponent<ResultController>();

    } //Awake()ここまで



    // Use this for initialization
    void Start() {

        //ボーナスゲーム回数数値非表示
        objBonusGameCount.SetActive(false);

        // The display is put back to the no-bonus background, with the announcement hidden, before
        // any game data is initialized.
        _mainDispCtrl.setBackGround(LocalData.BONUS_TYPE.BONUS_NONE, false);
        _effectCtrl.hiddenBonusAnnounce(); //ボーナス告知非表示

        //ヘッダーデータ表示初期化
        _dataDispCtrl.initDisp();

        //払い出し数値表示
        _payOutCtrl.dispPayOutNum(0);


        //ゲームスタートに必要なデータ更新
        _dataCtrl.initGameDataToStart();


        // GA
        //「プレイ回数」については、１回プレイするごとに送信し、10, 20, 30, 50, 100, 150, 200回プレイ時も送信を行う
        sendUnityAnalyticsGamePlay(_localData.dGameEntity.GameStartCount); //プレイ回数送信


        // Sets the default last-stop data before any lottery; reelStop later copies the per-reel
        // last-stop images from LocalData onto each reel.
        _dataCtrl.setLastStopData(LocalData.KOYAKU.REACH); //REACHを基本停止役としてセットする

        //ボーナス小役＋回数データ表示更新
        _mainDispCtrl.dispBonusKoyakuCountData(_serviceCheckUtil.checkDispBonusKoyakuCount());

        // Because the opening spin counts as a peka game, allReelStopAfter will light the lamp for
        // pekaPatern and then set isBonusHitGame. The two lottery calls that follow must keep
        // their order, because lotPekaPatern takes the CompBonusFlg just drawn by lotCompBonus.
        _localData.isPekaGame = true;      //ペカゲーム判定フラグON

        //後述前兆ビッグボーナス当選チェック
        _localData.dGameEntity.CompBonusFlg = _lotTran.lotCompBonus(_localData.dGameEntity.CurrentMode);

        //演出パターン確定
        _localData.pekaPatern = _lotTran.lotPekaPatern(_localData.dGameEntity.CompBonusFlg, _localData.dGameEntity.Settei);

        isDisableTapNow = false;      //押した停止ボタンがもともと操作不可だったか判定フラグOFF

        //アチーブメント非表示
        objAchievement.SetActive(false);

        //初ゲームチェック
        checkToDispAchievement(_achievementCheckUtil.checkAchievement(MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_GAME_START, _localData.dGameEntity.GameStartCount));

        //押せ！ボタン内容非表示
        _pushButtonCtrl.hiddenPushButtonContent();


        //ゾーンLED全消し
        _effectCtrl.lightOffZoneLEDAll();
        //ボーナス小役非表示
        _effectCtrl.hiddenBonusKoyaku();
        //スクロール非表示
        _effectCtrl.hiddenScroll();
        //確定ランプ非表示
        _effectCtrl.lightOnKakuteiLamp(LocalData.PEKA_PATERN.NONE, true);

        //ウェイトゲージ非表示
        objWaitGage.SetActive(false);

        // The buttons are disabled before the spin starts. startReelSpin enables them 0.3 seconds
        // later unless bonusGameNow is set, in which case they stay disabled here.
        stopButtonAllDisable();      //停止ボタン操作不能ON

        startReelSpin();      //リール回転開始

    }




    // Update is called once per frame
    void Update() {
        
    }





    /// <summary>
    /// タイトルにシーン遷移する
    /// </summary>
    public void sceneChengeToTitle() {

        // The data update runs first, while this scene's components still exist, because LoadScene
        // below replaces the scene.
        _dataCtrl.updateDataToTitle(_localData);      //ローカルデータ更新


        // GlobalData is found by the object name ObjGlobalData at call time, so an object with
        // exactly that name and a GlobalData component must exist.
        GlobalData  globalData = GameObject.Find("ObjGlobalData").GetComponent<GlobalData>();      //GlobalDataスクリプト取得

        // The title is not loaded directly. MiddleScene is loaded, and the title is recorded in
        // GlobalData.nextScene.
        globalData.nextScene = GlobalData.SCENE_TYPE.SCENE_TITLE;      //次のシーンにタイトルをセットする


        SceneManager.LoadScene("MiddleScene");      //次のシーン[MiddleScene]に遷移する

    } //sceneChengeToTitle()ここまで




    /// <summary>
    /// リールを停止する
    /// </summary>
    /// <param name="reelNum">停止ボタン番号</param>
    public void reelStop(int reelNum) {

        // Button numbers are 1 for left, 2 for center and 3 for right, and any other value changes
        // nothing. Each case chooses the reel's stop symbol first and then clears isSpin, which
        // checkReelAllStop reads.
        switch (reelNum) {
            
            //左リール
            case 1:

                //リーチ目ゲーム判定時で　かつ　他のリールが停止済みの場合
                if (_localData.bonusReach != LocalData.BONUS_REACH.NONE && _reelCtrlC.isSpin == false && _reelCtrlR.isSpin == false) {

                    // Only the reel stopped last in a reach game is forced to the replay symbol.
                    // For example, with bonusReach set and the center and right reels already
                    // stopped, pressing left stops the left reel on REP; pressing left first would
                    // use lastStopKoyakuImgL instead.
                    _reelCtrlL.stopKoyaku = LocalData.KOYAKU_IMG.REP;      //リール停止する停止役をリプレイにする

                } else {

                    _reelCtrlL.stopKoyaku = _localData.lastStopKoyakuImgL;      //リール停止する停止役を格納する

                }

                _reelCtrlL.isSpin = false;     //回転終了判定フラグON

                break;


            //中リール
            case 2:

                //リーチ目ゲーム判定時で　かつ　他のリールが停止済みの場合
                if (_localData.bonusReach != LocalData.BONUS_REACH.NONE && _reelCtrlL.isSpin == false && _reelCtrlR.isSpin == false) {

                    // Same rule as the left reel, with the left and right reels checked instead.
                    _reelCtrlC.stopKoyaku = LocalData.KOYAKU_IMG.REP;      //リール停止する停止役をリプレイにする

                } else {

                    _reelCtrlC.stopKoyaku = _localData.lastStopKoyakuImgC;      //リール停止する停止役を格納する

                }

                _reelCtrlC.isSpin = false;     //回転終了判定フラグON

                break;


            //右リール
            case 3:

                //リーチ目ゲーム判定時で　かつ　他のリールが停止済みの場合
                if (_localData.bonusReach != LocalData.BONUS_REACH.NONE && _reelCtrlL.isSpin == false && _reelCtrlC.isSpin == false) {

                    // Same rule, with the left and center reels checked.
                    _reelCtrlR.stopKoyaku = LocalData.KOYAKU_IMG.REP;      //リール停止する停止役をリプレイにする

                } else {

                    _reelCtrlR.stopKoyaku = _localData.lastStopKoyakuImgR;      //リール停止する停止役を格納する

                }

                _reelCtrlR.isSpin = false;     //回転終了判定フラグON

                break;
        }

    } //reelStop()ここまで





    /// <summary>
    /// 画面消灯解除後の停止ボタン操作可能にする
    /// </summary>
    public void MainBlackOutClearAfterTran() {

        // Unlike stopButtonAllEnable, this resets each button sprite with a separate call and
        // always passes true.
        stopButtonL_enable = true;      //左停止ボタン操作可否フラグON
        stopButtonC_enable = true;      //中停止ボタン操作可否フラグON
        stopButtonR_enable = true;      //右停止ボタン操作可否フラグON

        //停止ボタンSPを通常に戻す
        _mainDispCtrl.stopButtonSpriteChange(1, true);
        _mainDispCtrl.stopButtonSpriteChange(2, true);
        _mainDispCtrl.stopButtonSpriteChange(3, true);

    } //MainBlackOutClearAfterTran()ここまで





    /// <summary>
    /// リール回転を開始する
    /// </summary>
    public void startReelSpin() {


        //ボーナスゲーム時以外はゲームスタート時の処理
        if (_localData.bonusGameNow == false) {

            // Zone bookkeeping, the payout reset and bonus-hit setup happen only outside bonus
            // games. While bonusGameNow is set, the reels spin with none of that, and the stop
            // buttons are not enabled by this method.
            reelSpinBefore();      //リール回転前の処理

            //停止ボタン操作設定
            DOVirtual.DelayedCall(
                0.3f,
                () => {
                    // The buttons become usable 0.3 seconds after the reels start turning.
                    stopButtonAllEnable();      //停止ボタン操作可能ON
                }
            );

        } //if() _localData.bonusGameNow ここまで


        // All three reels start together, whether or not reelSpinBefore has run.
        _reelCtrlL.reelSpin();      //左リール回転開始
        _reelCtrlC.reelSpin();      //中リール回転開始
        _reelCtrlR.reelSpin();      //右リール回転開始

    } //startReelSpin()ここまで






    /// <summary>
    /// リール回転前の処理
    /// </summary>
    public void reelSpinBefore() {

        /////////////////////////////////////////
        //リール停止トランザクション前後の押し順ナビ制御メソッド用判定フラグ
        _localData.reelStopAfterTranComp = false;      //リール停止トランザクション終了判定フラグOFF
        _localData.stopButtonEnable = false;        //停止ボタン操作可否フラグOFF
        /////////////////////////////////////////



        ////今ゲーム回転時に払い出し数値リセット
        if (_localData.dGameEntity.NowBonus == LocalData.BONUS_TYPE.BONUS_NONE) {

            // The payout counters are zeroed only when NowBonus is BONUS_NONE, so a payout shown
            // during a bonus carries over into the next spin.
            _localData.currentGetMedal = 0;      //現在ゲーム獲得メダル枚数数値は初期化する
            _localData.dispGetMedalCount = 0;      //獲得メダル枚数数値表示を初期化する
            _payOutCtrl.dispPayOutNum(_localData.currentGetMedal);
        }





        //ゾーン状態時
        if (_localData.dGameEntity.RemainingZoneCount > 0) {

            //押せ！ボタン停止を停止
            _localData.isDispPush = false;        //押せ！ボタン停止フラグOFF


            // prevZone keeps the count from before setDataZone. The next step rebuilds it: if
            // setDataZone drove the count below zero, prevZone becomes the old count minus one;
            // otherwise it becomes the new count. An old count of 5 that becomes 4 gives prevZone
            // 4, so lightOffZoneLED receives 5. An old count of 1 that becomes -1 gives prevZone
            // 0, so it receives 1.
            int prevZone = _localData.dGameEntity.RemainingZoneCount;      //現在ゾーンを格納しておく


            //払い出し数値初期化
            _payOutCtrl.dispPayOutNum(0);


            //最終的なゾーン数値を求める                
            _dataCtrl.setDataZone();


            //計算上のゾーン数値を求める
            prevZone = (_localData.dGameEntity.RemainingZoneCount < 0) ? prevZone - 1 : _localData.dGameEntity.RemainingZoneCount;

            //現在のゾーン消化による消費メダルを減算する
            //※リプレイを揃えた場合は再利用となるため、消化メダルが発生しない
            if (!_localData.isRepGame) {
                // Three medals are charged per zone game, clamped at zero: 2 becomes 0, and 10
                // becomes 7. A replay game skips the charge because allReelStopAfter set isRepGame
                // on the previous stop.
                _localData.dGameEntity.CurrentMedal = (_localData.dGameEntity.CurrentMedal - 3 < 0) ? 0 : _localData.dGameEntity.CurrentMedal - 3;
            }
            // The header shows the balance after the charge. The payout for the current compKoyaku
            // is then credited to CurrentMedal here, at spin start, so the header just drawn does
            // not include it.
            _dataDispCtrl.dispMedalCountData(_localData.dGameEntity.CurrentMedal);


            //停止後払い出しを加算しておく
            _localData.dGameEntity.CurrentMedal += _dataCtrl.getPayOutCount(_localData.compKoyaku);



            //ペカパターン突入時、消灯するゾーンを計算して消灯させる
            if (!_localData.pekaNow) {
                // While a peka sequence is running (pekaNow), the zone LEDs stay lit; otherwise
                // the LED at prevZone + 1 is switched off.
                _effectCtrl.lightOffZoneLED(prevZone + 1);
            }





            //残り前兆ゲーム数が0以下の場合
            if (_localData.dGameEntity.PresageGameCount <= 0) {

                //ボーナス当選ゲームの場合
                if (_localData.dGameEntity.CompBonusFlg != LocalData.BONUS_TYPE.BONUS_NONE) {

                    //ゾーンが0マスである場合、かつ、ボーナス当選の場合
                    if (_localData.dGameEntity.CompBonusFlg != LocalData.BONUS_TYPE.BONUS_NONE &&
                        _localData.dGameEntity.RemainingZoneCount == 0) {


                        //ゾーン数値を1マス戻しておく
                        _localData.dGameEntity.RemainingZoneCount++;
                    }


                    //抽選で直撃を引いた場合
                    if (_localData.bonusDirectHit) {

                        // The zone count has just been raised from 0 to 1 if needed. A direct hit
                        // then makes this spin the bonus-hit game, so the all-stop after it goes
                        // straight to allReelStopBonusAfter.
                        _localData.isPekaGame = false;      //ペカゲーム判定フラグOFF
                        _localData.isBonusHitGame = true;      //ボーナス当選ゲーム判定フラグON

                    } else {



                        // Without a direct hit, the spin becomes a peka game with a newly drawn
                        // pekaPatern. allReelStopAfter then lights the lamp and marks the
                        // following spin as the bonus-hit game.
                        _localData.isPekaGame = true;     //ペカゲーム判定フラグON

                        //ペカ演出パターン求める
                        _localData.pekaPatern = _lotTran.lotPekaPatern(_localData.dGameEntity.CompBonusFlg, _localData.dGameEntity.Settei);

                    }


                } //if ボーナス当選ゲーム場合 ここまで

            } //if() _localData.dGameEntity.PresageGameCount ここまで








            //押せ！ボタン押し順演出の判定フラグがOFFの場合
            if (_localData.pushEffect == LocalData.PUSH_EFFECT_PATERN.NONE) {

                //押せ！ボタン表示なし           
            }
            //ONの場合
            else {
                //押せ！ボタン出現フラグON
                _localData.isDispPush = true;

                //押せ！ボタンを出現させる
                _pushButtonCtrl.dispPushButtonTween();
            }










        } //if() _localData.dGameEntity.RemainingZoneCount ここまで
        //ボーナス当選ゲーム時
        else if (_localData.isBonusHitGame) {

            //ボーナス判別格納
            _localData.compKoyaku = _dataCtrl.getKoyakuFromBonusType(_localData.dGameEntity.CompBonusFlg);

            //最終停止格納
            _dataCtrl.setLastStopData(_localData.compKoyaku);



        } //else if() _localData.isBonusHitGame ここまで

    } //reelSpinBefore()ここまで






    /// <summary>
    /// 停止ボタンを離した時のトランザクション処理
    /// </summary>
    /// <param name="stopButtonNum">停止ボタン番号</param>
    public void tapUpStopButtonTran(int stopButtonNum) {

        // The assignment inside each call both clears that button's enable flag and passes false
        // to the sprite change. A button number outside 1 to 3 changes nothing here but still
        // reaches the all-stop check.
        switch (stopButtonNum) {
            case 1:
                _mainDispCtrl.stopButtonSpriteChange(1, stopButtonL_enable = false);      //左停止ボタン操作可否フラグOFF
                break;
            case 2:
                _mainDispCtrl.stopButtonSpriteChange(2, stopButtonC_enable = false);      //中停止ボタン操作可否フラグOFF
                break;
            case 3:
                _mainDispCtrl.stopButtonSpriteChange(3, stopButtonR_enable = false);      //右停止ボタン操作可否フラグOFF
                break;
        }


        //全リール停止している場合
        if (checkReelAllStop()) {

            // Runs only when checkReelAllStop finds isSpin cleared on all three reels, which
            // reelStop does per reel and bonusGameEndTran does for all three.
            allReelStopAfter();      //全リール停止後処理

        }


    } //tapUpStopButtonTran()ここまで





    /// <summary>
    /// 停止ボタン(押した時点で押せなかった)を離した時のトランザクション
    /// </summary>
    /// <param name="stopButtonNum">停止ボタン番号</param>
    public void tapUpStopButtonDisableNowTran(int stopButtonNum) {

        // Redraws the button sprite from the flag's current value without changing the flag, then
        // clears isDisableTapNow.
        switch (stopButtonNum) {
            case 1:
                _mainDispCtrl.stopButtonSpriteChange(1, stopButtonL_enable);      //左停止ボタン通常SPセット
                break;
            case 2:
                _mainDispCtrl.stopButtonSpriteChange(2, stopButtonC_enable);      //中停止ボタン通常SPセット
                break;
            case 3:
                _mainDispCtrl.stopButtonSpriteChange(3, stopButtonR_enable);      //右停止ボタン通常SPセット
                break;
        }


        isDisableTapNow = false;      //押した停止ボタンがもともと操作不可だったか判定フラグOFF

    } //tapUpStopButtonDisableNowTran()ここまで





    /// <summary>
    /// 全リールが停止した後の処理
    /// </summary>
    public void allReelStopAfter() {

        // A bonus-hit stop goes to allReelStopBonusAfter. Otherwise the next step depends on
        // compKoyaku: NONE or REPLAY schedules a spin or settlement, BELL or SUIKA starts the
        // payout count-up, and any other value schedules nothing here. Debug texts 5 to 7 are
        // blanked on a bonus-hit stop.
        if (_localData.isBonusHitGame) {


            txtDebug05.text = "";
            txtDebug06.text = "";
            txtDebug07.text = "";



        }




        // Cleared on every all-stop and set again below only after a replay stop, so the
        // three-medal charge in reelSpinBefore is skipped for the next zone spin only.
        _localData.isRepGame = false;      //リプレイゲーム判定フラグOFF



        //ボーナス当選ゲームの場合
        if (_localData.isBonusHitGame) {

            //ボーナス当選ゲーム判定フラグOFF
            //※こちらでボーナス当選ゲーム判定フラグをOFFにしない場合、
            //ボーナス中に停止ボタンを押すとまたボーナス演出メソッドが呼ばれるため、
            //フラグを事前にOFFにしている
            _localData.isBonusHitGame = false;


            allReelStopBonusAfter();      //リール全停止後のボーナスゲーム時の処理




            //ペカ小役当選ゲームの場合
        } else {

            //ペカパターンゲームの場合
            if (_localData.isPekaGame == true) {

                //確定ランプ点灯
                lightOnKakuteiLamp();

                //スクロール非表示
                _effectCtrl.hiddenScroll();


                //アチーブメント表示チェック
                //赤ビッグ告知当選時の場合
                if (_localData.pekaPatern == LocalData.PEKA_PATERN.RED) {
                    // Red and rainbow patterns pass 1 and 2 to the special-announce achievement
                    // check; other patterns check nothing here.
                    checkToDispAchievement(_achievementCheckUtil.checkAchievement(MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_BONUS_SPECIAL_ANNOUNCE, 1));

                    //虹ビッグ告知当選時の場合
                } else if (_localData.pekaPatern == LocalData.PEKA_PATERN.RAINBOW) {

                    checkToDispAchievement(_achievementCheckUtil.checkAchievement(MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_BONUS_SPECIAL_ANNOUNCE, 2));
                }



                //告知あったときのつもりで、ボーナスゲームの処理をしてしまう
                _localData.isBonusHitGame = true;

            } //if() _localData.isPekaGame ここまで






            //小役で停止の場合
            if (_localData.compKoyaku == LocalData.KOYAKU.NONE || _localData.compKoyaku == LocalData.KOYAKU.REPLAY) {


                //抽選でゾーンが残っているか、ボーナスゲーム当選時
                if (_localData.dGameEntity.RemainingZoneCount > 0 || _localData.isBonusHitGame) {

                    /////////////////////////
                    //リプレイゲームなら、必要データを更新
                    if (_localData.compKoyaku == LocalData.KOYAKU.REPLAY) {


                        // Makes the next zone spin skip the medal charge in reelSpinBefore.
                        _localData.isRepGame = true;      //リプレイゲーム判定フラグON

                        //////////////////////////////////////////////////////////////////////////////////
                        //【特例】　ペカゲーム以外時にリプレイリーチ目停止の場合、リプレイ音を再生する
                        if (_localData.isPekaGame == false) {

                            // The replay sound plays only outside peka games; in a peka game only
                            // debug text 7 changes.
                            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_replay");

                            txtDebug07.text = "PekaGame:false playSE";

                        } else {

                            txtDebug07.text = "PekaGame:true not playSE";

                        }
                        //////////////////////////////////////////////////////////////////////////////////


                    } //if() _localData.compKoyaku ここまで



                    // The next spin starts 0.8 seconds after the stop. Since a peka game set
                    // isBonusHitGame above, this branch also runs with no zone left, and the next
                    // reelSpinBefore then loads the bonus's stop data through its bonus-hit
                    // branch.
                    DOVirtual.DelayedCall(
                        0.8f,
                        () => {

                            startReelSpin();      //リール回転開始
                        }
                     );

                    //停止後払い出しは無いので払い出し表示はなし



                } //if(リプレイゲーム、ボーナスゲーム ここまで
                //ゾーン無しで小停止時
                else {
                    // With no zone left and no bonus hit, the scroll is hidden and settlement
                    // starts 0.5 seconds later.
                    _effectCtrl.hiddenScroll();



                    DOVirtual.DelayedCall(
                        0.5f,
                        () => {

                            //精算処理開始
                            startSeisan();      //精算処理開始
                        }
                     );

                } //else ゾーン無し小停止時 ここまで






            //停止後払い出し役ゲームの場合
            } else if (_localData.compKoyaku == LocalData.KOYAKU.BELL || _localData.compKoyaku == LocalData.KOYAKU.SUIKA) {

                //獲得メダル枚数数値更新
                _localData.currentGetMedal = _dataCtrl.getPayOutCount(_localData.compKoyaku);

                //停止後払い出しを表示
                _payOutCtrl.startDispPayOutIncrement(0, _localData.currentGetMedal);
            }



        } //if/else() _localData.isBonusHitGame ここまで

    } //allReelStopAfter()ここまで






    /// <summary>
    /// 全リールが停止した後のボーナス演出ゲーム時の処理
    /// </summary>
    public void allReelStopBonusAfter() {

        //告知演出表示コンテンツ

        //直撃当選時
        if (_localData.bonusDirectHit == true) {

            //スクロール非表示
            _effectCtrl.hiddenScroll();

            //告知ビッグ演出ではボーナス確定ランプを通常告知として点灯させる
            _effectCtrl.lightOnKakuteiLamp(LocalData.PEKA_PATERN.NORMAL, false);
        }


        //背景バックグラウンド変更
        _mainDispCtrl.setBackGround(_localData.dGameEntity.CompBonusFlg, false);     //false:ボーナス演出中

        //ボーナス告知停止音再生
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_compline");


        //告知演出(ランプを含む)表示
        _effectCtrl.dispBonusAnnounce(_localData.dGameEntity.CompBonusFlg);

        //ボーナスライト円演出表示
        _effectCtrl.dispBonusLightCircle(true);


        //ボーナス当選時のデータを設定する
        _dataCtrl.setDataBonusComp();

        //ボーナスゲーム表示開始以下メソッドで実施
        allReelStopBonusAfterTran();

    }//allReelStopBonusAfter()ここまで





    /// <summary>
    /// ボーナス演出ゲーム開始トランザクション
    /// </summary>
    private void allReelStopBonusAfterTran() {


        //////////////////////////////////////////////////////////////////////////////
        //当選BGMを入れる

        int CheckTotalCountBonus = _localData.dGameEntity.RegBonusCount + _localData.dGameEntity.NBigBonusCount + _localData.dGameEntity.SBigBonusCount;

        //大合計ボーナスカウントが10回未満の場合
        if (CheckTotalCountBonus < 10) {
            // The total is the sum of the REG, normal big and special big counters in dGameEntity.
            // Below 10, the BGM follows CompBonusFlg. At exactly 10, 20 or 30, a milestone track
            // plays instead. At any other count, such as 15 or 31, no PlayBGM call is made and the
            // current music continues.
            switch (_localData.dGameEntity.CompBonusFlg) {
                case LocalData.BONUS_TYPE.BONUS_REG:
                    SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM("bgm_reg", 0.9f);
                    break;
                case LocalData.BONUS_TYPE.BONUS_N_BIG:
                    SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM("bgm_nbig", 0.9f);
                    break;
                case LocalData.BONUS_TYPE.BONUS_S_BIG:
                    SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM("bgm_sbig", 0.9f);
                    break;
            }

            //大合計ボーナスカウントが10回の場合
        } else if (CheckTotalCountBonus == 10) {
            SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM("bgm_a", 0.9f);
           
            //大合計ボーナスカウントが20回の場合
        } else if (CheckTotalCountBonus == 20) {
            SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM("bgm_b", 0.9f);
           
            //大合計ボーナスカウントが30回の場合
        } else if (CheckTotalCountBonus == 30) {
            SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM("bgm_c", 0.9f);

        }
        ///////////////////////////////////////////////////////////////////////




        //アチーブメント表示チェック
        //初ビッグ当選チェック
        checkToDispAchievement(_achievementCheckUtil.checkAchievement(MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_FIRST_BONUS, (int)_localData.dGameEntity.CompBonusFlg));

        //ビッグコンボチェック
        checkToDispAchievement(_achievementCheckUtil.checkAchievement(MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_BONUS_COMBO, _localData.dGameEntity.RegBonusCount + _localData.dGameEntity.NBigBonusCount + _localData.dGameEntity.SBigBonusCount));

        //ウルトラビッグ合計回数チェック
        int totalData = _localData.dGameEntity.RegBonusCount + _localData.dGameEntity.NBigBonusCount + _localData.dGameEntity.SBigBonusCount + _localData.dHistoryEntity.TotalRegBonus + _localData.dHistoryEntity.TotalNBigBonus + _localData.dHistoryEntity.TotalSBigBonus;

        // The grand total adds the three dGameEntity bonus counters to the three bonus totals in
        // dHistoryEntity.
        checkToDispAchievement(_achievementCheckUtil.checkAchievement(MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_BONUS_COUNT_GRAND_TOTAL, totalData));



        //ヘッダー表示データエリア更新
        _dataDispCtrl.dispRegData(_localData.dGameEntity.RegBonusCount);      //数値表示
        _dataDispCtrl.dispNBigData(_localData.dGameEntity.NBigBonusCount);      //数値表示
        _dataDispCtrl.dispSBigData(_localData.dGameEntity.SBigBonusCount);      //数値表示



        //払い出し獲得メダル数値を更新する
        _payOutCtrl.startDispPayOutIncrement(0, _localData.currentGetMedal);







    } //allReelStopBonusAfterTran()ここまで






    /// <summary>
    /// ゾーン状態時払い出し数値 終了後処理
    /// </summary>
    public void dispPayOutInZoneAfter() {

        //ゾーン状態時の場合
        if (_localData.dGameEntity.RemainingZoneCount > 0) {

            //リール回転開始
            DOVirtual.DelayedCall(
                0.7f,
                () => {
                    // With zones left, the next spin follows 0.7 seconds after the payout display
                    // ends.
                    startReelSpin();
                }
            );
        //ゾーン無し時
        } else {

            // With no zone left, settlement starts after 0.25 seconds instead.
            DOVirtual.DelayedCall(
                0.25f,
                () => {

                    //精算処理開始
                    startSeisan();
                });
        }

    } //dispPayOutInZoneAfter()ここまで





    /// <summary>
    /// 全リール停止してるか判定する
    /// </summary>
    /// <returns>全リール停止判定結果</returns>
    public bool checkReelAllStop() {

        // Returns true only when all three reels have isSpin false; one reel still spinning gives
        // false.
        bool isAllReelStop = false;      //回転判定フラグ


        if (_reelCtrlL.isSpin == false && _reelCtrlC.isSpin == false && _reelCtrlR.isSpin == false) {

            isAllReelStop = true;        //回転判定フラグON
        }

        return isAllReelStop;
    }





    /// <summary>
    /// 停止ボタン操作可能ON
    /// </summary>
    public void stopButtonAllEnable() {

        stopButtonL_enable = true;      //左停止ボタン操作可否フラグON
        stopButtonC_enable = true;      //中停止ボタン操作可否フラグON
        stopButtonR_enable = true;      //右停止ボタン操作可否フラグON

        // The three flags just set are passed in one call, so all buttons switch to their enabled
        // sprite together.
        _mainDispCtrl.stopButtonSpriteChangeAll(stopButtonL_enable, stopButtonC_enable, stopButtonR_enable);      //全停止ボタン通常SPセット

    } //stopButtonAllEnable()ここまで





    /// <summary>
    /// 停止ボタン操作不能ON
    /// </summary>
    public void stopButtonAllDisable() {

        stopButtonL_enable = false;      //左停止ボタン操作可否フラグOFF
        stopButtonC_enable = false;      //中停止ボタン操作可否フラグOFF
        stopButtonR_enable = false;      //右停止ボタン操作可否フラグOFF

        //全停止ボタン停止中SPセット
        _mainDispCtrl.stopButtonSpriteChangeAll(stopButtonL_enable, stopButtonC_enable, stopButtonR_enable);

    } //stopButtonAllDisable()ここまで




    /// <summary>
    /// ボーナス小役演出を最初に実行する
    /// </summary>
    private void dispBonusKoyakuFirst() {

        //ボーナス1ゲーム目演出
        _effectCtrl.dispBonusKoyaku(_localData.compBonusKoyaku, 1);



    } //dispBonusKoyakuFirst()ここまで




    /// <summary>
    /// ボーナスゲーム中トランザクション
    /// </summary>
    /// <param name="isStart">true:ボーナスゲーム開始  false:ボーナスゲーム開始以外(デフォルト値)</param>
    public void bonusGameTran(bool isStart = false) {

        //ボーナスゲーム開始
        if (isStart == true) {
            //スクロール演出表示
            _effectCtrl.dispBonusScroll();

            //残ゲーム数表示
            objBonusGameCount.SetActive(true);
        }



        //ボーナスゲーム回数数値を更新してから
        //残ゲーム数数値を更新してから
        _localData.currentBonusGameNum++;
        // currentBonusGameNum is raised before the effect call, so a count starting at 0 is shown
        // as game 1. remainingBonusGame is lowered before it is displayed, so a value of 10 before
        // the call is shown as 9.
        _localData.remainingBonusGame--;



        //残ゲーム数表示を更新する
        _bonusGameCountCtrl.dispBonusGameCount(_localData.remainingBonusGame);



        //ボーナス小役判定抽選を行う
        _localData.compBonusKoyaku = _lotTran.lotBonusKoyaku(_localData.dGameEntity.CompBonusFlg, _localData.dGameEntity.Settei);


        //払い出し通算数を更新する
        //小役判定抽選から払い枚数を決める
        int payOut = _dataCtrl.getPayOutCount(_localData.compBonusKoyaku);





        //ボーナス残り枚数減算前に小役数を判定して、小役数データを更新する
        _localData.dGameEntity.BonusGameCount++;
        // BonusGameCount rises on every call, and the bell or suika counter rises only for that
        // koyaku. The same payOut is then added to both currentGetMedal and CurrentMedal, and the
        // count-up runs from dispGetMedalCount to the new currentGetMedal.
        if (_localData.compBonusKoyaku == LocalData.BONUS_KOYAKU.BELL) {
            _localData.dGameEntity.BonusBellCount++;
        } else if (_localData.compBonusKoyaku == LocalData.BONUS_KOYAKU.SUIKA) {
            _localData.dGameEntity.BonusSuikaCount++;
        }


        //ボーナス回数数値表示更新        
        _dataDispCtrl.dispBonusGameCountData(_localData.dGameEntity.BonusGameCount);
        _dataDispCtrl.dispBellCountData(_localData.dGameEntity.BonusBellCount);
        _dataDispCtrl.dispSuikaCountData(_localData.dGameEntity.BonusSuikaCount);







        //獲得メダル枚数数値更新
        _localData.currentGetMedal += payOut;

        //現在メダル枚数更新
        _localData.dGameEntity.CurrentMedal += payOut;




        //ボーナス小役演出表示
        _effectCtrl.dispBonusKoyaku(_localData.compBonusKoyaku, _localData.currentBonusGameNum);


        //アチーブメント表示チェック
        //1ゲーム獲得枚数チェック
        checkToDispAchievement(_achievementCheckUtil.checkAchievement(MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_GET_MEDAL_IN_GAME, _localData.dGameEntity.CurrentMedal));
        //総獲得枚数チェック
        checkToDispAchievement(_achievementCheckUtil.checkAchievement(MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_GET_MEDAL_GRAND_TOTAL, _localData.dHistoryEntity.TotalGetMedalCount + _localData.dGameEntity.CurrentMedal));



        //払い出し獲得メダル数値を更新する
        _payOutCtrl.startDispPayOutIncrement(_localData.dispGetMedalCount, _localData.currentGetMedal);



    } //bonusGameTran()ここまで








    /// <summary>
    /// ボーナスゲーム終了トランザクション
    /// </summary>
    public void bonusGameEndTran() {

        // With bonusGameNow cleared, the next startReelSpin runs reelSpinBefore and enables the
        // stop buttons again.
        _localData.bonusGameNow = false;      //ボーナスゲーム中判定フラグOFF


        _dataCtrl.setLastStopDataBonusKoyaku(_localData.compBonusKoyaku);      //最終停止用データセットメソッド(ボーナス停止役版)

        //最終停止データをリールにセットする
        _reelCtrlL.stopKoyaku = _localData.lastStopKoyakuImgL;
        _reelCtrlC.stopKoyaku = _localData.lastStopKoyakuImgC;
        _reelCtrlR.stopKoyaku = _localData.lastStopKoyakuImgR;
        // Clearing isSpin here stops the reels without any button press; each reel has already
        // received its stop symbol from the final bonus koyaku.
        _reelCtrlL.isSpin = false;
        _reelCtrlC.isSpin = false;
        _reelCtrlR.isSpin = false;


        //スクロール非表示
        _effectCtrl.hiddenScroll();

        //ボーナスライト円演出非表示
        _effectCtrl.dispBonusLightCircle(false);

        //ボーナスゲーム中確定ランプ消灯させる
        _effectCtrl.lightOnKakuteiLamp(LocalData.PEKA_PATERN.NONE, true);


        //ボーナスゲーム回数表示非表示
        objBonusGameCount.SetActive(false);



        //大合計ボーナスカウントが10回未満の場合、BGMをフェードアウトする
        if ((_localData.dGameEntity.RegBonusCount + _localData.dGameEntity.NBigBonusCount + _localData.dGameEntity.SBigBonusCount) < 10) {
            // Below 10 total bonuses the bonus BGM fades out. From 10 on, the track started in
            // allReelStopBonusAfterTran is left playing here.
            SingletonMonoBehaviour<AudioManager>.Instance.FadeOutBGM(0.3f);
        }
            



        //ゾーン状態トランザクション
        startZoneTran();

    } //bonusGameEndTran()ここまで





    /// <summary>
    /// ボーナス小役演出を遅延実行前にセットさせておく
    /// </summary>
    public void dispBonusKoyakuDelay() {

        _effectCtrl.dispBonusKoyaku(_localData.compBonusKoyaku, _localData.currentBonusGameNum);

    } //dispBonusKoyakuDelay()ここまで






    /// <summary>
    /// ゾーン状態トランザクション
    /// </summary>
    public void startZoneTran() {

        /////////////////////////
        //各データの再セットと準備

        //前兆演出フラグは引き継ぎません。
        _localData.dGameEntity.PresageMode = LocalData.PRESAGE_MODE.NONE;

        //セットゾーン数値
        _localData.dGameEntity.RemainingZoneCount = LocalData.ZONE_GAME_COUNT;

        //ボーナス当選抽選をするような初期化
        _localData.dGameEntity.CompBonusFlg = LocalData.BONUS_TYPE.BONUS_NONE;

        //ボーナス当選ゲーム判定フラグオフ
        _localData.isBonusHitGame = false;

        //ペカゲーム判定フラグオフ
        _localData.isPekaGame = false;

        //直撃判定フラグオフ
        _localData.bonusDirectHit = false;

        //押せ！ボタン押し順演出による演出フラグオフ
        _localData.pushToPeka = false;

        //ペカ継続判定フラグオフ
        _localData.pekaNow = false;


        //バックグラウンド変更
        _mainDispCtrl.setBackGround(LocalData.BONUS_TYPE.BONUS_NONE, true);     //通常




        //前兆ビッグ確定回数あるか判定

        ////前兆ビッグあり
        if (_localData.dGameEntity.CommitBonusCount > 0) {

            // A pending committed bonus takes priority: its counter drops by one, and lotCompBonus
            // is drawn instead of lotCompBonusToZoneStart.
            _localData.dGameEntity.CommitBonusCount--;      //前兆ビッグ残確定回数減算


            //ビッグ当選抽選を実施する
            _localData.dGameEntity.CompBonusFlg = _lotTran.lotCompBonus(_localData.dGameEntity.CurrentMode);

        //メダル3000枚超の場合
        }else if(_localData.dGameEntity.CurrentMedal > 3000 && _localData.dGameEntity.GameStartCount <= 3){

            //ゲームスタート回数が3回以下の場合
            if (_localData.dGameEntity.GameStartCount <= 3) {

                //本来ボーナス当選が出ちゃう場合でも、非当選にするため0を代入
                _localData.dGameEntity.CompBonusFlg = LocalData.BONUS_TYPE.BONUS_NONE;

                // CompBonusFlg was already reset to BONUS_NONE above, so the medal-cap branches
                // simply skip the lottery.
                Debug.Log("3,000枚以上でプレイ回数3回以下なので非当選です");

            }

        //メダル6000枚超の場合
        } else if (_localData.dGameEntity.CurrentMedal > 6000 && _localData.dGameEntity.GameStartCount <= 6) {
            // The else-if branches are tried in order, and each needs both of its conditions. With
            // CurrentMedal 5000 and GameStartCount 5, all three fail and the lottery runs. With
            // 7000 and 5, the first fails (5 is above 3) and the second blocks the bonus.
            if (_localData.dGameEntity.GameStartCount <= 6) {

                _localData.dGameEntity.CompBonusFlg = LocalData.BONUS_TYPE.BONUS_NONE;

                Debug.Log("6,000枚以上でプレイ回数6回以下なので非当選です");

            }

        //メダル9000枚超の場合
        } else if (_localData.dGameEntity.CurrentMedal > 9000 && _localData.dGameEntity.GameStartCount <= 9) {
            if (_localData.dGameEntity.GameStartCount <= 9) {

                _localData.dGameEntity.CompBonusFlg = LocalData.BONUS_TYPE.BONUS_NONE;

                Debug.Log("9,000枚以上でプレイ回数10回以下なので非当選です");

            }

            
        //ビッグ当選抽選を実施する
        } else {

            //ビッグボーナス抽選以下で行う
            _localData.dGameEntity.CompBonusFlg = _lotTran.lotCompBonusToZoneStart(_localData.dGameEntity.CurrentMode);


        } //ビッグ当選抽選 ここまで



        //ボーナス当選が有る場合
        if (_localData.dGameEntity.CompBonusFlg != LocalData.BONUS_TYPE.BONUS_NONE) {

            //前兆ゲーム数を抽選する
            _localData.dGameEntity.PresageGameCount = _lotTran.lotZentyoGameCountZoneHit(_localData.dGameEntity.RemainingZoneCount);

            //前兆モードをAモード固定で組む
            _localData.dGameEntity.PresageMode = LocalData.PRESAGE_MODE.A;

            //直撃抽選判定を行う
            _localData.bonusDirectHit = _lotTran.judgeBonusDirectHit(_localData.dGameEntity.RemainingZoneCount, _localData.dGameEntity.PresageGameCount, true);
        }




        //ゾーンスタート
        //点灯準備
        startLightOnZoneLED();

    } //startZoneTran()ここまで






    /// <summary>
    /// ゾーンLED点灯の準備
    /// </summary>
    public void startLightOnZoneLED() {

        // The assignment inside the argument list stores 1 in targetLightOnZoneLED and passes it
        // as the first LED to light, so lighting restarts from LED 1 for the current mode.
        _effectCtrl.lightOnZoneLED(
            
            _effectCtrl.targetLightOnZoneLED = 1,  //ターゲットゾーンLED点灯番号を保存しておく
            _localData.dGameEntity.CurrentMode,               //現在内部モード
            true                                              //最後のゾーンLEDを連続点灯表示するかフラグ
            
        );        

    } //startLightOnZoneLED()ここまで






    /// <summary>
    /// 全てのゾーンLED点灯後処理
    /// </summary>
    public void allZonLEDLightOnAfterTran() {

        //ゾーンスクロール演出表示
        _effectCtrl.dispZoneScroll();


        //払い出し数値初期化
        _payOutCtrl.dispPayOutNum(0);


        // startReelSpin is scheduled by its name as a string, so renaming that method breaks this
        // call without a compile error. The spin comes 1.2 seconds after the zone scroll and the
        // payout reset.
        Invoke("startReelSpin", 1.2f);




    } //allZonLEDLightOnAfterTran()ここまで






    /// <summary>
    /// 確定ランプ点灯
    /// </summary>
    public void lightOnKakuteiLamp() {

        // Uses the pekaPatern already stored in LocalData, so the pattern must be drawn before
        // this runs.
        _effectCtrl.lightOnKakuteiLamp(_localData.pekaPatern, true);



    }//lightOnKakuteiLamp()ここまで





    /// <summary>
    /// 解析表示をする
    /// </summary>
    public void showKaiseki() {

        //解析表示プレハブ複製
        GameObject objKaiseki = Instantiate(objKaisekiPrfb) as GameObject;

        //解析表示プレハブをキャンバスにのせる
        objKaiseki.name = objKaisekiPrfb.name;
        // The clone takes the prefab's name, dropping the "(Clone)" suffix Unity adds. SetParent
        // with worldPositionStays false keeps the zero local position under the canvas.
        objKaiseki.transform.localPosition = new Vector2(0, 0);
        objKaiseki.transform.SetParent(canvas.gameObject.transform, false);


    } //showKaiseki()ここまで






    /// <summary>
    /// アチーブメント表示チェック
    /// </summary>
    /// <param name="achievementNo">アチーブメント番号</param>
    public void checkToDispAchievement(int achievementNo) {

        //達成アチーブメント番号がある場合
        if (achievementNo > 0) {

            //達成アチーブメント番号を追加する
            _localData.aryAchieve.Add(achievementNo);


            //表示待ちが今回追加分のみの場合
            if(_localData.aryAchieve.Count <= 1){
                // Values of 0 or below mean nothing was achieved and are ignored. A new entry
                // starts the display only when it is alone in aryAchieve; while older entries
                // remain, it is just queued.
                _achievementDispCtrl.dispAchievementTran();
            }

        }
    }//checkToDispAchievement()ここまで







    /// <summary>
    /// 精算処理開始
    /// </summary>
    public void startSeisan() {

        //BGMフェードアウト
        SingletonMonoBehaviour<AudioManager>.Instance.FadeOutBGM(0.3f);


        // Settlement fades the BGM over 0.3 seconds and hands control to the wait gauge with the
        // SEISAN type.
        _waitGageCtrl.dispWaitGage(WaitGageController.WAIT_TYPE.SEISAN);      //ウェイトゲージ表示：精算処理タイプ設定






    } //startSeisan()ここまで







    /// <summary>
    /// 圧勝感リザルト画面表示
    /// </summary>
    public void showResult() {


        _resultCtrl.dispResult(); //圧勝感リザルト画面表示


    } //showResult()ここまで






    ////////////////////////////////////////////////////////////////////////////////
    // イベント毎に送信する
    private void sendUnityAnalyticsGamePlay(int gamePlayCount) {
        // Only the eight listed counts (1, 10, 20, 30, 50, 100, 150 and 200) send an event; any
        // other count, such as 2 or 40, sends nothing.
        switch (gamePlayCount) {
            case 1:
                SingletonMonoBehaviour<UnityAnalyticsManager>.Instance.sendCustomEvent(UnityAnalyticsManager.EVENT_TYPE.FIRST_GAME_PLAY);
                break;
            case 10:
                SingletonMonoBehaviour<UnityAnalyticsManager>.Instance.sendCustomEvent(UnityAnalyticsManager.EVENT_TYPE.GAME_PLAY_10);
                break;
            case 20:
                SingletonMonoBehaviour<UnityAnalyticsManager>.Instance.sendCustomEvent(UnityAnalyticsManager.EVENT_TYPE.GAME_PLAY_20);
                break;
            case 30:
                SingletonMonoBehaviour<UnityAnalyticsManager>.Instance.sendCustomEvent(UnityAnalyticsManager.EVENT_TYPE.GAME_PLAY_30);
                break;
            case 50:
                SingletonMonoBehaviour<UnityAnalyticsManager>.Instance.sendCustomEvent(UnityAnalyticsManager.EVENT_TYPE.GAME_PLAY_50);
                break;
            case 100:
                SingletonMonoBehaviour<UnityAnalyticsManager>.Instance.sendCustomEvent(UnityAnalyticsManager.EVENT_TYPE.GAME_PLAY_100);
                break;
            case 150:
                SingletonMonoBehaviour<UnityAnalyticsManager>.Instance.sendCustomEvent(UnityAnalyticsManager.EVENT_TYPE.GAME_PLAY_150);
                break;
            case 200:
                SingletonMonoBehaviour<UnityAnalyticsManager>.Instance.sendCustomEvent(UnityAnalyticsManager.EVENT_TYPE.GAME_PLAY_200);
                break;
        }
    }



    /// <summary>
    /// 現在デバッグで実施したい項目
    /// </summary>
    private void debugTran() {

    } //debugTran()ここまで





    /// <summary>
    /// デバッグ用処理
    /// </summary>
    public void debug(int num) {

        switch (num) {
            case 1:

                break;
            case 2:
            

                break;
        }

    }





    /// <summary>
    /// デバッグデータ(画面上)を表示する
    /// </summary>
    public void dispDebugData() {
        // Writes the presage game count, the direct-hit and push-to-peka flags (as o or -) and the
        // bonus type to four debug texts.
        txtDebug01.text = "zentyo G:" + _localData.dGameEntity.PresageGameCount;

        if (_localData.bonusDirectHit) {
            txtDebug02.text = "direct bonus:" + "o";
        } else {
            txtDebug02.text = "direct bonus:" + "-";
        }

        if (_localData.pushToPeka) {
            txtDebug03.text = "push to peka:" + "o";
        } else {
            txtDebug03.text = "push to peka:" + "-";
        }

        //CompBonusFlagの数値を文字列に換算して判別しやすくする

        string bonusType = "None";

        // Any CompBonusFlg other than the three named types, BONUS_NONE included, shows as "None".
        switch (_localData.dGameEntity.CompBonusFlg) {
            case LocalData.BONUS_TYPE.BONUS_REG:
                bonusType = "REG";
                break;
            case LocalData.BONUS_TYPE.BONUS_N_BIG:
                bonusType = "N_BIG";
                break;
            case LocalData.BONUS_TYPE.BONUS_S_BIG:
                bonusType = "S_BIG";
                break; 
        }

        txtDebug04.text = "comp bonus:" + bonusType;

    } //dispDebugData()ここまで






    /// <summary>
    /// デバッグ用の最終停止を表示する
    /// </summary>
    private void debugDispLastStop() {

        // The debug images are found by name on every call, so objects named ImgDebugLastStop1 to
        // ImgDebugLastStop3 must be in the scene.
        Image imgDebugLastStop1 = GameObject.Find("ImgDebugLastStop1").GetComponent<Image>();
        Image imgDebugLastStop2 = GameObject.Find("ImgDebugLastStop2").GetComponent<Image>();
        Image imgDebugLastStop3 = GameObject.Find("ImgDebugLastStop3").GetComponent<Image>();





        // Reels 1 to 3 pair the left, center and right last-stop images with the matching debug
        // image.
        for (int reelNum = 1; reelNum <= 3; reelNum++) {

            LocalData.KOYAKU_IMG stopKoyaku = LocalData.KOYAKU_IMG.NONE;
            Image debugImageReel = null;
            switch (reelNum) {
                case 1:
                    debugImageReel = imgDebugLastStop1;
                    stopKoyaku = _localData.lastStopKoyakuImgL;
                    break;
                case 2:
                    debugImageReel = imgDebugLastStop2;
                    stopKoyaku = _localData.lastStopKoyakuImgC;
                    break;
                case 3:
                    debugImageReel = imgDebugLastStop3;
                    stopKoyaku = _localData.lastStopKoyakuImgR;
                    break;
            }

            //停止画像SPセット
            Sprite debugImageSprite = null;
            // Sprites load from Resources under Images/Reel/. A KOYAKU_IMG outside the five listed
            // cases leaves the sprite null, and null is then assigned to that reel's image.
            string path = "Images/Reel/";
            switch (stopKoyaku) {
                case LocalData.KOYAKU_IMG.REP:
                    debugImageSprite = Resources.Load<Sprite>(path + "KoyakuImgR");
                    break;
                case LocalData.KOYAKU_IMG.BELL:
                    debugImageSprite = Resources.Load<Sprite>(path + "KoyakuImgB");
                    break;
                case LocalData.KOYAKU_IMG.SUIKA:
                    debugImageSprite = Resources.Load<Sprite>(path + "KoyakuImgS");
                    break;
                case LocalData.KOYAKU_IMG.W_SEVEN:
                    debugImageSprite = Resources.Load<Sprite>(path + "KoyakuImgW7");
                    break;
                case LocalData.KOYAKU_IMG.R_SEVEN:
                    debugImageSprite = Resources.Load<Sprite>(path + "KoyakuImgR7");
                    break;
            }

            //画像データ書き変え
            debugImageReel.sprite = debugImageSprite;
        }




    } //debugDispLastStop()ここまで








}
