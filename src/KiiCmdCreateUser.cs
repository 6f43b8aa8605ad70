/// <summary>
/// Registers a new Kii user from the login name, password and display name given to the
/// constructor, all in one state. The register callback stores its exception and dispatches
/// SIG_FAILED or SIG_SUCCESS. Both signals end the command with a result built from that exception,
/// which is null on success.
/// </summary>
public class KiiCmdCreateUser : KiiCmdBase
{
	private System.Exception m_Exception;

	private string	m_KiiLoginName	= string.Empty;
	private string	m_KiiPassword	= string.Empty;
	private string	m_KiiDisplayName= string.Empty;


	public				KiiCmdCreateUser(string kiiLoginName, string kiiPassword, string kiiDisplayName)
	{
		m_KiiLoginName = kiiLoginName;
		m_KiiPassword = kiiPassword;
		m_KiiDisplayName = kiiDisplayName;
	}
	
	public override void Call()
	{
		m_Fsm.ChangeState(State_CreateUser);
	}
	
	private void State_CreateUser(int sig)
	{
		switch(sig)
		{
		case FSM.SIG_ENTER:
			{
				// Cleared on entry so that a success is not reported with an older exception.
				m_Exception = null;

				KiiCorp.Cloud.Storage.KiiUser.Builder	builder = KiiCorp.Cloud.Storage.KiiUser.BuilderWithName(m_KiiLoginName);
				KiiCorp.Cloud.Storage.KiiUser			user	= builder.Build();
				// The registered display name always has KII_DISP_NAME_PREFIX in front of the
				// given name.
				user.Displayname	= KiiDefine.KII_DISP_NAME_PREFIX + m_KiiDisplayName;
				user.Register( m_KiiPassword,  CB_CreateUser );
				break;
			}
			
		case FSM.SIG_FAILED:
		case FSM.SIG_SUCCESS:
			{
				FinishCommand( CreateResult( m_Exception ) );
				break;
			}
		}
	}
	
	private void CB_CreateUser(KiiCorp.Cloud.Storage.KiiUser user, System.Exception e)
	{
		m_Exception	= e;
		
		if(e != null)
		{
			LogError("CB_CreateUser: Result[Fail] Exception[{0}]", e.ToString() );
			m_Fsm.Dispatch( FSM.SIG_FAILED );
		}
		else
		{
			m_Fsm.Dispatch( FSM.SIG_SUCCESS );
		}
	}
}
