/// <summary>
/// Plain record of one M_System row: the DbVersion key plus integer settings and flags.
/// </summary>
public class MSystemEntity
{
	public int		DbVersion;
	public int		GameStart;
	public int		TwitterFlg;
	public int		ReviewFlg;
	public int		AdHiddenFlg;
	public int		SoundFlg;
	public int		TutrorialComplete;
	public int		SetteiSetting;
	public int		MaxMedalCard;
	public int		LimitGameCount;

	public MSystemEntity ()
    {}
}
