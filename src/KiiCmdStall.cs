/*
 * Builds the server operations for stall upgrades and customisation: enhancing life, buying a
 * type, paint or weapon, enhancing a weapon, and changing the equipped set. Each CreateSendDto
 * first checks the request against cached game data and current game money. On any failure it
 * returns a bad-request result with a null DTO. Only after that does it fill a named operation
 * whose ops each target one object by bucket, ID and cached version. Purchases pair the item
 * change with a user-basic money deduction, and equipping writes the stall-status object.
 */
using UnityEngine;

public class KiiCmdEnhanceStall : KiiCmdOpExec
{
	public KiiCmdEnhanceStall() {}

	protected override EAPI_RESULT CreateSendDto( out KiiServerCodeDto.Send_ReqOperation sendDto )
	{
		sendDto = null;

		// Stall life is capped at 20; at the cap no price is looked up and no request is built.
		if( GameParam.GetStallLife() >= 20 )
		{
			LogError( "Stall Life Max. StallLife[{0}]", GameParam.GetStallLife() );
			return EAPI_RESULT.eERR_BAD_REQUEST;
		}

		// The price is that of the level being reached: life 5 costs GetLifePrice(6).
		int afterLifeValue = GameParam.GetStallLife() + 1;
		int lifePrice = SushiStallDBManager.GetLifePrice( afterLifeValue );

		// Price is compared with current money before any DTO exists, so a short balance leaves
		// sendDto null.
		if( GameParam.GetGameMoney() < lifePrice )
		{
			LogError( "GameMoney Less. GameMoney[{0}] Price[{1}]", GameParam.GetGameMoney(), lifePrice );
			return EAPI_RESULT.eERR_BAD_REQUEST;
		}

		sendDto = new KiiServerCodeDto.Send_ReqOperation( "enhance_stall" );

		KiiOpCmd helpStatusCmd = new KiiOpCmd();
		helpStatusCmd.bucket = KiiDefine.BN_US_STALL_STATUS;
		helpStatusCmd.objId = KiiDefine.OI_STALL_STATUS;
		helpStatusCmd.objVer = GameParam.GetStallStatusUsrdVersion();
		helpStatusCmd.opType = EKIIOP_TYPE.eUPDATE;
		// 屋台体力上昇
		helpStatusCmd.requests.Add( "plusLife", Mathf.Clamp( GameParam.GetStallLife() + 1, 0, 20 ) );
		sendDto.opList.Add( helpStatusCmd );

		KiiOpCmd helpStatusCmd2 = new KiiOpCmd();
		helpStatusCmd2.bucket = KiiDefine.BN_US_USER_BASIC;
		helpStatusCmd2.objId = KiiDefine.OI_USER_BASIC;
		helpStatusCmd2.objVer = GameParam.GetUserBasicUsrdVersion();
		helpStatusCmd2.opType = EKIIOP_TYPE.eUPDATE;
		// お金減らし
		helpStatusCmd2.requests.Add( "gameMoney", Mathf.Clamp( GameParam.GetGameMoney() - lifePrice, 0, 999999999 ) );
		sendDto.opList.Add( helpStatusCmd2 );

		// Reached only after every check passes, so rejected requests produce no KpiUtil call.
		KpiUtil.SendStallLifeEnhance();

		return EAPI_RESULT.eSUCCESS_RANGE_MIN;
	}
}

public class KiiCmdBuyStallType : KiiCmdOpExec
{
	private int m_StallTypeID;

	public KiiCmdBuyStallType( int stallTypeId )
	{
		m_StallTypeID = stallTypeId;
	}

	protected override EAPI_RESULT CreateSendDto( out KiiServerCodeDto.Send_ReqOperation sendDto )
	{
		sendDto = null;

		// An unknown type ID is rejected before any price or flag is read.
		SushiStallData stallType = SushiStallDBManager.GetPartsData( m_StallTypeID );
		if( stallType == null )
		{
			LogError( "SushiStallData Not Found. StallTypeID[{0}]", m_StallTypeID );
			return EAPI_RESULT.eERR_BAD_REQUEST;
		}

		if( GameParam.GetGameMoney() < stallType.Price )
		{
			LogError( "GameMoney Less. GameMoney[{0}] Price[{1}]", GameParam.GetGameMoney(), stallType.Price );
			return EAPI_RESULT.eERR_BAD_REQUEST;
		}

		sendDto = new KiiServerCodeDto.Send_ReqOperation( "buy_stall_type" );

		StallCustomUsrd custom = GameParam.GetStallCustomUsrd();

		// The flag arrays are cloned so that setting the bit changes only the copies sent in the
		// request, not the arrays held by the cached StallCustom record.
		byte[] stallTypeFlags  = custom.stallTypeFlags.Clone() as byte[];
		byte[] unlockStallType = custom.unlockStallType.Clone() as byte[];

		// The type ID is the bit index, set both in the owned flags and in the unlock flags.
		BitFlagUtil.Set( stallTypeFlags,  m_StallTypeID, true );
		BitFlagUtil.Set( unlockStallType, m_StallTypeID, true );

		// StallCustomなので、VersionUpになるように
		KiiOpCmd helpStatusCmd = new KiiOpCmd();
		helpStatusCmd.bucket = KiiDefine.BN_US_STALL_CUSTOM;
		helpStatusCmd.objId = KiiDefine.OI_STALL_CUSTOM;
		// The version comes from the same cached record whose flag arrays were cloned.
		helpStatusCmd.objVer = custom.Version;
		helpStatusCmd.opType = EKIIOP_TYPE.eUPDATE;
		helpStatusCmd.requests.Add( "stallTypeFlags", stallTypeFlags );
		helpStatusCmd.requests.Add( "unlockStallType", unlockStallType );
		sendDto.opList.Add( helpStatusCmd );

		// お金減らし
		KiiOpCmd helpStatusCmd2 = new KiiOpCmd();
		helpStatusCmd2.bucket = KiiDefine.BN_US_USER_BASIC;
		helpStatusCmd2.objId = KiiDefine.OI_USER_BASIC;
		helpStatusCmd2.objVer = GameParam.GetUserBasicUsrdVersion();
		helpStatusCmd2.opType = EKIIOP_TYPE.eUPDATE;
		// Deducted by the type's Price; 800 held minus 500 sends 300, clamped to 0 to 999999999.
		helpStatusCmd2.requests.Add( "gameMoney", Mathf.Clamp( GameParam.GetGameMoney() - stallType.Price, 0, 999999999 ) );
		sendDto.opList.Add( helpStatusCmd2 );

		// StallStatusも必ず更新されるので、ちゃんとVresionUpしていれておく
		KiiOpCmd helpStatusCmd3 = new KiiOpCmd();
		helpStatusCmd3.bucket = KiiDefine.BN_US_STALL_STATUS;
		helpStatusCmd3.objId = KiiDefine.OI_STALL_STATUS;
		helpStatusCmd3.objVer = GameParam.GetStallStatusUsrdVersion();
		helpStatusCmd3.opType = EKIIOP_TYPE.eUPDATE;
		// Buying also equips the new type by writing its ID into the stall status.
		helpStatusCmd3.requests.Add( "stallType", m_StallTypeID );	// 装備
		sendDto.opList.Add( helpStatusCmd3 );

		KpiUtil.SendStallTypeBuy();

		return EAPI_RESULT.eSUCCESS_RANGE_MIN;
	}
}

public class KiiCmdBuyStallPaint : KiiCmdOpExec
{
	private int m_StallPaintID;

	public KiiCmdBuyStallPaint( int stallPaintId )
	{
		m_StallPaintID = stallPaintId;
	}

	protected override EAPI_RESULT CreateSendDto( out KiiServerCodeDto.Send_ReqOperation sendDto )
	{
		sendDto = null;

		// Unlike a type purchase, the paint ID is not looked up first; only its colour price is
		// compared with game money.
		int stallPrice = SushiStallDBManager.GetColorPrice( m_StallPaintID );

		if( GameParam.GetGameMoney() < stallPrice )
		{
			LogError( "GameMoney Less. GameMoney[{0}] Price[{1}]", GameParam.GetGameMoney(), stallPrice );
			return EAPI_RESULT.eERR_BAD_REQUEST;
		}

		StallCustomUsrd usrd = GameParam.GetStallCustomUsrd();

		sendDto = new KiiServerCodeDto.Send_ReqOperation( "buy_stall_paint" );

		// Cloned for the same reason as in a type purchase: bit m_StallPaintID is set on copies,
		// so the cached record stays unchanged while the request is built.
		byte[] stallPaintFlags = usrd.stallPaintFlags.Clone() as byte[];
		byte[] unlockStallPaint = usrd.unlockStallPaint.Clone() as byte[];

		BitFlagUtil.Set( stallPaintFlags,  m_StallPaintID, true );
		BitFlagUtil.Set( unlockStallPaint, m_StallPaintID, true );

		// StallCustomなので、SettingからVersionUpするようにしておく
		KiiOpCmd helpStatusCmd = new KiiOpCmd();
		helpStatusCmd.bucket = KiiDefine.BN_US_STALL_CUSTOM;
		helpStatusCmd.objId = KiiDefine.OI_STALL_CUSTOM;
		helpStatusCmd.objVer = usrd.Version;
		helpStatusCmd.opType = EKIIOP_TYPE.eUPDATE;
		helpStatusCmd.requests.Add( "stallPaintFlags", stallPaintFlags );
		helpStatusCmd.requests.Add( "unlockStallPaint", unlockStallPaint );
		sendDto.opList.Add( helpStatusCmd );

		// お金減らし
		KiiOpCmd helpStatusCmd2 = new KiiOpCmd();
		helpStatusCmd2.bucket = KiiDefine.BN_US_USER_BASIC;
		helpStatusCmd2.objId = KiiDefine.OI_USER_BASIC;
		helpStatusCmd2.objVer = GameParam.GetUserBasicUsrdVersion();
		helpStatusCmd2.opType = EKIIOP_TYPE.eUPDATE;
		helpStatusCmd2.requests.Add( "gameMoney", Mathf.Clamp( GameParam.GetGameMoney() - stallPrice, 0, 999999999 ) );
		sendDto.opList.Add( helpStatusCmd2 );

		// StallStatusは必ず更新されるので、ちゃんとVersionUpしていれておく
		KiiOpCmd helpStatusCmd3 = new KiiOpCmd();
		helpStatusCmd3.bucket = KiiDefine.BN_US_STALL_STATUS;
		helpStatusCmd3.objId = KiiDefine.OI_STALL_STATUS;
		helpStatusCmd3.objVer = GameParam.GetStallStatusUsrdVersion();
		helpStatusCmd3.opType = EKIIOP_TYPE.eUPDATE;
		helpStatusCmd3.requests.Add( "stallPaint", m_StallPaintID );	// 装備	
		sendDto.opList.Add( helpStatusCmd3 );

		KpiUtil.SendStallPaintBuy();

		return EAPI_RESULT.eSUCCESS_RANGE_MIN;
	}
}

public class KiiCmdBuyStallWeapon : KiiCmdOpExec
{
	private int m_StallWeaponID;
	private int m_EquipIndex;

	public KiiCmdBuyStallWeapon( int stallWeaponId, int equipIndex )
	{
		m_StallWeaponID = stallWeaponId;
		m_EquipIndex = equipIndex;
	}

	protected override EAPI_RESULT CreateSendDto( out KiiServerCodeDto.Send_ReqOperation sendDto )
	{
		sendDto = null;

		// Indices 0 and 1 are the two slots of the stall-status stallWeapon array, in the same
		// order as the front and rear arguments of KiiCmdChangeStallCustomize.
		if( m_EquipIndex != 0 && m_EquipIndex != 1 )
		{
			LogError( "Invalid EquipIndex. m_EquipIndex[{0}]", m_EquipIndex );
			return EAPI_RESULT.eERR_BAD_REQUEST;
		}

		SushiStallWeaponData stallWeaponData = SushiStallDBManager.GetWeaponData( m_StallWeaponID );
		if( stallWeaponData == null )
		{
			LogError( "SushiStallWeaponData Not Found. StallWeaponID[{0}]", m_StallWeaponID );
			return EAPI_RESULT.eERR_BAD_REQUEST;
		}

		// Price[0] is the purchase price; higher indices are enhancement prices, as read by
		// KiiCmdEnhanceStallWeapon.
		if( GameParam.GetGameMoney() < stallWeaponData.Price[0] )
		{
			LogError( "GameMoney Less. GameMoney[{0}] Price[{1}]", GameParam.GetGameMoney(), stallWeaponData.Price[0] );
			return EAPI_RESULT.eERR_BAD_REQUEST;
		}

		sendDto = new KiiServerCodeDto.Send_ReqOperation( "buy_stall_weapon" );

		// The stall-status record read here supplies the current slot array that is copied below.
		StallStatusUsrd usrd = GameParam.GetStallStatusUsrd();

		// The weapon object ID is the prefix plus the numeric weapon ID: ID 7 gives
		// OI_PREFIX_STALL_WEAPON followed by "7". KiiCmdEnhanceStallWeapon looks up records with
		// the same form.
		string bikkuriObjID = KiiDefine.OI_PREFIX_STALL_WEAPON + m_StallWeaponID;

		// StallWeaponを作る
		KiiOpCmd helpStatusCmd = new KiiOpCmd();
		helpStatusCmd.bucket = KiiDefine.BN_US_STALL_WEAPON;
		helpStatusCmd.objId = bikkuriObjID;
		// A newly created object is sent with version 1 and starts with plusDamage 0.
		helpStatusCmd.objVer = 1;
		helpStatusCmd.opType = EKIIOP_TYPE.eCREATE;
		helpStatusCmd.requests.Add( "stallWeaponID", m_StallWeaponID );
		helpStatusCmd.requests.Add( "plusDamage", 0 );
		sendDto.opList.Add( helpStatusCmd );

		// お金減らし
		KiiOpCmd helpStatusCmd2 = new KiiOpCmd();
		helpStatusCmd2.bucket = KiiDefine.BN_US_USER_BASIC;
		helpStatusCmd2.objId = KiiDefine.OI_USER_BASIC;
		helpStatusCmd2.objVer = GameParam.GetUserBasicUsrdVersion();
		helpStatusCmd2.opType = EKIIOP_TYPE.eUPDATE;
		helpStatusCmd2.requests.Add( "gameMoney", Mathf.Clamp( GameParam.GetGameMoney() - stallWeaponData.Price[0], 0, 999999999 ) );
		sendDto.opList.Add( helpStatusCmd2 );

		// 配列なのでClone
		string[] stallWeaopn = usrd.stallWeapon.Clone() as string[];
		// Only the chosen slot is replaced, so buying into slot 1 keeps whatever ID slot 0 held.
		stallWeaopn[m_EquipIndex] = bikkuriObjID;
		KiiOpCmd helpStatusCmd3 = new KiiOpCmd();
		helpStatusCmd3.bucket = KiiDefine.BN_US_STALL_STATUS;
		helpStatusCmd3.objId = KiiDefine.OI_STALL_STATUS;
		helpStatusCmd3.objVer = GameParam.GetStallStatusUsrdVersion();
		helpStatusCmd3.opType = EKIIOP_TYPE.eUPDATE;
		helpStatusCmd3.requests.Add( "stallWeapon", stallWeaopn );
		sendDto.opList.Add( helpStatusCmd3 );

		KpiUtil.SendStallWeaponBuy();

		return EAPI_RESULT.eSUCCESS_RANGE_MIN;
	}
}

public class KiiCmdEnhanceStallWeapon : KiiCmdOpExec
{
	private int m_StallWeaponID;

	public KiiCmdEnhanceStallWeapon( int stallWeaponID )
	{
		m_StallWeaponID = stallWeaponID;
	}

	protected override EAPI_RESULT CreateSendDto( out KiiServerCodeDto.Send_ReqOperation sendDto )
	{
		sendDto = null;

		SushiStallWeaponData stallWeaponData = SushiStallDBManager.GetWeaponData( m_StallWeaponID );
		if( stallWeaponData == null )
		{
			LogError( "SushiStallWeaponData Not Found. StallWeaponID[{0}]", m_StallWeaponID );
			return EAPI_RESULT.eERR_BAD_REQUEST;
		}

		// The player must already own the weapon, found by the same prefix-plus-ID object ID used
		// when buying it.
		StallWeaponUsrd stallWeaponUsrd = GameParam.GetStallWeapon( KiiDefine.OI_PREFIX_STALL_WEAPON + m_StallWeaponID );
		if( stallWeaponUsrd == null )
		{
			LogError( "StallWeaponUsrd Not Found. StallWeaponUsrd[{0}]", KiiDefine.OI_PREFIX_STALL_WEAPON + m_StallWeaponID );
			return EAPI_RESULT.eERR_BAD_REQUEST;
		}

		// plusDamage ranges from 0 to 19; at 19 enhancement is refused.
		if( stallWeaponUsrd.plusDamage >= 19 )
		{
			LogError( "StallWeapon PlusDamage Max. PlusDamage[{0}]", stallWeaponUsrd.plusDamage );
			return EAPI_RESULT.eERR_BAD_REQUEST;
		}

		// The price is indexed by the level being reached: plusDamage 3 costs Price[4], so Price
		// must hold an entry for each level up to 19.
		int price = stallWeaponData.Price[ (stallWeaponUsrd.plusDamage + 1 ) ];
		if( GameParam.GetGameMoney() < price )
		{
			LogError( "GameMoney Less. GameMoney[{0}] Price[{1}]", GameParam.GetGameMoney(), price );
			return EAPI_RESULT.eERR_BAD_REQUEST;
		}

		sendDto = new KiiServerCodeDto.Send_ReqOperation( "enhance_stall_weapon" );

		StallCustomUsrd customUsrd = GameParam.GetStallCustomUsrd();

		KiiOpCmd helpStatusCmd = new KiiOpCmd();
		helpStatusCmd.bucket = KiiDefine.BN_US_STALL_WEAPON;
		helpStatusCmd.objId = stallWeaponUsrd.ID;
		helpStatusCmd.objVer = stallWeaponUsrd.Version;
		helpStatusCmd.opType = EKIIOP_TYPE.eUPDATE;
		// Since plusDamage is below 19 here, the clamp never lowers the new value; 18 becomes 19.
		helpStatusCmd.requests.Add( "plusDamage", Mathf.Clamp( stallWeaponUsrd.plusDamage + 1, 0, 19 ) );
		sendDto.opList.Add( helpStatusCmd );

		// Enhancing also sets the weapon's bit in a cloned copy of the StallCustom unlock flags.
		byte[] unlockStallWeapon = customUsrd.unlockStallWeapon.Clone() as byte[];
		BitFlagUtil.Set( unlockStallWeapon, m_StallWeaponID, true );
		// StallCustomはこのStall以外でもVersionUPするので、ここでも更新するようにする
		KiiOpCmd helpStatusCmd2 = new KiiOpCmd();
		helpStatusCmd2.bucket = KiiDefine.BN_US_STALL_CUSTOM;
		helpStatusCmd2.objId = KiiDefine.OI_STALL_CUSTOM;
		helpStatusCmd2.objVer = customUsrd.Version;
		helpStatusCmd2.opType = EKIIOP_TYPE.eUPDATE;
		helpStatusCmd2.requests.Add( "unlockStallWeapon", unlockStallWeapon );
		sendDto.opList.Add( helpStatusCmd2 );

		KiiOpCmd helpStatusCmd3 = new KiiOpCmd();
		helpStatusCmd3.bucket = KiiDefine.BN_US_USER_BASIC;
		helpStatusCmd3.objId = KiiDefine.OI_USER_BASIC;
		helpStatusCmd3.objVer = GameParam.GetUserBasicUsrdVersion();
		helpStatusCmd3.opType = EKIIOP_TYPE.eUPDATE;
		// お金減らし
		helpStatusCmd3.requests.Add( "gameMoney", Mathf.Clamp( GameParam.GetGameMoney() - price, 0, 999999999 ) );
		sendDto.opList.Add( helpStatusCmd3 );

		KpiUtil.SendStallWeaponEnhance();

		return EAPI_RESULT.eSUCCESS_RANGE_MIN;
	}
}

public class KiiCmdChangeStallCustomize : KiiCmdOpExec
{
	private int m_StallTypeID;
	private int m_StallPaintID;
	/// <summary>
	/// Holds the two equip slots, front at index 0 and rear at index 1; this array itself is placed
	/// in the request.
	/// </summary>
	private string[] m_StallWeaopn = new string[2]{ string.Empty, string.Empty };

	public KiiCmdChangeStallCustomize( int stallTypeID, int stallPaintID, string stallWeaponF, string stallWeaponR )
	{
		m_StallTypeID  = stallTypeID;
		m_StallPaintID = stallPaintID;
		m_StallWeaopn[0] = stallWeaponF;
		m_StallWeaopn[1] = stallWeaponR;
	}

	protected override EAPI_RESULT CreateSendDto( out KiiServerCodeDto.Send_ReqOperation sendDto )
	{
		sendDto = null;

		// Every part must already be owned: type and paint through their ownership flags, and each
		// weapon slot through a cached weapon record with that object ID.
		if( GameParam.GetStallTypeOwned( m_StallTypeID ) == false )
		{
			LogError( "SushiStallWeaponData Not Found. StallTypeID[{0}]", m_StallTypeID );
			return EAPI_RESULT.eERR_BAD_REQUEST;
		}

		if( GameParam.GetStallPaintOwned( m_StallPaintID ) == false )
		{
			LogError( "GetStallPaintOwned == false. StallPaintID[{0}]", m_StallPaintID );
			return EAPI_RESULT.eERR_BAD_REQUEST;
		}

		if( m_StallWeaopn.Length != 2 )
		{
			LogError( "m_StallWeaopn.Length != 2. Length[{0}]", m_StallWeaopn.Length );
			return EAPI_RESULT.eERR_BAD_REQUEST;
		}

		if( GameParam.GetStallWeapon( m_StallWeaopn[0] ) == null )
		{
			LogError( "Dont Have StallWeapon. StallWeaponID[{0}] Index[0]", m_StallWeaopn[0] );
			return EAPI_RESULT.eERR_BAD_REQUEST;
		}
		
		if( GameParam.GetStallWeapon( m_StallWeaopn[1] ) == null )
		{
			LogError( "Dont Have StallWeapon. StallWeaponID[{0}] Index[1]", m_StallWeaopn[1] );
			return EAPI_RESULT.eERR_BAD_REQUEST;
		}

		// Only the stall-status object is written; no money or StallCustom change is involved.
		sendDto = new KiiServerCodeDto.Send_ReqOperation( "change_stall_customize" );

		// StallStatusは必ず更新されるので、ちゃんとVresionUpしていれておく
		KiiOpCmd helpStatusCmd3 = new KiiOpCmd();
		helpStatusCmd3.bucket = KiiDefine.BN_US_STALL_STATUS;
		helpStatusCmd3.objId = KiiDefine.OI_STALL_STATUS;
		helpStatusCmd3.objVer = GameParam.GetStallStatusUsrdVersion();
		helpStatusCmd3.opType = EKIIOP_TYPE.eUPDATE;
		// All three equipped parts are written in one update, replacing the previous type, paint
		// and both weapon slots.
		helpStatusCmd3.requests.Add( "stallType", m_StallTypeID );	// 装備
		helpStatusCmd3.requests.Add( "stallPaint", m_StallPaintID );	// 装備
		helpStatusCmd3.requests.Add( "stallWeapon", m_StallWeaopn );	// 装備
		sendDto.opList.Add( helpStatusCmd3 );

		return EAPI_RESULT.eSUCCESS_RANGE_MIN;
	}
}
