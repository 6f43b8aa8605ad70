/*
 * Keeps a character's skill board as a grid of skill item entities, indexed by table and slot,
 * built from the IDs stored in the character's user data and written back by UpdateUsrd.
 * SetSkillBord equips or clears one slot, keeps the matching UI item's equip flag and owner in
 * step, and then calls UpdateParameter. UpdateParameter has SkillupGrowPlayer rebuild the growth
 * values from every equipped item and every met open condition, recomputes the stats, and stores
 * the gain that comes from items alone. Fix IDs record which items were on the board at a
 * snapshot, so a displaced item can be handled in a different way. Static fields keep the last
 * edited table and character for code that holds no instance.
 */
using UnityEngine;

/**
 キャラクターエンティティスキルクラス
*/
public class CharaEntitySkillSet
{
	/// <summary>
	/// The character whose user data seeds the board and whose stats UpdateParameter rewrites; most
	/// methods use it without a null check.
	/// </summary>
	CharaEntity				m_cCharaEntity;

	/// <summary>
	/// Indexed [table][slot]; every row has the length of row 0 of equipSkillItemIDs, and a null
	/// entry means an empty slot.
	/// </summary>
	SkillItemEntity[][]		m_cSkillItemEntity;
	/// <summary>
	/// Same shape as the board; holds the IDs recorded by InitFixID and UpdateFixID, which IsFixID
	/// searches one table at a time.
	/// </summary>
	string[][]				m_strFixID;

	// テーブル
	static int				s_nEquipTableID = 0;
	/// <summary>
	/// Filled by SetupEquipSkillItemID from table s_nEquipTableID and shared by every instance, so
	/// the last call wins.
	/// </summary>
	static string[]			s_strEquipID = new string[5];
	/// <summary>
	/// Character data of the instance that most recently ran SetSkillBord.
	/// </summary>
	static CharaPlayerData	s_cEquipChara = null;

	// コンストラクタ
	public CharaEntitySkillSet(CharaEntity cCharaEntity)
	{
		m_cCharaEntity = cCharaEntity;

		// スキルボード領域作成
		int nTable = m_cCharaEntity.m_cCharaUsrd.equipSkillItemIDs.Length;
		// The slot count comes from row 0 only, so every stored ID row must be at least that long.
		int nSet   = m_cCharaEntity.m_cCharaUsrd.equipSkillItemIDs[0].Length;

		m_cSkillItemEntity = new SkillItemEntity[nTable][];
		for( int i = 0; i < nTable; i++ ){
			m_cSkillItemEntity[i] = new SkillItemEntity[nSet];
			for( int j = 0; j < nSet; j++ ){
				// Each stored ID is resolved to an entity; IsSkillItemEntityEmpty later treats a
				// null entity, missing user data and an empty ID the same way.
				m_cSkillItemEntity[i][j] = GameParamUtil.SearchSkillItemEntity( m_cCharaEntity.m_cCharaUsrd.equipSkillItemIDs[i][j] );
			}
		}

		// Must run after the board is filled, because it copies IDs out of it; UpdateParameter
		// then applies the loaded items to the stats.
		InitFixID();

		// ステータス更新
		UpdateParameter();
	}

	/// <summary>
	/// Copies the entity references row by row into fresh slot arrays, then recalculates the stats.
	/// The rows are written into this board's existing outer array, so the source may not have more
	/// tables than this one. Fix IDs are left as they were.
	/// </summary>
	public void CopySkillSet(CharaEntitySkillSet cEntitySkillSet)
	{
		// スキルボード領域作成
		int nTable = cEntitySkillSet.m_cSkillItemEntity.Length;
		int nSet   = cEntitySkillSet.m_cSkillItemEntity[0].Length;

		for( int i = 0; i < nTable; i++ ){
			m_cSkillItemEntity[i] = new SkillItemEntity[nSet];
			for( int j = 0; j < nSet; j++ ){
				m_cSkillItemEntity[i][j] = cEntitySkillSet.m_cSkillItemEntity[i][j];
			}
		}

		// ステータス更新
		UpdateParameter();
	}

	// スキルボードからスキルアイテム情報取得
	public SkillItemEntity GetSkillItem(int nTableID, int nSetID)
	{
		// The slot bound uses row 0's length, which holds for every row; an index out of range
		// gives null instead of throwing.
		if( (nTableID >= 0) && ( nTableID < m_cSkillItemEntity.Length )
		 && (nSetID   >= 0) && ( nSetID   < m_cSkillItemEntity[0].Length )
		){
			return m_cSkillItemEntity[nTableID][nSetID];
		}
		return null;
	}

	// スキルボードにスキルアイテム情報設定
	public bool SetSkillBord(int nTableID, int nSet, SkillItemEntity cSkillItem)
	{
		int nTable = m_cSkillItemEntity.Length;
		int nSetMax  = m_cSkillItemEntity[0].Length;
		if( ( nTableID < 0 ) || ( nTableID >= nTable ) ){
			Debug.Log("CharaEntitySkillSet.SetSkillBord   OverFlow nTableID!!");
			return false;
		}
		if( ( nSet < 0 ) || ( nSet >= nSetMax ) ){
			Debug.Log("CharaEntitySkillSet.SetSkillBord   OverFlow nSet!!");
			return false;
		}
		// Minimum rarity for this table; it stays 0 and the table data is never read when no
		// LotteryManager instance exists.
		int nRnk = 0;
		LotteryManager mgr = LotteryManager.s_cInstance;
		if(mgr!=null){
			CharaSkillTblData	skillTblData = CharaData.GetSkillTableData( m_cCharaEntity.m_cCharaUsrd );
			nRnk = skillTblData.rnk[nTableID];
		}

		// テーブル更新
		s_nEquipTableID = nTableID;

		// キャラクタ情報
		if( m_cCharaEntity != null ){
			// The static table ID and this character are recorded before the equip attempt, so
			// they change even when the rarity check below returns false.
			s_cEquipChara = CharaData.EasyGetPlayerData( m_cCharaEntity.m_cCharaUsrd );
		}
	
		// スキルアイテムを解除する場合
		if( cSkillItem == null ) {
			// Clearing marks the UI copy of the current item, found by its ID, as unequipped and
			// detached before the slot is emptied; an already empty slot only triggers the
			// recalculation.
			SkillItemEntity cTarget = m_cSkillItemEntity[nTableID][nSet];
			if( cTarget != null && cTarget.m_cSkillItemUsrd != null ){
				SkillItemEntity cSkill;
				cSkill = GameParamUtil.SearchUISkillItemEntity( cTarget.m_cSkillItemUsrd.ID );
				if( cSkill != null ) {
					cSkill.m_bEquipSkillItem = false;
					cSkill.m_cEquipParam = null;
				}
				m_cSkillItemEntity[nTableID][nSet] = null;
			}
			// Unequipping recalculates the parameters, as equipping does.
			UpdateParameter();
			return true;
		}
		// Equipping needs the item's rarity to reach the table rank; for example, rank 3 accepts
		// rarity 3 or 4 and rejects 2, returning false with no change.
		if( cSkillItem.m_cSkillItemUsrd.rare >= nRnk ){
			if( m_cSkillItemEntity[nTableID][nSet] != null ){
				//既に登録されているものがあれば解除
				if( IsFixID( nTableID, m_cSkillItemEntity[nTableID][nSet] ) ){
					GameParamUtil.RemoveUISkillItemEntity( m_cSkillItemEntity[nTableID][nSet] );
				} else if( m_cSkillItemEntity[nTableID][nSet].m_cSkillItemUsrd != null ){
					string strID = m_cSkillItemEntity[nTableID][nSet].m_cSkillItemUsrd.ID;
					SkillItemEntity cSI = GameParamUtil.SearchUISkillItemEntity( strID );
					if( cSI != null ){
						cSI.m_bEquipSkillItem = false;
						cSI.m_cEquipParam = null;
					}
				}
			}
			//登録
			m_cSkillItemEntity[nTableID][nSet] = cSkillItem;

			// The new item's UI copy, found by ID, is marked equipped and bound to this
			// character's m_cCharaParam.
			string strNewID = cSkillItem.m_cSkillItemUsrd.ID;
			SkillItemEntity cSkillItemNew = GameParamUtil.SearchUISkillItemEntity( strNewID );
			if( cSkillItemNew != null ){
				cSkillItemNew.m_bEquipSkillItem = true;
				cSkillItemNew.m_cEquipParam = m_cCharaEntity.m_cCharaParam;
			}

			UpdateParameter();
			return true;
		}
		return false;
	}

	// 消費金額取得
	public int GetEquipSkillItemMoney(int nTableID)
	{
		// Cost for table nTableID from the character's skill table data; 0 when no table data is
		// found.
		CharaSkillTblData	skillTblData = CharaData.GetSkillTableData( m_cCharaEntity.m_cCharaUsrd );
		if( skillTblData != null ){
			return skillTblData.GetMoney(nTableID);
		}
		return 0;
	}

	// キャラクタ情報に値を設定
	public void UpdateUsrd()
	{
		// Writes the board back into the stored ID grid; each cell is cleared first, so empty
		// slots are saved as an empty string rather than keeping an old ID.
		int nTable = m_cCharaEntity.m_cCharaUsrd.equipSkillItemIDs.Length;
		int nSet   = m_cCharaEntity.m_cCharaUsrd.equipSkillItemIDs[0].Length;
		for( int i = 0; i < nTable; i++ ){
			for( int j = 0; j < nSet; j++ ){
				m_cCharaEntity.m_cCharaUsrd.equipSkillItemIDs[i][j] = string.Empty;
				SkillItemEntity cSkillItem = GetSkillItem( i, j );
				if( cSkillItem != null && cSkillItem.m_cSkillItemUsrd != null ){
					m_cCharaEntity.m_cCharaUsrd.equipSkillItemIDs[i][j] = cSkillItem.m_cSkillItemUsrd.ID;
				}
			}
		}
	}
	// スキル開放テキスト取得
	public string GetSkillOpenText(int nTableID=0, int nOpenID=0)
	{
		string strSkill = null;
		// Returns null when no skill data exists for this table and open pair, or when its text ID
		// has no text.
		CharaSkillData	skillData = CharaData.GetSkillData( m_cCharaEntity.m_cCharaUsrd, nTableID, nOpenID );
		if( skillData != null ){
			// The open text fills <num> with the open value and <start> with the growth start
			// value.
			int nOpenTextID = skillData.GetOpenTextID();
			int nOpenValue  = skillData.GetOpenValue();
			int nGrowStart  = skillData.GetGrowStartValue();
			
			strSkill = ConvertSkillGameText( nOpenTextID, nOpenValue, nGrowStart );
		}
		return strSkill;
	}
	// スキル成長テキスト取得
	public string GetSkillGrowText(int nTableID=0, int nOpenID=0)
	{
		string strSkill = null;
		CharaSkillData	skillData = CharaData.GetSkillData( m_cCharaEntity.m_cCharaUsrd, nTableID, nOpenID );
		if( skillData != null ){
			int nGrowTextID = skillData.GetGrowTextID();
			// The growth text fills <num> with the growth value and uses the same start value.
			int nGrowValue  = skillData.GetGrowValue();
			int nGrowStart  = skillData.GetGrowStartValue();

			strSkill = ConvertSkillGameText( nGrowTextID, nGrowValue, nGrowStart );
		}
		return strSkill;
	}
	// スキルアイテムが空か
	public static bool IsSkillItemEntityEmpty( SkillItemEntity cSkillItemEntity )
	{
		// Any of these three cases counts as empty; a null ID string does not pass the
		// empty-string test.
		if( cSkillItemEntity == null ){
			return true;
		}
		if( cSkillItemEntity.m_cSkillItemUsrd == null ){
			return true;
		}
		if( cSkillItemEntity.m_cSkillItemUsrd.ID == string.Empty ){
			return true;
		}
		return false;
	}

	// スキル開放チェック
	public bool IsSkillOpen(int nTableID=0, int nOpenID=0)
	{
		// Builds a five-slot snapshot of the table's item data, null for empty slots, and lets
		// CharaData.IsSkillOpen judge it; only slots 0 to 4 are examined.
		CharaSkillData	skillData  = CharaData.GetSkillData( m_cCharaEntity.m_cCharaUsrd, nTableID, nOpenID );
		SkillItemUsrd[] cSkillData = new SkillItemUsrd[5];
		for( int i = 0; i < 5; i++ ){
			// スキルアイテム取得
			SkillItemEntity cSkillItem = GetSkillItem(nTableID, i);
			if( IsSkillItemEntityEmpty(cSkillItem) ){
				cSkillData[i] = null;
			} else {
				SkillItemEntity cSkillItemEntity = GetSkillItem( nTableID, i );
				if( cSkillItemEntity != null ){
					cSkillData[i] = cSkillItemEntity.m_cSkillItemUsrd;
				}
			}
		}

		// スキル開放チェック
		return CharaData.IsSkillOpen( skillData, cSkillData );
	}
	/// <summary>
	/// Same snapshot as IsSkillOpen, but returns CharaData's progress array for the condition
	/// instead of a yes or no.
	/// </summary>
	public int[] GetSkillOpenRate(int nTableID=0, int nOpenID=0)
	{
		CharaSkillData	skillData  = CharaData.GetSkillData( m_cCharaEntity.m_cCharaUsrd, nTableID, nOpenID );
		SkillItemUsrd[] cSkillData = new SkillItemUsrd[5];
		for( int i = 0; i < 5; i++ ){
			// スキルアイテム取得
			SkillItemEntity cSkillItem = GetSkillItem(nTableID, i);
			if( IsSkillItemEntityEmpty(cSkillItem) ){
				cSkillData[i] = null;
			} else {
				SkillItemEntity cSkillItemEntity = GetSkillItem( nTableID, i );
				if( cSkillItemEntity != null ){
					cSkillData[i] = cSkillItemEntity.m_cSkillItemUsrd;
				}
			}
		}

		// スキル開放チェック
		return CharaData.GetSkillOpenRate( skillData, cSkillData );
	}
	/// <summary>
	/// Looks up the text by ID and fills its placeholders; for example, "+&lt;num&gt; from
	/// Lv&lt;start&gt;" with 5 and 10 becomes "+5 from Lv10". Returns null when the ID has no text.
	/// </summary>
	public static string ConvertSkillGameText( int nTextID, int nVal, int nStart )
	{
		string cGameText = GameText.EasyGetText( nTextID );
		if( cGameText != null ){
			//置き換え
			cGameText = cGameText.Replace( "<num>", nVal.ToString() );
			cGameText = cGameText.Replace( "<start>", nStart.ToString() );
			return cGameText;
		}
		return null;
	}

	/// <summary>
	/// Counts usable tables from the first one and stops at the first table whose level requirement
	/// is above the character's level or whose rank is 0. For example, ranks {1,2,0}, levels
	/// {1,10,20} and level 12 give 2. Returns 0 without a LotteryManager instance.
	/// </summary>
	public int GetSkillBordTableMax()
	{
		int nMax = 0;
		LotteryManager mgr = LotteryManager.s_cInstance;
		if(mgr!=null){
			CharaSkillTblData	skillTblData = CharaData.GetSkillTableData( m_cCharaEntity.m_cCharaUsrd );
			int nTblNum = skillTblData.rnk.Length;
			nMax = nTblNum;
			for( int i = 0; i < nTblNum; i++ ){
				// The level check comes before the rank check, and either one alone ends the
				// count.
				if( m_cCharaEntity.m_cCharaUsrd.level < skillTblData.GetLevel(i) ){
					nMax = i;
					break;
				}
				if( skillTblData.rnk[i] == 0 ){
					nMax = i;
					break;
				}
			}
		}
		return nMax;
	}

	/// <summary>
	/// Rank of one table, the same value SetSkillBord compares item rarity with; 0 without a
	/// LotteryManager instance.
	/// </summary>
	public int GetSkillBordRank(int nTableID)
	{
		int nRnk = 0;
		LotteryManager mgr = LotteryManager.s_cInstance;
		if(mgr!=null){
			CharaSkillTblData	skillTblData = CharaData.GetSkillTableData( m_cCharaEntity.m_cCharaUsrd );
			nRnk = skillTblData.rnk[nTableID];
		}
		return nRnk;
	}
	/// <summary>
	/// Records the ID in each occupied slot as the fix-ID snapshot, leaving empty slots null; it
	/// does nothing without a character.
	/// </summary>
	public void InitFixID()
	{
		if( m_cCharaEntity != null ){
			int nTable = m_cCharaEntity.m_cCharaUsrd.equipSkillItemIDs.Length;
			int nSet   = m_cCharaEntity.m_cCharaUsrd.equipSkillItemIDs[0].Length;
			m_strFixID = new string[nTable][];
			for( int i = 0; i < nTable; i++ ){
				m_strFixID[i] = new string[nSet];
				for( int j = 0; j < nSet; j++ ){
					if( m_cSkillItemEntity[i][j] != null && m_cSkillItemEntity[i][j].m_cSkillItemUsrd != null ){
						m_strFixID[i][j] = m_cSkillItemEntity[i][j].m_cSkillItemUsrd.ID;
					}
				}
			}
		}
	}
	/// <summary>
	/// Refreshes the snapshot from the current board, but only for occupied slots; a slot emptied
	/// since the last snapshot keeps its old ID.
	/// </summary>
	public void UpdateFixID()
	{
		if( m_strFixID != null ){
			int nTable = m_strFixID.Length;
			int nSet   = m_strFixID[0].Length;
			for( int i = 0; i < nTable; i++ ){
				for( int j = 0; j < nSet; j++ ){
					if( m_cSkillItemEntity[i][j] != null && m_cSkillItemEntity[i][j].m_cSkillItemUsrd != null ){
						m_strFixID[i][j] = m_cSkillItemEntity[i][j].m_cSkillItemUsrd.ID;
					}
				}
			}
		}
	}
	/// <summary>
	/// True when the entity's ID is recorded anywhere in table nTableID's snapshot, not only in its
	/// own slot; false when there is no snapshot or the entity has no user data.
	/// </summary>
	public bool IsFixID( int nTableID, SkillItemEntity cEntity )
	{
		bool bFix = false;
		if( m_strFixID != null && cEntity.m_cSkillItemUsrd != null ){
			string cEntityID = cEntity.m_cSkillItemUsrd.ID;

			int nLen = m_strFixID[0].Length;
			for( int i = 0; i < nLen; i++ ){
				if( m_strFixID[nTableID][i] == cEntityID ){
					bFix = true;
					break;
				}
			}
		}
		return bFix;
	}

	/// <summary>
	/// Copies the five slot IDs of the table last edited through SetSkillBord into the shared
	/// static array, with an empty string for each empty slot; before any SetSkillBord it reads
	/// table 0.
	/// </summary>
	public void SetupEquipSkillItemID()
	{
		if( m_cSkillItemEntity == null ){
			return;
		}
		for( int i = 0; i < 5; i++ ){
			SkillItemEntity cSkill = m_cSkillItemEntity[s_nEquipTableID][i];
			if( cSkill != null && cSkill.m_cSkillItemUsrd != null ){
				s_strEquipID[i] = cSkill.m_cSkillItemUsrd.ID;
			} else {
				s_strEquipID[i] = string.Empty;
			}
		}
	}
	public static string[] GetEquipSkillItemIDs()
	{
		return s_strEquipID;
	}
	public static int GetEquipTableID()
	{
		return s_nEquipTableID;
	}
	public static CharaPlayerData GetEquipChara()
	{
		return s_cEquipChara;
	}

	// パラメータ更新
	public void UpdateParameter()
	{
		// スキルボードによる成長値設定
		SkillupGrowPlayer();

		// ステータスレベルアップ
		GameParamUtil.UpdateParameterLevelUp( m_cCharaEntity );

		// ステータス保存
		m_cCharaEntity.m_nPowerUpAttack	  = m_cCharaEntity.m_nAttack;
		// The stats after skill growth and level-up are saved here, so after the item-ball update
		// each power-up field holds only the gain from items; for example, attack 120 before and
		// 135 after leaves m_nPowerUpAttack at 15.
		m_cCharaEntity.m_nPowerUpDefense  = m_cCharaEntity.m_nDefense;
		m_cCharaEntity.m_nPowerUpLife	  = m_cCharaEntity.m_nLife;
		m_cCharaEntity.m_nPowerUpCritical = m_cCharaEntity.m_nCritical;
		m_cCharaEntity.m_nPowerUpSkill	  = m_cCharaEntity.m_nSkill;

		// 装備品成長
		GameParamUtil.UpdateParameterItemBall( m_cCharaEntity ); // パラメータ更新

		// パワーアップ値取得
		m_cCharaEntity.m_nPowerUpAttack   = m_cCharaEntity.m_nAttack   - m_cCharaEntity.m_nPowerUpAttack;
		m_cCharaEntity.m_nPowerUpDefense  = m_cCharaEntity.m_nDefense  - m_cCharaEntity.m_nPowerUpDefense;
		m_cCharaEntity.m_nPowerUpLife	  = m_cCharaEntity.m_nLife	   - m_cCharaEntity.m_nPowerUpLife;
		m_cCharaEntity.m_nPowerUpCritical = m_cCharaEntity.m_nCritical - m_cCharaEntity.m_nPowerUpCritical;
		m_cCharaEntity.m_nPowerUpSkill	  = m_cCharaEntity.m_nSkill	   - m_cCharaEntity.m_nPowerUpSkill;
	}

	// プレイヤー成長値にスキルを設定
	public void SkillupGrowPlayer()
	{
		// Growth values are reset first, so each call rebuilds them from the whole board instead
		// of adding to the last result.
		GameParam.InitPlayerGrowUp();

		int nTable = m_cSkillItemEntity.Length;
		int nSet   = m_cSkillItemEntity[0].Length;
		for( int i = 0; i < nTable; i++ ){
			// スキルアイテム
			for( int j = 0; j < nSet; j++ ){
				if( IsSkillItemEntityEmpty(m_cSkillItemEntity[i][j]) ){
					continue;
				}
				SkillItemUsrd cSkillData = m_cSkillItemEntity[i][j].m_cSkillItemUsrd;
				if( cSkillData != null ){
					ActivePlayerAddSkillItem( cSkillData );
				}
			}
			// スキル開放
			for( int j = 0; j < 3; j++ ){
				// Three open conditions are checked on every table, and each one adds its bonus
				// only when it is met.
				ActivePlayerAddSkillOpen( i, j );
			}
		}
	}

	// スキルアイテム能力をプレイヤー成長値に設定
	static void ActivePlayerAddSkillItem( SkillItemUsrd cSkillData )
	{
		// Each positive stat goes to its own growth slot (0 attack, 1 defense, 2 life, 3 skill, 4
		// critical); zero or negative values add nothing.
		if( cSkillData.attack > 0 ){
			GameParam.SetAddPlayerGrowUp( 0, cSkillData.attack );
		}
		if( cSkillData.defense > 0 ){
			GameParam.SetAddPlayerGrowUp( 1, cSkillData.defense );
		}
		if( cSkillData.life > 0 ){
			GameParam.SetAddPlayerGrowUp( 2, cSkillData.life );
		}
		if( cSkillData.skill > 0 ){
			GameParam.SetAddPlayerGrowUp( 3, cSkillData.skill );
		}
		if( cSkillData.critical > 0 ){
			GameParam.SetAddPlayerGrowUp( 4, cSkillData.critical );
		}
	}

	// スキル開放能力をプレイヤー成長値に設定
	private void ActivePlayerAddSkillOpen( int nTableID=0, int nOpenID=0 )
	{
		// Uses the same five-slot snapshot as IsSkillOpen; when the condition is met,
		// CharaData.AddParamSkillOpen applies this skill data's bonus.
		CharaSkillData	skillData = CharaData.GetSkillData( m_cCharaEntity.m_cCharaUsrd, nTableID, nOpenID );
		SkillItemUsrd[] cItemData = new SkillItemUsrd[5];
		for( int i = 0; i < 5; i++ ){
			if( IsSkillItemEntityEmpty(m_cSkillItemEntity[nTableID][i]) ){
				cItemData[i] = null;
			} else {
				SkillItemUsrd cItemTmp = m_cSkillItemEntity[nTableID][i].m_cSkillItemUsrd;
				if( cItemTmp != null ){
					cItemData[i] = cItemTmp;
				}
			}
		}
		bool bOpen = CharaData.IsSkillOpen( skillData, cItemData );
		if( bOpen == true ){
			CharaData.AddParamSkillOpen( skillData );
		}
	}
};
