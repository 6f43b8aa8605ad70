/// <summary>
/// Two lottery purchase commands built the same way. The entry branch sends a per-instance request
/// ID and the lottery ID to server code, and the callback keeps the reply only when the result code
/// is a success. On success the reply's refresh list goes to the inherited refresh step, with
/// State_Finish as the state to continue in; there the result object is filled and paid points are
/// copied into GameParam. On failure the command finishes at once with the error code. State_Finish
/// reads m_RecvDto, so it relies on being reached through the success path.
/// </summary>
public class KiiCmdBuyLotteryChara : KiiCmdServerCode
{
	public							KiiCmdBuyLotteryChara(int lotteryID)
	{
		// The GUID is made once per command, so every send from this instance carries the same
		// requestId.
		m_RequestID	= System.Guid.NewGuid().ToString();
		m_LotteryID	= lotteryID;
	}
	
	public override void Call()
	{
		m_Fsm.ChangeState(State_BuyLotteryChara);
	}
	
	private void State_BuyLotteryChara(int sig) 
	{
		switch(sig)
		{
		case FSM.SIG_ENTER:
			{
				m_eResult	= EAPI_RESULT.eSUCCESS_RANGE_MIN;
				// Cleared on entry; only a successful callback sets it again.
				m_RecvDto	= null;
				m_SendDto = new KiiServerCodeDto.Send_BuyLotteryChara();
				m_SendDto.requestId		= m_RequestID;
				m_SendDto.lotteryId		= m_LotteryID;
				KiiUtil.CallServerCode< KiiServerCodeDto.Send_BuyLotteryChara, KiiServerCodeDto.Recv_BuyLotteryChara >
				(
					KiiDefine.EP_BUY_LOTTERY_CHARA,
					m_SendDto,
					CB_BuyLotteryChara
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
				InitRefreshList( m_RecvDto.refreshList, State_Finish );
				StateTran_RefreshList();
				break;
			}
		}
	} 
	
	private void State_Finish(int sig)
	{
		switch(sig) 
		{
		case FSM.SIG_ENTER: 
			{
				// m_eResult here is the success code from the callback, and it decides below what
				// kind of result this is and whether paid points change.
				APIResultLotteryChara	result	= CreateResult<APIResultLotteryChara>( m_eResult );
				result.m_UsrdID					= m_RecvDto.objId;
				
				switch(m_eResult)
				{
				case EAPI_RESULT.eLOTTERY_LEVEL_CAP_RELEASE:
					{
						result.m_eType		= APIResultLotteryChara.ETYPE.eLEVEL_CAP_RELEASE;
						GameParam.SetPaidPoint(m_RecvDto.paidPoint);
						GameParam.SetPaidPointFree(m_RecvDto.paidPointFree);						
						break;
					}
					
				// A complete result leaves GameParam's paid points as they were; the level-cap
				// case and every other success code copy both values from the reply.
				case EAPI_RESULT.eLOTTERY_COMPLETE:
					{
						result.m_eType		= APIResultLotteryChara.ETYPE.eCOMPLETE;
						break;
					}
					
				default:
					GameParam.SetPaidPoint(m_RecvDto.paidPoint);
					GameParam.SetPaidPointFree(m_RecvDto.paidPointFree);
					break;
				}

				KpiUtil.SendLotteryChara();

				FinishCommand( result );
				break;
			}
		}
	}
	
	private void CB_BuyLotteryChara(EAPI_RESULT result, KiiServerCodeDto.Recv_BuyLotteryChara recvDto)
	{
		m_eResult = result;

		if(KiiUtil.IsServerCodeSuccess(result))
		{
			m_RecvDto	= recvDto;
			m_Fsm.Dispatch( FSM.SIG_SUCCESS );
		}
		else
		{
			LogError("CB_BuyLotteryChara: Result[Fail], Code[{0}]", result);
			m_Fsm.Dispatch( FSM.SIG_FAILED );
		}
	}
	
	private int							m_LotteryID;
	
	private	KiiServerCodeDto.Send_BuyLotteryChara		m_SendDto;
	private KiiServerCodeDto.Recv_BuyLotteryChara		m_RecvDto;
	private readonly string										m_RequestID		= string.Empty;
	private EAPI_RESULT							m_eResult		= EAPI_RESULT.eSUCCESS_RANGE_MIN;
}

public class KiiCmdBuyLotterySkillItem : KiiCmdServerCode
{
	public							KiiCmdBuyLotterySkillItem(int lotteryID)
	{
		m_RequestID	= System.Guid.NewGuid().ToString();
		m_LotteryID	= lotteryID;
	}
	
	public override void Call()
	{
		m_Fsm.ChangeState(State_BuyLotterySkillItem);
	}
	
	private void State_BuyLotterySkillItem(int sig) 
	{
		switch(sig)
		{
		case FSM.SIG_ENTER:
			{
				m_eResult	= EAPI_RESULT.eSUCCESS_RANGE_MIN;
				m_RecvDto	= null;
				
				m_SendDto				= new KiiServerCodeDto.Send_BuyLotterySkillItem();
				m_SendDto.requestId		= m_RequestID;
				m_SendDto.lotteryId		= m_LotteryID;
				// Unlike the character lottery, this request also sends the client's current game
				// money and skill item box count.
				m_SendDto.gameMoney		= GameParam.GetGameMoney();
				m_SendDto.skillItemCount= GameParam.GetSkillItemBoxCount();
				KiiUtil.CallServerCode< KiiServerCodeDto.Send_BuyLotterySkillItem, KiiServerCodeDto.Recv_BuyLotterySkillItem >
				(
					KiiDefine.EP_BUY_LOTTERY_SKILL,
					m_SendDto,
					CB_BuyLotterySkillItem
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
				InitRefreshList( m_RecvDto.refreshList, State_Finish );
				StateTran_RefreshList();
				break;
			}
		}
	}
	
	private void State_Finish(int sig)
	{
		switch(sig)
		{
		case FSM.SIG_ENTER:
			{
				APIResultLotterySkillItem	result	= CreateResult<APIResultLotterySkillItem>( m_eResult );

				KiiOpRefreshInfo[]	refreshes	= m_RecvDto.refreshList;

				// The first refresh entry in the skill item bucket gives the new item's ID; if
				// none matches, m_UsrdID keeps whatever CreateResult set.
				for(int i=0; i<refreshes.Length; ++i)
				{
					if( refreshes[i].bucket == KiiDefine.BN_US_SKILL_ITEM )
					{
						result.m_UsrdID	= refreshes[i].objId;
						break;
					}
				}

				// Paid points are copied only when the lottery data exists and its type is 1;
				// otherwise GameParam keeps its values.
				LotteryShopData	data	= GameParamChecker.GetLotterySkillItem( m_LotteryID );
				if (data != null) {
					if (data.type == 1){
						GameParam.SetPaidPoint(m_RecvDto.paidPoint);
						GameParam.SetPaidPointFree(m_RecvDto.paidPointFree);
					}
				}
				
				KpiUtil.SendLotterySkillItem();
				
				FinishCommand( result );
				break;
			}
		}
	}
	
	private void CB_BuyLotterySkillItem(EAPI_RESULT result, KiiServerCodeDto.Recv_BuyLotterySkillItem recvDto)
	{
		m_eResult = result;

		if(KiiUtil.IsServerCodeSuccess(result))
		{
			m_RecvDto = recvDto;
			m_Fsm.Dispatch( FSM.SIG_SUCCESS );
		}
		else
		{
			LogError("CB_BuyLotterySkillItem: Result[Fail], Code[{0}]", result);
			m_Fsm.Dispatch( FSM.SIG_FAILED );
		}
	}
	
	private int							m_LotteryID;
	
	private	KiiServerCodeDto.Send_BuyLotterySkillItem	m_SendDto;
	private KiiServerCodeDto.Recv_BuyLotterySkillItem	m_RecvDto;
	private string										m_RequestID		= string.Empty;
	private EAPI_RESULT							m_eResult		= EAPI_RESULT.eSUCCESS_RANGE_MIN;
}
