/*
 * Builds and runs a screen for choosing and buying a sushi stall type. Each time the screen opens,
 * UIStart destroys the previous rows, clones a hidden template button for every unlocked stall
 * type, and wraps each clone in a UISushiStallChangeList that finds its child widgets by name. Two
 * row references carry the screen's state. m_curSelect is the highlighted row, which drives the 3D
 * preview and the header labels. m_curEquip is the row with the check mark. The OK button opens a
 * purchase dialog for an unowned row or sends a customize request for an owned one, and the server
 * callbacks then move the check mark.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Wraps one cloned row button, keeping references to its child widgets and whether its stall type
/// is still unowned.
/// </summary>
public class UISushiStallChangeList
{
	public	SushiStallData			m_cData		=	null;
	public	UIButton				m_cButton	=	null;
	public	UILabel					m_cLabelName;
	public	UISprite				m_cSpriteIcon;
	// 金
	public	UILabel					m_cLabelMoney;
	public	UISprite				m_cSpriteMoney;
	public	UISprite				m_cLock;
	public	UISprite				m_cSpriteCheck;
	public	UISprite				m_cSpritePlate;

	/// <summary>
	/// True while GameParam reports the stall type as not owned. It is set once in the constructor
	/// and cleared only by Unlock.
	/// </summary>
	public	bool					m_bLock		=	false;

	/// <summary>
	/// Child widgets are matched by exact name. Unlock, SetEquip and SetPlateColor use the fields
	/// found here, so the template button needs children with each of those names.
	/// </summary>
	public	UISushiStallChangeList( SushiStallData cData, GameObject cButton )
	{
		m_cData		=	cData;
		m_cButton	=	cButton.GetComponent< UIButton >();
		m_bLock		=	!GameParam.GetStallTypeOwned( m_cData.ID );


		for( int i = 0;i < cButton.transform.childCount;i++ )
		{
			Transform	tmp		=	cButton.transform.GetChild( i );
			if( tmp.name == "Label_Name" )
			{
				m_cLabelName		=	tmp.GetComponent< UILabel >();
				m_cLabelName.text	=	m_cData.Name;
			}
			else if( tmp.name == "Label_Money" )
			{
				m_cLabelMoney			=	tmp.GetComponent< UILabel >();
				// The price label and money icon are visible only while the row is locked, so
				// owned types show no price.
				m_cLabelMoney.enabled	=	m_bLock;
				m_cLabelMoney.text		=	m_cData.Price.ToString();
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
				// The check mark starts hidden; the screen turns it on only for the equipped row.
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
		// Returning early means a second call, or a call on an owned row, changes nothing.
		if( !m_bLock )
		{
			return;
		}
		m_bLock					=	false;
		// Assigning the now-false m_bLock hides the price, the money icon and the lock sprite
		// together.
		m_cLabelMoney.enabled	=	m_bLock;
		m_cSpriteMoney.enabled	=	m_bLock;
		m_cLock.enabled			=	m_bLock;
	}

	public	void	SetEquip( bool bEquip )
	{
		m_cSpriteCheck.enabled = bEquip;
	}

	/// <summary>
	/// Tints the row background; the screen uses this to show which row is highlighted.
	/// </summary>
	public	void	SetPlateColor( ref Color sColor )
	{
		m_cSpritePlate.color = sColor;
	}
}

public class UISushiStallChange : UIPartsBase
{
	//	親
	public	GameObject							m_cChangeButtonBase;
	/// <summary>
	/// Header widgets showing the highlighted row's name and price, filled by RefreshLabels.
	/// </summary>
	public	UILabel								m_cLabelName;
	public	UISprite							m_cSpriteIcon;
	// 金
	public	UISprite							m_cSpriteMoney;
	public	UILabel								m_cLabelMoney;
	[SerializeField]
	private	UIButton							m_cButtonOK;
	[SerializeField]
	private	UILabel								m_cLabelOK;

	/// <summary>
	/// Both colors default to opaque white. The non-selected color is private and never reassigned,
	/// so a highlight only shows if m_sSelectedColor is changed in the Inspector.
	/// </summary>
	public	Color								m_sSelectedColor		=	new Color( 1.0f, 1.0f, 1.0f, 1.0f );
	private	Color								m_sNonSelectedColor		=	new	Color( 1.0f, 1.0f, 1.0f, 1.0f );

	/// <summary>
	/// m_curSelect follows the clicks; m_curEquip changes only after a successful server call.
	/// </summary>
	private	UISushiStallChangeList				m_curSelect				=	null;
	private	UISushiStallChangeList				m_curEquip				=	null;

	/// <summary>
	/// 32 is only the starting capacity; the list grows past it if needed.
	/// </summary>
	private	List< UISushiStallChangeList >		m_listChangeList		=	new List< UISushiStallChangeList >( 32 );		// 一応32

	private	int									m_nSushiStallID			=	0;
	private	int									m_nSushiStallColorID	=	0;

	/// <summary>
	/// Money left after a purchase. It is computed before the request and written to GameParam only
	/// when the request succeeds.
	/// </summary>
	private	int									m_nTempGameMoney		=	0;


	protected void Start()
	{
		m_eState		=	STATE.Close;
		UISceneManager.AddUI( this, EUI_TYPE.eUISUSHISTALL_CHANGE );
		// The template stays hidden; only its clones are activated.
		m_cChangeButtonBase.SetActive( false ) ;
	}


	public	override void	UIStart()
	{
		ServerLogUtil.EasyDevLog( "UISushiStallChange.UIStart" );
		UISceneManager.UITitleChange( EGAMETEXT.SUSHISTALL_CHANGETITTLE );
		SetLockClick( false );
		if( GetState() != STATE.Open )
		{
			ChangeState( STATE.Open );
		}

		// The equipped type and color are reread from GameParam on every open.
		m_nSushiStallID			=	GameParam.GetSushiStallID();
		m_nSushiStallColorID	=	GameParam.GetSushiStallColor();
		// 一度消す
		for( int i = 0;i < m_listChangeList.Count;i++ )
		{
			// Destroying the old clones first stops rows from piling up when the screen is
			// reopened.
			GameObject.DestroyObject( m_listChangeList[ i ].m_cButton.gameObject );
		}
		m_listChangeList.Clear();
		for( int i = 0;i < SushiStallDBManager.GetPartsDataCount();i++ )
		{
			SushiStallData	sData		=	SushiStallDBManager.GetPartsDataByIndex( i );
			// Types failing GetStallTypeUnlock get no row. A listed type may still be unowned,
			// which the row's m_bLock tracks separately.
			if( GameParam.GetStallTypeUnlock( sData.ID ) )
			{
				GameObject	cNewSutton	=	GameObject.Instantiate( m_cChangeButtonBase ) as GameObject;
				Vector3		vNewPos		=	m_cChangeButtonBase.transform.localPosition;
				// Rows stack downward 60 units apart; for example, the third row (Count 2) sits
				// 120 below the template.
				vNewPos.y		+=	m_listChangeList.Count * -60;
				cNewSutton.transform.parent			=	m_cChangeButtonBase.transform.parent;
				cNewSutton.transform.localScale		=	GlobalParam.vOne;
				cNewSutton.transform.localPosition	=	vNewPos;
				cNewSutton.SetActive( true );

				// Two-digit names such as Select00 and Select01 follow the row's position in the
				// list.
				cNewSutton.name		=	"Select" + m_listChangeList.Count.ToString("00");

				m_listChangeList.Add( new UISushiStallChangeList( sData, cNewSutton ) );

				// RefreshLabels and the click handlers read m_curSelect, so the equipped stall
				// type needs to be among the listed rows.
				if( m_nSushiStallID == sData.ID )
				{
					m_curSelect		=	m_listChangeList[ m_listChangeList.Count -  1 ];
					m_curSelect.SetPlateColor( ref m_sSelectedColor );
					m_curEquip		=	m_listChangeList[ m_listChangeList.Count -  1 ];
					m_curEquip.SetEquip( true );
				}
			}
			else
			{
				continue;
			}
		}
		RefreshLabels();
		UpdateSelectButtonEnable();
	}


	public	override void	UIClose()
	{
		SetLockClick( true );
		if( GetState() != STATE.Close )
		{
			ChangeState( STATE.Close );
		}
	}

	//	ボタンを有効にするか
	void	UpdateSelectButtonEnable()
	{
		bool	bEnable		=	true;

		// While either row or its data is missing, the method returns without touching the OK
		// button.
		if( m_curEquip == null )							return;
		if( m_curEquip.m_cData == null )				return;
		if( m_curSelect == null )						return;
		if( m_curSelect.m_cData == null )				return;

		// OK is disabled when the highlighted row is already equipped, as it is right after the
		// screen opens.
		if( m_curEquip.m_cData.ID == m_curSelect.m_cData.ID )
		{
			bEnable		=	false;
		}

		if( m_cButtonOK != null )
		{
			m_cButtonOK.isEnabled	=	bEnable;
			if( bEnable )
			{
				// The label is a separate widget, so it copies the button's normal or disabled
				// tint by hand.
				m_cLabelOK.color			=	m_cButtonOK.defaultColor;
			}
			else
			{
				m_cLabelOK.color			=	m_cButtonOK.disabledColor;
			}
		}

		//	ボタン状態に依って表示ラベルを変える
		bEnable		=	!m_curSelect.m_bLock;
		// The text depends only on ownership: the select text for owned rows, the purchase text
		// for locked ones.
		if( m_cLabelOK != null )
		{
			if( bEnable )
			{
				m_cLabelOK.text			=	GameText.EasyGetText( EGAMETEXT.SUSHISTALL_SELECT );
			}
			else
			{
				m_cLabelOK.text			=	GameText.EasyGetText( EGAMETEXT.SUSHISTALL_WEAPONPAY_TITLE );
			}
		}
	}

	/// <summary>
	/// nNum is used directly as an index into m_listChangeList, in the order the rows were built in
	/// UIStart.
	/// </summary>
	public	override void	OnClick_Select( UnityEngine.GameObject obj, int nNum )
	{
		SoundManager.EasyPlaySE( SoundLabel.SE.SELECT02 );

		//	選択解除
		m_curSelect.SetPlateColor( ref m_sNonSelectedColor );

		//	選択した
		m_curSelect		=	m_listChangeList[ nNum ];
		m_curSelect.SetPlateColor( ref m_sSelectedColor );

		// From here m_nSushiStallID tracks the previewed type, not the equipped one. OnClick_OK
		// reads the equipped ID from GameParam instead.
		m_nSushiStallID	=	m_curSelect.m_cData.ID;
		{
			UIListData	uiData					=	UISceneManager.GetUIData( EUI_TYPE.eUISUSHISTALL );
			if( uiData != null )
			{
				UISushiStallTop		cBaseLobby	=	uiData.m_cUI as UISushiStallTop;
				if( cBaseLobby )
				{
					// Reloads the preview with the highlighted type, the current color and both
					// weapon IDs from GameParam; nothing is saved.
					cBaseLobby.LoadSushiStallModel( m_nSushiStallID, m_nSushiStallColorID, GameParam.GetSushiStallWeaponID( 0 ), GameParam.GetSushiStallWeaponID( 1 ), true );
				}
			}
		}

		RefreshLabels();

		UpdateSelectButtonEnable();
	}

	/// <summary>
	/// Answer from the purchase dialog. OnClick_OK locked clicks before showing the dialog, so they
	/// are released first.
	/// </summary>
	private void	PaySushiStallCallBack( bool bYes )
	{
		SetLockClick( false );
		if( bYes )
		{
			// For example, with money 500 and a price of 300, the result is 200, which is at least
			// 0, so a request is sent with m_nTempGameMoney set to 200. With a price of 800, the
			// shortfall of 300 goes to the not-enough-money dialog.
			if( ( GameParam.GetGameMoney() - m_curSelect.m_cData.Price ) >= 0 )
			{
				// ここで通信開始 
				SetLockClick( true );
				m_nTempGameMoney		=	GameParam.GetGameMoney() - m_curSelect.m_cData.Price;
				if( APIManager.GetInstance() != null )
				{
					// The menu-top lock stays on until BuyStallTypeAPICallback releases it.
					UISceneManager.ClickLockMenuTop( true );
					APIManager.GetInstance().BuyStallType( new APIResultCallback( BuyStallTypeAPICallback ), m_curSelect.m_cData.ID );
				}
			}
			else
			{
				int	nKind		=	m_curSelect.m_cData.Price - GameParam.GetGameMoney();

				UIDialogShow_NoGameMoney( nKind, DialogNotEnoughMoneyCallback );
				SetLockClick( false );
			}
		}
		UpdateSelectButtonEnable();
	}

	/// <summary>
	/// Only on eOK is the money committed and the row unlocked and equipped. Any other result
	/// changes nothing beyond releasing the locks.
	/// </summary>
	private void	BuyStallTypeAPICallback( APIResult result )
	{
		SetLockClick( false );
		UISceneManager.ClickLockMenuTop( false );

		if( result.m_eClientResult == EAPI_CL_RESULT.eOK )
		{
			//	ここでデータを決める
			GameParam.SetGameMoney( m_nTempGameMoney );
			//	ロック解除
			m_curSelect.Unlock();
			//	選択
			m_curSelect.SetEquip( true );
			//	前回選択したやつは非選択状態に
			m_curEquip.SetEquip( false );
			// The bought row becomes the equipped one, so the next OK on it sends no request.
			m_curEquip		=	m_curSelect;
			RefreshLabels();
		}
		else
		{
		}

		UpdateSelectButtonEnable();
	}


	/// <summary>
	/// A locked row goes to the purchase dialog; an owned row is equipped through the server if it
	/// differs from the current stall.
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
				// The message text carries <name> and <num> placeholders, which are filled with
				// the type's name and price.
				szMsg			=	szMsg.Replace( "<name>", m_curSelect.m_cData.Name );
				szMsg			=	szMsg.Replace( "<num>", m_curSelect.m_cData.Price.ToString() );
				UIDialogShow2( GameText.EasyGetText( EGAMETEXT.SUSHISTALL_PAYDIALOG_TITLE ), szMsg, GameText.EasyGetText( EGAMETEXT.YES ), SoundLabel.SE.TRANSFORM01, GameText.EasyGetText( EGAMETEXT.NO ), SoundLabel.SE.CANCEL01, PaySushiStallCallBack );
			}
		}
		else
		{
			// No request is sent when the highlighted type is already the equipped one in
			// GameParam.
			if( m_curSelect.m_cData.ID != GameParam.GetSushiStallID() )
			{
				if( APIManager.GetInstance() != null )
				{
					UISceneManager.ClickLockMenuTop( true );
					// Sends the chosen type with the current color and both current weapons, so
					// only the type changes.
					APIManager.GetInstance().ChangeStallCustomize( new APIResultCallback( ChangeStallAPICallback ), m_curSelect.m_cData.ID, m_nSushiStallColorID, GameParam.GetCurrentStallWeaponF().ID, GameParam.GetCurrentStallWeaponR().ID );
					SoundManager.EasyPlaySE( SoundLabel.SE.TRANSFORM01 );
				}
			}
		}
		UpdateSelectButtonEnable();
	}

	/// <summary>
	/// On success the check mark moves to the highlighted row. On failure only the locks are
	/// released.
	/// </summary>
	private	void	ChangeStallAPICallback( APIResult result )
	{
		UISceneManager.ClickLockMenuTop( false );
		SetLockClick( false );
		if( result.m_eClientResult == EAPI_CL_RESULT.eOK )
		{
			//	選択
			m_curSelect.SetEquip( true );
			//	前回選択したやつは非選択状態に
			m_curEquip.SetEquip( false );
			m_curEquip		=	m_curSelect;
		}
		else
		{
		}

		UpdateSelectButtonEnable();
	}

	public	override void OnClick_Back( UnityEngine.GameObject obj )
	{
		SoundManager.EasyPlaySE( SoundLabel.SE.CANCEL01 );
		UISushiStallTop		cBaseLobby	=	UISceneManager.GetUIBase( EUI_TYPE.eUISUSHISTALL ) as UISushiStallTop;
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
	/// A true answer leaves for the shop screen, sets its title and shows the shop sprite on the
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
	/// Copies the highlighted row's name and price to the header. The price is shown only while
	/// that row is locked.
	/// </summary>
	private	void	RefreshLabels()
	{
		m_cSpriteMoney.enabled	=	m_curSelect.m_bLock;
		m_cLabelMoney.enabled	=	m_curSelect.m_bLock;
		m_cLabelName.text		=	m_curSelect.m_cData.Name;
		m_cLabelMoney.text		=	m_curSelect.m_cData.Price.ToString();
		// A price of exactly "0" is replaced by the EGAMETEXT.MINUS text.
		m_cLabelMoney.text		=	ConvertZero( m_cLabelMoney.text );
	}

	/// <summary>
	/// Null or empty text is returned unchanged; any value other than "0" passes through as is.
	/// </summary>
	private	string	ConvertZero( string strText )
	{
		if( string.IsNullOrEmpty( strText ) )
		{
			return	strText;
		}

		if( strText == "0" )
		{
			strText	=	GameText.EasyGetText( EGAMETEXT.MINUS );
		}

		return	strText;
	}

}
