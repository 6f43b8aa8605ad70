/*
 * Builds the server operations for weapon balls: mixing one ball into another, and selling a set
 * of balls. Enhancing checks that base and sub differ and exist, that a mix result exists and that
 * money covers the mix price. It then updates the base with the mixed stats, deletes the sub and
 * deducts money. Selling validates the IDs, credits their summed sell prices and deletes each
 * ball. Any failed check returns a bad-request result with a null DTO.
 */
using UnityEngine;

public class KiiCmdEnhanceWeaponBall : KiiCmdOpExec
{
	private string m_BaseID = string.Empty;
	private string m_SubID = string.Empty;

	public KiiCmdEnhanceWeaponBall( string baseID, string subID )
	{
		m_BaseID = baseID;
		m_SubID = subID;
	}
	
	protected override EAPI_RESULT CreateSendDto( out KiiServerCodeDto.Send_ReqOperation sendDto )
	{
		sendDto = null;

		// A ball cannot be mixed into itself; equal ID strings are refused before any lookup.
		if( m_BaseID == m_SubID )
		{
			LogError( "Base Sub same. Base[{0}], Sub[{1}]", m_BaseID, m_SubID );
			return EAPI_RESULT.eERR_BAD_REQUEST;
		}

		WeaponBallEntity baseParam = GameParamUtil.SearchWeaponBallEntity( m_BaseID );
		if( baseParam == null )
		{
			LogError( "Base Not Found[{0}]", m_BaseID );
			return EAPI_RESULT.eERR_BAD_REQUEST;
		}
		
		WeaponBallEntity subParam = GameParamUtil.SearchWeaponBallEntity( m_SubID );
		if( subParam == null )
		{
			LogError( "Sub Not Found[{0}]", m_SubID );
			return EAPI_RESULT.eERR_BAD_REQUEST;
		}

		// The mix result is computed locally from the two entities, and its stat values are what
		// the base object is updated to.
		WeaponBallEntity mixparam = GameParamUtil.GetWeaponBallMix( baseParam, subParam );
		if( mixparam == null )
		{
			LogError( "Result Not Found" );
			return EAPI_RESULT.eERR_BAD_REQUEST;
		}

		int mixPrice = GameParamUtil.GetWeaponBallMixMoney( baseParam, subParam );

		if( GameParam.GetGameMoney() < mixPrice )
		{
			LogError( "GameMoney Less. GameMoney[{0}] MixPrice[{1}]", GameParam.GetGameMoney(), mixPrice );
			return EAPI_RESULT.eERR_BAD_REQUEST;
		}

		sendDto = new KiiServerCodeDto.Send_ReqOperation( "enhance_weapon_ball" );


		// ベース武器の更新
		KiiOpCmd cmd = new KiiOpCmd();
		cmd.bucket = KiiDefine.BN_US_WEAPON_BALL;
		// The base keeps its own object ID and version; only its stat fields take the mix result's
		// values.
		cmd.objId = baseParam.m_cWeaponBallUsrd.ID;
		cmd.objVer = baseParam.m_cWeaponBallUsrd.Version;
		cmd.opType = EKIIOP_TYPE.eUPDATE;
		cmd.requests.Add( "attack",    mixparam.m_cWeaponBallUsrd.attack );
		cmd.requests.Add( "weight",    mixparam.m_cWeaponBallUsrd.weight );
		cmd.requests.Add( "attr",      mixparam.m_cWeaponBallUsrd.attr );
		cmd.requests.Add( "attrPower", mixparam.m_cWeaponBallUsrd.attrPower );
		cmd.requests.Add( "mixCount",  mixparam.m_cWeaponBallUsrd.mixCount );
		cmd.requests.Add( "mixLimit",  mixparam.m_cWeaponBallUsrd.mixLimit );
		cmd.requests.Add( "charaID",   mixparam.m_cWeaponBallUsrd.charaID );
		sendDto.opList.Add( cmd );

		// サブ武器の削除
		KiiOpCmd cmd2 = new KiiOpCmd();
		// The sub ball is consumed by the mix and deleted using its cached version.
		cmd2.bucket = KiiDefine.BN_US_WEAPON_BALL;
		cmd2.objId = subParam.m_cWeaponBallUsrd.ID;
		cmd2.objVer = subParam.m_cWeaponBallUsrd.Version;
		cmd2.opType = EKIIOP_TYPE.eDELETE;
		sendDto.opList.Add( cmd2 );

		// お金減らし
		KiiOpCmd helpStatusCmd3 = new KiiOpCmd();
		helpStatusCmd3.bucket = KiiDefine.BN_US_USER_BASIC;
		helpStatusCmd3.objId = KiiDefine.OI_USER_BASIC;
		helpStatusCmd3.objVer = GameParam.GetUserBasicUsrdVersion();
		helpStatusCmd3.opType = EKIIOP_TYPE.eUPDATE;
		// The mix price is subtracted with the same 0 to 999999999 clamp used by the other
		// purchases.
		helpStatusCmd3.requests.Add( "gameMoney", Mathf.Clamp( GameParam.GetGameMoney() - mixPrice, 0, 999999999 ) );
		sendDto.opList.Add( helpStatusCmd3 );

		KpiUtil.SendWeaponBallEnhance();

		return EAPI_RESULT.eSUCCESS_RANGE_MIN;
	}
}

public class KiiCmdSellWeaponBall : KiiCmdOpExec
{
	/// <summary>
	/// 売却対象
	/// </summary>
	private string[] m_SellItems;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="sellItems">クライアント側Index順ではない</param>
	public KiiCmdSellWeaponBall( string[] sellItems )
	{
		m_SellItems = sellItems;
	}
	
	protected override EAPI_RESULT CreateSendDto(out KiiServerCodeDto.Send_ReqOperation sendDto)
	{
		sendDto = null;

		// Same validation as skill item selling: no empty entries and no repeated ID; for example
		// ["x","x"] fails at 0-1.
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
			WeaponBallEntity param = GameParamUtil.SearchWeaponBallEntity( paramID );
			if( param == null )
			{
				LogError( "Item Not Found. ItemID[{0}]", paramID );
				return EAPI_RESULT.eERR_BAD_REQUEST;
			}
			// The credit is the sum of each ball's sell price; prices 100 and 250 raise money by
			// 350.
			getGameMoney += GameParamUtil.GetSellWeaponBall( param );
		}

		sendDto = new KiiServerCodeDto.Send_ReqOperation( "sell_weapon_ball" );

		KiiOpCmd helpStatusCmd = new KiiOpCmd();
		helpStatusCmd.bucket = KiiDefine.BN_US_USER_BASIC;
		helpStatusCmd.objId = KiiDefine.OI_USER_BASIC;
		helpStatusCmd.objVer = GameParam.GetUserBasicUsrdVersion();
		helpStatusCmd.opType = EKIIOP_TYPE.eUPDATE;
		helpStatusCmd.requests.Add( "gameMoney", Mathf.Clamp( GameParam.GetGameMoney() + getGameMoney, 0, 999999999 ) );	// ゲーム内所持金		
		sendDto.opList.Add( helpStatusCmd );

		foreach( var sellItemID in m_SellItems )
		{
			// Each ID has passed the entity lookup above; the delete op uses the cached user
			// record's ID and version.
			WeaponBallUsrd usrd = GameParam.GetWeaponBall( sellItemID );

			KiiOpCmd cmd = new KiiOpCmd();
			cmd.bucket = KiiDefine.BN_US_WEAPON_BALL;
			cmd.objId = usrd.ID;
			cmd.objVer = usrd.Version;
			cmd.opType = EKIIOP_TYPE.eDELETE;
			sendDto.opList.Add( cmd );
		}

		// Reached only when every ID was valid.
		KpiUtil.SendWeaponBallSell();

		return EAPI_RESULT.eSUCCESS_RANGE_MIN;
	}
}
