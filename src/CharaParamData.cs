/// <summary>
/// キャラクターパラメーターの1行（chara_param_db の data の要素）.
/// プレイヤー・敵・屋台客・兵士の全キャラクターが共通で使う.
/// 攻撃系の配列（Ar～）は攻撃1～3、スキル1～3の順に6つ.
/// </summary>
public class CharaParamData
{
	/// <summary>
	/// キャラクターの種類（Type の値）. 0 はプレイヤー. ECHARA_TYPE と同じ並び.
	/// </summary>
	public static class CHARA_TYPE
	{
		public const int eENEMY		= 1;	// 敵
		public const int eSHOP		= 2;	// 屋台の客
		public const int eSOLDIER	= 3;	// 兵士
	}

	public int		ID;			// パラメータID
	public string	Name;		// 名前
	public string	MdNm;		// モデル名
	public int		Rare;		// レア度
	public int		Type;		// キャラクターの種類（CHARA_TYPE、0 はプレイヤー）
	public int		PlID;		// プレイヤーID（プレイヤー以外は 0）
	public int		Boss;		// ボスフラグ（0 はボスでない）
	public int		Life;		// 体力
	public int		Atk;		// 攻撃力
	public int		Def;		// 防御力
	public int		Attr;		// 属性
	public int		Wgt;		// 重さ
	public float	Flc;		// 怯みまでの値
	public int		Act;		// 動作テーブルID（モーションタイプ）
	public int		AI;			// AIタイプ（EAISTATETYPE_TYPE）
	public int		WvAI;		// ウェーブ出現時のAIタイプ（EAISTATETYPE_TYPE）
	public int		PriTg;		// 優先する攻撃先（ENEMYTARGET_TYPE）
	public int		WvTg;		// ウェーブ出現時の優先する攻撃先（ENEMYTARGET_TYPE）
	public float	Scl;		// スケール（最小）
	public float	SclL;		// スケール（最大）
	public float	Hue;		// 色相
	public float	Sat;		// 彩度
	public float	Lgt;		// 明度
	public float	KbX;		// ノックバック方向X
	public float	KbZ;		// ノックバック方向Z
	public float	DmKb;		// 受けるノックバックの倍率
	public float	HRad;		// 当たり半径
	public float	Spd;		// 歩く速さ
	public float	RSpd;		// 走る速さ
	public float	Fnd;		// 発見距離
	public float	EfDis;		// 仲間を呼ぶ距離（負なら呼ばない）
	public bool		AtkBk;		// 攻撃されたら攻撃してきた相手に向かう
	public int		Eat;		// 食事できる回数
	public int		Bone;		// エフェクトを付けるボーンの種類
	public int		BlOb;		// 攻撃ボールのギミックID（0 はなし）
	public int		BlEf;		// 攻撃ボールのエフェクトID（0 はなし）
	public int		Exp;		// 倒した時の経験値
	public int		Drop;		// ドロップテーブルID
	public int		SlTp;		// 兵士の種類
	public int		ChSl;		// 兵士になった時のパラメータID
	public int[]	ArAtk;		// 攻撃力
	public float[]	ArDis;		// 攻撃距離
	public float[]	ArWitA;		// 攻撃前の待ち時間
	public float[]	ArWitB;		// 攻撃後の待ち時間
	public float[]	ArMov;		// 攻撃前に移動する量
	public float[]	ArAng;		// 攻撃範囲の角度
	public float[]	ArKB;		// 相手に与えるノックバック

	public string	GetName(){ return Name; }
	public string	GetModelName(){ return MdNm; }
	public int		GetCharaType(){ return Type; }
	public int		GetPlayerID(){ return PlID; }
	public int		GetBossFlag(){ return Boss; }
	public int		GetLife(){ return Life; }
	public int		GetAttack(){ return Atk; }
	public int		GetDefense(){ return Def; }
	public int		GetAttribute(){ return Attr; }
	public int		GetWeight(){ return Wgt; }
	public float	GetFlinch(){ return Flc; }
	public int		GetActionType(){ return Act; }
	public int		GetAIType(){ return AI; }
	public EAISTATETYPE_TYPE	GetWaveAI(){ return (EAISTATETYPE_TYPE)WvAI; }
	public ENEMYTARGET_TYPE		GetWavePriTarget(){ return (ENEMYTARGET_TYPE)WvTg; }
	public float	GetScale(){ return Scl; }
	public float	GetScaleLarge(){ return SclL; }
	public float	GetHue(){ return Hue; }
	public float	GetSaturation(){ return Sat; }
	public float	GetLightness(){ return Lgt; }
	public float	GetKnockBackDirX(){ return KbX; }
	public float	GetKnockBackDirZ(){ return KbZ; }
	public float	GetDamageKnockBack(){ return DmKb; }
	public float	GetMoveSpeed(){ return Spd; }
	public float	GetRunSpeed(){ return RSpd; }
	public float	GetFindDistance(){ return Fnd; }
	public int		GetBoneType(){ return Bone; }
	public int		GetAttackBallObject(){ return BlOb; }
	public int		GetAttackBallEffect(){ return BlEf; }
	public int		GetExp(){ return Exp; }
	public int		GetDropFood(){ return Drop; }
	public int		GetSoldierType(){ return SlTp; }
	public int		GetChangeSoldierID(){ return ChSl; }

	/// <summary>
	/// イベント画像（立ち絵）のリソースパス. モデル名から作る.
	/// </summary>
	public string	GetEventImageFilePath()
	{
		return ResourcesDefine.BUSTUP_CHARA_BASE + MdNm;
	}
}
