/// <summary>
/// IDs 1 and 11 are not used, and these values are read from event scripts, so they must not be
/// renumbered.
/// </summary>
public static class BustupEventCommandID {
	public enum EBECOM {
		eBECOM_CHARA_IN_L = 2, // キャラを左から
		eBECOM_CHARA_IN_R = 3, // キャラを右から
		eBECOM_CHARA_OUT_L = 4, // キャラを左へ
		eBECOM_CHARA_OUT_R = 5, // キャラを右へ
		eBECOM_STILL_IN = 6, // スチルを表示
		eBECOM_STILL_OUT = 7, // スチルを非表示
		eBECOM_PLAY_SE = 8, // SE再生
		eBECOM_PLAY_BGM = 9, // BGM再生
		eBECOM_STOP_BGM = 10, // BGM停止
		eBECOM_WAIT = 12, // 指定の値の時間分ウェイト
		eBECOM_CHARA_FADE_IN_L = 13, // キャラをフェード付きで左から
		eBECOM_CHARA_FADE_IN_R = 14, // キャラをフェード付きで右から
		eBECOM_CHARA_FADE_OUT_L = 15, // キャラを左へフェード付きで
		eBECOM_CHARA_FADE_OUT_R = 16, // キャラを右へフェード付きで
		eBECOM_STILL_BLACK_IN = 17, // スチルを黒背景付きで表示
		eBECOM_STILL_BLACK_OUT = 18, // スチルを黒背景付きで非表示
		eBECOM_STILL_IN_NO_FADE = 19, // スチルをフェード無しで表示
		eBECOM_STILL_OUT_NO_FADE = 20, // スチルをフェード無しで非表示
		/// <summary>
		/// Used only for the skip-indicator blinking.
		/// </summary>
		eBECOM_SKIP_IN = 21, // スキップ点滅専用
		eBECOM_SKIP_END = 22, // スキップ点滅専用
		eBECOM_STILL_BLACK_IN_NO_FADE = 23, // スチルを黒背景付きでフェード無しで表示
		eBECOM_STILL_BLACK_OUT_NO_FADE = 24, // スチルを黒背景付きでフェード無しで非表示
		eMAX = 25,
	};
}
