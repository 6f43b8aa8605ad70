/// <summary>
/// Calls the login-bonus server code, then updates the login bonus count and login date in
/// GameParam from the reply. Both signals finish the command with the stored result code, so a
/// success code other than the base one is still passed through to the caller.
/// </summary>
public class KiiCmdLoginBonus : KiiCmdBase
{
	private EAPI_RESULT	m_eResult	= EAPI_RESULT.eSUCCESS_RANGE_MIN;
	
	public				KiiCmdLoginBonus()
	{
	}
	
	public override void Call()
	{
		m_Fsm.ChangeState(State_LoginBonus);
	}
	
	private void State_LoginBonus(int sig)
	{
		switch(sig)
		{
		case FSM.SIG_ENTER:
			{
				m_eResult = EAPI_RESULT.eSUCCESS_RANGE_MIN;

				KiiServerCodeDto.Send_LoginBonus sendDto = new KiiServerCodeDto.Send_LoginBonus();
				KiiUtil.CallServerCode< KiiServerCodeDto.Send_LoginBonus, KiiServerCodeDto.Recv_LoginBonus >
				(
					KiiDefine.EP_RECV_LOGIN_BONUS,
					sendDto,
					CB_LoginBonus
				);
				break;
			}
			
		case FSM.SIG_SUCCESS:
		case FSM.SIG_FAILED:
			{
				FinishCommand( CreateResult( m_eResult ) );
				break;
			}
		}
	}
	
	private void CB_LoginBonus( EAPI_RESULT result, KiiServerCodeDto.Recv_LoginBonus recvDto)
	{
		m_eResult	= result;
		
		if(KiiUtil.IsServerCodeSuccess(result))
		{
			// Only the exact eSUCCESS_RANGE_MIN code takes loginDays from the reply; any other
			// success code sets the count to 0. Either way the login date becomes the server time.
			if(result == EAPI_RESULT.eSUCCESS_RANGE_MIN)
			{
				GameParam.SetLoginBonusCount( recvDto.loginDays );
			}
			else
			{
				GameParam.SetLoginBonusCount( 0 );
			}

			GameParam.SetLoginDate( GameParam.GetServerTimeDate() );
			m_Fsm.Dispatch( FSM.SIG_SUCCESS );
		}
		else
		{
			LogError("CB_LoginBonus Fail: Exception[Dto is null]");
			m_Fsm.Dispatch( FSM.SIG_FAILED );
		}
	}
}
