/// <summary>
/// クエスト進捗ユーザデータ (us_quest_progress_tbl, ID は "quest_progress")
/// どれもBitFlagUtilで読み書きするビットフラグ
/// </summary>
public class QuestProgressUsrd : KiiUsrd
{
	/// <summary>
	/// 惑星クリアフラグ (惑星ID)
	/// </summary>
	public byte[]		planetClearFlag			= new byte[ ( LimitDefine.PLANET_MAX + 7 ) / 8 ];

	/// <summary>
	/// 惑星に挑戦したフラグ (惑星ID)。立っていない惑星がNew
	/// </summary>
	public byte[]		planetNewFlag			= new byte[ ( LimitDefine.PLANET_MAX + 7 ) / 8 ];

	/// <summary>
	/// チャレンジクリアフラグ (チャレンジのユニークID)
	/// </summary>
	public byte[]		challengeClearFlag		= new byte[ ( LimitDefine.CHALLENGE_MAX + 7 ) / 8 ];
}
