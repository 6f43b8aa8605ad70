/*
 * Shows a terms dialog and records the choice. Button 0 opens the rules URL and keeps the dialog
 * open, button 1 declines, and button 2 accepts. Callers poll IsEnd, which is true once a choice
 * is made and the animation has stopped, then read IsOK.
 */
using UnityEngine;

public class UITerms : UIPartsBase
{
	private bool		m_bButtonClicked;
	private bool		m_bOK;

	public void Show()
	{
		m_bButtonClicked = false;
		m_bOK = false;
		ChangeState( STATE.Open );
	}

	public bool IsEnd()
	{
		return ( m_bButtonClicked == true && animation.isPlaying == false );
	}

	public bool IsOK()
	{
		return m_bOK;
	}

	public override void OnClick_Select( GameObject go, int nNum )
	{
		switch ( nNum )
		{
			case 0:
				SoundManager.EasyPlaySE( SoundLabel.SE.ENTER01 );
				Application.OpenURL( AppDefine.WWW_SMARTPHONE_RULE );
				break;
			
			case 1:
				m_bButtonClicked = true;
				m_bOK = false;
				ChangeState( STATE.Close );
				SoundManager.EasyPlaySE( SoundLabel.SE.CANCEL01 );
				break;
			
			case 2:
				m_bButtonClicked = true;
				m_bOK = true;
				ChangeState( STATE.Close );
				SoundManager.EasyPlaySE( SoundLabel.SE.ENTER01 );
				break;
		}
	}

}
