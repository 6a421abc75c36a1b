/// <summary>
/// Plain record of one M_Achievement row as filled by MAchievementAccess.selectData: number, name,
/// rank, type, sub type, value, completion flag and completion time parts.
/// </summary>
public class MAchievementEntity
{
	public int		AchievementNo;
	public string	AchievementNm;
	public int		AchievementRank;
	public int		AchievementType;
	public int		AchievementSubType;
	public int		AchievementValue;
	public int		CompleteFlg;
	public int		CompleteYear;
	public int		CompleteMonth;
	public int		CompleteDay;
	public int		CompleteHour;
	public int		CompleteMinute;
	public int		CompleteSec;

	public MAchievementEntity ()
    {}
}
