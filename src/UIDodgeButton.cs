/*
 * Drives the dodge button: a click starts a dodge and shows the two deactive overlay sprites. The
 * overlays then block further clicks until GameParam reports the dodge gauge is ready again, and
 * Update then hides them. A static instance lets other code toggle the button's visibility.
 */
using UnityEngine;
using System;

public class UIDodgeButton : UIPartsBase
{
	/// <summary>
	/// Set in Start, not Awake, so GetInstance returns null before the first frame.
	/// </summary>
	private static UIDodgeButton s_cInstance = null;

	/// <summary>
	/// Exactly two overlay sprites are expected; the loops index 0 and 1 directly.
	/// </summary>
	public UISprite[]	m_cDeActiveSprite = new UISprite[2];
	
	// Use this for initialization
	protected void Start()
	{
		s_cInstance = this;
		
		int i;
		for( i = 0; i < 2; i ++ )
		{
			m_cDeActiveSprite[ i ].enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		// Clears the overlays every frame in which the gauge check passes, re-arming the button.
		if( GameParam.CheckPlayerDodgeGauge() )
		{
			int i;
			for( i = 0; i < 2; i ++ )
			{
				m_cDeActiveSprite[ i ].enabled = false;
			}
		}
	}
	
	public static UIDodgeButton GetInstance()
	{
		return s_cInstance;
	}
	
	void StartAnim( Animation cAnim, string sAnimaName )
	{
	    foreach( AnimationState cState in cAnim )
	    {
	        if ( cState.name.Contains( sAnimaName ) )
	        {
				cAnim.Play( cState.name );
	            break;
	        }
	    }
	}

	bool EndAnimation( Animation cAnim, string sAnimaName )
	{
		foreach( AnimationState cState in cAnim )
		{
			if ( cState.name.Contains( sAnimaName ) )
			{
				if ( cState.length > cState.time )
				{
					return false;
				}
			}
		}
		
		return true;
	}

	/// <summary>
	/// Rejected when CharaManager disallows dodging. Otherwise it proceeds only if the overlay at
	/// index nNum-1 is hidden, so nNum is expected to be 1 or 2.
	/// </summary>
	public override void OnClick_Select( GameObject obj, int nNum )
	{
		if( false == CharaManager.CheckDodgeAction() )
		{
			return;
		}
		
		bool	bStart = true;
		int i;
		for( i = 0; i < 2; i ++ )
		{
			if( m_cDeActiveSprite[ nNum-1 ].enabled )
			{
				bStart = false;
			}
		}
		
		if( bStart )
		{
			base.OnClick_Select( obj, nNum );
			
			// The sound and overlays appear only when the dodge actually starts. A failed start
			// leaves the button usable.
			bool bRet = CharaUtil.StartDodge();
			if( bRet )
			{
				SoundManager.EasyPlaySE( SoundLabel.SE.DODGE_BUTTON01 );
				for( i = 0; i < 2; i ++ )
				{
					m_cDeActiveSprite[ i ].enabled = true;
				}
			}
		}
	}
	
	public void SetButtonGauge( int nNum, float fPercentage )
	{
	}
	
	/// <summary>
	/// Silently ignored until an instance exists.
	/// </summary>
	public static void SetButtonVisible( bool bVisible )
	{
		if( s_cInstance != null && s_cInstance.gameObject != null )
		{
			s_cInstance.gameObject.SetActive( bVisible );
		}
	}
}
