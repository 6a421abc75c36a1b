/*
 * Reads and writes rows of the M_Achievement table in the KKT.sqlite database. Callers pick a
 * query shape from SELECT_PATERN and pass integer filters to selectData, which has selectSql build
 * the SQL text, runs it and copies every returned row into a new MAchievementEntity. updateData
 * sets one column, chosen through UPDATE_TARGET by updateSql, to an integer for a given
 * AchievementNo, and updateDateTime writes the six completion-time columns in one statement.
 * selectData, updateData and updateDateTime each open the database afresh and store it in sqlDB,
 * so no connection carries over between calls.
 */
using System.Collections.Generic;
using System.Data;
using UnityEngine;

/*
 * @file: MAchievementAccess.cs
 * @brief: 達成DBのデータ操作
 */
public class MAchievementAccess
{
	// テーブル操作パターン
	public enum SELECT_PATERN
	{
		M_ACHIEVEMENT_SELECT_ALL = 0,
		M_ACHIEVEMENT_SELECT_BY_KEY,
		M_ACHIEVEMENT_SELECT_BY_TYPE,
		M_ACHIEVEMENT_SELECT_BY_SUB_TYPE,
		M_ACHIEVEMENT_SELECT_BY_VAL_AND_TYPE
	}

	/// <summary>
	/// Names the single column updateData overwrites; updateSql maps each member to one of the
	/// column-name constants below.
	/// </summary>
	public enum UPDATE_TARGET
	{
		TARGET_ACHIEVEMENT_NO = 0,
		TARGET_ACHIEVEMENT_NM,
		TARGET_ACHIEVEMENT_RANK,
		TARGET_ACHIEVEMENT_TYPE,
		TARGET_ACHIEVEMENT_SUB_TYPE,
		TARGET_ACHIEVEMENT_VALUE,
		TARGET_COMPLETE_FLG,
		TARGET_COMPLETE_YEAR,
		TARGET_COMPLETE_MONTH,
		TARGET_COMPLETE_DAY,
		TARGET_COMPLETE_HOUR,
		TARGET_COMPLETE_MINUTE,
		TARGET_COMPLETE_SEC
	}

	public enum ACHIEVE_TYPE
	{
		ACHIEVE_GAME_START					= 1,
		ACHIEVE_FIRST_BONUS					= 2,
		ACHIEVE_BONUS_PAYOUT				= 3,
		ACHIEVE_1G_BONUS					= 4,
		ACHIEVE_BONUS_IN_nnG				= 5,
		ACHIEVE_BONUS_COMBO					= 6,
		ACHIEVE_BONUS_IN_100G				= 7,
		ACHIEVE_HAMARI						= 8,
		ACHIEVE_GET_MEDAL_IN_GAME			= 9,
		ACHIEVE_GAME_COUNT_GRAND_TOTAL		= 10,
		ACHIEVE_BONUS_BEFORE_ANNOUNCE		= 11,
		ACHIEVE_BONUS_WITH_KOYAKU			= 12,
		ACHIEVE_BONUS_SPECIAL_ANNOUNCE		= 13,
		ACHIEVE_1KAKU						= 14,
		ACHIEVE_GAME_COUNT_IN_SETTEI		= 15,
		ACHIEVE_BONUS_COUNT_GRAND_TOTAL		= 16,
		ACHIEVE_GET_MEDAL_GRAND_TOTAL		= 17,
	}

	// フィールド見出し
	const string ACHIEVEMENT_NO				= "AchievementNo";
	/// <summary>
	/// Like ACHIEVEMENT_NO, each constant is both the DataRow key read in selectData and the column
	/// name spliced into Update text, so it must equal the table's column name exactly.
	/// </summary>
	const string ACHIEVEMENT_NM				= "AchievementNm";
	const string ACHIEVEMENT_RANK			= "AchievementRank";
	const string ACHIEVEMENT_TYPE			= "AchievementType";
	const string ACHIEVEMENT_SUB_TYPE		= "AchievementSubType";
	const string ACHIEVEMENT_VALUE			= "AchievementValue";
	const string COMPLETE_FLG				= "CompleteFlg";
	const string COMPLETE_YEAR				= "CompleteYear";
	const string COMPLETE_MONTH				= "CompleteMonth";
	const string COMPLETE_DAY				= "CompleteDay";
	const string COMPLETE_HOUR				= "CompleteHour";
	const string COMPLETE_MINUTE			= "CompleteMinute";
	const string COMPLETE_SEC				= "CompleteSec";

	/// <summary>
	/// Replaced by a new SqliteDatabase at the start of every data call, so it only holds whichever
	/// database the latest call opened.
	/// </summary>
	private SqliteDatabase sqlDB;
	public MAchievementAccess(){
	}
	void Start()
	{

	}
	
	void Update()
	{

	}

	/// <summary>
	/// Returns the matching rows as entities in the order the query produced; A and B feed the
	/// Where clause as selectSql defines per pattern. With no matching row the list is empty rather
	/// than null; null comes back only from the failed-open branch.
	/// </summary>
	public List<MAchievementEntity> selectData(SELECT_PATERN selectPatern, int A = 0, int B = 0, int C = 0)
	{
		sqlDB = new SqliteDatabase( "KKT.sqlite" );	// DBを開く

		if(sqlDB == null){
			Debug.Log("not DB file! ");
			return null;
		}

		// SQLコマンドを実行して結果を取得
		string sqlCommand = selectSql(selectPatern, A, B, C);
		DataTable dt = sqlDB.ExecuteQuery( sqlCommand );

        List<MAchievementEntity> mAchievementList = new List<MAchievementEntity>();

		//取得したデータを順に処理
		foreach( DataRow row in dt.Rows )
		{
			MAchievementEntity mAchievementEntity = new MAchievementEntity();
			// Each cast unboxes the column value, so it throws InvalidCastException unless the
			// stored value is exactly an int (or a string for the name), and a DBNull from an
			// empty column throws as well.
			mAchievementEntity.AchievementNo	= (int)row[ACHIEVEMENT_NO];
			mAchievementEntity.AchievementNm	= (string)row[ACHIEVEMENT_NM];
			mAchievementEntity.AchievementRank	= (int)row[ACHIEVEMENT_RANK];
			mAchievementEntity.AchievementType	= (int)row[ACHIEVEMENT_TYPE];
			mAchievementEntity.AchievementSubType= (int)row[ACHIEVEMENT_SUB_TYPE];
			mAchievementEntity.AchievementValue	= (int)row[ACHIEVEMENT_VALUE];
			mAchievementEntity.CompleteFlg		= (int)row[COMPLETE_FLG];
			mAchievementEntity.CompleteYear		= (int)row[COMPLETE_YEAR];					
			mAchievementEntity.CompleteMonth	= (int)row[COMPLETE_MONTH];					
			mAchievementEntity.CompleteDay		= (int)row[COMPLETE_DAY];						
			mAchievementEntity.CompleteHour		= (int)row[COMPLETE_HOUR];						
			mAchievementEntity.CompleteMinute	= (int)row[COMPLETE_MINUTE];					
			mAchievementEntity.CompleteSec		= (int)row[COMPLETE_SEC];						
        
            mAchievementList.Add(mAchievementEntity);
		}

        return mAchievementList;
	}

	/// <summary>
	/// Writes val into the one column chosen by target on the row whose AchievementNo equals key;
	/// if no row has that key the statement changes nothing. Example: TARGET_COMPLETE_FLG, key 5,
	/// val 1 gives Update M_Achievement Set CompleteFlg = 1 Where AchievementNo = 5;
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

	/// <summary>
	/// Sets CompleteYear through CompleteSec in a single statement for the row with AchievementNo
	/// equal to key, instead of through six separate updateData calls.
	/// </summary>
	public void updateDateTime(int key, int year, int month, int day, int hour, int minute, int sec )
	{
		sqlDB = new SqliteDatabase( "KKT.sqlite" );	// DBを開く

		if(sqlDB == null){
			Debug.Log("not DB file! ");
			return;
		}
		string sqlCommand = updateCompDateTimeSql(key, year, month, day, hour, minute, sec);
		sqlDB.ExecuteNonQuery( sqlCommand );
	}

	private string selectSql(SELECT_PATERN selectPatern, int A = 0, int B = 0, int C = 0)
	{
		// SQLコマンド
		string sqlCommand = string.Empty;

		// selectする内容
		switch(selectPatern){
		case SELECT_PATERN.M_ACHIEVEMENT_SELECT_ALL:
			sqlCommand = "Select *";
			sqlCommand += " from M_Achievement";
			sqlCommand += " Order By AchievementNo;";
			break;
		// Matches one AchievementNo and has no Order By, unlike the other filtered patterns.
		// Example: A = 3 gives Select * from M_Achievement Where AchievementNo = 3
		case SELECT_PATERN.M_ACHIEVEMENT_SELECT_BY_KEY:
			sqlCommand = "Select *";
			sqlCommand += " from M_Achievement";
			sqlCommand += " Where AchievementNo = ";
			sqlCommand += A;
			break;
		case SELECT_PATERN.M_ACHIEVEMENT_SELECT_BY_TYPE:
			sqlCommand = "Select *";
			sqlCommand += " from M_Achievement";
			sqlCommand += " Where AchievementType = ";
			sqlCommand += A;
			sqlCommand += " Order By AchievementNo";
			break;
		case SELECT_PATERN.M_ACHIEVEMENT_SELECT_BY_SUB_TYPE:
			sqlCommand = "Select *";
			sqlCommand += " from M_Achievement";
			sqlCommand += " Where AchievementType = ";
			sqlCommand += A;
			sqlCommand += " And AchievementSubType = ";
			sqlCommand += B;
			sqlCommand += " Order By AchievementNo";
			break;
		// Unlike BY_TYPE and BY_SUB_TYPE, A here is compared with AchievementValue and the type
		// moves to B, so callers must pass the type in the second position.
		case SELECT_PATERN.M_ACHIEVEMENT_SELECT_BY_VAL_AND_TYPE:
			sqlCommand = "Select *";
			sqlCommand += " from M_Achievement";
			sqlCommand += " Where AchievementValue = ";
			sqlCommand += (A);
			sqlCommand += " And AchievementType = ";
			sqlCommand += (B);
			sqlCommand += " Order By AchievementNo";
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
		
		sqlCommand = "Update M_Achievement Set ";
		switch(target){
		case UPDATE_TARGET.TARGET_ACHIEVEMENT_NO:
			sqlCommand += ACHIEVEMENT_NO;
			break;
		case UPDATE_TARGET.TARGET_ACHIEVEMENT_NM:
			sqlCommand += ACHIEVEMENT_NM;
			break;
		case UPDATE_TARGET.TARGET_ACHIEVEMENT_RANK:
			sqlCommand += ACHIEVEMENT_RANK;
			break;
		case UPDATE_TARGET.TARGET_ACHIEVEMENT_TYPE:
			sqlCommand += ACHIEVEMENT_TYPE;
			break;
		case UPDATE_TARGET.TARGET_ACHIEVEMENT_SUB_TYPE:
			sqlCommand += ACHIEVEMENT_SUB_TYPE;
			break;
		case UPDATE_TARGET.TARGET_ACHIEVEMENT_VALUE:
			sqlCommand += ACHIEVEMENT_VALUE;
			break;
		case UPDATE_TARGET.TARGET_COMPLETE_FLG:
			sqlCommand += COMPLETE_FLG;
			break;
		case UPDATE_TARGET.TARGET_COMPLETE_YEAR:
			sqlCommand += COMPLETE_YEAR;
			break;
		case UPDATE_TARGET.TARGET_COMPLETE_MONTH:
			sqlCommand += COMPLETE_MONTH;
			break;
		case UPDATE_TARGET.TARGET_COMPLETE_DAY:
			sqlCommand += COMPLETE_DAY;
			break;
		case UPDATE_TARGET.TARGET_COMPLETE_HOUR:
			sqlCommand += COMPLETE_HOUR;
			break;
		case UPDATE_TARGET.TARGET_COMPLETE_MINUTE:
			sqlCommand += COMPLETE_MINUTE;
			break;
		case UPDATE_TARGET.TARGET_COMPLETE_SEC:
			sqlCommand += COMPLETE_SEC;
			break;
		default:
			break;
		}
		// Example: TARGET_ACHIEVEMENT_RANK with val 2 and key 10 yields Update M_Achievement Set
		// AchievementRank = 2 Where AchievementNo = 10;
		sqlCommand += " = ";
		sqlCommand += val;
		sqlCommand += " Where AchievementNo = ";
		sqlCommand += key;
		sqlCommand += ";";
        
        return sqlCommand;
	}

	/// <summary>
	/// Produces one Update with six comma-separated assignments in the fixed order year, month,
	/// day, hour, minute, second, filtered on AchievementNo = key.
	/// </summary>
	private string updateCompDateTimeSql(int key, int year, int month, int day, int hour, int minute, int sec)
	{
		// SQLコマンド
		string sqlCommand = string.Empty;
		
		sqlCommand = "Update M_Achievement Set ";
		sqlCommand += ("CompleteYear = " + year);
		sqlCommand += (", CompleteMonth = " + month);
		sqlCommand += (", CompleteDay = " + day);
		sqlCommand += (", CompleteHour = " + hour);
		sqlCommand += (", CompleteMinute = " + minute);
		sqlCommand += (", CompleteSec = " + sec);
		sqlCommand += (" Where AchievementNo = " + key);
		sqlCommand += ";";
        
        return sqlCommand;
	}
}
