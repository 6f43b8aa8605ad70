/// <summary>
/// Names bust-up event lists by explicit integer IDs that do not follow declaration order. For
/// example, eBELIST_SCENARIO_V100_S290 is 103 although it sits between S280 (72) and S300 (73), and
/// eBELIST_TEST_055 is 115. The values span 7 to 115 with gaps such as 1 to 6, 10, 12, 27 to 29, 37
/// to 41 and 68. Member names therefore say nothing about the numbers behind them. Changing a value
/// changes which stored or tabled ID the name matches, while moving a line changes nothing. A new
/// member must get a value that no other member uses.
/// </summary>
public static class BustupEventListID {
    public enum EBELIST {
        eBELIST_TEST_05 = 7,
        eBELIST_TEST_055 = 115,
        eBELIST_TEST_06 = 8,
        eBELIST_TEST_07 = 9,
        eBELIST_TEST_09 = 11,
        eBELIST_TEST_11 = 13,
        eBELIST_TEST_12 = 14,
        eBELIST_TEST_13 = 15,
        eBELIST_TEST_16 = 18,
        eBELIST_TEST_17 = 19,
        eBELIST_TEST_18 = 20,
        eBELIST_TEST_19 = 21,
        eBELIST_TEST_20 = 22,
        eBELIST_TEST_21 = 23,
        eBELIST_TEST_22 = 24,
        eBELIST_TEST_23 = 25,
        eBELIST_TEST_24 = 26,
        eBELIST_TEST_28 = 30,
        eBELIST_TEST_29 = 31,
        eBELIST_TEST_30 = 32,
        eBELIST_TEST_31 = 33,
        eBELIST_TEST_32 = 34,
        eBELIST_TEST_33 = 35,
        eBELIST_TEST_34 = 36,
        eBELIST_TEST_40 = 42,
        eBELIST_TEST_41 = 114,
        eBELIST_GACHA_000 = 113,
        eBELIST_GACHA_001 = 105,
        eBELIST_GACHA_002 = 106,
        eBELIST_GACHA_003 = 107,
        eBELIST_GACHA_004 = 108,
        eBELIST_GACHA_005 = 109,
        eBELIST_GACHA_006 = 110,
        eBELIST_GACHA_007 = 111,
        eBELIST_GACHA_008 = 112,
        eBELIST_SCENARIO_V100_S000 = 43,
        eBELIST_SCENARIO_V100_S010 = 44,
        eBELIST_SCENARIO_V100_S020 = 45,
        eBELIST_SCENARIO_V100_S030 = 46,
        eBELIST_SCENARIO_V100_S040 = 47,
        eBELIST_SCENARIO_V100_S050 = 48,
        eBELIST_SCENARIO_V100_S060 = 49,
        eBELIST_SCENARIO_V100_S070 = 50,
        eBELIST_SCENARIO_V100_S080 = 51,
        eBELIST_SCENARIO_V100_S090 = 52,
        eBELIST_SCENARIO_V100_S100 = 53,
        eBELIST_SCENARIO_V100_S110 = 54,
        eBELIST_SCENARIO_V100_S120 = 55,
        eBELIST_SCENARIO_V100_S130 = 56,
        eBELIST_SCENARIO_V100_S140 = 57,
        eBELIST_SCENARIO_V100_S150 = 58,
        eBELIST_SCENARIO_V100_S160 = 59,
        eBELIST_SCENARIO_V100_S170 = 60,
        eBELIST_SCENARIO_V100_S180 = 61,
        eBELIST_SCENARIO_V100_S190 = 62,
        eBELIST_SCENARIO_V100_S200 = 63,
        eBELIST_SCENARIO_V100_S210 = 64,
        eBELIST_SCENARIO_V100_S220 = 65,
        eBELIST_SCENARIO_V100_S230 = 66,
        eBELIST_SCENARIO_V100_S240 = 67,
        eBELIST_SCENARIO_V100_S250 = 69,
        eBELIST_SCENARIO_V100_S260 = 70,
        eBELIST_SCENARIO_V100_S270 = 71,
        eBELIST_SCENARIO_V100_S280 = 72,
        eBELIST_SCENARIO_V100_S290 = 103,
        eBELIST_SCENARIO_V100_S300 = 73,
        eBELIST_SCENARIO_V100_S310 = 74,
        eBELIST_SCENARIO_V100_S320 = 75,
        eBELIST_SCENARIO_V100_S330 = 76,
        eBELIST_SCENARIO_V100_S340 = 77,
        eBELIST_SCENARIO_V100_S350 = 78,
        eBELIST_SCENARIO_V100_S360 = 79,
        eBELIST_SCENARIO_V100_S370 = 80,
        eBELIST_SCENARIO_V100_S380 = 81,
        eBELIST_SCENARIO_V100_S385 = 82,
        eBELIST_SCENARIO_V100_S390 = 83,
        eBELIST_SCENARIO_V100_S395 = 84,
        eBELIST_SCENARIO_V100_S400 = 85,
        eBELIST_SCENARIO_V100_S410 = 86,
        eBELIST_SCENARIO_V100_S420 = 87,
        eBELIST_SCENARIO_V100_S430 = 88,
        eBELIST_SCENARIO_V100_S440 = 89,
        eBELIST_SCENARIO_V100_S450 = 90,
        eBELIST_SCENARIO_V100_S460 = 91,
        eBELIST_SCENARIO_V100_S465 = 92,
        eBELIST_SCENARIO_V100_S470 = 93,
        eBELIST_SCENARIO_V100_S475 = 94,
        eBELIST_SCENARIO_V100_S480 = 95,
        eBELIST_SCENARIO_V100_S490 = 96,
        eBELIST_SCENARIO_V100_S500 = 97,
        eBELIST_SCENARIO_V100_S510 = 98,
        eBELIST_SCENARIO_V100_S520 = 99,
        eBELIST_SCENARIO_V100_S530 = 100,
        eBELIST_SCENARIO_V100_S600 = 101,
        eBELIST_SCENARIO_V100_S610 = 102,
        eBELIST_SCENARIO_V100_S620 = 104,
        /// <summary>
        /// eMAX is 105, the same value as eBELIST_GACHA_001, and the members valued 106 to 115 lie
        /// above it. Code that treats eMAX as an exclusive upper bound would skip those lists.
        /// Converting 105 to text may yield either name, because .NET does not specify which name
        /// wins for duplicate values.
        /// </summary>
        eMAX = 105,
    };
}
