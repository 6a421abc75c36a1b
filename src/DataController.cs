/*
 * Holds the rule logic and persistence steps of the medal and bonus game. At start it seeds
 * per-session state in LocalData; each game setDataZone draws the koyaku, bonus, presage and
 * effect and picks the stop images. Other methods compute payouts and bonus counts, and when
 * leaving for the title it writes gold, start count and history back through the data access
 * classes. Draws go through LotTransaction; LocalData and LotTransaction come from this GameObject
 * and ServiceCheckUtil from objUtil. Most methods mutate LocalData.dGameEntity, so
 * initGameDataToStart must have created it first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/* ============================================================================
 * データコントローラー
 * ============================================================================ */
public class DataController : MonoBehaviour {
    /*----------------------------------------------------------
     * データコントローラー基底クラスのローカル変数
     * ----------------------------------------------------------*/
#region Local Value
    //objUtil GameObject
    [SerializeField]
    private GameObject objUtil;
    // LocalData保持用ローカル変数
    private LocalData _localData;
    // LotTransaction保持用ローカル変数
    private LotTransaction _lotTran;
    // ServiceCheckUtil保持用
    private ServiceCheckUtil _serviceCheckUtil;
#endregion
    /*----------------------------------------------------------
     * データコントローラー基底クラスのアウェイクメソッド
     * ----------------------------------------------------------*/
    void Awake() {
        //LocalDataを取得
        _localData = this.gameObject.GetComponent<LocalData>();
        //LotTransactionを取得
        _lotTran = this.gameObject.GetComponent<LotTransaction>();
        // Unlike the other two components, ServiceCheckUtil is taken from the separate objUtil
        // object.
        _serviceCheckUtil = objUtil.GetComponent<ServiceCheckUtil>();
    }
    /*----------------------------------------------------------
     * データコントローラー基底クラスのスタートメソッド
     * ----------------------------------------------------------*/
    void Start() {
    }
    /*----------------------------------------------------------
     * データコントローラー基底クラスのアップデートメソッド
     * ----------------------------------------------------------*/
    void Update() {
    }
    /*==========================================================
     * スタート時処理
     * ==========================================================*/
    public void initGameDataToStart() {
        // Reads the game row stored under key 1; only a few values carry over, the rest of the
        // session state is rebuilt.
        DGameDataAccess _dGameAccess = new DGameDataAccess();
        List<DGameEntity> resultEntitys = _dGameAccess.selectData(DGameDataAccess.SELECT_PATERN.D_GAME_SELECT_BY_KEY, 1, 0, 0);

        /*****************************************************/
        //エンティティ作成
        _localData.dGameEntity = new DGameEntity();
        /*****************************************************/
        if (resultEntitys.Count > 0) {
            // Only gold and the start count come from the stored row; if no row exists the fresh
            // entity keeps its defaults and nothing below runs, including the viewMovieAd reset.
            _localData.dGameEntity.CurrentGold = resultEntitys[0].CurrentGold;
            // The += also increments the fetched row's own field and assigns the new value, so a
            // stored count of 4 becomes 5; getSettei on the next line reads this updated count.
            _localData.dGameEntity.GameStartCount = resultEntitys[0].GameStartCount += 1;
            _localData.dGameEntity.Settei = getSettei();
            _localData.dGameEntity.CurrentMode = LocalData.MODE.MODE_NONE;
            _localData.dGameEntity.CurrentMedal = 0;
            _localData.dGameEntity.BigBonusCount = 0;
            _localData.dGameEntity.SBigBonusCount = 0;
            _localData.dGameEntity.BigBonusCount = 0;
            _localData.dGameEntity.RegBonusCount = 0;
            _localData.dGameEntity.CompBonusFlg = LocalData.BONUS_TYPE.BONUS_NONE;
            _localData.dGameEntity.NowBonus = LocalData.BONUS_TYPE.BONUS_NONE;
            _localData.dGameEntity.BonusGameCount = 0;
            _localData.dGameEntity.BonusBellCount = 0;
            _localData.dGameEntity.BonusSuikaCount = 0;
            // -1 is the same value setDataBonusComp and the forced exit in setDataZone write, so a
            // new session starts in that state.
            _localData.dGameEntity.RemainingZoneCount = -1;
            _localData.dGameEntity.PresageGameCount = 0;
            
            //広告動画を見たかどうかで分岐
            if(SingletonMonoBehaviour<GlobalData>.Instance.viewMovieAd == true) {
                // The ad path always commits 2 bonuses, overwriting the 2 that getSettei may
                // already have written in its ad branch.
                _localData.dGameEntity.CommitBonusCount = 2;
            } else {
                // Otherwise the first session (count 1 after the increment) gets 2, and later ones
                // take getCommitBonusCount of the drawn setting, e.g. setting 4 gives 1 and
                // setting 2 gives 0.
                _localData.dGameEntity.CommitBonusCount = _localData.dGameEntity.GameStartCount == 1 ? 2 : getCommitBonusCount(_localData.dGameEntity.Settei);
            }
            _localData.dGameEntity.PresageMode = LocalData.PRESAGE_MODE.NONE;
            _localData.bonusDirectHit = false;
            _localData.pushToPeka = false;
            //ここでfalseに戻す
            SingletonMonoBehaviour<GlobalData>.Instance.viewMovieAd = false;
        }
    }
    /*==========================================================
     * 設定値を乱数で決める
     * ==========================================================*/
    private LocalData.SETTEI getSettei() {
        // Starts at setting 1, which is also the result on the non-ad path when no history row
        // exists, since lotSettei then stays 1.
        LocalData.SETTEI retSettei = LocalData.SETTEI.SETTEI_1;
        int lotSettei = 1;

        //プロダクション試験中か否か
        if(SingletonMonoBehaviour<GlobalData>.Instance.serviceIsOn && SingletonMonoBehaviour<GlobalData>.Instance.viewMovieAd == true) {
            // Range(0, 1000) yields 0 to 999, so 0 to 669 give setting 5 (67%) and 670 to 999 give
            // setting 6 (33%).
            if(UnityEngine.Random.Range(0, 1000) < 670) {
                lotSettei = 5;
            } else {
                lotSettei = 6;
            }
            // Writes into the entity initGameDataToStart is filling, so that entity must exist
            // before this call.
            _localData.dGameEntity.CommitBonusCount = 2;
        } else {
            DHistoryAccess _dHistoryAccess = new DHistoryAccess();
            List<DHistoryEntity> resultEntitys = _dHistoryAccess.selectData(DHistoryAccess.SELECT_PATERN.D_HISTORY_SELECT_BY_KEY, 1, 0, 0);
            if (resultEntitys.Count > 0) {
                
                // Settings at or below closedValue are rejected by the loop below; forcing 0 when
                // the service is off lets the first draw through.
                int closedValue = _serviceCheckUtil.checkCloseSettei();
                if(SingletonMonoBehaviour<GlobalData>.Instance.serviceIsOn == false) {
                    closedValue = 0;
                }

                bool breakFlg = false;
                // Redraws until the result exceeds closedValue, so it relies on closedValue
                // staying below 6. Example: with closedValue 3 each draw passes 40% of the time,
                // and accepted results split into 4 at 50%, 5 at 37.5% and 6 at 12.5%.
                while (breakFlg == false) {
                    
                    int rand = UnityEngine.Random.Range(0, 1000);

                    // Bands over 0 to 999: settings 1 to 4 get 20% each, setting 5 gets 15% and
                    // setting 6 gets 5%.
                    if(rand < 200) {
                        lotSettei = 1;
                    } else if(rand >= 200 && rand < 400) {
                        lotSettei = 2;
                    } else if (rand >= 400 && rand < 600) {
                        lotSettei = 3;
                    } else if (rand >= 600 && rand < 800) {
                        lotSettei = 4;
                    } else if (rand >= 800 && rand < 950) {
                        lotSettei = 5;
                    } else {
                        lotSettei = 6;
                    }

                    if(lotSettei > closedValue) {
                        breakFlg = true;
                    }
                }
            }
            //初回
            if (lotSettei == 6 && _localData.dGameEntity.GameStartCount < 10) {
                lotSettei = 1;
            }
        }

        // lotSettei is always 1 to 6 here, so the initial SETTEI_1 only matters as a fallback.
        switch (lotSettei) {
            case 1:
                retSettei = LocalData.SETTEI.SETTEI_1;
                break;
            case 2:
                retSettei = LocalData.SETTEI.SETTEI_2;
                break;
            case 3:
                retSettei = LocalData.SETTEI.SETTEI_3;
                break;
            case 4:
                retSettei = LocalData.SETTEI.SETTEI_4;
                break;
            case 5:
                retSettei = LocalData.SETTEI.SETTEI_5;
                break;
            case 6:
                retSettei = LocalData.SETTEI.SETTEI_6;
                break;
        }
        return retSettei;
    }

    /*==========================================================
     * ゾーンのデータを設定する
     * ==========================================================*/
    public void setDataZone() {
        //スタートボタンが押されてるので、ストップボタンを無効に
        _localData.stopButtonEnable = false;
        // Decremented every game whatever its value; the decremented count feeds the presage and
        // direct-hit draws below.
        _localData.dGameEntity.RemainingZoneCount--;

        //赤7を告知している期間
        if(_localData.dGameEntity.PresageGameCount > 0) {
            _localData.dGameEntity.PresageGameCount--;
        }
        //完成役が無い時
        if(_localData.dGameEntity.CompBonusFlg == LocalData.BONUS_TYPE.BONUS_NONE) {
            //完成役を抽選
            _localData.compKoyaku = _lotTran.lotZoneKoyaku();
            // The bonus draw uses this game's freshly drawn koyaku and the current mode. When a
            // bonus results, the presage length comes from the remaining zone count, and Range(0,
            // 100) <= 50 picks mode A for 51 of the 100 values and B for the other 49.
            _localData.dGameEntity.CompBonusFlg = _lotTran.lotCompBonus(_localData.dGameEntity.CurrentMode, _localData.compKoyaku);
            //完成役があった時
            if(_localData.dGameEntity.CompBonusFlg != LocalData.BONUS_TYPE.BONUS_NONE) {
                //告知ゲーム数を決定
                _localData.dGameEntity.PresageGameCount = _lotTran.lotZentyoGameCountKoyakuHit(_localData.dGameEntity.RemainingZoneCount);
                //告知モードを決定
                _localData.dGameEntity.PresageMode = UnityEngine.Random.Range(0, 100) <= 50 ? LocalData.PRESAGE_MODE.A : LocalData.PRESAGE_MODE.B;

                //ボーナスがダイレクト当たり演出かどうか
                _localData.bonusDirectHit = _lotTran.judgeBonusDirectHit(_localData.dGameEntity.RemainingZoneCount, _localData.dGameEntity.PresageGameCount, false);
                // A direct hit also arms pushToPeka, which forces the PEKA effect once the presage
                // count reaches 0.
                if(_localData.bonusDirectHit == true) {
                    _localData.pushToPeka = true;
                }
            }
        } else {
            //完成役が有る、（その後、）ボーナス告知が切れている
            if(_localData.isBonusHitGame == true || (_localData.dGameEntity.PresageGameCount <= 0 && _localData.bonusDirectHit == true)) {
                // With a bonus already set, its own koyaku is played on a bonus-hit game or once a
                // direct-hit presage has run out; otherwise an ordinary koyaku is drawn and the
                // bonus stays pending.
                _localData.compKoyaku = getKoyakuFromBonusType(_localData.dGameEntity.CompBonusFlg);
            } else {
                _localData.compKoyaku = _lotTran.lotZoneKoyaku();
            }
        }


        //演出パターンを抽選する
        if(_localData.dGameEntity.PresageGameCount <= 0 && _localData.pushToPeka == true) {
            // PEKA takes precedence over any drawn effect; while pekaNow is set no new effect is
            // drawn and NONE is used.
            _localData.pushEffect = LocalData.PUSH_EFFECT_PATERN.PEKA;
        } else {
            _localData.pushEffect = _localData.pekaNow ? LocalData.PUSH_EFFECT_PATERN.NONE : _lotTran.lotPushButtonEffectPatern(_localData.dGameEntity.CurrentMode, _localData.dGameEntity.PresageGameCount, _localData.dGameEntity.PresageMode, _localData.dGameEntity.CompBonusFlg, _localData.compKoyaku);
        }

        //コヤクがBIGの時は、通常を強制的に抜ける
        if(_localData.compKoyaku == LocalData.KOYAKU.BONUS_REG 
            || _localData.compKoyaku == LocalData.KOYAKU.BONUS_N_BIG 
            || _localData.compKoyaku == LocalData.KOYAKU.BONUS_S_BIG) {
            // Any bonus koyaku clears both the zone and presage counters for the following games.
            _localData.dGameEntity.RemainingZoneCount = -1;
            _localData.dGameEntity.PresageGameCount = 0;
        }

        //ハズレの時はリーチ目を抽選
        if(_localData.compKoyaku == LocalData.KOYAKU.NONE) {
            // Reach patterns are drawn only for a miss, because setLastStopData reads bonusReach
            // only in its KOYAKU.NONE case.
            _localData.bonusReach = _lotTran.lotBonusReach();
        } else {
            _localData.bonusReach = LocalData.BONUS_REACH.NONE;
        }
        // Must run last, since it reads the bonusReach set just above.
        setLastStopData(_localData.compKoyaku);
    }
    /*==========================================================
     * 最終停止時の絵柄を設定する
     * ==========================================================*/
    public void setLastStopData(LocalData.KOYAKU koyaku) {
        // These defaults remain when koyaku has no case below, when bonusReach matches no branch,
        // or when a table lookup returns no rows.
        LocalData.KOYAKU_IMG imgL = LocalData.KOYAKU_IMG.REP;
        LocalData.KOYAKU_IMG imgC = LocalData.KOYAKU_IMG.BELL;
        LocalData.KOYAKU_IMG imgR = LocalData.KOYAKU_IMG.SUIKA;
        MStopAccess _mStopAccs = new MStopAccess();

        switch (koyaku) {
            case LocalData.KOYAKU.NONE:
                //ハズレ
                if(_localData.bonusReach == LocalData.BONUS_REACH.NONE) {
                    // Looks up a miss pattern by two random keys, 1 to 10 and 1 to 5, because
                    // Range excludes its upper bound; only the first returned row is used.
                    List<MStopEntity> selectResultEntitys = _mStopAccs.selectData(MStopAccess.SELECT_PATERN.M_STOP_SELECT_BY_KEY, UnityEngine.Random.Range(0, 10) + 1, UnityEngine.Random.Range(0, 5) + 1, 0);
                    if (selectResultEntitys.Count > 0) {
                        imgL = (LocalData.KOYAKU_IMG)selectResultEntitys[0].Stop1st;
                        imgC = (LocalData.KOYAKU_IMG)selectResultEntitys[0].Stop2nd;
                        imgR = (LocalData.KOYAKU_IMG)selectResultEntitys[0].Stop3rd;
                    } else {
                        Debug.Log("ハズレ出目の取得に失敗しました");
                    }
                } else if(_localData.bonusReach == LocalData.BONUS_REACH.W7_REACH) {
                    imgL = LocalData.KOYAKU_IMG.W_SEVEN;
                    imgC = LocalData.KOYAKU_IMG.W_SEVEN;
                    imgR = LocalData.KOYAKU_IMG.W_SEVEN;
                } else if(_localData.bonusReach == LocalData.BONUS_REACH.R7_REACH) {
                    imgL = LocalData.KOYAKU_IMG.R_SEVEN;
                    imgC = LocalData.KOYAKU_IMG.R_SEVEN;
                    imgR = LocalData.KOYAKU_IMG.R_SEVEN;
                }
                break;
            case LocalData.KOYAKU.REPLAY:
                imgL = LocalData.KOYAKU_IMG.REP;
                imgC = LocalData.KOYAKU_IMG.REP;
                imgR = LocalData.KOYAKU_IMG.REP;
                break;
            case LocalData.KOYAKU.BELL:
                imgL = LocalData.KOYAKU_IMG.BELL;
                imgC = LocalData.KOYAKU_IMG.BELL;
                imgR = LocalData.KOYAKU_IMG.BELL;
                break;
            case LocalData.KOYAKU.SUIKA:
                imgL = LocalData.KOYAKU_IMG.SUIKA;
                imgC = LocalData.KOYAKU_IMG.SUIKA;
                imgR = LocalData.KOYAKU_IMG.SUIKA;
                break;
            case LocalData.KOYAKU.BONUS_REG:
                //WWR以外ならWWR停止
                if(UnityEngine.Random.Range(0, 2) == 0) {
                    imgL = LocalData.KOYAKU_IMG.W_SEVEN;
                    imgC = LocalData.KOYAKU_IMG.W_SEVEN;
                    imgR = LocalData.KOYAKU_IMG.R_SEVEN;
                } else {
                    imgL = LocalData.KOYAKU_IMG.R_SEVEN;
                    imgC = LocalData.KOYAKU_IMG.R_SEVEN;
                    imgR = LocalData.KOYAKU_IMG.W_SEVEN;
                }
                break;
            case LocalData.KOYAKU.BONUS_N_BIG:
                imgL = LocalData.KOYAKU_IMG.W_SEVEN;
                imgC = LocalData.KOYAKU_IMG.W_SEVEN;
                imgR = LocalData.KOYAKU_IMG.W_SEVEN;
                break;
            case LocalData.KOYAKU.BONUS_S_BIG:
                imgL = LocalData.KOYAKU_IMG.R_SEVEN;
                imgC = LocalData.KOYAKU_IMG.R_SEVEN;
                imgR = LocalData.KOYAKU_IMG.R_SEVEN;
                break;
            case LocalData.KOYAKU.REACH:
                // Fetches every stop row under key 99 so one can be picked uniformly.
                List<MStopEntity> reachedResultEntities = _mStopAccs.selectData(MStopAccess.SELECT_PATERN.M_STOP_SELECT_MAIN, 99, 0, 0);
                // Drawn before the count check; with no rows Range returns 0, but the index is
                // then never used.
                int randNum = UnityEngine.Random.Range(0, reachedResultEntities.Count);
                if (reachedResultEntities.Count > 0) {
                    imgL = (LocalData.KOYAKU_IMG)(reachedResultEntities[randNum].Stop1st);
                    imgC = (LocalData.KOYAKU_IMG)(reachedResultEntities[randNum].Stop2nd);
                    imgR = (LocalData.KOYAKU_IMG)(reachedResultEntities[randNum].Stop3rd);
                } else {
                    Debug.Log("リーチ目の取得に失敗しました");
                }
                break;
        }
        // Results are stored in LocalData for other components to read; nothing is returned.
        _localData.lastStopKoyakuImgL = imgL;
        _localData.lastStopKoyakuImgC = imgC;
        _localData.lastStopKoyakuImgR = imgR;
    }
    /*========================================
     * ボーナス最終停止役テーブル
     * ========================================*/
    public void setLastStopDataBonusKoyaku(LocalData.BONUS_KOYAKU bonusKoyaku) {
        // Reuses the normal-game stop images for bonus-game roles; NONE and any other value leave
        // the previous images in place.
        switch (bonusKoyaku) {
            case LocalData.BONUS_KOYAKU.JAC_REP:
                setLastStopData(LocalData.KOYAKU.REPLAY);
                break;
            case LocalData.BONUS_KOYAKU.BELL:
                setLastStopData(LocalData.KOYAKU.BELL);
                break;
            case LocalData.BONUS_KOYAKU.SUIKA:
                setLastStopData(LocalData.KOYAKU.SUIKA);
                break;
        }
    }

    /*==========================================================
     * 設定に応じたコミット回数取得
     * ==========================================================*/
    public int getCommitBonusCount(LocalData.SETTEI settei) {
        int retVal = 0;
        // The comparisons rely on SETTEI being ordered: SETTEI_4 gives 1, SETTEI_5 and above give
        // 2, and lower settings give 0.
        if (settei >= LocalData.SETTEI.SETTEI_4 && settei < LocalData.SETTEI.SETTEI_5) {
            retVal = 1;
        } else if (settei >= LocalData.SETTEI.SETTEI_5) {
            retVal = 2;
        }
        return retVal;
    }
    /*==========================================================
     * 終了残りゲーム数設定メソッド
     * ==========================================================*/
    public void setBonusRemainingCount(LocalData.BONUS_TYPE bonusType) {
        // BONUS_NONE has no case, so remainingBonusGame keeps its old value.
        switch (bonusType) {
            case LocalData.BONUS_TYPE.BONUS_REG:
                _localData.remainingBonusGame = LocalData.BONUS_GAME_REG_COUNT;
                break;
            case LocalData.BONUS_TYPE.BONUS_N_BIG:
                if(SingletonMonoBehaviour<GlobalData>.Instance.serviceIsOn == true) {
                    // Service mode adds ServiceCheckUtil's extra games to the base BIG length.
                    _localData.remainingBonusGame = LocalData.BONUS_GAME_NBIG_COUNT + _serviceCheckUtil.getPlusBigBonusGame();
                } else {
                    _localData.remainingBonusGame = LocalData.BONUS_GAME_NBIG_COUNT;
                }
                break;
            case LocalData.BONUS_TYPE.BONUS_S_BIG:
                if (SingletonMonoBehaviour<GlobalData>.Instance.serviceIsOn == true) {
                    _localData.remainingBonusGame = LocalData.BONUS_GAME_SBIG_COUNT + _serviceCheckUtil.getPlusSBigBonusGame();
                } else {
                    _localData.remainingBonusGame = LocalData.BONUS_GAME_SBIG_COUNT;
                }
                break;
        }
    }
    /*========================================
     * ボーナスカウントアップメソッド（1G連を含む）
     * ========================================*/
    public void updateBonusCount(LocalData.BONUS_TYPE bonusType) {
        // BONUS_NONE leaves all counts unchanged; these three counts are what updateHistoryData
        // adds into the history totals.
        switch (bonusType) {
            case LocalData.BONUS_TYPE.BONUS_REG:
                _localData.dGameEntity.RegBonusCount++;
                break;
            case LocalData.BONUS_TYPE.BONUS_N_BIG:
                _localData.dGameEntity.NBigBonusCount++;
                break;
            case LocalData.BONUS_TYPE.BONUS_S_BIG:
                _localData.dGameEntity.SBigBonusCount++;
                break;
        }
    }
    /*==========================================================
     * ゲームスタート数取得
     * ==========================================================*/
    public int getGameStartCount() {
        int retVal = 0;
        DHistoryAccess _historyAccess = new DHistoryAccess();
        List<DHistoryEntity> resultEntitys = _historyAccess.selectData(DHistoryAccess.SELECT_PATERN.D_HISTORY_SELECT_BY_KEY, 1, 0, 0);

        // Returns the history row's PlayGameCount, which updateHistoryData fills from
        // GameStartCount; 0 when no row exists.
        retVal = resultEntitys.Count > 0 ? resultEntitys[0].PlayGameCount : 0;

        return retVal;
    }
    /*==========================================================*
    * メダルの数から、払い出しGoldを取得
    *==========================================================*/
    public int getChangeGold(int medalCount) {
        int retVal = 0;
        // Integer division truncates: 149 medals give 2 gold and 49 give 0.
        retVal = (medalCount) / 50;
        return retVal;
    }
    /*==========================================================
     * サウンドフラグ取得メソッド
     * ==========================================================*/
    public int getCurrentSoundFlg() {
        int returnSoundFlg = 0;
        MSystemAccess _mSystemAccess = new MSystemAccess();
        // Takes the first of all system rows, or 0 when the table is empty.
        List<MSystemEntity> resultEntitys = _mSystemAccess.selectData(MSystemAccess.SELECT_PATERN.M_SYSTEM_SELECT_ALL, 0, 0, 0);
        if (resultEntitys.Count > 0) {
            returnSoundFlg = resultEntitys[0].SoundFlg;
        }
        return returnSoundFlg;
    }
    /*==========================================================
     * 払い出し枚数取得
     * ==========================================================*/
    public int getPayOutCount(LocalData.KOYAKU koyaku) {
        int retVal = 0;
        // Only BELL (8) and SUIKA (15) pay; REPLAY, misses and bonus koyaku return 0.
        switch (koyaku) {
            case LocalData.KOYAKU.BELL :
                retVal = 8;
                break;
            case LocalData.KOYAKU.SUIKA :
                retVal = 15;
                break;
            default :
                break;
        }
        return retVal;
    }
    /*==========================================================
     * 払い出し枚数取得（コンプリート時）
     * ==========================================================*/
    public int getPayOutCount(LocalData.BONUS_TYPE compBonusType) {
        int retVal = 0;
        // Every bonus type pays the same 15 on completion; BONUS_NONE pays 0.
        switch (compBonusType) {
            case LocalData.BONUS_TYPE.BONUS_REG:
                retVal = 15;
                break;
            case LocalData.BONUS_TYPE.BONUS_N_BIG:
                retVal = 15;
                break;
            case LocalData.BONUS_TYPE.BONUS_S_BIG:
                retVal = 15;
                break;
            default:
                break;
        }
        return retVal;
    }
    /*==========================================================
     * ボーナス中の払い出し枚数取得
     * ==========================================================*/
    public int getPayOutCount(LocalData.BONUS_KOYAKU bonusKoyaku) {
        int retVal = 0;
        // In-bonus payouts: JAC_REP and SUIKA 14, BELL 12, NONE 0.
        switch (bonusKoyaku) {
            case LocalData.BONUS_KOYAKU.NONE:
                retVal = 0;
                break;
            case LocalData.BONUS_KOYAKU.JAC_REP:
                retVal = 14;
                break;
            case LocalData.BONUS_KOYAKU.BELL:
                retVal = 12;
                break;
            case LocalData.BONUS_KOYAKU.SUIKA:
                retVal = 14;
                break;
            default:
                break;

        }
        return retVal;
    }
    /*==========================================================
     * プレイゲーム数取得
     * ==========================================================*/
    public int getPlayGameCount() {
        DHistoryAccess _historyAccess = new DHistoryAccess();
        List<DHistoryEntity> resultEntitys = _historyAccess.selectData(DHistoryAccess.SELECT_PATERN.D_HISTORY_SELECT_BY_KEY, 1, 0, 0);
        
        // Returns the same value as getGameStartCount.
        return (resultEntitys.Count > 0 ? resultEntitys[0].PlayGameCount : 0);
    }
    /*==========================================================
     * ボーナス合計を取得
     * ==========================================================*/
    public int getTotalBonusCountToHistory() {
        int retVal = 0;
        DHistoryAccess _historyAccess = new DHistoryAccess();
        List<DHistoryEntity> resultEntitys = _historyAccess.selectData(DHistoryAccess.SELECT_PATERN.D_HISTORY_SELECT_BY_KEY, 1, 0, 0);

        // Sums the three per-type totals instead of reading TotalBonusCount; updateHistoryData
        // builds both from the same session counts.
        if (resultEntitys.Count > 0) {
            retVal += resultEntitys[0].TotalRegBonus;
            retVal += resultEntitys[0].TotalNBigBonus;
            retVal += resultEntitys[0].TotalSBigBonus;
        }
        return retVal;
    }
    /*==========================================================
     * ヒストリーからの総獲得メダル抽出
     * ==========================================================*/
    public int getTotalGetMedalCountToHistory() {
        int retVal = 0;
        DHistoryAccess _historyAccess = new DHistoryAccess();
        List<DHistoryEntity> resultEntitys = _historyAccess.selectData(DHistoryAccess.SELECT_PATERN.D_HISTORY_SELECT_BY_KEY, 1, 0, 0);

        if (resultEntitys.Count > 0) {
            retVal = resultEntitys[0].TotalGetMedalCount;
        }
        return retVal;
    }

    /*==========================================================
     * タイトルシーン移行時
     * ==========================================================*/
    public void updateDataToTitle(LocalData _localData) {
        // The parameter shadows the field of the same name, so these three writes use the
        // passed-in data while updateHistoryData reads the field.
        DGameDataAccess _dGameDataAccess = new DGameDataAccess();
        // Stores gold as the session's changingGold plus the gold held at start, e.g. 30 + 120 =
        // 150.
        _dGameDataAccess.updateData(DGameDataAccess.UPDATE_TARGET.TARGET_CURRENT_GOLD, 1, _localData.changingGold + _localData.dGameEntity.CurrentGold);
        _dGameDataAccess.updateData(DGameDataAccess.UPDATE_TARGET.TARGET_GAME_START_COUNT, 1, _localData.dGameEntity.GameStartCount);
        // The setting is written back as 0, so the stored row carries no setting between sessions.
        _dGameDataAccess.updateData(DGameDataAccess.UPDATE_TARGET.TARGET_SETTEI, 1, 0);

        updateHistoryData();
    }
    private void updateHistoryData() {
        DHistoryEntity _updDHistoryEntitys = new DHistoryEntity();
        // Session bonus total; the row is rebuilt from _localData.dHistoryEntity, which must
        // already hold the stored history.
        int bonusCount = _localData.dGameEntity.RegBonusCount + _localData.dGameEntity.NBigBonusCount + _localData.dGameEntity.SBigBonusCount;

        _updDHistoryEntitys.Idx = 1;
        // PlayGameCount is overwritten with GameStartCount rather than summed.
        _updDHistoryEntitys.PlayGameCount = _localData.dGameEntity.GameStartCount;
        _updDHistoryEntitys.TotalBonusCount = _localData.dHistoryEntity.TotalBonusCount + bonusCount;
        _updDHistoryEntitys.TotalRegBonus = _localData.dHistoryEntity.TotalRegBonus + _localData.dGameEntity.RegBonusCount;
        _updDHistoryEntitys.TotalNBigBonus = _localData.dHistoryEntity.TotalNBigBonus + _localData.dGameEntity.NBigBonusCount;
        _updDHistoryEntitys.TotalSBigBonus = _localData.dHistoryEntity.TotalSBigBonus + _localData.dGameEntity.SBigBonusCount;

        // Each Max field keeps the larger of stored and session values, e.g. stored MaxRegBonus 3
        // with 5 this session gives 5; a tie keeps the stored value.
        if (_localData.dHistoryEntity.MaxBonusCount < bonusCount) {
            _updDHistoryEntitys.MaxBonusCount = bonusCount;
        } else {
            _updDHistoryEntitys.MaxBonusCount = _localData.dHistoryEntity.MaxBonusCount;
        }
        if (_localData.dHistoryEntity.MaxRegBonus < _localData.dGameEntity.RegBonusCount) {
            _updDHistoryEntitys.MaxRegBonus = _localData.dGameEntity.RegBonusCount;
        } else {
            _updDHistoryEntitys.MaxRegBonus = _localData.dHistoryEntity.MaxRegBonus;
        }
        if (_localData.dHistoryEntity.MaxNBigBonus < _localData.dGameEntity.NBigBonusCount) {
            _updDHistoryEntitys.MaxNBigBonus = _localData.dGameEntity.NBigBonusCount;
        } else {
            _updDHistoryEntitys.MaxNBigBonus = _localData.dHistoryEntity.MaxNBigBonus;
        }
        if (_localData.dHistoryEntity.MaxSBigBonus < _localData.dGameEntity.SBigBonusCount) {
            _updDHistoryEntitys.MaxSBigBonus = _localData.dGameEntity.SBigBonusCount;
        } else {
            _updDHistoryEntitys.MaxSBigBonus = _localData.dHistoryEntity.MaxSBigBonus;
        }
        if (_localData.dHistoryEntity.MaxGetMedal < _localData.dGameEntity.CurrentMedal) {
            _updDHistoryEntitys.MaxGetMedal = _localData.dGameEntity.CurrentMedal;
        } else {
            _updDHistoryEntitys.MaxGetMedal = _localData.dHistoryEntity.MaxGetMedal;
        }
        // Adds this session's medals to the stored running total.
        _updDHistoryEntitys.TotalGetMedalCount = _localData.dHistoryEntity.TotalGetMedalCount + _localData.dGameEntity.CurrentMedal;

        DHistoryAccess _dHistoryAccess = new DHistoryAccess();
        // Writes the whole rebuilt row under Idx 1.
        _dHistoryAccess.updateData(_updDHistoryEntitys);
    }

    /*==========================================================
     * ゲーム値のゴールドを更新
     * ==========================================================*/
    public void updateGold(int afterGold) {
        DGameDataAccess _dGameDataAccess = new DGameDataAccess();
        // Stores afterGold as the new absolute balance, not as a difference.
        _dGameDataAccess.updateData(DGameDataAccess.UPDATE_TARGET.TARGET_CURRENT_GOLD, 1, afterGold);
    }

    /*==========================================================
     * ボーナスタイプからコヤクを返す
     * ==========================================================*/
    public LocalData.KOYAKU getKoyakuFromBonusType(LocalData.BONUS_TYPE bonusType) {
        LocalData.KOYAKU retKoyaku = LocalData.KOYAKU.NONE;
        // Any unlisted value falls back to KOYAKU.NONE.
        switch (bonusType) {
            case LocalData.BONUS_TYPE.BONUS_NONE:
                retKoyaku = LocalData.KOYAKU.NONE;
                break;
            case LocalData.BONUS_TYPE.BONUS_REG:            
                retKoyaku = LocalData.KOYAKU.BONUS_REG;
                break;
            case LocalData.BONUS_TYPE.BONUS_N_BIG:
                retKoyaku = LocalData.KOYAKU.BONUS_N_BIG;
                break;
            case LocalData.BONUS_TYPE.BONUS_S_BIG:
                retKoyaku = LocalData.KOYAKU.BONUS_S_BIG;
                break;
        }
        return retKoyaku;
    }

    /*==========================================================
     * ボーナスコンプリートのデータ処理
     * ==========================================================*/
    public void setDataBonusComp() {
        // Remaining games and counts are taken from CompBonusFlg before the mode transition and
        // koyaku draw; CompBonusFlg itself is not cleared here.
        _localData.bonusGameNow = true;
        _localData.dGameEntity.RemainingZoneCount = -1;
        _localData.currentBonusGameNum = 0;
        //ボーナスゲーム数設定
        setBonusRemainingCount(_localData.dGameEntity.CompBonusFlg);
        //ボーナス獲得数カウント
        updateBonusCount(_localData.dGameEntity.CompBonusFlg);
        //コンプリートしたボーナスでモード遷移
        _localData.dGameEntity.CurrentMode = _lotTran.lotNextMode(_localData.dGameEntity.CurrentMode, _localData.dGameEntity.Settei);
        //次ゲーム開始時のボーナスを登録
        if (_localData.dGameEntity.CompBonusFlg == LocalData.BONUS_TYPE.BONUS_REG) {
            _localData.dGameEntity.NowBonus = LocalData.BONUS_TYPE.BONUS_REG;
        } else if (_localData.dGameEntity.CompBonusFlg == LocalData.BONUS_TYPE.BONUS_N_BIG) {
            _localData.dGameEntity.NowBonus = LocalData.BONUS_TYPE.BONUS_N_BIG;
        } else if (_localData.dGameEntity.CompBonusFlg == LocalData.BONUS_TYPE.BONUS_S_BIG) {
            _localData.dGameEntity.NowBonus = LocalData.BONUS_TYPE.BONUS_S_BIG;
        }
        // The bonus koyaku draw uses the completed type and the session setting.
        _localData.compBonusKoyaku = _lotTran.lotBonusKoyaku(_localData.dGameEntity.CompBonusFlg, _localData.dGameEntity.Settei);
        //完成時獲得メダルを加算
        _localData.currentGetMedal = getPayOutCount(_localData.dGameEntity.CompBonusFlg);
        // The 15-medal completion payout is stored as this game's win and added to the session
        // medal total.
        _localData.dGameEntity.CurrentMedal += _localData.currentGetMedal;
        //メダル払い出しの枚数を0に戻す
        _localData.dispGetMedalCount = 0;
        _localData.isDispFirstBonusPayOut = true;
    }

    /*==========================================================
     * サービスゲームかをチェックしMODEを変更する
     * ==========================================================*/
    LocalData.MODE getStartMode()
    {
        LocalData.MODE return_mode = LocalData.MODE.MODE_A;

        // Starts in MODE_B only when ServiceCheckUtil reports a high-mode start; otherwise MODE_A.
        if(_serviceCheckUtil.checkHighModeStart() == true)
        {
            return_mode = LocalData.MODE.MODE_B;
        }

        return return_mode;
    }
}
