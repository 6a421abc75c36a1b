/*
 * Builds the achievements list in the menu. On start it reads every achievement row, clones one
 * prefab per row under the scroll view content, and fills in the name and completion date. It then
 * stacks the clones vertically and shows the overall completion percentage. Incomplete rows are
 * drawn gray with a placeholder date and completed ones white. The order in Start matters, because
 * positioning walks the children that instantiation created, and closing goes through
 * MenuController.
 */
using UnityEngine;
using TMPro;

/// <summary>
///     実績機能クラス
/// </summary>
public class AchievementController : MonoBehaviour {
    /// <summary>
    ///     メニューパネル
    /// </summary>
    [SerializeField]
    private GameObject  pnlMenu;

    /// <summary>
    ///     実績
    /// </summary>
    [SerializeField]
    private GameObject[]  objAchievement;

    /// <summary>
    ///     実績タイトル
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI[]  txtAchievementNm;

    /// <summary>
    ///     実績完了日付
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI[]  txtAchievementCompDt;

    /// <summary>
    ///     スクロールビュー
    /// </summary>
    [SerializeField]
    private GameObject  scrollViewContent;

    /// <summary>
    ///     実績Prefab
    /// </summary>
    [SerializeField]
    private GameObject  objAchievementPrfb;

    /// <summary>
    ///     実績完了割合
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI  txtCompletePercent;

    /// <summary>
    ///     スペース
    /// </summary>
    private const   float   SPACE   = 75.0f;

    /// <summary>
    ///     実績番号ディレクトリパス
    /// </summary>
    private const   string  DIR_PATH_ACHIEVEMENT_NUM = "Images/Achievement/AchievementNum/";
    /// <summary>
    ///     実績名ディレクトリパス
    /// </summary>
    private const   string  DIR_PATH_ACHIEVEMENT_NM  = "Images/Achievement/AchievementNm/";

    /// <summary>
    ///     MENUコンポーネント
    /// </summary>
    private MenuController  _menuCtrl;

    /// <summary>
    ///     実績テーブルアクセスクラス
    /// </summary>
    private MAchievementAccess  _mAchievementAccs;

    // Use this for initialization
    private void Start()
    {
        // pnlMenu must carry a MenuController for closeAchievement to work.
        this._menuCtrl          = this.pnlMenu.GetComponent<MenuController>();
        this._mAchievementAccs  = new MAchievementAccess();

        this.instantiateAchievementObjct();
        this.setObjPos();

        this.dispCompletePercent();
    }

    // Update is called once per frame
    private void Update()
    {
    }

    /// <summary>
    ///     実績オブジェクトをインスタンスを生成
    /// </summary>
    private void instantiateAchievementObjct()
    {
        var achmentEntity
            = this._mAchievementAccs.selectData(MAchievementAccess.SELECT_PATERN.M_ACHIEVEMENT_SELECT_ALL, 0, 0, 0);

        var achivmntNmSpritePath    = "TxtAchievementNm";
        var compDtSpritePath        = "TxtCompDt";
        var colorWhite  = new Color(1.0f, 1.0f, 1.0f);
        var colorGray   = new Color(0.25f, 0.25f, 0.25f);

        for(int i = 0; i < achmentEntity.Count; i++)
        {   
            // Each clone is named after the prefab plus a 1-based index and parented with
            // worldPositionStays false, so it keeps its prefab-local layout under the content.
            var instObjAchmnt = GameObject.Instantiate(objAchievementPrfb);

            instObjAchmnt.name = objAchievementPrfb.name + (i + 1).ToString();
            instObjAchmnt.transform.SetParent(scrollViewContent.transform, false);

            var compAchvntNm    = instObjAchmnt.transform.FindChild(achivmntNmSpritePath).GetComponent<TextMeshProUGUI>();
            var compAchvntCompDt= instObjAchmnt.transform.FindChild(compDtSpritePath).GetComponent<TextMeshProUGUI>();

            instObjAchmnt.transform.FindChild(achivmntNmSpritePath).GetComponent<TextMeshProUGUI>().text
                = achmentEntity[i].AchievementNm;

            // CompleteFlg 0 counts as incomplete here; any other value shows the date as
            // year/month/day, joined without zero padding.
            if(0 == achmentEntity[i].CompleteFlg)
            {
                compAchvntNm.color  = colorGray;
                compAchvntCompDt.color  = colorGray;
                instObjAchmnt.transform.FindChild(compDtSpritePath).GetComponent<TextMeshProUGUI>().text
                    = "----/--/--";
            }else{
                compAchvntNm.color  = colorWhite;
                compAchvntCompDt.color  = colorWhite;

                //完了日付
                string compDt = achmentEntity[i].CompleteYear + "/" 
                                + achmentEntity[i].CompleteMonth + "/" 
                                + achmentEntity[i].CompleteDay;
                instObjAchmnt.transform.FindChild(compDtSpritePath).GetComponent<TextMeshProUGUI>().text
                    = compDt;
            }
        }
    }

    /// <summary>
    ///     オブジェクト位置設定
    /// </summary>
    private void setObjPos()
    {
        scrollViewContent.transform.localPosition = new Vector2(0.0f, 0.0f);

        // The content height is 80 per clone that instantiateAchievementObjct created.
        scrollViewContent.gameObject.GetComponent<RectTransform>().sizeDelta
            = new Vector2(
                scrollViewContent.gameObject.GetComponent<RectTransform>().sizeDelta.x,
                80 * scrollViewContent.transform.childCount
            );

        // Children are placed top-down from y = -50, spaced SPACE (75) apart at -50, -125, -200
        // and so on, and each keeps its x.
        var height = -50.0f;
        foreach(Transform trans in scrollViewContent.transform){
            trans.gameObject.transform.localPosition = new Vector2(
                trans.gameObject.transform.localPosition.x,
                height
            );

            height -= AchievementController.SPACE;
        }
    }

    /// <summary>
    ///     実績完了割合表示
    /// </summary>
    private void dispCompletePercent()
    {
        var achmentEntity
            = this._mAchievementAccs.selectData(MAchievementAccess.SELECT_PATERN.M_ACHIEVEMENT_SELECT_ALL, 0, 0, 0);

        int totalAchmnt = achmentEntity.Count;

        int compCount   = 0;
        for(int i = 0; i < achmentEntity.Count; i++)
        {
            // Completion is counted here by CompleteYear differing from 1900, not by CompleteFlg.
            if(1900 != achmentEntity[i].CompleteYear)
            {
                compCount++;
            }
        }

        // The ratio is truncated to a whole percent; for example, 7 of 30 gives 23.33, shown as
        // complete:23%.
        int compPercent = (int)((float)compCount / (float)achmentEntity.Count * 100.0f);

        this.txtCompletePercent.text = "complete:" + compPercent.ToString() + "%";
    }

    /// <summary>
    ///     実績進行状態チェック
    /// </summary>
    private bool checkAchievementComp(int achievementNo)
    {
        bool retRslt = false;

        var achmentEntity
            = this._mAchievementAccs.selectData(MAchievementAccess.SELECT_PATERN.M_ACHIEVEMENT_SELECT_BY_KEY, achievementNo, 0, 0);

        // True only when a row exists for the number and its CompleteFlg is nonzero; no row gives
        // false.
        if(0 < achmentEntity.Count && 0 != achmentEntity[0].CompleteFlg)
        {
            retRslt = true;
        }

        return retRslt;
    }

    /// <summary>
    ///     メニュー閉じるのアニメーションをする
    /// </summary>
    public void closeAchievement()
    {
        //押下音を指定
        playSystemSE();
        // closeMenu is called with true after the system sound is triggered.
        this._menuCtrl.closeMenu(true);
    }

    /// <summary>
    ///     メイン系SE押下
    /// </summary>
    public void playMainSE()
    {
        AudioManager.Instance.PlaySE("se_main", 0.0f);
    }

    /// <summary>
    ///     システム系SE押下
    /// </summary>
    public void playSystemSE()
    {
        AudioManager.Instance.PlaySE("se_system", 0.0f);
    }
}
