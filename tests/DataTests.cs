/*
 * Checks the data layer on a freshly built database: the raw SqliteDatabase wrapper, each table's
 * access class with its select patterns and single-column or whole-row updates, and the CommonUtil
 * and CheckUtil helpers. Most tests write through an access class and read back through it, so
 * each pass covers both the SQL and the mapping into the entity.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The data layer on the database that SqliteDatabase creates from KKT.sql.</summary>
public class DataTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each test starts from reset data.
    /// </summary>
    public DataTests() { TestEnv.FreshData(); }

    [Fact]
    public void CommonUtilGetValReadsEachPlaceAndRefusesNegatives()
    {
        // CommonUtil is a component, so it is added to a new GameObject rather than made with new.
        CommonUtil util = new GameObject("ObjUtil").AddComponent<CommonUtil>();
        // Places count from the right of 1234567: the ones place is 7, the hundreds 5 and the
        // millions 1.
        Assert.Equal(7, util.getVal(CommonUtil.DIGIT_TARGET.DIGIT_1, 1234567));
        Assert.Equal(5, util.getVal(CommonUtil.DIGIT_TARGET.DIGIT_100, 1234567));
        Assert.Equal(1, util.getVal(CommonUtil.DIGIT_TARGET.DIGIT_1000000, 1234567));
        // 999 has no thousands place, so -1 comes back rather than 0.
        Assert.Equal(-1, util.getVal(CommonUtil.DIGIT_TARGET.DIGIT_1000, 999));
        // For -12 the tens place gives -1, while the ones place below gives 2.
        Assert.Equal(-1, util.getVal(CommonUtil.DIGIT_TARGET.DIGIT_10, -12));
        Assert.Equal(2, util.getVal(CommonUtil.DIGIT_TARGET.DIGIT_1, -12));
    }

    [Fact]
    public void SqliteDatabaseMapsColumnTypesAndWrapsErrors()
    {
        SqliteDatabase db = new SqliteDatabase(GlobalData.DB_NM);
        // The integer column maps to a boxed int rather than long, text to string and SQL null to
        // null.
        DataRow row = db.ExecuteQuery("select 1 as i, 'a' as s, null as n").Rows[0];
        Assert.IsType<int>(row["i"]);
        Assert.Equal("a", row["s"]);
        Assert.Null(row["n"]);
        // Both queries and non-queries report a missing table or column as SqliteException.
        Assert.Throws<SqliteException>(() => db.ExecuteQuery("select * from NoSuchTable"));
        Assert.Throws<SqliteException>(() => db.ExecuteNonQuery("Update D_Game Set NoSuchColumn = 1"));
    }

    [Fact]
    public void DGameDataAccessReadsUpdatesAndInserts()
    {
        DGameDataAccess access = new DGameDataAccess();
        // Key 1 is the only game row on fresh data, and it starts with no gold.
        DGameEntity game = access.selectData(DGameDataAccess.SELECT_PATERN.D_GAME_SELECT_BY_KEY, 1).Single();
        Assert.Equal(0, game.CurrentGold);

        access.updateData(DGameDataAccess.UPDATE_TARGET.TARGET_CURRENT_GOLD, 1, 500);
        access.updateData(DGameDataAccess.UPDATE_TARGET.TARGET_NBIG_BONUS_COUNT, 1, 3);
        // A separate raw query checks the stored column apart from the entity mapping.
        Assert.Equal(3, new SqliteDatabase(GlobalData.DB_NM).ExecuteQuery("Select NBigBonusCount From D_Game").Rows[0]["NBigBonusCount"]);
        game.GameStartCount = 4;
        game.Settei = LocalData.SETTEI.SETTEI_3;
        game.CurrentGold = 500;
        // updateAllData writes the whole entity, so the setting and start count are stored
        // together with the gold.
        access.updateAllData(1, game);
        // With key 2, the same entity becomes a second row.
        game.Idx = 2;
        access.insertData(game);

        List<DGameEntity> all = access.selectData(DGameDataAccess.SELECT_PATERN.D_GAME_SELECT_ALL);
        // Select-all must come back in key order, 1 then 2.
        Assert.Equal(new[] { 1, 2 }, all.Select(g => g.Idx));
        Assert.All(all, g => Assert.Equal(500, g.CurrentGold));
        Assert.Equal(LocalData.SETTEI.SETTEI_3, all[0].Settei);
        Assert.True(access.checkDataExist(2));
        Assert.False(access.checkDataExist(3));
    }

    [Fact]
    public void DHistoryAccessUpdatesOneColumnOrAll()
    {
        DHistoryAccess access = new DHistoryAccess();
        // The single-column update runs before the read, so the entity already holds 321.
        access.updateData(DHistoryAccess.UPDATE_TARGET.TARGET_MAX_GET_MEDAL, 1, 321);
        DHistoryEntity history = access.selectData(DHistoryAccess.SELECT_PATERN.D_HISTORY_SELECT_BY_KEY, 1).Single();
        Assert.Equal(321, history.MaxGetMedal);

        history.PlayGameCount = 9;
        history.TotalSBigBonus = 2;
        // This overload writes every column, so MaxGetMedal keeps the 321 the entity was read
        // with.
        access.updateData(history);
        history = access.selectData(DHistoryAccess.SELECT_PATERN.D_HISTORY_SELECT_ALL).Single();
        Assert.Equal(9, history.PlayGameCount);
        Assert.Equal(2, history.TotalSBigBonus);
        Assert.Equal(321, history.MaxGetMedal);
    }

    [Fact]
    public void DAchievementAccessInsertsOnceUpdatesAndDeletes()
    {
        DAchievementAccess access = new DAchievementAccess();
        access.insertData(new DAchievementEntity { AchievementNo = 5, CompleteYear = 2026, CompleteMonth = 12 });
        // A second insert with number 5 changes nothing: the year stays 2026 and only two rows
        // exist.
        access.insertData(new DAchievementEntity { AchievementNo = 5, CompleteYear = 1999 });
        access.insertData(new DAchievementEntity { AchievementNo = 2, CompleteYear = 2025 });
        access.updateData(DAchievementAccess.UPDATE_TARGET.TARGET_COMPLETE_DAY, 5, 18);

        Assert.True(access.checkDataExist(5));
        // Rows come back ordered by number, though they were inserted as 5 then 2.
        Assert.Equal(new[] { 2, 5 }, access.selectData(DAchievementAccess.SELECT_PATERN.D_ACHIEVEMENT_SELECT_ALL).Select(a => a.AchievementNo));
        DAchievementEntity five = access.selectData(DAchievementAccess.SELECT_PATERN.D_ACHIEVEMENT_SELECT_BY_KEY, 5).Single();
        Assert.Equal((2026, 12, 18), (five.CompleteYear, five.CompleteMonth, five.CompleteDay));

        access.deleteDataAll();
        Assert.Empty(access.selectData(DAchievementAccess.SELECT_PATERN.D_ACHIEVEMENT_SELECT_ALL));
    }

    [Fact]
    public void MAchievementAccessSelectsByTypeAndValueAndCompletes()
    {
        MAchievementAccess access = new MAchievementAccess();
        List<MAchievementEntity> all = access.selectData(MAchievementAccess.SELECT_PATERN.M_ACHIEVEMENT_SELECT_ALL);
        // Every seeded master row starts uncompleted with year 1900 and is ranked 1 to 5.
        Assert.All(all, a => Assert.Equal((0, 1900), (a.CompleteFlg, a.CompleteYear)));
        Assert.All(all, a => Assert.InRange(a.AchievementRank, 1, 5));

        MAchievementEntity firstPlay = access.selectData(MAchievementAccess.SELECT_PATERN.M_ACHIEVEMENT_SELECT_BY_VAL_AND_TYPE, 1, 1).Single();
        // Seeded counts: three rows of type 2, one for the sub-type pair 13 and 2, and ten of type
        // 9.
        Assert.Equal(3, access.selectData(MAchievementAccess.SELECT_PATERN.M_ACHIEVEMENT_SELECT_BY_TYPE, 2).Count);
        Assert.Single(access.selectData(MAchievementAccess.SELECT_PATERN.M_ACHIEVEMENT_SELECT_BY_SUB_TYPE, 13, 2));
        Assert.Equal(10, access.selectData(MAchievementAccess.SELECT_PATERN.M_ACHIEVEMENT_SELECT_BY_TYPE, 9).Count);

        access.updateData(MAchievementAccess.UPDATE_TARGET.TARGET_COMPLETE_FLG, firstPlay.AchievementNo, 1);
        // Date and time go to separate columns, which are read back below with the flag.
        access.updateDateTime(firstPlay.AchievementNo, 2026, 12, 18, 9, 30, 5);
        MAchievementEntity done = access.selectData(MAchievementAccess.SELECT_PATERN.M_ACHIEVEMENT_SELECT_BY_KEY, firstPlay.AchievementNo).Single();
        Assert.Equal((1, 2026, 12, 18, 9, 30, 5), (done.CompleteFlg, done.CompleteYear, done.CompleteMonth, done.CompleteDay, done.CompleteHour, done.CompleteMinute, done.CompleteSec));
    }

    [Fact]
    public void MServiceAccessFindsEachPlaceOfEachRankAndOpensIt()
    {
        MServiceAccess access = new MServiceAccess();
        for (int rank = 1; rank <= 4; rank++)
        {
            List<MServiceEntity> byRank = access.selectData(MServiceAccess.SELECT_PATERN.M_SERVICE_SELECT_BY_RANK, rank);
            Assert.InRange(byRank.Count, 1, 4);
            // Places are 1-based, so place 1 must be byRank[0]: the order of the rank list matches
            // the place lookup.
            for (int place = 1; place <= byRank.Count; place++)
                Assert.Equal(byRank[place - 1].ServiceNo, access.selectData(MServiceAccess.SELECT_PATERN.M_SERVICE_SELECT_BY_IDX, rank, place).Single().ServiceNo);
        }

        MServiceEntity page4 = access.selectData(MServiceAccess.SELECT_PATERN.M_SERVICE_SELECT_BY_SUB_TYPE, 17, 2).Single();
        // Services are keyed by number and sub-number together.
        access.updateData(MServiceAccess.UPDATE_TARGET.TARGET_OPEN_FLG, page4.ServiceNo, page4.ServiceSubNo, 1);
        Assert.Equal(1, access.selectData(MServiceAccess.SELECT_PATERN.M_SERVICE_SELECT_BY_KEY, page4.ServiceNo, page4.ServiceSubNo).Single().OpenFlg);
        Assert.All(access.selectData(MServiceAccess.SELECT_PATERN.M_SERVICE_SELECT_BY_TYPE, 3), s => Assert.InRange(s.ServiceValue, 1, 5));
        Assert.All(access.selectData(MServiceAccess.SELECT_PATERN.M_SERVICE_SELECT_BY_TYPE, 9), s => Assert.InRange(s.ServiceValue, 1, 9));
    }

    [Fact]
    public void MStopAccessHoldsLosingStopsAndReachPatterns()
    {
        MStopAccess access = new MStopAccess();
        // Main patterns 1 to 10 with sub-patterns 1 to 5 give 50 keyed stop rows.
        for (int main = 1; main <= 10; main++)
            for (int sub = 1; sub <= 5; sub++)
            {
                MStopEntity stop = access.selectData(MStopAccess.SELECT_PATERN.M_STOP_SELECT_BY_KEY, main, sub).Single();
                int[] symbols = { stop.Stop1st, stop.Stop2nd, stop.Stop3rd };
                Assert.All(symbols, s => Assert.InRange(s, 1, 5));
                // The three symbols must not all be equal: 1, 1, 2 passes and 3, 3, 3 fails.
                Assert.True(symbols.Distinct().Count() > 1);
            }
        // Main pattern 99 is a separate group, which GameTests matches against the stopped reels.
        Assert.NotEmpty(access.selectData(MStopAccess.SELECT_PATERN.M_STOP_SELECT_MAIN, 99));

        access.updateData(MStopAccess.UPDATE_TARGET.TARGET_STOP_3RD, 1, 1, 2);
        // The first select-all row is key 1, 1, whose third stop was just set.
        Assert.Equal(2, access.selectData(MStopAccess.SELECT_PATERN.M_STOP_SELECT_ALL)[0].Stop3rd);
    }

    [Fact]
    public void MSystemAccessStoresTheReviewFlag()
    {
        MSystemAccess access = new MSystemAccess();
        Assert.Equal(0, access.selectData(MSystemAccess.SELECT_PATERN.M_SYSTEM_SELECT_BY_KEY, 1).Single().ReviewFlg);
        access.updateData(MSystemAccess.UPDATE_TARGET.TARGET_REVIEW_FLG, 1, 1);
        MSystemEntity system = access.selectData(MSystemAccess.SELECT_PATERN.M_SYSTEM_SELECT_ALL).Single();
        // Setting the review flag leaves the sound flag at its seeded 1.
        Assert.Equal((1, 1), (system.ReviewFlg, system.SoundFlg));
    }

    [Fact]
    public void DbAccessTestCountsTheServices()
    {
        Assert.Equal(16, new DBAccess().accessTest().Single().dbVersion);
    }

    [Fact]
    public void CheckUtilJudgesContinueAndAdMovieButton()
    {
        CheckUtil check = new GameObject("ObjUtil").AddComponent<CheckUtil>();
        // Fresh data has nothing to continue, and writing setting 4 into game row 1 makes it
        // continuable.
        Assert.False(check.checkContinueData());
        new DGameDataAccess().updateData(DGameDataAccess.UPDATE_TARGET.TARGET_SETTEI, 1, 4);
        Assert.True(check.checkContinueData());

        DHistoryAccess history = new DHistoryAccess();
        // The ad movie button is hidden at 3 and 7 plays and shown at 6 and 9.
        foreach (var (plays, shown) in new[] { (3, false), (6, true), (7, false), (9, true) })
        {
            history.updateData(DHistoryAccess.UPDATE_TARGET.TARGET_PLAY_GAME_COUNT, 1, plays);
            Assert.Equal(shown, check.checkDispAdMovieButton());
        }
    }
}
