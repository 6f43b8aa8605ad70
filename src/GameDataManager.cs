/*
 * Drives the game's startup data load as a state machine that moves forward once per frame, then
 * hands per-frame updates to the effect manager. Start puts the object in EINIT, where Update does
 * nothing, and the static LoadStart switches it to ELOADING, opens the loading screen and changes
 * the scene. From then on, each Update runs one step of UpdateLoad. A step creates and starts one
 * data manager or reads one collection table, then moves m_eLoadStatus on by one enum value. At
 * ELOAD_END it closes the loading screen, sets the flag that IsLoadEnd reports and switches to
 * EGAME, after which Update calls only UpdateGame.
 */
using UnityEngine;

/// <summary>
/// ゲーム内のデータをまとめて管理する
/// </summary>
public class GameDataManager : MonoBehaviourSingleton<GameDataManager>
{
    /// <summary>
    /// データ管理のステータス
    /// </summary>
    private enum EDATA_MNG_STATUS
    {
        /// <summary>
        /// This is the field's default value, and it holds until Start runs, so a LoadStart call
        /// made before Start returns without starting a load.
        /// </summary>
        EUNDEFINE,   // 未定義ステータス

        EINIT,       // 初期化

        ELOADING,    // 生成中

        /// <summary>
        /// Reached only after the last load step; from then on Update calls UpdateGame instead of
        /// UpdateLoad.
        /// </summary>
        EGAME,       // ゲーム中
    };

    // データ管理ステータス
    private EDATA_MNG_STATUS m_eStatus;

    /// <summary>
    /// 生成のステータス
    /// </summary>
    private enum ELOAD_STATUS
    {
        ELOAD_UNDFEINE = 0,

        ELOAD_INIT = 1,

        /// <summary>
        /// This shares the value 1 with ELOAD_INIT, so the switch handles the sound start under the
        /// ELOAD_INIT label, and the next entry, ELOADING_SOUND, is 2. Every step advances with ++,
        /// so the declaration order here is the load order, and each START entry must be directly
        /// followed by its LOADING entry.
        /// </summary>
        ELOADSTART_SOUND = ELOAD_INIT,            // サウンド
        ELOADING_SOUND,

        ELOADSTART_CHARA_DATA,                    // キャラデータ
        ELOADING_CHARA_DATA,

        ELOADSTART_EFFECT_DATA,                   // エフェクトデータ
        ELOADING_EFFECT_DATA,

        ELOADSTART_WEAPON_DATA,                   // 武器データ
        ELOADING_WEAPON_DATA,

        ELOADSTART_SHOP_DATA,                     // ショップ用データ
        ELOADING_SHOP_DATA,

        ELOADSTART_GALAXY_DATA,                   // 銀河データ
        ELOADING_GALAXY_DATA,

        ELOADSTART_OBJECT_DATA,                   //オブジェクトデータ
        ELOADING_OBJECT_DATA,

        ELOADSTART_MAP_DATA,                      // マップデータ
        ELOADING_MAP_DATA,

        ELOADSTART_DROP_DATA,                     // ドロップデータ
        ELOADING_DROP_DATA,

        ELOADSTART_WAVE_DATA,                     // WAVEデータ
        ELOADING_WAVE_DATA,

        ELOADSTART_ACTION_INFO,                   // ActionInfoDB
        ELOADING_ACTION_INFO,

        ELOADSTART_SUSHI_STALL,                   // すしやさんデータベースのロード
        ELOADING_SUSHI_STALL,

        ELOADSTART_LOTTERY_DATA,                  // 福引きデータベースのロード
        ELOADING_LOTTERY_DATA,

        ELOADSTART_LOGINBONUS,
        ELOADING_LOGINBONUS,

        ELOADSTART_COLLECTION_ENEMY,              // 図鑑データロード
        ELOADING_COLLECTION_ENEMY,
        ELOADSTART_COLLECTION_SUSHI,
        ELOADING_COLLECTION_SUSHI,
        ELOADSTART_COLLECTION_EVENT,
        ELOADING_COLLECTION_EVENT,
        ELOADSTART_COLLECTION_HELP,
        ELOADING_COLLECTION_HELP,

        /// <summary>
        /// With ELOAD_INIT at 1, this entry has the value 37, so a full load takes at least 37
        /// Update calls, plus any frames spent waiting for sound.
        /// </summary>
        ELOAD_END,                                // ロード終了

        /// <summary>
        /// The last value, reached right after ELOAD_END; by then m_eStatus is EGAME, so UpdateLoad
        /// is not called again.
        /// </summary>
        EEND,
    };

    // ロードのステータス
    private ELOAD_STATUS m_eLoadStatus;

    // ロード終了フラグ
    private bool m_bLoadEndFlag;

    // データベース
    private CharaData       m_cCharaData;       // キャラデータ
    private EffectManager   m_cEffectManager;   // エフェクトデータ
    private WeaponManager   m_cWeaponManager;   // 武器データマネージャー
    private ShopDatabaseManager m_cShopDataManager; // ショップデータマネージャー
    private GalaxyManager   m_cGalaxyManager;   // 銀河データマネージャ
    private ObjectManager   m_cObjectManager;   // オブジェクトデータマネージャ
    private MapManager      m_cMapManager;      // マップデータマネージャ
    private DropManager     m_cDropManager;     // ドロップデータマネージャ
    private WaveManager     m_cWaveManager;     // WAVEデータマネージャ
    private ActionInfoDBManger  m_cActionInfoManager;   // ActionInfoデータマネージャ
    private SushiStallDBManager m_cSushiStallDBManager; // すしやさんデータマネージャ
    private LotteryManager      m_cLotteryManager;      // 福引きデータマネージャー
    private GameParamInitMstd   m_cGameParamInitMstd;	// ゲーム全体で使用するパラメータのマスタ
    private LoginBonusDB        m_cLoginBonusDB;        // ログインボーナスデータマネージャー
    /// <summary>
    /// 起動時に実行される
    /// </summary>
    void Start()
    {
        // Asks Unity to aim for 60 frames per second; since the loader runs one step per Update,
        // this also sets the pace of the load.
        Application.targetFrameRate = 60;
        m_eStatus = EDATA_MNG_STATUS.EINIT;
        m_eLoadStatus = ELOAD_STATUS.ELOAD_INIT;
        // Cleared so that IsLoadEnd reports false until the ELOAD_END step sets it.
        m_bLoadEndFlag = false;

    }

    /// <summary>
    /// フレーム更新で実行される
    /// </summary>
    void Update()
    {
        // The object waits here until LoadStart is called, so no load step runs before a load has
        // been requested.
        if (m_eStatus == EDATA_MNG_STATUS.EINIT)
        {
            return;
        }

        // ロード中か
        if (m_eStatus == EDATA_MNG_STATUS.ELOADING)
        {
            // Runs exactly one load step per frame.
            UpdateLoad();
        }
        // ゲーム中か
        else if (m_eStatus == EDATA_MNG_STATUS.EGAME)
        {
            UpdateGame();
        }
    }


    /// <summary>
    /// データベースチェック
    /// </summary>
    private bool CheckDB(bool bSuccess, string strText)
    {
        if (!bSuccess)
        {
        }

        // Hands the flag back unchanged, so each caller runs its Start or load call only when the
        // instance it just obtained is non-null.
        return bSuccess;
    }

    /// <summary>
    /// ロードのリクエストを行う
    /// </summary>
    public static void LoadStart()
    {
        // データ管理クラスが初期化済みか
        if (MonoBehaviourSingleton<GameDataManager>.Instance.m_eStatus != EDATA_MNG_STATUS.EINIT)
        {
            // Any state other than EINIT ignores the request: a load already in progress, a
            // finished load, or EUNDEFINE before Start.
            return;
        }

        GameDataManager cThis = MonoBehaviourSingleton<GameDataManager>.Instance;
        if (cThis != null)
        {
            cThis.m_eStatus = EDATA_MNG_STATUS.ELOADING;
            // Starting again from ELOAD_INIT makes the next Update begin with the sound load.
            cThis.m_eLoadStatus = ELOAD_STATUS.ELOAD_INIT;
        }

        // ロード画面を表示する
        UIManager cUIManager = MonoBehaviourSingleton<UIManager>.Instance;
        if (cUIManager != null)
        {
            cUIManager.OpenUILoading();
        }

        GameSceneManager.SetScene(GameSceneManager.ESCENE.eTITLE_INIT_MASTER);

    }

    /// <summary>
    /// ロード終了
    /// </summary>
    public static void LoadEnd()
    {
        // ロード画面を閉じる
        UIManager cUIManager = MonoBehaviourSingleton<UIManager>.Instance;
        if (cUIManager != null)
        {
            // Called from the ELOAD_END step of UpdateLoad; it only closes the loading UI and does
            // not change any load state.
            cUIManager.CloseUILoading();
        }
    }

    /// <summary>
    /// ロードが終了したか
    /// </summary>
    public static bool IsLoadEnd() 
    {
        GameDataManager cThis = MonoBehaviourSingleton<GameDataManager>.Instance;
        if (cThis == null)
        {
            // With no instance, a load cannot have finished, so callers get false.
            return false;
        }
        
        // Set only in the ELOAD_END step, so this stays false through every earlier step.
        return cThis.m_bLoadEndFlag;
    }

    /// <summary>
    /// ゲームデータのロード中に実行される
    /// </summary>
    void UpdateLoad()
    {
        // Debug overlay that shows the current step name, placed three font lines down.
        DBGScrPrint.Draw(0, UtilityManager.s_nFontLineSize * 3, "LOAD : " + m_eLoadStatus.ToString());

        switch (m_eLoadStatus)
        {
            // ロード処理を開始する
            case ELOAD_STATUS.ELOAD_INIT:
                // The ELOAD_INIT label also stands for ELOADSTART_SOUND, since both have the same
                // value, so this begins the sound load and moves on to ELOADING_SOUND.
                SoundManager.LoadStart();
                m_eLoadStatus++;
                break;

            // サウンドのロードを終了したか
            case ELOAD_STATUS.ELOADING_SOUND:
                // The only step that waits: the state stays here, frame after frame, until
                // SoundManager reports that its load has finished, so no data manager is created
                // before sound loading ends.
                if (SoundManager.IsLoadEnd())
                {
                    m_eLoadStatus++;
                }
                break;

            // キャラクターデータベースのストアを開始する
            case ELOAD_STATUS.ELOADSTART_CHARA_DATA:
                // From here on, each START step creates its manager and calls Start in the same
                // frame, and the matching LOADING step moves on in the next frame without checking
                // anything.
                m_cCharaData = new CharaData();
                if (CheckDB(m_cCharaData != null, "m_cCharaData"))
                {
                    m_cCharaData.Start();
                }
                m_eLoadStatus++;
                break;

            // キャラクターデータベースのストアを終了したか
            case ELOAD_STATUS.ELOADING_CHARA_DATA:
                m_eLoadStatus++;
                break;

            // エフェクトデータベースのストアを開始する
            case ELOAD_STATUS.ELOADSTART_EFFECT_DATA:
                m_cEffectManager = new EffectManager();
                if (CheckDB(m_cEffectManager != null, "m_cEffectManager"))
                {
                    m_cEffectManager.Start();
                }
                m_eLoadStatus++;
                break;

            // エフェクトデータベースのストアを終了したか
            case ELOAD_STATUS.ELOADING_EFFECT_DATA:
                m_eLoadStatus++;
                break;


            // 武器データマネージャを開始する
            case ELOAD_STATUS.ELOADSTART_WEAPON_DATA:
                m_cWeaponManager = new WeaponManager();
                if (CheckDB(m_cWeaponManager != null, "m_cWeaponManager"))
                {
                    m_cWeaponManager.Start();
                }
                m_eLoadStatus++;
                break;

            // 武器データマネージャのストアを終了したか
            case ELOAD_STATUS.ELOADING_WEAPON_DATA:
                m_eLoadStatus++;
                break;

            // ショップデータマネージャを開始する
            case ELOAD_STATUS.ELOADSTART_SHOP_DATA:
                // Obtained through CreateInstance rather than new, so the null check can fail; in
                // that case the field stays null and loading still moves on to the next step.
                m_cShopDataManager = ShopDatabaseManager.CreateInstance ();
                if (CheckDB(m_cShopDataManager != null, "m_cShopDataManager"))
                {
                    m_cShopDataManager.Start();

                    // データのリクエスト
                    m_cShopDataManager.LoadRequest ();
                }
                m_eLoadStatus++;
                break;

            // ショップデータマネージャのストアを終了したか
            case ELOAD_STATUS.ELOADING_SHOP_DATA:
                m_eLoadStatus++;
                break;

            // 銀河データベースを開始する
            case ELOAD_STATUS.ELOADSTART_GALAXY_DATA:
                m_cGalaxyManager = new GalaxyManager();
                if (CheckDB(m_cGalaxyManager != null, "m_cGalaxyManager"))
                {
                    m_cGalaxyManager.Start();
                }
                m_eLoadStatus++;
                break;

            // 銀河データベースのストアを終了したか
            case ELOAD_STATUS.ELOADING_GALAXY_DATA:
                m_eLoadStatus++;
                break;

            // オブジェクトデータベースを開始する
            case ELOAD_STATUS.ELOADSTART_OBJECT_DATA:
                m_cObjectManager = new ObjectManager();
                if (CheckDB(m_cObjectManager != null, "m_cObjectManager"))
                {
                    m_cObjectManager.Start();
                }
                m_eLoadStatus++;
                break;

            // オブジェクトデータベースのストアを終了したか
            case ELOAD_STATUS.ELOADING_OBJECT_DATA:
                m_eLoadStatus++;
                break;

            // マップデータベースを開始する
            case ELOAD_STATUS.ELOADSTART_MAP_DATA:
                m_cMapManager = new MapManager();
                if (CheckDB(m_cMapManager != null, "m_cMapManager"))
                {
                    m_cMapManager.Start();
                }
                m_eLoadStatus++;
                break;

            // マップデータベースのストアを終了したか
            case ELOAD_STATUS.ELOADING_MAP_DATA:
                m_eLoadStatus++;
                break;

            // ドロップデータベースを開始する
            case ELOAD_STATUS.ELOADSTART_DROP_DATA:
                m_cDropManager = new DropManager();
                if (CheckDB(m_cDropManager != null, "m_cDropManager"))
                {
                    m_cDropManager.Start();
                }
                m_eLoadStatus++;
                break;

            // ドロップデータベースのストアを終了したか
            case ELOAD_STATUS.ELOADING_DROP_DATA:
                m_eLoadStatus++;
                break;

            // WAVEデータベースを開始する
            case ELOAD_STATUS.ELOADSTART_WAVE_DATA:
                m_cWaveManager = new WaveManager();
                if (CheckDB(m_cWaveManager != null, "m_cWaveManager"))
                {
                    m_cWaveManager.Start();
                }
                m_eLoadStatus++;
                break;

            // WAVEデータベースのストアを終了したか
            case ELOAD_STATUS.ELOADING_WAVE_DATA:
                m_eLoadStatus++;
                break;

			// ActionInfoを開始する
			case ELOAD_STATUS.ELOADSTART_ACTION_INFO:
				// Same pattern as the shop step: Start, then LoadRequest, and the state moves on
				// whether or not the request has finished.
				m_cActionInfoManager = ActionInfoDBManger.CreateInstance ();
				if (CheckDB (m_cActionInfoManager != null, "ActionInfoDBManger")) {
					m_cActionInfoManager.Start ();

					// データのリクエスト
					m_cActionInfoManager.LoadRequest ();
				}
				m_eLoadStatus++;
			break;
			// ActionInfoのストアを終了したか
			case ELOAD_STATUS.ELOADING_ACTION_INFO:
				m_eLoadStatus++;
			break;

            // すしやさんデータベースの開始
            case ELOAD_STATUS.ELOADSTART_SUSHI_STALL :
                m_cSushiStallDBManager = SushiStallDBManager.CreateInstance();
                if (CheckDB (m_cSushiStallDBManager != null, "SushiStallDBManager")) {
                    // Only LoadData is called here; there is no Start call as in the other manager
                    // steps.
                    m_cSushiStallDBManager.LoadData();
                }
                m_eLoadStatus++;
                break;

            // すしやさんデータベースの終了
            case ELOAD_STATUS.ELOADING_SUSHI_STALL :
                m_eLoadStatus++;
                break;

            // 福引きデータベースのロード開始
            case ELOAD_STATUS.ELOADSTART_LOTTERY_DATA :
                m_cLotteryManager = LotteryManager.CreateInstance();
                if (CheckDB (m_cLotteryManager != null, "LotteryManager")) {
                    m_cLotteryManager.LoadData();
                }
                
                m_eLoadStatus++;
                break;
                
                // 福引きのデータベースのロード終了
            case ELOAD_STATUS.ELOADING_LOTTERY_DATA :
                m_eLoadStatus++;
                break;

            // ログインボーナスデータベースのロード開始
            case ELOAD_STATUS.ELOADSTART_LOGINBONUS:
                m_cLoginBonusDB = new LoginBonusDB();
                if (CheckDB (m_cLoginBonusDB != null, "LoginBonusDB"))
                {
                    m_cLoginBonusDB.Start();
                }
                m_eLoadStatus++;
                break;

            // ログインボーナスデータベースのロード終了
            case ELOAD_STATUS.ELOADING_LOGINBONUS:
                m_eLoadStatus++;
                break;
                
	    // 図鑑データ読み込みセット
            case ELOAD_STATUS.ELOADSTART_COLLECTION_ENEMY:
		// The collection tables are read through static Read calls, so no instance is kept in a
		// field, and their LOADING steps only move the state on.
		CollectionEnemyDB.Read();
		m_eLoadStatus++;
	    break;

            case ELOAD_STATUS.ELOADING_COLLECTION_ENEMY:
	    m_eLoadStatus++;
	    break;

	    case ELOAD_STATUS.ELOADSTART_COLLECTION_SUSHI:
                CollectionSushiDB.Read();
		m_eLoadStatus++;
	    break;

            case ELOAD_STATUS.ELOADING_COLLECTION_SUSHI:
	    m_eLoadStatus++;
	    break;

	    case ELOAD_STATUS.ELOADSTART_COLLECTION_EVENT:
	    CollectionEventDB.Read();
	    m_eLoadStatus++;
	    break;

	    case ELOAD_STATUS.ELOADING_COLLECTION_EVENT:
	    m_eLoadStatus++;
	    break;

	    case ELOAD_STATUS.ELOADSTART_COLLECTION_HELP:
                CollectionHelpDB.Read();
		m_eLoadStatus++;
	    break;

            case ELOAD_STATUS.ELOADING_COLLECTION_HELP:
	    m_eLoadStatus++;
	    break;

            // ロード終了
            case ELOAD_STATUS.ELOAD_END:
                // The order within this step is: close the loading screen, switch to EGAME, then
                // set the flag. All of it happens in one frame, so IsLoadEnd turns true in the
                // same frame that the game state begins.
                LoadEnd();
                m_eStatus = EDATA_MNG_STATUS.EGAME;
                m_bLoadEndFlag = true;
                // Moves to EEND; since m_eStatus is now EGAME, Update will not call UpdateLoad
                // again.
                m_eLoadStatus++;
                break;

            case ELOAD_STATUS.EEND:
                break;

            // どれにも一致しない
            default:
                
                // Reached only for ELOAD_UNDFEINE or a value outside the enum; nothing moves the
                // state on, so the load would stay here.
                break;

        }

    }

    /// <summary>
    /// ゲーム中に実行される
    /// </summary>
    void UpdateGame()
    {
        // The effect manager is the only manager that gets per-frame updates after loading; the
        // field stays null if its load step never ran.
        if (m_cEffectManager != null)
        {
            m_cEffectManager.Update();
        }
    }

    //----------------------------------------------------------
    public void Reset()
    {
        // パラメータの初期化
        GameParam.InitParam();
    }
}
