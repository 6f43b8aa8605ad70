/*
 * Runs one server command at a time through a small state machine that advances only on the
 * caller's repeated Update calls. A public command method checks that the machine is idle, stores
 * a new command object and its start state, and parks in State_Wait. CallExec then enters the
 * start state, which either runs the command directly or first runs a service-status check and
 * goes on only if that check succeeds. The command is polled until it yields a result, with one
 * automatic retry after a network error, and the result stays in m_Result until cleared. CallTerm
 * returns the machine to its null state so the next command can be set up.
 */
using UnityEngine;
using KiiServerCodeDto;

public class KiiClient
{
	/// <summary>
	/// Outcome of one polling step in ExecKiiCmd: eCONTINUE while the command has no result yet,
	/// eRETRY when a network error may still be retried, eFINISH when the result is final.
	/// </summary>
	private enum EKIICMD_EXEC_STATE
	{
		eCONTINUE,
		eRETRY,
		eFINISH,
	}
	
	/// <summary>
	/// Shared by every command; a null current state means idle, which is the only condition
	/// PreCall accepts.
	/// </summary>
	private FSM m_Fsm = new FSM();
	public KiiClient()
	{
	}

	/// <summary>
	/// Holding state entered by SetupCommand and returned to after each finished or failed command.
	/// SIGNAL_CALL_COMMAND resets the retry counter and moves to the stored start state.
	/// SIGNAL_TERM drops the command and sets the state to null, so PreCall accepts the next
	/// command. Update signals are ignored here, so a stored result stays put until the caller
	/// reads it.
	/// </summary>
	private void State_Wait(int sig)
	{
		switch (sig)
		{
		case SIGNAL_CALL_COMMAND:
			m_RetryCount = 0;
			m_Fsm.ChangeState(m_StartState);
			break;
		case SIGNAL_TERM:
			m_CurCmd = null;
			m_Fsm.ChangeState(null);
			break;
		}
	}
	
	/// <summary>
	/// Pre-check for the present commands: on enter it builds and calls a separate
	/// KiiCmdServiceStatus(false), and it polls that command on each update. Only a result that
	/// KiiUtil.IsServerCodeSuccess accepts leads on to the real command. Any other final result
	/// becomes m_Result, and m_CurCmd is never called.
	/// </summary>
	private void State_ServiceStatus(int sig)
	{
		switch (sig)
		{
		case FSM.SIGNAL_ENTER:
			m_ExtCmd = new KiiCmdServiceStatus(false);
			m_ExtCmd.Call();
			break;
		case FSM.SIGNAL_LEAVE:
			m_ExtCmd = null;
			break;
		case FSM.SIGNAL_UPDATE:
			{
				EKIICMD_EXEC_STATE state = ExecKiiCmd(m_ExtCmd);
				if (state == EKIICMD_EXEC_STATE.eRETRY)
				{
					// The network-error result is cleared so the next poll starts clean; this
					// state is then re-selected, and its enter branch builds and calls a fresh
					// status command.
					m_ExtCmd.ClearResult();
					m_Fsm.ChangeState(State_ServiceStatus);
				}
				else if (state == EKIICMD_EXEC_STATE.eFINISH)
				{
					APIResult result = m_ExtCmd.GetResult();
					m_ExtCmd.ClearResult();

					if (KiiUtil.IsServerCodeSuccess(result.m_eApiResult))
					{
						m_Fsm.ChangeState(State_CmdExecInit);
					}
					else
					{
						m_Result = result;
						m_Fsm.ChangeState(State_Wait);
					}
				}
			}
			break;
		}
	}
	
	/// <summary>
	/// Resets the retry counter before the real command, so a retry used up by the service-status
	/// check does not reduce the command's own allowance.
	/// </summary>
	private void State_CmdExecInit(int sig)
	{

		switch (sig)
		{
		case FSM.SIGNAL_ENTER:
			m_RetryCount = 0;
			// Moves straight on to State_CmdExec from its enter signal; this state handles no
			// other signal.
			m_Fsm.ChangeState(State_CmdExec);
			break;
		}
	}
	
	//コマンド実行
	private void State_CmdExec(int sig)
	{
		switch (sig)
		{
		// Call() is issued only on entry; the retry path below re-selects this state to get a new
		// call.
		case FSM.SIGNAL_ENTER:
			m_CurCmd.Call();
			break;
		case FSM.SIGNAL_UPDATE:
			{
				EKIICMD_EXEC_STATE state = ExecKiiCmd(m_CurCmd);
				if (state == EKIICMD_EXEC_STATE.eRETRY)
				{
					// The network-error result must be cleared first, or the next poll would see
					// it as non-null and finish at once.
					m_CurCmd.ClearResult();
					m_Fsm.ChangeState(State_CmdExec);
				}
				else if (state == EKIICMD_EXEC_STATE.eFINISH)
				{
					// The result is copied out before ClearResult; the machine then waits in
					// State_Wait until CallTerm.
					m_Result = m_CurCmd.GetResult();
					m_CurCmd.ClearResult();
					m_Fsm.ChangeState(State_Wait);
				}
			}
			break;
		}
	}


	/// <summary>
	/// Starts the command prepared by a public command method; State_Wait is the state that handles
	/// this signal.
	/// </summary>
	public void CallExec()
	{
		m_Fsm.Dispatch(SIGNAL_CALL_COMMAND);
	}
	
	/// <summary>
	/// Needed after the result has been read: until then the machine sits in State_Wait and PreCall
	/// rejects new commands.
	/// </summary>
	public void CallTerm()
	{
		m_Fsm.Dispatch(SIGNAL_TERM);
	}

	/// <summary>
	/// A non-null value marks completion: it is set when a command finishes or its service-status
	/// check fails, and it is null again after ClearResult.
	/// </summary>
	public APIResult GetResult()
	{
		return m_Result;
	}
	
	public void ClearResult()
	{
		m_Result = null;
	}
	
	/// <summary>
	/// Must be called repeatedly, since commands are polled for their results only on update
	/// signals.
	/// </summary>
	public void Update()
	{
		m_Fsm.Dispatch(FSM.SIGNAL_UPDATE);
	}

	/// <summary>
	/// Accepts a new command only while the machine is idle (null state), that is, before the first
	/// command or after CallTerm; a finished command still parked in State_Wait counts as busy.
	/// </summary>
	private bool PreCall()
	{
		if (m_Fsm.CurrentState != null)
		{
			KiiUtil.LogError(
				"KiiClinent.PreCall() : Fail CurrentState != null : CurState[{0}]",
				m_Fsm.CurrentState
			);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Stores the command and the state CallExec should start from, then parks in State_Wait;
	/// nothing is sent before CallExec.
	/// </summary>
	private void SetupCommand(KiiCmdBase kiiCmd, FSM.StateFunction startState)
	{
		m_StartState = startState;
		m_CurCmd = kiiCmd;
		
		m_Fsm.ChangeState(State_Wait);
	}
	
	/// <summary>
	/// One polling step: it updates the command and classifies its result. m_RetryCount is shared
	/// by the status check and the main command and is reset by State_Wait and State_CmdExecInit.
	/// With RETRY_COUNT 1, a first eERR_NETWORK finds the count at 0, raises it to 1 and returns
	/// eRETRY. A second eERR_NETWORK finds 1 &lt; 1 false and returns eFINISH, carrying that
	/// network error. Any other non-null result finishes at once.
	/// </summary>
	private EKIICMD_EXEC_STATE ExecKiiCmd(KiiCmdBase cmd)
	{
		cmd.Update();
		
		APIResult result = cmd.GetResult();
		if (result != null)
		{
			if (result.m_eApiResult == EAPI_RESULT.eERR_NETWORK && m_RetryCount < RETRY_COUNT)
			{
				++m_RetryCount;
				return EKIICMD_EXEC_STATE.eRETRY;
			}
			return EKIICMD_EXEC_STATE.eFINISH;
		}
		
		return EKIICMD_EXEC_STATE.eCONTINUE;
	}

	/// <summary>
	/// Extra attempts allowed after a network error, not the total number of attempts.
	/// </summary>
	private const int RETRY_COUNT = 1;
	private const int SIGNAL_CALL_COMMAND = 1;
	private const int SIGNAL_TERM = 2;
	
	private FSM.StateFunction m_StartState;
	private APIResult m_Result;
	private int m_RetryCount;
	/// <summary>
	/// The command to run; set by SetupCommand and dropped on SIGNAL_TERM.
	/// </summary>
	private KiiCmdBase m_CurCmd;
	/// <summary>
	/// The service-status check command, held only while State_ServiceStatus is current.
	/// </summary>
	private KiiCmdBase m_ExtCmd;
	
	/// <summary>
	/// Each public command method follows the same pattern: it returns false with no side effects
	/// if PreCall fails; otherwise it builds the command from its arguments, sets it up with a
	/// start state and returns true. The caller then calls CallExec, keeps calling Update until
	/// GetResult is non-null, and finally calls CallTerm.
	/// </summary>
	public bool CreateUser(
		string kiiLoginName,
		string kiiPassword,
		string kiiDisplayName
		)
	{
		if (!PreCall())
		{
			return false;
		}
		SetupCommand(
			new KiiCmdCreateUser(kiiLoginName, kiiPassword, kiiDisplayName),
			State_CmdExecInit
		);
		return true;
	}


	public bool Login(
		string kiiLoginName,
		string kiiPassword
		)
	{
		if (!PreCall())
		{
			return false;
		}
		SetupCommand(
			new KiiCmdLogin(kiiLoginName, kiiPassword),
			State_CmdExecInit
		);
		return true;
	}

	public bool GetAppUserID()
	{
		if (!PreCall())
		{
			return false;
		}
		SetupCommand(
			new KiiCmdGetAppUserID(),
			State_CmdExecInit
		);
		return true;
	}

	public bool CreateAppUser()
	{
		if (!PreCall())
		{
			return false;
		}
		
		SetupCommand(
			new KiiCmdCreateAppUser(),
			State_CmdExecInit
		);
		return true;
	}

	public bool InitPlatform()
	{
		if (!PreCall())
		{
			return false;
		}
		
		SetupCommand(
			new KiiCmdInitPlatform(),
			State_CmdExecInit
		);
		return true;
	}
	
	public bool UpdateUserPublic()
	{
		if (!PreCall())
		{
			return false;
		}
		
		SetupCommand(
			new KiiCmdUpdateUserPublic(),
			State_CmdExecInit
		);
		return true;
	}
	
	
	public bool GetAppUser()
	{
		if (!PreCall())
		{
			return false;
		}
		
		SetupCommand(
			new KiiCmdGetAppUser(),
			State_CmdExecInit
		);
		return true;
	}

	public bool ChangeUserName(
		string userName
		)
	{
		if (!PreCall())
		{
			return false;
		}

		SetupCommand(
			new KiiCmdChangeUserName(userName),
			State_CmdExecInit
		);
		return true;
	}
	
	/// <summary>
	/// Runs the status command as the main command, through State_CmdExecInit and with the caller's
	/// flag, whereas the built-in pre-check always passes false.
	/// </summary>
	public bool ServiceStatus(
		bool isNotNotify
		)
	{
		if (!PreCall())
		{
			return false;
		}

		SetupCommand(
			new KiiCmdServiceStatus(isNotNotify),
			State_CmdExecInit
		);
		return true;
	}
	
	public bool FlushOperation()
	{
		if (!PreCall())
		{
			return false;
		}
		
		SetupCommand(
			new KiiCmdOpFlush(),
			State_CmdExecInit
		);
		return true;
	}
	
	public bool LoadUserBasicData()
	{
		if (!PreCall())
		{
			return false;
		}

		SetupCommand(
			new KiiCmdLoadUserBasicData(),
			State_CmdExecInit
		);
		return true;
	}
	
	public bool LoadCharacterData()
	{
		if (!PreCall())
		{
			return false;
		}

		SetupCommand(
			new KiiCmdLoadCharacterData(),
			State_CmdExecInit
		);
		return true;
	}
	
	public bool LoadWeaponData()
	{
		if (!PreCall())
		{
			return false;
		}

		SetupCommand(
			new KiiCmdLoadWeaponBallData(),
			State_CmdExecInit
		);
		return true;
	}	
	
	public bool LoadSkillItemData()
	{
		if (!PreCall())
		{
			return false;
		}

		SetupCommand(
			new KiiCmdLoadSkillItemData(),
			State_CmdExecInit
		);
		return true;
	}	
	
	public bool LoadStallStatusData()
	{
		if (!PreCall())
		{
			return false;
		}

		SetupCommand(
			new KiiCmdLoadStallStatusData(),
			State_CmdExecInit
		);
		return true;
	}
	
	public bool LoadStallCustomData()
	{
		if (!PreCall())
		{
			return false;
		}

		SetupCommand(
			new KiiCmdLoadStallCustomData(),
			State_CmdExecInit
		);
		return true;
	}
	
	public bool LoadStallWeaponData()
	{
		if (!PreCall())
		{
			return false;
		}

		SetupCommand(
			new KiiCmdLoadStallWeaponData(),
			State_CmdExecInit
		);
		return true;
	}
	
	public bool LoadQuestProgressData()
	{
		if (!PreCall())
		{
			return false;
		}

		SetupCommand(
			new KiiCmdLoadQuestProgressData(),
			State_CmdExecInit
		);
		return true;
	}
	
	/// <summary>
	/// Starts in State_ServiceStatus, so the service-status check must succeed before the
	/// present-box load is sent.
	/// </summary>
	public bool LoadPresentBoxData(bool isRecvPresent)
	{
		if (!PreCall())
		{
			return false;
		}

		SetupCommand(
			new KiiCmdLoadPresentBoxData(isRecvPresent),
			State_ServiceStatus
		);
		return true;
	}
	
	public bool LoadCollectionData()
	{
		if (!PreCall())
		{
			return false;
		}
	
		SetupCommand(
			new KiiCmdLoadCollectionData(),
			State_CmdExecInit
		);
		return true;
	}

	public bool ChangeCharacter(
		string selectCharacterID
		)
	{
		if (!PreCall())
		{
			return false;
		}

		SetupCommand(
			new KiiCmdChangeCharacter(selectCharacterID),
			State_CmdExecInit
		);
		return true;
	}

	public bool EquipSkillItem(
		string targetCharaID,
		string[] equipSkillItemIDs,
		int tableID
	)
	{
		if (!PreCall())
		{
			return false;
		}
		
		SetupCommand(
			new KiiCmdEquipSkillItem(
				targetCharaID,
				equipSkillItemIDs,
				tableID
			),
			State_CmdExecInit
		);
		
		return true;
	}

	public bool EquipWeaponBall(
		string targetCharaID,
		string[] equipWeaponBallIDs
	)
	{
		if (!PreCall())
		{
			return false;
		}
		
		SetupCommand(
			new KiiCmdEquipWeaponBall(
				targetCharaID,
			    equipWeaponBallIDs
			),
			State_CmdExecInit
		);
		
		return true;
	}
	
	public bool EnhanceSkillItem(
		string baseID,
		string subID
		)
	{
		if (!PreCall())
		{
			return false;
		}
		
		SetupCommand(
			new KiiCmdEnhanceSkillItem(
				baseID,
				subID
				),
			State_CmdExecInit
			);
		
		return true;
	}
	
	public bool SellSkillItem(
		string[] sellItems
		)
	{
		if (!PreCall())
		{
			return false;
		}
		
		SetupCommand(
			new KiiCmdSellSkillItem(
				sellItems
				),
			State_CmdExecInit
			);
		
		return true;
	}
	
	public bool EnhanceWeaponBall(
		string baseID,
		string subID
		)
	{
		if (!PreCall())
		{
			return false;
		}
		
		SetupCommand(
			new KiiCmdEnhanceWeaponBall(
				baseID,
				subID
				),
			State_CmdExecInit
			);
		
		return true;
	}
	
	public bool SellWeaponBall(
		string[] sellItems
		)
	{
		if (!PreCall())
		{
			return false;
		}
		
		SetupCommand(
			new KiiCmdSellWeaponBall(
				sellItems
				),
			State_CmdExecInit
			);
		
		return true;
	}
	
	public bool EnhanceStall()
	{
		if (!PreCall())
		{
			return false;
		}
		
		SetupCommand(
			new KiiCmdEnhanceStall(),
			State_CmdExecInit
			);
		
		return true;
	}
	
	public bool BuyStallType(
		int stallTypeId
		)
	{
		if (!PreCall())
		{
			return false;
		}
		
		SetupCommand(
			new KiiCmdBuyStallType(
				stallTypeId
				),
			State_CmdExecInit
			);
		
		return true;
	}
	
	
	public bool BuyStallPaint(
		int stallPaintId
		)
	{
		if (!PreCall())
		{
			return false;
		}
		
		SetupCommand(
			new KiiCmdBuyStallPaint(
				stallPaintId
				),
			State_CmdExecInit
			);
		
		return true;
	}
	
	
	public bool BuyStallWeapon(
		int stallWeaponID,
		int equipIndex
		)
	{
		if (!PreCall())
		{
			return false;
		}
		
		SetupCommand(
			new KiiCmdBuyStallWeapon(
				stallWeaponID,
				equipIndex
				),
			State_CmdExecInit
			);
		
		return true;
	}
	
	public bool EnhanceStallWeapon(
		int stallWeaponID
		)
	{
		if (!PreCall())
		{
			return false;
		}
		
		SetupCommand(
			new KiiCmdEnhanceStallWeapon(
				stallWeaponID
				),
			State_CmdExecInit
			);
		
		return true;
	}
	
	public bool ChangeStallCustomize(
		int stallTypeID,
		int stallPaintID,
		string stallWeaponF,
		string stallWeaponR
	)
	{
		if (!PreCall())
		{
			return false;
		}
		
		SetupCommand(
			new KiiCmdChangeStallCustomize(
				stallTypeID,
				stallPaintID,
				stallWeaponF,
				stallWeaponR
				),
			State_CmdExecInit
			);
		
		return true;
	}
	
	public bool AceptQuest(
		int questMstID,
		EBOOST_ITEM_TYPE[] useBoostItems
		)
	{
		if (!PreCall())
		{
			return false;
		}
		
		SetupCommand(
			new KiiCmdAceptQuest(
				questMstID,
				useBoostItems
			),
			State_CmdExecInit
		);
		
		return true;
	}
	
	public bool ClearQuest(
		int questMstID,
		ResultEntity resultEntity
		)
	{
		if (!PreCall())
		{
			return false;
		}
		
		SetupCommand(
			new KiiCmdClearQuest(
				questMstID,
				resultEntity
				),
			State_CmdExecInit
			);
		
		return true;
	}

	public bool BuyLotteryChara()
	{
		if (!PreCall())
		{
			return false;
		}
		
		SetupCommand(
			new KiiCmdBuyLotteryChara(
				1
				),
			State_CmdExecInit
			);
		
		return true;
	}
	
	public bool BuyLotterySkillItem(int lotteryID)
	{
		if (!PreCall())
		{
			return false;
		}
		
		SetupCommand(
			new KiiCmdBuyLotterySkillItem(
				lotteryID
			),
			State_CmdExecInit
			);
		
		return true;
	}
	
	public bool BuyPaidItem(int id)
	{
		if (!PreCall())
		{
			return false;
		}
		
		SetupCommand(
			new KiiCmdBuyPaidItem(
				id
			),
			State_CmdExecInit
			);
		
		return true;
	}
	
	public bool BuyBox(EBOX_TYPE eBoxType)
	{
		if (!PreCall())
		{
			return false;
		}
		
		SetupCommand(
			new KiiCmdBuyBox(
				eBoxType
			),
			State_CmdExecInit
			);
		
		return true;
	}
	
	public bool PurchaseInit()
	{
		if (!PreCall())
		{
			return false;
		}
		
		SetupCommand(
			new KiiCmdPurchaseInit(),
			State_CmdExecInit
			);
		
		return true;
	}

	public bool PurchaseGetProduct()
	{
		if (!PreCall())
		{
			return false;
		}
		
		SetupCommand(
			new KiiCmdPurchaseGetProductData(),
			State_CmdExecInit
			);
		
		return true;
	}
	
	public bool PurchasePaidPoint(string productID)
	{
		if (!PreCall())
		{
			return false;
		}
		
		SetupCommand(
			new KiiCmdPurchasePaidPoint(productID),
			State_CmdExecInit
			);
		
		return true;
	}

	public bool PurchasePaidPointRecovery()
	{
		if (!PreCall())
		{
			return false;
		}
		
		SetupCommand(
			new KiiCmdPurchasePaidPointRecovery(),
			State_CmdExecInit
			);
		
		return true;
	}
	
	public bool SetEventFlag(int[] ids)
	{
		if (!PreCall())
		{
			return false;
		}
		
		SetupCommand(
			new KiiCmdEventFlag(ids),
			State_CmdExecInit
			);
		
		return true;
	}
	
	public bool SetEventParam(int[] indexs, int[] vals)
	{
		if (!PreCall())
		{
			return false;
		}
		
		SetupCommand(
			new KiiCmdEventParam(indexs, vals),
			State_CmdExecInit
			);
		
		return true;
	}
	
	public bool SetEventEntity(EventEntity entity)
	{
		if (!PreCall())
		{
			return false;
		}
		
		SetupCommand(
			new KiiCmdEventEntity(entity),
			State_CmdExecInit
			);
		
		return true;
	}
	
	public bool SushiCollectionGet(int[] ids)
	{
		if (!PreCall())
		{
			return false;
		}
		
		SetupCommand(
			new KiiCmdSushiCollectionGet(ids),
			State_CmdExecInit
			);
		
		return true;
	}
	
	public bool SushiCollectionCheck(int[] ids)
	{
		if (!PreCall())
		{
			return false;
		}
		
		SetupCommand(
			new KiiCmdSushiCollectionCheck(ids),
			State_CmdExecInit
			);
		
		return true;
	}
	
	public bool EnemyCollectionGet(int[] ids)
	{
		if (!PreCall())
		{
			return false;
		}
		
		SetupCommand(
			new KiiCmdEnemyCollectionGet(ids),
			State_CmdExecInit
			);
		
		return true;
	}
	
	public bool EnemyCollectionCheck(int[] ids)
	{
		if (!PreCall())
		{
			return false;
		}
		
		SetupCommand(
			new KiiCmdEnemyCollectionCheck(ids),
			State_CmdExecInit
			);
		
		return true;
	}
	
	public bool SushiCollectionReward(int rewardIndex)
	{
		if (!PreCall())
		{
			return false;
		}
		
		SetupCommand(
			new KiiCmdSushiCollectionReward(rewardIndex),
			State_CmdExecInit
			);
		
		return true;
	}
	
	public bool EnemyCollectionReward(int rewardIndex)
	{
		if (!PreCall())
		{
			return false;
		}
		
		SetupCommand(
			new KiiCmdEnemyCollectionReward(rewardIndex),
			State_CmdExecInit
			);
		
		return true;
	}
	
	
	/// <summary>
	/// Unlike the other present commands, this one starts in State_CmdExecInit and skips the
	/// service-status check.
	/// </summary>
	public bool RecvAllPresent()
	{
		if (!PreCall())
		{
			return false;
		}
		
		SetupCommand(
			new KiiCmdRecvAllPresent(),
			State_CmdExecInit
			);
		
		return true;
	}
	
	/// <summary>
	/// Gated by the service-status check, like LoadPresentBoxData.
	/// </summary>
	public bool OpenPresent(string presentObjectID)
	{
		if (!PreCall())
		{
			return false;
		}
		
		SetupCommand(
			new KiiCmdOpenPresent(presentObjectID),
			State_ServiceStatus
			);
		
		return true;
	}
	
	/// <summary>
	/// Also starts in State_ServiceStatus, so a failed status check becomes the result and nothing
	/// is opened.
	/// </summary>
	public bool OpenAllPresentClient()
	{
		if (!PreCall())
		{
			return false;
		}
		
		SetupCommand(
			new KiiCmdOpenAllPresentClient(),
			State_ServiceStatus
			);
		
		return true;
	}
	
	public bool LoginBonus()
	{
		if (!PreCall())
		{
			return false;
		}
		
		SetupCommand(
			new KiiCmdLoginBonus(),
			State_CmdExecInit
			);
		
		return true;
	}
	
	
	public bool GetInformation()
	{
		if (!PreCall())
		{
			return false;
		}
		
		SetupCommand(
			new KiiCmdGetInformation(),
			State_CmdExecInit
			);
		
		return true;
	}
}
