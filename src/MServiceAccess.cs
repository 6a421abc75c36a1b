/*
 * Reads and updates rows of M_Service in KKT.sqlite, where a row is identified by the pair
 * ServiceNo and ServiceSubNo. selectData asks selectSql for the query text, runs it and maps every
 * result row to a new MServiceEntity; updateData has updateSql write one integer column for a
 * single key pair. Both data methods open the database anew and keep it in sqlDB. Unlike the other
 * patterns, M_SERVICE_SELECT_BY_IDX numbers the services of one rank and picks one by its
 * position.
 */
using System.Collections.Generic;
using System.Data;
using UnityEngine;

/*
 * @file: MServiceAccess.cs
 * @brief: サービスDBのデータ操作
 */
public class MServiceAccess
{
	// テーブル操作パターン
	public enum SELECT_PATERN
	{
		M_SERVICE_SELECT_ALL = 0,
		M_SERVICE_SELECT_BY_KEY,
		M_SERVICE_SELECT_BY_RANK,
		M_SERVICE_SELECT_BY_TYPE,
		M_SERVICE_SELECT_BY_SUB_TYPE,
		M_SERVICE_SELECT_BY_IDX
	}

	public enum UPDATE_TARGET
	{
		TARGET_SERVICE_NO = 0,
		TARGET_SERVICE_SUB_NO,
		TARGET_SERVICE_IMG_NM,
		TARGET_SERVICE_RANK,
		TARGET_SERVICE_TYPE,
		TARGET_SERVICE_SUB_TYPE,
		TARGET_SERVICE_VALUE,
		TARGET_SERVICE_PRICE,
		TARGET_OPEN_FLG
	}

	/// <summary>
	/// Explicit integers 1 to 19 give each service kind a fixed number independent of member order.
	/// </summary>
	public enum TYPE
	{
		PLUS_MEDAL_CARD					= 1,
		PLUS_GAME_COUNT					= 2,
		CLOSE_SETTEI					= 3,
		DISP_SLUMP						= 4,
		DISP_MEDAL_DIFF					= 5,
		DISP_BONUS_KOYAKU_COUNT			= 6,
		OPEN_SETTEI_IN_GAME				= 7,
		OPEN_SETTEI_IN_SEISAN			= 8,
		CHANGE_CONVERSION_RATE			= 9, 
		PLUS_REG						= 10,
		PLUS_BIG						= 11,
		AUTO_PLAY						= 12,
		TYPE_BONUS_AUTO_PLAY			= 13,
		TYPE_AUTO_PLAY_SPEED_UP			= 14,
		TYPE_HIGH_MODE_START			= 15,
		TYPE_BONUS_QUICK				= 16,
		TYPE_KAISEKI_OPEN				= 17,
		TYPE_URA_MODE					= 18,
		TYPE_AD_HIDDEN					= 19,
	}

	// フィールド見出し
	const string SERVICE_NO				= ("ServiceNo");
	const string SERVICE_SUB_NO			= ("ServiceSubNo");
	const string SERVICE_IMG_NM			= ("ServiceImgNm");
	const string SERVICE_RANK			= ("ServiceRank");
	const string SERVICE_TYPE			= ("ServiceType");
	const string SERVICE_SUB_TYPE		= ("ServiceSubType");
	const string SERVICE_VALUE			= ("ServiceValue");
	const string SERVICE_PRICE			= ("ServicePrice");
	const string OPEN_FLG				= ("OpenFlg");
	/// <summary>
	/// ServiceNm and ServiceComment are read in selectData but have no UPDATE_TARGET member, so
	/// updateData cannot change them.
	/// </summary>
	const string SERVICE_NM				= ("ServiceNm");
	const string SERVICE_COMMENT		= ("ServiceComment");

	private SqliteDatabase sqlDB;
	public MServiceAccess(){
	}
	void Start()
	{

	}
	
	void Update()
	{

	}

	/// <summary>
	/// Returns entities in query order; an empty result gives an empty list, and null is returned
	/// only from the failed-open branch. Every cast unboxes exactly, so a column holding another
	/// type or DBNull throws InvalidCastException.
	/// </summary>
	public List<MServiceEntity> selectData(SELECT_PATERN selectPatern, int A = 0, int B = 0, int C = 0)
	{
		sqlDB = new SqliteDatabase( "KKT.sqlite" );	// DBを開く

		if(sqlDB == null){
			Debug.Log("not DB file! ");
			return null;
		}

		// SQLコマンドを実行して結果を取得
		string sqlCommand = selectSql(selectPatern, A, B, C);
		DataTable dt = sqlDB.ExecuteQuery( sqlCommand );

		List<MServiceEntity> mServiceList = new List<MServiceEntity>();

		//取得したデータを順に処理
		foreach( DataRow row in dt.Rows )
		{
			MServiceEntity mServiceEntity = new MServiceEntity();
			mServiceEntity.ServiceNo			= (int)row[SERVICE_NO];
			mServiceEntity.ServiceSubNo			= (int)row[SERVICE_SUB_NO];
			mServiceEntity.ServiceImgNm			= (string)row[SERVICE_IMG_NM];
			mServiceEntity.ServiceRank			= (int)row[SERVICE_RANK];
			mServiceEntity.ServiceType			= (int)row[SERVICE_TYPE];
			mServiceEntity.ServiceSubType		= (int)row[SERVICE_SUB_TYPE];
			mServiceEntity.ServiceValue			= (int)row[SERVICE_VALUE];
			mServiceEntity.ServicePrice			= (int)row[SERVICE_PRICE];
			mServiceEntity.OpenFlg				= (int)row[OPEN_FLG];
			mServiceEntity.ServiceNm			= (string)row[SERVICE_NM];
			mServiceEntity.ServiceComment		= (string)row[SERVICE_COMMENT];
        
            mServiceList.Add(mServiceEntity);
		}

        return mServiceList;
	}

	/// <summary>
	/// key1 is matched against ServiceNo and key2 against ServiceSubNo, and both must match for the
	/// row to change. Example: TARGET_OPEN_FLG, 3, 1, 1 gives Update M_Service Set OpenFlg = 1
	/// Where ServiceNo = 3 And ServiceSubNo = 1;
	/// </summary>
	public void updateData(UPDATE_TARGET target, int key1, int key2, int val)
	{
		sqlDB = new SqliteDatabase( "KKT.sqlite" );	// DBを開く

		if(sqlDB == null){
			Debug.Log("not DB file! ");
			return;
		}
		string sqlCommand = updateSql(target, key1, key2, val);
		sqlDB.ExecuteNonQuery( sqlCommand );
	}

	private string selectSql(SELECT_PATERN selectPatern, int A = 0, int B = 0, int C = 0)
	{
		// SQLコマンド
		string sqlCommand = string.Empty;
		// selectする内容
		switch(selectPatern){
		case SELECT_PATERN.M_SERVICE_SELECT_ALL:
			sqlCommand = "Select *";
			sqlCommand += " from M_Service";
			sqlCommand += " Order By ServiceNo, ServiceSubNo;";
			break;
		// Needs both halves of the key: A for ServiceNo and B for ServiceSubNo.
		case SELECT_PATERN.M_SERVICE_SELECT_BY_KEY:
			sqlCommand = "Select *";
			sqlCommand += " from M_Service";
			sqlCommand += " Where ServiceNo = ";
			sqlCommand += A;
			sqlCommand += " And ServiceSubNo = ";
			sqlCommand += B;
			sqlCommand += " Order By ServiceNo, ServiceSubNo;";
			break;
		case SELECT_PATERN.M_SERVICE_SELECT_BY_RANK:
			sqlCommand = "Select *";
			sqlCommand += " from M_Service";
			sqlCommand += " Where ServiceRank = ";
			sqlCommand += A;
			sqlCommand += " Order By ServiceNo, ServiceSubNo;";
			break;
		case SELECT_PATERN.M_SERVICE_SELECT_BY_TYPE:
			sqlCommand = "Select *";
			sqlCommand += " from M_Service";
			sqlCommand += " Where ServiceType = ";
			sqlCommand += A;
			sqlCommand += " Order By ServiceNo, ServiceSubNo;";
			break;
		case SELECT_PATERN.M_SERVICE_SELECT_BY_SUB_TYPE:
			sqlCommand = "Select *";
			sqlCommand += " from M_Service";
			sqlCommand += " Where ServiceType = ";
			sqlCommand += A;
			sqlCommand += " And ServiceSubType = ";
			sqlCommand += B;
			sqlCommand += " Order By ServiceNo, ServiceSubNo;";
			break;
		// The unqualified ServiceRank in the subquery binds to ms1, so it counts rank-A rows whose
		// ServiceNo is below the current row's, and adding 1 makes a 1-based position Idx; the
		// outer Where keeps rank A and the row whose Idx equals B. Example: rank-A rows with
		// ServiceNo 2, 5, 9 get Idx 1, 2, 3, so B = 2 selects ServiceNo 5. Rows are counted rather
		// than distinct numbers, so two sub rows under ServiceNo 2 would put ServiceNo 5 at Idx 3.
		case SELECT_PATERN.M_SERVICE_SELECT_BY_IDX:
			sqlCommand = "Select *,";
			sqlCommand += " (SELECT Count(*) FROM M_Service as ms1";
			sqlCommand += " WHERE ms1.ServiceNo < ms.ServiceNo";
			sqlCommand += " AND ServiceRank = ";
			sqlCommand += A;
			sqlCommand += " ) + 1 as Idx";
			sqlCommand += " FROM M_Service ms";
			sqlCommand += " WHERE ServiceRank = ";
			sqlCommand += A;
			sqlCommand += " AND Idx = ";
			sqlCommand += B;
			break;
		default:
			break;
		}
        return sqlCommand;
	}
	
	/// <summary>
	/// Only the column name depends on target; the value and both keys are appended as integers in
	/// the same way for every target.
	/// </summary>
	private string updateSql(UPDATE_TARGET target, int key1, int key2, int val)
	{
		// SQLコマンド
		string sqlCommand = string.Empty;
		
		sqlCommand = "Update M_Service Set ";
		switch(target){
		case UPDATE_TARGET.TARGET_SERVICE_NO:
			sqlCommand += SERVICE_NO;
			break;
		case UPDATE_TARGET.TARGET_SERVICE_SUB_NO:
			sqlCommand += SERVICE_SUB_NO;
			break;
		case UPDATE_TARGET.TARGET_SERVICE_IMG_NM:
			sqlCommand += SERVICE_IMG_NM;
			break;
		case UPDATE_TARGET.TARGET_SERVICE_RANK:
			sqlCommand += SERVICE_RANK;
			break;
		case UPDATE_TARGET.TARGET_SERVICE_TYPE:
			sqlCommand += SERVICE_TYPE;
			break;
		case UPDATE_TARGET.TARGET_SERVICE_SUB_TYPE:
			sqlCommand += SERVICE_SUB_TYPE;
			break;
		case UPDATE_TARGET.TARGET_SERVICE_VALUE:
			sqlCommand += SERVICE_VALUE;
			break;
		case UPDATE_TARGET.TARGET_SERVICE_PRICE:
			sqlCommand += SERVICE_PRICE;
			break;
		case UPDATE_TARGET.TARGET_OPEN_FLG:
			sqlCommand += OPEN_FLG;
			break;
		default:
			break;
		}
		sqlCommand += " = ";
		sqlCommand += val;
		sqlCommand += " Where ServiceNo = ";
		sqlCommand += key1;
		sqlCommand += " And ServiceSubNo = ";
		sqlCommand += key2;
		sqlCommand += ";";
        
        return sqlCommand;
	}
}
