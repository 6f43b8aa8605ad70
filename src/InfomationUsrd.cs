/// <summary>
/// 告知情報 (サーバコード get_information の infoList の1件)
/// </summary>
public class InfomationUsrd
{
	/// <summary>
	/// 表示順 (同じ順番は開始時刻の早い順)
	/// </summary>
	public int			order;

	/// <summary>
	/// 開始時刻 (UnixTime秒)
	/// </summary>
	public long			startTimestamp;

	public string		title			= string.Empty;
	public string		content			= string.Empty;
}
