/// <summary>
/// Daily login reward identifiers. Each value equals its day number, from day 1 to day 31.
/// </summary>
public static class LoginBonusID
{
	public enum LOGIN_BONUS_ID
	{
		/// <summary>
		/// Zero is unnamed, so default(LOGIN_BONUS_ID) matches no day. The last day is 31.
		/// </summary>
		eLOGIN_BONUS_01 = 1,		// 1日目:
		eLOGIN_BONUS_02 = 2,	// 2日目:
		eLOGIN_BONUS_03 = 3,	// 3日目:
		eLOGIN_BONUS_04 = 4,	// 4日目:
		eLOGIN_BONUS_05 = 5,	// 5日目:
		eLOGIN_BONUS_06 = 6,	// 6日目:
		eLOGIN_BONUS_07 = 7,	// 7日目:
		eLOGIN_BONUS_08 = 8,	// 8日目:
		eLOGIN_BONUS_09 = 9,	// 9日目:
		eLOGIN_BONUS_10 = 10,	// 10日目:
		eLOGIN_BONUS_11 = 11,	// 11日目:
		eLOGIN_BONUS_12 = 12,	// 12日目:
		eLOGIN_BONUS_13 = 13,	// 13日目:
		eLOGIN_BONUS_14 = 14,	// 14日目:
		eLOGIN_BONUS_15 = 15,	// 15日目:
		eLOGIN_BONUS_16 = 16,	// 16日目:
		eLOGIN_BONUS_17 = 17,	// 17日目:
		eLOGIN_BONUS_18 = 18,	// 18日目:
		eLOGIN_BONUS_19 = 19,	// 19日目:
		eLOGIN_BONUS_20 = 20,	// 20日目:
		eLOGIN_BONUS_21 = 21,	// 21日目:
		eLOGIN_BONUS_22 = 22,	// 22日目:
		eLOGIN_BONUS_23 = 23,	// 23日目:
		eLOGIN_BONUS_24 = 24,	// 24日目:
		eLOGIN_BONUS_25 = 25,	// 25日目:
		eLOGIN_BONUS_26 = 26,	// 26日目:
		eLOGIN_BONUS_27 = 27,	// 27日目:
		eLOGIN_BONUS_28 = 28,	// 28日目:
		eLOGIN_BONUS_29 = 29,	// 29日目:
		eLOGIN_BONUS_30 = 30,	// 30日目:
		eLOGIN_BONUS_31 = 31,	// 31日目:

	}
}
