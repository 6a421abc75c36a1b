/// <summary>
/// Plain record of one M_Service row as filled by MServiceAccess.selectData. The nested
/// SERVICE_TYPE enum gives the service kinds the same integers 1 to 19 that MServiceAccess.TYPE
/// uses, though some members carry different names.
/// </summary>
public class MServiceEntity
{
	public enum SERVICE_TYPE
	{
		PLUS_MEDAL_CARD			= 1,
		PLUS_GAME_COUNT			= 2,
		SETTEI_CLOSE			= 3,
		DISP_SLUMP				= 4,
		DISP_MEDAL_DIFF 		= 5,
		DISP_BONUS_KOYAKU		= 6,
		OPEN_SETTEI_IN_GAME		= 7,
		OPEN_SETTEI_IN_SEISAN	= 8,
		OPEN_MODE_IN_SEISAN		= 9,
		REG_GAME_PLUS			= 10,
		BIG_GAME_PLUS			= 11,
		AUTO_NORMAL				= 12,
		AUTO_BONUS				= 13,
		AUTO_PLUS_SPEED_UP		= 14,
		HIGH_MODE_START			= 15,
		BONUS_FAST_AUTO			= 16,
		KAISEKI_OPEN			= 17,
		URA_MODE_OPEN			= 18,
		AD_HIDDEN				= 19,
	}

	public int		ServiceNo;
	public int		ServiceSubNo;
	public string	ServiceImgNm;
	public int		ServiceRank;
	public int		ServiceType;
	public int		ServiceSubType;
	public int		ServiceValue;
	public int		ServicePrice;
	public int		OpenFlg;
	public string	ServiceNm;
	public string	ServiceComment;

	public MServiceEntity ()
    {}
}
