/*
 * Calls set_user_public with only the base request fields, the app version and user id, and
 * finishes with the endpoint's result code. Call enters the single state; its init branch sends
 * the request, and the callback dispatches success or failure.
 */
using UnityEngine;
using System.Collections;// AppUser外部参照テーブルを更新する

public class KiiCmdUpdateUserPublic : KiiCmdBase
{
	private EAPI_RESULT				m_eResult				= EAPI_RESULT.eSUCCESS_RANGE_MIN;

	public KiiCmdUpdateUserPublic()
	{
	}

	public override void Call()
	{
		m_Fsm.ChangeState( State_UpdateUserPublic );
	}

	//----------------------------------------------------------
	//----------------------------------------------------------
	//----------------------------------------------------------

	private void State_UpdateUserPublic( int sig )
	{
		switch ( sig )
		{
		case FSM.SIGNAL_INIT:
			{
				m_eResult = EAPI_RESULT.eSUCCESS_RANGE_MIN;

				// ユーザパブリックテーブルを更新
				KiiServerCodeDto.Send_UserPublic sendDto = new KiiServerCodeDto.Send_UserPublic();
				KiiUtil.CallServerCode<KiiServerCodeDto.Send_UserPublic,
				KiiServerCodeDto.Recv_UserPublic>(
					KiiDefine.EP_SET_USER_PUBLIC,
					sendDto,
					CB_UpdateUserPublic );
			}
			break;

		case KiiCmdBase.SIGNAL_API_SUCCESS:
		case KiiCmdBase.SIGNAL_API_FAIL:
			// Both signals end the same way, so the stored code is the only thing that tells the
			// caller success from failure.
			FinishCommand( KiiCmdBase.CreateResult(m_eResult) );
			break;
		}
	}

	private void CB_UpdateUserPublic( EAPI_RESULT result, KiiServerCodeDto.Recv_UserPublic recvDto )
	{
		m_eResult = result;

		if ( KiiUtil.IsServerCodeSuccess(result) )
		{
			m_Fsm.Dispatch( KiiCmdBase.SIGNAL_API_SUCCESS );
		}
		else
		{
			LogError( "CB_UpdateUserPublic: Result[Fail], Code[{0}]", result );
			
			m_Fsm.Dispatch( KiiCmdBase.SIGNAL_API_FAIL );
		}
	}
}
