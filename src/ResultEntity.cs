using System.Collections.Generic;

/// <summary>
/// クエストクリアの結果 (GameParamUtil.CreateResultEntity で作り、KiiCmdClearQuest で保存する)
/// </summary>
public class ResultEntity
{
	/// <summary>
	/// 保存するキャラのCharacterUsrd.IDと、結果のレベル・経験値
	/// </summary>
	public string					m_strCharaID;
	public int						m_nLevel;
	public int						m_nExp;

	/// <summary>
	/// 獲得したゲーム内通貨
	/// </summary>
	public int						m_nGameMoney;

	/// <summary>
	/// 報酬 (チャレンジ報酬と惑星クリア報酬)
	/// </summary>
	public List<RewardData>			m_lstRewardData		= new List<RewardData>();

	/// <summary>
	/// 今回登録する図鑑のコレクションID (nullは登録なし)
	/// </summary>
	public int[]					m_anSushiCollectionID;
	public int[]					m_anEnemyCollectionID;

	/// <summary>
	/// 立てるイベントフラグと、変更するイベントパラメータのIDと値 (IDと値は同じ長さ)
	/// </summary>
	public int[]					m_anEventFlagID;
	public int[]					m_anEventParamID;
	public int[]					m_anEventParamValue;
}
