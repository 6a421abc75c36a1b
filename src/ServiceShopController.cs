/*
 * Runs a shop where services in ranks 1 to 4 are bought with the gold stored in game row key 1.
 * disp resets the selection to rank 1 and slot 0, then redraws rank buttons, names, prices,
 * sold-out marks, the focus marker and gold. Rank and service button taps change the selection. A
 * buy first checks sold-out state, then price. serviceBuyTran then sets the item's OpenFlg to 1,
 * deducts its price, redraws, runs special handling for service types 3 and 19 and reports a fully
 * bought rank to analytics. A rank opens once every service in the previous rank has a nonzero
 * OpenFlg.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

using System.Collections.Generic;

	public class ServiceShopController : MonoBehaviour {

		[SerializeField] GameObject objTitleMngr = null;
		[SerializeField] GameObject canvas = null;
		[SerializeField] GameObject pnlMenu = null;

		private TitleController _titleCtrl;
		private TitleDispController _titleDispCtrl;
		private MenuController _menuCtrl;

		[SerializeField] Button btnRank1 = null;
		[SerializeField] Button btnRank2 = null;
		[SerializeField] Button btnRank3 = null;
		[SerializeField] Button btnRank4 = null;

		/// <summary>
		/// These arrays are indexed by 0-based slot, while the master's index lookup is 1-based,
		/// which is why callers add 1 when querying. dispSoldOut reads slots 0 to 3.
		/// </summary>
		[SerializeField] Button[] btnService = null;
		[SerializeField] TextMeshProUGUI[] txtServiceNm = null;
		[SerializeField] TextMeshProUGUI[] txtServicePrice = null;
		[SerializeField] Image[] imgSoldOut = null;

		[SerializeField] TextMeshProUGUI txtTitleCurrentGold = null;
		[SerializeField] TextMeshProUGUI txtCurrentGold = null;

		[SerializeField] Image imgFocus = null;		// サービス名称のフォーカス

		[SerializeField] Sprite spriteServiceRankNone;
		[SerializeField] Sprite spriteServiceRank1Default;
		[SerializeField] Sprite spriteServiceRank2Default;
		[SerializeField] Sprite spriteServiceRank3Default;
		[SerializeField] Sprite spriteServiceRank4Default;
		[SerializeField] Sprite spriteServiceRank1Selected;
		[SerializeField] Sprite spriteServiceRank2Selected;
		[SerializeField] Sprite spriteServiceRank3Selected;
		[SerializeField] Sprite spriteServiceRank4Selected;

		/// <summary>
		/// _selectRank holds 1 to 4; _selectServiceIdx holds the 0-based slot that is focused and
		/// would be bought.
		/// </summary>
		private int _selectRank;
		private int _selectServiceIdx;


		// Initialize
		void Awake() { 
			_titleCtrl = objTitleMngr.GetComponent<TitleController>();
			_menuCtrl = pnlMenu.GetComponent<MenuController>();
			_titleDispCtrl = canvas.GetComponent<TitleDispController>();
		}

		// Use this for initialization
		void Start () {

		}

		// Update is called once per frame
		void Update () {

		}
	
		void OnEnable () {
		
		}

		// --------------------------------------------------------------------------------
		// 表示の処理をセットする

		public void disp() {
			// Rank 1 is always open, so this starting selection is always valid.
			_selectRank = 1;
			_selectServiceIdx = 0;

			setServiceRankToDisp();
			setRankButtonImg(_selectRank);
			dispServiceToList(_selectRank);

			dispSoldOut();
			setFocus(_selectServiceIdx);

			dispCurrentGold();
		}


		public void playMainSE() {
			AudioManager am = AudioManager.Instance;
			am.PlaySE("se_main");
		}


		// --------------------------------------------------------------------------------
		// ランクが表示されいるボタンをタップした際の処理
		public void tapDownRankButton(int rank) {
			playMainSE();

			// A tap on a locked rank plays the sound but changes nothing.
			if(checkServiceRankIsOpen(rank) == true) {

				_selectRank = rank;

				setRankButtonImg(_selectRank);

				dispServiceToList(_selectRank);

				// The slot resets to 0 on a rank change so that the focus and the buy target refer
				// to the new list.
				_selectServiceIdx = 0;
			
				setFocus(_selectServiceIdx);

				dispSoldOut();
			}

		}

		// --------------------------------------------------------------------------------
		// サービス名称が表示さているボタンをタップした際の処理
		public void tapDownServiceButton(int idx) {
			playMainSE();

			// 選択した値をセットする
			_selectServiceIdx = idx;

			// 選択したフォーカスに移動する
			setFocus(idx);
		}

		// --------------------------------------------------------------------------------
		// サービス購入を行う
		public void tapServiceBuyButton() {

		// サービスの売り切れ確認
		if(checkServiceIsSoldOut(_selectRank, _selectServiceIdx) == true) {
			// SE再生
			AudioManager am2 = AudioManager.Instance;
			am2.PlaySE("se_ng");

			// 売り切れの表示
			dispAlertSoldOut();
			// A sold-out item is refused before the price is checked, so an item cannot be bought
			// twice even with enough gold.
			return;
		}

		// 現在枚数の確認
		if(checkCurrentGoldIsEnough(getCurrentGold(), getServicePrice(_selectRank, _selectServiceIdx+1)) == false) {
			// SE再生
			AudioManager am2 = AudioManager.Instance;
			// getServicePrice takes the 1-based index, hence _selectServiceIdx+1. A missing master
			// row yields price 0, which passes whenever gold is not negative.
			am2.PlaySE("se_ng");

			// 枚数不足の表示
			dispAlertGoldIsNotEnough();
			return;
		}

		// SE再生
		AudioManager am = AudioManager.Instance;
		// Played before serviceBuyTran.
		am.PlaySE("se_buy");

		// サービス購入のトランザクションを呼ぶ
		serviceBuyTran();

		}

		// --------------------------------------------------------------------------------
		// サービスショップを閉じる
		public void closeServiceShop() {
			// SE再生
			AudioManager am = AudioManager.Instance;
			am.PlaySE("se_system");

			_menuCtrl.closeMenu();
		}


		// --------------------------------------------------------------------------------
		// サービスをリストに出力する
		private void dispServiceToList(int serviceRank) {

		// index0からサービスを出力する
		MServiceAccess mServiceAccs = new MServiceAccess();
		List<MServiceEntity> lst = new List<MServiceEntity>();

		lst = mServiceAccs.selectData(MServiceAccess.SELECT_PATERN.M_SERVICE_SELECT_BY_RANK, serviceRank, 0, 0);

		// Writes slots 0 to lst.Count-1 only; this method does not clear other slots.
		for(int i=0; i<lst.Count; i++) {
			txtServiceNm[i].text = lst[i].ServiceNm;
			dispServicePrice(i, lst[i].ServicePrice);
		}

		}

		// --------------------------------------------------------------------------------
		// サービスの値段を表示
		private void dispServicePrice(int targetIdx, int servicePrice) {
			txtServicePrice[targetIdx].text = servicePrice.ToString();
		}

		// --------------------------------------------------------------------------------
		// 売り切れの表示
		private void dispSoldOut() {
		// Each slot i is looked up with index i+1 in the current rank. A sold-out slot shows its
		// marker and a gray price; otherwise the marker is hidden and the price is yellow.
		for(int i=0; i<4; i++) {
			if(checkServiceIsSoldOut(_selectRank, i) == true) {
				imgSoldOut[i].enabled = true;
				txtServicePrice[i].color = Color.gray;
			} else {
				imgSoldOut[i].enabled = false;
				txtServicePrice[i].color = Color.yellow;
			}
		}
		}

		// --------------------------------------------------------------------------------
		// 現在の残り枚数の表示
		private void dispCurrentGold() {

			// 現在の残り枚数を取得して、それをテキストにセットする
			txtCurrentGold.text = getCurrentGold().ToString();

			// タイトル画面の所持ゴールド表示にもセットする
			txtTitleCurrentGold.text = txtCurrentGold.text;

		}

		// --------------------------------------------------------------------------------
		// 現在の残り枚数の取得
		private int getCurrentGold() {
		int ret = 0;

	 	DGameDataAccess dGameAccs = new DGameDataAccess();

		// A missing game row yields 0 gold.
		List<DGameEntity> lst = dGameAccs.selectData(DGameDataAccess.SELECT_PATERN.D_GAME_SELECT_BY_KEY, 1, 0, 0);

		// データが取れていたら、現在Goldをセットする
		if(lst.Count > 0) {
			ret = lst[0].CurrentGold;
		}

		return ret;			// リターンする

		}

		// --------------------------------------------------------------------------------
		// サービスの値段を取得
		private int getServicePrice(int selectRank, int targetIdx) {

		int ret = 0;

		MServiceAccess mServiceAccs = new MServiceAccess();

		// selectRank and a 1-based targetIdx identify the row; a missing row gives price 0.
		List<MServiceEntity> lst = mServiceAccs.selectData(MServiceAccess.SELECT_PATERN.M_SERVICE_SELECT_BY_IDX, selectRank, targetIdx, 0);

		// データが取れていたら、値段をセットする
		if(lst.Count > 0) {
			ret = lst[0].ServicePrice;
		}

		return ret;			// リターンする
		}

		// --------------------------------------------------------------------------------
		// フォーカスを行う
		private void setFocus(int targetIdx) {

		GameObject GameObjectFocus = btnService[targetIdx].gameObject;

		// Puts the marker at the button's local x, raised by half the button's height. Example: a
		// button at y = -100 with height 80 puts the marker at y = -60.
		Vector2 tgtPos = new Vector2(GameObjectFocus.transform.localPosition.x, GameObjectFocus.transform.localPosition.y + (GameObjectFocus.GetComponent<RectTransform>().sizeDelta.y / 2f));

		imgFocus.transform.localPosition = tgtPos;

		}

	// ランクボタンの表示（選択）
	public void setRankButtonImg(int selectRank) {

			// とりあえずデフォルトにしておく
			setRankButtonImgAllNoSelect();

			Button btn;
			Sprite spri;

			// Every button already holds its default or locked sprite from the reset above. A rank
			// outside 1 to 4 returns here, leaving no button shown as selected.
			switch(selectRank) {
				case 1:
				btn = btnRank1;
				spri = spriteServiceRank1Selected;
				break;
				case 2:
				btn = btnRank2;
				spri = spriteServiceRank2Selected;
				break;
				case 3:
				btn = btnRank3;
				spri = spriteServiceRank3Selected;
				break;
				case 4:
				btn = btnRank4;
				spri = spriteServiceRank4Selected;
				break;
				default:
				return;
			}

			
			// If the selected sprite is unassigned, the button keeps the sprite set by the reset
			// and a log line is written.
			if(spri != null) {
			btn.image.sprite = spri;
			} else {
			Debug.Log("！Imageが見つからなかった");	
			}
		
	}

	// ランクボタンの表示（全てデフォルトにしておく）
	private void setRankButtonImgAllNoSelect() {
			// Rank 1 always gets its default sprite. Ranks 2 to 4 get spriteServiceRankNone while
			// locked, and each check queries the master again.
			btnRank1.image.sprite = spriteServiceRank1Default;
                        if(checkServiceRankIsOpen(2) == true) {
				btnRank2.image.sprite = spriteServiceRank2Default;
			} else {
				btnRank2.image.sprite = spriteServiceRankNone;
			}

                        if(checkServiceRankIsOpen(3) == true) {
				btnRank3.image.sprite = spriteServiceRank3Default;
			} else {
				btnRank3.image.sprite = spriteServiceRankNone;
			}

                        if(checkServiceRankIsOpen(4) == true) {
				btnRank4.image.sprite = spriteServiceRank4Default;
			} else {
				btnRank4.image.sprite = spriteServiceRankNone;
			}
	}

	// ----------------------------------------------------
	// サービスランクの見た目を変更する
	private void setServiceRankToDisp() {
		Button tgtBtn = null;
		for(int i=1; i<=4; i++) {
			switch(i) {
				case 1:
					tgtBtn = btnRank1;
					break;
				case 2:
					tgtBtn = btnRank2;
					break;
				case 3:
					tgtBtn = btnRank3;
					break;
				case 4:
					tgtBtn = btnRank4;
					break;
			}

			// A disabled Button component no longer reacts to taps. A white tint marks an open
			// rank and black marks a locked one.
			if(tgtBtn != null) {
				if(checkServiceRankIsOpen(i) == true) {
					tgtBtn.enabled = true;
					tgtBtn.image.color = Color.white;
				} else {
					tgtBtn.enabled = false;
					tgtBtn.image.color = Color.black;
				}
			}

		}
	}

		// --------------------------------------------------------------------------------
		// サービスランクが開いているかを確認する
		private bool checkServiceRankIsOpen(int serviceRank) {

		bool ret = true;

		MServiceAccess mServiceAccs = new MServiceAccess();

		// 直前のランクの openFlgフラグが全て完了していれば、表示する
		List<MServiceEntity> lst = new List<MServiceEntity>();

		// Rank n is open when no service in rank n-1 has OpenFlg 0. Example: rank 3 reads rank 2,
		// and a single rank 2 row with 0 keeps rank 3 locked. An empty previous rank, or a rank
		// outside 1 to 4, leaves the list empty and counts as open.
		switch(serviceRank) {
			case 1:
				// ランク1は必ず開かれている
				return true;
			case 2:
 				lst = mServiceAccs.selectData(MServiceAccess.SELECT_PATERN.M_SERVICE_SELECT_BY_RANK, 1, 0, 0);
				break;
			case 3:
 				lst = mServiceAccs.selectData(MServiceAccess.SELECT_PATERN.M_SERVICE_SELECT_BY_RANK, 2, 0, 0);
				break;
			case 4:
 				lst = mServiceAccs.selectData(MServiceAccess.SELECT_PATERN.M_SERVICE_SELECT_BY_RANK, 3, 0, 0);
				break;
		}

		// 全ての値がOpenFlgが完了しているか確認する
		for(int i=0; i<lst.Count; i++) {
			if(lst[i].OpenFlg == 0) {
				// 完了していないデータがあれば、表示しない
				ret = false;
				break;
			}
		}

		return ret;
		}

		// --------------------------------------------------------------------------------
		// サービスが売り切れかどうか確認する
		private bool checkServiceIsSoldOut(int serviceRank, int targetIdx) {

		bool ret = false;

		MServiceAccess mServiceAccs = new MServiceAccess();

		List<MServiceEntity> lst = new List<MServiceEntity>();
 		lst = mServiceAccs.selectData(MServiceAccess.SELECT_PATERN.M_SERVICE_SELECT_BY_IDX, serviceRank, targetIdx + 1, 0);

		if(lst.Count > 0) {
			// Only OpenFlg 1 counts as sold out; any other value or a missing row does not.
			if(lst[0].OpenFlg == 1) {
				// OpenFlgが1は購入済み
				ret = true;
			}
		}

		return ret;
		}	

		// --------------------------------------------------------------------------------
		// 現在の残り枚数が、購入可能かどうか確認する
		private bool checkCurrentGoldIsEnough(int currentGold, int servicePrice) {

		bool ret = false;

		// 残り枚数が、金額以上だったら購入可能
		if(currentGold >= servicePrice) {
			ret = true;
		}

		return ret;			// リターンする

		}

		// --------------------------------------------------------------------------------
		// サービスの購入を行うトランザクション
		private void serviceBuyTran() {

		// 購入したサービスにフラグをたてる
		MServiceAccess mServiceAccs = new MServiceAccess();

		List<MServiceEntity> lst = new List<MServiceEntity>();

		// ランクと、対象順位から、該当データを取り出す
		lst = mServiceAccs.selectData(MServiceAccess.SELECT_PATERN.M_SERVICE_SELECT_BY_IDX, _selectRank, _selectServiceIdx+1, 0);
		// When no row matches the rank and 1-based slot, no flag or gold is changed.
		if(lst.Count > 0) {
			// 対象の番号のOpenフラグを、１に上げる
			mServiceAccs.updateData(MServiceAccess.UPDATE_TARGET.TARGET_OPEN_FLG, lst[0].ServiceNo, lst[0].ServiceSubNo, 1);

			// 金貨を減らす
			DGameDataAccess dGameAccs = new DGameDataAccess();
			// The stored gold is re-read and the row's price subtracted; for example, 500 − 200
			// stores 300. The flag was written first, so the dispSoldOut call below already sees
			// the item as sold.
			int readGold = getCurrentGold() - lst[0].ServicePrice;

			dGameAccs.updateData(DGameDataAccess.UPDATE_TARGET.TARGET_CURRENT_GOLD, 1, readGold);

			// 現在の残り枚数表示を更新する
			dispCurrentGold();

			// この場で、売り切れのフラグを出し直しておく
			dispSoldOut();


			if(lst[0].ServiceType == 3) {	// 種類が3の場合はBGMなので

				bool tgtFlg = false;

				// tgtFlg simply mirrors GlobalData.serviceIsOn.
				if(SingletonMonoBehaviour<GlobalData>.Instance.serviceIsOn == true) {
				tgtFlg = true;
				} else  {
				tgtFlg = false;
				}

				_titleDispCtrl.dispSetteiCloseStatus(tgtFlg);
 
			} else if(lst[0].ServiceType == 19) {
				// Service type 19 hides the ad banner and then shows the completion alert.
				_titleCtrl.hiddenAdBanner();	// 広告表示を削除する
				_titleDispCtrl.showAlert(TitleDispController.ALERT_TYPE.AD_HIDDEN_COMP);
			}

			// サービス一覧を更新
			setServiceRankToDisp();

			// サービスのランクの表示を更新
			setRankButtonImg(_selectRank);

		}

		// 該当ランクの全てのサービスを購入していたら
		if(serviceRankComp(_selectRank) == true) {
			// サービスの全購入を送信する
			switch(_selectRank) {
				// This check runs after every buy attempt that passes both checks. The event for
				// the selected rank is sent whenever no service in that rank still has OpenFlg 0.
				case 1:
					SingletonMonoBehaviour<UnityAnalyticsManager>.Instance.sendCustomEvent(UnityAnalyticsManager.EVENT_TYPE.COMP_SERVICE_RANK_1);
					break;
				case 2:
					SingletonMonoBehaviour<UnityAnalyticsManager>.Instance.sendCustomEvent(UnityAnalyticsManager.EVENT_TYPE.COMP_SERVICE_RANK_2);
					break;
				case 3:
					SingletonMonoBehaviour<UnityAnalyticsManager>.Instance.sendCustomEvent(UnityAnalyticsManager.EVENT_TYPE.COMP_SERVICE_RANK_3);
					break;
				case 4:
					SingletonMonoBehaviour<UnityAnalyticsManager>.Instance.sendCustomEvent(UnityAnalyticsManager.EVENT_TYPE.COMP_SERVICE_RANK_4);
					break;

			}
		}

		}

		// --------------------------------------------------------------------------------
		// 枚数不足の表示
		private void dispAlertGoldIsNotEnough() {
 			// Alerts go through the title controller, using TitleDispController's alert types.
 			_titleCtrl.showAlert(TitleDispController.ALERT_TYPE.SERVICE_NOT_ENOUGH_GOLD);
		}

		// --------------------------------------------------------------------------------
		// 売り切れの表示
		private void dispAlertSoldOut() {
 			_titleCtrl.showAlert(TitleDispController.ALERT_TYPE.SERVICE_SOLD_OUT);
		}

		// --------------------------------------------------------------------------------
		// サービスランクが全て完了したかを確認する
		private bool serviceRankComp(int serviceRank) {

		// Starts true, so an empty rank counts as fully bought.
		bool ret = true;

		MServiceAccess mServiceAccs = new MServiceAccess();

		// 該当ランクの openFlgフラグが全て完了しているか調べる
		List<MServiceEntity> lst = new List<MServiceEntity>();

		lst = mServiceAccs.selectData(MServiceAccess.SELECT_PATERN.M_SERVICE_SELECT_BY_RANK, serviceRank, 0, 0);

		// 全ての値がOpenFlgが完了しているか確認する
		for(int i=0; i<lst.Count; i++) {
			if(lst[i].OpenFlg == 0) {
				// 完了していないデータがあれば、未完了とする
				ret = false;
				break;
			}
		}

		return ret;
		}

	}
