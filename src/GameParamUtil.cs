/*
 * Keeps process-wide static lists of skill-item and weapon-ball entities, each as a scene list and
 * a UI list. Both lists hold the same entity objects. It also builds character, stall and result
 * entities from the save records exposed by GameParam. GetCharaEntity fills the lists on first
 * use, computes level-scaled stats and gives each character a committed equipment set and a UI
 * equipment set. Screens edit the UI side; the Fix methods copy it into the committed set and the
 * Return methods roll it back, and either one then re-syncs the two lists. The mix methods preview
 * or apply a merge of two items and drop the material from the scene list. The result section
 * gathers stage rewards and collection registrations and writes them back, and the last methods
 * validate and sort present-box entries and compute level-based rate multipliers.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Static only, so every list and both WeaponData objects below are shared by all callers for the
/// whole run; only InitEntity and the Create...List methods reset the lists.
/// </summary>
public static class GameParamUtil
{
	#region 完全移植

	// ---------------------------------------------------------
    // 内部変数

	/// <summary>
	/// 内部リスト(スキルアイテム)
	/// </summary>
	private static List<SkillItemEntity> s_lstSkillItemEntity = new List<SkillItemEntity>();

	/// <summary>
	/// 内部リスト(スキルアイテム)
	/// </summary>
	private static List<SkillItemEntity> s_lstUISkillItemEntity = new List<SkillItemEntity>();

	/// <summary>
	/// ウエポンボール
	/// </summary>
	private static List<WeaponBallEntity> s_lstWeaponBallEntity = new List<WeaponBallEntity>();
	
	/// <summary>
	/// ウエポンボール
	/// </summary>
	private static List<WeaponBallEntity> s_lstUIWeaponBallEntity = new List<WeaponBallEntity>();

	/// <summary>
	/// 武器管理クラス
	/// </summary>
	private static WeaponData s_cWeaponData = new WeaponData();
	
	/// <summary>
	/// 武器管理クラス
	/// </summary>
	private static WeaponData s_cWeaponDataBase = new WeaponData();
    
    // ---------------------------------------------------------
    // パラメータ初期化関数
    
    /// <summary>
    /// 初期化処理
    /// </summary>
    public static void InitEntity()
    {
        // Empties both skill-item lists and both weapon-ball lists, so the next GetCharaEntity
        // sees an empty skill list and rebuilds all four from GameParam; the two WeaponData
        // objects keep their contents.
        s_lstSkillItemEntity.Clear();
        s_lstUISkillItemEntity.Clear();
		s_lstWeaponBallEntity.Clear();
		s_lstUIWeaponBallEntity.Clear();
    }
    
    // ---------------------------------------------------------
    // ゲームパラメータアクセス関数（キャラクター）
	
	// ---------------------------------------------------------
	// CharacterUsrd → CharaParamData を作成し返す

	/// <summary>
	/// CharacterUsrd → CharaParamData を作成し返す
	/// </summary>
	public static CharaEntity GetCharaEntity(CharacterUsrd usrd)
	{
        // Lazy build: the lists are filled from save data the first time a character entity is
        // requested. Only the skill list is checked, so when the save has no skill items at all,
        // both list pairs are rebuilt on every call.
        if(s_lstSkillItemEntity.Count == 0)
        {
            CreateSkillItemEntityList();
			CreateWeaponBallEntityList();
        }
		
        // A missing CharaData singleton or a character ID with no parameter record gives null, so
        // callers must handle a null entity.
        CharaData cCharaData = CharaData.s_cInstance;
		if(cCharaData == null) return null;
		
        CharaParamData cCharaParam = cCharaData.GetCharaParam(usrd.characterID);
		if(cCharaParam == null) return null;
		
		// The entity keeps references to both the master parameters and the save record; later
		// methods such as GetWeaponName and GetWeaponData reach the save record through it.
		CharaEntity cCharaEntity = new CharaEntity();
		
		cCharaEntity.m_cCharaParam = cCharaParam;
		cCharaEntity.m_cCharaUsrd = usrd;
		
		cCharaEntity.m_nPlayerID = cCharaParam.GetPlayerID();
		
		// Level and exp are copied first because UpdateParameterLevelUp reads m_nLevel to rebuild
		// attack, defense, life, skill and critical; reversing the order would compute stats for
		// level 0.
		if(usrd != null)
		{
			//"あくまでも、fix と したときのみに戻す。"
			cCharaEntity.m_nLevel = usrd.level;
			cCharaEntity.m_nExp = usrd.exp;
			
			//"レベル と 表示レベル とは、関係ないよ、だから、別々で動きが異なるのだ。"
			UpdateParameterLevelUp(cCharaEntity);
			
			//"とりあえず、イニシャル、ベースが入っている、そのことを忘れない。"
			CharaData cCharaDataInit = CharaData.s_cInstance;
			if(cCharaDataInit != null)
			{
				//"アクティブスキルの設定。"
				//"厳密な、_StartSkill は save にも乗せる、本体を、レベルアップ、とか、スキル入れ替え、で変更になる、とか、ややこしくなるから、別途専用のにした。"
				cCharaEntity.m_nActiveSkillID = new int[2];
				// Only the first active-skill slot gets the character's initial skill and the
				// second is set to 0; the array is created only inside this branch, so it is not
				// assigned when CharaData is missing.
				cCharaEntity.m_nActiveSkillID[0] = cCharaDataInit.GetInitSkill( cCharaEntity.m_nPlayerID , 0 );
				cCharaEntity.m_nActiveSkillID[1]  =0;
			}
		}

        // スキルアイテム置き換え
        cCharaEntity.m_cSkillSet = new CharaEntitySkillSet(cCharaEntity);
        // Each character gets two skill sets and two weapon sets built from the same entity: the
        // non-UI sets hold the committed state, and the UI sets are what screens edit before a Fix
        // or Return call.
        cCharaEntity.m_cUISkillSet = new CharaEntitySkillSet(cCharaEntity);
		
		// 武器補正設置
		cCharaEntity.m_cWeaponSet = new CharaEntityWeaponSet(cCharaEntity);
        cCharaEntity.m_cUIWeaponSet = new CharaEntityWeaponSet(cCharaEntity);
		
		return cCharaEntity;
	}

    // ---------------------------------------------------------
    // UI と 実ステータスでスキルセットを置き換え
    
    /// <summary>
    /// 現在のUIスキルセットを確定して実ステータスに反映する
    /// </summary>
    public static void FixEntitySkillSet(CharaEntity cCharaEntity)
    {
        // Order matters: the UI set is copied into the committed set, the committed set refreshes
        // its equipped-ID table, and only then are the lists synced with bFixFlag true, which
        // takes the UI list as the source and overwrites the scene list.
        cCharaEntity.m_cSkillSet.CopySkillSet(cCharaEntity.m_cUISkillSet);
		cCharaEntity.m_cSkillSet.SetupEquipSkillItemID();
        UpdateSkillItemEntityList(cCharaEntity, true);
    }
    
    /// <summary>
    /// 現在のUIスキルセットをキャンセルして実ステータスに戻す
    /// </summary>
    public static void ReturnEntitySkillSet(CharaEntity cCharaEntity)
    {
        // 実ステータスからUIのスキルセットに反映
        cCharaEntity.m_cUISkillSet.CopySkillSet(cCharaEntity.m_cSkillSet);
        // With bFixFlag false the scene list is the source: equip flags are checked against the
        // committed set, and the UI list is overwritten with the scene list, which drops UI-only
        // changes.
        UpdateSkillItemEntityList(cCharaEntity, false);
    }
    
    // ---------------------------------------------------------
    // アクティブスキルをレベルから算出してステータスを更新する

	/// <summary>
	/// レベルアップ相当
	/// </summary>
	/// <param name='cCharaEntity'>
	/// c chara entity.
	/// </param>
	public static void UpdateParameterLevelUp(CharaEntity cCharaEntity)
	{
		//"倍率が入っているんだよ、アクティブスキルに。"
		CharaParamData cCharaParam = cCharaEntity.m_cCharaParam;
		// Stats are rebuilt from the master base values, not from the entity's current values, so
		// repeated calls give the same result; anything UpdateParameterItemBall applied earlier is
		// overwritten and has to be applied again afterwards.
		if(cCharaParam != null)
		{
			//"計算に必要な、あくまでもベースとなるもの。"
			int nPlayerID = cCharaEntity.m_nPlayerID;
			int nLevel = cCharaEntity.m_nLevel;
			
			cCharaEntity.m_nAttack = cCharaParam.GetAttack();
			// The first argument of CalcLevelParam selects the stat: 0 attack, 1 defense, 2 life,
			// 3 skill, 4 critical. UpdateParameterItemBall uses the same pairing with
			// CalcSkillItemPlayer.
			cCharaEntity.m_nAttack = CharaData.CalcLevelParam( 0 , cCharaEntity.m_nAttack , nPlayerID , nLevel );
			
			cCharaEntity.m_nDefense = cCharaParam.GetDefense();
			cCharaEntity.m_nDefense = CharaData.CalcLevelParam( 1 , cCharaEntity.m_nDefense , nPlayerID , nLevel );
			
			cCharaEntity.m_nLife = cCharaParam.GetLife();
			cCharaEntity.m_nLife = CharaData.CalcLevelParam( 2 , cCharaEntity.m_nLife , nPlayerID , nLevel );
			
			CharaPlayerData cPlayerData = CharaData.EasyGetPlayerData(cCharaParam);
			// Skill and critical come from the player data, not the parameter record; when no
			// player data is found they keep whatever values the entity already held.
			if(cPlayerData != null)
			{
				cCharaEntity.m_nSkill = cPlayerData.GetSkillPower();
				cCharaEntity.m_nSkill = CharaData.CalcLevelParam( 3 , cCharaEntity.m_nSkill , nPlayerID , nLevel );
				
				cCharaEntity.m_nCritical = cPlayerData.GetCriticalPower();
				cCharaEntity.m_nCritical = CharaData.CalcLevelParam( 4 , cCharaEntity.m_nCritical , nPlayerID , nLevel );
			}
		}
	}
	
	/// <summary>
	/// アイテム倍率相当
	/// </summary>
	/// <param name='cCharaEntity'>
	/// c chara entity.
	/// </param>
	public static void UpdateParameterItemBall(CharaEntity cCharaEntity)
	{
		//"倍率計算をしなくても、倍率1.0f なら、数値上は 1.0f乗なので、計算に含める実装に。"
		if(cCharaEntity != null)
		{
			// Each stat is transformed in place starting from its current value, so this must run
			// after UpdateParameterLevelUp, and calling it again without a fresh level-up rebuild
			// stacks the effect.
			cCharaEntity.m_nAttack = CharaData.CalcSkillItemPlayer( 0 , cCharaEntity.m_nAttack );
			cCharaEntity.m_nDefense = CharaData.CalcSkillItemPlayer( 1 , cCharaEntity.m_nDefense );
			cCharaEntity.m_nLife = CharaData.CalcSkillItemPlayer( 2 , cCharaEntity.m_nLife );
			cCharaEntity.m_nSkill = CharaData.CalcSkillItemPlayer( 3 , cCharaEntity.m_nSkill );
			cCharaEntity.m_nCritical = CharaData.CalcSkillItemPlayer( 4 , cCharaEntity.m_nCritical );
		}
		
	}

	// ---------------------------------------------------------
	// 特定キャラパーツに依存しない
	
	/// <summary>
	/// 武器の名前の取得
	/// </summary>
	/// <returns>
	/// The weapon name.
	/// </returns>
	/// <param name='cCharaEntity'>
	/// c chara entity.
	/// </param>
	public static string GetWeaponName(CharaEntity cCharaEntity)
	{
		// A missing link anywhere in the chain (CharaData, WeaponManager, entity, save record,
		// player data, weapon record) gives null rather than an exception, so callers must
		// null-check the name.
		CharaData cCharaData = CharaData.s_cInstance;
		if(cCharaData == null) return null;
		
		WeaponManager cWeaponManager = WeaponManager.s_cInstance;
		if(cWeaponManager == null) return null;
		
		if(cCharaEntity == null) return null;
		if(cCharaEntity.m_cCharaUsrd == null) return null;
		
		CharaPlayerData cData = cCharaData.GetPlayerData(cCharaEntity.m_cCharaUsrd);
		if(cData == null) return null;
		
		// The weapon comes from the player data tied to the save record, not from the entity's
		// weapon sets.
		int nWeaponID = cData.GetWeaponID();
		WeaponDB cWeaponDB = cWeaponManager.GetWeaponDB(nWeaponID);
		if(cWeaponDB == null) return null;
		
		return cWeaponDB.GetName();
	}

	// ---------------------------------------------------------
	// 内部リストの乱れを最適化

	/// <summary>
	/// 内部リストを刷新
	/// </summary>
	public static void RefreshEntityList()
	{
		// Rebuilds both list pairs from save data, which discards equip changes, stat changes and
		// removals made in memory since the last build; entity references that callers still hold
		// are no longer in the lists.
		CreateSkillItemEntityList();
		CreateWeaponBallEntityList();
	}

	// ---------------------------------------------------------
	// スキルアイテム

    /// <summary>
    /// スキルアイテムのエンティティリストを作成する
    /// </summary>
    public static void CreateSkillItemEntityList()
    {
        // Both lists are cleared before the CharaData check, so a missing singleton leaves them
        // empty rather than stale.
        s_lstSkillItemEntity.Clear();
        s_lstUISkillItemEntity.Clear();

        CharaData cCharaData = CharaData.s_cInstance;
        if(cCharaData == null) return;

		List<CharacterUsrd> lstCharacter = GameParam.GetCharacterList();
		int nCharacterCount = GameParam.GetCharacterCount();
		
        Dictionary<string,SkillItemUsrd> dicItems = GameParam.GetSkillItemList();
        // Creates one entity per saved skill item, in dictionary enumeration order. The key is
        // compared with every character's equipped IDs to decide the equip flag and the owner.
        foreach(KeyValuePair<string,SkillItemUsrd> cKvp in dicItems)
        {
			CharaParamData cEquipParam = null;
			
			//"つけている、つけていない、の判定。"
			bool bEquip = false;
			for(int i=0;i<nCharacterCount;++i)
			{
				//"スキルテーブルだから、つけているのかどうか？"
				int nSkilltableMax = lstCharacter[i].equipSkillItemIDs.Length;
				int nSkillitemMax = lstCharacter[i].equipSkillItemIDs[0].Length;
				for(int j=0;j<nSkilltableMax;++j)
				{
					for(int k=0;k<nSkillitemMax;++k)
					{
						//"スキルアイテムの 検索 すべきものがある、なかったら、空文字でいいんじゃね？。"
						if( cKvp.Key == lstCharacter[i].equipSkillItemIDs[j][k] )
						{
							bEquip = true;
							
							cEquipParam = cCharaData.GetCharaParam( lstCharacter[i].characterID );
							
							//"ループ終了。"
							i = nCharacterCount;
							j = nSkilltableMax;
							k = nSkillitemMax;
							break;
						}
					}
				}
			}

            SkillItemEntity cItemEntity = new SkillItemEntity();
            // The save record is copied, so later stat changes made through the entity, as
            // SkillItemMix does, go to the copy and not to the object held in GameParam's
            // dictionary.
            cItemEntity.m_cSkillItemUsrd = CopySkillItemUsrd(cKvp.Value);
            cItemEntity.m_bEquipSkillItem = bEquip;	//”装備中”なので。
            cItemEntity.m_cEquipParam = cEquipParam;
            // The same entity object goes into both lists, so a flag or stat change made through
            // one list is visible through the other; only membership and order can differ between
            // them.
            s_lstSkillItemEntity.Add(cItemEntity);
            s_lstUISkillItemEntity.Add(cItemEntity);
        }

    }
    
    /// <summary>
    /// スキルアイテムの装備状態を最新状態に更新する
    /// </summary>
    private static void UpdateSkillItemEntityList(CharaEntity cCharaEntity, bool bFixFlag)
    {
        // Nothing happens when CharaData is missing; otherwise cCharaEntity, its sets and its
        // parameter record are dereferenced without checks.
        CharaData cCharaData = CharaData.s_cInstance;
		if(cCharaData == null) return;
        
		
        List<SkillItemEntity> lstUI = null;
        List<SkillItemEntity> lstScene = null;
		CharaEntitySkillSet cSkillSet = null;
		// bFixFlag picks the direction: true reads equip state from the UI set and copies the UI
		// list over the scene list, and false reads the committed set and copies the scene list
		// over the UI list.
		if( bFixFlag ) {
			cSkillSet = cCharaEntity.m_cUISkillSet;
        	lstUI = s_lstUISkillItemEntity;
        	lstScene = s_lstSkillItemEntity;
		} else {
			cSkillSet = cCharaEntity.m_cSkillSet;
        	lstUI = s_lstSkillItemEntity;
        	lstScene = s_lstUISkillItemEntity;
		}
		CharaParamData cCharaParam = cCharaEntity.m_cCharaParam;
		// The set reports its number of table rows, and each row is scanned across five item
		// slots.
		int nSkillMax = cSkillSet.GetSkillBordTableMax();

        // item 確定
        foreach(SkillItemEntity cItemEntity in lstUI)
        {
			// 存在しないなら適当なIDをぶちこんでくる
			int nCharaParamId = -1;
			// Unowned items get -1, so only items already bound to this character's parameter ID
			// are re-checked below; items of other characters and unowned items keep their state.
			if(cItemEntity.m_cEquipParam != null) nCharaParamId = cItemEntity.m_cEquipParam.ID;
			
			//"判定をかけてみる。"
			if( nCharaParamId == cCharaParam.ID ) {
				bool bEquip = false;
	            // An item counts as equipped if its ID appears in any slot of any row; the break
	            // only leaves the slot loop, so later rows are still scanned but cannot reset
	            // bEquip.
	            for(int i = 0;i < nSkillMax;++i)
	            {
	                for(int j = 0;j < 5;++j)
	                {
	                    // get skill
	                    SkillItemEntity cSkill = cSkillSet.GetSkillItem( i , j );
	                    
	                    if(IsSameSkillItem(cItemEntity, cSkill))
	                    {
	                        bEquip = true;
	                        break;
	                    }
	                }
	            }
				// An equipped item is bound to this character; otherwise its owner is cleared, so
				// later syncs treat it as unowned (-1) and skip it.
				if( bEquip ) {
	            	// update
	            	cItemEntity.m_bEquipSkillItem = true;
	            	cItemEntity.m_cEquipParam = cCharaParam;
				} else {
	            	// set
	            	cItemEntity.m_bEquipSkillItem = false;
	            	cItemEntity.m_cEquipParam = null;
				}
			}
        }
        
        // copy and swap
        lstScene.Clear();
        // The target list is cleared and refilled with the source's references, so afterwards both
        // lists hold identical entries in identical order; an entity removed from only one list is
        // dropped from, or put back into, the other, depending on the direction.
        foreach(SkillItemEntity cItemEntity in lstUI) lstScene.Add( cItemEntity );
		
		// 後始末
		cCharaEntity.m_cUISkillSet.UpdateFixID();
		// Both sets refresh their fixed-ID state after every sync, whichever direction was used.
		cCharaEntity.m_cSkillSet.UpdateFixID();
    }

    /// <summary>
    /// 同じスキルアイテムかどうか
    /// </summary>
    private static bool IsSameSkillItem(SkillItemEntity cSkillItem01, SkillItemEntity cSkillItem02)
    {
        // Items match by save-record ID only, so a preview from GetSkillItemMix, which keeps the
        // base ID, compares equal to its base item; a null entity or record on either side never
        // matches.
        if(cSkillItem01 == null || cSkillItem02 == null) return false;
        
        if(cSkillItem01.m_cSkillItemUsrd == null || cSkillItem02.m_cSkillItemUsrd == null) return false;
        
        return cSkillItem01.m_cSkillItemUsrd.ID == cSkillItem02.m_cSkillItemUsrd.ID;
    }
    
    /// <summary>
    /// スキルアイテムを完全にコピーする
    /// </summary>
    public static SkillItemUsrd CopySkillItemUsrd(SkillItemUsrd cCopyBase)
    {
        // Always returns a new object; a null source gives a default record instead of null. The
        // icon field copied here is the value GetSkillItemIconName looks up as a shop food ID.
        SkillItemUsrd cItemUsrd = new SkillItemUsrd();
        if(cItemUsrd != null && cCopyBase != null)
        {
            cItemUsrd.ID = cCopyBase.ID;
			cItemUsrd.Version = cCopyBase.Version;
			
            cItemUsrd.rare = cCopyBase.rare;
            
            cItemUsrd.attack = cCopyBase.attack;
            cItemUsrd.defense = cCopyBase.defense;
            cItemUsrd.life = cCopyBase.life;
            cItemUsrd.skill = cCopyBase.skill;
            cItemUsrd.critical = cCopyBase.critical;
            
            cItemUsrd.mixCount = cCopyBase.mixCount;
            
            cItemUsrd.icon = cCopyBase.icon;
            cItemUsrd.charaID = cCopyBase.charaID;
        }
        return cItemUsrd;
    }
	
	/// <summary>
	/// スキルアイテムの内部リストを返す
	/// </summary>
	public static List<SkillItemEntity> GetSkillItemEntityList()
	{
		// Returns the live list, not a copy, so a caller that adds or removes entries changes what
		// the sync and search methods see.
		return s_lstSkillItemEntity;
	}

    /// <summary>
    /// スキルアイテムの内部リストを返す
    /// </summary>
    public static List<SkillItemEntity> GetUISkillItemEntityList()
    {
        return s_lstUISkillItemEntity;
    }
    
    // ---------------------------------------------------------
    // SkillItem 内部リスト操作関数
	
	/// <summary>
	/// SkillItemEntity  検索
	/// </summary>
	public static SkillItemEntity SearchSkillItemEntity(string strName)
	{
		//"ちゃんと用意しておくかんじ。"
		SkillItemEntity cEntity = null;
		
		// Only the empty string skips the scan. Otherwise the first entity whose record ID matches
		// is returned, or null if none matches; every entity in the list is expected to have a
		// record.
		if(strName != string.Empty) {
			foreach( SkillItemEntity cWork in s_lstSkillItemEntity ) {
				if(cWork.m_cSkillItemUsrd.ID == strName) {
					cEntity = cWork;
					break;
				}
			}
		}
		return cEntity;
	}

    /// <summary>
    /// SkillItemEntity  UI検索
    /// </summary>
    public static SkillItemEntity SearchUISkillItemEntity(string strName)
    {
        //"ちゃんと用意しておくかんじ。"
        SkillItemEntity cEntity = null;

        if(strName != string.Empty) {
            foreach( SkillItemEntity cWork in s_lstUISkillItemEntity ) {
                if(cWork.m_cSkillItemUsrd.ID == strName) {
                    cEntity = cWork;
                    break;
                }
            }
        }
        return cEntity;
    }

	/// <summary>
	/// SkillItemEntity削除
	/// </summary>
	public static void RemoveSkillItemEntity(SkillItemEntity cEntity)
	{
		// Removes the entity from the scene list only, by reference; the UI list keeps it until
		// the next sync or rebuild, and an entity that is not in the list is ignored.
		s_lstSkillItemEntity.Remove(cEntity);
	}

    /// <summary>
    /// SkillItemEntity削除
    /// </summary>
    public static void RemoveUISkillItemEntity(SkillItemEntity cEntity)
    {
        s_lstUISkillItemEntity.Remove(cEntity);
    }
    
    // ---------------------------------------------------------
    // 合成表示用のSkillItemEntity作成
    
    public static SkillItemEntity GetSkillItemMix(SkillItemEntity cBaseSkillItem, SkillItemEntity cSubSkillItem)
	{
		// エンティティの作成
        SkillItemEntity cEntity = new SkillItemEntity();
		
		// ステータスがあるか
        cEntity.m_cSkillItemUsrd = new SkillItemUsrd();
		
		// コピーして、いろいろつぎこむ実装。
		cEntity.m_cSkillItemUsrd.Version = cBaseSkillItem.m_cSkillItemUsrd.Version;
        // Builds a preview and changes neither input. Stats are the sum of both items, mixCount is
        // the base count plus one, and ID, version, rarity, icon and owner ID come from the base.
        // Example: base attack 10 with material attack 4 shows 14. The equip flag and owner are
        // not set.
        cEntity.m_cSkillItemUsrd.ID = cBaseSkillItem.m_cSkillItemUsrd.ID;
        cEntity.m_cSkillItemUsrd.rare = cBaseSkillItem.m_cSkillItemUsrd.rare;
        cEntity.m_cSkillItemUsrd.attack = cBaseSkillItem.m_cSkillItemUsrd.attack + cSubSkillItem.m_cSkillItemUsrd.attack;
        cEntity.m_cSkillItemUsrd.defense = cBaseSkillItem.m_cSkillItemUsrd.defense + cSubSkillItem.m_cSkillItemUsrd.defense;
        cEntity.m_cSkillItemUsrd.life = cBaseSkillItem.m_cSkillItemUsrd.life + cSubSkillItem.m_cSkillItemUsrd.life;
        cEntity.m_cSkillItemUsrd.skill = cBaseSkillItem.m_cSkillItemUsrd.skill + cSubSkillItem.m_cSkillItemUsrd.skill;
        cEntity.m_cSkillItemUsrd.critical = cBaseSkillItem.m_cSkillItemUsrd.critical + cSubSkillItem.m_cSkillItemUsrd.critical;
        cEntity.m_cSkillItemUsrd.mixCount = cBaseSkillItem.m_cSkillItemUsrd.mixCount + 1;
        cEntity.m_cSkillItemUsrd.icon = cBaseSkillItem.m_cSkillItemUsrd.icon;
        cEntity.m_cSkillItemUsrd.charaID = cBaseSkillItem.m_cSkillItemUsrd.charaID;
		
		//"見た目 装備状態 の脱装備、だけ、入れとく。"
		return cEntity;
	}
    
    // ---------------------------------------------------------
    // 合成
    
    public static int SkillItemMix(SkillItemEntity cBaseSkillItem, SkillItemEntity cSubSkillItem)
    {
        // 合成可能か確認
        GPCResult cResult = GameParamChecker.EnhanceSkillItem(cBaseSkillItem, cSubSkillItem);
        
        // GameParamChecker decides whether the mix is allowed. Only result code 1000 changes the
        // base and then removes the material from the scene list; the code is returned in every
        // case.
        if(cResult.m_nResultCord == 1000)
        {
            // 合成されるパーツ側の合成回数を設定
            cBaseSkillItem.m_cSkillItemUsrd.mixCount ++;
            // The count is incremented and then held to at most 1.
            if(cBaseSkillItem.m_cSkillItemUsrd.mixCount >= 1)
            {
                cBaseSkillItem.m_cSkillItemUsrd.mixCount = 1;
            }
            
            // 内部スペックの合成
            cBaseSkillItem.m_cSkillItemUsrd.attack += cSubSkillItem.m_cSkillItemUsrd.attack;
            cBaseSkillItem.m_cSkillItemUsrd.defense += cSubSkillItem.m_cSkillItemUsrd.defense;
            cBaseSkillItem.m_cSkillItemUsrd.life += cSubSkillItem.m_cSkillItemUsrd.life;
            cBaseSkillItem.m_cSkillItemUsrd.skill += cSubSkillItem.m_cSkillItemUsrd.skill;
            cBaseSkillItem.m_cSkillItemUsrd.critical += cSubSkillItem.m_cSkillItemUsrd.critical;
            
            // GameParamから材料を削除
            RemoveSkillItemEntity(cSubSkillItem);
        }
        
        return cResult.m_nResultCord;
    }
    
    /// <summary>
    /// 合成金額
    /// </summary>
    public static int GetSkillItemMixMoney(SkillItemEntity cBaseSkillItem, SkillItemEntity cSubSkillItem)
    {
        int nMoney = 0;
        if(cBaseSkillItem != null && cBaseSkillItem.m_cSkillItemUsrd != null)
        {
            // The price depends only on the base item's rarity and ignores the material; a null
            // base or record costs 0.
            nMoney = CharaData.EasyGetSkillItemMixMoney(cBaseSkillItem.m_cSkillItemUsrd.rare);
        }
        return nMoney;
    }
    
    // ---------------------------------------------------------
    // 売却
    
	/// <summary>
	/// スキルアイテムを売却
	/// </summary>
	public static int GetSellSkillItem(
		SkillItemEntity cSkillItem)
	{
		//"売却時にねだんをかえす。"
		int nMoney = 0;
		if(cSkillItem != null && cSkillItem.m_cSkillItemUsrd != null) {
            // The sale price is looked up by rarity; a null item or record is worth 0.
            nMoney = CharaData.EasyGetSkillItemSellMoney(cSkillItem.m_cSkillItemUsrd.rare);
		}
		return nMoney;
	}

	// ---------------------------------------------------------
    // equip

	/// <summary>
	/// スキルアイテム装備テーブルのIDを返す
	/// </summary>
	public static int GetEquipSkillItemTableID()
	{
		// The table ID is static state on CharaEntitySkillSet, not state of any one character
		// entity.
		return CharaEntitySkillSet.GetEquipTableID();
	}
	
	/// <summary>
	/// 現在の編集スキルアイテムを取得
	/// </summary>
	public static string[] GetEquipSkillItemIDs()
	{
		return CharaEntitySkillSet.GetEquipSkillItemIDs();
	}
	
	/// <summary>
	/// 現在の編集スキルアイテムの金額を取得
	/// </summary>
	public static int GetEquipSkillItemMoney(ref string[] strChangeID)
	{
		int nMoney = 0;
		
		// Total = price for the current table index × number of changed slots. Example: price 300
		// with strChangeID {"a", "", "b"} gives 300 × 2 = 600. A null entry is not equal to
		// string.Empty, so it is counted too.
		int nIndex = CharaEntitySkillSet.GetEquipTableID();
		
		CharaPlayerData cPlayerData = CharaEntitySkillSet.GetEquipChara();
		// Without an equip character the result is 0; with a character but no table data nMoney
		// stays 0, so the product is 0 as well. strChangeID must not be null.
		if(cPlayerData != null)
		{
			CharaSkillTblData cSkillBordData = CharaData.GetSkillTableData(cPlayerData);
			if(cSkillBordData != null)
			{
				nMoney = cSkillBordData.GetMoney( nIndex );
			}
			
			//"切り替わり"
			int nCount = 0;
			for( int i=0; i<strChangeID.Length; ++i ) {
				if(strChangeID[i] != string.Empty) ++nCount;
			}
			return nMoney * nCount;
		}
		return 0;
	}

	// ---------------------------------------------------------
	// 戦闘用武器作成
	
	/// <summary>
	/// 戦闘用武器パラメーターを作成する
	/// </summary>
	public static WeaponData GetWeaponData(CharaEntity cCharaEntity)
	{
		//"間違ってもnew しないこと。クラスそのもの の上書き刷新、だから。あくまでも。"
		if(s_cWeaponData != null && cCharaEntity != null) {
			
			// Refills the one shared s_cWeaponData in place and returns it, so every call returns
			// the same object and a later call overwrites what an earlier caller received; when
			// player data is missing, the previous contents come back unchanged.
			CharaPlayerData cData = CharaData.EasyGetPlayerData(cCharaEntity.m_cCharaUsrd);
			if( cData != null ) {
				
				int nWeaponID = cData.GetWeaponID();
				WeaponManager.SetupPlayerWeaponData( nWeaponID , s_cWeaponData );
			}
		}
		return s_cWeaponData;
	}
	
	/// <summary>
	/// 表示用武器パラメーターを作成する
	/// </summary>
	public static WeaponData GetWeaponDataDefault(CharaEntity cCharaEntity)
	{
		//"間違ってもnew しないこと。クラスそのもの の上書き刷新、だから。あくまでも。"
		if(s_cWeaponDataBase != null && cCharaEntity != null) {
			CharaPlayerData cData = CharaData.EasyGetPlayerData(cCharaEntity.m_cCharaUsrd);
			if( cData != null ) {
				
				int nWeaponID = cData.GetWeaponID();
				// Same pattern as GetWeaponData but with its own shared object, filled by
				// GetDefaultWeaponData, so display data and battle data do not overwrite each
				// other.
				WeaponManager.GetDefaultWeaponData( nWeaponID , s_cWeaponDataBase );
			}
		}
		return s_cWeaponDataBase;
	}
	
	// ---------------------------------------------------------
    // SkillItem utility

	/// <summary>
	/// 合成時などの アイコン名のみを返す
	/// </summary>
	public static string GetSkillItemIconName(SkillItemEntity cEntity)
	{
		// Returns the empty string, never null, when the entity, record, shop database or food
		// entry is missing; the record's icon value is used as the food ID and the food's texture
		// name is returned.
		if(cEntity == null) return string.Empty;
		if(cEntity.m_cSkillItemUsrd == null) return string.Empty;
		
		ShopDatabaseManager cShopDB = ShopDatabaseManager.GetInstance();
		if(cShopDB == null) return string.Empty;
		
		//"いい感じのアイコン名を返しておきたいかんじ。"
		int nIconID = cEntity.m_cSkillItemUsrd.icon;
		ShopFood cFood = cShopDB.GetFood(nIconID);
		if(cFood == null) return string.Empty;
		
		return cFood.TexName;
	}

	/// <summary>
	/// 合成時などの アイコン名のみを返す
	/// </summary>
	public static string GetSkillItemIconName(SkillItemUsrd cSkillItemUsrd)
	{
		// Same lookup as the entity overload, starting from a bare record.
		if(cSkillItemUsrd == null) return string.Empty;
		
		ShopDatabaseManager cShopDB = ShopDatabaseManager.GetInstance();
		if(cShopDB == null) return string.Empty;
		
		//"いい感じのアイコン名を返しておきたいかんじ。"
		int nIconID = cSkillItemUsrd.icon;
		ShopFood cFood = cShopDB.GetFood(nIconID);
		if(cFood == null) return string.Empty;
		
		return cFood.TexName;
	}

	// ---------------------------------------------------------
    // 内部変数アクセス関数
	
	/// <summary>
	/// ウエポンボールの内部リストを返す
	/// </summary>
	public static List<WeaponBallEntity> GetWeaponBallEntityList()
	{
		return s_lstWeaponBallEntity;
	}
	
	/// <summary>
	/// ウエポンボールの内部リストを返す
	/// </summary>
	public static List<WeaponBallEntity> GetUIWeaponBallEntityList()
	{
		return s_lstUIWeaponBallEntity;
	}
	
	// ---------------------------------------------------------
    // WeaponBall 内部リスト操作関数
	
	/// <summary>
	/// WeaponBallEntity  検索
	/// </summary>
	public static WeaponBallEntity SearchWeaponBallEntity(string strName)
	{
		//"ちゃんと用意しておくかんじ。"
		WeaponBallEntity cEntity = null;
		
		// Same search rule as the skill items: the empty string returns null without scanning;
		// otherwise the first ID match is returned.
		if(strName != string.Empty) {
			foreach( WeaponBallEntity cWork in s_lstWeaponBallEntity ) {
				if(cWork.m_cWeaponBallUsrd.ID == strName) {
					cEntity = cWork;
					break;
				}
			}
		}
		return cEntity;
	}
	
	/// <summary>
	/// WeaponBallEntity  検索
	/// </summary>
	public static WeaponBallEntity SearchUIWeaponBallEntity(string strName)
	{
		//"ちゃんと用意しておくかんじ。"
		WeaponBallEntity cEntity = null;
		
		if(strName != string.Empty) {
			foreach( WeaponBallEntity cWork in s_lstUIWeaponBallEntity ) {
				if(cWork.m_cWeaponBallUsrd.ID == strName) {
					cEntity = cWork;
					break;
				}
			}
		}
		return cEntity;
	}

	/// <summary>
	/// WeaponBallEntity削除
	/// </summary>
	public static void RemoveWeaponBallEntity(WeaponBallEntity cEntity)
	{
		// Removes from the scene list only, as with skill items; the UI list keeps the entity
		// until the next sync.
		s_lstWeaponBallEntity.Remove(cEntity);
	}
	
	/// <summary>
	/// WeaponBallEntity削除
	/// </summary>
	public static void RemoveUIWeaponBallEntity(WeaponBallEntity cEntity)
	{
		s_lstUIWeaponBallEntity.Remove(cEntity);
	}
	
	// ---------------------------------------------------------
    // WeaponBall 内部リスト操作関数

	/// <summary>
    /// ウエポンボールのエンティティリストを作成する
    /// </summary>
    public static void CreateWeaponBallEntityList()
    {
        // Both weapon-ball lists are cleared before the CharaData check, so a missing singleton
        // leaves them empty.
        s_lstWeaponBallEntity.Clear();
        s_lstUIWeaponBallEntity.Clear();
		
        CharaData cCharaData = CharaData.s_cInstance;
        if(cCharaData == null) return;

		List<CharacterUsrd> lstCharacter = GameParam.GetCharacterList();
		int nCharacterCount = GameParam.GetCharacterCount();
        
        Dictionary<string,WeaponBallUsrd> dicItems = GameParam.GetWeaponBallList();
        foreach(KeyValuePair<string,WeaponBallUsrd> cKvp in dicItems)
        {
			CharaParamData cEquipParam = null;
			bool bEquip = false;
			for(int i=0;i<nCharacterCount;++i)
			{
				//"つけているといないのメルクマールはこっち。"
				int nWEMax = lstCharacter[i].equipWeaponBallIDs.Length;
				for(int j=0;j<nWEMax;++j)
				{
					//"スキルアイテムの 検索 すべきものがある、なかったら、空文字でいいんじゃね？。"
					if( cKvp.Key == lstCharacter[i].equipWeaponBallIDs[j] )
					{
						bEquip = true;
						
						cEquipParam = cCharaData.GetCharaParam( lstCharacter[i].characterID );
						
						//"ループ終了。"
						i = nCharacterCount;
						j = nWEMax;
						break;
					}
				}
			}
			
			//"作るメソッド、つどつど意匠を変えて、もらって、武器玉つくる。"
            WeaponBallEntity cEntity = CreateWeaponBallEntity( cKvp.Value , bEquip , cEquipParam );
            // As with skill items, one entity object is shared by both lists.
            s_lstWeaponBallEntity.Add(cEntity);
            s_lstUIWeaponBallEntity.Add(cEntity);
        }
	}

	/// <summary>
	/// エンティティを作成
	/// </summary>
	public static WeaponBallEntity CreateWeaponBallEntity(
		WeaponBallUsrd cWeaponUsrd , bool bEquip = false , CharaParamData cParam = null)
	{
		//"まずは、用意して"
		WeaponBallEntity cEntity = new WeaponBallEntity();
		
		//"ステータスを、いい感じにうごかし、装備を、”脱装備” にする。"
		cEntity.m_cWeaponBallUsrd = CopyWeaponBallUsrd(cWeaponUsrd);
		// The record is copied first, and the icon ID is then derived from the copied stats, so
		// the icon reflects the values at creation and is not recomputed here when stats change
		// later.
		cEntity.m_bEquipWeaponBall = bEquip;
		cEntity.m_cEquipParam = cParam;
		
		//"アイコン割り当てて"
		cEntity.m_nIconID = GetWeaponBallIconID(cEntity);
		
		//"ステータス返す"
		return cEntity;
	}
	
	/// <summary>
	/// ウェポンボールを完全にコピーする
	/// </summary>
	public static WeaponBallUsrd CopyWeaponBallUsrd(
		WeaponBallUsrd cCopyBase)
	{
		//"スキルアイテム うつめせ。"
        WeaponBallUsrd cItemUsrd = new WeaponBallUsrd();
        // Always a new record; a null source yields a default one. The nine listed fields are
        // copied one by one.
        if(cItemUsrd != null && cCopyBase != null)
        {
			cItemUsrd.ID = cCopyBase.ID;
			cItemUsrd.Version = cCopyBase.Version;
			cItemUsrd.attack = cCopyBase.attack;
			cItemUsrd.weight = cCopyBase.weight;
			cItemUsrd.attr = cCopyBase.attr;
			cItemUsrd.attrPower = cCopyBase.attrPower;
			cItemUsrd.mixCount = cCopyBase.mixCount;
			cItemUsrd.mixLimit = cCopyBase.mixLimit;
			cItemUsrd.charaID = cCopyBase.charaID;
        }
        return cItemUsrd;
	}

	/// <summary>
	/// アイコン取得
	/// </summary>
	public static int GetWeaponBallIconID(
		WeaponBallEntity cWeaponBallEntity)
	{
		// Priority: positive attack gives 10, otherwise positive weight gives 11, otherwise a
		// positive attribute maps to 0–4 by element. Example: attack 5 with weight 3 gives 10. A
		// null entity, all-zero stats or an attribute outside the five cases give 0.
		int nIcon = 0;	//"Attr-Fire"
		if(cWeaponBallEntity != null) {
			if(cWeaponBallEntity.m_cWeaponBallUsrd.attack > 0) {
				nIcon = 10;	//"攻撃増加型"
			} else if(cWeaponBallEntity.m_cWeaponBallUsrd.weight > 0) {
				nIcon = 11;	//"重さ変更型"
			} else if(cWeaponBallEntity.m_cWeaponBallUsrd.attr > 0) {
				//"属性変更型"
				CharaAttribute.ECharaAttribute eAttr =
					(CharaAttribute.ECharaAttribute)cWeaponBallEntity.m_cWeaponBallUsrd.attr;
				switch(eAttr) {
				case CharaAttribute.ECharaAttribute.eATTR_FIRE:
					nIcon = 0;
					break;
				case CharaAttribute.ECharaAttribute.eATTR_WATER:
					nIcon = 1;
					break;
				case CharaAttribute.ECharaAttribute.eATTR_ICE:
					nIcon = 2;
					break;
				case CharaAttribute.ECharaAttribute.eATTR_THUNDER:
					nIcon = 3;
					break;
				case CharaAttribute.ECharaAttribute.eATTR_GROUND:
					nIcon = 4;
					break;
				}
			}
		}
		
		//"アイコンを 対応付けて返して。"
		return nIcon;
	}

	// ---------------------------------------------------------
	// スキルセット操作

    /// <summary>
    /// 現在のUIスキルセットを確定して実ステータスに反映する
    /// </summary>
    public static void FixEntityWeaponBall(CharaEntity cCharaEntity)
    {
        // Same commit order as FixEntitySkillSet: copy the UI set into the committed set, refresh
        // its equip-ID table, then sync the lists with the UI list as the source.
        cCharaEntity.m_cWeaponSet.CopyWeaponSet(cCharaEntity.m_cUIWeaponSet);
		cCharaEntity.m_cWeaponSet.SetupEquipSkillItemID();
        UpdateWeaponBallEntityList(cCharaEntity, true);
	}
	
    /// <summary>
    /// 現在のUIスキルセットをキャンセルして実ステータスに戻す
    /// </summary>
    public static void ReturnEntityWeaponBall(CharaEntity cCharaEntity)
    {
        // 実ステータスからUIのスキルセットに反映
        cCharaEntity.m_cUIWeaponSet.CopyWeaponSet(cCharaEntity.m_cWeaponSet);
        // Resets the UI weapon set to the committed one, then copies the scene list over the UI
        // list.
        UpdateWeaponBallEntityList(cCharaEntity, false);
	}
	
    /// <summary>
    /// ウエポンボールの装備状態を最新状態に更新する
    /// </summary>
    private static void UpdateWeaponBallEntityList(CharaEntity cCharaEntity, bool bFixFlag)
    {
		List<WeaponBallEntity> lstUI = null;
        List<WeaponBallEntity> lstScene = null;
		// Same direction rule as the skill-item sync, but without a CharaData check, and the set
		// is one row of five slots.
		CharaEntityWeaponSet cSkillSet = null;
		if( bFixFlag ) {
			cSkillSet = cCharaEntity.m_cUIWeaponSet;
        	lstUI = s_lstUIWeaponBallEntity;
        	lstScene = s_lstWeaponBallEntity;
		} else {
			cSkillSet = cCharaEntity.m_cWeaponSet;
        	lstUI = s_lstWeaponBallEntity;
        	lstScene = s_lstUIWeaponBallEntity;
		}
		CharaParamData cCharaParam = cCharaEntity.m_cCharaParam;

        // item 確定
        foreach(WeaponBallEntity cItemEntity in lstUI)
        {
			// 存在しないなら適当なIDをぶちこんでくる
			int nCharaParamId = -1;
			// Unowned balls get -1, so only balls already bound to this character are
			// re-evaluated.
			if(cItemEntity.m_cEquipParam != null) nCharaParamId = cItemEntity.m_cEquipParam.ID;
			
			//"判定をかけてみる。"
			if( nCharaParamId == cCharaParam.ID ) {
				bool bEquip = false;
	            // Five slots are read from the set, and the first ID match marks the ball as
	            // equipped.
	            for(int j = 0;j < 5;++j)
	            {
	                // get skill
	                WeaponBallEntity cSkill = cSkillSet.GetWeaponBall( j );
	                
	                if(IsSameWeaponBall(cItemEntity, cSkill))
	                {
	                    bEquip = true;
	                    break;
	                }
	            }
				if( bEquip ) {
	            	// update
	            	cItemEntity.m_bEquipWeaponBall = true;
	            	cItemEntity.m_cEquipParam = cCharaParam;
				} else {
	            	// set
	            	cItemEntity.m_bEquipWeaponBall = false;
	            	cItemEntity.m_cEquipParam = null;
				}
			}
        }
        
        // copy and swap
        lstScene.Clear();
        // Afterwards both lists hold the same references in the same order.
        foreach(WeaponBallEntity cItemEntity in lstUI) lstScene.Add( cItemEntity );
		
		// 後始末
		cCharaEntity.m_cUIWeaponSet.UpdateFixID();
		cCharaEntity.m_cWeaponSet.UpdateFixID();
    }

    /// <summary>
    /// 同じウエポンボールかどうか
    /// </summary>
    private static bool IsSameWeaponBall(WeaponBallEntity cEntity01, WeaponBallEntity cEntity02)
    {
        // Balls match by record ID only; a null entity or record on either side never matches.
        if(cEntity01 == null || cEntity02 == null) return false;
        
        if(cEntity01.m_cWeaponBallUsrd == null || cEntity02.m_cWeaponBallUsrd == null) return false;
        
        return cEntity01.m_cWeaponBallUsrd.ID == cEntity02.m_cWeaponBallUsrd.ID;
    }
	
	// ---------------------------------------------------------
	// 内部関数
    
    /// <summary>
    /// Weapon 用 計算
    /// </summary>
    private static int CalcWeaponMixValue(int nVal , int nAdd)
    {
		//"正の数のみ"
    	if( nVal > 0 ) {
        	// Only a positive base changes: the addition is applied and the result capped at 100.
        	// Examples: 90 + 20 gives 100, 40 + 20 gives 60, and a base of 0 stays 0 whatever is
        	// added. Only the upper cap is applied, so 40 + (-60) gives -20.
        	nVal += nAdd;
			//"ここでちゃんと上限をいれる。"
			if( nVal > 100 ) {
				nVal = 100;
			}
		}
		return nVal;
    }

	// ---------------------------------------------------------
    // 合成表示用のSkillItemEntity作成
    
    public static WeaponBallEntity GetWeaponBallMix(WeaponBallEntity cBaseWeaponBall, WeaponBallEntity cSubSkillItem)
	{
		// エンティティの作成
        WeaponBallEntity cEntity = new WeaponBallEntity();
		
		// ステータスがあるか
        cEntity.m_cWeaponBallUsrd = new WeaponBallUsrd();
		
		// Weapon の Enhance は、加算じゃなくて %値 を 増減して、fix 値を 0～100 に制約する実装に。
        cEntity.m_cWeaponBallUsrd.Version = cBaseWeaponBall.m_cWeaponBallUsrd.Version;
        // Preview only, with both inputs untouched: attack, weight and attribute power go through
        // CalcWeaponMixValue, the attribute and mixLimit come from the base, mixCount is the base
        // count plus one, and the icon ID is copied from the base entity, not recomputed.
        cEntity.m_cWeaponBallUsrd.ID = cBaseWeaponBall.m_cWeaponBallUsrd.ID;
		
		//"オーバーフローさせないで、すしてつが今のところ無難。"
        cEntity.m_cWeaponBallUsrd.attack =
			CalcWeaponMixValue( cBaseWeaponBall.m_cWeaponBallUsrd.attack , cSubSkillItem.m_cWeaponBallUsrd.attack );
        cEntity.m_cWeaponBallUsrd.weight =
			CalcWeaponMixValue( cBaseWeaponBall.m_cWeaponBallUsrd.weight , cSubSkillItem.m_cWeaponBallUsrd.weight );
		//"属性は合成しても変化しない。しない。絶対に。"
        cEntity.m_cWeaponBallUsrd.attr = cBaseWeaponBall.m_cWeaponBallUsrd.attr;
        cEntity.m_cWeaponBallUsrd.attrPower =
			CalcWeaponMixValue( cBaseWeaponBall.m_cWeaponBallUsrd.attrPower , cSubSkillItem.m_cWeaponBallUsrd.attrPower );
		
		//"加算（サブを吸収して、”増える”だから。）"
        cEntity.m_cWeaponBallUsrd.mixCount = cBaseWeaponBall.m_cWeaponBallUsrd.mixCount + 1;
		
		//"そのときの武器玉の、最大値"
        cEntity.m_cWeaponBallUsrd.mixLimit = cBaseWeaponBall.m_cWeaponBallUsrd.mixLimit;
		
		//"他のものは基本、コピーでいいかんじ。"
        cEntity.m_cWeaponBallUsrd.charaID = cBaseWeaponBall.m_cWeaponBallUsrd.charaID;
		
		cEntity.m_nIconID = cBaseWeaponBall.m_nIconID;
		
		//"見た目 装備状態 の脱装備、だけ、入れとく。"
		return cEntity;
	}
    
    // ---------------------------------------------------------
    // 合成
    
    public static int WeaponBallMix(WeaponBallEntity cBaseWeaponBall, WeaponBallEntity cSubSkillItem)
    {
        // 合成可能か確認
        GPCResult cResult = GameParamChecker.EnhanceWeaponBall(cBaseWeaponBall, cSubSkillItem);
        
        // The base ball changes only for result code 1000; the code is returned in every case.
        if(cResult.m_nResultCord == 1000)
        {
			//"上限は、それぞれに持たせている。"
			int nLimit = cBaseWeaponBall.m_cWeaponBallUsrd.mixLimit;
			// A non-positive mixLimit counts as 1, and the incremented count is capped at the
			// limit. Examples: mixLimit 5 with mixCount 3 gives 4; mixLimit 0 with mixCount 1
			// stays 1.
			if( nLimit <= 0 ) nLimit = 1;
			
            // 合成されるパーツ側の合成回数を設定
            cBaseWeaponBall.m_cWeaponBallUsrd.mixCount ++;
            if(cBaseWeaponBall.m_cWeaponBallUsrd.mixCount >= nLimit)
            {
                cBaseWeaponBall.m_cWeaponBallUsrd.mixCount = nLimit;
            }
            
            // 内部スペックの合成
            cBaseWeaponBall.m_cWeaponBallUsrd.attack =
				CalcWeaponMixValue( cBaseWeaponBall.m_cWeaponBallUsrd.attack , cSubSkillItem.m_cWeaponBallUsrd.attack );
            cBaseWeaponBall.m_cWeaponBallUsrd.weight =
				CalcWeaponMixValue( cBaseWeaponBall.m_cWeaponBallUsrd.weight , cSubSkillItem.m_cWeaponBallUsrd.weight );
            // The stats merge with the same capped rule the preview uses, so GetWeaponBallMix
            // shows what this produces, and the attribute is kept. The material is then removed
            // from the scene list only.
            cBaseWeaponBall.m_cWeaponBallUsrd.attrPower =
				CalcWeaponMixValue( cBaseWeaponBall.m_cWeaponBallUsrd.attrPower , cSubSkillItem.m_cWeaponBallUsrd.attrPower );
			
            // GameParamから材料を削除
            RemoveWeaponBallEntity(cSubSkillItem);
        }
        
        return cResult.m_nResultCord;
    }
    
    /// <summary>
    /// 合成金額
    /// </summary>
    public static int GetWeaponBallMixMoney(WeaponBallEntity cBaseWeaponBall, WeaponBallEntity cSubSkillItem)
    {
        int nMoney = 0;
        if(cBaseWeaponBall != null && cBaseWeaponBall.m_cWeaponBallUsrd != null)
        {
            // The mix cost depends only on the base ball's current mixCount and ignores the
            // material; a null base or record costs 0.
            nMoney = WeaponManager.EasyGetWeaponBallMixMoney(
				cBaseWeaponBall.m_cWeaponBallUsrd.mixCount);
        }
        return nMoney;
    }
    
    // ---------------------------------------------------------
    // 売却
    
	/// <summary>
	/// WeaponBallを売却
	/// </summary>
	public static int GetSellWeaponBall(
		WeaponBallEntity cWeaponBall)
	{
		//"売却時にねだんをかえす。"
		int nMoney = 0;
		if(cWeaponBall != null && cWeaponBall.m_cWeaponBallUsrd != null) {
            // The sale price is looked up by mixCount; a null ball or record is worth 0.
            nMoney = WeaponManager.EasyGetWeaponBallSellMoney(
				cWeaponBall.m_cWeaponBallUsrd.mixCount);
		}
		return nMoney;
	}
	
	// ---------------------------------------------------------
    // equip

	/// <summary>
	/// ウエポンボール装備テーブルのIDを返す
	/// </summary>
	public static string[] GetEquipWeaponBallIDs()
	{
		return CharaEntityWeaponSet.GetEquipWeaponBallIDs();
	}

	/// <summary>
	/// 現在の編集ウエポンボール取得
	/// </summary>
	public static int GetEquipWeaponBallMoney(ref string[] strChangeID)
	{
		int nMoney = 0;
		
		// Same cost rule as the skill items, but the price comes from the weapon skill table with
		// no table index. Example: price 500 with two non-empty change IDs gives 1000; no equip
		// character gives 0.
		CharaPlayerData cPlayerData = CharaEntityWeaponSet.GetEquipChara();
		if(cPlayerData != null)
		{
			WeaponSkillTblData cBordData = WeaponManager.GetSkillTableData(cPlayerData);
			if(cBordData != null)
			{
				nMoney = cBordData.GetMoney();
			}
			
			int nCount = 0;
			for( int i=0; i<strChangeID.Length; ++i ) {
				if(strChangeID[i] != string.Empty) ++nCount;
			}
			return nMoney * nCount;
		}
		return 0;
	}
	
	#endregion
	
	#region Stall情報取得
	
	/// <summary>
    /// Stall情報の取得
    /// </summary>
	public static StallEntity GetStallEntity()
	{
	    StallEntity cEntity = new StallEntity();
	    
	    // 屋台情報の取得
	    StallStatusUsrd cStallStatusUsrd  = GameParam.GetStallStatusUsrd();
	    // The entity keeps the status record itself, so changes made through it reach GameParam's
	    // object.
	    cEntity.m_cStallStatusUsrd        = cStallStatusUsrd;
	    
	    // 屋台の武器情報の取得
	    cEntity.m_cStallWeapon = new StallWeaponEntity[2];
	    
	    // 体力計算式"屋台屋根+コイン[小]+コイン[大]"の寿司のHPを60秒間削り切る為には(6000+6000*0.2) = 7200の体力が必要。
	    cEntity.m_nLife = 6000 + (int)(6000.0f * (cStallStatusUsrd.plusLife * 0.2f));
	    
	    // Life is 6000 plus 20% of 6000 per plusLife point, cast to int: plusLife 0 gives 6000, 1
	    // gives 7200 and 3 gives 9600. Exactly two weapon slots are then filled, so stallWeapon
	    // must have at least two entries.
	    for (int i = 0; i < 2; ++i) 
	    {
	        StallWeaponUsrd cStallWeaponUsrd = GameParam.GetStallWeapon(cStallStatusUsrd.stallWeapon[i]);
	        
	        // GetStallWeaponEntity reads the record it receives, so GameParam.GetStallWeapon is
	        // expected to return a record for each slot ID.
	        cEntity.m_cStallWeapon[i] = GetStallWeaponEntity(cStallWeaponUsrd);
	    }
	    
	    return cEntity;
	}
	
	/// <summary>
    /// Stall武器情報の取得
    /// </summary>
    public static StallWeaponEntity GetStallWeaponEntity(StallWeaponUsrd usrd)
	{
	    StallWeaponEntity cEntity = new StallWeaponEntity();
	    
	    // 屋台武器情報の登録
	    cEntity.m_cStallWeaponUsrd = usrd;
	    
        // 寿司屋台DB情報取得
        cEntity.m_cSushiStallWeaponData = null;
        // These defaults remain when the stall database has no entry for the ID: no data and
        // attack 0.
        cEntity.m_nAttack = 0;
        
        SushiStallWeaponData cStallWeaponData = SushiStallDBManager.GetWeaponData(usrd.stallWeaponID);
        if(cStallWeaponData != null)
        {
            cEntity.m_cSushiStallWeaponData = cStallWeaponData;
            // Attack is the first Atk value plus 20% of it per plusDamage point, truncated to int.
            // Example: Atk[0] 100 with plusDamage 2 gives 100 + 40 = 140.
            cEntity.m_nAttack = cStallWeaponData.Atk[0] + (int)(cStallWeaponData.Atk[0] * (usrd.plusDamage * 0.2f));
        }

	    
	    return cEntity;
	}
	
	#endregion
	
	#region リザルト
	
    /// <summary>
    /// Result Entityを作成する
    /// </summary>
	public static ResultEntity CreateResultEntity(bool bTutoial)
	{
		// 空の Entity が出来たとして
        ResultEntity cEntity = new ResultEntity();
		if(cEntity == null) return null;
		
		// 対象プレイヤー
        CharaEntity cPlayer = GameParam.GetActivePlayerEntity();
		// Returns null when there is no active player; otherwise money is the stage money plus the
		// food money.
		if(cPlayer == null) return null;
		
		// 結果のアイテム一覧
		cEntity.m_nGameMoney = GameParam.GetResultMoney() + GameParam.GetResultPlayerFoodMoney();
		
		// 保存するキャラクターのID
		cEntity.m_strCharaID = cPlayer.m_cCharaUsrd.ID;
		
		// 保存するキャラクターのレベルとかそういうの
		cEntity.m_nLevel = cPlayer.m_nLevel;
		// Level and exp are copied from the active player first, because CalcResultEntity adjusts
		// the result entity starting from these values.
		cEntity.m_nExp = cPlayer.m_nExp;

		// レベル上げたり
		CharaData.CalcResultEntity(cEntity);
		
		// イベント関連
		cEntity.m_anEventFlagID = BustupEventManager.EasyGetExecEventList();
		// The event lists are taken from BustupEventManager as they stand when the result is
		// built.
		cEntity.m_anEventParamID = BustupEventManager.EasyGetChangeEventParam();
		cEntity.m_anEventParamValue = BustupEventManager.EasyGetChangeEventParamValue();
		
        // チュートリアル終了していない場合、報酬は無しにする
        if ( !bTutoial )
        {
            // 報酬リストのセットアップ
            RewardData [] cChallengeReward = GameParam.GetResultChallengeReward();
		  
            // Exactly five challenge reward slots are read and nulls are skipped, then the clear
            // reward is appended; the challenge array needs at least five entries. With bTutoial
            // true no rewards are added.
            for ( int i = 0; i < 5; ++i )
            {
                if ( cChallengeReward[i] != null ) 
                    cEntity.m_lstRewardData.Add( cChallengeReward[i] );
            }
		  
            RewardData cClearReward = GameParam.GetResultClearReward();
            if ( cClearReward != null )
                cEntity.m_lstRewardData.Add( cClearReward );
        }
        // end
        
        
        if ( !bTutoial )
        {
			// すしずかんに登録されたすしのリストを作成
			CreateSushiCollectionRegistData();
			
			// 今回登録されたコレクション情報を取得
			List<SushiCollectionRegistInfo> cRegistInfoList = GameParam.GetSushiCollectionRegistInfoList();
			// The sushi registration list is rebuilt and its collection IDs are copied out in
			// order; with bTutoial true this step is skipped and m_anSushiCollectionID is not
			// assigned here.
			cEntity.m_anSushiCollectionID = new int[cRegistInfoList.Count];
			
			int i;
			for( i = 0; i < cEntity.m_anSushiCollectionID.Length; i++ ) {
				cEntity.m_anSushiCollectionID[i] = cRegistInfoList[i].m_CollectionID;
			}
        }
		
		// 一旦エネミーコレクション投入はすしと合わせるので、全部リザルト画面で判定を行う。
		CreateEnemyCollectionRegistData();	
		// The enemy registration list is built whether or not bTutoial is set, and its IDs are
		// copied in list order.
		List<EnemyCollectionRegistInfo> cEnemyRegistInfoList = GameParam.GetEnemyCollectionRegistInfoList();
		cEntity.m_anEnemyCollectionID = new int[cEnemyRegistInfoList.Count];
			
		int j;
		for( j = 0; j < cEntity.m_anEnemyCollectionID.Length; j++ ) {
			cEntity.m_anEnemyCollectionID[j] = cEnemyRegistInfoList[j].m_CollectionID;
		}
		
		return cEntity;
	}
	
	/// <summary>
	/// 登録用のエネミーリスト情報を作成する
	/// </summary>
	private static bool CreateEnemyCollectionRegistData()
	{
		// Rebuilds GameParam's shared enemy registration list in place, with one entry per
		// defeated character that has a collection entry, so a character defeated twice gives two
		// entries. Returns false, leaving the list untouched, only when GameParam has no list.
		int nKillCharaNum = GameParam.GetResultKillCharaNum();
		int i;
		int j;
		ResultKillChara	cResultKillChara = null;
		int nCharaID = 0;
		int nColNum = 0;
		CollectionEnemyInfo cDBInfo = null;
		
		List<EnemyCollectionRegistInfo> cRegistList = GameParam.GetEnemyCollectionRegistInfoList();
		if(cRegistList == null) {
			DBGLog.Error("[ERROR] GameParamUtil.CreateEnemyCollectionRegistData() : cRegistList is null...");
			return(false);
		}
		cRegistList.Clear();
		
		for(i = 0;i < nKillCharaNum;i ++)
		{
			cResultKillChara = GameParam.GetResultKillChara(i);
			if(cResultKillChara != null) {
				nCharaID = cResultKillChara.m_nID;
			}
			nColNum = CollectionEnemyDB.GetInfoNum();
			for(j = 0;j < nColNum;j ++)
			{
				cDBInfo = CollectionEnemyDB.GetInfo(j);
				// The whole collection database is scanned for the first entry with this character
				// ID and a positive collection ID; an entry with a matching character but a
				// non-positive collection ID is logged and the scan goes on.
				if(cDBInfo != null && cDBInfo.m_CharaID == nCharaID) {
					if(cDBInfo.m_CollectionID > 0)
					{
						EnemyCollectionRegistInfo cInfo = new EnemyCollectionRegistInfo();
						cInfo.m_CollectionID = cDBInfo.m_CollectionID;
						cInfo.m_CharaID      = nCharaID;
						// NewFlag is true when GameParam has not yet set the collection flag for
						// that ID.
						cInfo.m_NewFlag      = (GameParam.GetEnemyCollectionFlag(cInfo.m_CollectionID) == false) ? true : false;
						cInfo.m_Name         = CharaData.EasyGetCharaName(cInfo.m_CharaID);
						// エネミーコレクションを取得する→すしが出るか出ないかはこの時点で決定する。
						// 多重取得できないようにするのは投入する直前で行う。
						cRegistList.Add(cInfo);
						break;
					}
					else
					{
						DBGLog.Error("[ERRROR] Enemy Collection. Param Error... [COLLECTION] " + cDBInfo.m_CollectionID);		
					}
				}
			}
		}
		
		// セットして終わり
		GameParam.SetEnemyCollectionRegistInfoList(cRegistList);
		
		return(true);
	}
	
	/// <summary>
	/// 登録用のすしリスト情報を作成する
	/// </summary>
	private static bool CreateSushiCollectionRegistData()
	{
		// Builds the sushi registration list from the action food history, one database lookup per
		// history entry, rebuilding GameParam's shared list in place.
		int nFoodNum = GameParam.GetActionFoodHistoryNum();
		int i;
		int j;
		ActionFood	cActionFood = null;
		int nSushiID = 0;
		int nColNum = 0;
		CollectionSushiInfo cDBInfo = null;
		
		List<SushiCollectionRegistInfo> cRegistList = GameParam.GetSushiCollectionRegistInfoList();
		if(cRegistList == null) {
			DBGLog.Error("[ERROR] GameParamUtil.CreateEnemyCollectionRegistData() : cRegistList is null...");
			return(false);
		}
		cRegistList.Clear();
		
		// すし単品のみコレクションに登録する仕様
		for(i = 0;i < nFoodNum;i ++)
		{
			cActionFood = GameParam.GetActionFoodHistory(i);
			if(cActionFood != null) {
				nSushiID = cActionFood.m_nID;
			}
			nColNum = CollectionSushiDB.GetInfoNum();
			// The scan starts at index 1, so database entry 0 is never matched. The first entry
			// with the same sushi ID ends the scan whether or not its collection ID is positive; a
			// non-positive one is only logged.
			for(j = 1;j < nColNum;j ++)
			{
				cDBInfo = CollectionSushiDB.GetInfo(j);
				if(cDBInfo != null && cDBInfo.m_SushiID == nSushiID) {
					if(cDBInfo.m_CollectionID > 0)
					{
						SushiCollectionRegistInfo cInfo = new SushiCollectionRegistInfo();
						cInfo.m_CollectionID = cDBInfo.m_CollectionID;
						cInfo.m_SushiID      = nSushiID;
						// NewFlag is true when the sushi collection flag for that ID is not yet
						// set.
						cInfo.m_NewFlag      = (GameParam.GetSushiCollectionFlag(cInfo.m_CollectionID) == false) ? true : false;
						cInfo.m_Name         = cDBInfo.m_NameText;
						cRegistList.Add(cInfo);
					}
					else
					{
						DBGLog.Error("[ERRROR] Sushi Collection. Param Error... [COLLECTION] " + cDBInfo.m_CollectionID);		
					}
					break;
				}
			}
		}
		
		// セットして終わり
		GameParam.SetSushiCollectionRegistInfoList(cRegistList);
		
		return(true);
	}

    /* リザルトから情報を書き込む */
    public static void UpdateResultUsrd(ResultEntity cResultEntity)
    {
        // 使用する情報があるかどうか
        if(cResultEntity == null) return;
        
        // プレイ中のキャラクターか
        CharaEntity cPlayer = GameParam.GetActivePlayerEntity();
        // Every check runs before any write, so a null result, no active player or a missing
        // character record leaves the save data untouched. The character is looked up by the ID
        // stored in the result, not taken from the active player.
        if(cPlayer == null) return;
        
        // プロフィールが正しいか
        CharacterUsrd cCharacter = GameParam.GetCharacter(cResultEntity.m_strCharaID);
        if(cCharacter == null) return;
        
        // 書き込み開始
        GameParam.SetGameMoney(cResultEntity.m_nGameMoney);
        
        // The result's money value goes to SetGameMoney, and level and exp overwrite the character
        // record.
        cCharacter.level = cResultEntity.m_nLevel;
        cCharacter.exp = cResultEntity.m_nExp;
        
        // レアアイテム
        foreach( RewardData cReward in cResultEntity.m_lstRewardData ) {
			// Only weapon-ball rewards that carry a ball are written here; every other reward type
			// is skipped.
			switch(cReward.m_eType) {
			case EGIFT_TYPE.GAME_WEAPON_BALL:
				//"イベント配布とかで gamemoney とか配置されないように、気を付ける、注意。"
				if( cReward.m_cWeaponBall != null ) {
					GameParam.SetWeaponBall( cReward.m_cWeaponBall.m_cWeaponBallUsrd );
				}
				break;
			default:
				break;	//"とりあえず無視"
			}
        }
    }
    
    public static string GetGiftName(EGIFT_TYPE eType)
    {
        // Maps a gift type to its display text; both paid point types share one text, and any
        // other type logs an error and returns the empty string.
        switch(eType)
        {
        case EGIFT_TYPE.GAME_MONEY:
            return GameText.EasyGetText( EGAMETEXT.REWARD );
            
        case EGIFT_TYPE.PAID_POINT_FREE:
        case EGIFT_TYPE.PAID_POINT:
            return GameText.EasyGetText( EGAMETEXT.NAME_PAID_POINT );
            
        case EGIFT_TYPE.GAME_WEAPON_BALL:
			return GameText.EasyGetText( EGAMETEXT.WEAPONBALL );
            
        case EGIFT_TYPE.BOOST_EXPERIENCE_TWO:
            return GameText.EasyGetText( EGAMETEXT.NAME_BOOST_ITEM_EXP_X2 );
            
        case EGIFT_TYPE.BOOST_MONEY_TWO:
            return GameText.EasyGetText( EGAMETEXT.NAME_BOOST_ITEM_MONEY_X2 );
            
        case EGIFT_TYPE.GAME_SKILL_ITEM:
            return GameText.EasyGetText( EGAMETEXT.NAME_BOOST_ITEM_MONEY_X2 );
            
        case EGIFT_TYPE.GAME_STALL_PART:
        case EGIFT_TYPE.GAME_STALL_WEAPON:
        case EGIFT_TYPE.GAME_STALL_COLOR:
        case EGIFT_TYPE.GAME_CHARACTER:
        default:
            DBGLog.Error(DBGLog.ECATEGORY.eUI, "GameParamUtil.GetGiftName() error! eType = " + eType.ToString());
            return string.Empty;
        }
    }
    
    // プレゼントリストから異常なものを除き、送信日時の新しい順に並べる
    public static System.Collections.Generic.List<PresentBoxUsrd> NormalizePresentBoxList(System.Collections.Generic.List<PresentBoxUsrd> cList)
    {
        // Returns a new list holding only the entries CheckPresentBoxUsrdError accepts; the input
        // list is not modified, but it must not be null.
        System.Collections.Generic.List<PresentBoxUsrd> cNormalizedList = new System.Collections.Generic.List<PresentBoxUsrd>();
        if(cNormalizedList == null)
        {
            return null;
        }
        
        bool bErrorFlag = false;
            
        int nPresentCount = cList.Count;
        for(int i = 0; i < nPresentCount; i ++)
        {
            PresentBoxUsrd cPresent = cList[i];
            bErrorFlag = CheckPresentBoxUsrdError(cPresent);
            if(bErrorFlag == false)
            {
                cNormalizedList.Add(cPresent);
            }
        }
        
        // 正規化で並びかたを変更した場合はSortをし直すこともあったので作成（2012.05.02）
        cNormalizedList.Sort(delegate(PresentBoxUsrd lhs, PresentBoxUsrd rhs) {
            // Sorts by sendDate, newest first: when rhs is newer the difference is positive and 1
            // puts lhs after it. Example: lhs 100 and rhs 200 give 100, so the 200 entry comes
            // first. List.Sort is not stable, so entries with equal dates can come out in any
            // order.
            long lDiffTime = rhs.sendDate - lhs.sendDate;
            if(lDiffTime > 0) return 1;
            if(lDiffTime < 0) return -1;
            return 0;
        });

        return cNormalizedList;
    }

    // プレゼントBOXのUsrd情報に異常がないかの判定
    public static bool CheckPresentBoxUsrdError( PresentBoxUsrd cPresentBoxUsrd )
    {
        // Returns true for a bad entry, and false for a null present. A good entry needs an
        // accepted type with a value in range, deleteReason UNOPEN and deleteDate 0; failing any
        // one of the three marks it bad.
        bool bError = false;
        
        if( cPresentBoxUsrd != null )
        {
            // Only money, the two paid point types and the two boost types can pass; every other
            // type, NONE and item types included, is always bad. Example: GAME_MONEY with
            // presentParams {500} is inside 1–999999999, while {0} or an empty array fails.
            switch( cPresentBoxUsrd.presentType )
            {

            case EGIFT_TYPE.NONE:
                bError = true;
                break;
            
            case EGIFT_TYPE.GAME_MONEY:
                bError = CheckErrorGiftBoxParamsValue( cPresentBoxUsrd.presentParams, 0, 1, 999999999 );
                break;
            case EGIFT_TYPE.PAID_POINT_FREE:
            case EGIFT_TYPE.PAID_POINT:
                bError = CheckErrorGiftBoxParamsValue( cPresentBoxUsrd.presentParams, 0, 1, 99999 );
                break;

            case EGIFT_TYPE.BOOST_EXPERIENCE_TWO: // 経験値二倍品を持ち込むアイテム
                bError = CheckErrorGiftBoxParamsValue( cPresentBoxUsrd.presentParams, 0, 1, 999 );
                break;

            case EGIFT_TYPE.BOOST_MONEY_TWO: // Game内ゲームマネー二倍品を持ち込むアイテム
                bError = CheckErrorGiftBoxParamsValue( cPresentBoxUsrd.presentParams, 0, 1, 999 );
                break;
                
            case EGIFT_TYPE.GAME_STALL_PART:
            case EGIFT_TYPE.GAME_STALL_WEAPON:
            case EGIFT_TYPE.GAME_STALL_COLOR:
            case EGIFT_TYPE.GAME_WEAPON_BALL:
            case EGIFT_TYPE.GAME_SKILL_ITEM:
            case EGIFT_TYPE.GAME_CHARACTER:
                bError = true;
                break;
                
            // パラメータアップアイテム
            case EGIFT_TYPE.PARAMETER_UP:
                bError = true;
                break;
                
            default:
                bError = true;
                break;
            }
        
            // This check runs after the type switch and can only add an error, never clear one.
            switch( cPresentBoxUsrd.deleteReason )
            {
            case EGIFT_DELETE_REASON.UNOPEN:
                break;
                
            default:
                bError = true;
                break;
            }
            
            if( cPresentBoxUsrd.deleteDate != 0 )
            {
                bError = true;
            }
            
        }
        return bError;
    }
    
    /// <summary>
    /// Returns true when the value at the index is missing or outside nMin..nMax inclusive.
    /// Example: {5} at index 0 with range 1–999 gives false, {1000} gives true, and null params
    /// give true.
    /// </summary>
    public static bool CheckErrorGiftBoxParamsValue( int[] nPresentsParams, int nParasmArrayID, int nMin, int nMax )
    {
        bool bError = false;
        int nValue = 0;
        
        bError = GetGiftBoxParamsValue( ref nValue, nPresentsParams, nParasmArrayID );
        
        // GetGiftBoxParamsValue returns true when it read a value, so false here means there is no
        // readable value, and that counts as an error.
        if( bError == false )
        {
            return true;
        }
        
        if( nValue < nMin )
        {
            return true;
        }
        
        if( nMax < nValue)
        {
            return true;
        }
        
        return false;
    }
    
    public static bool GetGiftBoxParamsValue( ref int nValue, int[] nPresentsParams, int nParasmArrayID )
    {
        // nValue is reset first, so it is 0 whenever false is returned: for a null array or an
        // index outside 0..Length-1.
        nValue = 0;
        
        if( nPresentsParams == null )
        {
            return false;
        }
        
        if( 0 <= nParasmArrayID && nParasmArrayID < nPresentsParams.Length )
        {
            nValue = nPresentsParams[nParasmArrayID];
            return true;
        }
        
        return false;
    }

    // イベント説明:追加業務.inボーナスを決める加算率を取得するメソッド
    //
    // 変更日付:2012/03/23
    public static float GetEnemyUpRate( int nPlanetEnemyLv )
    {
        // Rate = 1 + 0.1 per level above 1. Example: level 5 gives 1.4 and level 1 gives 1.0;
        // level 0 or below gives less than 1.
        float fLevelUpRate = (float)(nPlanetEnemyLv - 1);
        fLevelUpRate = fLevelUpRate * 0.1f;
        fLevelUpRate = fLevelUpRate + 1.0f;
        return fLevelUpRate;
    }

    // イベント説明:追加業務.獲得経験値を決めるレベル差による減算率を取得するメソッド
    //
    // 変更日付:2012/04/04
    public static float GetExpUpRate( int nPlanetEnemyLv, int nPlayerLv )
    {
        // The level gap (enemy minus player) is clamped to 0..50 and then becomes 1 + 0.1 per
        // level. Example: enemy 10 against player 3 gives 1.7, a stronger player gives 1.0, and a
        // gap of 60 gives 6.0.
        float fLevelDownRate = (float)(nPlanetEnemyLv - nPlayerLv);
        if(fLevelDownRate < 0.0f)fLevelDownRate = 0.0f;     // 0以下になるなら0.0にする
        if(fLevelDownRate > 50.0f)fLevelDownRate = 50.0f;   // 50以上になるなら50にする
        
        fLevelDownRate = fLevelDownRate * 0.1f;
        fLevelDownRate = fLevelDownRate + 1.0f;
        return fLevelDownRate;
    }

    // イベント説明:追加業務.敵うちだすHPのレベルによる加算率を取得するメソッド
    //
    // 変更日付:2012/03/23
    public static float GetExpHpRate( int nPlanetEnemyLv )
    {
        // Rate = 1 + 0.5 per level above 1. Example: level 5 gives 3.0 and level 1 gives 1.0.
        float fLevelUpRate = (float)(nPlanetEnemyLv - 1);
        fLevelUpRate = fLevelUpRate * 0.5f;
        fLevelUpRate = fLevelUpRate + 1.0f;
        return fLevelUpRate;
    }

    // イベント説明：銀河図鑑用：現在の進行位置を取得する
    //
    public static int GetGalaxyProgress()
    {
        // Returns 0 without a manager or without enabled galaxies; otherwise it returns the ID of
        // the last entry in the enabled array, so progress follows that array's order.
        GalaxyManager cGalaxyManager = GalaxyManager.s_cInstance;
        if(cGalaxyManager == null)
        {
            return 0;
        }

        GalaxyData[] pGalaxyData = cGalaxyManager.GetEnableGalaxy();

        if(pGalaxyData == null || pGalaxyData.Length == 0)
        {
            return 0;
        }

        return pGalaxyData[ pGalaxyData.Length - 1 ].ID;

    }

	#endregion
}
