/*
 * Shows queued achievements one at a time as a sliding text banner. Each pass looks up the name
 * for the head id in LocalData.aryAchieve, slides the text in with DOTween and plays a sound. It
 * then records the unlock with a timestamp and has AchievementCheckUtil drop the head. While ids
 * remain it repeats after half a second; otherwise it fades the CanvasGroup out and deactivates
 * the object. dispAchievementTran is the entry point, and the chain expects aryAchieve to hold at
 * least one id when it starts.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using TMPro;

/* ============================================================================
 * 実績表示コントローラー
 * ============================================================================ */
public class AchievementDispController : MonoBehaviour {
    /* ------------------------------------------------------------------------
     * 実績基底クラスのローカル変数
     * ------------------------------------------------------------------------ */
#region Local Value
    [SerializeField]
    private GameObject objGameSceneMngr;
    [SerializeField]
    private GameObject objUtil;

    /// <summary>
    /// Shared game state; aryAchieve is read here as the achievement queue, always at index 0.
    /// </summary>
    private LocalData _localData;
    private AchievementCheckUtil _achievementCheckUtil;

    [SerializeField]
    private Image imgAchievementBase;
    [SerializeField]
    private Image imgAchievementMark;
    [SerializeField]
    private TextMeshProUGUI txtAchievement;

    DAchievementAccess _dAchievementAccs;
    MAchievementAccess _mAchievementAccs;
    MAchievementEntity _currentDispAchievementEntity;

    /// <summary>
    /// Static, so every instance shares these; Awake sets 620 as the X the text is reset to before
    /// each slide and 0 as the slide's end X.
    /// </summary>
    private static float _defaultXPos;
    private static float _toXPos;
#endregion
    /*----------------------------------------------------------
     * 実績台基底クラスのアウェイクメソッド
     * ----------------------------------------------------------*/
    void Awake() {
        //GameSceneManagerにある、LocalDataクラスを取得
        _localData = objGameSceneMngr.GetComponent<LocalData>();
        //Utilから、AchievementCheckUtilを取得
        _achievementCheckUtil = objUtil.GetComponent<AchievementCheckUtil>();
        
        _dAchievementAccs = new DAchievementAccess();
        _mAchievementAccs = new MAchievementAccess();

        _defaultXPos = 620f;
        _toXPos = 0f;
    }
    /*----------------------------------------------------------
     * 実績台基底クラスのスタートメソッド
     * ----------------------------------------------------------*/
    void Start () {
    }
    /*----------------------------------------------------------
     * 実績台基底クラスのアップデートメソッド
     * ----------------------------------------------------------*/
    void Update () {
    }
    /*========================================
     * 実績データの取得、Tran前の共通処理
     * ========================================*/
    private void dispBeforeTran() {
        // With a null or empty queue the text keeps its previous contents, but the position and
        // alpha below are still reset.
        if (_localData.aryAchieve != null && _localData.aryAchieve.Count > 0) {
            // Looks up the master row keyed by the head id; if no row matches,
            // _currentDispAchievementEntity and the text keep their previous values.
            List<MAchievementEntity> selectResultEntitys = _mAchievementAccs.selectData(MAchievementAccess.SELECT_PATERN.M_ACHIEVEMENT_SELECT_BY_KEY, (int)_localData.aryAchieve[0], 0, 0);
            
            if (selectResultEntitys.Count > 0) {
                _currentDispAchievementEntity = selectResultEntitys[0];
                txtAchievement.text = _currentDispAchievementEntity.AchievementNm;
            }
        } else {
            Debug.Log("aryAchieveが空です");
        }
        // Resetting X to 620 each time lets the same slide replay from the same start for every
        // queued achievement.
        txtAchievement.transform.localPosition = new Vector2(_defaultXPos, txtAchievement.rectTransform.localPosition.y);
        // Restores full opacity, undoing the 0.2 s fade that hides the banner after the last item.
        this.gameObject.GetComponent<CanvasGroup>().alpha = 1;
    }

    /*----------------------------------------------------------
     * 実績表示（トゥイーン）メソッド
     * ----------------------------------------------------------*/
    public void dispAchievementTran() {
        dispBeforeTran();
        this.gameObject.SetActive(true);
        RectTransform achievementRect = txtAchievement.GetComponent<RectTransform>();
        // Timeline per achievement: 0.75 s linear slide to X 0, sound on arrival, 1.5 s hold, then
        // the record-and-advance step, so about 2.25 s pass before the next item is scheduled.
        achievementRect.DOLocalMoveX(_toXPos, 0.75f).SetEase(Ease.Linear).OnComplete(
            () => {

                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_achievement", 0);

                DOVirtual.DelayedCall(1.5f, () =>
                {
                    dispAchievementAfterTran();
                });
                
            }
        );
    }
    /*----------------------------------------------------------
     * 実績表示後、の次の実績が内包されているかチェックするメソッド
     * ----------------------------------------------------------*/
    public void dispAchievementAfterTran() {
        /********** DBへINSERT **********/
        DAchievementEntity insEntity = new DAchievementEntity();
        // Indexes the head without a count check, so this may only run while aryAchieve is
        // non-empty.
        insEntity.AchievementNo = (int)_localData.aryAchieve[0];
        insEntity.CompleteYear = System.DateTime.Now.Year;
        insEntity.CompleteMonth = System.DateTime.Now.Month;
        insEntity.CompleteDay = System.DateTime.Now.Day;
        insEntity.CompleteHour = System.DateTime.Now.Hour;
        insEntity.CompleteMinute = System.DateTime.Now.Minute;
        insEntity.CompleteSec = System.DateTime.Now.Second;
        // The insert comes before the removal below because both refer to the same head entry.
        _dAchievementAccs.insertData(insEntity);
        //aryAchieveの先頭を削除
        _achievementCheckUtil.removeAchieve();

        //次詰マルが存在する
        if(_localData.aryAchieve.Count > 0) {
            // Invoke finds the method by its name string, so renaming reDispAchievement would stop
            // the chain without a compile error; the 0.5 s gap spaces out consecutive banners.
            Invoke("reDispAchievement", 0.5f);
        } else {//存在しない
            CanvasGroup achievementCanvasGrp = this.gameObject.GetComponent<CanvasGroup>();
            // Fades alpha from its current value to 0 over 0.2 s, and only after that deactivates
            // the object.
            DOTween.To(() => achievementCanvasGrp.alpha
                        , canvasGrpAlpha => achievementCanvasGrp.alpha = canvasGrpAlpha
                        , 0f, 0.2f).OnComplete(
                () => {
                    this.gameObject.SetActive(false);
                }
            );
        }
    }
    /*----------------------------------------------------------
     * Tran前共通、Tran、After-Tran
     * 実績再表示メソッド呼出メソッド
     * ----------------------------------------------------------*/
    void reDispAchievement() {
        // dispAchievementTran runs dispBeforeTran itself, so this setup is applied twice with the
        // same result.
        dispBeforeTran();
        dispAchievementTran();
    }
}
