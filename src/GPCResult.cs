/// <summary>
/// GameParamChecker の結果.
/// </summary>
public class GPCResult
{
	/// <summary>
	/// 結果コード (ClientResultDefine). SUCCESS is 1000.
	/// </summary>
	public int m_nResultCord;

	public GPCResult( int nResultCord )
	{
		m_nResultCord = nResultCord;
	}

	/// <summary>
	/// エラーメッセージ. The player-facing text of the code, empty on success.
	/// </summary>
	public string GetErrorMessage()
	{
		if( m_nResultCord == ClientResultDefine.SUCCESS )
		{
			return string.Empty;
		}
		return APIResultText.Get( (EAPI_RESULT)m_nResultCord );
	}
}
