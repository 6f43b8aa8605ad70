/*
 * Builds and runs a screen for choosing and buying a paint color for the current sushi stall. It
 * mirrors the stall-type screen. UIStart rebuilds one cloned row per unlocked color, each wrapped
 * in a UISushiStallColorList. Rows are keyed by their index in the color table rather than by a
 * data record. m_curSelect drives the preview and the header labels, while m_curEquip carries the
 * check mark. OK either buys a locked color through a dialog and server call or sends a customize
 * request that keeps the current stall type and changes only its color.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Row wrapper for one paint color, identified by its color-table index.
/// </summary>
public class UISushiStallColorList
{
	public	int						m_nIndex		=	0;
	public	int						m_nPrice		=	0;
	public	UIButton				m_cButton		=	null;
	public	UILabel					m_cLabelName;
	public	UISprite				m_cSpriteIcon;
	// 金
	public	UILabel					m_cLabelMoney;
	public	UISprite				m_cSpriteMoney;
	public	UISprite				m_cLock;
	public	UISprite				m_cSpriteCheck;
	public	UISprite				m_cSpritePlate;

	public	bool					m_bLock			=	false;

	public	UISushiStallColorList( SushiStallData cData, int nIndex, GameObject cButton )
	{
		m_nIndex	=	nIndex;
		m_cButton	=	cButton.GetComponent< UIButton >();
		// Ownership and price both come from the color index: ownership from GameParam, price from
		// SushiStallDBManager.
		m_bLock		=	!GameParam.GetStallPaintOwned( nIndex );
		m_nPrice	=	SushiStallDBManager.GetColorPrice( nIndex );

		for( int i = 0;i < cButton.transform.childCount;i++ )
		{
			Transform	tmp		=	cButton.transform.GetChild( i );
			if( tmp.name == "Label_Name" )
			{
				m_cLabelName		=	tmp.GetComponent< UILabel >();
				m_cLabelName.text	=	SushiStallDBManager.GetColorName( m_nIndex );
			}
			else if( tmp.name == "Label_Money" )
			{
				m_cLabelMoney			=	tmp.GetComponent< UILabel >();
				m_cLabelMoney.enabled	=	m_bLock;
				// The price label and money icon are shown only while the color is unowned.
				m_cLabelMoney.text		=	m_nPrice.ToString();
			}
			else if( tmp.name == "Sprite_Money" )
			{
				m_cSpriteMoney			=	tmp.GetComponent< UISprite >();
				m_cSpriteMoney.enabled	=	m_bLock;
			}
			else if( tmp.name == "Sprite_Icon" )
			{
				m_cSpriteIcon			=	tmp.GetComponent< UISprite >();
			}
			else if( tmp.name == "Sprite_Lock" )
			{
				m_cLock					=	tmp.GetComponent< UISprite >();
				m_cLock.enabled			=	m_bLock;
			}
			else if( tmp.name == "Sprite_Check" )
			{
				m_cSpriteCheck			=	tmp.GetComponent< UISprite >();
				// The check mark starts hidden; the screen turns it on for the equipped color.
				m_cSpriteCheck.enabled	=	false;
			}
			else if( tmp.name == "Sprite_ChangeBG" )
			{
				m_cSpritePlate			=	tmp.GetComponent< UISprite >();
			}
			else
			{
			}
		}
	}

	// 解放
	public	void	Unlock()
	{
		// A second call, or a call on an owned color, changes nothing.
		if( !m_bLock )
		{
			return;
		}
		m_bLock					=	false;
		m_cLabelMoney.enabled	=	m_bLock;
		m_cSpriteMoney.enabled	=	m_bLock;
		m_cLock.enabled			=	m_bLock;
	}

	public	void	SetEquip( bool bEquip )
	{
		m_cSpriteCheck.enabled = bEquip;
	}

	public	void	SetPlateColor( ref Color sColor )
	{
		// Tints the row background to mark the highlighted color.
		m_cSpritePlate.color = sColor;
	}
}

public class UISushiStallColor : UIPartsBase
{
	//	親
	public	GameObject							m_cListBase;
	public	UILabel								m_cLabelName;
	public	UISprite							m_cSpriteIcon;
	// 金
	public	UISprite							m_cSpriteMoney;
	public	UILabel								m_cLabelMoney;
	[SerializeField]
	private	UILabel								m_cLabelOK;

	/// <summary>
	/// Record of the current stall type, looked up on each open and passed to every row.
	/// </summary>
	private	SushiStallData						m_cData					=	null;

	public	Color								m_sSelectedColor		=	new Color( 1.0f, 1.0f, 1.0f, 1.0f );
	private	Color								m_sNonSelectedColor		=	new	Color( 1.0f, 1.0f, 1.0f, 1.0f );

	private	UISushiStallColorList				m_curSelect				=	null;
	private	UISushiStallColorList				m_curEquip				=	null;

	private	List< UISushiStallColorList >		m_listColor				=	new List< UISushiStallColorList >( 32 );		// 一応32

	private	int									m_nSushiStallID			=	0;
	private	int									m_nSushiStallColorID	=	0;

	/// <summary>
	/// Money left after a purchase, written to GameParam only when the server call succeeds.
	/// </summary>
	private	int									m_nTempMoney			=	0;

	protected void Start()
	{
		m_eState		=	STATE.Close;
		UISceneManager.AddUI( this, EUI_TYPE.eUISUSHISTALL_COLOR );
		m_cListBase.SetActive( false ) ;
	}


	public	override void	UIStart()
	{
		ServerLogUtil.EasyDevLog( "UISushiStallColor.UIStart" );
		SetLockClick( false );
		UISceneManager.UITitleChange( EGAMETEXT.SUSHISTALL_COLOR_TITLE );
		if( GetState() != STATE.Open )
		{
			ChangeState( STATE.Open );
		}
		
		m_nSushiStallID			=	GameParam.GetSushiStallID();
		m_nSushiStallColorID	=	GameParam.GetSushiStallColor();
		// The stall type does not change on this screen; only the color varies.
		m_cData					=	SushiStallDBManager.GetPartsData( m_nSushiStallID );

		// 一度消す
		for( int i = 0;i < m_listColor.Count;i++ )
		{
			// Old clones are destroyed before the rebuild so reopening does not leave duplicates.
			GameObject.DestroyObject( m_listColor[ i ].m_cButton.gameObject );
		}
		m_listColor.Clear();

		for( int i = 0;i < SushiStallDBManager.GetColorCount();i++ )
		{
			if( GameParam.GetStallPaintUnlock( i ) )
			{
				GameObject	cNewSutton	=	GameObject.Instantiate( m_cListBase ) as GameObject;
				Vector3		vNewPos		=	m_cListBase.transform.localPosition;
				// Rows are spaced 60 units downward by list position, not by color index.
				vNewPos.y		+=	m_listColor.Count * -60;
				cNewSutton.transform.parent			=	m_cListBase.transform.parent;
				cNewSutton.transform.localScale		=	GlobalParam.vOne;
				cNewSutton.transform.localPosition	=	vNewPos;
				cNewSutton.SetActive( true );

				cNewSutton.name		=	"Select" + m_listColor.Count.ToString("00");

				// The stored index is i from the color table, not the list position. For example,
				// if only colors 0 and 2 are unlocked, rows 0 and 1 hold indices 0 and 2.
				m_listColor.Add( new UISushiStallColorList( m_cData, i, cNewSutton ) );

				// RefreshLabels and the click handlers read m_curSelect, so the current color
				// needs to be one of the listed rows.
				if( m_nSushiStallColorID == i )
				{
					m_curSelect		=	m_listColor[ m_listColor.Count -  1 ];
					m_curSelect.SetPlateColor( ref m_sSelectedColor );
					m_curEquip		=	m_listColor[ m_listColor.Count -  1 ];
					m_curEquip.SetEquip( true );
				}
			}
			else
			{
				continue;
			}
		}

		UpdateButtonEnable();
		RefreshLabels();
	}


	public	override void	UIClose()
	{
		SetLockClick( true );
		if( GetState() != STATE.Close )
		{
			ChangeState( STATE.Close );
		}
	}

	/// <summary>
	/// Forwards to UpdateSelectButtonEnable; this screen never disables the OK button.
	/// </summary>
	void	UpdateButtonEnable()
	{
		UpdateSelectButtonEnable();
	}

	void	UpdateSelectButtonEnable()
	{
		// The local named bLock holds the inverse of the row's lock, so it is true for owned
		// colors.
		bool	bLock	=	!m_curSelect.m_bLock;
		if( m_cLabelOK != null )
		{
			if( bLock )
			{
				m_cLabelOK.text			=	GameText.EasyGetText( EGAMETEXT.SUSHISTALL_PAINT );
			}
			else
			{
				m_cLabelOK.text			=	GameText.EasyGetText( EGAMETEXT.SUSHISTALL_WEAPONPAY_TITLE );
			}
		}
	}

	/// <summary>
	/// nNum is a list position; the color index used in requests comes from the row's m_nIndex.
	/// </summary>
	public	override void	OnClick_Select( UnityEngine.GameObject obj, int nNum )
	{
		SoundManager.EasyPlaySE( SoundLabel.SE.SELECT02 );
		//	選択解除
		m_curSelect.SetPlateColor( ref m_sNonSelectedColor );

		//	選択した
		m_curSelect		=	m_listColor[ nNum ];
		m_curSelect.SetPlateColor( ref m_sSelectedColor );

		// From here m_nSushiStallColorID tracks the previewed color. OnClick_OK compares it with
		// the equipped color in GameParam.
		m_nSushiStallColorID	=	m_curSelect.m_nIndex;

		{
			UIListData	uiData					=	UISceneManager.GetUIData( EUI_TYPE.eUISUSHISTALL );
			if( uiData != null )
			{
				UISushiStallTop		cBaseLobby	=	uiData.m_cUI as UISushiStallTop;
				if( cBaseLobby )
				{
					// Reloads the preview with the current type, the highlighted color and both
					// weapons; nothing is saved.
					cBaseLobby.LoadSushiStallModel( m_nSushiStallID, m_nSushiStallColorID, GameParam.GetSushiStallWeaponID( 0 ), GameParam.GetSushiStallWeaponID( 1 ), true );
				}
			}
		}

		UpdateButtonEnable();

		RefreshLabels();
	}

	private void	PaySushiStallColorCallBack( bool bYes )
	{
		SetLockClick( false );

		if( bYes )
		{
			// For example, with money 1000 and a price of 400, the purchase goes ahead and 600 is
			// kept. With a price of 1200, the shortfall of 200 opens the not-enough-money dialog.
			if( ( GameParam.GetGameMoney() - m_curSelect.m_nPrice ) >= 0 )
			{
				//	通信開始
				if( APIManager.GetInstance() != null )
				{
					m_nTempMoney		=	GameParam.GetGameMoney() - m_curSelect.m_nPrice;
					UISceneManager.ClickLockMenuTop( true );
					// The request names m_nSushiStallColorID, which OnClick_Select set to the
					// highlighted row's index.
					APIManager.GetInstance().BuyStallPaint( new APIResultCallback( BuyStallTypeColorCallback ), m_nSushiStallColorID );
				}
			}
			else
			{
				int	nKind		=	m_curSelect.m_nPrice - GameParam.GetGameMoney();

				UIDialogShow_NoGameMoney( nKind, DialogNotEnoughMoneyCallback );
				SetLockClick( false );
			}
		}
		UpdateButtonEnable();
	}

	/// <summary>
	/// Only on eOK are the money and the stored color committed and the row unlocked and checked;
	/// other results only release the locks.
	/// </summary>
	private void	BuyStallTypeColorCallback( APIResult result )
	{
		SetLockClick( false );
		UISceneManager.ClickLockMenuTop( false );

		if( result.m_eClientResult == EAPI_CL_RESULT.eOK )
		{
			//	ここでデータを決める
			GameParam.SetGameMoney( m_nTempMoney );
			// Records the bought color index through GameParam.SetSushiStallColorStore.
			GameParam.SetSushiStallColorStore( m_nSushiStallColorID, true );
			//	ロック解除
			m_curSelect.Unlock();
			//	選択
			m_curSelect.SetEquip( true );
			//	前回選択したやつは非選択状態に
			m_curEquip.SetEquip( false );
			m_curEquip		=	m_curSelect;
			RefreshLabels();
		}
		else
		{
		}
		UpdateButtonEnable();
	}

	/// <summary>
	/// A locked row opens the purchase dialog; an owned row different from the equipped color is
	/// sent as a customize request.
	/// </summary>
	public	override void OnClick_OK( UnityEngine.GameObject obj )
	{
		// ロック中だったら購入実行
		if( m_curSelect.m_bLock )
		{
			if( MonoBehaviourSingleton<UIManager>.Instance != null )
			{
				SetLockClick( true );

				string	szMsg						=	GameText.EasyGetText( EGAMETEXT.SUSHISTALL_PAYDIALOG_COMMENT );
				// Colors have no data record, so the dialog takes the name from the row's own
				// label.
				szMsg			=	szMsg.Replace( "<name>", m_curSelect.m_cLabelName.text );
				szMsg			=	szMsg.Replace( "<num>", m_curSelect.m_nPrice.ToString() );
				
				UIDialogShow2( GameText.EasyGetText( EGAMETEXT.SUSHISTALL_COLOR_TITLE ), szMsg, GameText.EasyGetText( EGAMETEXT.YES ), SoundLabel.SE.PARTS01, GameText.EasyGetText( EGAMETEXT.NO ), SoundLabel.SE.CANCEL01, PaySushiStallColorCallBack );
			}
		}
		else
		{
			// Nothing is sent when the highlighted color already matches GameParam's color.
			if( m_nSushiStallColorID != GameParam.GetSushiStallColor() )
			{
				SetLockClick( true );

				// 色を決める。
				if( APIManager.GetInstance() != null )
				{
					// Keeps the current stall type and weapons from GameParam and changes only the
					// color.
					APIManager.GetInstance().ChangeStallCustomize( new APIResultCallback( ChangeStallAPICallback ), GameParam.GetSushiStallID(), m_nSushiStallColorID, GameParam.GetCurrentStallWeaponF().ID, GameParam.GetCurrentStallWeaponR().ID );
					UISceneManager.ClickLockMenuTop( true );
					SoundManager.EasyPlaySE( SoundLabel.SE.PARTS01 );
				}
			}
		}
	}

	/// <summary>
	/// On success the check mark moves from the old equipped row to the highlighted one.
	/// </summary>
	private void	ChangeStallAPICallback( APIResult result )
	{
		SetLockClick( false );
		UISceneManager.ClickLockMenuTop( false );
		if( result.m_eClientResult == EAPI_CL_RESULT.eOK )
		{
			// 前回選択したやつは非選択状態に
			m_curEquip.SetEquip( false );
			//	選択
			m_curSelect.SetEquip( true );
			m_curEquip		=	m_curSelect;
		}
		else
		{
		}
	}

	public	override void OnClick_Back( UnityEngine.GameObject obj )
	{
		SoundManager.EasyPlaySE( SoundLabel.SE.CANCEL01 );
		UISushiStallTop	cBaseLobby	=	UISceneManager.GetUIBase( EUI_TYPE.eUISUSHISTALL ) as UISushiStallTop;
		if( cBaseLobby != null )
		{
			cBaseLobby.StartInAnimation();
		}
		// The top screen replays its in-animation and its static return flag is set before this
		// screen closes.
		UISushiStallTop.s_bReturnActive =	true;
		ChangeState( STATE.Close );
	}

	/// <summary>
	/// A true answer switches to the shop screen, sets its title and shows the shop sprite on the
	/// menu top.
	/// </summary>
	private	void	DialogNotEnoughMoneyCallback( bool	bRet )
	{
		SetLockClick( false );

		if( bRet )
		{
			UISceneManager.UIChange( EUI_TYPE.eUISHOP, true );
			UISceneManager.UITitleChange(EGAMETEXT.UI_SHOP_TOP);
			UIMenuTop	cMenuTop	=	UISceneManager.GetUIBase( EUI_TYPE.eUIMENUTOP ) as UIMenuTop;
			if( cMenuTop != null )
			{
				cMenuTop.ShowShopSprite();
			}
		}
	}


	/// <summary>
	/// The header copies the row's label text directly, so a zero price shows as "0" here. The
	/// price shows only while the color is locked.
	/// </summary>
	private	void	RefreshLabels()
	{
		// ラベルを同期させます。
		m_cLabelName.text		=	m_curSelect.m_cLabelName.text;
		m_cLabelMoney.text		=	m_curSelect.m_cLabelMoney.text;
		m_cSpriteMoney.enabled	=	m_curSelect.m_bLock;
		m_cLabelMoney.enabled	=	m_curSelect.m_bLock;
	}

}
