/*
 * Shows, reads and hides a push button that fades and slides into view. dispPushButtonTween resets
 * the state and animates the button in. A press counts only after that animation ends, and
 * releasing after a counted press hides the button again. Two private flags carry this
 * press/release state between the handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PushButtonController : MonoBehaviour
{
    [SerializeField]
    private GameObject objGameSceneMngr;

    [SerializeField]
    private Button btnPushButton;

    private LocalData _localData;

    private EffectController _effectCtrl;

    private bool _pushButtonEnable;
    private bool _tapPushButton;

    private Vector2 _defaultPushButtonPos;

    // Start is called before the first frame update
    void Start()
    {
        _localData = objGameSceneMngr.GetComponent<LocalData>();
        _effectCtrl = objGameSceneMngr.GetComponent<EffectController>();

        // Captured once here and restored before each show and after each hide, so every show
        // starts from the same spot; the Vector2 drops z, which becomes 0 when assigned back.
        _defaultPushButtonPos = btnPushButton.transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// プッシュボタンの表示
    /// </summary>
    public void dispPushButtonTween()
    {
        _pushButtonEnable = false;
        _tapPushButton = false;

        btnPushButton.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        btnPushButton.transform.localPosition = _defaultPushButtonPos;
        this.gameObject.SetActive(true);

        DG.Tweening.Sequence dotSeqRemoveAdd = DG.Tweening.DOTween.Sequence();
        // The fade to full alpha and the rise to local Y 35 run together over 0.2 seconds. The
        // enable flag turns true only on completion, so taps during the fade-in are ignored.
        dotSeqRemoveAdd
            .Append(DOTween.ToAlpha(() => btnPushButton.GetComponent<Image>().color, color => btnPushButton.GetComponent<Image>().color = color, 1f, 0.2f).SetEase(Ease.Linear))
            .Join(btnPushButton.transform.DOLocalMoveY(35f, 0.2f))
            .OnComplete(() =>
            {
                _pushButtonEnable = true;
            });
    }

    public void hiddenPushButtonTween()
    {
        DG.Tweening.Sequence dotSeqRemoveAdd = DG.Tweening.DOTween.Sequence();
        // Fades out in 0.1 seconds while dropping to local Y 0 over 0.125 seconds, so the sequence
        // ends at 0.125 seconds and only then deactivates and resets the position.
        dotSeqRemoveAdd
            .Append(DOTween.ToAlpha(() => btnPushButton.GetComponent<Image>().color, color => btnPushButton.GetComponent<Image>().color = color, 0f, 0.1f).SetEase(Ease.Linear))
            .Join(btnPushButton.transform.DOLocalMoveY(0f, 0.125f))
            .OnComplete(() =>
            {
                this.gameObject.SetActive(false);
                btnPushButton.transform.localPosition = _defaultPushButtonPos;
            });
    }

    /// <summary>
    /// Deactivates at once with no tween and leaves both flags as they are; the next
    /// dispPushButtonTween resets them.
    /// </summary>
    public void hiddenPushButtonContent()
    {
        this.gameObject.SetActive(false);
    }

    public void tapOnPushButton()
    {
        // Each press while enabled plays the sound and the lamp effect again; only a release after
        // a counted press turns the button off.
        if (_pushButtonEnable)
        {
            _tapPushButton = true;
            AudioManager.Instance.PlaySE("se_push", 0f);
            _effectCtrl.pushLampEffect(_localData.pushEffect);
        }
    }

    public void tapOffPushButton()
    {
        if (_tapPushButton)
        {
            _pushButtonEnable = false;
            hiddenPushButtonTween();
        }
    }
}
