/// <summary>
/// 敵図鑑ユーザデータ (us_collection_enemy_tbl, ID は "collection_enemy")
/// どれもBitFlagUtilで読み書きするビットフラグ (インデックスはコレクションID / 報酬段階)
/// </summary>
public class EnemyCollectionUsrd : KiiUsrd
{
	/// <summary>
	/// 報酬段階(10種類ごと)で配布される PaidPointPresentID
	/// </summary>
	public static readonly int[]	REWARD_ID	= new int[]{
		(int)PaidPointPresentID.EPAIDPOINT_PRESENT.eENEMY_COLLECTION_PRESENT_0001,
		(int)PaidPointPresentID.EPAIDPOINT_PRESENT.eENEMY_COLLECTION_PRESENT_0002,
		(int)PaidPointPresentID.EPAIDPOINT_PRESENT.eENEMY_COLLECTION_PRESENT_0003,
		(int)PaidPointPresentID.EPAIDPOINT_PRESENT.eENEMY_COLLECTION_PRESENT_0004,
		(int)PaidPointPresentID.EPAIDPOINT_PRESENT.eENEMY_COLLECTION_PRESENT_0005,
	};

	/// <summary>
	/// 獲得フラグ
	/// </summary>
	public byte[]		collectionFlag		= new byte[ ( LimitDefine.ENEMY_COLLECTION_MAX + 7 ) / 8 ];

	/// <summary>
	/// 確認済みフラグ
	/// </summary>
	public byte[]		newFlag				= new byte[ ( LimitDefine.ENEMY_COLLECTION_MAX + 7 ) / 8 ];

	/// <summary>
	/// 報酬受取済みフラグ (報酬段階)
	/// </summary>
	public byte[]		rewardFlag			= new byte[ ( LimitDefine.ENEMY_COLLECTION_REWARD_MAX + 7 ) / 8 ];
}
