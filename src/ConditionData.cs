/// <summary>
/// 状態異常の1行（condition_db の data の要素）.
/// </summary>
public class ConditionData
{
	/// <summary>
	/// 状態異常の種類（Type の値）. どれでもない値は色と時間だけの状態異常になる.
	/// </summary>
	public enum CONDITION
	{
		TIMELAG	= 1,	// 行動不能（足が止まる）
		DAMAGE,			// 一定間隔でダメージ
		SLIP,			// 滑る
		DOWN,			// 移動力低下
	}

	public int		Type;		// 種類（CONDITION）
	public float	Time;		// 効果時間（秒）
	public float	Dis;		// ダメージの間隔（秒）
	public float	Dmg;		// 1回のダメージ（最大体力に掛ける割合）
	public float	Spd;		// 移動速度の倍率
	public int		Eff;		// エフェクトID
	public int		ActID;		// 強制する動作ID（0 はなし）
	public float[]	Col;		// キャラクターの色 R,G,B

	public CONDITION	GetConditionType(){ return (CONDITION)Type; }
	public float		GetTime(){ return Time; }
	public float		GetDistance(){ return Dis; }
	public float		GetSpeed(){ return Spd; }
	public int			GetEffectID(){ return Eff; }
	public int			GetActionID(){ return ActID; }
	public float		GetDamage(){ return Dmg; }

	// キャラクターの色
	public void GetColor( ref float fR, ref float fG, ref float fB )
	{
		fR = Col[0];
		fG = Col[1];
		fB = Col[2];
	}
}
