/*
 * Shows a five-page analysis viewer. Each page turn asks ServiceCheckUtil whether that page is
 * open, then sets the main image to that page's sprite or to the shared closed sprite, and lights
 * the matching page dot. currentPage is the only state, and it is reset to page 1 whenever the
 * object is enabled or started. Prev and next taps play the main sound even at the ends, and
 * closing plays the system sound and destroys the whole viewer.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class KaisekiController : MonoBehaviour {

	[SerializeField]
	private Button btnKaisekiPagePrev;
	[SerializeField]
	private Button btnKaisekiPageNext;
	[SerializeField]
	private Button btnKaisekiClose;
	[SerializeField]
	private Image imgKaiseki;
	[SerializeField]
	private TextMeshProUGUI txtKaisekiPage;
	[SerializeField]
	private Image imgKaisekiPagePoint1;
	[SerializeField]
	private Image imgKaisekiPagePoint2;
	[SerializeField]
	private Image imgKaisekiPagePoint3;
	[SerializeField]
	private Image imgKaisekiPagePoint4;
	[SerializeField]
	private Image imgKaisekiPagePoint5;
	[SerializeField]
	private Sprite[] _kaisekiSprite;
	[SerializeField]
	private Sprite _disablePointSprite;
	[SerializeField]
	private Sprite _enablePointSprite;

	ServiceCheckUtil serviceCheckUtil;

	private const int SERVICE_VAL_KAISEKI = 14;
	/// <summary>
	/// Pages run from 1 to 5, matching the five dot images and sprite indices 1 to 5.
	/// </summary>
	private const int TOTAL_PAGE_COUNT = 5;

	private int currentPage;
	// Use this for initialization

	//このる更新処理を抜けて有効になった際の処理
	void OnEnable()
	{
		initKaiseki();
	}
	void Awake () {
		// Unity runs Awake before OnEnable on the same object, so the util is found before
		// OnEnable's first dispKaiseki uses it. If the scene has no ObjUtil object,
		// GameObject.Find returns null and the GetComponent call throws.
		serviceCheckUtil = GameObject.Find("ObjUtil").GetComponent<ServiceCheckUtil>();

	}

	void Start () {
		initKaiseki();
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void initKaiseki()
	{
		currentPage = 1;
		//サービスチェックはDB使うとき以外に入れない。遅くなるから
		dispKaiseki(currentPage);

		changePagePoint(TOTAL_PAGE_COUNT,currentPage);
	}

	/// <summary>
	/// メインSEを鳴らすときは最初にこれを呼ぶ
	/// </summary>
	public void tapToPlayMainSE()
	{
		playMainSE();
	}


	/// <summary>
	/// ページを下に送る。
	/// </summary>
	public void pageToNext()
	{
		tapToPlayMainSE();

		// At page 5 the tap only plays the sound, so currentPage never leaves 1 to 5.
		if(currentPage < TOTAL_PAGE_COUNT)
		{
			currentPage++;
			//サービスチェックはDB使うとき以外に入れない。遅くなるから
			dispKaiseki(currentPage);
			changePagePoint(TOTAL_PAGE_COUNT,currentPage);

		}
	}

	public void pageToPrev()
	{
		tapToPlayMainSE();

		if(currentPage > 1)
		{
			currentPage--;
			//サービスチェックはDB使うとき以外に入れない。遅くなるから
			dispKaiseki(currentPage);
			changePagePoint(TOTAL_PAGE_COUNT,currentPage);

		}

	}

	private void dispKaiseki(int pageNum)
	{
		// The open state is asked again on every display, so each turn reflects the current
		// service check rather than a cached value.
		bool serviceOpen = serviceCheckUtil.checkKaisekOpen(pageNum);
		imgKaiseki.sprite = getKaisekiSprite(pageNum,serviceOpen);

	}
	/// <summary>
	/// ページのポイントの色を変更する
	/// </summary>
	/// <param name="totalPage"></param>
	/// <param name="current"></param>
	private void changePagePoint(int totalPage,int current)
	{
		//初期化
		imgKaisekiPagePoint1.sprite = _disablePointSprite;
		imgKaisekiPagePoint2.sprite = _disablePointSprite;
		imgKaisekiPagePoint3.sprite = _disablePointSprite;
		imgKaisekiPagePoint4.sprite = _disablePointSprite;
		imgKaisekiPagePoint5.sprite = _disablePointSprite;

		// Exactly one dot is lit for pages 1 to 5; any other value leaves all five disabled.
		switch (current)
		{
			case 1:
				imgKaisekiPagePoint1.sprite = _enablePointSprite;
				break;
			case 2:
				imgKaisekiPagePoint2.sprite = _enablePointSprite;
				break;
			case 3:
				imgKaisekiPagePoint3.sprite = _enablePointSprite;
				break;
			case 4:
				imgKaisekiPagePoint4.sprite = _enablePointSprite;
				break;
			case 5:
				imgKaisekiPagePoint5.sprite = _enablePointSprite;
				break;
		}

	}

	/// <summary>
	/// 指定したページ番号と現在の解析の開放状況の有無から、リソースを取得する。
	/// 閉じてたらpageNumに関わらず closed.jpgのSpriteが入る。
	/// </summary>
	/// <param name="pageNum"></param>
	/// <param name="openFlg"></param>
	/// <returns></returns>
	private Sprite getKaisekiSprite(int pageNum,bool openFlg)
	{
		// _kaisekiSprite needs at least six entries: index 0 is the closed image and 1 to 5 are
		// the pages. For example, page 3 open returns [3] and page 3 closed returns [0]; an open
		// page outside 1 to 5 returns null.
		Sprite tmpSprite = null;

		if(openFlg)
		{
			switch (pageNum)
			{
				case 1:
					tmpSprite = _kaisekiSprite[1];
					break;
				case 2:
					tmpSprite = _kaisekiSprite[2];
					break;
				case 3:
					tmpSprite = _kaisekiSprite[3];
					break;
				case 4:
					tmpSprite = _kaisekiSprite[4];
					break;
				case 5:
					tmpSprite = _kaisekiSprite[5];
					break;
				default:
					break;
			}
		}
		else
		{
			tmpSprite = _kaisekiSprite[0];
		}

		return tmpSprite;
	}

	private Sprite getPagePointSprite(bool selected)
	{
		Sprite tmpSprite = null;

		if(selected)
		{
			tmpSprite = _enablePointSprite;
		}
		else
		{
			tmpSprite = _disablePointSprite;
		}

		return tmpSprite;
	}



	/// <summary>
	/// 閉じるボタンを押したときに呼ばれるオブジェクト
	/// </summary>
	public void closeThis()
	{

		playSystemSE();

		// Destroys the whole GameObject, not just this component, so showing the viewer again
		// needs a new instance.
		Destroy(this.gameObject);

	}

	public void playMainSE()
	{
		AudioManager.Instance.PlaySE("se_main",0);
	}

	public void playSystemSE()
	{
		AudioManager.Instance.PlaySE("se_system",0);

	}

}
