/*
 * Builds the operation lists for user-data changes: selecting a character, equipping skill items
 * or weapon balls, and setting event flags or parameters. Each class overrides CreateSendDto. The
 * classes that check input return eERR_BAD_REQUEST with a null sendDto when a check fails.
 * Otherwise they return eSUCCESS_RANGE_MIN with a Send_ReqOperation named for the operation,
 * holding one KiiOpCmd per object to change. Each op carries a bucket, an object ID and the
 * version cached in GameParam. Cached arrays are cloned before they are edited, so building a
 * request does not change GameParam's own data.
 */
using System.Collections.Generic;
using UnityEngine;

public class KiiCmdChangeCharacter : KiiCmdOpExec
{
	public				KiiCmdChangeCharacter(string selectID)
	{
		m_SelectID		= selectID;
	}
	
	/// <summary>
	/// A missing character returns eERR_BAD_REQUEST with sendDto left null; otherwise one update op
	/// sets selectCharacterID on the user basic object.
	/// </summary>
	protected override EAPI_RESULT		CreateSendDto(out KiiServerCodeDto.Send_ReqOperation sendDto)
	{
		sendDto			= null;
		
		if(IsValid() == false)
		{
			return EAPI_RESULT.eERR_BAD_REQUEST;
		}
		
		sendDto				= new KiiServerCodeDto.Send_ReqOperation("change_character");

		KiiOpCmd	opUserBasic		= new KiiOpCmd();
		opUserBasic.bucket			= KiiDefine.BN_US_USER_BASIC;
		opUserBasic.objId			= KiiDefine.OI_USER_BASIC;
		opUserBasic.objVer			= GameParam.GetUserBasicUsrdVersion();
		opUserBasic.opType			= EKIIOP_TYPE.eUPDATE;
		opUserBasic.requests.Add("selectCharacterID", m_SelectID );
		sendDto.opList.Add( opUserBasic );

		return EAPI_RESULT.eSUCCESS_RANGE_MIN;
	}
	
	/// <summary>
	/// Valid only when GameParam has a character for m_SelectID; a failure is logged.
	/// </summary>
	private bool						IsValid()
	{
		CharacterUsrd	chara	= GameParam.GetCharacter( m_SelectID );

		if(chara == null)
		{
			LogError("IsValid: Invalid Chara[{0}]", m_SelectID );
			return false;
		}
		
		return true;
	}
	
	private string							m_SelectID			= string.Empty;
}

public class KiiCmdEquipSkillItem : KiiCmdOpExec
{
	public                          KiiCmdEquipSkillItem(string charaID, string[] equipIDs, int tableID)
	{
		m_CharaID	= charaID;
		m_Equip		= equipIDs;
		m_TableID	= tableID;
	}

	protected override EAPI_RESULT	CreateSendDto(out KiiServerCodeDto.Send_ReqOperation sendDto)
	{
		sendDto			= null;
		
		if(IsValid() == false)
		{
			return EAPI_RESULT.eERR_BAD_REQUEST;
		}


		CharacterUsrd	chara		= GameParam.GetCharacter(m_CharaID);

		List<string>	orgIDs		= new List<string>(5);
		List<string>	equipIDs	= new List<string>(5);

		// m_Equip needs at least five entries, because slots 0 to 4 are indexed here. Only the
		// slots that change are collected. Example: a current row [a,b,"",d,e] and m_Equip
		// [a,x,"",d,""] give equipIDs [x,""] and orgIDs [b,e], so only slots 1 and 4 are priced
		// and touched.
		for(int i=0; i<5; ++i)
		{
			if(chara.equipSkillItemIDs[m_TableID][i] != m_Equip[i])
			{
				equipIDs.Add( m_Equip[i] );
				orgIDs.Add( chara.equipSkillItemIDs[m_TableID][i] );
			}
		}

		string[]	equips	= equipIDs.ToArray();
		// The cost covers only the newly placed IDs; if it exceeds the current game money, the
		// request is rejected before any op is built.
		int			needMoney	= GameParamUtil.GetEquipSkillItemMoney( ref equips );
		if(GameParam.GetGameMoney() < needMoney)
		{
			LogError("IsValid: GameMoney Less. GameMoney[{0}] EpuipPrice[{1}]", GameParam.GetGameMoney(), needMoney);
			return EAPI_RESULT.eERR_BAD_REQUEST;
		}

		// The operation is created only after every check has passed, so a rejected request never
		// yields a sendDto.
		sendDto				= new KiiServerCodeDto.Send_ReqOperation("equip_skill_item");

		// Array Clone is shallow, so the edited row is cloned again; without that, the write below
		// would also change the row in the cached character.
		string[][]	equipsArray		= chara.equipSkillItemIDs.Clone() as string[][];
		equipsArray[m_TableID]		= equipsArray[m_TableID].Clone() as string[];
		for(int i=0; i<5; ++i)
		{
			equipsArray[m_TableID][i]	= m_Equip[i];
		}

		// The character op carries the whole set of tables, with only the m_TableID row replaced
		// by m_Equip.
		KiiOpCmd	opChara				= new KiiOpCmd();
		opChara.bucket					= KiiDefine.BN_US_CHARACTER;
		opChara.objId					= m_CharaID;
		opChara.objVer					= chara.Version;
		opChara.opType					= EKIIOP_TYPE.eUPDATE;
		opChara.requests.Add("equipSkillItemIDs", equipsArray );
		sendDto.opList.Add( opChara );


		// Each newly placed, non-empty item that GameParam knows is updated to point at this
		// character.
		for(int i=0; i<equipIDs.Count; ++i)
		{
			if(!string.IsNullOrEmpty( equipIDs[i] ))
			{
				SkillItemUsrd	equip		= GameParam.GetSkillItem( equipIDs[i] );
				if(equip != null)
				{
					KiiOpCmd	opEquip		= new KiiOpCmd();
					opEquip.bucket			= KiiDefine.BN_US_SKILL_ITEM;
					opEquip.objId			= equip.ID;
					opEquip.objVer			= equip.Version;
					opEquip.opType			= EKIIOP_TYPE.eUPDATE;
					opEquip.requests.Add("charaID", m_CharaID);
					sendDto.opList.Add( opEquip );
				}
			}
		}

		// Each non-empty item taken out of a changed slot gets an eDELETE op with its cached
		// version.
		foreach(string equipID in orgIDs)
		{
			if(!string.IsNullOrEmpty( equipID ))
			{
				SkillItemUsrd	org			= GameParam.GetSkillItem( equipID );
				if(org != null)
				{
					KiiOpCmd	opEquipper	= new KiiOpCmd();
					opEquipper.bucket		= KiiDefine.BN_US_SKILL_ITEM;
					opEquipper.objId		= org.ID;
					opEquipper.objVer		= org.Version;
					opEquipper.opType		= EKIIOP_TYPE.eDELETE;
					sendDto.opList.Add( opEquipper );
				}
			}
		}
		
		
		KiiOpCmd	opUserBasic		= new KiiOpCmd();
		opUserBasic.bucket			= KiiDefine.BN_US_USER_BASIC;
		opUserBasic.objId			= KiiDefine.OI_USER_BASIC;
		opUserBasic.objVer			= GameParam.GetUserBasicUsrdVersion();
		opUserBasic.opType			= EKIIOP_TYPE.eUPDATE;
		// Money is reduced by the cost, clamped to 0..999999999 and sent as the user basic update.
		opUserBasic.requests.Add("gameMoney", Mathf.Clamp(GameParam.GetGameMoney()-needMoney, 0, 999999999) );
		sendDto.opList.Add( opUserBasic );

		KpiUtil.SendSkillItemEquip();

		return EAPI_RESULT.eSUCCESS_RANGE_MIN;
	}

	/// <summary>
	/// Empty slots are skipped. A filled slot fails if GameParam has no such item, if the item
	/// belongs to another character, or if it belongs to this character but sits in a different
	/// slot of the m_TableID row. For example, an item at slot 2 that is requested at slot 0 is
	/// rejected.
	/// </summary>
	private bool						IsValid()
	{
		CharacterUsrd	chara	= GameParam.GetCharacter( m_CharaID );
		
		if(chara == null)
		{
			LogError("IsValid: Invalid Chara[{0}]", m_CharaID );
			return false;
		}
		
		for(int i=0; i<m_Equip.Length; ++i)
		{
			if(string.IsNullOrEmpty( m_Equip[i] ))
			{
				continue;
			}
			
			SkillItemUsrd	item	= GameParam.GetSkillItem( m_Equip[i] );
			if(item == null)
			{
				LogError("IsValid: Invalid SkillItem[{0}] Index[{1}]", m_Equip[i], i );
				return false;
			}
			
			if(!string.IsNullOrEmpty(item.charaID) && item.charaID != m_CharaID)
			{
				LogError("IsValid: Other Chara Equip. SkillItem[{0}] OtherChara[{1}] Index[{2}]", m_Equip[i], item.charaID, i );
				return false;
			}
			
			if(item.charaID == m_CharaID && chara.equipSkillItemIDs[ m_TableID ][i] != m_Equip[i])
			{
				LogError("IsValid: Other Slot Equip. SkillItem[{0}] Index[{1}]", m_Equip[i], i );
				return false;
			}
		}
		
		return true;
	}
	
	private string								m_CharaID		= string.Empty;
	private string[]							m_Equip;
	private int									m_TableID;
}

public class KiiCmdEquipWeaponBall : KiiCmdOpExec
{
	public							KiiCmdEquipWeaponBall(string targetCharaID, string[] equipWeaponBallIDs)
	{
		m_CharaID	= targetCharaID;
		m_Equip		= equipWeaponBallIDs;
	}

	protected override EAPI_RESULT	CreateSendDto(out KiiServerCodeDto.Send_ReqOperation sendDto)
	{
		sendDto			= null;
		
		if(IsValid() == false)
		{
			return EAPI_RESULT.eERR_BAD_REQUEST;
		}

		CharacterUsrd	chara		= GameParam.GetCharacter(m_CharaID);

		List<string>	equipIDs	= new List<string>(5);
		List<string>	orgIDs		= new List<string>(5);

		// This is the same slot comparison as in the skill item command, over the character's
		// single equipWeaponBallIDs array; m_Equip needs at least five entries.
		for(int i=0; i<5; ++i)
		{
			if(chara.equipWeaponBallIDs[i] != m_Equip[i])
			{
				equipIDs.Add( m_Equip[i] );
				orgIDs.Add( chara.equipWeaponBallIDs[i] );
			}
		}

		string[]	equips	= equipIDs.ToArray();
		int			needMoney	= GameParamUtil.GetEquipWeaponBallMoney( ref equips );
		if(GameParam.GetGameMoney() < needMoney)
		{
			LogError("IsValid: GameMoney Less. GameMoney[{0}] EpuipPrice[{1}]", GameParam.GetGameMoney(), needMoney);
			return EAPI_RESULT.eERR_BAD_REQUEST;
		}


		sendDto				= new KiiServerCodeDto.Send_ReqOperation("equip_weapon_ball");

		KiiOpCmd	opChara				= new KiiOpCmd();
		opChara.bucket					= KiiDefine.BN_US_CHARACTER;
		opChara.objId					= m_CharaID;
		opChara.objVer					= chara.Version;
		opChara.opType					= EKIIOP_TYPE.eUPDATE;
		// Unlike the skill item command, no copy of the character's array is built; m_Equip is
		// sent as the new array.
		opChara.requests.Add("equipWeaponBallIDs", m_Equip );
		sendDto.opList.Add( opChara );


		// Every non-empty requested ball gets a charaID update, including balls already in place,
		// whereas the skill item command updates only changed slots.
		for(int i=0; i<m_Equip.Length; ++i)
		{
			if(!string.IsNullOrEmpty( m_Equip[i] ))
			{
				WeaponBallUsrd	equip		= GameParam.GetWeaponBall( m_Equip[i] );
				if(equip != null)
				{
					KiiOpCmd	opEquip		= new KiiOpCmd();
					opEquip.bucket			= KiiDefine.BN_US_WEAPON_BALL;
					opEquip.objId			= equip.ID;
					opEquip.objVer			= equip.Version;
					opEquip.opType			= EKIIOP_TYPE.eUPDATE;
					opEquip.requests.Add("charaID", m_CharaID);
					sendDto.opList.Add( opEquip );
				}
			}
		}

		// Balls taken out of changed slots get eDELETE ops, as in the skill item command.
		for(int j=0; j<orgIDs.Count; ++j)
		{
			if(!string.IsNullOrEmpty( orgIDs[j] ))
			{
				WeaponBallUsrd	org			= GameParam.GetWeaponBall( orgIDs[j] );
				if(org != null)
				{
					KiiOpCmd	opEquipper	= new KiiOpCmd();
					opEquipper.bucket		= KiiDefine.BN_US_WEAPON_BALL;
					opEquipper.objId		= org.ID;
					opEquipper.objVer		= org.Version;
					opEquipper.opType		= EKIIOP_TYPE.eDELETE;
					sendDto.opList.Add( opEquipper );
				}
			}
		}


		KiiOpCmd	opUserBasic		= new KiiOpCmd();
		opUserBasic.bucket			= KiiDefine.BN_US_USER_BASIC;
		opUserBasic.objId			= KiiDefine.OI_USER_BASIC;
		opUserBasic.objVer			= GameParam.GetUserBasicUsrdVersion();
		opUserBasic.opType			= EKIIOP_TYPE.eUPDATE;
		opUserBasic.requests.Add("gameMoney", Mathf.Clamp(GameParam.GetGameMoney()-needMoney, 0, 999999999) );
		sendDto.opList.Add( opUserBasic );

		KpiUtil.SendWeaponBallEquip();

		return EAPI_RESULT.eSUCCESS_RANGE_MIN;
	}

	/// <summary>
	/// These are the same rules as in the skill item check, with slot positions compared against
	/// equipWeaponBallIDs.
	/// </summary>
	private bool						IsValid()
	{
		CharacterUsrd	chara	= GameParam.GetCharacter( m_CharaID );
		
		if(chara == null)
		{
			LogError("IsValid: Invalid Chara[{0}]", m_CharaID );
			return false;
		}
		
		for(int i=0; i<m_Equip.Length; ++i)
		{
			if(string.IsNullOrEmpty( m_Equip[i] ))
			{
				continue;
			}
			
			WeaponBallUsrd	item	= GameParam.GetWeaponBall( m_Equip[i] );
			if(item == null)
			{
				LogError("IsValid: Invalid WeaponBall[{0}] Index[{1}]", m_Equip[i], i );
				return false;
			}
			
			if(!string.IsNullOrEmpty(item.charaID) && item.charaID != m_CharaID)
			{
				LogError("IsValid: Other Chara Equip. WeaponBall[{0}] OtherChara[{1}] Index[{2}]", m_Equip[i], item.charaID, i );
				return false;
			}
			
			if(item.charaID == m_CharaID && chara.equipWeaponBallIDs[i] != m_Equip[i])
			{
				LogError("IsValid: Other Slot Equip. WeaponBall[{0}] Index[{1}]", m_Equip[i], i );
				return false;
			}
		}
		
		return true;
	}
	
	private string								m_CharaID		= string.Empty;
	private string[]							m_Equip;
}

public class KiiCmdEventFlag : KiiCmdOpExec
{
	public				KiiCmdEventFlag(int[] ids)
	{
		m_Ids	= ids;
	}
	
	/// <summary>
	/// Always returns eSUCCESS_RANGE_MIN. It marks each ID in m_Ids as set in a clone of the cached
	/// eventFlag bytes and sends the whole array as one event info update.
	/// </summary>
	protected override EAPI_RESULT		CreateSendDto(out KiiServerCodeDto.Send_ReqOperation sendDto)
	{
		sendDto			= new KiiServerCodeDto.Send_ReqOperation("event_flag");

		EventInfoUsrd	info	= GameParam.GetEventInfoUsrd();
		byte[]			flags	= (byte[])info.eventFlag.Clone();

		for(int i=0; i<m_Ids.Length; ++i)
		{
			BitFlagUtil.Set( flags, m_Ids[i], true );
		}
		
		
		KiiOpCmd	opEventInfo	= new KiiOpCmd();
		opEventInfo.bucket		= KiiDefine.BN_US_EVENT_INFO;
		opEventInfo.objId		= KiiDefine.OI_EVENT_INFO;
		opEventInfo.objVer		= info.Version;
		opEventInfo.opType		= EKIIOP_TYPE.eUPDATE;
		opEventInfo.requests.Add("eventFlag", flags );
		sendDto.opList.Add( opEventInfo );

		return EAPI_RESULT.eSUCCESS_RANGE_MIN;
	}
	
	private int[]						m_Ids;
}

public class KiiCmdEventParam : KiiCmdOpExec
{
	public				KiiCmdEventParam(int[] indexs, int[] vals)
	{
		m_Indexs	= indexs;
		m_Vals		= vals;
	}
	
	protected override EAPI_RESULT		CreateSendDto(out KiiServerCodeDto.Send_ReqOperation sendDto)
	{
		sendDto			= new KiiServerCodeDto.Send_ReqOperation("event_param");
		
		EventInfoUsrd	info	= GameParam.GetEventInfoUsrd();
		// Cloned so that the cached parameters are not edited here.
		int[]			prams	= (int[])info.eventParam.Clone();
		
		// m_Vals is read at the same position as m_Indexs, so it must be at least as long. Indexes
		// at or past the array length are skipped: with indexs [2,9], vals [5,7] and four params,
		// only params[2] changes, to 5.
		for(int i=0; i<m_Indexs.Length; ++i)
		{
			int		index	= m_Indexs[i];
			if(index < prams.Length)
			{
				prams[index]	= m_Vals[i];
			}
		}
		
		
		KiiOpCmd	opEventInfo	= new KiiOpCmd();
		opEventInfo.bucket		= KiiDefine.BN_US_EVENT_INFO;
		opEventInfo.objId		= KiiDefine.OI_EVENT_INFO;
		opEventInfo.objVer		= info.Version;
		opEventInfo.opType		= EKIIOP_TYPE.eUPDATE;
		opEventInfo.requests.Add("eventParam", prams );
		sendDto.opList.Add( opEventInfo );
		
		return EAPI_RESULT.eSUCCESS_RANGE_MIN;
	}
	
	private int[]							m_Indexs;
	private int[]							m_Vals;
}
