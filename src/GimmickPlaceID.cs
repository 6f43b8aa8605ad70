/// <summary>
/// Numbers gimmick place IDs from 1 to 51 with no gaps as the nested GIMMICK_PLACE_ID enum. Each
/// value from 6 on carries the same suffix as in GEO_PLACE_ID, so keeping the two lists in step
/// means adding a member to each with the same value.
/// </summary>
public static class GimmickPlaceID
{
	public enum GIMMICK_PLACE_ID
	{
		/// <summary>
		/// Values 1 to 5 match the geo list by number, but their names differ, e.g.
		/// eGIMMICK_WATER_01 against eGEO_WATER_FOREST_01.
		/// </summary>
		eGIMMICK_WATER_01 = 1,
		eGIMMICK_ICE_01 = 2,
		eGIMMICK_FIRE_01 = 3,
		eGIMMICK_IRON_01 = 4,
		eGIMMICK_SAND_TEST = 5,
		eGIMMICK_SAND_A_030 = 6,
		eGIMMICK_SAND_A_040 = 7,
		eGIMMICK_JUNGLE_A_030 = 8,
		eGIMMICK_WATER_A_050 = 9,
		eGIMMICK_SAND_B_010 = 10,
		eGIMMICK_SAND_B_020 = 11,
		eGIMMICK_WATER_B_010 = 12,
		eGIMMICK_JUNGLE_A_040 = 13,
		eGIMMICK_SAND_B_030 = 14,
		eGIMMICK_SAND_B_040 = 15,
		eGIMMICK_ICE_A_010 = 16,
		eGIMMICK_ICE_A_020 = 17,
		eGIMMICK_ICE_A_030 = 18,

		eGIMMICK_ROCK_B_010 = 19,
		eGIMMICK_ROCK_B_020 = 20,
		eGIMMICK_ICE_B_010 = 21,
		eGIMMICK_ICE_B_020 = 22,
		eGIMMICK_ICE_B_030 = 23,
		eGIMMICK_ROCK_B_030 = 24,
		eGIMMICK_ROCK_B_040 = 25,
		eGIMMICK_SAND_B_050 = 26,
		eGIMMICK_SAND_B_060 = 27,
		eGIMMICK_ROCK_A_030 = 28,
		eGIMMICK_ROCK_A_040 = 29,
		eGIMMICK_ROCK_A_050 = 30,
		eGIMMICK_SAND_A_050 = 31,
		eGIMMICK_SAND_A_060 = 32,
		eGIMMICK_FIRE_A_010 = 33,
		eGIMMICK_FIRE_A_020 = 34,
		eGIMMICK_FIRE_A_030 = 35,
		eGIMMICK_IRON_A_010 = 36,
		eGIMMICK_ICE_B_040 = 37,
		eGIMMICK_JUNGLE_B_010 = 38,
		eGIMMICK_JUNGLE_B_020 = 39,
		eGIMMICK_FIRE_A_040 = 40,
		eGIMMICK_FIRE_A_050 = 41,
		eGIMMICK_WATER_B_030 = 42,
		eGIMMICK_WATER_B_040 = 43,
		eGIMMICK_IRON_A_020 = 44,
		eGIMMICK_IRON_A_030 = 45,
		eGIMMICK_NONE = 46,
		eGIMMICK_BOSS_010 = 47,
		eGIMMICK_BOSS_020 = 48,
		eGIMMICK_BOSS_030 = 49,
		eGIMMICK_BOSS_040 = 50,
		eGIMMICK_BOSS_050 = 51,
	}
}
