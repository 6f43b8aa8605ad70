/*
 * Builds the request that claims one enemy-collection reward. The index is first checked against
 * REWARD_ID. If it passes, one Send_ReqOperation named enemy_collection_reward gets two operations
 * in order: an update of the collection's rewardFlag with that index's bit set, then a paid-point
 * present operation for the matching reward ID.
 */
using System;

/// <summary>
/// 戦車コレクション報酬受け取りコマンド
/// </summary>
public class KiiCmdEnemyCollectionReward : KiiCmdOpExec
{
	//-------------------------------------------------------------
	// 変数
	//-------------------------------------------------------------
	private int m_RewardIndex = 0;
	
	//-------------------------------------------------------------
	// コンストラクタ
	//-------------------------------------------------------------
	public KiiCmdEnemyCollectionReward(int rewardIndex)
	{
		this.m_RewardIndex = rewardIndex;
	}
	
	
	/// <summary>
	/// 送信情報の作成
	/// </summary>
	/// <returns></returns>
	protected override EAPI_RESULT CreateSendDto(out KiiServerCodeDto.Send_ReqOperation sendDto)
	{
		sendDto = new KiiServerCodeDto.Send_ReqOperation("enemy_collection_reward");
		
		// Any index outside REWARD_ID (for example -1, or REWARD_ID.Length) returns
		// eERR_BAD_REQUEST before either operation is added.
		if( m_RewardIndex < 0 || m_RewardIndex >= EnemyCollectionUsrd.REWARD_ID.Length )
		{	// 報酬インデックスが範囲外
			LogError("Fail : RewardIndex[{0}]", this.m_RewardIndex);
			return EAPI_RESULT.eERR_BAD_REQUEST;
		}
		
		EnemyCollectionUsrd usrd = GameParam.GetEnemyCollectionUsrd();		//!< ローカルに保存されている戦車コレクション情報
		// The flags are cloned so the locally stored collection stays unchanged; only the request
		// carries the new bit.
		byte[] rewardFlg = usrd.rewardFlag.Clone() as byte[];			//!< 報酬フラグのコピー
		BitFlagUtil.Set( rewardFlg, m_RewardIndex, true );				//!< 受け取ったRewardにビットを立てる
		
		//!< 報酬フラグを更新
		KiiOpCmd cmd = new KiiOpCmd();
		cmd.bucket 	= KiiDefine.BN_US_COLLECTION_ENEMY;
		cmd.objId 	= KiiDefine.OI_COLLECTION_ENEMY;
		// The Version held locally is sent along with the flag update.
		cmd.objVer 	= usrd.Version;
		cmd.opType 	= EKIIOP_TYPE.eUPDATE;
		cmd.requests.Add("rewardFlag", rewardFlg);
		sendDto.opList.Add(cmd);
		
		//!< 報酬ギフトを受け取る操作を追加
		KiiOpBase reward = new KiiOpBase();
		reward.opType = EKIIOP_TYPE.ePAIDPOINT;
		// The same index picks both the flag bit and the present ID, so the two operations always
		// refer to the same reward.
		reward.requests.Add("paidPointPresentID", EnemyCollectionUsrd.REWARD_ID[this.m_RewardIndex]);
		sendDto.opList.Add(reward);
		
		return EAPI_RESULT.eSUCCESS_RANGE_MIN;
	}
}
