/*
 * Syncs the current user's fixed user_basic object. A missing object is created from the field
 * values of a new UserBasicUsrd. A fetched or created object is converted to UserBasicUsrd and
 * stored with GameParam.SetUserBasicUsrd.
 */
using KiiCorp.Cloud.Storage;

/// <summary>
/// ユーザ基本データのKii同期
/// </summary>
public class KiiObjectSyncUserBasic : KiiObjectSync
{
	/// <summary>
	/// 現在のユーザの固定オブジェクト (user_basic)
	/// </summary>
	public KiiObjectSyncUserBasic()
	: base( KiiUtil.GetUriUS( KiiDefine.BN_US_USER_BASIC, KiiDefine.OI_USER_BASIC, KiiUser.CurrentUser.ID ) )
	{
	}

	/// <summary>
	/// 作成直後は新しいUserBasicUsrdの初期値
	/// </summary>
	protected override void OnPreCreate( KiiObject preCreateObj )
	{
		UserBasicUsrd userBasic = new UserBasicUsrd();
		KiiObjectMapper.ToKiiObject( preCreateObj, userBasic );
	}

	/// <summary>
	/// データが届いた後の処理。
	/// </summary>
	protected override void OnPostReceive( KiiObject recivedObj )
	{
		// KiiUtil.ToObject is used rather than the mapper alone, because it also fills ID and
		// Version.
		UserBasicUsrd userBasic = KiiUtil.ToObject<UserBasicUsrd>( recivedObj );
		GameParam.SetUserBasicUsrd( userBasic );
	}
}
