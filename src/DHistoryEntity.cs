/// <summary>
/// Public counters alongside Idx: games played, total and maximum bonus counts for each bonus kind,
/// and the medal total and maximum.
/// </summary>
public class DHistoryEntity
{
	public int				Idx;
	public int				PlayGameCount;
	public int				TotalBonusCount;
	public int				TotalRegBonus;
	public int				TotalNBigBonus;
	public int				TotalSBigBonus;
	public int				MaxBonusCount;
	public int				MaxRegBonus;
	public int				MaxNBigBonus;
	public int				MaxSBigBonus;
	public int				MaxGetMedal;
	public int				TotalGetMedalCount;
}
