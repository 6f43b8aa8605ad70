/// <summary>
/// Gives each action entry an explicit ID from 1 through 28, with no gaps and in declaration order.
/// Because every value is written out, inserting or reordering members does not shift existing IDs,
/// and stored or tabled IDs rely on these numbers staying fixed.
/// </summary>
public static class ActionTable {
    public enum EActionTable {
        ePL_GRT_01 = 1,
        eSA01_01 = 2,
        ePL_LAN_01 = 3,
        eOCT_01 = 4,
        eTWO_01 = 5,
        ePL_SWD_01 = 6,
        eSNE_01 = 7,
        eSA03_01 = 8,
        ePL_RAP_01 = 9,
        eZAK_01 = 10,
        ePL_HAM_01 = 11,
        eCLU_01 = 12,
        eSH_M_01 = 13,
        eOCT_BOSS_U_01 = 14,
        eSH_F_01 = 15,
        eSA01_BOSS_W_01 = 16,
        eSA03_BOSS_F_01 = 17,
        eCLU_BOSS_F_01 = 18,
        eTWO_BOSS_W_01 = 19,
        eSD_SHT_01 = 20,
        eSD_LNG_01 = 21,
        eSD_MDC_01 = 22,
        ePL_GRT_02 = 23,
        ePL_SWD_02 = 24,
        ePL_LAN_02 = 25,
        eVI_MASTER_01 = 26,
        ePL_SDHAM_01 = 27,
        ePL_SDRAP_01 = 28,
    };
}
