/*
 * Lets the player pick, buy, equip and power up the weapon for one of two stall slots, chosen by
 * SetStallIndex before the UI opens. UIStart rebuilds a grid of buttons from the unlocked weapons
 * and records which entry is equipped in each slot. It then sets the selection, the detail labels
 * and the sort order. Purchase and power-up go through a confirmation dialog, then an APIManager
 * request whose callback applies the result. Clicks stay locked with SetLockClick from the dialog
 * until its answer or the API callback, and money is written to GameParam only when a request
 * returns eOK.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

//! 武器選択用 UI クラス
public class UISushiStallWeapon : UIPartsBase
{
	/// <summary>
	/// Grid layout: x = (index % 5) * 120 - 240 gives columns at -240, -120, 0, 120, 240, and each
	/// row of five moves down 120. For example, index 7 lands in column 2 (x = 0), one row down (y
	/// - 120).
	/// </summary>
	private const int COL_COUNT = 5;
	private const int COL_WIDTH = 120;
	private const int RAW_HEIGHT = 120;

	// ソート項目
	private enum SORT_TYPE
	{
		ID,
		// 強さ(攻撃力)ソート
		ATK,
		// 射程ソート
		RNG,
		// 客数ソート
		CCNT,
		// ソートの方法数
		MAX,
	};

	/// <summary>
	/// An entry whose data ID equals this value never gets the power-up button enabled.
	/// </summary>
	public int SUSHISTALL_WEAPON_UNEQUIP_ID = 1;
	
	// ボタンオブジェクト群
	private List< UISushiStallWeaponList >		m_listWeapon = new List< UISushiStallWeaponList >( 64 );

	/// <summary>
	/// Template button, hidden in Start and cloned once per unlocked weapon. Its localPosition
	/// gives the grid's starting y, and its parent becomes the parent of every clone.
	/// </summary>
	public GameObject							m_objListBase;
	// 選択項目のアイコン 
	public UISprite								m_cSpriteIcon;
	// 選択項目の名前
	public UILabel								m_cLabelName;
	//　選択項目の料金の対象通貨アイコ
    public UISprite								m_cSpriteMoney;
    // 選択項目の料金
    public UILabel								m_cLabelMoney;
    // 選択項目のレベル
    public UILabel								m_cLabelLv;
    // 選択項目の攻撃力
    public UILabel								m_cLabelAtk;
    // 選択項目の射程
    public UILabel								m_cLabelRng;
    // 選択項目の客数
    public UILabel								m_cLabelShot;
    // カーソル
    public UISprite								m_cCorsol;
    // ソート
    public UILabel								m_cLabelSort;

	[SerializeField]
	private UILabel					m_cLabelOK = null;
	[SerializeField]
	private UIButton				m_cButtonPowerup	= null;
	[SerializeField]
	private UILabel					m_cLabelPowerup		= null;

	/// <summary>
	/// Entry equipped in each slot, indexed by stall index 0 or 1. UIStart sets an element only
	/// when an unlocked weapon matches that slot's saved ID, and the equip and buy callbacks
	/// replace it.
	/// </summary>
	private UISushiStallWeaponList[] m_cEquipWeapon = new UISushiStallWeaponList[ 2 ];

	// 現在選択中のパワーアップアイテム
	private UISushiStallWeaponList				m_curWeapon;
    
    /// <summary>
    /// Store record of the selected weapon. The Lv button does nothing while this is null.
    /// </summary>
    private StallWeaponUsrd						m_curWeaponStore;
	// 現在選択中のパワーアップアイテム入荷済み情報
    private int									m_nWeaponLevel;

    /// <summary>
    /// Slot being edited, 0 or 1. It picks the title text, the m_cEquipWeapon element, and which ID
    /// is replaced in requests.
    /// </summary>
    private int									m_nCurStallIndex = 0;

	//! 現在の選択位置
	private int									m_nSelect;
	/// <summary>
	/// List index of the weapon equipped in the other slot. Change requests resend its ID so that
	/// slot keeps its weapon.
	/// </summary>
	private int									m_nSubSelect;

	// 現在のソートタイプ
	private int									m_nSortType;
	
	/// <summary>
	/// Balance after paying, worked out before a request is sent. It is committed to GameParam only
	/// in the eOK branch of the API callback.
	/// </summary>
	private int									m_nTempMoney;

	//! UISushiStallWeapon の実体生成
	protected void Start()
	{
        this.m_eState = STATE.Close;
		UISceneManager.AddUI( this, EUI_TYPE.eUISUSHISTALL_WEAPON );
		m_objListBase.SetActive( false );
	}

	/// <summary>
	/// Must be called before UIStart, which reads the index for the title and the equip slots.
	/// </summary>
	public void SetStallIndex( int nIndex ) { m_nCurStallIndex = nIndex; }
	
	//! UI が開いた最初の 1 フレーム処理
	public override void UIStart()
	{
		// 武器データの生成
		// ローカルの武器売上記録と結び付ける
		// 購入済みのデータはアクティブ表示にする
		ServerLogUtil.EasyDevLog( "UISushiStallWeapon.UIStart" );

		// Falls back to the first entry if no unlocked weapon is equipped in this slot.
		m_nSelect = 0;

		SetLockClick( false );

		if ( m_nCurStallIndex == 0 )
		{
			UISceneManager.UITitleChange( EGAMETEXT.SUSHISTALL_WEAPON_TOP );
		}
		else if ( m_nCurStallIndex == 1 )
		{
			UISceneManager.UITitleChange( EGAMETEXT.SUSHISTALL_WEAPON_TOP_2 );
		}

		if ( this.GetState() != STATE.Open )
		{
            this.ChangeState( STATE.Open );
        }

		// take care memory!
		for ( int i = 0; i < m_listWeapon.Count; i ++ ) { UnityEngine.Object.DestroyObject( m_listWeapon[ i ].m_cButton.gameObject ); }
		m_listWeapon.Clear();

		// n is the index of the entry just added. Skipped locked weapons make it differ from the
		// database index i.
		int n = 0;
		for ( int i = 0; i < SushiStallDBManager.GetWeaponDataCount(); i ++ )
		{
			SushiStallWeaponData cWeapon = SushiStallDBManager.GetWeaponDataByIndex( i );
			if ( GameParam.GetStallWeaponUnlock( cWeapon.ID ) == false ) { continue; }

			// ボタン扱いのオブジェクトを生成する
            GameObject cList = Instantiate( m_objListBase ) as GameObject;
            Vector3 vPos = m_objListBase.transform.localPosition;
            // Initial placement only; SetSort below moves every button again.
            vPos.x = ( m_listWeapon.Count % COL_COUNT ) * COL_WIDTH - ( COL_WIDTH * 2 );
            // 横に 5 個ずつ配置する
            vPos.y += ( m_listWeapon.Count / COL_COUNT ) * -RAW_HEIGHT;
            cList.transform.parent = m_objListBase.transform.parent;
            cList.transform.localScale = GlobalParam.vOne;
            cList.transform.localPosition = vPos;
            cList.SetActive( true );
            cList.name = "Select" + ( m_listWeapon.Count ).ToString( "00" );
            m_listWeapon.Add( new UISushiStallWeaponList( cWeapon, cList ) );

			m_listWeapon[ n ].SetStoreData( GameParam.GetSushiStallWeaponStoreByID( cWeapon.ID ) );

            //ローカルにデータがあれば変えておく
			for ( int j = 0; j < 2; j ++ )
			{
				// Checks both slots. A match on the edited slot becomes the selection and gets
				// SetEquip, and a match on the other slot gets SetEquip2 and is remembered as
				// m_nSubSelect.
				if ( cWeapon.ID == GameParam.GetSushiStallWeaponID( j ) )
				{
					m_cEquipWeapon[ j ] = m_listWeapon[ n ];
					if ( j == m_nCurStallIndex )
					{
						m_listWeapon[ n ].SetEquip( true, j );
						m_nSelect = n;
					}
					else
					{
						m_listWeapon[ n ].SetEquip2( true, j );
						m_nSubSelect = n;
					}
				}
			}
			++ n;
		}
		m_curWeapon = m_listWeapon[ m_nSelect ];
		m_curWeaponStore = GameParam.GetSushiStallWeaponStoreByID( m_curWeapon.m_cData.ID );

		// カーソル位置の初期化
		m_cCorsol.transform.localPosition = m_curWeapon.m_cButton.transform.localPosition;

        //現在装備しているデータによって選択を行う
        RefreshSelect();
        // Reapplies the saved sort, which repositions the buttons and the cursor.
        SetSort( m_nSortType );
        UpdateButtonEnable();
	}

	private int GetCurWeapon()
	{
		if ( m_nCurStallIndex == 0 )
		{
			return ( GameParam.GetCurrentStallWeaponF().stallWeaponID );
		}
		return ( GameParam.GetCurrentStallWeaponR().stallWeaponID );
	}

	//! UI を閉じる指示
	public override void UIClose()
	{
		SetLockClick( true );

		if ( this.GetState() != STATE.Close ) { this.ChangeState( STATE.Close ); }
	}

	//! ”選択項目を決定” ボタンを押下
	public override void OnClick_OK( GameObject obj )
	{
		// A locked entry opens the purchase dialog. An unlocked entry that is not already in this
		// slot sends a change request. An unlocked entry already equipped here does nothing.
		if ( m_curWeapon.m_bLock )
		{
			//ゲーム内通貨が足りれば購入とステータスをオープンにする。
            if ( MonoBehaviourSingleton< UIManager >.Instance != null )
            {
                // Released in PaySushiStallCallBack once the dialog is answered.
                SetLockClick( true );
                string strMes = GameText.EasyGetText( EGAMETEXT.SUSHISTALL_WEAPONPAY_COMMENT );
				strMes = strMes.Replace( "<name>", m_curWeapon.m_cData.Name );
                strMes = strMes.Replace("<num>", ( m_curWeapon.GetNextPrice() ).ToString() );
                UIDialogShow2( GameText.EasyGetText( EGAMETEXT.SUSHISTALL_WEAPONPAY_TITLE ), strMes, GameText.EasyGetText( EGAMETEXT.YES ), SoundLabel.SE.PARTS01, GameText.EasyGetText( EGAMETEXT.NO ), SoundLabel.SE.CANCEL01, PaySushiStallCallBack );
            }
        }
        else if ( m_cEquipWeapon[ m_nCurStallIndex ] != m_curWeapon )
        {
            //有効にするとともに前使っていたデータを非アクティブ情報にする
            //ゲームパラメータにも反映させる。
            SetLockClick( true );
            if ( APIManager.GetInstance() != null )
            {
				// The request always carries both slot IDs: the edited slot gets the selection and
				// the other keeps m_nSubSelect's entry. For example, when editing slot 1, the F ID
				// is the sub-selection and the R ID is the current weapon.
				string strWeaponF_ID = m_nCurStallIndex == 0 ? m_curWeapon.m_cStore.ID : m_listWeapon[ m_nSubSelect ].m_cStore.ID;
				string strWeaponR_ID = m_nCurStallIndex == 1 ? m_curWeapon.m_cStore.ID : m_listWeapon[ m_nSubSelect ].m_cStore.ID;
				APIManager.GetInstance().ChangeStallCustomize( new APIResultCallback( ChangeStallAPICallback ), GameParam.GetSushiStallID(), GameParam.GetSushiStallColor(), strWeaponF_ID, strWeaponR_ID );
				UISceneManager.ClickLockMenuTop( true );
				SoundManager.EasyPlaySE( SoundLabel.SE.PARTS01 );
            }
        }
	}

	/// <summary>
	/// Unlocks clicks whatever the result. Only eOK moves the equip marker from the old entry to
	/// the new one; on failure nothing changes.
	/// </summary>
	private void ChangeStallAPICallback( APIResult result )
	{
		SetLockClick( false );
		UISceneManager.ClickLockMenuTop( false );
		if ( result.m_eClientResult == EAPI_CL_RESULT.eOK )
		{
			//装備した武器を有効にする
			m_curWeapon.SetEquip( true, m_nCurStallIndex );
			m_cEquipWeapon[ m_nCurStallIndex ].SetEquip( false, m_nCurStallIndex );
			m_cEquipWeapon[ m_nCurStallIndex ] = m_curWeapon;
		}
		else
		{
		}
	}

	//! ”選択” リストボタンを押下
	public override void OnClick_Select( GameObject obj, int nNum )
	{
		SoundManager.EasyPlaySE(SoundLabel.SE.SELECT02);
		// Selecting only changes the preview; nothing is equipped until OK succeeds.
		m_curWeapon = m_listWeapon[ nNum ];
		m_nSelect = nNum;
        m_curWeaponStore = GameParam.GetSushiStallWeaponStoreByID(m_curWeapon.m_cData.ID);
		// カーソル位置の変更
		m_cCorsol.transform.localPosition = m_curWeapon.m_cButton.transform.localPosition;
		//現在選択している屋台を変更
		RefreshSelect();
		//表示モデルの変更
		int nTmp1 = m_nCurStallIndex == 0 ?  m_curWeapon.m_cData.ID : m_cEquipWeapon[ 0 ].m_cData.ID;
		int nTmp2 = m_nCurStallIndex == 1 ?  m_curWeapon.m_cData.ID : m_cEquipWeapon[ 1 ].m_cData.ID;

		UIListData cDatat = UISceneManager.GetUIData( EUI_TYPE.eUISUSHISTALL );
		if ( cDatat != null )
		{
			UISushiStallTop cUI = cDatat.m_cUI as UISushiStallTop;
			if ( cUI )
			{
				cUI.LoadSushiStallModel( GameParam.GetSushiStallID(), GameParam.GetSushiStallColor(), nTmp1, nTmp2, true );
			}
		}

        UpdateButtonEnable();
    }

    private void UpdateButtonEnable()
    {
        UpdateSelectButtonEnable();
        UpdatePowerupButtonEnable();
    }

    private void UpdateSelectButtonEnable()
    {
        // The OK label reads "equip" for an unlocked entry and shows the purchase title for a
        // locked one.
        bool bEnable = (m_curWeapon.m_bLock == false);
        if ( m_cLabelOK != null ) 
        {
            if ( bEnable )
            {
                m_cLabelOK.text = GameText.EasyGetText( EGAMETEXT.SUSHISTALL_EQUIP );
            }
            else
            {
                m_cLabelOK.text = GameText.EasyGetText(EGAMETEXT.SUSHISTALL_WEAPONPAY_TITLE);
            }
        }
    }

    private void UpdatePowerupButtonEnable()
    {
        // Enabled only when the entry exists, is unlocked, is below max level, has data, and is
        // not the unequip ID. The first failing check disables it.
        bool bEnable = true;
        if ( m_curWeapon == null ) 
        {
            bEnable = false;
        }
        else 
        if ( m_curWeapon.m_bLock == true)
        {
            bEnable = false;
        }
        else 
        if ( m_curWeapon.IsLevelMax() == true )
        {
            bEnable = false;
        }
        else
        if ( m_curWeapon.m_cData == null )
        {
            bEnable = false;
        }
        else 
        if ( m_curWeapon.m_cData.ID == SUSHISTALL_WEAPON_UNEQUIP_ID ) 
        {
            //「何もそうびしない」はパワーアップ不可
            bEnable = false;
        }

        if ( m_cButtonPowerup != null )
        {
            m_cButtonPowerup.isEnabled = bEnable;
            if ( m_cLabelPowerup != null )
            {
                if ( bEnable )
                {
                    m_cLabelPowerup.color = m_cButtonPowerup.defaultColor;
                }
                else
                {
                    m_cLabelPowerup.color = m_cButtonPowerup.disabledColor;
                }
            }
        }
    }

	/// <summary>
	/// The lock is cleared first and taken again only if a request is sent. Enough money means
	/// balance - price &gt;= 0. For example, 500 against a price of 500 is allowed and leaves
	/// m_nTempMoney at 0.
	/// </summary>
	private void PaySushiStallCallBack( bool bYes )
	{
		SetLockClick( false );
		if ( bYes )
		{
            //ゲーム内通貨が足りれば購入とステータスをオープンにする。
            if ( GameParam.GetGameMoney() - m_curWeapon.GetNextPrice() >= 0 )
            {
                SetLockClick( true );
                if ( APIManager.GetInstance() != null )
                {
												m_nTempMoney = GameParam.GetGameMoney() - m_curWeapon.GetNextPrice();

                        APIManager.GetInstance().BuyStallWeapon(
                                        new APIResultCallback( BuyStallWeaponAPICallback ),
                                        m_curWeapon.m_cData.ID, m_nCurStallIndex );
                        //商品購入待機
						UISceneManager.ClickLockMenuTop( true );
                }
            }
            else
            {
                // Amount missing, e.g. price 500 with 300 held gives 200, which is passed to the
                // not-enough-money dialog.
                int nMoney = m_curWeapon.GetNextPrice() - GameParam.GetGameMoney();
                UIDialogShow_NoGameMoney( nMoney, DialogNotEnoughMoneyCallback );
                SetLockClick( false );
            }
		}
		UpdateButtonEnable();
	}

	/// <summary>
	/// On eOK: commits the money, adds the store record, unlocks the weapon, equips it in the
	/// edited slot, and reloads store data for every entry. Labels and buttons refresh on both
	/// outcomes.
	/// </summary>
	private void BuyStallWeaponAPICallback( APIResult result )
	{
			SetLockClick( false );
			UISceneManager.ClickLockMenuTop( false );
			if ( result.m_eClientResult == EAPI_CL_RESULT.eOK )
			{
					// 武器を買いました
				GameParam.SetGameMoney( m_nTempMoney );

				// データを更新する
				GameParam.AddSushiStallWeaponStore( m_curWeapon.m_cData.ID );
                m_curWeaponStore = GameParam.GetSushiStallWeaponStoreByID(m_curWeapon.m_cData.ID);

				m_curWeapon.SetStoreData( m_curWeaponStore );
				// アンロックする
				m_curWeapon.Unlock();

				// 装備する
				m_curWeapon.SetEquip( true, m_nCurStallIndex );
				m_cEquipWeapon[ m_nCurStallIndex ].SetEquip( false, m_nCurStallIndex );
				m_cEquipWeapon[ m_nCurStallIndex ] = m_curWeapon;
				
				for ( int i = 0; i < m_listWeapon.Count; i ++ )
				{
					m_listWeapon[ i ].SetStoreData( GameParam.GetSushiStallWeaponStoreByID( m_listWeapon[ i ].m_cData.ID ) );
				}
			}
			else
			{
				
			}
			
			RefreshSelect();
			UpdateButtonEnable();
	}
	//! ”決定” ボタン押下で起こる処理の振り分け
	public override void OnClick_Misc( GameObject obj )
	{
		if ( obj.name.Contains( "Button_Sort" ) == true )
		{
			// Cycles 0→1→2→3→0, since MAX is 4.
			m_nSortType ++;
			m_nSortType = m_nSortType % ( ( int )SORT_TYPE.MAX );

			SetSort(m_nSortType );
			SoundManager.EasyPlaySE(SoundLabel.SE.SELECT02);
		}
		else
		if ( obj.name.Contains( "Button_Lv" ) == true )
		{
			// The level-up dialog needs a store record and an entry below max level that passes
			// IsWeapon. Otherwise the max-level notice is shown.
			if ( MonoBehaviourSingleton< UIManager >.Instance != null && m_curWeaponStore != null )
			{
				// 最大レベルでないか確認
				if ( m_curWeapon.IsLevelMax() == false && m_curWeapon.IsWeapon() == true )
				{
					SetLockClick( true );
					m_nWeaponLevel = m_curWeaponStore.plusDamage;
					m_curWeapon.SetStoreData( m_curWeaponStore );
					string strMes = GameText.EasyGetText( EGAMETEXT.SUSHISTALL_WEAPONUP_COMMENT );
					strMes = strMes.Replace( "<name>", m_curWeapon.m_cData.Name );
					strMes = strMes.Replace( "<num01>", m_curWeapon.GetNextAttack().ToString() );
					strMes = strMes.Replace( "<num02>", m_curWeapon.GetNextPrice().ToString() );

					// The post-payment balance is taken before the dialog, so it reflects the
					// money held at this moment.
					m_nTempMoney = GameParam.GetGameMoney() - m_curWeapon.GetNextPrice();

					UIDialogShow2( GameText.EasyGetText( EGAMETEXT.SUSHISTALL_WEAPONUP_TITLE ), strMes, GameText.EasyGetText( EGAMETEXT.YES ), SoundLabel.SE.PARTS02, GameText.EasyGetText( EGAMETEXT.NO ), SoundLabel.SE.CANCEL01, LevelUpWeaponCallBack );
				}
				else
				{
					UIDialogShow1( EGAMETEXT.SUSHISTALL_WEAPONUP_TITLE, EGAMETEXT.SUSHISTALL_WEAPONUP_MAX, EGAMETEXT.OK, null );
					SoundManager.EasyPlaySE(SoundLabel.SE.SELECT02);
				}
			}
		}
	}

	private void SetSort( int nSort )
	{
		m_nSortType = nSort;
		
		// Sorts a copy, so m_listWeapon keeps its order and only the button positions change.
		List< UISushiStallWeaponList > listSort = new List< UISushiStallWeaponList >( m_listWeapon );

		// Label order must match SORT_TYPE, because the array is indexed by m_nSortType.
		EGAMETEXT[] eSortText =
		{
			EGAMETEXT.SUSHISTALL_SORT_ID,
			EGAMETEXT.SUSHISTALL_SORT_POWER,
			EGAMETEXT.SUSHISTALL_SORT_RANGE,
			EGAMETEXT.SUSHISTALL_SORT_RATE,
		};
		
		this.m_cLabelSort.text = GameText.EasyGetText( eSortText[ m_nSortType ] );
		
		switch( ( SORT_TYPE )m_nSortType )
		{
			case SORT_TYPE.ID:
				// ID sort: ascending SID.
				listSort.Sort( new MultiKeyComp< UISushiStallWeaponList >(
					( UISushiStallWeaponList a, UISushiStallWeaponList b ) => { return a.m_cData.SID - b.m_cData.SID; } ) );
				break;
			case SORT_TYPE.ATK:
				// The other sorts put the larger attack, range or customer count first by negating
				// or reversing the comparison. Each passes an ascending-SID lambda as a second
				// key.
				listSort.Sort( new MultiKeyComp< UISushiStallWeaponList >(
					( UISushiStallWeaponList a, UISushiStallWeaponList b ) => { return - ( a.GetAttack() - b.GetAttack() ); },
					( UISushiStallWeaponList a, UISushiStallWeaponList b ) => { return a.m_cData.SID - b.m_cData.SID; } ) );
				break;
			case SORT_TYPE.RNG:
				listSort.Sort( new MultiKeyComp< UISushiStallWeaponList >(
					( UISushiStallWeaponList a, UISushiStallWeaponList b ) => { return a.m_cData.Rng < b.m_cData.Rng ? 1 : a.m_cData.Rng > b.m_cData.Rng ? -1 : 0; },
					( UISushiStallWeaponList a, UISushiStallWeaponList b ) => { return a.m_cData.SID - b.m_cData.SID; } ) );
				break;
			case SORT_TYPE.CCNT:
				listSort.Sort( new MultiKeyComp< UISushiStallWeaponList >(
					( UISushiStallWeaponList a, UISushiStallWeaponList b ) => { return - ( a.m_cData.CCnt - b.m_cData.CCnt ); },
					( UISushiStallWeaponList a, UISushiStallWeaponList b ) => { return a.m_cData.SID - b.m_cData.SID; } ) );
				break;
		}

		int nCountTmp = 0;
		foreach ( UISushiStallWeaponList cClass in listSort )
		{
			Vector3 vTemp = m_objListBase.transform.localPosition;
			// Same grid formula as UIStart, applied in sorted order.
			vTemp.x = ( nCountTmp % COL_COUNT ) * COL_WIDTH - ( COL_WIDTH * 2 );
			vTemp.y += ( nCountTmp / COL_COUNT ) * -RAW_HEIGHT;
			cClass.m_cButton.transform.localPosition = vTemp;
			nCountTmp ++;
		}
		//カーソル位置の初期化
		m_cCorsol.transform.localPosition = m_curWeapon.m_cButton.transform.localPosition;
	}

	private void LevelUpWeaponCallBack( bool bYes )
	{
		if ( bYes )
		{
            // With enough money the enhance request is sent for the store record's stallWeaponID.
            // The click lock set when the dialog opened stays on until APILevelUpWeaponCallBack.
            if ( GameParam.GetGameMoney() - m_curWeapon.GetNextPrice() >= 0 )
            {
					APIManager.GetInstance().EnhanceStallWeapon( new APIResultCallback( APILevelUpWeaponCallBack ), m_curWeaponStore.stallWeaponID );
							UISceneManager.ClickLockMenuTop( true );
            }
            else
            {
                int nMoney = m_curWeapon.GetNextPrice() - GameParam.GetGameMoney();
                UIDialogShow_NoGameMoney( nMoney, DialogNotEnoughMoneyCallback );
                SetLockClick( false );
            }
		}
        else
        {
            // "No" releases the lock taken when the dialog opened.
            SetLockClick( false );
        }
		UpdateButtonEnable();
	}

	private void APILevelUpWeaponCallBack( APIResult result )
	{
			// On eOK: commits the precomputed balance and sets plusDamage to the snapshot + 1
			// locally, then redraws the details.
			SetLockClick( false );
			UISceneManager.ClickLockMenuTop( false );
			if ( result.m_eClientResult == EAPI_CL_RESULT.eOK )
			{
				GameParam.SetGameMoney( m_nTempMoney );
                m_curWeaponStore.plusDamage = ( m_nWeaponLevel + 1 );

                RefreshSelect();
				SoundManager.EasyPlaySE( SoundLabel.SE.POWERUP02 );
			}
			else
			{
				
			}
			UpdateButtonEnable();
	}

	//! ”戻る” 表示ボタン押下
	public override void OnClick_Back( GameObject obj )
	{
		// Starts the parent screen's return animation, sets the static return flag, and closes
		// this UI.
		SoundManager.EasyPlaySE( SoundLabel.SE.CANCEL01 );
		// 戻るアニメーション開始を指示
		UISushiStallTop cTop = UISceneManager.GetUIBase( EUI_TYPE.eUISUSHISTALL ) as UISushiStallTop;
		if ( cTop != null )
		{
			cTop.StartInAnimation();
		}

		UISushiStallTop.s_bReturnActive = true;
		//! UI にコメントして終了指示
		this.ChangeState( STATE.Close );
	}
	
	//! 現在選択しているアイテムの情報で表示を初期化する
	private void RefreshSelect()
	{
		// Every number goes through ConvertZero, so a value of 0 shows the MINUS text. At max
		// level the price is shown as MINUS as well.
		if ( m_curWeapon != null )
		{
			m_cSpriteIcon.enabled = false;
			m_cLabelName.text = m_curWeapon.m_cData.Name;
			m_cLabelLv.text = m_curWeapon.GetLevel().ToString();
			m_cLabelLv.text = this.ConvertZero( m_cLabelLv.text );
			m_cLabelAtk.text = m_curWeapon.GetAttack().ToString();
			m_cLabelAtk.text = this.ConvertZero( m_cLabelAtk.text );
			m_cLabelRng.text = m_curWeapon.m_cData.Rng.ToString();
			m_cLabelRng.text = this.ConvertZero( m_cLabelRng.text );
			m_cLabelShot.text = m_curWeapon.m_cData.CCnt.ToString();
			m_cLabelShot.text = this.ConvertZero( m_cLabelShot.text );
			m_cLabelMoney.text = ( m_curWeapon.GetNextPrice() ).ToString();
            if (m_curWeapon.IsLevelMax() == true)
            {
                m_cLabelMoney.text = GameText.EasyGetText(EGAMETEXT.MINUS);
            }
            else
            {
                m_cLabelMoney.text = this.ConvertZero(m_cLabelMoney.text);
            }
		}
	}

	private string ConvertZero( string strText )
	{
		// Null or empty input is returned unchanged; only the exact text "0" is replaced.
		if ( string.IsNullOrEmpty( strText ) == true ) { return strText; }
		if ( strText == "0" ) { strText = GameText.EasyGetText( EGAMETEXT.MINUS ); }
		return strText;
	}

	/// <summary>
	/// Sets the layer on obj and, recursively, on all of its descendants, depth-first.
	/// </summary>
	private void ChangeLayer( GameObject obj, int layer )
	{
		obj.layer = layer;
		for ( int i = 0; i < obj.transform.childCount; i ++ )
		{
			ChangeLayer( obj.transform.GetChild( i ).gameObject, layer );
		}
	}

	//  商品購入画面へ遷移
	private void DialogNotEnoughMoneyCallback( bool bRet )
	{
		// ロック解除
		SetLockClick( false );
		
		// Confirming switches to the shop screen, updates the title and the menu-top shop sprite.
		// Declining only unlocks clicks.
		if ( bRet )
		{
			UISceneManager.UIChange( EUI_TYPE.eUISHOP, true );
			UISceneManager.UITitleChange( EGAMETEXT.UI_SHOP_TOP );
			
			UIMenuTop uiMenuTop = UISceneManager.GetUIBase(EUI_TYPE.eUIMENUTOP) as UIMenuTop;
			if (uiMenuTop != null)
			{
				uiMenuTop.ShowShopSprite();
			}
		}
	}

}
