/*
 * Acts as the container panel for the service shop, achievement and history sub-panels. Each show
 * method activates this panel and one sub-panel and moves both to local (0, 0); the shop also gets
 * disp() so its selection and labels are reset. closeMenu deactivates every direct child and then
 * the panel itself.
 */
using UnityEngine;

	public class MenuController : MonoBehaviour {

		[SerializeField] GameObject serviceShop = null;
		[SerializeField] GameObject achievement = null;
		[SerializeField] GameObject history = null;

		private ServiceShopController _serviceShopCtrl;

	// タイトルメニュー
	public enum TITLE_MENU {
	NONE = 0,		// 不明（デフォルト）
	SERVICE_SHOP,		// サービスショップ
	ACHIEVEMENT,		// アチーブメント
	HISTORY		// 歴代成績
	}

		// Initialize
		void Awake() {
		// Cached in Awake so that showServiceShop can call disp on the shop controller.
		_serviceShopCtrl = serviceShop.GetComponent<ServiceShopController>();
		}

		// Use this for initialization
		void Start () {
		
		}
		
		// Update is called once per frame
		void Update () {
		
		}

		// --------------------------------------------------------------------------------
		private void dispMenu() {
		gameObject.SetActive(true);
		// Each show method moves this panel and its sub-panel to local (0, 0).
		gameObject.transform.localPosition = new Vector2(0, 0);
	}

 	// --------------------------------------------------------------------------------
	// サービスメニューを表示
	public void showServiceShop() {
		dispMenu();

		serviceShop.SetActive(true);
		serviceShop.transform.localPosition = new Vector2(0, 0);

		// Called after the shop is activated; disp returns it to rank 1 and slot 0 and redraws its
		// contents.
		_serviceShopCtrl.disp();
	}

	// --------------------------------------------------------------------------------
	// アチーブメント一覧を表示
	public void showAchievement() {
		dispMenu();

		achievement.SetActive(true);
		achievement.transform.localPosition = new Vector2(0, 0);
	}

	// --------------------------------------------------------------------------------
	// 歴代成績を表示
	public void showHistory() {
		dispMenu();
		history.SetActive(true);
		history.transform.localPosition = new Vector2(0, 0);
	}

	// --------------------------------------------------------------------------------

	// メニューを全てクローズする
	public void closeMenu(bool sePlay = true) {
		// Passing false closes the menu without the system sound.
		if(sePlay) {
			// SE再生
			AudioManager am = AudioManager.Instance;
			am.PlaySE("se_system");
		}


		// サブメニューを非表示にする
		foreach (Transform child in gameObject.transform) {
			child.gameObject.SetActive(false);
		}

		gameObject.SetActive(false);
	}

	}
