/*
 * Syncs or creates three per-user objects in a fixed order: the sushi collection, then the enemy
 * collection, then event info. Each state builds its KiiObjectSync on enter. Its callback stores
 * the result code in m_eResult and dispatches success or error, and success moves on to the next
 * state. Any failure ends the command with the stored code, so later steps do not run. The last
 * step finishes with m_eResult either way.
 */
using KiiCorp.Cloud.Storage;

/// <summary>
/// コレクションデータ読出コマンド
/// </summary>
public class KiiCmdLoadCollectionData : KiiCmdBase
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
		m_Fsm.ChangeState( this.State_SushiCollection );
	}
	
	/// <summary>
	/// 寿司コレクションのSync設定ステート
	/// </summary>
	/// <param name="sig"></param>
	private void State_SushiCollection(int sig)
	{
		switch( sig )
		{
		case FSM.SIG_ENTER:
			{
				// Reset on every enter so a code from an earlier step never carries into this one.
				this.m_eResult = EAPI_RESULT.eSUCCESS_RANGE_MIN;
				this.m_ObjSync = new KiiObjectSyncCollectionSushi();
				this.m_ObjSync.SyncOrCreate( this.CB_SushiCollection );
			}
			break;
		case FSM.SIG_EXIT:
			{
				// Drops the sync object on leaving; each state creates its own.
				this.m_ObjSync = null;
			}
			break;
		case FSM.SIG_ONERROR:
			// Stops the chain here; the enemy collection and event info are not loaded.
			FinishCommand(CreateResult(m_eResult));
			break;
		case SIG_FINISH_CREATE:
			this.m_Fsm.ChangeState( this.State_EnemyCollection );				// エネミーのコレクション作成ステートへ
			break;
		}
	}

	/// <summary>
	/// 戦車コレクションのSync設定ステート
	/// </summary>
	/// <param name="sig"></param>
	private void State_EnemyCollection(int sig)
	{
		switch( sig )
		{
		case FSM.SIG_ENTER:
			{
				this.m_eResult = EAPI_RESULT.eSUCCESS_RANGE_MIN;
				this.m_ObjSync = new KiiObjectSyncCollectionEnemy();
				this.m_ObjSync.SyncOrCreate( this.CB_EnemyCollection );
			}
			break;
		case FSM.SIG_EXIT:
			{
				this.m_ObjSync = null;
			}
			break;
		case FSM.SIG_ONERROR:
			// A failure here ends the command before event info is touched, reporting the code
			// CB_EnemyCollection stored.
			FinishCommand(CreateResult(m_eResult));
			break;
		case SIG_FINISH_CREATE:
			this.m_Fsm.ChangeState( this.State_Tutorial );						// チュートリアルのロードステート
			break;
		}
	}
	
	/// <summary>
	/// チュートリアル
	/// </summary>
	/// <param name="sig"></param>
	private void State_Tutorial(int sig)
	{
		switch( sig )
		{
		case FSM.SIG_ENTER:
			{
				this.m_eResult = EAPI_RESULT.eSUCCESS_RANGE_MIN;
				this.m_ObjSync = new KiiObjectSyncEventInfo();
				this.m_ObjSync.SyncOrCreate( this.CB_Tutorial );
			}
			break;
		case FSM.SIG_EXIT:
			{
				this.m_ObjSync = null;
			}
			break;
		case FSM.SIG_ONERROR:
		// Both outcomes finish with m_eResult, which holds the success or failure code stored by
		// CB_Tutorial.
		case SIG_FINISH_CREATE:
			FinishCommand(CreateResult(m_eResult));
			break;
		}

	}


	#region コールバック
	/// <summary>
	/// 寿司コレクション取得完了コールバック
	/// </summary>
	/// <param name="result"></param>
	private void CB_SushiCollection(EAPI_RESULT result)
	{
		// Stored before the dispatch so the state's error branch can finish with this code.
		m_eResult = result;
		
		if( KiiUtil.IsServerCodeSuccess(result) ){
			this.m_Fsm.Dispatch(SIG_FINISH_CREATE);
		}
		else{
			this.LogError("CB_SushiCollection: Result[Fail] Code[{0}]", result);	// エラー結果
			m_Fsm.Dispatch( FSM.SIG_ONERROR );
		}
	}
	
	/// <summary>
	/// 戦車コレクション取得完了コールバック
	/// </summary>
	/// <param name="result"></param>
	private void CB_EnemyCollection(EAPI_RESULT result)
	{
		m_eResult = result;
		
		if( KiiUtil.IsServerCodeSuccess(result) ){
			this.m_Fsm.Dispatch(SIG_FINISH_CREATE);
		}
		else{
			this.LogError("CB_EnemyCollection: Result[Fail] Code[{0}]", result);	// エラー結果
			m_Fsm.Dispatch( FSM.SIG_ONERROR );
		}
	}
	
	/// <summary>
	/// チュートリアル完了コールバック
	/// </summary>
	/// <param name="result"></param>
	private void CB_Tutorial(EAPI_RESULT result )
	{
		m_eResult = result;
		
		if( KiiUtil.IsServerCodeSuccess(result) ){
			this.m_Fsm.Dispatch(SIG_FINISH_CREATE);
		}
		else{
			this.LogError("CB_Tutorial: Result[Fail] Code[{0}]", result);	// エラー結果
			m_Fsm.Dispatch( FSM.SIG_ONERROR );
		}
	}
	#endregion
}
