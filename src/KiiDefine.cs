/*
 * String constants the commands use to talk to server code: display and login name prefixes,
 * storage bucket names with their object ids or id prefixes, and server code endpoint names. The
 * bucket names key the refresh handler tables, so each must match the bucket the server writes
 * into refresh entries.
 */
using UnityEngine;

/// <summary>
/// These are static readonly rather than const, so other assemblies read the values at run time
/// instead of copying them in.
/// </summary>
public static class KiiDefine
{
	//----------------------------------------------------------
	// 定数
	//----------------------------------------------------------

	// ニックネーム接頭辞
	public static readonly string KII_DISP_NAME_PREFIX = "NAME_";

	// ログイン名接頭辞
	public static readonly string KII_LOGIN_NAME_PREFIX = "ln_";
	
	//----------------------------------------------------------
	// データストレージ情報
	//----------------------------------------------------------

	// ユーザData：ユーザ基礎情報
	public static readonly string	BN_US_USER_BASIC			= "us_user_basic_tbl";
	/// <summary>
	/// Single-object tables have one fixed object id; the user name change targets this one.
	/// </summary>
	public static readonly string	OI_USER_BASIC				= "user_basic";

	// ユーザData：キャラクター情報
	public static readonly string	BN_US_CHARACTER				= "us_character_tbl";
	/// <summary>
	/// Per-item tables only have an id prefix here; their set and delete handlers pass the refresh
	/// entry's own objId.
	/// </summary>
	public static readonly string	OI_PREFIX_CHARACTER			= "ch_";

	// ユーザData：ボウル情報
	public static readonly string	BN_US_WEAPON_BALL			= "us_weapon_ball_tbl";
	/// <summary>
	/// Weapon balls and skill items are per-item tables with both set and delete handlers.
	/// </summary>
	public static readonly string	OI_PREFIX_WEAPON_BALL		= "wb_";

	// ユーザData：スキル情報
	public static readonly string	BN_US_SKILL_ITEM			= "us_skill_item_tbl";
	public static readonly string	OI_PREFIX_SKILL_ITEM		= "si_";

	// ユーザData：店情報
	public static readonly string	BN_US_STALL_STATUS			= "us_stall_status_tbl";
	/// <summary>
	/// Stall status and stall custom are single objects, so their syncs take no id.
	/// </summary>
	public static readonly string	OI_STALL_STATUS				= "stall_status";

	// ユーザData：店構成情報
	public static readonly string	BN_US_STALL_CUSTOM			= "us_stall_custom_tbl";
	public static readonly string	OI_STALL_CUSTOM				= "stall_custom";
	
	// ユーザData：店ボウル情報
	public static readonly string	BN_US_STALL_WEAPON			= "us_stall_weapon_tbl";
	/// <summary>
	/// Stall weapons are per-item and have both a set and a delete handler.
	/// </summary>
	public static readonly string	OI_PREFIX_STALL_WEAPON		= "sw_";

	// ユーザData：クエスト進捗
	public static readonly string	BN_US_QUEST_PROGRESS		= "us_quest_progress_tbl";
	/// <summary>
	/// Quest progress and both collection tables only have set handlers, so delete entries for them
	/// are logged and skipped.
	/// </summary>
	public static readonly string	OI_QUEST_PROGRESS			= "quest_progress";

	// ユーザData：客図鑑全情報
	public static readonly string	BN_US_COLLECTION_SUSHI		= "us_collection_sushi_tbl";
	public static readonly string	OI_COLLECTION_SUSHI			= "collection_sushi";

	// ユーザData：敵図鑑全情報
	public static readonly string	BN_US_COLLECTION_ENEMY		= "us_collection_enemy_tbl";
	public static readonly string	OI_COLLECTION_ENEMY			= "collection_enemy";

	// ユーザData：チュートリアル進捗
	public static readonly string	BN_US_EVENT_INFO			= "us_event_info_tbl";
	/// <summary>
	/// This bucket is refreshed by UGP_SetTutorial, which creates the event info sync.
	/// </summary>
	public static readonly string	OI_EVENT_INFO				= "event_info";
	
	// ユーザData：プレゼントボックス
	public static readonly string	BN_US_USER_PRESENTBOX_TBL		= "us_user_presentbox_tbl";
	
	//----------------------------------------------------------
	// サーバコード
	//----------------------------------------------------------
	
	// ユーザー情報を作成
	public static readonly string	EP_CREATE_APP_USER			= "create_app_user";
	
	// ユーザパブリック情報を追加、更新する
	public static readonly string	EP_SET_USER_PUBLIC			= "set_user_public";

	// オペレーションを実行する
	public static readonly string	EP_REQUEST_OPERATION		= "request_operation";
	
	// オペレーションを削除する
	public static readonly string	EP_DELETE_OPERATION			= "delete_operation";
	
	// アプリユーザーID取得
	public static readonly string	EP_GET_APP_USER_ID			= "get_app_user_id";
	
	// キャラ抽選
	public static readonly string	EP_BUY_LOTTERY_CHARA		= "buy_lottery_chara";
	
	// スキル購入
	public static readonly string	EP_BUY_LOTTERY_SKILL		= "buy_lottery_skill";
	
	// サービスステータス取得
	public static readonly string	EP_GET_SERVICE_STATUS		= "get_service_status";
	
	// サプライズボックス購入
	public static readonly string	EP_BUY_BOX					= "buy_box";
	
	// 有償アイテム購入
	public static readonly string	EP_BUY_PAID_ITEM			= "buy_paid_item";
	
	// ログインボーナス受取
	public static readonly string	EP_RECV_LOGIN_BONUS			= "recv_login_bonus";
	
	// プレゼント複数受取
	public static readonly string	EP_RECV_ALL_PRESENT			= "recv_all_present";
	
	// プレゼント開封
	public static readonly string	EP_OPEN_PRESENT				= "open_present";
	
	// AppUser情報取得
	public static readonly string	EP_GET_APP_USER				= "get_app_user";
	
	// インフォメーション情報取得
	public static readonly string	EP_GET_INFORMATION			= "get_information";
	
	// 課金 開始
	public static readonly string	EP_PURCHASE_PAID_POINT_BEGIN = "purchase_paid_point_begin";
	
	// 課金 確定(アップル)
	public static readonly string	EP_PURCHASE_PAID_POINT_APP_STORE = "purchase_paid_point_app_store";
	
	// 課金 確定(グーグル)
	public static readonly string	EP_PURCHASE_PAID_POINT_GOOGLE_PLAY = "purchase_paid_point_google_play";
	
	// 課金 キャンセル
	public static readonly string	EP_PURCHASE_PAID_POINT_CANCEL = "purchase_paid_point_cancel";
}
