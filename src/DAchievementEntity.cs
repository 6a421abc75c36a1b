/// <summary>
/// Holds an achievement number and its completion time as separate year-through-second integers.
/// </summary>
public class DAchievementEntity
{
	public int		AchievementNo;
	public int		CompleteYear;
	public int		CompleteMonth;
	public int		CompleteDay;
	public int		CompleteHour;
	public int		CompleteMinute;
	public int		CompleteSec;

	public DAchievementEntity ()
    {}
}
