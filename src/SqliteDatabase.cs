/*
 * Opens KKT.sqlite in Application.persistentDataPath, creating it from StreamingAssets/KKT.sql
 * when the file is missing, and runs the access classes' SQL on it. Rows come back in the
 * DataTable of SqliteData.cs with INTEGER as int, TEXT as string and NULL as null, and failures
 * come out as SqliteException.
 */
using System.IO;
using UnityEngine;

namespace Sqlite { }

/// <summary>
/// SQLiteデータベース
/// </summary>
public class SqliteDatabase
{
    private const string SCHEMA_FILE_NM = "KKT.sql";   // 初期データのスクリプト

    private string _connectionString;

    public SqliteDatabase(string dbName)
    {
        string path = Path.Combine(Application.persistentDataPath, dbName);
        _connectionString = "Data Source=" + path + ";Pooling=False";

        // DBファイルが無ければスクリプトから作成する
        if (!File.Exists(path))
        {
            string script = File.ReadAllText(Path.Combine(Application.streamingAssetsPath, SCHEMA_FILE_NM));
            ExecuteNonQuery(script);
        }
    }

    /// <summary>
    /// 検索クエリを実行し、結果をテーブルで返す
    /// </summary>
    public DataTable ExecuteQuery(string query)
    {
        DataTable dataTable = new DataTable();
        try
        {
            using (var connection = new Microsoft.Data.Sqlite.SqliteConnection(_connectionString))
            {
                connection.Open();
                var command = connection.CreateCommand();
                command.CommandText = query;
                using (var reader = command.ExecuteReader())
                {
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        dataTable.Columns.Add(reader.GetName(i));
                    }
                    while (reader.Read())
                    {
                        object[] values = new object[reader.FieldCount];
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            values[i] = getValue(reader.GetValue(i));
                        }
                        dataTable.AddRow(values);
                    }
                }
            }
        }
        catch (Microsoft.Data.Sqlite.SqliteException e)
        {
            throw new SqliteException(e.Message);
        }
        return dataTable;
    }

    /// <summary>
    /// 更新クエリを実行する
    /// </summary>
    public void ExecuteNonQuery(string query)
    {
        try
        {
            using (var connection = new Microsoft.Data.Sqlite.SqliteConnection(_connectionString))
            {
                connection.Open();
                var command = connection.CreateCommand();
                command.CommandText = query;
                command.ExecuteNonQuery();
            }
        }
        catch (Microsoft.Data.Sqlite.SqliteException e)
        {
            throw new SqliteException(e.Message);
        }
    }

    // INTEGERはint、NULLはnullで返す
    private object getValue(object value)
    {
        if (value is long)
        {
            return (int)(long)value;
        }
        if (value is System.DBNull)
        {
            return null;
        }
        return value;
    }
}
