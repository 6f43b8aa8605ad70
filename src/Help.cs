/// <summary>
/// Numbers help events as the nested EVENT enum, contiguous from 1 to 27.
/// </summary>
public static class Help
{
	public enum EVENT
	{
		/// <summary>
		/// HELP_UNDEFINE takes 1, not 0, so default(EVENT) is 0 and matches no member, not even
		/// this one.
		/// </summary>
		HELP_UNDEFINE = 1,
		HELP_BELIST_TEST = 2,
		HELP_BELIST_OPENING = 3,
		HELP_BELIST_TEST_01 = 4,
		HELP_BELIST_TEST_02 = 5,
		HELP_BELIST_TEST_03 = 6,
		HELP_BELIST_TEST_04 = 7,
		HELP_BELIST_TEST_05 = 8,
		HELP_BELIST_TEST_06 = 9,
		HELP_BELIST_TEST_07 = 10,
		HELP_BELIST_TEST_08 = 11,
		HELP_BELIST_TEST_09 = 12,
		HELP_BELIST_TEST_10 = 13,
		HELP_BELIST_TEST_11 = 14,
		HELP_BELIST_TEST_12 = 15,
		HELP_BELIST_TEST_13 = 16,
		HELP_BELIST_TEST_14 = 17,
		HELP_BELIST_TEST_15 = 18,
		HELP_BELIST_TEST_16 = 19,
		HELP_BELIST_TEST_17 = 20,
		HELP_BELIST_TEST_18 = 21,
		HELP_BELIST_TEST_19 = 22,
		HELP_BELIST_TEST_20 = 23,
		HELP_BELIST_TEST_21 = 24,
		HELP_BELIST_TEST_22 = 25,
		HELP_BELIST_TEST_23 = 26,
		HELP_BELIST_TEST_24 = 27,

	}
}
