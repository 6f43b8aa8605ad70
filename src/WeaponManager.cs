/*
 * Loads the weapon master, skill, skill-set, skill-shop and weapon-ball tables from text resources
 * when Start runs, and registers the instance in s_cInstance. The static helpers all go through
 * that instance, so Start must have run before any of them is called. SetWeapon and
 * SwitchWeaponPlayer instantiate or move weapon models and parent them under a hand or main joint
 * of a character hierarchy. GetDefaultWeaponData and SetupPlayerWeaponData fill a caller-supplied
 * WeaponData, either with raw master values or with values adjusted by GameParam growth terms.
 * Weapon-ball entries are stored in an array indexed directly by their ID.
 */
using UnityEngine;
using System.Collections.Generic;

//-------------------------
public class WeaponManager {
	/// <summary>
	/// Path below the character root, resolved with Transform.Find, to the joint that holds a
	/// left-hand weapon.
	/// </summary>
	public const string	c_strJointLeft	= "move/mn_c_main/mn_c_spine_01/mn_c_spine_02/mn_l_collar/mn_l_shoulder/mn_l_elbow/mn_l_wrist/wp_l_wrist";
	public const string	c_strJointRight	= "move/mn_c_main/mn_c_spine_01/mn_c_spine_02/mn_r_collar/mn_r_shoulder/mn_r_elbow/mn_r_wrist/wp_r_wrist";
	/// <summary>
	/// Fallback joint, used when the master table gives a hand that is neither left nor right.
	/// </summary>
	public const string	c_strJointMain	= "move/mn_c_main/";
	
	/// <summary>
	/// Weapon master table; it stays null until LoadWeaponData deserializes it, and GetWeaponDB
	/// reads its data directly.
	/// </summary>
	public WeaponMstd			m_cWeaponMstd;
	/// <summary>
	/// Weapon-ball entries indexed by their own ID. The array stays null until LoadWeaponBallDB
	/// loads at least one entry, and IDs with no entry leave null slots.
	/// </summary>
	private WeaponBallData[]	m_acWeaponBallData;

	//-------------------------
	public WeaponSkillDB	m_cWeaponSkillDB = new WeaponSkillDB();
	private WeaponBallDB	m_cWeaponBallDB	 = new WeaponBallDB();

	public static WeaponData s_sDefaultWeaponData = new WeaponData();
	/// <summary>
	/// Set by Start; static helpers that dereference it without a check need Start to have run
	/// first.
	/// </summary>
	public static WeaponManager s_cInstance;
	/// <summary>
	/// Indexed by (int)EWEAPON_TYPE in EasyGetWeaponTypeName. Slot 0 is DUMMY, so type values 1 to
	/// 5 reach the real names, and any value outside 0 to 5 throws IndexOutOfRangeException.
	/// </summary>
	public static EGAMETEXT[] s_anWeaponTypeName = new EGAMETEXT[]{
		EGAMETEXT.DUMMY, 
		EGAMETEXT.CHARA_WEAPON_TYPE01,	// 大剣
		EGAMETEXT.CHARA_WEAPON_TYPE02,	// 弓
		EGAMETEXT.CHARA_WEAPON_TYPE03,	// 盾
		EGAMETEXT.CHARA_WEAPON_TYPE04,	// 双剣
		EGAMETEXT.CHARA_WEAPON_TYPE05,	// 槍
	};
	
	//-------------------------
	public void Start(){
		// Each loader below logs and returns on failure instead of throwing, so later tables still
		// load when an earlier one fails.
		s_cInstance = this;
		LoadWeaponData();
		LoadWeaponSkill();
		LoadWeaponSkillSet();
		LoadWeaponSkillShop();
		LoadWeaponBallDB();
	}
	//-------------------------
	public static void ActionStart(){
	}
	//-------------------------
	public enum EWEAPON_HAND{
		/// <summary>
		/// Values are implicit: eNON 0, eRIGHT 1, eLEFT 2. GetAttachHand casts the master table's
		/// integer straight to this enum, so those are the numbers the table must use.
		/// </summary>
		eNON,
		eRIGHT,
		eLEFT,
	}
	
	/// <summary>
	/// Returns null when the weapon ID is unknown. When the joint path is missing, the weapon is
	/// still returned but left unparented at its instantiated transform. The ref parameter is only
	/// read.
	/// </summary>
	public static GameObject SetWeapon( ref GameObject cGameObject, int nWeaponID, int nAttr ){
		GameObject cWeaponObj = s_cInstance.CreateWeapon(nWeaponID, nAttr);
		if( cWeaponObj ){
			string strAttachJointName;
			// Any value other than left or right, including eNON, falls through to the main joint.
			EWEAPON_HAND eHand = GetAttachHand(nWeaponID);
			if( eHand == EWEAPON_HAND.eLEFT ){
				strAttachJointName = c_strJointLeft;
			} else if( eHand == EWEAPON_HAND.eRIGHT ){
				strAttachJointName = c_strJointRight;
			} else {
				strAttachJointName = c_strJointMain;
			}
			
			Transform cJointXform = cGameObject.transform.Find(strAttachJointName);
			if( cJointXform ){
				cWeaponObj.transform.parent        = cJointXform;
				// Resets local transform so the weapon sits at the joint origin with the joint's
				// rotation and unit scale; prefab offsets would otherwise carry over.
				cWeaponObj.transform.localPosition = GlobalParam.vZero;
				cWeaponObj.transform.localRotation = GlobalParam.qIdentity;
				cWeaponObj.transform.localScale    = GlobalParam.vOne;
			}
		}
		return cWeaponObj;
	}
	
	/// <summary>
	/// An unknown weapon ID defaults to the right hand.
	/// </summary>
	public static EWEAPON_HAND GetAttachHand(int nWeaponID){
		WeaponDB	cWeaponDB	= s_cInstance.GetWeaponDB(nWeaponID);
		if( cWeaponDB != null ){
			EWEAPON_HAND eResult = (EWEAPON_HAND)cWeaponDB.GetHand();
			return eResult;
		}
		return EWEAPON_HAND.eRIGHT;
	}

	/// <summary>
	/// Moves the existing player weapon rather than creating one; any hand other than eLEFT, eNON
	/// included, goes to the right joint. The method does nothing if the player, the weapon or the
	/// joint is missing.
	/// </summary>
	public static void SwitchWeaponPlayer( EWEAPON_HAND eHand ){
		GameObject cPlayerObj = CharaManager.GetPlayerGameObj();
		GameObject cPlayerWeaponObj = CharaManager.GetPlayerWeaponGameObj();
		if (cPlayerObj && cPlayerWeaponObj) {
			Transform cJointXform;
			if (eHand == EWEAPON_HAND.eLEFT) {
				cJointXform = cPlayerObj.transform.Find (c_strJointLeft);
			} else {
				cJointXform = cPlayerObj.transform.Find (c_strJointRight);
			}
			if (cJointXform) {
				cPlayerWeaponObj.transform.parent        = cJointXform;
				cPlayerWeaponObj.transform.localPosition = GlobalParam.vZero;
				cPlayerWeaponObj.transform.localRotation = GlobalParam.qIdentity;
				cPlayerWeaponObj.transform.localScale    = GlobalParam.vOne;
			}
		}
	}
	
	/// <summary>
	/// Copies unmodified master values and zeroes attribute level and attributes. The ID must exist
	/// in the master table, since the lookup result is used without a null check.
	/// </summary>
	public static void GetDefaultWeaponData( int nWeaponID, WeaponData cWeaponData ){
		WeaponDB	cWeaponDB	= s_cInstance.GetWeaponDB(nWeaponID);
		cWeaponData.SetID(cWeaponDB.GetID());
		cWeaponData.SetAttack(cWeaponDB.GetAttack());
		cWeaponData.SetWeight(cWeaponDB.GetWeight());
		cWeaponData.SetAttrLevel(0);
		cWeaponData.SetAttributes(0);
		cWeaponData.SetAttackOffset(cWeaponDB.GetAttackOffset());
	}

	/// <summary>
	/// Leaves cWeaponData untouched when there is no active player entity or the ID is unknown.
	/// </summary>
	public static void SetupPlayerWeaponData( int nWeaponID, WeaponData cWeaponData ){
		CharaEntity cPlayerEntity = GameParam.GetActivePlayerEntity();
		if( cPlayerEntity != null ){
			WeaponDB	cWeaponDB	= s_cInstance.GetWeaponDB(nWeaponID);
			if( cWeaponDB != null ){
				// Attack and weight get (base + add) × scale growth, the attribute level comes
				// from growth alone, and the attributes come from the player's weapon set.
				int		nAttack		= CalcPlayerGlowUpAttack(cWeaponDB.GetAttack());
				int		nWeight		= CalcPlayerGlowUpWeight(cWeaponDB.GetWeight());
				int		nAttrLvl	= CalcPlayerGlowupAttrLvl(cPlayerEntity);
				int		nAttrs		= CalcPlayerGlowupAttr(cPlayerEntity);
				float	fAttackOfs	= cWeaponDB.GetAttackOffset();

				cWeaponData.SetID( cWeaponDB.GetID() );
				cWeaponData.SetAttack( nAttack );
				cWeaponData.SetWeight( nWeight );
				cWeaponData.SetAttrLevel( nAttrLvl );
				cWeaponData.SetAttributes( nAttrs );
				cWeaponData.SetAttackOffset( fAttackOfs );
			}
		}
	}

	//-------------------------
	private void LoadWeaponData(){
		// Resources paths are relative to a Resources folder and carry no file extension.
		TextAsset	txt  = Resources.Load("Weapon/Data/weapon_db", typeof(TextAsset)) as TextAsset;
		if(txt){
			m_cWeaponMstd = JsonUtil.Deserialize<WeaponMstd>(txt.text);
			// A failed parse leaves m_cWeaponMstd null, which later GetWeaponDB calls depend on.
			if(m_cWeaponMstd == null){
				Debug.Log("WeaponManager.LoadWeaponData() : Error!!");
				return;
			}
		} else {
			Debug.Log("WeaponManager.LoadWeaponData() : Error!!");
		}
	}
	//-------------------------
	private void LoadWeaponSkill(){
		if( m_cWeaponSkillDB != null ){
			TextAsset	txt  = Resources.Load("Weapon/Data/weapon_skill_db", typeof(TextAsset)) as TextAsset;
			if(txt){

				bool bSuccess = m_cWeaponSkillDB.LoadSkillData(txt.text);
				if( !bSuccess ){
					Debug.Log("WeaponManager.LoadWeaponSkill() : Error!!");
				}

			} else {
				Debug.Log("WeaponManager.LoadWeaponSkill() : Error!!");
			}

		}
	}
	//-------------------------
	private void LoadWeaponSkillSet(){
		if( m_cWeaponSkillDB != null ){
			TextAsset	txt  = Resources.Load("Weapon/Data/weapon_skillset_db", typeof(TextAsset)) as TextAsset;
			if(txt){
				
				// Skill, skill-set and skill-shop loaders all fill the same m_cWeaponSkillDB, each
				// from its own text resource.
				bool bSuccess = m_cWeaponSkillDB.LoadSkillTblData(txt.text);
				if( !bSuccess ){
					Debug.Log("WeaponManager.LoadWeaponSkillSet() : Error!!");
				}
				
			} else {
				Debug.Log("WeaponManager.LoadWeaponSkillSet() : Error!!");
			}
			
		}
	}
	//-------------------------
	private void LoadWeaponSkillShop(){
		if( m_cWeaponSkillDB != null ){
			TextAsset	txt  = Resources.Load("Weapon/Data/weapon_skillshop_db", typeof(TextAsset)) as TextAsset;
			if(txt){
				
				bool bSuccess = m_cWeaponSkillDB.LoadSkillShopData(txt.text);
				if( !bSuccess ){
					Debug.Log("WeaponManager.LoadWeaponSkillShop() : Error!!");
				}
				
			} else {
				Debug.Log("WeaponManager.LoadWeaponSkillShop() : Error!!");
			}
			
		}
	}
	//-------------------------
	public bool LoadWeaponBallDB(){
		// Starts true, so a missing resource returns true with the lookup array still null; only a
		// failed LoadData returns false.
		bool	bResult = true;

		TextAsset	txt  = Resources.Load("Weapon/Data/weapon_ball_db", typeof(TextAsset)) as TextAsset;
		if(txt != null){
			bResult = m_cWeaponBallDB.LoadData(txt.text);
			if(!bResult){
				Debug.Log("WeaponManager.LoadWeaponBallDB() : Error!! m_cWeaponBallDB.LoadData();");
			} else {
				int	nCount = m_cWeaponBallDB.m_cWeaponBallData.data.Count;
				if( nCount > 0 ){
					// Finds the largest ID to size the array; for IDs 3, 7 and 5 the array gets
					// length 8, with slots 0, 1, 2, 4 and 6 left null.
					int	nMaxID = 0;
					List<WeaponBallData>	cWeaponBallList = m_cWeaponBallDB.m_cWeaponBallData.data;
					for( int i=0; i<nCount; i++ ){
						if( nMaxID < (cWeaponBallList[i].GetID()) ){
							nMaxID = (cWeaponBallList[i].GetID());
						}
					}

					// 配列確保
					m_acWeaponBallData = new WeaponBallData[nMaxID+1];
					for( int i=0; i<nCount; i++ ){
						// If two entries share an ID, the later one in the list overwrites the
						// earlier.
						m_acWeaponBallData[cWeaponBallList[i].GetID()] = cWeaponBallList[i];
					}
				}
			}
		}

		return bResult;
	}
	//-------------------------
	public WeaponBallUsrd CreateWeaponBall(int nWeaponBallID){
		// Returns null for an unloaded array, an ID outside 0 to Length−1, or an empty slot;
		// otherwise the entry's GetRandomWeaponBall picks the result.
		if( m_acWeaponBallData == null || nWeaponBallID < 0 || nWeaponBallID >= m_acWeaponBallData.Length ){ return null; }
		if( m_acWeaponBallData == null || m_acWeaponBallData[nWeaponBallID] == null ){ return null; }
		return m_acWeaponBallData[nWeaponBallID].GetRandomWeaponBall();
	}
	//-------------------------
	private GameObject CreateWeapon( int nWeaponID, int nAttr ){
		WeaponDB	cWeaponDB	= GetWeaponDB(nWeaponID);
		if(cWeaponDB != null){
			// An attribute of 0 is treated as 1 for the model name; other values pass through as
			// given.
			if( nAttr == 0 ){
				nAttr = 1;
			}
			string	strModelName = "Weapon/Model/1.0.0/" + cWeaponDB.GetModelName(nAttr);
			GameObject 	cWeaponObj = Resources.Load(strModelName,typeof(GameObject)) as GameObject;
			// Instantiates a copy of the loaded prefab, so the model must exist at the built path,
			// because Instantiate throws on a null object.
			return (GameObject)Object.Instantiate((Object)cWeaponObj);
		}
		return null;
	}
	
	//-------------------------
	public WeaponDB GetWeaponDB(int nWeaponID){
		// Linear scan; the first entry with a matching ID wins.
		foreach(WeaponDB cWeaponDB in m_cWeaponMstd.data){
			if(cWeaponDB.GetID() == nWeaponID){ return cWeaponDB; }
		}
		return null;
	}
	//-------------------------
	public static WeaponDB EasyGetWeaponDB(int nWeaponID){
		// The Easy helpers return null or 0 when Start has not run, instead of throwing.
		if( s_cInstance != null ){
			return s_cInstance.GetWeaponDB(nWeaponID);
		}
		return null;
	}
	//-------------------------
	public static WeaponSkillDB EasyGetWeaponSkillDB(){
		if( s_cInstance != null ){
			return s_cInstance.m_cWeaponSkillDB;
		}
		return null;
	}
	//-------------------------
	public static int GetSkillTabelID(CharacterUsrd cCharaUsrd = null){
		CharaData cCharaData = CharaData.s_cInstance;
		if( cCharaData == null || cCharaUsrd == null ){ return 0; }

		CharaPlayerData cPlayerData = cCharaData.GetPlayerData(cCharaUsrd);
		if( cPlayerData == null ){ return 0; }
		
		int	nWeaponID = cPlayerData.GetWeaponID();
		WeaponDB	cWeaponDB = WeaponManager.EasyGetWeaponDB(nWeaponID);
		if( cWeaponDB == null ){ return 0; }
		return cWeaponDB.GetSkillTabelID();
	}
	//-------------------------
	public static int GetSkillTabelID(CharaPlayerData cPlayerData){
		CharaData cCharaData = CharaData.s_cInstance;
		if( cCharaData == null ){ return 0; }
		if( cPlayerData == null ){ return 0; }
		
		int	nWeaponID = cPlayerData.GetWeaponID();
		WeaponDB	cWeaponDB = WeaponManager.EasyGetWeaponDB(nWeaponID);
		if( cWeaponDB == null ){ return 0; }
		return cWeaponDB.GetSkillTabelID();
	}
	//-------------------------
	public static WeaponSkillTblData GetSkillTableData(CharacterUsrd cCharaUsrd = null){
		WeaponSkillDB cWeaponSkillDB = WeaponManager.EasyGetWeaponSkillDB();
		if( cWeaponSkillDB == null ){ return null; }

		int nSkillTabelID = GetSkillTabelID(cCharaUsrd);
		return cWeaponSkillDB.GetSkillSetData(nSkillTabelID);
	}
	//-------------------------
	public static WeaponSkillTblData GetSkillTableData(CharaPlayerData cPlayerData){
		WeaponSkillDB cWeaponSkillDB = WeaponManager.EasyGetWeaponSkillDB();
		if( cWeaponSkillDB == null ){ return null; }
		
		int nSkillTabelID = GetSkillTabelID(cPlayerData);
		return cWeaponSkillDB.GetSkillSetData(nSkillTabelID);
	}
	//-------------------------
	public static WeaponSkillData GetSkillData(CharacterUsrd cCharaUsrd = null, int nSetID = 0 ){
		WeaponSkillData cSkillData = null;
		
		WeaponSkillDB cWeaponSkillDB = WeaponManager.EasyGetWeaponSkillDB();
		if( cWeaponSkillDB == null ){ return null; }
		
		int nSkillTabelID = GetSkillTabelID(cCharaUsrd);
		WeaponSkillTblData cSkillTableData = cWeaponSkillDB.GetSkillSetData(nSkillTabelID);
		if( cSkillTableData != null ){
			int nSkillID = cSkillTableData.GetSkillID(nSetID);
			cSkillData = cWeaponSkillDB.GetSkillData(nSkillID);
		}
		
		return cSkillData;
	}
	
	//-------------------------
	private static int CalcPlayerGlowUpAttack(int nAttack){
		float	fAttack = nAttack;
		fAttack 	   += GameParam.GetAddWeaponGrowUp(0);
		fAttack 	   *= GameParam.GetScaleWeaponGrowUp(0);
		return (int)fAttack;
	}
	//-------------------------
	private static int CalcPlayerGlowUpWeight(int nWeight){
		// Index 1 selects the weight growth terms, using the same (base + add) × scale formula.
		float	fWeight = nWeight;
		fWeight		   += GameParam.GetAddWeaponGrowUp(1);
		fWeight		   *= GameParam.GetScaleWeaponGrowUp(1);
		return (int)fWeight;
	}
	//-------------------------
	private static int CalcPlayerGlowupAttrLvl(CharaEntity cPlayerEntity){
		// Starts from 0, so the level is add × scale (index 2); add 2 with scale 1.5 gives 3.
		float	fResult	= 0.0f;
		fResult += GameParam.GetAddWeaponGrowUp(2);
		fResult *= GameParam.GetScaleWeaponGrowUp(2);
		return (int)fResult;
	}
	//-------------------------
	private static int CalcPlayerGlowupAttr(CharaEntity cPlayerEntity){
		// Takes the attribute from the entity's weapon set and returns 0 for a null entity.
		if( cPlayerEntity != null ){
			return cPlayerEntity.m_cWeaponSet.GetWeaponAttr();
		}
		return 0;
	}

	//-------------------------
	public static int EasyGetWeaponBallMixMoney(int nMixCount){
		// Returns 0 when the instance or the skill DB is missing; otherwise the price for the
		// given mix count comes from the skill DB.
		if( s_cInstance == null ){ return 0; }
		if( s_cInstance.m_cWeaponSkillDB == null ){ return 0; }
		return s_cInstance.m_cWeaponSkillDB.GetWeaponBallMixMoney(nMixCount);
	}
	//-------------------------
	public static int EasyGetWeaponBallSellMoney(int nMixCount){
		// Same guards as the mix price; the sell price for the count also comes from the skill DB.
		if( s_cInstance == null ){ return 0; }
		if( s_cInstance.m_cWeaponSkillDB == null ){ return 0; }
		return s_cInstance.m_cWeaponSkillDB.GetWeaponBallSellMoney(nMixCount);
	}
	//-------------------------
	public static EGAMETEXT EasyGetWeaponTypeName(EWEAPON_TYPE eType){
		// The enum's integer value is used directly as the table index.
		int	nIndex = (int)eType;
		return s_anWeaponTypeName[nIndex];
	}
	//-------------------------
	// End
	//-------------------------
}
