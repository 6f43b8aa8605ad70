/// <summary>
/// Values count up from 1 in declaration order, not grouped by planet. The numeric suffix in a name
/// is not its value.
/// </summary>
public static class EnemyPlaceID
{
	/// <summary>
	/// Earth/moon layouts run 1 to 10, the unimplemented test maps 11 to 16, and the planet layouts
	/// start at 17. The five bosses close the list at 67 to 71, so new members appended after them
	/// take 72 and up.
	/// </summary>
	public enum ENEMY_PLACE_ID
	{
		// 地球_01
		// 水の森
		eENEMY_WATER_FOREST_01 = 1,

		// 地球_02
		// 氷の海
		eENEMY_ICE_SEA_01,

		// 地球_03
		// 火の山
		eENEMY_FIRE_MOUNTAIN_01,

		// 月_01
		// 水の森
		eENEMY_WATER_FOREST_02,

		// 月_02
		// 水の森
		eENEMY_WATER_FOREST_03,

		// 月_03
		// 氷の海
		eENEMY_ICE_SEA_02,

		// 月_04
		// 氷の海
		eENEMY_ICE_SEA_03,

		// 月_05
		// 火の山
		eENEMY_FIRE_MOUNTAIN_02,

		// 月_06
		// 火の山
		eENEMY_FIRE_MOUNTAIN_03,

		// 月_07
		// 水の森
		eENEMY_WATER_FOREST_04,

		// 未実装_01
		// 砂マップ
		eENEMY_SAND_TEST_00,

		// 未実装_02
		// 砂漠マップ
		eENEMY_DESERT_TEST_00,

		// 未実装_03
		// 石マップ
		eENEMY_STONE_TEST_00,

		// 未実装_04
		// 雪原マップ
		eENEMY_SNOW_TEST_00,

		// 未実装_05
		// 海マップ
		eENEMY_AQUA_TEST_00,

		// 未実装_06
		// 草原マップ
		eENEMY_GREEN_TEST_00,

		//水　ワールドA　逃走経路　スコルピ
		eENEMY_PLANET_WATER_A_010,

		//水　ワールドA　逃走経路　フロータ
		eENEMY_PLANET_WATER_A_020,

		//砂　ワールドA　逃走経路　ハリネ
		eENEMY_PLANET_SAND_A_010,

		//砂　ワールドA　逃走経路　ハリネ（プラント）
		eENEMY_PLANET_SAND_A_020,

		//草　ワールドA　逃走経路　
		eENEMY_PLANET_JUNGLE_A_010,
		/// <summary>
		/// eENEMY_PLANET_JUNGLE_A_010 is 21 and this member is 22. Reordering any member above
		/// changes these values.
		/// </summary>
		eENEMY_PLANET_JUNGLE_A_020,

		//岩　ワールドA　逃走経路　
		eENEMY_PLANET_ROCK_A_010,
		/// <summary>
		/// This member is 24. eENEMY_PLANET_ROCK_A_030 further down is 49, because later layouts
		/// for the same world were appended rather than grouped.
		/// </summary>
		eENEMY_PLANET_ROCK_A_020,

		//水　ワールドA　攻勢困難　フロータ
		eENEMY_PLANET_WATER_A_030,

		//水　ワールドA　攻勢困難　フロータ増し台数
		eENEMY_PLANET_WATER_A_040,

		//砂　ワールドA　攻勢困難　スコルピ
		eENEMY_PLANET_SAND_A_030,

		//砂　ワールドA　攻勢困難　スコルピ増し台数
		eENEMY_PLANET_SAND_A_040,

		//草　ワールドA　攻勢困難　ベルビーラ
		eENEMY_PLANET_JUNGLE_A_030,

		//水　ワールドA　末路　フロータ
		eENEMY_PLANET_WATER_A_050,

		//砂　ワールドB　逃走経路　ハリネ
		eENEMY_PLANET_SAND_B_010,

		//砂　ワールドB　逃走経路　ランドルフ
		eENEMY_PLANET_SAND_B_020,

		//水　ワールドB　逃走経路　フロータ
		eENEMY_PLANET_WATER_B_010,

		//草　ワールドA　末路　ベルビーラ
		eENEMY_PLANET_JUNGLE_A_040,

		//砂　ワールドB　攻勢困難　ハリネ
		eENEMY_PLANET_SAND_B_030,

		//砂　ワールドB　攻勢困難　ハリネ増し台数
		eENEMY_PLANET_SAND_B_040,
		//氷　ワールドA　逃走経路　	
		eENEMY_PLANET_ICE_A_010,

		//氷　ワールドA　逃走経路　	
		eENEMY_PLANET_ICE_A_020,

		//氷　ワールドA　攻勢困難　	
		eENEMY_PLANET_ICE_A_030,

		//岩　ワールドB　逃走経路　ランドルフ
		eENEMY_PLANET_ROCK_B_010,

		//岩　ワールドB　逃走経路　ランドルフ増し
		eENEMY_PLANET_ROCK_B_020,
		//氷　ワールドB　逃走経路　	
		eENEMY_PLANET_ICE_B_010,

		//氷　ワールドB　逃走経路　	
		eENEMY_PLANET_ICE_B_020,
		//氷　ワールドB　攻勢困難　	
		eENEMY_PLANET_ICE_B_030,

		//岩　ワールドB　攻勢困難　ランドルフ
		eENEMY_PLANET_ROCK_B_030,

		//岩　ワールドB　攻勢困難　ランドルフ増し
		eENEMY_PLANET_ROCK_B_040,

		//砂　ワールドB　末路　ハリネ（増し有り)
		eENEMY_PLANET_SAND_B_050,

		//砂　ワールドB　末路　グオス
		eENEMY_PLANET_SAND_B_060,

		//岩　ワールドA　逃走経路　
		eENEMY_PLANET_ROCK_A_030,
		//岩　ワールドA　逃走経路　
		eENEMY_PLANET_ROCK_A_040,

		//岩　ワールドA　末路　スコルピ
		eENEMY_PLANET_ROCK_A_050,

		//砂　ワールドA　末路　スコルピ
		eENEMY_PLANET_SAND_A_050,

		//砂　ワールドA　末路　ハリネ
		eENEMY_PLANET_SAND_A_060,

		//火　ワールドA　逃走経路　
		eENEMY_PLANET_FIRE_A_010,
		//火　ワールドA　逃走経路　
		eENEMY_PLANET_FIRE_A_020,

		//火　ワールドA　攻勢困難	
		eENEMY_PLANET_FIRE_A_030,

		//鉄　ワールドA　逃走経路　
		eENEMY_PLANET_IRON_A_010,
		//氷　ワールドB　攻勢困難　	
		eENEMY_PLANET_ICE_B_040,

		//草　ワールドB　逃走経路　ランドルフ
		eENEMY_PLANET_JUNGLE_B_010,
		//草　ワールドB　逃走経路　ランドルフ増し
		eENEMY_PLANET_JUNGLE_B_020,

		//火　ワールドA　末路	
		eENEMY_PLANET_FIRE_A_040,
		//火　ワールドA　末路	
		eENEMY_PLANET_FIRE_A_050,
		//水　ワールドB　攻勢困難　フロータ
		eENEMY_PLANET_WATER_B_030,
		//水　ワールドB　攻勢困難　フロータ
		eENEMY_PLANET_WATER_B_040,

		//鉄　ワールドA　攻勢困難　
		eENEMY_PLANET_IRON_A_020,
		//鉄　ワールドA　攻勢困難　
		eENEMY_PLANET_IRON_A_030,

		//水　ワールドボス　ソク・シセ
		eENEMY_PLANET_WATER_BOSS_010,

		//砂　ワールドボス　ハリネ・ハリット
		eENEMY_PLANET_SAND_BOSS_020,

		//岩　ワールドボス　スコルピ・ゴーレム
		eENEMY_PLANET_ROCK_BOSS_030,

		//火　ワールドボス　ランドルフ
		eENEMY_PLANET_FIRE_BOSS_040,

		//鉄　ワールドボス　マカバ・マカロフ
		eENEMY_PLANET_IRON_BOSS_050,
	}
}
