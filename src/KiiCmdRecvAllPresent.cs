/*
 * Calls the server code at EP_RECV_ALL_PRESENT with a new Send_RecvAllPresent and finishes with
 * the code it returns. The callback stores the code in m_eResult and dispatches success or error.
 * Both signals end the command with that code, and the returned Recv_RecvAllPresent is not read.
 */
using KiiCorp.Cloud.Storage;


/// <summary>
/// 全ギフトを受け取るコマンド
/// </summary>
public class KiiCmdRecvAllPresent : KiiCmdBase
{
	//-------------------------------------------------------------
	// 変数宣言
	//-------------------------------------------------------------
	private EAPI_RESULT		m_eResult		= EAPI_RESULT.eSUCCESS_RANGE_MIN;		//＜ リザルト
	
	//-------------------------------------------------------------
	// 実行
	//-------------------------------------------------------------
	public override void Call()
	{
		m_Fsm.ChangeState( this.State_RecvAllPresent );
	}
	
	/// <summary>
	/// プレゼントうけとるステート
	/// </summary>
	/// <param name="sig"></param>
	private void State_RecvAllPresent(int sig)
	{
		switch( sig )
		{
		case FSM.SIG_ENTER:
		{
			// Reset so that each run starts from success before the call is made.
			this.m_eResult = EAPI_RESULT.eSUCCESS_RANGE_MIN;
			KiiServerCodeDto.Send_RecvAllPresent dto = new KiiServerCodeDto.Send_RecvAllPresent();
			KiiUtil.CallServerCode<KiiServerCodeDto.Send_RecvAllPresent, KiiServerCodeDto.Recv_RecvAllPresent>( KiiDefine.EP_RECV_ALL_PRESENT, dto, this.CB_RecvAllPresent );
		}
		break;
		
		case FSM.SIG_ONERROR:
		// One exit serves both outcomes; m_eResult carries whichever code the callback received.
		case SIG_FINISH_CREATE:
			FinishCommand(CreateResult(m_eResult));
			break;

		}
	}

	#region コールバック
	/// <summary>
	/// プレゼントを全て受け取るコールバック
	/// </summary>
	/// <param name="result"></param>
	private void CB_RecvAllPresent( EAPI_RESULT result, KiiServerCodeDto.Recv_RecvAllPresent recvDto )
	{
		// Stored before the dispatch because the dispatched signal finishes the command with it.
		m_eResult = result;

		if( KiiUtil.IsServerCodeSuccess(result) ){
			this.m_Fsm.Dispatch(SIG_FINISH_CREATE);
		}
		else{
			LogError("CB_RecvAllPresent: Result[Fail] Code[{0}]", result);	// エラー結果
			m_Fsm.Dispatch( FSM.SIG_ONERROR );
		}
	}

	#endregion
}
