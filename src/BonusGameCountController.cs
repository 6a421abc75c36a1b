/*
 * Shows a bonus game count as sprite digits: dispBonusGameCount asks CommonUtil for the tens and
 * ones values of the number and sets each image to the sprite SpriteCache returns for that value.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/* ============================================================================
 * ボーナス消化回数表示コントローラー
 * ============================================================================ */
public class BonusGameCountController : MonoBehaviour {
    /*----------------------------------------------------------
     * ボーナス消化回数表示クラスのローカル変数
     * ----------------------------------------------------------*/
#region Local Value
    //objUtil GameObject
    [SerializeField]
    private GameObject objUtil;
    [SerializeField]
    private GameObject objMainMangaer;

    [SerializeField]
    private Image imgBonusGameCountN_;
    [SerializeField]
    private Image imgBonusGameCount_N;

    /// <summary>
    /// Both helpers come from objUtil in Awake, so dispBonusGameCount must not be called before
    /// Awake has run.
    /// </summary>
    private CommonUtil _commonUtil;
    private SpriteCache _spriteCache;

    public float deleyTime;

    //現在表示桁数
    private static int _currentDispNum = 0;
    //最終表示桁数
    private static int _finalDispNum = 0;
#endregion
    /*----------------------------------------------------------
     * ボーナス消化回数表示クラスのアウェイクメソッド
     * ----------------------------------------------------------*/
    void Awake() {
        _commonUtil = objUtil.GetComponent<CommonUtil>();
        _spriteCache = objUtil.GetComponent<SpriteCache>();
    }
    /*----------------------------------------------------------
     * ボーナス消化回数表示クラスのスタートメソッド
     * ----------------------------------------------------------*/
    void Start () {
    }
    /*----------------------------------------------------------
     * ボーナス消化回数表示クラスのアップデートメソッド
     * ----------------------------------------------------------*/
    void Update () {
    }
    /*==========================================================
     * ボーナスゲーム消化回数表示処理
     * ==========================================================*/
    public void dispBonusGameCount(int dispCount) {
        // Only these two digit targets are requested, so just two places of dispCount are ever
        // displayed.
        int digit10 = _commonUtil.getVal(CommonUtil.DIGIT_TARGET.DIGIT_10, dispCount);
        int digit1 = _commonUtil.getVal(CommonUtil.DIGIT_TARGET.DIGIT_1, dispCount);
        // imgBonusGameCountN_ takes the DIGIT_10 value and imgBonusGameCount_N the DIGIT_1 value.
        imgBonusGameCountN_.sprite = _spriteCache.getSegSprite(digit10);
        imgBonusGameCount_N.sprite = _spriteCache.getSegSprite(digit1);
    }
}
