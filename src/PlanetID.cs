/// <summary>
/// Values 1 to 12 are the base planets, 13 to 62 are individual stages, and 63 to 67 are bosses.
/// Integers stored elsewhere refer to these exact values.
/// </summary>
public static class PlanetID
{
    /// <summary>
    /// 星ID
    /// </summary>
    public enum PLANET_ID
    {
        ePLANET_WARTER              = 1,    //!< 水の惑星
        ePLANET_FIRE                = 2,    //!< 炎の惑星
        ePLANET_ICE                 = 3,    //!< 氷の惑星
        ePLANET_IRON                = 4,    //!< 鉄の惑星
        ePLANET_ROCK                = 5,    //!< 岩の惑星
        ePLANET_JUNGLE              = 6,    //!< 森の惑星
        ePLANET_GREEN               = 7,    //!< 緑の惑星
        ePLANET_SAND                = 8,    //!< 砂の惑星
        ePLANET_DESERT              = 9,    //!< 砂漠の惑星
        ePLANET_STONE               = 10,   //!< 石の惑星
        ePLANET_SNOW                = 11,   //!< 雪の惑星
        ePLANET_AQUA                = 12,   //!< 水色の惑星
        /// <summary>
        /// The numeric suffix in a stage name does not follow the value order. For example,
        /// SAND_A_050 is 48 while SAND_B_010 is 27, so look up stages by value, not by name
        /// pattern.
        /// </summary>
        ePLANET_WATER_A_010         = 13,   //!< 森
        ePLANET_WATER_A_020         = 14,   //!< 大地
        ePLANET_SAND_A_010          = 15,   //!< 砂
        ePLANET_SAND_A_020          = 16,   //!< 雪
        ePLANET_JUNGLE_A_010        = 17,   //!< 潜伏
        ePLANET_JUNGLE_A_020        = 18,   //!< 戦場
        ePLANET_ROCK_A_010          = 19,   //!< 山
        ePLANET_ROCK_A_020          = 20,   //!< セキエイ
        ePLANET_WATER_A_030         = 21,   //!< 洞窟
        ePLANET_WATER_A_040         = 22,   //!< 滝
        ePLANET_SAND_A_030          = 23,   //!< 奥地
        ePLANET_SAND_A_040          = 24,   //!< 陵墓
        ePLANET_JUNGLE_A_030        = 25,   //!< 宮殿
        ePLANET_WATER_A_050         = 26,   //!< 夜
        ePLANET_SAND_B_010          = 27,   //!< 稜線
        ePLANET_SAND_B_020          = 28,   //!< 砂丘
        ePLANET_WATER_B_010         = 29,   //!< 苔
        ePLANET_JUNGLE_A_040        = 30,   //!< 密林
        ePLANET_SAND_B_030          = 31,   //!< 渓谷
        ePLANET_SAND_B_040          = 32,   //!< 空
        ePLANET_ICE_A_010           = 33,   //!< 牙
        ePLANET_ICE_A_020           = 34,   //!< 極地
        /// <summary>
        /// Some stages share a comment label with another stage, such as 34 and 35 here. The label
        /// does not identify a stage; the value does.
        /// </summary>
        ePLANET_ICE_A_030           = 35,   //!< 極地
        ePLANET_ROCK_B_010          = 36,   //!< クレバス
        ePLANET_ROCK_B_020          = 37,   //!< 孤島
        ePLANET_ICE_B_010           = 38,   //!< 霧氷
        ePLANET_ICE_B_020           = 39,   //!< 廃棄
        ePLANET_ICE_B_030           = 40,   //!< 氷河
        ePLANET_ROCK_B_030          = 41,   //!< 緑
        ePLANET_ROCK_B_040          = 42,   //!< 壁
        ePLANET_SAND_B_050          = 43,   //!< 丘
        ePLANET_SAND_B_060          = 44,   //!< 濃霧
        ePLANET_ROCK_A_030          = 45,   //!< 鍾乳洞
        ePLANET_ROCK_A_040          = 46,   //!< 潜伏
        ePLANET_ROCK_A_050          = 47,   //!< メガネ
        ePLANET_SAND_A_050          = 48,   //!< 岩塩
        ePLANET_SAND_A_060          = 49,   //!< 陵墓
        ePLANET_FIRE_A_010          = 50,   //!< 噴煙
        ePLANET_FIRE_A_020          = 51,   //!< 火口
        ePLANET_FIRE_A_030          = 52,   //!< 暗闇
        ePLANET_IRON_A_010          = 53,   //!< 隕石
        ePLANET_ICE_B_040           = 54,   //!< 春山
        ePLANET_JUNGLE_B_010        = 55,   //!< 古代
        ePLANET_JUNGLE_B_020        = 56,   //!< 鳥獣
        ePLANET_FIRE_A_040          = 57,   //!< 裏火口
        ePLANET_FIRE_A_050          = 58,   //!< 麓
        ePLANET_WATER_B_030         = 59,   //!< 植生
        ePLANET_WATER_B_040         = 60,   //!< 洞窟
        ePLANET_IRON_A_020          = 61,   //!< 基地
        ePLANET_IRON_A_030          = 62,   //!< 残骸
	
        /// <summary>
        /// The boss entries take 63 to 67, after the last stage at 62. A new stage added after the
        /// bosses would not sit in the stage range.
        /// </summary>
        ePLANET_BOSS_010            = 63,   //!< ボス
        ePLANET_BOSS_020            = 64,   //!< ボス
        ePLANET_BOSS_030            = 65,   //!< ボス
        ePLANET_BOSS_040            = 66,   //!< ボス
        ePLANET_BOSS_050            = 67,   //!< ボス
    }
}
