//----------------------------------------------------------------------------
/*!
	@file	KiiCmdEnhanceSkillItem.cs
	@brief	スキルアイテム.
	@date			2013/09/23
	@date updated	2013/09/24
*/
//----------------------------------------------------------------------------

public class		KiiCmdEnhanceSkillItem	: KiiCmdOpExec
{
	//========================================================================
	//		PrivateVariable.
	//========================================================================
	#region PrivateVariable.
    // 合成元のID.
    private string          m_BaseID = string.Empty;
    // 合成時に消える方.
    private string          m_SubID = string.Empty;
	#endregion	// PrivateVariable.

	//========================================================================
    //		PublicMethod.
    //========================================================================
	#region PublicMethod.
    //----------------------------------------------------
    //!	@brief	合成元と合成時に消える方のIDを指定する.
    //----------------------------------------------------
	public KiiCmdEnhanceSkillItem(string baseID, string subID)
    {
        // The base item is kept and updated. The sub item is deleted.
        m_BaseID = baseID;
        m_SubID = subID;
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
		// The out parameter has to be assigned before any early return. Every failed check
		// therefore leaves sendDto null.
		sendDto = null;

		// 合成元と合成時に消滅する側が同じかどうか
		if (m_BaseID == m_SubID)
		{
			// If both IDs were the same, one object would be both updated and deleted, so that
			// case is rejected.
			LogError("Base Sub same. Base[{0}], Sub[{1}]", m_BaseID, m_SubID);
			return EAPI_RESULT.eERR_BAD_REQUEST;
		}
        // Both items must exist in the cached skill-item data before a mix is looked up.
        SkillItemEntity baseEntity = GameParamUtil.SearchSkillItemEntity(m_BaseID);
        if (baseEntity == null)
        {
            LogError("Base Not Found[{0}]", m_BaseID);
            return EAPI_RESULT.eERR_BAD_REQUEST;
        }

        SkillItemEntity subEntity = GameParamUtil.SearchSkillItemEntity(m_SubID);
        if (subEntity == null)
        {
            LogError("Sub Not Found[{0}]", m_SubID);
            return EAPI_RESULT.eERR_BAD_REQUEST;
		}

		// 合成結果を取得する.
		SkillItemEntity mixEntity = GameParamUtil.GetSkillItemMix(baseEntity, subEntity);
		// A pair with no mix result is rejected before any operation is built.
		if (mixEntity == null)
		{
			LogError("Result Not Found. Base[{0}], Sub[{1}]", m_BaseID, m_SubID);
			return EAPI_RESULT.eERR_BAD_REQUEST;
		}

		// 現在の所持金があるかどうか
		int	needMoney		= GameParamUtil.GetSkillItemMixMoney( baseEntity, subEntity );
		// Money is checked before anything is built. For example, 500 owned against a cost of 800
		// fails, and no request is created.
		if( GameParam.GetGameMoney() < needMoney )
		{
			LogError("GameMoney Less. GameMoney[{0}] MixPrice[{1}]", GameParam.GetGameMoney(), needMoney );
			return EAPI_RESULT.eERR_BAD_REQUEST;
		}
		
		// 送信DTOを作成する.
		sendDto	= new KiiServerCodeDto.Send_ReqOperation( "enhance_skill_item" );


		//
		//		ベース側は更新.
		//

		// 操作を作成する.
		KiiOpCmd			opCmdBase		= new KiiOpCmd();
		// The base object keeps its own ID and Version. Every listed field is replaced with the
		// mix result.
		opCmdBase.bucket					= KiiDefine.BN_US_SKILL_ITEM;
		opCmdBase.objId						= baseEntity.m_cSkillItemUsrd.ID;
		opCmdBase.objVer					= baseEntity.m_cSkillItemUsrd.Version;
		opCmdBase.opType					= EKIIOP_TYPE.eUPDATE;

		opCmdBase.requests.Add( "rare",		mixEntity.m_cSkillItemUsrd.rare );
		opCmdBase.requests.Add( "attack",	mixEntity.m_cSkillItemUsrd.attack );
		opCmdBase.requests.Add( "defense",	mixEntity.m_cSkillItemUsrd.defense );
		opCmdBase.requests.Add( "life",		mixEntity.m_cSkillItemUsrd.life );
		opCmdBase.requests.Add( "skill",	mixEntity.m_cSkillItemUsrd.skill );
		opCmdBase.requests.Add( "critical",	mixEntity.m_cSkillItemUsrd.critical );
		opCmdBase.requests.Add( "mixCount",	mixEntity.m_cSkillItemUsrd.mixCount );
		opCmdBase.requests.Add( "icon",		mixEntity.m_cSkillItemUsrd.icon );
		opCmdBase.requests.Add( "charaID",	mixEntity.m_cSkillItemUsrd.charaID );

		// 操作を追加する.
		sendDto.opList.Add( opCmdBase );


		//
		//		サブ側は削除.
		//

		// 操作を作成する.
		KiiOpCmd			opCmdSub		= new KiiOpCmd();
		// The sub item is deleted under its own Version.
		opCmdSub.bucket						= KiiDefine.BN_US_SKILL_ITEM;
		opCmdSub.objId						= subEntity.m_cSkillItemUsrd.ID;
		opCmdSub.objVer						= subEntity.m_cSkillItemUsrd.Version;
		opCmdSub.opType						= EKIIOP_TYPE.eDELETE;

		// 操作を追加する.
		sendDto.opList.Add( opCmdSub );


		// 所持金を更新する.
		KiiOpCmd	opCmdMoney				= new KiiOpCmd();
		opCmdMoney.bucket					= KiiDefine.BN_US_USER_BASIC;
		opCmdMoney.objId					= KiiDefine.OI_USER_BASIC;
		opCmdMoney.objVer					= GameParam.GetUserBasicUsrdVersion();
		opCmdMoney.opType					= EKIIOP_TYPE.eUPDATE;

		// The check above ensures money is at least the cost, so the difference is not negative.
		// For example, 1000 - 800 gives 200.
		opCmdMoney.requests.Add( "gameMoney",	UnityEngine.Mathf.Clamp( GameParam.GetGameMoney() - needMoney, 0, 999999999 ) );

		// 操作を追加する.
		sendDto.opList.Add( opCmdMoney );


		// 計測処理.

		KpiUtil.SendSkillItemEnhance();


		// 成功.
		return	EAPI_RESULT.eSUCCESS_RANGE_MIN;
	}

	#endregion	// ProtectedMethod.
}
