/// <summary>
/// クエスト1回分のリザルト集計。
/// The kill and sell lists are packed, with their counts in m_nKillCharaNum and
/// m_nSellFoodDataNum; GameParam.InitResult makes their slots.
/// </summary>
public class ResultLcld
{
	public float				m_fTimer;					// プレイ時間(秒)
	public int					m_nGetExp;					// 獲得経験値
	public int					m_nLevelUp;					// レベルアップしたら1
	public int					m_nNextExp;					// 次のレベルまでの経験値
	public int					m_nGetMoney;				// 獲得金額
	public int					m_nGetItemNum;				// 拾ったアイテム数
	public int					m_nSkyNum;					// 昇天した客の数

	public int					m_nTotalSellFoodNum;		// 売った寿司の数
	public int					m_nTotalSellBossFoodNum;	// 売ったボスドロップの寿司の数
	public int					m_nSellFoodDataNum;			// 売った寿司の種類数
	public ResultSellFood[]		m_cSellFoodData			= new ResultSellFood[ 64 ];

	public int					m_nPlayerKillNum;			// プレイヤーが倒した数
	public int					m_nKillCharaNum;			// 倒した生き物の種類数
	public ResultKillChara[]	m_cKillChara			= new ResultKillChara[ 64 ];

	public bool					m_bBossKill;				// ボスを倒したか
	public float				m_fBossKillTime;			// ボスを倒した時間
	public int					m_nNestBreakNum;			// 壊した巣の数
	public int					m_nVisitNPCHouseNum;		// 訪れたNPCの家の数
	public int					m_nBreakObjectNum;			// 壊したオブジェクト数
	public int					m_nBreakObjectMax;			// 壊せるオブジェクト数
	public int					m_nEnemyEatNum;				// 敵が食べた数
	public int					m_nPlayerDamage;			// プレイヤーが受けたダメージ
	public int					m_nSushiStallDamage;		// 寿司屋台が受けたダメージ
	public bool					m_bSushiStallFullSeat;		// 満席になったか
	public bool					m_bCustomerAngry;			// 客が怒ったか
	public bool					m_bPlayerFall;				// プレイヤーが落下したか
	public bool					m_bUseActionSkill;			// アクションスキルを使ったか

	public RewardData			m_cClearReward;				// クリア報酬
	public RewardData[]			m_acChallengeReward		= new RewardData[ 5 ];	// チャレンジ報酬
}
