/*
	UIManager.cs
	UIの管理
*/
using System;
using UnityEngine;
using System.Collections.Generic;

public class UIManager : MonoBehaviourSingleton<UIManager>
{
	/// <summary>
	/// Indices into m_listIconAtlas, so the inspector list must hold an atlas at every index that
	/// is read: SetGiftIconSprite reads index 0 and SetRewardIconSprite reads index 1.
	/// </summary>
	const int	ATLAS_COMMON	= 0;	//共通アトラス
	const int	ATLAS_STATUS	= 1;	//ステータスアトラス
	const int	ATLAS_CHARA		= 2;	//キャラ共通アトラス

	//-----------------------------------------------------
	//システムダイアログ
	[SerializeField]
	private UISystemDialog				m_cSystemDialog;
	
	[SerializeField]
	private	 UISystemDialogItemInfo		m_cSystemDialogItemInfo;
	//-----------------------------------------------------
	
	[SerializeField]
	private	 UILoadingFull				m_cUILoadingFull;			//フルスクリーンローディング

	[SerializeField]
	private	 UILoading					m_cUILoading;				//点滅ローディング
	
	[SerializeField]
	private	 UIConnecting				m_cUIConnecting;			//接続中・スピナーマーク

	[SerializeField]
	private	 UIWorldBG					m_cUIWorldBG;				//背景情報

	//-----------------------------------------------------
	//ダイアログを開いてその結果を確認するための準備。
	private	 bool						m_bSystemDialogButtonExec			= false;	//開かれた
	/// <summary>
	/// These three flags form a polling handshake. SystemDialogButtonReset raises Exec and clears
	/// the others before a dialog opens. SystemDialogButtonCB lowers Exec, raises Result and stores
	/// which button was chosen.
	/// </summary>
	private	 bool						m_bSystemDialogButtonResult			= false;	//帰ってきた
	private	 bool						m_bSystemDialogButtonResultYes		= false;	//OK押されたか
	//-----------------------------------------------------
	
	//-----------------------------------------------------
	//アイコンアトラス管理
	[SerializeField]
	private	 List<UIAtlas>					m_listIconAtlas	= new List<UIAtlas>();
	//-----------------------------------------------------

	/// <summary>
	/// システムダイアログを取得
	/// </summary>
	public UISystemDialog GetSystemDialog() { return m_cSystemDialog; }

	/// <summary>
	/// ボタンコールバック
	/// </summary>
	private void SystemDialogButtonCB( bool bReturnOK )
	{
		// Handed to the dialog as its button callback by the overloads that take no onComplete.
		// After it runs, Easy_SystemDialog_CheckResult returns true and reports bReturnOK.
		m_bSystemDialogButtonExec	= false;
		m_bSystemDialogButtonResult	= true;
		m_bSystemDialogButtonResultYes = bReturnOK;
	}
	
	/// <summary>
	/// 呼び出し前にリセット
	/// </summary>
	private void SystemDialogButtonReset()
	{
		// Runs before every dialog opens, so a result left over from an earlier dialog is cleared
		// and is not read as the answer to the new one.
		m_bSystemDialogButtonExec	= true;
		m_bSystemDialogButtonResult	= false;
		m_bSystemDialogButtonResultYes = false;
	}
	
	static public bool Easy_SystemDialog_GetExecFlag()
	{
		if( MonoBehaviourSingleton<UIManager>.Instance == null ){	return false; }
		// True from the moment a dialog opens until the button callback runs. False when no
		// manager instance exists.
		return MonoBehaviourSingleton<UIManager>.Instance.m_bSystemDialogButtonExec;
	}
	
	static public bool Easy_SystemDialog_CheckResult( ref bool bResultOK )
	{
		if( MonoBehaviourSingleton<UIManager>.Instance == null ){	bResultOK = false; return false; }
		
		// bResultOK is written even before a result arrives, when it still holds the reset value
		// false, so read it only once this returns true. Example: after OK is pressed with
		// bReturnOK true, the call returns true and sets bResultOK true.
		bResultOK = MonoBehaviourSingleton<UIManager>.Instance.m_bSystemDialogButtonResultYes;
		return MonoBehaviourSingleton<UIManager>.Instance.m_bSystemDialogButtonResult;
	}
	
	/// <summary>
	/// ボタン[OK]ダイアログを開く
	/// </summary>
	static public bool Easy_SystemDialogOpen_Button1( EGAMETEXT eTitle, EGAMETEXT eMessage, EGAMETEXT eOK )
	{
		// Each EGAMETEXT overload turns its ids into text with GameText.EasyGetText and forwards
		// to the string overload, so both paths go through the same checks.
		return Easy_SystemDialogOpen_Button1(
			GameText.EasyGetText( eTitle    ),
			GameText.EasyGetText( eMessage  ),
			GameText.EasyGetText( eOK       )
		);
	}
	
	/// <summary>
	/// ボタン[OK]ダイアログを開く
	/// </summary>
	static public bool Easy_SystemDialogOpen_Button1( string strTitle, string strMessage, string strOK )
	{
		if( MonoBehaviourSingleton<UIManager>.Instance == null ){ return false; }
		if( MonoBehaviourSingleton<UIManager>.Instance.m_cSystemDialog == null ){ return false; }
		
		// Reached only when both the manager and its dialog exist; otherwise the method returns
		// false and opens nothing. The flags are reset before the dialog is shown with
		// SystemDialogButtonCB as its callback.
		MonoBehaviourSingleton<UIManager>.Instance.SystemDialogButtonReset();
		
		MonoBehaviourSingleton<UIManager>.Instance.m_cSystemDialog.ShowButton1( strTitle, strMessage, strOK, MonoBehaviourSingleton<UIManager>.Instance.SystemDialogButtonCB );
		
		return true;
	}
	
	/// <summary>
	/// ボタン[OK]ダイアログを開く 指定コールバック適用版※注意　一回の結果を検知する時点でコールバック処理を行うので制御が難しくなります。
	/// </summary>
	static public bool Easy_SystemDialogOpen_Button1( EGAMETEXT eTitle, EGAMETEXT eMessage, EGAMETEXT eOK, Action<bool> onComplete )
	{
		return Easy_SystemDialogOpen_Button1(
			GameText.EasyGetText( eTitle    ),
			GameText.EasyGetText( eMessage  ),
			GameText.EasyGetText( eOK       ),
			onComplete
		);
	}

	/// <summary>
	/// ボタン[OK]ダイアログを開く 指定コールバック適用版※注意　一回の結果を検知する時点でコールバック処理を行うので制御が難しくなります。
	/// </summary>
	static public bool Easy_SystemDialogOpen_Button1( string strTitle, string strMessage, string strOK, Action<bool> onComplete )
	{
		if( MonoBehaviourSingleton<UIManager>.Instance == null ){ return false; }
		if( MonoBehaviourSingleton<UIManager>.Instance.m_cSystemDialog == null ){ return false; }
		
		// The flags are reset here too, but onComplete goes to the dialog in place of
		// SystemDialogButtonCB. No code shown here sets Result for this overload, so its callers
		// get the outcome only through onComplete.
		MonoBehaviourSingleton<UIManager>.Instance.SystemDialogButtonReset();
		
		MonoBehaviourSingleton<UIManager>.Instance.m_cSystemDialog.ShowButton1( strTitle, strMessage, strOK, onComplete );
		
		return true;
	}
	
	/// <summary>
	/// ボタン[OK / CANCEL]ダイアログを開く
	/// </summary>
	static public bool Easy_SystemDialogOpen_Button2( EGAMETEXT eTitle, EGAMETEXT eMessage, EGAMETEXT eOK, EGAMETEXT eCANCEL )
	{
		return Easy_SystemDialogOpen_Button2(
			GameText.EasyGetText( eTitle    ),
			GameText.EasyGetText( eMessage  ),
			GameText.EasyGetText( eOK       ),
			GameText.EasyGetText( eCANCEL   )
		);
	}

	/// <summary>
	/// ボタン[OK / CANCEL]ダイアログを開く
	/// </summary>
	static public bool Easy_SystemDialogOpen_Button2( string strTitle, string strMessage, string strOK, string strCancel )
	{
		if( MonoBehaviourSingleton<UIManager>.Instance == null ){ return false; }
		if( MonoBehaviourSingleton<UIManager>.Instance.m_cSystemDialog == null ){ return false; }

		// Same order as the one-button version: reset first, then show, so polling starts from a
		// cleared result.
		MonoBehaviourSingleton<UIManager>.Instance.SystemDialogButtonReset();
		
		MonoBehaviourSingleton<UIManager>.Instance.m_cSystemDialog.ShowButton2( strTitle, strMessage, strOK, strCancel, MonoBehaviourSingleton<UIManager>.Instance.SystemDialogButtonCB );
		
		return true;
	}
	
	/// <summary>
	/// ボタン[OK / CANCEL]ダイアログを開く 指定コールバック適用版※注意　一回の結果を検知する時点でコールバック処理を行うので制御が難しくなります。
	/// </summary>
	static public bool Easy_SystemDialogOpen_Button2( EGAMETEXT eTitle, EGAMETEXT eMessage, EGAMETEXT eOK, EGAMETEXT eCANCEL, Action<bool> onComplete )
	{
		return Easy_SystemDialogOpen_Button2(
			GameText.EasyGetText( eTitle    ),
			GameText.EasyGetText( eMessage  ),
			GameText.EasyGetText( eOK       ),
			GameText.EasyGetText( eCANCEL   ),
			onComplete
		);
	}

	/// <summary>
	/// ボタン[OK / CANCEL]ダイアログを開く 指定コールバック適用版※注意　一回の結果を検知する時点でコールバック処理を行うので制御が難しくなります。
	/// </summary>
	static public bool Easy_SystemDialogOpen_Button2( string strTitle, string strMessage, string strOK, string strCancel, Action<bool> onComplete )
	{
		if( MonoBehaviourSingleton<UIManager>.Instance == null ){ return false; }
		if( MonoBehaviourSingleton<UIManager>.Instance.m_cSystemDialog == null ){ return false; }
		
		MonoBehaviourSingleton<UIManager>.Instance.SystemDialogButtonReset();
		
		// As with the one-button callback version, onComplete replaces SystemDialogButtonCB, so
		// the polled flags keep their reset values.
		MonoBehaviourSingleton<UIManager>.Instance.m_cSystemDialog.ShowButton2( strTitle, strMessage, strOK, strCancel, onComplete );

		return true;
	}
	//-----------------------------------------------------

	/// <summary>
	/// アイテム確定ダイアログを取得
	/// </summary>
	public UISystemDialogItemInfo GetSystemDialogItemInfo() { return m_cSystemDialogItemInfo; }


	/// <summary>
	/// フルスクリーンローディング割合設定
	/// </summary>
	static public void EasySetUILoadingFullRate( float fRate )
	{
		// Static wrappers like this one do nothing when the manager or the loading panel is
		// missing.
		if( MonoBehaviourSingleton<UIManager>.Instance != null
		&&  MonoBehaviourSingleton<UIManager>.Instance.m_cUILoadingFull != null
		){
			MonoBehaviourSingleton<UIManager>.Instance.m_cUILoadingFull.SetRate( fRate );
		}
	}
	//インスタンスで扱いたい時に。ただしインスペクタに必要。
	public void SetUILoadingFullRate( float fRate )
	{
		// Each instance version checks only m_cUILoadingFull, because the instance itself is known
		// to exist.
		if( m_cUILoadingFull != null )
		{
			m_cUILoadingFull.SetRate( fRate );
		}
	}

	/// <summary>
	/// フルスクリーンローディング仮のプログレスアニメを適用する
	/// </summary>
	static public void EasySetUILoadingFullDummyProgressMode( bool bTrue )
	{
		if( MonoBehaviourSingleton<UIManager>.Instance != null )
		{
			MonoBehaviourSingleton<UIManager>.Instance.SetUILoadingFullDummyProgressMode( bTrue );
		}
	}
	//インスタンスで扱いたい時に。ただしインスペクタに必要。
	public void SetUILoadingFullDummyProgressMode( bool bTrue )
	{
		if( m_cUILoadingFull != null )
		{
			m_cUILoadingFull.SetDummyProgressMode( bTrue );
		}
	}
	
	

	/// <summary>
	/// フルスクリーンローディング開く
	/// bProgress = 割合
	/// bDialog   = ダイアログサイズ
	/// </summary>
	static public void EasyOpenUILoadingFull( bool bProgress, bool bDialog = false )
	{
		if( MonoBehaviourSingleton<UIManager>.Instance != null )
		{
			MonoBehaviourSingleton<UIManager>.Instance.OpenUILoadingFull( bProgress, bDialog );
		}
	}
	//インスタンスで扱いたい時に。ただしインスペクタに必要。
	public void OpenUILoadingFull( bool bProgress, bool bDialog = false )
	{
		if( m_cUILoadingFull != null )
		{
			// Turns the panel on first if it is off, so Anime_Open runs on an active object. A
			// panel that is already active is left as it is.
			if( m_cUILoadingFull.gameObject.activeSelf == false )
			{
				m_cUILoadingFull.gameObject.SetActive( true );
			}
			
			m_cUILoadingFull.Anime_Open( bProgress, bDialog );
		}
	}

	/// <summary>
	/// フルスクリーンローディングの汎用テキストオン
	/// bUse  = オンオフ切り替え
	/// strText = テキスト適用する場合はこっち
	/// </summary>
	static public void EasyUILoadingFullSetCommonText( bool bUse, string strText = null )
	{
		if( MonoBehaviourSingleton<UIManager>.Instance != null )
		{
			MonoBehaviourSingleton<UIManager>.Instance.UILoadingFullSetCommonText( bUse, strText );
		}
	}
	//インスタンスで扱いたい時に。ただしインスペクタに必要。
	public void UILoadingFullSetCommonText( bool bUse, string strText = null )
	{
		if( m_cUILoadingFull != null )
		{
			m_cUILoadingFull.SetCommonTextUse( bUse, strText );
		}
	}

	/// <summary>
	/// フルスクリーンローディング閉じる
	/// </summary>
	static public void EasyCloseUILoadingFull()
	{
		if( MonoBehaviourSingleton<UIManager>.Instance != null )
		{
			MonoBehaviourSingleton<UIManager>.Instance.CloseUILoadingFull();
		}
	}
	//インスタンスで扱いたい時に。ただしインスペクタに必要。
	public void CloseUILoadingFull()
	{
		if( m_cUILoadingFull != null )
		{
			m_cUILoadingFull.Anime_Close();
		}
	}

	/// <summary>
	/// フルスクリーンローディングオープン完了チェック
	/// </summary>
	static public bool EasyGetOpenUILoadingFull()
	{
		// Returns false when the manager is missing, the same value as "not yet open". A caller
		// polling this cannot tell a missing panel from one that is still opening.
		if( MonoBehaviourSingleton<UIManager>.Instance != null )
		{
			return MonoBehaviourSingleton<UIManager>.Instance.GetOpenUILoadingFull();
		}
		return false;
	}
	//インスタンスで扱いたい時に。ただしインスペクタに必要。
	public bool GetOpenUILoadingFull()
	{
		if( m_cUILoadingFull != null )
		{
			return m_cUILoadingFull.GetOpenComplete();
		}
		return false;
	}

	/// <summary>
	/// フルスクリーンローディングクローズ完了チェック
	/// </summary>
	static public bool EasyGetCloseUILoadingFull()
	{
		if( MonoBehaviourSingleton<UIManager>.Instance != null )
		{
			return MonoBehaviourSingleton<UIManager>.Instance.GetCloseUILoadingFull();
		}
		return false;
	}
	//インスタンスで扱いたい時に。ただしインスペクタに必要。
	public bool GetCloseUILoadingFull()
	{
		if( m_cUILoadingFull != null )
		{
			// False both while the close is still running and when no panel is assigned.
			return m_cUILoadingFull.GetCloseComplete();
		}
		return false;
	}
	


	/// <summary>
	/// スピナーを開く
	/// </summary>
	public void OpenUIConnecting()
	{
		// Unlike the loading-panel methods, these four have no null check, so the spinner and
		// blink-loading objects must be assigned in the inspector.
		m_cUIConnecting.gameObject.SetActive( true );
	}

	/// <summary>
	/// スピナーを閉じる
	/// </summary>
	public void CloseUIConnecting()
	{
		m_cUIConnecting.gameObject.SetActive( false );
	}

	/// <summary>
	/// 点滅ローディングを開く
	/// </summary>
	public void OpenUILoading()
	{
		m_cUILoading.gameObject.SetActive( true );
	}

	/// <summary>
	/// 点滅ローディングを閉じる
	/// </summary>
	public void CloseUILoading()
	{
		m_cUILoading.gameObject.SetActive( false );
	}

	/// <summary>
	/// 背景表示・非表示
	/// </summary>
	public static void EasyActiveWorldBG( bool bTrue )
	{
		// Returns without doing anything if the manager or the background is missing; otherwise
		// only the active state of the whole background object changes.
		if( MonoBehaviourSingleton<UIManager>.Instance == null ){ return; }
		if( MonoBehaviourSingleton<UIManager>.Instance.m_cUIWorldBG == null ){ return; }
		
		MonoBehaviourSingleton<UIManager>.Instance.m_cUIWorldBG.gameObject.SetActive( bTrue );
	}
	
	
	/// <summary>
	/// EGIFTのアイコンを用意する。
	/// </summary>
	static public void SetGiftIconSprite( UISprite cSprite, EGIFT_TYPE eType, int nID = 0 )
	{
		if( MonoBehaviourSingleton<UIManager>.Instance == null ){ return; }
		// Each supported type sets the common atlas and a fixed sprite name. cSprite must not be
		// null.
		switch( eType )
		{
		case EGIFT_TYPE.GAME_MONEY:
			cSprite.atlas		= MonoBehaviourSingleton<UIManager>.Instance.m_listIconAtlas[ATLAS_COMMON];
			cSprite.spriteName	= "ui_common_iconmoney_01";
			break;
		// Both point types share one icon.
		case EGIFT_TYPE.PAID_POINT_FREE:
		case EGIFT_TYPE.PAID_POINT:
			cSprite.atlas		= MonoBehaviourSingleton<UIManager>.Instance.m_listIconAtlas[ATLAS_COMMON];
			cSprite.spriteName	= "ui_common_iconsango_01";
			break;
		case EGIFT_TYPE.BOOST_EXPERIENCE_TWO:
			cSprite.atlas		= MonoBehaviourSingleton<UIManager>.Instance.m_listIconAtlas[ATLAS_COMMON];
			cSprite.spriteName	= "ui_common_item_01";
			break;
		case EGIFT_TYPE.BOOST_MONEY_TWO:
			cSprite.atlas		= MonoBehaviourSingleton<UIManager>.Instance.m_listIconAtlas[ATLAS_COMMON];
			cSprite.spriteName	= "ui_common_item_02";
			break;
		// Any other type only logs an error, and the sprite's atlas and name stay unchanged.
		default:
			DBGLog.Error( DBGLog.ECATEGORY.eUI, "GameParamUtil.GetGiftName() error! eType = " + eType.ToString() );
			break;
		}
	}
	
	//注意　IDの扱いに注意してください。
	static public void SetRewardIconSprite( UISprite cSprite, RewardData cData )
	{
		if( MonoBehaviourSingleton<UIManager>.Instance == null ){ return; }
		
		// Reads cData.m_eType directly, so cData must not be null.
		switch( cData.m_eType )
		{
		case EGIFT_TYPE.GAME_WEAPON_BALL:
			cSprite.atlas		= MonoBehaviourSingleton<UIManager>.Instance.m_listIconAtlas[ATLAS_STATUS];
			// ToString("00") pads to at least two digits. Icon ID 7 gives
			// ui_status_weapon_icon_07, ID 12 gives ui_status_weapon_icon_12, and ID 123 stays
			// three digits.
			cSprite.spriteName	= "ui_status_weapon_icon_" + GameParamUtil.GetWeaponBallIconID( cData.m_cWeaponBall ).ToString( "00" );
			break;
		default:
			// Every other type falls back to SetGiftIconSprite, with cData.m_nNum passed as its
			// nID argument.
			SetGiftIconSprite( cSprite, cData.m_eType, cData.m_nNum );
			break;
		}
	}
}
