/*
 * Reads and updates the D_History table in KKT.sqlite by building SQL strings and executing them
 * through a SqliteDatabase wrapper. selectData turns each result row into a DHistoryEntity. One
 * updateData overload rewrites every history column of the row named by the entity's Idx, and the
 * other sets a single column chosen by UPDATE_TARGET. Each public method opens a new wrapper
 * before running its statement, so the calls need no particular order. Updates only change
 * existing rows; an Idx with no row leaves the table as it was.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Data;

public class DHistoryAccess
{
    /// <summary>
    /// Overwritten with a fresh wrapper by each public method, so nothing carries over between
    /// calls.
    /// </summary>
    private SqliteDatabase sqlDB;

    //select パターン
    public enum SELECT_PATERN
    {
        /// <summary>
        /// Reads every row, sorted by Idx.
        /// </summary>
        D_HISTORY_SELECT_ALL,
        /// <summary>
        /// Reads rows whose Idx equals the A argument of selectData.
        /// </summary>
        D_HISTORY_SELECT_BY_KEY
    }

    //update パターン
    public enum UPDATE_TARGET
    {
        /// <summary>
        /// Each member maps in updateSql to the column constant with the same stem; a new member
        /// needs a matching case there.
        /// </summary>
        TARGET_IDX,
        TARGET_PLAY_GAME_COUNT,
        TARGET_TOTAL_BONUS_COUNT,
        TARGET_TOTAL_REG_BONUS,
        TARGET_TOTAL_NBIG_BONUS,
        TARGET_TOTAL_SBIG_BONUS,
        TARGET_MAX_BONUS_COUNT,
        TARGET_MAX_REG_BONUS,
        TARGET_MAX_NBIG_BONUS,
        TARGET_MAX_SBIG_BONUS,
        TARGET_MAX_GET_MEDAL,
        TARGET_TOTAL_GET_MEDAL_COUNT,

    }

    //カラム名
    private const string IDX = "Idx";
    /// <summary>
    /// Column names of D_History, used as DataRow indexers in selectData and as SET targets in
    /// updateSql, so they must match the schema exactly.
    /// </summary>
    private const string PLAY_GAME_COUNT = "PlayGameCount";
    private const string TOTAL_BONUS_COUNT = "TotalBonusCount";
    private const string TOTAL_REG_BONUS = "TotalRegBonus";
    private const string TOTAL_NBIG_BONUS = "TotalNBigBonus";
    private const string TOTAL_SBIG_BONUS = "TotalSBigBonus";
    private const string MAX_BONUS_COUNT = "MaxBonusCount";
    private const string MAX_REG_BONUS = "MaxRegBonus";
    private const string MAX_NBIG_BONUS = "MaxNBigBonus";
    private const string MAX_SBIG_BONUS = "MaxSBigBonus";
    private const string MAX_GET_MEDAL = "MaxGetMedal";
    private const string TOTAL_GET_MEDAL_COUNT = "TotalGetMedalCount";

    public DHistoryAccess()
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
    /// <param name="A">予備</param>
    /// <param name="B">予備</param>
    /// <param name="C">予備</param>
    /// <returns></returns>
    public List<DHistoryEntity> selectData(SELECT_PATERN selectPatern,int A = 0, int B = 0, int C = 0)
    {
        sqlDB = new SqliteDatabase("KKT.sqlite");
        if (sqlDB == null)
        {
            Debug.Log("not DB file! ");
            return null;
        }

        // Only A reaches the SQL; B and C are ignored by selectSql.
        string sql = selectSql(selectPatern,A,B,C);
        DataTable results = sqlDB.ExecuteQuery(sql);

        // No matching rows gives an empty list.
        List<DHistoryEntity> entityList = new List<DHistoryEntity>();
        foreach (DataRow row in results.Rows)
        {
            DHistoryEntity entity = new DHistoryEntity();
            // Each column is unboxed to int, so a DBNull or a value of any other stored type
            // throws InvalidCastException.
            entity.Idx = (int)row[DHistoryAccess.IDX];
            entity.PlayGameCount = (int)row[DHistoryAccess.PLAY_GAME_COUNT];
            entity.TotalBonusCount = (int)row[DHistoryAccess.TOTAL_BONUS_COUNT];
            entity.TotalRegBonus = (int)row[DHistoryAccess.TOTAL_REG_BONUS];
            entity.TotalNBigBonus = (int)row[DHistoryAccess.TOTAL_NBIG_BONUS];
            entity.TotalSBigBonus = (int)row[DHistoryAccess.TOTAL_SBIG_BONUS];
            entity.MaxBonusCount = (int)row[DHistoryAccess.MAX_BONUS_COUNT];
            entity.MaxRegBonus = (int)row[DHistoryAccess.MAX_REG_BONUS];
            entity.MaxNBigBonus = (int)row[DHistoryAccess.MAX_NBIG_BONUS];
            entity.MaxSBigBonus = (int)row[DHistoryAccess.MAX_SBIG_BONUS];
            entity.MaxGetMedal = (int)row[DHistoryAccess.MAX_GET_MEDAL];
            entity.TotalGetMedalCount = (int)row[DHistoryAccess.TOTAL_GET_MEDAL_COUNT];
            entityList.Add(entity);
        }

        return entityList;
    }

    /// <summary>
    /// データを更新
    /// </summary>
    /// <param name="entity">更新値</param>
    public void updateData(DHistoryEntity entity)
    {
        // The row to rewrite is taken from entity.Idx; there is no separate key parameter.
        sqlDB = new SqliteDatabase("KKT.sqlite");
        if (sqlDB == null)
        {
            Debug.Log("not DB file! ");
            return;
        }

        // Writes all eleven non-key columns in one statement, so every field of entity must
        // already hold the value to keep.
        string sql = updateAllSql(entity);
        sqlDB.ExecuteNonQuery(sql);
    }

    /// <summary>
    /// Sets one column of one row. Example: TARGET_PLAY_GAME_COUNT, key 1, val 120 runs Update
    /// D_History Set PlayGameCount = 120 Where Idx = 1;
    /// </summary>
    public void updateData(UPDATE_TARGET target,  int key, int val)
    {
        sqlDB = new SqliteDatabase("KKT.sqlite");
        if (sqlDB == null)
        {
            Debug.Log("not DB file! ");
            return;
        }

        string sql = updateSql(target, key, val);
        sqlDB.ExecuteNonQuery(sql);
    }

    /// <summary>
    /// SELECT文を格納している関数
    /// </summary>
    /// <param name="selectPatern"></param>
    /// <returns></returns>
    private string selectSql(SELECT_PATERN selectPatern,int A=0,int B=0,int C=0)
    {
        string ret = string.Empty;
        switch (selectPatern)
        {
            case SELECT_PATERN.D_HISTORY_SELECT_ALL:
                // Builds Select * from D_History Order By Idx; so rows come back in ascending key
                // order.
                ret = "Select *";
                ret += " from D_History";
                ret += " Order By Idx;";
                break;
            // Example: A = 2 gives Select * from D_History Where Idx = 2.
            case SELECT_PATERN.D_HISTORY_SELECT_BY_KEY:
                ret = "Select *";
                ret += " from D_History";
                ret += " Where Idx = ";
                ret += A;
                break;
        }
        return ret;
    }
    private string updateAllSql(DHistoryEntity entity)
    {
        string ret = string.Empty;
        ret = "Update D_History Set ";
        // The first assignment has no comma, and each later one starts with ", ".
        ret += (" PlayGameCount = " + entity.PlayGameCount);
        ret += (", TotalBonusCount = " + entity.TotalBonusCount);
        ret += (", TotalRegBonus = " + entity.TotalRegBonus);
        ret += (", TotalNBigBonus = " + entity.TotalNBigBonus);
        ret += (", TotalSBigBonus = " + entity.TotalSBigBonus);
        ret += (", MaxBonusCount = " + entity.MaxBonusCount);
        ret += (", MaxRegBonus = " + entity.MaxRegBonus);
        ret += (", MaxNBigBonus = " + entity.MaxNBigBonus);
        ret += (", MaxSBigBonus = " + entity.MaxSBigBonus);
        ret += (", MaxGetMedal = " + entity.MaxGetMedal);
        ret += (", TotalGetMedalCount = " + entity.TotalGetMedalCount);
        // Uses WHERE IDX in capitals; SQLite matches column names case-insensitively, so this
        // addresses the Idx column. Example: Idx 4 ends the statement with WHERE IDX = 4.
        ret += (" WHERE IDX = " + entity.Idx);
        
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
        // appended as decimal text.
        ret = "Update D_History Set ";
        switch (target)
        {
            // Rewrites the key column itself, so the row afterwards answers to Idx = val.
            case UPDATE_TARGET.TARGET_IDX:
                ret += DHistoryAccess.IDX;
                break;
            case UPDATE_TARGET.TARGET_PLAY_GAME_COUNT:
                ret += DHistoryAccess.PLAY_GAME_COUNT;
                break;
            case UPDATE_TARGET.TARGET_TOTAL_BONUS_COUNT:
                ret += DHistoryAccess.TOTAL_BONUS_COUNT;
                break;
            case UPDATE_TARGET.TARGET_TOTAL_REG_BONUS:
                ret += DHistoryAccess.TOTAL_REG_BONUS;
                break;
            case UPDATE_TARGET.TARGET_TOTAL_NBIG_BONUS:
                ret += DHistoryAccess.TOTAL_NBIG_BONUS;
                break;
            case UPDATE_TARGET.TARGET_TOTAL_SBIG_BONUS:
                ret += DHistoryAccess.TOTAL_SBIG_BONUS;
                break;
            case UPDATE_TARGET.TARGET_MAX_BONUS_COUNT:
                ret += DHistoryAccess.MAX_BONUS_COUNT;
                break;
            case UPDATE_TARGET.TARGET_MAX_REG_BONUS:
                ret += DHistoryAccess.MAX_REG_BONUS;
                break;
            case UPDATE_TARGET.TARGET_MAX_NBIG_BONUS:
                ret += DHistoryAccess.MAX_NBIG_BONUS;
                break;
            case UPDATE_TARGET.TARGET_MAX_SBIG_BONUS:
                ret += DHistoryAccess.MAX_SBIG_BONUS;
                break;
            case UPDATE_TARGET.TARGET_MAX_GET_MEDAL:
                ret += DHistoryAccess.MAX_GET_MEDAL;
                break;
            case UPDATE_TARGET.TARGET_TOTAL_GET_MEDAL_COUNT:
                ret += DHistoryAccess.TOTAL_GET_MEDAL_COUNT;
                break;
            default:
                break;
        }
        // Example: TARGET_MAX_GET_MEDAL, key 1, val 800 yields Update D_History Set MaxGetMedal =
        // 800 Where Idx = 1;
        ret += " = ";
        ret += val;
        ret += " Where Idx = ";
        ret += key;
        ret += ";";

        return ret;
    }
}
