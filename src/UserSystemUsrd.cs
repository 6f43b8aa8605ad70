/// <summary>
/// アプリユーザのシステム情報 (サーバコードの返信とローカルセーブから入る。Kiiには同期しない)
/// </summary>
public class UserSystemUsrd
{
	/// <summary>
	/// アプリでのユーザID
	/// </summary>
	public int			m_nAppUserID;

	/// <summary>
	/// 有償ポイント / 無償ポイント。サーバからロードする間は-1
	/// </summary>
	public int			m_nPaidPoint;
	public int			m_nPaidPointFree;

	/// <summary>
	/// 支払い合計 (サーバ get_app_user からの文字列)
	/// </summary>
	public string		m_PaymentTotal;

	public int			m_nLoginBonusCount;

	/// <summary>
	/// 前回最後に遊んでいた惑星IDとレビュー催促回数 (ローカルセーブから)
	/// </summary>
	public int			m_nLastPlayPlanetID;
	public int			m_nReviewNum;

	public UserSystemUsrd()
	{
		Init();
	}

	/// <summary>
	/// 初期化 (ポイントはロード中の-1にする)
	/// </summary>
	public void Init()
	{
		m_nAppUserID		= 0;
		m_nPaidPoint		= -1;
		m_nPaidPointFree	= -1;
		m_PaymentTotal		= "0";
		m_nLoginBonusCount	= 0;
		m_nLastPlayPlanetID	= 0;
		m_nReviewNum		= 0;
	}
}
