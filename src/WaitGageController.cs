/*
 * Shows a wait gauge animation and then runs the action the gauge was opened for. dispWaitGage
 * stores the WAIT_TYPE, resets the image to the clear sprite, centres and activates the object,
 * and sets the animator's IsDisp parameter to true. dispWaitGageAfter sets IsDisp to false, runs
 * the action for the stored type, and deactivates the object. dispWaitGage must therefore run
 * first; with NONE, the gauge is only hidden.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ウェイトゲージ制御
/// </summary>
public class WaitGageController : MonoBehaviour {
    // 表示タイプ
    public enum WAIT_TYPE {
        NONE,
        SEISAN,
        AD_INTERSTITIAL,
        AD_MOVIE,
        PLEASE_REVIEW
    };

    /// <summary>
    /// This name must match a bool parameter in the assigned Animator controller.
    /// </summary>
    private const string ANIM_PARAM_IS_DISP = "IsDisp";

    /// <summary>
    /// Written by dispWaitGage and read by dispWaitGageAfter to choose the follow-up action.
    /// </summary>
    private WAIT_TYPE waitType;

    [SerializeField] Animator animator;  // アニメーター
    [SerializeField] Sprite sprtClear;   // クリアゲージ画像
    [SerializeField] Image imgWaitGage;  // ウェイトゲージ画像
    
    void Awake() {
        
    }


    void Start() {
        
    }

    void Update() {
        
    }

    /// <summary>
    /// ウエイトゲージ表示
    /// </summary>
    public void dispWaitGage(WaitGageController.WAIT_TYPE wType) {
        waitType = wType;
        imgWaitGage.sprite = sprtClear;
        // Moves the gauge to its parent's origin before showing it.
        this.gameObject.transform.localPosition = new Vector2(0.0f, 0.0f);
        this.gameObject.SetActive(true);
        animator.SetBool(ANIM_PARAM_IS_DISP, true);
    }

    /// <summary>
    /// ウエイトゲージ表示後
    /// </summary>
    public void dispWaitGageAfter() {
        animator.SetBool(ANIM_PARAM_IS_DISP, false);        // ゲージを隠す

        // Each case finds its handler object by name; a missing object makes GameObject.Find
        // return null and the call after it throw.
        switch (waitType) {
            case WAIT_TYPE.SEISAN:
                MainSceneController gameDispController = GameObject.Find("ObjGameSceneManager").GetComponent<MainSceneController>();
                gameDispController.showResult();
                break;
            case WAIT_TYPE.AD_INTERSTITIAL:
                AdMobManager admobManager = GameObject.Find("ObjGlobalData").GetComponent<AdMobManager>();
                admobManager.dispInterstitial();
                break;
            case WAIT_TYPE.AD_MOVIE:
                TitleController titleController = GameObject.Find("ObjTitleManager").GetComponent<TitleController>();
                titleController.playMovieAd();
                break;
            case WAIT_TYPE.PLEASE_REVIEW:
                // システムデータの更新処理
                MSystemAccess gda = new MSystemAccess();
                // This sets the same review flag that PleaseReviewController sets on its Start.
                gda.updateData(MSystemAccess.UPDATE_TARGET.TARGET_REVIEW_FLG, 1, 1);

                // レビュー依頼表示
                TitleController titleController2 = GameObject.Find("ObjTitleManager").GetComponent<TitleController>();
                titleController2.showAlert(TitleDispController.ALERT_TYPE.PLEASE_REVIEW);
                break;
        }
        // The object is deactivated after the dispatch in every case, including NONE.
        this.gameObject.SetActive(false);                   // ゲージオブジェクトを非表示にする
    }

}
