/*
 * Drives the on-screen lamp, LED, banner and scroll effects of a slot-machine style scene by
 * toggling serialized UI objects and animating them with DOTween tweens and Animator parameters.
 * Public methods are called from outside, while Start must run first because it caches the sibling
 * MainSceneController and LocalData components and builds the paused rainbow lamp sequences. Most
 * effects show an object at full alpha, fade or scale it with a tween, then hide it or reset its
 * state in OnComplete so the next call starts from a known state. Some effects report back to
 * MainSceneController, such as when the zone LED chain finishes or a PEKA push effect lights the
 * kakutei lamp.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class EffectController : MonoBehaviour
{
    [SerializeField] private GameObject pnlMain;
		
	
	/// <summary>
	/// Base lamp images whose sprite shows the lamp state and whose color the rainbow sequences
	/// tint.
	/// </summary>
	[SerializeField] private Image imgKakuteiLampBaseL;
	[SerializeField] private Image imgKakuteiLampBaseR;
	
	[SerializeField] private GameObject imgZoneLED1;
	[SerializeField] private GameObject imgZoneLED2;
	[SerializeField] private GameObject imgZoneLED3;
	[SerializeField] private GameObject imgZoneLED4;
	[SerializeField] private GameObject imgZoneLED5;
	[SerializeField] private GameObject imgZoneLED6;
	[SerializeField] private GameObject imgZoneLED7;
	
	/// <summary>
	/// Light overlays for the seven zone LEDs, numbered 1 to 7 to match the LEDNum argument of
	/// lightOnZoneLED and lightOffZoneLED.
	/// </summary>
	[SerializeField] private GameObject imgZoneLEDLight1;
	[SerializeField] private GameObject imgZoneLEDLight2;
	[SerializeField] private GameObject imgZoneLEDLight3;
	[SerializeField] private GameObject imgZoneLEDLight4;
	[SerializeField] private GameObject imgZoneLEDLight5;
	[SerializeField] private GameObject imgZoneLEDLight6;
	[SerializeField] private GameObject imgZoneLEDLight7;

	/// <summary>
	/// Flash overlays shared by dispKakuteiLampEffect and pushLampEffect; each use fades them out
	/// and then deactivates them.
	/// </summary>
	[SerializeField] private GameObject kakuteiLampEffectL;
	[SerializeField] private GameObject kakuteiLampEffectR;

	[SerializeField] private GameObject objBonusAnnounce;
	[SerializeField] private GameObject imgBonusAnnounce;
	[SerializeField] private GameObject imgBonusAnnounceEffect;

	[SerializeField] private GameObject objBonusLightCircle;
	[SerializeField] private GameObject imgBonusLightCircle;

	[SerializeField] private GameObject objScroll;
	[SerializeField] private GameObject imgScrollBackGround;
	[SerializeField] private GameObject imgScroll;
	[SerializeField] private GameObject imgScrollText;

	[SerializeField] private GameObject objCompKoyaku;
	[SerializeField] private GameObject imgCompKoyaku1;
	[SerializeField] private GameObject imgCompKoyaku2;
	[SerializeField] private GameObject imgCompKoyaku3;
	
	[SerializeField] private Sprite sprtKakuteiLampOff;
	[SerializeField] private Sprite sprtKakuteiLampOn;
	[SerializeField] private Sprite sprtKakuteiLampOnRed;
	[SerializeField] private Sprite sprtKakuteiLampWhite;

	[SerializeField] private Sprite sprtBonusAnnounceReg;
	[SerializeField] private Sprite sprtBonusAnnounceNBig;
	[SerializeField] private Sprite sprtBonusAnnounceSBig;

	[SerializeField] private Sprite sprtCompKoyakuRep;
	[SerializeField] private Sprite sprtCompKoyakuBell;
	[SerializeField] private Sprite sprtCompKoyakuSuika;

	private MainSceneController _mainSceneCtrl;
	private LocalData _localData;

	private const string SCROLL_TYPE_ANIM_PARAM = "ScrollType";

	/// <summary>
	/// The zone LED chain in lightOnZoneLED stops passing toNext once it reaches this LED number.
	/// </summary>
	public const int ZONE_LED_COUNT = 7;

	public int targetLightOnZoneLED;
	public int targetLightOffZoneLED;

	/// <summary>
	/// Looping rainbow color sequences, rebuilt by initLampSeqence and killed at the start of each
	/// lightOnKakuteiLamp call.
	/// </summary>
	private Sequence _lampLSeq;
	private Sequence _lampRSeq;

	/// <summary>
	/// Banner position recorded in Start, restored by hiddenBonusAnnounce after the banner has been
	/// moved upward.
	/// </summary>
	private Vector2 _bonusAnnounceDefultPos;

    private void Awake()
    {
		
    }

    // Use this for initialization
    void Start ()
    {
		_mainSceneCtrl = gameObject.GetComponent<MainSceneController>();
		
		_localData = gameObject.GetComponent<LocalData>();

		// Captured before any announce tween runs, so it holds the unmoved layout position.
		_bonusAnnounceDefultPos = imgBonusAnnounce.transform.localPosition;

		//ランプ
		initLampSeqence();
	}
	
	// Update is called once per frame
	void Update ()
	{
        
	}

	/// <summary>
	/// Stops any rainbow cycling, sets both base lamps to the sprite for the pattern, plays the
	/// sound for any lit pattern when playSound is true, then plays the flash overlay.
	/// </summary>
	public void lightOnKakuteiLamp(LocalData.PEKA_PATERN pekaPatern, bool playSound = true)
	{
		_lampLSeq.Kill();
		_lampRSeq.Kill();
		// Resets the tint to white so the new sprite shows untinted after a rainbow sequence has
		// left a color on it.
		imgKakuteiLampBaseL.color = new Color(1, 1, 1);
		imgKakuteiLampBaseR.color = new Color(1, 1, 1);
		
		switch (pekaPatern)
		{
			case LocalData.PEKA_PATERN.NONE:
				imgKakuteiLampBaseL.sprite = sprtKakuteiLampOff;
				imgKakuteiLampBaseR.sprite = sprtKakuteiLampOff;
				kakuteiLampEffectL.SetActive(false);
				kakuteiLampEffectR.SetActive(false);
				_lampLSeq.Kill();
				_lampRSeq.Kill();
				break;
			case LocalData.PEKA_PATERN.NORMAL:
				imgKakuteiLampBaseL.sprite = sprtKakuteiLampOn;
				imgKakuteiLampBaseR.sprite = sprtKakuteiLampOn;
				break;
			case LocalData.PEKA_PATERN.RED:
				imgKakuteiLampBaseL.sprite = sprtKakuteiLampOnRed;
				imgKakuteiLampBaseR.sprite = sprtKakuteiLampOnRed;
				break;
			case LocalData.PEKA_PATERN.RAINBOW:
				imgKakuteiLampBaseL.sprite = sprtKakuteiLampWhite;
				imgKakuteiLampBaseR.sprite = sprtKakuteiLampWhite;
				// A killed sequence cannot be replayed, so fresh sequences are built before Play.
				initLampSeqence();
				_lampLSeq.Play();
				_lampRSeq.Play();
				break;
		}

		if (pekaPatern != LocalData.PEKA_PATERN.NONE)
		{
			if (playSound)
			{
				AudioManager.Instance.PlaySE("se_peka", 0);
			}
		}

		// Called for every pattern, so NONE also hides the flash overlays here.
		dispKakuteiLampEffect(pekaPatern);
	}

	/// <summary>
	/// For a lit pattern, marks LocalData.pekaNow, shows both overlays at full alpha with a
	/// matching sprite, and fades each to alpha 0 over 0.6 seconds before deactivating it.
	/// </summary>
	private void dispKakuteiLampEffect(LocalData.PEKA_PATERN pekaPatern)
	{
		if (pekaPatern == LocalData.PEKA_PATERN.NONE)
		{
			kakuteiLampEffectL.SetActive(false);
			kakuteiLampEffectR.SetActive(false);
		}
		else
		{
			_localData.pekaNow = true;

			switch (pekaPatern)
			{
				case LocalData.PEKA_PATERN.NORMAL:
					kakuteiLampEffectL.GetComponent<Image>().sprite = sprtKakuteiLampOn;
					kakuteiLampEffectR.GetComponent<Image>().sprite = sprtKakuteiLampOn;
					
					break;
				case LocalData.PEKA_PATERN.RED:
					kakuteiLampEffectL.GetComponent<Image>().sprite = sprtKakuteiLampOnRed;
					kakuteiLampEffectR.GetComponent<Image>().sprite = sprtKakuteiLampOnRed;	

					break;
				// RAINBOW flashes with the red sprite because the base lamp itself is cycling
				// colors.
				case LocalData.PEKA_PATERN.RAINBOW:
					kakuteiLampEffectL.GetComponent<Image>().sprite = sprtKakuteiLampOnRed;
					kakuteiLampEffectR.GetComponent<Image>().sprite = sprtKakuteiLampOnRed;
					
					break;
			}


			kakuteiLampEffectL.GetComponent<Image>().color = new Color(1, 1, 1, 1);
			kakuteiLampEffectR.GetComponent<Image>().color = new Color(1, 1, 1, 1);


			kakuteiLampEffectL.SetActive(true);
			kakuteiLampEffectR.SetActive(true);

			DOTween.ToAlpha(
					()           => kakuteiLampEffectL.GetComponent<Image>().color,
					color        => kakuteiLampEffectL.GetComponent<Image>().color = color,
					0f,
					0.6f)
				.OnComplete(() =>
				{
					kakuteiLampEffectL.SetActive(false);
				});
		
		
			DOTween.ToAlpha(
					()           => kakuteiLampEffectR.GetComponent<Image>().color,
					color        => kakuteiLampEffectR.GetComponent<Image>().color = color,
					0f,
					0.6f)
				.OnComplete(() =>
				{
					kakuteiLampEffectR.SetActive(false);
				});
		}


	}

	//虹ランプ
	private void initLampSeqence()
	{
		_lampLSeq = DOTween.Sequence();
		_lampRSeq = DOTween.Sequence();
		
		var red    = new Color(1, 0, 0);
		var blue   = new Color(1, 0, 1);
		var aqua   = new Color(0, 0, 1);
		var green  = new Color(0, 1, 0);
		var yellow = new Color(1, 1, 0);

		_lampLSeq
			.Append(
				DOTween
					.To(()      => imgKakuteiLampBaseL.color,
					    (color) => imgKakuteiLampBaseL.color = color,
					    red,
					    0.075f)
					.SetEase(Ease.Linear))
			.Append(
				DOTween
					.To(()      => imgKakuteiLampBaseL.color,
					    (color) => imgKakuteiLampBaseL.color = color,
					    blue,
					    0.075f)
					.SetEase(Ease.Linear))
			.Append(
				DOTween
					.To(()      => imgKakuteiLampBaseL.color,
					    (color) => imgKakuteiLampBaseL.color = color,
					    aqua,
					    0.075f)
					.SetEase(Ease.Linear))
			.Append(
				DOTween
					.To(()      => imgKakuteiLampBaseL.color,
					    (color) => imgKakuteiLampBaseL.color = color,
					    green,
					    0.075f)
					.SetEase(Ease.Linear))
			.Append(
				DOTween
					.To(()      => imgKakuteiLampBaseL.color,
					    (color) => imgKakuteiLampBaseL.color = color,
					    yellow,
					    0.075f)
					.SetEase(Ease.Linear)
			)
			.SetLoops(-1);

		_lampRSeq
			.Append(
				DOTween
					.To(()      => imgKakuteiLampBaseR.color,
					    (color) => imgKakuteiLampBaseR.color = color,
					    red,
					    0.075f)
					.SetEase(Ease.Linear))
			.Append(
				DOTween
					.To(()      => imgKakuteiLampBaseR.color,
					    (color) => imgKakuteiLampBaseR.color = color,
					    blue,
					    0.075f)
					.SetEase(Ease.Linear))
			.Append(
				DOTween
					.To(()      => imgKakuteiLampBaseR.color,
					    (color) => imgKakuteiLampBaseR.color = color,
					    aqua,
					    0.075f)
					.SetEase(Ease.Linear))
			.Append(
				DOTween
					.To(()      => imgKakuteiLampBaseR.color,
					    (color) => imgKakuteiLampBaseR.color = color,
					    green,
					    0.075f)
					.SetEase(Ease.Linear))
			.Append(
				DOTween
					.To(()      => imgKakuteiLampBaseR.color,
					    (color) => imgKakuteiLampBaseR.color = color,
					    yellow,
					    0.075f)
					.SetEase(Ease.Linear)
			)
			.SetLoops(-1);

		// Paused so the lamps stay still until lightOnKakuteiLamp picks RAINBOW and calls Play.
		_lampLSeq.Pause();
		_lampRSeq.Pause();

	}

	private void rainbowLightOn()
	{
	}

    /********************/
    /* BONUS_ANNOUNCE   */
    /********************/

    public void dispBonusAnnounce(LocalData.BONUS_TYPE bonusType)
	{
		// The zone LED lights are turned off at once when a bonus is announced.
		lightOffZoneLEDAll();

		Sprite targetSprt = null;
		// Bonus types not listed leave targetSprt null, so both images get no sprite.
		switch (bonusType)
		{
			case LocalData.BONUS_TYPE.BONUS_REG:
				targetSprt = sprtBonusAnnounceReg;
				break;
			case LocalData.BONUS_TYPE.BONUS_N_BIG:
				targetSprt = sprtBonusAnnounceNBig;
				break;
			case LocalData.BONUS_TYPE.BONUS_S_BIG:
				targetSprt = sprtBonusAnnounceSBig;
				break;
		}
		
		imgBonusAnnounce.GetComponent<Image>().sprite       = targetSprt;
		imgBonusAnnounceEffect.GetComponent<Image>().sprite = targetSprt;
		
		objBonusAnnounce.SetActive(true);

		// Restores full alpha, since the previous announcement faded both images to 0.
		imgBonusAnnounce.GetComponent<Image>().color       = new Color(1, 1, 1, 1);
		imgBonusAnnounceEffect.GetComponent<Image>().color = new Color(1, 1, 1, 1);
		
		imgBonusAnnounce.SetActive(true);
		imgBonusAnnounceEffect.SetActive(true);

		// The effect copy fades out over 0.75 seconds; after a further 0.75 second delay that
		// ignores Time.timeScale, the main banner starts its own hide tween.
		DOTween.ToAlpha(
				()           => imgBonusAnnounceEffect.GetComponent<Image>().color,
				color        => imgBonusAnnounceEffect.GetComponent<Image>().color = color,
				0f,
				0.75f)
			.OnComplete(() =>
			{
				imgBonusAnnounceEffect.SetActive(false);

				DOVirtual.DelayedCall(0.75f, (() => { hiddenBonusAnnounceTween(); }), true);
			});
	}

	/// <summary>
	/// Fades the banner to alpha 0 over 1 second, then moves it 50 units up over another second,
	/// then hides it and restores its position.
	/// </summary>
	public void hiddenBonusAnnounceTween()
	{
		var rectTransForm = imgBonusAnnounce.GetComponent<RectTransform>();
		
		var seq = DOTween.Sequence();

		seq.Append(
				DOTween.ToAlpha(
					()      => imgBonusAnnounce.GetComponent<Image>().color,
					color   => imgBonusAnnounce.GetComponent<Image>().color = color,
					0f,
					1f)
			)
			.Append(
				rectTransForm.DOLocalMoveY(
					rectTransForm.localPosition.y + 50f,
					1f))
			.SetEase(Ease.Linear).OnComplete(() =>
			{

				hiddenBonusAnnounce();
			});
	}

	public void hiddenBonusAnnounce()
	{
		objBonusAnnounce.SetActive(false);
		// Puts the banner back where Start recorded it so the next dispBonusAnnounce shows it
		// unmoved.
		imgBonusAnnounce.transform.localPosition = _bonusAnnounceDefultPos;
	}


	/********************/
	/* COMP_KOYAKU      */
	/********************/
	public void hiddenBonusKoyaku()
	{
		imgCompKoyaku1.SetActive(false);
		imgCompKoyaku2.SetActive(false);
		imgCompKoyaku3.SetActive(false);
		
		objCompKoyaku.SetActive(false);
	}

	/// <summary>
	/// Picks one of three slots by bonusGameCount modulo 3 and plays a pop then fade on it with the
	/// sprite for the hit.
	/// </summary>
	public void dispBonusKoyaku(LocalData.BONUS_KOYAKU bonusKoyaku, int bonusGameCount)
	{
		objCompKoyaku.SetActive(true);
		
		GameObject targetObject = null;
		// For example count 4 gives 4 % 3 = 1, the second slot; counts 0, 3, 6 use the first. A
		// negative count gives a negative remainder, matches no case and leaves targetObject null.
		switch (bonusGameCount % 3)
		{
			case 0:
				targetObject = imgCompKoyaku1;
				break;
			case 1:
				targetObject = imgCompKoyaku2;
				break;
			case 2:
				targetObject = imgCompKoyaku3;
				break;
		}
		targetObject.SetActive(true);
		
		Sprite targetSprt = null;
		switch (bonusKoyaku)
		{
			case LocalData.BONUS_KOYAKU.JAC_REP:
				targetSprt = sprtCompKoyakuRep;
				break;
			case LocalData.BONUS_KOYAKU.BELL:
				targetSprt = sprtCompKoyakuBell;
				break;
			case LocalData.BONUS_KOYAKU.SUIKA:
				targetSprt = sprtCompKoyakuSuika;
				break;
		}

		targetObject.GetComponent<Image>().sprite = targetSprt;

		var seq       = DOTween.Sequence();
		var rectTrans = targetObject.GetComponent<RectTransform>();
		// The scale at call time is the one the slot returns to, both in the tween and in
		// OnComplete.
		var defScale = new Vector3(rectTrans.localScale.x, rectTrans.localScale.y, rectTrans.localScale.z);
		var targetScale = new Vector3(rectTrans.localScale.x * 1.25f, rectTrans.localScale.y * 1.25f, rectTrans.localScale.z * 1.25f);

		float scaleDurSec1 = 0.075f;
		float scaleDurSec2 = 0.05f;

		float fadeDurSec = 0.25f;
		
		// Grows to 1.25 times over 0.075 seconds, shrinks back over 0.05, then fades over 0.25,
		// about 0.375 seconds in all.
		seq
			.Append(rectTrans.DOScale(targetScale, scaleDurSec1).SetEase(Ease.Linear))
			.Append(rectTrans.DOScale(defScale, scaleDurSec2))
			.Append(
				DOTween.ToAlpha(
							  ()      => targetObject.GetComponent<Image>().color,
							  color   => targetObject.GetComponent<Image>().color = color,
							  0f,
					fadeDurSec)
			)
			.OnComplete(() =>
			{
				// Restores scale and full alpha before hiding, so the slot starts clean the next
				// time it is picked.
				rectTrans.localScale = defScale;
				targetObject.GetComponent<Image>().color = new Color(1, 1, 1, 1);
				targetObject.SetActive(false);
			});
	}

	/********************/
	/* ZONE_LED         */
	/********************/
	public void lightOffZoneLEDAll()
	{
		imgZoneLEDLight1.SetActive(false);
		imgZoneLEDLight2.SetActive(false);
		imgZoneLEDLight3.SetActive(false);
		imgZoneLEDLight4.SetActive(false);
		imgZoneLEDLight5.SetActive(false);
		imgZoneLEDLight6.SetActive(false);
		imgZoneLEDLight7.SetActive(false);
	}

	/// <summary>
	/// LEDNum must be 1 to 7; any other value leaves targetZoneLEDLight null. The light takes the
	/// mode color at alpha 0 and fades in, and OnComplete either lights the next LED or tells
	/// MainSceneController the chain is done.
	/// </summary>
	public void lightOnZoneLED(int LEDNum, LocalData.MODE mode, bool toNext = false)
	{
		GameObject targetZoneLEDLight = null;

		switch (LEDNum)
		{
			case 1:
				targetZoneLEDLight = imgZoneLEDLight1;
				break;
			case 2:
				targetZoneLEDLight = imgZoneLEDLight2;
				break;
			case 3:
				targetZoneLEDLight = imgZoneLEDLight3;
				break;
			case 4:
				targetZoneLEDLight = imgZoneLEDLight4;
				break;
			case 5:
				targetZoneLEDLight = imgZoneLEDLight5;
				break;
			case 6:
				targetZoneLEDLight = imgZoneLEDLight6;
				break;
			case 7:
				targetZoneLEDLight = imgZoneLEDLight7;
				break;
		}

		targetZoneLEDLight.GetComponent<Image>().color = new Color(0, 0, 0, 0);
		
		switch (mode)
		{
			case LocalData.MODE.MODE_A:
				targetZoneLEDLight.GetComponent<Image>().color = Color.blue;
				break;
			case LocalData.MODE.MODE_B:
				targetZoneLEDLight.GetComponent<Image>().color = Color.yellow;
				break;
			case LocalData.MODE.MODE_C:
				targetZoneLEDLight.GetComponent<Image>().color = Color.green;
				break;
			case LocalData.MODE.MODE_D:
				targetZoneLEDLight.GetComponent<Image>().color = Color.red;
				break;
			default:
				targetZoneLEDLight.GetComponent<Image>().color = Color.red;
				break;
		}
		// Keeps the mode color but zeroes alpha so the fade-in always starts from transparent,
		// whatever an earlier fade left.
		Color ledColor = targetZoneLEDLight.GetComponent<Image>().color;
		targetZoneLEDLight.GetComponent<Image>().color = new Color(ledColor.r, ledColor.g, ledColor.b, 0);

		float zoneLedOnDurTime = 0.1f;
		
		// The debug high-speed flag halves the fade time.
		if (_mainSceneCtrl.isDebugHighSpeed)
		{
			zoneLedOnDurTime = 0.05f;		
		}
		
		targetZoneLEDLight.SetActive(true);

		DOTween
			.ToAlpha(
				()      => targetZoneLEDLight.GetComponent<Image>().color,
				color   => targetZoneLEDLight.GetComponent<Image>().color = color,
				1f,
				zoneLedOnDurTime)
			.SetEase(Ease.Linear)
			.OnComplete(() =>
			{
				// Starting at 1 with toNext true lights 1, 2 and so on in turn; the call for 7
				// gets toNext false, so only it calls allZonLEDLightOnAfterTran, about 0.7 seconds
				// later at normal speed. A call with toNext false calls it right after its own
				// fade.
				if (toNext)
				{
					var laterLEDNum = LEDNum + 1;
					lightOnZoneLED(laterLEDNum, mode, (laterLEDNum == ZONE_LED_COUNT ? false : true));
				}
				else
				{
					_mainSceneCtrl.allZonLEDLightOnAfterTran();        	
				}
            
            });
	}


	/// <summary>
	/// Fades one light to alpha 0 over 0.2 seconds but leaves it active, unlike lightOffZoneLEDAll;
	/// LEDNum must be 1 to 7.
	/// </summary>
	public void lightOffZoneLED(int LEDNum)
	{
		GameObject targetZoneLEDLight = null;

		switch (LEDNum)
		{
			case 1:
				targetZoneLEDLight = imgZoneLEDLight1;
				break;
			case 2:
				targetZoneLEDLight = imgZoneLEDLight2;
				break;
			case 3:
				targetZoneLEDLight = imgZoneLEDLight3;
				break;
			case 4:
				targetZoneLEDLight = imgZoneLEDLight4;
				break;
			case 5:
				targetZoneLEDLight = imgZoneLEDLight5;
				break;
			case 6:
				targetZoneLEDLight = imgZoneLEDLight6;
				break;
			case 7:
				targetZoneLEDLight = imgZoneLEDLight7;
				break;
		}

		DOTween.ToAlpha(
			()      => targetZoneLEDLight.GetComponent<Image>().color,
			color   => targetZoneLEDLight.GetComponent<Image>().color = color,
			0f,
			0.2f);
	}


	/********************/
	/* BONUS_SCROLL     */
	/********************/

	public void dispBonusScroll()
	{
		objScroll.transform.localPosition = new Vector2(0, -70);
		imgScroll.GetComponent<RectTransform>().sizeDelta = new Vector2(640, 120);
		imgScrollText.GetComponent<RectTransform>().sizeDelta = new Vector2(640, 120);
		
		imgScrollBackGround.SetActive(true);
		objScroll.SetActive(true);
		objScroll.GetComponent<Animator>().SetInteger(SCROLL_TYPE_ANIM_PARAM, 1);
	}

	/********************/
	/* ZONE_SCROLL      */
	/********************/

	public void dispZoneScroll()
	{
		objScroll.transform.localPosition = new Vector2(0, 220);
		imgScroll.GetComponent<RectTransform>().sizeDelta = new Vector2(640, 60);
		imgScrollText.GetComponent<RectTransform>().sizeDelta = new Vector2(640, 60);
		
		imgScrollBackGround.SetActive(false);
		
		objScroll.SetActive(true);
		objScroll.GetComponent<Animator>().SetInteger(SCROLL_TYPE_ANIM_PARAM, 2);
	}

	public void hiddenScroll()
	{
		// ScrollType is set back to 0 before the scroll object is deactivated.
		objScroll.GetComponent<Animator>().SetInteger(SCROLL_TYPE_ANIM_PARAM, 0);
		objScroll.SetActive(false);
	}

	/// <summary>
	/// Flashes both kakutei overlays with the white sprite tinted by the pattern color and fades
	/// them out over 0.5 seconds; PEKA also hides the scroll and lights the kakutei lamp through
	/// MainSceneController.
	/// </summary>
	public void pushLampEffect(LocalData.PUSH_EFFECT_PATERN pushEffect)
	{
		kakuteiLampEffectL.SetActive(true);
		kakuteiLampEffectR.SetActive(true);

		kakuteiLampEffectL.GetComponent<Image>().sprite = sprtKakuteiLampWhite;
		kakuteiLampEffectR.GetComponent<Image>().sprite = sprtKakuteiLampWhite;

		// Patterns not listed keep this opaque white.
		var targetColor = new Color(1, 1, 1, 1);
		switch (pushEffect)
		{
			case LocalData.PUSH_EFFECT_PATERN.WHITE:
				targetColor = Color.white;
				break;
			case LocalData.PUSH_EFFECT_PATERN.BLUE:
				targetColor = Color.blue;
				break;
			case LocalData.PUSH_EFFECT_PATERN.YELLOW:
				targetColor = Color.yellow;
				break;
			case LocalData.PUSH_EFFECT_PATERN.GREEN:
				targetColor = Color.green;
				break;
			case LocalData.PUSH_EFFECT_PATERN.RED:
				targetColor = Color.red;
				break;
			case LocalData.PUSH_EFFECT_PATERN.PEKA:
				targetColor = Color.yellow;
				break;
		}

		kakuteiLampEffectL.GetComponent<Image>().color = targetColor;
		kakuteiLampEffectR.GetComponent<Image>().color = targetColor;
		
		// These fades work on the same overlay objects as dispKakuteiLampEffect, so a later call
		// restarts the flash from the color set here.
		DOTween.ToAlpha(
				()           => kakuteiLampEffectL.GetComponent<Image>().color,
				color        => kakuteiLampEffectL.GetComponent<Image>().color = color,
				0f,
				0.5f)
			.OnComplete(() =>
			{
				kakuteiLampEffectL.SetActive(false);
			});
		
		
		DOTween.ToAlpha(
				()           => kakuteiLampEffectR.GetComponent<Image>().color,
				color        => kakuteiLampEffectR.GetComponent<Image>().color = color,
				0f,
				0.5f)
			.OnComplete(() =>
			{
				kakuteiLampEffectR.SetActive(false);
			});
		
		
		if (pushEffect == LocalData.PUSH_EFFECT_PATERN.PEKA)
		{
			hiddenScroll();
			_mainSceneCtrl.lightOnKakuteiLamp();
		}
	}

	/********************/
	/* BONUS_EFFECT     */
	/********************/
	public void dispBonusLightCircle(bool disp)
	{
		var animator = imgBonusLightCircle.GetComponent<Animator>();
		var canvasGrp = objBonusLightCircle.GetComponent<CanvasGroup>();
		
		if (disp)
		{
			objBonusLightCircle.SetActive(true);
			animator.SetBool("IsSpin", disp);
			
			// The fade starts from whatever alpha the group has now, so after a hide it goes from
			// 0 to 1.
			DOTween.To(
				() => canvasGrp.alpha,
				alpha => canvasGrp.alpha = alpha,
				1, 0.25f
			);
		}
		else
		{
			DOTween.To(
						() => canvasGrp.alpha,
				alpha => canvasGrp.alpha = alpha,
				0, 0.25f
			).OnComplete(() =>
			{
				animator.SetBool("IsSpin", disp);
				objBonusLightCircle.SetActive(false);
			});
		}
	}
}
