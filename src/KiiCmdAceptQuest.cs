//----------------------------------------------------------------------------
/*!
	@file	KiiCmdAceptQuest.cs
	@brief	惑星受注.
	@date			2013/09/23
	@date updated	2013/10/10
*/
//----------------------------------------------------------------------------

public class		KiiCmdAceptQuest	: KiiCmdOpExec
{
	//========================================================================
	//		PrivateVariable.
	//========================================================================
	#region PrivateVariable.

	private int								m_QuestMstID;		//!<	クエストマスタID.
	/// <summary>
	/// Null means no boosts are used. Duplicate entries are collapsed in CreateSendDto, so each
	/// listed type spends at most one item.
	/// </summary>
	private EBOOST_ITEM_TYPE[]				m_UseBoostItems;	//!<	使用するブーストアイテム種別配列.

	#endregion	// PrivateVariable.

	//========================================================================
	//		PublicMethod.
	//========================================================================
	#region PublicMethod.

	//----------------------------------------------------
	//!	@brief	指定した惑星クエストマスタIDを受注する.
	//----------------------------------------------------
	public		KiiCmdAceptQuest( int questMstID, EBOOST_ITEM_TYPE[] useBoostItems )
	{
		// The constructor only stores its arguments. Checks on boost counts and every other use of
		// these values happen in CreateSendDto.
		m_QuestMstID		= questMstID;
		m_UseBoostItems		= useBoostItems;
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
		sendDto	= new KiiServerCodeDto.Send_ReqOperation( "accept_quest" );

		// 使用するブーストがあるなら.
		if( m_UseBoostItems != null )
		{
			// チケットユーザデータ.
			UserBasicUsrd	userBasicUsrd	= GameParam.GetUserBasicUsrd();

			// 新しい値を作成する.
			int[]			newValue		= userBasicUsrd.boostItemCount.Clone() as int[];

			// 使用するブーストアイテムの重複を排除.
			System.Collections.Generic.HashSet<EBOOST_ITEM_TYPE>	setBoost	= new System.Collections.Generic.HashSet<EBOOST_ITEM_TYPE>( m_UseBoostItems );

			// Iterating the HashSet rather than m_UseBoostItems means { eEXP_X2, eEXP_X2 } spends
			// one item, not two. Types not named in the switch leave newValue unchanged.
			foreach( EBOOST_ITEM_TYPE useType in setBoost )
			{
				switch( useType )
				{
				case EBOOST_ITEM_TYPE.eEXP_X2:
					// A count of zero or less aborts the whole command with eERR_BAD_REQUEST. The
					// quest-progress op and the KPI send further down are then never reached.
					if( newValue[(int)useType] <= 0 )
					{
						// 失敗.
						return	EAPI_RESULT.eERR_BAD_REQUEST;
					}
					// The check above guarantees a count of at least 1, so the decrement cannot go
					// negative. For example, 5 becomes 4. The clamp also caps the stored value at
					// 999.
					newValue[(int)useType]	= UnityEngine.Mathf.Clamp( newValue[(int)useType] - 1, 0, 999 );
					break;

				case EBOOST_ITEM_TYPE.eGAME_MONEY_X2:
					if( newValue[(int)useType] <= 0 )
					{
						// 失敗.
						return	EAPI_RESULT.eERR_BAD_REQUEST;
					}
					newValue[(int)useType]	= UnityEngine.Mathf.Clamp( newValue[(int)useType] - 1, 0, 999 );
					break;
				}
			}

			// 操作を作成する.
			KiiOpCmd			opCmd		= new KiiOpCmd();
			// The whole boostItemCount array is written back, not just the changed slot. The
			// Version read from the cached user data goes with it.
			opCmd.bucket					= KiiDefine.BN_US_USER_BASIC;
			opCmd.objId						= KiiDefine.OI_USER_BASIC;
			opCmd.objVer					= userBasicUsrd.Version;
			opCmd.opType					= EKIIOP_TYPE.eUPDATE;
			opCmd.requests.Add( "boostItemCount",	newValue );

			// 操作を追加する.
			sendDto.opList.Add( opCmd );
		}


		// 惑星進行ユーザデータ.
		QuestProgressUsrd	questProgrUsrd	= GameParam.GetQuestProgressUsrd();

		// ビットフラグに設定する.
		byte[]				newFlag			= questProgrUsrd.planetNewFlag.Clone() as byte[];

		// Only the cloned array is changed. The cached planetNewFlag stays as it was while the
		// request is built.
		BitFlagUtil.Set( newFlag, m_QuestMstID, true );

		// 操作を作成する.
		KiiOpCmd			opCmd2			= new KiiOpCmd();
		opCmd2.bucket						= KiiDefine.BN_US_QUEST_PROGRESS;
		opCmd2.objId						= KiiDefine.OI_QUEST_PROGRESS;
		opCmd2.objVer						= questProgrUsrd.Version;
		opCmd2.opType						= EKIIOP_TYPE.eUPDATE;
		opCmd2.requests.Add( "planetNewFlag",	newFlag );

		// 操作を追加する.
		sendDto.opList.Add( opCmd2 );


		// 計測処理.

		KpiDefine.KpiArgQuest	arg		= new KpiDefine.KpiArgQuest();

		// The KPI event is sent while the request is being built, before any server response to
		// it.
		KpiUtil.SetupQuestArg( arg, m_QuestMstID );

		KpiUtil.SendQuestAccept( arg );


		// 成功.
		return	EAPI_RESULT.eSUCCESS_RANGE_MIN;
	}

	#endregion	// ProtectedMethod.
}
