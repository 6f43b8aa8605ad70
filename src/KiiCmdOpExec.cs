/*
 * Runs a server-side operation through request_operation, applies the server's refresh list, then
 * removes the operation through delete_operation. Call builds the send DTO once through the
 * overridable CreateSendDto and keeps its original opId. A length-over reply pages: it applies
 * that page's refresh list, then resends with no operations and the returned offset. A version
 * error skips refreshing, still deletes the operation, and ends in failure.
 */
using UnityEngine;
using System.Collections.Generic;

public class KiiCmdOpExec : KiiCmdServerCode
{
	/// <summary>
	/// Signals specific to this command. Their values must not clash with the base's 1 to 6 or with
	/// the FSM's own signals, since all of them arrive at the same switch.
	/// </summary>
	protected const int SIGNAL_API_OBJ_VERSION_ERROR = 16;
	protected const int SIGNAL_API_LENGTH_OVER = 48;
	
	private KiiServerCodeDto.Send_ReqOperation			m_SendDto					= null;
	private KiiServerCodeDto.Recv_ReqOperation			m_RecvDto					= null;
	/// <summary>
	/// Set on an object version conflict, so the delete step still runs but the command ends with
	/// eERR_BAD_REQUEST.
	/// </summary>
	private bool										m_IsVersionError			= false;
	
	/// <summary>
	/// The opId generated with the first DTO. Paging blanks the DTO's opId, so this copy is what
	/// the final check compares against.
	/// </summary>
	private string										m_OrgSendOpID				= string.Empty;
	
	private EAPI_RESULT									m_eResult					= EAPI_RESULT.eSUCCESS_RANGE_MIN;
	
	protected KiiCmdOpExec ()
	{	
	}
	
	/// <summary>
	/// Overrides return a non-success code to abort before anything is sent; the base only names
	/// the operation op_exec and leaves its list empty.
	/// </summary>
	protected virtual EAPI_RESULT CreateSendDto( out KiiServerCodeDto.Send_ReqOperation sendDto )
	{
		sendDto = new KiiServerCodeDto.Send_ReqOperation("op_exec");
		return EAPI_RESULT.eSUCCESS_RANGE_MIN;
	}
	
	public override void Call()
	{
		// A DTO left from a run that failed before the delete step is reused, so a later Call
		// resends it under the same opId.
		if (m_SendDto == null)
		{
			EAPI_RESULT eResult = CreateSendDto(out m_SendDto);
			
			if (eResult != EAPI_RESULT.eSUCCESS_RANGE_MIN)
			{
				LogError("CreateSendDto: VALIDATION ERROR");
				// Dropping the rejected DTO makes the next Call run CreateSendDto again instead of
				// sending it.
				m_SendDto = null;
				FinishCommand( KiiCmdBase.CreateResult(eResult) );
				return;
			}
			m_OrgSendOpID = m_SendDto.opId;
		}

		// Restarts a reused DTO from its first page.
		m_SendDto.offset = 0;
		m_RecvDto = null;
		m_IsVersionError = false;
		m_Fsm.ChangeState( State_RequestOperation );
	}
	
	//----------------------------------------------------------
	//----------------------------------------------------------
	//----------------------------------------------------------
	
	private void State_RequestOperation( int sig )
	{
		switch (sig)
		{
		case FSM.SIGNAL_INIT:
		{
			m_eResult = EAPI_RESULT.eSUCCESS_RANGE_MIN;
			m_RecvDto = null;

			KiiUtil.CallServerCode<KiiServerCodeDto.Send_ReqOperation,
				KiiServerCodeDto.Recv_ReqOperation>(KiiDefine.EP_REQUEST_OPERATION, 
				m_SendDto,
				CB_RequestOperation);
		}
		break;
		
		case KiiCmdBase.SIGNAL_API_SUCCESS:
			InitRefreshList( m_RecvDto.refreshList, State_DeleteOperation );
			StateTran_RefreshList();
			break;

		case SIGNAL_API_LENGTH_OVER:
			// A length-over reply still carries refresh entries for this page; once they are
			// applied, State_Paging asks for the next page.
			InitRefreshList(m_RecvDto.refreshList, State_Paging);
			StateTran_RefreshList();
			break;

		case SIGNAL_API_OBJ_VERSION_ERROR:

			m_IsVersionError = true;
			// A version conflict skips the refresh, but the operation is still deleted on the
			// server.
			m_Fsm.ChangeState(State_DeleteOperation);
			break;

		case KiiCmdBase.SIGNAL_API_FAIL:
			FinishCommand(KiiCmdBase.CreateResult(m_eResult));
			break;
		}
	}
	
	private void State_Paging( int sig )
	{
		switch (sig)
		{
		case FSM.SIGNAL_INIT:
			{
				// 再送信
				m_SendDto.opId = string.Empty;
				m_SendDto.opList = new List<KiiOpBase>();
				// The follow-up request carries no operations, only the offset the reply gave, for
				// example 50.
				m_SendDto.offset = m_RecvDto.offset;
				m_Fsm.ChangeState( State_RequestOperation );
			}
			break;
		}
	}
	
	//----------------------------------------------------------
	//----------------------------------------------------------
	//----------------------------------------------------------
	
	private void State_DeleteOperation( int sig )
	{
		switch (sig)
		{
		case FSM.SIGNAL_INIT:
		{
			m_eResult = EAPI_RESULT.eSUCCESS_RANGE_MIN;

			KiiServerCodeDto.Send_DelOperation sendDto = new KiiServerCodeDto.Send_DelOperation();
			// The delete names the opId from the latest reply; both the success and the
			// version-error paths set m_RecvDto before arriving here.
			sendDto.opId = m_RecvDto.opId;
			
			KiiUtil.CallServerCode<KiiServerCodeDto.Send_DelOperation,
				KiiServerCodeDto.Recv_DelOperation>(KiiDefine.EP_DELETE_OPERATION, 
				sendDto,
				CB_DeleteOperation);
		}
		break;

		case FSM.SIGNAL_EXIT:
			// Leaving this state drops the DTOs, so the next Call builds a fresh operation with a
			// new GUID opId.
			m_SendDto = null;
			m_RecvDto = null;
			m_IsVersionError = false;
			break;
		
		case KiiCmdBase.SIGNAL_API_SUCCESS:

			// If the original id was abc and the reply names xyz, the command fails with
			// eERR_BAD_REQUEST even though the delete itself succeeded.
			if (! string.IsNullOrEmpty(m_OrgSendOpID) && m_RecvDto.opId != m_OrgSendOpID)
			{
				FinishCommand( KiiCmdBase.CreateResult(EAPI_RESULT.eERR_BAD_REQUEST) );
			}
			else if (m_IsVersionError)
			{
				FinishCommand( KiiCmdBase.CreateResult(EAPI_RESULT.eERR_BAD_REQUEST) );
			}
			else
			{
				FinishCommand( KiiCmdBase.CreateResult(EAPI_RESULT.eSUCCESS_RANGE_MIN) );
			}
			break;

		case KiiCmdBase.SIGNAL_API_FAIL:
			FinishCommand( KiiCmdBase.CreateResult(m_eResult) );
			break;
		}
	}
	
	//----------------------------------------------------------
	//----------------------------------------------------------
	//----------------------------------------------------------
	
	private void CB_RequestOperation( EAPI_RESULT result, KiiServerCodeDto.Recv_ReqOperation recvDto )
	{
		m_eResult = result;
		
		// A null reply cannot feed the refresh or delete steps, so it is treated as a failure
		// whatever the code says.
		if (recvDto != null)
		{
			m_RecvDto = recvDto;
			if (KiiUtil.IsServerCodeSuccess(result))
			{
				m_Fsm.Dispatch( KiiCmdBase.SIGNAL_API_SUCCESS );
			}
			else if (result == EAPI_RESULT.eKII_OPERATION_LENGTH_OVER)
			{
				m_Fsm.Dispatch( SIGNAL_API_LENGTH_OVER );
			}
			else if (result == EAPI_RESULT.eKII_OBJ_VERSION_ERROR)
			{
				LogError("CB_RequestOperation: Result[Fail Version Error] Code[{0}] Msg[{1}] OPERATOIN DELETE", recvDto.code, recvDto.errMessage );
				m_Fsm.Dispatch( SIGNAL_API_OBJ_VERSION_ERROR );
			}
			else
			{
				LogError("CB_RequestOperation: Result[Fail] Code[{0}] Msg[{1}]", recvDto.code, recvDto.errMessage );
				m_Fsm.Dispatch( KiiCmdBase.SIGNAL_API_FAIL );
			}
		}
		else
		{
			LogError("CB_RequestOperation: Result[Fail]");

			m_Fsm.Dispatch( KiiCmdBase.SIGNAL_API_FAIL );
		}
	}
	
	private void CB_DeleteOperation( EAPI_RESULT result, KiiServerCodeDto.Recv_DelOperation recvDto )
	{
		m_eResult = result;
		
		if ( KiiUtil.IsServerCodeSuccess(result) )
		{
			m_Fsm.Dispatch( KiiCmdBase.SIGNAL_API_SUCCESS );
		}
		else
		{
			LogError("CB_DeleteOperation: Result[Fail] Code[{0}]", result );	
			m_Fsm.Dispatch( KiiCmdBase.SIGNAL_API_FAIL );
		}
	}
}
