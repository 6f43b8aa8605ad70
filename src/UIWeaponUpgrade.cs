/*
 * Runs the weapon orb upgrade screen. It lists the player's unequipped orbs, lets the player pick
 * a base orb and then one material orb, previews the mixed result and its price, and after
 * confirmation sends the mix to the server and plays an effect. UIStart builds the screen through
 * StoreInit, StrengthPlateInit and ResetResult, and SetUpgradeWeaponBall later indexes the store,
 * slot and result views those calls create. m_nUpgradeStep is both the index of the slot the next
 * pick fills and the screen phase; at eUpgradeResult every click handler returns early until
 * Update sees the effect end. Store data and view lists are kept parallel by index, and clicks
 * stay locked from each confirm dialog until its callback releases them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


//=============================================================================
/**
 *	@file	UIWeaponUpgrade.cs
 *	@brief	武器強化UI
 *	@data	2013.01.31
 *
 *	UIWeaponUpgrade = UserInterfaceWeaponUpgradeScript の略
 */
//=============================================================================
public class UIWeaponUpgrade : UIPartsBase {
	//-------------------------------------------------------------------------
	/**
	 *	@enum	EUpgradeStep
	 *	@brief	強化手順
	 */
	//-------------------------------------------------------------------------
	private enum EUpgradeStep
	{
		/// <summary>
		/// Step 0 is also the index of the base slot in m_lcUpgradeDataList and
		/// m_lcUpgradeViweList.
		/// </summary>
		eBase = 0,			// ベース
		/// <summary>
		/// Step 1 is the material slot; reaching it with a material set enables OK and the result
		/// preview.
		/// </summary>
		eUpgradeOne,		// 素材1
		/// <summary>
		/// Only ConnectSaver enters this step, after the server accepts the mix; Update leaves it
		/// when the effect finishes.
		/// </summary>
		eUpgradeResult,		// 合成結果
	};

	//-------------------------------------------------------------------------
	/**
	 *	@enum	WeaponBallData
	 *	@brief	保管武器用データ
	 */
	//-------------------------------------------------------------------------
	public class WeaponBallData
	{
		/// <summary>
		/// The orb entity this row shows; the mix preview and server call read stats and ID from
		/// it.
		/// </summary>
		public WeaponBallEntity	m_cSkillItemData;	// アイテムのデータ
		/// <summary>
		/// Copied from the entity, but StoreInit skips equipped orbs, so store rows hold false
		/// here.
		/// </summary>
		public bool				m_bEquip;			// 装備中か？
		public bool				m_bBase;			// ベースなのか？
		/// <summary>
		/// True while the orb sits in one of the two upgrade slots; the store highlight follows it.
		/// </summary>
		public bool				m_bSelect;			// 選択中か？
		/// <summary>
		/// True blocks the pick in OnClick_Select. It is set for orbs already mixed at least once,
		/// for orbs placed in a slot, and for orbs whose icon type differs from the base.
		/// </summary>
		public bool				m_bUnSelect;		// 選択できるか？
		/// <summary>
		/// Holds the stat shown for the icon type: attack for 10, weight for 11, attribute power
		/// for 0 to 4; any other icon ID leaves -1.
		/// </summary>
		public int				m_nValLeft	= -1;	// 左の値
		public int				m_nValRight	= -1;	// 右の値（無いものは-1）
		/// <summary>
		/// In store rows this is the orb's position among the kept orbs. In upgrade slots, -1 means
		/// the slot is empty, and it is compared with store rows to find which orbs to highlight.
		/// </summary>
		public int				m_nIndex	= -1;	// 保管武器管理No
		public int				m_nMixCount	= -1;	// 錬成回数
		public int				m_nMixMaxCount = -1;// 錬成回数最大値
		public int				m_nIconID = -1;		// アイコンID（表示用オフセットではない）
		//---------------------------------------------------------------------
		/**
		 *	@brief	コンストラクタ
		 */
		//---------------------------------------------------------------------
		public WeaponBallData()
		{
		}
	};

	//データ系
	[SerializeField] private const int			m_cnWeaponEquipCount		= 5;							// 保管容量

	//表示系
	[SerializeField] private GameObject			m_cBaseObject;												// ステータスパーツ
	/// <summary>
	/// Parent of the store icon objects; RefreshStoreView looks them up by name under it.
	/// </summary>
	[SerializeField] private GameObject			m_cListObject;												// 武器リスト
	[SerializeField] private UILabel			m_cSortLabel;												// ソート文字
	[SerializeField] private UILabel			m_cPriceLabel;												// 値段文字
	[SerializeField] private UILabel			m_cSkillItemCount;											// 所持数
	[SerializeField] private UILabel			m_cStoreCount;												// 最大保管数
	[SerializeField] private UIButton			m_cOKButton;												// OKボタン
	[SerializeField] private UISprite			m_cOKButtonSpr;												// OKボタン色
	[SerializeField] private UILabel			m_cOKButtonStr;												// OKボタン文字色
	/// <summary>
	/// Cycles 0, 1, 2 through the sort button and is cast to the sort enum in ListSort.
	/// </summary>
	private int									m_nListType = 0;											// ソートタイプ
	/// <summary>
	/// Rebuilt on every RefreshStoreView; entry i always shows m_lcStoreDataList[i], so both lists
	/// must be sorted and rebuilt together.
	/// </summary>
	private List<UIWeaponUpgradeStore>			m_lcStoreViweList = new List<UIWeaponUpgradeStore>();		// 保管一覧
	/// <summary>
	/// Only unequipped orbs from the game data, in the current sort order.
	/// </summary>
	private List<WeaponBallData>				m_lcStoreDataList = new List<WeaponBallData>();				// 保管データ
	private Color								m_cActiveColor = new Color(1.0f,1.0f,1.0f,1.0f);			// ボタン明色
	private Color								m_cDeActiveColor = new Color(86.0f/255.0f,86.0f/255.0f,86.0f/255.0f,1.0f);// ボタン暗色
	/// <summary>
	/// Horizontal spacing between store icons; a column index is multiplied by it.
	/// </summary>
	[SerializeField] private int				m_nWEAPONICONOFFSET_X = 101;								// 武器選択アイコン間隔x
	[SerializeField] private int				m_nWEAPONICONOFFSET_Y = -119;								// 武器選択アイコン間隔y
	/// <summary>
	/// Icons per store row; positions use index modulo and integer division by this value.
	/// </summary>
	[SerializeField] private int				m_nWEAPONLIST_WIDE = 5;										// 武器選択アイコン横end
	/// <summary>
	/// Counts the store icon objects that exist, starting at 1 for m_cBaseObject; indices below it
	/// are reused by name and higher ones are instantiated.
	/// </summary>
	private int									m_nObjectCount = 1;											// アイコン実体生成数
	/// <summary>
	/// Set only when both slots are filled; shown on the price label and inserted into the confirm
	/// message.
	/// </summary>
	private int									m_nMixPrice = 0;											// 錬成料金

	//強化系
	[SerializeField] private const int			m_nSTRENGTH_COUNT			= 2;							// 錬成個数(✕2　結果　空白)
	[SerializeField] private const int			m_nMIX_MAXCOUNT				= 10;							// 錬成限界
	/// <summary>
	/// Needs at least m_nSTRENGTH_COUNT entries, each with a child named "WeaponList", because
	/// StrengthPlateInit indexes them directly.
	/// </summary>
	[SerializeField] private List<GameObject>	m_cStrength;												// 強化O
	[SerializeField] private GameObject			m_cStrengthResult;											// 強化結果
	/// <summary>
	/// Compared with EUpgradeStep values and used directly as an index into the two slot lists.
	/// </summary>
	private	int									m_nUpgradeStep				= 0;							// 強化steps
	/// <summary>
	/// Views for the base and material slots, created once on the first StrengthPlateInit and
	/// reused afterwards.
	/// </summary>
	private List<UIWeaponUpgradeStore>			m_lcUpgradeViweList			= new List<UIWeaponUpgradeStore>();	// 保管一覧
	/// <summary>
	/// Slot data objects created alongside the views; their fields are overwritten rather than the
	/// objects being replaced.
	/// </summary>
	private List<WeaponBallData>				m_lcUpgradeDataList			= new List<WeaponBallData>();	// 保管データ
	/// <summary>
	/// Created lazily by ResetResult; Reset, DataReset and SetResultWeaponBall assume it already
	/// exists.
	/// </summary>
	private UIWeaponUpgradeStore				m_cResultViwet				= null;							// リエクト


	//=========================================================================
	/**
	 *	@brief  開始処理
	 */
	//=========================================================================
	private void Start()
	{
		// データ登録
		UISceneManager.AddUI( this, EUI_TYPE.eUIWEAPONUPGRADE );

		// Starting closed makes the state check in UIStart switch to Open on the first show.
		m_eState = STATE.Close;
	}

	//=========================================================================
	/**
	 *	@brief			UI開始時処理
	 */
	//=========================================================================
	public override void UIStart()
	{
		ServerLogUtil.EasyDevLog("UIWeaponUpgrade.UIStart");

		// タイトル名変更
		UISceneManager.UITitleChange(EGAMETEXT.STATUS_WEAPONBALL_POWERUP);

		// Changes state only on a real transition, so calling UIStart again on an open screen does
		// not re-enter Open.
		if(GetState() != STATE.Open)
		{
			ChangeState(STATE.Open);
		}

		// Order matters: the store must exist before the slots and result are reset, and all three
		// must exist before any pick reaches SetUpgradeWeaponBall.
		StoreInit();
		StrengthPlateInit();
		ResetResult();

		// 武器の合成用のイベントを読み込んでます？
		OccurEventUtility.CheckStartEventWeaponCompose();
	}

	//=========================================================================
	/**
	 *	@brief			UI終了時処理
	 */
	//=========================================================================
	public override void UIClose()
	{
		// Closing leaves the slot and store data as they are; UIStart rebuilds them on the next
		// open.
		if(GetState() != STATE.Close)
		{
			ChangeState(STATE.Close);
		}
	}

	//=========================================================================
	/**
	 *	@brief			保管所初期化処理
	 */
	//=========================================================================
	private void StoreInit()
	{
		// OK stays disabled and greyed until a material is chosen, and the price label is reset to
		// 0.
		m_cOKButton.enabled = false;
		m_cOKButtonSpr.color = m_cDeActiveColor;
		m_cOKButtonStr.color = m_cDeActiveColor;
		m_nMixPrice = 0;
		m_cPriceLabel.text = m_nMixPrice.ToString();


		// Refreshes the entity list first, so a rebuild after a finished mix shows the merged orb
		// and not the consumed one.
		GameParamUtil.RefreshEntityList();						// 武器データ一覧
		List<WeaponBallEntity>	cWeaponBallList = GameParamUtil.GetWeaponBallEntityList();

		// 保管データクリア
		m_lcStoreDataList.Clear();

		int		nValid = 0;

		//  データ作成
		for(int i = 0; i < cWeaponBallList.Count ; i++)
		{
			// Equipped orbs are left out entirely and never reach the store lists.
			if(cWeaponBallList[i].m_bEquipWeaponBall)
			{	// 装備中は管理外
				continue;
			}

			WeaponBallData	cData = new WeaponBallData();	// 新規
			cData.m_cSkillItemData	= cWeaponBallList[i];						// アイテムのデータ
			cData.m_bEquip			= cWeaponBallList[i].m_bEquipWeaponBall;	// 装備中か？
			cData.m_nIndex			= i;
			// m_bSelect starts out false for every orb, since no slot holds it yet.
			// SetUpgradeWeaponBall and DataReset later clear it to false.
			cData.m_bSelect			= false;		// 選択できるか？
			// Orbs with a mix count of 1 or more start out unselectable, so a fresh orb (count 0)
			// is selectable and a mixed one (count 1) is not.
			cData.m_bUnSelect		= cWeaponBallList[i].m_cWeaponBallUsrd.mixCount >= 1;
			cData.m_nIconID			= cWeaponBallList[i].m_nIconID;
			cData.m_nMixCount		= cWeaponBallList[i].m_cWeaponBallUsrd.mixCount;							// 錬成回数
			cData.m_nMixMaxCount	= cWeaponBallList[i].m_cWeaponBallUsrd.mixLimit;							// 錬成回数最大値
			// Only the stat that matches the icon type is shown; icon IDs outside 0 to 4, 10 and
			// 11 keep the -1 default.
			switch(cWeaponBallList[i].m_nIconID)
			{
			case 10:
				// 攻撃力
				cData.m_nValLeft	= cWeaponBallList[i].m_cWeaponBallUsrd.attack;
				break;
			case 11:
				// 重さ
				cData.m_nValLeft	= cWeaponBallList[i].m_cWeaponBallUsrd.weight;
				break;
			case 0:
			case 1:
			case 2:
			case 3:
			case 4:
				// 属性
				cData.m_nValLeft	= cWeaponBallList[i].m_cWeaponBallUsrd.attrPower;
				break;
			}
			// Replaces the raw list index with the count of orbs kept so far, so skipping an
			// equipped orb at position 2 gives the next kept orb index 2 rather than 3.
			cData.m_nIndex			= nValid;
			nValid++;
			m_lcStoreDataList.Add(cData);
		}

		// ソート適用
		ListSort(m_nListType);

		// ビュー更新
		RefreshStoreView();

		// Shows how many unequipped orbs were kept, not the full entity count.
		m_cSkillItemCount.text = m_lcStoreDataList.Count.ToString();
		m_cStoreCount.text = 30.ToString();
	}

	//=========================================================================
	/**
	 *	@brief			強化手順初期化
	 */
	//=========================================================================
	private void StrengthPlateInit()
	{
		// Every rebuild returns to picking the base.
		m_nUpgradeStep = (int)EUpgradeStep.eBase;

		// The lists are empty only on the first call, so this chooses between creating the views
		// and resetting them.
		bool	bCreate = m_lcUpgradeViweList.Count==0;

		for(int i = 0; i < m_nSTRENGTH_COUNT; i++)
		{
			if(bCreate)
			{
				// 新規
				UIWeaponUpgradeStore	cView = null;
				
				string					cObjectName = "WeaponList";
				// Expects a child named "WeaponList" under each slot object; the result slot uses
				// the same name.
				Transform				childTransform = m_cStrength[i].transform.FindChild(cObjectName);
				childTransform.gameObject.SetActive(true);
				
				cView = new UIWeaponUpgradeStore(childTransform);
				cView.m_cObject = childTransform.gameObject;
				// Only the base slot starts highlighted as the slot the next pick fills.
				cView.m_cSelectIcon.enabled = i==0;
				cView.m_cFixSelectIcon.enabled = false;
				cView.SetSkillItemEnable(false);
				cView.m_cMixCount.enabled		= false;
				cView.m_cMixMaxCount.enabled	= false;
				cView.m_cParameter03.enabled	= false;
				cView.m_cCUnSelect.enabled	= false;
				m_lcUpgradeViweList.Add(cView);

				// 新規
				m_lcUpgradeDataList.Add(new WeaponBallData());
			}
			else
			{
				// アクセス
				string					cObjectName = "WeaponList";
				Transform				childTransform = m_cStrength[i].transform.FindChild(cObjectName);
				childTransform.gameObject.SetActive(true);
	
				// On a reset, each highlight is turned off here and the base slot's highlight is
				// turned back on after the loop.
				m_lcUpgradeViweList[i].m_cSelectIcon.enabled = false;
				m_lcUpgradeViweList[i].m_cFixSelectIcon.enabled = false;
				m_lcUpgradeViweList[i].m_cMixCount.enabled		= false;
				m_lcUpgradeViweList[i].m_cMixMaxCount.enabled	= false;
				m_lcUpgradeViweList[i].m_cParameter03.enabled	= false;
				m_lcUpgradeViweList[i].m_cCUnSelect.enabled = false;
				m_lcUpgradeViweList[i].SetSkillItemEnable(false);

				// 初期化
				m_lcUpgradeDataList[i].m_bEquip		= false;
				m_lcUpgradeDataList[i].m_bSelect	= false;
				// Setting -1 marks the slot empty, so no store row matches it when highlights are
				// recomputed.
				m_lcUpgradeDataList[i].m_nIndex		= -1;
				m_lcUpgradeDataList[i].m_cSkillItemData		= null;
			}
		}

		//ステップ０のときに光らせる
		m_lcUpgradeViweList[m_nUpgradeStep].m_cSelectIcon.enabled = true;
	}

	//=========================================================================
	/**
	 *	@brief			結果テーブルの初期化
	 */
	//=========================================================================
	private void ResetResult()
	{
		// The result view is built once and hidden; later calls only hide its icon, mix mark and
		// frame.
		if(m_cResultViwet == null)
		{
			// リエクトオブジェクト生成
			string		cObjectName = "WeaponList";
			Transform	childTransform = m_cStrengthResult.transform.FindChild(cObjectName);
			childTransform.gameObject.SetActive(false);
			
			m_cResultViwet = new UIWeaponUpgradeStore(childTransform);
			m_cResultViwet.m_cObject = childTransform.gameObject;
			m_cResultViwet.SetSkillItemEnable(false);
			m_cResultViwet.m_cCUnSelect.enabled = false;
		}
		else
		{
			m_cResultViwet.SetSkillItemEnable(false);
			m_cResultViwet.m_cCUnSelect.enabled = false;
			m_cResultViwet.m_cMixIcon.enabled = false;
			m_cResultViwet.m_cFixSelectIcon.enabled = false;
		}
	}

	//=========================================================================
	/**
	 *	@brief			更新処理
	 */
	//=========================================================================
	private void Update()
	{
		// Only the result phase does work each frame; steps 0 and 1 wait for clicks.
		switch(m_nUpgradeStep)
		{
		case (int)EUpgradeStep.eBase:
			break;
		case (int)EUpgradeStep.eUpgradeOne:
			break;
		// EndAnimation reports true once no state named like the effect is still before its end.
		case (int)EUpgradeStep.eUpgradeResult:
			// 強化演出
			if(EndAnimation("UIWeaponUpgrade_Upgrade"))
			{
				// Resets the step before opening the dialog so the click guards stop blocking;
				// clicks stay locked until CreateDialogCallback rebuilds the screen.
				m_nUpgradeStep = (int)EUpgradeStep.eBase;
				UIManager.Easy_SystemDialogOpen_Button1(EGAMETEXT.DIALOG_CONFIRM_TITLE, EGAMETEXT.WEAPON_DIALOG_GOSEI_2, EGAMETEXT.OK, CreateDialogCallback);
				SetLockClick(true);
			}
			break;
		}
	}

	//=========================================================================
	/**
	 *	@brief			使用武器の選択設定
	 */
	//=========================================================================
	private void SetUpgradeWeaponBall(WeaponBallData cSetData)
	{
		// 保管ビューリセット
		for(int i = 0; i < m_lcStoreViweList.Count ; i++)
		{
			// Clears every store highlight before the slots are rewritten; the loop runs over the
			// view list but indexes the data list, so both must have the same length.
			m_lcStoreViweList[i].m_cSelectIcon.enabled = false;
			m_lcStoreViweList[i].m_cCUnSelect.enabled = m_lcStoreDataList[i].m_cSkillItemData.m_cWeaponBallUsrd.mixCount >= 1;
			m_lcStoreDataList[i].m_bUnSelect = m_lcStoreDataList[i].m_cSkillItemData.m_cWeaponBallUsrd.mixCount >= 1;
			m_lcStoreDataList[i].m_bSelect = false;
		}

		//ベース選択時
		if(m_nUpgradeStep == (int)EUpgradeStep.eBase){
			// Only the base slot gets m_bBase; nothing in this screen reads it from slot data.
			m_lcUpgradeDataList[m_nUpgradeStep].m_bBase = true;
		}

		// 取ってくる
		m_lcUpgradeDataList[m_nUpgradeStep].m_bEquip		= cSetData.m_bEquip;
		// Copies fields into the slot object instead of storing cSetData, so slot objects keep
		// their identity across picks.
		m_lcUpgradeDataList[m_nUpgradeStep].m_cSkillItemData		= cSetData.m_cSkillItemData;
		m_lcUpgradeDataList[m_nUpgradeStep].m_nMixCount		= cSetData.m_nMixCount;
		m_lcUpgradeDataList[m_nUpgradeStep].m_nMixMaxCount	= cSetData.m_nMixMaxCount;
		m_lcUpgradeDataList[m_nUpgradeStep].m_nIndex		= cSetData.m_nIndex;
		m_lcUpgradeDataList[m_nUpgradeStep].m_bSelect		= cSetData.m_bSelect;

		// 強化Ｏ表示
		m_lcUpgradeViweList[m_nUpgradeStep].m_cObject.SetActive(true);
		m_lcUpgradeViweList[m_nUpgradeStep].m_cParameter01.enabled = false;
		// The slot shows the same stat the store row showed, chosen by icon ID as in StoreInit.
		switch(m_lcUpgradeDataList[m_nUpgradeStep].m_cSkillItemData.m_nIconID)
		{
		case 10:
			// 攻撃力
			m_lcUpgradeViweList[m_nUpgradeStep].m_cParameter00.text = m_lcUpgradeDataList[m_nUpgradeStep].m_cSkillItemData.m_cWeaponBallUsrd.attack.ToString();
			break;
		case 11:
			// 重さ
			m_lcUpgradeViweList[m_nUpgradeStep].m_cParameter00.text = m_lcUpgradeDataList[m_nUpgradeStep].m_cSkillItemData.m_cWeaponBallUsrd.weight.ToString();
			break;
		case 0:
		case 1:
		case 2:
		case 3:
		case 4:
			// 属性
			m_lcUpgradeViweList[m_nUpgradeStep].m_cParameter00.text = m_lcUpgradeDataList[m_nUpgradeStep].m_cSkillItemData.m_cWeaponBallUsrd.attrPower.ToString();
			break;
		}
		m_lcUpgradeViweList[m_nUpgradeStep].m_cMixCount.enabled		= true;
		m_lcUpgradeViweList[m_nUpgradeStep].m_cMixMaxCount.enabled	= true;
		m_lcUpgradeViweList[m_nUpgradeStep].m_cParameter03.enabled	= true;

		m_lcUpgradeViweList[m_nUpgradeStep].m_cMixCount.text = m_lcUpgradeDataList[m_nUpgradeStep].m_nMixCount.ToString();
		//エンハンス回数
		m_lcUpgradeViweList[m_nUpgradeStep].m_cMixMaxCount.text = m_lcUpgradeDataList[m_nUpgradeStep].m_nMixMaxCount.ToString();
		// The icon ID is padded to two digits for the sprite name, so ID 3 becomes "…_03".
		m_lcUpgradeViweList[m_nUpgradeStep].m_cSkillItem.spriteName = "ui_status_weapon_icon_" + m_lcUpgradeDataList[m_nUpgradeStep].m_cSkillItemData.m_nIconID.ToString("00");
		m_lcUpgradeViweList[m_nUpgradeStep].SetSkillItemEnable(true);

		//武器合成　ステップ１以降の枠を光らせない（武器選択の時に光るから表示しないだけ）
		m_lcUpgradeViweList[m_nUpgradeStep].m_cSelectIcon.enabled = false;

		// The fixed frame marks a filled slot, while the select icon marks the slot waiting for a
		// pick.
		m_lcUpgradeViweList[m_nUpgradeStep].m_cFixSelectIcon.enabled = true;


		// ok 可能判定
		m_nMixPrice = 0;
		// A result exists only once the material slot is filled; both the preview and the price
		// come from the base and material entities.
		if(m_nUpgradeStep == (int)EUpgradeStep.eUpgradeOne)
		{
			// 結果データを出す
			WeaponBallEntity	cResultData = GameParamUtil.GetWeaponBallMix(m_lcUpgradeDataList[(int)EUpgradeStep.eBase].m_cSkillItemData,m_lcUpgradeDataList[(int)EUpgradeStep.eUpgradeOne].m_cSkillItemData);
			// The price is kept in m_nMixPrice for the label, the confirm text and the money
			// shortfall dialog.
			m_nMixPrice = GameParamUtil.GetWeaponBallMixMoney(m_lcUpgradeDataList[(int)EUpgradeStep.eBase].m_cSkillItemData,m_lcUpgradeDataList[(int)EUpgradeStep.eUpgradeOne].m_cSkillItemData);
			
			// リザルト作成
			SetResultWeaponBall(cResultData);
			
			// ok 可能
			m_cOKButton.enabled = true;
			// OK is enabled and brightened only here; Reset and DataReset turn it off again.
			m_cOKButtonSpr.color = m_cActiveColor;
			m_cOKButtonStr.color = m_cActiveColor;
		}
		else
		{
			// 結果
			m_cResultViwet.m_cObject.SetActive ( false );
			// ok 不可
			m_cOKButton.enabled = false;
			// Picking a base hides any earlier result preview, because the base-material pair has
			// changed.
			m_cOKButtonSpr.color = m_cDeActiveColor;
			m_cOKButtonStr.color = m_cDeActiveColor;
		}

		// The step only moves from 0 to 1. While at 1, further picks replace the material and
		// recompute the preview and price.
		if(m_nUpgradeStep < 1)
		{
			// ステップを進める
			m_nUpgradeStep++;
			// つぎの強化Ｏ表示
			m_lcUpgradeViweList[m_nUpgradeStep].m_cSelectIcon.enabled = true;
		}

		// 保管リセット
		for(int i = 0; i < m_lcStoreDataList.Count ; i++)
		{
			// Clears all store highlights and restores unselectable flags from the mix count
			// before the selected orbs are found again.
			m_lcStoreViweList[i].m_cSelectIcon.enabled = false;
			m_lcStoreDataList[i].m_bUnSelect = m_lcStoreDataList[i].m_cSkillItemData.m_cWeaponBallUsrd.mixCount >= 1;
			m_lcStoreDataList[i].m_bSelect = false;
		}

		// 選択ひかりだし
		for(int i = 0 ; i < m_lcUpgradeDataList.Count ; i++)
		{
			// 保管データをなめて選択項目を探す
			for(int ii = 0; ii < m_lcStoreDataList.Count ;ii++)
			{
				// Empty slots hold -1, which no store row holds, so only orbs placed in a slot
				// match.
				if(m_lcUpgradeDataList[i].m_nIndex == m_lcStoreDataList[ii].m_nIndex)
				{
					// 光る
					m_lcStoreViweList[ii].m_cSelectIcon.enabled = true;
					// An orb in a slot is made unselectable so it cannot be picked for the other
					// slot too.
					m_lcStoreDataList[ii].m_bUnSelect = true;
					m_lcStoreDataList[ii].m_bSelect = true;
				}
			}
		}

		// 選択肢整理
		SetUnlockSkillItem();

		// 錬成・ｅｔｃ料金　文字出力
		m_cPriceLabel.text = m_nMixPrice.ToString();
	}

	//=========================================================================
	/**
	 *	@brief			錬成相手イルミネーション
	 */
	//=========================================================================
	private void SetUnlockSkillItem()
	{
		for(int i = 0; i < m_lcStoreDataList.Count ; i++)
		{
			// Leaves the flag as it is; the checks below only add unselectable flags.
			if(m_lcStoreDataList[i].m_bUnSelect)
			{
				m_lcStoreDataList[i].m_bUnSelect = true;
			}

			// 種類が違うものは選択不可に
			if(m_lcUpgradeDataList[0].m_cSkillItemData.m_nIconID != m_lcStoreDataList[i].m_cSkillItemData.m_nIconID)
			{
				m_lcStoreDataList[i].m_bUnSelect = true;
				m_lcStoreViweList[i].m_cCUnSelect.enabled = true;
			}

			// 装備中は選択不可
			if(m_lcStoreDataList[i].m_bEquip)
			{
				// Shows the overlay for equipped orbs without changing their flag.
				m_lcStoreViweList[i].m_cCUnSelect.enabled = true;
			}
		}
	}

	//=========================================================================
	/**
	 *	@brief			保管のリロード
	 */
	//=========================================================================
	private void RefreshStoreView()
	{
		// 全消し
		for(int i = 0; i < m_nObjectCount ; i++)
		{
			// Hides every icon object ever created, so icons past the current orb count stay
			// hidden after the list shrinks.
			string	cObjectName		= "WeaponSelect" + i.ToString("00");
			Transform childTransform = m_cListObject.transform.FindChild(cObjectName);
			if(childTransform != null)
			{	// 無効化
				childTransform.gameObject.SetActive(false);
			}
		}

		//クリア
		m_lcStoreViweList.Clear();

		// 再生成
		for(int i = 0; i < m_lcStoreDataList.Count ; i++)
		{
			UIWeaponUpgradeStore	cView = null;
			// Indices below m_nObjectCount already have an object named for them; each new index
			// clones m_cBaseObject and raises the count.
			if(i >= m_nObjectCount)
			{
				// 新規生成
				GameObject	cObject = UnityEngine.Object.Instantiate(m_cBaseObject) as GameObject;
				cObject.transform.parent = m_cBaseObject.transform.parent;
				cObject.transform.localScale = GlobalParam.vOne;
				// Icons fill rows of m_nWEAPONLIST_WIDE. For example, i = 7 with width 5 gives
				// column 2 and row 1, so the offset is (202, -119) from the base object.
				cObject.transform.localPosition = new Vector3(m_cBaseObject.transform.localPosition.x + m_nWEAPONICONOFFSET_X*(i%m_nWEAPONLIST_WIDE),
				                                              m_cBaseObject.transform.localPosition.y + m_nWEAPONICONOFFSET_Y*(i/m_nWEAPONLIST_WIDE),
				                                              0.0f);

				// 名前と非表示場所を記録
				cObject.name = "WeaponSelect" + i.ToString("00");

				// 表示
				cObject.SetActive(true);
				
				cView = new UIWeaponUpgradeStore(cObject.transform);
				m_nObjectCount++;
			}
			else
			{
				// アクセス
				string		cObjectName		= "WeaponSelect" + i.ToString("00");
				Transform	childTransform	= m_cListObject.transform.FindChild(cObjectName);
				childTransform.gameObject.SetActive(true);
				
				cView = new UIWeaponUpgradeStore(childTransform.transform);
			}

			cView.m_cSkillItem.spriteName		= "ui_status_weapon_icon_" + m_lcStoreDataList[i].m_cSkillItemData.m_nIconID.ToString("00");
			cView.m_cSkillItem.enabled			= true;
			cView.m_cCheck.enabled				= m_lcStoreDataList[i].m_bEquip;
			cView.m_cSelectIcon.enabled			= m_lcStoreDataList[i].m_bSelect;
			// The grey overlay appears on unselectable orbs but not on selected ones, which show
			// the highlight instead.
			cView.m_cCUnSelect.enabled		= m_lcStoreDataList[i].m_bUnSelect && (m_lcStoreDataList[i].m_bSelect == false);
			cView.m_cParameter00.text			= m_lcStoreDataList[i].m_nValLeft.ToString();
			cView.m_cParameter01.enabled		= false;
			cView.m_cMixCount.text				= m_lcStoreDataList[i].m_nMixCount.ToString();
			cView.m_cMixMaxCount.text			= m_lcStoreDataList[i].m_nMixMaxCount.ToString();
			// The mix mark appears on any orb that has been mixed at least once.
			cView.m_cMixIcon.enabled			= m_lcStoreDataList[i].m_cSkillItemData.m_cWeaponBallUsrd.mixCount >= 1;
			
			m_lcStoreViweList.Add(cView);
		}
	}

	//=========================================================================
	/**
	 *	@brief			アイテム選択肢初期化
	 */
	//=========================================================================
	private void Reset(int nNum)
	{
		// Moves back to the cleared slot, so the next pick fills it again. For example, clearing
		// the material returns to step 1 and the base stays.
		m_nUpgradeStep		= nNum;

		// 強化Ｏ初期化
		m_lcUpgradeViweList[m_nUpgradeStep].m_cSelectIcon.enabled = true;
		m_lcUpgradeViweList[m_nUpgradeStep].m_cFixSelectIcon.enabled = false;
		m_lcUpgradeViweList[m_nUpgradeStep].SetSkillItemEnable(false);

		// 保管イメージ
		for(int i = 0; i < m_lcStoreDataList.Count ; i++)
		{
			// Releases the store orb that was in this slot, restoring its selectable state from
			// the mix count.
			if(m_lcUpgradeDataList[m_nUpgradeStep].m_nIndex == m_lcStoreDataList[i].m_nIndex)
			{
				m_lcStoreViweList[i].m_cSelectIcon.enabled = false;
				m_lcStoreDataList[i].m_bSelect = false;
				m_lcStoreDataList[i].m_bUnSelect = m_lcStoreDataList[i].m_cSkillItemData.m_cWeaponBallUsrd.mixCount >= 1;
			}
		}
		
		// データ除去
		m_lcUpgradeDataList[m_nUpgradeStep].m_nIndex = -1;

		// 結果テーブルリセット
		m_cResultViwet.SetSkillItemEnable(false);
		m_cResultViwet.m_cMixIcon.enabled = false;
		m_cResultViwet.m_cFixSelectIcon.enabled = false;
		
		// ok 不可
		m_cOKButton.enabled = false;
		m_cOKButtonSpr.color = m_cDeActiveColor;
		m_cOKButtonStr.color = m_cDeActiveColor;
	}

	//=========================================================================
	/**
	 *	@brief			全データ消去
	 */
	//=========================================================================
	private void DataReset()
	{
		// 保管イメージ
		for(int i = 0; i < m_lcStoreDataList.Count ; i++)
		{
			// Returns every store orb to its starting selectable state and clears all highlights
			// and overlays to match.
			m_lcStoreDataList[i].m_bBase = false;
			m_lcStoreDataList[i].m_bUnSelect = m_lcStoreDataList[i].m_cSkillItemData.m_cWeaponBallUsrd.mixCount >= 1;
			m_lcStoreDataList[i].m_bSelect = false;
			m_lcStoreViweList[i].m_cSelectIcon.enabled = false;
			m_lcStoreViweList[i].m_cCUnSelect.enabled = m_lcStoreDataList[i].m_bUnSelect;
		}

		// ステップを戻す
		m_nUpgradeStep		= (int)EUpgradeStep.eBase;
		// 強化Ｏ初期化
		for(int i = 0; i < m_lcUpgradeViweList.Count ; i++)
		{
			m_lcUpgradeDataList[i].m_nIndex = -1;
			m_lcUpgradeViweList[i].SetSkillItemEnable(false);
			// Only the base slot is highlighted again, as the slot the next pick fills.
			m_lcUpgradeViweList[i].m_cSelectIcon.enabled = i==0;
			m_lcUpgradeViweList[i].m_cFixSelectIcon.enabled = false;
		}

		// 結果テーブルリセット
		m_cResultViwet.SetSkillItemEnable(false);
		m_cResultViwet.m_cMixIcon.enabled		= false;
		m_cResultViwet.m_cFixSelectIcon.enabled = false;

		// 料金
		m_nMixPrice = 0;
		// Unlike Reset, this clears the price and its label too.
		m_cPriceLabel.text = m_nMixPrice.ToString();

		// ok 不可
		m_cOKButton.enabled = false;
		m_cOKButtonSpr.color = m_cDeActiveColor;
		m_cOKButtonStr.color = m_cDeActiveColor;
	}

	//=========================================================================
	/**
	 *	@brief			リエクト結果表示
	 */
	//=========================================================================
	private void SetResultWeaponBall(WeaponBallEntity nRet)
	{
		// Activates the result object, which SetUpgradeWeaponBall hides again when a new base is
		// picked.
		m_cResultViwet.m_cObject.SetActive ( true );
		m_cResultViwet.m_cParameter00.enabled = false;
		
		// Fills the stat text by icon type as for the slots; the Parameter00 label itself is
		// disabled just above, so only the icon, counts and frame are visible.
		switch(nRet.m_nIconID)
		{
		case 10:
			// 攻撃力
			m_cResultViwet.m_cParameter00.text = nRet.m_cWeaponBallUsrd.attack.ToString();
			break;
		case 11:
			// 重さ
			m_cResultViwet.m_cParameter00.text = nRet.m_cWeaponBallUsrd.weight.ToString();
			break;
		case 0:
		case 1:
		case 2:
		case 3:
		case 4:
			// 属性
			m_cResultViwet.m_cParameter00.text = nRet.m_cWeaponBallUsrd.attrPower.ToString();
			break;
		}
		// Shows the mix count and limit that the previewed result would have.
		m_cResultViwet.m_cMixCount.text = nRet.m_cWeaponBallUsrd.mixCount.ToString();
		m_cResultViwet.m_cMixMaxCount.text = nRet.m_cWeaponBallUsrd.mixLimit.ToString();
		m_cResultViwet.m_cMixIcon.enabled = true;
		m_cResultViwet.m_cFixSelectIcon.enabled = true;
		m_cResultViwet.m_cSkillItem.spriteName = "ui_status_weapon_icon_" + nRet.m_nIconID.ToString("00");
		m_cResultViwet.SetSkillItemEnable(true);
	}

	//=========================================================================
	/**
	 *	@brief			判定処理
	 */
	//=========================================================================
	private bool CheckStrength(WeaponBallData cCheckData)
	{
		// Returns true only for an orb that is neither equipped nor marked unselectable.
		if(cCheckData.m_bEquip)
		{
			return false;
		}

		if(cCheckData.m_bUnSelect)
		{
			return false;
		}

		return true;
	}

	//=========================================================================
	/**
	 *	@brief			ソート処理
	 */
	//=========================================================================
	private void ListSort(int nSortType)
	{
		// Sort types that match no case leave both the list order and the label unchanged.
		switch((UIStatusUtil.EWEAPON_SORTTYPE)nSortType)
		{
		case UIStatusUtil.EWEAPON_SORTTYPE.eSORT_ATTACK:
			// The first comparison orders by attack from high to low (30 against 20 gives -10, so
			// 30 comes first); the second orders equal values by m_nIndex from low to high.
			m_lcStoreDataList.Sort(new MultiKeyComp<WeaponBallData>((a, b) => { return -(a.m_cSkillItemData.m_cWeaponBallUsrd.attack - b.m_cSkillItemData.m_cWeaponBallUsrd.attack); },
			                                                        (a, b) => { return a.m_nIndex - b.m_nIndex; }
			                                                        ));
			
			m_cSortLabel.text = GameText.GetInstance().GetText(EGAMETEXT.SORT_ATTACK);			
			break;
		case UIStatusUtil.EWEAPON_SORTTYPE.eSORT_WEIGHT:
			m_lcStoreDataList.Sort(new MultiKeyComp<WeaponBallData>((a, b) => { return -(a.m_cSkillItemData.m_cWeaponBallUsrd.weight - b.m_cSkillItemData.m_cWeaponBallUsrd.weight); },
			                                                        (a, b) => { return a.m_nIndex - b.m_nIndex; }
			                                                        ));
			m_cSortLabel.text = GameText.GetInstance().GetText(EGAMETEXT.SORT_WEIGHT);
			break;
		case UIStatusUtil.EWEAPON_SORTTYPE.eSORT_ATTR:
			// This sort orders by icon ID from high to low, grouping orbs of the same type.
			m_lcStoreDataList.Sort(new MultiKeyComp<WeaponBallData>((a, b) => { return -(a.m_cSkillItemData.m_nIconID - b.m_cSkillItemData.m_nIconID); },
			                                                        (a, b) => { return a.m_nIndex - b.m_nIndex; }
			                                                        ));
			m_cSortLabel.text = GameText.GetInstance().GetText(EGAMETEXT.SORT_EFFECT);
			break;
		}
	}

	//=========================================================================
	/**
	 *	@brief			アニメーション再生処理
	 */
	//=========================================================================
	private void StartAnim(string sAnimaName, float time)
	{
		// Plays only the first state whose name contains the given text, after setting its time.
		foreach(AnimationState state in animation)
		{
			if (state.name.Contains (sAnimaName)) 
			{
				state.time = time;
				animation.Stop ( );
				animation.Play (state.name);
				break;
			}
		}
	}

	//=========================================================================
	/**
	 *	@brief			アニメーション終了処理
	 */
	//=========================================================================
	private bool EndAnimation(string sAnimaName)
	{
		foreach(AnimationState state in animation)
		{
			// Keeps returning false while any matching state has time left; with no matching state
			// it returns true at once.
			if(state.name.Contains(sAnimaName) && state.length > state.time)
			{
				return false;
			}
		}
		return true;
	}

	//=========================================================================
	/**
	 *	@brief			戻る
	 */
	//=========================================================================
	public override void OnClick_Cancel(GameObject obj)
	{
		// 強化演出中はキャンセル不可
		if(m_nUpgradeStep == (int)EUpgradeStep.eUpgradeResult)
		{
			return;
		}

		// Cancel always returns to the weapon detail screen and drops the current slot choices.
		UISceneManager.UIChange(EUI_TYPE.eUIWEAPONDETAIL, true);

		SoundManager.EasyPlaySE(SoundLabel.SE.CANCEL01, null);
	}

	//=========================================================================
	/**
	 *	@brief			決定
	 */
	//=========================================================================
	public override void OnClick_OK(GameObject obj)
	{
		// 強化演出中は決定不可
		if(m_nUpgradeStep == (int)EUpgradeStep.eUpgradeResult)
		{
			return;
		}


		// 本当に錬成しちゃうの？
		if( m_nUpgradeStep == (int)EUpgradeStep.eUpgradeOne )
		{
			GameText		cGameText = GameText.GetInstance();
			string			cMessage = cGameText.GetText( EGAMETEXT.SKILL_DIALOG_GOUSEI_1 );
			
			cMessage = cMessage.Replace("<num>", m_nMixPrice.ToString());
			
			UIDialogShow2( EGAMETEXT.DIALOG_CONFIRM_TITLE, cMessage, EGAMETEXT.YES, EGAMETEXT.NO, MixDialogCallback );
			// Clicks stay locked until MixDialogCallback handles the answer.
			SetLockClick(true);		// 操作不可

			base.OnClick_OK(obj);

			// 決定時のSE
			SoundManager.EasyPlaySE(SoundLabel.SE.ENTER01, null);
		}
	}

	//=========================================================================
	/**
	 *	@brief			表示ボタンクリック
	 */
	//=========================================================================
	public override void OnClick_Misc(GameObject obj)
	{
		// 強化演出中はmisc不可
		if(m_nUpgradeStep == (int)EUpgradeStep.eUpgradeResult)
		{
			return;
		}

		// The handlers below check the object name for each part in turn, so one name can trigger
		// more than one branch.
		if(obj.name.Contains("Base"))
		{	// Baseは無条件リセット
			bool	bSound = false;
			// The select sound plays only if a base was actually chosen, but the reset always
			// runs.
			if(m_lcUpgradeDataList[(int)EUpgradeStep.eBase].m_nIndex >= 0)
			{
				bSound = true;
			}
			if(bSound)
			{
				SoundManager.EasyPlaySE(SoundLabel.SE.SELECT02, null);
			}
			DataReset();
		}
		if(obj.name.Contains("Strength"))
		{	// ひとつずつ取り消し

			int		nNum = 0;
			// The slot number comes from the last two characters of the name, so a name ending in
			// "01" gives slot 1.
			if( int.TryParse(obj.name.Substring(obj.name.Length-2),out nNum) == false )
			{	// 変換できない
				nNum = -1;
			}

			// 結果以外
			if( (m_nUpgradeStep>0) && (m_lcUpgradeDataList[nNum].m_nIndex >= 0))
			{
				Reset(nNum);
				SoundManager.EasyPlaySE(SoundLabel.SE.SELECT02, null);
			}
		}

		if(obj.name.Contains("Sort_Button"))
		{	// ソートタイプ変更
			// Cycles 0 → 1 → 2 → 0, re-sorts and rebuilds the store icons. Slot contents are kept,
			// since they are matched by m_nIndex and not by list position.
			m_nListType++;
			m_nListType = m_nListType%3;
			ListSort(m_nListType);
			RefreshStoreView();
			SoundManager.EasyPlaySE(SoundLabel.SE.SELECT02, null);
		}
	}

	//=========================================================================
	/**
	 *	@brief			選択ボタンクリック
	 */
	//=========================================================================
	public override void OnClick_Select(GameObject obj, int nNum)
	{
		// 強化演出中は選択不可
		if(m_nUpgradeStep == (int)EUpgradeStep.eUpgradeResult)
		{
			return;
		}

		// データの整合性
		if(m_lcStoreDataList.Count > nNum)
		{	// 配列数チェック
			if(m_lcStoreDataList[nNum].m_bUnSelect == false)
			{	// 選択可
				SetUpgradeWeaponBall(m_lcStoreDataList[nNum]);
				SoundManager.EasyPlaySE(SoundLabel.SE.PANEL02, null);
			}
			else
			{	// 選択不可
				SoundManager.EasyPlaySE(SoundLabel.SE.ERROR01, null);
			}
		}
	}

	//=========================================================================
	/**
	 *	@brief			錬成確かめ
	 */
	//=========================================================================
	private void MixDialogCallback(bool ret)
	{
		if(ret)
		{
			// Checks the step again because the answer arrives later through the dialog.
			if(m_nUpgradeStep == (int)EUpgradeStep.eUpgradeOne)
			{	// 錬成処理
				// Checks the pair locally first; only result 1000 goes on to the server request
				// with both orbs' IDs.
				GPCResult		cResult = GameParamChecker.EnhanceWeaponBall(m_lcUpgradeDataList[(int)EUpgradeStep.eBase].m_cSkillItemData,m_lcUpgradeDataList[(int)EUpgradeStep.eUpgradeOne].m_cSkillItemData);
				switch (cResult.m_nResultCord)
				{
				case 1000:
					APIManager.GetInstance ( ).EnhanceWeaponBall(new APIResultCallback (ConnectSaver), m_lcUpgradeDataList[(int)EUpgradeStep.eBase].m_cSkillItemData.m_cWeaponBallUsrd.ID, m_lcUpgradeDataList[(int)EUpgradeStep.eUpgradeOne].m_cSkillItemData.m_cWeaponBallUsrd.ID);
					break;
				// These results open the money shortfall dialog. For example, a price of 500 with
				// 320 in hand asks for 180.
				case 9000:
				case 9001:
				case 9005:
					{
						UIDialogShow_NoGameMoney(m_nMixPrice - GameParam.GetGameMoney(), DialogWarningCallBack);
					}
					break;
				}
			}
		}
		else
		{
			// Declining the confirm only unlocks clicks; both slots keep their orbs.
			SetLockClick(false);		// 操作解禁
		}
	}

	//=========================================================================
	/**
	 *	@brief			エラー
	 */
	//=========================================================================
	private void ErrorDialogCallback(bool ret)
	{
		// Only a true answer unlocks clicks.
		if(ret)
		{
			SetLockClick(false);		// 操作解禁
		}
	}

	//=========================================================================
	/**
	 *	@brief			作成一通りで終わりのリアクション
	 */
	//=========================================================================
	private void CreateDialogCallback(bool ret)
	{
		// A true answer rebuilds the store, slots and result from refreshed game data; clicks are
		// unlocked either way.
		if(ret)
		{
			// アイテム表示
			StoreInit();
			// 強化Ｏ
			StrengthPlateInit();
			// 結果テーブル
			ResetResult();
		}
		SetLockClick(false);		// 操作解禁
	}

	//=========================================================================
	/**
	 *	@brief			接続
	 */
	//=========================================================================
	private void ConnectSaver(APIResult eRet)
	{
		switch(eRet.m_eClientResult)
		{
		// Success starts the effect and enters the result phase, where Update waits for the effect
		// to end and every click handler returns early.
		case EAPI_CL_RESULT.eOK:				// OK
			// 演出
			StartAnim("UIWeaponUpgrade_Upgrade", 0.0f);
			SetLockClick(true);
			m_nUpgradeStep = (int)EUpgradeStep.eUpgradeResult;
			SoundManager.EasyPlaySE(SoundLabel.SE.POWERUP02, null);
			break;
		// A reopen result takes no action here.
		case EAPI_CL_RESULT.eREOPEN:			// 再度開く
			break;
		}
	}


	//=========================================================================
	/**
	 *	@brief			お金足りないよ
	 */
	//=========================================================================
	private void DialogWarningCallBack( bool bRet )
	{
		// A true answer moves to the shop screen and sets its title, showing the shop sprite on
		// the top menu when that UI is registered.
		if( bRet )
		{
			UISceneManager.UIChange( EUI_TYPE.eUISHOP, true );
			UISceneManager.UITitleChange(EGAMETEXT.UI_SHOP_TOP);
			UIMenuTop cTopObject = UISceneManager.GetUIBase( EUI_TYPE.eUIMENUTOP ) as UIMenuTop;
			if( cTopObject != null )
			{
				cTopObject.ShowShopSprite();
			}
		}
		// Clicks are unlocked whatever the answer, ending the lock set in OnClick_OK.
		SetLockClick(false);
	}
	
};
