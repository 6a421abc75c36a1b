/*
 * Receives taps on the title screen and forwards each one to the TitleController on objTitleMngr,
 * usually after playing a sound effect. Start has to run before any tap handler, because it caches
 * the controller they all use.
 */
using UnityEngine;

public class TitleTapController : MonoBehaviour {

	[SerializeField]
	private GameObject objTitleMngr = null;

    private TitleController _titleCtrl;

    // Use this for initialization
    void Start () {
        // objTitleMngr must be assigned in the Inspector and carry a TitleController.
        _titleCtrl = objTitleMngr.GetComponent<TitleController>();
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    /// <summary>
    /// タイトル画面タップ時の動作
    /// </summary>
    public void tapStart()
    {
        playMainSE();
        _titleCtrl.sceneChangeToMain();
    }

    /// <summary>
    /// 各種サービスショップ押下時の動作
    /// </summary>
    public void clickServiceShop()
    {
        playMainSE();
        _titleCtrl.showTitleMenu(MenuController.TITLE_MENU.SERVICE_SHOP);
    }
    /// <summary>
    /// アチーブメント押下時の動作
    /// </summary>
    public void clickAchievement()
    {
        playMainSE();
        _titleCtrl.showTitleMenu(MenuController.TITLE_MENU.ACHIEVEMENT);
    }
    /// <summary>
    /// 戦歴押下時の動作
    /// </summary>
    public void clickHistory()
    {
        playMainSE();
        _titleCtrl.showTitleMenu(MenuController.TITLE_MENU.HISTORY);
    }
    /// <summary>
    /// Closing a menu plays the system sound instead of the main one.
    /// </summary>
    public void clickMenuClose()
    {
        playSystemSE();
        _titleCtrl.closeTitleMenu();

    }
    public void clickKaiseki()
    {
        playMainSE();
        _titleCtrl.dispKaiseki();
    }

    public void tapServiceSetting()
    {
        playSystemSE();
        _titleCtrl.changeServiceSetting();
    }
    /// <summary>
    /// No sound is played here, nor in tapReview.
    /// </summary>
    public void tapOffServiceSetting()
    {
        _titleCtrl.changeServiceSettingAfter();
    }


    public void tapReview()
    {
        _titleCtrl.toStorePage();
    }
    /// <summary>
    /// 動画広告表示を表示する
    /// </summary>
    public void tapAdMovie()
    {
        playMainSE();
        _titleCtrl.dispAdMovieWaitGage();
    }

    public void playMainSE() {
		// Both sound helpers go through the AudioManager singleton, passing only the clip name and
		// 0 as the second argument.
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("se_main", 0f);
	}

	public void playSystemSE() {
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("se_system", 0f);
	}
}
