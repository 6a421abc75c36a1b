/*
 * Reads and updates rows of M_Stop in KKT.sqlite, keyed by MainNo and SubNo, each row holding
 * three integers Stop1st, Stop2nd and Stop3rd. selectData has selectSql build the query, runs it
 * and maps each row to a new MStopEntity; updateData has updateSql set one column for a single
 * MainNo and SubNo pair. Both open the database afresh and store it in sqlDB.
 */
using System.Collections.Generic;
using System.Data;
using UnityEngine;

/*
 * @file: MStopAccess.cs
 * @brief: 停止コマンドDBのデータ操作
 */
public class MStopAccess
{
	// テーブル操作パターン
	public enum SELECT_PATERN
	{
		M_STOP_SELECT_ALL = 0,
		/// <summary>
		/// M_STOP_SELECT_MAIN returns every SubNo row under the MainNo given as A;
		/// M_STOP_SELECT_BY_KEY narrows that to one row, using B as SubNo.
		/// </summary>
		M_STOP_SELECT_MAIN,
		M_STOP_SELECT_BY_KEY,
	}

	public enum UPDATE_TARGET
	{
		TARGET_MAIN_NO = 0,
		TARGET_SUB_NO,
		TARGET_STOP_1ST,
		TARGET_STOP_2ND,
		TARGET_STOP_3RD
	}

	// フィールド見出し
	const string MAIN_NO			= ("MainNo");
	const string SUB_NO				= ("SubNo");
	const string STOP_1ST			= ("Stop1st");
	const string STOP_2ND			= ("Stop2nd");
	const string STOP_3RD			= ("Stop3rd");

	private SqliteDatabase sqlDB;
	public MStopAccess(){
	}
	void Start()
	{

	}
	
	void Update()
	{

	}

	/// <summary>
	/// Returns rows in query order, or an empty list when nothing matches; each cast throws
	/// InvalidCastException unless the column value is a boxed int.
	/// </summary>
	public List<MStopEntity> selectData(SELECT_PATERN selectPatern, int A = 0, int B = 0, int C = 0)
	{
		sqlDB = new SqliteDatabase( "KKT.sqlite" );	// DBを開く

		if(sqlDB == null){
			Debug.Log("not DB file! ");
			return null;
		}

		// SQLコマンドを実行して結果を取得
		string sqlCommand = selectSql(selectPatern, A, B, C);
		DataTable dt = sqlDB.ExecuteQuery( sqlCommand );

		List<MStopEntity> mStopList = new List<MStopEntity>();

		//取得したデータを順に処理
		foreach( DataRow row in dt.Rows )
		{
			MStopEntity mStopEntity = new MStopEntity();
			mStopEntity.MainNo		= (int)row[MAIN_NO];
			mStopEntity.SubNo		= (int)row[SUB_NO];
			mStopEntity.Stop1st		= (int)row[STOP_1ST];
			mStopEntity.Stop2nd		= (int)row[STOP_2ND];
			mStopEntity.Stop3rd		= (int)row[STOP_3RD];

			mStopList.Add(mStopEntity);
		}

		return mStopList;
	}

	public void updateData(UPDATE_TARGET target, int key1, int key2, int val)
	{
		sqlDB = new SqliteDatabase( "KKT.sqlite" );	// DBを開く

		if(sqlDB == null){
			Debug.Log("not DB file! ");
			return;
		}

		// SQLコマンドを実行
		string sqlCommand = updateSql(target, key1, key2, val);

		sqlDB.ExecuteNonQuery( sqlCommand );
	}

	private string selectSql(SELECT_PATERN selectPatern, int A = 0, int B = 0, int C = 0)
	{
		// SQLコマンド
		string sqlCommand = string.Empty;
		
		// selectする内容
		switch(selectPatern){
		case SELECT_PATERN.M_STOP_SELECT_ALL:
			sqlCommand = "Select *";
			sqlCommand += " from M_Stop";
			sqlCommand += " Order By MainNo, SubNo;";
			break;
		// No Order By here, so the SubNo rows come back in an order SQL leaves unspecified, unlike
		// the ALL pattern.
		case SELECT_PATERN.M_STOP_SELECT_MAIN:
			sqlCommand = "Select *";
			sqlCommand += " from M_Stop";
			sqlCommand += " Where MainNo = ";
			sqlCommand += A;
			break;
		case SELECT_PATERN.M_STOP_SELECT_BY_KEY:
			sqlCommand = "Select *";
			sqlCommand += " from M_Stop";
			sqlCommand += " Where MainNo = ";
			sqlCommand += A;
			sqlCommand += " And SubNo = ";
			sqlCommand += B;
			break;
		default:
			break;
		}
        
        return sqlCommand;
	}
	
	/// <summary>
	/// Example: TARGET_STOP_2ND, key1 1, key2 4, val 7 yields Update M_Stop Set Stop2nd = 7 Where
	/// MainNo = 1 And SubNo = 4;
	/// </summary>
	private string updateSql(UPDATE_TARGET target, int key1, int key2, int val)
	{
		// SQLコマンド
		string sqlCommand = string.Empty;
		
		sqlCommand = "Update M_Stop Set ";
		switch(target){
		case UPDATE_TARGET.TARGET_MAIN_NO:
			sqlCommand += MAIN_NO;
			break;
		case UPDATE_TARGET.TARGET_SUB_NO:
			sqlCommand += SUB_NO;
			break;
		case UPDATE_TARGET.TARGET_STOP_1ST:
			sqlCommand += STOP_1ST;
			break;
		case UPDATE_TARGET.TARGET_STOP_2ND:
			sqlCommand += STOP_2ND;
			break;
		case UPDATE_TARGET.TARGET_STOP_3RD:
			sqlCommand += STOP_3RD;
			break;
		default:
			break;
		}
		sqlCommand += " = ";
		sqlCommand += val;
		sqlCommand += " Where MainNo = ";
		sqlCommand += key1;
		sqlCommand += " And SubNo = ";
		sqlCommand += key2;
		sqlCommand += ";";
        
        return sqlCommand;
	}
}
