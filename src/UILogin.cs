/*
 * Shows the daily login-bonus calendar and animates the newest day's reward. Awake builds 31 slot
 * wrappers in day order for the server's current month, pairing slot i with child i of the icon
 * parent. UIStart asks the server for the login bonus, and APICallback opens the panel on success.
 * It then ticks every earlier day, builds the reward text and starts a timer. Update plays the
 * unlock, panel animation and sound for the last day when that timer runs out. IsEnd reports
 * completion only after the request is answered, the state is Close and no animation is playing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//=========================================================================
/**
ボーナス付与演出
*/
//=========================================================================
public class UILogin : UIPartsBase
{
	/// <summary>
	/// Child i of this object is the slot for day i + 1; the children are read by index, not by
	/// name.
	/// </summary>
	[SerializeField]
	private GameObject m_cIconParent = null;

	[SerializeField]
	private UILabel m_cInfo = null;

	/// <summary>
	/// Set when the request is sent and cleared only in the eOK branch of APICallback; IsEnd waits
	/// on it.
	/// </summary>
	private bool			m_bConnecting	= false;
	/// <summary>
	/// Seconds left before the newest day's unlock plays; zero or below means nothing is pending.
	/// </summary>
	private float			m_fAnimationStart	= 0.0f;
	/// <summary>
	/// Slot to animate, set to login count minus one, so it is the most recent day.
	/// </summary>
	private int				m_nAnimationIndex	= 0;
	
	private List< UILoginList > m_listIcon = new List< UILoginList >();

	//	構造体
	private class UILoginList
	{
		/// <summary>
		/// Wraps one day slot: its root object, the gift icon and check sprites found among its
		/// children, and the bonus data for that day.
		/// </summary>
		private GameObject	m_cParent;
		private UISprite	m_cIcon;
		private UISprite	m_cCheck;
		public	LoginBonusInfo	m_cInfo;

		public UILoginList( GameObject cParent, LoginBonusInfo cInfo )
		{
			m_cParent			= cParent;
			m_cInfo				= cInfo;
			if( m_cParent != null ){
				// Only direct children are searched, with exact name matches; a slot without a
				// child named Sprite_Icon keeps a null icon.
				for( int i = 0; i < m_cParent.transform.childCount; i++ ){
					Transform	trans;
					trans = m_cParent.transform.GetChild( i );
					if( trans.name == "Sprite_Icon" ){
						m_cIcon	= trans.GetComponent< UISprite >();
					}
					else if( trans.name == "Hide_Sprite_Check" ){
						m_cCheck	= trans.GetComponent< UISprite >();
					}
				}
				// The gift icon is only set when the database returned data for this day.
				if( m_cInfo != null ){
					UIManager.SetGiftIconSprite( m_cIcon, m_cInfo.m_eGiftType , 0);
				}
			}
		}
		public void PlayAnimation()
		{
			if( m_cParent != null ){
				m_cParent.animation.Play( "UILogin_Unlock" );
			}
		}
		public void EnableCheck( bool bEnable )
		{
			if( m_cCheck != null ){
				m_cCheck.enabled	= bEnable;
			}
		}
		/// <summary>
		/// Update checks this so that a slot with no icon sprite, including one with no object at
		/// all, skips the unlock.
		/// </summary>
		public bool HaveIcon()
		{
			return m_cIcon != null;
		}
	};
	
	protected override void Awake()
	{
		base.Awake();
		UISceneManager.AddUI( this, EUI_TYPE.eUILOGIN_BONUS );
		m_eState	= UIPartsBase.STATE.Close;

		// Without an icon parent or a bonus database the list stays empty.
		if( m_cIconParent != null && LoginBonusDB.s_cInstance != null ){
			DateTime	cDate	= GameParam.GetServerTimeDate();
			// Always adds 31 entries, asking for day i + 1 of the server's current year and month.
			for( int i = 0; i < 31; i++ ){
				LoginBonusInfo cInfo;
				cInfo	= LoginBonusDB.s_cInstance.GetLoginBonus( cDate.Year, cDate.Month, i + 1 );
				GameObject cObject	= null;
				// When there are fewer than 31 children, the remaining slots get a null object and
				// their methods then do nothing.
				if( i < m_cIconParent.transform.childCount ){
					cObject	= m_cIconParent.transform.GetChild( i ).gameObject;
				}
				m_listIcon.Add( new UILoginList( cObject, cInfo ) );
			}
		}
	}

	//=========================================================================
	/**
	開始
	*/
	public override void UIStart()
	{
		APIManager api		= APIManager.GetInstance();
		if( api ){
			api.LoginBonus( APICallback );
			m_bConnecting	= true;
		}
	}
	
	//=========================================================================
	/**
	更新
	*/
	private void Update()
	{
		// The unlock fires only on the frame the timer crosses zero; after that the outer test
		// fails until a new delay is set.
		if( m_fAnimationStart > 0.0f ){
			m_fAnimationStart	-= GlobalParam.s_DeltaTime;
			if( m_fAnimationStart <= 0.0f && m_listIcon[ m_nAnimationIndex ].HaveIcon() ){
				m_listIcon[ m_nAnimationIndex ].PlayAnimation();

				gameObject.animation.Play( "UILogin_GetBonus" );
				//	SE
				SoundManager.EasyPlaySE( SoundLabel.SE.BONUS01, null , false );
			}
		}
	}

	//=========================================================================
	/**
	終了
	*/
	public override void UIClose()
	{
		ChangeState( STATE.Close ); 
	}

	//=========================================================================
	/**
	OKボタン
	*/
	public override void OnClick_OK( GameObject obj )
	{
		SoundManager.EasyPlaySE( SoundLabel.SE.ENTER01, null , false );
		UIClose();
	}

	//	API callback
	private void APICallback( APIResult result )
	{
		if( result.m_eClientResult == EAPI_CL_RESULT.eOK ){
			m_bConnecting	= false;

			// Example: a count of 5 ticks slots 0 to 3 and animates slot 4. A count of 0 leaves
			// the panel closed.
			int	nCount		= GameParam.GetLoginBonusCount();
			if( nCount > 0 ){
				ChangeState( UIPartsBase.STATE.Open );
				//	SE
				SoundManager.EasyPlaySE( SoundLabel.SE.WINDOW01, null , false );

				for( int i = 0; i < nCount - 1; i++ ){	//	１つだけは演出をさせる
					m_listIcon[ i ].EnableCheck( true );
				}
				m_nAnimationIndex	= nCount - 1;
				// The delay is GetCurAnimLength(), read right after the Open state change, plus
				// 0.3 seconds.
				m_fAnimationStart	= GetCurAnimLength() + 0.3f;	//	最後だけアニメーションする

				string sInfo;
				// The text describes the same day that gets the unlock animation.
				LoginBonusInfo cInfo	= m_listIcon[ nCount - 1 ].m_cInfo;
				if( cInfo != null ){
					// Money uses the GET3 text with the amount appended to the gift name. Items,
					// boosts and free points use the GET2 text with separate name and number tags.
					// Stall parts, weapons, colors and characters use GET3 with the name only.
					switch( cInfo.m_eGiftType ){
						case EGIFT_TYPE.GAME_MONEY:
							sInfo	= GameText.EasyGetText( EGAMETEXT.LOGINBONUS_GET3 );
							sInfo	= sInfo.Replace( "<name>", GameParamUtil.GetGiftName( cInfo.m_eGiftType ) + cInfo.m_nAddNum.ToString() );
							break;

						case EGIFT_TYPE.GAME_WEAPON_BALL:
						case EGIFT_TYPE.GAME_SKILL_ITEM:
						case EGIFT_TYPE.BOOST_EXPERIENCE_TWO:
						case EGIFT_TYPE.BOOST_MONEY_TWO:
						case EGIFT_TYPE.PAID_POINT_FREE:
							sInfo	= GameText.EasyGetText( EGAMETEXT.LOGINBONUS_GET2 );
							sInfo	= sInfo.Replace( "<name>", GameParamUtil.GetGiftName( cInfo.m_eGiftType ) );
							sInfo	= sInfo.Replace( "<num>", cInfo.m_nAddNum.ToString() );
							break;

						case EGIFT_TYPE.GAME_STALL_PART:
						case EGIFT_TYPE.GAME_STALL_WEAPON:
						case EGIFT_TYPE.GAME_STALL_COLOR:
						case EGIFT_TYPE.GAME_CHARACTER:
							sInfo	= GameText.EasyGetText( EGAMETEXT.LOGINBONUS_GET3 );
							sInfo	= sInfo.Replace( "<name>", GameParamUtil.GetGiftName( cInfo.m_eGiftType ) );
							break;
						default:
							// Unknown gift types are logged and shown as a fixed placeholder
							// string.
							DBGLog.Error( DBGLog.ECATEGORY.eUI, "UILogin.APICallback() error! eType = " + cInfo.m_eGiftType.ToString() );
							sInfo	= "error!!!!";
							break;
					}

					m_cInfo.text	= sInfo;
				}
			}
		}
	}

	//=========================================================================
	/**
	終了したかどうか
	*/
	public bool IsEnd()
	{
		// Completion needs the request answered, the Close state and no animation on this object,
		// checked in that order.
		if( m_bConnecting ){
			return false;
		}

		if( m_eState != UIPartsBase.STATE.Close ){
			return false;
		}

		return !animation.isPlaying;
	}
};
