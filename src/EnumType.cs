/*
 * ゲームルール
 */
public enum EGAME_RULE
{
	/* アイテム集め */
	eCOLLECT_ITEM = 0,
	/* タイムアタック */
	eTIME_ATTACK,
}

/*
 * ギフト削除理由
 */
public enum EGIFT_DELETE_REASON
{
	/* 未開封 */
	UNOPEN = 0,
	/* ユーザーが開封 */
	USER_OPEN = 1,
	/* 期限が来た */
	TIME_OVER = 10,
	/* 所持数オーバー */
	CAPACITY_OVER	= 11,
}

/*
 * ギフト送信理由
 */
public enum EGIFT_SEND_REASON
{
	/// <summary>
	/// Every member has an explicit value, with gaps such as 30 to 40 unused, so inserting or
	/// reordering members leaves the integers of the existing ones unchanged.
	/// </summary>
	NONE = 0, /* なし */
	LOGIN_BONUS = 10, /* ログインボーナス */
	QUEST = 20, /* クエスト */
	REVIEW_BONUS = 50, /* レビューボーナス */
	ALL_PRESENT = 60, /* 全体プレゼント */
	MANAGE_TOOL = 100, /* 管理ツールから */
	NOAH = 110, /* 管理ツールから（ノア課金）*/
}

/*
 * ギフトタイプ
 */
public enum EGIFT_TYPE
{
	/// <summary>
	/// Values are explicit and sparse: 2, 4 and 6 to 99 have no member. Casting such an int to
	/// EGIFT_TYPE still succeeds in C# and yields a value that matches no named member.
	/// </summary>
	NONE = 0, //特に無し
	GAME_MONEY = 1, // ゲーム内のお金
	PAID_POINT_FREE = 3, // 課金通貨（無料）
	PAID_POINT = 5,	// 課金通貨

	GAME_WEAPON_BALL	= 100,	//ゲーム内武器玉

	GAME_SKILL_ITEM		= 101,	//ゲーム内システム玉

	GAME_STALL_PART		= 110,	//屋台_パーツ
	GAME_STALL_WEAPON	= 111,	//屋台_武器
	GAME_STALL_COLOR	= 112,	//屋台_カラーパターン

	GAME_CHARACTER		= 120,	//プレイヤーキャラ

	BOOST_EXPERIENCE_TWO	= 130,	//経験値2倍
	BOOST_MONEY_TWO			= 140,	//ゲーム内マネー2倍

	PARAMETER_UP			= 200,	//パラメータにアップ
}

/*
 * インゲームエフェクトタイプ
 */
public enum EINGAME_EFFECT_TYPE
{
	eINGAME_TYPE_MONEY = 0,	//お金
}

/*
 * キイオペタイプ
 */
public enum EKIIOP_TYPE
{
	/// <summary>
	/// No explicit values, so the members count up from 0: eCREATE is 0 and ePAIDPOINT is 3.
	/// Reordering them changes these numbers.
	/// </summary>
	eCREATE = 0,
	eDELETE,
	eUPDATE,
	ePAIDPOINT,
}

/*
 * 抽選タイプ
 */
public enum ELOTTERY_TYPE
{
	eLOTTERY_TYPE_GAME_MONEY = 0,	//ゲーム内マネー
	eLOTTERY_TYPE_PAID_POINT = 1,	//有料ポイント
}

/*
 * 敵の攻撃先
 */
public enum ENEMYTARGET_TYPE
{
	/// <summary>
	/// eNON is 0 and the rest count up by one, ending with eVISITER_SOLDIER at 11.
	/// </summary>
	eNON = 0,
	ePLAYER,
	eVISITER,
	eSUSHISTALL,
	eHOUSE,
	eENEMYBASE,
	eRUBBLE,
	eENEMYHOUSE,
	eSOLDIER,
	eENEMYBASE_RUBBLE,
	eHOUSE_RUBBLE,
	eVISITER_SOLDIER,

}

/*
 * 次の階層に進むシーンステータス
 */
public enum ENEXT_FLOOR_SCENE_STATUS
{
	eMIN = 0,

	eNEXT_FLOOR,
	eEND,

}

/*
 * オブジェクト設置制約
 */
public enum EOBJECT_PLACE_CONSTRAINT
{
	/// <summary>
	/// eOBJECT_PLACE_MIN and eOBJECT_PLACE_NONE share 0 and are the same value. Enum.ToString on 0
	/// can therefore return either name.
	/// </summary>
	eOBJECT_PLACE_MIN = 0,
	eOBJECT_PLACE_NONE = 0,	//何も乗らない箇所
	eOBJECT_PLACE_SAND,		//砂地
	eOBJECT_PLACE_GRASS,	//草地
	eOBJECT_PLACE_WALL,		//壁
	eOBJECT_PLACE_SEA,		//海＆水
	eOBJECT_PLACE_BLOCK,	//積み荷アイテム設置不可だが、障害物設置可能

	/// <summary>
	/// eOBJECT_PLACE_MAX is 6, which is one past eOBJECT_PLACE_BLOCK (5). A loop from 0 up to but
	/// excluding it visits each placement kind, NONE included, exactly once.
	/// </summary>
	eOBJECT_PLACE_MAX,

}

/*
 * オブジェクトステータス
 */
public enum EOBJECT_STATUS
{
	eNORMAL = 0,
	eDROP,	//落とした直後
	eTAKE,	//タッチされて取得中
	eLOST,	//届かないので消える
	eSKY,	//空に舞う
	/// <summary>
	/// eMAX is 5, one past eSKY, so it equals the count of real statuses.
	/// </summary>
	eMAX,
}

/*
 * オブジェクトタイプ
 */
public enum EOBJECT_TYPE
{
	// マスター定義と変えないように！
	eOBJECT_TYPE_MIN = 0,
	/// <summary>
	/// DEFAULT shares 0 with MIN, and the members after it count up implicitly: eOBJECT_TYPE_SKULL
	/// is 11 and eOBJECT_TYPE_MAX is 12. Inserting a member shifts every value after it.
	/// </summary>
	eOBJECT_TYPE_DEFAULT = 0,
	eOBJECT_TYPE_ITEM	,	// アイテム
	eOBJECT_TYPE_BREAK	,	// 壊れる床（積み荷設置不可）
	eOBJECT_TYPE_JETUP	,	// ジェット移動床
	eOBJECT_TYPE_SLOW	,	// スロー移動床
	eOBJECT_TYPE_SLIP	,	// 滑る床
	eOBJECT_TYPE_FALL	,	// 落ちる床
	eOBJECT_TYPE_DAMAGE	,	// ダメージ床
	eOBJECT_TYPE_CRACK	,	// ひび蓋　	壊れる床と違い、下に行ける
	eOBJECT_TYPE_BARRICADE,	// バリケード
	eOBJECT_TYPE_ATTACK	,	// 遠距離攻撃オブジェクト
	eOBJECT_TYPE_SKULL	,	// ドクロ（ミツケルマン）
	eOBJECT_TYPE_MAX,
}

/*
 * 遺物効果
 */
public enum EPARAMETER_UP_TYPE
{
	/// <summary>
	/// ePARAMUP_NONE is 0 and the effects run 1 to 6, ending with ePARAMUP_RANGE.
	/// </summary>
	ePARAMUP_NONE = 0,
	ePARAMUP_LIFE,		//体力
	ePARAMUP_ATTACK,	//攻撃力
	ePARAMUP_DEFENCE,	//防御力
	ePARAMUP_CRITICAL,	//クリティカル率
	ePARAMUP_SKILL,		//特殊スキル発生率
	ePARAMUP_RANGE,		//射程範囲
}

/*
 * プラットホームタイプ
 */
public enum EPLATFORM_TYPE
{
	eIOS = 0,
	eANDROID,
}

/*
 * プレイヤー情報アニメーションタイプ
 */
public enum EPLAYERINFO_ANIM_TYPE
{
	/// <summary>
	/// These count from 0 in the same order as ESHOP_ANIM_TYPE, so damage, heal and warning are 0,
	/// 1 and 2 in both enums.
	/// </summary>
	ePLAYER_DAMAGE,		// ダメージ
	ePLAYER_HEAL,		// 回復
	ePLAYER_WARRING,	// 警告
}

/*
 * キャラクター管理のプロファイル項目
 */
public enum EPROFILE_TYPE
{
	eCHARACTER_MANAGER_UPDATE,	//通常update
	eCHARACTER_MANAGER_LATEUPDATE,	//通常lateupdate
	eASTAR_SERCH,	//A*探索
	eAI,			//AI（重複して計測に入っている）
	eAI_APPPOS,
	eAI_CHECK_AI_CHANGE,
	eAI_RANDOM_WALK,
	eAI_WAIT,
	eAI_APPROACH,
	eAI_AWAY,
	eAI_DAMAGE,
	eAI_APP_PLAYER,
	eAI_REPAIR_STALL,
	eAI_APP_STALL,
	eAI_CURED_STALL,
	eAI_AROUND_STALL,
	eAI_EAT,
	eAI_CROWD,
	eAI_ROUNDABOUT,
	eAI_ATTACK,

	/// <summary>
	/// eEND is 20, the number of profile entries before it, counted from eCHARACTER_MANAGER_UPDATE
	/// at 0.
	/// </summary>
	eEND,
}

/*
 * 報酬取得理由
 */
public enum EREWARD_REASON
{
	NONE = 0,
	PLANET = 1,
	CHALLENGE = 2,
}

/*
 * サーバーログ送信　カテゴリ分類
 */
public enum ESERVER_LOG_CATEGORY
{
	NONE = 0,
	UNITY = 1,
	KPI = 2,
}

/*
 * サーバーログ送信　ログレベル
 */
public enum ESERVER_LOG_LEVEL
{
	INFO = 0,
	WARNING = 1,
	ERROR = 2,
}

/*
 * サーバーログ送信　サブカテゴリ分類
 */
public enum ESERVER_LOG_SUBCATEGORY
{
	NONE = 0,
	UNITY_DEVELOPER = 1,
	UNITY_EXCEPTION = 2,
	UNITY_KPI = 3,
}

/*
 * お店アニメーションタイプ
 */
public enum ESHOP_ANIM_TYPE
{
	eSHOP_DAMAGE,		// ダメージ
	eSHOP_HEAL,			// 回復
	eSHOP_WARRING,		// 警告
}

/*
 * お店アイテムタイプ
 */
public enum ESHOP_ITEM_TYPE
{
	eITEM_TYPE_BOOST = 0,		// ブーストアイテム（１ゲーム○円）
	eITEM_TYPE_INGAME,		// ゲーム内アイテム（所有ポイントで購入）
}

/*
 * スキルセット　ID
 */
public enum ESKILLSET_ID
{
	eSKILL_SET_0001 = 1,
	eSKILL_SET_0002,
	eSKILL_SET_0003,
	eSKILL_SET_0004,
	eSKILL_SET_0005,
	eSKILL_SET_0006,
	eSKILL_SET_0007,
	eSKILL_SET_0008,
	eSKILL_SET_0009,
	eSKILL_SET_0010,
}

/*
 * スキル　ID
 */
public enum ESKILL_ID
{
	/// <summary>
	/// Numbering starts at 1, so eSKILL_001 through eSKILL_015 hold 1 to 15 and the eSAMPLE block
	/// takes 16 to 34.
	/// </summary>
	eSKILL_001 = 1,
	eSKILL_002,
	eSKILL_003,
	eSKILL_004,
	eSKILL_005,
	eSKILL_006,
	eSKILL_007,
	eSKILL_008,
	eSKILL_009,
	eSKILL_010,
	eSKILL_011,
	eSKILL_012,
	eSKILL_013,
	eSKILL_014,
	eSKILL_015,

	eSAMPLE_001,
	eSAMPLE_002,
	eSAMPLE_003,
	eSAMPLE_004,
	eSAMPLE_005,
	eSAMPLE_006,
	eSAMPLE_007,
	eSAMPLE_008,
	eSAMPLE_009,
	eSAMPLE_010,
	eSAMPLE_011,
	eSAMPLE_012,
	eSAMPLE_013,
	eSAMPLE_014,
	eSAMPLE_015,
	eSAMPLE_016,
	eSAMPLE_017,
	eSAMPLE_018,
	eSAMPLE_019,

	/// <summary>
	/// This continues after eSAMPLE_019 (34), so eSKILL_016 is 35, eSKILL_071 is 90 and eACTIVE_001
	/// to eACTIVE_008 are 91 to 98. From here on, the number in a skill name no longer equals its
	/// value.
	/// </summary>
	eSKILL_016,
	eSKILL_017,
	eSKILL_018,
	eSKILL_019,
	eSKILL_020,
	eSKILL_021,
	eSKILL_022,
	eSKILL_023,
	eSKILL_024,
	eSKILL_025,
	eSKILL_026,
	eSKILL_027,
	eSKILL_028,
	eSKILL_029,
	eSKILL_030,
	eSKILL_031,
	eSKILL_032,
	eSKILL_033,
	eSKILL_034,
	eSKILL_035,
	eSKILL_036,
	eSKILL_037,
	eSKILL_038,
	eSKILL_039,
	eSKILL_040,
	eSKILL_041,
	eSKILL_042,
	eSKILL_043,
	eSKILL_044,
	eSKILL_045,
	eSKILL_046,
	eSKILL_047,
	eSKILL_048,
	eSKILL_049,
	eSKILL_050,
	eSKILL_051,
	eSKILL_052,
	eSKILL_053,
	eSKILL_054,
	eSKILL_055,
	eSKILL_056,
	eSKILL_057,
	eSKILL_058,
	eSKILL_059,
	eSKILL_060,
	eSKILL_061,
	eSKILL_062,
	eSKILL_063,
	eSKILL_064,
	eSKILL_065,
	eSKILL_066,
	eSKILL_067,
	eSKILL_068,
	eSKILL_069,
	eSKILL_070,
	eSKILL_071,

	eACTIVE_001,
	eACTIVE_002,
	eACTIVE_003,
	eACTIVE_004,
	eACTIVE_005,
	eACTIVE_006,
	eACTIVE_007,
	eACTIVE_008,
}

/*
 * スシストール パーツ
 */
public enum ESUSHISTALLPARTS
{
	/// <summary>
	/// Starts at 1, so NORMAL is 1, TYPE02 is 2 and TYPe03 is 3, and no member is 0.
	/// </summary>
	NORMAL = 1,
	TYPE02,
	TYPe03,
}

/*
 * スシストール 武器の種類
 */
public enum ESUSHISTALLWEAPON
{
	/// <summary>
	/// NONE is 1 here, while ESUSHISTALL_WEAPON_TYPE uses 0 for NONE. The two enums therefore
	/// disagree on shared names: LASER is 3 here but 4 there.
	/// </summary>
	NONE = 1,	//なし

	GATLING,	//ガトリング砲

	LASER,		//米印派生レーザー

	MISSILE,	//バズーカ

	CANNON,		//キャノン砲

	FLAME,		//火炎放射器

	RAILGUN,	//レールガン

	CANNON2,		//キャノン(2号)
}

/*
 * スシストール 武器の攻撃タイプ
 */
public enum ESUSHISTALL_WEAPON_ATKTYPE
{
	NONE = 0,
	NORMAL,
	RANGE,
	PASS,
}

/*
 * スシストール 武器のタイプ
 */
public enum ESUSHISTALL_WEAPON_TYPE
{
	NONE = 0,
	GUN,
	CANNON,
	MISSILE,
	LASER,
	WAVE,
	FIRE,
	RAILGUN,
}

/*
 * テキスト表示タイプ
 */
public enum ETEXT_PRIORITY_TYPE
{
	eNORMAL,
	eWARNING,
	eDANGER,	// 危険^^;
}

/*
 * UIローディングアニメーション
 */
public enum EUI_LOADING_FULL_STATE
{
	/// <summary>
	/// MIN and SLEEP both equal 0, and MAX is 4, one past CLOSE_ANIME.
	/// </summary>
	MIN = 0,

	SLEEP = 0,
	OPEN_ANIME,
	EXEC,
	CLOSE_ANIME,
	MAX,
}

/*
 * UIタイプ
 */
public enum EUI_TYPE
{
	eUIUNDEFINE = 0,
	eUIPAUSETOP,
	eUISUSHISTOCK,
	eUIRESULT,
	eUIRESULT_SALES,
	eUIRESULT_GETITEM,
	eUIRESULT_SHIPMENT,
	eUIRESULT_QUESTDETAIL,
	eUIRESULT_LEVELUPSTATUS,
	eUIWORLD,
	eUIWORLDBG,
	eUIWORLD_QUESTDETAL,
	eUILOGIN_BONUS,

	eUIMENUTOP,
	eUITOP,
	eUITOPWORLD,

	eUISTATUS,
	eUICHARASELECT,

	eUISKILLDETAIL,
	eUISKILLEQUIP,
	eUISKILLSELL,
	eUISKILLUPGRADE,

	eUIWEAPONEQUIP,
	eUIWEAPONDETAIL,
	eUIWEAPONSELL,
	eUIWEAPONUPGRADE,

	eUIGACHA,
	eUICHARA_GACHA,
	eUISKILL_GACHA,

	eUISHOP,
	eUISHOP_PAID_POINT,
	eUISHOP_ITEM,
	eUISHOP_CHECKAGE,

	eUISUSHISTALL,
	eUISUSHISTALL_CHANGE,
	eUISUSHISTALL_WEAPON,
	eUISUSHISTALL_COLOR,

	eUIOTHERS,
	eUIOTHERS_OPTION,
	eUIOTHERS_INFOMATION,
	eUIOTHERS_GIFTBOX,
	eUIOTHERS_SUSHIBOOK,
	eUIOTHERS_ENEMYBOOK,
	eUIOTHERS_NAMECHANGE,
	eUIOTHERS_SETTING,
	eUIOTHERS_HELP,
	eUIOTHERS_CREDIT,
	eUIOTHERS_COPYRIGHTS,
	eUIOTHERS_RESOURCE_CONFIRM,
	eUIOTHERS_MODEL_CHANGE,
	
	/* 画面全体黒板 */
	eUIBLACK_OUT,

	eUITYPE_MAX,
	/// <summary>
	/// Declared after eUITYPE_MAX (51), so eUINONE is 52. An array or loop bounded by eUITYPE_MAX
	/// does not reach it.
	/// </summary>
	eUINONE,
}

/*
 * 武器タイプ
 */
public enum EWEAPON_TYPE
{
	eMIN = 0,

	eGREAT_SWORD = 1,
	eLANCE = 2,
	eSWORD = 3,
	eRAPIER = 4,
	eHAMMER = 5,

	/// <summary>
	/// eMAX is 6, one past eHAMMER. eMIN (0) is not a weapon, so real weapons occupy 1 to 5.
	/// </summary>
	eMAX,
}

/*
 * ワールドシーンステータス
 */
public enum EWORLD_SCENE_STATUS
{
	/// <summary>
	/// eMIN and eINIT share 0. The statuses count up to eEND at 8, and eMAX is 9.
	/// </summary>
	eMIN = 0,

	eINIT = 0,			/* 初期化 */
	eEVENT_CHECK,		/* イベントチェック */
	eEVENT_PLAY,		/* イベント中 */
	eSELECT_WORLD,		/* ワールド選択 */
	eSV_SEND_ENEMY_COLLECTION,		/* 図鑑送信 */
	eSV_SEND_SUSHI_COLLECTION,		/* 図鑑送信 */
	eERROR,				/* エラー*/
	eEND_EXEC,			/* 終了中 */
	eEND,				/* 終了 */

	eMAX,
}
