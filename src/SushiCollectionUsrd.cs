/// <summary>
/// 寿司図鑑ユーザデータ (us_collection_sushi_tbl, ID は "collection_sushi")
/// どれもBitFlagUtilで読み書きするビットフラグ (インデックスはコレクションID / 報酬段階)
/// </summary>
public class SushiCollectionUsrd : KiiUsrd
{
	/// <summary>
	/// 報酬段階(10種類ごと)で配布される PaidPointPresentID
	/// </summary>
	public static readonly int[]	REWARD_ID	= new int[]{
		(int)PaidPointPresentID.EPAIDPOINT_PRESENT.eSUSHI_COLLECTION_PRESENT_0001,
		(int)PaidPointPresentID.EPAIDPOINT_PRESENT.eSUSHI_COLLECTION_PRESENT_0002,
		(int)PaidPointPresentID.EPAIDPOINT_PRESENT.eSUSHI_COLLECTION_PRESENT_0003,
		(int)PaidPointPresentID.EPAIDPOINT_PRESENT.eSUSHI_COLLECTION_PRESENT_0004,
		(int)PaidPointPresentID.EPAIDPOINT_PRESENT.eSUSHI_COLLECTION_PRESENT_0005,
		(int)PaidPointPresentID.EPAIDPOINT_PRESENT.eSUSHI_COLLECTION_PRESENT_0006,
		(int)PaidPointPresentID.EPAIDPOINT_PRESENT.eSUSHI_COLLECTION_PRESENT_0007,
		(int)PaidPointPresentID.EPAIDPOINT_PRESENT.eSUSHI_COLLECTION_PRESENT_0008,
		(int)PaidPointPresentID.EPAIDPOINT_PRESENT.eSUSHI_COLLECTION_PRESENT_0009,
		(int)PaidPointPresentID.EPAIDPOINT_PRESENT.eSUSHI_COLLECTION_PRESENT_0010,
		(int)PaidPointPresentID.EPAIDPOINT_PRESENT.eSUSHI_COLLECTION_PRESENT_0011,
		(int)PaidPointPresentID.EPAIDPOINT_PRESENT.eSUSHI_COLLECTION_PRESENT_0012,
		(int)PaidPointPresentID.EPAIDPOINT_PRESENT.eSUSHI_COLLECTION_PRESENT_0013,
		(int)PaidPointPresentID.EPAIDPOINT_PRESENT.eSUSHI_COLLECTION_PRESENT_0014,
		(int)PaidPointPresentID.EPAIDPOINT_PRESENT.eSUSHI_COLLECTION_PRESENT_0015,
		(int)PaidPointPresentID.EPAIDPOINT_PRESENT.eSUSHI_COLLECTION_PRESENT_0016,
	};

	/// <summary>
	/// 獲得フラグ
	/// </summary>
	public byte[]		collectionFlag		= new byte[ ( LimitDefine.SUSHI_COLLECTION_MAX + 7 ) / 8 ];

	/// <summary>
	/// 確認済みフラグ
	/// </summary>
	public byte[]		newFlag				= new byte[ ( LimitDefine.SUSHI_COLLECTION_MAX + 7 ) / 8 ];

	/// <summary>
	/// 報酬受取済みフラグ (報酬段階)
	/// </summary>
	public byte[]		rewardFlag			= new byte[ ( LimitDefine.SUSHI_COLLECTION_REWARD_MAX + 7 ) / 8 ];
}
