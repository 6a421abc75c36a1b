/*
 * Reads and writes achievement completion records in the D_Achievement table of KKT.sqlite. Each
 * record is keyed by AchievementNo and holds a completion year, month, day, hour, minute and
 * second. Every public method creates its own SqliteDatabase in the shared sqlDB field, builds an
 * SQL string with one of the private builders and runs it. selectData maps the returned rows to
 * DAchievementEntity objects. insertData calls checkDataExist first, so it adds a row only when
 * that AchievementNo is not already stored.
 */
using UnityEngine;
using Sqlite;
using System.Data;
using System.Collections.Generic;

/// <summary>
/// 獲得実績データ参照クラス
/// </summary>
public class DAchievementAccess {

    /// <summary>
    /// Replaced on every public call, so it only holds the connection from the most recent call.
    /// </summary>
    private SqliteDatabase sqlDB;

    // 獲得実績データ
    public enum SELECT_PATERN {
        /// <summary>
        /// Returns every row, ordered by AchievementNo.
        /// </summary>
        D_ACHIEVEMENT_SELECT_ALL = 0,    // 全件取得
        /// <summary>
        /// Matches only rows whose AchievementNo equals the A argument of selectData.
        /// </summary>
        D_ACHIEVEMENT_SELECT_BY_KEY = 1      // キー指定取得
    };

    // 更新予定項目
    public enum UPDATE_TARGET {
        /// <summary>
        /// Each value selects one column for updateSql to set; the order here has no effect on the
        /// SQL.
        /// </summary>
        TARGET_ACHIEVEMENT_NO,
        TARGET_COMPLETE_YEAR,
        TARGET_COMPLETE_MONTH,
        TARGET_COMPLETE_DAY,
        TARGET_COMPLETE_HOUR,
        TARGET_COMPLETE_MINUTE,
        TARGET_COMPLETE_SEC
    };

    // カラム名
    private const string ACHIEVEMENT_NO = "AchievementNo";
    /// <summary>
    /// These column names serve both as keys when reading DataRow values and as column names in the
    /// update SQL, so they must match the table exactly.
    /// </summary>
    private const string COMPLETE_YEAR = "CompleteYear";
    private const string COMPLETE_MONTH = "CompleteMonth";
    private const string COMPLETE_DAY = "CompleteDay";
    private const string COMPLETE_HOUR = "CompleteHour";
    private const string COMPLETE_MINUTE = "CompleteMinute";
    private const string COMPLETE_SEC = "CompleteSec";

    void Start() {

    }

    void Update() {

    }

    /// <summary>
    /// レコードの選択
    /// </summary>
    public List<DAchievementEntity> selectData(DAchievementAccess.SELECT_PATERN selectPatern, int A = 0, int B = 0, int C = 0) {

        // Creates a fresh database object on every call instead of reusing one from an earlier
        // call.
        sqlDB = new SqliteDatabase("KKT.sqlite");
        if (sqlDB == null) {
            Debug.Log("not DB file! ");
            return null;
        }

        // クエリ作成
        string query = selectSql(selectPatern, A, B, C);
        // Only the A argument is used by the query; B and C are passed through but no branch in
        // selectSql reads them.
        DataTable dt = sqlDB.ExecuteQuery(query);

        // 検索結果をリストに入れる
        List<DAchievementEntity> resultList = new List<DAchievementEntity>();
        // Each column is cast straight to int, so every one of the seven columns must come back as
        // an integer value. An empty result gives an empty list, not null.
        foreach (DataRow row in dt.Rows) {
            DAchievementEntity entity = new DAchievementEntity();
            entity.AchievementNo = (int)row[ACHIEVEMENT_NO];
            entity.CompleteYear = (int)row[COMPLETE_YEAR];
            entity.CompleteMonth = (int)row[COMPLETE_MONTH];
            entity.CompleteDay = (int)row[COMPLETE_DAY];
            entity.CompleteHour = (int)row[COMPLETE_HOUR];
            entity.CompleteMinute = (int)row[COMPLETE_MINUTE];
            entity.CompleteSec = (int)row[COMPLETE_SEC];
            resultList.Add(entity);
        }
        
        return resultList;
    }

    // キー存在チェック
    public bool checkDataExist(int keyVal) {
        bool result = false;
        sqlDB = new SqliteDatabase("KKT.sqlite");
        if (sqlDB == null) {
            Debug.Log("not DB file! ");
            return false;
        }

        // クエリ作成
        string query = string.Empty;
        // count(*) returns exactly one row, so the loop below runs once. For example, an existing
        // key 7 gives cnt = 1 and the method returns true.
        query = "Select count(*) as cnt From D_Achievement Where " +
            "AchievementNo = " + keyVal + ";";

        DataTable dt = sqlDB.ExecuteQuery(query);

        // 検索結果を判定する
        foreach (DataRow row in dt.Rows) {
            // If no rows come back, result keeps its initial false.
            if ((int)row["cnt"] > 0) {
                result = true;
            } else {
                result = false;
            }
        }

        return result;
    }

    /// <summary>
    /// レコードの更新
    /// </summary>
    public void updateData(DAchievementAccess.UPDATE_TARGET target, int key, int val) {
        sqlDB = new SqliteDatabase("KKT.sqlite");
        if (sqlDB == null) {
            Debug.Log("not DB file! ");
            return;
        }

        // クエリ作成
        string query = updateSql(target, key, val);
        sqlDB.ExecuteNonQuery(query);
    }

    /// <summary>
    /// Insert処理
    /// </summary>
    public void insertData(DAchievementEntity entity) {

        // A duplicate AchievementNo is skipped with only a log message. The existing row is left
        // unchanged, so changing a stored record needs updateData.
        if (checkDataExist(entity.AchievementNo)) {
            Debug.Log("データが存在するためInsert処理を行いませんでした");
            return;
        }

        sqlDB = new SqliteDatabase("KKT.sqlite");
        if (sqlDB == null) {
            Debug.Log("not DB file! ");
            return;
        }

        // クエリ作成
        string query = insertSql(entity);
        sqlDB.ExecuteNonQuery(query);
    }

    /// <summary>
    /// 全レコード削除
    /// </summary>
    public void deleteDataAll() {
        // Removes every achievement row unconditionally; there is no key filter.
        sqlDB = new SqliteDatabase("KKT.sqlite");
        if (sqlDB == null) {
            Debug.Log("not DB file! ");
            return;
        }

        // クエリ作成
        string query = "Delete From D_Achievement";

        sqlDB.ExecuteNonQuery(query);
    }

    #region クエリ作成

    /// <summary>
    /// クエリの作成
    /// </summary>
    /// <param name="selectPatern">選択クエリの種類</param>
    /// <param name="A, B, C">値のパターン　SQL生成で使う任意の値</param>
    private string selectSql(DAchievementAccess.SELECT_PATERN selectPatern, int A = 0, int B = 0, int C = 0) {
        string sql = string.Empty;

        switch (selectPatern) {
            // 獲得実績データ：全件取得
            case DAchievementAccess.SELECT_PATERN.D_ACHIEVEMENT_SELECT_ALL:
                // Example for SELECT_ALL: "Select * from D_Achievement Order By AchievementNo;".
                sql = "Select *";
                sql += " from D_Achievement";
                sql += " Order By AchievementNo;";
                break;

            // 獲得実績データ：キー指定取得
            case DAchievementAccess.SELECT_PATERN.D_ACHIEVEMENT_SELECT_BY_KEY:
                sql = "Select *";
                sql += " from D_Achievement";
                sql += " Where AchievementNo = ";
                // Example for SELECT_BY_KEY with A = 5: "Select * from D_Achievement Where
                // AchievementNo = 5".
                sql += A;
                break;
        }

        return sql;
    }

    /// <summary>
    /// 対象データの更新
    /// </summary>
    private string updateSql(DAchievementAccess.UPDATE_TARGET target, int key, int val) {
        string sql = string.Empty;
        sql = "Update D_Achievement Set ";

        // The chosen column name is placed between "Set " and " = val", so only one column changes
        // per call.
        switch (target) {
            case DAchievementAccess.UPDATE_TARGET.TARGET_ACHIEVEMENT_NO:
                sql += ACHIEVEMENT_NO;
                break;
            case DAchievementAccess.UPDATE_TARGET.TARGET_COMPLETE_YEAR:
                sql += COMPLETE_YEAR;
                break;
            case DAchievementAccess.UPDATE_TARGET.TARGET_COMPLETE_MONTH:
                sql += COMPLETE_MONTH;
                break;
            case DAchievementAccess.UPDATE_TARGET.TARGET_COMPLETE_DAY:
                sql += COMPLETE_DAY;
                break;
            case DAchievementAccess.UPDATE_TARGET.TARGET_COMPLETE_HOUR:
                sql += COMPLETE_HOUR;
                break;
            case DAchievementAccess.UPDATE_TARGET.TARGET_COMPLETE_MINUTE:
                sql += COMPLETE_MINUTE;
                break;
            case DAchievementAccess.UPDATE_TARGET.TARGET_COMPLETE_SEC:
                sql += COMPLETE_SEC;
                break;
        }

        sql += " = ";
        sql += val;
        sql += " Where AchievementNo = ";
        // The key restricts the update to the single row with that AchievementNo.
        sql += key;
        sql += ";";

        return sql;
    }

    /// <summary>
    /// Insert文の作成
    /// </summary>
    private string insertSql(DAchievementEntity entity) {
        string sql = string.Empty;

        sql += "Insert Into D_Achievement(";
        // The value order below must match this column list one for one.
        sql += "AchievementNo, CompleteYear, CompleteMonth, CompleteDay, CompleteHour, CompleteMinute, CompleteSec";

        sql += ")Values(";
        sql += entity.AchievementNo;
        sql += "," + entity.CompleteYear;
        sql += "," + entity.CompleteMonth;
        sql += "," + entity.CompleteDay;
        sql += "," + entity.CompleteHour;
        sql += "," + entity.CompleteMinute;
        sql += "," + entity.CompleteSec;
        sql += ");";
        return sql;
    }
    #endregion

}
