public static class BustupEventCharaID {
	/// <summary>
	/// Declaration order is not numeric order. Each value is a fixed character ID from the event
	/// data, and variants of one character are scattered across the range.
	/// </summary>
	public enum EBECHARA {
		eBECHARA_PL_SWD_01 = 1, // スタンド立ち絵
		/// <summary>
		/// Expression variants have their own IDs and are not offsets from the base character.
		/// </summary>
		eBECHARA_PL_SWD_01_ANG = 27, // スタンド立ち絵 怒り
		eBECHARA_PL_SWD_01_HPY = 14, // スタンド立ち絵 喜び
		eBECHARA_PL_SWD_01_SAD = 15, // スタンド立ち絵 哀しみ
		eBECHARA_PL_SWD_01_SUR = 16, // スタンド立ち絵 驚き
		eBECHARA_PL_SWD_01_TRO = 34, // スタンド立ち絵 困り
		eBECHARA_NP_KAN_01 = 9, // 案内人(少女)
		eBECHARA_NP_KAN_01_ANG = 10, // 案内人(少女) 怒り
		eBECHARA_NP_KAN_01_HPY = 11, // 案内人(少女) 喜び
		eBECHARA_NP_KAN_01_SAD = 12, // 案内人(少女) 哀しみ
		eBECHARA_NP_KAN_01_SUR = 13, // 案内人(少女) 驚き
		eBECHARA_NP_KAN_01_TALK = 35, // 案内人(少女) 喋り
		eBECHARA_PL_LAN_01 = 2, // ランス
		eBECHARA_PL_GRT_01 = 3, // グレートソード
		eBECHARA_PL_HAM_01 = 4, // ハンマー
		eBECHARA_PL_RAP_01 = 5, // レイピア
		eBECHARA_PL_SWD_02 = 6, // カトラス
		eBECHARA_PL_GRT_02 = 7, // 大剣「洞爺湖」
		eBECHARA_PL_LAN_02 = 8, // 槍「心槍変化」
		eBECHARA_NP_SHP_01 = 18, // ダンシングピーコック
		eBECHARA_NP_SHP_01_SAD = 28, // ダンシングピーコック
		eBECHARA_NP_SHP_01_SUR = 29, // ダンシングピーコック
		eBECHARA_NP_SHP_02 = 17, // ジェノサイド
		eBECHARA_NP_SHP_02_SAD = 30, // ジェノサイド
		eBECHARA_NP_SHP_02_SUR = 31, // ジェノサイド
		eBECHARA_NP_SHP_TWO_01 = 33, // 双剣
		eBECHARA_NP_SHP_03 = 19, // ヴァルキリーローズ
		eBECHARA_NP_SHP_03_SUR = 32, // ヴァルキリーローズ
		eBECHARA_BS_SAK_01 = 20, // とげ王
		eBECHARA_BS_CLU_01 = 21, // クラウド
		eBECHARA_BS_TWO_01 = 22, // トゥーム
		eBECHARA_BS_SAK_03 = 23, // スパイダー
		eBECHARA_BS_OCT_01 = 24, // オクトRAIN
		eBECHARA_EN_ZAK_02 = 25, // ザクZ型
		eBECHARA_EN_SAK_01 = 26, // フロンティア・サキュバス
		eMAX = 27,
	};
}
