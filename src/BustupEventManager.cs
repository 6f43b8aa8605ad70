/*
 * Runs scripted bustup conversation events as a per-frame state machine on one persistent
 * instance, while the static Easy wrappers forward to that instance and return fixed defaults when
 * it is absent. PlayEvent loads an event's command list and enters play, and Update then runs
 * those commands one per frame, holding on timers, taps or auto-mode completion. When the commands
 * run out, EndEvent records the event's flag, parameter changes and stall unlock. It then chains
 * into a follow-up event, keeps the records locally in action mode, or sends them through
 * APIManager and waits for the callback. The end-wait and skip-out-wait states let the window
 * finish closing before Reset or the chained event starts.
 */
using System.Collections.Generic;
using UnityEngine;

public class BustupEventManager : MonoBehaviour
{
	/// <summary>
	/// eMIN and eNONE share the value 0, so the checks against 0 in PlayEvent and ForceReset, and
	/// Reset's assignment of eMIN, all mean the idle state.
	/// </summary>
	private enum ESTATE
	{
		eMIN = 0,
		eNONE = 0,
		eREADY = 1,
		ePLAY = 2,
		eREADYEND = 3,
		eCONNECTING = 4,
		eEND_WAIT = 5,
		eSKIP_OUT_WAIT = 6,
		eUNDEFINE = 7,
		eMAX = 8
	}

	private const float STILL_IN_WAIT_TIME = 1.3f;

	private const float STILL_BLACK_IN_WAIT_TIME = 1f;

	private const float STILL_OUT_WAIT_TIME = 1.5f;

	private const float STILL_BLACK_OUT_WAIT_TIME = 1f;

	private const float STILL_IN_WAIT_TIME_STEP = 0.5f;

	/// <summary>
	/// Only ePLAY, eEND_WAIT and eSKIP_OUT_WAIT act in Update; eCONNECTING holds until
	/// EndEventCallBack moves on to eEND_WAIT.
	/// </summary>
	private BustupEventManager.ESTATE m_eState;

	private string m_strPlayEventPath;

	private int m_nPlayEventID;

	private int m_nPlayCommandID;

	private BustupEventListInfo m_cBEListInfo;

	/// <summary>
	/// Set when a command shows text or a tap-to-continue still, and cleared by OnClick_Wait; only
	/// consulted in STEP_NORMAL mode.
	/// </summary>
	private bool m_bCommandClickWait;

	/// <summary>
	/// Seconds left before the next command may run, counted down by GlobalParam.s_DeltaTime in
	/// Update_PlayEvent.
	/// </summary>
	private float m_fCommandWaitTimer;

	/// <summary>
	/// Seconds during which OnClick_Wait is ignored, so a tap cannot cut a transition short; each
	/// executed command first resets it to 0.
	/// </summary>
	private float m_fClickDisableTimer;

	/// <summary>
	/// Nonzero ID of the event to start once skip-out finishes, set by EndEvent when a continuation
	/// is found.
	/// </summary>
	private int m_nContinuityEventID;

	/// <summary>
	/// When true, Reset replays m_eBeforeBGMID, the track captured in PlayEvent; BGM commands set
	/// it when their value truncates to 0.
	/// </summary>
	private bool m_bBGMResume;

	private SoundLabel.BGM m_eBeforeBGMID;

	/// <summary>
	/// In action mode EndEvent keeps results in the lists below instead of sending them, and
	/// callers read them back through the Get list methods.
	/// </summary>
	private bool m_bPlayAction;

	/// <summary>
	/// Set per event from its continue flag; while set, CheckStartEvent skips events already run
	/// and conditions also accept pending parameter values.
	/// </summary>
	private bool m_bCheckContinuity;

	private List<int> m_anExecEventID = new List<int>();

	/// <summary>
	/// m_anChangeParamID and m_anChangeParamValue are parallel lists: entry i of one pairs with
	/// entry i of the other.
	/// </summary>
	private List<int> m_anChangeParamID = new List<int>();

	private List<int> m_anChangeParamValue = new List<int>();

	/// <summary>
	/// SetActionEventMode does not clear this list, unlike the three above.
	/// </summary>
	private List<int> m_anUnlockStallID = new List<int>();

	/// <summary>
	/// While true, Update_PlayEvent discards commands without waiting until it reaches
	/// eBECOM_SKIP_END.
	/// </summary>
	private bool m_bEnableSkip;

	private int m_nStepType;

	private static BustupEventManager s_cInstance = null;

	/// <summary>
	/// Reused buffer that GetEventCond1 and GetEventCond2 fill by ref before each
	/// CheckEventCondition call.
	/// </summary>
	private EventCondParameter m_cCondParameter = new EventCondParameter();

	public static void EasySetActionEventMode(bool bFlag)
	{
		if (s_cInstance == null)
		{
			return;
		}
		s_cInstance.SetActionEventMode(bFlag);
	}

	/// <summary>
	/// Clearing on both entry and exit means each action session starts with empty result lists.
	/// </summary>
	public void SetActionEventMode(bool bFlag)
	{
		m_bPlayAction = bFlag;
		m_anExecEventID.Clear();
		m_anChangeParamID.Clear();
		m_anChangeParamValue.Clear();
	}

	public static int[] EasyGetExecEventList()
	{
		if (s_cInstance == null)
		{
			return null;
		}
		return s_cInstance.GetExecEventList();
	}

	/// <summary>
	/// Returns null instead of an empty array; a non-empty result is a fresh array, not the list
	/// itself.
	/// </summary>
	public int[] GetExecEventList()
	{
		if (m_anExecEventID.Count == 0)
		{
			return null;
		}
		return m_anExecEventID.ToArray();
	}

	public static int[] EasyGetChangeEventParam()
	{
		if (s_cInstance == null)
		{
			return null;
		}
		return s_cInstance.GetChangeEventParam();
	}

	public int[] GetChangeEventParam()
	{
		if (m_anChangeParamID.Count == 0)
		{
			return null;
		}
		return m_anChangeParamID.ToArray();
	}

	public static int[] EasyGetChangeEventParamValue()
	{
		if (s_cInstance == null)
		{
			return null;
		}
		return s_cInstance.GetChangeEventParamValue();
	}

	public int[] GetChangeEventParamValue()
	{
		if (m_anChangeParamValue.Count == 0)
		{
			return null;
		}
		return m_anChangeParamValue.ToArray();
	}

	public static void EasyAddEventParam(int nParamID, int nValue)
	{
		if (!(s_cInstance == null))
		{
			s_cInstance.AddEventParam(nParamID, nValue);
		}
	}

	/// <summary>
	/// Appends to both lists together so they stay aligned; duplicate IDs are kept, and
	/// CheckEventCondition's IndexOf sees only the first.
	/// </summary>
	public void AddEventParam(int nParamID, int nValue)
	{
		m_anChangeParamID.Add(nParamID);
		m_anChangeParamValue.Add(nValue);
	}

	public static void EasySetStepType(int nStep)
	{
		if (!(s_cInstance == null))
		{
			s_cInstance.SetStepType(nStep);
		}
	}

	public void SetStepType(int nStep)
	{
		m_nStepType = nStep;
	}

	/// <summary>
	/// With no instance this reports STEP_UNDEFINE, which is neither tap (STEP_NORMAL) nor auto
	/// (STEP_TIME), so GetGamePause-style callers see a paused game.
	/// </summary>
	public static int EasyGetStepType()
	{
		if (s_cInstance == null)
		{
			return BustupEventListDB.STEP_UNDEFINE;
		}
		return s_cInstance.GetStepType();
	}

	public int GetStepType()
	{
		return m_nStepType;
	}

	public static bool EasyGetGamePause()
	{
		if (s_cInstance == null)
		{
			return true;
		}
		return s_cInstance.GetGamePause();
	}

	public bool GetGamePause()
	{
		// Only auto-step (STEP_TIME) lets the game keep running; tap-step and any undefined type pause it.
		return m_nStepType != BustupEventListDB.STEP_TIME;
	}

	public static void Easy_OnClick_Wait()
	{
		if (!(s_cInstance == null))
		{
			s_cInstance.OnClick_Wait();
		}
	}

	/// <summary>
	/// Ignored while the click-disable timer is positive; otherwise it cancels both remaining wait
	/// time and the tap wait, so the next frame advances.
	/// </summary>
	public void OnClick_Wait()
	{
		if (m_fClickDisableTimer <= 0f)
		{
			m_fCommandWaitTimer = 0f;
			m_bCommandClickWait = false;
		}
	}

	public static void Easy_OnClick_Skip()
	{
		if (!(s_cInstance == null))
		{
			s_cInstance.m_bEnableSkip = true;
		}
	}

	/// <summary>
	/// Only the first instance claims the singleton, persists across scene loads and loads the
	/// three list databases; later instances return without doing anything.
	/// </summary>
	public void Awake()
	{
		if (!(s_cInstance != null))
		{
			s_cInstance = this;
			Object.DontDestroyOnLoad(base.gameObject);
			BustupEventListDB.Read();
			BustupEventCharaDB.Read();
			BustupEventStillDB.Read();
			UIBustupEventWindow.EasySetInputEnable(bFlag: false);
			SetActionEventMode(bFlag: false);
			Reset();
		}
	}

	public void Update()
	{
		if (m_eState == ESTATE.ePLAY)
		{
			Update_PlayEvent();
		}
		else if (m_eState == ESTATE.eEND_WAIT)
		{
			// Waits until the window no longer reports a running event before starting its
			// skip-out animation.
			if (!UIBustupEventWindow.EasyGetEventExec())
			{
				UIBustupEventWindow.EasySkipOut();
				m_eState = ESTATE.eSKIP_OUT_WAIT;
			}
		}
		else if (m_eState == ESTATE.eSKIP_OUT_WAIT && !UIBustupEventWindow.EasyGetSkipOutExec())
		{
			if (m_nContinuityEventID != 0)
			{
				// bForce is needed because the state is not idle here; PlayEvent resets state for
				// the chained event.
				PlayEvent(m_nContinuityEventID, bForce: true);
				return;
			}
			UIBustupEventWindow.EasySetInputEnable(bFlag: false);
			m_bEnableSkip = false;
			// The finished event's boot ID is passed on before Reset, which clears the playing
			// event's ID but not m_cBEListInfo.
			OccurEventUtility.UpdateCheckFlag((BustupEventBootID.EBEBOOT)m_cBEListInfo.GetBootID());
			Reset();
		}
	}

	/// <summary>
	/// Runs at most one command per frame. Example: STILL_IN with value 2 sets a 2-second wait and
	/// 0.5-second tap block, so a tap after 0.5 seconds advances early; with value 0 it waits for a
	/// tap, ignoring taps for 1.3 seconds.
	/// </summary>
	public void Update_PlayEvent()
	{
		if (m_fClickDisableTimer > 0f)
		{
			m_fClickDisableTimer -= GlobalParam.s_DeltaTime;
		}
		// Skip mode bypasses every wait so commands are consumed one per frame.
		if (!m_bEnableSkip)
		{
			bool bWait = false;
			if (m_fCommandWaitTimer > 0f)
			{
				m_fCommandWaitTimer -= GlobalParam.s_DeltaTime;
				bWait = true;
			}
			// STEP_TIME waits on the window's auto mode, STEP_NORMAL on the tap flag; any other
			// type only logs, so the timer alone decides.
			if (m_nStepType == BustupEventListDB.STEP_TIME)
			{
				if (!UIBustupEventWindow.EasyGetAutoModeComplete())
				{
					bWait = true;
				}
			}
			else if (m_nStepType == BustupEventListDB.STEP_NORMAL)
			{
				if (m_bCommandClickWait)
				{
					bWait = true;
				}
			}
			else
			{
				Debug.Log("[ERROR] BustupEventManager.Update_PlayEvent() : m_nStepType is Undefined...");
			}
			if (bWait)
			{
				return;
			}
		}
		// Past the last command EndEvent runs; it changes the state, so this branch does not
		// repeat.
		if (m_nPlayCommandID >= BustupEventDataDB.GetInfoNum())
		{
			EndEvent();
			return;
		}
		BustupEventDataInfo info = BustupEventDataDB.GetInfo(m_nPlayCommandID);
		BustupEventCommandID.EBECOM nCommandID = (BustupEventCommandID.EBECOM)info.m_nCommandID;
		if (m_bEnableSkip)
		{
			// SKIP_END is the only command executed while skipping; it ends skip mode and
			// re-enables the skip button.
			if (nCommandID == BustupEventCommandID.EBECOM.eBECOM_SKIP_END)
			{
				m_bEnableSkip = false;
			}
			else
			{
				m_nPlayCommandID++;
				return;
			}
		}
		// Cleared per command so only commands that set it below block taps.
		m_fClickDisableTimer = 0f;
		switch (nCommandID)
		{
		case BustupEventCommandID.EBECOM.eBECOM_CHARA_IN_L:
			UIBustupEventWindow.EasyProc_EasyCharaIn(UIBustupEventWindow.EPLACE.eLEFT, info.m_nParamID, info.m_strText, info.m_fParamValue, bWithFade: true);
			// Non-empty text waits for a tap; empty text moves on the next frame.
			m_bCommandClickWait = ((info.m_strText != string.Empty) ? true : false);
			break;
		case BustupEventCommandID.EBECOM.eBECOM_CHARA_IN_R:
			UIBustupEventWindow.EasyProc_EasyCharaIn(UIBustupEventWindow.EPLACE.eRIGHT, info.m_nParamID, info.m_strText, info.m_fParamValue, bWithFade: true);
			m_bCommandClickWait = ((info.m_strText != string.Empty) ? true : false);
			break;
		case BustupEventCommandID.EBECOM.eBECOM_CHARA_OUT_L:
			UIBustupEventWindow.EasyProc_EasyCharaOut(UIBustupEventWindow.EPLACE.eLEFT, bWithFade: true);
			m_bCommandClickWait = false;
			break;
		case BustupEventCommandID.EBECOM.eBECOM_CHARA_OUT_R:
			UIBustupEventWindow.EasyProc_EasyCharaOut(UIBustupEventWindow.EPLACE.eRIGHT, bWithFade: true);
			m_bCommandClickWait = false;
			break;
		case BustupEventCommandID.EBECOM.eBECOM_STILL_IN:
			UIBustupEventWindow.EasyProc_EasyStillIn((BustupEventStillID.EBESTILL)info.m_nParamID, info.m_strText, false, false);
			if (info.m_fParamValue <= 0f)
			{
				m_bCommandClickWait = true;
				m_fClickDisableTimer = 1.3f;
			}
			else
			{
				m_fCommandWaitTimer = info.m_fParamValue;
				m_fClickDisableTimer = 0.5f;
				m_bCommandClickWait = false;
			}
			break;
		case BustupEventCommandID.EBECOM.eBECOM_STILL_OUT:
			UIBustupEventWindow.EasyProc_EasyStillOut(false, false);
			m_fCommandWaitTimer = 1.5f;
			m_fClickDisableTimer = 1.5f;
			m_bCommandClickWait = false;
			break;
		case BustupEventCommandID.EBECOM.eBECOM_PLAY_SE:
			SoundManager.EasyPlaySE((SoundLabel.SE)info.m_nParamID, null, false, 0f);
			m_bCommandClickWait = false;
			break;
		case BustupEventCommandID.EBECOM.eBECOM_PLAY_BGM:
			SoundLabel.BGM nBGM = SoundLabel.BGM.DUMMY;
			// Parameter 0 selects the current action planet's BGM.
			nBGM = ((info.m_nParamID == 0) ? SceneAction.GetActionPlanetBGMID() : ((SoundLabel.BGM)info.m_nParamID));
			SoundManager.EasyPlayBGM(nBGM, false, 0.5f, 0.5f);
			// The float is truncated, so 0.5 counts as 0 and the event-start BGM is restored at
			// Reset.
			m_bBGMResume = ((int)info.m_fParamValue == 0) ? true : false;
			m_bCommandClickWait = false;
			break;
		case BustupEventCommandID.EBECOM.eBECOM_STOP_BGM:
			SoundManager.EasyStopBGM(0.5f);
			m_bBGMResume = ((int)info.m_fParamValue == 0) ? true : false;
			m_bCommandClickWait = false;
			break;
		case BustupEventCommandID.EBECOM.eBECOM_WAIT:
			// Both timers get the same value, so a tap cannot shorten this wait.
			m_fCommandWaitTimer = info.m_fParamValue;
			m_fClickDisableTimer = info.m_fParamValue;
			m_bCommandClickWait = false;
			break;
		case BustupEventCommandID.EBECOM.eBECOM_CHARA_FADE_IN_L:
			UIBustupEventWindow.EasyProc_EasyCharaIn(UIBustupEventWindow.EPLACE.eLEFT, info.m_nParamID, info.m_strText, info.m_fParamValue, bWithFade: false);
			m_bCommandClickWait = ((info.m_strText != string.Empty) ? true : false);
			break;
		case BustupEventCommandID.EBECOM.eBECOM_CHARA_FADE_IN_R:
			UIBustupEventWindow.EasyProc_EasyCharaIn(UIBustupEventWindow.EPLACE.eRIGHT, info.m_nParamID, info.m_strText, info.m_fParamValue, bWithFade: false);
			m_bCommandClickWait = ((info.m_strText != string.Empty) ? true : false);
			break;
		case BustupEventCommandID.EBECOM.eBECOM_CHARA_FADE_OUT_L:
			UIBustupEventWindow.EasyProc_EasyCharaOut(UIBustupEventWindow.EPLACE.eLEFT, bWithFade: false);
			m_bCommandClickWait = false;
			break;
		case BustupEventCommandID.EBECOM.eBECOM_CHARA_FADE_OUT_R:
			UIBustupEventWindow.EasyProc_EasyCharaOut(UIBustupEventWindow.EPLACE.eRIGHT, bWithFade: false);
			m_bCommandClickWait = false;
			break;
		case BustupEventCommandID.EBECOM.eBECOM_STILL_BLACK_IN:
			UIBustupEventWindow.EasyProc_EasyStillIn((BustupEventStillID.EBESTILL)info.m_nParamID, info.m_strText, true, false);
			if (info.m_fParamValue <= 0f)
			{
				m_bCommandClickWait = true;
				m_fClickDisableTimer = 1f;
			}
			else
			{
				m_fCommandWaitTimer = info.m_fParamValue;
				m_fClickDisableTimer = 0.5f;
				m_bCommandClickWait = false;
			}
			break;
		case BustupEventCommandID.EBECOM.eBECOM_STILL_BLACK_OUT:
			UIBustupEventWindow.EasyProc_EasyStillOut(true, false);
			// Adds no wait time, so in tap mode the next command runs the next frame while taps
			// stay blocked for 1 second.
			m_fClickDisableTimer = 1f;
			m_bCommandClickWait = false;
			break;
		case BustupEventCommandID.EBECOM.eBECOM_SKIP_IN:
			UIBustupEventWindow.EasyProc_EasySkipIn();
			m_bCommandClickWait = false;
			break;
		case BustupEventCommandID.EBECOM.eBECOM_SKIP_END:
			UIBustupEventWindow.EasySetSkipButtonEnable(bFlag: true);
			m_bCommandClickWait = false;
			break;
		case BustupEventCommandID.EBECOM.eBECOM_STILL_IN_NO_FADE:
			UIBustupEventWindow.EasyProc_EasyStillIn((BustupEventStillID.EBESTILL)info.m_nParamID, info.m_strText, false, true);
			if (info.m_fParamValue <= 0f)
			{
				m_bCommandClickWait = true;
				m_fClickDisableTimer = 1.3f;
			}
			else
			{
				m_fCommandWaitTimer = info.m_fParamValue;
				m_fClickDisableTimer = 0.5f;
				m_bCommandClickWait = false;
			}
			break;
		case BustupEventCommandID.EBECOM.eBECOM_STILL_OUT_NO_FADE:
			UIBustupEventWindow.EasyProc_EasyStillOut(false, true);
			m_bCommandClickWait = false;
			break;
		case BustupEventCommandID.EBECOM.eBECOM_STILL_BLACK_IN_NO_FADE:
			UIBustupEventWindow.EasyProc_EasyStillIn((BustupEventStillID.EBESTILL)info.m_nParamID, info.m_strText, true, true);
			if (info.m_fParamValue <= 0f)
			{
				m_bCommandClickWait = true;
				m_fClickDisableTimer = 1.3f;
			}
			else
			{
				m_fCommandWaitTimer = info.m_fParamValue;
				m_fClickDisableTimer = 1.3f;
				m_bCommandClickWait = false;
			}
			break;
		case BustupEventCommandID.EBECOM.eBECOM_STILL_BLACK_OUT_NO_FADE:
			UIBustupEventWindow.EasyProc_EasyStillOut(true, true);
			m_bCommandClickWait = false;
			break;
		}
		m_nPlayCommandID++;
	}

	public static bool EasyGetPlayEventFlag()
	{
		if (s_cInstance == null)
		{
			return false;
		}
		return s_cInstance.GetPlayEventFlag();
	}

	/// <summary>
	/// True while the window runs an event or the state is not idle, which includes connecting and
	/// both end waits.
	/// </summary>
	public bool GetPlayEventFlag()
	{
		if (UIBustupEventWindow.EasyGetEventExec())
		{
			return true;
		}
		if (m_eState == ESTATE.eNONE)
		{
			return false;
		}
		return true;
	}

	public static bool EasyPlayEvent(int nEventID, bool bForce = false)
	{
		if (s_cInstance == null)
		{
			return false;
		}
		return s_cInstance.PlayEvent(nEventID, bForce);
	}

	public bool PlayEvent(int nEventID, bool bForce = false)
	{
		// Busy returns false unless forced; every failure below also returns false and leaves the
		// state unchanged.
		if (!bForce && m_eState != 0)
		{
			return false;
		}
		if (BustupEventListDB.GetInfoNum() <= 0)
		{
			DBGLog.Print("BustupEventManager.PlayEvent() : Event is not Exist... [ID] " + nEventID);
			return false;
		}
		m_cBEListInfo = BustupEventListDB.GetInfo(nEventID);
		if (m_cBEListInfo == null)
		{
			DBGLog.Print("BustupEventManager.PlayEvent() : Event is not Exist... [ID] " + nEventID);
			return false;
		}
		m_strPlayEventPath = m_cBEListInfo.GetEventFilePath();
		bool bRead = BustupEventDataDB.Read(m_strPlayEventPath, true);
		if (!bRead)
		{
			DBGLog.Print("BustupEventManager.PlayEvent() : Event is not Exist... [PATH] " + m_strPlayEventPath);
			return false;
		}
		m_nPlayEventID = nEventID;
		m_nPlayCommandID = 0;
		m_bCommandClickWait = false;
		m_bBGMResume = false;
		// Captured so Reset can restore it when a BGM command asked for resume.
		m_eBeforeBGMID = SoundManager.EasyGetPlayBGMID();
		m_eState = ESTATE.ePLAY;
		m_bEnableSkip = false;
		m_nStepType = m_cBEListInfo.GetStepType();
		m_bCheckContinuity = ((m_cBEListInfo.GetEventContinue() != 0) ? true : false);
		UIBustupEventWindow.EasyReset();
		UIBustupEventWindow.EasyEventStart();
		UIBustupEventWindow.EasySetInputEnable(bFlag: true);
		UIBustupEventWindow.EasySetStepType(m_nStepType);
		// The menu top stays click-locked until Reset.
		UISceneManager.ClickLockMenuTop(bLock: true);
		return bRead;
	}

	/// <summary>
	/// Zero parameter or stall IDs mean the event changes nothing of that kind.
	/// </summary>
	public void SetEndEventFlag()
	{
		m_anExecEventID.Add(m_nPlayEventID);
		if (m_cBEListInfo.GetChangeEventParamID() != 0)
		{
			m_anChangeParamID.Add(m_cBEListInfo.GetChangeEventParamID());
			m_anChangeParamValue.Add(m_cBEListInfo.GetChangeEventParamValue());
		}
		if (m_cBEListInfo.GetUnLockStallID() != 0)
		{
			m_anUnlockStallID.Add(m_cBEListInfo.GetUnLockStallID());
		}
	}

	/// <summary>
	/// If a continuation event is found it is chained through eEND_WAIT. Otherwise action mode
	/// closes the window locally, and any other mode sends the accumulated lists to the server.
	/// Lists are not cleared between chained events, so a later send includes every event in the
	/// chain.
	/// </summary>
	public void EndEvent()
	{
		SetEndEventFlag();
		int nNextEventID = 0;
		if (m_bCheckContinuity)
		{
			// Evaluated before clearing the flag, so candidates already run are excluded and
			// pending parameter values count.
			nNextEventID = CheckStartEvent((BustupEventBootID.EBEBOOT)m_cBEListInfo.GetBootID());
			m_bCheckContinuity = false;
		}
		if (nNextEventID != 0)
		{
			UIBustupEventWindow.EasyEventEnd();
			BustupEventDataDB.DestroyReadData();
			m_bEnableSkip = false;
			m_eState = ESTATE.eEND_WAIT;
			m_nContinuityEventID = nNextEventID;
		}
		else
		{
			m_nContinuityEventID = 0;
			if (m_bPlayAction)
			{
				UIBustupEventWindow.EasyEventEnd();
				BustupEventDataDB.DestroyReadData();
				m_bEnableSkip = false;
				m_eState = ESTATE.eEND_WAIT;
			}
			else
			{
				APIManager apiManager = APIManager.GetInstance();
				EventEntity eventEntity = new EventEntity();
				// Arrays are left null on the entity when the matching list is empty.
				if (m_anExecEventID.Count != 0)
				{
					eventEntity.m_anEventFlagID = m_anExecEventID.ToArray();
				}
				if (m_anChangeParamID.Count != 0)
				{
					eventEntity.m_anEventParamID = m_anChangeParamID.ToArray();
				}
				if (m_anChangeParamValue.Count != 0)
				{
					eventEntity.m_anEventParamValue = m_anChangeParamValue.ToArray();
				}
				if (m_anUnlockStallID.Count != 0)
				{
					eventEntity.m_anUnlockStallType = m_anUnlockStallID.ToArray();
				}
				m_eState = ESTATE.eCONNECTING;
				// Control resumes in EndEventCallBack; until then Update does nothing in
				// eCONNECTING.
				apiManager.SetEventEntity(EndEventCallBack, eventEntity);
			}
		}
	}

	public void EndEventCallBack(APIResult cRetVal)
	{
		// The window closes whatever the result, while only eOK refreshes stall unlocks and the
		// world view.
		UIBustupEventWindow.EasyEventEnd();
		BustupEventDataDB.DestroyReadData();
		m_bEnableSkip = false;
		m_eState = ESTATE.eEND_WAIT;
		if (cRetVal.m_eClientResult == EAPI_CL_RESULT.eOK)
		{
			UIMenuTop menuTop = UISceneManager.GetUIBase(EUI_TYPE.eUIMENUTOP) as UIMenuTop;
			if (menuTop != null)
			{
				menuTop.CheckStallUnlock();
			}
			if (UISceneManager.GetActiveUIType() == EUI_TYPE.eUIWORLD)
			{
				UIWorld world = UISceneManager.GetUIBase(EUI_TYPE.eUIWORLD) as UIWorld;
				if (world != null)
				{
					world.UIStart();
					world.CheckBossPlanetAnimation();
				}
			}
		}
	}

	public static void ForceReset()
	{
		// Does nothing when idle; otherwise it closes everything at once without the skip-out
		// wait.
		if (!(s_cInstance == null) && s_cInstance.m_eState != 0)
		{
			UIBustupEventWindow.EasyEventEnd();
			BustupEventDataDB.DestroyReadData();
			UIBustupEventWindow.EasySetInputEnable(bFlag: false);
			s_cInstance.Reset();
		}
	}

	public void Reset()
	{
		m_nPlayEventID = 0;
		m_nPlayCommandID = 0;
		m_fCommandWaitTimer = 0f;
		m_nStepType = BustupEventListDB.STEP_NORMAL;
		// m_bBGMResume stays set here; PlayEvent clears it for the next event.
		if (m_bBGMResume)
		{
			SoundManager.EasyPlayBGM(m_eBeforeBGMID, false, 0.5f, 0.5f);
		}
		UISceneManager.ClickLockMenuTop(bLock: false);
		m_eState = ESTATE.eMIN;
	}

	public static bool EasyCheckEventGamePause(int nEventID)
	{
		if (s_cInstance == null)
		{
			return true;
		}
		return s_cInstance.CheckEventGamePause(nEventID);
	}

	/// <summary>
	/// Scans by ID rather than index; an unknown ID yields false (not paused), unlike the
	/// missing-instance default of true.
	/// </summary>
	public bool CheckEventGamePause(int nEventID)
	{
		int infoNum = BustupEventListDB.GetInfoNum();
		for (int i = 0; i < infoNum; i++)
		{
			BustupEventListInfo info = BustupEventListDB.GetInfo(i);
			if (info != null && info.GetID() == nEventID)
			{
				if (info.GetStepType() == BustupEventListDB.STEP_TIME)
				{
					return false;
				}
				return true;
			}
		}
		return false;
	}

	public static int EasyCheckStartEvent(BustupEventBootID.EBEBOOT eBoot)
	{
		if (s_cInstance == null)
		{
			return 0;
		}
		return s_cInstance.CheckStartEvent(eBoot);
	}

	/// <summary>
	/// Returns the ID of the first eligible event in boot-list order whose two conditions both
	/// hold, or 0. Eligible means its event flag is unset, or it is eBELIST_TEST_055. In action
	/// mode or a continuity check it must also not have run this session.
	/// </summary>
	public int CheckStartEvent(BustupEventBootID.EBEBOOT eBoot)
	{
		int result = 0;
		BustupEventListInfo[] bootInfo = BustupEventListDB.GetBootInfo(eBoot);
		int nInfoNum = bootInfo.Length;
		if (nInfoNum > 0)
		{
			bool actFlag = true;
			for (int i = 0; i < nInfoNum; i++)
			{
				BustupEventListInfo bustupEventListInfo = bootInfo[i];
				if (bustupEventListInfo != null && (bustupEventListInfo.GetID() == (int)BustupEventListID.EBELIST.eBELIST_TEST_055 || !GameParam.GetEventFlag(bustupEventListInfo.GetID())) && (!m_bPlayAction || m_anExecEventID.IndexOf(bustupEventListInfo.GetID()) == -1) && (!m_bCheckContinuity || m_anExecEventID.IndexOf(bustupEventListInfo.GetID()) == -1))
				{
					// Condition 1 is evaluated fully before GetEventCond2 overwrites the shared
					// buffer.
					bustupEventListInfo.GetEventCond1(ref m_cCondParameter);
					actFlag = CheckEventCondition(eBoot, m_cCondParameter);
					bustupEventListInfo.GetEventCond2(ref m_cCondParameter);
					actFlag &= CheckEventCondition(eBoot, m_cCondParameter);
					if (actFlag)
					{
						result = bustupEventListInfo.GetID();
						break;
					}
				}
			}
		}
		DBGLog.Print("[ Check Event Timing : " + eBoot.ToString() + " ] [ Find Event ID : " + result + " ]");
		return result;
	}

	/// <summary>
	/// Returns false without a GalaxyManager or for condition IDs not handled below.
	/// </summary>
	private bool CheckEventCondition(BustupEventBootID.EBEBOOT eBoot, EventCondParameter cCondParameter)
	{
		GalaxyManager galaxyManager = GalaxyManager.s_cInstance;
		if (galaxyManager == null)
		{
			return false;
		}
		bool result = false;
		switch ((BustupEventCondID.EBECOND)cCondParameter.m_nCondID)
		{
		case BustupEventCondID.EBECOND.eBECOND_NONE:
			result = true;
			break;
		case BustupEventCondID.EBECOND.eBECOND_EVENTFLAG_UP:
			if (GameParam.GetEventParam(cCondParameter.m_nEventParamID) >= cCondParameter.m_nValue)
			{
				result = true;
			}
			// Example: stored param 5 is 1 but an earlier chained event queued 5 to 3; a ">= 3"
			// check fails on GameParam and passes on the queued value.
			if (!result && m_bCheckContinuity)
			{
				int nIndex = m_anChangeParamID.IndexOf(cCondParameter.m_nEventParamID);
				if (nIndex != -1 && m_anChangeParamValue[nIndex] >= cCondParameter.m_nValue)
				{
					result = true;
				}
			}
			break;
		case BustupEventCondID.EBECOND.eBECOND_EVENTFLAG_DOWN:
			if (GameParam.GetEventParam(cCondParameter.m_nEventParamID) <= cCondParameter.m_nValue)
			{
				result = true;
			}
			if (!result && m_bCheckContinuity)
			{
				int nIndex = m_anChangeParamID.IndexOf(cCondParameter.m_nEventParamID);
				if (nIndex != -1 && m_anChangeParamValue[nIndex] <= cCondParameter.m_nValue)
				{
					result = true;
				}
			}
			break;
		case BustupEventCondID.EBECOND.eBECOND_CHARA_GET:
			// Lottery boots compare against the character just drawn, not the owned list.
			if (eBoot == BustupEventBootID.EBEBOOT.eBEBOOT_LOTTERY_GET_CHARA || eBoot == BustupEventBootID.EBEBOOT.eBEBOOT_LOTTERY_DOUBLEBOOK)
			{
				result = (cCondParameter.m_nCharaID == OccurEventUtility.s_nLotteryGetChara);
			}
			else
			{
				result = GameParam.CheckCharacterList(cCondParameter.m_nCharaID);
			}
			break;
		case BustupEventCondID.EBECOND.eBECOND_PLANET:
			result = (GameParam.GetActionPlanetID() == cCondParameter.m_nPlanetID);
			break;
		case BustupEventCondID.EBECOND.eBECOND_GALAXY:
		{
			int nGalaxyID = 0;
			// Before a galaxy change the galaxy about to be entered is checked; otherwise it is
			// the action planet's galaxy. The ID stays 0 if none is found.
			if (eBoot == BustupEventBootID.EBEBOOT.eBEBOOT_BEFORE_GALAXY_CHANGE)
			{
				UIWorld world = UISceneManager.GetUIBase(EUI_TYPE.eUIWORLD) as UIWorld;
				int nNextGalaxyIndex = world.GetNextGalaxyIndex();
				GalaxyData[] enableGalaxy = galaxyManager.GetEnableGalaxy();
				if (enableGalaxy != null && enableGalaxy[nNextGalaxyIndex] != null)
				{
					nGalaxyID = enableGalaxy[nNextGalaxyIndex].GetID();
				}
			}
			else
			{
				GalaxyData galaxyBelongPlanet = galaxyManager.GetGalaxyBelongPlanet(GameParam.GetActionPlanetID());
				if (galaxyBelongPlanet != null)
				{
					nGalaxyID = galaxyBelongPlanet.GetID();
				}
			}
			if (nGalaxyID == cCondParameter.m_nGalaxyID)
			{
				result = true;
			}
			break;
		}
		case BustupEventCondID.EBECOND.eBECOND_PLANET_CLEAR:
			result = GameParam.GetPlanetClear(cCondParameter.m_nPlanetID);
			break;
		case BustupEventCondID.EBECOND.eBECOND_PLANET_UNLOCK:
			result = galaxyManager.IsPlanetOpened(cCondParameter.m_nPlanetID);
			break;
		case BustupEventCondID.EBECOND.eBECOND_PLANET_CLEAR_LOCAL_NUM:
		{
			GalaxyData galaxyData = galaxyManager.GetGalaxyBelongPlanet(GameParam.GetActionPlanetID());
			if (galaxyData != null)
			{
				// Counts cleared planets in the action planet's galaxy and compares the count with
				// the condition value.
				PlanetParameter[] planetParameter = galaxyManager.GetPlanetParameter(galaxyData.GetID());
				int nPlanetNum = planetParameter.Length;
				int nClearNum = 0;
				for (int i = 0; i < nPlanetNum; i++)
				{
					if (planetParameter[i] != null && GameParam.GetPlanetClear(planetParameter[i].m_nID))
					{
						nClearNum++;
					}
				}
				if (nClearNum >= cCondParameter.m_nValue)
				{
					result = true;
				}
			}
			break;
		}
		case BustupEventCondID.EBECOND.eBECOND_PLANET_CLEAR_TOTAL_NUM:
			result = true;
			break;
		case BustupEventCondID.EBECOND.eBECOND_QUEST_CLEAR_COUNT:
		{
			GalaxyData galaxyBelongPlanet = galaxyManager.GetGalaxyBelongPlanet(GameParam.GetActionPlanetID());
			GalaxyParameter[] enableGalaxyParameter = galaxyManager.GetEnableGalaxyParameter();
			if (galaxyBelongPlanet != null && enableGalaxyParameter != null)
			{
				int nGalaxyNum = enableGalaxyParameter.Length;
				int nMarkCount = 0;
				// A galaxy missing from the enabled list leaves the mark count at 0.
				for (int i = 0; i < nGalaxyNum; i++)
				{
					if (enableGalaxyParameter[i].m_nID == galaxyBelongPlanet.GetID())
					{
						nMarkCount = enableGalaxyParameter[i].m_nMarkCount;
						break;
					}
				}
				if (nMarkCount >= cCondParameter.m_nValue)
				{
					result = true;
				}
			}
			break;
		}
		}
		return result;
	}

	public static bool EasyIsStartEvent(BustupEventBootID.EBEBOOT eBoot)
	{
		if (s_cInstance == null)
		{
			return false;
		}
		return s_cInstance.IsStartEvent(eBoot);
	}

	/// <summary>
	/// Applies the same eligibility filter as CheckStartEvent but no conditions, so true means a
	/// candidate exists, not that one would start.
	/// </summary>
	public bool IsStartEvent(BustupEventBootID.EBEBOOT eBoot)
	{
		BustupEventListInfo[] bootInfo = BustupEventListDB.GetBootInfo(eBoot);
		int nInfoNum = bootInfo.Length;
		bool bFind = false;
		if (nInfoNum > 0)
		{
			for (int i = 0; i < nInfoNum; i++)
			{
				BustupEventListInfo bustupEventListInfo = bootInfo[i];
				if (bustupEventListInfo != null && (bustupEventListInfo.GetID() == (int)BustupEventListID.EBELIST.eBELIST_TEST_055 || !GameParam.GetEventFlag(bustupEventListInfo.GetID())) && (!m_bPlayAction || m_anExecEventID.IndexOf(bustupEventListInfo.GetID()) == -1) && (!m_bCheckContinuity || m_anExecEventID.IndexOf(bustupEventListInfo.GetID()) == -1))
				{
					bFind = true;
					break;
				}
			}
		}
		return bFind;
	}
}
