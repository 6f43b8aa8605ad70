/// <summary>
/// Holds one effect record from the effect table's data list. The getters return the raw integer
/// values for max, finish, trace, scale, always and option unchanged, so callers decide what
/// nonzero values mean.
/// </summary>
public class EffectData {
	public int		ID;
	public string	name;
	public int		max;
	public int		fin;		//指定アニメーション終了時に自動的に消滅するか
	public int		trc;		//発動者の移動に追従して移動するか
	public int		scl;		//発動者のスケール値に影響を受けるか
	public int		always;		//アニメーションによらず常に発生させるべきか
								//falseの場合、アニメーションにイベントが指定されてたら
								//イベントで発生、イベントが無い場合はモーションが開始され次第発生
	public int		opt;		//エフェクトの出力オプションフラグ　Aura.cs参照

	public string		GetName(){
		return	name;
	}

	public int			GetMax(){
		return	max;
	}

	public int			GetFinishFlag()
	{
    	return fin;
	}
	
	public int			GetTraceFlag()
	{
    	return trc;
	}
	
	public int			GetScaleFlag()
	{
    	return scl;
	}

	public int			GetAlwaysFlag()
	{
    	return always;
	}

	public int			GetOptionFlag()
	{
    	return opt;
	}

}
