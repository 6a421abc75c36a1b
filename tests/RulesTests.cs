/*
 * Exercises the rule components of the game scene one call at a time. Each test builds a scene
 * through GameRun, seeds or updates master rows with SQL, fetches a component by the name of the
 * object holding it, and asserts on what it returns. Service checks and bonus game counts are read
 * against seeded M_Service rows. Payouts and lottery odds are checked against fixed tables and a
 * seeded Random. Zone start and achievement matching are checked against fields set on LocalData.
 * The audio test advances time with Host.Run to watch fades and delays.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on, on the components of the game scene.</summary>
public class RulesTests
{
    /// <summary>
    /// Looks up a component of type T on ObjGameSceneManager, the object these tests read
    /// LocalData, DataController, LotTransaction and MainSceneController from.
    /// </summary>
    private static T Manager<T>() { return GameRun.Get<T>("ObjGameSceneManager"); }
    private static void AddService(int no, int type, int subType, int value, int open)
    {
        // Fills placeholders $0 to $4 in argument order, so number, type, sub-type, value and open
        // flag are the only columns that differ between seeded rows; every other column is a fixed
        // literal.
        GameRun.Sql("Insert Into M_Service Values ($0, 1, 'Img', 9, $1, $2, $3, 0, $4, 'Extra', '')", no, type, subType, value, open);
    }

    [Fact]
    public void ServiceChecksReadTheFirstRowSumTheOpenOnesAndPickTheSmallestOrLargest()
    {
        // The rows are added in the Game setup callback, as part of building the scene that the
        // checks below read from.
        GameRun.Game(() =>
        {
            AddService(90, 6, 0, 0, 1);    // a second, open koyaku counter after the closed first one
            // Rows 91 and 93 are open and 92 is closed, so an open-only sum over them is 3 + 5 =
            // 8, the value getPlusGameCount is expected to return.
            AddService(91, 2, 0, 3, 1);
            AddService(92, 2, 0, 4, 0);
            AddService(93, 2, 0, 5, 1);
            // Among these type 9 rows, 6 and 12 are open and 3 is closed: the smallest open value
            // is 6, while a pick that ignored the open flag would give 3.
            AddService(94, 9, 0, 6, 1);
            AddService(95, 9, 0, 3, 0);
            AddService(96, 9, 0, 12, 1);
            // $0 is the flag value 1 and $1 to $3 are the service numbers, so this opens services
            // 5, 9 and 4.
            GameRun.Sql("Update M_Service Set OpenFlg = $0 Where ServiceNo In ($1, $2, $3)", 1, 5, 9, 4);
        });
        ServiceCheckUtil check = GameRun.Get<ServiceCheckUtil>("ObjUtil");
        // Expected false although row 90 is an open type 6 row, because only the first row of that
        // type decides.
        Assert.False(check.checkDispBonusKoyakuCount());
        Assert.Equal(8, check.getPlusGameCount());
        Assert.Equal(6, check.checkConversionRate());
        Assert.Equal(3, check.checkCloseSettei());
        // Zero while service 6 is closed; after the update the same component returns 5, so the
        // open flag is read at call time rather than held from scene start.
        Assert.Equal(0, check.getPlusBigBonusGame());
        GameRun.Sql("Update M_Service Set OpenFlg = $0 Where ServiceNo = $1", 1, 6);
        Assert.Equal(5, check.getPlusBigBonusGame());
        Assert.True(check.checkKaisekOpen(2));
        Assert.False(check.checkKaisekOpen(6));
    }

    [Fact]
    public void BonusGameCountsAddThePlusServicesOnlyWhileTheServiceIsOn()
    {
        // With services 6 and 10 open and serviceIsOn true, the normal big bonus gets 35 against
        // 30 and the special big 60 against 50, so these add 5 and 10, while REG stays at 8.
        GameRun.Game(() => GameRun.Sql("Update M_Service Set OpenFlg = $0 Where ServiceNo In ($1, $2)", 1, 6, 10));
        DataController data = Manager<DataController>();
        LocalData local = Manager<LocalData>();
        // setBonusRemainingCount writes its result into LocalData.remainingBonusGame instead of
        // returning it, so the helper reads it back after each call.
        int Count(LocalData.BONUS_TYPE bonus) { data.setBonusRemainingCount(bonus); return local.remainingBonusGame; }
        Assert.Equal((8, 35, 60), (Count(LocalData.BONUS_TYPE.BONUS_REG), Count(LocalData.BONUS_TYPE.BONUS_N_BIG), Count(LocalData.BONUS_TYPE.BONUS_S_BIG)));
        // Only the global switch changes and the service rows stay open, so the plus amounts
        // depend on this flag as well as on the rows.
        GlobalData.Instance.serviceIsOn = false;
        Assert.Equal((8, 30, 50), (Count(LocalData.BONUS_TYPE.BONUS_REG), Count(LocalData.BONUS_TYPE.BONUS_N_BIG), Count(LocalData.BONUS_TYPE.BONUS_S_BIG)));
    }

    [Fact]
    public void PayoutsByKoyakuBonusAndBonusKoyakuAndCommittedBonusesBySetting()
    {
        GameRun.Game();
        DataController data = Manager<DataController>();
        // getPayOutCount has overloads for KOYAKU, BONUS_TYPE and BONUS_KOYAKU; among koyaku only
        // the bell (8) and suika (15) pay, and the REG bonus koyaku pays nothing by itself.
        Assert.Equal(new[] { 0, 0, 8, 15, 0 }, new[] { LocalData.KOYAKU.NONE, LocalData.KOYAKU.REPLAY, LocalData.KOYAKU.BELL, LocalData.KOYAKU.SUIKA, LocalData.KOYAKU.BONUS_REG }.Select(data.getPayOutCount));
        Assert.Equal(new[] { 0, 15, 15, 15 }, new[] { LocalData.BONUS_TYPE.BONUS_NONE, LocalData.BONUS_TYPE.BONUS_REG, LocalData.BONUS_TYPE.BONUS_N_BIG, LocalData.BONUS_TYPE.BONUS_S_BIG }.Select(data.getPayOutCount));
        Assert.Equal(new[] { 0, 14, 12, 14 }, new[] { LocalData.BONUS_KOYAKU.NONE, LocalData.BONUS_KOYAKU.JAC_REP, LocalData.BONUS_KOYAKU.BELL, LocalData.BONUS_KOYAKU.SUIKA }.Select(data.getPayOutCount));
        // Settings are built by casting 1 to 6 to SETTEI; committed bonuses start at setting 4
        // with one and reach two at settings 5 and 6.
        Assert.Equal(new[] { 0, 0, 0, 1, 2, 2 }, Enumerable.Range(1, 6).Select(s => data.getCommitBonusCount((LocalData.SETTEI)s)));
        Assert.Equal(LocalData.KOYAKU.BONUS_S_BIG, data.getKoyakuFromBonusType(LocalData.BONUS_TYPE.BONUS_S_BIG));
    }

    [Fact]
    public void LotteryDrawsFollowTheModeAndTheSetting()
    {
        GameRun.Game();
        LotTransaction lot = Manager<LotTransaction>();
        // Seeding fixes the draw sequence so the ranges below hold on every run; they still leave
        // slack around the expected rates.
        Random.InitState(5);
        int Regs(LocalData.MODE mode) { return Enumerable.Range(0, 1000).Count(_ => lot.lotCompBonus(mode) == LocalData.BONUS_TYPE.BONUS_REG); }
        // Out of 1000 draws, about half are REG in MODE_A and about a tenth in MODE_D.
        Assert.InRange(Regs(LocalData.MODE.MODE_A), 420, 580);
        Assert.InRange(Regs(LocalData.MODE.MODE_D), 50, 150);

        int Suikas(LocalData.SETTEI settei)
        {
            // 2000 bonus koyaku draws inside a normal big bonus; the ranges below put suika near
            // 10% at setting 1 and near 20% at setting 6.
            return Enumerable.Range(0, 2000).Select(_ => lot.lotBonusKoyaku(LocalData.BONUS_TYPE.BONUS_N_BIG, settei))
                .Count(k => k == LocalData.BONUS_KOYAKU.SUIKA);
        }
        Assert.InRange(Suikas(LocalData.SETTEI.SETTEI_1), 140, 260);
        Assert.InRange(Suikas(LocalData.SETTEI.SETTEI_6), 330, 470);
        // MODE_D stays MODE_D at setting 1, and the assert allows no random outcome here.
        Assert.Equal(LocalData.MODE.MODE_D, lot.lotNextMode(LocalData.MODE.MODE_D, LocalData.SETTEI.SETTEI_1));
        // The overload that takes a koyaku never yields a bonus for KOYAKU.NONE across 1000 tries.
        Assert.Equal(0, Enumerable.Range(0, 1000).Count(_ => lot.lotCompBonus(LocalData.MODE.MODE_A, LocalData.KOYAKU.NONE) != LocalData.BONUS_TYPE.BONUS_NONE));

        Random.InitState(9);
        // The 65536 draws match the denominator of the counts noted below: 9216 is 14.0625% and
        // 2048 is 3.125%.
        LocalData.KOYAKU[] zone = Enumerable.Range(0, 65536).Select(_ => lot.lotZoneKoyaku()).ToArray();
        Assert.InRange(zone.Count(k => k == LocalData.KOYAKU.REPLAY), 8600, 9800);   // 9216 of 65536
        Assert.InRange(zone.Count(k => k == LocalData.KOYAKU.SUIKA), 1800, 2300);    // 2048 of 65536
    }

    [Fact]
    public void ZoneStartDrawsABonusUnlessManyMedalsCameInFewPlays()
    {
        GameRun.Game();
        LocalData local = Manager<LocalData>();
        MainSceneController main = Manager<MainSceneController>();
        int Bonuses(int medals, int plays)
        {
            return Enumerable.Range(0, 40).Count(_ =>
            {
                // These four fields are reset before each of the 40 trials, so a bonus committed
                // in one trial cannot carry into the next.
                local.dGameEntity.CommitBonusCount = 0;
                local.dGameEntity.CurrentMode = LocalData.MODE.MODE_D;
                local.dGameEntity.CurrentMedal = medals;
                local.dGameEntity.GameStartCount = plays;
                main.startZoneTran();
                return local.dGameEntity.CompBonusFlg != LocalData.BONUS_TYPE.BONUS_NONE;
            });
        }
        // 3500 medals in 4 plays still draws a bonus in at least 15 of 40 trials, while 7000
        // medals in 6 plays never does.
        Assert.InRange(Bonuses(3500, 4), 15, 40);
        Assert.Equal(0, Bonuses(7000, 6));
    }

    [Fact]
    public void AchievementChecksMatchTheirThresholdsOnce()
    {
        // Marks achievement 11 complete before the scene starts.
        GameRun.Game(() => GameRun.Sql("Update M_Achievement Set CompleteFlg = $0 Where AchievementNo = $1", 1, 11));
        AchievementCheckUtil check = GameRun.Get<AchievementCheckUtil>("ObjUtil");
        MAchievementAccess master = new MAchievementAccess();
        // selectData takes the value before the type, the reverse of this helper's parameters, and
        // the number comes from the first matching row.
        int No(int type, int value) { return master.selectData(MAchievementAccess.SELECT_PATERN.M_ACHIEVEMENT_SELECT_BY_VAL_AND_TYPE, value, type)[0].AchievementNo; }

        // -1 means that no achievement matched.
        Assert.Equal(-1, check.checkAchievement(MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_GET_MEDAL_IN_GAME, 999));
        Assert.Equal(-1, check.checkAchievement(MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_GET_MEDAL_IN_GAME, 1500));   // 1000 already complete
        // 2999 passes the 2000 threshold but no higher one, so the 2000 entry is returned.
        Assert.Equal(No(9, 2000), check.checkAchievement(MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_GET_MEDAL_IN_GAME, 2999));
        Assert.Equal(-1, check.checkAchievement(MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_GET_MEDAL_IN_GAME, 2100));   // once a play
        Assert.Equal(No(9, 10000), check.checkAchievement(MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_GET_MEDAL_IN_GAME, 15000));

        Assert.Equal(-1, check.checkAchievement(MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_BONUS_COMBO, 2));
        // A combo of 5 matches its entry, and a lower combo of 4 afterwards matches nothing.
        Assert.Equal(No(6, 5), check.checkAchievement(MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_BONUS_COMBO, 5));
        Assert.Equal(-1, check.checkAchievement(MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_BONUS_COMBO, 4));

        Assert.Equal(No(17, 1000), check.checkAchievement(MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_GET_MEDAL_GRAND_TOTAL, 1999));
        Assert.Equal(No(17, 10000), check.checkAchievement(MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_GET_MEDAL_GRAND_TOTAL, 12345));
        Assert.Equal(-1, check.checkAchievement(MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_GET_MEDAL_GRAND_TOTAL, 999));

        LocalData local = Manager<LocalData>();
        local.aryAchieve.Add(No(17, 1000));   // its pop-up is waiting
        Assert.Equal(-1, check.checkAchievement(MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_GET_MEDAL_GRAND_TOTAL, 1500));
        local.aryAchieve.Clear();
        new DAchievementAccess().insertData(new DAchievementEntity { AchievementNo = No(17, 1000) });   // its pop-up stored it
        Assert.Equal(-1, check.checkAchievement(MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_GET_MEDAL_GRAND_TOTAL, 1500));
        // The grand-total bonus count is built from stored and current values, not the argument: 9
        // stored REG plus 1 in this game gives 10, which matches the threshold of 10 even though 0
        // is passed.
        local.dHistoryEntity.TotalRegBonus = 9;
        local.dGameEntity.RegBonusCount = 1;
        Assert.Equal(No(16, 10), check.checkAchievement(MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_BONUS_COUNT_GRAND_TOTAL, 0));
        local.dGameEntity.RegBonusCount = 2;
        // 9 + 2 = 11 only reaches the same threshold again, which has already matched.
        Assert.Equal(-1, check.checkAchievement(MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_BONUS_COUNT_GRAND_TOTAL, 0));

        // The results fit base number plus argument minus one: first bonus with 1 gives base + 0,
        // and special announce with 2 gives base + 1. A repeated first bonus matches nothing.
        Assert.Equal(No(2, 0) + 0, check.checkAchievement(MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_FIRST_BONUS, 1));
        Assert.Equal(-1, check.checkAchievement(MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_FIRST_BONUS, 1));
        Assert.Equal(No(13, 0) + 1, check.checkAchievement(MAchievementAccess.ACHIEVE_TYPE.ACHIEVE_BONUS_SPECIAL_ANNOUNCE, 2));
    }

    [Fact]
    public void BgmFadesOutBeforeTheNextAndSoundEffectsWaitTheirDelay()
    {
        GameRun.Title();
        AudioManager audio = AudioManager.Instance;
        // Single requires exactly one looping and one non-looping source on ObjGlobalData; the
        // looping one plays BGM.
        AudioSource[] sources = GameRun.Get<AudioSource>("ObjGlobalData").gameObject.GetComponents<AudioSource>();
        AudioSource bgm = sources.Single(s => s.loop);
        // With nothing playing, the first clip starts at full volume at once despite the 0.9
        // argument.
        audio.PlayBGM("bgm_a", 0.9f);
        Assert.Equal(("bgm_a", 1f), (bgm.clip.name, bgm.volume));
        audio.PlayBGM("bgm_reg", 2f);
        // A quarter second after the switch the old clip still plays at about half volume; by
        // three quarters of a second the new clip plays at full volume.
        Host.Run(0.25f);
        Assert.Equal("bgm_a", bgm.clip.name);
        Assert.InRange(bgm.volume, 0.4f, 0.6f);
        Host.Run(0.5f);
        Assert.Equal(("bgm_reg", 1f, true), (bgm.clip.name, bgm.volume, bgm.isPlaying));
        // The fade-out has stopped playback within half a second.
        audio.FadeOutBGM(4f);
        Host.Run(0.5f);
        Assert.False(bgm.isPlaying);

        AudioSource se = sources.Single(s => !s.loop);
        // The effect is not loaded 0.2 s after the call but is by 0.7 s; the ?. covers a source
        // that has no clip yet.
        audio.PlaySE("se_gold", 0.5f);
        Host.Run(0.2f);
        Assert.NotEqual("se_gold", se.clip?.name);
        Host.Run(0.5f);
        Assert.Equal("se_gold", se.clip.name);
    }
}
