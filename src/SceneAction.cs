/*
 * Runs one action stage as a per-frame state machine. OnEnableScene prepares managers, map,
 * characters and BGM, then enters the start-event state, and Update calls one handler per value of
 * m_eStatus. Most handlers use m_nMiddleStatus as a sub-step counter, which SetStatus puts back to
 * zero on every change. A run goes through start event, game start and play, with events possible
 * during play. It then takes either a failure path (game-over event, game over) or a clear path
 * (clear UI with a server clear request, cut-in, before-result event, result, after-result event),
 * and ends by changing to "SceneUpdate", or to "SceneAppStart" from the error state. Static
 * members reach the live instance through s_cInstance, which Start sets.
 */
using UnityEngine;

public class SceneAction : SceneObject
{
	private const float GAMECLEAR_API_TIMEOUT_TIME = 30f;

	private const float c_fDummyTime = 1f;

	/// <summary>
	/// Kill count at which a tutorial run counts as cleared. CheckClear and IsClear use it, and so
	/// does GetTutorialClearNum, which supplies the goal shown on screen.
	/// </summary>
	private const int c_nTutorialClearKill = 12;

	/// <summary>
	/// Outcome of the ClearQuest request. CB_GameClearAPI writes it and UpdateClearCutin polls it.
	/// NONE means no answer yet, and Start_GameClearAPI sets it back to NONE before each request.
	/// </summary>
	private SceneAction.EGAMECLEAR_API_RESULT m_eGameClearAPIResult = SceneAction.EGAMECLEAR_API_RESULT.NONE;

	/// <summary>
	/// Current state. SetStatus changes it and also resets m_nMiddleStatus.
	/// </summary>
	private EACTION_SCENE_STATUS m_eStatus;

	/// <summary>
	/// Last pause value read from GameParam. UpdatePause compares against it so OnPause and
	/// OnResume run once per change rather than every frame.
	/// </summary>
	private bool m_bPauseFlag;

	public bool m_bPanicFlag;

	/// <summary>
	/// Holds the countdown before the info text may change again and the ID last shown, so
	/// UpdateInfoBar does not show the same text twice in a row.
	/// </summary>
	private UtilInfoBar m_cInfoBar = new UtilInfoBar();

	/// <summary>
	/// Set through SetQuestClearFlag. UpdateInfoBar shows message 20 once for it and then clears
	/// it.
	/// </summary>
	public bool m_bQuestClear;

	/// <summary>
	/// Seconds counter shared by several states: the start-event delay, the game-over wait and both
	/// clear cut-in timeouts. Each state zeroes it before counting.
	/// </summary>
	private float m_fSafetyTimer;

	/// <summary>
	/// Sub-step within the current state. Because SetStatus resets it to 0, a handler's step 0 runs
	/// once on entry.
	/// </summary>
	private int m_nMiddleStatus;

	private int m_nSingleStep;

	/// <summary>
	/// Event chosen by CheckStartEvent for the current state. Values of 0 or below mean no event,
	/// StartEvent plays only positive IDs, and EndEvent sets it back to 0.
	/// </summary>
	private int m_nPlayEventID;

	/// <summary>
	/// Whether the chosen event asks for the game to be paused while it plays.
	/// </summary>
	private bool m_bPlayEventPause;

	/// <summary>
	/// True while a cut-in camera has paused effects, characters and the action camera. It lets
	/// CheckCutInCamera pause once when the cut-in starts and resume once when it ends.
	/// </summary>
	private bool m_bPlayCamera;

	/// <summary>
	/// Latched clear flag for modes other than tutorial and boss. SafeClearFlag or SetClearSky sets
	/// it, and CheckClear returns it.
	/// </summary>
	private bool m_bClearSky;

	/// <summary>
	/// Seconds during which the raw clear condition from IsClear has held. SafeClearFlag latches
	/// m_bClearSky once this exceeds 30.
	/// </summary>
	private float m_fClearSkyTime;

	/// <summary>
	/// Frame in which m_fClearSkyTime was last increased. It lets time be added at most once per
	/// frame even though CheckClear can run twice in one frame. Starting at -1 means the first
	/// frame is always counted.
	/// </summary>
	private int m_nClearSkyFrame = -1;

	/// <summary>
	/// Seconds since the last stall life drain tick in UpdateSushiStallDamage.
	/// </summary>
	private float m_fSushiStallDamage;

	/// <summary>
	/// Grace countdown after stall life reaches 0. UpdateGamePlay refills it to 6 on every frame
	/// while life is above 0.
	/// </summary>
	private float m_fSushiStallLifeTime;

	/// <summary>
	/// Stall life captured when a clear is first detected, so that life stays fixed afterwards. A
	/// value of 0 means nothing has been captured yet.
	/// </summary>
	private int m_nSushiStallLife;

	private ActionCamera m_cActionCamera = new ActionCamera();

	/// <summary>
	/// Scene object assigned in the inspector. StartClearCutin hides it.
	/// </summary>
	[SerializeField]
	private GameObject m_cTrackBall;

	/// <summary>
	/// BGM started in UpdateGameStart. OnEnableScene replaces it with the planet's BGM when planet
	/// data exists.
	/// </summary>
	private SoundLabel.BGM m_eActionBGMID = SoundLabel.BGM.BATTLE_NORMAL_01;

	/// <summary>
	/// Live instance, set in Start. The static setters do nothing and the getters return defaults
	/// while it is null.
	/// </summary>
	private static SceneAction s_cInstance = null;

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}

	/// <summary>
	/// Sets up one run. Characters are started after the map's planet and wave setup and before its
	/// gimmicks and objects are placed. Tutorial or boss setup runs before the start-event state is
	/// entered. The goal count shown is the tutorial kill count in tutorial mode and the clear food
	/// count in every other mode.
	/// </summary>
	public override void OnEnableScene()
	{
		UIManager.EasyActiveWorldBG(false);
		RenderSettings.ambientLight = Color.black;
		GameParam.InitResult();
		GameParam.StartAction();
		ObjectManager cObjectManager = ObjectManager.s_cInstance;
		if (cObjectManager != null)
		{
			cObjectManager.StartAction();
			cObjectManager.LoadActionObjectResources();
			cObjectManager.LoadActionGimmickResources();
			cObjectManager.InitDropItem();
		}
		MapManager cMapManager = MapManager.s_cInstance;
		if (cMapManager != null)
		{
			cMapManager.SetupPlanet();
			cMapManager.StartMapGenerate();
			cMapManager.SettingPlaceWaveSystem();
		}
		CharaManager.EasyActionStart();
		if (cMapManager != null)
		{
			cMapManager.SettingPlaceMapGimmick();
			cMapManager.SettingPlaceMapObject();
		}
		GalaxyManager cGalaxyManager = GalaxyManager.s_cInstance;
		if (cGalaxyManager != null)
		{
			cGalaxyManager.InitChallengeList(GameParam.GetActionPlanetID());
		}
		PlanetData planetData = (cGalaxyManager == null) ? null : cGalaxyManager.GetPlanetData(GameParam.GetActionPlanetID());
		if (planetData != null)
		{
			// The planet's BGM number is cast straight to the label enum. Without planet data, the
			// field keeps BATTLE_NORMAL_01.
			this.m_eActionBGMID = (SoundLabel.BGM)planetData.BGMID;
		}
		BattleUIManager.Init();
		// Registers the effects for the two stall weapon slots, 0 and 1.
		SushiStall.RegisterEffect(GameParam.GetSushiStallWeaponID(0));
		SushiStall.RegisterEffect(GameParam.GetSushiStallWeaponID(1));
		if (GameParam.IsActionGameModeTutorial())
		{
			this.StartTutorial();
		}
		else if (GameParam.IsActionGameModeBoss())
		{
			this.StartBoss();
		}
		EffectUtil.StartAction();
		UIActionScreenButton.EasySetEnable(false);
		// Besides the state, this sets the GameSceneManager scene through SetGameSceneManager.
		this.SetStatus(EACTION_SCENE_STATUS.eSTART_EVENT_PLAY);
		if (GameParam.IsActionGameModeTutorial())
		{
			BattleUIManager.ShowGoalSushiCount(SceneAction.GetTutorialClearNum());
		}
		else
		{
			BattleUIManager.ShowGoalSushiCount(GameParam.GetClearFoodNum());
		}
		BustupEventManager.EasySetActionEventMode(true);
	}

	/// <summary>
	/// Marks the scene as action-ready. Start later switches it to gameplay.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		GameSceneManager.SetScene(GameSceneManager.ESCENE.eACTION_READY);
	}

	/// <summary>
	/// Registers the instance for the static accessors and resets pause, sub-step, timer, result
	/// and event state for a fresh run.
	/// </summary>
	private void Start()
	{
		SceneAction.s_cInstance = this;
		this.m_eStatus = EACTION_SCENE_STATUS.eINIT;
		this.m_bPauseFlag = false;
		this.m_eStatus = EACTION_SCENE_STATUS.eINIT;
		this.m_nMiddleStatus = 0;
		this.m_fSafetyTimer = 0f;
		if (this.m_cActionCamera != null)
		{
			this.m_cActionCamera.Start();
		}
		GameParam.SetResultTimer(0f);
		GameParam.SetRetryFlag(false);
		GameParam.SetRetireFlag(false);
		GameParam.InitResult();
		GameParam.StartAction();
		ActionCamera.EasyChangeMode(ActionCamera.NORMAL_MODE);
		GameSceneManager.SetScene(GameSceneManager.ESCENE.eACTION_GAMEPLAY);
		this.m_nPlayEventID = 0;
		this.m_bPlayEventPause = false;
		this.m_bPlayCamera = false;
		OccurEventUtility.InitCheckFlag();
	}

	/// <summary>
	/// eUNDEFINE, eINIT and eEND do nothing. The action camera update and the tutorial stall-follow
	/// run every frame whatever the state.
	/// </summary>
	private void Update()
	{
		switch (this.m_eStatus)
		{
		case EACTION_SCENE_STATUS.eUNDEFINE:
		case EACTION_SCENE_STATUS.eINIT:
			break;
		case EACTION_SCENE_STATUS.eSTART_EVENT_PLAY:
			this.UpdateStartEvent();
			break;
		case EACTION_SCENE_STATUS.eGAME_START:
			this.UpdateGameStart();
			break;
		case EACTION_SCENE_STATUS.ePLAY:
			this.UpdateGamePlay();
			break;
		case EACTION_SCENE_STATUS.eGAMEPLAY_EVENT_PLAY:
			this.UpdateActionEvent();
			break;
		case EACTION_SCENE_STATUS.eGAMEOVER_EVENT_PLAY:
			this.UpdateGameOverEvent();
			break;
		case EACTION_SCENE_STATUS.eGAMEOVER:
			this.UpdateGameOver();
			break;
		case EACTION_SCENE_STATUS.eGAMECLEAR_START:
			this.UpdateGameClearStart();
			break;
		case EACTION_SCENE_STATUS.eGAMECLEAR_UI:
			this.UpdateClearUI();
			break;
		case EACTION_SCENE_STATUS.eGAMECLEAR_CUTIN:
			this.UpdateClearCutin();
			break;
		case EACTION_SCENE_STATUS.eBEFORE_RESULT_EVENT_PLAY:
			this.UpdateBeforeResultEvent();
			break;
		case EACTION_SCENE_STATUS.eRESULT:
			this.UpdateResult();
			break;
		case EACTION_SCENE_STATUS.eAFTER_RESULT_EVENT_PLAY:
			this.UpdateResultEvent();
			break;
		case EACTION_SCENE_STATUS.eEND_EXEC:
			this.UpdateEndExec();
			break;
		case EACTION_SCENE_STATUS.eERROR_EXEC:
			this.UpdateErrorExec();
			break;
		case EACTION_SCENE_STATUS.eEND:
			break;
		default:
			DBGLog.Error("[ERROR] SceneAction.Update() : Error...");
			break;
		}
		if (this.m_cActionCamera != null)
		{
			this.m_cActionCamera.Update();
		}
		if (GameParam.IsActionGameModeTutorial())
		{
			this.UpdateTutorial();
		}
	}

	/// <summary>
	/// Every state change goes through here, so each handler starts again at sub-step 0.
	/// </summary>
	public void SetStatus(EACTION_SCENE_STATUS eNextStatus)
	{
		this.m_eStatus = eNextStatus;
		this.m_nMiddleStatus = 0;
		this.SetGameSceneManager(eNextStatus);
	}

	public EACTION_SCENE_STATUS GetStatus()
	{
		return this.m_eStatus;
	}

	/// <summary>
	/// Reads m_eStatus, which SetStatus has just set to eNextStatus. eUNDEFINE, eINIT, the error
	/// state and both end states leave the GameSceneManager scene unchanged.
	/// </summary>
	private void SetGameSceneManager(EACTION_SCENE_STATUS eNextStatus)
	{
		switch (this.m_eStatus)
		{
		case EACTION_SCENE_STATUS.ePLAY:
		case EACTION_SCENE_STATUS.eGAME_START:
			GameSceneManager.SetScene(GameSceneManager.ESCENE.eACTION_GAMEPLAY);
			break;
		case EACTION_SCENE_STATUS.eSTART_EVENT_PLAY:
			GameSceneManager.SetScene(GameSceneManager.ESCENE.eACTION_GAMESTART_EVENT);
			break;
		case EACTION_SCENE_STATUS.eGAMEPLAY_EVENT_PLAY:
			GameSceneManager.SetScene(GameSceneManager.ESCENE.eACTION_GAMEPLAY_EVENT);
			break;
		case EACTION_SCENE_STATUS.eGAMEOVER_EVENT_PLAY:
		case EACTION_SCENE_STATUS.eAFTER_RESULT_EVENT_PLAY:
			GameSceneManager.SetScene(GameSceneManager.ESCENE.eACTION_AFTER_RESULT_EVENT);
			break;
		case EACTION_SCENE_STATUS.eGAMEOVER:
			GameSceneManager.SetScene(GameSceneManager.ESCENE.eACTION_GAMEOVER);
			break;
		case EACTION_SCENE_STATUS.eGAMECLEAR_START:
		case EACTION_SCENE_STATUS.eGAMECLEAR_UI:
		case EACTION_SCENE_STATUS.eGAMECLEAR_CUTIN:
		case EACTION_SCENE_STATUS.eRESULT:
			GameSceneManager.SetScene(GameSceneManager.ESCENE.eACTION_RESULT);
			break;
		case EACTION_SCENE_STATUS.eBEFORE_RESULT_EVENT_PLAY:
			GameSceneManager.SetScene(GameSceneManager.ESCENE.eACTION_BEFORE_RESULT_EVENT);
			break;
		case EACTION_SCENE_STATUS.eERROR_EXEC:
		case EACTION_SCENE_STATUS.eEND_EXEC:
		case EACTION_SCENE_STATUS.eEND:
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Per-frame play logic. Pause or a running cut-in camera stop the frame early. Otherwise stall
	/// life drains and the fail conditions are checked; if none holds, clear is checked before
	/// events, and waves, challenges and the info bar update only when neither happens.
	/// </summary>
	private void UpdateGamePlay()
	{
		if (this.UpdatePause())
		{
			return;
		}
		if (this.CheckCutInCamera())
		{
			return;
		}
		OccurEventUtility.OccurrenceGamePlaying();
		this.UpdateSushiStallDamage();
		GameParam.UpdateResultTimer();
		bool bPlayerDead = CharaManager.IsPlayerDead();
		// A stall at 0 life does not fail at once. It fails only after the 6-second grace time in
		// m_fSushiStallLifeTime runs out.
		bool bSushiStallDead = GameParam.GetSushiStallLife() <= 0;
		if (bSushiStallDead)
		{
			int nPrevSecond = (int)this.m_fSushiStallLifeTime;
			this.m_fSushiStallLifeTime -= GlobalParam.s_DeltaTime;
			int nSecond = (int)this.m_fSushiStallLifeTime;
			// Shows the countdown whenever the whole-second part drops. For example, going from
			// 6.00 to 5.98 turns 6 into 5, so 5 is shown.
			if (nPrevSecond != nSecond)
			{
				BattleUIManager.ShowCountDownAnim(nSecond);
			}
			if (this.m_fSushiStallLifeTime > 0f)
			{
				bSushiStallDead = false;
			}
		}
		else
		{
			this.m_fSushiStallLifeTime = 6f;
			bSushiStallDead = false;
		}
		// Retiring, player death or an expired stall grace time all end the run. A clear is only
		// possible while none of them holds.
		if (!bPlayerDead && !bSushiStallDead && !GameParam.GetRetireFlag())
		{
			if (this.CheckClear())
			{
				this.GameClearLock();
				this.SetStatus(EACTION_SCENE_STATUS.eGAMECLEAR_UI);
			}
			else if (this.CheckStartEvent())
			{
				this.StartEvent();
				this.SetStatus(EACTION_SCENE_STATUS.eGAMEPLAY_EVENT_PLAY);
			}
			else
			{
				this.UpdateInfoBar();
				WaveManager cWaveManager = WaveManager.s_cInstance;
				if (cWaveManager != null)
				{
					cWaveManager.Update();
				}
				GalaxyManager cGalaxyManager = GalaxyManager.s_cInstance;
				if (cGalaxyManager != null)
				{
					cGalaxyManager.UpdateChallengeList(false);
				}
			}
		}
		else
		{
			// Failure path: stops the stall's sound, finishes any running event camera, plays the
			// stall explosion cut-in only for a stall failure, shows the failed banner and BGM,
			// ends waves and freezes all characters.
			GameObject sushiStallObject = CharaManager.GetSushiStallObject();
			SushiStall sushiStall = (!(sushiStallObject != null)) ? null : sushiStallObject.GetComponent<SushiStall>();
			if (sushiStall != null)
			{
				sushiStall.StopSE();
			}
			if (EventCamera.EasyIsPlay())
			{
				CharaManager.SkipEventCharaMotion();
				EventCamera.FinishCamera();
				ActionCamera.EasyUpdateCamera(true);
				CharaManager.SetPlayerDraw(true);
			}
			if (bSushiStallDead)
			{
				ActionCamera.EasyChangeMode(ActionCamera.FAILURE_CUTIN_MODE);
				if (sushiStall != null)
				{
					sushiStall.Exprosion();
				}
			}
			BattleUIManager.ActionBannerShow(UIActionBanner.ETYPE.eFaild);
			SoundManager.EasyPlayBGM(SoundLabel.BGM.GAMEOVER_01, false, 0f, 0f);
			GameParam.SetPauseMenuEnable(false);
			BattleUIManager.ShowGameInfoText(7);
			ObjectManager.EasySetQuickTakeItem(true);
			WaveManager cWaveManager = WaveManager.s_cInstance;
			if (cWaveManager != null)
			{
				cWaveManager.End();
			}
			// Only one failure reason is reported, with retire first, then death, then the stall.
			if (GameParam.GetRetireFlag())
			{
				KpiUtil.SendQuestFailRetire(GameParam.GetActionPlanetID());
			}
			else if (bPlayerDead)
			{
				KpiUtil.SendQuestFailDead(GameParam.GetActionPlanetID());
			}
			else if (bSushiStallDead)
			{
				KpiUtil.SendQuestFailTimeOver(GameParam.GetActionPlanetID());
			}
			CharaManager.SetAllForceStop(true);
			this.SetStatus(EACTION_SCENE_STATUS.eGAMEOVER_EVENT_PLAY);
		}
	}

	/// <summary>
	/// Returns true while the event camera is playing and not finished. The pause on entry passes
	/// the camera's look-at character to the effect and character managers. m_bPlayCamera makes
	/// pause and resume each happen once per cut-in.
	/// </summary>
	private bool CheckCutInCamera()
	{
		bool bCutInPlay = false;
		if (EventCamera.EasyIsPlay() && !EventCamera.EasyIsEnd())
		{
			bCutInPlay = true;
		}
		if (bCutInPlay)
		{
			if (!this.m_bPlayCamera)
			{
				CharaBase lookAtChara = EventCamera.EasyGetLookAtChara();
				EffectManager.OnPauseCutin(lookAtChara);
				CharaManager.OnPauseCutin(lookAtChara);
				ActionCamera.OnPause();
				this.m_bPlayCamera = true;
			}
			return true;
		}
		if (this.m_bPlayCamera)
		{
			EffectManager.OnResume();
			CharaManager.OnResume();
			ActionCamera.OnResume();
			this.m_bPlayCamera = false;
		}
		return false;
	}

	/// <summary>
	/// Tutorial keeps stall life full. After a clear is detected, life is held at the captured
	/// value. Otherwise life drains every time more than 0.5 s have gathered: by 10 while the
	/// integer percent is above 20, and by 5 at 20 or below, clamped at 0. For example, 300 of 1000
	/// is 30% and drops to 290, while 150 of 1000 is 15% and drops to 145.
	/// </summary>
	private void UpdateSushiStallDamage()
	{
		if (GameParam.IsActionGameModeTutorial())
		{
			GameParam.SetSushiStallLife(GameParam.GetSushiStallLifeMax());
		}
		else if (this.CheckClear())
		{
			if (this.m_nSushiStallLife == 0)
			{
				this.m_nSushiStallLife = GameParam.GetSushiStallLife();
			}
			GameParam.SetSushiStallLife(this.m_nSushiStallLife);
		}
		else
		{
			this.m_fSushiStallDamage += GlobalParam.s_DeltaTime;
			if (this.m_fSushiStallDamage > 0.5f)
			{
				int sushiStallLife = GameParam.GetSushiStallLife();
				int nLifeMax = GameParam.GetSushiStallLifeMax();
				// A maximum of 0 or below is treated as 1, which keeps the percent division from
				// dividing by zero.
				if (nLifeMax <= 0)
				{
					nLifeMax = 1;
				}
				int nLifePercent = sushiStallLife * 100 / nLifeMax;
				if ((float)nLifePercent > 20f)
				{
					sushiStallLife -= 10;
				}
				else
				{
					sushiStallLife -= 5;
				}
				if (sushiStallLife < 0)
				{
					sushiStallLife = 0;
				}
				GameParam.SetSushiStallLife(sushiStallLife);
				this.m_fSushiStallDamage = 0f;
			}
		}
	}

	/// <summary>
	/// Follows GameParam's pause flag, calling OnPause or OnResume only when it changes. Returns
	/// true while paused so UpdateGamePlay skips the rest of the frame.
	/// </summary>
	private bool UpdatePause()
	{
		if (GameParam.GetPauseFlag() != this.m_bPauseFlag)
		{
			this.m_bPauseFlag = GameParam.GetPauseFlag();
			if (this.m_bPauseFlag)
			{
				SceneAction.OnPause();
			}
			else
			{
				SceneAction.OnResume();
			}
		}
		return this.m_bPauseFlag;
	}

	/// <summary>
	/// Step 0 plays a game-over event if one is due and otherwise goes straight to eGAMEOVER. The
	/// later step waits until no bust-up event is playing.
	/// </summary>
	private void UpdateGameOverEvent()
	{
		if (this.m_nMiddleStatus == 0)
		{
			if (this.CheckStartEvent())
			{
				BustupEventManager.EasySetActionEventMode(false);
				this.StartEvent();
				this.m_nMiddleStatus++;
			}
			else
			{
				this.SetStatus(EACTION_SCENE_STATUS.eGAMEOVER);
			}
		}
		else if (!BustupEventManager.EasyGetPlayEventFlag())
		{
			this.EndEvent();
			// EndEvent turns the pause menu back on, so it is switched off again here.
			GameParam.SetPauseMenuEnable(false);
			this.SetStatus(EACTION_SCENE_STATUS.eGAMEOVER);
		}
	}

	/// <summary>
	/// Step 0 puts the player into cut-in and plays the time-up motion only while the player still
	/// has life. After more than 5 s, the full loading screen opens and the end state takes over.
	/// </summary>
	private void UpdateGameOver()
	{
		if (this.m_nMiddleStatus <= 0)
		{
			GameParam.SetPauseMenuEnable(false);
			CharaPlayer playerChara = CharaManager.GetPlayerChara();
			if (playerChara != null)
			{
				playerChara.SetStatus(ECHARA_STATUS.eCUT_IN);
				if (playerChara.GetLife() > 0)
				{
					playerChara.SetAction(CharaActionID.m_nACT_TIMEUP, true);
				}
			}
			this.m_fSafetyTimer = 0f;
			this.m_nMiddleStatus++;
		}
		else
		{
			this.m_fSafetyTimer += GlobalParam.s_DeltaTime;
			if (this.m_fSafetyTimer > 5f)
			{
				UIManager.EasyOpenUILoadingFull(false, false);
				UIManager.EasySetUILoadingFullRate(0f);
				UIManager.EasySetUILoadingFullDummyProgressMode(true);
				this.SetStatus(EACTION_SCENE_STATUS.eEND_EXEC);
			}
		}
	}

	/// <summary>
	/// Freezes the stage on clear. It ends waves, disables the pause menu, resumes anything paused,
	/// puts the player idle in cut-in, stops all characters, marks the planet cleared and computes
	/// results before any result UI reads them.
	/// </summary>
	private void GameClearLock()
	{
		WaveManager cWaveManager = WaveManager.s_cInstance;
		if (cWaveManager != null)
		{
			cWaveManager.End();
		}
		GameParam.SetPauseMenuEnable(false);
		SceneAction.OnResume();
		BattleUIManager.HideSushiStallSupply();
		CharaPlayer playerChara = CharaManager.GetPlayerChara();
		if (playerChara != null)
		{
			playerChara.SetStatus(ECHARA_STATUS.eCUT_IN);
			playerChara.SetAction(CharaActionID.m_nACT_IDLE, true);
		}
		CharaManager.SetAllForceStop(true);
		GalaxyManager cGalaxyManager = GalaxyManager.s_cInstance;
		if (cGalaxyManager != null)
		{
			cGalaxyManager.PlanetClear();
		}
		GameParam.CalcResult();
		GameObject sushiStallObject = CharaManager.GetSushiStallObject();
		if (sushiStallObject != null)
		{
			SushiStall cSushiStall = sushiStallObject.GetComponent<SushiStall>();
			if (cSushiStall != null)
			{
				cSushiStall.StopSE();
			}
		}
	}

	private void StartGameClearStart()
	{
	}

	/// <summary>
	/// Step 0 calls StartGameClearStart once. The state moves to the clear UI as soon as no bust-up
	/// event is playing, which can happen in that same frame.
	/// </summary>
	private void UpdateGameClearStart()
	{
		if (this.m_nMiddleStatus == 0)
		{
			this.StartGameClearStart();
			this.m_nMiddleStatus++;
		}
		if (!BustupEventManager.EasyGetPlayEventFlag())
		{
			this.SetStatus(EACTION_SCENE_STATUS.eGAMECLEAR_UI);
		}
	}

	/// <summary>
	/// Shows the success banner, text and BGM, stops the action camera and zeroes the safety timer.
	/// </summary>
	private void StartClearUI()
	{
		SoundManager.EasyPlayBGM(SoundLabel.BGM.CUTIN_01, false, 0f, 0f);
		BattleUIManager.ShowGameInfoText(6);
		BattleUIManager.ActionBannerShow(UIActionBanner.ETYPE.eSuccess);
		EffectUtil.WinGame();
		ActionCamera.ForceStop();
		EffectUtil.HidePlayerDash();
		this.m_fSafetyTimer = 0f;
	}

	/// <summary>
	/// Step 0 sends the clear request before the success UI appears. The cut-in starts once the
	/// success banner is no longer showing.
	/// </summary>
	private void UpdateClearUI()
	{
		if (this.m_nMiddleStatus == 0)
		{
			this.m_nMiddleStatus++;
			ObjectManager.EasySetQuickTakeItem(true);
			this.Start_GameClearAPI();
			this.StartClearUI();
		}
		else if (this.m_nMiddleStatus == 1 && !BattleUIManager.ActionBannerIsShowSuccess())
		{
			this.m_nMiddleStatus++;
			this.SetStatus(EACTION_SCENE_STATUS.eGAMECLEAR_CUTIN);
		}
	}

	/// <summary>
	/// Stages the victory cut-in. It returns early without a player. Otherwise it moves the player
	/// onto the stall, or to the initial position in tutorial mode, where the stall hovers at y 50.
	/// It turns the player 180 degrees about Y, parks the stall at y -50, hides objects, characters
	/// and battle UI, and enables the screen button so a touch can skip.
	/// </summary>
	private void StartClearCutin()
	{
		CharaPlayer playerChara = CharaManager.GetPlayerChara();
		if (playerChara == null)
		{
			return;
		}
		GameObject sushiStallObject = CharaManager.GetSushiStallObject();
		if (sushiStallObject != null)
		{
			if (GameParam.IsActionGameModeTutorial())
			{
				playerChara.SetPos(ref playerChara.m_vInitPos);
			}
			else
			{
				Vector3 position = sushiStallObject.transform.position;
				playerChara.SetPos(ref position);
			}
		}
		playerChara.SetStatus(ECHARA_STATUS.eCUT_IN);
		playerChara.SetAction(CharaActionID.m_nACT_CUTIN_WIN, true);
		playerChara.SetRot(Quaternion.Euler(0f, 180f, 0f));
		EffectManager.EasyClearEffectAll();
		EffectManager.EasyHideEffect(EffectID.EEFECT_ID.eEF_VICTORY_01, -1);
		EffectUtil.WinGame();
		if (sushiStallObject != null)
		{
			sushiStallObject.transform.position = new Vector3(0f, -50f, 0f);
		}
		ObjectManager cObjectManager = ObjectManager.s_cInstance;
		if (cObjectManager != null)
		{
			cObjectManager.SetObjectView(false);
		}
		CharaManager.SetAllDraw(false);
		CharaManager.EasyLostSkull();
		BattleUIManager.SetTrackBallRingVisible(false);
		if (this.m_cTrackBall != null)
		{
			this.m_cTrackBall.SetActive(false);
		}
		BattleUIManager.SetActionInfoVisible(false);
		BattleUIManager.EasySet3DUIVisible(false);
		UISkillButton.SetButtonVisible(false);
		UIDodgeButton.SetButtonVisible(false);
		UIActionScreenButton.EasySetEnable(true);
	}

	/// <summary>
	/// Step 1 waits for the clear request. OK moves on to step 2, any error result goes to
	/// eERROR_EXEC, and NONE keeps waiting until 60 s pass, which also goes to eERROR_EXEC. Step 2
	/// ends on a touch, on the camera finishing or after 15 s, and skips the player motion and
	/// camera if the camera has not finished.
	/// </summary>
	private void UpdateClearCutin()
	{
		if (this.m_nMiddleStatus == 0)
		{
			this.m_nMiddleStatus++;
			this.StartClearCutin();
			this.m_fSafetyTimer = 0f;
		}
		else if (this.m_nMiddleStatus == 1)
		{
			this.m_fSafetyTimer += GlobalParam.s_DeltaTime;
			if (this.m_fSafetyTimer >= 60f)
			{
				this.SetStatus(EACTION_SCENE_STATUS.eERROR_EXEC);
			}
			else
			{
				switch (this.m_eGameClearAPIResult)
				{
				case SceneAction.EGAMECLEAR_API_RESULT.OK:
					this.m_fSafetyTimer = 0f;
					this.m_nMiddleStatus++;
					break;
				case SceneAction.EGAMECLEAR_API_RESULT.REOPEN:
				case SceneAction.EGAMECLEAR_API_RESULT.RETURN_TITLE:
				case SceneAction.EGAMECLEAR_API_RESULT.UNDEFINE:
					this.SetStatus(EACTION_SCENE_STATUS.eERROR_EXEC);
					break;
				case SceneAction.EGAMECLEAR_API_RESULT.NONE:
					break;
				default:
					DBGLog.Error("[ERROR] SceneAction.UpdateResultAPI() : Unknown...");
					break;
				}
			}
		}
		else if (this.m_nMiddleStatus == 2)
		{
			bool bTouch = false;
			bool bCameraEnd = false;
			bool bTimeOver = false;
			this.m_fSafetyTimer += GlobalParam.s_DeltaTime;
			if (this.m_fSafetyTimer >= 15f)
			{
				bTimeOver = true;
			}
			if (UIActionScreenButton.EasyGetTouch())
			{
				bTouch = true;
			}
			bCameraEnd = EventCamera.EasyIsEnd();
			if (bTouch || bCameraEnd || bTimeOver)
			{
				if (!bCameraEnd)
				{
					CharaManager.SkipPlayerMotion();
					EventCamera.EasySkipCamera();
				}
				UIActionScreenButton.EasySetEnable(false);
				this.SetStatus(EACTION_SCENE_STATUS.eBEFORE_RESULT_EVENT_PLAY);
			}
		}
	}

	/// <summary>
	/// Briefly activates the result UI only to reset its challenge-clear flags, then deactivates
	/// it. It is called at game start.
	/// </summary>
	private void InitResultChallengeClear()
	{
		SceneAction_UI.EasySetActiveUIResult(true, false);
		UIResult cUIResult = UISceneManager.GetUIBase(EUI_TYPE.eUIRESULT) as UIResult;
		if (cUIResult != null)
		{
			cUIResult.InitChallengeClearFlag();
		}
		SceneAction_UI.EasySetActiveUIResult(false, false);
	}

	/// <summary>
	/// If APIManager has no instance, no request is sent and the result stays NONE.
	/// UpdateClearCutin then reaches eERROR_EXEC after 60 s.
	/// </summary>
	private void Start_GameClearAPI()
	{
		bool tutorial = GameParam.IsActionGameModeTutorial();
		this.m_eGameClearAPIResult = SceneAction.EGAMECLEAR_API_RESULT.NONE;
		if (APIManager.GetInstance() != null)
		{
			ResultEntity param = GameParamUtil.CreateResultEntity(tutorial);
			APIManager.GetInstance().ClearQuest(new APIResultCallback(this.CB_GameClearAPI), GameParam.GetActionPlanetID(), param);
			BustupEventManager.EasySetActionEventMode(false);
		}
	}

	/// <summary>
	/// Maps the client result to the enum. Any client result other than OK, reopen or
	/// return-to-title becomes UNDEFINE, which UpdateClearCutin treats as an error.
	/// </summary>
	private void CB_GameClearAPI(APIResult result)
	{
		if (result.m_eClientResult == EAPI_CL_RESULT.eOK)
		{
			this.m_eGameClearAPIResult = SceneAction.EGAMECLEAR_API_RESULT.OK;
		}
		else if (result.m_eClientResult == EAPI_CL_RESULT.eREOPEN)
		{
			this.m_eGameClearAPIResult = SceneAction.EGAMECLEAR_API_RESULT.REOPEN;
		}
		else if (result.m_eClientResult == EAPI_CL_RESULT.eRETURN_TITLE)
		{
			this.m_eGameClearAPIResult = SceneAction.EGAMECLEAR_API_RESULT.RETURN_TITLE;
		}
		else
		{
			DBGLog.Error("[ERROR] SceneAction.GameClearAPICallback() : Error...");
			this.m_eGameClearAPIResult = SceneAction.EGAMECLEAR_API_RESULT.UNDEFINE;
		}
	}

	/// <summary>
	/// Tutorial skips the result UI and goes straight to the after-result event. Otherwise step 0
	/// opens the result UI and BGM, and the state leaves once that UI stops executing, a check that
	/// also runs in step 0's frame. Later frames only keep counting the sub-step.
	/// </summary>
	private void UpdateResult()
	{
		if (this.m_nMiddleStatus == 0)
		{
			this.m_nMiddleStatus++;
			CharaManager.SetAllForceStop(true);
			if (GameParam.IsActionGameModeTutorial())
			{
				this.SetStatus(EACTION_SCENE_STATUS.eAFTER_RESULT_EVENT_PLAY);
				return;
			}
			SceneAction_UI.EasySetActiveUIResult(true, true);
			SoundManager.EasyPlayBGM(SoundLabel.BGM.RESULT_01, false, 0f, 0f);
		}
		else
		{
			this.m_nMiddleStatus++;
		}
		if (!UISceneManager.GetUIExec(EUI_TYPE.eUIRESULT))
		{
			this.SetStatus(EACTION_SCENE_STATUS.eAFTER_RESULT_EVENT_PLAY);
		}
	}

	/// <summary>
	/// Step 0 opens the full loading screen. The scene changes to "SceneUpdate" once the loading
	/// screen reports open.
	/// </summary>
	private void UpdateEndExec()
	{
		if (this.m_nMiddleStatus == 0)
		{
			this.m_nMiddleStatus++;
			UIManager.EasyOpenUILoadingFull(false, false);
			UIManager.EasySetUILoadingFullRate(0f);
			UIManager.EasySetUILoadingFullDummyProgressMode(true);
		}
		else if (UIManager.EasyGetOpenUILoadingFull())
		{
			this.SetStatus(EACTION_SCENE_STATUS.eEND);
			SceneManager.ChangeScene("SceneUpdate");
		}
	}

	/// <summary>
	/// Shows a one-button error dialog. When it is answered, whatever the button result, the scene
	/// changes to "SceneAppStart".
	/// </summary>
	private void UpdateErrorExec()
	{
		bool bResultOK = false;
		if (this.m_nMiddleStatus == 0)
		{
			UIManager.Easy_SystemDialogOpen_Button1(EGAMETEXT.DIALOG_TITLE_ERROR, EGAMETEXT.DIALOG_MESSAGE_ILLEGAL, EGAMETEXT.OK);
			this.m_nMiddleStatus++;
		}
		else if (this.m_nMiddleStatus == 1 && UIManager.Easy_SystemDialog_CheckResult(ref bResultOK))
		{
			this.m_nMiddleStatus++;
			SceneManager.ChangeScene("SceneAppStart");
			this.SetStatus(EACTION_SCENE_STATUS.eEND);
		}
	}

	/// <summary>
	/// Step 0 fills the loading rate, and step 1 closes the loading screen. If a start event is
	/// due, the game is paused with the event pause flag cleared, the camera keeps updating for
	/// more than 0.5 s, and then the event plays. The last step waits for the event to finish
	/// before game start.
	/// </summary>
	private void UpdateStartEvent()
	{
		if (this.m_nMiddleStatus == 0)
		{
			UIManager.EasySetUILoadingFullRate(1f);
			this.m_nMiddleStatus++;
		}
		else if (this.m_nMiddleStatus == 1)
		{
			UIManager.EasyCloseUILoadingFull();
			if (this.CheckStartEvent())
			{
				GameParam.SetEventPauseFlag(false);
				SceneAction.OnPause();
				this.m_fSafetyTimer = 0f;
				this.m_nMiddleStatus++;
			}
			else
			{
				this.SetStatus(EACTION_SCENE_STATUS.eGAME_START);
			}
		}
		else if (this.m_nMiddleStatus == 2)
		{
			ActionCamera.EasyUpdateCamera(false);
			this.m_fSafetyTimer += GlobalParam.s_DeltaTime;
			if (this.m_fSafetyTimer > 0.5f)
			{
				this.StartEvent();
				this.m_nMiddleStatus++;
			}
		}
		else if (!BustupEventManager.EasyGetPlayEventFlag())
		{
			this.EndEvent();
			this.SetStatus(EACTION_SCENE_STATUS.eGAME_START);
		}
	}

	/// <summary>
	/// Completes in a single frame: start BGM, banner and sound, pause menu enabled, challenge
	/// flags reset, then play.
	/// </summary>
	private void UpdateGameStart()
	{
		if (this.m_nMiddleStatus == 0)
		{
			this.m_nMiddleStatus++;
		}
		SoundManager.EasyPlayBGM(this.m_eActionBGMID, false, 0f, 0f);
		BattleUIManager.ActionBannerShow(UIActionBanner.ETYPE.eStart);
		SoundManager.EasyPlaySE(SoundLabel.SE.START01, null, false, 0f);
		GameParam.SetPauseMenuEnable(true);
		this.InitResultChallengeClear();
		this.SetStatus(EACTION_SCENE_STATUS.ePLAY);
	}

	/// <summary>
	/// Returns to play once the in-play event has finished.
	/// </summary>
	private void UpdateActionEvent()
	{
		if (!BustupEventManager.EasyGetPlayEventFlag())
		{
			this.EndEvent();
			this.SetStatus(EACTION_SCENE_STATUS.ePLAY);
		}
	}

	/// <summary>
	/// Same pattern as UpdateResultEvent, but it checks for a before-result event and continues to
	/// eRESULT.
	/// </summary>
	private void UpdateBeforeResultEvent()
	{
		if (this.m_nMiddleStatus == 0)
		{
			this.m_nMiddleStatus++;
			if (this.CheckStartEvent())
			{
				this.StartEvent();
			}
			else
			{
				this.SetStatus(EACTION_SCENE_STATUS.eRESULT);
			}
		}
		else if (!BustupEventManager.EasyGetPlayEventFlag())
		{
			this.EndEvent();
			this.SetStatus(EACTION_SCENE_STATUS.eRESULT);
		}
	}

	/// <summary>
	/// Step 0 plays an after-result event if one is due. The state moves to eEND_EXEC either at
	/// once or once that event finishes.
	/// </summary>
	private void UpdateResultEvent()
	{
		if (this.m_nMiddleStatus == 0)
		{
			this.m_nMiddleStatus++;
			if (this.CheckStartEvent())
			{
				this.StartEvent();
			}
			else
			{
				this.SetStatus(EACTION_SCENE_STATUS.eEND_EXEC);
			}
		}
		else if (!BustupEventManager.EasyGetPlayEventFlag())
		{
			this.EndEvent();
			this.SetStatus(EACTION_SCENE_STATUS.eEND_EXEC);
		}
	}

	/// <summary>
	/// No event starts while the game is paused. Each event state asks OccurEventUtility for its
	/// own kind of event, and any state not listed returns false. A positive ID means an event is
	/// due; the ID and whether it needs a pause are stored for StartEvent.
	/// </summary>
	private bool CheckStartEvent()
	{
		if (GameParam.GetPauseFlag())
		{
			return false;
		}
		bool result = false;
		switch (this.m_eStatus)
		{
		case EACTION_SCENE_STATUS.eSTART_EVENT_PLAY:
			this.m_nPlayEventID = OccurEventUtility.CheckStartEventStart();
			if (this.m_nPlayEventID > 0)
			{
				this.m_bPlayEventPause = BustupEventManager.EasyCheckEventGamePause(this.m_nPlayEventID);
				result = true;
			}
			break;
		case EACTION_SCENE_STATUS.ePLAY:
			this.m_nPlayEventID = OccurEventUtility.CheckStartEventPlay();
			if (this.m_nPlayEventID > 0)
			{
				this.m_bPlayEventPause = BustupEventManager.EasyCheckEventGamePause(this.m_nPlayEventID);
				result = true;
			}
			break;
		case EACTION_SCENE_STATUS.eGAMEOVER_EVENT_PLAY:
			this.m_nPlayEventID = OccurEventUtility.CheckStartEventGameOver();
			if (this.m_nPlayEventID > 0)
			{
				this.m_bPlayEventPause = BustupEventManager.EasyCheckEventGamePause(this.m_nPlayEventID);
				result = true;
			}
			break;
		case EACTION_SCENE_STATUS.eAFTER_RESULT_EVENT_PLAY:
			this.m_nPlayEventID = OccurEventUtility.CheckStartEventResult();
			if (this.m_nPlayEventID > 0)
			{
				this.m_bPlayEventPause = BustupEventManager.EasyCheckEventGamePause(this.m_nPlayEventID);
				result = true;
			}
			break;
		case EACTION_SCENE_STATUS.eBEFORE_RESULT_EVENT_PLAY:
			this.m_nPlayEventID = OccurEventUtility.CheckStartEventBeforeResult();
			if (this.m_nPlayEventID > 0)
			{
				this.m_bPlayEventPause = BustupEventManager.EasyCheckEventGamePause(this.m_nPlayEventID);
				result = true;
			}
			break;
		}
		return result;
	}

	/// <summary>
	/// Pauses the game and disables the pause menu only for events that ask for it, then plays the
	/// event and stops the stall's sound.
	/// </summary>
	private void StartEvent()
	{
		if (this.m_nPlayEventID > 0)
		{
			if (this.m_bPlayEventPause)
			{
				GameParam.SetEventPauseFlag(true);
				SceneAction.OnPause();
				GameParam.SetPauseMenuEnable(false);
			}
			BustupEventManager.EasyPlayEvent(this.m_nPlayEventID, false);
			GameObject sushiStallObject = CharaManager.GetSushiStallObject();
			SushiStall sushiStall = (!(sushiStallObject != null)) ? null : sushiStallObject.GetComponent<SushiStall>();
			if (sushiStall != null)
			{
				sushiStall.StopSE();
			}
		}
	}

	/// <summary>
	/// Always clears the event pause, re-enables the pause menu and resumes, even when StartEvent
	/// did not pause. The stall sound restarts only while the player is alive.
	/// </summary>
	private void EndEvent()
	{
		GameParam.SetEventPauseFlag(false);
		GameParam.SetPauseMenuEnable(true);
		SceneAction.OnResume();
		this.m_nPlayEventID = 0;
		if (!CharaManager.IsPlayerDead())
		{
			GameObject sushiStallObject = CharaManager.GetSushiStallObject();
			SushiStall sushiStall = (!(sushiStallObject != null)) ? null : sushiStallObject.GetComponent<SushiStall>();
			if (sushiStall != null)
			{
				sushiStall.RestartSE();
			}
		}
	}

	/// <summary>
	/// Reverses the scene setup: shows the world background and ends the action in the parameters,
	/// drops, characters and objects.
	/// </summary>
	public override void OnDisableScene()
	{
		UIManager.EasyActiveWorldBG(true);
		GameParam.ActionEnd();
		DropManager.EasyResetDropInfo();
		CharaManager.EasyActionEnd();
		ObjectManager cObjectManager = ObjectManager.s_cInstance;
		if (cObjectManager != null)
		{
			cObjectManager.EndAction();
		}
	}

	/// <summary>
	/// Pauses characters, the action camera and effects together. OnResume undoes the same three.
	/// </summary>
	public static void OnPause()
	{
		CharaManager.OnPause();
		ActionCamera.OnPause();
		EffectManager.OnPause();
	}

	public static void OnResume()
	{
		CharaManager.OnResume();
		ActionCamera.OnResume();
		EffectManager.OnResume();
	}

	/// <summary>
	/// Tutorial clears at 12 or more kills, and boss mode when the sky result is above 0. Every
	/// other mode returns the latch kept by SafeClearFlag, which stays set unless
	/// SetClearSky(false) clears it.
	/// </summary>
	private bool CheckClear()
	{
		EACTION_GAME_MODE actionGameMode = GameParam.GetActionGameMode();
		if (actionGameMode == EACTION_GAME_MODE.TUTORIAL)
		{
			if (GameParam.GetResultPlayerKillNum() >= c_nTutorialClearKill)
			{
				return true;
			}
		}
		else if (actionGameMode == EACTION_GAME_MODE.BOSS)
		{
			if (GameParam.GetResultSky() > 0)
			{
				return true;
			}
		}
		else
		{
			this.SafeClearFlag();
			if (this.m_bClearSky)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Raw clear condition without the latch. In normal mode, for example, 20 sold against a goal
	/// of 20 returns true.
	/// </summary>
	public static bool IsClear()
	{
		EACTION_GAME_MODE actionGameMode = GameParam.GetActionGameMode();
		if (actionGameMode == EACTION_GAME_MODE.TUTORIAL)
		{
			if (GameParam.GetResultPlayerKillNum() >= c_nTutorialClearKill)
			{
				return true;
			}
		}
		else
		{
			if (actionGameMode != EACTION_GAME_MODE.BOSS)
			{
				return GameParam.GetResultSellFoodNum() >= GameParam.GetClearFoodNum();
			}
			if (GameParam.GetResultSky() > 0)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// While the raw condition holds, adds at most one frame's time per frame and latches the clear
	/// after more than 30 s. It latches at once if the stall has no seated character. Time gathered
	/// is not reset on frames where the condition is false.
	/// </summary>
	private void SafeClearFlag()
	{
		if (SceneAction.IsClear())
		{
			if (this.m_nClearSkyFrame != Time.frameCount)
			{
				this.m_nClearSkyFrame = Time.frameCount;
				this.m_fClearSkyTime += GlobalParam.s_DeltaTime;
			}
			if (this.m_fClearSkyTime > 30f)
			{
				this.m_bClearSky = true;
			}
			GameObject sushiStallObject = CharaManager.GetSushiStallObject();
			if (sushiStallObject != null)
			{
				SushiStall cSushiStall = sushiStallObject.GetComponent<SushiStall>();
				if (cSushiStall != null)
				{
					bool bSeatEmpty = true;
					int seatCount = cSushiStall.GetSeatCount();
					for (int i = 0; i < seatCount; i++)
					{
						if (cSushiStall.GetSeatChara(i) != null)
						{
							bSeatEmpty = false;
							break;
						}
					}
					if (bSeatEmpty)
					{
						this.m_bClearSky = true;
					}
				}
			}
		}
	}

	/// <summary>
	/// Lets other code set or clear the latch directly. It does nothing without an instance.
	/// </summary>
	public static void SetClearSky(bool bSkyFlag = true)
	{
		if (SceneAction.s_cInstance != null)
		{
			SceneAction.s_cInstance.m_bClearSky = bSkyFlag;
		}
	}

	public static int GetTutorialClearNum()
	{
		return c_nTutorialClearKill;
	}

	/// <summary>
	/// In tutorial mode the stall is placed above the player at y 50. UpdateTutorial repeats this
	/// every frame and refills the player's life.
	/// </summary>
	private void StartTutorial()
	{
		GameObject sushiStallObject = CharaManager.GetSushiStallObject();
		CharaPlayer playerChara = CharaManager.GetPlayerChara();
		if (playerChara != null && sushiStallObject != null)
		{
			Vector3 position = playerChara.m_vPos;
			position.y = 50f;
			sushiStallObject.transform.position = position;
		}
	}

	private void UpdateTutorial()
	{
		GameObject sushiStallObject = CharaManager.GetSushiStallObject();
		CharaPlayer playerChara = CharaManager.GetPlayerChara();
		if (playerChara != null && sushiStallObject != null)
		{
			Vector3 position = playerChara.m_vPos;
			position.y = 50f;
			sushiStallObject.transform.position = position;
			playerChara.SetLife(playerChara.GetLifeMax());
		}
	}

	/// <summary>
	/// StartBoss shows a goal of 1, but OnEnableScene shows the clear food count right after it.
	/// </summary>
	private void StartBoss()
	{
		CharaManager.StartBossStage();
		BattleUIManager.ShowGoalSushiCount(1);
	}

	public float CalcTimeMax()
	{
		return GameParam.GetLimitTime();
	}

	/// <summary>
	/// Always returns false. GetRestTime below returns a fixed value, and this class keeps no
	/// countdown.
	/// </summary>
	public static bool CheckTimeOver()
	{
		return false;
	}

	public static float GetRestTime()
	{
		return 59940f;
	}

	/// <summary>
	/// When the countdown reaches 0, the first matching rule picks the text: player life under 40%
	/// (held 3 s), stall under 10%, stall under 25%, pending damage info, quest clear, tutorial, no
	/// seat, then no food with a seat (each held 5 s). With no match, the rules are checked again
	/// next frame. For example, 30 of 100 life gives 0.3, so ID 28 is shown.
	/// </summary>
	private void UpdateInfoBar()
	{
		int nInfoID = -1;
		this.m_cInfoBar.m_fChangeTime -= GlobalParam.s_DeltaTime;
		if (this.m_cInfoBar.m_fChangeTime < 0f)
		{
			this.m_cInfoBar.m_fChangeTime = 0f;
			bool sushiStallSeat = GameParam.GetSushiStallSeat(-1);
			float fStallLifePercent = 100f;
			if (GameParam.GetSushiStallLifeMax() > 0)
			{
				fStallLifePercent = 100f * (float)GameParam.GetSushiStallLife() / (float)GameParam.GetSushiStallLifeMax();
			}
			float fPlayerLifeRate = 1f;
			CharaPlayer playerChara = CharaManager.GetPlayerChara();
			if (playerChara != null)
			{
				fPlayerLifeRate = (float)playerChara.GetLife() / (float)playerChara.GetLifeMax();
			}
			if (fPlayerLifeRate < 0.4f)
			{
				nInfoID = 28;
				this.m_cInfoBar.m_fChangeTime = 3f;
			}
			else if (fStallLifePercent < 10f)
			{
				nInfoID = 29;
				this.m_cInfoBar.m_fChangeTime = 5f;
			}
			else if (fStallLifePercent < 25f)
			{
				nInfoID = 21;
				this.m_cInfoBar.m_fChangeTime = 5f;
			}
			else if (GameParam.GetSushiStallDamageInfo())
			{
				nInfoID = 27;
				this.m_cInfoBar.m_fChangeTime = 5f;
				// The damage notice is used up once shown, as is m_bQuestClear below.
				GameParam.SetSushiStallDamageInfo(false);
			}
			else if (this.m_bQuestClear)
			{
				nInfoID = 20;
				this.m_cInfoBar.m_fChangeTime = 5f;
				this.m_bQuestClear = false;
			}
			else if (GameParam.IsActionGameModeTutorial())
			{
				nInfoID = 30;
				this.m_cInfoBar.m_fChangeTime = 5f;
			}
			else if (!sushiStallSeat && !GameParam.IsActionGameModeBoss())
			{
				nInfoID = 24;
				this.m_cInfoBar.m_fChangeTime = 5f;
			}
			else if (GameParam.GetSushiStallFoodNum() == 0 && sushiStallSeat && !GameParam.IsActionGameModeBoss())
			{
				nInfoID = 22;
				this.m_cInfoBar.m_fChangeTime = 5f;
			}
		}
		// The text is sent to the UI only when the ID differs from the one shown last.
		if (nInfoID != -1 && this.m_cInfoBar.m_nID != nInfoID)
		{
			BattleUIManager.ShowGameInfoText(nInfoID);
			this.m_cInfoBar.m_nID = nInfoID;
		}
	}

	public static void SetActionPanicFlag(bool bFlag)
	{
		if (SceneAction.s_cInstance != null)
		{
			SceneAction.s_cInstance.m_bPanicFlag = bFlag;
		}
	}

	public static void SetQuestClearFlag(bool bFlag = true)
	{
		if (SceneAction.s_cInstance != null)
		{
			SceneAction.s_cInstance.m_bQuestClear = bFlag;
		}
	}

	/// <summary>
	/// True only with an instance, stall life at 0 and the grace countdown used up.
	/// </summary>
	public static bool GetSushiStallDead()
	{
		return !(SceneAction.s_cInstance == null) && GameParam.GetSushiStallLife() <= 0 && SceneAction.s_cInstance.m_fSushiStallLifeTime <= 0f;
	}

	public static SoundLabel.BGM GetActionPlanetBGMID()
	{
		if (SceneAction.s_cInstance != null)
		{
			return SceneAction.s_cInstance.m_eActionBGMID;
		}
		// Returns DUMMY when there is no live instance.
		return SoundLabel.BGM.DUMMY;
	}

	/// <summary>
	/// NONE means waiting for an answer, and UNDEFINE means an unrecognized client result.
	/// </summary>
	private enum EGAMECLEAR_API_RESULT
	{
		UNDEFINE,
		NONE,
		OK,
		REOPEN,
		RETURN_TITLE
	}
}
