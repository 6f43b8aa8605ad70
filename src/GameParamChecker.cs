using System.Collections.Generic;

/// <summary>
/// 購入・合成前のクライアント側チェック (GPC).
/// Each check answers a GPCResult whose code is a ClientResultDefine code; only SUCCESS lets the
/// caller go on to the server request.
/// </summary>
public static class GameParamChecker
{
	/// <summary>
	/// キャラガチャの価格データ.
	/// </summary>
	public static LotteryShopData GetLotteryChara( int nLotteryID )
	{
		ShopDatabaseManager cInst = ShopDatabaseManager.GetInstance();
		if( cInst == null )
		{
			return null;
		}
		return cInst.GetLotteryChara( nLotteryID );
	}

	/// <summary>
	/// スキルガチャの価格データ.
	/// </summary>
	public static LotteryShopData GetLotterySkillItem( int nLotteryID )
	{
		ShopDatabaseManager cInst = ShopDatabaseManager.GetInstance();
		if( cInst == null )
		{
			return null;
		}
		return cInst.GetLotterySkill( nLotteryID );
	}

	/// <summary>
	/// キャラガチャを引けるか.
	/// Refused when every character is owned with its level cap fully released, or when the price
	/// can't be paid; nShort receives the missing amount.
	/// </summary>
	public static GPCResult BuyLotteryChara( int nLotteryID, out int nShort )
	{
		nShort = 0;
		LotteryShopData cData = GetLotteryChara( nLotteryID );
		if( cData == null )
		{
			return new GPCResult( ClientResultDefine.NORMAL_ERROR );
		}
		if( IsAllCharaLevelMax() )
		{
			return new GPCResult( ClientResultDefine.ALL_CHARA_LEVEL_MAX );
		}
		return CheckPrice( cData, out nShort );
	}

	/// <summary>
	/// スキルガチャを引けるか.
	/// Refused when the box of unequipped skill items is full, or when the price can't be paid;
	/// nShort receives the missing amount.
	/// </summary>
	public static GPCResult BuyLotterySkillItem( int nLotteryID, out int nShort )
	{
		nShort = 0;
		LotteryShopData cData = GetLotterySkillItem( nLotteryID );
		if( cData == null )
		{
			return new GPCResult( ClientResultDefine.NORMAL_ERROR );
		}
		if( GameParam.GetSkillItemBoxCount() >= LimitDefine.SKILL_ITEM_STORE_MAX )
		{
			return new GPCResult( ClientResultDefine.BOX_OVERFLOW );
		}
		return CheckPrice( cData, out nShort );
	}

	/// <summary>
	/// スキルアイテムを合成できるか. The base must be under the mix limit and the money must cover
	/// the mix price.
	/// </summary>
	public static GPCResult EnhanceSkillItem( SkillItemEntity cBase, SkillItemEntity cSub )
	{
		if( cBase == null || cBase.m_cSkillItemUsrd == null || cSub == null || cSub.m_cSkillItemUsrd == null )
		{
			return new GPCResult( ClientResultDefine.BOX_LOST );
		}
		if( cBase.m_cSkillItemUsrd.mixCount >= LimitDefine.SKILL_ITEM_MIX_MAX )
		{
			return new GPCResult( ClientResultDefine.MIX_OVERFLOW );
		}
		if( GameParam.GetGameMoney() < GameParamUtil.GetSkillItemMixMoney( cBase, cSub ) )
		{
			return new GPCResult( ClientResultDefine.NO_GAMEMONEY );
		}
		return new GPCResult( ClientResultDefine.SUCCESS );
	}

	/// <summary>
	/// 武器ボールを錬成できるか. The material must be of the base's kind, the base under its own mix
	/// limit (1 when none is set) and the money must cover the mix price.
	/// </summary>
	public static GPCResult EnhanceWeaponBall( WeaponBallEntity cBase, WeaponBallEntity cSub )
	{
		if( cBase == null || cBase.m_cWeaponBallUsrd == null || cSub == null || cSub.m_cWeaponBallUsrd == null )
		{
			return new GPCResult( ClientResultDefine.BOX_LOST );
		}
		if( cBase.m_nIconID != cSub.m_nIconID )
		{
			return new GPCResult( ClientResultDefine.MIX_NO_TYPE );
		}
		int nLimit = cBase.m_cWeaponBallUsrd.mixLimit;
		if( nLimit <= 0 )
		{
			nLimit = LimitDefine.WEAPON_BALL_MIX_MAX;
		}
		if( cBase.m_cWeaponBallUsrd.mixCount >= nLimit )
		{
			return new GPCResult( ClientResultDefine.MIX_OVERFLOW );
		}
		if( GameParam.GetGameMoney() < GameParamUtil.GetWeaponBallMixMoney( cBase, cSub ) )
		{
			return new GPCResult( ClientResultDefine.NO_GAMEMONEY );
		}
		return new GPCResult( ClientResultDefine.SUCCESS );
	}

	/// <summary>
	/// 支払えるか. LotteryShopData.TYPE_PAID_POINT is paid from paid and free points together,
	/// any other type from game money.
	/// </summary>
	private static GPCResult CheckPrice( LotteryShopData cData, out int nShort )
	{
		nShort = 0;
		int nPrice = cData.GetPrice();
		if( cData.type == LotteryShopData.TYPE_PAID_POINT )
		{
			int nPoint = GameParam.GetTotalPaidPoint();
			if( nPoint < nPrice )
			{
				nShort = nPrice - nPoint;
				return new GPCResult( ClientResultDefine.NO_POINT );
			}
		}
		else
		{
			int nMoney = GameParam.GetGameMoney();
			if( nMoney < nPrice )
			{
				nShort = nPrice - nMoney;
				return new GPCResult( ClientResultDefine.NO_GAMEMONEY );
			}
		}
		return new GPCResult( ClientResultDefine.SUCCESS );
	}

	/// <summary>
	/// 全キャラLVMAXか. True when every player character is owned and each level cap has reached
	/// FINAL_LEVEL_MAX, so a character lottery has nothing left to give.
	/// </summary>
	private static bool IsAllCharaLevelMax()
	{
		if( GameParam.GetCharacterCount() < CharaData.GetPlayerDataMax() )
		{
			return false;
		}
		List<CharacterUsrd> lcChara = GameParam.GetCharacterList();
		for( int i = 0; i < lcChara.Count; i++ )
		{
			if( lcChara[i].levelCap < LimitDefine.FINAL_LEVEL_MAX )
			{
				return false;
			}
		}
		return true;
	}
}
