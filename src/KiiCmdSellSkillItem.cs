/*
 * Validates a list of skill item IDs to sell and builds the "sell_skill_item" operation. It sends
 * one user-basic update that raises game money by the summed sell prices, then one delete per item
 * record. Any empty, duplicated or unknown ID rejects the whole request with a bad-request result
 * and a null DTO.
 */
using UnityEngine;

public class KiiCmdSellSkillItem : KiiCmdOpExec
{
	/// <summary>
	/// 売却対象
	/// </summary>
	private string[] m_SellItems;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="sellItems">クライアント側Index順ではない</param>
	public KiiCmdSellSkillItem( string[] sellItems )
	{
		m_SellItems = sellItems;
	}

    protected override EAPI_RESULT CreateSendDto(out KiiServerCodeDto.Send_ReqOperation sendDto)
	{
		sendDto = null;

		// Pairwise duplicate check: for example ["a","b","a"] fails at i=0, j=2, before any price
		// is looked up.
		for( int i=0 ; i<m_SellItems.Length ; ++i )
		{
			if( string.IsNullOrEmpty( m_SellItems[i] ) )
			{
				LogError( "IS is Null Or Empty. Index[{0}]", i );
				return EAPI_RESULT.eERR_BAD_REQUEST;
			}

			for( int j=i+1 ; j<m_SellItems.Length ; ++j )
			{
				if( m_SellItems[i] == m_SellItems[j] )
				{
					LogError( "Duplicate ID Index[{0}-{1}]", i, j );
					return EAPI_RESULT.eERR_BAD_REQUEST;
				}
			}
		}

		int getGameMoney = 0;
		foreach( var paramID in m_SellItems )
		{
			SkillItemEntity param = GameParamUtil.SearchSkillItemEntity( paramID );
			if( param == null )
			{
				LogError( "Item Not Found. ItemID[{0}]", paramID );
				return EAPI_RESULT.eERR_BAD_REQUEST;
			}
			getGameMoney += GameParamUtil.GetSellSkillItem( param );
		}

		sendDto = new KiiServerCodeDto.Send_ReqOperation( "sell_skill_item" );

		KiiOpCmd helpStatusCmd = new KiiOpCmd();
		helpStatusCmd.bucket = KiiDefine.BN_US_USER_BASIC;
		helpStatusCmd.objId = KiiDefine.OI_USER_BASIC;
		helpStatusCmd.objVer = GameParam.GetUserBasicUsrdVersion();
		helpStatusCmd.opType = EKIIOP_TYPE.eUPDATE;
		// The new total is capped at 999999999; with 999999990 held and 20 earned, the request
		// carries 999999999.
		helpStatusCmd.requests.Add( "gameMoney", Mathf.Clamp( GameParam.GetGameMoney() + getGameMoney, 0, 999999999 ) );	// ゲーム内所持金		
		sendDto.opList.Add( helpStatusCmd );

		foreach( var sellItemID in m_SellItems )
		{
			if( string.IsNullOrEmpty( sellItemID ) == false )
			{
				// An item without a cached user record adds no delete op, though its price is
				// still included in the money total above.
				SkillItemUsrd usrd = GameParam.GetSkillItem( sellItemID );
				if( usrd != null )
				{
					KiiOpCmd cmd = new KiiOpCmd();
					cmd.bucket = KiiDefine.BN_US_SKILL_ITEM;
					cmd.objId = usrd.ID;
					cmd.objVer = usrd.Version;
					cmd.opType = EKIIOP_TYPE.eDELETE;
					sendDto.opList.Add( cmd );
				}
			}
		}

		KpiUtil.SendSkillItemSell();

		return EAPI_RESULT.eSUCCESS_RANGE_MIN;
	}
}
