/*
 * Drives the world selection scene as a per-frame state machine: Update dispatches on m_eStatus,
 * and each handler uses m_bStateInit and m_nStateStep, both reset by ChangeState, to run
 * multi-frame steps. OnEnableScene runs Init, which picks a valid start planet and shows the world
 * UI. The event check waits for that, then either plays a start event or goes to planet selection.
 * Picking a planet sends the pending sushi and then enemy collection checks to the server, after
 * which the UI closes, loading is shown and the scene changes to SceneAction. Start registers the
 * static instance used by EasySetStallLightEnable.
 */
using UnityEngine;

//*
//* ワールドシーン[SceneWorld.cs]
//*
public class SceneWorld : SceneObject
{

    //-------------------------------------------
    // 定数
    //-------------------------------------------
    const int c_nNonSelect = -1;

    private const int c_nSpaceX = 10;     // 要素間のスペース
    private const int c_nSpaceY = 40;     // 要素間のスペース
    private const int c_nCursorSpace = 10; // カーソルのマージン
    private const int c_nCursorMax = 7;   // ワールドリストに一気に表示できるカーソルの最大数
    private const int c_nBeforeNextTab = 8;	// 変更前の画像数
    private const int c_nMaxTab = 8;	// 画像数

    //-------------------------------------------
    // パラメータ
    //-------------------------------------------
    public float BUTTON_SIZE = 64.0f;       // ボタンのサイズ
    public float BUTTON_TOP_X = 1.0f;
    public float BUTTON_TOP_Y = 2.0f;

    /// <summary>
    /// Set to SceneAction when a planet is picked and to SceneAppStart on error. UpdateEndExec
    /// skips the loading screen only for SceneAppStart.
    /// </summary>
    private string m_strNextScene = "SceneAppStart"; // 終了時の遷移先シーン
    public UIWorld m_UIWorld;               // UIルートオブジェクト
    private EWORLD_SCENE_STATUS m_eStatus;    // シーンステータス
    private int m_nSelectMapID;               // ワールドリストで選択したID
    private bool m_bDebugButtonView;          // デバック時はボタン表示するか？
    private int m_nStartID;                  // 開始番号

    // ステート用
    bool m_bStateInit; // ステート遷移直後
    /// <summary>
    /// Sub-step within the current state; the multi-frame handlers advance it at most one step per
    /// Update.
    /// </summary>
    int m_nStateStep;  // ステート進行
    /// <summary>
    /// Each flag is set false when a request is issued, and true by its callback or when there is
    /// nothing to send. The two collection states wait on them.
    /// </summary>
    bool m_bSendEnemyCollectionCheckEnd; // 図鑑チェックサーバー送信が完了したか
    bool m_bSendSushiCollectionCheckEnd; // 図鑑チェックサーバー送信が完了したか
    /// <summary>
    /// Set by Init and cleared by OnDisableScene; UpdateEventCheck waits for it.
    /// </summary>
    bool m_bGalaxyInitialized;

    //-------------------------------------------
    // get set
    //-------------------------------------------
    //シーン変更
    void ChangeState(EWORLD_SCENE_STATUS eState)
    {
        // Every state change resets m_bStateInit and m_nStateStep, so the next handler's first
        // call runs its setup branch and starts from step 0.
        m_eStatus = eState;

        // ステート変更最初のフレームのみtrueにする
        m_bStateInit = false;
        m_nStateStep = 0;
    }

    //User初期化
    private void Init() {
        // Runs on each scene enable; it resets the selection that Start left at c_nNonSelect (-1)
        // and switches the game scene to eGALAXY.
        m_nSelectMapID = 0;
        GameSceneManager.SetScene(GameSceneManager.ESCENE.eGALAXY);

        m_UIWorld.SetLockClick(false);

        m_UIWorld.gameObject.SetActive(true);

        int start_planet_id = GameParam.GetActionPlanetID();
        if(GalaxyManager.s_cInstance != null) {
            GalaxyManager.s_cInstance.InitGalaxyList();
            // If the saved action planet is not opened, the first opened planet replaces it and is
            // saved. The world background page and the top world UI are then moved to that
            // planet's galaxy.
            if (!GalaxyManager.s_cInstance.IsPlanetOpened(start_planet_id)) {
                start_planet_id = GalaxyManager.s_cInstance.GetPlanetOpenedBegin();
                GameParam.SetActionPlanetID(start_planet_id);
                UIWorldBG world_bg = UISceneManager.GetUIBase(EUI_TYPE.eUIWORLDBG) as UIWorldBG;
                if (world_bg != null && GalaxyManager.s_cInstance != null) {
                    int galaxy_id = GalaxyManager.s_cInstance.GetGalaxyIdByPlanetId(GameParam.GetActionPlanetID());
                    world_bg.ChangePageFirst(galaxy_id);
                    UITopWorld ui_top_world = UISceneManager.GetUIBase(EUI_TYPE.eUITOPWORLD) as UITopWorld;
                    if (ui_top_world != null) {
                        ui_top_world.SetGalaxyID(galaxy_id);
                    }
                }
            }
        }
        UISceneManager.UIChange(EUI_TYPE.eUIWORLD, true);
        m_UIWorld.Show();
        // Set last, so UpdateEventCheck only proceeds once the world UI has been shown.
        m_bGalaxyInitialized = true;
    }

    /// <summary>
    /// Does nothing before Start has registered an instance or when no stall light is assigned.
    /// </summary>
    public static void EasySetStallLightEnable(bool bFlag) {
        if (s_cInstance != null && s_cInstance.m_cStallPointLight != null) {
            s_cInstance.m_cStallPointLight.enabled = bFlag;
        }
    }


    /// <summary>
    /// Starts the space BGM, sets a black ambient light and restarts the state machine at eINIT
    /// before Init prepares the UI.
    /// </summary>
    public override void OnEnableScene() {
        SoundManager.EasyPlayBGM(SoundLabel.BGM.SPACE_01, false);
        RenderSettings.ambientLight = Color.black;

        ChangeState(EWORLD_SCENE_STATUS.eINIT);
        Init();
    }

    /// <summary>
    /// eEND makes Update idle. Clearing m_bGalaxyInitialized makes the next event check wait for
    /// the next Init.
    /// </summary>
    public override void OnDisableScene() {
        // 有効解除
        m_eStatus = EWORLD_SCENE_STATUS.eEND;
        m_UIWorld.gameObject.SetActive(false);

        m_bGalaxyInitialized = false;
    }

    [SerializeField]
    private Light m_cStallPointLight;
    private static SceneWorld s_cInstance = null;

    //-------------------------------------------
    // 関数
    //-------------------------------------------

    // 起動時に行う処理
    void Start()
    {
        // Registers the instance for EasySetStallLightEnable and looks up UIWorld when none is
        // assigned. The world UI stays hidden until OnEnableScene calls Init.
        s_cInstance = this;

        UIManager.EasyActiveWorldBG(true);

        if (m_UIWorld == null)
        {
            m_UIWorld = GameObject.FindObjectOfType<UIWorld>();
        }

        m_UIWorld.SetLockClick( false );
        m_nSelectMapID = c_nNonSelect;

        m_UIWorld.gameObject.SetActive(false);

        // 初期化中
        ChangeState(EWORLD_SCENE_STATUS.eINIT);
    }

    //-------------------------------------------
    // 関数
    //-------------------------------------------
    // 更新処理
    void Update()
    {
        // Runs one handler per frame for the current state. eEND does nothing, and an unknown
        // state is only logged.
        switch (m_eStatus)
        {
            case EWORLD_SCENE_STATUS.eINIT: {
                    UpdateInit();
                    break;
                }
            case EWORLD_SCENE_STATUS.eEVENT_CHECK: {
                    UpdateEventCheck();
                    break;
                }
            case EWORLD_SCENE_STATUS.eEVENT_PLAY: {
                    UpdateEventPlay();
                    break;
                }
            case EWORLD_SCENE_STATUS.eSELECT_WORLD: {
                    UpdateSelectWorld();
                    break;
                }
            case EWORLD_SCENE_STATUS.eSV_SEND_SUSHI_COLLECTION: {
                    UpdateServerSendSushiCollection();
                    break;
                }
            case EWORLD_SCENE_STATUS.eSV_SEND_ENEMY_COLLECTION: {
                    UpdateServerSendEnemyCollection();
                    break;
                }
            case EWORLD_SCENE_STATUS.eERROR: {
                    UpdateError();
                    break;
                }

            case EWORLD_SCENE_STATUS.eEND_EXEC: {
                    UpdateEndExec();
                    break;
                }
            case EWORLD_SCENE_STATUS.eEND: {
                    break;
                }
            default: {
                    DBGLog.Error("[ERROR] SceneWorld.State_Update() : m_eStatus is error... [ID] " + m_eStatus.ToString());
                    break;
                }
        }
    }
    //-------------------------------------------
    // 関数
    //-------------------------------------------
    void UpdateInit()
    {
        // Moves straight on; UpdateEventCheck then waits for Init to finish.
        ChangeState(EWORLD_SCENE_STATUS.eEVENT_CHECK);
    }

    /// <summary>
    /// Step 0 sets the full loading screen rate to 1.0. On the next frame, step 1 closes it and
    /// checks for a start event. With an event, top menu clicks are locked and eEVENT_PLAY waits
    /// for it; otherwise clicks are unlocked and world selection begins.
    /// </summary>
    void UpdateEventCheck() {
        if (!m_bGalaxyInitialized) {
            return;
        }

        if (!m_bStateInit) {
            m_bStateInit = true;
            m_nStateStep = 0;
        }

        if (m_nStateStep == 0) {
            //フェードアウト開始
            UIManager.EasySetUILoadingFullRate(1.0f);
            ++m_nStateStep;
        } else if (m_nStateStep == 1) {
            ++m_nStateStep;
            UIManager.EasyCloseUILoadingFull();
            bool bStartCheck = OccurEventUtility.CheckStartEventWorldSelect();
            if (bStartCheck) {
                UISceneManager.ClickLockMenuTop(true);
                GameSceneManager.SetScene(GameSceneManager.ESCENE.eGALAXY_EVENT);
                ChangeState(EWORLD_SCENE_STATUS.eEVENT_PLAY);
            } else {
                UISceneManager.ClickLockMenuTop(false);
                GameSceneManager.SetScene(GameSceneManager.ESCENE.eGALAXY);
                ChangeState(EWORLD_SCENE_STATUS.eSELECT_WORLD);
            }
        }
    }

    void UpdateEventPlay() {
        // Polled each frame until the event reports finished, then unlocks the top menu and
        // switches to world selection.
        if (OccurEventUtility.CheckFinishEvent()) {
            UISceneManager.ClickLockMenuTop(false);
            GameSceneManager.SetScene(GameSceneManager.ESCENE.eGALAXY);
            ChangeState(EWORLD_SCENE_STATUS.eSELECT_WORLD);
        }
    }

    //-------------------------------------------
    // 関数
    //-------------------------------------------
    void UpdateSelectWorld()
    {
        //ステートが始まった瞬間に実行する処理
        if ( !m_bStateInit )
        {
            m_bStateInit = true;
        }

        // When the world UI reports a selection, the chosen planet becomes the action planet, but
        // only if GalaxyManager exists. The next scene becomes SceneAction, and the collection
        // checks start with sushi.
        if ( m_UIWorld != null && m_UIWorld.IsSelected() ) {
            CharaManager.DeleteUIChara();
            m_nSelectMapID = m_UIWorld.GetSelectPlanetID();
            if(GalaxyManager.s_cInstance != null) {
                GameParam.SetActionPlanetID(m_nSelectMapID);
            }
            m_strNextScene = "SceneAction"; // 終了時の遷移先シーン
            ChangeState(EWORLD_SCENE_STATUS.eSV_SEND_SUSHI_COLLECTION);
        }
    }

    //-------------------------------------------
    // 関数
    //-------------------------------------------
    void UpdateServerSendSushiCollection()
    {
        //ステートが始まった瞬間に実行する処理
        if (!m_bStateInit)
        {
            // Step 0 sends the pending sushi collection check list. Step 1 waits for
            // m_bSendSushiCollectionCheckEnd, then clears the list and moves to the enemy
            // collection check.
            m_bStateInit = true;
            m_nStateStep = 0;
        }

        if (m_nStateStep == 0)
        {
            Start_API_SushiCollectionCheckData();
            ++m_nStateStep;
        }
        else if (m_nStateStep == 1)
        {
            if (m_bSendSushiCollectionCheckEnd)
            {
                // The pending list is cleared only once the send has finished.
                GameParam.ResetSushiCollectionRegistCheckList();
                ++m_nStateStep;
                ChangeState(EWORLD_SCENE_STATUS.eSV_SEND_ENEMY_COLLECTION);
            }
        }
    }

    //-------------------------------------------
    // 関数
    //-------------------------------------------
    void UpdateServerSendEnemyCollection()
    {
        //ステートが始まった瞬間に実行する処理
        if (!m_bStateInit)
        {
            // Same two steps as the sushi state, for the enemy collection; when done it goes to
            // eEND_EXEC to leave the scene.
            m_bStateInit = true;
            m_nStateStep = 0;
        }

        if (m_nStateStep == 0)
        {
            Start_API_EnemyCollectionCheckData();
            ++m_nStateStep;
        }
        else if (m_nStateStep == 1)
        {
            if (m_bSendEnemyCollectionCheckEnd)
            {
                GameParam.ResetEnemyCollectionRegistCheckList();
                ++m_nStateStep;
                ChangeState(EWORLD_SCENE_STATUS.eEND_EXEC);
            }
        }
    }


    //-------------------------------------------
    // 関数
    //-------------------------------------------
    void UpdateError()
    {

        //フレームで初回だけ通る
        if (!m_bStateInit)
        {
            //フラグON
            m_bStateInit = true;

            // The dialog opens only on the first frame of this state. Any answer from it sends the
            // scene back to SceneAppStart through eEND_EXEC.
            UIManager.Easy_SystemDialogOpen_Button1(EGAMETEXT.DIALOG_TITLE_ERROR, EGAMETEXT.DIALOG_MESSAGE_ILLEGAL, EGAMETEXT.OK);
        }

        //結果を受け取る変数
        bool result = false;

        //ダイアログから操作が来たら
        if (UIManager.Easy_SystemDialog_CheckResult(ref result) == true)
        {
            //トップ画面に戻る
            m_strNextScene = "SceneAppStart"; // 終了時の遷移先シーン
            ChangeState(EWORLD_SCENE_STATUS.eEND_EXEC);
        }
    }

    //-------------------------------------------
    // 関数
    //-------------------------------------------
    void UpdateEndExec()
    {
        //ステートが始まった瞬間に実行する処理
        if (!m_bStateInit)
        {
            // Step 0 starts the UI close animation and step 1 waits for the close flag. Step 2
            // opens the full loading screen at rate 0 in dummy progress mode, step 3 waits until
            // it is open, and step 4 changes scene. For SceneAppStart, step 2 jumps straight to 4,
            // skipping the loading screen.
            m_bStateInit = true;
            m_nStateStep = 0;
        }

        if (m_nStateStep == 0)
        {
            if (m_UIWorld != null)
            {
                m_UIWorld.Anime_Close();
            }
            ++m_nStateStep;
        }
        else if (m_nStateStep == 1)
        {
            if (m_UIWorld != null && m_UIWorld.GetCloseFlag())
            {
                ++m_nStateStep;
            }
        }
        else if (m_nStateStep == 2)
        {
            if (m_strNextScene == "SceneAppStart")
            {
                m_nStateStep = 4;
            }
            else
            {
                //フェードインローディング表示
                UIManager.EasyOpenUILoadingFull(true, false);
                UIManager.EasySetUILoadingFullRate(0.0f);
                UIManager.EasySetUILoadingFullDummyProgressMode(true);
                ++m_nStateStep;
            }
        }
        else if (m_nStateStep == 3)
        {
            if (UIManager.EasyGetOpenUILoadingFull())
            {
                ++m_nStateStep;
            }
        }
        else if (m_nStateStep == 4)
        {
            // eEND is set before the scene change, so Update stops processing this scene.
            ChangeState(EWORLD_SCENE_STATUS.eEND);
            SceneManager.ChangeScene(m_strNextScene);
        }
    }

    //-------------------------------------------
    // 関数
    //-------------------------------------------
    private void Start_API_EnemyCollectionCheckData()
    {
        // Marks the send finished without a request when the list is null or empty, when the
        // registered count is 0 or less, or when no APIManager exists. Otherwise it clears the
        // flag and leaves the callback to set it.
        APIManager api = APIManager.GetInstance();
        int[] idAry = GameParam.GetEnemyCollectionRegistCheckList();
        if (idAry == null)
        {
            m_bSendEnemyCollectionCheckEnd = true;
            return;
        }
        if (idAry.Length <= 0)
        {
            m_bSendEnemyCollectionCheckEnd = true;
            return;
        }
        if (GameParam.GetEnemyCollectionRegistCheckListNum() <= 0)
        {
            m_bSendEnemyCollectionCheckEnd = true;
            return;
        }
        if (api != null)
        {
            m_bSendEnemyCollectionCheckEnd = false;
            api.EnemyCollectionCheck(this.CB_API_EnemyCollectionCheckData, idAry);
        }
        else
        {
            m_bSendEnemyCollectionCheckEnd = true;
        }
    }

    //-------------------------------------------
    // 関数
    //-------------------------------------------
    private void CB_API_EnemyCollectionCheckData(APIResult cAPIResult)
    {
        // Sets the flag whatever the result, letting UpdateServerSendEnemyCollection continue.
        m_bSendEnemyCollectionCheckEnd = true;
    }

    //-------------------------------------------
    // 関数
    //-------------------------------------------
    private void Start_API_SushiCollectionCheckData()
    {
        // Makes the same checks as the enemy version, using the sushi collection list, count and
        // flag.
        APIManager api = APIManager.GetInstance();
        int[] idAry = GameParam.GetSushiCollectionRegistCheckList();
        if (idAry == null)
        {
            m_bSendSushiCollectionCheckEnd = true;
            return;
        }
        if (idAry.Length <= 0)
        {
            m_bSendSushiCollectionCheckEnd = true;
            return;
        }
        if (GameParam.GetSushiCollectionRegistCheckListNum() <= 0)
        {
            m_bSendSushiCollectionCheckEnd = true;
            return;
        }
        if (api != null)
        {
            m_bSendSushiCollectionCheckEnd = false;
            api.SushiCollectionCheck(this.CB_API_SushiCollectionCheckData, idAry);
        }
        else {
            m_bSendSushiCollectionCheckEnd = true;
        }
    }

    //-------------------------------------------
    // 関数
    //-------------------------------------------
    private void CB_API_SushiCollectionCheckData(APIResult cAPIResult)
    {
        // Sets the flag whatever the result, letting UpdateServerSendSushiCollection continue.
        m_bSendSushiCollectionCheckEnd = true;
    }

#region DEBUG
    //-------------------------------------------
    // 関数
    //-------------------------------------------
    void OnGUIWorldSelect()
    {
    }

#endregion DEBUG
}
