/*
 * Queries the service status endpoint and stores the returned server time in GameParam. When built
 * with isNotNotify true, an unavailable-service reply counts as success but carries
 * eERR_SERVICE_UNAVAILABLE_NOT_NOTIFY as its code. Other failures are logged and finish with the
 * server's code.
 */
using UnityEngine;

public class KiiCmdServiceStatus : KiiCmdBase
{
	private bool					m_NotNotify				= false;
	private EAPI_RESULT				m_eResult				= EAPI_RESULT.eSUCCESS_RANGE_MIN;

	public KiiCmdServiceStatus(bool isNotNotify)
	{
		m_NotNotify = isNotNotify;
	}

	public override void Call()
	{
		m_Fsm.ChangeState(State_ServiceStatus);
	}

	//----------------------------------------------------------
	//----------------------------------------------------------
	//----------------------------------------------------------

	// サービス時間取得
	private void State_ServiceStatus( int sig )
	{
		switch ( sig )
		{
		case FSM.SIGNAL_INIT:
			{
				m_eResult = EAPI_RESULT.eSUCCESS_RANGE_MIN;

				KiiServerCodeDto.Send_ServiceStatus sendDto = new KiiServerCodeDto.Send_ServiceStatus();
				KiiUtil.CallServerCode<KiiServerCodeDto.Send_ServiceStatus,
				KiiServerCodeDto.Recv_ServiceStatus>(
					KiiDefine.EP_GET_SERVICE_STATUS,
					sendDto,
					CB_ServiceStatus );
			}
			break;

		case KiiCmdBase.SIGNAL_API_SUCCESS:
		case KiiCmdBase.SIGNAL_API_FAIL:
			// Both signals finish with m_eResult, which the callback has already set.
			FinishCommand( KiiCmdBase.CreateResult(m_eResult) );
			break;
		}
	}

	private void CB_ServiceStatus( EAPI_RESULT result, KiiServerCodeDto.Recv_ServiceStatus recvDto )
	{
		m_eResult = result;

		if ( KiiUtil.IsServerCodeSuccess(result) )
		{
			GameParam.SetServerTime( recvDto.ts );
			m_Fsm.Dispatch( KiiCmdBase.SIGNAL_API_SUCCESS );
		}
		else if (m_NotNotify && KiiUtil.IsServerCodeUnavailable(result))
		{
			// The command still finishes through the success signal, so the caller can tell this
			// case apart only by the result code.
			m_eResult = EAPI_RESULT.eERR_SERVICE_UNAVAILABLE_NOT_NOTIFY;
			m_Fsm.Dispatch( KiiCmdBase.SIGNAL_API_SUCCESS );
		}
		else
		{
			LogError( "CB_ServiceStatus: Result[Fail] Code[{0}]", result );

			m_Fsm.Dispatch( KiiCmdBase.SIGNAL_API_FAIL );
		}
	}
}
