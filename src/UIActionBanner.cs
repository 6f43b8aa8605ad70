/*
 * Drives a single banner that shows one of six messages over the battle screen: start, success,
 * failure, boss, wave or level up. Start caches the UISprite components under each group's root.
 * Show then hides every group and the start label before enabling the requested one and replaying
 * the shared UIActionBanner_Show animation, so only one banner is visible at a time. Boss and wave
 * banners also play the ALERT01 sound effect. Hide only plays the hide animation and leaves the
 * sprites enabled until the next Show.
 */
using UnityEngine;

public class UIActionBanner : MonoBehaviour
{
	public enum ETYPE
	{
		eStart = 0,
		eSuccess,
		eFaild,
		eBoss,
		eWave,
		eLevelUp
	}
	private const int m_cnBossPlanet=10;

	[SerializeField]
	UISprite	m_spStart;
	UISprite[]	m_spStartSprites;
	
	[SerializeField]
	UILabel m_cStartLabel;
	
	[SerializeField]
	UISprite	m_spSuccess;
	UISprite[]	m_spSuccessSprites;
	
	[SerializeField]
	UISprite	m_spFaild;
	UISprite[]	m_spFaildSprites;
	
	[SerializeField]
	UISprite	m_spBossBanner;
	UISprite[]	m_spBossSprites;
	
	[SerializeField]
	UISprite	m_spWaveBanner;
	UISprite[]	m_spWaveSprites;
	
	[SerializeField]
	UISprite	m_spLevelUP;
	
	
	/// <summary>
	/// GetComponentsInChildren includes each root sprite itself. AllHide and the Show methods index
	/// these arrays, so Show must not be called before Start has run.
	/// </summary>
	public void Start()
	{
		m_spStartSprites	= m_spStart.GetComponentsInChildren<UISprite>();
		m_spSuccessSprites	= m_spSuccess.GetComponentsInChildren<UISprite>();
		m_spFaildSprites	= m_spFaild.GetComponentsInChildren<UISprite>();
		m_spBossSprites		= m_spBossBanner.GetComponentsInChildren<UISprite>();
		m_spWaveSprites		= m_spWaveBanner.GetComponentsInChildren<UISprite>();
	}
	
	
	private void AllHide()
	{
		for( int i = 0; i < m_spStartSprites.Length; i++ )
		{
			m_spStartSprites[i].enabled = false;
		}
		
		for( int i = 0; i < m_spSuccessSprites.Length; i++ )
		{
			m_spSuccessSprites[i].enabled = false;
		}
		
		for( int i = 0; i < m_spFaildSprites.Length; i++ )
		{
			m_spFaildSprites[i].enabled = false;
		}
		
		for( int i = 0; i < m_spBossSprites.Length; i++ )
		{
			m_spBossSprites[i].enabled = false;
		}
			
		for( int i = 0; i < m_spWaveSprites.Length; i++ )
		{
			m_spWaveSprites[i].enabled = false;
		}
		
		m_spLevelUP.enabled = false;
		m_cStartLabel.enabled = false;
	}
	
	
	/// <summary>
	/// Besides enabling sprites, this fills the objective label by game mode. Tutorial replaces
	/// &lt;num&gt; with the tutorial clear count, boss uses fixed text, and other modes replace
	/// &lt;num&gt; with the planet data's ClCnst, so a ClCnst of 30 appears as 30 in the text. If
	/// GalaxyManager has no instance, the label keeps its previous text but is still enabled.
	/// </summary>
	private void ShowStart()
	{
		for( int i = 0; i < m_spStartSprites.Length; i++ )
		{
			m_spStartSprites[i].enabled = true;
		}
		m_cStartLabel.enabled = true;
		
		GalaxyManager cGalaxyManager = GalaxyManager.s_cInstance;
		if( cGalaxyManager != null )
		{
			// 現在のプラネットIDを取る
			int nActionPlanetID = GameParam.GetActionPlanetID();
			
			// プラネットデータを取る
			PlanetData cPlanetData = cGalaxyManager.GetPlanetData( nActionPlanetID );
			
			// モードによってテキスト替える
			EACTION_GAME_MODE mode = GameParam.GetActionGameMode();
			if( mode == EACTION_GAME_MODE.TUTORIAL )
			{
				string strBase = GameText.EasyGetText( EGAMETEXT.PLANET_CLEAR_KILL );
				m_cStartLabel.text = strBase.Replace("<num>", SceneAction.GetTutorialClearNum().ToString() );
			}
			else if( mode == EACTION_GAME_MODE.BOSS )
			{
				m_cStartLabel.text = GameText.EasyGetText( EGAMETEXT.PLANET_CLEAR_BOSS );
			}
			else
			{
				m_cStartLabel.text = GameText.EasyGetText( EGAMETEXT.PLANET_CLEAR_NORMAL ).Replace("<num>", cPlanetData.ClCnst.ToString() );
			}
		}
		
		animation.Play( "UIActionBanner_Show", PlayMode.StopAll );
	}
	
	
	private void ShowSuccess()
	{
		for( int i = 0; i < m_spSuccessSprites.Length; i++ )
		{
			m_spSuccessSprites[i].enabled = true;
		}
		
		animation.Play( "UIActionBanner_Show", PlayMode.StopAll );
	}
	
	/// <summary>
	/// True while EasyCheckEndAnime does not report the show clip as ended. Every banner type plays
	/// that same clip, so the result is not specific to the success banner.
	/// </summary>
	public bool IsShowSuccess()
	{
		if( UIUtility.EasyCheckEndAnime( animation, "UIActionBanner_Show" ) )
		{
			return false;
		}
		
		return true;
	}
	
	
	private void ShowFaild()
	{
		for( int i = 0; i < m_spFaildSprites.Length; i++ )
		{
			m_spFaildSprites[i].enabled = true;
		}
		
		animation.Play( "UIActionBanner_Show", PlayMode.StopAll );
	}
	
	private void ShowBossBaner()
	{
		for( int i = 0; i < m_spBossSprites.Length; i++ )
		{
			m_spBossSprites[i].enabled = true;
		}
		
		animation.Play( "UIActionBanner_Show", PlayMode.StopAll );
		SoundManager.EasyPlaySE( SoundLabel.SE.ALERT01 );
	}
	
	private void ShowWaveBaner()
	{
		for( int i = 0; i < m_spWaveSprites.Length; i++ )
		{
			m_spWaveSprites[i].enabled = true;
		}
		
		animation.Play( "UIActionBanner_Show", PlayMode.StopAll );
		SoundManager.EasyPlaySE( SoundLabel.SE.ALERT01 );
	}
	
	private void ShowLevelUpBaner()
	{
		m_spLevelUP.enabled = true;
		animation.Play( "UIActionBanner_Show", PlayMode.StopAll );
	}
	
	/// <summary>
	/// AllHide runs first so that the previous banner's sprites are cleared. A type not matched by
	/// the switch leaves everything hidden and plays no animation.
	/// </summary>
	public void Show( ETYPE type )
	{
		AllHide();
		
		switch( type )
		{
		case ETYPE.eStart:
			ShowStart();
			break;
		case ETYPE.eSuccess:
			ShowSuccess();
			break;
		case ETYPE.eFaild:
			ShowFaild();
			break;
		case ETYPE.eBoss:
			ShowBossBaner();
			break;
		case ETYPE.eWave:
			ShowWaveBaner();
			break;
		
		case ETYPE.eLevelUp:
			ShowLevelUpBaner();
			break;
		}
	}
	
	/// <summary>
	/// Sprites stay enabled after this; the next Show clears them through AllHide.
	/// </summary>
	public void Hide()
	{
		animation.Play( "UIActionBanner_Hide", PlayMode.StopAll );
	}
	
}
