/*
 * Syncs or creates the user's quest progress object through KiiObjectSyncQuestProgress and
 * finishes with the code from its callback. The single state starts the sync on enter.
 * CB_QuestProgress stores the code in m_eResult and dispatches success or error, and both signals
 * end the command with that stored code.
 */
using KiiCorp.Cloud.Storage;

/// <summary>
/// クエスト進捗データ読み込みコマンド
/// </summary>
public class KiiCmdLoadQuestProgressData : KiiCmdBase
{
	//-------------------------------------------------------------
	// 変数宣言
	//-------------------------------------------------------------
	private KiiObjectSync m_ObjSync = null;
	private EAPI_RESULT m_eResult = EAPI_RESULT.eSUCCESS_RANGE_MIN;
	
	//-------------------------------------------------------------
	// 実行
	//-------------------------------------------------------------
	public override void Call()
	{
		m_Fsm.ChangeState( this.State_StallStatus );
	}
	
	/// <summary>
	/// クエスト進捗データのSync設定ステート
	/// </summary>
	/// <param name="sig"></param>
	private void State_StallStatus(int sig)
	{
		switch( sig )
		{
		case FSM.SIG_ENTER:
			{
				this.m_eResult = EAPI_RESULT.eSUCCESS_RANGE_MIN;
				this.m_ObjSync = new KiiObjectSyncQuestProgress();
				this.m_ObjSync.SyncOrCreate( this.CB_QuestProgress );
			}
			break;
		case FSM.SIG_EXIT:
			{
				this.m_ObjSync = null;
			}
			break;
		case FSM.SIG_ONERROR:
		// Success and failure share one exit because m_eResult already holds the callback's code.
		case SIG_FINISH_CREATE:
			FinishCommand(CreateResult(m_eResult));
			break;
		}
	}

	#region コールバック
	
	/// <summary>
	/// クエスト進捗データ取得コールバック
	/// </summary>
	/// <param name="result"></param>
	private void CB_QuestProgress(EAPI_RESULT result)
	{
		// Must be set before the dispatch, since the dispatched signal finishes with m_eResult.
		m_eResult = result;
		
		if( KiiUtil.IsServerCodeSuccess(result) ){
			this.m_Fsm.Dispatch(SIG_FINISH_CREATE);
		}
		else{
			this.LogError("CB_QuestProgress: Result[Fail] Code[{0}]", result);	// エラー結果
			m_Fsm.Dispatch( FSM.SIG_ONERROR );
		}
	}
	
	#endregion
}
