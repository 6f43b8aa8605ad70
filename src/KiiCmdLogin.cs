/// <summary>
/// Logs a user in to Kii Cloud with the name and password given at construction: Call enters the
/// login state, whose entry starts the asynchronous login, and the callback's success or failure
/// signal finishes the command.
/// </summary>
public class KiiCmdLogin : KiiCmdBase
{
	private System.Exception			m_Exception;

	private string	m_KiiLoginName	= string.Empty;
	private string	m_KiiPassword	= string.Empty;
	
	public					KiiCmdLogin(string kiiLoginName, string kiiPassword)
	{
		m_KiiLoginName = kiiLoginName;
		m_KiiPassword = kiiPassword;
	}
	
	public override void Call()
	{
		m_Fsm.ChangeState(State_Login);
	}
	
	private void State_Login(int sig) 
	{
		switch(sig)
		{
		case FSM.SIG_ENTER:
			{
				m_Exception = null;
				KiiCorp.Cloud.Storage.KiiUser.LogIn( m_KiiLoginName, m_KiiPassword, CB_Login );
				break;
			}
			
		case FSM.SIG_EXIT:
			{
				m_Exception = null;
				break;
			}
			
		case FSM.SIG_SUCCESS:
		case FSM.SIG_FAILED:
			{
				FinishCommand( CreateResult( m_Exception ) );
				break;
			}
		}
	}
	
	private void CB_Login(KiiCorp.Cloud.Storage.KiiUser user, System.Exception e)
	{
		// Stored before dispatching, because the success and failure handler builds the result
		// from it; null means success.
		m_Exception	= e;
		
		if(e != null)
		{
			LogError("CB_Login Fail: Exception[{0}]", e.ToString() );
			m_Fsm.Dispatch( FSM.SIG_FAILED );
		}
		else
		{
			m_Fsm.Dispatch( FSM.SIG_SUCCESS );
		}
	}
}
