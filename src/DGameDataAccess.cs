/*
 * Reads and writes the D_Game table of KKT.sqlite by building SQL text from enum choices and
 * DGameEntity fields and running it through a SqliteDatabase wrapper. Reads turn each result row,
 * column by column, into a DGameEntity. Writes do one of three things: set one column chosen by
 * UPDATE_TARGET, rewrite the listed columns of one row, or insert a full row. The private builders
 * only assemble strings, and the public methods open or reuse the wrapper and execute them. The
 * sqlDB field is shared: reads open a new wrapper each time, while writes reuse the last one and
 * open their own only when none exists yet.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Data;

public class DGameDataAccess
{
    /// <summary>
    /// Shared wrapper. selectData and checkDataExist overwrite it on every call. updateData,
    /// updateAllData and insertData reuse whatever instance is there, so a read followed by writes
    /// sends all of them through the wrapper the read opened.
    /// </summary>
    private SqliteDatabase sqlDB;

    //select パターン
    public enum SELECT_PATERN
    {
        /// <summary>
        /// Reads every row, sorted by Idx.
        /// </summary>
        D_GAME_SELECT_ALL,
        /// <summary>
        /// Reads only rows whose Idx equals the A argument passed to selectData.
        /// </summary>
        D_GAME_SELECT_BY_KEY
    }

    //UPDATE ターゲット
    public enum UPDATE_TARGET
    {
        /// <summary>
        /// Each member maps in updateSql to the column constant with the same stem, so adding a
        /// member needs a matching case there.
        /// </summary>
        TARGET_IDX,
        TARGET_CURRENT_GOLD,
        TARGET_GAME_START_COUNT,
        TARGET_SETTEI,
        TARGET_CURRENT_MODE,
        TARGET_CURRENT_MEDAL,
        TARGET_BIG_BONUS_COUNT,
        TARGET_NBIG_BONUS_COUNT,
        TARGET_SBIG_BONUS_COUNT,
        TARGET_REG_BONUS_COUNT,
        TARGET_COMP_BONUS_FLG,
        TARGET_NOW_BONUS,
        TARGET_BONUS_GAME_COUNT,
        TARGET_BONUS_BELL_COUNT,
        TARGET_BONUS_SUIKA_COUNT,
        TARGET_REMAINING_ZONE_COUNT,
        TARGET_PRESAGE_GAME_COUNT,
        TARGET_COMMIT_BONUS_COUNT,
        TARGET_PRESAGE_MODE,
        TARGET_BOX1_STATUS,
        TARGET_BOX2_STATUS,
        TARGET_BOX3_STATUS,
        TARGET_BOX4_STATUS,
        TARGET_BOX5_STATUS,
        TARGET_BOX6_STATUS,
        TARGET_BOX7_STATUS,
        TARGET_OPEN_SETTEI_FLG,
        TARGET_OPEN_SETTEI_1,
        TARGET_OPEN_SETTEI_2,
        TARGET_OPEN_SETTEI_3,
    }

    //カラム名
    private const string IDX = "Idx";
    /// <summary>
    /// Column names of D_Game. They serve as DataRow indexers in selectData and as the SET target
    /// in updateSql, so each must match the table's column name exactly.
    /// </summary>
    private const string CURRENT_GOLD = "CurrentGold";
    private const string GAME_START_COUNT = "GameStartCount";
    private const string SETTEI = "Settei";
    private const string CURRENT_MODE = "CurrentMode";
    private const string CURRENT_MEDAL = "CurrentMedal";
    private const string BIG_BONUS_COUNT = "BigBonusCount";
    private const string NBIG_BONUS_COUNT = "NBigBonusCount";
    private const string SBIG_BONUS_COUNT = "SBigBonusCount";
    private const string REG_BONUS_COUNT = "RegBonusCount";
    private const string COMP_BONUS_FLG = "CompBonusFlg";
    private const string NOW_BONUS = "NowBonus";
    private const string BONUS_GAME_COUNT = "BonusGameCount";
    private const string BONUS_BELL_COUNT = "BonusBellCount";
    private const string BONUS_SUIKA_COUNT = "BonusSuikaCount";
    private const string REMAINING_ZONE_COUNT = "RemainingZoneCount";
    private const string PRESAGE_GAME_COUNT = "PresageGameCount";
    private const string COMMIT_BONUS_COUNT = "CommitBonusCount";
    private const string PRESAGE_MODE = "PresageMode";
    private const string BOX1_STATUS = "Box1Status";
    private const string BOX2_STATUS = "Box2Status";
    private const string BOX3_STATUS = "Box3Status";
    private const string BOX4_STATUS = "Box4Status";
    private const string BOX5_STATUS = "Box5Status";
    private const string BOX6_STATUS = "Box6Status";
    private const string BOX7_STATUS = "Box7Status";
    private const string OPEN_SETTEI_FLG = "OpenSetteiFlg";
    private const string OPEN_SETTEI_1 = "OpenSettei1";
    private const string OPEN_SETTEI_2 = "OpenSettei2";
    private const string OPEN_SETTEI_3 = "OpenSettei3";

    /// <summary>
    /// Opens nothing; the first data call creates the wrapper.
    /// </summary>
    public DGameDataAccess()
    {

    }

    void Start()
    {
    }

    void Update()
    {

    }

    /// <summary>
    /// データを検索(1件取得はキーで検索すればできる)
    /// </summary>
    /// <param name="selectPatern">取得するデータのパターン</param>
    /// <param name="A">取得キー</param>
    /// <param name="B">予備</param>
    /// <param name="C">予備</param>
    /// <returns></returns>
    public List<DGameEntity> selectData(SELECT_PATERN selectPatern, int A = 0, int B = 0, int C = 0)
    {
        // A new wrapper is opened on every read and kept in sqlDB for later writes on this
        // instance.
        sqlDB = new SqliteDatabase("KKT.sqlite");

        // Only A reaches the SQL; B and C are passed along but selectSql does not use them.
        string sql = selectSql(selectPatern, A, B, C);
        DataTable results = sqlDB.ExecuteQuery(sql);

        // A query with no matching rows gives an empty list, not null.
        List<DGameEntity> entityList = new List<DGameEntity>();
        foreach (DataRow row in results.Rows)
        {
            DGameEntity entity = new DGameEntity();
            // Each value is unboxed directly, so the stored object must already be a boxed int; a
            // DBNull or a value of another type throws InvalidCastException.
            entity.Idx = (int)row[DGameDataAccess.IDX];
            entity.CurrentGold = (int)row[DGameDataAccess.CURRENT_GOLD];
            entity.GameStartCount = (int)row[DGameDataAccess.GAME_START_COUNT];
            // Enum columns are unboxed straight to the LocalData enum types. They hold the enum's
            // numeric value, the same form the (int) casts write in updateDataAllSql and
            // insertDataSql.
            entity.Settei = (LocalData.SETTEI)row[DGameDataAccess.SETTEI];
            entity.CurrentMode = (LocalData.MODE)row[DGameDataAccess.CURRENT_MODE];
            entity.CurrentMedal = (int)row[DGameDataAccess.CURRENT_MEDAL];
            entity.BigBonusCount = (int)row[DGameDataAccess.BIG_BONUS_COUNT];
            entity.SBigBonusCount = (int)row[DGameDataAccess.SBIG_BONUS_COUNT];
            entity.RegBonusCount = (int)row[DGameDataAccess.REG_BONUS_COUNT];
            entity.CompBonusFlg = (LocalData.BONUS_TYPE)row[DGameDataAccess.COMP_BONUS_FLG];
            entity.NowBonus = (LocalData.BONUS_TYPE)row[DGameDataAccess.NOW_BONUS];
            entity.BonusGameCount = (int)row[DGameDataAccess.BONUS_GAME_COUNT];
            entity.BonusBellCount = (int)row[DGameDataAccess.BONUS_BELL_COUNT];
            entity.BonusSuikaCount = (int)row[DGameDataAccess.BONUS_SUIKA_COUNT];
            entity.RemainingZoneCount = (int)row[DGameDataAccess.REMAINING_ZONE_COUNT];
            entity.PresageGameCount = (int)row[DGameDataAccess.PRESAGE_GAME_COUNT];
            entity.CommitBonusCount = (int)row[DGameDataAccess.COMMIT_BONUS_COUNT];
            entity.PresageMode = (LocalData.PRESAGE_MODE)row[DGameDataAccess.PRESAGE_MODE];
            entity.Box1Status = (int)row[DGameDataAccess.BOX1_STATUS];
            entity.Box2Status = (int)row[DGameDataAccess.BOX2_STATUS];
            entity.Box3Status = (int)row[DGameDataAccess.BOX3_STATUS];
            entity.Box4Status = (int)row[DGameDataAccess.BOX4_STATUS];
            entity.Box5Status = (int)row[DGameDataAccess.BOX5_STATUS];
            entity.Box6Status = (int)row[DGameDataAccess.BOX6_STATUS];
            entity.Box7Status = (int)row[DGameDataAccess.BOX7_STATUS];
            entity.OpenSetteiFlg = (int)row[DGameDataAccess.OPEN_SETTEI_FLG];
            entity.OpenSettei1 = (int)row[DGameDataAccess.OPEN_SETTEI_1];
            entity.OpenSettei2 = (int)row[DGameDataAccess.OPEN_SETTEI_2];
            entity.OpenSettei3 = (int)row[DGameDataAccess.OPEN_SETTEI_3];
            entityList.Add(entity);
        }

        return entityList;
    }

    /// <summary>
    /// 引数指定先のデータが存在するかチェック(true:存在する false:存在しない)
    /// </summary>
    /// <param name="keyVal"></param>
    /// <returns></returns>
    public bool checkDataExist(int keyVal)
    {
        // Stays false if the query returns no rows at all.
        bool ret = false;

        sqlDB = new SqliteDatabase("KKT.sqlite");
        // Example: keyVal 3 gives Select Count(*) as cnt from D_Game Where Idx = 3; which returns
        // one row whose cnt is the number of rows with that key.
        string sql = "Select Count(*) as cnt from D_Game Where Idx = " + keyVal + ";";

        DataTable results = sqlDB.ExecuteQuery(sql);
        // Count(*) without Group By yields a single row, so the loop sets ret once: cnt 0 gives
        // false, and 1 or more gives true.
        foreach (DataRow row in results.Rows)
        {
            if ((int)row["cnt"] > 0)
            {
                ret = true;
            }
            else
            {
                ret = false;
            }
        }

        return ret;
    }

    /// <summary>
    /// データを更新
    /// </summary>
    /// <param name="target">更新対象カラム</param>
    /// <param name="key">キー</param>
    /// <param name="val">更新値</param>
    public void updateData(UPDATE_TARGET target, int key, int val)
    {
        // Example: TARGET_CURRENT_GOLD, key 1, val 500 builds Update D_Game Set CurrentGold = 500
        // Where Idx = 1;
        string sql = updateSql(target, key, val);

        // Reached only when no earlier read on this instance opened a wrapper; it logs and then
        // opens KKT.sqlite itself.
        if (sqlDB == null)
        {
            Debug.Log("sqlDBがnullでっせ");
            sqlDB = new SqliteDatabase("KKT.sqlite");
        }
        // For enum-valued columns such as Settei or NowBonus, val must be the enum's int value.
        sqlDB.ExecuteNonQuery(sql);
    }

    /// <summary>
    /// データを更新
    /// </summary>
    public void updateAllData(int key,DGameEntity entity)
    {
        // The row is picked by key alone; entity.Idx is not written by this statement.
        string sql = updateDataAllSql(key, entity);

        // Same lazy wrapper creation as updateData: an existing wrapper from a prior read is
        // reused.
        if (sqlDB == null)
        {
            Debug.Log("sqlDBがnullでっせ");
            sqlDB = new SqliteDatabase("KKT.sqlite");
        }

        sqlDB.ExecuteNonQuery(sql);
    }

    /// <summary>
    /// データを登録
    /// </summary>
    public void insertData(DGameEntity entity)
    {
        // Idx comes from entity.Idx. checkDataExist with that value tells beforehand whether a row
        // with the key is already present.
        string sql = insertDataSql(entity);
        // Unlike the update methods, this branch opens the wrapper without logging.
        if (sqlDB == null)
        {
            sqlDB = new SqliteDatabase("KKT.sqlite");
        }
        sqlDB.ExecuteNonQuery(sql);
    }

    /// <summary>
    /// SELECT文を格納している関数
    /// </summary>
    /// <param name="selectPatern"></param>
    /// <returns></returns>
    private string selectSql(SELECT_PATERN selectPatern, int A = 0, int B = 0, int C = 0)
    {
        // A pattern that matches no case leaves the result as an empty string.
        string ret = string.Empty;
        switch (selectPatern)
        {
            case SELECT_PATERN.D_GAME_SELECT_ALL:
                // Builds Select * from D_Game Order By Idx; so rows come back in ascending key
                // order.
                ret = "Select *";
                ret += " from D_Game";
                ret += " Order By Idx;";
                break;
            // Example: A = 3 gives Select * from D_Game Where Idx = 3, so at most the rows with
            // that key are returned.
            case SELECT_PATERN.D_GAME_SELECT_BY_KEY:
                ret = "Select *";
                ret += " from D_Game";
                ret += " Where Idx = ";
                ret += A;
                break;
        }
        return ret;
    }

    /// <summary>
    /// UPDATE文を格納している関数
    /// </summary>
    /// <param name="target">更新対象カラム</param>
    /// <param name="key">キー</param>
    /// <param name="val">更新値</param>
    /// <returns></returns>
    private string updateSql(UPDATE_TARGET target, int key, int val)
    {
        string ret = string.Empty;
        // The column name chosen below is spliced in after Set, and then the value and key are
        // appended.
        ret = "Update D_Game Set ";
        switch (target)
        {
            // Rewrites the key column itself, so the row afterwards answers to Idx = val instead
            // of key.
            case UPDATE_TARGET.TARGET_IDX:
                ret += DGameDataAccess.IDX;
                break;
            case UPDATE_TARGET.TARGET_CURRENT_GOLD:
                ret += DGameDataAccess.CURRENT_GOLD;
                break;
            case UPDATE_TARGET.TARGET_GAME_START_COUNT:
                ret += DGameDataAccess.GAME_START_COUNT;
                break;
            case UPDATE_TARGET.TARGET_SETTEI:
                ret += DGameDataAccess.SETTEI;
                break;
            case UPDATE_TARGET.TARGET_CURRENT_MODE:
                ret += DGameDataAccess.CURRENT_MODE;
                break;
            case UPDATE_TARGET.TARGET_CURRENT_MEDAL:
                ret += DGameDataAccess.CURRENT_MEDAL;
                break;
            case UPDATE_TARGET.TARGET_BIG_BONUS_COUNT:
                ret += DGameDataAccess.BIG_BONUS_COUNT;
                break;
            case UPDATE_TARGET.TARGET_NBIG_BONUS_COUNT:
                ret += DGameDataAccess.NBIG_BONUS_COUNT;
                break;
            case UPDATE_TARGET.TARGET_SBIG_BONUS_COUNT:
                ret += DGameDataAccess.SBIG_BONUS_COUNT;
                break;
            case UPDATE_TARGET.TARGET_REG_BONUS_COUNT:
                ret += DGameDataAccess.REG_BONUS_COUNT;
                break;
            case UPDATE_TARGET.TARGET_COMP_BONUS_FLG:
                ret += DGameDataAccess.COMP_BONUS_FLG;
                break;
            case UPDATE_TARGET.TARGET_NOW_BONUS:
                ret += DGameDataAccess.NOW_BONUS;
                break;
            case UPDATE_TARGET.TARGET_BONUS_GAME_COUNT:
                ret += DGameDataAccess.BONUS_GAME_COUNT;
                break;
            case UPDATE_TARGET.TARGET_BONUS_BELL_COUNT:
                ret += DGameDataAccess.BONUS_BELL_COUNT;
                break;
            case UPDATE_TARGET.TARGET_BONUS_SUIKA_COUNT:
                ret += DGameDataAccess.BONUS_SUIKA_COUNT;
                break;
            case UPDATE_TARGET.TARGET_REMAINING_ZONE_COUNT:
                ret += DGameDataAccess.REMAINING_ZONE_COUNT;
                break;
            case UPDATE_TARGET.TARGET_PRESAGE_GAME_COUNT:
                ret += DGameDataAccess.PRESAGE_GAME_COUNT;
                break;
            case UPDATE_TARGET.TARGET_COMMIT_BONUS_COUNT:
                ret += DGameDataAccess.COMMIT_BONUS_COUNT;
                break;
            case UPDATE_TARGET.TARGET_PRESAGE_MODE:
                ret += DGameDataAccess.PRESAGE_MODE;
                break;
            case UPDATE_TARGET.TARGET_BOX1_STATUS:
                ret += DGameDataAccess.BOX1_STATUS;
                break;
            case UPDATE_TARGET.TARGET_BOX2_STATUS:
                ret += DGameDataAccess.BOX2_STATUS;
                break;
            case UPDATE_TARGET.TARGET_BOX3_STATUS:
                ret += DGameDataAccess.BOX3_STATUS;
                break;
            case UPDATE_TARGET.TARGET_BOX4_STATUS:
                ret += DGameDataAccess.BOX4_STATUS;
                break;
            case UPDATE_TARGET.TARGET_BOX5_STATUS:
                ret += DGameDataAccess.BOX5_STATUS;
                break;
            case UPDATE_TARGET.TARGET_BOX6_STATUS:
                ret += DGameDataAccess.BOX6_STATUS;
                break;
            case UPDATE_TARGET.TARGET_BOX7_STATUS:
                ret += DGameDataAccess.BOX7_STATUS;
                break;
            case UPDATE_TARGET.TARGET_OPEN_SETTEI_FLG:
                ret += DGameDataAccess.OPEN_SETTEI_FLG;
                break;
            case UPDATE_TARGET.TARGET_OPEN_SETTEI_1:
                ret += DGameDataAccess.OPEN_SETTEI_1;
                break;
            case UPDATE_TARGET.TARGET_OPEN_SETTEI_2:
                ret += DGameDataAccess.OPEN_SETTEI_2;
                break;
            case UPDATE_TARGET.TARGET_OPEN_SETTEI_3:
                ret += DGameDataAccess.OPEN_SETTEI_3;
                break;
            default:
                break;
        }
        // Example: TARGET_BOX3_STATUS, key 2, val 1 yields Update D_Game Set Box3Status = 1 Where
        // Idx = 2;
        ret += " = ";
        // val and key are ints, so their decimal text is appended without quoting.
        ret += val;
        ret += " Where Idx = ";
        ret += key;
        ret += ";";

        return ret;
    }

    /// <summary>
    /// データを全て更新
    /// </summary>
    /// <param name="key"></param>
    /// <param name="entity"></param>
    /// <returns></returns>
    private string updateDataAllSql(int key,DGameEntity entity)
    {
        // The assignments are comma-joined in a fixed order; the first one has no leading comma,
        // and every later one starts with one.
        string ret = string.Empty;
        ret += "Update D_Game Set ";
        ret += ("CurrentGold = " + entity.CurrentGold);
        ret += ("," + "GameStartCount = " + entity.GameStartCount);
        // Enum fields are cast to int so the stored value is the enum's number, the form that
        // selectData unboxes back.
        ret += ("," + "Settei = " + (int)entity.Settei);
        ret += ("," + "CurrentMode = " + (int)entity.CurrentMode);
        ret += ("," + "CurrentMedal = " + entity.CurrentMedal);
        ret += ("," + "BigBonusCount = " + entity.BigBonusCount);
        ret += ("," + "SBigBonusCount = " + entity.SBigBonusCount);
        ret += ("," + "RegBonusCount = " + entity.RegBonusCount);
        ret += ("," + "CompBonusFlg = " + (int)entity.CompBonusFlg);
        ret += ("," + "NowBonus = " + (int)entity.NowBonus);
        ret += ("," + "BonusGameCount = " + entity.BonusGameCount);
        ret += ("," + "BonusBellCount = " + entity.BonusBellCount);
        ret += ("," + "BonusSuikaCount = " + entity.BonusSuikaCount);
        ret += ("," + "RemainingZoneCount = " + entity.RemainingZoneCount);
        ret += ("," + "PresageGameCount = " + entity.PresageGameCount);
        ret += ("," + "CommitBonusCount = " + entity.CommitBonusCount);
        ret += ("," + "PresageMode = " + (int)entity.PresageMode);
        ret += ("," + "Box1Status = " + entity.Box1Status);
        ret += ("," + "Box2Status = " + entity.Box2Status);
        ret += ("," + "Box3Status = " + entity.Box3Status);
        ret += ("," + "Box4Status = " + entity.Box4Status);
        ret += ("," + "Box5Status = " + entity.Box5Status);
        ret += ("," + "Box6Status = " + entity.Box6Status);
        ret += ("," + "Box7Status = " + entity.Box7Status);
        ret += ("," + "OpenSetteiFlg = " + entity.OpenSetteiFlg);
        ret += ("," + "OpenSettei1 = " + entity.OpenSettei1);
        ret += ("," + "OpenSettei2 = " + entity.OpenSettei2);
        ret += ("," + "OpenSettei3 = " + entity.OpenSettei3);
        // Example: key 1 ends the statement with Where Idx = 1; so only that row is rewritten.
        ret += " Where Idx = " + key + ";";
        return ret;
    }

    /// <summary>
    /// INSERT文を格納している関数
    /// </summary>
    /// <param name="entity"></param>
    /// <returns></returns>
    private string insertDataSql(DGameEntity entity)
    {
        string sql = string.Empty;
        // Column names and values are appended in the same order, so a new column has to go in at
        // the same position in both lists.
        sql += "Insert Into D_Game(";
        sql += "Idx, ";
        sql += "CurrentGold, ";
        sql += "GameStartCount, ";
        sql += "Settei, ";
        sql += "CurrentMode, ";
        sql += "CurrentMedal, ";
        sql += "BigBonusCount, ";
        sql += "SBigBonusCount, ";
        sql += "RegBonusCount, ";
        sql += "CompBonusFlg, ";
        sql += "NowBonus, ";
        sql += "BonusGameCount, ";
        sql += "BonusBellCount, ";
        sql += "BonusSuikaCount, ";
        sql += "RemainingZoneCount, ";
        sql += "PresageGameCount, ";
        sql += "CommitBonusCount, ";
        sql += "PresageMode, ";
        sql += "Box1Status, ";
        sql += "Box2Status, ";
        sql += "Box3Status, ";
        sql += "Box4Status, ";
        sql += "Box5Status, ";
        sql += "Box6Status, ";
        sql += "Box7Status, ";
        sql += "OpenSetteiFlg, ";
        sql += "OpenSettei1, ";
        sql += "OpenSettei2, ";
        // The last column comes from the OPEN_SETTEI_3 constant, which holds OpenSettei3. It has
        // no trailing comma, so the list closes cleanly before Values.
        sql += OPEN_SETTEI_3;
        sql += ")Values(";
        // The first value has no leading comma, and each later value is prefixed with ", " to line
        // up with the column list above.
        sql += entity.Idx;
        sql += ", " + entity.CurrentGold;
        sql += ", " + entity.GameStartCount;
        // Enum fields are written as their int values, matching the casts in selectData.
        sql += ", " + (int)entity.Settei;
        sql += ", " + (int)entity.CurrentMode;
        sql += ", " + entity.CurrentMedal;
        sql += ", " + entity.BigBonusCount;
        sql += ", " + entity.SBigBonusCount;
        sql += ", " + entity.RegBonusCount;
        sql += ", " + (int)entity.CompBonusFlg;
        sql += ", " + (int)entity.NowBonus;
        sql += ", " + entity.BonusGameCount;
        sql += ", " + entity.BonusBellCount;
        sql += ", " + entity.BonusSuikaCount;
        sql += ", " + entity.RemainingZoneCount;
        sql += ", " + entity.PresageGameCount;
        sql += ", " + entity.CommitBonusCount;
        sql += ", " + (int)entity.PresageMode;
        sql += ", " + entity.Box1Status;
        sql += ", " + entity.Box2Status;
        sql += ", " + entity.Box3Status;
        sql += ", " + entity.Box4Status;
        sql += ", " + entity.Box5Status;
        sql += ", " + entity.Box6Status;
        sql += ", " + entity.Box7Status;
        sql += ", " + entity.OpenSetteiFlg;
        sql += ", " + entity.OpenSettei1;
        sql += ", " + entity.OpenSettei2;
        sql += ", " + entity.OpenSettei3;
        // Example shape: Insert Into D_Game(Idx, CurrentGold, ...)Values(1, 500, ...).
        sql += ")";
        return sql;
    }
}
