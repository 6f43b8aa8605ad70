//----------------------------------------------------------------------------
/*!
	@file	KiiCmdEnemyCollectionCheck.cs
	@brief	図鑑確認(エネミー).
	@date			2013/10/02
	@date updated	2013/10/30
*/
//----------------------------------------------------------------------------

public class		KiiCmdEnemyCollectionCheck	: KiiCmdOpExec
{
	//========================================================================
	//		PrivateVariable.
	//========================================================================
	#region PrivateVariable.

	private int[]		m_GetIDs;	//!<	取得するID配列.

	#endregion	// PrivateVariable.

	//========================================================================
	//		PublicMethod.
	//========================================================================
	#region PublicMethod.

	//----------------------------------------------------
	//!	@brief	取得するID配列を指定する.
	//----------------------------------------------------
	public		KiiCmdEnemyCollectionCheck( int[] getIds )
	{
		// Must not be null, because CreateSendDto reads m_GetIDs.Length without a check. An empty
		// array sends the newFlag array unchanged.
		m_GetIDs = getIds;
	}

	#endregion	// PublicMethod.

	//========================================================================
	//		ProtectedMethod.
	//========================================================================
	#region ProtectedMethod.

	//----------------------------------------------------
	//!	@brief	送信DTOを作成する.
	//! @param	送信DTO.
	//! @return	APIResult.
	//----------------------------------------------------
	protected	override	EAPI_RESULT	CreateSendDto( out KiiServerCodeDto.Send_ReqOperation sendDto )
	{
		// ユーザデータ.
		EnemyCollectionUsrd	userData	= GameParam.GetEnemyCollectionUsrd();

		// 送信DTOを作成する.
		sendDto	= new KiiServerCodeDto.Send_ReqOperation( "enemy_collection_check" );

		// ビットフラグに設定する.
		byte[]		newFlag	= userData.newFlag.Clone() as byte[];

		// One bit is set per ID in the cloned newFlag. A repeated ID just sets the same bit again.
		for( int i = 0; i < m_GetIDs.Length; ++i )
		{
			BitFlagUtil.Set( newFlag, m_GetIDs[i], true );
		}

		// 操作を作成する.
		KiiOpCmd			opCmd		= new KiiOpCmd();
		// Only the newFlag field of the enemy collection object is written, sent with the cached
		// Version. Its collectionFlag is left alone.
		opCmd.bucket					= KiiDefine.BN_US_COLLECTION_ENEMY;
		opCmd.objId						= KiiDefine.OI_COLLECTION_ENEMY;
		opCmd.objVer					= userData.Version;
		opCmd.opType					= EKIIOP_TYPE.eUPDATE;
		opCmd.requests.Add( "newFlag",		newFlag );

		// 操作を追加する.
		sendDto.opList.Add( opCmd );


		// 成功.
		return	EAPI_RESULT.eSUCCESS_RANGE_MIN;
	}

	#endregion	// ProtectedMethod.
}
