/// <summary>
/// Wraps the weapon ID enum, numbered one through eight, so its default 0 is unnamed.
/// </summary>
public static class WeaponID
{
	public enum WEAPON_ID : int
	{
		eWPN_GRT_U_R_01 = 1,
		eWPN_LAN_U_R_01 = 2,
		eWPN_SWD_U_R_01 = 3,
		eWPN_RAP_U_R_01 = 4,
		eWPN_HAM_U_R_01 = 5,
		eWPN_SWD_U_R_02 = 6,
		eWPN_GRT_U_R_02 = 7,
		eWPN_LAN_U_R_02 = 8,
	}
}
