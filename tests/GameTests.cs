/*
 * Drives the game scene end to end through GameRun: each test boots a fresh database and the
 * title, may prepare rows by SQL first, and starts a game under a fixed random seed. It then taps
 * buttons and advances host time. Results are read from LocalData's in-memory game entity, stored
 * rows, sprite and text names, and the Program.Look screen dump.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The game jobs, through the game scene as the example builds it.</summary>
public class GameTests
{
    /// <summary>
    /// Looked up anew on each use, so it names the current scene's LocalData.
    /// </summary>
    private static LocalData Local { get { return GameRun.Get<LocalData>("ObjGameSceneManager"); } }
    private static ReelController Reel(string lcr) { return GameRun.Get<ReelController>("ImgReel" + lcr); }
    /// <summary>
    /// The filter names ServiceNo alone, so every sub-row of that service opens.
    /// </summary>
    private static void Open(int serviceNo) { GameRun.Sql("Update M_Service Set OpenFlg = 1 Where ServiceNo = $0", serviceNo); }

    /// <summary>Stops the first game (its lamp lights) and the next one, which aligns the bonus.</summary>
    private static void PlayToBonus()
    {
        GameRun.StopReels();
        Host.Run(1.5f);
        GameRun.StopReels();
    }

    [Fact]
    public void FirstGameCountsThePlayCommitsTwoBonusesSendsTheEventAndSpins()
    {
        // Console output is captured while the game starts, so the custom event line can be
        // checked.
        string printed = GameRun.Printed(() => GameRun.Game());
        Assert.Contains("CustomEvent FIRST_GAME_PLAY", printed);
        Assert.Equal(1, Local.dGameEntity.GameStartCount);
        Assert.Equal(2, Local.dGameEntity.CommitBonusCount);
        Assert.NotEqual(LocalData.SETTEI.SETTEI_NONE, Local.dGameEntity.Settei);
        Assert.Contains("PnlHeader/ImgMedalCount: 0", Program.Look());
        Assert.True(Reel("L").isSpin && Reel("C").isSpin && Reel("R").isSpin);
        Assert.Equal("ButtonStartTrue", GameRun.Get<Image>("BtnStopButtonL").sprite.name);
    }

    [Fact]
    public void ClosedSettingsAreSkippedOnlyWhileTheServiceIsOn()
    {
        // With 20 starts and service 16 open, setting 6 results under each of the seeds 1 to 4.
        for (int seed = 1; seed <= 4; seed++)
        {
            GameRun.Game(() => { GameRun.Sql("Update D_Game Set GameStartCount = $0", 20); Open(16); }, seed);
            Assert.Equal(LocalData.SETTEI.SETTEI_6, Local.dGameEntity.Settei);
            Assert.Equal(2, Local.dGameEntity.CommitBonusCount);
        }
        GameRun.Title(() => { GameRun.Sql("Update D_Game Set GameStartCount = $0", 20); Open(16); }, 2);
        // Tapping the service setting before starting makes the setting differ from 6, with the
        // same rows.
        GameRun.Tap("ObjTitleTap", "tapServiceSetting");
        GameRun.Tap("ObjTitleTap", "tapStart");
        Host.Run(3f);
        Assert.NotEqual(LocalData.SETTEI.SETTEI_6, Local.dGameEntity.Settei);
    }

    [Fact]
    public void StopButtonsStopEachReelOnTheChosenSymbolAndADisabledPressOnlyChangesTheImage()
    {
        GameRun.Game();
        // The reel stops on the symbol LocalData chose for it, and its button turns to
        // ButtonStartFalse.
        GameRun.Tap("ObjMainTapManager", "tapStopL");
        GameRun.Tap("ObjMainTapManager", "tapUpStopL");
        Assert.False(Reel("L").isSpin);
        Assert.Equal(Local.lastStopKoyakuImgL, Reel("L").stopKoyaku);
        Assert.Equal("ButtonStartFalse", GameRun.Get<Image>("BtnStopButtonL").sprite.name);

        // A press on a stopped reel only sets isDisableTapNow until release, and the centre reel
        // keeps spinning.
        GameRun.Tap("ObjMainTapManager", "tapStopL");
        Assert.True(GameRun.Get<MainSceneController>("ObjGameSceneManager").isDisableTapNow);
        GameRun.Tap("ObjMainTapManager", "tapUpStopL");
        Assert.False(GameRun.Get<MainSceneController>("ObjGameSceneManager").isDisableTapNow);
        Assert.True(Reel("C").isSpin);

        GameRun.Tap("ObjMainTapManager", "tapStopC");
        GameRun.Tap("ObjMainTapManager", "tapUpStopC");
        GameRun.Tap("ObjMainTapManager", "tapStopR");
        GameRun.Tap("ObjMainTapManager", "tapUpStopR");
        // Compared as a tuple after each column is cast to KOYAKU_IMG, the three stopped symbols
        // must equal one main-99 row.
        MStopEntity[] reach = new MStopAccess().selectData(MStopAccess.SELECT_PATERN.M_STOP_SELECT_MAIN, 99).ToArray();
        Assert.Contains(reach, r => ((LocalData.KOYAKU_IMG)r.Stop1st, (LocalData.KOYAKU_IMG)r.Stop2nd, (LocalData.KOYAKU_IMG)r.Stop3rd)
                                     == (Reel("L").stopKoyaku, Reel("C").stopKoyaku, Reel("R").stopKoyaku));
        Assert.Contains("pay line: " + Reel("L").stopKoyaku, Program.Look());
        Assert.Equal("SprtKakuteiLampOn", GameRun.Get<Image>("ImgKakuteiLampBaseL").sprite.name);
    }

    [Fact]
    public void BonusPaysCountsPlaysItsBgmAndEndsInTheZone()
    {
        // Seed 3 fixes the draws so that the second round of stops aligns a bonus.
        GameRun.Game(null, 3);
        PlayToBonus();
        LocalData local = Local;
        LocalData.BONUS_TYPE bonus = local.dGameEntity.NowBonus;
        Assert.NotEqual(LocalData.BONUS_TYPE.BONUS_NONE, bonus);
        Assert.True(local.bonusGameNow);
        Assert.Equal(1, local.dGameEntity.RegBonusCount + local.dGameEntity.NBigBonusCount + local.dGameEntity.SBigBonusCount);
        // The enum value indexes both arrays: REG is 1, which gives bgm_reg and First REG.
        Assert.Contains("BGM: bgm_" + new[] { "", "reg", "nbig", "sbig" }[(int)bonus], Program.Look());
        Assert.Contains("TxtAchievement: First " + new[] { "", "REG", "N-BIG", "S-BIG" }[(int)bonus], Program.Look());

        Host.Run(80f);
        Assert.False(local.bonusGameNow);
        // Bonus games number 8, 30 or 50 by type, and each one is counted as either a bell or a
        // suika.
        Assert.Equal(new[] { 0, 8, 30, 50 }[(int)bonus], local.dGameEntity.BonusGameCount);
        Assert.Equal(local.dGameEntity.BonusGameCount, local.dGameEntity.BonusBellCount + local.dGameEntity.BonusSuikaCount);
        // For example, 5 bells and 3 suikas give 15 + 60 + 42 = 117, and the medals must then lie
        // between 21 below and 105 above that.
        int payout = 15 + 12 * local.dGameEntity.BonusBellCount + 14 * local.dGameEntity.BonusSuikaCount;
        Assert.InRange(local.dGameEntity.CurrentMedal, payout - 3 * 7, payout + 15 * 7);

        string screen = Program.Look();
        // Six of the seven zone LEDs show in the dump with a bracketed sprite.
        Assert.Equal(6, Enumerable.Range(1, 7).Count(i => screen.Contains("ImgZoneLEDLight" + i + " [")));
        Assert.Contains("ImgBackGround [SprtBG_Zone]", screen);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ZoneGamesPlayOnUntilTheZoneIsOverAndTheSettlementOpens()
    {
        GameRun.Game(null, 3);
        PlayToBonus();
        Host.Run(80f);
        LocalData local = Local;
        MainSceneController main = GameRun.Get<MainSceneController>("ObjGameSceneManager");
        // At most 200 steps: stop the reels when L is pressable and spinning, otherwise advance
        // one second, until the result panel shows.
        for (int step = 0; step < 200 && !GameRun.Shown("PnlResult"); step++)
        {
            if (main.stopButtonL_enable && Reel("L").isSpin) GameRun.StopReels();
            else Host.Run(1f);
        }
        Assert.True(GameRun.Shown("PnlResult"), Program.Look());
        Assert.True(local.dGameEntity.RemainingZoneCount <= 0);
        // Gold is the medal count divided by 10 and truncated: 257 medals give 25.
        Assert.Equal(local.dGameEntity.CurrentMedal / 10, local.changingGold);
        // Eight more seconds let the gold text reach the full amount.
        Host.Run(8f);
        Assert.Equal(local.changingGold.ToString(), GameRun.Text("TxtGetGold"));
    }

    [Fact]
    public void ZoneGameCostsThreeMedalsUnlessReplayAndAddsItsPayout()
    {
        GameRun.Game();
        LocalData local = Local;
        MainSceneController main = GameRun.Get<MainSceneController>("ObjGameSceneManager");
        DataController data = GameRun.Get<DataController>("ObjGameSceneManager");
        // reelSpinBefore is called directly; each pass restores a zone game with 5 games left and
        // 100 medals, and even seeds are replays.
        for (int seed = 1; seed <= 30; seed++)
        {
            Random.InitState(seed);
            local.dGameEntity.CompBonusFlg = LocalData.BONUS_TYPE.BONUS_NONE;
            local.dGameEntity.RemainingZoneCount = 5;
            local.dGameEntity.PresageGameCount = 0;
            local.dGameEntity.CurrentMedal = 100;
            local.isRepGame = seed % 2 == 0;
            main.reelSpinBefore();
            Assert.Equal(4, local.dGameEntity.RemainingZoneCount);
            // Each call uses one zone game and charges 3 medals, or none on a replay, before
            // adding the payout: with no replay and no payout, 97 medals remain.
            Assert.Equal(100 - (local.isRepGame ? 0 : 3) + data.getPayOutCount(local.compKoyaku), local.dGameEntity.CurrentMedal);
        }
        // With 2 medals the charge stops at 0 instead of -1, leaving only the payout.
        local.dGameEntity.CurrentMedal = 2;
        local.isRepGame = false;
        local.dGameEntity.RemainingZoneCount = 5;
        local.dGameEntity.CompBonusFlg = LocalData.BONUS_TYPE.BONUS_NONE;
        Random.InitState(2);
        main.reelSpinBefore();
        Assert.Equal(data.getPayOutCount(local.compKoyaku), local.dGameEntity.CurrentMedal);   // never below 0 before the payout
    }

    [Fact]
    public void PushButtonLightsTheLampInItsColourAndPekaLightsTheBonusLamp()
    {
        GameRun.Game();
        PushButtonController push = GameRun.Get<PushButtonController>("ObjPushButton");
        Local.pushEffect = LocalData.PUSH_EFFECT_PATERN.BLUE;
        push.dispPushButtonTween();
        Host.Run(0.5f);
        // Program.Tap is called directly, so the sound and colour are read as the tap lands,
        // before any time runs.
        Program.Tap("ObjPushButton", "tapOnPushButton");
        Assert.Equal("se_push", GameRun.Get<AudioSource>("ObjGlobalData").clip.name);
        Color lamp = GameRun.Get<Image>("KakuteiLampEffectL").color;
        Assert.Equal((0f, 0f, 1f), (lamp.r, lamp.g, lamp.b));
        Host.Run(0.6f);
        GameRun.Tap("ObjPushButton", "tapOffPushButton");
        Assert.False(GameRun.Shown("ObjPushButton"));

        // The peka effect with the red pattern swaps the left base lamp to its red sprite.
        Local.pushEffect = LocalData.PUSH_EFFECT_PATERN.PEKA;
        Local.pekaPatern = LocalData.PEKA_PATERN.RED;
        push.dispPushButtonTween();
        Host.Run(0.5f);
        Program.Tap("ObjPushButton", "tapOnPushButton");
        Assert.Equal("SprtKakuteiLampOnRed", GameRun.Get<Image>("ImgKakuteiLampBaseL").sprite.name);
    }

    [Fact]
    public void AchievementPopUpIsStoredAndTheQueuedOneFollows()
    {
        GameRun.Game();
        Assert.Equal("First play", GameRun.Text("TxtAchievement"));
        // Achievement 8 waits behind the first-play pop-up and replaces it three seconds later.
        GameRun.Get<MainSceneController>("ObjGameSceneManager").checkToDispAchievement(8);
        Host.Run(3f);
        Assert.Equal("3 bonus combo", GameRun.Text("TxtAchievement"));
        Host.Run(3f);
        Assert.False(GameRun.Shown("ObjAchievement"));
        Assert.Equal(new[] { 1, 8 }, new DAchievementAccess().selectData(DAchievementAccess.SELECT_PATERN.D_ACHIEVEMENT_SELECT_ALL).Select(a => a.AchievementNo));
    }

    [Fact]
    public void SettlementPaysGoldAtTheServiceRateShowsTheSettingAndStoresTheReturn()
    {
        // The prepared rows give 7 gold and 2 starts and open services 4, 12, 8 and 15 before the
        // title reads them.
        GameRun.Game(() => { GameRun.Sql("Update D_Game Set CurrentGold = $0, GameStartCount = $1", 7, 2); Open(4); Open(12); Open(8); Open(15); });
        LocalData local = Local;
        // Medals and REG count are set in memory just before settling, and both the settlement and
        // the stored history use them.
        local.dGameEntity.CurrentMedal = 240;
        local.dGameEntity.RegBonusCount = 2;
        GameRun.Tap("ObjMainTapManager", "tapSeisan");
        Host.Run(6f);
        Assert.Equal("30", GameRun.Text("TxtGetGold"));   // 240 medals at rate 8
        Assert.True(GameRun.Shown("BtnReturn"));
        // The setting image is named from the setting's enum value.
        Assert.Equal("PayOutNum" + (int)local.dGameEntity.Settei, GameRun.Get<Image>("ImgResultOpenSetteiNum").sprite.name);
        Assert.False(GlobalData.Instance.returnTitleDispInterstitial || GlobalData.Instance.returnTitleDispPleaseReview);

        GameRun.Tap("PnlResult", "tapToTitle");
        Host.Run(2f);
        DGameEntity game = new DGameDataAccess().selectData(DGameDataAccess.SELECT_PATERN.D_GAME_SELECT_BY_KEY, 1)[0];
        // Returning stores 7 + 30 = 37 gold and one start more than the 2 prepared, and it clears
        // the setting.
        Assert.Equal((37, 3, LocalData.SETTEI.SETTEI_NONE), (game.CurrentGold, game.GameStartCount, game.Settei));
        DHistoryEntity history = new DHistoryAccess().selectData(DHistoryAccess.SELECT_PATERN.D_HISTORY_SELECT_BY_KEY, 1)[0];
        // History gets the play count, the 2 REGs and the 240 medals.
        Assert.Equal((3, 2, 240), (history.PlayGameCount, history.TotalRegBonus, history.TotalGetMedalCount));
        Assert.Equal("37", GameRun.Text("TxtCurrentGold"));
    }

    [Fact]
    public void SettlementFadesTheBgmAndLeavesNoTitleFlagUnderThreeHundredMedals()
    {
        GameRun.Game(() => GameRun.Sql("Update D_Game Set GameStartCount = $0", 1));
        AudioManager.Instance.PlayBGM("bgm_a", 0.9f);
        // 299 medals, one short of 300, set neither title flag and pay 299 / 10 = 29 gold, while
        // the BGM fades out within four seconds.
        Local.dGameEntity.CurrentMedal = 299;
        GameRun.Tap("ObjMainTapManager", "tapSeisan");
        Host.Run(4f);
        Assert.DoesNotContain("BGM:", Program.Look());
        Assert.False(GlobalData.Instance.returnTitleDispInterstitial || GlobalData.Instance.returnTitleDispPleaseReview);
        Assert.Equal("29", GameRun.Text("TxtGetGold"));
    }

    [Fact]
    public void ShareSavesAPngScreenshotAndCallsTheShareSheet()
    {
        GameRun.Game();
        string printed = GameRun.Printed(() => GameRun.Tap("ObjMainTapManager", "tapShare"));
        string path = Path.Combine(Application.persistentDataPath, "screenSht.png");
        Assert.Contains("[Share] Bonus determined after only 1 spin!", printed);
        Assert.Contains(path, printed);
        byte[] png = File.ReadAllBytes(path);
        // The file opens with the PNG signature, and bytes 20 to 23 hold the big-endian image
        // height from the PNG header.
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));
        // The height is the screen height minus 16 percent, truncated: a 500-pixel screen gives
        // 500 - 80 = 420.
        Assert.Equal(Screen.height - (int)(Screen.height * 0.16f), png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23]);
    }

    [Fact]
    public void GameDebugTextsAndGuide()
    {
        GameRun.Game();
        GameRun.Tap("ObjGameSceneManager", "dispDebugData");
        // TxtDebug04 names the committed bonus by the enum's value, with 0 being None.
        Assert.Equal("comp bonus:" + new[] { "None", "REG", "N_BIG", "S_BIG" }[(int)Local.dGameEntity.CompBonusFlg], GameRun.Text("TxtDebug04"));
        Assert.StartsWith("zentyo G:", GameRun.Text("TxtDebug01"));
        GameRun.Tap("ObjMainTapManager", "tapKaiseki");
        Assert.Equal("Canvas", Host.FindAny("ObjKaiseki").transform.parent.name);
        Assert.Equal("KaisekiPage1", GameRun.Get<Image>("ImgKaiseki").sprite.name);
    }
}
