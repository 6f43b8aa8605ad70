/*
 * Plays the cut-in line effect on the assigned Animation. Playback is triggered from outside
 * through StartCutIn.
 */
using UnityEngine;
using System;

public class UICutIn : MonoBehaviour
{
    [SerializeField]
    Animation m_cAnimation = null;
	
    public void Update()
    {
    }
	
    public void StartCutIn()
    {
		StartAnim( "UIActionInfo_CutInLineEffect_In" );
    }
	
	private bool IsAnimation( string sAnimName )
	{
		foreach( AnimationState cState in m_cAnimation )
		{
			if ( cState.name.Contains( sAnimName ) )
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
	/// Plays the first clip whose name contains the given text, stopping all others first. If no
	/// clip matches, nothing changes.
	/// </summary>
	private void StartAnim( string sAnimaName )
	{
		foreach( AnimationState cState in m_cAnimation )
		{
			if ( cState.name.Contains( sAnimaName ) )
			{
				m_cAnimation.Stop();
				m_cAnimation.Play( cState.name );
				break;
			}
		}
	}
}
