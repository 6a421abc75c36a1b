/// <summary>
/// Plain record of one M_Stop row: its key pair and three stop values.
/// </summary>
public class MStopEntity
{
	public int		MainNo;
	public int		SubNo;
	public int		Stop1st;
	public int		Stop2nd;
	public int		Stop3rd;

	public MStopEntity ()
    {}
}
