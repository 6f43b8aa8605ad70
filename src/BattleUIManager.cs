/*
 * Gives battle code one static entry point to the scene's battle HUD pieces, each of which is
 * assigned in the Inspector. Each static method first checks that the singleton instance exists,
 * and most then forward their arguments to a single component. Calls made while no battle UI is
 * loaded therefore do nothing, and getters fall back to 0, false, null or GlobalParam.vZero. Init
 * seeds the action info panel with the current money and sushi counts from GameParam. Visibility
 * is handled in two ways: Set3DUIVisible activates or deactivates GameObjects, while
 * SetActionUIVisible only toggles the two UIPanel components.
 */
using UnityEngine;

public class BattleUIManager : MonoBehaviourSceneSingleton<BattleUIManager>
{

	[SerializeField]
	UIActionBanner m_ActionBanner;
	
	[SerializeField]
	UIActionScreenButton m_ActionScreenButton;
	
	[SerializeField]
	UIEnemyGauge m_cEnemyGauge;
	
	[SerializeField]
	UIDamage m_cDamage;

	[SerializeField]
	UIExp m_cExp;
	
	[SerializeField]
	UINestBreak m_cNestBreak;
	
	[SerializeField]
	UIPay m_cPay;
	
	[SerializeField]
	UISushiStallSupply m_cSushiStallSupply;
	
	[SerializeField]
	ShopBalloon m_cShopBalloon;
	
	[SerializeField]
	UIGameInfo m_cGameInfoText;
	
	[SerializeField]
	UITrackBallRing m_cTrackBallRing;
	
	[SerializeField]
	UIActionInfo m_cActionInfo;
	
	[SerializeField]
	UIPredationTarget m_cPredationTarget;
	
	[SerializeField]
	UIHoldSushiButton m_cHoldSushiButton;
	
	[SerializeField]
	UIShopInfo m_cShopInfo;
	
	[SerializeField]
	UIPlayerInfo m_cPlayerInfo;
	
	[SerializeField]
	UITrackBallInfo m_cTrackBallInfo;
	
	[SerializeField]
	UICutIn m_cCutIn;
	
	/// <summary>
	/// 2D HUD panel; only its enabled flag is changed, in SetActionUIVisible.
	/// </summary>
	[SerializeField]
	UIPanel m_cUIPanel;
	
	/// <summary>
	/// Panel for world-space UI; deactivated as a GameObject by Set3DUIVisible and disabled as a
	/// component by SetActionUIVisible.
	/// </summary>
	[SerializeField]
	UIPanel m_c3DUIPanel;
	
	[SerializeField]
	UIHouseGauge m_cHouseGauge;
	
	
	/// <summary>
	/// Runs the action info panel's own Init first, then pushes GameParam's result money, sold-food
	/// count and carried-food total into it through the static setters below, so the displayed
	/// counts match GameParam from the start.
	/// </summary>
	public static void Init()
	{
		if( SInstance != null )
		{
			SInstance.m_cActionInfo.Init();
			
			// UIで持ってる情報を一旦登録しておく
			ShowMoneyCount( GameParam.GetResultMoney() );
			ShowSellSushiCount( GameParam.GetResultSellFoodNum() );
			ShowPlayerSushiCount( GameParam.GetActionFoodTotalNum() );
		}
	}
	
	/// <summary>
	/// Unlike most forwarders this also null-checks the button, so a scene without it assigned is
	/// tolerated; the whole GameObject is toggled.
	/// </summary>
	public static void ActionScreenButtonEnable( bool bTrue )
	{
		if( SInstance != null )
		{
			if( SInstance.m_ActionScreenButton != null )
			{
				SInstance.m_ActionScreenButton.gameObject.SetActive( bTrue );
			}
		}
	}
	
	public static void ActionBannerShow( UIActionBanner.ETYPE type )
	{
		if( SInstance != null )
		{
			SInstance.m_ActionBanner.Show( type );
		}
	}
	
	/// <summary>
	/// Returns false without an instance; otherwise it passes on the banner's answer, which depends
	/// on the shared show animation whatever banner type started it.
	/// </summary>
	public static bool ActionBannerIsShowSuccess()
	{
		if( SInstance != null )
		{
			return SInstance.m_ActionBanner.IsShowSuccess();
		}
		
		return false;
	}
	
	public static void EnemyGaugeShow( CharaBase charaBase )
	{
		if( SInstance != null )
		{
			SInstance.m_cEnemyGauge.Show( charaBase );
		}
	}
	
	/// <summary>
	/// When no type is given, the normal damage animation is used.
	/// </summary>
	public static void DamageShow( int damage, Vector3 vPos, UIDamageAnimType nType = UIDamageAnimType.EDAMAGE_NORMAL )
	{
		if( SInstance != null )
		{
			SInstance.m_cDamage.Show( damage, vPos, nType );
		}
	}
	
	public static void DamageHideAll()
	{
		if( SInstance != null )
		{
			SInstance.m_cDamage.HideAll();
		}
	}

	public static void ExpShow( int exp, CharaBase chara )
	{
		if( SInstance != null )
		{
			SInstance.m_cExp.Show( exp, chara );
		}
	}
	
	public static void NestBreakShow( Vector3 vPos )
	{
		if( SInstance != null )
		{
			SInstance.m_cNestBreak.Show( vPos );
		}
	}
	
	/// <summary>
	/// The target takes the character first, so the arguments are passed on in the order (chara,
	/// money, chip, time).
	/// </summary>
	public static void MoneyShow( int money, int chip, float time, CharaBase chara )
	{
		if( SInstance != null )
		{
			SInstance.m_cPay.Show( chara, money, chip, time );
		}
	}
	
	public static void ShowSushiStallSupply( int nFoodId, bool bBossDrop, Vector3 vStartPos, Vector3 vEndPos )
	{
		if ( SInstance != null )
		{
			SInstance.m_cSushiStallSupply.AddSushi( nFoodId, bBossDrop, vStartPos, vEndPos );
		}
	}
	
	/// <summary>
	/// Returns 0 without an instance, which callers cannot tell apart from an empty supply display.
	/// </summary>
	public static int GetSushiStallSupplyCount()
	{
		if ( SInstance != null )
		{
			return SInstance.m_cSushiStallSupply.GetSushiCount();
		}
			
		return 0;
	}
	
	public static void HideSushiStallSupply()
	{
		if ( SInstance != null )
		{
			SInstance.m_cSushiStallSupply.AllHide();
		}
	}
	
	public static void ShowShopAnim( ESHOP_ANIM_TYPE eType )
	{
		if( SInstance != null )
		{
			SInstance.m_cShopInfo.AddAnimationData( eType );
		}
	}
	
	/// <summary>
	/// The countdown is drawn by the shop info component, not by the action info panel.
	/// </summary>
	public static void ShowCountDownAnim( int nTime )
	{
		if( SInstance != null )
		{
			SInstance.m_cShopInfo.SetCountDown( nTime );
		}
	}
	
	/// <summary>
	/// These count setters all write to the action info panel; Init calls three of them.
	/// </summary>
	public static void ShowMoneyCount( int nMoney )
	{
		if ( SInstance != null )
		{
			SInstance.m_cActionInfo.UISetMoney( nMoney );
		}
	}
	
	public static void ShowHealItemCount( int nHealCount )
	{
		if ( SInstance != null )
		{
			SInstance.m_cActionInfo.UISetHealItem( nHealCount );
		}
	}
	
	public static void ShowPlayerSushiCount( int nHaveSushi )
	{
		if ( SInstance != null )
		{
			SInstance.m_cActionInfo.UISetPlayerSushiCount( nHaveSushi );
		}
	}
	
	public static void ShowSellSushiCount( int nSellSushi )
	{
		if ( SInstance != null )
		{
			SInstance.m_cActionInfo.UISetSellSushiCount( nSellSushi );
		}
	}
	
	public static void AddMiniMapHouse( int nHouseIndex )
	{
		if ( SInstance != null )
		{
			SInstance.m_cActionInfo.AddMiniMapHouse( nHouseIndex );
		}
	}
	
	public static void AddMiniMapCharaDamage( CharaShop cShop )
	{
		if( SInstance != null )
		{
			SInstance.m_cActionInfo.AddMiniMapCharaDamage( cShop );
		}
	}
	
	public static int GetMiniMapCharaDamageCount()
	{
		if( SInstance != null )
		{
			return SInstance.m_cActionInfo.GetMiniMapCharaDamageCount();
		}
		
		return 0;
	}
	
	/// <summary>
	/// Without an instance the fallback is GlobalParam.vZero; the index is passed on unchecked
	/// here.
	/// </summary>
	public static Vector3 GetMiniMapCharaDamageLocalPosition( int nIndex )
	{
		if( SInstance != null )
		{
			return SInstance.m_cActionInfo.GetMiniMapCharaDamageLocalPosition( nIndex );
		}
	
		return GlobalParam.vZero;
	}
	
	public static void ShowGoalSushiCount( int nGoalSushi )
	{
		if ( SInstance != null )
		{
			SInstance.m_cActionInfo.UISetGoalSushiCount( nGoalSushi );
		}
	}
	
	public static void ShowPlayerAnim( EPLAYERINFO_ANIM_TYPE eType )
	{
		if( SInstance != null )
		{
			SInstance.m_cPlayerInfo.AddAnimationData( eType );
		}
	}
	
	public static void ShowTrackBallInfo()
	{
		if( SInstance != null )
		{
			SInstance.m_cTrackBallInfo.StartTrackInfoUI();
		}
	}
	
	public static void ShowCutIn()
	{
		if( SInstance != null )
		{
			SInstance.m_cCutIn.StartCutIn();
		}
	}
	
	/// <summary>
	/// Returns the balloon GameObject created or reused by the shop balloon, or null when no
	/// instance exists.
	/// </summary>
	public static GameObject ShowBalloonSushi( int id, Transform trn, float offesty )
	{
		if( SInstance != null )
		{
			return SInstance.m_cShopBalloon.ShowIconShushi( id, trn, offesty );
		}
		return null;
	}	
	
	/// <summary>
	/// fAnimTime is passed by ref to the balloon; without an instance it is left untouched and null
	/// is returned.
	/// </summary>
	public static GameObject ShowBalloonFace(int id, Transform trn, float offesty, ref float fAnimTime)
	{
		if( SInstance != null )
		{
			return SInstance.m_cShopBalloon.ShowIconFace( id, trn, offesty, ref fAnimTime);
		}
		return null;
	}
	
	public static void ShowGameInfoText( int ActionInfoID )
	{
		if( SInstance != null )
		{
			SInstance.m_cGameInfoText.SetInfoText( ActionInfoID );
		}
	}
	
	/// <summary>
	/// Only hiding has an effect: the ring is moved to (0, 1000, 0) and its GameObject stays
	/// active. Passing true changes nothing here, so the ring stays at that position until
	/// something else moves it.
	/// </summary>
	public static void SetTrackBallRingVisible( bool bVisible )
	{
		if( SInstance != null && SInstance.m_cTrackBallRing != null && SInstance.m_cTrackBallRing.gameObject != null )
		{
			if( !bVisible )
			{
				Vector3 aVector3=new Vector3( 0.0f , 1000.0f , 0.0f );
				SInstance.m_cTrackBallRing.gameObject.transform.position=aVector3;
			}
		}
	}
	
	public static void SetHoldSushiButton( bool bVisible )
	{
		if( SInstance != null && SInstance.m_cHoldSushiButton != null && SInstance.m_cHoldSushiButton.gameObject != null )
		{
			if( bVisible )
			{
				SInstance.m_cHoldSushiButton.Show();
			}
			else
			{
				SInstance.m_cHoldSushiButton.Hide();
			}
		}
	}
	
	/// <summary>
	/// Forwards to SushiNigiriMax with the same null checks as SetHoldSushiButton.
	/// </summary>
	public static void SetMaxHoldSushiButton()
	{		
		if( SInstance != null && SInstance.m_cHoldSushiButton != null && SInstance.m_cHoldSushiButton.gameObject != null )
		{
			SInstance.m_cHoldSushiButton.SushiNigiriMax();
		}
	}
	
	/// <summary>
	/// Toggles the whole action info GameObject rather than a panel flag.
	/// </summary>
	public static void SetActionInfoVisible( bool bVisible )
	{
		if( SInstance != null && SInstance.m_cActionInfo != null && SInstance.m_cActionInfo.gameObject != null )
		{
			SInstance.m_cActionInfo.gameObject.SetActive( bVisible );
		}
	}
	
	/// <summary>
	/// Static wrapper around the instance method below; it does nothing without an instance.
	/// </summary>
	public static void EasySet3DUIVisible( bool bVisible )
	{
		if( SInstance != null )
		{
			SInstance.Set3DUIVisible( bVisible );
		}
	}
	
	/// <summary>
	/// Deactivates the 3D panel together with the world-space pieces below. Each piece is
	/// null-checked separately, so a missing reference skips only that piece.
	/// </summary>
	public void Set3DUIVisible( bool bVisible )
	{
		// 3DUI本体
		if( m_c3DUIPanel != null )
		{
			m_c3DUIPanel.gameObject.SetActive( bVisible );
		}
		
		// 寿司屋台近くで使うUIも消さないと駄目
		if( m_cSushiStallSupply != null )
		{
			m_cSushiStallSupply.gameObject.SetActive( bVisible );
		}
		
		// 巣破壊
		if( m_cNestBreak != null )
		{
			m_cNestBreak.gameObject.SetActive( bVisible );
		}
		
		// 捕食カーソル
		if( m_cPredationTarget != null )
		{
			m_cPredationTarget.gameObject.SetActive( bVisible );
		}
		
		// 家ゲージ
		if( m_cHouseGauge != null )
		{
			m_cHouseGauge.gameObject.SetActive( bVisible );
		}
	}
	
	/// <summary>
	/// Takes an unused unit from the predation pool; if GetHideUnit returns null, the request is
	/// dropped without showing anything. vPos is passed by ref straight through to the unit.
	/// </summary>
	public static void ShowPredation( ref Vector3 vPos, float fTime )
	{
		if ( SInstance != null && SInstance.m_cPredationTarget != null )
		{
			// 空のUIを取ってくる
			UIPredationTargetUnit cUnit = SInstance.m_cPredationTarget.GetHideUnit();
			if ( cUnit != null )
			{
				cUnit.Show( ref vPos, fTime );
			}
		}
	}
	
	/// <summary>
	/// Flips the enabled flag of both UIPanel components instead of deactivating GameObjects, so
	/// child objects keep their active state. Use Set3DUIVisible to also hide the world-space
	/// pieces.
	/// </summary>
	public static void SetActionUIVisible( bool bVisivle )
	{
		if ( SInstance != null )
		{
			if ( SInstance.m_cUIPanel != null )
			{
				SInstance.m_cUIPanel.enabled = bVisivle;
			}
			
			if ( SInstance.m_c3DUIPanel != null )
			{
				SInstance.m_c3DUIPanel.enabled = bVisivle;
			}
		}
	}
}
