/// <summary>
/// モーション情報の1行（motion_db の data の要素）.
/// アニメーション名と、再生時間に合わせて起こすモーションイベント（時間順）を持つ.
/// </summary>
public class MotionData
{
	public int		ID;			// モーションID
	public string	Name;		// アニメーション名
	public bool		Mv;			// 移動するモーションか
	public int		Dwn;		// ダウンフラグ
	public int		CdAt;		// 攻撃で与える状態異常（ConditionDB のID、0 はなし）
	public float	CdAv;		// 状態異常を与える確率（0～1）
	public float[]	EvTm;		// イベントの再生時間（秒、昇順）
	public int[]	EvKd;		// イベントの種類（MotionEventKind）
	public int[]	EvVl;		// イベントの値

	public string	GetMotionName(){ return Name; }
	public bool		GetMoveFlag(){ return Mv; }
	public int		GetDownFlag(){ return Dwn; }
	public int		GetConditionAttack(){ return CdAt; }
	public float	GetConditionAvrage(){ return CdAv; }

	// モーションイベントの数
	public int		GetMotionEventDataNum(){ return EvTm.Length; }

	/// <summary>
	/// モーションイベントを取得する. 番号が範囲外なら値は変えない.
	/// </summary>
	public void GetMotionEventData( int nIndex, ref float fTime, ref int nKind, ref int nVal )
	{
		// MotionEventPlayer reads one past the last event after playing it; leaving the values as
		// they were lets it stop on its own count check.
		if( nIndex >= 0 && nIndex < EvTm.Length )
		{
			fTime	= EvTm[nIndex];
			nKind	= EvKd[nIndex];
			nVal	= EvVl[nIndex];
		}
	}
}
