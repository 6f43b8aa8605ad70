using UnityEngine;

/// <summary>
/// APIレスポンス 例外
/// </summary>
public enum EAPI_CL_RESULT{

	/// <summary>
	/// eOK is 0 by default, so an uninitialized EAPI_CL_RESULT reads as success.
	/// </summary>
	eOK,
	eREOPEN,		//タイトルシーンに戻り起動しなおし
	eRETURN_TITLE,	//セッションIDの取得に失敗。タイトルに戻り、再度タイトルのタップを待ちます。
}
