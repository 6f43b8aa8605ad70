/*
 * Shows the player's unequipped skill items in a scrolling grid and lets them toggle items for
 * sale, up to a capped count, while keeping a running count and total sale price. Sale
 * confirmation then sends the chosen IDs to the server. UIStart rebuilds the data list through
 * StoreInit and then builds or redraws the icon grid through InitStoreView. The data list and the
 * view-slot list are parallel and matched by position, and each row's m_nIndex is rewritten to
 * equal that position after every sort. Icon clicks map the object name's four-digit suffix to
 * that position and toggle the row through SetSellMoney, which redraws every icon. Update
 * deactivates icons scrolled outside a band around the view, except the first and last.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UISkillSell : UIPartsBase {
	/// <summary>
	/// One sellable row: the entity plus its sale selection, rarity, the two displayed attributes
	/// and its sale value.
	/// </summary>
	public class SkillItemData
	{
		public SkillItemEntity m_cSkillItemData;
		public bool m_bEquip;
		public bool m_bSellSelect;
		/// <summary>
		/// Holds the item's rare value and picks the frame sprite, e.g. rare 3 gives
		/// "ui_status_skill_03".
		/// </summary>
		public int m_nRate = -1;
		/// <summary>
		/// Two attribute slots filled from GetAttrType; a type code outside 0 to 4 leaves both
		/// value and type at 0 for that slot.
		/// </summary>
		public int[] m_nAtrVal = new int[2];
		public int[] m_nAtrType = new int[2];
		/// <summary>
		/// Starts as the insertion order among kept items and serves as the sort tie-breaker. After
		/// each sort it is renumbered to the list position, so it also indexes the matching view
		/// slot and object name suffix.
		/// </summary>
		public int m_nIndex = -1;
		/// <summary>
		/// Added to or subtracted from m_nSellMoney as the row is selected or deselected.
		/// </summary>
		public int m_nSellVal = -1;
	};

	/// <summary>
	/// Recomputed every frame in Update from the scroll view position and the VIEW_ constants.
	/// </summary>
	private float m_fViewPosY;
	private float m_fViewActiveMinY;
	private float m_fViewActiveMaxY;

	[SerializeField]
	private UIScrollView 						m_cScrollView;

	[SerializeField]
	private GameObject				    		m_cBaseObject;
	[SerializeField]
	private GameObject							m_cListObject;

	/// <summary>
	/// Grid placement uses column = i % m_nSKILLLIST_WIDE and row = i / m_nSKILLLIST_WIDE. For
	/// example, i = 7 with width 5 gives column 2, row 1, which is an offset of (202, -119) from
	/// the base object.
	/// </summary>
	[SerializeField]
	private int									m_nSKILLICONOFFSET_X	= 101;
	[SerializeField]
	private int									m_nSKILLICONOFFSET_Y	= -119;
	[SerializeField]
	private int									m_nSKILLLIST_WIDE		= 5;

	/// <summary>
	/// View slots indexed like m_lcStoreDataList; slots are added when data outgrows them and are
	/// never removed.
	/// </summary>
	private List< UISkillSellStore >			m_lcStoreViweList		= new List< UISkillSellStore >();
	private List< SkillItemData >				m_lcStoreDataList		= new List< SkillItemData >();

	private float								VIEW_START_Y			= 200.0f;
	private float								VIEW_SIZE_Y				= 376.0f;
	private float								VIEW_RANGE_Y			= 188.0f;
	/// <summary>
	/// Number of selected rows; SetSellMoney refuses new selections once it equals
	/// m_nSELLCOUNT_MAX, so it stays within the cap.
	/// </summary>
	private int									m_nSellCount			= 0;
	private int									m_nSellMoney			= 0;

	private int									m_nSELLCOUNT_MAX		= 10;

	[SerializeField]
	private UILabel 						m_cMoneyMaxText;

	[SerializeField]
	private UILabel 						m_cSkillItemCount;
	[SerializeField]
	private UILabel 						m_cStoreCount;
	[SerializeField]
	private UILabel 						m_cSellCountMaxText;
	[SerializeField]
	private UILabel 						m_cSellCount;
	[SerializeField]
	private UILabel 						m_cSortLabel;

	/// <summary>
	/// Current sort mode, cycled 0 to 5 by the sort button.
	/// </summary>
	private int									m_nListType				= 0;

	void Start ()
	{
		// Registers with the scene manager and stays closed until UIStart opens it.
		UISceneManager.AddUI( this , EUI_TYPE.eUISKILLSELL );

		m_eState = STATE.Close;
	}
	public override void UIStart ()
	{
		ServerLogUtil.EasyDevLog("UISkillSell.UIStart" );
		UISceneManager.UITitleChange( EGAMETEXT.STATUS_SKILLSALES );
		if( GetState() != STATE.Open )
		{
			ChangeState( STATE.Open );
		}
		// StoreInit must run first, because InitStoreView sizes and fills the grid from
		// m_lcStoreDataList.
		StoreInit();

		InitStoreView();
	}
	public override void UIClose()
	{ 
		if( GetState() != STATE.Close )
		{
		   ChangeState( STATE.Close );
		}
	}

	private void StoreInit()
	{
		// Refreshes the entity list before it is read below.
		GameParamUtil.RefreshEntityList();

		// The totals are reset along with the rows, because every rebuilt row starts with
		// m_bSellSelect false.
		m_nSellCount	= 0;
		m_nSellMoney	= 0;

		m_cMoneyMaxText.text 		= m_nSellMoney.ToString();
		m_cSellCountMaxText.text	= m_nSELLCOUNT_MAX.ToString();
		m_cSellCount.text			= m_nSellCount.ToString();

		//EquipItemHaveList
		List< SkillItemEntity > 	Itemlist		= GameParamUtil.GetUISkillItemEntityList();
		
		m_lcStoreDataList.Clear();
		int nDataListIndex = 0;
		for( int i = 0 ; i < Itemlist.Count ; i++ )
		{
			// Items flagged as equipped or with a non-empty charaID are skipped, so every stored
			// row has m_bEquip false.
			if( Itemlist[i].m_bEquipSkillItem 
				|| Itemlist[i].m_cSkillItemUsrd.charaID != string.Empty )
			{
				//装備中は何もしない
			}
			else
			{
				SkillItemData cSkillItemData 	= new SkillItemData();
				cSkillItemData.m_cSkillItemData = Itemlist[i];
				cSkillItemData.m_bEquip			= Itemlist[i].m_bEquipSkillItem;
				cSkillItemData.m_nRate			= Itemlist[i].m_cSkillItemUsrd.rare;

				cSkillItemData.m_nIndex			= nDataListIndex;
				cSkillItemData.m_nSellVal		= GameParamUtil.GetSellSkillItem( Itemlist[i] );
				
				// Each type code maps to its stat: 0 life, 1 attack, 2 defense, 3 skill, 4
				// critical.
				int[] nTypes = UIStatusUtil.GetAttrType( Itemlist[i] );
				for( int nAttrNum = 0 ; nAttrNum < 2 ; nAttrNum++ )
				{
					switch( nTypes[nAttrNum] )
					{
					case 0:
						cSkillItemData.m_nAtrVal[nAttrNum]		= Itemlist[i].m_cSkillItemUsrd.life;
						cSkillItemData.m_nAtrType[nAttrNum]		= 0;
						break;
					case 1:
						cSkillItemData.m_nAtrVal[nAttrNum]		= Itemlist[i].m_cSkillItemUsrd.attack;
						cSkillItemData.m_nAtrType[nAttrNum]		= 1;
						break;
					case 2:
						cSkillItemData.m_nAtrVal[nAttrNum]		= Itemlist[i].m_cSkillItemUsrd.defense;
						cSkillItemData.m_nAtrType[nAttrNum]		= 2;
						break;
					case 4:
						cSkillItemData.m_nAtrVal[nAttrNum]		= Itemlist[i].m_cSkillItemUsrd.critical;
						cSkillItemData.m_nAtrType[nAttrNum]		= 4;
						break;
					case 3:
						cSkillItemData.m_nAtrVal[nAttrNum]		= Itemlist[i].m_cSkillItemUsrd.skill;
						cSkillItemData.m_nAtrType[nAttrNum]		= 3;
						break;
					}
				}
				// Counts only kept items, so indices have no gaps.
				nDataListIndex++;

				m_lcStoreDataList.Add( cSkillItemData );
			}
		}
		// Sorts by life in descending order by negating the difference, with ties broken by
		// insertion order. For example, lives 50, 80, 80 at indices 0, 1, 2 end up ordered 1, 2,
		// 0.
		m_lcStoreDataList.Sort( new MultiKeyComp< SkillItemData >( new Comparison< SkillItemData >[] {
			(a,b) => -(a.m_cSkillItemData.m_cSkillItemUsrd.life - b.m_cSkillItemData.m_cSkillItemUsrd.life),
			(a,b) => a.m_nIndex - b.m_nIndex
		} ) );

		m_cSortLabel.text = GameText.GetInstance().GetText( EGAMETEXT.SORT_LIFE );

		// Renumbers rows so that m_nIndex equals the position, which is what the view slots and
		// click lookup rely on.
		for( int i = 0 ; i < m_lcStoreDataList.Count ; i++ )
		{
			m_lcStoreDataList[i].m_nIndex = i;
		}

		m_cSkillItemCount.text	= m_lcStoreDataList.Count.ToString();
		// This label shows a fixed constant, not a value derived from the list.
		m_cStoreCount.text		= 30.ToString();
	}
	private void InitStoreView()
	{
		bool bWeponFlag = false;
		// The base object is both the clone template and the first visible cell; with no rows, the
		// whole grid is hidden and the slots are left untouched.
		if( m_lcStoreDataList.Count > 0 )
		{
			bWeponFlag = true;
		}
		m_cBaseObject.SetActive( bWeponFlag );

		if( !bWeponFlag )
		{
			return;
		}

		// Hides every existing slot before deciding whether to add slots or only redraw.
		for( int i = 0 ; i < m_lcStoreViweList.Count ; i ++ )
		{
			m_lcStoreViweList[i].m_cObject.gameObject.SetActive( false );
		}
		// New slots are added and every slot is created or redrawn only when the rows outnumber
		// the slots; otherwise RefreshStoreView reuses the existing objects.
		if( m_lcStoreDataList.Count > m_lcStoreViweList.Count )
		{
			//所持数が多かったら足りない分のデータを作成する。
			for( int i = m_lcStoreViweList.Count ; i < m_lcStoreDataList.Count ; i++ )
			{
				UISkillSellStore cStore = new UISkillSellStore();

				// Stores the same position that CreateSushiIcon gives the object, so Update can
				// cull without reading transforms.
				cStore.m_vPostion = new Vector3( 
												m_cBaseObject.transform.localPosition.x + m_nSKILLICONOFFSET_X * ( i % m_nSKILLLIST_WIDE ) , 
												m_cBaseObject.transform.localPosition.y + m_nSKILLICONOFFSET_Y * ( i / m_nSKILLLIST_WIDE ) 
												, 0.0f );

				m_lcStoreViweList.Add( cStore );
			}
			// The first and last slots are built before the rest; the loop reaches them again, and
			// that pass only redraws because their objects now exist.
			CreateSushiIcon(0);
			CreateSushiIcon(m_lcStoreDataList.Count - 1);
			for( int i = 0 ; i < m_lcStoreDataList.Count ; i++ )
			{
				CreateSushiIcon( i );
			}
		}
		else
		{
			//無いということは表示のみを更新
			RefreshStoreView();
		}
	}
	/// <summary>
	/// Creates the slot's object if it is missing, then draws the row into it. Slot 0 adopts the
	/// existing child "Button_Skill_Select0000" under m_cListObject. Other slots clone
	/// m_cBaseObject under the same parent and are named with a four-digit index, e.g. 12 gives
	/// "Button_Skill_Select0012". OnClick_Select parses that suffix back into the index.
	/// </summary>
	private void CreateSushiIcon( int nIndex )
	{
		GameObject prefab = null;
		if( m_lcStoreViweList[ nIndex ].m_cObject == null )
		{
			if( nIndex == 0 )
			{
				string strScrollObjName = "Button_Skill_Select" + nIndex.ToString("0000");
				Transform cTransform = m_cListObject.transform.FindChild( strScrollObjName );
				m_lcStoreViweList[ nIndex ].CreateObject( cTransform );
			}
			else
			{
				prefab = Instantiate( m_cBaseObject ) as GameObject;
				
				prefab.transform.parent	= m_cBaseObject.transform.parent;
				prefab.transform.localScale = GlobalParam.vOne;
				
				prefab.transform.localPosition = new Vector3( 
					m_cBaseObject.transform.localPosition.x + m_nSKILLICONOFFSET_X * ( nIndex % m_nSKILLLIST_WIDE ) , 
					m_cBaseObject.transform.localPosition.y + m_nSKILLICONOFFSET_Y * ( nIndex / m_nSKILLLIST_WIDE ) 
					, 0.0f );
				
				//プレハブにナンバーを付けて一意にする
				prefab.name = "Button_Skill_Select" + nIndex.ToString("0000");
				
				prefab.SetActive( true );
				
				m_lcStoreViweList[ nIndex ].CreateObject( prefab.transform );
			}
		}

		m_lcStoreViweList[ nIndex ].m_cSkillItem.spriteName				= "ui_status_skill_" + m_lcStoreDataList[nIndex].m_nRate.ToString( "00" );
		m_lcStoreViweList[ nIndex ].m_cSushiIcon.spriteName				= UIStatusUtil.GetSushiIconName( m_lcStoreDataList[nIndex].m_cSkillItemData );
		m_lcStoreViweList[ nIndex ].m_cSkillItem.enabled				= true;
		m_lcStoreViweList[ nIndex ].m_cSushiIcon.enabled				= true;
		m_lcStoreViweList[ nIndex ].m_cSelectIcon.enabled				= m_lcStoreDataList[nIndex].m_bSellSelect;
		m_lcStoreViweList[ nIndex ].m_cCheck.enabled					= false;
		// The unselect overlay appears on unselected rows only while the selection count is at the
		// cap.
		m_lcStoreViweList[ nIndex ].m_cCUnSelect.enabled				= (!m_lcStoreDataList[nIndex].m_bSellSelect) && m_nSellCount == m_nSELLCOUNT_MAX;
		m_lcStoreViweList[ nIndex ].m_cMixIcon.enabled					= m_lcStoreDataList[nIndex].m_cSkillItemData.m_cSkillItemUsrd.mixCount > 0;

		for( int i = 0 ; i < 2 ; i++ )
		{
			m_lcStoreViweList[ nIndex ].m_cAtrLabel[ i ].text				= m_lcStoreDataList[ nIndex ].m_nAtrVal[ i ].ToString();
			m_lcStoreViweList[ nIndex ].m_cCAtrIcon[ i ].spriteName			= "ui_status_skill_icon_" + m_lcStoreDataList[ nIndex ].m_nAtrType[ i ].ToString( "00" );
			// The attribute icon and label are hidden when the value is 0 or less.
			m_lcStoreViweList[ nIndex ].m_cCAtrIcon[ i ].enabled			= m_lcStoreDataList[ nIndex ].m_nAtrVal[ i ] > 0;
			m_lcStoreViweList[ nIndex ].m_cAtrLabel[ i ].enabled			= m_lcStoreDataList[ nIndex ].m_nAtrVal[ i ] > 0;
		}
	}
	/// <summary>
	/// Turns off every slot, then redraws and reactivates the first Count slots. This needs at
	/// least as many slots as rows, which InitStoreView ensures.
	/// </summary>
	private void RefreshStoreView()
	{
		//一旦アラートしたら全データをいったんオフにする
		for( int i = 0 ; i < m_lcStoreViweList.Count ; i++ )
		{
			m_lcStoreViweList[i].SetSkillItemAllEnable( false );

			m_lcStoreViweList[i].m_cObject.gameObject.SetActive( false );
		}
		if( m_lcStoreDataList.Count == 0 )
		{
			return;
		}
		// The loop below reactivates every redrawn slot as well; Update culls the middle ones on
		// its next frame.
		m_lcStoreViweList[ 0 ].m_cObject.gameObject.SetActive( true );
		if( m_lcStoreDataList.Count - 1 > 0 )
		{
			m_lcStoreViweList[ m_lcStoreDataList.Count - 1 ].m_cObject.gameObject.SetActive( true );
		}

		//アラートを戻しつつデータを再設定
		for( int nNum = 0 ; nNum < m_lcStoreDataList.Count ; nNum++ )
		{
			m_lcStoreViweList[ nNum ].m_cSkillItem.spriteName					= "ui_status_skill_" + m_lcStoreDataList[ nNum ].m_nRate.ToString( "00" );
			m_lcStoreViweList[ nNum ].m_cSushiIcon.spriteName					= UIStatusUtil.GetSushiIconName( m_lcStoreDataList[ nNum ].m_cSkillItemData );
			m_lcStoreViweList[ nNum ].m_cSkillItem.enabled						= true;
			m_lcStoreViweList[ nNum ].m_cSushiIcon.enabled						= true;
			m_lcStoreViweList[ nNum ].m_cSelectIcon.enabled						= m_lcStoreDataList[ nNum ].m_bSellSelect;
			m_lcStoreViweList[ nNum ].m_cCheck.enabled							= false;
			m_lcStoreViweList[ nNum ].m_cCUnSelect.enabled						= (!m_lcStoreDataList[ nNum ].m_bSellSelect) && m_nSellCount == m_nSELLCOUNT_MAX;
			m_lcStoreViweList[ nNum ].m_cMixIcon.enabled						= m_lcStoreDataList[ nNum ].m_cSkillItemData.m_cSkillItemUsrd.mixCount > 0;
			m_lcStoreViweList[ nNum ].m_cIconBG.enabled							= true;

			for( int i = 0 ; i < 2 ; i++ )
			{
				m_lcStoreViweList[ nNum ].m_cAtrLabel[ i ].text					= m_lcStoreDataList[ nNum ].m_nAtrVal[ i ].ToString();
				m_lcStoreViweList[ nNum ].m_cCAtrIcon[ i ].spriteName			= "ui_status_skill_icon_" + m_lcStoreDataList[ nNum ].m_nAtrType[ i ].ToString( "00" );
				m_lcStoreViweList[ nNum ].m_cCAtrIcon[ i ].enabled				= m_lcStoreDataList[ nNum ].m_nAtrVal[ i ] > 0;
				m_lcStoreViweList[ nNum ].m_cAtrLabel[ i ].enabled				= m_lcStoreDataList[ nNum ].m_nAtrVal[ i ] > 0;
			}

			//戻す
			m_lcStoreViweList[ nNum ].m_cObject.gameObject.SetActive( true );
		}
	}
	private bool CheckSkillSell( SkillItemData cSellData )
	{
		return false;
	}

	/// <summary>
	/// Toggles one row's sale selection. At the cap, a new selection changes nothing and plays the
	/// error sound; deselecting is always allowed. For example, with a cap of 10 and 10 selected,
	/// adding is refused, while removing one gives 9.
	/// </summary>
	private void SetSellMoney( SkillItemData cSellData )
	{
		if( !cSellData.m_bSellSelect )
		{
			if( m_nSellCount != m_nSELLCOUNT_MAX )
			{
				m_nSellMoney += cSellData.m_nSellVal;
				m_cMoneyMaxText.text = m_nSellMoney.ToString();

				// Finds the slot through m_nIndex, which matches the position after every sort.
				m_lcStoreViweList[cSellData.m_nIndex].m_cSelectIcon.enabled = true;
				cSellData.m_bSellSelect = true;

				m_nSellCount++;
				
				SoundManager.EasyPlaySE( SoundLabel.SE.SELECT02 );
			}
			else
			{
				SoundManager.EasyPlaySE( SoundLabel.SE.ERROR01 );
			}
		}
		else
		{
			m_nSellMoney -= cSellData.m_nSellVal;
			m_cMoneyMaxText.text = m_nSellMoney.ToString();
			
			m_lcStoreViweList[cSellData.m_nIndex].m_cSelectIcon.enabled = false;
			cSellData.m_bSellSelect = false;

			m_nSellCount--;
			
			SoundManager.EasyPlaySE( SoundLabel.SE.SELECT02 );
		}

		m_cSellCount.text = m_nSellCount.ToString();

		// A full redraw is needed because reaching or leaving the cap changes the unselect overlay
		// on every other row.
		RefreshStoreView();
	}

	void Update()
	{
		// For example, a scroll y of 500 gives -(500 - 200) = -300. A slot at y -700 then has
		// fViewPos -400, which lies inside the active band [-564, 188).
		m_fViewPosY			= -( m_cScrollView.transform.localPosition.y - VIEW_START_Y );
		m_fViewActiveMaxY	= VIEW_RANGE_Y;
		m_fViewActiveMinY	= -VIEW_SIZE_Y - (VIEW_RANGE_Y);

		for( int i = 0 ; i < m_lcStoreDataList.Count ; i++ )
		{
			float fViewPos = ( m_lcStoreViweList[i].m_vPostion.y - m_fViewPosY );

			bool bViewActive = false;

			// The first and last slots stay active whatever the scroll position.
			if( i == 0 )
			{
				bViewActive = true;
			}
			else if( i == m_lcStoreDataList.Count - 1 )
			{
				bViewActive = true;
			}
			else if( m_fViewActiveMinY <= fViewPos && fViewPos < m_fViewActiveMaxY )
			{
				bViewActive = true;
			}

			// Slots without a created object are skipped.
			if( m_lcStoreViweList[i].m_cObject != null )
			{
		  		m_lcStoreViweList[i].m_cObject.gameObject.SetActive( bViewActive );
			}
		}
	}

	//	UIDialog Response
	public override void OnClick_Cancel( GameObject obj )
	{
		// Cancel returns to the skill detail screen.
		UISceneManager.UIChange(EUI_TYPE.eUISKILLDETAIL, true );
		SoundManager.EasyPlaySE( SoundLabel.SE.CANCEL01 );
	}
	public override void OnClick_OK( GameObject obj )
	{
		//売却を決定する

		//何も売却しない
		bool bSkillSellNone = false;
		bool bRareRank		= false;
		// bSkillSellNone becomes true when at least one row is selected. bRareRank becomes true
		// when any selected row has rare 4 or higher, which switches the confirmation text.
		for( int i = 0 ; i < m_lcStoreDataList.Count ; i++ )
		{
			if( m_lcStoreDataList[i].m_bSellSelect )
			{
				//表示が変化する項目を上げていく
				bSkillSellNone = true;
				if( 4 <= m_lcStoreDataList[i].m_cSkillItemData.m_cSkillItemUsrd.rare )
				{
					bRareRank = true;
				}
			}
		}

		GameText cGameText = GameText.GetInstance();
		//売却確認ダイアログの生成と表示
		if( bSkillSellNone )
		{
			UIManager m_cUIManager = MonoBehaviourSingleton<UIManager>.Instance;
			if( m_cUIManager != null )
			{
				
				
				//通常
				string strText	= null;
				if( bRareRank )
				{
					strText			= cGameText.GetText(EGAMETEXT.SKILL_DIALOG_BUY4);
				}
				else
				{
					strText			= cGameText.GetText(EGAMETEXT.SKILL_DIALOG_BUY1);
				}
				// The "<num>" placeholder is replaced by the current sale total.
				strText			= strText.Replace( "<num>"	, m_nSellMoney.ToString() );
				
				UIDialogShow2(EGAMETEXT.DIALOG_CONFIRM_TITLE, strText, EGAMETEXT.YES, EGAMETEXT.NO , ConnectServerDialogCallback );	

				// Clicks stay locked until the dialog callback releases them.
				SetLockClick( true );
			}
		}
		else
		{
			UIManager m_cUIManager = MonoBehaviourSingleton<UIManager>.Instance;
			if( m_cUIManager != null )
			{
				//売却するものが無い
				string strText				= cGameText.GetText(EGAMETEXT.SKILL_DIALOG_BUY3);
				// With nothing selected, only a message is shown, and its OK reloads the list
				// through ErrorEndCallBack.
				UIDialogShow1(EGAMETEXT.DIALOG_CONFIRM_TITLE, strText, EGAMETEXT.OK , ErrorEndCallBack );
				SetLockClick( true );
			}
		}

		SoundManager.EasyPlaySE( SoundLabel.SE.ENTER01 );
	}

	//	Button Event
	public override void OnClick_Select( GameObject obj , int nNum )
	{
		int nIndex = -1;
		// The last four characters of the clicked object's name give the row index; a non-numeric
		// suffix yields -1.
		if( !int.TryParse( obj.name.Substring( obj.name.Length - 4 ) , out nIndex ) )
		{
			nIndex = -1;
		}
		if( m_lcStoreDataList.Count > nIndex )
		{
			SetSellMoney( m_lcStoreDataList[ nIndex ] );
		}
	}

	public override void OnClick_Misc( GameObject obj )
	{
		if( obj.name.Contains( "Button_Sort" ) )
		{
			// Cycles through the six modes, e.g. 5 becomes 0.
			m_nListType++;
			m_nListType = m_nListType % 6;

			// Each mode sorts its stat in descending order. Ties use m_nIndex, which still holds
			// the previous display order, so equal rows keep their relative order.
			switch( (UIStatusUtil.ESTATUS_SORTTYPE)m_nListType )
			{
			case UIStatusUtil.ESTATUS_SORTTYPE.eSORT_LIFE:
				m_lcStoreDataList.Sort( new MultiKeyComp<SkillItemData>( new Comparison< SkillItemData >[] 
				{
					(a,b) => -(a.m_cSkillItemData.m_cSkillItemUsrd.life - b.m_cSkillItemData.m_cSkillItemUsrd.life),
					(a,b) => a.m_nIndex - b.m_nIndex
				} ) );

				m_cSortLabel.text = GameText.GetInstance().GetText( EGAMETEXT.SORT_LIFE );
			break;
			case UIStatusUtil.ESTATUS_SORTTYPE.eSORT_ATTACK:
				m_lcStoreDataList.Sort( new MultiKeyComp<SkillItemData>( new Comparison< SkillItemData >[] 
				{
					(a,b) => -(a.m_cSkillItemData.m_cSkillItemUsrd.attack - b.m_cSkillItemData.m_cSkillItemUsrd.attack),
					(a,b) => a.m_nIndex - b.m_nIndex
				} ) );
				
				m_cSortLabel.text = GameText.GetInstance().GetText( EGAMETEXT.SORT_ATTACK );
			break;
			case UIStatusUtil.ESTATUS_SORTTYPE.eSORT_DEFENSE:
				m_lcStoreDataList.Sort( new MultiKeyComp<SkillItemData>( new Comparison< SkillItemData >[] 
				{
					(a,b) => -(a.m_cSkillItemData.m_cSkillItemUsrd.defense - b.m_cSkillItemData.m_cSkillItemUsrd.defense),
					(a,b) => a.m_nIndex - b.m_nIndex
				} ) );
				
				m_cSortLabel.text = GameText.GetInstance().GetText( EGAMETEXT.SORT_GUARD );
			break;
			case UIStatusUtil.ESTATUS_SORTTYPE.eSORT_CRITICAL:
				m_lcStoreDataList.Sort( new MultiKeyComp<SkillItemData>( new Comparison< SkillItemData >[] 
				{
					(a,b) => -(a.m_cSkillItemData.m_cSkillItemUsrd.critical - b.m_cSkillItemData.m_cSkillItemUsrd.critical),
					(a,b) => a.m_nIndex - b.m_nIndex
				} ) );
				
				m_cSortLabel.text = GameText.GetInstance().GetText( EGAMETEXT.SORT_CRITICAL );
			break;
			case UIStatusUtil.ESTATUS_SORTTYPE.eSORT_SKILL:
				m_lcStoreDataList.Sort( new MultiKeyComp<SkillItemData>( new Comparison< SkillItemData >[] 
				{
					(a,b) => -(a.m_cSkillItemData.m_cSkillItemUsrd.skill - b.m_cSkillItemData.m_cSkillItemUsrd.skill),
					(a,b) => a.m_nIndex - b.m_nIndex
				} ) );
				
				m_cSortLabel.text = GameText.GetInstance().GetText( EGAMETEXT.SORT_SKILL );
			break;
			case UIStatusUtil.ESTATUS_SORTTYPE.eSORT_RATE:
				m_lcStoreDataList.Sort( new MultiKeyComp<SkillItemData>( new Comparison< SkillItemData >[] 
				{
					(a,b) => -(a.m_cSkillItemData.m_cSkillItemUsrd.rare - b.m_cSkillItemData.m_cSkillItemUsrd.rare),
					(a,b) => a.m_nIndex - b.m_nIndex
				} ) );

				m_cSortLabel.text = GameText.GetInstance().GetText( EGAMETEXT.SORT_RARITY );
			break;
			}
			// Renumbers before the redraw so that slots, names and m_nIndex agree again.
			for( int i = 0 ; i < m_lcStoreDataList.Count ; i++ )
			{
				m_lcStoreDataList[i].m_nIndex = i;
			}
			RefreshStoreView();

			SoundManager.EasyPlaySE( SoundLabel.SE.SELECT02 );
		}
	}

	//	Callback
	private void ConnectServerDialogCallback( bool bRet )
	{
		if( bRet )
		{
			// The array is sized to the selection count and filled in list order with the IDs of
			// the selected rows; nAddCount keeps writes within the array.
			string[] strSellList = new string[ m_nSellCount ];

			for( int i = 0 ; i < m_nSellCount ; i++ )
			{
				strSellList[i] = string.Empty;
			}

			int nAddCount = 0;
			for( int i = 0 ; i < m_lcStoreDataList.Count ; i++ )
			{
				if( m_lcStoreDataList[i].m_bSellSelect )
				{
					if( nAddCount < m_nSellCount )
					{
						strSellList[ nAddCount ] = m_lcStoreDataList[i].m_cSkillItemData.m_cSkillItemUsrd.ID;
						nAddCount++;
					}
				}
			}
			// The click lock stays on until CallBackSkillSell handles the server result.
			APIManager.GetInstance().SellSkillItem( new APIResultCallback( CallBackSkillSell ) , strSellList );
		}
		else
		{
			// Choosing No unlocks clicks and keeps the current selection.
			SetLockClick( false );
		}
	}
	private void CallBackSkillSell( APIResult ret )
	{
		//	ＵＩロックをやめる
		switch( ret.m_eClientResult )
		{
		// On success a result dialog is shown; its OK runs ErrorEndCallBack, which rebuilds the
		// rows and clears the selection.
		case EAPI_CL_RESULT.eOK :
		{
			//	リストの更新

			GameText cGameText = GameText.GetInstance();
			string strText		= cGameText.GetText(EGAMETEXT.SKILL_DIALOG_BUY2);
			
			UIDialogShow1(EGAMETEXT.DIALOG_CONFIRM_TITLE, strText, EGAMETEXT.OK , ErrorEndCallBack );
			
			SetLockClick( true );
		}
			break;
		// eREOPEN reopens this screen through the scene manager.
		case EAPI_CL_RESULT.eREOPEN :
		{
			//	再生成
			UISceneManager.UIChange( EUI_TYPE.eUISKILLSELL , true );
		}
			break;
		}
		// The lock is released here after every result except success, where the dialog callback
		// releases it.
		if( ret.m_eClientResult != EAPI_CL_RESULT.eOK )
		{
			SetLockClick( false );
		}
	}
	private void EndCallBack( bool bRet )
	{
		if( bRet )
		{
			StoreInit();
			RefreshStoreView();
		}

		SetLockClick( false );
	}
	/// <summary>
	/// Rebuilds and redraws the rows only when bRet is true, but releases the click lock in every
	/// case.
	/// </summary>
	private void ErrorEndCallBack( bool bRet )
	{
		if( bRet )
		{
			StoreInit();
			RefreshStoreView();
		}
		
		SetLockClick( false );
	}

	// Chara
	public void SetCharaData( CharaEntity cCharaEntity )
	{
	}

}
