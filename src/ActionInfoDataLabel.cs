//----------------------------------------------
// ActionInfoDataLabel
// @note アクションインフォデータ識別ラベル
//----------------------------------------------
public static class ActionInfoDataLabel
{

    /// <summary>
    /// Only the first entry is numbered. The rest count up by one, so inserting or reordering
    /// entries shifts every later value.
    /// </summary>
    public enum EActionInfoData
    {
        NML_PL_COLLECT_FOOD = 1,	// [常設] [プレイヤー] 食料収集完了時
        NML_SS_GUEST,	            // [常設] [屋台]       来客時
        WNG_SS_NO_FOOD,	            // [警告] [屋台]       食料在庫がない時
        DNG_SS_DAMAGE,	            // [危険] [屋台]       屋台にダメージが発生した時
        /// <summary>
        /// Fires when life falls below one third.
        /// </summary>
        DNG_PL_LIFE_MIN,	        // [危険] [プレイヤー] 寿命が3分の一を切った時
        NML_GAMECLEAR,	            // [常設] [屋台]       攻略終了演出後
        DNG_GAMEOVER,	            // [危険] [屋台]       屋台が失くなったら
        WAVE_START,	                // [警告] ウェーブ開始
        WAVE_FINISH,	            // [警告] ウェーブ終了
        /// <summary>
        /// Fires with the wave count already reached when the final wave starts.
        /// </summary>
        WAVE_FINAL_START,	        // [警告] ラストウェーブ開始(ファイナルウェーブ開始の時ウェーブを到達しているので、そのウェーブ数)
        Test01, 					// テスト
        Test02, 					// テスト
        Test03, 					// テスト
        Test04,						// テスト
        WHITE1_000,
        WHITE1_001,
        WHITE1_002,
        WHITE1_003,

        WHITE2_000,
        WHITE2_001,

        YELLOW_000,
        YELLOW_001,
        YELLOW_002,
        YELLOW_003,
        YELLOW_004,
        YELLOW_005,

        RED_000,
        RED_001,
        RED_002,

        WHITE_004,
    };

}


//----------------------------------------------
// End
//----------------------------------------------
