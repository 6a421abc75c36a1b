/*
 * Drives a two-step review request panel. On Start it shows the request image with two choice
 * buttons and immediately marks the request as shown in system data. Choosing review swaps in a
 * second image with a single button. That button opens a store page, adds 30 gold to game record
 * 1, refreshes the title screen's gold display and destroys the panel. Choosing next time just
 * destroys the panel, with no reward.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PleaseReviewController : MonoBehaviour {
    [SerializeField] Image imgReviewText;       // レビューお願い文
    [SerializeField] Button btnReviewSelectOk;     // レビューして
    [SerializeField] Button btnReviewSelectNo;     // 次回へ
    [SerializeField] Button btnReviewOk;        // レビュー実施

    void Start() {
        dispReviewSelect();
        // The flag is set as soon as the panel starts, so the request counts as shown even if the
        // player picks next time.
        updateReviewFlg();
    }

    void Update() {
        
    }

    public void dispReviewSelect() {
        Sprite sprtReview = Resources.Load<Sprite>("Images/Announce/AlertPleaseReview");
        imgReviewText.sprite = sprtReview;
        // This view and dispReviewToStore toggle the same three buttons in opposite sets, so
        // exactly one step's buttons are visible at a time.
        btnReviewOk.gameObject.SetActive(false);
        btnReviewSelectNo.gameObject.SetActive(true);
        btnReviewSelectOk.gameObject.SetActive(true);
    }

    public void dispReviewToStore() {
        Sprite sprtReview = Resources.Load<Sprite>("Images/Announce/AlertToReview");
        imgReviewText.sprite = sprtReview;
        btnReviewOk.gameObject.SetActive(true);
        btnReviewSelectNo.gameObject.SetActive(false);
        btnReviewSelectOk.gameObject.SetActive(false);
    }

    // レビューして
    public void tapReviewSelectOk() {
        dispReviewToStore();
    }

    // 次回へ
    public void tapReviewSelectNo() {
        Destroy(gameObject);
    }

    // ストア遷移
    public void tapReviewToStore() {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.meldaro.BonusKakutei");
        // The gold is credited right after the store page is opened; the code does not check
        // whether a review was actually posted.
        updateGold();
        Destroy(gameObject);
    }

    public void playTapSe() {
        AudioManager am = SingletonMonoBehaviour<AudioManager>.Instance;
        am.PlaySE("se_main", 0.0f);
    }

    /// <summary>
    /// レビュー依頼表示済みフラグ更新処理
    /// </summary>
    private void updateReviewFlg() {
        MSystemAccess dga = new MSystemAccess();
        // Writes the review flag to system data, passing 1 for both remaining arguments, the same
        // call WaitGageController makes for PLEASE_REVIEW.
        dga.updateData(MSystemAccess.UPDATE_TARGET.TARGET_REVIEW_FLG, 1, 1);
    }

    /// <summary>
    /// ゴールド30枚受取
    /// </summary>
    private void updateGold() {
        int resultCurrentGold = 0;
        DGameDataAccess gda = new DGameDataAccess();
        List<DGameEntity> listDGame = gda.selectData(DGameDataAccess.SELECT_PATERN.D_GAME_SELECT_BY_KEY, 1);
        if (listDGame.Count > 0) {
            // For example, a stored gold of 120 becomes 150. If game record 1 is missing, no gold
            // is written but the display is still refreshed.
            resultCurrentGold = listDGame[0].CurrentGold + 30;
            gda.updateData(DGameDataAccess.UPDATE_TARGET.TARGET_CURRENT_GOLD, 1, resultCurrentGold);
        }

        // Needs a scene object named Canvas carrying TitleDispController; GameObject.Find returns
        // null when no such object exists, and the next line would then throw.
        TitleDispController gameDispController = GameObject.Find("Canvas").GetComponent<TitleDispController>();
        gameDispController.dispCurrentGold();
    }

}
