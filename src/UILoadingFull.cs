/*
 * Runs a full-screen loading panel with a progress bar, percent text and an open, loop and close
 * animation state machine. Callers open it with Anime_Open, feed targets through SetRate or let
 * dummy mode invent them, and close it with Anime_Close. Update eases the shown rate toward the
 * target and moves m_State from OPEN_ANIME to EXEC and from CLOSE_ANIME to SLEEP, deactivating the
 * GameObject at the end. SetRate, UpdateProgressAnime and DrawProgressAnime share the rate fields.
 */
using UnityEngine;

//--------------------------------------------------
// GameObject.
//--------------------------------------------------
public class UILoadingFull : MonoBehaviour
{
	/// <summary>
	/// Length in seconds of one eased move of the bar; see UpdateProgressAnime.
	/// </summary>
	private const float ANIME_TIME = 0.1f;

	//--------------------------------------------------
	// Public.
	//--------------------------------------------------
	[SerializeField]	private	UISprite				m_ProgressBar;
	[SerializeField]	private	UISprite				m_ProgressBarBack;
	[SerializeField]	private	UILabel					m_ProgressText;
	[SerializeField]	private	Animation				m_Anime;
	
	[SerializeField]	private	UILabel					m_Loading_L;	
	[SerializeField]	private	UILabel					m_Loading_O;		
	[SerializeField]	private	UILabel					m_Loading_A;		
	[SerializeField]	private	UILabel					m_Loading_D;		
	[SerializeField]	private	UILabel					m_Loading_I;		
	[SerializeField]	private	UILabel					m_Loading_N;		
	[SerializeField]	private	UILabel					m_Loading_G;		
	[SerializeField]	private	UILabel					m_Loading_1;		
	[SerializeField]	private	UILabel					m_Loading_2;		
	[SerializeField]	private	UILabel					m_Loading_3;
	[SerializeField]	private	UILabel					m_Loading_Common;
	
	//--------------------------------------------------
	// Private.
	//--------------------------------------------------
	private	EUI_LOADING_FULL_STATE	m_State;
	private bool	m_bAwake;
	/// <summary>
	/// When false, DrawProgressAnime draws nothing, including the percent text.
	/// </summary>
	private	bool	m_bProgress = true;
	/// <summary>
	/// Chooses the dialog variants of the open and close clips.
	/// </summary>
	private bool	m_bDialog;
	
	/// <summary>
	/// Target rate in 0..1, set by SetRate.
	/// </summary>
	private float	m_Rate;
	/// <summary>
	/// Shown rate at the moment the current target was set; each ease starts here.
	/// </summary>
	private float	m_RateStart;
	private float	m_RealRate; //緩急をつけた読み込みバーにした時のRate.
	private float	m_RateAnimeTime; //緩急処理用の時間.

	//ダミーのプログレスモード
	private bool	m_bDummyProgressMode; 
	/// <summary>
	/// Fake rate built up in dummy mode, capped at 0.99 so it does not reach full on its own.
	/// </summary>
	private float	m_fLoadingRate;
	private int 	m_nLoadingFrameCount;

	//--------------------------------------------------
	// Local Func.
	//--------------------------------------------------
	void UpdateDummyProgressMode()
	{
		// After a random wait of 3 to 10 frames, the fake rate rises by a random 0.1 to 0.3. The
		// count starts at zero, so the first call steps at once.
		m_nLoadingFrameCount--;
		if( m_nLoadingFrameCount <= 0 )
		{
			m_fLoadingRate += GlobalParam.Random( 0.1f , 0.3f );
			
			if( m_fLoadingRate > 0.99f )
			{
				m_fLoadingRate = 0.99f;
			}
			
			m_nLoadingFrameCount = GlobalParam.Random( 3 , 10 );
			UIManager.EasySetUILoadingFullRate( m_fLoadingRate );
		}
	}
	
	//--------------------------------------------------
	// Pulbic Func.
	//--------------------------------------------------
	public void	SetCommonTextUse( bool bTrue, string strText = null )
	{
		// True hides the lettered labels and shows m_Loading_Common with strText, which is cleared
		// when strText is null or empty; false does the reverse. An unassigned label is skipped.
		if( m_Loading_L != null )
		{
			m_Loading_L.gameObject.SetActive( !bTrue );
		}		
		if( m_Loading_O != null )
		{
			m_Loading_O.gameObject.SetActive( !bTrue );
		}		
		if( m_Loading_A != null )
		{
			m_Loading_A.gameObject.SetActive( !bTrue );
		}		
		if( m_Loading_D != null )
		{
			m_Loading_D.gameObject.SetActive( !bTrue );
		}		
		if( m_Loading_I != null )
		{
			m_Loading_I.gameObject.SetActive( !bTrue );
		}		
		if( m_Loading_N != null )
		{
			m_Loading_N.gameObject.SetActive( !bTrue );
		}		
		if( m_Loading_G != null )
		{
			m_Loading_G.gameObject.SetActive( !bTrue );
		}		
		if( m_Loading_1 != null )
		{
			m_Loading_1.gameObject.SetActive( !bTrue );
		}		
		if( m_Loading_2 != null )
		{
			m_Loading_2.gameObject.SetActive( !bTrue );
		}		
		if( m_Loading_3 != null )
		{
			m_Loading_3.gameObject.SetActive( !bTrue );
		}
		if( m_Loading_Common != null )
		{
			m_Loading_Common.gameObject.SetActive( bTrue );
			if( !string.IsNullOrEmpty( strText ) )
			{
				m_Loading_Common.text = strText;
			}
			else
			{
				m_Loading_Common.text = string.Empty;
			}
		}
	}

	//緩急をつけた読み込みバーに更新する
	void UpdateProgressAnime()
	{
		// Progress along the ease is elapsed time over ANIME_TIME, clamped to 0..1 and shaped by
		// sin(t·π/2), so the bar moves fast at first and flattens at the end. Example: moving from
		// 0.2 to 0.6, after 0.05 s t is 0.5 and sin(π/4) is about 0.707, so the shown rate is 0.2
		// + 0.4 × 0.707, about 0.483.
		m_RateAnimeTime += GlobalParam.s_RealDeltaTime;

		float	fWaitTime	= ANIME_TIME;
		float	fRad		= 1.5707964f; //=90.0f
		float	fTimeRate	= m_RateAnimeTime / fWaitTime;

		if		( fTimeRate < 0.0f ) { fTimeRate = 0.0f; }
		else if	( fTimeRate > 1.0f ) { fTimeRate = 1.0f; }
		float	fAnimeRate	= Mathf.Sin( fRad * fTimeRate );

		float	fRateSub	= m_Rate - m_RateStart;
		m_RealRate = m_RateStart + (fRateSub * fAnimeRate);
		
		if		( m_RealRate < m_RateStart ) { m_RealRate = m_RateStart; }
		else if	( m_RealRate > m_Rate )		 { m_RealRate = m_Rate; }

		DrawProgressAnime();
	}
	
	void DrawProgressAnime()
	{
		if( !m_bProgress )
		{
			return;
		}
		
		if( m_RealRate < 0.0f  ) { m_RealRate = 0.0f;  }
		if( m_RealRate > 1.0f  ) { m_RealRate = 1.0f;  }

		double dRealRate = m_RealRate;

		if( m_ProgressBar != null )
		{
			// The bar sprite is disabled at zero so no sliver is drawn, and its width scales with
			// the rate: 0.5 gives 100.
			if( dRealRate <= 0 )
			{
				if( m_ProgressBar.enabled == true )
				{
					m_ProgressBar.enabled = false;
				}
			}
			else
			{
				if( m_ProgressBar.enabled == false )
				{
					m_ProgressBar.enabled = true;
				}
			}
			
			m_ProgressBar.width = (int)((float)200 * m_RealRate);
		}
		
		if( m_ProgressBarBack != null )
		{
			if( m_ProgressBarBack.enabled == false )
			{
				m_ProgressBarBack.enabled = true;
			}
		}
		if( m_ProgressText != null )
		{
			// The value is truncated, so 0.483 shows as 48% and only an exact 1.0 shows 100%.
			m_ProgressText.text = (int)(m_RealRate * 100) + "%";
		}
	}

	//--------------------------------------------------
	// Easy.
	//--------------------------------------------------
	public void SetDummyProgressMode( bool bTrue )
	{
		// Both turning the mode on and turning it off reset the fake counters, so the fake rate
		// restarts from zero.
		m_bDummyProgressMode = bTrue;
		m_fLoadingRate = 0.0f;
		m_nLoadingFrameCount = 0;
	}

	/// <summary>
	/// Empties the bar and restores the lettered labels. Passing the current mode back to
	/// SetDummyProgressMode keeps the mode but restarts its fake rate.
	/// </summary>
	public void Reset()
	{
		m_Rate			= 0.0f;
		m_RateStart		= 0.0f;
		m_RealRate		= 0.0f;
		m_RateAnimeTime	= 0.0f;
		SetCommonTextUse( false );
		SetDummyProgressMode( m_bDummyProgressMode );
	}

	public void SetRate( float fRate )
	{
		if( fRate < 0.0f ) { fRate = 0.0f; }
		else if( 1.0f < fRate ) { fRate = 1.0f; }
		// The new ease starts from what is shown now, not from the old target, so a target set
		// mid-move carries on smoothly from the current bar.
		m_RateStart	= m_RealRate;
		m_Rate		= fRate;
		
		m_RateAnimeTime = 0.0f;
		
		DrawProgressAnime();
	}

	public float GetRate()
	{
		return m_Rate;
	}
	
	//--------------------------------------------------
	// Mono : Awake & Start.
	//--------------------------------------------------
	protected void Awake()
	{	
		m_bAwake = true;
	}

	protected void Start()
	{
	}

	protected void OnEnable()
	{
	}

	//--------------------------------------------------
	// Mono : Easy.
	//--------------------------------------------------
	public void Anime_Open( bool bProgress, bool bDialog )
	{
		// Setup and Reset run on every call, but the open clip only starts when the panel is not
		// already opening or open, so a repeated call restarts the progress without replaying the
		// animation.
		m_bProgress = bProgress;
		m_bDialog = bDialog;
		if( m_ProgressBar != null )
		{
			m_ProgressBar.enabled = m_bProgress;
		}
		if( m_ProgressBarBack != null )
		{
			m_ProgressBarBack.enabled = m_bProgress;
		}
		if( m_ProgressText != null )
		{
			m_ProgressText.enabled = m_bProgress;
		}

		Reset();

		switch( m_State )
		{
			case	EUI_LOADING_FULL_STATE.OPEN_ANIME:
			case	EUI_LOADING_FULL_STATE.EXEC:
				break;
			default:
			{
				if(m_bDialog)
				{
					UIUtility.EasyStartAnime( m_Anime ,"UILoadingFullDialog_Open" , 0.0f , false );
				}
				else
				{
					UIUtility.EasyStartAnime( m_Anime ,"UILoadingFull_Open" , 0.0f , false );
				}
				m_State = EUI_LOADING_FULL_STATE.OPEN_ANIME;
				break;
			}
		}
	}
	
	public void Anime_Close()
	{
		// The call is ignored while already closing or asleep; from any other state, including
		// mid-open, the close clip starts.
		switch( m_State )
		{
			case	EUI_LOADING_FULL_STATE.SLEEP:
			case	EUI_LOADING_FULL_STATE.CLOSE_ANIME:
				break;
			default:
			{
				if(m_bDialog)
				{
					UIUtility.EasyStartAnime( m_Anime ,"UILoadingFullDialog_Close" , 0.0f , false );
				}
				else
				{
					UIUtility.EasyStartAnime( m_Anime ,"UILoadingFull_Close" , 0.0f , false );
				}				
				m_State = EUI_LOADING_FULL_STATE.CLOSE_ANIME;
				break;
			}
		}
	}
	
	void Update () 
	{
		bool	bAnime;

		if( !m_bAwake )
		{
			return ;
		}

		// In state SLEEP the bar is neither eased nor faked.
		if( m_State != EUI_LOADING_FULL_STATE.SLEEP )
		{
			if( m_bDummyProgressMode )
			{
				UpdateDummyProgressMode();
			}

			//緩急をつけた読み込みバーに更新する
			UpdateProgressAnime();
		}

		// Both the plain and the dialog clip must report ended, whichever was started, before the
		// loop clip plays and the state becomes EXEC.
		if( m_State == EUI_LOADING_FULL_STATE.OPEN_ANIME )
		{
			bAnime = UIUtility.EasyCheckEndAnime( m_Anime , "UILoadingFull_Open" );
			
			if(bAnime)
			{
				bAnime = UIUtility.EasyCheckEndAnime( m_Anime , "UILoadingFullDialog_Open" );
				if(bAnime)
				{
					UIUtility.EasyStartAnime( m_Anime ,"UILoadingFull_Loop", 0.0f , false );
					m_State = EUI_LOADING_FULL_STATE.EXEC;
				}
			}
		}
		else if( m_State == EUI_LOADING_FULL_STATE.CLOSE_ANIME )
		{
			bAnime = UIUtility.EasyCheckEndAnime( m_Anime , "UILoadingFull_Close" );
			
			if(bAnime)
			{
				bAnime = UIUtility.EasyCheckEndAnime( m_Anime , "UILoadingFullDialog_Close" );
				if(bAnime)
				{				
					// Deactivating the GameObject stops further Update calls until it is activated
					// again, and GetCloseComplete now returns true.
					m_State = EUI_LOADING_FULL_STATE.SLEEP;
					this.gameObject.SetActive( false );
				}
			}
		}
	}

	//Anime Function.
	public bool GetOpenComplete()
	{
		if( m_State == EUI_LOADING_FULL_STATE.EXEC )
		{ return true; }
		return false;
	}
	
	public bool GetCloseComplete()
	{
		if( m_State == EUI_LOADING_FULL_STATE.SLEEP )
		{ return true; }
		return false;
	}
}
