using System.Collections.Generic;

/// <summary>
/// AIの状態ごとの行動の並び（AIStateActionDB の data の要素）. Act を順に繰り返す.
/// </summary>
public class AIState
{
	public int				ID;		// 状態（EAISTATE_TYPE）
	public bool				Atk;	// 攻撃中の状態か（近くの仲間が加勢する）
	public List<AIAction>	Act;	// 行動
}
