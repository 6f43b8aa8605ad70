/// <summary>
/// Maps an action number to a motion name and to a priority. GetMotionName goes from the shared
/// CharaData instance to the action table for the given type, turns the action into a motion id,
/// then reads that motion's name. If the instance, table or motion data is null, strName keeps its
/// incoming value. GetPriorty works alone from fixed cases.
/// </summary>
public class CharaAction {
	public const int	PRIORTY_ATTACK	= 10;	// 攻撃
	public const int	PRIORTY_DAMAGE	= 40;	// ダメージ
	public const int	PRIORTY_DEAD 	= 50;	// 死亡
	public const int	PRIORTY_CUTIN	= 60;	// カットイン

	// モーション名を取得する
	static public void GetMotionName( int nAction, int nType, ref string strName ) {
		CharaData kCharaData = CharaData.s_cInstance;
		if( kCharaData != null ) {
			var kCharaActionData = kCharaData.GetActionTable( nType );
			if( kCharaActionData != null ) {
				// インデックスはここで参照しているので登録順を変えないように
				var nMotionId = kCharaActionData.GetMotion( nAction );
				var kMotionData = kCharaData.GetMotionData(nMotionId);
				if( kMotionData != null ) {
					strName = kMotionData.GetMotionName();
				}
			}
		}
	}

	// 優先度を取得する
	static public int GetPriorty( int nAction ) {
		// Actions not listed get 0, below attack's 10. For example, action 35 (dodge) gets 40, the
		// same as damage.
		int nRet = 0;
		switch( nAction )
		{
			// 攻撃
			case 3:	nRet = PRIORTY_ATTACK;	break;
			// SP攻撃
			case 4:	nRet = PRIORTY_ATTACK;	break;
			// 味方攻撃
			case 5: nRet = PRIORTY_ATTACK; break;	
			// ダメージ
			case 6:	nRet = PRIORTY_DAMAGE;	break;
			// 回避
			case 35: nRet = PRIORTY_DAMAGE; break;
			// 低HP
			case 8: nRet = PRIORTY_DAMAGE; break;
			// 死亡
			case 7:	nRet = PRIORTY_DEAD;	break;
			// カットイン
			case 14: nRet = PRIORTY_CUTIN;	break;
			// それ以外
			default:	nRet = 0;	break;
		}
		return nRet;
	}
}
