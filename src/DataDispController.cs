/*
 * Shows game counters as rows of segment-digit images. Each disp method asks CommonUtil.getVal for
 * each DIGIT_ target of one count, passes each result to SpriteCache.getSegSprite, and assigns the
 * returned sprite to that digit's Image. Both helpers come from objUtil in Awake, so every disp
 * method depends on Awake having run. initDisp resets all seven groups to 0. The bell and suika
 * groups are updated only while their container objects are active.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DataDispController : MonoBehaviour
{
	/// <summary>
	/// Must carry both a CommonUtil and a SpriteCache component. GetComponent returns null for a
	/// missing one, and the disp methods would then throw NullReferenceException on their first
	/// call.
	/// </summary>
	[SerializeField]
	private GameObject objUtil = null;

	/// <summary>
	/// Within each group the suffix marks the position: the Image whose N comes first gets the
	/// highest DIGIT_ target, and the one ending in N gets DIGIT_1. The S-big, N-big and reg groups
	/// have three images each, for DIGIT_100 down to DIGIT_1.
	/// </summary>
	[SerializeField]
	private Image imgSBigCountN__ = null;
	[SerializeField]
	private Image imgSBigCount_N_ = null;
	[SerializeField]
	private Image imgSBigCount__N = null;

	[SerializeField]
	private Image imgNBigCountN__ = null;
	[SerializeField]
	private Image imgNBigCount_N_ = null;
	[SerializeField]
	private Image imgNBigCount__N = null;

	[SerializeField]
	private Image imgRegCountN__ = null;
	[SerializeField]
	private Image imgRegCount_N_ = null;
	[SerializeField]
	private Image imgRegCount__N = null;

	/// <summary>
	/// Four images, for DIGIT_1000 down to DIGIT_1. The bell and suika groups below use the same
	/// layout.
	/// </summary>
	[SerializeField]
	private Image imgBonusGameCountN___ = null;
	[SerializeField]
	private Image imgBonusGameCount_N__ = null;
	[SerializeField]
	private Image imgBonusGameCount__N_ = null;
	[SerializeField]
	private Image imgBonusGameCount___N = null;

	/// <summary>
	/// Checked with activeSelf before any bell digit is written. While it is inactive, bell updates
	/// are dropped rather than stored.
	/// </summary>
	[SerializeField]
	private GameObject objBellCount = null;
	[SerializeField]
	private Image imgBellCountN___ = null;
	[SerializeField]
	private Image imgBellCount_N__ = null;
	[SerializeField]
	private Image imgBellCount__N_ = null;
	[SerializeField]
	private Image imgBellCount___N = null;

	[SerializeField]
	private GameObject objSuikaCount = null;
	[SerializeField]
	private Image imgSuikaCountN___ = null;
	[SerializeField]
	private Image imgSuikaCount_N__ = null;
	[SerializeField]
	private Image imgSuikaCount__N_ = null;
	[SerializeField]
	private Image imgSuikaCount___N = null;

	/// <summary>
	/// Five images, for DIGIT_10000 down to DIGIT_1. This is the widest group.
	/// </summary>
	[SerializeField]
	private Image imgMedalCountN____ = null;
	[SerializeField]
	private Image imgMedalCount_N___ = null;
	[SerializeField]
	private Image imgMedalCount__N__ = null;
	[SerializeField]
	private Image imgMedalCount___N_ = null;
	[SerializeField]
	private Image imgMedalCount____N = null;

	private CommonUtil _commonUtil = null;
	/// <summary>
	/// Both are set only in Awake and are shared by every disp method.
	/// </summary>
	private SpriteCache _spriteChache = null;

	/// <summary>
	/// Resolving the helpers in Awake rather than Start lets other components call initDisp or any
	/// disp method from their own Start, because Unity runs Awake first.
	/// </summary>
	private void Awake()
	{
		// 制御対象のコントローラーオブジェクト
		_commonUtil = objUtil.GetComponent<CommonUtil>();
		_spriteChache = objUtil.GetComponent<SpriteCache>();
	}

	// Start is called before the first frame update
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	/// <summary>
	/// Writes 0 to every group. The bell and suika groups stay untouched if their objects are
	/// inactive at this point.
	/// </summary>
	public void initDisp()
    {
		dispSBigData(0);
		dispNBigData(0);
		dispRegData(0);
		dispBonusGameCountData(0);
		dispSuikaCountData(0);
		dispBellCountData(0);
		dispMedalCountData(0);
	}

	/// <summary>
	/// Only the DIGIT_100, DIGIT_10 and DIGIT_1 results are requested, so any part of the count
	/// above those targets has no image to appear in. dispNBigData and dispRegData follow the same
	/// three-step pattern.
	/// </summary>
	public void dispSBigData(int sBigCount)
    {
		int iDigitResult100 = _commonUtil.getVal(CommonUtil.DIGIT_TARGET.DIGIT_100, sBigCount);
		int iDigitResult10 = _commonUtil.getVal(CommonUtil.DIGIT_TARGET.DIGIT_10, sBigCount);
		int iDigitResult1 = _commonUtil.getVal(CommonUtil.DIGIT_TARGET.DIGIT_1, sBigCount);

		imgSBigCountN__.sprite = _spriteChache.getSegSprite(iDigitResult100);
		imgSBigCount_N_.sprite = _spriteChache.getSegSprite(iDigitResult10);
		imgSBigCount__N.sprite = _spriteChache.getSegSprite(iDigitResult1);
	}

	public void dispNBigData(int nBigCount)
    {
		int iDigitResult100 = _commonUtil.getVal(CommonUtil.DIGIT_TARGET.DIGIT_100, nBigCount);
		int iDigitResult10 = _commonUtil.getVal(CommonUtil.DIGIT_TARGET.DIGIT_10, nBigCount);
		int iDigitResult1 = _commonUtil.getVal(CommonUtil.DIGIT_TARGET.DIGIT_1, nBigCount);

		imgNBigCountN__.sprite = _spriteChache.getSegSprite(iDigitResult100);
		imgNBigCount_N_.sprite = _spriteChache.getSegSprite(iDigitResult10);
		imgNBigCount__N.sprite = _spriteChache.getSegSprite(iDigitResult1);
	}

	public void dispRegData(int regCount)
    {
		int iDigitResult100 = _commonUtil.getVal(CommonUtil.DIGIT_TARGET.DIGIT_100, regCount);
		int iDigitResult10 = _commonUtil.getVal(CommonUtil.DIGIT_TARGET.DIGIT_10, regCount);
		int iDigitResult1 = _commonUtil.getVal(CommonUtil.DIGIT_TARGET.DIGIT_1, regCount);

		imgRegCountN__.sprite = _spriteChache.getSegSprite(iDigitResult100);
		imgRegCount_N_.sprite = _spriteChache.getSegSprite(iDigitResult10);
		imgRegCount__N.sprite = _spriteChache.getSegSprite(iDigitResult1);
	}

	/// <summary>
	/// Same pattern as the three-digit methods, with DIGIT_1000 added as the leftmost image.
	/// </summary>
	public void dispBonusGameCountData(int bonusGameCount)
    {
		int iDigitResult1000 = _commonUtil.getVal(CommonUtil.DIGIT_TARGET.DIGIT_1000, bonusGameCount);
		int iDigitResult100 = _commonUtil.getVal(CommonUtil.DIGIT_TARGET.DIGIT_100, bonusGameCount);
		int iDigitResult10 = _commonUtil.getVal(CommonUtil.DIGIT_TARGET.DIGIT_10, bonusGameCount);
		int iDigitResult1 = _commonUtil.getVal(CommonUtil.DIGIT_TARGET.DIGIT_1, bonusGameCount);

		imgBonusGameCountN___.sprite = _spriteChache.getSegSprite(iDigitResult1000);
		imgBonusGameCount_N__.sprite = _spriteChache.getSegSprite(iDigitResult100);
		imgBonusGameCount__N_.sprite = _spriteChache.getSegSprite(iDigitResult10);
		imgBonusGameCount___N.sprite = _spriteChache.getSegSprite(iDigitResult1);
	}

	public void dispSuikaCountData(int suikaCount)
    {
		// activeSelf reads only this object's own flag. If a parent is inactive while
		// objSuikaCount itself is active, the sprites are still assigned. If objSuikaCount is
		// inactive, the call returns early, and after reactivation the group shows its old sprites
		// until the next call.
		if (!objSuikaCount.activeSelf) return;

		int iDigitResult1000 = _commonUtil.getVal(CommonUtil.DIGIT_TARGET.DIGIT_1000, suikaCount);
		int iDigitResult100 = _commonUtil.getVal(CommonUtil.DIGIT_TARGET.DIGIT_100, suikaCount);
		int iDigitResult10 = _commonUtil.getVal(CommonUtil.DIGIT_TARGET.DIGIT_10, suikaCount);
		int iDigitResult1 = _commonUtil.getVal(CommonUtil.DIGIT_TARGET.DIGIT_1, suikaCount);

		imgSuikaCountN___.sprite = _spriteChache.getSegSprite(iDigitResult1000);
		imgSuikaCount_N__.sprite = _spriteChache.getSegSprite(iDigitResult100);
		imgSuikaCount__N_.sprite = _spriteChache.getSegSprite(iDigitResult10);
		imgSuikaCount___N.sprite = _spriteChache.getSegSprite(iDigitResult1);

	}

	public void dispBellCountData(int bellCount)
    {
		// Same gate as the suika group. Skipped counts are not replayed when objBellCount becomes
		// active again.
		if (!objBellCount.activeSelf) return;

		int iDigitResult1000 = _commonUtil.getVal(CommonUtil.DIGIT_TARGET.DIGIT_1000, bellCount);
		int iDigitResult100 = _commonUtil.getVal(CommonUtil.DIGIT_TARGET.DIGIT_100, bellCount);
		int iDigitResult10 = _commonUtil.getVal(CommonUtil.DIGIT_TARGET.DIGIT_10, bellCount);
		int iDigitResult1 = _commonUtil.getVal(CommonUtil.DIGIT_TARGET.DIGIT_1, bellCount);

		imgBellCountN___.sprite = _spriteChache.getSegSprite(iDigitResult1000);
		imgBellCount_N__.sprite = _spriteChache.getSegSprite(iDigitResult100);
		imgBellCount__N_.sprite = _spriteChache.getSegSprite(iDigitResult10);
		imgBellCount___N.sprite = _spriteChache.getSegSprite(iDigitResult1);

	}

	/// <summary>
	/// Has no active check, so the five medal digits are written on every call, DIGIT_10000 first.
	/// </summary>
	public void dispMedalCountData(int medalCount)
	{

		int iDigitResult10000 = _commonUtil.getVal(CommonUtil.DIGIT_TARGET.DIGIT_10000, medalCount);
		int iDigitResult1000 = _commonUtil.getVal(CommonUtil.DIGIT_TARGET.DIGIT_1000, medalCount);
		int iDigitResult100 = _commonUtil.getVal(CommonUtil.DIGIT_TARGET.DIGIT_100, medalCount);
		int iDigitResult10 = _commonUtil.getVal(CommonUtil.DIGIT_TARGET.DIGIT_10, medalCount);
		int iDigitResult1 = _commonUtil.getVal(CommonUtil.DIGIT_TARGET.DIGIT_1, medalCount);

		imgMedalCountN____.sprite = _spriteChache.getSegSprite(iDigitResult10000);
		imgMedalCount_N___.sprite = _spriteChache.getSegSprite(iDigitResult1000);
		imgMedalCount__N__.sprite = _spriteChache.getSegSprite(iDigitResult100);
		imgMedalCount___N_.sprite = _spriteChache.getSegSprite(iDigitResult10);
		imgMedalCount____N.sprite = _spriteChache.getSegSprite(iDigitResult1);
	}
}
