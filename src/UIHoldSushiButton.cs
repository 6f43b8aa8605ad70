/*
 * Drives the sushi-holding button: a click on its "NigiriHold" part asks CharaManager to start
 * holding sushi, and the button plays named clips to open, close, or show the maximum state.
 */
using UnityEngine;
using System;

public class UIHoldSushiButton : UIPartsBase
{
	// Use this for initialization
	public void Start()
	{
		SetEnableSameFrameClicked(true);
	}
	
	// Update is called once per frame
	void Update()
	{
	}
	
	/// <summary>
	/// Clicks on any other child are ignored. The sound plays only when the hold actually starts.
	/// </summary>
	public override void OnClick_Misc( GameObject obj )//握っている手の部分
	{
		if( obj.name.Contains( "NigiriHold" ) )
		{
			bool bRet = CharaManager.EasyStartHoldSushi();
			if( bRet )
			{
				SoundManager.EasyPlaySE( SoundLabel.SE.HANDROLLED01 );
			}
		}
	}
	
	public	void	Show()
	{
		animation.Play("SushiNigiri_Open");
	}
	
	public	void	Hide()
	{
		animation.Play("SushiNigiri_Close");
	}
	public void SushiNigiriMax()
	{
		animation.Play("SushiNigiriMax_Open");
	}
}
