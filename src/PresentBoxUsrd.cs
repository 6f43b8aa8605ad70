/// <summary>
/// プレゼントボックスユーザデータ (us_user_presentbox_tbl, 1プレゼント1オブジェクト)
/// </summary>
public class PresentBoxUsrd : KiiUsrd
{
	/// <summary>
	/// 表示メッセージ
	/// </summary>
	public string					message			= string.Empty;

	/// <summary>
	/// プレゼントの種類と、そのパラメータ ([0]が個数)
	/// </summary>
	public EGIFT_TYPE				presentType;
	public int[]					presentParams;

	/// <summary>
	/// 送り主のKiiユーザID (空文字はシステム)、送信理由、送信日時(UnixTime秒)
	/// </summary>
	public string					sendKiiUserID	= string.Empty;
	public EGIFT_SEND_REASON		sendReason;
	public long						sendDate;

	/// <summary>
	/// 受取期限 (送信からLimitDefine.PRESNET_BOX_OPEN_LIMIT_DATE) があるか
	/// </summary>
	public bool						openLimit;

	/// <summary>
	/// 削除日時(UnixTime秒、0は受け取り前)と削除理由
	/// </summary>
	public long						deleteDate;
	public EGIFT_DELETE_REASON		deleteReason;
}
