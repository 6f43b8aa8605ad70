/// <summary>
/// Runs a two-step state machine: it calls the server code that creates the app user, then sets the
/// current Kii user's display name to GameParam.GetUserID(). Each step's SIG_ENTER branch starts a
/// request, and its callback dispatches SIG_SUCCESS or SIG_FAILED back to the current state. A
/// failed first step finishes the command at once. The second step finishes on either signal, with
/// m_eResult holding the outcome of whichever call ran last.
/// </summary>
public class KiiCmdCreateAppUser : KiiCmdBase
{
	private EAPI_RESULT		m_eResult	= EAPI_RESULT.eSUCCESS_RANGE_MIN;
		
	public				KiiCmdCreateAppUser()
	{
	}
	
	public override void Call()
	{
		m_Fsm.ChangeState(State_CreateAppUser);
	}
	
	private void State_CreateAppUser(int sig)
	{
		switch(sig)
		{
		case FSM.SIG_ENTER:
			{
				m_eResult	= EAPI_RESULT.eSUCCESS_RANGE_MIN;

				KiiServerCodeDto.Send_CreateAppUser	sendDto			= new KiiServerCodeDto.Send_CreateAppUser();
				KiiUtil.CallServerCode< KiiServerCodeDto.Send_CreateAppUser, KiiServerCodeDto.Recv_CreateAppUser >
				(
					KiiDefine.EP_CREATE_APP_USER,
					sendDto,
					CB_CreateAppUser
				);
				break;
			}
			
		case FSM.SIG_FAILED:
			{
				FinishCommand( CreateResult( m_eResult ) );
				break;
			}
			
		case FSM.SIG_SUCCESS:
			{
				m_Fsm.ChangeState(State_UpdateKiiDisplayName);
				break;
			}
		}
	}
	
	private void State_UpdateKiiDisplayName(int sig)
	{
		switch(sig)
		{
		case FSM.SIG_ENTER:
			{
				m_eResult	= EAPI_RESULT.eSUCCESS_RANGE_MIN;

				KiiCorp.Cloud.Storage.UserFields	updateFields;
				updateFields				= new KiiCorp.Cloud.Storage.UserFields();
				updateFields.Displayname	= GameParam.GetUserID().ToString();
				KiiCorp.Cloud.Storage.KiiUser.CurrentUser.Update
				(
					updateFields,
					CB_UpdateDisplayName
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
	
	private void CB_CreateAppUser(EAPI_RESULT result, KiiServerCodeDto.Recv_CreateAppUser recvDto)
	{
		m_eResult	= result;
		
		// A duplicated-ID result counts as success and is reset to eSUCCESS_RANGE_MIN, so an app
		// user that already exists still goes on to the display name update.
		if(KiiUtil.IsServerCodeSuccess(result)
		|| result == EAPI_RESULT.eAP_ID_DUPLICATED)
		{
			m_eResult	= EAPI_RESULT.eSUCCESS_RANGE_MIN;
			m_Fsm.Dispatch( FSM.SIG_SUCCESS );
		}
		else
		{
			LogError("CB_CreateAppUser: Result[Fail], Code[{0}]", result);
			m_Fsm.Dispatch( FSM.SIG_FAILED );
		}
	}

	private void CB_UpdateDisplayName(KiiCorp.Cloud.Storage.KiiUser user,  System.Exception e)
	{
		// The code comes from the exception through GetApiResultEnum, and the finishing branch
		// reports this value.
		m_eResult	= GetApiResultEnum(e);
		
		if(KiiUtil.IsServerCodeSuccess(m_eResult))
		{
			m_Fsm.Dispatch( FSM.SIG_SUCCESS );
		}
		else
		{
			LogError("CB_UpdateDisplayName: Result[Fail], Code[{0}]", m_eResult);
			m_Fsm.Dispatch( FSM.SIG_FAILED );
		}
	}
}
