using UnityEngine;

/// <summary>
/// キャラクターのモーションID
/// </summary>
enum ECHARAACTIONID {
    /// <summary>
    /// Motion IDs count up from 0; inserting a member shifts every later ID, and anything keyed by
    /// the numeric value then breaks.
    /// </summary>
    eIDLE,						//通常状態
    eWALK,						//歩き
    eRUN,						//おにぎりを持った状態
    eATTACK,					//攻撃モーション1    
    eATTACK2,					//攻撃モーション2
    eATTACK3,					//攻撃モーション3
    eDAMAGE,					//ダメージ時
    eDEAD,						//HP０状態

    eFALL,						//落下

    eSPECIAL_ATACK1,            //特定キャラクターの必殺1         
    eSPECIAL_ATACK2,            //特定キャラクターの必殺2      
    eSPECIAL_ATACK3,            //特定キャラクターの必殺3

    eACTIVE_SKILL1,             //機械天狗 専用
    ePASSIVE_SKILL1,            //風の輩 専用

	eCUTIN_WIN,					//カットイン勝利

	ePREDATION,					//兵士キャラの襲撃			


    //イベント専用
	eSIT,						//椅子座り
	eSIT_LP,					//椅子座りLOOP
	eSIT_EAT,					//椅子食事
	eSIT_STAND,					//椅子座りから立つ
	eSIT_DAMAGE,				//椅子座り被ダメ
    eSIT_DEAD,					//椅子座り死亡
	eDEAD_STAND,				//倒れから立ち上がる（復活）

	eSIT_IRRITATED,				//椅子座りイライラ

	ePANIC_RUN,					//パニック下屋台から逃げる
					
	eROCKET,					//ロケット打ち。機械天狗

	eHOLD_SUSHI,                //リザルト待機専用

    eIRRITATED,                 //イライラ
	eENTRY,						//登場
	eREPAIR,					//修理

	eTIMEUP,					//時間切れ　試合終了

	eGUEST1,
	eGUEST2,

	eSHOCK,						//ショック演出
	eSTAN,						//スタン演出
	eDODGE,						//回避

	eBOSS_ENTER,				//ボス登場

	/// <summary>
	/// eMAX equals the motion count, so new motions go before it.
	/// </summary>
	eMAX,
};
