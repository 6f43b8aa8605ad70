/// <summary>
/// Asks server code for the app user ID and, on success, stores it with GameParam.SetUserID. The
/// callback records the result code and dispatches a signal. Success and failure both finish the
/// command with that code, so callers tell them apart from the result.
/// </summary>
public class KiiCmdGetAppUserID : KiiCmdBase
{
	private EAPI_RESULT	m_eApiResult = EAPI_RESULT.eSUCCESS_RANGE_MIN;
	
	public 				KiiCmdGetAppUserID()
	{
	}
	
	public override void Call()
	{
		m_Fsm.ChangeState(State_GetAppUserID);
	}
	
	private void State_GetAppUserID(int sig) 
	{
		switch(sig)
		{
		case FSM.SIG_ENTER:
			{
				m_eApiResult = EAPI_RESULT.eSUCCESS_RANGE_MIN;

				KiiServerCodeDto.Send_GetAppUserID	sendDto	= new KiiServerCodeDto.Send_GetAppUserID();
				KiiUtil.CallServerCode< KiiServerCodeDto.Send_GetAppUserID, KiiServerCodeDto.Recv_GetAppUserID >
				(
					KiiDefine.EP_GET_APP_USER_ID,
					sendDto,
					CB_GetAppUserID
				);
				break;
			}
			
		case FSM.SIG_SUCCESS:
		case FSM.SIG_FAILED:
			{
				FinishCommand( CreateResult( m_eApiResult ) );
				break;
			}
		}
	}
	
	private void CB_GetAppUserID(EAPI_RESULT result, KiiServerCodeDto.Recv_GetAppUserID recvDto)
	{
		m_eApiResult = result;

		if(KiiUtil.IsServerCodeSuccess(result))
		{
			// recvDto is read only on this success branch; on failure GameParam keeps its previous
			// user ID.
			GameParam.SetUserID( recvDto.appUserId );
			m_Fsm.Dispatch( FSM.SIG_SUCCESS );
		}
		else
		{
			LogError("CB_GetAppUserID: Result[Fail], Code[{0}]", result);
			m_Fsm.Dispatch( FSM.SIG_FAILED );
		}
	}
}
