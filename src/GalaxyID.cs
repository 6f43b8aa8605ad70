/// <summary>
/// Gives five IDs the values 1 to 5; 0 names none.
/// </summary>
public static class GalaxyID
{
	public enum GALAXY_ID
	{
        eWARLD_010 = 1,
        eWARLD_020 = 2,
        eWARLD_030 = 3,
        eWARLD_040 = 4,
        eWARLD_050 = 5,
	}

}
