/// <summary>
/// ユーザ基本データ (us_user_basic_tbl, ID は "user_basic")
/// </summary>
public class UserBasicUsrd : KiiUsrd
{
	public string		userName					= string.Empty;

	/// <summary>
	/// ゲーム内通貨 (0～LimitDefine.GAME_MONEY_MAX)
	/// </summary>
	public int			gameMoney;

	/// <summary>
	/// ブーストアイテムの所持数 (EBOOST_ITEM_TYPE順)
	/// </summary>
	public int[]		boostItemCount				= new int[ (int)EBOOST_ITEM_TYPE.eEND ];

	/// <summary>
	/// 操作しているキャラのCharacterUsrd.ID (初期値は最初に作られるキャラ "ch_1")
	/// </summary>
	public string		selectCharacterID			= KiiDefine.OI_PREFIX_CHARACTER + 1;

	/// <summary>
	/// レベルキャップ解放アイテムの所持数
	/// </summary>
	public int			levelCapReleaseItemCount;

	/// <summary>
	/// 端末情報 (init_platform で書かれる)
	/// </summary>
	public int			platform;
	public string		deviceModel					= string.Empty;
	public string		deviceName					= string.Empty;
}
