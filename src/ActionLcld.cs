/// <summary>
/// バトル中の状態 (GameParam が持つ)。
/// The food lists are packed, with their counts in m_nGetFoodNum and m_nGetFoodHistoryNum, and
/// their slots are made by GameParam.InitParam. The int flags hold 0 or 1.
/// </summary>
public class ActionLcld
{
	/// <summary>
	/// プレイヤーのスキル成長値。
	/// Indexed by the slot numbers CharaData.AddParamSkillOpen writes: additions 0-4 (attack,
	/// defense, life, skill, critical), scales 0-15, attributes by ECharaAttribute 1-6 and 7 for
	/// all, stop conditions by ConditionID 1-10, flag 0 (active skill usable).
	/// </summary>
	public class PlayerSkillGrow
	{
		public int[]							m_nAddParam				= new int[ 5 ];
		public float[]							m_fScaleParam			= new float[ 16 ];
		public ActivePlayerScaleStartList[]		m_cScaleStart			= new ActivePlayerScaleStartList[ 16 ];
		public float[]							m_fAttrAttack			= new float[ 8 ];
		public float[]							m_fAttrDefense			= new float[ 8 ];
		public float[]							m_fStopCondition		= new float[ 11 ];
		public bool[]							m_bFlag					= new bool[ 1 ];

		public float							m_fActiveSkillAttackUp;
		public float							m_fActiveSkillDefenseUp;
		public float							m_fActiveSkillSpeedUp;
		public float							m_fActiveSkillHeal;
	}

	/// <summary>
	/// 武器のスキル成長値。Slots 0-2 are attack, weight and attribute power.
	/// </summary>
	public class WeaponSkillGrow
	{
		public int[]		m_nAddParam		= new int[ 3 ];
		public float[]		m_fScaleParam	= new float[ 3 ];
		public bool[]		m_bFlag			= new bool[ 1 ];
	}

	// 場所
	public int					m_nPlanetID;
	public int					m_nDungeonID;
	public int					m_nFloorID;
	public int					m_nStageID;
	public int					m_nDropDifficulty;
	public EACTION_GAME_MODE	m_eGameMode;

	// ポーズ・リトライ
	public int					m_nPauseMenu;
	public int					m_nPauseMenuEnable;
	public int					m_nEventPause;
	public int					m_nDebugPause;
	public int					m_nRetry;
	public int					m_nRetire;
	public int					m_nSushiStall;			// 寿司屋台を使うか

	// ウェーブ
	public float				m_fWaveTimer;
	public float				m_fWaveTimerMax;
	public bool					m_bFinalWaveExec;
	public int					m_nClearFoodNum;		// クリアに必要な売上数
	public int					m_nEnemyHouseLife;
	public int					m_nEnemyHouseLifeMax;
	public int					m_nBoostUseFlags;		// 使用中のブーストアイテム (bit = 種類)

	// ゲージ・兵士
	public float[]				m_fSkillGauge			= new float[ LimitDefine.EQUIP_ACTIVE_SKILL_SET_MAX ];
	public float				m_fDodgeGauge;
	public int[]				m_nSoldierLvl			= new int[ 3 ];
	public int[]				m_nSoldierExp			= new int[ 3 ];

	// 回復アイテム
	public int[]				m_anHealItemList		= new int[ HealItemData.HEAL_ITEM_ANIM ];
	public int					m_nHealItemListNum;

	// 獲得した食材と、その履歴
	public int					m_nGetFoodNum;
	public ActionFood[]			m_cGetFood				= new ActionFood[ 512 ];
	public int					m_nGetFoodHistoryNum;
	public ActionFood[]			m_cGetFoodHistory		= new ActionFood[ 512 ];

	// プレイヤー
	public CharaEntity			m_cPlayerEntity;
	public WeaponData			m_cPlayerWeapon;
	public PlayerSkillGrow		m_cPlayerSkillGrow		= new PlayerSkillGrow();
	public WeaponSkillGrow		m_cWeaponSkillGrow		= new WeaponSkillGrow();
}
