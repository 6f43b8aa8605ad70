//エフェクトＤＢクラス
public class EffectDB
{
	public EffectMstd m_cEffect;

	public EffectDB()
	{
	}

	/// <summary>
	/// m_cEffect is overwritten even when the result is null.
	/// </summary>
	public bool LoadData(string strJson)
	{
		m_cEffect = JsonUtil.Deserialize<EffectMstd>(strJson);
		if( m_cEffect == null ){
			return false;
		}
		return true;
	}

}
