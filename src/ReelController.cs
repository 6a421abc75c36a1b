/*
 * Drives one vertical reel strip of eight symbol images. Start sizes the strip, computes its Y
 * limits and lays out symbols and sprites through initKoyaku. While isSpin is true the strip
 * scrolls downward in DOTween steps, and once it is cleared it snaps to the requested symbol.
 * Scrolling and stopping share the limits computed in Start. The stop position is found from the
 * same symbol table used for the layout, so table order and image positions have to match.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ReelController : MonoBehaviour
{
    [SerializeField]
    private GameObject objMainManager;

    [SerializeField]
    private Image imgKoyaku0;
    [SerializeField]
    private Image imgKoyaku1;
    [SerializeField]
    private Image imgKoyaku2;
    [SerializeField]
    private Image imgKoyaku3;
    [SerializeField]
    private Image imgKoyaku4;
    [SerializeField]
    private Image imgKoyaku5;
    [SerializeField]
    private Image imgKoyaku6;
    [SerializeField]
    private Image imgKoyaku7;
    [SerializeField]
    private int reelNum;

    /// <summary>
    /// Height of one symbol cell; with eight cells the strip is 960 units tall.
    /// </summary>
    private const float KOYAKU_HEIGHT = 120f;
    private const int KOYAKU_NUM = 8;

    private float _reelHeight;
    private float _koyakuHeight;
    /// <summary>
    /// With 120 and 8, _defaultReelYPos is 480 - 180 = 300 and _lastReelYPos is -480 + 180 = -300,
    /// a span of 600, exactly five cells.
    /// </summary>
    private float _defaultReelYPos;
    private float _lastReelYPos;

    /// <summary>
    /// Cleared from outside to stop the reel; the spin loop checks it only when a step completes.
    /// </summary>
    public bool isSpin;

    /// <summary>
    /// Symbol to stop on; it is read when the running step completes after isSpin is cleared, so it
    /// has to hold the target by then.
    /// </summary>
    public LocalData.KOYAKU_IMG stopKoyaku;
    private LocalData.KOYAKU_IMG[] koyakuImg;

    private RectTransform _rectTransform;

    // Start is called before the first frame update
    void Awake()
    {
        _rectTransform = this.gameObject.GetComponent<RectTransform>();
    }

    // Start is called before the first frame update
    void Start()
    {
        _reelHeight = KOYAKU_HEIGHT * KOYAKU_NUM;
        // Forces the RectTransform height to the full strip so the eight cells fit edge to edge.
        this.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(this.gameObject.GetComponent<RectTransform>().sizeDelta.x, _reelHeight);
        _defaultReelYPos = _reelHeight / 2 - (KOYAKU_HEIGHT * 1.5f);
        _lastReelYPos = -_reelHeight / 2 + (KOYAKU_HEIGHT * 1.5f);

        initKoyaku();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// 小役画像の初期化
    /// </summary>
    private void initKoyaku()
    {
        // Symbol order per reel, index 0 at the bottom. On all three reels indices 5 to 7 repeat
        // indices 0 to 2. This lets the spin loop jump the strip back by five cells with no
        // visible change.
        koyakuImg = new LocalData.KOYAKU_IMG[KOYAKU_NUM];
        for (int index = 0; index < koyakuImg.Length; index++)
        {
            switch (reelNum)
            {
                case 1:
                    switch (index)
                    {
                        case 0:
                            koyakuImg[index] = LocalData.KOYAKU_IMG.SUIKA;
                            break;
                        case 1:
                            koyakuImg[index] = LocalData.KOYAKU_IMG.R_SEVEN;
                            break;
                        case 2:
                            koyakuImg[index] = LocalData.KOYAKU_IMG.W_SEVEN;
                            break;
                        case 3:
                            koyakuImg[index] = LocalData.KOYAKU_IMG.REP;
                            break;
                        case 4:
                            koyakuImg[index] = LocalData.KOYAKU_IMG.BELL;
                            break;
                        case 5:
                            koyakuImg[index] = LocalData.KOYAKU_IMG.SUIKA;
                            break;
                        case 6:
                            koyakuImg[index] = LocalData.KOYAKU_IMG.R_SEVEN;
                            break;
                        case 7:
                            koyakuImg[index] = LocalData.KOYAKU_IMG.W_SEVEN;
                            break;
                    }
                    break;
                case 2:
                    switch (index)
                    {
                        case 0:
                            koyakuImg[index] = LocalData.KOYAKU_IMG.W_SEVEN;
                            break;
                        case 1:
                            koyakuImg[index] = LocalData.KOYAKU_IMG.R_SEVEN;
                            break;
                        case 2:
                            koyakuImg[index] = LocalData.KOYAKU_IMG.SUIKA;
                            break;
                        case 3:
                            koyakuImg[index] = LocalData.KOYAKU_IMG.BELL;
                            break;
                        case 4:
                            koyakuImg[index] = LocalData.KOYAKU_IMG.REP;
                            break;
                        case 5:
                            koyakuImg[index] = LocalData.KOYAKU_IMG.W_SEVEN;
                            break;
                        case 6:
                            koyakuImg[index] = LocalData.KOYAKU_IMG.R_SEVEN;
                            break;
                        case 7:
                            koyakuImg[index] = LocalData.KOYAKU_IMG.SUIKA;
                            break;
                    }
                    break;
                case 3:
                    switch (index)
                    {
                        case 0:
                            koyakuImg[index] = LocalData.KOYAKU_IMG.SUIKA;
                            break;
                        case 1:
                            koyakuImg[index] = LocalData.KOYAKU_IMG.R_SEVEN;
                            break;
                        case 2:
                            koyakuImg[index] = LocalData.KOYAKU_IMG.W_SEVEN;
                            break;
                        case 3:
                            koyakuImg[index] = LocalData.KOYAKU_IMG.REP;
                            break;
                        case 4:
                            koyakuImg[index] = LocalData.KOYAKU_IMG.BELL;
                            break;
                        case 5:
                            koyakuImg[index] = LocalData.KOYAKU_IMG.SUIKA;
                            break;
                        case 6:
                            koyakuImg[index] = LocalData.KOYAKU_IMG.R_SEVEN;
                            break;
                        case 7:
                            koyakuImg[index] = LocalData.KOYAKU_IMG.W_SEVEN;
                            break;
                    }
                    break;
            }


            // Position and sprite are set in the same pass, so image N always shows table entry N.
            setKoyakuInitPos(index);
            setKoyakuSprite(index, koyakuImg[index]);
        }
    }

    /// <summary>
    /// 小役の生成
    /// </summary>
    /// <param name="koyakuNum">小役画像番号(0から7)</param>
    private void setKoyakuInitPos(int koyakuNum)
    {
        GameObject objKoyaku = null;

        // Maps an index to one of the eight serialized images; any other value returns without
        // moving anything.
        switch (koyakuNum)
        {
            case 0:
                objKoyaku = imgKoyaku0.gameObject;
                break;
            case 1:
                objKoyaku = imgKoyaku1.gameObject;
                break;
            case 2:
                objKoyaku = imgKoyaku2.gameObject;
                break;
            case 3:
                objKoyaku = imgKoyaku3.gameObject;
                break;
            case 4:
                objKoyaku = imgKoyaku4.gameObject;
                break;
            case 5:
                objKoyaku = imgKoyaku5.gameObject;
                break;
            case 6:
                objKoyaku = imgKoyaku6.gameObject;
                break;
            case 7:
                objKoyaku = imgKoyaku7.gameObject;
                break;
            default:
                return;
        }

        // Cells stack upward from the strip's bottom edge: index 0 is centered at -480 + 60 = -420
        // and index 7 at -420 + 840 = 420.
        float yPos = -_reelHeight / 2 + (KOYAKU_HEIGHT / 2);
        yPos += KOYAKU_HEIGHT * koyakuNum;

        objKoyaku.transform.localPosition = new Vector2(objKoyaku.transform.localPosition.x, yPos);
    }

    /// <summary>
    /// 小役スプライトのセット
    /// </summary>
    /// <param name="koyakuNum">小役画像キャッシュ用番号</param>
    /// <param name="koyakuImg">小役画像</param>
    private void setKoyakuSprite(int koyakuNum, LocalData.KOYAKU_IMG koyakuImg)
    {
        // Same index-to-image mapping as setKoyakuInitPos; values outside 0 to 7 change nothing.
        switch (koyakuNum)
        {
            case 0:
                imgKoyaku0.sprite = getKoyakuSprite(koyakuImg);
                break;
            case 1:
                imgKoyaku1.sprite = getKoyakuSprite(koyakuImg);
                break;
            case 2:
                imgKoyaku2.sprite = getKoyakuSprite(koyakuImg);
                break;
            case 3:
                imgKoyaku3.sprite = getKoyakuSprite(koyakuImg);
                break;
            case 4:
                imgKoyaku4.sprite = getKoyakuSprite(koyakuImg);
                break;
            case 5:
                imgKoyaku5.sprite = getKoyakuSprite(koyakuImg);
                break;
            case 6:
                imgKoyaku6.sprite = getKoyakuSprite(koyakuImg);
                break;
            case 7:
                imgKoyaku7.sprite = getKoyakuSprite(koyakuImg);
                break;
        }
    }

    /// <summary>
    /// リールスピンを行う
    /// </summary>
    public void reelSpin()
    {
        // The flag is set before the first step, so the step chain continues until isSpin is
        // cleared elsewhere.
        isSpin = true;
        reelSpinAnimationTran();
    }

    /// <summary>
    /// リールアニメーション
    /// </summary>
    public void reelSpinAnimationTran()
    {
        // Each step moves the strip down one cell, 120 units, in 0.06 seconds at constant speed
        // and starts the next step from its completion. The spin is therefore a chain of short
        // tweens rather than one long tween.
        float speed = 0.06f;
        DG.Tweening.Sequence dotSeqRemoveAdd = DG.Tweening.DOTween.Sequence();
        dotSeqRemoveAdd
            .Append(_rectTransform.DOLocalMoveY(_rectTransform.localPosition.y - KOYAKU_HEIGHT, speed).SetEase(Ease.Linear))
            .OnComplete(() =>
            {
                // From 300 the steps land on 180, 60, -60, -180 and -300. At -300 the strip jumps
                // back to 300, five cells up, which shows the same symbols because of the repeated
                // table entries.
                if (checkReelReverce(transform.localPosition.y))
                {
                    _rectTransform.localPosition = new Vector3(_rectTransform.localPosition.x, _defaultReelYPos);
                }
                if (isSpin)
                {
                    reelSpinAnimationTran();
                }
                else
                {
                    // The stop snaps straight to the target position with no easing tween.
                    setReelPos(stopKoyaku);
                }

            }).Play();
    }

    /// <summary>
    /// Same wrap-then-continue-or-stop logic as the step completion in reelSpinAnimationTran,
    /// applied to the current position.
    /// </summary>
    private void reelSpinAnimAfterTran()
    {
        if (checkReelReverce(transform.localPosition.y))
        {
            transform.localPosition = new Vector3(transform.localPosition.x, _defaultReelYPos);
        }
        if (isSpin)
        {
            reelSpinAnimationTran();
        }
        else
        {
            setReelPos(stopKoyaku);
        }
    }

    /// <summary>
    /// リールの最下層到達を判定
    /// </summary>
    /// <param name="currentYPos">現在のリールY座標</param>
    /// <returns>true:最下層到達/false:未到達</returns>
    private bool checkReelReverce(float currentYPos)
    {
        // Uses <= so any position at or below -300 counts as the bottom.
        if (currentYPos <= _lastReelYPos)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// リール停止画像のセット
    /// </summary>
    /// <param name="targetKoyakuImg">対象小役画像</param>
    public void setReelPos(LocalData.KOYAKU_IMG targetKoyakuImg)
    {
        // The counter is raised before each comparison, so the search begins at index 1 and index
        // 0 is never compared. The first match upward wins; on reel 1, SUIKA therefore resolves to
        // index 5.
        int koyakuNum = 0;
        bool isSet = false;

        while (!isSet)
        {
            koyakuNum++;
            if (koyakuImg[koyakuNum] == targetKoyakuImg)
            {
                isSet = true;
            }
        }

        // Cell k sits at -420 + 120k inside the strip, and the strip moves to 300 - 120(k - 1) =
        // 420 - 120k, so the cell lands at Y 0 of the parent. Example: BELL on reel 1 is index 4,
        // giving -60.
        float yPos = _defaultReelYPos - (KOYAKU_HEIGHT * (koyakuNum - 1));
        this.gameObject.GetComponent<RectTransform>().localPosition = new Vector2(this.gameObject.GetComponent<RectTransform>().localPosition.x, yPos);
    }

    /// <summary>
    /// 小役画像の取得
    /// </summary>
    /// <param name="koyakuImg">小役画像キャッシュ用番号</param>
    /// <returns>参照先のスプライト</returns>
    private Sprite getKoyakuSprite(LocalData.KOYAKU_IMG koyakuImg)
    {
        Sprite sprite = null;

        // Loads the sprite from a Resources folder by file name on every call, with no caching
        // here; the five symbol kinds map to five files.
        string path = "Images/Reel/";
        string fileName = string.Empty;

        switch (koyakuImg)
        {
            case LocalData.KOYAKU_IMG.REP:
                fileName = path + "KoyakuImgR";
                break;
            case LocalData.KOYAKU_IMG.BELL:
                fileName = path + "KoyakuImgB";
                break;
            case LocalData.KOYAKU_IMG.SUIKA:
                fileName = path + "KoyakuImgS";
                break;
            case LocalData.KOYAKU_IMG.W_SEVEN:
                fileName = path + "KoyakuImgW7";
                break;
            case LocalData.KOYAKU_IMG.R_SEVEN:
                fileName = path + "KoyakuImgR7";
                break;
        }
        sprite = Resources.Load<Sprite>(fileName);
        return sprite;
    }
}
