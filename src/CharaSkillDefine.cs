/// <summary>
/// スキルテーブルの上位集計にある開放条件のID
/// </summary>
public static class CharaSkillDefine
{
	/// <summary>
	/// スキルテーブルの条件開放ID
    /// スキルテーブルのOpenCondiの欄の数字だけ書いてある。
	/// </summary>
	public const int SKLOPN_FULLTBL			= 1;	// 全スキル解放
	/// <summary>
	/// Each condition is paired with a threshold offset, running from 100 for attack to 500 for
	/// critical. This is in step with the SKLGRW_ codes 1 to 5.
	/// </summary>
	public const int SKLOPN_ATTACK			= 2;	// 【番号-100】に攻撃力が到達
	public const int SKLOPN_DEFENSE			= 3;	// 【番号-200】に防御力が到達
	public const int SKLOPN_LIFE			= 4;	// 【番号-300】に寿命が到達
    public const int SKLOPN_SKILL = 5;    // 【番号-400】に技が到達
	public const int SKLOPN_CRITICAL		= 6;	// 【番号-500】にきゅぴん確率が到達

	/// <summary>
	///	スキルテーブルの条件開放の(スキル位置)/100の値
	/// </summary>
	public const int SKLGRW_ATTACK			= 1;	// 攻撃力
	public const int SKLGRW_DEFENSE			= 2;	// 防御力
	public const int SKLGRW_LIFE			= 3;	// 寿命
    public const int SKLGRW_SKILL = 4;	    // 技
    public const int SKLGRW_CRITICAL		= 5;    // きゅぴん確率
	public const int SKLGRW_ATT_DIS			= 6;    // 【物理】攻撃力UP
    public const int SKLGRW_ATT_FIR = 7;	    // 【炎】攻撃力UP
    public const int SKLGRW_ATT_WTR = 8;	    // 【水】攻撃力UP
    public const int SKLGRW_ATT_THN = 9;	    // 【雷】攻撃力UP
    public const int SKLGRW_ATT_GRN = 10;    // 【地】攻撃力UP
    public const int SKLGRW_ATT_ICE = 11;    // 【氷】攻撃力UP
    public const int SKLGRW_ATT_ALL = 12;    // 全属性攻撃UP
    public const int SKLGRW_DFF_FIR = 13;	    // 【炎】防御力UP
    public const int SKLGRW_DFF_WTR = 14;    // 【水】防御力UP
    public const int SKLGRW_DFF_THN = 15;    // 【雷】防御力UP
    public const int SKLGRW_DFF_GRN = 16;    // 【地】防御力UP
    public const int SKLGRW_DFF_ICE = 17;    // 【氷】防御力UP
    public const int SKLGRW_DFF_ALL = 18;    // 全属性防御UP
    public const int SKLGRW_STP_PSN = 19;    // 毒耐性UP
    public const int SKLGRW_STP_PLS = 20;    // しびれ耐性UP
    public const int SKLGRW_STP_FIR = 21;    // 炎上耐性UP
    public const int SKLGRW_STP_FRZ = 22;    // 氷漬け耐性UP
    public const int SKLGRW_STP_STN = 23;    // 幻惑耐性UP
    public const int SKLGRW_STP_INC = 24;    // 混乱耐性UP
    public const int SKLGRW_STP_ATR = 25;    // 魅惑耐性UP
    public const int SKLGRW_CHIP = 26;	    // お宝UP
    public const int SKLGRW_EXP = 27;	    // 経験値UP
    public const int SKLGRW_KNOCK_BACK = 28; // ノックバック軽減
    public const int SKLGRW_AUTO_HEAL = 29;  // 自動回復
    /// <summary>
    /// This entry uses the SCALE_ prefix, but it is still growth kind 30 in this same sequence.
    /// </summary>
    public const int SCALE_SUSHI_MONEY = 30; // 食材売却額UP
    public const int SKLGRW_NON_DEATH = 31;  // 死亡抵抗（１回戦闘不能にならない）
    public const int SKLGRW_SUB_DAMAGE = 32; // ダメージ減少
    public const int SKLGRW_RECAST = 33;    // スキル直接発動可能
    public const int SKLGRW_ACTIVESKILL = 34;    // アクティブスキルを使用できる

    /// <summary>
    ///	スキルテーブルの条件開放の(スキル位置)%100の値
    /// </summary>
    public const int SKLGRW_START_IF_ALWAYS = 1;    // 常時発動
	public const int SKLGRW_START_IF_SELL_MONEY	= 2;	// 売却金が変動
	public const int SKLGRW_START_IF_PL_HP_BIG	= 3;	// 自身に向けられている殺意が増加
	public const int SKLGRW_START_IF_PL_HP_SML	= 4;	// 自身に向けられている殺意が減少 / HPが増加
	public const int SKLGRW_START_IF_EN_HP_BIG	= 5;	// 店員に向けられている殺意が増加 / HPが増加
	public const int SKLGRW_START_IF_EN_HP_SML	= 6;	// 店員に向けられている殺意が減少 / HPが減少

	/// <summary>
	/// スキル取得時の最大値
	/// </summary>
	public const int OPEN_MAX = 3;
}
