/*
 * Defines two numbering schemes for characters: ECHARA_PARAM_ID gives players, their weapon parts
 * and enemies explicit, non-contiguous values, while ECHARA_PLAYER_ID numbers playable characters
 * densely from 1. Members with the same name differ in value between the two enums, so a
 * conversion has to go by name and not by casting the number.
 */
using UnityEngine;


/// <summary>
/// キャラクターのパラメーターID
/// キャラクターのID
/// </summary>
public static class CharaParamID
{
    //プレイヤーキャラクター
    public enum ECHARA_PARAM_ID
    {
		//--------------------------------------------------
		// プレイヤー
		//--------------------------------------------------
		//顔
		ePL_SWD_01 = 1,
		/// <summary>
		/// Values are set one by one and do not follow declaration order; no two members share a
		/// value, and numbers such as 2, 4, 6 and 116 are still unused.
		/// </summary>
		ePL_LAN_01 = 3,
		ePL_GRT_01 = 5,
		ePL_HAM_01 = 7,
		ePL_RAP_01 = 8,

		ePL_SWD_02 = 96,
		ePL_GRT_02 = 97,
		ePL_LAN_02 = 114,

		/// <summary>
		/// These two have no counterpart in ECHARA_PLAYER_ID.
		/// </summary>
		ePL_SDHAM_01 = 117,
		ePL_SDRAP_01 = 118,

		//刃１回部分
		eSH_M_01 = 9,
		eSH_M_02 = 10,
		eSH_M_03 = 11,
		eSH_M_04 = 12,
		eSH_M_05 = 106,
		eSH_M_06 = 107,
		//射撃部分
		eSH_F_01 = 100,
		eSH_F_02 = 101,
		eSH_F_03 = 102,
		eSH_F_04 = 103,
		eSH_F_05 = 108,
		eSH_F_06 = 109,

		//小盾回部分
		eSD_M_01 = 104,
		eSD_M_02 = 110,
		eSD_M_03 = 111,
		//小盾射撃部分
		eSD_F_01 = 105,
		eSD_F_02 = 112,
		eSD_F_03 = 113,

		//--------------------------------------------------
		// 通常雑魚
		//--------------------------------------------------
		// 海賊海
        eEN_AJI_001 = 13,	//アジン
		eEN_ANAGO_001 = 14,	//アナゴン
		// 海賊海内海
		eEN_ISE_EBI_001 = 17,	//イセッポ
		eEN_AMA_EBI_001 = 18,	//アマエッピ
		eEN_KURUMA_EBI_001 = 19,	//クルッマ
		eEN_BOTAN_EBI_001 = 20,	//ボタッニ
		eEN_BOSS_EBI_001 = 21,	//ザリッガニ

		//マグロの群れ
		eEN_KATSUO_001 = 23,	//カツウオン
		eEN_KURO_MAGURO_001 = 24,	//クロマグロン
		eEN_BINNAGA_001 = 25,	//ビンナゴン
		eEN_KIHADA_001 = 26,	//キハダッコ
		eEN_MEBACHI_001 = 27,	//メバッチコン
		eEN_BOSS_MAGURO_001 = 28,	//グロマグロン

		//鯖と鮭
		eEN_KOHADA_001 = 30,
		eEN_IWASHI_001 = 31,
		eEN_SAKE_001 = 32,
		eEN_SALMON_001 = 33,
		//サンマ
		eEN_SABA_001 = 36,
		eEN_SANMA_001 = 37,

		//イカの群れ
		eEN_SURUME_IKA_001 = 38,	//スルメッティ
		eEN_HOTARU_IKA_001 = 39,	//ホタルッカ
		eEN_YARI_IKA_001 = 40,	//ヤリッカ
		eEN_BOSS_IKA_001 = 41,	//テッカメッグ

		//カニの群れ
		eEN_ZUWAI_KANI_001 = 42,	//ズワージン
		eEN_TARABA_KANI_001 = 44,	//タラッバー
		eEN_BOSS_KANI_001 = 45,	//ズワイガンマ

		eEN_HIRAME_001 = 47,	//ヒラクル
		eEN_MAKO_KAREI_001 = 48,	//マコッガレ
		eEN_ISHI_KAREI_001 = 94,    //イシッガレ
		eEN_HOSHI_KAREI_001 = 95,   //ホシッガレ
		eEN_FUGU_001 = 50,	//フグー

		eEN_BURI_001 = 51,
		eEN_HAMACHI_001 = 52,
		eEN_KANPACHI_001 = 53,

		//貝の群れ
		eEN_HOTATE_KAI_001 = 54,
		eEN_BOSS_KAI_001 = 63,
		eEN_BAFUN_UNI_001 = 55,
		eEN_MURASAKI_UNI_001 = 56,
		eEN_AKA_UNI_001 = 57,
		eEN_EZO_AWABI_001 = 59,
		eEN_KURO_AWABI_001 = 60,
		eEN_MADAKA_AWABI_001 = 61,
		eEN_HOKKI_KAI_001 = 66,
		eEN_MIRU_KAI_001 = 67,
		eEN_AKA_KAI_001 = 68,

		//タコの群れ
		eEN_KI_TAI_001 = 69,
		eEN_KURO_TAI_001 = 70,
		eEN_CHI_TAI_001 = 71,
		eEN_MA_TAI_001 = 72,

		eEN_II_TAKO_001 = 73,
		eEN_MA_TAKO_001 = 74,
		eEN_MIZU_TAKO_001 = 75,

        // ビジュアル観賞用
        eVI_MASTER_01 = 115,
    };
}
/// <summary>
/// キャラクターのプレイヤーID
/// </summary>
public static class CharaPlayerID
{
    //プレイヤーキャラクター
    public enum ECHARA_PLAYER_ID
    {
		ePL_SWD_01 = 1,
		/// <summary>
		/// Implicit numbering makes this 2, while ePL_LAN_01 in ECHARA_PARAM_ID is 3; likewise
		/// ePL_SWD_02 is 6 here but 96 there.
		/// </summary>
		ePL_LAN_01,
		ePL_GRT_01,
		ePL_HAM_01,
		ePL_RAP_01,
		ePL_SWD_02,
		ePL_GRT_02,
		ePL_LAN_02,
		/// <summary>
		/// eMAX is 9, one past the last character, so a table indexed directly by these values
		/// needs 9 slots with slot 0 unused, and a loop from 1 while below eMAX visits all eight.
		/// </summary>
		eMAX,
    };
}
