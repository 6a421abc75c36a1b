/*
 * Counts the rows in the M_Service table of KKT.sqlite to confirm that the database opens and
 * answers a query. The count is returned as a one-element list of data values.
 */
using UnityEngine;
using Sqlite;
using System.Data;
using System.Collections.Generic;

public class DBAccess {

    public struct data{
        public int dbVersion;
    };

    void Start() {

    }

    void Update() {

    }

    /// <summary>
    /// DB修正後の動作確認用
    /// </summary>
    public List<data> accessTest() {
        SqliteDatabase sqlDB = new SqliteDatabase("KKT.sqlite");
        if (sqlDB == null) {
            Debug.Log("not DB file! ");
            return null;
        }

        string query = "select count(*) as cntA from M_Service";
        DataTable dt = sqlDB.ExecuteQuery(query);
        Debug.Log("クエリ発行");
        List<data> result = new List<data>();
        foreach (DataRow row in dt.Rows) {
            data x;
            x = new data();
            // The M_Service row count is stored in dbVersion.
            x.dbVersion = (int)row["cntA"];
            result.Add(x);
        }
        return result;

    }
}
