/*
 * Fetches the app user's paid point balances and payment total from server code and stores them in
 * GameParam. Call enters the single state, and its init branch sends the request. The callback
 * records the result code, copies the values on success and dispatches success or failure.
 */
using UnityEngine;

public class KiiCmdGetAppUser : KiiCmdBase
{
	private EAPI_RESULT				m_eApiResult			= EAPI_RESULT.eSUCCESS_RANGE_MIN;
	
	public KiiCmdGetAppUser ()
	{
	}

	public override void Call()
	{
		m_Fsm.ChangeState( State_GetAppUser );
	}

	//----------------------------------------------------------
	//----------------------------------------------------------
	//----------------------------------------------------------

	private void State_GetAppUser( int sig )
	{
		switch (sig)
		{
		case FSM.SIGNAL_INIT:
		{
			KiiServerCodeDto.Send_GetAppUser sendDto = new KiiServerCodeDto.Send_GetAppUser();

			KiiUtil.CallServerCode<
				KiiServerCodeDto.Send_GetAppUser,
				KiiServerCodeDto.Recv_GetAppUser>(
				KiiDefine.EP_GET_APP_USER,
				sendDto,
				CB_GetAppUser );
		}
		break;
		
		case KiiCmdBase.SIGNAL_API_SUCCESS:
		case KiiCmdBase.SIGNAL_API_FAIL:
			// Both signals finish with the recorded code, so a failure carries the server's own
			// code rather than a generic error.
			FinishCommand(KiiCmdBase.CreateResult(m_eApiResult));
			break;
		}
	}
	
	private void CB_GetAppUser(EAPI_RESULT result, KiiServerCodeDto.Recv_GetAppUser recvDto)
	{
		m_eApiResult = result;
		
		if ( KiiUtil.IsServerCodeSuccess(result) )
		{
			GameParam.SetPaidPoint(recvDto.paidPoint);
			GameParam.SetPaidPointFree(recvDto.paidPointFree);
			GameParam.SetPaymentTotal(recvDto.paymentTotal);
			m_Fsm.Dispatch( KiiCmdBase.SIGNAL_API_SUCCESS );
		}
		else
		{
			LogError( "CB_GetAppUser: Result[Fail], Code[{0}]", result );	
			m_Fsm.Dispatch( KiiCmdBase.SIGNAL_API_FAIL );
		}
	}
}
