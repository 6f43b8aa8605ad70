/// <summary>
/// イベント進行状態ユーザデータ (us_event_info_tbl, ID は "event_info")
/// </summary>
public class EventInfoUsrd : KiiUsrd
{
	/// <summary>
	/// 実行済みイベントのビットフラグ (BitFlagUtil)
	/// </summary>
	public byte[]		eventFlag			= new byte[ ( LimitDefine.EVENT_FLAG_MAX + 7 ) / 8 ];

	/// <summary>
	/// イベント状態パラメーター (EventParamID.EBEPARAM がインデックス)
	/// </summary>
	public int[]		eventParam			= new int[ LimitDefine.EVENT_PARAM_MAX ];
}
