/// <summary>
/// Numbers place IDs contiguously from 1 to 51 as the nested GEO_PLACE_ID enum. From 6 upward each
/// value carries the same suffix as in GIMMICK_PLACE_ID, so an int taken from one names the
/// matching suffix in the other.
/// </summary>
public static class GeoPlaceID
{
	public enum GEO_PLACE_ID
	{
		eGEO_WATER_FOREST_01 = 1,
		eGEO_ICE_SEA_01 = 2,
		eGEO_FIRE_MOUNTAIN_01 = 3,
		eGEO_IRON_SHIP_01 = 4,
		eGEO_SAND_TEST_00 = 5,
		eGEO_SAND_A_030 = 6,
		eGEO_SAND_A_040 = 7,
		eGEO_JUNGLE_A_030 = 8,
		eGEO_WATER_A_050 = 9,
		eGEO_SAND_B_010 = 10,
		eGEO_SAND_B_020 = 11,
		eGEO_WATER_B_010 = 12,
		eGEO_JUNGLE_A_040 = 13,
		eGEO_SAND_B_030 = 14,
		eGEO_SAND_B_040 = 15,
		eGEO_ICE_A_010 = 16,
		eGEO_ICE_A_020 = 17,
		eGEO_ICE_A_030 = 18,

		eGEO_ROCK_B_010 = 19,
		eGEO_ROCK_B_020 = 20,
		eGEO_ICE_B_010 = 21,
		eGEO_ICE_B_020 = 22,
		eGEO_ICE_B_030 = 23,
		eGEO_ROCK_B_030 = 24,
		eGEO_ROCK_B_040 = 25,
		eGEO_SAND_B_050 = 26,
		eGEO_SAND_B_060 = 27,
		eGEO_ROCK_A_030 = 28,
		eGEO_ROCK_A_040 = 29,
		eGEO_ROCK_A_050 = 30,
		eGEO_SAND_A_050 = 31,
		eGEO_SAND_A_060 = 32,
		eGEO_FIRE_A_010 = 33,
		eGEO_FIRE_A_020 = 34,
		eGEO_FIRE_A_030 = 35,
		eGEO_IRON_A_010 = 36,
		eGEO_ICE_B_040 = 37,
		eGEO_JUNGLE_B_010 = 38,
		eGEO_JUNGLE_B_020 = 39,
		eGEO_FIRE_A_040 = 40,
		eGEO_FIRE_A_050 = 41,
		eGEO_WATER_B_030 = 42,
		eGEO_WATER_B_040 = 43,
		eGEO_IRON_A_020 = 44,
		eGEO_IRON_A_030 = 45,
		/// <summary>
		/// eGEO_NONE is 46, not 0, so default(GEO_PLACE_ID) is not eGEO_NONE, and a check against
		/// NONE does not catch a zero-valued field.
		/// </summary>
		eGEO_NONE = 46,
		eGEO_BOSS_010 = 47,
		eGEO_BOSS_020 = 48,
		eGEO_BOSS_030 = 49,
		eGEO_BOSS_040 = 50,
		eGEO_BOSS_050 = 51,
	}
}
