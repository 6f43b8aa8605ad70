/// <summary>
/// ゲーム全体で使う番号の定義.
/// </summary>
public static class GameDefine
{
	/// <summary>
	/// プレイヤー成長の乗算値の番号（GameParam.GetScalePlayerGrowUp の引数）.
	/// CharaData.AddParamSkillOpen が自動回復（成長ID 29）を書く場所.
	/// </summary>
	public static class PLAYER_GROWN_UP
	{
		public const int HEAL_ENABLE	= 10;	// 自動回復の率（1 を超えると回復する）
		public const int HEAL_INTERVAL	= 15;	// 自動回復の間隔（秒）
	}

	/// <summary>
	/// ステータスの乗算値の番号（GameParam.GetScalePlayerGrowUp / GetScalePlayerGrowUpRealTime の引数）.
	/// CharaData.AddParamSkillOpen が成長ID 5, 6 を書く場所.
	/// </summary>
	public enum TYPE_STATUS
	{
		eCRITICAL			= 5,	// きゅぴん確率
		eVIBRATION_SWING	= 6,	// 武器の振りの距離
	}
}
