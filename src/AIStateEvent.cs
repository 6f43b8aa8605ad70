/// <summary>
/// AIの状態の切り替え条件（AIStateDB の StIn[].Eve の要素）.
/// 条件 Typ が Val を満たしたら Nxt の状態に移る.
/// </summary>
public class AIStateEvent
{
	public int		Typ;		// 条件の種類（EAISTATEEVENT_TYPE）
	public float	Val;		// 条件の値（秒、回数、距離、％など）
	public int		Nxt;		// 次の状態（EAISTATE_TYPE）

	public EAISTATEEVENT_TYPE	GetEventType(){ return (EAISTATEEVENT_TYPE)Typ; }
	public EAISTATE_TYPE		GetNextStateType(){ return (EAISTATE_TYPE)Nxt; }
}
