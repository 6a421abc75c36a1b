/*
 * Provides a small in-memory table. DataTable holds column names and a list of DataRow
 * dictionaries keyed by those names, and AddRow builds each row by pairing values with columns in
 * order. SqliteException only carries a message.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


/// <summary>
/// データテーブル
/// </summary>
public class DataTable
{
    public DataTable()
    {
        this.Columns = new List<string>();      //列のリスト
        this.Rows = new List<DataRow>();        //行のリスト
    }

    /// <summary>
    /// 列のリスト
    /// </summary>
    public List<string> Columns
    {
        get;
        set;
    }

    /// <summary>
    /// 行のリスト
    /// </summary>
    public List<DataRow> Rows
    {
        get;
        set;
    }

    /// <summary>
    /// インデクサ：
    /// テーブルから指定レコードを行単位に取得
    /// </summary>
    /// <param name="row">行番号</param>
    /// <returns>行</returns>
    public DataRow this[int row]
    {
        get
        {
            // An index outside Rows throws ArgumentOutOfRangeException from the list.
            return this.Rows[row];
        }
    }

    /// <summary>
    /// 行を追加する
    /// </summary>
    /// <param name="values"></param>
    public void AddRow(object[] values)
    {
        //列数と、値の数が同じかをチェックする
        if (values.Length != this.Columns.Count)
        {
            // Values pair with columns by position, so the counts must match; for example, columns
            // id and name with values 1 and "a" give row["id"] = 1.
            throw new IndexOutOfRangeException("The number of values in the row must match the number of column");
        }

        //新しい行を作成する
        DataRow row = new DataRow();
        for (int i = 0; i < values.Length; i++)
        {
            // If two columns share a name, the later value replaces the earlier one in the same
            // row.
            row[this.Columns[i]] = values[i];
        }

        //行のリストに新しい行を追加する
        this.Rows.Add(row);
    }
}

/// <summary>
/// データ行
/// </summary>
public class DataRow : Dictionary<string, System.Object>
{
    public DataRow() : base() { }

    /// <summary>
    /// Hides Dictionary's indexer, so reading a missing column returns null instead of throwing,
    /// and writing either adds or replaces the entry.
    /// </summary>
    new public object this[string column]
    {
        get
        {
            if (this.ContainsKey(column))
            {
                return base[column];
            }
            return null;
        }

        set
        {
            if (this.ContainsKey(column))
            {
                base[column] = value;
            }
            else
            {
                base.Add(column, value);
            }
        }
    }
}

/// <summary>
/// カスタム例外
/// </summary>
public class SqliteException : System.Exception
{
    public SqliteException(string message) : base(message) { }
}
