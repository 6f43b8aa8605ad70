/// <summary>
/// AIの状態の中の1つの行動（AIStateActionDB の Act の要素）.
/// 終わり方 End が Val を満たしたら次の行動に進む.
/// </summary>
public class AIAction
{
	public int		Typ;		// 行動の種類（EAIACTION_TYPE）
	public int		End;		// 終わり方（EAIACTIONEND_TYPE）
	public float	Val;		// 終わり方の値（秒、アニメーション回数）

	public EAIACTION_TYPE		GetActionType(){ return (EAIACTION_TYPE)Typ; }
	public EAIACTIONEND_TYPE	GetActionEndType(){ return (EAIACTIONEND_TYPE)End; }
}
