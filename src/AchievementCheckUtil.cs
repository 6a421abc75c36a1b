/*
 * Decides whether a reported game event newly earns an achievement and returns that achievement's
 * number, or -1 when none applies. Awake caches the threshold values of several achievement types
 * from the master table (MAchievementAccess) into int arrays, so checkAchievement can reject most
 * values without a query. checkAchievement dispatches on the achievement type to one checker. Most
 * checkers look up the master row by value or sub-type, require its CompleteFlg to be 0, and
 * require that no row for that number exists in the achieved-data table (DAchievementAccess). Bool
 * fields remember which one-off achievements were already handed out during this component's life.
 * addAchieve and removeAchieve keep a queue of numbers in LocalData.aryAchieve.
 */
using System.Collections.Generic;
using UnityEngine;

public class AchievementCheckUtil : MonoBehaviour {

	/// <summary>
	/// Must be assigned in the Inspector before Awake runs. The LocalData read from it feeds the
	/// bonus-count check, the medal grand-total check and the queue methods.
	/// </summary>
	[SerializeField]
	private GameObject objGameSceneMngr = null;

	private LocalData _localData;
	private MAchievementAccess _mAchievementAccs;
	private DAchievementAccess _dAchievementAccs;

	private bool _compedAchieveFirstReg = false;				// 1GO内ボーナス_初回_REGを引いている
	private bool _compedAchieveFirstNBig = false;				// 1GO内ボーナス_初回_NBIGを引いている
	private bool _compedAchieveFirstSBig = false;				// 1GO内ボーナス_初回_SBIGを引いている
	private bool _compedAchieveBonusIn32G = false;			// nnGo内ボーナス_初回_で、ボーナスを引いている
	/// <summary>
	/// Parallel to _achieveGetMedalTotal: index i in both arrays refers to the same master row. An
	/// entry turns true once that threshold is awarded, so later calls skip it without querying.
	/// </summary>
	private bool[] _compedAchieveGetMedalTotalAry = null;	// ゲーム内メダル獲得総数実績＿で、該当総数に達している実績のフラグ配列

	/// <summary>
	/// Each of these arrays holds the AchievementValue of every master row of one type, in the
	/// order selectData returns them. They are filled only by initAchieveArray, so the checkers'
	/// queries are what filter out rows completed later.
	/// </summary>
	private int[] _achieveHamariGame = null;							// ハマリ実績格納変数
	private int[] _achieveGetMedalTotal = null;						// ゲーム内メダル獲得数実績格納変数
	private int[] _achieveGameCountGrandTotal = null;			// ゲームカウント総数実績格納変数
	private int[] _achieveBonusCountGrandTotal = null;		// ボーナス回数総数実績格納変数
	private int[] _achieveGetMedalGrandTotal = null;			// 獲得メダル総数実績格納変数

	// Use this for initialization
	void Awake () {

		_localData = objGameSceneMngr.GetComponent<LocalData>();
		// アクセスクラスのインスタンス化
		_mAchievementAccs = new MAchievementAccess();
		_dAchievementAccs = new DAchievementAccess();

		// アチーブ達成状態の初期化
		initAchieveArray();


	}

	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// アチーブフラグ系の初期化
	/// </summary>
	void initAchieveCompStatus() {

		// 1GO内ボーナス_初回_REGを引いている
		_compedAchieveFirstReg = false;
		// 1GO内ボーナス_初回_NBIGを引いている
		_compedAchieveFirstNBig = false;
		// 1GO内ボーナス_初回_SBIGを引いている
		_compedAchieveFirstSBig = false;
		// nnGo内ボーナス_初回_で、ボーナスを引いている
		_compedAchieveBonusIn32G = false;

		// 初回装置実績
		List<MAchievementEntity> ls_mEntity1 = _mAchievementAccs.selectData(MAchievementAccess.SELECT_PATERN.M_ACHIEVEMENT_SELECT_BY_TYPE, (int)MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_FIRST_BONUS);

		// Sub-types 1, 2 and 3 map to the REG, NBIG and SBIG flags, and other sub-types are
		// ignored. This loop only raises flags after the resets above.
		for (int i = 0; i < ls_mEntity1.Count; i++) {
			switch (ls_mEntity1[i].AchievementSubType) {
				case 1:
					if (ls_mEntity1[i].CompleteFlg != 0) {
						_compedAchieveFirstReg = true;
					}
					break;
				case 2:
					if (ls_mEntity1[i].CompleteFlg != 0) {
						_compedAchieveFirstNBig = true;
					}
					break;
				case 3:
					if (ls_mEntity1[i].CompleteFlg != 0) {
						_compedAchieveFirstSBig = true;
					}
					break;
			}
		}


		// 32G以内ボーナスを引いているかの判定
		List<MAchievementEntity> ls_mEntity3 = _mAchievementAccs.selectData(
			MAchievementAccess.SELECT_PATERN.M_ACHIEVEMENT_SELECT_BY_VAL_AND_TYPE,
			32,
			(int)MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_BONUS_IN_nnG);

		// Only the first row returned for value 32 is consulted. An empty result leaves the flag
		// false.
		if (ls_mEntity3.Count > 0 && ls_mEntity3[0].CompleteFlg != 0) {
			_compedAchieveBonusIn32G = true;
		}

	}

	/// <summary>
	/// アチーブメント格納配列の初期化
	/// </summary>
	void initAchieveArray() {

		// ハマリ実績
		List<MAchievementEntity> ls_mEntity1 = _mAchievementAccs.selectData
			(MAchievementAccess.SELECT_PATERN.M_ACHIEVEMENT_SELECT_BY_TYPE, (int)MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_HAMARI);

		// ハマリ実績配列に格納
		_achieveHamariGame = new int[ls_mEntity1.Count];
		for (int i = 0; i < ls_mEntity1.Count; i++) {
			_achieveHamariGame[i] = ls_mEntity1[i].AchievementValue;

		}

		// ゲーム内獲得メダル総数実績
		List<MAchievementEntity> ls_mEntity2 = _mAchievementAccs.selectData
			(MAchievementAccess.SELECT_PATERN.M_ACHIEVEMENT_SELECT_BY_TYPE, (int)MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_GET_MEDAL_IN_GAME);
		// Both arrays take the same row count so their indexes stay aligned. A non-zero
		// CompleteFlg pre-marks that threshold as already awarded, so _checkGetMedalInGame skips
		// it.
		_achieveGetMedalTotal = new int[ls_mEntity2.Count];
		_compedAchieveGetMedalTotalAry = new bool[ls_mEntity2.Count];
		for (int i = 0; i < ls_mEntity2.Count; i++) {
			_achieveGetMedalTotal[i] = ls_mEntity2[i].AchievementValue;
			if (ls_mEntity2[i].CompleteFlg == 0) {
				_compedAchieveGetMedalTotalAry[i] = false;
			}
			else {
				_compedAchieveGetMedalTotalAry[i] = true;
			}
		}

		// ゲームカウント総数（通算実績）
		List<MAchievementEntity> ls_mEntity3 = _mAchievementAccs.selectData
			(MAchievementAccess.SELECT_PATERN.M_ACHIEVEMENT_SELECT_BY_TYPE, (int)MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_GAME_COUNT_GRAND_TOTAL);
		_achieveGameCountGrandTotal = new int[ls_mEntity3.Count];
		for (int i = 0; i < ls_mEntity3.Count; i++) {
			_achieveGameCountGrandTotal[i] = ls_mEntity3[i].AchievementValue;

		}

		// ボーナス総数（通算実績）
		List<MAchievementEntity> ls_mEntity4 = _mAchievementAccs.selectData
			(MAchievementAccess.SELECT_PATERN.M_ACHIEVEMENT_SELECT_BY_TYPE, (int)MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_BONUS_COUNT_GRAND_TOTAL);
		_achieveBonusCountGrandTotal = new int[ls_mEntity4.Count];
		for (int i = 0; i < ls_mEntity4.Count; i++) {
			_achieveBonusCountGrandTotal[i] = ls_mEntity4[i].AchievementValue;

		}

		// 獲得メダル総数（通算実績）
		List<MAchievementEntity> ls_mEntity5 = _mAchievementAccs.selectData
			(MAchievementAccess.SELECT_PATERN.M_ACHIEVEMENT_SELECT_BY_TYPE, (int)MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_GET_MEDAL_GRAND_TOTAL);
		_achieveGetMedalGrandTotal = new int[ls_mEntity5.Count];
		for (int i = 0; i < ls_mEntity5.Count; i++) {
			_achieveGetMedalGrandTotal[i] = ls_mEntity5[i].AchievementValue;
		}

	}

	/// <summary>
	/// アチーブメント実績チェック
	/// </summary>
	/// <param name="achieveType">該当のアチーブメントの実績種別</param>
	/// <param name="val">該当のアチーブメント実績の比較対象となるデータ</param>
	/// <returns>実績番号／－１（該当アチーブ無し）</returns>
	public int checkAchievement(
		MAchievementAccess.ACHIEVE_TYPE achieveType,
		int val) {

		// Stays -1 when the type has no case below or when the chosen checker finds nothing new.
		int AchievementNo = -1;
		List<MAchievementEntity> ls_mEntity = new List<MAchievementEntity>();
		switch(achieveType) {
			case MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_GAME_START:
				AchievementNo = _checkGameStart(val);
				break;

			case MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_GET_MEDAL_IN_GAME:
				AchievementNo = _checkGetMedalInGame(val);
				break;

			case MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_1G_BONUS:
				AchievementNo = _check1G_Bonus(val);
				break;

			case MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_BONUS_IN_nnG:
				AchievementNo = _checkBonusInNNGame(val);
				break;

			case MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_BONUS_COMBO:
				AchievementNo = _checkBonusCombo(val);
				break;

			// Exact-match test against the cached thresholds. For example, if the thresholds
			// contain 100, val 100 triggers a query and 101 does not. Only the master CompleteFlg
			// decides the result here, not the achieved-data table. The loop stops at the first
			// matching threshold.
			case MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_GAME_COUNT_GRAND_TOTAL:
				// あてはまるかどうか判定
				for (int i = 0; i < _achieveGameCountGrandTotal.Length; i++) {
					// 条件に合致する数値がアチーブメント達成数値 かつ、完了フラグが立っていない場合
					if (val == _achieveGameCountGrandTotal[i]) {
						ls_mEntity = _mAchievementAccs.selectData(
							MAchievementAccess.SELECT_PATERN.M_ACHIEVEMENT_SELECT_BY_VAL_AND_TYPE,
							val,
							(int)achieveType);
                        if (ls_mEntity[0].CompleteFlg == 0) {
                            AchievementNo = ls_mEntity[0].AchievementNo;
                        }
						break;
					}

				}
				break;

			// Same exact-match scheme as the game-count case, using the cached hamari thresholds.
			case MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_HAMARI:
				// あてはまるかどうか判定
				for (int i = 0; i < _achieveHamariGame.Length; i++) {
					if (val == _achieveHamariGame[i]) {
						ls_mEntity = _mAchievementAccs.selectData(
							MAchievementAccess.SELECT_PATERN.M_ACHIEVEMENT_SELECT_BY_VAL_AND_TYPE,
							val,
							(int)achieveType);
                        if (ls_mEntity[0].CompleteFlg == 0) {
                            AchievementNo = ls_mEntity[0].AchievementNo;
                        }
						break;
					}

				}
				break;

			case MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_FIRST_BONUS:
				AchievementNo = _checkFirstBonus(val);
				break;

			case MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_BONUS_SPECIAL_ANNOUNCE:

				AchievementNo = _checkSpecialPeka(val);
				break;

			// val is ignored in this case. The total is rebuilt from the history totals plus the
			// current game's counts of all three bonus kinds. For example, history 10+5+2 and
			// current game 1+0+2 gives 20.
			case MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_BONUS_COUNT_GRAND_TOTAL:
				// ボーナス回数総数実績をチェック
				AchievementNo = _checkBonusCountGrandTotal(_localData.dHistoryEntity.TotalRegBonus + _localData.dHistoryEntity.TotalNBigBonus + _localData.dHistoryEntity.TotalSBigBonus +
					_localData.dGameEntity.RegBonusCount + _localData.dGameEntity.NBigBonusCount + _localData.dGameEntity.SBigBonusCount);
				break;
			case MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_GET_MEDAL_GRAND_TOTAL:
				AchievementNo = _checkGetMedalGrandTotal(val);
				break;

		}
		return AchievementNo;

	}

	/// <summary>
	/// アチーブメント実績 _GameStart 判定
	/// </summary>
	/// <param name="gameStartCount">ゲーム回数値</param>
	/// <returns>実績番号／－１（該当アチーブ無し）</returns>
	private int _checkGameStart(int gameStartCount) {
		int AchievementNo = -1;
		// The master row must have a value exactly equal to the game count. Its number is returned
		// only if the master flag is 0 and no achieved-data row exists for that number.
		List<MAchievementEntity> ls_mEntity = _mAchievementAccs.selectData(
			MAchievementAccess.SELECT_PATERN.M_ACHIEVEMENT_SELECT_BY_VAL_AND_TYPE,
			gameStartCount,
			(int)MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_GAME_START);

		// チェック対象の実績テーブルが取得できたかつ、アチーブメント完了フラグが立っていない場合
		if (ls_mEntity.Count > 0 && ls_mEntity[0].CompleteFlg == 0) {

			List<DAchievementEntity> ls_dEntity = _dAchievementAccs.selectData(
				DAchievementAccess.SELECT_PATERN.D_ACHIEVEMENT_SELECT_BY_KEY,
				ls_mEntity[0].AchievementNo);

			// チェック対象の実績達成情報テーブルが未達成と調査できた場合
			if (ls_dEntity.Count == 0) {
				AchievementNo = ls_mEntity[0].AchievementNo;
			}
		}
		return AchievementNo;
	}

	/// <summary>
	/// 初回ボーナスチェック
	/// </summary>
	/// <param name="bonusType">REG／NBIG／SBIG</param>
	/// <returns>実績番号／－１（該当アチーブ無し）</returns>
	private int _checkFirstBonus(int bonusType) {
		// When the in-memory flag for this kind is already set, the switch below returns -1 at
		// once. A bonusType outside 1 to 3 skips that guard and goes straight to the query.
		int AchievementNo = -1;

		// 判定済みであれば判定を行わない
		switch (bonusType) {
			// REG
			case 1:
				if (_compedAchieveFirstReg) {
					return AchievementNo;
				}
				break;
			// NBig
			case 2:
				if (_compedAchieveFirstNBig) {
					return AchievementNo;
				}
				break;
			// SBig
			case 3:
				if (_compedAchieveFirstSBig) {
					return AchievementNo;
				}
				break;
		}


		// bonusType is passed as the sub-type key within the first-bonus type.
		List<MAchievementEntity> ls_mEntity = _mAchievementAccs.selectData(
			MAchievementAccess.SELECT_PATERN.M_ACHIEVEMENT_SELECT_BY_SUB_TYPE,
			(int)MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_FIRST_BONUS,
			bonusType);

		// チェック対象の実績テーブルが取得できたかつ、アチーブメント完了フラグが立っていない場合
		if (ls_mEntity.Count > 0 && ls_mEntity[0].CompleteFlg == 0) {

			List<DAchievementEntity> ls_dEntity = _dAchievementAccs.selectData(
				DAchievementAccess.SELECT_PATERN.D_ACHIEVEMENT_SELECT_BY_KEY,
				ls_mEntity[0].AchievementNo);

			// チェック対象の実績達成情報テーブルが未達成と調査できた場合
			if (ls_dEntity.Count == 0) {
				// 該当の判定フラグ更新
				switch (bonusType) {
					// REG
					case 1:
						// The flag is set before the number is returned. A second call for the
						// same kind therefore returns -1 without querying, even if the caller
						// never records the achievement.
						_compedAchieveFirstReg = true;
						break;
					// NBig
					case 2:
						_compedAchieveFirstNBig = true;
						break;
					// SBig
					case 3:
						_compedAchieveFirstSBig = true;
						break;

				}
				AchievementNo = ls_mEntity[0].AchievementNo;
			}
		}
		return AchievementNo;
	}

	/// <summary>
	/// ｎｎＧ以内ボーナスチェック
	/// </summary>
	/// <param name="gameCount">ボーナスまでのゲーム数</param>
	/// <returns>実績番号／－１（該当アチーブ無し）</returns>
	private int _checkBonusInNNGame(int gameCount) {
		int AchievementNo = -1;

		// One flag guards the whole type. After any gameCount has been awarded here, every later
		// call returns -1, whatever value it passes.
		if (!_compedAchieveBonusIn32G) {
			// gameCount must exactly equal a master value. For example, 20 finds nothing unless a
			// row with value 20 exists.
			List<MAchievementEntity> ls_mEntity = _mAchievementAccs.selectData(
				MAchievementAccess.SELECT_PATERN.M_ACHIEVEMENT_SELECT_BY_VAL_AND_TYPE,
				gameCount,
				(int)MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_BONUS_IN_nnG);

			// チェック対象の実績テーブルが取得できたかつ、アチーブメント完了フラグが立っていない場合
			if (ls_mEntity.Count > 0 && ls_mEntity[0].CompleteFlg == 0) {

				List<DAchievementEntity> ls_dEntity = _dAchievementAccs.selectData(
					DAchievementAccess.SELECT_PATERN.D_ACHIEVEMENT_SELECT_BY_KEY,
					ls_mEntity[0].AchievementNo);

				// チェック対象の実績達成情報テーブルが未達成と調査できた場合
				if (ls_dEntity.Count == 0) {
					AchievementNo = ls_mEntity[0].AchievementNo;
					_compedAchieveBonusIn32G = true;
				}
			}
		}
		return AchievementNo;
	}


	/// <summary>
	/// 1Ｇボーナスチェック
	/// </summary>
	/// <param name="gameCount">ボーナスまでのゲーム数</param>
	/// <returns>実績番号／－１（該当アチーブ無し）</returns>
	private int _check1G_Bonus(int gameCount) {
		int AchievementNo = -1;

		// 1G以内でボーナスを引いたかを判定
		if (gameCount <= 1) {
			// A gameCount of 0 or 1 qualifies. Only the first master row of the 1G type is
			// examined, whatever its value.
			List<MAchievementEntity> ls_mEntity = _mAchievementAccs.selectData(
				MAchievementAccess.SELECT_PATERN.M_ACHIEVEMENT_SELECT_BY_TYPE,
				(int)MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_1G_BONUS);

			// チェック対象の実績テーブルが取得できたかつ、アチーブメント完了フラグが立っていない場合
			if (ls_mEntity.Count > 0 && ls_mEntity[0].CompleteFlg == 0) {

				List<DAchievementEntity> ls_dEntity = _dAchievementAccs.selectData(
					DAchievementAccess.SELECT_PATERN.D_ACHIEVEMENT_SELECT_BY_KEY,
					ls_mEntity[0].AchievementNo);

				// チェック対象の実績達成情報テーブルが未達成と調査できた場合
				if (ls_dEntity.Count == 0) {
					AchievementNo = ls_mEntity[0].AchievementNo;
				}
			}
		}
		return AchievementNo;
	}


	/// <summary>
	/// スペシャル演出ペカ
	/// </summary>
	/// <param name="pekaPatern">演出パターン</param>
	/// <returns>実績番号／－１（該当アチーブ無し）</returns>
	private int _checkSpecialPeka(int pekaPatern) {
		int AchievementNo = -1;



		// pekaPatern is used as the sub-type within the special-announce type. There is no
		// in-memory flag here, so only the two table checks prevent a repeat.
		List<MAchievementEntity> ls_mEntity = _mAchievementAccs.selectData(
			MAchievementAccess.SELECT_PATERN.M_ACHIEVEMENT_SELECT_BY_SUB_TYPE,
			(int)MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_BONUS_SPECIAL_ANNOUNCE,
			pekaPatern);

		// チェック対象の実績テーブルが取得できたかつ、アチーブメント完了フラグが立っていない場合
		if (ls_mEntity.Count > 0 && ls_mEntity[0].CompleteFlg == 0) {

			List<DAchievementEntity> ls_dEntity = _dAchievementAccs.selectData(
				DAchievementAccess.SELECT_PATERN.D_ACHIEVEMENT_SELECT_BY_KEY,
				ls_mEntity[0].AchievementNo);

			// チェック対象の実績達成情報テーブルが未達成と調査できた場合
			if (ls_dEntity.Count == 0) {
				AchievementNo = ls_mEntity[0].AchievementNo;
			}
		}
		return AchievementNo;
	}



	/// <summary>
	/// ゲーム内獲得メダル総数実績　判定
	/// </summary>
	/// <param name="medalCount">ゲーム内の獲得メダル数</param>
	/// <returns>実績番号／－１（該当アチーブ無し）</returns>
	private int _checkGetMedalInGame(int medalCount) {
		int AchievementNo = -1;
		int tmpForCheck = 0;

		// Rounds the count down to its thousand band, capped at 10000. For example, 2750 becomes
		// 2000 and 15000 becomes 10000. Below 1000, tmpForCheck stays 0, so only a cached
		// threshold of 0 could match.
		if (medalCount >= 1000 && medalCount < 2000) {
			tmpForCheck = 1000;
		}
		else if (medalCount >= 2000 && medalCount < 3000) {
			tmpForCheck = 2000;
		}
		else if (medalCount >= 3000 && medalCount < 4000) {
			tmpForCheck = 3000;
		}
		else if (medalCount >= 4000 && medalCount < 5000) {
			tmpForCheck = 4000;
		}
		else if (medalCount >= 5000 && medalCount < 6000) {
			tmpForCheck = 5000;
		}
		else if (medalCount >= 6000 && medalCount < 7000) {
			tmpForCheck = 6000;
		}
		else if (medalCount >= 7000 && medalCount < 8000) {
			tmpForCheck = 7000;
		}
		else if (medalCount >= 8000 && medalCount < 9000) {
			tmpForCheck = 8000;
		}
		else if (medalCount >= 9000 && medalCount < 10000) {
			tmpForCheck = 9000;
		}
		else if (medalCount >= 10000) {
			tmpForCheck = 10000;
		}

		// 該当実績ないものか判定
		for (int i = 0; i < _achieveGetMedalTotal.Length; i++) {
			// 判定対象の実績かつ、まだ達成していない判定(メモリ上）なら次の処理を行う
			if (tmpForCheck == _achieveGetMedalTotal[i] && !_compedAchieveGetMedalTotalAry[i]) {
				// Reached for the first cached threshold that equals the band and is not yet
				// marked. The break below ends the loop whether or not the queries return a
				// number.
				List<MAchievementEntity> ls_mEntity = _mAchievementAccs.selectData(
					MAchievementAccess.SELECT_PATERN.M_ACHIEVEMENT_SELECT_BY_VAL_AND_TYPE,
					tmpForCheck,
					(int)MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_GET_MEDAL_IN_GAME);

				// チェック対象の実績テーブルが取得できたかつ、アチーブメント完了フラグが立っていない場合
				if (ls_mEntity.Count > 0 && ls_mEntity[0].CompleteFlg == 0) {

					List<DAchievementEntity> ls_dEntity = _dAchievementAccs.selectData(
						DAchievementAccess.SELECT_PATERN.D_ACHIEVEMENT_SELECT_BY_KEY,
						ls_mEntity[0].AchievementNo);

					// チェック対象の実績達成情報テーブルが未達成と調査できた場合
					if (ls_dEntity.Count == 0) {
						AchievementNo = ls_mEntity[0].AchievementNo;
						// Marking index i stops the same band from being reported again while the
						// in-game count keeps rising through it.
						_compedAchieveGetMedalTotalAry[i] = true;
					}
				}
				break;
			}
		}


		return AchievementNo;
	}

	/// <summary>
	/// ボーナスコンボ判定
	/// </summary>
	/// <param name="comboCount">コンボ数</param>
	/// <returns>実績番号／－１（該当アチーブ無し）</returns>
	private int _checkBonusCombo(int comboCount) {
		int AchievementNo = -1;

		// ３コンボ未満は無視
		if (comboCount >= 3) {
			// Counts below 3 never query. From 3 up, the count must equal a master value exactly.
			List<MAchievementEntity> ls_mEntity = _mAchievementAccs.selectData(
				MAchievementAccess.SELECT_PATERN.M_ACHIEVEMENT_SELECT_BY_VAL_AND_TYPE,
				comboCount,
				(int)MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_BONUS_COMBO);

			// チェック対象の実績テーブルが取得できたかつ、アチーブメント完了フラグが立っていない場合
			if (ls_mEntity.Count > 0 && ls_mEntity[0].CompleteFlg == 0) {

				List<DAchievementEntity> ls_dEntity = _dAchievementAccs.selectData(
					DAchievementAccess.SELECT_PATERN.D_ACHIEVEMENT_SELECT_BY_KEY,
					ls_mEntity[0].AchievementNo);

				// チェック対象の実績達成情報テーブルが未達成と調査できた場合
				if (ls_dEntity.Count == 0) {
					AchievementNo = ls_mEntity[0].AchievementNo;
				}
			}

		}
		return AchievementNo;
	}

	/// <summary>
	/// 	ボーナス回数総数（通算）チェック
	/// </summary>
	/// <param name="bonusGrandTotal">現時点のボーナス回数</param>
	/// <returns>実績番号／－１（該当アチーブ無し）</returns>
	private int _checkBonusCountGrandTotal(int bonusGrandTotal) {
		int AchievementNo = -1;
		bool isFin = false;
		int idx = 0;

		// Scans the cached thresholds by index until one matches a master row with CompleteFlg 0,
		// or the array runs out. A match whose master row is already complete does not stop the
		// scan. An empty master result only writes a log line. No achieved-data check is made
		// here.
		while (!isFin) {
			if (idx < _achieveBonusCountGrandTotal.Length) {
				if (bonusGrandTotal == _achieveBonusCountGrandTotal[idx]) {

					List<MAchievementEntity> ls_mEntity = _mAchievementAccs.selectData(
						MAchievementAccess.SELECT_PATERN.M_ACHIEVEMENT_SELECT_BY_VAL_AND_TYPE,
						_achieveBonusCountGrandTotal[idx],
						(int)MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_BONUS_COUNT_GRAND_TOTAL);

					if (ls_mEntity.Count > 0) {

						if (ls_mEntity[0].CompleteFlg == 0) {
							AchievementNo = ls_mEntity[0].AchievementNo;
							isFin = true;
						}
					}
					else {
						Debug.Log("ボーナス回数総数実績アチーブメント取得失敗");
					}
				}
			}
			else {
				isFin = true;
			}

			idx++;
		}
		return AchievementNo;
	}


	/// <summary>
	/// 	獲得メダル総数（通算）チェック
	/// </summary>
	/// <param name="getMedalGrandTotal">現時点の獲得メダル総数</param>
	/// <returns>実績番号／－１（該当アチーブ無し）</returns>
	private int _checkGetMedalGrandTotal(int getMedalGrandTotal) {
		int AchievementNo = -1;
		bool isFin = false;
		int idx = 0;

		//----- 判定値の最上位桁以外を0にして検索値を作成

		int val = 0;

		// Keeps only the leading digit at its place value: 12345 has 5 characters and becomes
		// 10000, and 987 becomes 900. Inputs of 8 or more characters leave val at 0. A minus sign
		// counts as a character, so -5 gives (-5/10)*10 = 0.
		switch (getMedalGrandTotal.ToString().Length) {
			case 1:
				val = getMedalGrandTotal;
				break;
			case 2:
				val = (getMedalGrandTotal / 10) * 10;
				break;
			case 3:
				val = (getMedalGrandTotal / 100) * 100;
				break;
			case 4:
				val = (getMedalGrandTotal / 1000) * 1000;
				break;
			case 5:
				val = (getMedalGrandTotal / 10000) * 10000;
				break;
			case 6:
				val = (getMedalGrandTotal / 100000) * 100000;
				break;
			case 7:
				val = (getMedalGrandTotal / 1000000) * 1000000;
				break;
		}


		// Same index scan as the bonus-count check, with two extra conditions. A match is returned
		// only if the number is not already in aryAchieve and checkDataExist reports no
		// achieved-data row. This keeps one number from being returned again on every call while
		// the total stays in the same band.
		while (!isFin) {
			if (idx < _achieveGetMedalGrandTotal.Length) {
				if (val == _achieveGetMedalGrandTotal[idx]) {

					List<MAchievementEntity> ls_mEntity = _mAchievementAccs.selectData(
						MAchievementAccess.SELECT_PATERN.M_ACHIEVEMENT_SELECT_BY_VAL_AND_TYPE,
						_achieveGetMedalGrandTotal[idx],
						(int)MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_GET_MEDAL_GRAND_TOTAL);

					if (ls_mEntity.Count > 0) {
						// 表示待ち・表示済みの実績は返さない
						if (ls_mEntity[0].CompleteFlg == 0 && !_localData.aryAchieve.Contains(ls_mEntity[0].AchievementNo)
							&& !_dAchievementAccs.checkDataExist(ls_mEntity[0].AchievementNo)) {
							AchievementNo = ls_mEntity[0].AchievementNo;
							isFin = true;
						}
					}
				}

			}
			else {
				isFin = true;
			}

			idx++;
		}
		return AchievementNo;
	}



	/// <summary>
	/// アチーブメント格納変数への追加
	/// </summary>
	/// <param name="achieveNo"></param>
	public void addAchieve(int achieveNo) {
		// Appends at the end; removeAchieve takes from the front, so the list works as a first-in,
		// first-out queue.
		_localData.aryAchieve.Add(achieveNo);
	}


	/// <summary>
	/// アチーブメント格納変数からの先頭キーの削除
	/// </summary>
	public void removeAchieve() {
		// An empty list is left as it is.
		if (_localData.aryAchieve.Count > 0) {
			_localData.aryAchieve.RemoveAt(0);
		}
	}

}
