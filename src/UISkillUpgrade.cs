/*
 * Runs a skill-item compose screen in which the player picks a base item and then a material item,
 * previews the mixed result and its price, and confirms. StoreInit fills m_lcStoreDataList from
 * every unequipped skill item and lays out one button per entry. Each store click goes through
 * SetUpgradeSkillItem, which fills the slot named by m_nUpgradeStep and, once the material slot is
 * set, asks GameParamUtil for the preview and price and enables OK. OK opens a confirm dialog,
 * MixDialogCallback validates and sends the request, ConnectSaver starts the animation, and Update
 * waits for it to end before a dialog rebuilds the screen. m_nUpgradeStep is the shared state;
 * every click handler ignores input while it is 2.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UISkillUpgrade : UIPartsBase {

	
	// 必ず２にして下さい。
	[SerializeField]
	private const int m_nSTRENGTH_COUNT		= 2;

	/// <summary>
	/// Template button cloned for store entries that have no button yet; its local position is the
	/// origin of the store grid.
	/// </summary>
	[SerializeField]
	private GameObject m_cBaseObject;
	/// <summary>
	/// Parent searched by child name ("Button_Skill_SelectNN") to find store buttons that already
	/// exist.
	/// </summary>
	[SerializeField]
	private GameObject m_cListObject;
	/// <summary>
	/// The OK button's enabled flag and the colours of its sprite and label are always switched
	/// together, to active or deactive.
	/// </summary>
	[SerializeField]
	private UIButton m_cOKButton;
	[SerializeField]
	private UISprite m_cOKButtonSpr;
	[SerializeField]
	private UILabel  m_cOKButtonStr;

	[SerializeField]
	private UILabel m_cSortLabel;
	[SerializeField]
	private UILabel m_cPriceLabel;

	
	/// <summary>
	/// Current sort mode, advanced by the sort button and wrapped into 0 to 5; StoreInit sorts with
	/// it, so it carries over when the screen is reopened.
	/// </summary>
	private int m_nListType;
	/// <summary>
	/// Mix cost shown in m_cPriceLabel; it is 0 until both slots are filled and is put into the
	/// confirm text and the money-shortfall dialog.
	/// </summary>
	private int m_nPrice;

	/// <summary>
	/// One root per upgrade slot; each must have a child named "SkillList".
	/// </summary>
	[SerializeField]
	private List<GameObject> m_cStrength;

	[SerializeField]
	private GameObject m_cStrengthResult;

	/// <summary>
	/// Grid step per column and row. With width 5, entry 7 sits in column 7 % 5 = 2 and row 7 / 5 =
	/// 1, so it is offset by x + 202 and y - 119.
	/// </summary>
	[SerializeField]
	private int m_nSKILLICONOFFSET_X		= 101;
	[SerializeField]
	private int m_nSKILLICONOFFSET_Y		= -119;

	[SerializeField]
	private int m_nSKILLLIST_WIDE			= 5;

	/// <summary>
	/// Kept index-aligned with m_lcStoreDataList by RefreshStoreView, so position i in one list is
	/// the same item as position i in the other.
	/// </summary>
	private List<UISkillUpgradeStore> m_lcStoreViweList = new List<UISkillUpgradeStore>();
	private List<SkillItemData> m_lcStoreDataList		= new List<SkillItemData>();

	/// <summary>
	/// Count of store button objects made so far, starting at 1. Lower indexes are looked up and
	/// reused, and higher ones are cloned. It only grows, so buttons beyond the current list are
	/// hidden, not destroyed.
	/// </summary>
	private int m_nObjectCount							= 1;

	private Color m_cActiveColor						= new Color(1.0f, 1.0f, 1.0f, 1.0f);
	/// <summary>
	/// Grey at 86/255 (about 0.34) per channel, used while OK is unavailable.
	/// </summary>
	private Color m_cDeActiveColor						= new Color(86.0f/255.0f, 86.0f/255.0f, 86.0f/255.0f, 1.0f);

	/// <summary>
	/// Slot views and slot data, created once in StrengthPlateInit with m_nSTRENGTH_COUNT entries
	/// each; the list index is the slot number.
	/// </summary>
	private List<UISkillUpgradeStore> m_lcUpgradeViweList = new List<UISkillUpgradeStore>();
	private List<SkillItemData> m_lcUpgradeDataList		= new List<SkillItemData>();

	/// <summary>
	/// Holds EUpgradeStep values: 0 while choosing the base, 1 once the base is set (it stays 1 as
	/// materials are swapped), and 2 while the result animation plays.
	/// </summary>
	private int m_nUpgradeStep;

	/// <summary>
	/// Preview view for the mixed item, created on the first ResetResult call.
	/// </summary>
	private UISkillUpgradeStore m_cResultViwet;

	/// <summary>
	/// One store entry or slot. m_nIndex is the item's position in the unsorted, filtered entity
	/// order, used as a stable key across sorts; -1 marks an empty slot. m_bUnSelect blocks picking
	/// the item, and m_nRate holds its rarity.
	/// </summary>
	public class SkillItemData{
		public SkillItemEntity m_cSkillItemData;
		public bool m_bEquip;
		public bool m_bSelect;
		public bool m_bBase;
		public bool m_bUnSelect;
		public int	m_nIndex			= -1;
		public int	m_nRate				= -1;
		public int	[] m_nAtrVal		= new int[2];
		public int	[] m_nAtrType		= new int[2];
	}

	private enum EUpgradeStep{
		eBase = 0,
		eUpgradeOne,
		eUpgradeResult
	}


	/*************************************************/
	//	初期化
	/*************************************************/
	void Start () {
		// Registers with the scene manager and stays closed until UIStart opens it.
		UISceneManager.AddUI(this, EUI_TYPE.eUISKILLUPGRADE);

		m_eState = UIPartsBase.STATE.Close;
	}

	/// <summary>
	/// Store, slots and result preview are rebuilt on every open. ResetResult must have run before
	/// any selection, because SetUpgradeSkillItem uses m_cResultViwet.
	/// </summary>
	public override void UIStart(){
		ServerLogUtil.EasyDevLog("UISkillUpgrade.UIStart");
		UISceneManager.UITitleChange(EGAMETEXT.STATUS_SKILLPOWERUP);
		if(GetState() != UIPartsBase.STATE.Open){
			ChangeState(UIPartsBase.STATE.Open);
		}
		
		StoreInit();
		StrengthPlateInit();
		ResetResult();

		// チュートリアル通知
		OccurEventUtility.CheckStartEventSkillCompose();
	}

	public override void UIClose(){
		if(GetState() != UIPartsBase.STATE.Close){
			ChangeState(UIPartsBase.STATE.Close);
		}
	}
	


	/*************************************************/
	//	倉庫
	/*************************************************/
	private void StoreInit(){
		// Each rebuild starts with OK disabled and a price of 0.
		m_cOKButton.enabled = false;
		m_cOKButtonSpr.color = m_cDeActiveColor;
		m_cOKButtonStr.color = m_cDeActiveColor;
		m_nPrice = 0;
		m_cPriceLabel.text = m_nPrice.ToString();

		// Re-reads the entity list so items consumed by a previous compose drop out.
		GameParamUtil.RefreshEntityList();
		List<SkillItemEntity> cEntityList = GameParamUtil.GetUISkillItemEntityList();

		m_lcStoreDataList.Clear();

		int nSortNum = 0;
		// Only unequipped items are kept, so nSortNum numbers the kept items 0, 1, 2… in source
		// order; for example, with items A (equipped), B and C, B gets 0 and C gets 1.
		for(int i = 0; i < cEntityList.Count; i++){
			if(!cEntityList[i].m_bEquipSkillItem){
				SkillItemData cSkillItemData = new SkillItemData();
				cSkillItemData.m_cSkillItemData	= cEntityList[i];
				cSkillItemData.m_bEquip			= cEntityList[i].m_bEquipSkillItem;
				cSkillItemData.m_nRate			= cEntityList[i].m_cSkillItemUsrd.rare;
				cSkillItemData.m_nIndex			= nSortNum;
				// Items with mixCount above 0 start out unselectable.
				cSkillItemData.m_bUnSelect		= (cEntityList[i].m_cSkillItemUsrd.mixCount > 0);
				int[] nAtrType					= UIStatusUtil.GetAttrType(cEntityList[i]);
				// For each attribute position, the type code from GetAttrType chooses which stat
				// is copied. A type that matches no case leaves value 0 and type 0, and the store
				// view then hides that icon and label.
				for(int j = 0; j < m_nSTRENGTH_COUNT; j++){
					switch(nAtrType[j]){
					case (int)UIStatusUtil.ESTATUS_ICON_TYPE.eICON_LIFE:			// 体力
						cSkillItemData.m_nAtrVal[j]	= cEntityList[i].m_cSkillItemUsrd.life;
						cSkillItemData.m_nAtrType[j]= (int)UIStatusUtil.ESTATUS_ICON_TYPE.eICON_LIFE;
						break;
					case (int)UIStatusUtil.ESTATUS_ICON_TYPE.eICON_ATTACK:		//攻撃
						cSkillItemData.m_nAtrVal[j]	= cEntityList[i].m_cSkillItemUsrd.attack;
						cSkillItemData.m_nAtrType[j]= (int)UIStatusUtil.ESTATUS_ICON_TYPE.eICON_ATTACK;
						break;
					case (int)UIStatusUtil.ESTATUS_ICON_TYPE.eICON_DEFENSE:		//防御
						cSkillItemData.m_nAtrVal[j]	= cEntityList[i].m_cSkillItemUsrd.defense;
						cSkillItemData.m_nAtrType[j]= (int)UIStatusUtil.ESTATUS_ICON_TYPE.eICON_DEFENSE;
						break;
					case (int)UIStatusUtil.ESTATUS_ICON_TYPE.eICON_CRITICAL:		//知力
						cSkillItemData.m_nAtrVal[j]	= cEntityList[i].m_cSkillItemUsrd.critical;
						cSkillItemData.m_nAtrType[j]= (int)UIStatusUtil.ESTATUS_ICON_TYPE.eICON_CRITICAL;
						break;
					case (int)UIStatusUtil.ESTATUS_ICON_TYPE.eICON_SKILL:		//テク
						cSkillItemData.m_nAtrVal[j]	= cEntityList[i].m_cSkillItemUsrd.skill;
						cSkillItemData.m_nAtrType[j]= (int)UIStatusUtil.ESTATUS_ICON_TYPE.eICON_SKILL;

						break;
					}
				}
				nSortNum++;
				m_lcStoreDataList.Add(cSkillItemData);
			}
		}
		
		// Sorting reorders the list but leaves each m_nIndex unchanged, and the view is rebuilt
		// from the new order.
		StoreListSort(m_nListType);
		RefreshStoreView();
	}

	private void RefreshStoreView(){
		// Hides every existing button first, so buttons left over from a longer list stay hidden.
		for(int i = 0; i < m_nObjectCount; i++){
			string StoreName = "Button_Skill_Select" + i.ToString("00");
			Transform target = m_cListObject.transform.FindChild(StoreName);
			if(target != null){
				target.gameObject.SetActive(false);
			}
		}
			
		m_lcStoreViweList.Clear();

		for(int i = 0; i < m_lcStoreDataList.Count; i++){
			UISkillUpgradeStore cStoreViwet = null;
			// Clones when no button exists yet; m_nObjectCount grows with each clone, so later
			// iterations keep cloning. Index 3 gets the name "Button_Skill_Select03".
			if(i >= m_nObjectCount){
				GameObject obj							= Instantiate(m_cBaseObject) as GameObject;
				obj.transform.parent					= m_cBaseObject.transform.parent;
				obj.transform.localScale				= GlobalParam.vOne;
				obj.transform.localPosition				= new Vector3(	m_cBaseObject.transform.localPosition.x	+ m_nSKILLICONOFFSET_X	* (i % m_nSKILLLIST_WIDE),
																						m_cBaseObject.transform.localPosition.y	+ m_nSKILLICONOFFSET_Y	* (i / m_nSKILLLIST_WIDE),
																						0 );
				obj.name 								= "Button_Skill_Select" + i.ToString("00");
				obj.SetActive(true);
				cStoreViwet 							= new UISkillUpgradeStore(obj.transform);
				m_nObjectCount++;
			}
			else{
				string StoreName = "Button_Skill_Select" + i.ToString("00");
				Transform target						= m_cListObject.transform.FindChild(StoreName);
				// Depends on a child with this name existing for every index below m_nObjectCount.
				target.gameObject.SetActive(true);
				cStoreViwet								= new UISkillUpgradeStore(target.transform);
			}

			
			// Frame sprite chosen by rarity, e.g. rate 3 gives "ui_status_skill_03".
			cStoreViwet.m_cSkillItem.spriteName			= "ui_status_skill_" + m_lcStoreDataList[i].m_nRate.ToString("00");
			cStoreViwet.m_cSushiIcon.spriteName			= UIStatusUtil.GetSushiIconName(m_lcStoreDataList[i].m_cSkillItemData);
			cStoreViwet.m_cSkillItem.enabled			= true;
			cStoreViwet.m_cSushiIcon.enabled			= true;
			// The lock overlay shows only for unselectable items that are not currently in a slot.
			cStoreViwet.m_cCUnSelect.enabled			= (m_lcStoreDataList[i].m_bUnSelect) && (!m_lcStoreDataList[i].m_bSelect);
			cStoreViwet.m_cSelectIcon.enabled			= m_lcStoreDataList[i].m_bSelect;

			cStoreViwet.m_cMixIcon.enabled 				= (m_lcStoreDataList[i].m_cSkillItemData.m_cSkillItemUsrd.mixCount >= 1);
			
			for(int j = 0; j < m_nSTRENGTH_COUNT; j++){
				cStoreViwet.m_cAtrLabel[j].text 		= m_lcStoreDataList[i].m_nAtrVal[j].ToString();
				cStoreViwet.m_cCAtrIcon[j].spriteName	= "ui_status_skill_icon_" + m_lcStoreDataList[i].m_nAtrType[j].ToString("00");
				// An attribute with value 0 or less hides both its icon and its label.
				cStoreViwet.m_cCAtrIcon[j].enabled		= (m_lcStoreDataList[i].m_nAtrVal[j] > 0);
				cStoreViwet.m_cAtrLabel[j].enabled		= (m_lcStoreDataList[i].m_nAtrVal[j] > 0);
			}

			m_lcStoreViweList.Add(cStoreViwet);
		}
	}

	/*************************************************/
	//	強化
	/*************************************************/

	private void StrengthPlateInit(){
		// Returns to choosing the base. The slot objects are built only on the first call, and
		// later calls just clear them.
		m_nUpgradeStep = 0;

		bool bCreate = (m_lcUpgradeViweList.Count == 0);
		for(int i = 0; i < m_nSTRENGTH_COUNT; i++){

			if(bCreate){
				UISkillUpgradeStore cViwet	= null;

				string StoreName			= "SkillList";
				Transform target			= (m_cStrength[i].transform.FindChild(StoreName));
				target.gameObject.SetActive(true);
				cViwet 						= new UISkillUpgradeStore(target);

				cViwet.m_cObject			= target.gameObject;
				// At build time only slot 0 (the current step) gets the select frame.
				cViwet.m_cSelectIcon.enabled	= (i == m_nUpgradeStep);
				cViwet.m_cFixSelectIcon.enabled	= false;
				cViwet.SetSkillItemEnable(false);

				m_lcUpgradeViweList.Add(cViwet);
				m_lcUpgradeDataList.Add(new SkillItemData());
			}
			else{
				string ListName				= "SkillList";
				Transform target			= m_cStrength[i].transform.FindChild(ListName);

				target.gameObject.SetActive(true);
	
				m_lcUpgradeViweList[i].m_cSelectIcon.enabled	= false;
				m_lcUpgradeViweList[i].m_cFixSelectIcon.enabled	= false;
				m_lcUpgradeViweList[i].SetSkillItemEnable(false);

				m_lcUpgradeDataList[i].m_bEquip				= false;
				m_lcUpgradeDataList[i].m_bSelect			= false;
				m_lcUpgradeDataList[i].m_nIndex				= -1;
				m_lcUpgradeDataList[i].m_cSkillItemData		= null;
			}
		}

		// Slot 0 is highlighted again, because the step was reset to 0 above.
		m_lcUpgradeViweList[m_nUpgradeStep].m_cSelectIcon.enabled	= true;
	}

	/// <summary>
	/// On the first call the preview is created hidden. Later calls only clear its contents and
	/// icons.
	/// </summary>
	private void ResetResult(){
		// 結果画面作る
		if(m_cResultViwet == null){
			string ListName			= "WeaponList";
			Transform target		= (m_cStrengthResult.transform.FindChild(ListName));
			target.gameObject.SetActive(false);
			m_cResultViwet 			= new UISkillUpgradeStore(target);
			m_cResultViwet.m_cObject= target.gameObject;
			m_cResultViwet.SetSkillItemEnable(false);
			m_cResultViwet.m_cMixIcon.enabled			= false;
			m_cResultViwet.m_cFixSelectIcon.enabled	= false;
		}
		else{
			m_cResultViwet.SetSkillItemEnable(false);
			m_cResultViwet.m_cMixIcon.enabled			= false;
			m_cResultViwet.m_cFixSelectIcon.enabled		= false;
		}
	}


	/// <summary>
	/// Only the result step does work here: it polls each frame until the compose animation has
	/// ended.
	/// </summary>
	private void Update(){
		switch(m_nUpgradeStep){
		case (int)EUpgradeStep.eBase:
		case (int)EUpgradeStep.eUpgradeOne:
			break;
		case (int)EUpgradeStep.eUpgradeResult:
			if(EndAnimation("UIWeaponUpgrade_Upgrade")){
				// Returning to step 0 before opening the dialog stops the dialog from opening
				// again on the next frame. Clicks stay locked until CreateDialogCallback runs.
				m_nUpgradeStep = (int)EUpgradeStep.eBase;	
				UIManager.Easy_SystemDialogOpen_Button1(EGAMETEXT.DIALOG_CONFIRM_TITLE, EGAMETEXT.SKILL_DIALOG_GOUSEI_2, EGAMETEXT.OK, CreateDialogCallback);
				SetLockClick(true);
			}
			break;
		}
	}

	/// <summary>
	/// Puts the chosen item into the slot at m_nUpgradeStep. With item A at step 0, A becomes the
	/// base and the step moves to 1. With item B at step 1, B becomes the material, the preview and
	/// price appear and OK is enabled. A third pick C replaces B, because the step stays at 1.
	/// </summary>
	private void SetUpgradeSkillItem(SkillItemData cSetData){
		// ストアを未選択に
		for(int i = 0; i < m_lcStoreViweList.Count; i++){
			m_lcStoreViweList[i].m_cSelectIcon.enabled				= false;
			m_lcStoreViweList[i].m_cCUnSelect.enabled				= (m_lcStoreDataList[i].m_cSkillItemData.m_cSkillItemUsrd.mixCount >= 1);
			m_lcStoreDataList[i].m_bUnSelect						= (m_lcStoreDataList[i].m_cSkillItemData.m_cSkillItemUsrd.mixCount >= 1);
			m_lcStoreDataList[i].m_bSelect							= false;
		}

		if(m_nUpgradeStep == 0){
			m_lcUpgradeDataList[m_nUpgradeStep].m_bBase				= true;
		}
		// Copies fields into the slot's own SkillItemData, so the slot keeps its values after the
		// store list is rebuilt or re-sorted.
		m_lcUpgradeDataList[m_nUpgradeStep].m_bEquip				= cSetData.m_bEquip;
		m_lcUpgradeDataList[m_nUpgradeStep].m_cSkillItemData		= cSetData.m_cSkillItemData;
		m_lcUpgradeDataList[m_nUpgradeStep].m_nIndex				= cSetData.m_nIndex;
		m_lcUpgradeDataList[m_nUpgradeStep].m_bSelect				= cSetData.m_bSelect;

		m_lcUpgradeViweList[m_nUpgradeStep].m_cObject.SetActive(true);
		m_lcUpgradeViweList[m_nUpgradeStep].m_cSkillItem.spriteName	= "ui_status_skill_" + cSetData.m_cSkillItemData.m_cSkillItemUsrd.rare.ToString("00");
		m_lcUpgradeViweList[m_nUpgradeStep].m_cSushiIcon.spriteName	= UIStatusUtil.GetSushiIconName(cSetData.m_cSkillItemData);
		m_lcUpgradeViweList[m_nUpgradeStep].SetSkillItemEnable(true);

		for(int i = 0; i < m_nSTRENGTH_COUNT; i++){
			m_lcUpgradeViweList[m_nUpgradeStep].m_cAtrLabel[i].text 	= cSetData.m_nAtrVal[i].ToString();
			m_lcUpgradeViweList[m_nUpgradeStep].m_cCAtrIcon[i].spriteName	= "ui_status_skill_icon_" + cSetData.m_nAtrType[i].ToString("00");
			m_lcUpgradeViweList[m_nUpgradeStep].m_cCAtrIcon[i].enabled		= (cSetData.m_nAtrVal[i] > 0);
			m_lcUpgradeViweList[m_nUpgradeStep].m_cAtrLabel[i].enabled		= (cSetData.m_nAtrVal[i] > 0);
		}

		// 強化リストの選択アイコン
		m_lcUpgradeViweList[m_nUpgradeStep].m_cSelectIcon.enabled			= false;
		m_lcUpgradeViweList[m_nUpgradeStep].m_cFixSelectIcon.enabled		= true;

		// 状態確認
		m_nPrice = 0;
		// At step 1 both slots are filled, so the mixed preview and its cost are fetched from the
		// base and material.
		if(m_nUpgradeStep == 1){	// エンハンス実施
			SkillItemEntity cEntity = GameParamUtil.GetSkillItemMix(m_lcUpgradeDataList[(int)EUpgradeStep.eBase].m_cSkillItemData, m_lcUpgradeDataList[(int)EUpgradeStep.eUpgradeOne].m_cSkillItemData);
			m_nPrice = GameParamUtil.GetSkillItemMixMoney(m_lcUpgradeDataList[(int)EUpgradeStep.eBase].m_cSkillItemData, m_lcUpgradeDataList[(int)EUpgradeStep.eUpgradeOne].m_cSkillItemData);
			SetResultSkillItem(cEntity);

			m_cOKButton.enabled = true;
			m_cOKButtonSpr.color = m_cActiveColor;
			m_cOKButtonStr.color = m_cActiveColor;
		}
		else{
			// With only the base set there is nothing to preview, so the result is hidden and OK
			// is disabled.
			m_cResultViwet.m_cObject.SetActive(false);
			m_cOKButton.enabled = false;
			m_cOKButtonSpr.color = m_cDeActiveColor;
			m_cOKButtonStr.color = m_cDeActiveColor;
		}


		// 選択位置を指す
		if(m_nUpgradeStep != (int)EUpgradeStep.eUpgradeOne){
			m_nUpgradeStep++;
			m_lcUpgradeViweList[m_nUpgradeStep].m_cSelectIcon.enabled			= true;
		}
		SelectStoreSkillItemView();
		SetUnlockSkillItem();
		m_cPriceLabel.text = m_nPrice.ToString();
	}

	/// <summary>
	/// Matches slots to store entries by m_nIndex rather than by list position, because sorting
	/// moves positions. Slotted items are marked selected and unselectable so they cannot be picked
	/// twice. Empty slots hold -1, which no store entry has.
	/// </summary>
	private void SelectStoreSkillItemView(){

		for(int i = 0; i < m_lcStoreDataList.Count; i++){
			m_lcStoreViweList[i].m_cSelectIcon.enabled				= false;		
			m_lcStoreDataList[i].m_bUnSelect						= (m_lcStoreDataList[i].m_cSkillItemData.m_cSkillItemUsrd.mixCount >= 1);
			m_lcStoreDataList[i].m_bSelect							= false;
		}

		// 強化武器
		for(int i = 0; i < m_lcUpgradeDataList.Count; i++){
			for(int k = 0; k < m_lcStoreDataList.Count; k++){
				if(m_lcUpgradeDataList[i].m_nIndex == m_lcStoreDataList[k].m_nIndex){
					m_lcStoreViweList[k].m_cSelectIcon.enabled			= true;
					m_lcStoreDataList[k].m_bUnSelect					= true;
					m_lcStoreDataList[k].m_bSelect						= true;
				}
			}
		}
	}

	private void SetUnlockSkillItem(){
		for(int i = 0; i < m_lcStoreViweList.Count; i++){
			if(m_lcStoreDataList[i].m_bUnSelect){
				m_lcStoreDataList[i].m_bUnSelect			= true;
			}
		}		
	}

	/// <summary>
	/// Empties slot nNum and makes it the current step, so the next store pick refills that slot.
	/// </summary>
	private void Reset(int nNum){
		m_nUpgradeStep = nNum;
		m_lcUpgradeViweList[m_nUpgradeStep].m_cSelectIcon.enabled		= true;			// 枠:ボタン
		m_lcUpgradeViweList[m_nUpgradeStep].m_cFixSelectIcon.enabled		= false;		// 枠:セット済み
		m_lcUpgradeViweList[m_nUpgradeStep].SetSkillItemEnable(false);								// 武器詳細


		// ストアを未選択に
		for(int i = 0; i < m_lcStoreDataList.Count; i++){
			// The slot's old m_nIndex is still set here; it is needed to find the store entry
			// before it is cleared below.
			if(m_lcUpgradeDataList[m_nUpgradeStep].m_nIndex == m_lcStoreDataList[i].m_nIndex){
				m_lcStoreViweList[i].m_cSelectIcon.enabled				= false;		// 枠:セット済み
				m_lcStoreDataList[i].m_bSelect							= false;

				// 解除リセット
				m_lcStoreDataList[i].m_bUnSelect						= (m_lcStoreDataList[i].m_cSkillItemData.m_cSkillItemUsrd.mixCount >= 1);

			}
		}

		// 状態リセット
		m_cResultViwet.SetSkillItemEnable(false);
		m_cResultViwet.m_cMixIcon.enabled			= false;
		m_cResultViwet.m_cFixSelectIcon.enabled		= false;
		
		// Clearing the index after the store loop marks the slot empty for OnClick_Misc and
		// SelectStoreSkillItemView.
		m_lcUpgradeDataList[m_nUpgradeStep].m_nIndex					= -1;

		m_cOKButton.enabled = false;
		m_cOKButtonSpr.color = m_cDeActiveColor;
		m_cOKButtonStr.color = m_cDeActiveColor;
	}

	/// <summary>
	/// Clears both slots, every store mark and the preview, and returns to choosing the base with
	/// price 0 and OK disabled.
	/// </summary>
	private void DataReset(){
		// ストアを未選択に
		for(int i = 0; i < m_lcStoreDataList.Count; i++){
			m_lcStoreDataList[i].m_bBase			= false;
			m_lcStoreDataList[i].m_bUnSelect		= (m_lcStoreDataList[i].m_cSkillItemData.m_cSkillItemUsrd.mixCount >= 1);
			m_lcStoreDataList[i].m_bSelect			= false;
			m_lcStoreViweList[i].m_cSelectIcon.enabled 	= false;
			m_lcStoreViweList[i].m_cCUnSelect.enabled	= m_lcStoreDataList[i].m_bUnSelect;
		}
		m_nUpgradeStep = 0;

		for(int i = 0; i < m_lcUpgradeViweList.Count; i++){
			m_lcUpgradeDataList[i].m_nIndex							= -1;
			m_lcUpgradeViweList[i].SetSkillItemEnable(false);
			// Only slot 0 gets the select frame, matching step 0.
			m_lcUpgradeViweList[i].m_cSelectIcon.enabled			= (i == 0);		// 枠:ボタン
			m_lcUpgradeViweList[i].m_cFixSelectIcon.enabled			= false;		// 枠:セット済み
		}

		m_cResultViwet.SetSkillItemEnable(false);
		m_cResultViwet.m_cMixIcon.enabled			= false;
		m_cResultViwet.m_cFixSelectIcon.enabled		= false;

		m_nPrice = 0;
		m_cPriceLabel.text = m_nPrice.ToString();
		m_cOKButton.enabled = false;
		m_cOKButtonSpr.color = m_cDeActiveColor;
		m_cOKButtonStr.color = m_cDeActiveColor;
	}
	
	/// <summary>
	/// Fills the preview from the mixed entity returned by GetSkillItemMix.
	/// </summary>
	private void SetResultSkillItem(SkillItemEntity nRet){
		// 結果画面に
		m_cResultViwet.m_cObject.SetActive(true);
		m_cResultViwet.m_cSkillItem.spriteName	= "ui_status_skill_" + nRet.m_cSkillItemUsrd.rare.ToString("00");
		m_cResultViwet.m_cSushiIcon.spriteName	= UIStatusUtil.GetSushiIconName(nRet);
		m_cResultViwet.SetSkillItemEnable(true);

		// A type code that matches no case leaves that label's previous text.
		int[] nType			= UIStatusUtil.GetAttrType(nRet);
		for(int i = 0; i < m_nSTRENGTH_COUNT; i++){

			switch(nType[i]){
			case (int)UIStatusUtil.ESTATUS_ICON_TYPE.eICON_ATTACK:		//攻撃
				m_cResultViwet.m_cAtrLabel[i].text 	= nRet.m_cSkillItemUsrd.attack.ToString();
				break;
			case (int)UIStatusUtil.ESTATUS_ICON_TYPE.eICON_CRITICAL:	//知力
				m_cResultViwet.m_cAtrLabel[i].text 	= nRet.m_cSkillItemUsrd.critical.ToString();
				break;
			case (int)UIStatusUtil.ESTATUS_ICON_TYPE.eICON_DEFENSE:		//防御
				m_cResultViwet.m_cAtrLabel[i].text 	= nRet.m_cSkillItemUsrd.defense.ToString();
				break;
			case (int)UIStatusUtil.ESTATUS_ICON_TYPE.eICON_LIFE:		//体力
				m_cResultViwet.m_cAtrLabel[i].text 	= nRet.m_cSkillItemUsrd.life.ToString();
				break;
			case (int)UIStatusUtil.ESTATUS_ICON_TYPE.eICON_SKILL:		//テク
				m_cResultViwet.m_cAtrLabel[i].text 	= nRet.m_cSkillItemUsrd.skill.ToString();
				break;
			}

			m_cResultViwet.m_cCAtrIcon[i].spriteName 	= "ui_status_skill_icon_" + nType[i].ToString("00");
			// Unlike the store view, visibility here depends on the type code being 0 or more, not
			// on the value, so a zero stat is still shown.
			m_cResultViwet.m_cCAtrIcon[i].enabled 		= (nType[i] >= 0);
			m_cResultViwet.m_cAtrLabel[i].enabled	 	= (nType[i] >= 0);
			m_cResultViwet.m_cMixIcon.enabled			= true;
			m_cResultViwet.m_cFixSelectIcon.enabled		= true;
		}
	}

	/// <summary>
	/// Each case sorts by one stat in descending order and breaks ties by ascending m_nIndex. For
	/// attack values 30 and 50, -(30 - 50) = 20 &gt; 0, so 50 comes first. A sort type that matches
	/// no case leaves the order and the label unchanged.
	/// </summary>
	private void StoreListSort(int nSortType){
		switch(nSortType){
		case (int)UIStatusUtil.ESTATUS_SORTTYPE.eSORT_LIFE:
			m_lcStoreDataList.Sort(new MultiKeyComp<SkillItemData>(
				(a, b) => -(a.m_cSkillItemData.m_cSkillItemUsrd.life - b.m_cSkillItemData.m_cSkillItemUsrd.life),
				(a, b) =>  (a.m_nIndex - b.m_nIndex)
			));

			m_cSortLabel.text = GameText.GetInstance().GetText(EGAMETEXT.SORT_LIFE);
			break;
			
		case (int)UIStatusUtil.ESTATUS_SORTTYPE.eSORT_ATTACK:
			m_lcStoreDataList.Sort(new MultiKeyComp<SkillItemData>(
				(a, b) => -(a.m_cSkillItemData.m_cSkillItemUsrd.attack - b.m_cSkillItemData.m_cSkillItemUsrd.attack),
				(a, b) =>  (a.m_nIndex - b.m_nIndex)
            ));

			m_cSortLabel.text = GameText.GetInstance().GetText(EGAMETEXT.SORT_ATTACK);
			break;
			
		case (int)UIStatusUtil.ESTATUS_SORTTYPE.eSORT_DEFENSE:
			m_lcStoreDataList.Sort(new MultiKeyComp<SkillItemData>(
				(a, b) => -(a.m_cSkillItemData.m_cSkillItemUsrd.defense - b.m_cSkillItemData.m_cSkillItemUsrd.defense),
				(a, b) =>  (a.m_nIndex - b.m_nIndex)
			));

			m_cSortLabel.text = GameText.GetInstance().GetText(EGAMETEXT.SORT_GUARD);
			break;
			
		case (int)UIStatusUtil.ESTATUS_SORTTYPE.eSORT_CRITICAL:
			m_lcStoreDataList.Sort(new MultiKeyComp<SkillItemData>(
				(a, b) => -(a.m_cSkillItemData.m_cSkillItemUsrd.critical - b.m_cSkillItemData.m_cSkillItemUsrd.critical),
				(a, b) =>  (a.m_nIndex - b.m_nIndex)
            ));

			m_cSortLabel.text = GameText.GetInstance().GetText(EGAMETEXT.SORT_CRITICAL);
			break;
			
		case (int)UIStatusUtil.ESTATUS_SORTTYPE.eSORT_SKILL:
			m_lcStoreDataList.Sort(new MultiKeyComp<SkillItemData>(
				(a, b) => -(a.m_cSkillItemData.m_cSkillItemUsrd.skill - b.m_cSkillItemData.m_cSkillItemUsrd.skill),
				(a, b) =>  (a.m_nIndex - b.m_nIndex)
            ));

			m_cSortLabel.text = GameText.GetInstance().GetText(EGAMETEXT.SORT_SKILL);
			break;
						
		case (int)UIStatusUtil.ESTATUS_SORTTYPE.eSORT_RATE:
			m_lcStoreDataList.Sort(new MultiKeyComp<SkillItemData>(
				(a, b) => -(a.m_cSkillItemData.m_cSkillItemUsrd.rare - b.m_cSkillItemData.m_cSkillItemUsrd.rare),
				(a, b) =>  (a.m_nIndex - b.m_nIndex)
			));

			m_cSortLabel.text = GameText.GetInstance().GetText(EGAMETEXT.SORT_RARITY);
			break;

		}
	}

	/// <summary>
	/// Returns true only for an item that is neither equipped nor marked unselectable.
	/// </summary>
	private bool CheckStrength(SkillItemData cCheckData){
		if(cCheckData.m_bEquip){
			return false;
		}
		if(cCheckData.m_bUnSelect){
			return false;
		}

		return true;
	}


	/*************************************************/
	//	汎用
	/*************************************************/
	private void StartAnim(string sAnimaName, float time){
		foreach(AnimationState anim in animation) {
		    if (anim.name.Contains(sAnimaName)) {
				anim.time = time;
				 animation.Stop();
		        animation.Play(anim.name);
				break;
			}
		}
	}
	/// <summary>
	/// Reports finished only when every matching state's time has reached its length; when no state
	/// matches, it returns true at once.
	/// </summary>
	private bool EndAnimation(string sAnimaName){
		foreach(AnimationState anim in animation) {
			if(anim.name.Contains(sAnimaName)){
				if(anim.length > anim.time){
					return false;
				}
			}
		}
		return true;
	}

	/*************************************************/
	//	ボタンコールバック
	/*************************************************/
	// 戻る
	public override void OnClick_Cancel(GameObject obj){
		if(m_nUpgradeStep == 2){
			return;
		}
		
		UISceneManager.UIChange(EUI_TYPE.eUISKILLDETAIL, true);
		SoundManager.EasyPlaySE(SoundLabel.SE.CANCEL01);
	}

	// 決定
	public override void OnClick_OK(GameObject obj){	
		if(m_nUpgradeStep == 2){
			return;
		}

		// 強化
		if(m_nUpgradeStep == (int)EUpgradeStep.eUpgradeOne){			// 素材が乗っていたらエンハンスOK
		

			// 強化をしたものの中に「虹カレー」が存在するか
			bool bNumbergraterthanthree = false;
			// Starts at 1 so only material slots are checked, never the base; a rarity of 4 or
			// more selects the other message.
			for(int i = 1; i < m_nSTRENGTH_COUNT; i++){
				if(m_lcUpgradeDataList[i].m_cSkillItemData.m_cSkillItemUsrd.rare >= 4){
					bNumbergraterthanthree = true;
					break;
				}
			}
		
			GameText cText = GameText.GetInstance();

			string sText = null;
			
			if(bNumbergraterthanthree){
				sText = cText.GetText(EGAMETEXT.SKILL_DIALOG_GOUSEI_3);
			}
			else{
				sText = cText.GetText(EGAMETEXT.SKILL_DIALOG_GOUSEI_1);
			}
			sText = sText.Replace("<num>", m_nPrice.ToString());
			
			UIDialogShow2(EGAMETEXT.DIALOG_CONFIRM_TITLE, sText, EGAMETEXT.YES, EGAMETEXT.NO, MixDialogCallback);
			// Clicks stay locked until MixDialogCallback answers.
			SetLockClick(true);

			base.OnClick_OK(obj);
			SoundManager.EasyPlaySE(SoundLabel.SE.ENTER01);
		}
	}

	// その他
	public override void OnClick_Misc(GameObject obj){
		if(m_nUpgradeStep == 2){
			return;
		}
			
		// Select
		if(obj.name.Contains("Base")){
			bool bOn = false;
			if(m_lcUpgradeDataList[0].m_nIndex >= 0){
				bOn = true;
			}

			if(bOn){
				SoundManager.EasyPlaySE(SoundLabel.SE.SELECT02);
			}
			DataReset();
		}
		
		// Select
		if(obj.name.Contains("Strength")){
			int nCnt = 0;
			if(!Int32.TryParse(obj.name.Substring(obj.name.Length - 2), out nCnt)){
				nCnt = -1;
			}

			if(m_nUpgradeStep > 0 && m_lcUpgradeDataList[nCnt].m_nIndex >= 0){
				Reset(nCnt);
				SoundManager.EasyPlaySE(SoundLabel.SE.SELECT02);
			}
		}
		// Cycles the sort mode, e.g. 5 + 1 = 6, and 6 % 6 = 0.
		if(obj.name.Contains("Button_Sort")){
			m_nListType++;
			m_nListType = m_nListType % 6;
			StoreListSort(m_nListType);
			RefreshStoreView();
			SoundManager.EasyPlaySE(SoundLabel.SE.SELECT02);
		}
	}

    /// <summary>
    /// nNum is a position in the current, sorted store list. Positions past its end are ignored,
    /// and unselectable items play the error sound.
    /// </summary>
    public override void OnClick_Select(GameObject obj, int nNum){
		if(m_nUpgradeStep == 2){
			return;
		}

		if(m_lcStoreDataList.Count > nNum){
			if(!m_lcStoreDataList[nNum].m_bUnSelect){
				SetUpgradeSkillItem(m_lcStoreDataList[nNum]);
				SoundManager.EasyPlaySE(SoundLabel.SE.SELECT02);
			}
			else{
				SoundManager.EasyPlaySE(SoundLabel.SE.ERROR01);
			}
		}
	}

	/// <summary>
	/// A "yes" at step 1 is checked locally first. Code 1000 sends the compose request with both
	/// item IDs, and codes 9000, 9001 and 9005 open the money dialog with the shortfall, e.g. price
	/// 500 and money 300 give 200. Other codes do nothing.
	/// </summary>
	private void MixDialogCallback(bool ret)
	{
		if(ret == true){
			if(m_nUpgradeStep == (int)EUpgradeStep.eUpgradeOne){			// 素材が乗っていたらエンハンスOK
				GPCResult cResult = GameParamChecker.EnhanceSkillItem(m_lcUpgradeDataList[(int)EUpgradeStep.eBase].m_cSkillItemData, m_lcUpgradeDataList[(int)EUpgradeStep.eUpgradeOne].m_cSkillItemData);
				switch (cResult.m_nResultCord)
				{
					case 1000:
						APIManager.GetInstance().EnhanceSkillItem(ConnectSaver,
							m_lcUpgradeDataList[(int)EUpgradeStep.eBase].m_cSkillItemData.m_cSkillItemUsrd.ID,
							m_lcUpgradeDataList[(int)EUpgradeStep.eUpgradeOne].m_cSkillItemData.m_cSkillItemUsrd.ID);
						
						break;
					case 9000:
					case 9001:
					case 9005:
						UIDialogShow_NoGameMoney(m_nPrice - GameParam.GetGameMoney(), DialogWarningCallBack);
						break;
				}
			}
		}
		// Unlocks clicks on every path, including right after the request is sent; input is
		// blocked again only once ConnectSaver sets step 2.
		SetLockClick(false);
	}

	// データの保存(エンハンス)
	private void ConnectSaver(APIResult eRet)
    {
        switch (eRet.m_eClientResult)
        {
            case EAPI_CL_RESULT.eOK:
				StartAnim("UIWeaponUpgrade_Upgrade", 0f);
				SetLockClick(false);
				m_nUpgradeStep = (int)EUpgradeStep.eUpgradeResult;

				SoundManager.EasyPlaySE(SoundLabel.SE.POWERUP02);
                break;
            case EAPI_CL_RESULT.eREOPEN:
                break;
        }

    }
	
	/// <summary>
	/// Releases the click lock whatever the answer.
	/// </summary>
	private void ErrorDialogCallback(bool ret)
	{
		if(ret == true){
		}		
		SetLockClick(false);
	}
	
	/// <summary>
	/// A "yes" rebuilds the screen in the same order as UIStart, so the store reloads the entity
	/// list after the compose. Either answer unlocks clicks.
	/// </summary>
	private void CreateDialogCallback(bool ret)
	{
		if(ret == true){
			StoreInit();
			StrengthPlateInit();
			ResetResult();
		}		
		SetLockClick(false);
	}
	
	/// <summary>
	/// On OK, switches to the shop, sets its title and, if the top menu exists, shows its shop
	/// sprite.
	/// </summary>
	private void DialogWarningCallBack(bool bRet)
	{
		// OKボタン
		if (bRet == true) {
			UISceneManager.UIChange(EUI_TYPE.eUISHOP, true);
			UISceneManager.UITitleChange(EGAMETEXT.UI_SHOP_TOP);			
			UIMenuTop cTop = UISceneManager.GetUIBase(EUI_TYPE.eUIMENUTOP) as UIMenuTop;
			if(cTop != null){
				cTop.ShowShopSprite();
			}
		}
		SetLockClick(false);
	}

	public void SetCharaData(CharaEntity cCharaEntity){
	}
}
