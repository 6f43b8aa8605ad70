/// <summary>
/// Gives each map object kind a fixed integer ID from 1 to 151, as an enum nested in a static
/// class, so callers write MapObjectID.MAP_OBJECT_ID. Every member has an explicit value, the
/// values run without gaps in declaration order, and no value is repeated. Members are grouped by a
/// leading prefix word, and each group holds one unbroken range of numbers. No member is 0, so
/// default(MAP_OBJECT_ID) and an unset field of this type match no object. Casting an integer
/// outside 1 to 151 to this type still compiles and runs in C#, but the result names no member.
/// </summary>
public static class MapObjectID
{
    /// <summary>
    /// マップオブジェクトID
    /// </summary>
    public enum MAP_OBJECT_ID
    {
        /// <summary>
        /// The AQUA group spans 1 to 15: four ISOGINCYAKU, two KINOKO, four SANGO, three STONE and
        /// two SEA entries. Because every value is written out, inserting a member here would not
        /// renumber the rest; a new entry needs a number not already taken, such as 152.
        /// </summary>
        eOBJECT_AQUA_ISOGINCYAKU_01	            = 1,    //!< AQUA_ISOGINCYAKU_01
        eOBJECT_AQUA_ISOGINCYAKU_02	            = 2,    //!< AQUA_ISOGINCYAKU_02
        eOBJECT_AQUA_ISOGINCYAKU_03	            = 3,    //!< AQUA_ISOGINCYAKU_03
        eOBJECT_AQUA_ISOGINCYAKU_04	            = 4,    //!< AQUA_ISOGINCYAKU_04
        eOBJECT_AQUA_KINOKO_01	                = 5,    //!< AQUA_KINOKO_01
        eOBJECT_AQUA_KINOKO_02	                = 6,    //!< AQUA_KINOKO_02
        eOBJECT_AQUA_SANGO_01	                = 7,    //!< AQUA_SANGO_01
        /// <summary>
        /// DESERT spans 16 to 28 and starts straight after AQUA_SEA_02 at 15; its five CUCTUS
        /// entries take 16 to 20.
        /// </summary>
        eOBJECT_AQUA_SANGO_02	                = 8,    //!< AQUA_SANGO_02
        eOBJECT_AQUA_SANGO_03	                = 9,    //!< AQUA_SANGO_03
        eOBJECT_AQUA_SANGO_04	                = 10,   //!< AQUA_SANGO_04
        eOBJECT_AQUA_STONE_01	                = 11,   //!< AQUA_STONE_01
        eOBJECT_AQUA_STONE_02	                = 12,   //!< AQUA_STONE_02
        eOBJECT_AQUA_STONE_03	                = 13,   //!< AQUA_STONE_03
        eOBJECT_AQUA_SEA_01	                    = 14,   //!< AQUA_SEA_01
        eOBJECT_AQUA_SEA_02	                    = 15,   //!< AQUA_SEA_02
        eOBJECT_DESERT_CUCTUS_01	            = 16,   //!< DESERT_CUCTUS_01
        eOBJECT_DESERT_CUCTUS_02	            = 17,   //!< DESERT_CUCTUS_02
        eOBJECT_DESERT_CUCTUS_03	            = 18,   //!< DESERT_CUCTUS_03
        eOBJECT_DESERT_CUCTUS_04	            = 19,   //!< DESERT_CUCTUS_04
        eOBJECT_DESERT_CUCTUS_05	            = 20,   //!< DESERT_CUCTUS_05
        /// <summary>
        /// FIRE spans 29 to 39. It has no SHIDA or KINOKO entries, so the sub-kinds differ from one
        /// prefix to the next and cannot be derived from another group.
        /// </summary>
        eOBJECT_DESERT_ISOGINCYAKU_01	        = 21,   //!< DESERT_ISOGINCYAKU_01
        eOBJECT_DESERT_ISOGINCYAKU_02	        = 22,   //!< DESERT_ISOGINCYAKU_02
        eOBJECT_DESERT_PLANT_01	                = 23,   //!< DESERT_PLANT_01
        eOBJECT_DESERT_ROCK_01	                = 24,   //!< DESERT_ROCK_01
        eOBJECT_DESERT_SHIDA_01	                = 25,   //!< DESERT_SHIDA_01
        eOBJECT_DESERT_STONE_01	                = 26,   //!< DESERT_STONE_01
        eOBJECT_DESERT_STONE_02	                = 27,   //!< DESERT_STONE_02
        eOBJECT_DESERT_STONE_03	                = 28,   //!< DESERT_STONE_03
        eOBJECT_FIRE_FLOWER_01	                = 29,   //!< FIRE_FLOWER_01
        eOBJECT_FIRE_PLANT_01	                = 30,   //!< FIRE_PLANT_01
        eOBJECT_FIRE_PLANT_02	                = 31,   //!< FIRE_PLANT_02
        /// <summary>
        /// FOREST spans 40 to 54 with fifteen entries; the LEAF entry sits between the PLANT and
        /// SHIDA runs rather than in name order.
        /// </summary>
        eOBJECT_FIRE_PLANT_03	                = 32,   //!< FIRE_PLANT_03
        eOBJECT_FIRE_ROCK_01	                = 33,   //!< FIRE_ROCK_01
        eOBJECT_FIRE_STONE_01	                = 34,   //!< FIRE_STONE_01
        eOBJECT_FIRE_STONE_02	                = 35,   //!< FIRE_STONE_02
        eOBJECT_FIRE_STONE_03	                = 36,   //!< FIRE_STONE_03
        eOBJECT_FIRE_TREE_01	                = 37,   //!< FIRE_TREE_01
        eOBJECT_FIRE_TREE_02	                = 38,   //!< FIRE_TREE_02
        eOBJECT_FIRE_TREE_03	                = 39,   //!< FIRE_TREE_03
        eOBJECT_FOREST_FLOWER_01	            = 40,   //!< FOREST_FLOWER_01
        eOBJECT_FOREST_FLOWER_02	            = 41,   //!< FOREST_FLOWER_02
        eOBJECT_FOREST_PLANT_01	                = 42,   //!< FOREST_PLANT_01
        eOBJECT_FOREST_PLANT_02	                = 43,   //!< FOREST_PLANT_02
        eOBJECT_FOREST_PLANT_03	                = 44,   //!< FOREST_PLANT_03
        eOBJECT_FOREST_PLANT_04	                = 45,   //!< FOREST_PLANT_04
        eOBJECT_FOREST_LEAF_01	                = 46,   //!< FOREST_LEAF_01
        /// <summary>
        /// GREEN spans 55 to 66. Names are used exactly as they stand, so a search for LEAF will
        /// not find GREEN_REAF_01 at 62.
        /// </summary>
        eOBJECT_FOREST_SHIDA_01	                = 47,   //!< FOREST_SHIDA_01
        eOBJECT_FOREST_SHIDA_02	                = 48,   //!< FOREST_SHIDA_02
        eOBJECT_FOREST_SHIDA_03	                = 49,   //!< FOREST_SHIDA_03
        eOBJECT_FOREST_STONE_01	                = 50,   //!< FOREST_STONE_01
        eOBJECT_FOREST_TREE_01	                = 51,   //!< FOREST_TREE_01
        eOBJECT_FOREST_TREE_02	                = 52,   //!< FOREST_TREE_02
        eOBJECT_FOREST_ZENMAI_01	            = 53,   //!< FOREST_ZENMAI_01
        eOBJECT_FOREST_ZENMAI_02	            = 54,   //!< FOREST_ZENMAI_02
        eOBJECT_GREEN_KINOKO_01	                = 55,   //!< GREEN_KINOKO_01
        eOBJECT_GREEN_KINOKO_02	                = 56,   //!< GREEN_KINOKO_02
        eOBJECT_GREEN_KINOKO_03	                = 57,   //!< GREEN_KINOKO_03
        eOBJECT_GREEN_KINOKO_04	                = 58,   //!< GREEN_KINOKO_04
        /// <summary>
        /// ICE spans 67 to 73. It is one of two seven-entry groups; the other is STONE at 129 to
        /// 135.
        /// </summary>
        eOBJECT_GREEN_PLANT_01	                = 59,   //!< GREEN_PLANT_01
        eOBJECT_GREEN_PLANT_02	                = 60,   //!< GREEN_PLANT_02
        eOBJECT_GREEN_PLANT_03	                = 61,   //!< GREEN_PLANT_03
        eOBJECT_GREEN_REAF_01	                = 62,   //!< GREEN_REAF_01
        eOBJECT_GREEN_RAFFLESIA_01	            = 63,   //!< GREEN_RAFFLESIA_01
        eOBJECT_GREEN_RAFFLESIA_02	            = 64,   //!< GREEN_RAFFLESIA_02
        eOBJECT_GREEN_STONE_01	                = 65,   //!< GREEN_STONE_01
        /// <summary>
        /// IRON spans 74 to 89 with sixteen entries, tied with WATER for the most. No sub-kind here
        /// goes past suffix 03.
        /// </summary>
        eOBJECT_GREEN_STONE_02	                = 66,   //!< GREEN_STONE_02
        eOBJECT_ICE_CRYSTAL_01	                = 67,   //!< ICE_CRYSTAL_01
        eOBJECT_ICE_CRYSTAL_02	                = 68,   //!< ICE_CRYSTAL_02
        eOBJECT_ICE_PILLAR_01	                = 69,   //!< ICE_PILLAR_01
        eOBJECT_ICE_PILLAR_02	                = 70,   //!< ICE_PILLAR_02
        eOBJECT_ICE_PILLAR_03	                = 71,   //!< ICE_PILLAR_03
        eOBJECT_ICE_STONE_01	                = 72,   //!< ICE_STONE_01
        eOBJECT_ICE_TREE_01	                    = 73,   //!< ICE_TREE_01
        eOBJECT_IRON_PLANT_01	                = 74,   //!< IRON_PLANT_01
        eOBJECT_IRON_CART_01	                = 75,   //!< IRON_CART_01
        eOBJECT_IRON_DRUM_01	                = 76,   //!< IRON_DRUM_01
        eOBJECT_IRON_GAREKI_01	                = 77,   //!< IRON_GAREKI_01
        eOBJECT_IRON_GAREKI_02	                = 78,   //!< IRON_GAREKI_02
        eOBJECT_IRON_GAREKI_03	                = 79,   //!< IRON_GAREKI_03
        eOBJECT_IRON_MANHOLE_01	                = 80,   //!< IRON_MANHOLE_01
        eOBJECT_IRON_RENGA_01	                = 81,   //!< IRON_RENGA_01
        /// <summary>
        /// ROCK spans 90 to 103. ROCK_ROCK_01 to 04, at 94 to 97, reuse the prefix word as the
        /// sub-kind, as SNOW_SNOW and STONE_STONE do later.
        /// </summary>
        eOBJECT_IRON_SANDBAG_01	                = 82,   //!< IRON_SANDBAG_01
        eOBJECT_IRON_STEEL_01	                = 83,   //!< IRON_STEEL_01
        eOBJECT_IRON_STEEL_02	                = 84,   //!< IRON_STEEL_02
        eOBJECT_IRON_STONE_01	                = 85,   //!< IRON_STONE_01
        eOBJECT_IRON_STONE_02	                = 86,   //!< IRON_STONE_02
        eOBJECT_IRON_STONE_03	                = 87,   //!< IRON_STONE_03
        eOBJECT_IRON_TUNK_01	                = 88,   //!< IRON_TUNK_01
        eOBJECT_IRON_POD_01	                    = 89,   //!< IRON_POD_01
        eOBJECT_ROCK_CUCTUS_01	                = 90,   //!< ROCK_CUCTUS_01
        eOBJECT_ROCK_CUCTUS_02	                = 91,   //!< ROCK_CUCTUS_02
        eOBJECT_ROCK_PLANT_01	                = 92,   //!< ROCK_PLANT_01
        eOBJECT_ROCK_PLANT_02	                = 93,   //!< ROCK_PLANT_02
        eOBJECT_ROCK_ROCK_01	                = 94,   //!< ROCK_ROCK_01
        eOBJECT_ROCK_ROCK_02	                = 95,   //!< ROCK_ROCK_02
        /// <summary>
        /// SAND spans 104 to 116. Its six CUCTUS entries at 104 to 109 are the longest run of one
        /// sub-kind in the enum.
        /// </summary>
        eOBJECT_ROCK_ROCK_03	                = 96,   //!< ROCK_ROCK_03
        eOBJECT_ROCK_ROCK_04	                = 97,   //!< ROCK_ROCK_04
        eOBJECT_ROCK_STONE_01	                = 98,   //!< ROCK_STONE_01
        eOBJECT_ROCK_STONE_02	                = 99,   //!< ROCK_STONE_02
        eOBJECT_ROCK_STONE_03	                = 100,  //!< ROCK_STONE_03
        eOBJECT_ROCK_TREE_01	                = 101,  //!< ROCK_TREE_01
        eOBJECT_ROCK_TREE_02	                = 102,  //!< ROCK_TREE_02
        eOBJECT_ROCK_TREE_03	                = 103,  //!< ROCK_TREE_03
        eOBJECT_SAND_CUCTUS_01	                = 104,  //!< SAND_CUCTUS_01
        eOBJECT_SAND_CUCTUS_02	                = 105,  //!< SAND_CUCTUS_02
        eOBJECT_SAND_CUCTUS_03	                = 106,  //!< SAND_CUCTUS_03
        eOBJECT_SAND_CUCTUS_04	                = 107,  //!< SAND_CUCTUS_04
        eOBJECT_SAND_CUCTUS_05	                = 108,  //!< SAND_CUCTUS_05
        /// <summary>
        /// SNOW spans 117 to 128 with twelve entries, including SNOW_SNOW_01 and 02 at 120 and 121.
        /// </summary>
        eOBJECT_SAND_CUCTUS_06	                = 109,  //!< SAND_CUCTUS_06
        eOBJECT_SAND_PLANT_01	                = 110,  //!< SAND_PLANT_01
        eOBJECT_SAND_PLANT_02	                = 111,  //!< SAND_PLANT_02
        eOBJECT_SAND_STONE_01	                = 112,  //!< SAND_STONE_01
        eOBJECT_SAND_STONE_02	                = 113,  //!< SAND_STONE_02
        eOBJECT_SAND_STONE_03	                = 114,  //!< SAND_STONE_03
        eOBJECT_SAND_TREE_01	                = 115,  //!< SAND_TREE_01
        eOBJECT_SAND_TREE_02	                = 116,  //!< SAND_TREE_02
        eOBJECT_SNOW_FLOWER_01	                = 117,  //!< SNOW_FLOWER_01
        eOBJECT_SNOW_FLOWER_02	                = 118,  //!< SNOW_FLOWER_02
        eOBJECT_SNOW_PLANT_01	                = 119,  //!< SNOW_PLANT_01
        eOBJECT_SNOW_SNOW_01	                = 120,  //!< SNOW_SNOW_01
        /// <summary>
        /// STONE spans 129 to 135. As a prefix it is separate from the STONE sub-kind inside AQUA,
        /// DESERT, FIRE and other groups, so matching on the text STONE alone would catch both.
        /// </summary>
        eOBJECT_SNOW_SNOW_02	                = 121,  //!< SNOW_SNOW_02
        eOBJECT_SNOW_SNOWMAN_01	                = 122,  //!< SNOW_SNOWMAN_01
        eOBJECT_SNOW_STONE_01	                = 123,  //!< SNOW_STONE_01
        eOBJECT_SNOW_STONE_02	                = 124,  //!< SNOW_STONE_02
        eOBJECT_SNOW_STONE_03	                = 125,  //!< SNOW_STONE_03
        eOBJECT_SNOW_TREE_01	                = 126,  //!< SNOW_TREE_01
        eOBJECT_SNOW_TREE_02	                = 127,  //!< SNOW_TREE_02
        /// <summary>
        /// WATER spans 136 to 151 with sixteen entries and is the last group.
        /// </summary>
        eOBJECT_SNOW_TREE_03	                = 128,  //!< SNOW_TREE_03
        eOBJECT_STONE_CRYSTAL_01	            = 129,  //!< STONE_CRYSTAL_01
        eOBJECT_STONE_CRYSTAL_02	            = 130,  //!< STONE_CRYSTAL_02
        eOBJECT_STONE_CRYSTAL_03	            = 131,  //!< STONE_CRYSTAL_03
        eOBJECT_STONE_PLANT_01	                = 132,  //!< STONE_PLANT_01
        eOBJECT_STONE_STONE_01	                = 133,  //!< STONE_STONE_01
        eOBJECT_STONE_STONE_02	                = 134,  //!< STONE_STONE_02
        eOBJECT_STONE_STONE_03	                = 135,  //!< STONE_STONE_03
        eOBJECT_WATER_BIN_01	                = 136,  //!< WATER_BIN_01
        eOBJECT_WATER_BIN_02	                = 137,  //!< WATER_BIN_02
        eOBJECT_WATER_HIBISCUS_01	            = 138,  //!< WATER_HIBISCUS_01
        eOBJECT_WATER_HIBISCUS_02	            = 139,  //!< WATER_HIBISCUS_02
        eOBJECT_WATER_KAI_01	                = 140,  //!< WATER_KAI_01
        eOBJECT_WATER_KAI_02	                = 141,  //!< WATER_KAI_02
        eOBJECT_WATER_KAI_03	                = 142,  //!< WATER_KAI_03
        eOBJECT_WATER_KAI_04	                = 143,  //!< WATER_KAI_04
        eOBJECT_WATER_PLANT_01	                = 144,  //!< WATER_PLANT_01
        eOBJECT_WATER_PLANT_02	                = 145,  //!< WATER_PLANT_02
        eOBJECT_WATER_PLANT_03	                = 146,  //!< WATER_PLANT_03
        eOBJECT_WATER_PLANT_04	                = 147,  //!< WATER_PLANT_04
        eOBJECT_WATER_STONE_01	                = 148,  //!< WATER_STONE_01
        eOBJECT_WATER_STONE_02	                = 149,  //!< WATER_STONE_02
        eOBJECT_WATER_STONE_03	                = 150,  //!< WATER_STONE_03
        /// <summary>
        /// At 151 this is the highest value and the last member. An array indexed directly by the
        /// raw value needs 152 slots, because slot 0 matches no member.
        /// </summary>
        eOBJECT_WATER_YASHINOKI_01	            = 151,  //!< WATER_YASHINOKI_01
    }
}
