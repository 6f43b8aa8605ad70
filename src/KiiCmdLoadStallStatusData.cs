/*
 * Syncs or creates the user's stall status object through KiiObjectSyncStallStatus and ends with
 * the callback's code. The only state starts the sync on enter. CB_StallStatus records the code in
 * m_eResult and dispatches success or error, and the state finishes the command with that recorded
 * code for either signal.
 */
using KiiCorp.Cloud.Storage;

/// <summary>
/// 屋台ステータスデータ読み込みコマンド
/// </summary>
public class KiiCmdLoadStallStatusData : KiiCmdBase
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
	/// 屋台ステータスのSync設定ステート
	/// </summary>
	/// <param name="sig"></param>
	private void State_StallStatus(int sig)
	{
		switch( sig )
		{
		case FSM.SIG_ENTER:
			{
				this.m_eResult = EAPI_RESULT.eSUCCESS_RANGE_MIN;
				this.m_ObjSync = new KiiObjectSyncStallStatus();
				this.m_ObjSync.SyncOrCreate( this.CB_StallStatus );
			}
			break;
		case FSM.SIG_EXIT:
			{
				this.m_ObjSync = null;
			}
			break;
		case FSM.SIG_ONERROR:
		// One exit serves both signals, because m_eResult already carries the outcome.
		case SIG_FINISH_CREATE:
			FinishCommand(CreateResult(m_eResult));
			break;
		}
	}

	#region コールバック
	
	/// <summary>
	/// 屋台ステータス取得コールバック
	/// </summary>
	/// <param name="result"></param>
	private void CB_StallStatus(EAPI_RESULT result)
	{
		// Recorded first, since the signal dispatched next finishes the command with this value.
		m_eResult = result;
		
		if( KiiUtil.IsServerCodeSuccess(result) ){
			this.m_Fsm.Dispatch(SIG_FINISH_CREATE);
		}
		else{
			this.LogError("CB_StallStatus: Result[Fail] Code[{0}]", result);	// エラー結果
			m_Fsm.Dispatch( FSM.SIG_ONERROR );
		}
	}
	
	#endregion
}
