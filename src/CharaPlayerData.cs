/// <summary>
/// プレイヤーキャラクター情報の1行（chara_player_db の data の要素）.
/// 武器、スキルボード、アクティブスキル、レベルによる成長の上限、加速などを持つ.
/// </summary>
public class CharaPlayerData
{
	public int		Wpn;		// 武器ID
	public int		SkBd;		// スキルボード（スキルテーブル）ID
	public int		SkPw;		// スキル値
	public int		CrPw;		// クリティカル値
	public int		Prof;		// プロフィールのテキストID
	/// <summary>
	/// Active skill 1 and active skill 2 use parallel field sets (kind, value, text ID, charge),
	/// read through the GetActiveSkill01 and GetActiveSkill02 getters respectively.
	/// </summary>
	public int		As1K;		// アクティブスキル1の種類
	public float	As1V;		// アクティブスキル1の効果値
	public int		As1T;		// アクティブスキル1のテキストID
	public float	As1C;		// アクティブスキル1のチャージ量
	public int		As2K;		// アクティブスキル2の種類
	public float	As2V;		// アクティブスキル2の効果値
	public int		As2T;		// アクティブスキル2のテキストID
	public float	As2C;		// アクティブスキル2のチャージ量
	public int		StAt;		// 得意な属性
	public float	StAtA;		// 得意な属性の攻撃倍率
	public float	StAtD;		// 得意な属性の防御倍率
	public int		StCd;		// 得意なコンディション
	public float	StCdA;		// 得意なコンディションの倍率
	public float	BgSc;		// 大攻撃の判定の大きさ
	public float	BgDs;		// 大攻撃の判定距離
	public float	BgTm;		// 大攻撃の有効時間
	public float	SkNA;		// スキル通常攻撃のダメージ倍率
	/// <summary>
	/// The five level-100 additions are floats even though the matching base stats are ints, and
	/// their getters return them unchanged.
	/// </summary>
	public float	AtkM;		// レベル100での攻撃力の加算
	public float	DefM;		// レベル100での防御力の加算
	public float	LifM;		// レベル100での体力の加算
	public float	SklM;		// レベル100でのスキル値の加算
	public float	CrtM;		// レベル100でのクリティカル値の加算
	/// <summary>
	/// AcMx, AcSt and AcAd are returned as read; nothing in this class clamps AcSt or AcAd against
	/// AcMx.
	/// </summary>
	public float	AcMx;		// 加速の最大
	public float	AcSt;		// 加速の開始値
	public float	AcAd;		// 加速の増加量
	/// <summary>
	/// GetCritical indexes Crt directly, so the array needs four entries for speeds 0 to 3; a stage
	/// of 4, or a row without Crt, throws.
	/// </summary>
	public int[]	Crt;		// 速さの段階（0～3）ごとのクリティカル値
	/// <summary>
	/// GetKnockbackPower likewise indexes KBP with no range check: variation 2 reads KBP[2], and 3
	/// or a missing array throws.
	/// </summary>
	public float[]	KBP;		// 攻撃バリエーション（0～2）ごとのノックバックの威力

	/// <summary>
	/// Every getter below returns its field unchanged, with no lookup or conversion.
	/// </summary>
	public int		GetWeaponID(){ return Wpn; }
	public int		GetSkillBordID(){ return SkBd; }
	public int		GetSkillPower(){ return SkPw; }
	public int		GetCriticalPower(){ return CrPw; }
	public int		GetProfileTextID(){ return Prof; }
	public int		GetActiveSkill01Kind(){ return As1K; }
	public float	GetActiveSkill01KindValue(){ return As1V; }
	public int		GetActiveSkill01TextID(){ return As1T; }
	public float	GetActiveSkill01Charge(){ return As1C; }
	public int		GetActiveSkill02Kind(){ return As2K; }
	public float	GetActiveSkill02KindValue(){ return As2V; }
	public int		GetActiveSkill02TextID(){ return As2T; }
	public float	GetActiveSkill02Charge(){ return As2C; }
	public int		GetStrongAttr(){ return StAt; }
	public float	GetStrongAttrAvrAttack(){ return StAtA; }
	public float	GetStrongAttrAvrDefense(){ return StAtD; }
	public int		GetStrongCondition(){ return StCd; }
	public float	GetStrongConditionAvr(){ return StCdA; }
	public float	GetSkillBigAttackScale(){ return BgSc; }
	public float	GetSkillBigAttackDistance(){ return BgDs; }
	public float	GetSkillBigAttackTime(){ return BgTm; }
	/// <summary>
	/// SkNA is a damage multiplier, unlike the big-attack size, distance and time read by the three
	/// getters above it.
	/// </summary>
	public float	GetSkillNormalAttack(){ return SkNA; }
	public float	GetAttackLevelMax(){ return AtkM; }
	public float	GetDefenseLevelMax(){ return DefM; }
	public float	GetLifeLevelMax(){ return LifM; }
	public float	GetSkillLevelMax(){ return SklM; }
	public float	GetCriticalLevelMax(){ return CrtM; }
	public float	GetAcceleMax(){ return AcMx; }
	public float	GetAcceleStart(){ return AcSt; }
	public float	GetAcceleAdd(){ return AcAd; }

	// 速さの段階ごとのクリティカル値取得
	public int		GetCritical( int nLevel ){ return Crt[nLevel]; }

	// 攻撃バリエーションごとのノックバックの威力取得
	public float	GetKnockbackPower( int nVariation ){ return KBP[nVariation]; }
}
