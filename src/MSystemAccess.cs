/*
 * Reads and updates the M_System table in KKT.sqlite, using DbVersion as the row key for both
 * filtered reads and updates. selectData runs the query selectSql builds and maps each row to a
 * new MSystemEntity; updateData writes one integer setting, picked through UPDATE_TARGET, on the
 * row whose DbVersion equals key. Each data call opens the database anew and keeps it in sqlDB.
 */
using System.Collections.Generic;
using System.Data;
using UnityEngine;

/*
 * @file: MSystemAccess.cs
 * @brief: システムDBのデータ操作
 */
public class MSystemAccess
{
	// テーブル操作パターン
	public enum SELECT_PATERN
	{
		M_SYSTEM_SELECT_ALL = 0,
		M_SYSTEM_SELECT_BY_KEY,
	}

	/// <summary>
	/// Every member maps to one M_System column in updateSql, including TARGET_DB_VERSION, which
	/// rewrites the key column itself.
	/// </summary>
	public enum UPDATE_TARGET
	{
		TARGET_DB_VERSION = 0,
		TARGET_GAME_START,
		TARGET_TWITTER_FLG,
		TARGET_REVIEW_FLG,
		TARGET_AD_HIDDEN_FLG,
		TARGET_SOUND_FLG,
		TARGET_TUTORIAL_COMPLETE,
		TARGET_SETTEI_SETTING,
		TARGET_MAX_MEDAL_CARD,
		TARGET_LIMIT_GAME_COUNT
	}

	// フィールド見出し
	const string DB_VERSION				= "DbVersion";
	const string GAME_START				= "GameStart";
	const string TWITTER_FLG			= "TwitterFlg";
	const string REVIEW_FLG				= "ReviewFlg";
	const string AD_HIDDEN_FLG			= "AdHiddenFlg";
	const string SOUND_FLG				= "SoundFlg";
	const string TUTORIAL_COMPLETE		= "TutorialComplete";
	const string SETTEI_SETTING			= "SetteiSetting";
	const string MAX_MEDAL_CARD			= "MaxMedalCard";
	const string LIMIT_GAME_COUNT		= "LimitGameCount";

	private SqliteDatabase sqlDB;
	public MSystemAccess(){
	}
	void Start()
	{

	}
	
	void Update()
	{

	}

	/// <summary>
	/// Returns rows in query order, or an empty list if none match; the casts unbox exactly, so
	/// each column must hold an int, not DBNull or a wider integer type.
	/// </summary>
	public List<MSystemEntity> selectData(SELECT_PATERN selectPatern, int A = 0, int B = 0, int C = 0)
	{
		sqlDB = new SqliteDatabase( "KKT.sqlite" );	// DBを開く

		if(sqlDB == null){
			Debug.Log("not DB file! ");
			return null;
		}

		// SQLコマンドを実行して結果を取得
		string sqlCommand = selectSql(selectPatern, A, B, C);
		DataTable dt = sqlDB.ExecuteQuery( sqlCommand );

		List<MSystemEntity> mSystemList = new List<MSystemEntity>();

		//取得したデータを順に処理
		foreach( DataRow row in dt.Rows )
		{
			MSystemEntity mSystemEntity = new MSystemEntity();
			mSystemEntity.DbVersion			= (int)row[DB_VERSION];
			mSystemEntity.GameStart			= (int)row[GAME_START];
			mSystemEntity.TwitterFlg		= (int)row[TWITTER_FLG];
			mSystemEntity.ReviewFlg			= (int)row[REVIEW_FLG];
			mSystemEntity.AdHiddenFlg		= (int)row[AD_HIDDEN_FLG];
			mSystemEntity.SoundFlg			= (int)row[SOUND_FLG];
			mSystemEntity.TutrorialComplete	= (int)row[TUTORIAL_COMPLETE];
			mSystemEntity.SetteiSetting		= (int)row[SETTEI_SETTING];
			mSystemEntity.MaxMedalCard		= (int)row[MAX_MEDAL_CARD];
			mSystemEntity.LimitGameCount	= (int)row[LIMIT_GAME_COUNT];
        
			mSystemList.Add(mSystemEntity);
		}

		return mSystemList;
	}

	/// <summary>
	/// key selects the row by DbVersion and val is written as an integer. Example:
	/// TARGET_SOUND_FLG, key 1, val 0 gives Update M_System Set SoundFlg = 0 Where DbVersion = 1;
	/// </summary>
	public void updateData(UPDATE_TARGET target, int key, int val)
	{
		sqlDB = new SqliteDatabase( "KKT.sqlite" );	// DBを開く

		if(sqlDB == null){
			Debug.Log("not DB file! ");
			return;
		}

		// SQLコマンドを実行
		string sqlCommand = updateSql(target, key, val);

		sqlDB.ExecuteNonQuery( sqlCommand );
	}

	private string selectSql(SELECT_PATERN selectPatern, int A = 0, int B = 0, int C = 0)
	{
		// SQLコマンド
		string sqlCommand = string.Empty;
		
		// selectする内容
		switch(selectPatern){
		// Reads the whole table with no filter or ordering.
		case SELECT_PATERN.M_SYSTEM_SELECT_ALL:
			sqlCommand = "Select *";
			sqlCommand += " from M_System";
			break;
		// Example: A = 3 gives Select * from M_System Where DbVersion = 3
		case SELECT_PATERN.M_SYSTEM_SELECT_BY_KEY:
			sqlCommand = "Select *";
			sqlCommand += " from M_System";
			sqlCommand += " Where DbVersion = ";
			sqlCommand += A;
			break;
		default:
			break;
		}
        
        return sqlCommand;
	}
	
	private string updateSql(UPDATE_TARGET target, int key, int val)
	{
		// SQLコマンド
		string sqlCommand = string.Empty;
		
		sqlCommand = "Update M_System Set ";
		switch(target){
		// After a TARGET_DB_VERSION update, later calls must pass the new value as key, since
		// every filtered statement here matches on DbVersion.
		case UPDATE_TARGET.TARGET_DB_VERSION:
			sqlCommand += DB_VERSION;
			break;
		case UPDATE_TARGET.TARGET_GAME_START:
			sqlCommand += GAME_START;
			break;
		case UPDATE_TARGET.TARGET_TWITTER_FLG:
			sqlCommand += TWITTER_FLG;
			break;
		case UPDATE_TARGET.TARGET_REVIEW_FLG:
			sqlCommand += REVIEW_FLG;
			break;
		case UPDATE_TARGET.TARGET_AD_HIDDEN_FLG:
			sqlCommand += AD_HIDDEN_FLG;
			break;
		case UPDATE_TARGET.TARGET_SOUND_FLG:
			sqlCommand += SOUND_FLG;
			break;
		case UPDATE_TARGET.TARGET_TUTORIAL_COMPLETE:
			sqlCommand += TUTORIAL_COMPLETE;
			break;
		case UPDATE_TARGET.TARGET_SETTEI_SETTING:
			sqlCommand += SETTEI_SETTING;
			break;
		case UPDATE_TARGET.TARGET_MAX_MEDAL_CARD:
			sqlCommand += MAX_MEDAL_CARD;
			break;
		case UPDATE_TARGET.TARGET_LIMIT_GAME_COUNT:
			sqlCommand += LIMIT_GAME_COUNT;
			break;
		default:
			break;
		}
		sqlCommand += " = ";
		sqlCommand += val;
		sqlCommand += " Where DbVersion = ";
		sqlCommand += key;
		sqlCommand += ";";
        
        return sqlCommand;
	}
}
