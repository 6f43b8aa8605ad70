/*
 * Keeps a character's weapon ball slots, loaded from and written back to the IDs in the
 * character's user data. SetSkillBord equips or clears a slot, keeps the UI copy's equip flag and
 * owner in step, and calls UpdateParameter. Through GrowUpWeapon, UpdateParameter resets the
 * weapon growth values, records the first elemental attribute, adds each ball's stats and applies
 * the bonus of every open weapon skill. Open conditions are judged here by GetSkillOpenRateInner,
 * which turns the balls into a pair of current and required values. Fix IDs record the balls
 * present at a snapshot, and static fields expose the last equipping character and the slot IDs.
 */
using UnityEngine;

/**
キャラクター武器セットクラス
*/
public class CharaEntityWeaponSet
{
	/// <summary>
	/// Source of the stored IDs and of the data used for skill lookups; UpdateParameter does
	/// nothing while it or its parameters are null.
	/// </summary>
	CharaEntity			m_cCharaEntity;

	/// <summary>
	/// One entry per stored ID, null for an empty slot; several loops read exactly slots 0 to 4.
	/// </summary>
	WeaponBallEntity[]	m_cWeaponBallEntity;
	/// <summary>
	/// Attribute of the first ball with a non-zero attribute, set by SetWeaponAttr; 0 when there is
	/// none.
	/// </summary>
	int					m_nWeaponAttr;
	/// <summary>
	/// Ball IDs recorded by InitFixID and UpdateFixID and searched by IsFixID.
	/// </summary>
	string[]			m_strFixID;

	/// <summary>
	/// Shared by all instances and filled by SetupEquipSkillItemID.
	/// </summary>
	static string[]			s_strEquipID = new string[5];
	static CharaPlayerData	s_cEquipChara = null;

	public CharaEntityWeaponSet(CharaEntity cCharaEntity)
	{
		// Same order as the skill board: resolve each stored ID, take the fix-ID snapshot, then
		// apply growth.
		m_cCharaEntity = cCharaEntity;

		// スキルボード領域作成
		int nSet = m_cCharaEntity.m_cCharaUsrd.equipWeaponBallIDs.Length;

		m_cWeaponBallEntity = new WeaponBallEntity[nSet];
		for( int i = 0; i < nSet; i++ ){ 
			m_cWeaponBallEntity[i] = GameParamUtil.SearchWeaponBallEntity( m_cCharaEntity.m_cCharaUsrd.equipWeaponBallIDs[i] );
		}

		InitFixID();

		// ステータス更新
		UpdateParameter();
	}

	/// <summary>
	/// Replaces the slot array with a fresh one holding the same entity references, then
	/// recalculates; fix IDs are not touched.
	/// </summary>
	public void CopyWeaponSet(CharaEntityWeaponSet cEntityWeaponSet)
	{
		// コピー
		int nSetMax = cEntityWeaponSet.m_cWeaponBallEntity.Length;
		m_cWeaponBallEntity = new WeaponBallEntity[nSetMax];

		for( int i = 0; i < nSetMax; i++ ){
			m_cWeaponBallEntity[i] = cEntityWeaponSet.m_cWeaponBallEntity[i];
		}

		// ステータス更新
		UpdateParameter();
	}

	/// <summary>
	/// An index out of range returns null.
	/// </summary>
	public WeaponBallEntity GetWeaponBall(int nSetID)
	{
		if( (nSetID >= 0) && ( nSetID < m_cWeaponBallEntity.Length )
		){
			return m_cWeaponBallEntity[nSetID];
		}
		return null;
	}

	/// <summary>
	/// Allows at most one ball with attr above 1 across the five slots. Such a ball is refused
	/// while another one is equipped, unless it replaces the one in slot nSet. For example, with
	/// one in slot 2, placing another in slot 2 passes and in slot 0 fails. Null and balls with
	/// attr 0 or 1 always pass.
	/// </summary>
	public bool CheckSkillBord(int nSet, WeaponBallEntity cWeaponBall)
	{
		bool bSet = true;
		// 攻防一体
		if( cWeaponBall != null && cWeaponBall.m_cWeaponBallUsrd.attr > 1 ) {
			for( int i = 0; i < 5; i++ ) {
				if( m_cWeaponBallEntity[i] != null &&
					m_cWeaponBallEntity[i].m_cWeaponBallUsrd != null &&
					m_cWeaponBallEntity[i].m_cWeaponBallUsrd.attr > 1 ) {
					bSet = false;
					break;
				}
			}
			if( !bSet && m_cWeaponBallEntity[nSet] != null &&
					m_cWeaponBallEntity[nSet].m_cWeaponBallUsrd != null &&
					m_cWeaponBallEntity[nSet].m_cWeaponBallUsrd.attr > 1 ) {
				bSet = true;
			}
		}
		return bSet;
	}

	/// <summary>
	/// Unlike the skill board, nSet is not range checked.
	/// </summary>
	public bool SetSkillBord(int nSet, WeaponBallEntity cWeaponBall)
	{
		// キャラクタ情報
		if( m_cCharaEntity != null ){
			// Recorded before the outcome is known, so it changes even when the check below
			// refuses the ball.
			s_cEquipChara = CharaData.EasyGetPlayerData( m_cCharaEntity.m_cCharaUsrd );
		}

		if( cWeaponBall == null ){
			// Clearing marks the current ball's UI copy unequipped and detached, then empties the
			// slot; an already empty slot still recalculates and returns true.
			if( m_cWeaponBallEntity[nSet] != null && m_cWeaponBallEntity[nSet].m_cWeaponBallUsrd != null ){
				string strID = m_cWeaponBallEntity[nSet].m_cWeaponBallUsrd.ID;
				WeaponBallEntity cEntity = GameParamUtil.SearchUIWeaponBallEntity( strID );
				if( cEntity != null ) {
					cEntity.m_bEquipWeaponBall = false;
					cEntity.m_cEquipParam = null;
				}
				m_cWeaponBallEntity[nSet] = null;
			}
			UpdateParameter();
			return true;
		}else if( CheckSkillBord(nSet, cWeaponBall) ){
			if( m_cWeaponBallEntity[nSet] != null ){
				//既に登録されているものがあれば解除
				if( IsFixID( m_cWeaponBallEntity[nSet] ) ){
					GameParamUtil.RemoveUIWeaponBallEntity( m_cWeaponBallEntity[nSet] );
				} else {
					string strID = m_cWeaponBallEntity[nSet].m_cWeaponBallUsrd.ID;
					WeaponBallEntity cEntity = GameParamUtil.SearchUIWeaponBallEntity( strID );
					if( cEntity != null ){
						cEntity.m_bEquipWeaponBall = false;
						cEntity.m_cEquipParam = null;
					}
				}
			}
			//登録
			m_cWeaponBallEntity[nSet] = cWeaponBall;

			// The new ball's UI copy is marked equipped and bound to this character's parameters.
			string strNewID = cWeaponBall.m_cWeaponBallUsrd.ID;
			WeaponBallEntity cEntityNew = GameParamUtil.SearchUIWeaponBallEntity( strNewID );
			if( cEntityNew != null ){
				cEntityNew.m_bEquipWeaponBall = true;
				cEntityNew.m_cEquipParam = m_cCharaEntity.m_cCharaParam;
			}

			UpdateParameter();
		}else{
			return false;
		}
		return true;
	}

	// 消費金額取得
	public int GetEquipWeaponBallMoney()
	{
		// Cost from the character's weapon skill table, which takes no index unlike the skill
		// board; 0 when the table is not found.
		WeaponSkillTblData	weaponTblData = WeaponManager.GetSkillTableData( m_cCharaEntity.m_cCharaUsrd );
		if( weaponTblData != null ){
			return weaponTblData.GetMoney();
		}
		return 0;
	}

	// 武器情報をキャラクター情報に設定
	public void UpdateUsrd()
	{
		// Each stored ID is cleared first, so empty slots are saved as an empty string.
		int nSet = m_cCharaEntity.m_cCharaUsrd.equipWeaponBallIDs.Length;
		for( int i = 0; i < nSet; i++ ){
			m_cCharaEntity.m_cCharaUsrd.equipWeaponBallIDs[i] = string.Empty;
			WeaponBallEntity cWeaponBall = GetWeaponBall( i );
			if( cWeaponBall != null && cWeaponBall.m_cWeaponBallUsrd != null ){
				m_cCharaEntity.m_cCharaUsrd.equipWeaponBallIDs[i] = cWeaponBall.m_cWeaponBallUsrd.ID;
			}
		}
	}

	public string GetSkillOpenText(int nOpenID=0)
	{
		string strSkill = null;
		// Null when no weapon skill data exists for nOpenID or its text is missing; only <num> is
		// filled in.
		WeaponSkillData	skillData = WeaponManager.GetSkillData( m_cCharaEntity.m_cCharaUsrd, nOpenID );
		if( skillData != null ){
			int nOpenTextID = skillData.GetOpenTextID();
			int nOpenValue  = skillData.GetOpenValue();

			strSkill = ConvertSkillGameText( nOpenTextID, nOpenValue );
		}
		return strSkill;
	}

	public string GetSkillGrowText(int nOpenID=0)
	{
		string strSkill = null;
		WeaponSkillData	skillData = WeaponManager.GetSkillData( m_cCharaEntity.m_cCharaUsrd, nOpenID );
		if( skillData != null ){
			int nGrowTextID = skillData.GetGrowTextID();
			int nGrowValue  = skillData.GetGrowValue();

			strSkill = ConvertSkillGameText( nGrowTextID, nGrowValue );
		}
		return strSkill;
	}

	// スキルアイテムが空か
	public static bool IsWeaponBallEntityEmpty( WeaponBallEntity cWeaponBallEntity )
	{
		// A null entity, missing user data and an empty ID all count as empty.
		if( cWeaponBallEntity == null ){
			return true;
		}
		if( cWeaponBallEntity.m_cWeaponBallUsrd == null ){
			return true;
		}
		if( cWeaponBallEntity.m_cWeaponBallUsrd.ID == string.Empty ){
			return true;
		}
		return false;
	}

	// 武器スキル開放チェック
	public bool IsSkillOpen(int nOpenID=0)
	{
		// Builds a five-slot snapshot, null for empty slots, and compares progress against the
		// requirement through IsSkillOpenInner.
		WeaponSkillData	skillData  = WeaponManager.GetSkillData( m_cCharaEntity.m_cCharaUsrd, nOpenID );
		WeaponBallUsrd[] weaponEntity = new WeaponBallUsrd[5];
		for( int i = 0; i < 5; i++ ){
			WeaponBallEntity cWeaponBall = GetWeaponBall(i);
			if( IsWeaponBallEntityEmpty(cWeaponBall) ){
				weaponEntity[i] = null;
			} else if( cWeaponBall != null ) {
				weaponEntity[i] = cWeaponBall.m_cWeaponBallUsrd;
			}
		}

		// スキル開放チェック
		return IsSkillOpenInner( skillData, weaponEntity );
	}

	public void SetupEquipSkillItemID()
	{
		if( m_cWeaponBallEntity == null ){
			return;
		}
		// Copies all five slot IDs into the shared array, with an empty string for each empty
		// slot.
		for( int i = 0; i < 5; i++ ){
			WeaponBallEntity cWeapon = m_cWeaponBallEntity[i];
			if( cWeapon != null && cWeapon.m_cWeaponBallUsrd != null ){
				s_strEquipID[i] = cWeapon.m_cWeaponBallUsrd.ID;
			}
			else {
				s_strEquipID[i] = string.Empty;
			}
		}
	}
	public static string[] GetEquipWeaponBallIDs()
	{
		return s_strEquipID;
	}
	public static CharaPlayerData GetEquipChara()
	{
		return s_cEquipChara;
	}

	/// <summary>
	/// Returns {current, required} for open condition nOpenID, computed by GetSkillOpenRateInner.
	/// </summary>
	public int[] GetSkillOpenRate(int nOpenID=0)
	{
		WeaponSkillData	skillData  = WeaponManager.GetSkillData( m_cCharaEntity.m_cCharaUsrd, nOpenID );
		WeaponBallUsrd[] weaponEntity = new WeaponBallUsrd[5];
		for( int i = 0; i < 5; i++ ){
			WeaponBallEntity cWeaponBall = GetWeaponBall(i);
			if( IsWeaponBallEntityEmpty(cWeaponBall) ){
				weaponEntity[i] = null;
			} else if( cWeaponBall != null ) {
				weaponEntity[i] = cWeaponBall.m_cWeaponBallUsrd;
			}
		}

		// スキル開放チェック
		return GetSkillOpenRateInner( skillData, weaponEntity );
	}

	private static int[] GetSkillOpenRateInner( WeaponSkillData cSkillData, WeaponBallUsrd[] cWeaponBall )
	{
		// Stays {0, 0} when there is no skill data or the open ID matches no case.
		int[]	nHitRate = new int[2];
		if( cSkillData != null ) {
			int		nBallMax = cWeaponBall.Length;
			int		nOpenID  = cSkillData.GetOpenID();
			int		nOpenVal = cSkillData.GetOpenValue();

			switch( nOpenID ) {
				//開放者数
				case 1:
				{
					// Counts occupied slots against a fixed 5, so the condition is met only when
					// all five slots are filled.
					int	nEquipNum = 0;
					for( int i = 0; i < nBallMax; i++ ) {
						if( cWeaponBall != null && cWeaponBall[i] != null ) {
							nEquipNum++;
						}
					}
					nHitRate[0] = nEquipNum;
					nHitRate[1] = 5;
				}break;
				//攻撃力
				case 2:
				{
					// Sums the attack of the equipped balls against the open value; for example,
					// 30 + 45 against 70 gives {75, 70}, which opens.
					int		nAttack = 0;
					for( int i = 0; i < nBallMax; i++ ) {
						if( cWeaponBall != null && cWeaponBall[i] != null ) {
							nAttack += cWeaponBall[i].attack;
						}
					}
					nHitRate[0] = nAttack;
					nHitRate[1] = nOpenVal;
				}break;
				//重さ
				case 3:
				{
					// Sums the weight of the equipped balls in the same way.
					int		nWeight = 0;
					for( int i = 0; i < nBallMax; i++ ) {
						if( cWeaponBall != null && cWeaponBall[i] != null ) {
							nWeight += cWeaponBall[i].weight;
						}
					}
					nHitRate[0] = nWeight;
					nHitRate[1] = nOpenVal;
				}break;
				//属性
				case 4:		case 5:		case 6:		case 7:		case 8:
				{
					int		nAttrPow = 0;
					// Maps open IDs 4 to 8 onto attributes 2, 1, 0, -1 and -2; only balls with
					// that attribute add their attrPower.
					int		nAttrID  = 2 - ( nOpenID - 4 );
					for( int i = 0; i < nBallMax; i++ ) {
						if( cWeaponBall != null && cWeaponBall[i] != null && cWeaponBall[i].attr == nAttrID ) {
							nAttrPow += cWeaponBall[i].attrPower;
						}
					}
					nHitRate[0] = nAttrPow;
					nHitRate[1] = nOpenVal;
				}break;
			}
		}
		return nHitRate;
	}

	/// <summary>
	/// Fills only &lt;num&gt;; returns null when the text ID has no text.
	/// </summary>
	public static string ConvertSkillGameText( int nTextID, int nVal )
	{
		string cGameText = GameText.EasyGetText( nTextID );
		if( cGameText != null ) {
			//置き換え
			cGameText = cGameText.Replace( "<num>", nVal.ToString() );
			return cGameText;
		}
		return null;
	}

	// パラメータ更新
	public void UpdateParameter()
	{
		// パラメータ更新
		if( m_cCharaEntity != null && m_cCharaEntity.m_cCharaParam != null ) {
			// Skipped while the character or its parameters are missing, so the static growth
			// values keep their previous contents.
			GrowUpWeapon();
		}
	}

	// 武器スキルで成長値を設定
	public void GrowUpWeapon()
	{
		// 初期化
		GameParam.InitWeaponGrowUp();

		// 属性
		SetWeaponAttr();

		// スキルアイテム
		int nMaxWeaponBall = m_cWeaponBallEntity.Length;
		// GrowUpWeapon has already reset the growth values and refreshed the attribute, so every
		// non-empty ball adds its stats onto a clean start.
		for( int i = 0; i < nMaxWeaponBall; i++ ){
			if( IsWeaponBallEntityEmpty(m_cWeaponBallEntity[i]) ){
				continue;
			}
			WeaponBallUsrd cWeaponBall = m_cWeaponBallEntity[i].m_cWeaponBallUsrd;
			if( cWeaponBall != null ){
				ActiveAddWeaponBall( cWeaponBall );
			}
		}

		// スキル開放
		for( int i = 0; i < 3; i++ ){
			// Open skills 0 to 2 each apply their bonus only when their condition is met.
			ActiveAddWeaponOpen(i);
		}
	}

	private void SetWeaponAttr()
	{
		m_nWeaponAttr = 0;
		// Takes the first slot, in order 0 to 4, whose attribute is above 0; for example,
		// attributes {0, 2, 1} give 2.
		for( int i = 0; i < 5; i++ ){
			if( m_cWeaponBallEntity[i] != null &&
				m_cWeaponBallEntity[i].m_cWeaponBallUsrd != null &&
				m_cWeaponBallEntity[i].m_cWeaponBallUsrd.attr > 0 ){
				m_nWeaponAttr = m_cWeaponBallEntity[i].m_cWeaponBallUsrd.attr;
				break;
			}
		}
	}

	public int GetWeaponAttr()
	{
		return m_nWeaponAttr;
	}

	public void InitFixID()
	{
		if( m_cCharaEntity != null ){
			int nSet   = m_cCharaEntity.m_cCharaUsrd.equipWeaponBallIDs.Length;
			// Snapshot of the occupied slot IDs; empty slots stay null.
			m_strFixID = new string[nSet];
			for( int i = 0; i < nSet; i++ ){
				if( m_cWeaponBallEntity[i] != null && m_cWeaponBallEntity[i].m_cWeaponBallUsrd != null ){
					m_strFixID[i] = m_cWeaponBallEntity[i].m_cWeaponBallUsrd.ID;
				}
			}
		}
	}

	public void UpdateFixID()
	{
		// Only occupied slots are refreshed; a slot emptied since the last snapshot keeps its old
		// ID.
		if( m_strFixID != null ){
			int nSet   = m_strFixID.Length;
			for( int i = 0; i < nSet; i++ ){
				if( m_cWeaponBallEntity[i] != null && m_cWeaponBallEntity[i].m_cWeaponBallUsrd != null ){
					m_strFixID[i] = m_cWeaponBallEntity[i].m_cWeaponBallUsrd.ID;
				}
			}
		}
	}

	public bool IsFixID(WeaponBallEntity cEntity)
	{
		bool bFix = false;
		if( m_strFixID != null ){
			// True when the ball's ID appears in any slot of the snapshot.
			string cEntityID = cEntity.m_cWeaponBallUsrd.ID;

			int nLen = m_strFixID.Length;
			for( int i = 0; i < nLen; i++ ){
				if( m_strFixID[i] == cEntityID ){
					bFix = true;
					break;
				}
			}
		}
		return bFix;
	}

	// 武器スキルを成長値に設定
	private void ActiveAddWeaponBall( WeaponBallUsrd cWeaponBall )
	{
		// Growth slots are 0 attack, 1 weight and 2 attribute power; attribute power counts only
		// for a ball whose attr is above 0.
		if( cWeaponBall.attack > 0 ){
			GameParam.SetAddWeaponGrowUp( 0, cWeaponBall.attack );
		}
		if( cWeaponBall.weight > 0 ){
			GameParam.SetAddWeaponGrowUp( 1, cWeaponBall.weight );
		}
		if( cWeaponBall.attr > 0 ){
			GameParam.SetAddWeaponGrowUp( 2, cWeaponBall.attrPower );
		}
	}

	// 武器スキル開放能力を成長値に設定
	private void ActiveAddWeaponOpen( int nOpenID=0 )
	{
		WeaponSkillData	skillData = WeaponManager.GetSkillData( m_cCharaEntity.m_cCharaUsrd, nOpenID );
		WeaponBallUsrd[] weaponData = new WeaponBallUsrd[5];
		for( int i = 0; i < 5; i++ ){
			if( IsWeaponBallEntityEmpty(m_cWeaponBallEntity[i]) ){
				weaponData[i] = null;
			} else {
				WeaponBallUsrd cWeaponUsrd = m_cWeaponBallEntity[i].m_cWeaponBallUsrd;
				if( cWeaponUsrd != null ){
					weaponData[i] = cWeaponUsrd;
				}
			}
		}
		bool bOpen = IsSkillOpenInner( skillData, weaponData );
		if( bOpen == true ){
			AddParamSkillOpenInner( skillData );
		}
	}
	private void AddParamSkillOpenInner( WeaponSkillData cSkill )
	{
		int		nGrowID  = cSkill.GetGrowID();
		// The grow value is a percent bonus turned into a multiplier, so 20 gives (100 + 20) *
		// 0.01 = 1.2. Grow ID 4 sets flag 0 instead, and any other ID does nothing.
		float	flGrowVal = ( 100.0f + cSkill.GetGrowValue() ) * 0.01f;
		switch( nGrowID ) {
			//攻撃力
			case 1:
				GameParam.SetScaleWeaponGrowUp( 0, flGrowVal );
				break;
			//重量
			case 2:
				GameParam.SetScaleWeaponGrowUp( 1, flGrowVal );
				break;
			//属性
			case 3:
				GameParam.SetScaleWeaponGrowUp( 2, flGrowVal );
				break;
			//攻防一体
			case 4:
				GameParam.SetFlagWeaponGrowUp( 0, true );
				break;
		}
	}

	private static bool IsSkillOpenInner( WeaponSkillData cSkillData, WeaponBallUsrd[] cItemData )
	{
		bool	bOpen    = false;
		int[]	nHitRate = new int[2];
		nHitRate = GetSkillOpenRateInner( cSkillData, cItemData );

		if( cSkillData != null ){
			// Open when the current value reaches the required one; with no skill data the result
			// stays false even though the pair is {0, 0}.
			bOpen = ( nHitRate[0] >= nHitRate[1] );
		}
		return bOpen;
	}
}
