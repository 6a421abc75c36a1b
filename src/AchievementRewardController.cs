/*
 * Shows a reward dialog for pending achievement rows and pays out gold for them. Start reads every
 * pending row once into _dLst and totals gold by each row's rank in the achievement master. It
 * then marks those master rows complete with their completion time and fills up to six name
 * labels. closeThis must come last: it empties the pending table, adds the stored total to the
 * current gold of game row 1, rewrites the menu's gold label and destroys the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;
using System.Collections.Generic;


	public class AchievementRewardController : MonoBehaviour {
	
		[SerializeField] TextMeshProUGUI txtAchievementReward1 = null;
		[SerializeField] TextMeshProUGUI txtAchievementReward2 = null;
		[SerializeField] TextMeshProUGUI txtAchievementReward3 = null;
		[SerializeField] TextMeshProUGUI txtAchievementReward4 = null;
		[SerializeField] TextMeshProUGUI txtAchievementReward5 = null;
		[SerializeField] TextMeshProUGUI txtAchievementReward6 = null;
		/// <summary>
		/// Made visible only when more than six pending rows exist, because only six rows get a
		/// name label.
		/// </summary>
		[SerializeField] TextMeshProUGUI txtAchievementRewardEtc = null;
		[SerializeField] Button btnAchievementRewardOk = null;

		[SerializeField] TextMeshProUGUI txtRewardGold = null;

		private List<DAchievementEntity> _dLst;
		/// <summary>
		/// Computed once in Start and used by both the dialog label and closeThis, so the amount
		/// shown matches the amount added.
		/// </summary>
		private int _rewardGold;

	private DAchievementAccess _dAchievementAccs = new DAchievementAccess();

			// Use this for initialization
			void Start () {
			_dLst = _dAchievementAccs.selectData(DAchievementAccess.SELECT_PATERN.D_ACHIEVEMENT_SELECT_ALL, 0, 0, 0);

			_rewardGold = getRewardTotalGold(_dLst);

			updateMAchievementData();

			dispAchieveReward(_dLst);
		}

		// Update is called once per frame
		void Update () {
			
		}


		// --------------------------------------------------------------------------------
		void dispAchieveReward(List<DAchievementEntity> dLst) {
		int readCount = dLst.Count;

		// 表示最大数を超えていたら、表示する数をクリップする
		if(readCount > 6) { readCount = 6; }

		// All six slots are cleared first so that slots past readCount stay blank when fewer than
		// six rows exist.
		txtAchievementReward1.text = string.Empty;
		txtAchievementReward2.text = string.Empty;
		txtAchievementReward3.text = string.Empty;
		txtAchievementReward4.text = string.Empty;
		txtAchievementReward5.text = string.Empty;
		txtAchievementReward6.text = string.Empty;

		// サービスフラグと、サービス名称を取得して、表示する
		MAchievementAccess mAcAccs = new MAchievementAccess();
		TextMeshProUGUI tgtTxt = null;

		int achievementNo = 0;

		for(int i=0; i<readCount; i++) {
			switch(i+1) {
				case 1:
					tgtTxt = txtAchievementReward1;
					break;
				case 2:
					tgtTxt = txtAchievementReward2;
					break;
				case 3:
					tgtTxt = txtAchievementReward3;
					break;
				case 4:
					tgtTxt = txtAchievementReward4;
					break;
				case 5:
					tgtTxt = txtAchievementReward5;
					break;
				case 6:
					tgtTxt = txtAchievementReward6;
					break;
				default:
					continue;	// 7番目以降は表示しないので、処理しない
			}

			// アチーブメント名称を取得する
			achievementNo = dLst[i].AchievementNo;

			List<MAchievementEntity> lst = mAcAccs.selectData(MAchievementAccess.SELECT_PATERN.M_ACHIEVEMENT_SELECT_BY_KEY, achievementNo, 0, 0);

			// If the master lookup fails, the slot stays blank and the failure is only logged.
			if(lst.Count > 0) {
				tgtTxt.text = lst[0].AchievementNm;
			} else {
				// 取得に失敗した
				Debug.Log("アチーブ名称の取得に失敗しました");
			}
			
		}

		// Compares the full row count, not the clipped readCount.
		if(dLst.Count <= 6) {
			txtAchievementRewardEtc.gameObject.SetActive(false);
		} else {
			txtAchievementRewardEtc.gameObject.SetActive(true);
		}

		txtRewardGold.text = _rewardGold.ToString();
		}

		// --------------------------------------------------------------------------------
		private int getRewardTotalGold(List<DAchievementEntity> lst) {
		int ret = 0;

		MAchievementAccess mAcAccs = new MAchievementAccess();

		for(int i=0; i<lst.Count; i++) {
			// アチーブNoから、ランクを調べる
			List<MAchievementEntity> ms = mAcAccs.selectData(MAchievementAccess.SELECT_PATERN.M_ACHIEVEMENT_SELECT_BY_KEY, lst[i].AchievementNo, 0, 0);

			// Each row adds gold by its master rank: 1 gives 30, 2 gives 50, 3 gives 100, 4 gives
			// 150 and 5 gives 200. Other ranks and rows with no master record add nothing.
			// Example: ranks 1, 3 and 3 give 30 + 100 + 100 = 230.
			if(ms.Count > 0) {
				// ランクに応じた金貨を出す
				if(ms[0].AchievementRank == 1) {
					ret = ret + 30;
				} else if(ms[0].AchievementRank == 2) {
					ret = ret + 50;
				} else if(ms[0].AchievementRank == 3) {
					ret = ret + 100;
				} else if(ms[0].AchievementRank == 4) {
					ret = ret + 150;
				} else if(ms[0].AchievementRank == 5) {
					ret = ret + 200;
				}
			}
		}

		return ret;
		}
		// --------------------------------------------------------------------------------
		public void closeThis() {
		// SE再生
		AudioManager am = AudioManager.Instance;
		am.PlaySE("se_system");

		// 金貨増加と、ダイアログクローズ
		_dAchievementAccs.deleteDataAll();

		// Game row key 1 holds the current gold.
		DGameDataAccess dGameAccs = new DGameDataAccess();
		List<DGameEntity> dGameLst = dGameAccs.selectData(DGameDataAccess.SELECT_PATERN.D_GAME_SELECT_BY_KEY, 1, 0, 0);

		// The pending rows are already deleted at this point. When the game row is absent, no gold
		// is added, but the dialog still closes.
		if(dGameLst.Count > 0) {
			int readGold = dGameLst[0].CurrentGold + _rewardGold;

			dGameAccs.updateData(DGameDataAccess.UPDATE_TARGET.TARGET_CURRENT_GOLD, 1, readGold);

		// メニュー差し替え
		TextMeshProUGUI txtM = GameObject.Find("TxtCurrentGold").GetComponent<TextMeshProUGUI>();
		// Writes the new total into the label found by the object name TxtCurrentGold, so the menu
		// shows the updated gold.
		txtM.text = readGold.ToString();
		}

		Destroy(gameObject);
		}

		// --------------------------------------------------------------------------------
		private void updateMAchievementData() {
		MAchievementAccess mAcAccs = new MAchievementAccess();

		// Sets each pending row's master record to complete (flag 1) and copies the year-to-second
		// completion time. The master therefore keeps the result after closeThis clears the
		// pending table.
		for(int i=0; i<_dLst.Count; i++) {
		// 完了フラグを更新する
		mAcAccs.updateData(MAchievementAccess.UPDATE_TARGET.TARGET_COMPLETE_FLG, _dLst[i].AchievementNo, 1);

		// 完了日時を更新する
		mAcAccs.updateDateTime(_dLst[i].AchievementNo, _dLst[i].CompleteYear, _dLst[i].CompleteMonth,
															       _dLst[i].CompleteDay, _dLst[i].CompleteHour,
															       _dLst[i].CompleteMinute, _dLst[i].CompleteSec);
		}
		

		}


	}
