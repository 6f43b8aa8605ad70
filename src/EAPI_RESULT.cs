/// <summary>
/// サーバ リザルトコード
/// プロジェクト資料保管サイト/サーバー/受け渡しファイル/05_register_result/Resultcode_specification.xlsx
/// </summary>
public enum EAPI_RESULT
{
	#region API共通エラー

	eERR_NETWORK					= 1,		// エラー(通信エラー)
	eERR_BAD_REQUEST				= 2,		// エラー(パラメータエラー)
	eERR_UNKNOWN					= 3,		// (駆動開始のみ) 未登録エラー
	eERR_INVALID_PURCHASE			= 10,		// エラー(不正課金エラー)
	eERR_PRESENT_TIMEOVER			= 11,		// エラー(プレゼント期限切れエラー)
	eERR_SERVICE_UNAVAILABLE_NOT_NOTIFY = 500,	// エラー(準備中通知なしエラー)

	#endregion

	#region 成功正常系

	/// <summary>
	/// These two bound the success codes; a range test treats 1000 to 1999 as success, so new
	/// success codes must stay inside it.
	/// </summary>
	eSUCCESS_RANGE_MIN					= 1000,
	eSUCCESS_RANGE_MAX					= 1999,

	/// <summary>
	/// Shares value 1000 with eSUCCESS_RANGE_MIN, so a switch can list only one of these two names.
	/// </summary>
	eSUCCESS							= 1000,			// 正常(OK_OK)

	/// <summary>
	/// Lottery and login bonus codes fall inside the success range, so a range check counts them as
	/// success too.
	/// </summary>
	eLOTTERY_LEVEL_CAP_RELEASE			= 1100,			// キャラクタ・レベル上限開放
	eLOTTERY_COMPLETE					= 1102,			// 全てのキャラクタの上限開放成功

	eLOGINBONUS_ALREADY_RECEIVED		= 1200,			// ログインボーナス受取済み

	#endregion

	#region APIエラー

	/// <summary>
	/// Error codes from 2000 up lie outside the success range and fail a range check.
	/// </summary>
	eAP_INVALID_VERSION					= 2001,			// エラー(APIのバージョンが一致しません)
	eAP_BAD_REQUEST						= 2002,			// エラー(APIのリクエストが不正です)
	eAP_VERIFY_ERROR					= 2090,			// エラー(Apple iTuneStore課金エラー：リトライする)
	eAP_ID_DUPLICATED					= 2101,			// エラー(ユーザー名が重複しています)
	eAP_PAID_POINT_FULL					= 2300,			// エラー (プリペイドポイント別途課金で所持上限)
	eAP_PAID_POINT_NOT_ENOUGH			= 2301,			// エラー (SPECIAL ポイント/PAID ポイントの所持数不足)
	eAP_PRESENT_ALREADY_OPENED			= 2302,			// エラー (プレゼントボックス：既に開封済み)

	#endregion

	#region システムエラー系

	eSYS_SYSTEM_ERROR					= 3000,			// エラー(引数や返り値：null)、API Exceptionエラー)
	eSYS_DB_ERROR						= 3001,			// エラー(DB access error)
	eSYS_DB_ERROR_DEADLOCK				= 3002,			// エラー(DB デッドロック エラー)
	eSYS_SERVICE_UNAVAILABLE			= 3100,			// エラー(準備中エラー)

	#endregion

	#region IOエラー

	/// <summary>
	/// Values in this block are listed out of numeric order; look for duplicates by value, not by
	/// position.
	/// </summary>
	eKII_INVALID_VERSION				= 5100,			// エラー　静的データのバージョンが一致しません。静的データを更新してください。
	eKII_VERIFY_ERROR					= 5090,			// エラー(Apple iTuneStore課金エラー：停止)
	eKII_SERVICE_UNAVAILABLE			= 5101,			// エラー(Service Unavailable：サービス準備中)
	eKII_AUTH_ERROR						= 5001,			// エラー(Kii Coud API認証エラー：駆動開始リトライ・アプリの再インストールを促す)
	eKII_BAD_REQUEST					= 5002,			// エラー(Kii Coud API不正パラメータエラー：停止)
	eKII_DELETE_OPID_ERROR				= 5003,			// エラー(Kii Coud API OPID消去エラー：リトライ)
	eKII_OBJ_VERSION_ERROR				= 5004,			// エラー(Kii Coud API Objectバージョン不正エラー：停止)
	eKII_OPERATION_LENGTH_OVER			= 5005,			// エラー(Kii Coud API バージョンリストサイズ不正エラー：停止)
	eKII_SERVER_ERROR					= 5999,			// エラー(Kii Coud API その他 サーバ側でのエラー）

	#endregion

	#region Unity クライアント上でのレスポンス結果

	/// <summary>
	/// Client-side codes from 9000 up are set in Unity and do not come from the server.
	/// </summary>
	eCL_NORMAL_ERROR					= 9000,			// エラー(Unity内の通常エラー)
	eCL_NO_GAMEMONEY					= 9001,			// エラー(Unity内のゲーム内通貨不足)
	eCL_NO_POINT = 9002,			// エラー(Unity内のＰＩ丼ポイント不足)
	eCL_BOX_OVERFLOW					= 9003, 		// エラー(Unity内のトレジャーボックス所持数オーバー)
	eCL_NO_RANK							= 9004, 		// エラー(Unity内の屋台の出稼ぎキャラ不足)
	eCL_RANK_OVERFLOW					= 9005, 		// エラー(Unity内の屋台の出稼ぎキャラオーバー)
	eCL_BOX_LOST						= 9006,			// エラー(Unity内の宝箱が存在しない)
	eCL_ALL_CHARA_LEVEL_MAX 			= 9007,			// エラー(全キャラLVMAX)
	eCL_MIX_OVERFLOW 					= 9008,			//エラー(Unity内の合成素材所持数オーバー)
	eCL_MIX_NO_TYPE 					= 9009			//エラー(Unity内の合成素材不足)

	#endregion
}
