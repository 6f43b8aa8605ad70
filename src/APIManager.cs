/*
 * Runs server requests one at a time through a single KiiClient, driven by a small state machine
 * that Update pumps every frame. Each public request method claims the request slot through
 * PreCall, has KiiClient prepare the call, then dispatches SIGNAL_CALL_API so State_None moves to
 * State_Call. State_Call shows the connecting UI, blocks input, starts the call and polls each
 * frame until a result appears. The result code chooses what comes next: State_None directly, or a
 * system dialog whose OK button retries, reports, reopens, opens the store or resets the game. On
 * SIGNAL_ENTER, State_None hands the stored result to the stored callback and clears both. The
 * instance is a scene-surviving singleton, and Init creates the Kii initializer as its child.
 */
using KiiCorp.Cloud.Storage;
using KiiCorp.Cloud.Unity;

using UnityEngine;


public class APIManager : MonoBehaviour
{
	/// <summary>
	/// Negative values keep these apart from the positive signals this class raises itself; every
	/// state handles SIGNAL_ENTER, and Update sends SIGNAL_UPDATE once per frame.
	/// </summary>
	const int	SIGNAL_ENTER		= -3;
	const int	SIGNAL_UPDATE		= -4;

	/// <summary>
	/// SIGNAL_CALL_API is raised by the request methods once KiiClient has accepted a request, and
	/// SIGNAL_DIALOG_OK is raised by CB_Dialog when the system dialog's button is pressed.
	/// </summary>
	const int	SIGNAL_CALL_API		= 1;
	const int	SIGNAL_DIALOG_OK	= 2;

	/// <summary>
	/// The three Kii settings are written onto the initializer prefab only while Init clones it.
	/// </summary>
	[SerializeField]
	string						KII_CLOUD_APP_ID 	= string.Empty;
	[SerializeField]
	string						KII_CLOUD_APP_KEY	= string.Empty;

	[SerializeField]
	string						KII_CLOUD_SERVER_URL= string.Empty;

	/// <summary>
	/// A prefab reference, not a live object: Init sets the credentials on it, clones it, then
	/// blanks them again on the prefab.
	/// </summary>
	[SerializeField]
	KiiInitializeBehaviour		m_InitializerPrefab	= null;

	/// <summary>
	/// Set by the first Awake; GetInstance returns null until then.
	/// </summary>
	static APIManager			m_Instance			= null;

	/// <summary>
	/// Only Init sets this, and nothing here clears it.
	/// </summary>
	bool						m_IsInit			= false;

	FSM							m_Fsm				= new FSM();

	/// <summary>
	/// Shared by every request: the request methods prepare a call on it, and State_Call later
	/// starts it with CallExec, polls it and ends it with CallTerm.
	/// </summary>
	KiiClient					m_KiiClient			= new KiiClient();

	/// <summary>
	/// A non-null m_ResultCallback marks a request as in flight; PreCall sets it, and State_None
	/// clears it on delivery, as does State_ErrorTitle.
	/// </summary>
	APIResultCallback			m_ResultCallback	= null;
	/// <summary>
	/// Holds the finished result for the dialog text and for delivery; the retry states null it
	/// before running the request again.
	/// </summary>
	APIResult					m_Result			= null;

	public static APIManager GetInstance()
	{
		return m_Instance;
	}

	/// <summary>
	/// The clone is parented to this object, so it survives scene loads along with the manager. A
	/// second call creates a second child, and IsInit only reports that Init has run at least once.
	/// </summary>
	public void Init()
	{
		m_InitializerPrefab.AppID		= KII_CLOUD_APP_ID;
		m_InitializerPrefab.AppKey		= KII_CLOUD_APP_KEY;
		m_InitializerPrefab.ServerUrl	= KII_CLOUD_SERVER_URL;

		KiiInitializeBehaviour init = Instantiate(m_InitializerPrefab) as KiiInitializeBehaviour;
		init.name				= m_InitializerPrefab.name;
		init.transform.parent	= transform;

		m_InitializerPrefab.AppID		= string.Empty;
		m_InitializerPrefab.AppKey		= string.Empty;
		m_InitializerPrefab.ServerUrl	= string.Empty;

		m_IsInit	= true;
	}

	public bool IsInit()
	{
		return m_IsInit;
	}

	/// <summary>
	/// true disables and false re-enables input on both the normal and overlay UI cameras under the
	/// eAPI_MANAGER request type. Does nothing if no UICameraObtavex instance exists.
	/// </summary>
	public void UIBlock( bool block )
	{
		UICameraObtavex uc = MonoBehaviourSingleton<UICameraObtavex>.Instance;
		if( uc != null )
		{
			uc.DisableInput( UICameraObtavex.ECAMERA_TYPE.eNORMAL,  UICameraObtavex.EREQUEST_TYPE.eAPI_MANAGER, block );
			uc.DisableInput( UICameraObtavex.ECAMERA_TYPE.eOVERLAY, UICameraObtavex.EREQUEST_TYPE.eAPI_MANAGER, block );
		}
	}

	/// <summary>
	/// The first instance becomes the singleton, starts idle in State_None and is kept across scene
	/// loads. Any later copy, such as one in a newly loaded scene, destroys its own GameObject.
	/// </summary>
	void Awake()
	{
		if( m_Instance == null )
		{
			m_Instance = this;
			m_Fsm.ChangeState( State_None );

			DontDestroyOnLoad( gameObject );
		}
		else if( m_Instance != this )
		{
			Destroy( gameObject );
		}
	}
	/// <summary>
	/// State_Call relies on this per-frame signal to advance and poll the client.
	/// </summary>
	void Update()
	{
		m_Fsm.Dispatch( SIGNAL_UPDATE );
	}

	/// <summary>
	/// Idle state, and the only one in which PreCall accepts a request.
	/// </summary>
	void State_None( int sig )
	{
		switch( sig )
		{
		case SIGNAL_ENTER:
			// With no pending callback, as after Awake or a return to title, entering does
			// nothing.
			if( m_ResultCallback != null )
			{
				// The callback and result are moved to locals and the fields cleared before the
				// call. If the callback starts another request, PreCall then finds no pending
				// callback, and the new callback is not wiped afterwards.
				APIResultCallback	resultCallback	= m_ResultCallback;
				APIResult			result			= m_Result;

				m_ResultCallback	= null;
				m_Result			= null;

				resultCallback( result );
			}
			break;

		// SIGNAL_CALL_API is acted on only here; every other state ignores it.
		case SIGNAL_CALL_API:
			m_Fsm.ChangeState( State_Call );
			break;
		}
	}

	/// <summary>
	/// Busy state for a running request. The retry states return here, so CallExec runs again
	/// without the caller having to call the request method again.
	/// </summary>
	void State_Call( int sig )
	{
		switch( sig )
		{
		case SIGNAL_ENTER:
			MonoBehaviourSingleton<UIManager>.Instance.OpenUIConnecting();
			UIBlock( true );

			m_KiiClient.CallExec();
			break;

		case SIGNAL_UPDATE:
			// Advances the client; a null result means the call is still in progress.
			m_KiiClient.Update();

			APIResult result = m_KiiClient.GetResult();
			if( result != null )
			{
				// The connecting UI and input block are undone before routing, so every outcome
				// below, including those that open a dialog, starts with input unblocked.
				MonoBehaviourSingleton<UIManager>.Instance.CloseUIConnecting();
				UIBlock( false );

				// The client's copy is cleared so the next poll cannot pick up the same result
				// again.
				m_KiiClient.ClearResult();
				m_Result = result;

				if( KiiUtil.IsServerCodeSuccess( result.m_eApiResult ) )
				{
					m_KiiClient.CallTerm();
					result.m_eClientResult = EAPI_CL_RESULT.eOK;

					m_Fsm.ChangeState( State_None );
				}
				else if( KiiUtil.IsServerCodeUnavailable( result.m_eApiResult ) )
				{
					m_Fsm.ChangeState( State_Maintenance );
				}
				else if( result.m_eApiResult == EAPI_RESULT.eERR_SERVICE_UNAVAILABLE_NOT_NOTIFY )
				{
					m_Fsm.ChangeState( State_MaintenanceInitSeq );
				}
				else if( KiiUtil.IsServerCodeInvalidVersion( result.m_eApiResult ) )
				{
					m_Fsm.ChangeState( State_InvalidVersion );
				}
				else if( result.m_eApiResult == EAPI_RESULT.eERR_INVALID_PURCHASE )
				{
					m_KiiClient.CallTerm();
					result.m_eClientResult = EAPI_CL_RESULT.eREOPEN;

					m_Fsm.ChangeState( State_None );
				}
				else if( result.m_eApiResult == EAPI_RESULT.eERR_NETWORK )
				{
					m_Fsm.ChangeState( State_ErrorRetry );
				}
				else if( result.m_eApiResult == EAPI_RESULT.eERR_PRESENT_TIMEOVER )
				{
					m_Fsm.ChangeState( State_NotifyDialogReOpen );
				}
				else
				{
					m_KiiClient.CallTerm();
					result.m_eClientResult = EAPI_CL_RESULT.eRETURN_TITLE;

					m_Fsm.ChangeState( State_ErrorTitle );
				}
			}
			break;
		}
	}

	/// <summary>
	/// Dialog text comes from m_Result's code, so m_Result must be set when this state is entered.
	/// OK discards the result and runs the request again in State_Call.
	/// </summary>
	void State_Maintenance( int sig )
	{
		switch( sig )
		{
		case SIGNAL_ENTER:
			UISystemDialog d = MonoBehaviourSingleton<UIManager>.Instance.GetSystemDialog();
			d.ShowButton1( string.Empty, APIResultText.Get( m_Result.m_eApiResult ), GameText.EasyGetText( EGAMETEXT.YES ), CB_Dialog );
			break;

		case SIGNAL_DIALOG_OK:
			m_Result = null;
			m_Fsm.ChangeState( State_Call );
			break;
		}
	}

	/// <summary>
	/// After OK the call is ended and reported as eOK, even though the server answered unavailable.
	/// </summary>
	void State_MaintenanceInitSeq( int sig )
	{
		switch( sig )
		{
		case SIGNAL_ENTER:
			UISystemDialog d = MonoBehaviourSingleton<UIManager>.Instance.GetSystemDialog();
			d.ShowButton1( string.Empty, APIResultText.Get( m_Result.m_eApiResult ), GameText.EasyGetText( EGAMETEXT.YES ), CB_Dialog );
			break;

		case SIGNAL_DIALOG_OK:
			m_KiiClient.CallTerm();
			m_Result.m_eClientResult = EAPI_CL_RESULT.eOK;

			m_Fsm.ChangeState( State_None );
			break;
		}
	}

	/// <summary>
	/// OK opens the store page and changes to this same state, so no path here leads back to
	/// State_None. m_ResultCallback stays set, and PreCall rejects every later request.
	/// </summary>
	void State_InvalidVersion( int sig )
	{
		switch( sig )
		{
		case SIGNAL_ENTER:
			UISystemDialog d = MonoBehaviourSingleton<UIManager>.Instance.GetSystemDialog();
			d.ShowButton1( string.Empty, APIResultText.Get( m_Result.m_eApiResult ), GameText.EasyGetText( EGAMETEXT.YES ), CB_Dialog );
			break;

		case SIGNAL_DIALOG_OK:
			Application.OpenURL ( AppDefine.WWW_APP_STORE );
			m_Fsm.ChangeState( State_InvalidVersion );
			break;
		}
	}

	/// <summary>
	/// Same flow as State_Maintenance: show the error, then on OK drop the result and repeat the
	/// call.
	/// </summary>
	void State_ErrorRetry( int sig )
	{
		switch( sig )
		{
		case SIGNAL_ENTER:
			UISystemDialog d = MonoBehaviourSingleton<UIManager>.Instance.GetSystemDialog();
			d.ShowButton1( string.Empty, APIResultText.Get( m_Result.m_eApiResult ), GameText.EasyGetText( EGAMETEXT.YES ), CB_Dialog );
			break;

		case SIGNAL_DIALOG_OK:
			m_Result = null;
			m_Fsm.ChangeState( State_Call );
			break;
		}
	}

	/// <summary>
	/// On OK both fields are cleared so entering State_None delivers nothing. The state change
	/// comes before SceneManager.ResetGame, so the manager is already idle when the reset runs.
	/// </summary>
	void State_ErrorTitle( int sig )
	{
		switch( sig )
		{
		case SIGNAL_ENTER:
			UISystemDialog d = MonoBehaviourSingleton<UIManager>.Instance.GetSystemDialog();
			d.ShowButton1( string.Empty, APIResultText.Get( m_Result.m_eApiResult ), GameText.EasyGetText( EGAMETEXT.YES ), CB_Dialog );
			break;

		case SIGNAL_DIALOG_OK:
			m_Result			= null;
			m_ResultCallback	= null;

			m_Fsm.ChangeState( State_None );
			SceneManager.ResetGame();
			break;
		}
	}

	/// <summary>
	/// Shows the time-over message; on OK the call is ended and the result is delivered as eREOPEN.
	/// </summary>
	void State_NotifyDialogReOpen( int sig )
	{
		switch( sig )
		{
		case SIGNAL_ENTER:
			UISystemDialog d = MonoBehaviourSingleton<UIManager>.Instance.GetSystemDialog();
			d.ShowButton1( string.Empty, APIResultText.Get( m_Result.m_eApiResult ), GameText.EasyGetText( EGAMETEXT.YES ), CB_Dialog );
			break;

		case SIGNAL_DIALOG_OK:
			m_KiiClient.CallTerm();
			m_Result.m_eClientResult = EAPI_CL_RESULT.eREOPEN;

			m_Fsm.ChangeState( State_None );
			break;
		}
	}

	/// <summary>
	/// Claims the request slot only when no callback is pending and the machine is idle. The new
	/// delegate compares equal to CurrentState because delegate equality checks target and method,
	/// not reference. A null resultCallback is accepted, but it leaves the slot free, so nothing is
	/// delivered later.
	/// </summary>
	bool PreCall( APIResultCallback resultCallback )
	{
		if( m_ResultCallback == null && m_Fsm.CurrentState == new FSM.StateFunction( State_None ) )
		{
			m_ResultCallback = resultCallback;

			return true;
		}

		return false;
	}

	/// <summary>
	/// The bool from the dialog is ignored, so any button press counts as OK for the current state.
	/// </summary>
	void CB_Dialog( bool ret )
	{
		m_Fsm.Dispatch( SIGNAL_DIALOG_OK );
	}

	/// <summary>
	/// Every public request method follows this shape. It returns false when PreCall or KiiClient
	/// refuses, and true once SIGNAL_CALL_API has been dispatched. The result then arrives later
	/// through resultCallback.
	/// </summary>
	public bool CreateUser( APIResultCallback resultCallback, string kiiLoginName, string kiiPassword, string kiiDisplayName )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.CreateUser( kiiLoginName, kiiPassword, kiiDisplayName ) == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}

	/// <summary>
	/// Login credentials are passed straight to KiiClient; the server's answer arrives later
	/// through the callback.
	/// </summary>
	public bool Login( APIResultCallback resultCallback, string kiiLoginName, string kiiPassword )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.Login( kiiLoginName, kiiPassword ) == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}

	public bool GetAppUserID( APIResultCallback resultCallback )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.GetAppUserID() == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}

	public bool CreateAppUser( APIResultCallback resultCallback )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.CreateAppUser() == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}

	public bool InitPlatform( APIResultCallback resultCallback )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.InitPlatform() == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}

	public bool UpdateUserPublic( APIResultCallback resultCallback )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.UpdateUserPublic() == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}

	public bool GetAppUser( APIResultCallback resultCallback )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.GetAppUser() == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}

	public bool ChangeUserName( APIResultCallback resultCallback, string userName )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.ChangeUserName( userName ) == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}

	/// <summary>
	/// isNotNotify, false by default, is forwarded unchanged to KiiClient.ServiceStatus.
	/// </summary>
	public bool ServiceStatus( APIResultCallback resultCallback, bool isNotNotify = false )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.ServiceStatus( isNotNotify ) == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}

	public bool FlushOperation( APIResultCallback resultCallback )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.FlushOperation() == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}

	public bool LoadUserBasicData( APIResultCallback resultCallback )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.LoadUserBasicData() == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}
	
	public bool LoadCharacterData( APIResultCallback resultCallback )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.LoadCharacterData() == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}

	public bool LoadWeaponData( APIResultCallback resultCallback )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.LoadWeaponData() == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}

	public bool LoadSkillItemData( APIResultCallback resultCallback )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.LoadSkillItemData() == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}

	public bool LoadStallStatusData( APIResultCallback resultCallback )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.LoadStallStatusData() == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}

	public bool LoadStallCustomData( APIResultCallback resultCallback )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.LoadStallCustomData() == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}

	public bool LoadStallWeaponData( APIResultCallback resultCallback )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.LoadStallWeaponData() == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}

	public bool LoadQuestProgressData( APIResultCallback resultCallback )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.LoadQuestProgressData() == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}

	/// <summary>
	/// isRecvPresent defaults to true and is forwarded unchanged to KiiClient.LoadPresentBoxData.
	/// </summary>
	public bool LoadPresentBoxData( APIResultCallback resultCallback, bool isRecvPresent = true )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.LoadPresentBoxData( isRecvPresent ) == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}

	public bool LoadCollectionData( APIResultCallback resultCallback )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.LoadCollectionData() == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}

	public bool ChangeCharacter( APIResultCallback resultCallback, string selectCharacterID )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.ChangeCharacter( selectCharacterID ) == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}

	/// <summary>
	/// The target character, the skill item IDs and tableID are all passed unchanged to
	/// KiiClient.EquipSkillItem.
	/// </summary>
	public bool EquipSkillItem( APIResultCallback resultCallback, string targetCharaID, string[] equipSkillItemIDs, int tableID )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.EquipSkillItem(targetCharaID, equipSkillItemIDs, tableID) == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}

	public bool EquipWeaponBall( APIResultCallback resultCallback, string targetCharaID, string[] equipWeaponBallIDs )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.EquipWeaponBall(targetCharaID, equipWeaponBallIDs) == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}

	public bool EnhanceSkillItem( APIResultCallback resultCallback, string baseID, string subID )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.EnhanceSkillItem(baseID, subID) == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}

	public bool SellSkillItem( APIResultCallback resultCallback, string[] sellItemIDs )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.SellSkillItem(sellItemIDs) == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}

	public bool EnhanceWeaponBall( APIResultCallback resultCallback, string baseID, string subID )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.EnhanceWeaponBall(baseID, subID) == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}

	public bool SellWeaponBall( APIResultCallback resultCallback, string[] sellItemIDs )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.SellWeaponBall(sellItemIDs) == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}

	public bool EnhanceStall( APIResultCallback resultCallback )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.EnhanceStall() == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}

	public bool BuyStallType( APIResultCallback resultCallback, int stallTypeId )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.BuyStallType(stallTypeId) == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}

	public bool BuyStallPaint( APIResultCallback resultCallback, int stallPaintId )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.BuyStallPaint(stallPaintId) == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}

	public bool BuyStallWeapon( APIResultCallback resultCallback, int stallWeaponID, int equipIndex )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.BuyStallWeapon(stallWeaponID, equipIndex) == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}

	public bool EnhanceStallWeapon( APIResultCallback resultCallback, int stallWeaponID )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.EnhanceStallWeapon(stallWeaponID) == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}

	public bool ChangeStallCustomize( APIResultCallback resultCallback, int stallTypeID, int stallPaintID, string stallWeaponF, string stallWeaponR )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.ChangeStallCustomize(stallTypeID, stallPaintID, stallWeaponF, stallWeaponR) == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}

	public bool AceptQuest( APIResultCallback resultCallback, int questMstID, EBOOST_ITEM_TYPE[] useBoostItems )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.AceptQuest(questMstID, useBoostItems) == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}

	/// <summary>
	/// resultEntity is handed to KiiClient.ClearQuest together with the quest master ID.
	/// </summary>
	public bool ClearQuest( APIResultCallback resultCallback, int questMstID, ResultEntity resultEntity )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.ClearQuest(questMstID, resultEntity) == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}

	public bool BuyLotteryChara( APIResultCallback resultCallback )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.BuyLotteryChara() == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}

	public bool BuyLotterySkillItem( APIResultCallback resultCallback, int lotteryID )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.BuyLotterySkillItem(lotteryID) == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}

	public bool BuyPaidItem( APIResultCallback resultCallback, int id )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.BuyPaidItem(id) == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}

	public bool BuyBox( APIResultCallback resultCallback, EBOX_TYPE eBoxType )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.BuyBox(eBoxType) == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}

	public bool PurchaseInit( APIResultCallback resultCallback )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.PurchaseInit() == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}

	public bool PurchaseGetProduct( APIResultCallback resultCallback )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.PurchaseGetProduct() == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}

	/// <summary>
	/// productID is forwarded to KiiClient.PurchasePaidPoint.
	/// </summary>
	public bool PurchasePaidPoint( APIResultCallback resultCallback, string productID )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.PurchasePaidPoint(productID) == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}

	public bool PurchasePaidPointRecovery( APIResultCallback resultCallback )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.PurchasePaidPointRecovery() == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}

	public bool SetEventFlag( APIResultCallback resultCallback, int[] ids )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.SetEventFlag(ids) == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}

	/// <summary>
	/// Both arrays are passed as given to KiiClient.SetEventParam.
	/// </summary>
	public bool SetEventParam( APIResultCallback resultCallback, int[] indexs, int[] vals )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}
		
		if( m_KiiClient.SetEventParam(indexs, vals) == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );
		
		return true;
	}

	public bool SetEventEntity( APIResultCallback resultCallback, EventEntity entity )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.SetEventEntity(entity) == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );
		
		return true;
	}

	public bool SushiCollectionGet( APIResultCallback resultCallback, int[] ids )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.SushiCollectionGet(ids) == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );
		
		return true;
	}

	public bool SushiCollectionCheck( APIResultCallback resultCallback, int[] ids )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.SushiCollectionCheck(ids) == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );
		
		return true;
	}

	public bool EnemyCollectionGet( APIResultCallback resultCallback, int[] ids )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.EnemyCollectionGet(ids) == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );
		
		return true;
	}

	public bool EnemyCollectionCheck( APIResultCallback resultCallback, int[] ids )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.EnemyCollectionCheck(ids) == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );
		
		return true;
	}
	

	public bool SushiCollectionReward( APIResultCallback resultCallback, int rewardIndex )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.SushiCollectionReward(rewardIndex) == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );
		
		return true;
	}

	public bool EnemyCollectionReward( APIResultCallback resultCallback, int rewardIndex )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.EnemyCollectionReward(rewardIndex) == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );
		
		return true;
	}

	public bool RecvAllPresent( APIResultCallback resultCallback )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.RecvAllPresent() == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}

	public bool OpenPresent( APIResultCallback resultCallback, string presentObjectID )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.OpenPresent( presentObjectID ) == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}

	public bool OpenAllPresentClient( APIResultCallback resultCallback )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.OpenAllPresentClient() == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}

	public bool LoginBonus( APIResultCallback resultCallback )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.LoginBonus() == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}

	/// <summary>
	/// The last request method; it follows the same PreCall, prepare, dispatch sequence as the
	/// others.
	/// </summary>
	public bool GetInformation( APIResultCallback resultCallback )
	{
		if( PreCall( resultCallback ) == false )
		{
			return false;
		}

		if( m_KiiClient.GetInformation() == false )
		{
			return false;
		}

		m_Fsm.Dispatch( SIGNAL_CALL_API );

		return true;
	}
}
