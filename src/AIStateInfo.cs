using System.Collections.Generic;

/// <summary>
/// AIタイプの中の1つの状態（AIStateDB の StIn の要素）. 状態と、そこからの切り替え条件を持つ.
/// </summary>
public class AIStateInfo
{
	public int					St;		// 状態（EAISTATE_TYPE）
	public List<AIStateEvent>	Eve;	// 切り替え条件（上から順に調べる）

	public EAISTATE_TYPE GetStateType(){ return (EAISTATE_TYPE)St; }
}
