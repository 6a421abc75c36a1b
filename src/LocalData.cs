/*
 * Holds the per-play state of the slot game in public fields and enums that other code reads and
 * writes. That state covers the last stopped reel images, the winning role, the bonus kind and
 * remaining bonus games, medal counts and button-enable flags. Nothing here changes the fields
 * after Awake. Awake only creates the achievement list and loads the first history row from the
 * local database, falling back to an empty entity.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LocalData : MonoBehaviour {

    //遊技
    /// <summary>
    /// ＊＊＊ゲーム中の停止時点のリール停止情報
    /// </summary>
    public KOYAKU_IMG lastStopKoyakuImgL;
    public KOYAKU_IMG lastStopKoyakuImgC;
    public KOYAKU_IMG lastStopKoyakuImgR;

    public DGameEntity dGameEntity;

    /// <summary>
    /// ＊＊＊DB登録なしで状態遷移判定に使う。
    /// </summary>
    public const int ZONE_GAME_COUNT = 7; // ゾーンゲームの期間は7。
	public const int FRRZE_COMMIT_BONUS_COUNT = 4; // frezeで解除するBIG あんまこの作りはよくない

    /// <summary>
	/// si＊＊＊小役の行動種類を識別するためのenum
    /// </summary>
    public enum KOYAKU
    {
        NONE,
        REPLAY,//リプレイ
        BELL,
        SUIKA,
        BONUS_REG,
        BONUS_N_BIG,
        BONUS_S_BIG,
        /// <summary>
        /// REACH is set to 9, so the ints 7 and 8 match no member; the others count up from NONE =
        /// 0 to BONUS_S_BIG = 6.
        /// </summary>
        REACH = 9//リーチ演出
    }


    /// <summary>
	/// si＊＊＊解析・予告時の画像情報　これは指定図柄が停止そのものに関わらない物
    /// </summary>
    public enum KOYAKU_IMG
    {
        NONE,
        REP,
        BELL,
        SUIKA,
        W_SEVEN,
        R_SEVEN
    }


    /// <summary>
	/// si＊＊＊成立したボーナスを識別するための列挙型
    /// </summary>
    public enum COMP_BONUS
    {
        /// <summary>
        /// COMP_BONUS and BONUS_TYPE list their bonus kinds in the same order, so REG = 1, N_BIG =
        /// 2 and S_BIG = 3 in both.
        /// </summary>
        NONE,
        REG,
        N_BIG,
        S_BIG
    }

    /// <summary>
	/// si＊＊＊獲得した小役を識別するための列挙型
    /// </summary>
    public enum BONUS_KOYAKU
    {
        NONE,
        JAC_REP,
        BELL,
        SUIKA,
        BONUS_REG,
        BONUS_N_BIG,
        BONUS_S_BIG
    }

    /// <summary>
    /// 揃え打ち中に成立し得たリーチのパターン
    /// </summary>
    public enum BONUS_REACH
    {
        NONE,
        W7_REACH,
        R7_REACH
    }

    /// <summary>
    /// ボーナスの種類
    /// </summary>
    public enum BONUS_TYPE
    {
        BONUS_NONE,
        BONUS_REG,
        BONUS_N_BIG,
        BONUS_S_BIG
    }

    /// <summary>
    /// Enum fields left uninitialised start at their 0 member, so compKoyaku, compBonusKoyaku,
    /// pekaPatern, bonusReach and pushEffect all begin as NONE.
    /// </summary>
    public KOYAKU compKoyaku;
    public BONUS_KOYAKU compBonusKoyaku;

    public enum PEKA_PATERN
    {
        NONE,
        NORMAL,
        RED,
        RAINBOW
    }

    /// <summary>
    /// 予告のモード
    /// </summary>
    public enum PRESAGE_MODE
    {
        NONE,
        A,
        B
    }

    public PEKA_PATERN pekaPatern;
    public BONUS_REACH bonusReach;

    /// <summary>
    /// ＊＊＊リプレイゲーム中かどうか
    /// </summary>
    public bool isRepGame;
    public bool isPekaGame;
    public bool isBonusHitGame;
    public bool pekaNow;
    public bool bonusDirectHit;
    public bool pushToPeka;

    /// <summary>
    /// si＊＊＊ボーナススタートフラグ trueでBGM変更
    /// </summary>
	public bool bonusGameNow = false;

    /// <summary>
    /// ＊＊＊ボーナスゲームの残り回数
    /// </summary>
	public int remainingBonusGame = 0;

    /// <summary>
    /// ＊＊＊リールストップのキー無効化に付かう。
    /// </summary>
	public bool reelStopAfterTranComp = false;


    /// <summary>
    /// ＊＊＊現在獲得している枚数
    /// </summary>
    public int currentGetMedal = 0;
    public int dispGetMedalCount = 0;

    /// <summary>
    /// si＊＊＊停止ボタンが押せるかどうか trueで受付可能。falseなら不可
    /// </summary>
	public bool stopButtonEnable = false;


    /// <summary>
    /// ＊＊＊ボーナスゲーム番号(有利区間ゲーム数取得に使用)
    /// </summary>
	public int currentBonusGameNum;

    /// <summary>
    /// ＊＊＊初当たりBIG演出を確定させる。
    /// </summary>
	public bool isDispFirstBonusPayOut;


    /// <summary>
    /// * * *プッシュボタンのアクション,演出中にwaitループを抜けられるから
    /// </summary>
	public bool isDispPush;

    /// <summary>
    /// * * *プッシュボタンを押したときのエフェクトを判定させる。
    /// </summary>
    public enum PUSH_EFFECT_PATERN
    {
        NONE,
        WHITE,
        BLUE,
        YELLOW,
        GREEN,
        RED,
        PEKA,
        FREEZE,
    }

    public PUSH_EFFECT_PATERN pushEffect;

    /// <summary>
    /// ゲーム開始時にどのモードで始めるか
    /// </summary>
    public enum MODE
    {
        MODE_NONE,
        MODE_A,
        MODE_B,
        MODE_C,
        MODE_D,
        MODE_E,
    }

    /// <summary>
    /// 設定
    /// </summary>
    public enum SETTEI
    {
        /// <summary>
        /// NONE takes 0, so each setting's int equals its number; for example, SETTEI_6 is 6.
        /// </summary>
        SETTEI_NONE,
        SETTEI_1,
        SETTEI_2,
        SETTEI_3,
        SETTEI_4,
        SETTEI_5,
        SETTEI_6,
    }


    /// <summary>
    /// ＊＊＊獲得した達成を配列で持つ
    /// </summary>
    public System.Collections.ArrayList aryAchieve;

	/// <summary>
	/// ＊＊＊ゴールドの増減値を記録
	/// </summary>
	public int changingGold;

	/// <summary>
	/// ＊＊＊ボーナスゲームの回数
	/// </summary>
	public const int BONUS_GAME_REG_COUNT = 8;

    /// <summary>
    /// Game counts by bonus kind: REG 8, N_BIG 30, S_BIG 50.
    /// </summary>
    public const int BONUS_GAME_NBIG_COUNT = 30;
    public const int BONUS_GAME_SBIG_COUNT = 50;
    public DHistoryEntity dHistoryEntity;
	void Awake()
	{
		// This is a non-generic ArrayList, so entries are stored as object and need casting when
		// read.
		aryAchieve = new System.Collections.ArrayList ();

        // A fresh entity is made first so dHistoryEntity is never null, even when the query finds
        // no row.
        this.dHistoryEntity = new DHistoryEntity();

        DHistoryAccess dDHistoryAccess = new DHistoryAccess();
        // Queries history by key with the arguments as given; only the first returned row is used
        // and any others are dropped.
        List<DHistoryEntity> tmpDHistoryEntity = dDHistoryAccess.selectData(DHistoryAccess.SELECT_PATERN.D_HISTORY_SELECT_BY_KEY, 1, 0, 0);

        if (tmpDHistoryEntity.Count > 0)
        {
            this.dHistoryEntity = tmpDHistoryEntity[0];
        }
        dDHistoryAccess = null;
        
    }

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
