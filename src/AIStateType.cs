/// <summary>
/// AIタイプ（AIStateDB の data の要素）. キャラクターの性格にあたる状態の組.
/// StIn[0] が最初の状態.
/// </summary>
public class AIStateType
{
	public int				ID;			// AIタイプ（EAISTATETYPE_TYPE）
	public AIStateInfo[]	StIn;		// 状態

	// 状態の情報を取得（このタイプにない状態は null）
	public AIStateInfo GetStateInfo( EAISTATE_TYPE eState )
	{
		foreach( AIStateInfo cInfo in StIn )
		{
			if( cInfo.GetStateType() == eState ){ return cInfo; }
		}
		return null;
	}

	/// <summary>
	/// 攻撃の状態の情報を取得. 状態の行動（AIStateActionDB）が攻撃中（Atk）の最初の状態.
	/// </summary>
	public AIStateInfo GetAttackInfo()
	{
		AIDataBase	cAIDataBase = CharaData.s_cInstance.GetAIDataBase();
		foreach( AIStateInfo cInfo in StIn )
		{
			AIState	cState = cAIDataBase.GetAIState( cInfo.GetStateType() );
			if( cState != null && cState.Atk ){ return cInfo; }
		}
		return null;
	}
}
