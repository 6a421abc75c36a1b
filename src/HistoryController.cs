/*
 * Fills eight labels with the play history counters and closes back through the menu. Each time
 * the panel is enabled, it reads history row key 1 and shows its values, or 0 in every label when
 * the row is absent. closeHistory plays the system sound and hands the hiding to the
 * MenuController on pnlMenu.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;


	public class HistoryController : MonoBehaviour {
	
		[SerializeField] GameObject pnlMenu = null;
		[SerializeField] TextMeshProUGUI txtPlayGameCount = null;
		[SerializeField] TextMeshProUGUI txtTotalBonusCount = null;
		[SerializeField] TextMeshProUGUI txtTotalSBigBonus = null;
		[SerializeField] TextMeshProUGUI txtTotalNBigBonus = null;
		[SerializeField] TextMeshProUGUI txtTotalRegBonus = null;
		[SerializeField] TextMeshProUGUI txtMaxBonusCount = null;
		[SerializeField] TextMeshProUGUI txtMaxGetMedal = null;
		[SerializeField] TextMeshProUGUI txtTotalGetMedalCount = null;

		private MenuController _menuCtrl;

		private DHistoryAccess _dHistoryAccs;

		// Use this for initialization
		void OnEnable () {
			// Runs on every enable, not only the first, so the figures are re-read whenever the
			// panel is shown again.
			_dHistoryAccs = new DHistoryAccess();
			dispHistoryData();
		}

		void Start () {
			// Cached once in Start; closeHistory depends on this reference.
			_menuCtrl = pnlMenu.GetComponent<MenuController>();
		}

		// Update is called once per frame
		void Update () {
			
		}

		// --------------------------------------------------------------------------------
		private void dispHistoryData() {
		List<DHistoryEntity> lst = _dHistoryAccs.selectData(DHistoryAccess.SELECT_PATERN.D_HISTORY_SELECT_BY_KEY, 1, 0, 0);

		// Only the first returned row is used.
		if(lst.Count > 0) {
			txtPlayGameCount.text = lst[0].PlayGameCount.ToString();
			txtTotalBonusCount.text = lst[0].TotalBonusCount.ToString();
			txtTotalSBigBonus.text = lst[0].TotalSBigBonus.ToString();
			txtTotalNBigBonus.text = lst[0].TotalNBigBonus.ToString();
			txtTotalRegBonus.text = lst[0].TotalRegBonus.ToString();
			txtMaxBonusCount.text = lst[0].MaxBonusCount.ToString();
			txtMaxGetMedal.text = lst[0].MaxGetMedal.ToString();
			txtTotalGetMedalCount.text = lst[0].TotalGetMedalCount.ToString();
		} else {
			// データ取得に失敗した場合は、0を表示しておく
			txtPlayGameCount.text = 0.ToString();
			txtTotalBonusCount.text = 0.ToString();
			txtTotalSBigBonus.text = 0.ToString();
			txtTotalNBigBonus.text = 0.ToString();
			txtTotalRegBonus.text = 0.ToString();
			txtMaxBonusCount.text = 0.ToString();
			txtMaxGetMedal.text = 0.ToString();
			txtTotalGetMedalCount.text = 0.ToString();
		}
		}

		// ----------------------------------------------------
		public void closeHistory() {
		// SE再生
		AudioManager am = AudioManager.Instance;
		am.PlaySE("se_system");

			// closeMenu is called with its default sePlay of true, so it plays se_system as well.
			// It then hides every sub-panel and the menu itself.
			_menuCtrl.closeMenu();
		}
	}
