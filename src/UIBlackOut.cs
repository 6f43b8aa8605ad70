/*
 * Registers this part with UISceneManager as the black-out UI, starting closed.
 */
using UnityEngine;

public class UIBlackOut : UIPartsBase 
{
	protected void Start()
	{
		this.m_eState	= UIPartsBase.STATE.Close;
		UISceneManager.AddUI( this, EUI_TYPE.eUIBLACK_OUT );
	}
}
