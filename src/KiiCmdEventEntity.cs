//----------------------------------------------------------------------------
/*!
	@file	KiiCmdEventEntity.cs
	@brief	イベントエンティティを登録する.
	@date			2013/08/01
	@date updated	2013/09/03
*/
//----------------------------------------------------------------------------

public class		KiiCmdEventEntity	: KiiCmdOpExec
{
	//========================================================================
	//		PrivateVariable.
	//========================================================================
	#region PrivateVariable.

	private EventEntity		m_EventEntity;

	#endregion	// PrivateVariable.

	//========================================================================
	//		PublicMethod.
	//========================================================================
	#region PublicMethod.

	//----------------------------------------------------
	//!	@brief	登録するイベントエンティティを指定する.
	//----------------------------------------------------
	public		KiiCmdEventEntity( EventEntity eventEntity )
	{
		// Supplies the event flag and parameter IDs, plus the stall type, paint and weapon IDs to
		// unlock.
		m_EventEntity	= eventEntity;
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
		// 送信DTOを作成する.
		sendDto	= new KiiServerCodeDto.Send_ReqOperation( "event_entity" );


		//
		//		イベントユーザデータ.
		//

		// 更新内容を作成する.
		EventInfoUsrd		eventInfoUsrd		= GameParam.GetEventInfoUsrd();
		// Both event arrays are cloned, so the cached event info stays unchanged while the request
		// is built.
		byte[]				newEventFlag		= eventInfoUsrd.eventFlag.Clone() as byte[];
		int[]				newEventParam		= eventInfoUsrd.eventParam.Clone() as int[];

		// A null flag list adds no bits, but the event op is still sent.
		if( m_EventEntity.m_anEventFlagID != null )
		{
			for( int i = 0; i < m_EventEntity.m_anEventFlagID.Length; i++ )
			{
				BitFlagUtil.Set( newEventFlag, m_EventEntity.m_anEventFlagID[i], true );
			}
		}

		// Parameters are applied only when both arrays exist and have the same length. A mismatch
		// applies none of them.
		if( m_EventEntity.m_anEventParamID		!= null &&
			m_EventEntity.m_anEventParamValue	!= null &&
			m_EventEntity.m_anEventParamID.Length == m_EventEntity.m_anEventParamValue.Length )
		{
			for( int i = 0; i < m_EventEntity.m_anEventParamID.Length; i++ )
			{
				int		index	= m_EventEntity.m_anEventParamID[i];

				// An index past the end of eventParam is skipped without error.
				if( index < newEventParam.Length )
				{
					newEventParam[index]	= m_EventEntity.m_anEventParamValue[i];
				}
			}
		}

		// 操作を作成する.
		KiiOpCmd				opCmd	= new KiiOpCmd();
		// This op is always added, even if nothing changed. Both arrays are written back whole,
		// with the cached Version.
		opCmd.bucket					= KiiDefine.BN_US_EVENT_INFO;
		opCmd.objId						= KiiDefine.OI_EVENT_INFO;
		opCmd.objVer					= eventInfoUsrd.Version;
		opCmd.opType					= EKIIOP_TYPE.eUPDATE;
		opCmd.requests.Add( "eventFlag",	newEventFlag );
		opCmd.requests.Add( "eventParam",	newEventParam );

		// 操作を追加する.
		sendDto.opList.Add( opCmd );


		//
		//		屋台カスタムユーザデータ.
		//

		if( m_EventEntity.m_anUnlockStallType	!= null ||
			m_EventEntity.m_anUnlockStallPaint	!= null ||
			m_EventEntity.m_anUnlockStallWeapon	!= null )
		{
			// 更新内容を作成する.
			StallCustomUsrd			stallCustomUsrd		= GameParam.GetStallCustomUsrd();
			// The stall op is built only if at least one unlock list is non-null. All three arrays
			// are then sent, and the untouched ones go unchanged.
			byte[]					newStallType		= stallCustomUsrd.unlockStallType.Clone() as byte[];
			byte[]					newStallPaint		= stallCustomUsrd.unlockStallPaint.Clone() as byte[];
			byte[]					newStallWeapon		= stallCustomUsrd.unlockStallWeapon.Clone() as byte[];

			if( m_EventEntity.m_anUnlockStallType != null )
			{
				for( int i = 0; i < m_EventEntity.m_anUnlockStallType.Length; i++ )
				{
					// One bit is set per stall type ID. The paint and weapon loops below work the
					// same way on their own arrays.
					BitFlagUtil.Set( newStallType, m_EventEntity.m_anUnlockStallType[i], true );
				}
			}

			if( m_EventEntity.m_anUnlockStallPaint != null )
			{
				for( int i = 0; i < m_EventEntity.m_anUnlockStallPaint.Length; i++ )
				{
					BitFlagUtil.Set( newStallPaint, m_EventEntity.m_anUnlockStallPaint[i], true );
				}
			}

			if( m_EventEntity.m_anUnlockStallWeapon != null )
			{
				for( int i = 0; i < m_EventEntity.m_anUnlockStallWeapon.Length; i++ )
				{
					BitFlagUtil.Set( newStallWeapon, m_EventEntity.m_anUnlockStallWeapon[i], true );
				}
			}

			// 操作を作成する.
			KiiOpCmd				opCmd2	= new KiiOpCmd();
			// All three unlock arrays go in a single update of the stall custom object, with its
			// cached Version.
			opCmd2.bucket					= KiiDefine.BN_US_STALL_CUSTOM;
			opCmd2.objId					= KiiDefine.OI_STALL_CUSTOM;
			opCmd2.objVer					= stallCustomUsrd.Version;
			opCmd2.opType					= EKIIOP_TYPE.eUPDATE;
			opCmd2.requests.Add( "unlockStallType",		newStallType );
			opCmd2.requests.Add( "unlockStallPaint",	newStallPaint );
			opCmd2.requests.Add( "unlockStallWeapon",	newStallWeapon );

			// 操作を追加する.
			sendDto.opList.Add( opCmd2 );
		}


		// 成功.
		return	EAPI_RESULT.eSUCCESS_RANGE_MIN;
	}

	#endregion	// ProtectedMethod.
}
