/*
 * Drives the screen where skill items are placed into the equip slots of one character's skill
 * board, chosen by SkillPlateID. UIStart runs Init, InitStoreView, InitEquipItem and SetPlateData
 * in that order: free items become SkillItemData rows in m_lcStoreDataList, the board's current
 * items go to m_lnEquipList, and placements made here go to m_lnNewEquipList. The click handlers
 * move a selected row into a slot, write the preview onto m_cCharaData.m_cUISkillSet, and redraw
 * the slots, the store grid and the plate texts. OK checks the price and sends one item ID per
 * slot through APIManager. Update hides store icons outside the view and waits for the unlock
 * animation before going back to the detail screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Relies on SkillPlateID having been called before UIStart, because Init and every later step read
/// m_cCharaData and m_nTableID.
/// </summary>
public class UISkillEquip : UIPartsBase
{
	/// <summary>
	/// スキル板の解放ボーナスの番号（IsSkillOpen などの nOpenID）.
	/// </summary>
	private enum BONUS_INDEX
	{
		/// <summary>
		/// Values 0 to 2 are passed straight to IsSkillOpen, GetSkillOpenText and the related calls
		/// as the bonus number. eMAX (3) sizes m_bPreAbilityOpen and bounds every per-bonus loop,
		/// so m_cSkillCheckIcon and m_cSkillAnimObj need at least three entries.
		/// </summary>
		eCOMMON = 0,	// 共通アビリティ
		eATTACK,		// 解放条件1（攻撃）
		eDEFENSE,		// 解放条件2（防御）
		eMAX,
	}

	#region 変数
    /// <summary>
    /// Scroll offset in list space, recomputed each Update as -(scroll y - VIEW_START_Y). An icon's
    /// local y minus this value gives its position relative to the top of the view.
    /// </summary>
    private float m_fViewPosY;
    private float m_fViewActiveMinY;                                  // 描画を有効にする下端
    private float m_fViewActiveMaxY;                                  // 描画を有効にする上端
    [SerializeField]
    private UIScrollView m_cScrollView;

	[SerializeField]
	private UISprite[] m_cCheckIcon;

	[SerializeField]
	private UISprite[] m_cSkillCheckIcon;
	
	[SerializeField]
	private UILabel[] m_cOpenText;
	
	[SerializeField]
	private UILabel[] m_cOpenDenoText;
	
	[SerializeField]
	private UILabel[] m_cOpenMolText;

    [SerializeField]
    private UILabel m_cAbilityText;

	[SerializeField]
	private UILabel m_cRankText;
	
	[SerializeField]
	private UISprite m_cRankBorad;
	
	[SerializeField]
	private GameObject m_cBaseObject;
	
	[SerializeField]
	private GameObject m_cListObject;
	
	/// <summary>
	/// Number of equip slots. It sizes the slot view list, the board reset loops and the item ID
	/// array sent on confirm, and the panel must have children SkillItem00 upward for each slot.
	/// </summary>
	[SerializeField]
	private int m_cnSkillEquipCount = 5;

    /// <summary>
    /// Grid layout for cloned store icons: column spacing, row spacing and the number of columns
    /// that CreateIcon uses to place icons from m_cBaseObject's position.
    /// </summary>
    [SerializeField]
    private int m_nSKILLICONOFFSET_X = 101;

    [SerializeField]
    private int m_nSKILLICONOFFSET_Y = -119;

    [SerializeField]
    private int m_nSKILLLIST_WIDE = 5;

    /// <summary>
    /// Visibility window constants, read only by Update: icons whose y, relative to the view top,
    /// falls in [-(VIEW_SIZE_Y + VIEW_RANGE_Y), VIEW_RANGE_Y) stay active.
    /// </summary>
    private float VIEW_START_Y = 200;
    private float VIEW_SIZE_Y = 376;
    private float VIEW_RANGE_Y = 188;
	
	[SerializeField]
	private UILabel m_cSortLabel;
	
	[SerializeField]
	private UILabel m_cPriceLabel;
			
    /// <summary>
    /// Label colors for open and closed bonus texts in SetPlateData.
    /// </summary>
    [SerializeField]
    private Color           m_cActiveColor      = new Color();
	
    [SerializeField]
    private Color           m_cDeActiveColor    = new Color();

	/// <summary>
	/// One row of UI state per skill item, used for store rows and for board slots. m_nIndex is set
	/// to list order once in Init and is kept through later sorts, so CheckEquipItem and
	/// ReEquipData use it to match rows. m_nEquipIndex is the slot the row is placed in, or -1. The
	/// two-element arrays hold the value and icon type of the item's two attributes.
	/// </summary>
	public class SkillItemData
	{
		public SkillItemEntity m_cSkillItemData = null;
		public bool m_bEquip					= false;
		public bool m_bSelect					= false;
		/// <summary>
		/// True when the item's rare differs from the board rank, or while another row is selected.
		/// Such rows show the m_cCUnSelect overlay, and clicking one while nothing is selected
		/// plays the error sound.
		/// </summary>
		public bool m_bUnLock					= false;
		public int m_nRate						= -1;
		public int[] m_nAtrVal					= new int[2];
   		public int[] m_nAtrType					= new int[2];
		public int m_nIndex						= -1;
		public int m_nEquipIndex			    = -1;
	    public SkillItemData(){}
	}

	/// <summary>
	/// Current sort key as an index into ESTATUS_SORTTYPE. The sort button advances it in a cycle,
	/// and Init's life sort does not reset it.
	/// </summary>
	private int m_nListType						= 0;
	/// <summary>
	/// Total fee for the placements in m_lnNewEquipList. SetPlateData recomputes it and OnClick_OK
	/// compares it with the player's money.
	/// </summary>
	private int m_nPrice						= 0;
	
    /// <summary>
    /// Store icon views, indexed in parallel with m_lcStoreDataList: view i always shows data row
    /// i, so after a sort the same views are redrawn in the new order. The list only grows.
    /// </summary>
    private List<UISkillStore>               m_lcStoreViweList             = new List<UISkillStore>();
	private List<SkillItemData> m_lcStoreDataList								= new List<SkillItemData>(); 
	
	[SerializeField]
	private GameObject m_cEquipPanel			= null;
		
    /// <summary>
    /// Slot views built once from the panel's children. m_lnEquipList holds the items already on
    /// the board when the screen opened. m_lnNewEquipList holds store rows placed into slots during
    /// this visit, and SetEquipData rebuilds it from m_nEquipIndex.
    /// </summary>
    private List<UISkillStore>               m_lcEquipViweList             = new List<UISkillStore>();
	private List<SkillItemData> m_lnEquipList									= new List<SkillItemData>();
	private List<SkillItemData> m_lnNewEquipList								= new List<SkillItemData>();	
	/// <summary>
	/// Slot last tapped in OnClick_Category; ResetEquipItem sets it back to -1.
	/// </summary>
	private int m_nSelect						= -1;

	[SerializeField]
	private UILabel m_cSkillItemCount			= null;
	
	[SerializeField]
	private UILabel m_cStoreCount				= null;
    /// <summary>
    /// Open state of each bonus as of the last InitEquipItem or SetPlateData. SetPlateData compares
    /// against it to detect a bonus turning open, and the confirm callbacks use it to choose which
    /// unlock animations to play.
    /// </summary>
    private bool[]           m_bPreAbilityOpen = new bool[(int)BONUS_INDEX.eMAX];
    private int              m_nTableID = -1;
    private CharaEntity      m_cCharaData;
	private CharaEntitySkillSet m_cSkillPlate;

	[SerializeField]
	private GameObject[] m_cSkillAnimObj		= null;
	
	/// <summary>
	/// Set by DialogConnectingCallBack so that Update polls the unlock animations; cleared once one
	/// has ended.
	/// </summary>
	private bool m_bComplete					= false;
	
	/// <summary>
	/// Set when a placement succeeds; OnClick_OK offers confirmation only when it is true.
	/// </summary>
	private bool m_bChange						= false;
	
	/// <summary>
	/// Stops DialogFixEquipCallBack from sending the equip request twice until UIStart clears it.
	/// </summary>
	bool m_bConnect								= false;
	#endregion
	
	#region 初期化
    void Start()
    {
        // Registers with UISceneManager and starts closed; the screen is filled only when UIStart
        // runs.
        UISceneManager.AddUI( this, EUI_TYPE.eUISKILLEQUIP );
        m_eState = STATE.Close;
    }

	/// <summary>
	/// Builds store rows from the skill items whose m_bEquipSkillItem is false and whose charaID
	/// equals string.Empty, sorts them by life, renumbers m_nIndex, and creates the equip slot
	/// views on first use.
	/// </summary>
	private void Init()
	{
		// 値の初期化
		m_nSelect = -1;
		m_bChange = false;
		m_bComplete = false;
		
		// データの取得
		List<SkillItemEntity> cSkillList = GameParamUtil.GetUISkillItemEntityList();
		
 		// 持ってるスキルを格納・ＵＩ用クラス
		m_lcStoreDataList.Clear();
		
		// nIne counts accepted items, so m_nIndex follows source order before sorting and serves
		// as the tie-break of the first sort.
		int nIne = 0;
		for( int i = 0; i < cSkillList.Count; i++ )
		{
			// キャラ装備済みで無い
			if( !cSkillList[i].m_bEquipSkillItem && cSkillList[i].m_cSkillItemUsrd.charaID == string.Empty )
			{
			    SkillItemData lnSkillItem = new SkillItemData();
				lnSkillItem.m_cSkillItemData = cSkillList[i];
				lnSkillItem.m_bEquip = cSkillList[i].m_bEquipSkillItem;
				lnSkillItem.m_nRate = cSkillList[i].m_cSkillItemUsrd.rare;
				lnSkillItem.m_nIndex = nIne;
				lnSkillItem.m_nEquipIndex = -1;
				// Example: with board rank 3, a rare-3 item gets false (usable), and rare-2 or
				// rare-4 items get true (greyed out).
				lnSkillItem.m_bUnLock = lnSkillItem.m_nRate == m_cCharaData.m_cUISkillSet.GetSkillBordRank(m_nTableID)
					? false : true;
				lnSkillItem.m_bSelect = false;
				
				// 上方　攻撃・共通アビリティの値をすべて保存
				int[] nValue = UIStatusUtil.GetAttrType( cSkillList[i] );
				// GetAttrType gives two icon types. Each case copies the matching stat and records
				// its type, which CreateIcon uses for the icon sprite. A type that matches no case
				// leaves both entries at 0, and the display then hides that attribute because it
				// needs a value above 0.
				for( int j = 0; j < 2; j++ )
				{		
    				int nBonus = nValue[ j ];
					switch( (UIStatusUtil.ESTATUS_ICON_TYPE)nBonus )
    				{
					case UIStatusUtil.ESTATUS_ICON_TYPE.eICON_LIFE :
						
						lnSkillItem.m_nAtrVal[ j ] = cSkillList[i].m_cSkillItemUsrd.life;
						lnSkillItem.m_nAtrType[ j ] = (int)UIStatusUtil.ESTATUS_ICON_TYPE.eICON_LIFE;
						
						break;
						
					case UIStatusUtil.ESTATUS_ICON_TYPE.eICON_ATTACK :
						
						lnSkillItem.m_nAtrVal[ j ] = cSkillList[i].m_cSkillItemUsrd.attack;
						lnSkillItem.m_nAtrType[ j ] = (int)UIStatusUtil.ESTATUS_ICON_TYPE.eICON_ATTACK;
						
						break;
						
					case UIStatusUtil.ESTATUS_ICON_TYPE.eICON_DEFENSE :
						
						lnSkillItem.m_nAtrVal[ j ] = cSkillList[i].m_cSkillItemUsrd.defense;
						lnSkillItem.m_nAtrType[ j ] = (int)UIStatusUtil.ESTATUS_ICON_TYPE.eICON_DEFENSE;
						
						break;
						
					case UIStatusUtil.ESTATUS_ICON_TYPE.eICON_CRITICAL :
						
						lnSkillItem.m_nAtrVal[ j ] = cSkillList[i].m_cSkillItemUsrd.critical;
						lnSkillItem.m_nAtrType[ j ] = (int)UIStatusUtil.ESTATUS_ICON_TYPE.eICON_CRITICAL;
						
						break;
						
					case UIStatusUtil.ESTATUS_ICON_TYPE.eICON_SKILL :
						
						lnSkillItem.m_nAtrVal[ j ] = cSkillList[i].m_cSkillItemUsrd.skill;
						lnSkillItem.m_nAtrType[ j ] = (int)UIStatusUtil.ESTATUS_ICON_TYPE.eICON_SKILL;
						
						break;
					}
				}
				
				nIne++;
				m_lcStoreDataList.Add(lnSkillItem);
			}
		}
		
		// Sorts by life in descending order, with ties in original order. Example: lives 30 and 50
		// compare as -(30-50) = 20, so the row with 50 comes first.
		m_lcStoreDataList.Sort(new MultiKeyComp<SkillItemData>(
		      (lhs, rhs ) => -( lhs.m_cSkillItemData.m_cSkillItemUsrd.life - rhs.m_cSkillItemData.m_cSkillItemUsrd.life ),
		      (lhs, rhs) => lhs.m_nIndex - rhs.m_nIndex
		      ));
		
		m_cSortLabel.text = GameText.GetInstance().GetText( EGAMETEXT.SORT_LIFE );

		// うわぶれ防止
		for( int i = 0; i < m_lcStoreDataList.Count; i++ )
		{
			// After this single renumbering, m_nIndex equals list position. Later sorts keep these
			// numbers, so they act as a fixed identity and tie-break.
			m_lcStoreDataList[i].m_nIndex = i;
		}

		// 装備枠の生成
		if( m_lcEquipViweList.Count == 0 )
		{
			for( int i = 0; i < m_cnSkillEquipCount; i++ )
			{
				// Looks up the children as SkillItem00, SkillItem01 and so on under m_cEquipPanel.
				string cName = "SkillItem" + i.ToString("00");
				Transform lnObj = m_cEquipPanel.transform.FindChild( cName );
				
				UISkillStore cViweSkilneItem = new UISkillStore();
				cViweSkilneItem.CreateObject( lnObj );
				lnObj.gameObject.SetActive( true );
				cViweSkilneItem.SetSkillItemEnable(false);
				cViweSkilneItem.m_cCSelectIcon.enabled = false;
				
				m_lcEquipViweList.Add( cViweSkilneItem );
			}
		}
		
		m_cSkillItemCount.text = m_lcStoreDataList.Count.ToString();
		
		m_cStoreCount.text = 30.ToString();
	}
	
	/// <summary>
	/// Reads each board slot from the character's skill set. An occupied slot becomes an
	/// m_lnEquipList row with m_nEquipIndex set to the slot and is drawn with its rarity, icon, mix
	/// mark and two attributes; an empty slot is hidden. Must run after Init, which creates
	/// m_lcEquipViweList.
	/// </summary>
	private void InitEquipItem()
	{
		m_lnEquipList.Clear();
		m_lnNewEquipList.Clear();
		
		// 装備済みのリスト
		for( int i = 0; i < m_cnSkillEquipCount; i++ )
		{	
			SkillItemEntity cItem = m_cCharaData.m_cUISkillSet.GetSkillItem( m_nTableID, i );
			if( cItem != null )
			{
				SkillItemData lnData = new SkillItemData();
				lnData.m_bEquip = true;
				lnData.m_cSkillItemData = cItem;
				lnData.m_nRate = cItem.m_cSkillItemUsrd.rare;
				lnData.m_nEquipIndex = i;
				
				// 装備枠
				m_lcEquipViweList[i].SetSkillItemEnable( true );
				m_lcEquipViweList[i].m_cSkillItem.spriteName = 
					"ui_status_skill_" + (cItem.m_cSkillItemUsrd.rare).ToString("00");
				
				m_lcEquipViweList[i].m_cSushiIcon.spriteName
					= UIStatusUtil.GetSushiIconName( cItem );
					
				m_lcEquipViweList[i].m_cCNewEquip.enabled = false;
				m_lcEquipViweList[i].m_cCSelectIcon.enabled = false;
				m_lcEquipViweList[i].m_cMixIcon.enabled = cItem.m_cSkillItemUsrd.mixCount > 0;
				
				int[] nValue = UIStatusUtil.GetAttrType( cItem );
				for( int j = 0; j < 2; j++ )
				{
					switch( (UIStatusUtil.ESTATUS_ICON_TYPE)nValue[ j ] )
					{
					case UIStatusUtil.ESTATUS_ICON_TYPE.eICON_LIFE:
						
						lnData.m_nAtrVal[ j ] = cItem.m_cSkillItemUsrd.life;
						m_lcEquipViweList[i].m_cAtrLabel[ j ].text = cItem.m_cSkillItemUsrd.life.ToString();
						
						break;
						
					case UIStatusUtil.ESTATUS_ICON_TYPE.eICON_ATTACK:
						
						lnData.m_nAtrVal[ j ] = cItem.m_cSkillItemUsrd.attack;
						m_lcEquipViweList[i].m_cAtrLabel[ j ].text = cItem.m_cSkillItemUsrd.attack.ToString();
	
						break;
						
					case UIStatusUtil.ESTATUS_ICON_TYPE.eICON_DEFENSE:

						lnData.m_nAtrVal[ j ] = cItem.m_cSkillItemUsrd.defense;
						m_lcEquipViweList[i].m_cAtrLabel[ j ].text = cItem.m_cSkillItemUsrd.defense.ToString();
						
						break;
						
					case UIStatusUtil.ESTATUS_ICON_TYPE.eICON_CRITICAL:
						
						lnData.m_nAtrVal[ j ] = cItem.m_cSkillItemUsrd.critical;
						m_lcEquipViweList[i].m_cAtrLabel[ j ].text = cItem.m_cSkillItemUsrd.critical.ToString();
						
						break;
						
					case UIStatusUtil.ESTATUS_ICON_TYPE.eICON_SKILL:

						lnData.m_nAtrVal[ j ] = cItem.m_cSkillItemUsrd.skill;
						m_lcEquipViweList[i].m_cAtrLabel[ j ].text = cItem.m_cSkillItemUsrd.skill.ToString();
			
						break;
					}
					
					// For board items, a label is shown whenever the attribute type is 0 or above,
					// regardless of its value.
					m_lcEquipViweList[i].m_cCAtrIcon[ j ].spriteName = "ui_status_skill_icon_" + nValue[ j ].ToString("00");
					m_lcEquipViweList[i].m_cAtrLabel[j].enabled = nValue[ j ] >= 0;
				}
			
				m_lnEquipList.Add( lnData );
			}
			else
			{
				m_lcEquipViweList[i].SetSkillItemEnable( false );
				m_lcEquipViweList[i].m_cCNewEquip.enabled = false;
				m_lcEquipViweList[i].m_cCSelectIcon.enabled = false;
				m_lcEquipViweList[i].m_cMixIcon.enabled = false;
			}
		}
		
		// どのアビリティアビリティが開いているか保存
		for( int i=0;i<(int)BONUS_INDEX.eMAX;i++ ){
			
			// Snapshot of which bonuses are open before any change on this screen; SetPlateData
			// compares the current state against it.
			m_bPreAbilityOpen[ i ] = m_cCharaData.m_cUISkillSet.IsSkillOpen( m_nTableID, i );
		}
	}
	
	/// <summary>
	/// Redraws the plate: rank sprite and text, check marks and sound for bonuses that just opened,
	/// filled-slot count, attack and defense unlock progress, colors and price. It reads
	/// m_cCharaData.m_cUISkillSet, which SetEquipData and ReEquipData rewrite with the preview, so
	/// it is called again after each change.
	/// </summary>
	private void SetPlateData()
	{
		int nRank = m_cCharaData.m_cUISkillSet.GetSkillBordRank( m_nTableID );
		
		// 板のランク
		m_cRankBorad.spriteName = "ui_status_sushigeta_" + string.Format( "{0:00}", nRank  );
		
		// ランク表示
		GameText lnText = GameText.GetInstance();
		if( lnText != null ){
			m_cRankText.text = lnText.GetText( EGAMETEXT.STATUS_SKILLLANK ) +
				nRank.ToString();
		}
		// 解放条件テキスト
		bool bSkillOpen1 = m_cCharaData.m_cUISkillSet.IsSkillOpen( m_nTableID, 0 );
		bool bSkillOpen2 = m_cCharaData.m_cUISkillSet.IsSkillOpen( m_nTableID, 1 );
		bool bSkillOpen3 = m_cCharaData.m_cUISkillSet.IsSkillOpen( m_nTableID, 2 );
		bool bOpenFlag = false;

	 //UISPriteのチェックマーク
		for( int i = 0; i < (int)BONUS_INDEX.eMAX; i++ ){
			
			m_cSkillCheckIcon[ i ].enabled = 
				m_cCharaData.m_cUISkillSet.IsSkillOpen( m_nTableID, i );
			
			// A bonus whose open state changed is stored back. If any bonus changed to open,
			// POWERUP_MAX02 plays once after the loop, even when several opened.
			if( m_bPreAbilityOpen[ i ] !=
				m_cCharaData.m_cUISkillSet.IsSkillOpen( m_nTableID, i ) ){
				
				m_bPreAbilityOpen[ i ] =
					m_cCharaData.m_cUISkillSet.IsSkillOpen( m_nTableID, i );
				if( m_cCharaData.m_cUISkillSet.IsSkillOpen( m_nTableID, i ) ) {
					bOpenFlag = true;
				}
			}
		}
		if( bOpenFlag ) {
		SoundManager.EasyPlaySE( SoundLabel.SE.POWERUP_MAX02, null, false );
		}
		
		//「板で設置された」カウント用変数
		int nCount = 0;
		// nCount is the number of existing board items plus new placements in slots that had no
		// existing item. Example: existing items in slots 0 and 1 and new ones in slots 1 and 3
		// give 2 + 2 - 1 = 3.
		for( int i = 0; i < m_lnEquipList.Count; i++ ){
			nCount++;
		}
		
		for( int i = 0; i < m_lnNewEquipList.Count; i++ ){
			
			nCount++;
			
			for( int j = 0; j < m_lnEquipList.Count; j++ ){
				int nBordIndex = m_lnEquipList[ j ].m_nEquipIndex;
				if( m_lnNewEquipList[ i ].m_nEquipIndex == nBordIndex ){
					nCount--;
				}
			}
		}
		
        //アビリティ名(「防御増加」みたいなやつ)
        m_cAbilityText.text = m_cCharaData.m_cUISkillSet.GetSkillOpenText(m_nTableID, (int)BONUS_INDEX.eCOMMON)
               + "⇒" + m_cCharaData.m_cUISkillSet.GetSkillGrowText(m_nTableID, (int)BONUS_INDEX.eCOMMON);
		
		// Common bonus progress is filled slots over total slots, e.g. 3 / 5.
		m_cOpenDenoText[ (int)BONUS_INDEX.eCOMMON ].text = m_cnSkillEquipCount.ToString();
		m_cOpenMolText[ (int)BONUS_INDEX.eCOMMON ].text = nCount.ToString();

		//必要な分と、装備品の数を格納
		int[] nValue = m_cCharaData.m_cUISkillSet.GetSkillOpenRate( m_nTableID, (int)BONUS_INDEX.eATTACK );						
		string cText = m_cCharaData.m_cUISkillSet.GetSkillOpenText( m_nTableID, (int)BONUS_INDEX.eATTACK );
		
        //導いた値を元に、UILabelにテキストを格納
		m_cOpenText[0].text = cText + "⇒" + m_cCharaData.m_cUISkillSet.GetSkillGrowText( m_nTableID, (int)BONUS_INDEX.eATTACK);//解放ステータス;
		m_cOpenDenoText[ 1 ].text = nValue[ 1 ].ToString();//必要な分
		m_cOpenMolText[ 1 ].text = nValue[ 0 ].ToString();//装備の数
		
        //UISPriteの変数を替える処理
		m_cCheckIcon[ 1 ].spriteName = "ui_status_skill_icon_" + StringToType( cText ).ToString("00");
		
		nValue = m_cCharaData.m_cUISkillSet.GetSkillOpenRate( m_nTableID, (int)BONUS_INDEX.eDEFENSE );
		cText = m_cCharaData.m_cUISkillSet.GetSkillOpenText( m_nTableID, (int)BONUS_INDEX.eDEFENSE );
		
		m_cOpenText[ 1 ].text = cText + "⇒" + m_cCharaData.m_cUISkillSet.GetSkillGrowText( m_nTableID, (int)BONUS_INDEX.eDEFENSE );
		m_cOpenDenoText[ 2 ].text = nValue[ 1 ].ToString();
		m_cOpenMolText[ 2 ].text = nValue[ 0 ].ToString();

		m_cCheckIcon[ 2 ].spriteName = "ui_status_skill_icon_" + StringToType( cText ).ToString("00");
		
		// 色
		m_cAbilityText.color = ( bSkillOpen1 ? m_cActiveColor : m_cDeActiveColor );
		m_cOpenText[ 0 ].color = ( bSkillOpen2 ? m_cActiveColor : m_cDeActiveColor );
		m_cOpenText[ 1 ].color = ( bSkillOpen3 ? m_cActiveColor : m_cDeActiveColor );

		// 料金の変更
		m_nPrice = 0;
		// Each new placement adds the board's per-item fee, so three placements at fee F cost 3F.
		// Items already on the board add nothing.
		for( int i = 0; i < m_lnNewEquipList.Count; i++ ) {
			m_nPrice += m_cCharaData.m_cUISkillSet.GetEquipSkillItemMoney( m_nTableID );
		}
		
		m_cPriceLabel.text = m_nPrice.ToString();
	}

    /// <summary>
    /// Maps a condition text to an icon type by checking fixed keywords in a fixed order. The first
    /// keyword found wins, so a text with two keywords gets the type of the one checked first, and
    /// -1 means no keyword matched.
    /// </summary>
    private int StringToType(string sSentence)
    {
        if (sSentence.Contains("体力")) return (int)UIStatusUtil.ESTATUS_ICON_TYPE.eICON_LIFE;
        if (sSentence.Contains("攻撃")) return (int)UIStatusUtil.ESTATUS_ICON_TYPE.eICON_ATTACK;
        if (sSentence.Contains("防御")) return (int)UIStatusUtil.ESTATUS_ICON_TYPE.eICON_DEFENSE;
        if (sSentence.Contains("スキル")) return (int)UIStatusUtil.ESTATUS_ICON_TYPE.eICON_SKILL;
        if (sSentence.Contains("クリティカル")) return (int)UIStatusUtil.ESTATUS_ICON_TYPE.eICON_CRITICAL;
        return -1;
    }

	/// <summary>
	/// Redraws all slots from the lists rather than from the board. Every slot is hidden first,
	/// then existing items are drawn, then new placements are drawn on top with the NEW marker.
	/// Because the new pass runs last, a slot in both lists shows the new item, and a slot whose
	/// new item was removed shows the existing one again.
	/// </summary>
	private void ResetEquipItem()
	{
		// 装備枠表示を有効化
		for( int i = 0; i < m_cnSkillEquipCount; i++ )
		{
			m_lcEquipViweList[i].SetSkillItemEnable( false );
			m_lcEquipViweList[i].m_cCNewEquip.enabled = false;
			m_lcEquipViweList[i].m_cMixIcon.enabled = false;
		}
		
		// どのインデックスの枠に入っているかを確認
		for( int i = 0; i < m_lnEquipList.Count; i++ )
		{
			int nEquipIndex = m_lnEquipList[i].m_nEquipIndex;
			
			m_lcEquipViweList[nEquipIndex].SetSkillItemEnable( true );
			m_lcEquipViweList[nEquipIndex].m_cSkillItem.spriteName
					= "ui_status_skill_" + (m_lnEquipList[i].m_nRate).ToString("00");

			m_lcEquipViweList[nEquipIndex].m_cSushiIcon.spriteName
				= UIStatusUtil.GetSushiIconName( m_lnEquipList[i].m_cSkillItemData );
			
			m_lcEquipViweList[nEquipIndex].m_cMixIcon.enabled
				= m_lnEquipList[i].m_cSkillItemData.m_cSkillItemUsrd.mixCount > 0;
			
			int[] nValue = UIStatusUtil.GetAttrType( m_lnEquipList[i].m_cSkillItemData );
			
			// 上方の文字など
			for( int j = 0; j < 2; j++ )
			{
				m_lcEquipViweList[nEquipIndex].m_cAtrLabel[ j ].text
					= m_lnEquipList[i].m_nAtrVal[ j ].ToString();
				
				m_lcEquipViweList[nEquipIndex].m_cCAtrIcon[ j ].spriteName
					= "ui_status_skill_icon_" + nValue[ j ].ToString("00");
				
				m_lcEquipViweList[nEquipIndex].m_cAtrLabel[j].enabled = nValue[ j ] >= 0;
			}
		}
				
		// 次にセットされる予定のリスト
		for( int i = 0; i < m_lnNewEquipList.Count; i++ )
		{
			int nEquipIndex = m_lnNewEquipList[i].m_nEquipIndex;
			
			m_lcEquipViweList[nEquipIndex].SetSkillItemEnable( true );
			m_lcEquipViweList[nEquipIndex].m_cSkillItem.spriteName
					= "ui_status_skill_" + (m_lnNewEquipList[i].m_nRate).ToString("00");
			
			m_lcEquipViweList[nEquipIndex].m_cSushiIcon.spriteName
				= UIStatusUtil.GetSushiIconName( m_lnNewEquipList[i].m_cSkillItemData );
			
			m_lcEquipViweList[nEquipIndex].m_cCNewEquip.enabled = true;
			m_lcEquipViweList[nEquipIndex].m_cCSelectIcon.enabled = false;
			m_lcEquipViweList[nEquipIndex].m_cMixIcon.enabled
				= m_lnNewEquipList[i].m_cSkillItemData.m_cSkillItemUsrd.mixCount > 0;
			
			int[] nValue = UIStatusUtil.GetAttrType( m_lnNewEquipList[i].m_cSkillItemData );
			
			for( int j = 0; j < 2; j++ )
			{
				m_lcEquipViweList[nEquipIndex].m_cAtrLabel[ j ].text
					= m_lnNewEquipList[i].m_nAtrVal[ j ].ToString();
				// For new placements, a label is shown only when its value is above 0.
				m_lcEquipViweList[nEquipIndex].m_cAtrLabel[j].enabled = m_lnNewEquipList[i].m_nAtrVal[ j ] > 0;

				m_lcEquipViweList[nEquipIndex].m_cCAtrIcon[ j ].spriteName
					= "ui_status_skill_icon_" + nValue[ j ].ToString("00");
				
			}
		}
		
		m_nSelect = -1;
	}
	
	/// <summary>
	/// Hides every view. If there are more rows than views, it adds views and builds or redraws
	/// each icon through CreateIcon; otherwise RefreshStoreView redraws the existing views. With no
	/// rows, m_cBaseObject is deactivated and RefreshStoreView only hides everything.
	/// </summary>
	private void InitStoreView()
	{
		bool bInitFlag = (m_lcStoreDataList.Count > 0 ); 
		
		m_cBaseObject.SetActive( bInitFlag );
		
		if( bInitFlag )
		{	
			// 今あるのを全部無効に
			for( int i = 0; i < m_lcStoreViweList.Count; i++ )
			{
				m_lcStoreViweList[i].m_cTrans.gameObject.SetActive( false );
			}				
			
			// 数が増えていたら追加して生成
			if( m_lcStoreDataList.Count > m_lcStoreViweList.Count )
			{
				for( int i = m_lcStoreViweList.Count; i < m_lcStoreDataList.Count; i++ )
				{
                    UISkillStore cViweSkilneItem = new UISkillStore();
					
                    m_lcStoreViweList.Add( cViweSkilneItem );
				}
		
				// 初回と最後はすぐに作る処理
				CreateIcon( 0 );
				CreateIcon( m_lcStoreDataList.Count - 1 );
				for( int i = 0; i < m_lcStoreDataList.Count; i++ ){
					
					CreateIcon( i );
				}
			}
			else
			{
				// 反映処理
				RefreshStoreView();
			}
		}
		else
		{
			// 反映処理
			RefreshStoreView();
		}
	}
	
	/// <summary>
	/// Index 0 binds to the existing Button_Skill_Select0000 child of m_cListObject. Other indices
	/// clone m_cBaseObject under the same parent and place it on the grid. Example: index 7, with
	/// width 5 and offsets 101/-119, is column 2, row 1, so it sits at base x + 202 and base y -
	/// 119. The view is then drawn from data row nIndex.
	/// </summary>
	private void CreateIcon( int nIndex )
	{
		// この配列が見えるかも、と見せかけゆさぶることで読み込みを行う。
		GameObject cObj = null;
	
		// 初回のみ作る
		if( m_lcStoreViweList[nIndex].m_cTrans == null )
		{
			if( nIndex == 0 )
			{
				string cName = "Button_Skill_Select" + nIndex.ToString("0000");
				Transform cChildtrans = m_cListObject.transform.FindChild(cName);

				m_lcStoreViweList[nIndex].CreateObject( cChildtrans );				
			}
			else
			{
				// つくる
				cObj = UnityEngine.Object.Instantiate(m_cBaseObject) as GameObject;
				cObj.transform.parent = m_cBaseObject.transform.parent;
				cObj.transform.localScale = GlobalParam.vOne;
				cObj.transform.localPosition = new Vector3(
					m_cBaseObject.transform.localPosition.x + ( m_nSKILLICONOFFSET_X * ( nIndex % m_nSKILLLIST_WIDE ) ),
					m_cBaseObject.transform.localPosition.y + ( m_nSKILLICONOFFSET_Y * ( nIndex / m_nSKILLLIST_WIDE ) ),
					0 );
				cObj.name = "Button_Skill_Select" + nIndex.ToString("0000");
				cObj.SetActive( true );
				
				m_lcStoreViweList[nIndex].CreateObject( cObj.transform );
			}
		}
		
		// 表示
		m_lcStoreViweList[nIndex].m_cSkillItem.spriteName = 
			"ui_status_skill_" + (m_lcStoreDataList[nIndex].m_nRate).ToString("00");
		
		m_lcStoreViweList[nIndex].m_cSushiIcon.spriteName
			= UIStatusUtil.GetSushiIconName( m_lcStoreDataList[nIndex].m_cSkillItemData );
		m_lcStoreViweList[nIndex].m_cSkillItem.enabled		= true;
		m_lcStoreViweList[nIndex].m_cSushiIcon.enabled		= true;
		// Check mark when the row sits in a slot; the greyed overlay follows m_bUnLock and the
		// cursor follows m_bSelect.
		m_lcStoreViweList[nIndex].m_cCheck.enabled			= m_lcStoreDataList[nIndex].m_nEquipIndex > -1;
		m_lcStoreViweList[nIndex].m_cCUnSelect.enabled		= m_lcStoreDataList[nIndex].m_bUnLock;
		m_lcStoreViweList[nIndex].m_cCSelectIcon.enabled	= m_lcStoreDataList[nIndex].m_bSelect;
		m_lcStoreViweList[nIndex].m_cMixIcon.enabled
		            = m_lcStoreDataList[nIndex].m_cSkillItemData.m_cSkillItemUsrd.mixCount > 0;
		
		for( int i = 0; i < 2; i++ )
		{
			m_lcStoreViweList[nIndex].m_cAtrLabel[i].text
				= m_lcStoreDataList[nIndex].m_nAtrVal[i].ToString();
			m_lcStoreViweList[nIndex].m_cCAtrIcon[i].spriteName
				= "ui_status_skill_icon_" + (m_lcStoreDataList[nIndex].m_nAtrType[i]).ToString("00"); 

			m_lcStoreViweList[nIndex].m_cCAtrIcon[i].enabled
				= m_lcStoreDataList[nIndex].m_nAtrVal[i] > 0;
			m_lcStoreViweList[nIndex].m_cAtrLabel[i].enabled
			= m_lcStoreDataList[nIndex].m_nAtrVal[i] > 0;
		}
	}
	
	/// <summary>
	/// Redraws views 0 to Count-1 from the current row order; used after sorting and after
	/// placement. Needs m_lcStoreViweList to be at least as long as m_lcStoreDataList, which
	/// InitStoreView ensures. Only the first and last objects are activated here, and Update
	/// decides the others each frame.
	/// </summary>
	private void RefreshStoreView()
	{
		// 一旦全て非表示
		for( int i = 0; i < m_lcStoreViweList.Count; i++ )
		{
			m_lcStoreViweList[i].SetSkiilItemAllEnable( false );
			m_lcStoreViweList[i].m_cTrans.gameObject.SetActive( false );
		}
		
		if( m_lcStoreDataList.Count == 0 )
		{
			return;
		}
		
		m_lcStoreViweList[0].m_cTrans.gameObject.SetActive( true );

		// With a single row, the last index is 0, which is already active.
		if( m_lcStoreDataList.Count - 1 > 0 )
		{
			m_lcStoreViweList[m_lcStoreDataList.Count - 1].m_cTrans.gameObject.SetActive( true );
		}

		for( int i = 0; i < m_lcStoreDataList.Count; i++ )
		{
			// 表示
			m_lcStoreViweList[i].m_cSkillItem.spriteName = 
				"ui_status_skill_" + (m_lcStoreDataList[i].m_nRate).ToString("00");			

			m_lcStoreViweList[i].m_cSushiIcon.spriteName
				= UIStatusUtil.GetSushiIconName( m_lcStoreDataList[i].m_cSkillItemData );
			m_lcStoreViweList[i].m_cSkillItem.enabled = true;
			m_lcStoreViweList[i].m_cSushiIcon.enabled = true;
			m_lcStoreViweList[i].m_cSkillItemBG.enabled = true;
			m_lcStoreViweList[i].m_cCheck.enabled = m_lcStoreDataList[i].m_nEquipIndex > -1;
			m_lcStoreViweList[i].m_cCUnSelect.enabled = m_lcStoreDataList[i].m_bUnLock;
			m_lcStoreViweList[i].m_cCSelectIcon.enabled = m_lcStoreDataList[i].m_bSelect;
			m_lcStoreViweList[i].m_cMixIcon.enabled
				= m_lcStoreDataList[i].m_cSkillItemData.m_cSkillItemUsrd.mixCount > 0;
			
			
			for( int j = 0; j < 2; j++ )
			{
				m_lcStoreViweList[i].m_cAtrLabel[j].text
					= m_lcStoreDataList[i].m_nAtrVal[j].ToString();
				m_lcStoreViweList[i].m_cCAtrIcon[j].spriteName
					= "ui_status_skill_icon_" + (m_lcStoreDataList[i].m_nAtrType[j]).ToString("00");
				
				m_lcStoreViweList[i].m_cCAtrIcon[j].enabled
					= m_lcStoreDataList[i].m_nAtrVal[j] > 0;
				
				m_lcStoreViweList[i].m_cAtrLabel[j].enabled
					= m_lcStoreDataList[i].m_nAtrVal[j] > 0;
			}
		}
	}
	#endregion
	
	#region 更新
    void Update()
    {
		// 描画範囲計算
		m_fViewPosY = -( m_cScrollView.transform.localPosition.y - VIEW_START_Y );
        m_fViewActiveMaxY = VIEW_RANGE_Y;
        m_fViewActiveMinY = - VIEW_SIZE_Y - VIEW_RANGE_Y;
        // ストアアイテム
        for( int i = 0; i < m_lcStoreDataList.Count; i++ )
		{
			// カメラから見た オブジェクトの座標を算出
			float y = m_lcStoreViweList[i].m_cTrans.localPosition.y - m_fViewPosY;

			// The first and last icons are kept active whatever their position; the rest follow
			// the window. Index i of the view list must exist for every data row.
			bool bActiveFlag = false;
			
			// 最初のは見えるかも
			if( i == 0 )
			{
				bActiveFlag = true;
			}
			else if( i == m_lcStoreDataList.Count - 1 )
			{
				bActiveFlag = true;
			}
			else
			{	
				// 視界の範囲内にあったら見える
				if( m_fViewActiveMinY <= y && y < m_fViewActiveMaxY )
				{
					bActiveFlag = true;
				}
			}

			if( m_lcStoreViweList[i].m_cTrans != null )
			{
				// 描画の有効・無効を行う
				m_lcStoreViweList[i].m_cTrans.gameObject.SetActive( bActiveFlag );
			}
		}
		
		// スキルA攻略演出用Update
		if( m_bComplete ){
			
			bool bFlag = false;
			for( int i=0;i<(int)BONUS_INDEX.eMAX;i++ ){
				if( m_bPreAbilityOpen[ i ] == true ){
					if( EndAnimation( "UISkillEquip_SkillOpen", i ) ){
						m_bComplete = false;
						bFlag = true;
					}
				}
			}
			
			if( bFlag ){
				
				for( int i=0;i<(int)BONUS_INDEX.eMAX;i++ ){
					StopAnim( "UISkillEquip_SkillOpen", i );
				}
				SetLockClick( false );
				
				UISceneManager.UIChange( EUI_TYPE.eUISKILLDETAIL, true );
			}
		}
    }

    /// <summary>
    /// Returns false when the board rank is above the item's rate, or when the row, matched by
    /// m_nIndex, is already among the new placements. Example: rank 3 refuses a rate-2 item and
    /// accepts rate 3 or 4.
    /// </summary>
    private bool CheckEquipItem( SkillItemData cCheckData )
    {
		int nBordRank = m_cSkillPlate.GetSkillBordRank( m_nTableID );
		if( nBordRank > cCheckData.m_nRate )
		{
			return false;
		}
		
        for (int i = 0; i < m_lnNewEquipList.Count; i++)
        {
			if (m_lnNewEquipList[i].m_nIndex == cCheckData.m_nIndex)
			{
				return false;
			}
        }

        return true;
    }

	/// <summary>
	/// Places cAddData in slot nEquipIndex. Returns false when the slot cursor is off;
	/// OnClick_Select turns it on for every slot when a row is picked. If another store row already
	/// holds the slot, the two swap slot numbers. Example: row A in slot 2 and unplaced row B put
	/// into slot 2 leaves A at -1 and B at 2; if B had been in slot 4, A moves to 4.
	/// </summary>
	private bool SetEquipData( SkillItemData cAddData, int nEquipIndex ) 
	{
		// 付け替え対象の枠が何もない
		if( !m_lcEquipViweList[nEquipIndex].m_cCSelectIcon.enabled )
		{
			return false;
		}
		
		// 付け替えの場合は入れ替える
		bool bChange = false;
		for ( int i = 0; i < m_lcStoreDataList.Count; i++ )
		{
			if ( nEquipIndex == m_lcStoreDataList[i].m_nEquipIndex )
			{
				// 一方の枠に新しい値、もう一方に次の値も保存する方法に変更
				m_lcStoreDataList[i].m_nEquipIndex = cAddData.m_nEquipIndex;
				cAddData.m_nEquipIndex = nEquipIndex;
				
				bChange = true;
			}
		}
				
		if( !bChange )
		{
			cAddData.m_nEquipIndex = nEquipIndex;
		}
		
        //装備武具の更新情報をリストにまとめる        
        m_lnNewEquipList.Clear();
        // m_lnNewEquipList is rebuilt from m_nEquipIndex, so the swap above is picked up without a
        // separate removal.
        for (int i = 0; i < m_lcStoreDataList.Count; i++) {
            if (m_lcStoreDataList[i].m_nEquipIndex > -1) {
                m_lnNewEquipList.Add(m_lcStoreDataList[i]);
            }
        }

        //一旦武具(detail)をリセット
        for (int i = 0; i < m_cnSkillEquipCount; i++) {
            // The board preview is rewritten from scratch: all slots cleared, existing items
            // written, then new placements, so a new item overrides an existing one in the same
            // slot. ResetEquipItem and RefreshStoreView then redraw from the lists.
            m_cCharaData.m_cUISkillSet.SetSkillBord(m_nTableID, i, null);
        }
        //現在装備している武具(Preview)をセット
        for (int i = 0; i < m_lnEquipList.Count; i++) {
            m_cCharaData.m_cUISkillSet.SetSkillBord(m_nTableID, 
				m_lnEquipList[i].m_nEquipIndex, m_lnEquipList[i].m_cSkillItemData);
        }

        //現在装備している武具(detail)をセット
        for (int i = 0; i < m_lnNewEquipList.Count; i++) {
            m_cCharaData.m_cUISkillSet.SetSkillBord(m_nTableID,
				m_lnNewEquipList[i].m_nEquipIndex, m_lnNewEquipList[i].m_cSkillItemData);
        }
		
		ResetEquipItem();
		RefreshStoreView();

		return true;
	}
	
	/// <summary>
	/// Removes a new placement. It finds the store row with the same m_nIndex and clears its slot
	/// view using the slot index before resetting it to -1; from OnClick_Category the argument is
	/// that same row. It drops the row from m_lnNewEquipList and hides its check. The board is
	/// rebuilt as in SetEquipData, and ResetEquipItem redraws, so an existing item that was in that
	/// slot shows again.
	/// </summary>
	private void ReEquipData(SkillItemData nReEquipData)
	{
		for( int i = 0; i < m_lcStoreDataList.Count; i++ )
		{
			if( m_lcStoreDataList[ i ].m_nIndex == nReEquipData.m_nIndex )
			{
				m_lcEquipViweList[nReEquipData.m_nEquipIndex].m_cCNewEquip.enabled	= false;
				m_lcEquipViweList[nReEquipData.m_nEquipIndex].m_cCSelectIcon.enabled	= false;
				m_lcEquipViweList[nReEquipData.m_nEquipIndex].m_cMixIcon.enabled	= false;
				m_lcEquipViweList[nReEquipData.m_nEquipIndex].SetSkillItemEnable( false );
				
				m_lnNewEquipList.Remove( nReEquipData );
				
				m_lcStoreDataList[ i ].m_bEquip = false;
				m_lcStoreDataList[ i ].m_nEquipIndex = -1;
				m_lcStoreViweList[ i ].m_cCheck.enabled = false;
			}
		}

        //一旦武具(detail)をリセット
        for (int i = 0; i < m_cnSkillEquipCount; i++) {
            m_cCharaData.m_cUISkillSet.SetSkillBord(m_nTableID, i, null);
        }
        //現在装備している武具(Preview)をセット
        for (int i = 0; i < m_lnEquipList.Count; i++) {
            m_cCharaData.m_cUISkillSet.SetSkillBord(m_nTableID, 
				m_lnEquipList[i].m_nEquipIndex, m_lnEquipList[i].m_cSkillItemData);
        }

        //現在装備している武具(detail)をセット
        for (int i = 0; i < m_lnNewEquipList.Count; i++) {
            m_cCharaData.m_cUISkillSet.SetSkillBord(m_nTableID,
				m_lnNewEquipList[i].m_nEquipIndex, m_lnNewEquipList[i].m_cSkillItemData);
        }
		
		
		ResetEquipItem();
	}
	
    /// <summary>
    /// The order of the calls below matters. Init builds the rows and slot views, InitStoreView
    /// needs the rows, InitEquipItem needs the slot views and fills m_lnEquipList and
    /// m_bPreAbilityOpen, and SetPlateData reads both.
    /// </summary>
    public override void UIStart()
    {
        // 画面表示中以外なら開く。
        if (GetState() != UIPartsBase.STATE.Open)
        {
            //開く処理
            ChangeState(UIPartsBase.STATE.Open);
        }
		
        UISceneManager.UITitleChange( EGAMETEXT.STATUS_SKILLEQUIP );
		
		// Cleared so that a new confirmation on this visit can send again.
		m_bConnect = false;

		// 初期化
		Init();
		
		// 素材リスト初期化
		InitStoreView();

		// 現在の装備状態を取得
		InitEquipItem();
		
		// プレート表示
		SetPlateData();
		
		// イベントのここに起動通知を埋め込む
		OccurEventUtility.CheckStartEventSkillEquip();
    }

    /// <summary>
    /// Only moves the state to Close; no list or board data is reset here.
    /// </summary>
    public override void UIClose()
    {
        //強制終了用。　本来遷移等があるなら、他のパーツＵＩを表示するのはここ。
        if (GetState() != UIPartsBase.STATE.Close)
        {
            //閉じる処理
            ChangeState(UIPartsBase.STATE.Close);
        }
    }
	
	/// <summary>
	/// Plays the first animation state on m_cSkillAnimObj[nIndex] whose name contains sAnimaName,
	/// starting from the given time.
	/// </summary>
	void StartAnim( string sAnimaName, float time, int nIndex )
	{
		foreach (AnimationState i in m_cSkillAnimObj[ nIndex ].animation) {
			if (i.name.Contains (sAnimaName)) {
				i.time = time;
				m_cSkillAnimObj[ nIndex ].animation.Play (i.name);
				break;
			}
		}
	}

	//	アニメーションが終了しているかどうか
	bool EndAnimation( string sAnimaName, int nIndex )
	{
		// Returns true only when every matching state has time at least equal to its length; with
		// no matching state it also returns true.
		foreach ( AnimationState anima in m_cSkillAnimObj[ nIndex ].animation ) {
			if ( anima.name.Contains ( sAnimaName ) ){
				if( anima.length > anima.time ) {
					return false;		
				}	
			}
		}
		return true;
	}
	
	void StopAnim( string sAnimaName, int nIndex )
	{
		// Stops the first matching state only.
		foreach ( AnimationState anima in m_cSkillAnimObj[ nIndex ].animation ) {
			if ( anima.name.Contains ( sAnimaName ) ){
				m_cSkillAnimObj[ nIndex ].animation.Stop(anima.name);
				break;
			}
		}
	}
	#endregion
	
	#region コールバック
	/// <summary>
	/// nSelect is a store row index. Clicking a greyed row with nothing selected plays the error
	/// sound. Clicking a usable row selects it, turns on every slot cursor and greys out all other
	/// rows. Clicking a greyed row while a row is selected cancels the selection and restores each
	/// row's lock from its rare against the board rank.
	/// </summary>
	public override void OnClick_Select(GameObject obj, int nSelect) {

		// 未送信のものがなければ
		bool bSelectFlag = false;
		// bSelectFlag tells whether some row is already selected.
		for( int i = 0; i < m_lcStoreDataList.Count; i++ ){
			if( m_lcStoreDataList[ i ].m_bSelect ) {
				bSelectFlag = true;
			}	
		}
		
		// ロックがかかっているならば移動しないＳＥを再生
		if ( m_lcStoreDataList[ nSelect ].m_bUnLock && !bSelectFlag ) {
        	SoundManager.EasyPlaySE( SoundLabel.SE.ERROR01, null, false );
        	return;
		}

        if (!m_lcStoreDataList[nSelect].m_bUnLock)
        {
			// カーソルを有効にする
			m_lcStoreViweList[nSelect].m_cCSelectIcon.enabled	= true;
			m_lcStoreDataList[nSelect].m_bSelect = true;
			m_lcStoreDataList[nSelect].m_bUnLock = false;
			
			// 付け替え対象の枠のカーソルを有効にする
			for( int i = 0; i < m_lcEquipViweList.Count; i++ )
			{
				m_lcEquipViweList[i].m_cCSelectIcon.enabled = true;
			}
			
			// カーソルが付いていないのはできない表示にする
			for( int i = 0; i < m_lcStoreDataList.Count; i++ )
			{
				if( !m_lcStoreDataList[i].m_bSelect )
				{	
					m_lcStoreViweList[i].m_cCUnSelect.enabled = true;
					m_lcStoreDataList[i].m_bSelect = false;
					m_lcStoreDataList[i].m_bUnLock = true;
				}
			}
			
        	SoundManager.EasyPlaySE( SoundLabel.SE.SELECT02, null, false );
        }
        else
        {
			// 付け替え対象の枠のカーソルを無効にする
			for( int i = 0; i < m_lcEquipViweList.Count; i++ )
			{
				m_lcEquipViweList[i].m_cCSelectIcon.enabled = false;
			}
			
			// カーソルが付いていないのはロックを戻し、枠情報を表示する
			for( int i = 0; i < m_lcStoreDataList.Count; i++ )
			{
                m_lcStoreViweList[i].m_cCUnSelect.enabled = 
					m_lcStoreDataList[i].m_cSkillItemData.m_cSkillItemUsrd.rare == m_cCharaData.m_cUISkillSet.GetSkillBordRank(m_nTableID) ? false : true;
				
				// カーソルを無効にする
				m_lcStoreViweList[i].m_cCSelectIcon.enabled	= false;
				m_lcStoreDataList[i].m_bSelect = false;
				// Same rule as Init: a row is locked unless its rare equals the board rank.
				m_lcStoreDataList[i].m_bUnLock =
					m_lcStoreDataList[i].m_cSkillItemData.m_cSkillItemUsrd.rare == m_cCharaData.m_cUISkillSet.GetSkillBordRank(m_nTableID) ? false : true;
			}
			
        	SoundManager.EasyPlaySE( SoundLabel.SE.SELECT02, null, false );
        }
	}
	
	/// <summary>
	/// nSelect is a slot index. Tapping a slot that holds a new placement while no row is selected
	/// removes that placement. Otherwise the selected row is passed to SetEquipData for this slot,
	/// and on success all cursors are cleared and row locks restored. With nothing selected and no
	/// new placement there, only m_nSelect changes.
	/// </summary>
	public override void OnClick_Category(GameObject obj, int nSelect) {
		
		// 装備状態なら外す処理
		bool bEquipFlag = false;
		for( int i = 0; i < m_lnNewEquipList.Count; i++ ){
			if( m_lnNewEquipList[i].m_nEquipIndex == nSelect ){
				bEquipFlag = true;
			}
		}
		
		// 素材の一つが選択状態なら試供も外す処理
		for( int i = 0; i < m_lcStoreDataList.Count; i++ ){
			if( m_lcStoreDataList[ i ].m_bSelect ){
				bEquipFlag = false;
			}
		}
		
		if( bEquipFlag ){
			for( int i = 0; i < m_lcStoreDataList.Count; i++ ){
				if( m_lcStoreDataList[ i ].m_nEquipIndex == nSelect ){
					// 外す
					ReEquipData( m_lcStoreDataList[ i ] );
				}
			}
			
			// プレート表示更新
			SetPlateData();
		
        	SoundManager.EasyPlaySE( SoundLabel.SE.PANEL02, null, false );
			return;
		}
		
		m_nSelect = nSelect;
		
		bool bEquip = false;
		for( int i = 0; i < m_lcStoreDataList.Count; i++ )
		{
			if( m_lcStoreDataList[ i ].m_bSelect )
			{
				// つける
				bEquip = SetEquipData( m_lcStoreDataList[ i ], m_nSelect );
				if( bEquip )
				{
					m_lcStoreViweList[ i ].m_cCheck.enabled = true;
					
					// プレート表示更新
					SetPlateData();	
					
					// Marks the visit as changed so that OnClick_OK offers confirmation.
					m_bChange = true;
				}
			}
		}
		
		if( bEquip ) {
			// 付け替え対象の枠のカーソルを無効にする
			for( int i = 0; i < m_lcEquipViweList.Count; i++ )
			{
				m_lcEquipViweList[i].m_cCSelectIcon.enabled = false;
			}
			
			// カーソルが付いていないのはロックを戻す
			for( int i = 0; i < m_lcStoreDataList.Count; i++ )
			{								
                m_lcStoreViweList[i].m_cCUnSelect.enabled = 
					m_lcStoreDataList[i].m_cSkillItemData.m_cSkillItemUsrd.rare == m_cCharaData.m_cUISkillSet.GetSkillBordRank(m_nTableID) ? false : true;
				
				// カーソルを無効にする
				m_lcStoreViweList[i].m_cCSelectIcon.enabled	= false;
				m_lcStoreDataList[i].m_bSelect = false;
				m_lcStoreDataList[i].m_bUnLock =
					m_lcStoreDataList[i].m_cSkillItemData.m_cSkillItemUsrd.rare == m_cCharaData.m_cUISkillSet.GetSkillBordRank(m_nTableID) ? false : true;
			}
			
        	SoundManager.EasyPlaySE( SoundLabel.SE.PANEL02, null, false );
		}
	}
	
	/// <summary>
	/// The preview written by SetEquipData and ReEquipData is in m_cCharaData.m_cUISkillSet; this
	/// passes the character to ReturnEntitySkillSet before going back to the detail screen.
	/// </summary>
	public override void OnClick_Cancel(GameObject obj)
	{
		// キャンセル処理
       	GameParamUtil.ReturnEntitySkillSet( m_cCharaData );
		
		// 前の画面に帰る
       	UISceneManager.UIChange( EUI_TYPE.eUISKILLDETAIL, true );
		
        SoundManager.EasyPlaySE( SoundLabel.SE.CANCEL01, null, false );
	}
	
	/// <summary>
	/// Money is checked first: if it is below m_nPrice, a dialog shows the shortfall (price 500
	/// with 320 owned shows 180) and offers the shop. Otherwise confirmation needs m_bChange and at
	/// least one new placement, and anything else plays the error sound. With a dialog, clicks stay
	/// locked until its callback unlocks them.
	/// </summary>
	public override void OnClick_OK(GameObject obj)
	{
		// 作る
		if( GameParam.GetGameMoney() < m_nPrice )
		{
			UIDialogShow_NoGameMoney( m_nPrice - GameParam.GetGameMoney(), DialogWarningCallBack );
			SetLockClick( true );
			
			base.OnClick_OK(obj);
		}
		else if( m_bChange && m_lnNewEquipList.Count > 0 )
		{
			string cSentence = string.Empty;
			if( m_lcEquipViweList.Count == 0 ){
				cSentence = GameText.EasyGetText( EGAMETEXT.SKILL_DIALOG_RELEASE1 );
			} else {
				// 装備変更 or 解放
				bool bChange = false;
				// If any new placement uses a slot that already held an item, the replacement text
				// RELEASE2 is used, otherwise RELEASE1.
				for( int i = 0; i < m_lnNewEquipList.Count; i++ ){
					for( int j = 0; j < m_lnEquipList.Count; j++ ){
						if( m_lnNewEquipList[ i ].m_nEquipIndex == m_lnEquipList[ j ].m_nEquipIndex ){
							bChange = true;
						}
					}
				}
				
				if( bChange ){
					cSentence = GameText.EasyGetText( EGAMETEXT.SKILL_DIALOG_RELEASE2 );
				} else {
					cSentence = GameText.EasyGetText( EGAMETEXT.SKILL_DIALOG_RELEASE1 );
				}
			}
			
			// The <num> marker in the dialog text becomes the price.
			cSentence = cSentence.Replace("<num>", m_nPrice.ToString());
			
			UIDialogShow2( EGAMETEXT.DIALOG_CONFIRM_TITLE,
			cSentence,
			EGAMETEXT.YES, EGAMETEXT.NO, DialogFixEquipCallBack );
			SetLockClick( true );
			
			base.OnClick_OK(obj);
			
			
		}
		else
		{
			base.OnClick_OK(obj);
			
			SoundManager.EasyPlaySE( SoundLabel.SE.ERROR01, null, false );
		}
	}

	

	/// <summary>
	/// The sort button cycles through the ESTATUS_SORTTYPE keys modulo eSORT_MAX. It sorts rows by
	/// that stat in descending order, with m_nIndex ascending as tie-break, then redraws. m_nIndex
	/// is not renumbered here, so ties keep the order set in Init.
	/// </summary>
	public override void OnClick_Misc(GameObject obj)
	{
		// ソートを行う
		if( obj.name.Contains("Button_Sort") ){

			m_nListType++;
			m_nListType = m_nListType % (int)UIStatusUtil.ESTATUS_SORTTYPE.eSORT_MAX;
		
			switch( (UIStatusUtil.ESTATUS_SORTTYPE)m_nListType )
			{
				case UIStatusUtil.ESTATUS_SORTTYPE.eSORT_LIFE:
				
					m_lcStoreDataList.Sort(new MultiKeyComp<SkillItemData>(
					      (lhs, rhs ) => -( lhs.m_cSkillItemData.m_cSkillItemUsrd.life - rhs.m_cSkillItemData.m_cSkillItemUsrd.life ),
					      (lhs, rhs) => lhs.m_nIndex - rhs.m_nIndex
					      ));
					
					m_cSortLabel.text = GameText.GetInstance().GetText( EGAMETEXT.SORT_LIFE );
						
					break;
			
				case UIStatusUtil.ESTATUS_SORTTYPE.eSORT_ATTACK:

					m_lcStoreDataList.Sort(new MultiKeyComp<SkillItemData>(
					      (lhs, rhs ) => -( lhs.m_cSkillItemData.m_cSkillItemUsrd.attack - rhs.m_cSkillItemData.m_cSkillItemUsrd.attack ),
					      (lhs, rhs) => lhs.m_nIndex - rhs.m_nIndex
					      ));
					
					m_cSortLabel.text = GameText.GetInstance().GetText( EGAMETEXT.SORT_ATTACK );
					
					break;
					
				case UIStatusUtil.ESTATUS_SORTTYPE.eSORT_DEFENSE:
				
					m_lcStoreDataList.Sort(new MultiKeyComp<SkillItemData>(
					      (lhs, rhs ) => -( lhs.m_cSkillItemData.m_cSkillItemUsrd.defense - rhs.m_cSkillItemData.m_cSkillItemUsrd.defense ),
					      (lhs, rhs) => lhs.m_nIndex - rhs.m_nIndex
					      ));
					
					m_cSortLabel.text = GameText.GetInstance().GetText( EGAMETEXT.SORT_GUARD );
				
					break;
			
				case UIStatusUtil.ESTATUS_SORTTYPE.eSORT_CRITICAL:
				
					m_lcStoreDataList.Sort(new MultiKeyComp<SkillItemData>(
					      (lhs, rhs ) => -( lhs.m_cSkillItemData.m_cSkillItemUsrd.critical - rhs.m_cSkillItemData.m_cSkillItemUsrd.critical ),
					      (lhs, rhs) => lhs.m_nIndex - rhs.m_nIndex
					      ));
					
					m_cSortLabel.text = GameText.GetInstance().GetText( EGAMETEXT.SORT_CRITICAL );
				
					break;
				
				case UIStatusUtil.ESTATUS_SORTTYPE.eSORT_SKILL:
				
					m_lcStoreDataList.Sort(new MultiKeyComp<SkillItemData>(
					      (lhs, rhs ) => -( lhs.m_cSkillItemData.m_cSkillItemUsrd.skill - rhs.m_cSkillItemData.m_cSkillItemUsrd.skill ),
					      (lhs, rhs) => lhs.m_nIndex - rhs.m_nIndex
					      ));
					
					m_cSortLabel.text = GameText.GetInstance().GetText( EGAMETEXT.SORT_SKILL );
				
					break;
			
				case UIStatusUtil.ESTATUS_SORTTYPE.eSORT_RATE:
				
					m_lcStoreDataList.Sort(new MultiKeyComp<SkillItemData>(
					      (lhs, rhs ) => -( lhs.m_cSkillItemData.m_cSkillItemUsrd.rare - rhs.m_cSkillItemData.m_cSkillItemUsrd.rare ),
					      (lhs, rhs) => lhs.m_nIndex - rhs.m_nIndex
					      ));
					
					m_cSortLabel.text = GameText.GetInstance().GetText( EGAMETEXT.SORT_RARITY );
				
					break;
			}		
			
			RefreshStoreView();
			SoundManager.EasyPlaySE( SoundLabel.SE.SELECT02, null, false );
		}
	}
	
    /// <summary>
    /// Must be called before UIStart: it sets the board table ID and character that Init, the plate
    /// and every board write use.
    /// </summary>
    public void SkillPlateID( int nTableID, CharaEntity cChara )
    {
		m_nTableID = nTableID;
		m_cCharaData = cChara;
		m_cSkillPlate = cChara.m_cUISkillSet;
    }

	/// <summary>
	/// On yes, acts like cancel, then unlocks clicks; on no, nothing is done here.
	/// </summary>
	void DialogEndCallBack( bool bRet )
	{
		// 終了して終わる
		if( bRet ){
			// 変更がなくても終了
       		GameParamUtil.ReturnEntitySkillSet( m_cCharaData );					
        	UISceneManager.UIChange( EUI_TYPE.eUISKILLDETAIL, true );
			SetLockClick( false );
		}
	}

	/// <summary>
	/// On yes, and only once per visit because of m_bConnect, passes the character to
	/// FixEntitySkillSet and sends one item ID per slot. Empty slots get string.Empty, and new
	/// placements overwrite existing items in their slots. Example with 5 slots, existing X in slot
	/// 0 and new Y in slot 2: [X, empty, Y, empty, empty]. Clicks are unlocked in every case.
	/// </summary>
	private void DialogFixEquipCallBack( bool bRet )
	{
		if( bRet && !m_bConnect )
		{
			GameParamUtil.FixEntitySkillSet( m_cCharaData );
			
			m_bConnect = true;
		
			// 装備品
			string[] cItemIDList = new string[ m_cnSkillEquipCount ];
			for( int i = 0; i < m_cnSkillEquipCount; i++ )
			{
				cItemIDList[ i ] = string.Empty;
			}
			
			for( int i = 0; i < m_lnEquipList.Count; i++ )
			{
				int nId = m_lnEquipList[i].m_nEquipIndex;
				cItemIDList[ nId ] = m_lnEquipList[i].m_cSkillItemData.m_cSkillItemUsrd.ID;
			}
			for( int i = 0; i < m_lnNewEquipList.Count; i++ )
			{
				cItemIDList[ m_lnNewEquipList[i].m_nEquipIndex ] = m_lnNewEquipList[i].m_cSkillItemData.m_cSkillItemUsrd.ID;
			}
			
			APIManager cApi = APIManager.GetInstance();
			cApi.EquipSkillItem( DialogConnectingCallBack, m_cCharaData.m_cCharaUsrd.ID, cItemIDList, m_nTableID );
		}
		
		SetLockClick( false );
	}

    /// <summary>
    /// On yes, switches to the shop and updates the title and footer; clicks are unlocked either
    /// way.
    /// </summary>
    void DialogWarningCallBack( bool bRet )
    {
		// はいを選択したら、ショップ画面へ
		if( bRet )
		{
			UISceneManager.UIChange( EUI_TYPE.eUISHOP, true );
			UISceneManager.UITitleChange( EGAMETEXT.UI_SHOP_TOP );
			
			// フッター更新
			UIMenuTop cMenu = UISceneManager.GetUIBase(EUI_TYPE.eUIMENUTOP) as UIMenuTop;
			if( cMenu != null )
			{
                cMenu.ShowShopSprite();
			}
		}
		
		SetLockClick( false );
    }
	
	/// <summary>
	/// Starts the unlock animation from time 0 for each bonus flagged in m_bPreAbilityOpen and
	/// plays POWERUP02 once if any are flagged. m_bComplete hands over to Update, which returns to
	/// the detail screen when an animation ends; with no bonus flagged, the screen returns right
	/// away.
	/// </summary>
	void DialogConnectingCallBack( APIResult cRet )
	{
		// アビリティAを出す処理
		for( int i=0;i<(int)BONUS_INDEX.eMAX;i++ ){
			if( m_bPreAbilityOpen[ i ] == true ){
				StartAnim( "UISkillEquip_SkillOpen", 0, i );
			}
		}
		
		// 演出
		for( int i=0;i<(int)BONUS_INDEX.eMAX;i++ ){
			if( m_bPreAbilityOpen[ i ] == true ){
				SoundManager.EasyPlaySE( SoundLabel.SE.POWERUP02, null, false );
				break;
			}
		}
		
			
		
		// やり終わったら終了
		m_bComplete = true;
		bool bFlag = true;
		for( int i=0;i<(int)BONUS_INDEX.eMAX;i++ ){
			if( m_bPreAbilityOpen[ i ] == true ){
				bFlag = false;
			}
		}
		
		if( bFlag ){
			// ▼プレビューを見せて装備詳細に戻る
			UISceneManager.UIChange( EUI_TYPE.eUISKILLDETAIL, true );
		}
	}
	#endregion
}
