//----------------------------------------------------------------------------
/*!
	@file	KiiCmdSushiCollectionGet.cs
	@brief	図鑑取得(寿司).
	@date			2013/10/01
	@date updated	2013/10/11
*/
//----------------------------------------------------------------------------

public class		KiiCmdSushiCollectionGet	: KiiCmdOpExec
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
	public		KiiCmdSushiCollectionGet( int[] getIds )
	{
		// Must not be null, because CreateSendDto reads m_GetIDs.Length without a check. An empty
		// array sends collectionFlag unchanged.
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
		SushiCollectionUsrd	userData	= GameParam.GetSushiCollectionUsrd();

		// 送信DTOを作成する.
		sendDto	= new KiiServerCodeDto.Send_ReqOperation( "sushi_collection_get" );

		// ビットフラグに設定する.
		byte[]		collectionFlag	= userData.collectionFlag.Clone() as byte[];

		// Bits are set in a clone of the sushi collectionFlag. The cached array stays as it was.
		for( int i = 0; i < m_GetIDs.Length; ++i )
		{
			BitFlagUtil.Set( collectionFlag, m_GetIDs[i], true );
		}

		// 操作を作成する.
		KiiOpCmd			opCmd		= new KiiOpCmd();
		// Only the collectionFlag field of the sushi collection object is written. Its newFlag is
		// left alone.
		opCmd.bucket					= KiiDefine.BN_US_COLLECTION_SUSHI;
		opCmd.objId						= KiiDefine.OI_COLLECTION_SUSHI;
		opCmd.objVer					= userData.Version;
		opCmd.opType					= EKIIOP_TYPE.eUPDATE;
		opCmd.requests.Add( "collectionFlag",		collectionFlag );

		// 操作を追加する.
		sendDto.opList.Add( opCmd );


		// 成功.
		return	EAPI_RESULT.eSUCCESS_RANGE_MIN;
	}

	#endregion	// ProtectedMethod.
}
