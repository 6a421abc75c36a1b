/*
 * Drives the title, loading and game scenes by tapping methods on named objects. Each test checks
 * what is visible (texts, sprites, shown objects) along with stored rows and printed output. Every
 * test builds its scene with GameRun.Title or GameRun.Game, seeding D_Game, D_History, M_Service
 * or achievement rows in the setup callback. Host.Run advances time wherever a scene change or
 * fade is involved. Output captured by GameRun.Printed is how custom events, store links and
 * interstitial requests are checked.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The title jobs, through the scenes as the example builds them.</summary>
public class TitleTests
{
    /// <summary>
    /// Marks one service row open by number, which gives the player a service without buying it.
    /// </summary>
    private static void Open(int serviceNo) { GameRun.Sql("Update M_Service Set OpenFlg = 1 Where ServiceNo = $0", serviceNo); }

    [Fact]
    public void TitleShowsGoldServiceButtonClosedSettingsAdMovieAndBanner()
    {
        // A play count of 6 is over five and a multiple of three, so the ad movie button shows.
        GameRun.Title(() =>
        {
            GameRun.Sql("Update D_Game Set CurrentGold = $0", 1234);
            GameRun.Sql("Update D_History Set PlayGameCount = $0", 6);
            Open(5);    // close settings 1-2
            Open(15);   // ad-free
        });
        Assert.Equal("1234", GameRun.Text("TxtCurrentGold"));
        // With the service switch left at its default, the button shows its on sprite.
        Assert.Equal("SprtServiceOn", GameRun.Get<Image>("BtnServiceSetting").sprite.name);
        // Service 5 closes settings 1 and 2, so close marks show up to 2 and not at 3.
        Assert.True(GameRun.Shown("ImgSetteiClose2"));
        Assert.False(GameRun.Shown("ImgSetteiClose3"));
        Assert.True(GameRun.Shown("BtnAdMovie"));
        // With service 15 open, the banner is hidden.
        Assert.False(AdfurikunUtility.instance.bannerAd[0].visible);
        // No errors were logged while the title was built.
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AdMovieButtonOnlyAtPlayCountsOverFiveInThrees()
    {
        // 7 is not a multiple of three, so there is no ad movie button; with ad-free closed, the
        // banner shows.
        GameRun.Title(() => GameRun.Sql("Update D_History Set PlayGameCount = $0", 7));
        Assert.False(GameRun.Shown("BtnAdMovie"));
        Assert.True(AdfurikunUtility.instance.bannerAd[0].visible);
    }

    [Fact]
    public void StartAndContinueClearPendingAchievementsAndOpenTheGameThroughTheLoadingScene()
    {
        // The pending row opens the reward popup, which is closed before starting; its printed
        // output is captured and not checked.
        GameRun.Title(() => new DAchievementAccess().insertData(new DAchievementEntity { AchievementNo = 1, CompleteYear = 2026 }));
        GameRun.Printed(() => GameRun.Tap("ObjAchievementReward", "closeThis"));
        // This row is added after the popup has closed, so it is still pending when the game
        // starts, and the empty table below shows that starting clears it.
        new DAchievementAccess().insertData(new DAchievementEntity { AchievementNo = 2, CompleteYear = 2026 });

        Program.Tap("ObjTitleTap", "tapStart");
        // One frame is enough to be in MiddleScene.
        Host.Frame();
        Assert.Equal("MiddleScene", Host.ActiveScene);
        Image overlay = GameRun.Get<Image>("ImgOverGround");
        // The loading overlay starts at 0.4 alpha and darkens over the next 0.4 s; about three
        // more seconds bring up the game scene.
        Assert.Equal(0.4f, overlay.color.a, 2);
        Host.Run(0.4f);
        Assert.InRange(overlay.color.a, 0.5f, 0.9f);
        Host.Run(3f);
        Assert.Equal("GameScene", Host.ActiveScene);
        Assert.Empty(new DAchievementAccess().selectData(DAchievementAccess.SELECT_PATERN.D_ACHIEVEMENT_SELECT_ALL));

        GameRun.Title();
        // Continue takes the same path through the loading scene.
        GameRun.Tap("ObjContinue", "sceneChangeToGameContinue");
        Host.Run(3f);
        Assert.Equal("GameScene", Host.ActiveScene);
    }

    [Fact]
    public void LoadingSceneFadesTheOverlayBeforeOpeningTheTitle()
    {
        GameRun.Game();
        // Leaving the game goes through MiddleScene with the overlay still below 0.9, reaches the
        // title within a second and resets nextScene.
        GameRun.Tap("PnlResult", "tapToTitle");
        Assert.Equal("MiddleScene", Host.ActiveScene);
        Assert.True(GameRun.Get<Image>("ImgOverGround").color.a < 0.9f);
        Host.Run(1f);
        Assert.Equal("TitleScene", Host.ActiveScene);
        Assert.Equal(GlobalData.SCENE_TYPE.SCENE_NONE, GlobalData.Instance.nextScene);
    }

    [Fact]
    public void ShopRefusesWithoutGoldOrTwiceAndOpensTheNextRankWhenSoldOut()
    {
        // 60 gold is not enough for the item selected when the shop opens, but is enough for the
        // 50-gold guide page.
        GameRun.Title(() => GameRun.Sql("Update D_Game Set CurrentGold = $0", 60));
        GameRun.Tap("ObjTitleTap", "clickServiceShop");
        GameRun.Tap("PnlServiceShop", "tapServiceBuyButton");
        Assert.Equal("Not enough gold", GameRun.Text("TxtAlert"));

        GameRun.Tap("PnlServiceShop", "tapDownServiceButton", "2");   // guide page 3, 50 gold
        GameRun.Tap("PnlServiceShop", "tapServiceBuyButton");
        // 60 - 50 = 10.
        Assert.Equal("10", GameRun.Text("TxtCurrentGold"));
        Assert.True(GameRun.Get<Image>("ImgSoldOut3").enabled);
        // Buying a sold-out item again only shows the completed alert; the gold stored in D_Game
        // stays at 10, so there is no second charge.
        GameRun.Tap("PnlServiceShop", "tapServiceBuyButton");
        Assert.Equal("Purchase completed", GameRun.Text("TxtAlert"));
        Assert.Equal(10, new DGameDataAccess().selectData(DGameDataAccess.SELECT_PATERN.D_GAME_SELECT_BY_KEY, 1)[0].CurrentGold);

        GameRun.Tap("PnlServiceShop", "tapDownRankButton", "2");
        Assert.Equal("Close setting 1", GameRun.Text("TxtServiceNm1"));

        // debugTran 1 supplies the gold for the three purchases that follow.
        GameRun.Tap("ObjTitleManager", "debugTran", "1");
        string printed = GameRun.Printed(() =>
        {
            // With place 2 already bought, buying 0, 1 and 3 sells out all four items of rank 1
            // and prints the rank completion event.
            foreach (string place in new[] { "0", "1", "3" })
            {
                GameRun.Tap("PnlServiceShop", "tapDownServiceButton", place);
                GameRun.Tap("PnlServiceShop", "tapServiceBuyButton");
            }
        });
        Assert.Contains("CustomEvent COMP_SERVICE_RANK_1", printed);
        // Close mark 1 appears once rank 1 is sold out.
        Assert.True(GameRun.Shown("ImgSetteiClose1"));
        // The same rank tap that listed 'Close setting 1' earlier now lists 'Close settings 1-2'
        // and marks BtnRank2 selected, so the next rank's items are open.
        GameRun.Tap("PnlServiceShop", "tapDownRankButton", "2");
        Assert.Equal("Close settings 1-2", GameRun.Text("TxtServiceNm1"));
        Assert.Equal("SpriteServiceRank2Selected", GameRun.Get<Button>("BtnRank2").image.sprite.name);

        GameRun.Tap("PnlServiceShop", "closeServiceShop");
        // Closing the shop also hides PnlMenu.
        Assert.False(GameRun.Shown("PnlMenu"));
    }

    [Fact]
    public void BuyingTheAdFreeServiceHidesTheBannerWithItsAlert()
    {
        GameRun.Title(() =>
        {
            // Services 1 to 12 are open and gold is 2000; the ad-free purchase below costs 1500,
            // leaving 500.
            for (int no = 1; no <= 12; no++) Open(no);
            GameRun.Sql("Update D_Game Set CurrentGold = $0", 2000);
        });
        GameRun.Tap("ObjTitleTap", "clickServiceShop");
        GameRun.Tap("PnlServiceShop", "tapDownRankButton", "4");
        GameRun.Tap("PnlServiceShop", "tapDownServiceButton", "2");
        GameRun.Tap("PnlServiceShop", "tapServiceBuyButton");
        Assert.Equal("Advertisement removed", GameRun.Text("TxtAlert"));
        // The banner hides along with the alert, with no scene change.
        Assert.False(AdfurikunUtility.instance.bannerAd[0].visible);
        Assert.Equal("500", GameRun.Text("TxtCurrentGold"));
    }

    [Fact]
    public void AchievementListShowsDatesAndCompletion()
    {
        GameRun.Title(() =>
        {
            MAchievementAccess access = new MAchievementAccess();
            // Marks achievement 2 complete and gives it a completion date, so the second list row
            // shows a date and the first keeps the dashes.
            access.updateData(MAchievementAccess.UPDATE_TARGET.TARGET_COMPLETE_FLG, 2, 1);
            access.updateDateTime(2, 2026, 12, 18, 9, 0, 0);
        });
        GameRun.Tap("ObjTitleTap", "clickAchievement");
        Transform[] rows = Host.FindAny("ScrollViewContent").transform.Cast<Transform>().ToArray();
        // Content height is 80 per row, which is 2240 for 28 rows.
        Assert.Equal(28, rows.Length);
        Assert.Equal(80 * 28, Host.FindAny("ScrollViewContent").GetComponent<RectTransform>().sizeDelta.y);
        Assert.Equal("----/--/--", rows[0].Find("TxtCompDt").GetComponent<TMP_Text>().text);
        Assert.Equal("2026/12/18", rows[1].Find("TxtCompDt").GetComponent<TMP_Text>().text);
        Assert.Equal("10 plays", rows[1].Find("TxtAchievementNm").GetComponent<TMP_Text>().text);
        // One complete out of 28 is 3.57%, shown as 3%.
        Assert.Equal("complete:3%", GameRun.Text("TxtCompletePercent"));
        GameRun.Tap("PnlAchievement", "closeAchievement");
        Assert.False(GameRun.Shown("PnlAchievement"));
    }

    [Fact]
    public void HistoryShowsTheStoredTotals()
    {
        // The stored totals appear as plain numbers.
        GameRun.Title(() => GameRun.Sql("Update D_History Set PlayGameCount = $0, TotalRegBonus = $1, MaxGetMedal = $2", 12, 4, 2500));
        GameRun.Tap("ObjTitleTap", "clickHistory");
        Assert.Equal(("12", "4", "2500"), (GameRun.Text("TxtPlayGameCount"), GameRun.Text("TxtTotalRegBonus"), GameRun.Text("TxtMaxGetMedal")));
        GameRun.Tap("PnlHistory", "closeHistory");
        Assert.False(GameRun.Shown("PnlHistory"));
    }

    [Fact]
    public void GuideKeepsPagesThreeToFiveClosedUntilBought()
    {
        GameRun.Title(() => Open(7));   // guide page 4
        GameRun.Tap("ObjTitleTap", "clickKaiseki");
        // Index 0 is left unused so that pages[page] matches the 1-based page number.
        string[] pages = new string[6];
        for (int page = 1; page <= 5; page++)
        {
            // Before each next tap, the test records the page image and checks that the point for
            // that page shows as enabled.
            pages[page] = GameRun.Get<Image>("ImgKaiseki").sprite.name;
            Assert.Equal("EnablePointSprite", GameRun.Get<Image>("ImgKaisekiPagePoint" + page).sprite.name);
            GameRun.Tap("ObjKaiseki", "pageToNext");
        }
        // Pages 3 and 5 are closed and show the closed image; page 4 shows because service 7 is
        // open.
        Assert.Equal(new[] { "KaisekiPage1", "KaisekiPage2", "KaisekiClosed", "KaisekiPage4", "KaisekiClosed" }, pages.Skip(1));
        // Prev shows page 4, so the next tap on page 5 stayed on page 5; a wrap to page 1 and back
        // would have given the closed page 5.
        GameRun.Tap("ObjKaiseki", "pageToPrev");
        Assert.Equal("KaisekiPage4", GameRun.Get<Image>("ImgKaiseki").sprite.name);
        GameRun.Tap("ObjKaiseki", "closeThis");
        // closeThis removes the guide object.
        Assert.Null(Host.FindAny("ObjKaiseki"));
    }

    [Fact]
    public void ServiceSettingOffGraysTheNumbersHidesTheMarksAndAlerts()
    {
        // Service 1 is open, so close mark 1 shows while the service is on.
        GameRun.Title(() => Open(1));
        GameRun.Tap("ObjTitleTap", "tapServiceSetting");
        // Turning the service off grays the setting numbers and hides the close marks.
        GameRun.Tap("ObjTitleTap", "tapOffServiceSetting");
        Assert.False(GlobalData.Instance.serviceIsOn);
        Assert.Equal("SprtServiceOff", GameRun.Get<Image>("BtnServiceSetting").sprite.name);
        Assert.Equal(Color.gray, GameRun.Get<Image>("ImgSetteiNum1").color);
        Assert.False(GameRun.Shown("ImgSetteiClose1"));
        Assert.StartsWith("The game service status has been changed", GameRun.Text("TxtAlert"));

        // After the alert is dismissed, the same taps turn the service back on: close mark 1
        // returns and no alert panel opens this time.
        GameRun.Tap("ObjTitleManager", "alertOk");
        GameRun.Tap("ObjTitleTap", "tapServiceSetting");
        GameRun.Tap("ObjTitleTap", "tapOffServiceSetting");
        Assert.True(GameRun.Shown("ImgSetteiClose1"));
        Assert.False(GameRun.Shown("PnlAlert"));
    }

    [Fact]
    public void AchievementRewardPaysByRankShowsSixAndCompletesThem()
    {
        int[] earned = { 1, 2, 3, 4, 5, 8, 22 };   // ranks 1, 2, 3, 4, 1, 2, 4
        GameRun.Title(() =>
        {
            GameRun.Sql("Update D_Game Set CurrentGold = $0", 5);
            foreach (int no in earned)
                new DAchievementAccess().insertData(new DAchievementEntity { AchievementNo = no, CompleteYear = 2026, CompleteMonth = 12, CompleteDay = 18 });
        });
        // Six names are shown, and the seventh earned achievement is covered by the Etc text.
        Assert.Equal("First play", GameRun.Text("TxtAchievementReward1"));
        Assert.Equal("3 bonus combo", GameRun.Text("TxtAchievementReward6"));
        Assert.True(GameRun.Shown("TxtAchievementRewardEtc"));
        Assert.Equal("560", GameRun.Text("TxtRewardGold"));   // 30+50+100+150+30+50+150

        // Closing adds the reward (5 + 560 = 565), deletes the pending rows and copies the
        // completion flag and date into M_Achievement.
        GameRun.Tap("ObjAchievementReward", "closeThis");
        Assert.Equal("565", GameRun.Text("TxtCurrentGold"));
        Assert.Null(Host.FindAny("ObjAchievementReward"));
        Assert.Empty(new DAchievementAccess().selectData(DAchievementAccess.SELECT_PATERN.D_ACHIEVEMENT_SELECT_ALL));
        MAchievementEntity row = new MAchievementAccess().selectData(MAchievementAccess.SELECT_PATERN.M_ACHIEVEMENT_SELECT_BY_KEY, 22)[0];
        Assert.Equal((1, 2026, 18), (row.CompleteFlg, row.CompleteYear, row.CompleteDay));
    }

    [Fact]
    public void AdMovieTurnsIntoTheMarkAndTheNextGameDrawsAHighSetting()
    {
        GameRun.Title(() => GameRun.Sql("Update D_History Set PlayGameCount = $0", 9));
        // A play count of 9 is over five and a multiple of three, so the button shows; watching
        // swaps it for the done mark and sets viewMovieAd.
        GameRun.Tap("ObjTitleTap", "tapAdMovie");
        Assert.False(GameRun.Shown("BtnAdMovie"));
        Assert.True(GameRun.Shown("ImgAdMovieComp"));
        Assert.True(GlobalData.Instance.viewMovieAd);

        GameRun.Tap("ObjTitleTap", "tapAdMovie");   // the movie is not prepared again yet
        Assert.Equal("Video playback failed...", GameRun.Text("TxtAlert"));

        // The watched movie makes the next game draw setting 5 or 6 with two committed bonuses,
        // matching getCommitBonusCount for those settings, and the flag is cleared once used.
        GameRun.Tap("ObjTitleTap", "tapStart");
        Host.Run(3f);
        DGameEntity game = GameRun.Get<LocalData>("ObjGameSceneManager").dGameEntity;
        Assert.Contains(game.Settei, new[] { LocalData.SETTEI.SETTEI_5, LocalData.SETTEI.SETTEI_6 });
        Assert.Equal(2, game.CommitBonusCount);
        Assert.False(GlobalData.Instance.viewMovieAd);
    }

    [Fact]
    public void ReviewRequestAfterTheSeventhPlayIsStoredAndLeadsToTheStore()
    {
        // GameStartCount starts at 6; settling and returning to the title stores ReviewFlg 1 in
        // M_System and shows the review prompt.
        GameRun.Game(() => GameRun.Sql("Update D_Game Set GameStartCount = $0", 6));
        GameRun.Tap("ObjMainTapManager", "tapSeisan");
        Host.Run(2f);
        GameRun.Tap("PnlResult", "tapToTitle");
        Host.Run(2f);
        Assert.Equal("TitleScene", Host.ActiveScene);
        Assert.Equal(1, new MSystemAccess().selectData(MSystemAccess.SELECT_PATERN.M_SYSTEM_SELECT_BY_KEY, 1)[0].ReviewFlg);
        Assert.Equal("SprtAlertReviewPlease", GameRun.Get<Image>("ImgReviewAnnounce").sprite.name);
        // The first OK swaps the prompt for the thanks image, and the second OK opens the store
        // page.
        GameRun.Tap("ObjTitleManager", "alertOk");
        Assert.Equal("SprtAlertReviewThnks", GameRun.Get<Image>("ImgReviewAnnounce").sprite.name);
        Assert.Contains("[OpenURL] https://play.google.com/store/apps/details?id=com.example.slotapp", GameRun.Printed(() => GameRun.Tap("ObjTitleManager", "alertOk")));
    }

    [Fact]
    public void ReviewDialogPaysThirtyGoldForTheStoreOrClosesForNextTime()
    {
        GameRun.Title(() => GameRun.Sql("Update D_Game Set CurrentGold = $0", 100));
        // Activating the panel directly shows the review text and sets ReviewFlg in M_System.
        GameRun.Tap("PnlPleaseReview", "SetActive", "true");
        Assert.Equal("AlertPleaseReview", GameRun.Get<Image>("ImgReviewText").sprite.name);
        Assert.Equal(1, new MSystemAccess().selectData(MSystemAccess.SELECT_PATERN.M_SYSTEM_SELECT_ALL)[0].ReviewFlg);
        GameRun.Tap("PnlPleaseReview", "tapReviewSelectOk");
        Assert.True(GameRun.Shown("BtnReviewOk"));
        // Going to the store pays 30 gold (100 + 30 = 130) and destroys the panel.
        Assert.Contains("[OpenURL]", GameRun.Printed(() => GameRun.Tap("PnlPleaseReview", "tapReviewToStore")));
        Assert.Equal("130", GameRun.Text("TxtCurrentGold"));
        Assert.Null(Host.FindAny("PnlPleaseReview"));
    }

    [Fact]
    public void InterstitialShowsOnTheTitleAfterASettlementOfThreeHundredMedals()
    {
        // One play and 300 medals at settlement set the interstitial flag, and the request is
        // printed when the title opens.
        GameRun.Game(() => GameRun.Sql("Update D_Game Set GameStartCount = $0", 1));
        GameRun.Get<LocalData>("ObjGameSceneManager").dGameEntity.CurrentMedal = 300;
        GameRun.Tap("ObjMainTapManager", "tapSeisan");
        Host.Run(2f);
        Assert.True(GlobalData.Instance.returnTitleDispInterstitial);
        Assert.Contains("[AdMob] interstitial", GameRun.Printed(() => { GameRun.Tap("PnlResult", "tapToTitle"); Host.Run(2f); }));
    }

    [Fact]
    public void DebugTapsAndStoreLink()
    {
        GameRun.Title();
        string printed = GameRun.Printed(() =>
        {
            // The output of all four taps is checked together, so which tap prints which line is
            // not pinned down here.
            GameRun.Tap("ObjTitleManager", "debugTran", "1");
            GameRun.Tap("ObjTitleManager", "debugTran", "2");
            GameRun.Tap("ObjTitleManager", "showInterStitial");
            GameRun.Tap("ObjTitleTap", "tapReview");
        });
        Assert.Equal("999999", GameRun.Text("TxtCurrentGold"));
        Assert.Contains("CustomEvent FIRST_GAME_PLAY", printed);
        Assert.Contains("[AdMob] interstitial", printed);
        Assert.Equal("standby ok interstitial!", GameRun.Text("TxtDebug1"));
        Assert.Contains("[OpenURL]", printed);
        // debugTran 3 brings up the review prompt.
        GameRun.Tap("ObjTitleManager", "debugTran", "3");
        Assert.Equal("SprtAlertReviewPlease", GameRun.Get<Image>("ImgReviewAnnounce").sprite.name);
    }

    [Fact]
    public void PublicCallsTimeStampReturnFlagAndBlackOut()
    {
        GameRun.Title();
        CommonUtil util = GameRun.Get<CommonUtil>("ObjUtil");
        // Year and month are compared with DateTime.Now read just before the calls; seconds are
        // only checked to lie within 0 to 59.
        DateTime before = DateTime.Now;
        Assert.Equal(before.Year, util.getLocalTimeStamp(CommonUtil.TIME_STAMP.TARGET_YEAR));
        Assert.Equal(before.Month, util.getLocalTimeStamp(CommonUtil.TIME_STAMP.TARGET_MONTH));
        Assert.InRange(util.getLocalTimeStamp(CommonUtil.TIME_STAMP.TARGET_SEC), 0, 59);

        GlobalData.Instance.returnTitleDispInterstitial = true;
        // initAllReturnTitleDispContent clears the interstitial flag.
        GlobalData.Instance.initAllReturnTitleDispContent();
        Assert.False(GlobalData.Instance.returnTitleDispInterstitial);

        GameRun.Get<TitleDispController>("Canvas").instantiateTitleBlackOut();
        // The black-out image is instantiated as a child of Canvas.
        Assert.Equal("Canvas", Host.FindAny("ImgTitleBlackOut(Clone)").transform.parent.name);
    }

    [Fact]
    public void Benchmark03SpawnsTextMeshProOrTextMeshLabels()
    {
        GameRun.Title();
        // Host.Build creates the object, and a 0.1 s run lets it spawn; by default it makes 12
        // TextMeshPro labels reading '@'.
        Host.Build(() => new GameObject("Bench").AddComponent<TMPro.Examples.Benchmark03>());
        Host.Run(0.1f);
        Assert.Equal(12, Host.Objects.Count(o => o.GetComponent<TextMeshPro>()?.text == "@"));

        Font font = new Font();
        Host.Build(() =>
        {
            var bench = new GameObject("Bench").AddComponent<TMPro.Examples.Benchmark03>();
            // SpawnType 1 switches to TextMesh: NumberOfNPC 2 gives two labels, each rendered with
            // the given font's material.
            bench.SpawnType = 1;
            bench.NumberOfNPC = 2;
            bench.TheFont = font;
        });
        Host.Run(0.1f);
        TextMesh[] meshes = Host.Objects.Select(o => o.GetComponent<TextMesh>()).Where(t => t != null).ToArray();
        Assert.Equal(2, meshes.Length);
        Assert.All(meshes, m => Assert.Same(font.material, m.GetComponent<Renderer>().sharedMaterial));
    }
}
