/*
 * Walks a server refresh list one entry at a time and brings local game data in line with it,
 * between the steps of a server-code command. InitRefreshList stores the list and the state to
 * enter afterwards. StateTran_RefreshList finds the next entry whose bucket has a handler: SET_DIC
 * for non-delete entries and DEL_DIC for deletes. It then enters State_RefreshSet or
 * State_RefreshDel. Set handlers create a KiiObjectSync that fetches the object asynchronously,
 * while delete handlers remove the item from GameParam. When the list runs out, the fields are
 * cleared and the stored post state is entered.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class KiiCmdServerCode : KiiCmdBase
{
	/// <summary>
	/// Handlers take the command instance because they are static and must store the sync object in
	/// its private field.
	/// </summary>
	private delegate void	UpdateGameParamFunc( KiiCmdServerCode opExec, KiiOpRefreshInfo info );
	/// <summary>
	/// Keys are bucket names. Add throws on a duplicate, so each bucket appears at most once per
	/// table, and a bucket missing from a table is logged and skipped.
	/// </summary>
	private static readonly Dictionary< string, UpdateGameParamFunc >	SET_DIC		= new Dictionary<string, UpdateGameParamFunc >();
	private static readonly Dictionary< string, UpdateGameParamFunc >	DEL_DIC		= new Dictionary<string, UpdateGameParamFunc>();
	
	static KiiCmdServerCode()
	{
		SET_DIC.Add( KiiDefine.BN_US_USER_BASIC, UGP_SetUserBasic );
		SET_DIC.Add( KiiDefine.BN_US_CHARACTER, UGP_SetCharacter );
		SET_DIC.Add( KiiDefine.BN_US_WEAPON_BALL, UGP_SetWeaponBall );
		SET_DIC.Add( KiiDefine.BN_US_SKILL_ITEM, UGP_SetSkillItem );
		SET_DIC.Add( KiiDefine.BN_US_STALL_STATUS, UGP_SetStallStatus );
		SET_DIC.Add( KiiDefine.BN_US_STALL_CUSTOM, UGP_SetStallCustom );
		SET_DIC.Add( KiiDefine.BN_US_STALL_WEAPON, UGP_SetStallWeapon );
		SET_DIC.Add( KiiDefine.BN_US_QUEST_PROGRESS, UGP_SetQuestProgress );
		SET_DIC.Add( KiiDefine.BN_US_COLLECTION_SUSHI, UGP_SetCollectionSushi );
		SET_DIC.Add( KiiDefine.BN_US_COLLECTION_ENEMY, UGP_SetCollectionEnemy );
		SET_DIC.Add( KiiDefine.BN_US_EVENT_INFO, UGP_SetTutorial );
		SET_DIC.Add( KiiDefine.BN_US_USER_PRESENTBOX_TBL, UGP_SetPresentBox );

		// Only these five buckets accept deletes, so a delete entry for the user basic table, for
		// instance, is logged and skipped.
		DEL_DIC.Add( KiiDefine.BN_US_CHARACTER, UGP_DelCharacter );
		DEL_DIC.Add( KiiDefine.BN_US_WEAPON_BALL, UGP_DelWeaponBall );
		DEL_DIC.Add( KiiDefine.BN_US_SKILL_ITEM, UGP_DelSkillItem );
		DEL_DIC.Add( KiiDefine.BN_US_STALL_WEAPON, UGP_DelStallWeapon );
		DEL_DIC.Add( KiiDefine.BN_US_USER_PRESENTBOX_TBL, UGP_DelPresentBox );
	}

	/// <summary>
	/// Cursor state shared by the refresh states: the list, the current index, the state to enter
	/// when done, the chosen handler and the sync object it created.
	/// </summary>
	private KiiOpRefreshInfo[]	m_RefreshList								= null;
	private int					m_RefreshIndex								= 0;
	private FSM.StateFunction	m_PostRefreshListState						= null;
	private UpdateGameParamFunc	m_UpdateGameParamFunc						= null;
	private KiiObjectSync		m_ObjectSync								= null;

	private EAPI_RESULT			m_eResult									= EAPI_RESULT.eSUCCESS_RANGE_MIN;
	
	protected KiiCmdServerCode ()
	{	
	}

	/// <summary>
	/// Resets all cursor state, so each call starts again at index 0. A null list is allowed and
	/// leads straight to postState.
	/// </summary>
	protected void InitRefreshList( KiiOpRefreshInfo[] refreshList, FSM.StateFunction postState )
	{
		m_RefreshList = refreshList;
		m_RefreshIndex = 0;
		m_PostRefreshListState = postState;
		m_UpdateGameParamFunc = null;
		m_ObjectSync = null;
		m_eResult = EAPI_RESULT.eSUCCESS_RANGE_MIN;
	}

	protected void StateTran_RefreshList()
	{
		if (m_RefreshList != null)
		{
			// Resumes from m_RefreshIndex, which both refresh states advance before calling back
			// here. For the list [character set, null, unknown bucket, weapon ball delete], it
			// stops at 0, passes over 1 and logs 2, stops at 3, and then enters the post state.
			for ( ; m_RefreshIndex < m_RefreshList.Length; ++m_RefreshIndex)
			{
				KiiOpRefreshInfo info = m_RefreshList[m_RefreshIndex];
				if (info == null) { continue; }

				if (info.opType != EKIIOP_TYPE.eDELETE)
				{
					// TryGetValue writes the handler straight into the field the entered state
					// calls, and leaves null there on a miss.
					if ( SET_DIC.TryGetValue( info.bucket, out m_UpdateGameParamFunc ) )
					{
						m_Fsm.ChangeState( State_RefreshSet );
						return;
					}
				}
				else
				{
					if ( DEL_DIC.TryGetValue( info.bucket, out m_UpdateGameParamFunc ) )
					{
						m_Fsm.ChangeState( State_RefreshDel );
						return;
					}
				}

				LogError("StateTran_RefreshList : UpdateFunc NotFound OpType[{0}] Bucket[{1}]", info.opType, info.bucket);
			}
		}

		// The post state is read before the fields are cleared, because clearing wipes
		// m_PostRefreshListState.
		FSM.StateFunction postState = m_PostRefreshListState;

		m_RefreshList = null;
		m_RefreshIndex = 0;
		m_PostRefreshListState = null;
		m_UpdateGameParamFunc = null;
		m_ObjectSync = null;

		m_Fsm.ChangeState( postState );
	}

	//----------------------------------------------------------
	//----------------------------------------------------------
	//----------------------------------------------------------

	protected virtual void State_RefreshSet( int sig )
	{
		switch (sig)
		{
		case FSM.SIGNAL_INIT:
			m_eResult = EAPI_RESULT.eSUCCESS_RANGE_MIN;
			// Every set handler assigns m_ObjectSync, and Sync then reports back through
			// CB_Refresh.
			m_UpdateGameParamFunc(this, m_RefreshList[m_RefreshIndex]);
			m_ObjectSync.Sync(CB_Refresh);
			break;
			
		case FSM.SIGNAL_EXIT:
			m_ObjectSync = null;
			m_eResult = EAPI_RESULT.eSUCCESS_RANGE_MIN;
			break;
			
		// A failed sync ends the whole command with the sync's code, and the remaining entries are
		// not applied.
		case KiiCmdBase.SIGNAL_API_FAIL:
			FinishCommand(KiiCmdBase.CreateResult(m_eResult));
			break;
			
		case KiiCmdBase.SIGNAL_API_SUCCESS:
			// Move past the synced entry before resuming the scan.
			m_RefreshIndex++;
			StateTran_RefreshList();
			break;
		}
	}

	protected virtual void State_RefreshDel( int sig )
	{
		switch ( sig )
		{
		case FSM.SIGNAL_UPDATE:
			// The local removal runs on the first update signal in this state, and the scan moves
			// on within the same dispatch.
			m_UpdateGameParamFunc( this, m_RefreshList[m_RefreshIndex] );
			m_RefreshIndex++;
			StateTran_RefreshList();
			break;
		}
	}
	
	private void CB_Refresh( EAPI_RESULT result )
	{
		// Kept so State_RefreshSet can finish with this code on failure.
		m_eResult = result;
		
		if ( KiiUtil.IsServerCodeSuccess(result) )
		{
			m_Fsm.Dispatch( KiiCmdBase.SIGNAL_API_SUCCESS );
		}
		else
		{
			m_Fsm.Dispatch( KiiCmdBase.SIGNAL_API_FAIL );
		}
	}

	//----------------------------------------------------------
	//----------------------------------------------------------
	//----------------------------------------------------------

	private static void UGP_SetUserBasic( KiiCmdServerCode opExec, KiiOpRefreshInfo info )
	{
		opExec.m_ObjectSync = new KiiObjectSyncUserBasic();
	}

	/// <summary>
	/// Single-object tables construct their sync without an id, while per-item tables pass the
	/// entry's objId.
	/// </summary>
	private static void UGP_SetCharacter( KiiCmdServerCode opExec, KiiOpRefreshInfo info )
	{
		opExec.m_ObjectSync = new KiiObjectSyncCharacter(info.objId);
	}
	
	private static void UGP_SetWeaponBall( KiiCmdServerCode opExec, KiiOpRefreshInfo info )
	{
		opExec.m_ObjectSync = new KiiObjectSyncWeaponBall(info.objId);
	}
	
	private static void UGP_SetSkillItem( KiiCmdServerCode opExec, KiiOpRefreshInfo info )
	{
		opExec.m_ObjectSync = new KiiObjectSyncSkillItem(info.objId);
	}
	
	private static void UGP_SetStallStatus( KiiCmdServerCode opExec, KiiOpRefreshInfo info )
	{
		opExec.m_ObjectSync = new KiiObjectSyncStallStatus();
	}

	private static void UGP_SetStallCustom( KiiCmdServerCode opExec, KiiOpRefreshInfo info )
	{
		opExec.m_ObjectSync = new KiiObjectSyncStallCustom();
	}

	private static void UGP_SetStallWeapon( KiiCmdServerCode opExec, KiiOpRefreshInfo info )
	{
		opExec.m_ObjectSync = new KiiObjectSyncStallWeapon(info.objId);
	}

	private static void UGP_SetQuestProgress( KiiCmdServerCode opExec, KiiOpRefreshInfo info )
	{
		opExec.m_ObjectSync = new KiiObjectSyncQuestProgress();
	}

	private static void UGP_SetCollectionSushi( KiiCmdServerCode opExec, KiiOpRefreshInfo info )
	{
		opExec.m_ObjectSync = new KiiObjectSyncCollectionSushi();
	}

	private static void UGP_SetCollectionEnemy( KiiCmdServerCode opExec, KiiOpRefreshInfo info )
	{
		opExec.m_ObjectSync = new KiiObjectSyncCollectionEnemy();
	}

	private static void UGP_SetTutorial( KiiCmdServerCode opExec, KiiOpRefreshInfo info )
	{
		opExec.m_ObjectSync = new KiiObjectSyncEventInfo();
	}

	private static void UGP_SetPresentBox( KiiCmdServerCode opExec, KiiOpRefreshInfo info )
	{
		opExec.m_ObjectSync = new KiiObjectSyncPresentBox(info.objId);
	}

	//----------------------------------------------------------
	//----------------------------------------------------------
	//----------------------------------------------------------

	private static void UGP_DelCharacter( KiiCmdServerCode opExec, KiiOpRefreshInfo info )
	{
		// Removes the item only locally; nothing is sent to the server here.
		GameParam.RemoveCharacter( info.objId );
	}

	private static void UGP_DelWeaponBall( KiiCmdServerCode opExec, KiiOpRefreshInfo info )
	{
		GameParam.RemoveWeaponBall( info.objId );
	}

	private static void UGP_DelSkillItem( KiiCmdServerCode opExec, KiiOpRefreshInfo info )
	{
		GameParam.RemoveSkillItem( info.objId );
	}

	private static void UGP_DelStallWeapon( KiiCmdServerCode opExec, KiiOpRefreshInfo info )
	{
		GameParam.RemoveStallWeapon( info.objId );
	}

	private static void UGP_DelPresentBox( KiiCmdServerCode opExec, KiiOpRefreshInfo info )
	{
		GameParam.RemovePesentBox( info.objId );
	}
}
