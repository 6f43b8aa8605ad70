/*
 * Tracks the player and the enemy, shop and soldier characters of an action stage in static
 * fixed-size tables. It creates them from CharaData, updates them each frame and removes them
 * through a deferred delete queue. ActionStart builds a stage once per m_bInit cycle: player,
 * sushi stall, placed enemies, the wave pool, shop customers, the combined player mesh, hue setup,
 * shadows and skulls. ActionEnd and Start clear the tables. Update runs in order: player gimmicks,
 * position-then-logic updates for every list, the held-sushi UI, the heal skill, heal-item drops,
 * the delete queue and the cut-in pause check. Each table is a packed prefix where slots 0 to
 * count-1 are live, and removal shifts later slots down.
 */
using UnityEngine;
using System.Collections.Generic;

/*==========================================================================================*/
/*  CLASS   :   MonoBehavior                                                                  */
/*==========================================================================================*/
/// <summary>
/// <para type="description">
/// キャラクター管理マネージャー
/// </para>
/// <para type="description">
/// Management manager of character
/// </para>
/// </summary>
public class CharaManager : MonoBehaviourSingleton<CharaManager>
{
    /*==========================================================================================*/
    /*  DEFINITION                                                                              */
    /*==========================================================================================*/
    public const int CHARA_MAX = 50;        /* 出現人数 */
    /// <summary>
    /// Size of the shadow pool; per frame only the first eight eligible characters get a shadow
    /// placed, even though SetupShadow keeps counting past that.
    /// </summary>
    public const int CHARA_SHADOW_MAX = 8;
    /// <summary>
    /// Number of pooled skull objects that EasyStartSkull hands out in turn.
    /// </summary>
    public const int CHARA_SKULL_MAX = 2;
    public const int HEAL_ITEM_KIND = 3;
    public const int HEAL_ITEM_MAX = 2;
    /// <summary>
    /// Height a shadow is snapped to when its character stands above -0.5, so it lies just over the
    /// ground plane.
    /// </summary>
    public const float CHARA_SHADOW_OFFSET_Y = 0.01f;
    /// <summary>
    /// Seven units; squared to 49, it is the XZ range for shadows, for the player reaching the
    /// stall, and for wave-enemy reuse in NewWaveChara.
    /// </summary>
    public const float CHARA_SHADOW_DIS = 7.0f;
    /// <summary>
    /// Squared XZ radius of 225, i.e. 15 units, compared directly against GetLengthSQXZ in
    /// UpdatePlayerInhale so no square root is needed.
    /// </summary>
    public const float HAMMER_INHALE_DIST_SQUARE = (0.0f + 15.0f) * (0.0f + 15.0f);
                                            /* ハンマー吸い込み */

    /*==========================================================================================*/
    /*  MEMBER VARIABLE                                                                         */
    /*==========================================================================================*/
    private static GameObject s_cGameObjectPlayer = null;
    /// <summary>
    /// Null whenever no action stage is running; most static getters below fall back to a fixed
    /// default in that case.
    /// </summary>
    private static CharaPlayer s_cCharaPlayer = null;
    /// <summary>
    /// Parallel to s_cCharaEnemy: slot i in both arrays belongs to the same enemy, and
    /// s_nCharaEnemyNum says how many leading slots are live.
    /// </summary>
    private static GameObject[] s_cGameObjectEnemy = new GameObject[CHARA_MAX];
    /// <summary>
    /// Enemy wrappers, packed from slot 0; DelEnemyList shifts later entries down when one is
    /// removed.
    /// </summary>
    private static CharaEnemy[] s_cCharaEnemy = new CharaEnemy[CHARA_MAX];
    /// <summary>
    /// Shop GameObjects, kept in step with s_cCharaShop and bounded by s_nCharaShopNum.
    /// </summary>
    private static GameObject[] s_cGameObjectShop = new GameObject[CHARA_MAX];
    /// <summary>
    /// Shop customer wrappers, packed from slot 0 like the enemy table.
    /// </summary>
    private static CharaShop[] s_cCharaShop = new CharaShop[CHARA_MAX];
    /// <summary>
    /// Soldier GameObjects, kept in step with s_cCharaSoldier and bounded by s_nCharaSoldierNum.
    /// </summary>
    private static GameObject[] s_cGameObjectSoldier = new GameObject[CHARA_MAX];
    /// <summary>
    /// Soldier wrappers, packed from slot 0 like the enemy table.
    /// </summary>
    private static CharaSoldier[] s_cCharaSoldier = new CharaSoldier[CHARA_MAX];
    /// <summary>
    /// Deletion queue filled by RegistDelChara and drained once per frame by UpdateDelChara;
    /// registrations past CHARA_MAX in one frame are dropped.
    /// </summary>
    private static CharaBase[] s_cDelCharaList = new CharaBase[CHARA_MAX];
    /// <summary>
    /// Last value given to SetAllDraw, kept so repeat calls with the same value skip the loops.
    /// </summary>
    private static bool s_bAllDraw = true;
    /// <summary>
    /// Last value given to SetMotionStop, kept so repeat calls skip the loops.
    /// </summary>
    private static bool s_bMotionStop = false;
    /// <summary>
    /// Frame-rate factor, delta time times 60: 1.0 at 60 fps, about 2.0 at 30 fps, used to scale
    /// per-frame movement.
    /// </summary>
    private static float s_fTimeScale = 1.0f;
    private static int s_nCharaEnemyNum = 0;
    private static int s_nCharaShopNum = 0;
    private static int s_nCharaSoldierNum = 0;
    /// <summary>
    /// Number of queued entries in s_cDelCharaList.
    /// </summary>
    private static int s_cDelCharaNum = 0;
    /// <summary>
    /// Only stored and returned here; other code reads it through GetAllForceStop.
    /// </summary>
    private static bool s_bAllForceStop = false;
    /// <summary>
    /// One of two inputs to performance mode; UpdatePerformanceMode can turn the mode on only while
    /// this is true.
    /// </summary>
    private static bool s_bWarningUI = false;
    /// <summary>
    /// Characters drawn this frame: cleared at the top of UpdateAll, raised by AddDrawCharaNum from
    /// outside, read by UpdatePerformanceMode at the end of UpdateAll.
    /// </summary>
    private static int s_nDrawNum = 0;
    /// <summary>
    /// Motions queued for a single LateUpdate; the list is cleared after each run, so callers must
    /// re-add every frame.
    /// </summary>
    private List<CharaMotion> m_lstLateUpdate = new List<CharaMotion>();
    /// <summary>
    /// Pool of wave characters made up front by SetupWeveChara and handed out again by
    /// NewWaveChara.
    /// </summary>
    private List<CharaBase> m_cWaveList = new List<CharaBase>();
    /// <summary>
    /// Wave character requests collected through RegistWaveStartList before ActionStart, consumed
    /// and cleared by SetupWeveChara.
    /// </summary>
    private List<AddWaveCharaInfo> m_cWaveRegistList = new List<AddWaveCharaInfo>();
    /// <summary>
    /// Shop character IDs collected through RegistShopStartList, consumed and cleared by
    /// SetupShopChara.
    /// </summary>
    private List<int> m_cShopRegistList = new List<int>();
    /// <summary>
    /// Shadow objects created once by CreateShadow; SetupShadow moves them onto characters and
    /// UpdateShadowDistance parks the unused ones.
    /// </summary>
    private GameObject[] m_cShadowObj = new GameObject[CHARA_SHADOW_MAX];
    /// <summary>
    /// Skull GameObjects; CreateSkull fills empty slots and takes each ObjectSkull component into
    /// m_cSkull.
    /// </summary>
    private GameObject[] m_cSkullGameObj = new GameObject[CHARA_SKULL_MAX];
    private ObjectSkull[] m_cSkull = new ObjectSkull[CHARA_SKULL_MAX];
    /// <summary>
    /// Queue of pending heal values: m_nNum entries in m_anValue, dropped one at a time on the
    /// m_fTime countdown.
    /// </summary>
    private HealItemData m_cHealItem = new HealItemData();
    /// <summary>
    /// Skull slot used last; it is advanced before use, so the first skull started is slot 1.
    /// </summary>
    private int m_nSkullIndex = 0;
    /// <summary>
    /// Shadows claimed this frame; it can grow past CHARA_SHADOW_MAX, and the extra characters
    /// simply get no shadow.
    /// </summary>
    private int m_nShadowDrawNum = 0;
    /// <summary>
    /// Seconds left in the held-sushi action; StartHoldSushi sets it to 1.0 and UpdateHoldSushi
    /// ends the action when it drops below zero.
    /// </summary>
    private float m_fHoldSushiTime = 0.0f;
    /// <summary>
    /// Seat that last got sushi; DistributeSeatSit starts its round-robin search one past this
    /// seat.
    /// </summary>
    private int m_nHoldSushiSeatID = 0;
    /// <summary>
    /// Floor damage value, 2 by default; ActionEnd restores it and EasyGetFloorDamage returns 2
    /// without an instance.
    /// </summary>
    private int m_nDamageFloor = 2;
    /// <summary>
    /// Squared distance within which SetupShadow places a shadow; 7 * 7 = 49.
    /// </summary>
    private float m_fShadwoDistance = 7*7;
    /// <summary>
    /// Countdown in seconds to the next automatic heal from the heal growth skill.
    /// </summary>
    private float m_fPlayerHealTime = 0.0f;
    /// <summary>
    /// True while the held-sushi button is shown, so UpdateHoldSushi changes the UI only on
    /// transitions.
    /// </summary>
    private bool m_bHoldSushiViewUI = false;
    /// <summary>
    /// True while the full state is shown on the held-sushi button.
    /// </summary>
    private bool m_bFullEatViewUI = false;
    /// <summary>
    /// Set by GetEatGuestSeat when eating guests exist but supply already covers their orders.
    /// </summary>
    private bool m_bFullEat = false;
    /// <summary>
    /// Set at the end of ActionStart so repeat calls do nothing until ActionEnd clears it.
    /// </summary>
    private bool m_bInit = false;
    /// <summary>
    /// Set by OnPause and cleared by OnResume; while true, Update only refreshes the time scale.
    /// </summary>
    private bool m_bSkip = false;
    //パフォーマンスモード
    //PerformanceMode
    private bool m_bPerformanceMode = false;
    //鯖前回しモード
    //Batte Cutin pause
    private bool m_bPauseMotionAll = false;
    /// <summary>
    /// Seconds spent in cut-in pause outside a game pause; UpdateCutInMotionSafety acts once this
    /// passes 10.
    /// </summary>
    private float m_fPauseSafty = 0.0f;
    // キャラを纏めるプレハブ
    // Prefab to collect character
    public GameObject m_cMeshBakerPrefab = null;
    /// <summary>
    /// Prefab for one shadow; when null, CreateShadow creates no shadows.
    /// </summary>
    public GameObject m_cShadowCharaPrefab = null;
    /// <summary>
    /// Mesh baker created from m_cMeshBakerPrefab for the player's combined mesh; destroyed on
    /// ActionEnd, OnDisable, ChangePlayer and DeleteUIChara.
    /// </summary>
    private GameObject m_cMeshBakerPlayer = null;
    /// <summary>
    /// Handed out through GetBlendTexture.
    /// </summary>
    public Texture m_cBlendTexture = null;
    /// <summary>
    /// Handed out through GetRampTexture.
    /// </summary>
    public Texture m_cRampTexture = null;
    /// <summary>
    /// When false, CharacterCombineMeshPlayer returns at once and the player keeps its separate
    /// renderers.
    /// </summary>
    public bool m_bCombineCharacterMesh = true;     /* キャラをまとめるかどうか */
    /// <summary>
    /// Scene object that character and skull instances are parented under; created lazily with the
    /// name Chara.
    /// </summary>
    private GameObject m_cCharaFolder = null;       /* キャラクターフォルダ */
    /// <summary>
    /// Parking spot 200 units up where pooled wave and shop characters wait until they are placed.
    /// </summary>
    public static readonly Vector3 vLostPos = new Vector3(0.0f, 200.0f, 0.0f);
    //保有スシストールインスタンス
    //With Sushi Stall instance
    private static GameObject s_cSushiStallGameObj = null;
    /// <summary>
    /// SushiStall component read from s_cSushiStallGameObj in ActionStart; null until then.
    /// </summary>
    private static SushiStall s_cSushiStall = null;
    /// <summary>
    /// Slow-floor rate, 0.3 by default; ActionEnd and Start restore it.
    /// </summary>
    private float m_fSlowFoor = 0.3f;
    /// <summary>
    /// Copy of the stall position taken in ActionStart; later moves of the stall object, as in the
    /// boss cut-in, do not change it.
    /// </summary>
    public static Vector3 s_vSushiStallPos;
    //==========================================================================================/

    /*==========================================================================================*/
    /*  SET GET                                                                                 */
    /*==========================================================================================*/
    public static void SetSushiStallObject(GameObject obj)
    {
        // Must be called before ActionStart, which reads this object's transform whenever a
        // MapManager exists.
        s_cSushiStallGameObj = obj;
    }
    public static GameObject GetSushiStallObject()
    {
        // The stall object given to SetSushiStallObject, or null.
        return s_cSushiStallGameObj;
    }
    /*==========================================================================================*/
    /*==========================================================================================*/
    public static SushiStall GetSushiStall()
    {
        // Null until ActionStart has run with a MapManager present.
        return s_cSushiStall;
    }
    /*==========================================================================================*/

    /*==========================================================================================*/
    /*  MEMBER FUNCTION                                                                        */
    /*==========================================================================================*/
    /*------------------------------------------------------------------------------------------*/
    /* Start                                                                                    */
    /*  info  : 起動呼び出し                                                                     */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// Start
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    private void Start()
    {
        // The tables are static and outlive any one manager instance, so Start clears them before
        // the new instance uses them.
        s_cGameObjectPlayer = null;
        s_cCharaPlayer = null;

        // Empties every slot of all six tables, not only the slots below the old counts.
        for (int i = 0; i < CHARA_MAX; i++)
        {
            s_cGameObjectEnemy[i] = null;
            s_cGameObjectShop[i] = null;
            s_cGameObjectSoldier[i] = null;

            s_cCharaEnemy[i] = null;
            s_cCharaShop[i] = null;
            s_cCharaSoldier[i] = null;
        }

        // Counts go to zero with the slots, so every loop bounded by a count sees empty tables.
        s_nCharaEnemyNum = 0;
        s_nCharaShopNum = 0;
        s_nCharaSoldierNum = 0;

        // Drawing is on and motions running by default, matching the values SetAllDraw and
        // SetMotionStop compare against.
        s_bAllDraw = true;
        s_bMotionStop = false;

        // Held-sushi timers, seat index and heal countdown start from zero, so the first heal can
        // fire on the first eligible frame.
        m_nShadowDrawNum = 0;
        m_fHoldSushiTime = 0.0f;
        m_nHoldSushiSeatID = 0;
        m_fPlayerHealTime = 0.0f;

        // UI flags start false so UpdateHoldSushi's first transition shows the button.
        m_bHoldSushiViewUI = false;
        m_bFullEatViewUI = false;
        m_bFullEat = false;

        // Leaving m_bInit false lets the next ActionStart build the stage.
        m_bInit = false;
        m_bSkip = false;
        //パフォーマンスモード
        // PerformanceMode
        m_bPerformanceMode = false;
        //鯖前回しモード
        //Batte Cutin pause
        m_bPauseMotionAll = false;
        // Cut-in pause watch starts inactive with an empty timer.
        m_fPauseSafty = 0.0f;

        // Characters are not force-stopped by default.
        s_bAllForceStop = false;

        // Performance-mode inputs start cleared so the mode stays off until a warning and a high
        // draw count arrive.
        s_bWarningUI = false;
        // Draw count is rebuilt each frame by UpdateAll and AddDrawCharaNum.
        s_nDrawNum = 0;
        // Drops references only; any mesh baker or folder from before is no longer tracked.
        m_cMeshBakerPlayer = null;
        m_cCharaFolder = null;
        // Floor damage and slow-floor rate go back to the same defaults ActionEnd restores.
        m_nDamageFloor = 2;
        m_fSlowFoor = 0.3f;
        // Shadow range squared: 7.0 * 7.0 = 49.
        m_fShadwoDistance = (CHARA_SHADOW_DIS * CHARA_SHADOW_DIS);
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* EasyActionStart                                                                          */
    /*  info  : 簡易初期化処理                                                                   */
    /*          アクション開始時                                                                  */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 簡易初期化処理
    /// </para>
    /// <para type="description">
    /// アクション開始時
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static void EasyActionStart()
    {
        // Does nothing when no manager exists, so callers need not check.
        if (MonoBehaviourSingleton<CharaManager>.Instance != null)
        {
            // Forwards to the instance method, which does its own m_bInit guard.
            MonoBehaviourSingleton<CharaManager>.Instance.ActionStart();
        }
    }
    /// <summary>
    /// <para type="description">
    /// アクション開始時処理
    /// </para>
    /// </summary>
    public void ActionStart()
    {
        // Guard makes repeat calls no-ops until ActionEnd clears m_bInit.
        if (m_bInit == false)
        {
            // CharaUtil state is reset before the player is created, since the player may use it
            // on Start.
            CharaUtil.Init();
            // Map spawn point lifted 0.1 units, or the origin without a MapManager.
            Vector3 vPlayerPos = GetPlayerStartPosition();
            // Can return early on missing data, leaving s_cCharaPlayer as it was.
            AddPlayerChara(vPlayerPos);
            // Player effects are registered only when the player was actually created.
            if(s_cCharaPlayer != null)
            {
                // Effects must be registered before InitShader and the update loop run on the
                // player.
                s_cCharaPlayer.RegistEffect();
            }
            // Without a MapManager the stall is neither placed nor looked up, and s_cSushiStall
            // stays as before.
            MapManager mapManager = MapManager.s_cInstance;
            if (mapManager != null)
            {
                //スシストールオブジェクトにポジション格納
                //Set the position of the Sushi Stall object
                s_cSushiStallGameObj.transform.position = mapManager.GetStallPosition();
                // Cached copy of the stall position used by held-sushi range checks and
                // ChangeSoldier.
                s_vSushiStallPos = s_cSushiStallGameObj.transform.position;
                //スシストールインスタンスの取得
                //Get the Sushi Stall instance
                s_cSushiStall = s_cSushiStallGameObj.GetComponent<SushiStall>();
            }

            // Enemy count is zeroed before the tables are wiped and refilled by the Setup calls
            // below.
            s_nCharaEnemyNum = 0;
            // Clears every slot so no wrapper from an earlier stage survives into this one.
            for (int i = 0; i < CHARA_MAX; i++)
            {
                s_cGameObjectEnemy[i] = null;
                s_cGameObjectShop[i] = null;
                s_cGameObjectSoldier[i] = null;

                s_cCharaEnemy[i] = null;
                s_cCharaShop[i] = null;
                s_cCharaSoldier[i] = null;
            }

            //アクション前にInit済みだと、回復アイテムの登録が行われないので、再度初期化
            //Because registration of the healing items before you initialize the action is not performed, reinitialize again.
            InitHealItemData();

            // Adds the map's placed enemies first, so they take the lowest enemy slots.
            SetupRandomChara();
            // Builds the wave pool next; it consumes and clears m_cWaveRegistList.
            SetupWeveChara();
            // Adds shop customers unless the stage is a boss stage.
            SetupShopChara();
            // Combines the player's meshes; this needs the player object made above.
            CharacterCombineMeshPlayer();
            // Runs after all Setup calls so that every created character gets InitHue.
            InitShader();

            // Clears the performance warning and draw count for the new stage.
            InitParformanceMode();

            //シャドウ追加
            //Add Shadow
            CreateShadow();

            //骸骨オブジェクト追加
            //Add skull object
            CreateSkull();

            // Player power charge starts empty for each stage.
            CharaUtil.ResetPlayerPowerCharge();

            // Held-sushi state and heal countdown start from zero each stage.
            m_fHoldSushiTime = 0.0f;
            m_nHoldSushiSeatID = 0;
            m_fPlayerHealTime = 0.0f;

            // Restores the shadow range to 49 in case it was changed.
            m_fShadwoDistance = (CHARA_SHADOW_DIS * CHARA_SHADOW_DIS);
            // Stage starts with characters allowed to move and all drawn.
            s_bAllForceStop = false;
            s_bAllDraw = true;

            //サル回し作戦
            //Monkey System operation strategy
            m_bPauseMotionAll = false;
            // Any cut-in pause from an earlier stage is dropped, with an empty safety timer.
            m_fPauseSafty = 0.0f;

            // Marked last, so a stage is flagged ready only after every setup step above has run.
            m_bInit = true;
        }
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* EasyActionEnd                                                                            */
    /*  info  : 簡易終了処理                                                                     */
    /*          アクション終了時                                                                  */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 簡易終了処理
    /// </para>
    /// <para type="description">
    /// アクション終了時
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static void EasyActionEnd()
    {
        // No-op without a manager instance.
        if (MonoBehaviourSingleton<CharaManager>.Instance != null)
        {
            // Tears the stage down on the instance.
            MonoBehaviourSingleton<CharaManager>.Instance.ActionEnd();
        }
    }
    /// <summary>
    /// <para type="description">
    /// アクション終了時処理
    /// </para>
    /// </summary>
    public void ActionEnd()
    {
        // Only references are dropped here; character GameObjects are not destroyed by this
        // method.
        s_cGameObjectPlayer = null;
        s_cCharaPlayer = null;
        // Clears every slot so no stale wrapper can be reached through a getter.
        for (int i = 0; i < CHARA_MAX; i++)
        {
            s_cGameObjectEnemy[i] = null;
            s_cGameObjectShop[i] = null;
            s_cGameObjectSoldier[i] = null;

            s_cCharaEnemy[i] = null;
            s_cCharaShop[i] = null;
            s_cCharaSoldier[i] = null;
        }

        // Counts reset so every count-bounded loop sees empty tables.
        s_nCharaEnemyNum = 0;
        s_nCharaShopNum = 0;
        s_nCharaSoldierNum = 0;

        // Drawing returns to on for the next stage.
        s_bAllDraw = true;

        // Lets the next ActionStart build the stage again.
        m_bInit = false;
        // The wave pool is forgotten; SetupWeveChara refills it on the next stage.
        m_cWaveList.Clear();

        // Shadow references are dropped, so the next CreateShadow makes a fresh set.
        for (int index = 0; index < CHARA_SHADOW_MAX; index++)
        {
            m_cShadowObj[index] = null;
        }

        // Skull references are dropped and the round-robin index reset, so CreateSkull refills
        // every slot next stage.
        for (int index = 0; index < CHARA_SKULL_MAX; index++)
        {
            m_cSkullGameObj[index] = null;
            m_cSkull[index] = null;
        }
        m_nSkullIndex = 0;

        // Pending heal drops from the old stage are discarded.
        InitHealItemData();

        CharaUtil.ResetPlayerPowerCharge();

        // Clears the performance warning and draw count.
        InitParformanceMode();

        //パフォーマンスモード用プレイヤーメッシュベイカー削除
        //Performance mode player mesh baker deletion
        GameObject.Destroy(m_cMeshBakerPlayer);
        // Cleared so CharacterCombineMeshPlayer creates a new baker next time.
        m_cMeshBakerPlayer = null;
        // Floor damage and slow-floor rate back to defaults.
        m_nDamageFloor = 2;
        m_fSlowFoor = 0.3f;

        // Leaves CharaUtil freshly initialized, as ActionStart also does.
        CharaUtil.Init();
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* OnDisable                                                                               */
    /*  info  : 破棄処理                                                                         */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 破棄処理
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public void OnDisable()
    {
        // Mesh baker object is removed with the manager, so it does not stay in the scene.
        GameObject.Destroy(m_cMeshBakerPlayer);
        // Cleared so later code does not touch the destroyed object.
        m_cMeshBakerPlayer = null;
    }
    /*------------------------------------------------------------------------------------------*/

    /*==========================================================================================*/
    /*  PRIVATE FUNCTION                                                                        */
    /*==========================================================================================*/
    /*------------------------------------------------------------------------------------------*/
    /* CreateSkull                                                                              */
    /*  info  : 骸骨オブジェクトの作成                                                           */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 骸骨オブジェクトの作成
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    private void CreateSkull()
    {
        // Skulls are parented under the character folder, which must exist first.
        InitCharaFolder();

        // Fills only empty slots, so calling again reuses skulls already created.
        for (int index = 0, loop = m_cSkullGameObj.Length; index < loop; index++)
        {
            // 後でゲームオブジェクトをコピーする前に新しいゲームオブジェクトを注入する必要がある
            // Need to inject a new game object before copying it in a later game object
            if (m_cSkullGameObj[index] == null)
            {
                // Skull prefab comes from ObjectManager's gimmick table.
                GameObject temp = ObjectManager.EasyGetGimmickPrefab((int)MapGimmickID.MAP_GIMMICK_ID.eGIMMICK_SKULL); //temp box
                // Each slot gets its own instance.
                m_cSkullGameObj[index] = Instantiate(temp) as GameObject;
            }

            // Skipped when instantiation produced nothing.
            if (m_cSkullGameObj[index] != null)
            {
                // Component cached so EasyStartSkull and EasyLostSkull need no lookups.
                m_cSkull[index] = m_cSkullGameObj[index].GetComponent<ObjectSkull>();
                // Kept under the Chara folder with the characters.
                m_cSkull[index].transform.parent = m_cCharaFolder.transform;
            }
        }
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /*  EasyStartSkull                                                                          */
    /*   info  : 簡易骸骨作成                                                                   */
    /*  return : none                                                                           */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 簡易骸骨作成
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <param name="cChara">
    /// <para type="description">
    /// パラメータ
    /// </para>
    /// </param>
    /// <seealso cref="CallMethodName()"/>
    public static void EasyStartSkull(CharaBase cChara)
    {
        // In performance mode no skull is shown at all.
        if (EasyGetPerformanceMode())
        {
            return;
        }
        // No-op without an instance.
        CharaManager charaManager = MonoBehaviourSingleton<CharaManager>.Instance;
        if (charaManager != null)
        {
            // Advances before use: with two skulls, slots alternate 1, 0, 1, 0.
            charaManager.m_nSkullIndex++;
            if (charaManager.m_nSkullIndex >= charaManager.m_cSkull.Length)
            {
                // Wraps to slot 0 once the index reaches the pool size.
                charaManager.m_nSkullIndex = 0;
            }

            // The newly chosen slot; the skull started before it may still be showing.
            ObjectSkull skull = charaManager.m_cSkull[charaManager.m_nSkullIndex];
            // A missing skull or character makes this call do nothing, though the index has
            // already moved.
            if (skull != null && cChara != null)
            {
                // Skull starts at the character's current position.
                skull.StartSkull(ref cChara.m_vPos);
            }
        }
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /*  EasyLostSkull                                                                           */
    /*   info  : 簡易骸骨解除                                                                   */
    /*  return : none                                                                           */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 簡易骸骨解除
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static void EasyLostSkull()
    {
        // No-op without an instance.
        CharaManager charaManager = MonoBehaviourSingleton<CharaManager>.Instance;
        if (charaManager != null)
        {
            // Bound taken from m_cSkullGameObj, which is the same size as m_cSkull.
            for (int index = 0, loop = charaManager.m_cSkullGameObj.Length; index < loop; index++)
            {
                // Empty slots are skipped.
                if (charaManager.m_cSkull[index] != null)
                {
                    // Every created skull is cleared, whether it was showing or not.
                    charaManager.m_cSkull[index].LostSkull();
                }
            }
        }
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* CreateShadow                                                                               */
    /*  info  : 影を作成する                                                                     */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 影を作成する
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    private void CreateShadow()
    {
        // With effects off, no shadow objects are made and SetupShadow later returns early too.
        if (EffectManager.s_bEffectDraw == false)
        {
            return;
        }
        // Shadows exist only on high quality; SetupShadow checks the same option.
        if (GameParam.GetOptionQualityHigh() == false)
        {
            return;
        }

        // Reuses an existing group object if the scene has one under this name.
        GameObject shadowfolder = GameObject.Find("Group_ShdowChara");
        if (shadowfolder == null)
        {
            // Otherwise a new empty object is made to hold the shadows.
            shadowfolder = new GameObject();
            if (shadowfolder != null)
            {
                // The name set here is what later scene lookups would find.
                shadowfolder.name = "Group_ShadowChara";
            }
            else
            {
                // Logged only; shadows are still created below without a parent.
                DBGLog.Error("[ERROR] CharaManager.CreateShadow() : new error...");
            }
        }

        // Without a prefab no shadows are made, and UpdateShadowDistance sees slot 0 empty and
        // does nothing.
        if (m_cShadowCharaPrefab != null)
        {
            // Fills all CHARA_SHADOW_MAX slots, so every slot holds an object once the prefab is
            // set.
            for (int index = 0; index < CHARA_SHADOW_MAX; index++)
            {
                // One instance per slot, moved around each frame by SetupShadow.
                m_cShadowObj[index] = Instantiate(m_cShadowCharaPrefab) as GameObject;
                // Parented only when a group object exists.
                if (shadowfolder != null)
                {
                    // Keeps shadows grouped under one parent in the scene.
                    m_cShadowObj[index].transform.parent = shadowfolder.transform;
                }
            }
        }
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* AddPlayerChara                                                                            */
    /*  info  : プレイヤーを追加する                                                                 */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// プレイヤーを追加する
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <param name="vInitPos">
    /// <para type="description">
    /// 初期位置
    /// </para>
    /// </param>
    /// <seealso cref="CallMethodName()"/>
    private void AddPlayerChara(Vector3 vInitPos)
    {
        // Without character data no player is made.
        CharaData charaData = CharaData.s_cInstance;
        // The early returns below leave s_cCharaPlayer unchanged.
        if (charaData == null)
        {
            return;
        }
        // Player prefab chosen by CharaData for the current player.
        GameObject playerPrefab = charaData.GetPlayerGameObject();
        if (playerPrefab == null)
        {
            // No prefab, no player.
            return;
        }

        // 後でゲームオブジェクトをコピーする前に新しいゲームオブジェクトを注入する必要がある
        // Need to inject a new game object before copying it in a later game object
        s_cGameObjectPlayer = Instantiate(playerPrefab) as GameObject;
        // Guard after instantiation.
        if (s_cGameObjectPlayer == null)
        {
            // Leaves the player wrapper unset.
            return;
        }
        // Parameters for the current player; needed for animations and the wrapper.
        CharaParamData cParam = charaData.GetPlayerParam();
        if (cParam == null)
        {
            // Without parameters the player object exists but no wrapper is made for it.
            return;
        }

        //プレイヤー武器取得
        //Get player weapon
        int nWeaponID = GameParam.GetActionPlayerWeaponID();
        // Weapon ID and attribute come from the current action settings.
        int nWeaponAttr = GameParam.GetActionPlayerWeaponAttr();
        // Attaches the weapon to the player object through the ref and returns the weapon object.
        GameObject weaponPrefab = WeaponManager.SetWeapon(ref s_cGameObjectPlayer, nWeaponID, nWeaponAttr);
        // A failed weapon setup stops player creation before the controller, animations or wrapper
        // are added.
        if (weaponPrefab == null)
        {
            // Leaves s_cCharaPlayer unset.
            return;
        }

        // コントロール追加
        // Control Adds
        AddCharacterControl(s_cGameObjectPlayer);

        // キャラクターのアニメーション追加
        // Add Character Animations
        AddAnimation(s_cGameObjectPlayer, cParam);

        // New wrapper replaces any earlier one in the static slot.
        s_cCharaPlayer = new CharaPlayer();
        // Always true after new; kept as a guard.
        if (s_cCharaPlayer != null)
        {
            // GameObject and master parameters are set before Start, which may read them.
            s_cCharaPlayer.SetGameObject(s_cGameObjectPlayer);
            // Fetches the player parameters again rather than reusing cParam.
            s_cCharaPlayer.SetMasterParam(charaData.GetPlayerParam());
            // Start runs before the weapon is handed over and before the object is moved to
            // vInitPos.
            s_cCharaPlayer.Start();
            // Weapon object given after Start; the player is then placed at vInitPos by the next
            // statement.
            s_cCharaPlayer.SetWeaponGameObj(weaponPrefab);
        }

        // 座標設定
        // Setting Coordinates
        s_cGameObjectPlayer.transform.position = vInitPos;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* SetupRandomChara                                                                         */
    /*  info  : ランダム出現キャラ設定                                                           */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// ランダム出現キャラ設定
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    private void SetupRandomChara()
    {
        // Without a MapManager no placed enemies are added.
        MapManager mapManager = MapManager.s_cInstance;
        if (mapManager == null)
        {
            return;
        }

        // Filled by the map with every placed enemy for this stage.
        PlaceEnemyInfo[] aPlaceEnemyInfo;
        // out parameter: the map supplies the array.
        mapManager.SettingPlaceEnemy(out aPlaceEnemyInfo);
        // Number of entries the map returned.
        int nEnemyNum = aPlaceEnemyInfo.Length;
        // Empty placement leaves the tables as they are.
        if (nEnemyNum == 0)
        {
            return;
        }

        // One info object reused for every entry; each field is overwritten before each AddChara
        // call.
        AddCharaInfo cAddInfo = new AddCharaInfo();
        // Walks the placement array in order, so earlier entries get lower table slots.
        for (int i = 0; i < nEnemyNum; ++i)
        {
            // Stops at the first null entry; anything after it is not added.
            if (aPlaceEnemyInfo[i] == null)
            {
                // Ends the whole loop, not only this entry.
                break;
            }

            // Stored ID cast to the parameter enum AddChara expects.
            cAddInfo.m_eCharaID = (CharaParamID.ECHARA_PARAM_ID)aPlaceEnemyInfo[i].m_nCharaID;
            // Spawn point from the map.
            cAddInfo.m_vPos = aPlaceEnemyInfo[i].m_vPosition;
            // Quest-target flag passed through to the character.
            cAddInfo.m_bQuestTarget = aPlaceEnemyInfo[i].m_bQuestTarget;
            // Wave flag turned into 1 or 0; a nonzero value makes AddEnemyChara set the wave
            // target and AI.
            cAddInfo.m_nWave = aPlaceEnemyInfo[i].m_bWave ? 1 : 0;

            // Type of character is decided inside AddChara from its parameter data.
            AddChara(cAddInfo);
        }
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* SetupWeveChara                                                                           */
    /*  info  : ウェーブ用キャラ設定                                                             */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// ウェーブ用キャラ設定
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    private void SetupWeveChara()
    {
        // Outer loop index over registered wave types.
        int nWaveIndex;
        // Inner loop index over copies of one type.
        int nChara;

        // Number of distinct wave types registered before this call.
        int nWaveCharaNum = m_cWaveRegistList.Count;
        // At most five types are used; registrations past the fifth are dropped when the list is
        // cleared below.
        if (nWaveCharaNum > 5)
        {
            // Caps the loop; the list itself is cleared whole below.
            nWaveCharaNum = 5;
        }

        // Old pool entries are forgotten before the new pool is built.
        m_cWaveList.Clear();
        // Without character data no pool is built, but the registration list is still cleared.
        CharaData cData = CharaData.s_cInstance;

        if (cData != null)
        {
            // One pass per registered type, in registration order.
            for (nWaveIndex = 0; nWaveIndex < nWaveCharaNum; ++nWaveIndex)
            {
                // パラメータのみUnkownにしているので通常の処理で作成で
                // I make unknown in only parameter, create it normally.
                int nParamID = m_cWaveRegistList[nWaveIndex].m_nParamID;
                // Can be null; the boss check below treats null as not a boss.
                CharaParamData cParam = cData.GetCharaParam(nParamID);

                // A fresh info per type, parked at vLostPos until NewWaveChara places it.
                AddCharaInfo cAddInfo = new AddCharaInfo();
                // Parameter ID cast to the enum AddChara expects.
                cAddInfo.m_eCharaID = (CharaParamID.ECHARA_PARAM_ID)nParamID;
                // Pool copies wait out of sight at vLostPos.
                cAddInfo.m_vPos = vLostPos;
                // Pool copies are never quest targets.
                cAddInfo.m_bQuestTarget = false;
                // Wave flag set so enemies get their wave target and AI in AddEnemyChara.
                cAddInfo.m_nWave = 1;


                // ウェーブモードに現れるキャラのみ
                // Only characters appearing in wave mode
                int loopCount = 8;
                // Copies per type: 8 normally, 5 if the type was registered as rare.
                if (m_cWaveRegistList[nWaveIndex].m_bRareFlag)
                {
                    // Rare types get fewer copies.
                    loopCount = 5;
                }
                // Bosses override both: one copy, even if also rare.
                if(cParam != null && cParam.GetBossFlag() != 0)
                {
                    // Example: types normal, rare, boss give 8 + 5 + 1 = 14 pool entries.
                    loopCount = 1;
                }

                // Creates loopCount copies of this type.
                for (nChara = 0; nChara < loopCount; ++nChara)
                {
                    // Returns null when the type's table is full or data is missing.
                    CharaBase cBaseChara = AddChara(cAddInfo);
                    // A null result is still added; NewWaveChara stops scanning at the first null.
                    m_cWaveList.Add(cBaseChara);
                }
            }
        }
        // Registrations are one-shot: the next stage starts with an empty list.
        m_cWaveRegistList.Clear();
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* NewWaveChara                                                                             */
    /*  info  : ウェーブ用に一体追加                                                             */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// ウェーブ用に一体追加
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <param name="cAddInfo">
    /// <para type="description">
    /// 追加情報
    /// </para>
    /// </param>
    /// <seealso cref="CallMethodName()"/>
    public CharaBase NewWaveChara(AddCharaInfo cAddInfo, bool bRareFlag = false)
    {
        // Stays null when no pooled character can be reused.
        CharaBase cHitChara = null;

        // Stall position read live from its object, unlike the cached s_vSushiStallPos.
        Vector3 vPos = GetSushiStallObject().transform.position;

        // Only pool entries with this same parameter ID are reused.
        int nParamID = (int)cAddInfo.m_eCharaID;
        // Scans the pool in creation order; the first suitable entry wins.
        for (int i = 0, loop = m_cWaveList.Count; i < loop; i++)
        {
            // A null entry ends the scan, so entries after it are never reached.
            if (m_cWaveList[i] == null)
            {
                // Returns null when no earlier entry fit.
                break;
            }
            // Entries of other types are skipped.
            if (m_cWaveList[i].GetParamID() == nParamID)
            {
                // 停止されているウェーブ敵はそれを使いまわす
                // Use the stopped wave enemy
                bool bForceStop = (m_cWaveList[i].GetStatus() == ECHARA_STATUS.eFORCE_STOP);
                // A force-stopped entry is reused first, without re-running wave init.
                if (bForceStop)
                {
                    // Moved to the requested spawn point.
                    m_cWaveList[i].SetPos(ref cAddInfo.m_vPos);
                    // Set moving again.
                    m_cWaveList[i].SetStatus(ECHARA_STATUS.eMOVE);
                    // This entry is the result.
                    cHitChara = m_cWaveList[i];
                    // Stops at the first hit.
                    break;
                }

                // スシストールから遠く、プレイヤーからも遠い敵はそれを使いまわす
                // Enemies far from Sushi Stall, far from players use it
                bool isPlayerNear = m_cWaveList[i].m_fPlayerDistance < (CHARA_SHADOW_DIS * CHARA_SHADOW_DIS);
                // Offset from this entry to the stall on the XZ plane.
                Vector3 vLastPos = vPos - m_cWaveList[i].m_vPos;
                // Squared XZ distance, compared against 49 like the player distance.
                float dist = UtilMath.GetLengthSQXZ(ref vLastPos);
                // Near the stall means within 7 units.
                bool isStallNear = dist < (CHARA_SHADOW_DIS * CHARA_SHADOW_DIS);
                // Reused only when far from both; e.g. 8 units from the player (64) and 10 from
                // the stall (100) qualifies.
                if (isPlayerNear == false && isStallNear == false)
                {
                    // The pool holds what AddChara returned for wave types.
                    CharaEnemy cEnemy = m_cWaveList[i] as CharaEnemy;
                    // Wave state reset before the entry is moved and restarted.
                    cEnemy.InitWaveChara();
                    // Moved to the requested spawn point.
                    cEnemy.SetPos(ref cAddInfo.m_vPos);
                    // Restarted as moving.
                    cEnemy.SetStatus(ECHARA_STATUS.eMOVE);
                    // This entry is the result.
                    cHitChara = cEnemy;
                    // Stops at the first hit.
                    break;
                }
            }
        }

        // Returns null when no entry qualified; the caller gets no new character.
        if (cHitChara == null)
        {
            // Nothing was reused.
            return cHitChara;
        }

        // The reused character, already placed and moving.
        return cHitChara;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* SetupShopChara                                                                           */
    /*  info  : 店用キャラ設定                                                                   */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 店用キャラ設定
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    private void SetupShopChara()
    {
        // Boss stages get no shop customers; the registration list is left untouched in that case.
        if (GameParam.IsActionGameModeBoss())
        {
            return;
        }

        // How many IDs were registered before this call.
        int nShopCharaNum = m_cShopRegistList.Count;
        // With nothing registered, a default set of four IDs is used.
        if (nShopCharaNum == 0)
        {
            // Default customer IDs, in the order they are added.
            m_cShopRegistList.Add(100);
            m_cShopRegistList.Add(9);
            m_cShopRegistList.Add(101);
            m_cShopRegistList.Add(10);
            // Four after the defaults above.
            nShopCharaNum = m_cShopRegistList.Count;
        }
        else if (nShopCharaNum > 4)
        {
            // Caps the loop; the list is cleared whole below.
            nShopCharaNum = 4;
        }

        // One pass per ID, in list order.
        for (int nShop = 0; nShop < nShopCharaNum; ++nShop)
        {
            // Shop customer ID for this pass.
            int nCharaID = m_cShopRegistList[nShop];

            // Fresh info per ID, parked at vLostPos until NewShopChara places it.
            AddCharaInfo cAddInfo = new AddCharaInfo();
            // ID cast to the parameter enum.
            cAddInfo.m_eCharaID = (CharaParamID.ECHARA_PARAM_ID)nCharaID;
            // Waits out of sight until used.
            cAddInfo.m_vPos = vLostPos;
            // Shop customers are not quest targets.
            cAddInfo.m_bQuestTarget = false;
            // Not a wave character.
            cAddInfo.m_nWave = 0;

            // Up to two copies of each ID.
            for (int nCroud = 0; nCroud < 2; ++nCroud)
            {
                // AddChara routes by the ID's type, so the shop count rises only for shop-type
                // IDs.
                AddChara(cAddInfo);
                // Once seven shop customers exist, this ID gets no second copy.
                if (s_nCharaShopNum >= 7)
                {
                    // Ends only the inner loop; the next ID still adds one before checking. Four
                    // IDs from zero give 2, 4, 6, then 7.
                    break;
                }
            }
        }
        // Registrations are one-shot.
        m_cShopRegistList.Clear();
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* NewShopChara                                                                          */
    /*  info  : 新しく誰かを作成する                                                           */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 新しく誰かを作成する
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <param name="cAddInfo">
    /// <para type="description">
    /// 追加情報
    /// </para>
    /// </param>
    /// <seealso cref="CallMethodName()"/>
    public CharaBase NewShopChara(AddCharaInfo cAddInfo)
    {
        // The customer placed by this call; null means none.
        CharaBase cStopChara = null;

        // 停止されているウェーブ敵はそれを使いまわす
        // Use the stopped wave enemy
        int nShopNum = s_nCharaShopNum;

        // Used to prefer a stopped customer of the same type.
        int nParamID = (int)cAddInfo.m_eCharaID;
        // First pass: a stopped customer with this same ID.
        for (int i = 0; i < nShopNum; i++)
        {
            // Needs both the same parameter ID and the force-stop state.
            if (s_cCharaShop[i].GetParamID() == nParamID &&
                s_cCharaShop[i].GetStatus() == ECHARA_STATUS.eFORCE_STOP)
            {
                // Restarts it as a customer at the requested position.
                s_cCharaShop[i].StartShop(ref cAddInfo.m_vPos);
                // This customer is the result.
                cStopChara = s_cCharaShop[i];
                // First match wins.
                break;
            }
        }
        // Second pass only when no same-type customer was free.
        if (cStopChara == null)
        {
            // Takes any stopped customer regardless of type.
            for (int i = 0; i < nShopNum; i++)
            {
                // Force-stopped means idle and reusable.
                if (s_cCharaShop[i].GetStatus() == ECHARA_STATUS.eFORCE_STOP)
                {
                    // Restarts it at the requested position, even though its type differs from the
                    // request.
                    s_cCharaShop[i].StartShop(ref cAddInfo.m_vPos);
                    // This customer is the result.
                    cStopChara = s_cCharaShop[i];
                    // First match wins.
                    break;
                }
            }
        }

        //ここで死亡する人が居るかチェック
        //Check whether people died here
        if (cStopChara == null)
        {
            // Set if any customer is currently dead.
            bool bDieChara = false;
            // Scans all live slots.
            for (int i = 0; i < nShopNum; i++)
            {
                // A dead customer may be about to free a slot.
                if (s_cCharaShop[i].GetStatus() == ECHARA_STATUS.eDEAD)
                {
                    // One is enough.
                    bDieChara = true;
                    // Stops the scan.
                    break;
                }
            }

            // While any customer is dying, no one else is evicted.
            if (bDieChara)
            {
                // Caller gets nothing this time.
                return null;
            }
        }

        //停止されているキャラで新規登録できるキャラがいないので
        //登録されているリストから親御さんを強制退店させます
        //The Since there is no characters who can be registered as a new registration stopped character
        //I'll force forced to leave a parent from a list that is registered.
        if (cStopChara == null)
        {
            // Origin when no player exists.
            Vector3 vPlayerPos = Vector3.zero;

            //プレイヤーの位置を取得
            //Get the player's position
            if (s_cCharaPlayer != null)
            {
                // Distances below are measured from the player.
                vPlayerPos = s_cCharaPlayer.m_vPos;
            }

            // Reused for the spawn check and the farthest-customer scan.
            float dist = 0;

            // Offset from the player to the requested spawn point.
            Vector3 lastLen = cAddInfo.m_vPos - vPlayerPos;
            // Squared XZ; the check below gives up when the spawn point is more than 10 units (100
            // squared) from the player.
            dist = UtilMath.GetLengthSQXZ(ref lastLen);

            //プレイヤーから離れている場合は、新規キャラを出さない
            //If you are away from the player, do not post a new character
            if (dist > 100)
                return null;

            //今食べてる人以外でプレイヤーから一番離れてる人を割り出す
            //Find out the person who is furthest away from the player in person other than the one who is eating now
            int nNearIndex = 0;
            // Largest squared distance found so far; 0 means no candidate yet.
            float maxlen = 0;
            // Finds the customer farthest from the player.
            for (int i = 0; i < nShopNum; i++)
            {
                // Eating customers past the first eat step are skipped.
                if (s_cCharaShop[i].GetStatus() == ECHARA_STATUS.eEAT &&
                    s_cCharaShop[i].GetEatStatus() >= 1)
                    continue;

                // Offset from the player to this customer.
                Vector3 len = s_cCharaShop[i].m_vPos - vPlayerPos;
                // Squared XZ distance.
                dist = UtilMath.GetLengthSQXZ(ref len);

                // Strictly larger wins; on ties the earlier slot stays.
                if (dist > maxlen)
                {
                    // New farthest distance.
                    maxlen = dist;
                    // Index of the farthest customer, despite the name.
                    nNearIndex = i;
                }
            }

            //今食べてる人以外で誰もいない場合は、登録しない
            //If no one except for people eating now, not registered
            if (maxlen < 100)
            {
                // When everyone eligible is within 10 units (100 squared), or no one was eligible,
                // no one is evicted.
                return null;
            }

            //配列に対してオーバーフローして無いか
            //The array does not overflow
            if (nNearIndex >= 0 && nNearIndex < s_cCharaShop.Length)
            {
                //死亡状態でなければ、強制的に死亡させる。死亡状態だともう一度震わせてしまう
                //If not dead, it is dead forcibly.The patient would also tremble once more
                if (s_cCharaShop[nNearIndex].GetStatus() != ECHARA_STATUS.eFORCE_STOP &&
                    s_cCharaShop[nNearIndex].GetStatus() != ECHARA_STATUS.eDEAD)
                {
                    // Forces the farthest customer out; cStopChara stays null, so this call still
                    // returns null.
                    s_cCharaShop[nNearIndex].StartDead(true);
                }
            }
        }

        // The reused customer, or null when none was free.
        return cStopChara;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* InitCharaFolder                                                                          */
    /*  info  : キャラクターフォルダ初期化                                                       */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// キャラクターフォルダ初期化
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    private void InitCharaFolder()
    {
        // Created once and reused for every later character.
        if (m_cCharaFolder == null)
        {
            // Plain empty object used as a parent.
            m_cCharaFolder = new GameObject();
            // Name shown in the hierarchy.
            m_cCharaFolder.name = "Chara";
        }
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* AddChara                                                                                 */
    /*  info  : キャラを追加する                                                                 */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// キャラを追加する
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public CharaBase AddChara(AddCharaInfo cAddInfo)
    {
        // Stays null if data or parameters are missing.
        CharaBase cRetChara = null;

        // Same lazy creation as InitCharaFolder.
        if (m_cCharaFolder == null)
        {
            m_cCharaFolder = new GameObject();
            m_cCharaFolder.name = "Chara";
        }

        // Without character data nothing can be created.
        CharaData cData = CharaData.s_cInstance;
        if (cData != null)
        {
            // The enum value is the parameter ID.
            int nCharaID = (int)cAddInfo.m_eCharaID;

            // CharaParamDataを取得
            // Get CharaParamData
            CharaParamData cParam = cData.GetCharaParam(nCharaID);
            // Unknown IDs create nothing.
            if (cParam != null)
            {
                // The parameter's type picks the table the character goes into.
                switch (cParam.GetCharaType())
                {
                // Shop customers go to the shop table.
                case CharaParamData.CHARA_TYPE.eSHOP:
                    // Null when the shop table is full.
                    cRetChara = AddShopChara(cAddInfo);
                    break;
                // Soldiers go to the soldier table.
                case CharaParamData.CHARA_TYPE.eSOLDIER:
                    // Null when the soldier table is full.
                    cRetChara = AddSoldier(cAddInfo);
                    break;
                // Enemies go to the enemy table.
                case CharaParamData.CHARA_TYPE.eENEMY:
                    // Null when the enemy table is full.
                    cRetChara = AddEnemyChara(cAddInfo);
                    break;
                // Any other type is treated as an enemy.
                default:
                    // Same path as eENEMY.
                    cRetChara = AddEnemyChara(cAddInfo);
                    break;
                }
            }

            // Null when the parameters were missing.
            return cRetChara;
        }

        // Null without character data.
        return null;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* AddEnemyChara                                                                            */
    /*  info  : 敵キャラクター追加                                                               */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 敵キャラクター追加
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public CharaBase AddEnemyChara(AddCharaInfo cAddInfo)
    {
        // Null unless the wrapper is created below.
        CharaEnemy cRetEnemy = null;

        // Ensures the parent folder exists before parenting.
        InitCharaFolder();

        // A full enemy table returns null without instantiating.
        CharaData cData = CharaData.s_cInstance;
        // Capacity check: slot s_nCharaEnemyNum must be free.
        if (cData != null && s_nCharaEnemyNum < CHARA_MAX)
        {
            // Same ID picks both the resource and the parameters.
            int nCharaID = (int)cAddInfo.m_eCharaID;

            // 後でゲームオブジェクトをコピーする前に新しいゲームオブジェクトを注入する必要がある
            // Need to inject a new game object before copying it in a later game object
            GameObject obj = Instantiate(cData.LoadCharaResource(nCharaID)) as GameObject;       //temp box
            // Placed at the requested position before any component is added.
            obj.transform.position = cAddInfo.m_vPos;    //Default Pos
            // Kept under the Chara folder.
            obj.transform.parent = m_cCharaFolder.transform;

            // CharaParamDataを取得
            // Get CharaParamData
            CharaParamData cParam = cData.GetCharaParam(nCharaID);
            // Missing parameters leave the instantiated object in the scene but unregistered.
            if (cParam != null)
            {
                // Scale passed so the controller shrinks for scaled-up characters; see
                // AddCharacterControl.
                AddCharacterControl(obj, cParam.GetScale());
                // Animation clips copied from the action table's motion prefab.
                AddAnimation(obj, cParam);

                // New wrapper for this enemy.
                cRetEnemy = new CharaEnemy();
                // Always true after new.
                if (cRetEnemy != null)
                {
                    // Object and parameters are set before Start.
                    cRetEnemy.SetGameObject(obj);
                    cRetEnemy.SetMasterParam(cParam);
                    // Quest-target flag from the caller.
                    cRetEnemy.SetQuestTarget(cAddInfo.m_bQuestTarget);
                    // Wave flag stored on the character.
                    cRetEnemy.SetWaveFlag(cAddInfo.m_nWave);
                    // List ID is the slot at creation; later removals shift entries down without
                    // updating it here.
                    cRetEnemy.SetCharaListID(s_nCharaEnemyNum);
                    // Start runs before the wave overrides below.
                    cRetEnemy.Start();
                    // Wave enemies get their wave target and AI after Start.
                    if (cAddInfo.m_nWave != 0)
                    {
                        // Target type from the parameter's wave settings.
                        cRetEnemy.SetTargetType(cRetEnemy.GetMasterParam().GetWavePriTarget());
                        // AI switched to the wave AI.
                        cRetEnemy.ChangeAI(cRetEnemy.GetMasterParam().GetWaveAI());
                    }
                    // Object and wrapper go into the same slot, keeping both tables in step.
                    s_cGameObjectEnemy[s_nCharaEnemyNum] = obj;
                    // Wrapper in the matching slot.
                    s_cCharaEnemy[s_nCharaEnemyNum] = cRetEnemy;
                    // Count raised last, so the slot is only visible to loops once filled.
                    s_nCharaEnemyNum++;
                }
            }

            // Null if the parameters were missing.
            return cRetEnemy;
        }

        // Null when data is missing or the table is full.
        return null;
    }

	//本図鑑用の敵を作る関数
    //Making enemies for this encyclopedia function
	public CharaBase AddEnemyBookChara(AddCharaInfo cAddInfo)
	{
		// Same flow as AddEnemyChara, differing only in the controller scale.
		CharaEnemy retEnemy = null;
		// Parent folder must exist.
		InitCharaFolder();

		// Shares the enemy table and its capacity limit.
		CharaData cData = CharaData.s_cInstance;
		// Capacity check against CHARA_MAX.
		if (cData != null && s_nCharaEnemyNum < CHARA_MAX)
        {
            // ID picks resource and parameters.
            int nCharaID = (int)cAddInfo.m_eCharaID;

            // 後でゲームオブジェクトをコピーする前に新しいゲームオブジェクトを注入する必要がある
            // Need to inject a new game object before copying it in a later game object
            GameObject obj = Instantiate(cData.LoadCharaResource(nCharaID)) as GameObject;       //temp box
            // Placed at the requested position.
            obj.transform.position = cAddInfo.m_vPos;    //Default Pos
            // Kept under the Chara folder.
            obj.transform.parent = m_cCharaFolder.transform;

            // CharaParamDataを取得
            // Get CharaParamData
            CharaParamData cParam = cData.GetCharaParam(nCharaID);
            // Missing parameters leave the object unregistered.
            if (cParam != null)
            {
                // Fixed scale 1.0, so the controller keeps its default size whatever the parameter
                // scale is.
                AddCharacterControl(obj,1.0f);
                // Animations copied as for other enemies.
                AddAnimation(obj, cParam);

                // New wrapper.
                retEnemy = new CharaEnemy();
				// Always true after new.
				if (retEnemy != null)
				{
                    // Setup before Start, as in AddEnemyChara.
                    retEnemy.SetGameObject(obj);
                    retEnemy.SetMasterParam(cParam);
                    retEnemy.SetQuestTarget(cAddInfo.m_bQuestTarget);
                    retEnemy.SetWaveFlag(cAddInfo.m_nWave);
                    // List ID is the slot at creation.
                    retEnemy.SetCharaListID(s_nCharaEnemyNum);
                    // Start runs before wave overrides.
                    retEnemy.Start();
                    // Wave settings applied only for wave entries.
                    if (cAddInfo.m_nWave != 0)
                    {
                        retEnemy.SetTargetType(retEnemy.GetMasterParam().GetWavePriTarget());
                        retEnemy.ChangeAI(retEnemy.GetMasterParam().GetWaveAI());
                    }
                    // Registered in the shared enemy table, so it is updated and deleted like any
                    // enemy.
                    s_cGameObjectEnemy[s_nCharaEnemyNum] = obj;
                    s_cCharaEnemy[s_nCharaEnemyNum] = retEnemy;
                    // Count raised after both slots are filled.
                    s_nCharaEnemyNum++;
                }
            }

            // Null if parameters were missing.
            return retEnemy;
        }

        // Null when data is missing or the table is full.
        return null;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* AddShopChara                                                                             */
    /*  info  : お店キャラクター追加                                                             */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// お店キャラクター追加
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public CharaBase AddShopChara(AddCharaInfo cAddInfo)
    {
        // Null unless the wrapper is created below.
        CharaShop cRetShop = null;

        // Parent folder must exist.
        InitCharaFolder();

        // A full shop table returns null without instantiating.
        CharaData cData = CharaData.s_cInstance;
        // Capacity check against CHARA_MAX.
        if (cData != null && s_nCharaShopNum < CHARA_MAX)
        {
            // ID picks resource and parameters.
            int nCharaID = (int)cAddInfo.m_eCharaID;

            // 後でゲームオブジェクトをコピーする前に新しいゲームオブジェクトを注入する必要がある
            // Need to inject a new game object before copying it in a later game object
            GameObject obj = Instantiate(cData.LoadCharaResource(nCharaID)) as GameObject;       //temp box
            // Placed at the requested position, normally vLostPos for pooled customers.
            obj.transform.position = cAddInfo.m_vPos;    //Default Pos
            // Kept under the Chara folder.
            obj.transform.parent = m_cCharaFolder.transform;

            // CharaParamDataを取得
            // Get CharaParamData
            CharaParamData cParam = cData.GetCharaParam(nCharaID);
            // Missing parameters leave the object unregistered.
            if (cParam != null)
            {
                // Shop customers get animations but no CharacterController from this method.
                AddAnimation(obj, cParam);

                // New wrapper.
                cRetShop = new CharaShop();
                // Always true after new.
                if (cRetShop != null)
                {
                    // Setup before Start.
                    cRetShop.SetGameObject(obj);
                    cRetShop.SetMasterParam(cParam);
                    cRetShop.SetQuestTarget(cAddInfo.m_bQuestTarget);
                    cRetShop.SetWaveFlag(cAddInfo.m_nWave);
                    // List ID is the slot at creation.
                    cRetShop.SetCharaListID(s_nCharaShopNum);
                    // Start runs before wave overrides.
                    cRetShop.Start();
                    // Wave settings applied only for wave entries.
                    if (cAddInfo.m_nWave != 0)
                    {
                        cRetShop.SetTargetType(cRetShop.GetMasterParam().GetWavePriTarget());
                        cRetShop.ChangeAI(cRetShop.GetMasterParam().GetWaveAI());
                    }
                    // Object and wrapper share one slot index.
                    s_cGameObjectShop[s_nCharaShopNum] = obj;
                    s_cCharaShop[s_nCharaShopNum] = cRetShop;
                    // Count raised after both slots are filled.
                    s_nCharaShopNum++;
                }
            }

            // Null if parameters were missing.
            return cRetShop;
        }

        // Null when data is missing or the table is full.
        return null;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* AddSoldier                                                                               */
    /*  info  : 守るキャラクター追加                                                             */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 守るキャラクター追加
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public CharaBase AddSoldier(AddCharaInfo cAddInfo)
    {
        // Null unless the wrapper is created below.
        CharaSoldier cRetSoldier = null;

        // Parent folder must exist.
        InitCharaFolder();

        // A full soldier table returns null without instantiating.
        CharaData cData = CharaData.s_cInstance;
        // Capacity check against CHARA_MAX.
        if (cData != null && s_nCharaSoldierNum < CHARA_MAX)
        {
            // ID picks resource and parameters.
            int nCharaID = (int)cAddInfo.m_eCharaID;

            // 後でゲームオブジェクトをコピーする前に新しいゲームオブジェクトを注入する必要がある
            // Need to inject a new game object before copying it in a later game object
            GameObject obj = Instantiate(cData.LoadCharaResource(nCharaID)) as GameObject;       //temp box
            // Placed at the requested position.
            obj.transform.position = cAddInfo.m_vPos;    //Default Pos
            // Kept under the Chara folder.
            obj.transform.parent = m_cCharaFolder.transform;
            // Object is stored in the table as soon as it exists, before the parameter check.
            s_cGameObjectSoldier[s_nCharaSoldierNum] = obj;

            // CharaParamDataを取得
            // Get CharaParamData
            CharaParamData cParam = cData.GetCharaParam(nCharaID);
            // The count is raised only if parameters and wrapper exist.
            if (cParam != null)
            {
                // Default scale 1.0 controller.
                AddCharacterControl(obj);
                // Animations from the action table.
                AddAnimation(obj, cParam);

                // New wrapper.
                cRetSoldier = new CharaSoldier();
                // Always true after new.
                if (cRetSoldier != null)
                {
                    // Setup before Start.
                    cRetSoldier.SetGameObject(obj);
                    cRetSoldier.SetMasterParam(cParam);
                    cRetSoldier.SetQuestTarget(cAddInfo.m_bQuestTarget);
                    cRetSoldier.SetWaveFlag(cAddInfo.m_nWave);
                    // List ID is the slot at creation.
                    cRetSoldier.SetCharaListID(s_nCharaSoldierNum);
                    // Start runs before wave overrides and level setting.
                    cRetSoldier.Start();
                    // Wave settings applied only for wave entries.
                    if (cAddInfo.m_nWave != 0)
                    {
                        cRetSoldier.SetTargetType(cRetSoldier.GetMasterParam().GetWavePriTarget());
                        cRetSoldier.ChangeAI(cRetSoldier.GetMasterParam().GetWaveAI());
                    }
                    // Current saved level for this soldier type.
                    int nLvl = GameParam.GetSoldierLvl(cParam.GetSoldierType());
                    // New soldiers start at the shared level of their type; SetSoldierLevelUp
                    // keeps existing ones in step.
                    cRetSoldier.SetLevelUp(nLvl);
                    // Wrapper in the slot matching its object.
                    s_cCharaSoldier[s_nCharaSoldierNum] = cRetSoldier;
                    // Count raised last.
                    s_nCharaSoldierNum++;
                }
            }

            // Null if parameters were missing.
            return cRetSoldier;
        }

        // Null when data is missing or the table is full.
        return null;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* ChangeSoldier                                                                            */
    /*  info  : 守るキャラクター追加                                                             */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 守るキャラクター追加
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static void ChangeSoldier(CharaShop cBaseChara)
    {
        // cBaseChara must not be null; its parameters are read before any check.
        CharaManager cManager = MonoBehaviourSingleton<CharaManager>.Instance;
        // The customer's parameters name the soldier it turns into.
        CharaParamData cParam = cBaseChara.GetMasterParam();
        // No instance or no parameters: nothing happens.
        if (cManager != null && cParam != null)
        {
            // New info for the soldier.
            AddCharaInfo cAddInfo = new AddCharaInfo();
            // Soldier ID taken from the customer's parameters.
            cAddInfo.m_eCharaID = (CharaParamID.ECHARA_PARAM_ID)cParam.GetChangeSoldierID();
            // Offset from the cached stall position to the customer.
            Vector3 vLen = cBaseChara.m_vPos - s_vSushiStallPos;
            // Customer position plus that offset; stall (0,0,0) and customer (3,0,4) give (6,0,8).
            cAddInfo.m_vPos = cBaseChara.m_vPos + vLen;
            // Not a quest target.
            cAddInfo.m_bQuestTarget = false;
            // Not a wave character.
            cAddInfo.m_nWave = 0;
            // Height forced to 7 whatever the computed y.
            cAddInfo.m_vPos.y = 7;
            // Added directly as a soldier, not through AddChara's type switch.
            CharaBase cSoldier = cManager.AddSoldier(cAddInfo);
            // Null when the soldier table is full.
            if (cSoldier != null)
            {
                // Starts with the entry action.
                cSoldier.SetAction(CharaActionID.m_nACT_ENTRY, false);
            }
        }
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* DelGameObjList                                                                           */
    /*  info  : キャラステータスのリストから削除                                                 */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// キャラステータスのリストから削除
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <param name="cGameObj">
    /// <para type="description">
    /// ゲームオブジェクト
    /// </para>
    /// </param>
    /// <param name="acGameObjList">
    /// <para type="description">
    /// ゲームオブジェクトの配列
    /// </para>
    /// </param>
    /// <param name="nGameObjListNum">
    /// <para type="description">
    /// ゲームオブジェクトの配列の数
    /// </para>
    /// </param>
    /// <seealso cref="CallMethodName()"/>
    private static void DelGameObjList(GameObject cGameObj, ref GameObject[] acGameObjList, ref int nGameObjListNum)
    {
        // Only the live prefix up to the count is searched.
        for (int i = 0; i < nGameObjListNum; ++i)
        {
            // Reference match finds the slot to remove.
            if (acGameObjList[i] == cGameObj)
            {
                // Unity null check, so a destroyed object is not destroyed again.
                if (cGameObj)
                    Destroy(cGameObj, 0.5f);
                // Slot cleared before the shift.
                acGameObjList[i] = null;
                // Always true inside the loop, since i < count.
                if (nGameObjListNum > 0)
                {
                    // Shifts later entries down one; count 3 [A,B,C] minus A gives [B,C,null].
                    for (int j = i; j < nGameObjListNum - 1; ++j)
                    {
                        // Moves the next entry into this slot.
                        acGameObjList[j] = acGameObjList[j + 1];
                    }
                    // 一個だけときも初期化する
                    // Initialization except only one
                    acGameObjList[nGameObjListNum - 1] = null;
                }
                // Only the first match is removed; the count is decremented afterwards by the
                // matching Del*List call.
                break;
            }
        }
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* DelEnemyList                                                                             */
    /*  info  : 敵キャクラのステータスリストから削除                                             */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 敵キャクラのステータスリストから削除
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <param name="cChara">
    /// <para type="description">
    /// キャラクター
    /// </para>
    /// </param>
    /// <seealso cref="CallMethodName()"/>
    private static void DelEnemyList(CharaBase cChara)
    {
        // Only live slots are searched.
        for (int i = 0; i < s_nCharaEnemyNum; ++i)
        {
            // Reference match.
            if (s_cCharaEnemy[i] == cChara)
            {
                // Character state reset before it leaves the table.
                cChara.ResetMember();
                // Slot cleared before the shift.
                s_cCharaEnemy[i] = null;
                // Always true inside the loop.
                if (s_nCharaEnemyNum > 0)
                {
                    // Shifts later wrappers down one, as DelGameObjList does for the objects.
                    for (int j = i; j < s_nCharaEnemyNum - 1; ++j)
                    {
                        // Next wrapper into this slot.
                        s_cCharaEnemy[j] = s_cCharaEnemy[j + 1];
                    }
                    // Count shrinks here, after DelGameObjList already used the old count.
                    s_nCharaEnemyNum--;
                    // 一個だけときも初期化する
                    // Initialization except only one
                    s_cCharaEnemy[s_nCharaEnemyNum] = null;
                }
                // Only the first match is removed.
                break;
            }
        }
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* DelShopList                                                                              */
    /*  info  : 店キャクラのステータスリストから削除                                             */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 店キャクラのステータスリストから削除
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <param name="cChara">
    /// <para type="description">
    /// キャラクター
    /// </para>
    /// </param>
    /// <seealso cref="CallMethodName()"/>
    private static void DelShopList(CharaBase cChara)
    {
        // Only live slots are searched.
        for (int i = 0; i < s_nCharaShopNum; ++i)
        {
            // Reference match.
            if (s_cCharaShop[i] == cChara)
            {
                // Character state reset before removal.
                cChara.ResetMember();
                // Slot cleared before the shift.
                s_cCharaShop[i] = null;
                // Always true inside the loop.
                if (s_nCharaShopNum > 0)
                {
                    // Shifts later wrappers down one.
                    for (int j = i; j < s_nCharaShopNum - 1; ++j)
                    {
                        // Next wrapper into this slot.
                        s_cCharaShop[j] = s_cCharaShop[j + 1];
                    }
                    // Count shrinks after the object table was compacted with the old count.
                    s_nCharaShopNum--;
                    // 一個だけときも初期化する
                    // Initialization except only one
                    s_cCharaShop[s_nCharaShopNum] = null;
                }
                // Only the first match is removed.
                break;
            }
        }
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* DelSoldierList                                                                           */
    /*  info  : 守るキャクラのステータスリストから削除                                           */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 守るキャクラのステータスリストから削除
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <param name="cChara">
    /// <para type="description">
    /// キャラクター
    /// </para>
    /// </param>
    /// <seealso cref="CallMethodName()"/>
    private static void DelSoldierList(CharaBase cChara)
    {
        // Only live slots are searched.
        for (int i = 0; i < s_nCharaSoldierNum; ++i)
        {
            // Reference match.
            if (s_cCharaSoldier[i] == cChara)
            {
                // Character state reset before removal.
                cChara.ResetMember();
                // Slot cleared before the shift.
                s_cCharaSoldier[i] = null;
                // Always true inside the loop.
                if (s_nCharaSoldierNum > 0)
                {
                    // Shifts later wrappers down one.
                    for (int j = i; j < s_nCharaSoldierNum - 1; ++j)
                    {
                        // Next wrapper into this slot.
                        s_cCharaSoldier[j] = s_cCharaSoldier[j + 1];
                    }
                    // Count shrinks after the object table was compacted with the old count.
                    s_nCharaSoldierNum--;
                    // 一個だけときも初期化する
                    // Initialization except only one
                    s_cCharaSoldier[s_nCharaSoldierNum] = null;
                }
                // Only the first match is removed.
                break;
            }
        }
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* RegistDelChara                                                                           */
    /*  info  : キャラクター破棄登録                                                             */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// キャラクター破棄登録
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <param name="cChara">
    /// <para type="description">
    /// キャラクター
    /// </para>
    /// </param>
    /// <seealso cref="CallMethodName()"/>
    public static void RegistDelChara(CharaBase cChara)
    {
        // Queue is full at CHARA_MAX; further registrations this frame are dropped.
        if (s_cDelCharaNum < CHARA_MAX)
        {
            // Duplicates are not checked; the same character can be queued twice.
            s_cDelCharaList[s_cDelCharaNum] = cChara;
            // Next free queue slot.
            s_cDelCharaNum++;
        }
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* UpdateDelChara                                                                           */
    /*  info  : キャラクター破棄処理                                                             */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// キャラクター破棄処理
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static void UpdateDelChara()
    {
        // Nothing to do on an empty queue.
        if (s_cDelCharaNum > 0)
        {
            // マネージャー処理
            // Manager process
            for (int i = 0; i < s_nCharaEnemyNum; ++i)
            {
                // Each enemy hears about every queued character before any removal, so it can drop
                // references while all are still valid.
                for (int j = 0; j < s_cDelCharaNum; ++j)
                {
                    // Shop customers are not notified; only enemies and soldiers are.
                    s_cCharaEnemy[i].SendDeleteChara(s_cDelCharaList[j]);
                }
            }

            // Soldiers get the same notification.
            for (int i = 0; i < s_nCharaSoldierNum; ++i)
            {
                // Every queued character in turn.
                for (int j = 0; j < s_cDelCharaNum; ++j)
                {
                    // Notification before removal.
                    s_cCharaSoldier[i].SendDeleteChara(s_cDelCharaList[j]);
                }
            }

            // マネージャー処理
            // Manager process
            for (int i = 0; i < s_cDelCharaNum; ++i)
            {
                // Removal from the tables, and the GameObject is destroyed after a 0.5 second
                // delay.
                DelChara(s_cDelCharaList[i]);
                // Slot cleared so the queue holds no stale references.
                s_cDelCharaList[i] = null;
            }
            // Queue emptied for the next frame.
            s_cDelCharaNum = 0;
        }
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* DelChara                                                                                 */
    /*  info  : キャラクター破棄                                                                 */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// キャラクター破棄
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <param name="cChara">
    /// <para type="description">
    /// キャラクター
    /// </para>
    /// </param>
    /// <seealso cref="CallMethodName()"/>
    public static void DelChara(CharaBase cChara)
    {

        // Effects attached to the character are removed first.
        EffectManager cEffect = EffectManager.s_cInstance;
        // Skipped when no effect manager exists.
        if (cEffect != null)
        {
            // Clears this character's effects.
            cEffect.DelCharaEffect(cChara);
        }

        // The character's type decides which pair of tables it leaves.
        int nCharaType = cChara.GetMasterParam().GetCharaType();
        // Same routing as AddChara.
        switch (nCharaType)
        {
        // Shop customer.
        case CharaParamData.CHARA_TYPE.eSHOP:
            // Object table first: DelGameObjList needs the count before DelShopList lowers it.
            DelGameObjList(cChara.GetGameObject(), ref s_cGameObjectShop, ref s_nCharaShopNum);
            // Then the wrapper table and the count.
            DelShopList(cChara);
            break;
        // Soldier.
        case CharaParamData.CHARA_TYPE.eSOLDIER:
            // Object table first, with the count still unchanged.
            DelGameObjList(cChara.GetGameObject(), ref s_cGameObjectSoldier, ref s_nCharaSoldierNum);
            // Then wrappers and count.
            DelSoldierList(cChara);
            break;
        // Enemy.
        case CharaParamData.CHARA_TYPE.eENEMY:
            // Object table first, with the count still unchanged.
            DelGameObjList(cChara.GetGameObject(), ref s_cGameObjectEnemy, ref s_nCharaEnemyNum);
            // Then wrappers and count.
            DelEnemyList(cChara);
            break;
        // Other types live in the enemy table, as in AddChara.
        default:
            // Same as the enemy case.
            DelGameObjList(cChara.GetGameObject(), ref s_cGameObjectEnemy, ref s_nCharaEnemyNum);
            DelEnemyList(cChara);
            break;
        }
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* AddCharacterController                                                                   */
    /*  info  : キャラクターのコントローラー追加                                                 */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// キャラクターのコントローラー追加
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    private void AddCharacterControl(GameObject cGameObject, float fScale = 1.0f)
    {
        // CharacterControllerがなければ追加
        // Add if not CharacterController
        CharacterController cCharacterControl = cGameObject.GetComponent<CharacterController>();
        // An existing controller is left as it is, with its own settings.
        if (cCharacterControl == null)
        {
            // Added with the defaults below.
            cCharacterControl = cGameObject.AddComponent<CharacterController>();
            // Always non-null after AddComponent here; kept as a guard.
            if (cCharacterControl != null)    //さすがに念のため
            //Just in case
            {
                // Center sits 0.7 up from the origin.
                Vector3 v3Center = GlobalParam.vZero;
                // Height of the center.
                v3Center.y = 0.7f;
                // Slope limit and step offset of zero.
                cCharacterControl.slopeLimit = 0.0f;
                // Step offset zero.
                cCharacterControl.stepOffset = 0.0f;
                // Default center.
                cCharacterControl.center = v3Center;
                // Default radius 0.5.
                cCharacterControl.radius = 0.5f;
                // Default height 1.0.
                cCharacterControl.height = 1.0f;
                // Only scales above 1 shrink the controller; 1.0 or less keeps the defaults.
                if(fScale > 1.0f)
                {
                    // Divided by the scale; scale 2 gives center y 0.35.
                    cCharacterControl.center = v3Center / fScale;
                    // Scale 2 gives radius 0.25.
                    cCharacterControl.radius = 0.5f / fScale;
                    // Scale 2 gives height 0.5.
                    cCharacterControl.height = 1.0f / fScale;
                }
            }
        }
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* AddAnimation                                                                             */
    /*  info  : アニメーションを追加                                                             */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// アニメーションを追加
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <param name="cGameObject">
    /// <para type="description">
    /// ゲームオブジェクト
    /// </para>
    /// </param>
    /// <param name="cParam">
    /// <para type="description">
    /// パラメータ
    /// </para>
    /// </param>
    /// <seealso cref="CallMethodName()"/>
    private void AddAnimation(GameObject cGameObject, CharaParamData cParam)
    {
        // Without character data no clips are added.
        CharaData cData = CharaData.s_cInstance;
        if (cData != null)
        {
            // Action type selects the motion set.
            int nActionType = cParam.GetActionType();

            // Table entry naming the motion prefab.
            CharaActionData cActionData = cData.GetActionTable(nActionType);
            // Unknown action types add nothing.
            if (cActionData != null)
            {
                // Path inside a Resources folder.
                string aDataFilePath = "Motion/" + cActionData.GetPrefabName();
                // Loaded synchronously.
                GameObject prefab = Resources.Load(aDataFilePath, typeof(GameObject)) as GameObject;

                // A missing prefab adds nothing.
                if (prefab != null)
                {
                    // Source Animation component on the motion prefab.
                    Animation com = prefab.GetComponent<Animation>();
                    // Each call adds a new Animation component to the character.
                    Animation newAnimation = cGameObject.AddComponent<Animation>();
                    // Walks every state on the source animation.
                    foreach (AnimationState state in com.animation)
                    {
                        // Each clip is copied under its state name.
                        newAnimation.AddClip(com.GetClip(state.name), state.name);
                    }
                }
            }
        }
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* Update                                                                                   */
    /*  info  : 更新                                                                             */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 更新
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    private void Update()
    {
        // Refreshed every frame, even while skipped, so GetTimeScale stays current.
        s_fTimeScale = GlobalParam.s_DeltaTime * 60.0f;

        // While paused, nothing else in Update runs.
        if (m_bSkip)
        {
            return;
        }

        // プレイヤーに付随するギミック更新
        // Player gimmick update that accompanies the player
        CharaUtil.UpdatePlayerGimmick();

        // Characters move and think before the UI and the skill checks below read their state.
        UpdateAll();
        // Held-sushi timer and button state.
        UpdateHoldSushi();
        // Heal skill and dodge gauge.
        UpdatePlayerSkill();
        // Heal-item drops; queued deletions are flushed after this, once everything else has run
        // for the frame.
        UpdateHealItem();

        // 削除登録しているキャラクターを削除する
        // Delete characters registered for deletion
        UpdateDelChara();

        //鯖前回し安全対策
        //Monkey turn safety measures
        UpdateCutInMotionSafety();
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* UpdateAll                                                                                */
    /*  info  : 全キャラクターを更新する                                                         */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 全キャラクターを更新する
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public void UpdateAll()
    {
        // プレイヤー描画要素カウント初期化
        // Player Drawing Element Count Initialization
        s_nDrawNum = 0;


        // Player position refreshed first.
        if (s_cCharaPlayer != null)
        {
            // Position only; the logic update comes after all positions.
            s_cCharaPlayer.UpdatePos();
        }
        // 敵座標更新
        // Enemy coordinate update
        for (int i = 0; i < s_nCharaEnemyNum; ++i)
        {
            // Every enemy position is refreshed before any Update below, so each logic update sees
            // this frame's positions.
            s_cCharaEnemy[i].UpdatePos();
        }

        // お店座標更新
        // Store coordinate update
        for (int i = 0; i < s_nCharaShopNum; ++i)
        {
            // Shop positions.
            s_cCharaShop[i].UpdatePos();
        }

        // 守るキャラ座標更新
        // Soldier coordinate update
        for (int i = 0; i < s_nCharaSoldierNum; ++i)
        {
            // Soldier positions.
            s_cCharaSoldier[i].UpdatePos();
        }

        // プレイヤー更新
        // Player Update
        if (s_cCharaPlayer != null)
        {
            // Player logic.
            s_cCharaPlayer.Update();
            // Shadow slots reset here, so the player takes slot 0; without a player the count is
            // not reset in this method.
            ResetShadowNum();
            // Player shadow first.
            SetupShadow(s_cCharaPlayer);
        }

        // 敵更新
        // Enemy update
        for (int i = 0; i < s_nCharaEnemyNum; ++i)
        {
            // Enemy logic, then its shadow.
            s_cCharaEnemy[i].Update();
            // Shadow placed if eligible.
            SetupShadow(s_cCharaEnemy[i]);
        }

        // お店更新
        // Shop update
        for (int i = 0; i < s_nCharaShopNum; ++i)
        {
            // Shop logic, then its shadow.
            s_cCharaShop[i].Update();
            // Shadow placed if eligible.
            SetupShadow(s_cCharaShop[i]);
        }

        // 守るキャラ更新
        // Soldier update
        for (int i = 0; i < s_nCharaSoldierNum; ++i)
        {
            // Soldier logic, then its shadow.
            s_cCharaSoldier[i].Update();
            // Shadow placed if eligible.
            SetupShadow(s_cCharaSoldier[i]);
        }

        // Parks every shadow not claimed this frame; performance mode is then updated from this
        // frame's draw count.
        UpdateShadowDistance();

        //パフォーマンスモード更新
        //Performance mode update
        UpdatePerformanceMode();
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* UpdatePlayerSkill                                    */
    /*  info  : プレイヤーのスキル用アップデート処理                             */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// プレイヤーのスキル用アップデート処理
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    private void UpdatePlayerSkill()
    {
        // スキルを持ってるかチェック
        // Check if you have a skill
        float fScale = GameParam.GetScalePlayerGrowUp(GameDefine.PLAYER_GROWN_UP.HEAL_ENABLE);
        // A scale above 1 means the heal skill is active.
        if (fScale > 1.0f)
        {
            // Without a player, the method returns before the dodge gauge update too.
            if (s_cCharaPlayer == null)
            {
                // Skips both heal and dodge.
                return;
            }

            // Local alias.
            CharaPlayer cPlayer = s_cCharaPlayer;
            // Counts down in seconds.
            m_fPlayerHealTime -= GlobalParam.s_DeltaTime;
            // Due this frame.
            if (m_fPlayerHealTime <= 0.0f)
            {
                // Heals only when below maximum.
                if (cPlayer.GetLife() < cPlayer.GetLifeMax())
                {
                    // 最大HPに対して回復
                    // Recovery relative to maximum HP
                    float fHealRate = GameParam.GetScalePlayerGrowUp(GameDefine.PLAYER_GROWN_UP.HEAL_ENABLE) - 1.0f;
                    // Rate times max life: scale 1.05 and max 200 give 10.
                    fHealRate *= cPlayer.GetLifeMax();
                    // Truncated to int and added; no upper clamp here.
                    cPlayer.SetLife(cPlayer.GetLife() + (int)fHealRate);
                    // Next heal after the interval from the growth table.
                    m_fPlayerHealTime = GameParam.GetScalePlayerGrowUp(GameDefine.PLAYER_GROWN_UP.HEAL_INTERVAL);
                    // Heal animation on the player info UI.
                    BattleUIManager.ShowPlayerAnim(EPLAYERINFO_ANIM_TYPE.ePLAYER_HEAL);
                    // Heal effect on the player.
                    EffectUtil.HealEffectPlayer();
                }
                else
                {
                    // At full life the timer stays at 0, so a heal fires on the first frame life
                    // is below max.
                    m_fPlayerHealTime = 0.0f;
                }
            }
        }

        //回避ゲージ回復
        //Dodge gauge recovery
        if (GameParam.CheckPlayerDodgeGauge() == false)
        {
            // The gauge refills while CheckPlayerDodgeGauge is false.
            float fGauge = GameParam.GetPlayerDodgeGauge();
            // 0.33 per second; a 60 fps frame of 0.0167 s adds about 0.0055.
            fGauge += GlobalParam.s_DeltaTime * 0.33f;
            // Stored back through GameParam.
            GameParam.SetPlayerDodgeGauge(fGauge);
        }
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* UpdateHoldSushi                                    */
    /*  info  : 持ちずしの状態を更新する                               */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 持ちずしの状態を更新する
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    private void UpdateHoldSushi()
    {
        // Nothing to update without a player.
        if (s_cCharaPlayer == null)
        {
            return;
        }

        // A hold action is running.
        if (m_fHoldSushiTime > 0.0f)
        {
            // Counts down the one-second action.
            m_fHoldSushiTime -= GlobalParam.s_DeltaTime;
            // Ends once it passes zero.
            if (m_fHoldSushiTime < 0.0f)
            {
                // Hides the button and stops the player's action.
                EndHoldSushi();
            }
        }
        else
        {
            // Also refreshes m_bFullEat when CheckHoldSushi reaches GetEatGuestSeat.
            if (CheckHoldSushi() == true)
            {
                // Shows the button once per transition.
                if (m_bHoldSushiViewUI == false)
                {
                    // Raises the hold event.
                    OccurEventUtility.OccurrenceHoldAction();
                    // Button on.
                    BattleUIManager.SetHoldSushiButton(true);
                    // Remembered so this does not repeat every frame.
                    m_bHoldSushiViewUI = true;
                    // Full state cleared.
                    m_bFullEatViewUI = false;
                }
            }
            else
            {
                // m_bFullEat is whatever the last GetEatGuestSeat call left.
                if (m_bFullEat)
                {
                    // Full state shown once per transition.
                    if (m_bFullEatViewUI == false)
                    {
                        // 満腹
                        // full
                        BattleUIManager.SetMaxHoldSushiButton();
                        // Remembered.
                        m_bFullEatViewUI = true;
                        // Plain button state cleared.
                        m_bHoldSushiViewUI = false;
                    }
                }
                else
                {
                    // Otherwise the button is hidden once.
                    if (m_bHoldSushiViewUI)
                    {
                        // Button off.
                        BattleUIManager.SetHoldSushiButton(false);
                        // Remembered.
                        m_bHoldSushiViewUI = false;
                        // Full state cleared too.
                        m_bFullEatViewUI = false;
                    }
                }
            }
        }
    }

    /*------------------------------------------------------------------------------------------*/
    /* EasyGetHoldSushiUIDrawFlag                                */
    /*  info  : 持ちずしの描画状況取得                                 */
    /*  return: bool                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 持ちずしの描画状況取得
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// bool
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static bool EasyGetHoldSushiUIDrawFlag()
    {
        // False without an instance.
        CharaManager cManager = MonoBehaviourSingleton<CharaManager>.Instance;
        if (cManager != null)
        {
            // True while the button is shown.
            return cManager.m_bHoldSushiViewUI;
        }

        // No manager: nothing shown.
        return false;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* CheckHoldSushi                                    */
    /*  info  : 持ちずし状態かチェックする                               */
    /*  return: bool
               true  さわれる                               */
    /*          false さわれない                                 */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 持ちずし状態かチェックする
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// bool
    /// true  さわれる
    /// false さわれない
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public bool CheckHoldSushi()
    {
        // No player: cannot hold sushi.
        if (s_cCharaPlayer == null)
        {
            return false;
        }

        // スキル使用中
        // In use skill
        if (s_cCharaPlayer.IsActionSkill())
        {
            // Not during a skill.
            return false;
        }

        // 体力無し
        // No life left
        if (s_cCharaPlayer.GetLife() <= 0)
        {
            // Not at zero or negative life.
            return false;
        }

        // フリック操作チェック
        // Flick operation check
        if (!IsPlayerMoveStatus())
        {
            // Only in idle or damage state, outside event camera, down and fall.
            return false;
        }

        // プレイヤーからの距離
        // Distance from the player
        Vector3 vLen = s_vSushiStallPos - s_cCharaPlayer.m_vPos;
        // Squared XZ distance from the player to the cached stall position.
        float fDistance = UtilMath.GetLengthSQXZ(ref vLen);
        // Within 7 units, holding food, and some guest still lacks sushi; GetEatGuestSeat runs
        // last and only when the first two pass.
        if (fDistance < (CHARA_SHADOW_DIS * CHARA_SHADOW_DIS) && GameParam.GetActionFoodNum() > 0 && GetEatGuestSeat() == true)
        {
            // All conditions met.
            return true;
        }

        // Any condition failed.
        return false;
    }
    /*------------------------------------------------------------------------------------------*/
    /* EasyCheckHoldSushi                                    */
    /*  info  : 持ちずし状態かチェックする                               */
    /*  return: bool
               true  さわれる                               */
    /*          false さわれない                                 */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 持ちずし状態かチェックする
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// bool
    /// true  さわれる
    /// false さわれない
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static bool EasyCheckHoldSushi()
    {
        // False without an instance.
        CharaManager cManager = MonoBehaviourSingleton<CharaManager>.Instance;
        if (cManager != null)
        {
            // Same checks as the instance method.
            return cManager.CheckHoldSushi();
        }

        // No manager.
        return false;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* GetEatGuestSeat                                    */
    /*  info  : 食事中客が居る場所があるかどうか取得                           */
    /*  return: bool
               true  居る                               */
    /*          false 居ない                                  */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 食事中客が居る場所があるかどうか取得
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// bool
    /// true  居る
    /// false 居ない
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public bool GetEatGuestSeat()
    {
        // Cleared first, so it is only true when at least one eating guest was counted.
        m_bFullEat = false;
        if (s_cSushiStall != null)
        {
            // Supply counts stall food plus what the UI reports as pending.
            int nSupply = GameParam.GetSushiStallFoodTotalNum() + BattleUIManager.GetSushiStallSupplyCount();
            // Outstanding orders summed over eating guests.
            int nTotalOder = 0;

            // Number of seats.
            int nSeatNum = s_cSushiStall.GetSeatCount();
            // Checks every seat in order.
            for (int nIndex = 0; nIndex < nSeatNum; ++nIndex)
            {
                // Null when the seat is empty or not a shop customer.
                CharaShop cShop = s_cSushiStall.GetSeatChara(nIndex) as CharaShop;

                // Only guests in the eat state count.
                if (cShop!= null && cShop.GetStatus() == ECHARA_STATUS.eEAT)
                {
                    // 「食事中」と「食事完了」は対象外にする。
                    // Skip "at the meal" and "meal completed".

                    if ((cShop.GetEatStatus() == CharaShop.EAT_STATUS_SIT_EAT_START) ||
                        (cShop.GetEatStatus() == CharaShop.EAT_STATUS_SIT_EAT_END))
                    {
                        // Guests in these two eat states are skipped.
                        continue;
                    }

                    // Adds this guest's remaining orders.
                    nTotalOder += cShop.GetRestOderNum();
                    // Stops as soon as orders exceed supply: supply 3, guests with 2 and 2 give 4,
                    // so true.
                    if (nTotalOder > nSupply)
                    {
                        // Not full when more is needed.
                        m_bFullEat = false;
                        // Someone still needs sushi.
                        return true;
                    }
                    // So far supply covers the orders.
                    m_bFullEat = true;
                }
            }
        }

        // False when no counted guest exists or supply covers all; m_bFullEat tells the two apart.
        return false;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* GetSeatOrderFinish                                    */
    /*  info  : すべてのお客が料理を食べたかどうか                   */
    /*  return: bool
               true  たべた                               */
    /*          false 食べてない                                  */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// すべてのお客が料理を食べたかどうか
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// bool
    /// true  たべた
    /// false 食べてない
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public bool GetSeatOrderFinish()
    {
        // Stays false without a stall or seats.
        bool bEatFinishFlag = false;
        // Counts occupied seats checked.
        int nSitNum = 0;
        // Without a stall the result is false.
        if (s_cSushiStall != null)
        {
            // Seat count.
            int nSeatNum = s_cSushiStall.GetSeatCount();
            // No seats: false.
            if (nSeatNum > 0)
            {
                // Assumed finished until a seat has orders left.
                bEatFinishFlag = true;
                // Checks every seat.
                for (int nIndex = 0; nIndex < nSeatNum; ++nIndex)
                {
                    // Empty seats are skipped.
                    CharaBase cChara = s_cSushiStall.GetSeatChara(nIndex);
                    // Occupied seat.
                    if (cChara != null)
                    {
                        // Counted.
                        nSitNum++;
                        // Any remaining order means not finished.
                        if (cChara.GetRestOderNum() > 0)
                        {
                            // Not finished.
                            bEatFinishFlag = false;
                            // No need to check further.
                            break;
                        }
                    }
                }
            }
        }

        // All seats empty: false, not finished.
        if (nSitNum == 0)
        {
            // An empty counter does not count as everyone finished.
            bEatFinishFlag = false;
        }

        // True only when at least one guest sat and none has orders left.
        return bEatFinishFlag;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* StartHoldSushi                                    */
    /*  info  : すし持ちをはじめる                                */
    /*  return: bool
               true  なげた                               */
    /*          false なげられなかった。                                  */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// すし持ちをはじめる
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// bool
    /// true  なげた
    /// false なげられなかった。
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public bool StartHoldSushi()
    {
        // No player: no hold.
        if (s_cCharaPlayer == null)
        {
            return false;
        }

        // スキル使用中
        // In use skill
        if (s_cCharaPlayer.IsActionSkill())
        {
            // Not during a skill.
            return false;
        }

        // Same checks as the button shows.
        if (!CheckHoldSushi())
        {
            return false;
        }

        // Food and a guest needing it, checked again just before acting.
        if (GameParam.GetActionFoodNum() > 0
        && GetEatGuestSeat() == true)
        {
            // Player starts the hold action.
            s_cCharaPlayer.ActionHoldSushi();
            // Action lasts one second in UpdateHoldSushi.
            m_fHoldSushiTime = 1.0f;

            // Without a stall the action plays but no food is handed over.
            if (s_cSushiStall != null)
            {
                // Picks the guest first and lowers its remaining orders; sets m_nHoldSushiSeatID
                // used below.
                DistributeSeatSit();
                // Picks which held food to give.
                int nFoodIndex = SearchHoldFoodIndex();

                // Null index results give no food.
                ActionFood cFood = GameParam.GetActionFood(nFoodIndex);
                // Missing food stops the hand-over only.
                if (cFood != null)
                {
                    // Records the sale.
                    GameParam.SellFood(cFood.m_nID, cFood.m_bBossDrop);
                    // Sushi goes to the chosen seat.
                    s_cSushiStall.AddSupplySushi(cFood.m_nID, m_nHoldSushiSeatID, cFood.m_bBossDrop);

                    // One item of that food is removed.
                    GameParam.SubActionFood(nFoodIndex, 1);
                    // Both skill gauges are refreshed after the sale.
                    CharaUtil.UpdateSkillGauge(0);
                    // Second gauge.
                    CharaUtil.UpdateSkillGauge(1);
                }
            }
            // Held successfully.
            return true;
        }
        else
        {
            // 失敗したらシーケンスを終了させます。
            // Sequence will be is terminated fails.
            EndHoldSushi();
            // Failure ends the sequence and reports false.
            return false;
        }
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* SearchHoldFoodIndex                                   */
    /*  info  : 手持のお寿司の人気割り出し +  */
    /*  return:　int                                                          */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 手持のお寿司の人気割り出し +
    /// </para>
    /// </summary>
    /// <seealso cref="CallMethodName()"/>
    private int SearchHoldFoodIndex()
    {
        // Without the shop database the first item is used.
        ShopDatabaseManager cShopManager = ShopDatabaseManager.GetInstance();
        if (cShopManager == null)
        {
            // Index 0 by default.
            return 0;
        }

        // Number of held food entries.
        int nHoldSushiNum = GameParam.GetActionFoodNum();
        // With one or no item, index 0.
        if (nHoldSushiNum <= 1)
        {
            // Nothing to choose.
            return 0;
        }

        // Top three popularity scores, highest first, starting at 0.
        int[] sNum = new int[3];
        // Item indexes for those three scores.
        int[] sIndex = new int[3];
        // Result index.
        int nIndex = 0;

        // Ranks each held item.
        for (int i = 0; i < nHoldSushiNum; ++i)
        {
            // Missing entries are skipped.
            ActionFood cFood = GameParam.GetActionFood(i);
            if (cFood != null)
            {
                // Shop data gives the popularity.
                ShopFood cShopFood = cShopManager.GetFood(cFood.m_nID);
                if (cShopFood != null)
                {
                    // Base popularity.
                    int nPopular = cShopFood.Popular;
                    // Boss drops rank ahead of normal food.
                    if(cFood.m_bBossDrop)
                    {
                        // +100 bonus.
                        nPopular += 100;
                    }
                    // Strictly greater beats first place; equal scores keep the earlier item.
                    // Scores of 0 or less never enter.
                    if (sNum[0] < nPopular)
                    {
                        // Second place moves to third.
                        sNum[2] = sNum[1];
                        // Its index too.
                        sIndex[2] = sIndex[1];
                        // First place moves to second.
                        sNum[1] = sNum[0];
                        // Its index too.
                        sIndex[1] = sIndex[0];
                        // New first place.
                        sNum[0] = nPopular;
                        // Its index.
                        sIndex[0] = i;
                    }
                    else if (sNum[1] < nPopular)
                    {
                        // Second place moves to third.
                        sNum[2] = sNum[1];
                        // Its index too.
                        sIndex[2] = sIndex[1];
                        // New second place.
                        sNum[1] = nPopular;
                        // Its index.
                        sIndex[1] = i;
                    }
                    else if (sNum[2] < nPopular)
                    {
                        // New third place.
                        sNum[2] = nPopular;
                        // Its index.
                        sIndex[2] = i;
                    }
                }
            }
        }

        // With two items only the top two compete.
        if (nHoldSushiNum == 2)
        {
            // Even odds between first and second.
            nIndex = (Random.value > 0.5f) ? sIndex[0] : sIndex[1];
        }
        else
        {
            // First 50%, second 25%, third 25%; e.g. scores [120,50,30] at indexes [1,2,0].
            nIndex = (Random.value > 0.5f) ? sIndex[0] : (Random.value > 0.5f) ? sIndex[1] : sIndex[2];
        }

        // Unfilled slots stay index 0.
        return nIndex;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* DistributeSeatSit                                    */
    /*  info  : 誰に配るか決める +                            */
    /*  return:   int                                                        */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 誰に配るか決める +
    /// </para>
    /// </summary>
    /// <seealso cref="CallMethodName()"/>
    public int DistributeSeatSit()
    {
        // Assumes a stall exists; StartHoldSushi checks it first.
        int nSeatMaxNum = s_cSushiStall.GetSeatCount();

        // Moves one seat past the last one served.
        m_nHoldSushiSeatID++;
        // Wraps at the seat count.
        if (m_nHoldSushiSeatID >= nSeatMaxNum)
        {
            // Back to the first seat.
            m_nHoldSushiSeatID = 0;
        }

        // Tries each seat once, starting at the advanced index.
        for (int nIndex = 0; nIndex < nSeatMaxNum; ++nIndex)
        {
            // Start plus offset can reach up to twice the seat count minus two.
            int nSeatIndex = m_nHoldSushiSeatID + nIndex;
            // One subtraction is enough; the second pass only breaks.
            for (int i = 0; i < 2; ++i)
            {
                // Past the end: wrap.
                if (nSeatIndex >= nSeatMaxNum)
                {
                    // 4 seats, start 2, offset 3 gives 5, wrapped to 1.
                    nSeatIndex -= nSeatMaxNum;
                }
                else
                {
                    // In range.
                    break;
                }
            }

            // Empty seats are skipped.
            CharaBase cChara = s_cSushiStall.GetSeatChara(nSeatIndex);
            // Occupied seat.
            if (cChara != null)
            {
                // Only guests with orders left get sushi.
                if (cChara.GetRestOderNum() > 0)
                {
                    // One order taken.
                    cChara.SetRestOderNum(cChara.GetRestOderNum() - 1);
                    // Next search starts after this seat.
                    m_nHoldSushiSeatID = nSeatIndex;
                    // First guest found wins.
                    break;
                }
            }
        }

        // If no guest had orders, the advanced index is returned unchanged.
        return m_nHoldSushiSeatID;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* EasyStartHoldSushi                                   */
    /*  info  : ずし持ちをはじめる                            */
    /*  return:   int                                                        */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// ずし持ちをはじめる
    /// </para>
    /// </summary>
    /// <seealso cref="CallMethodName()"/>
    public static bool EasyStartHoldSushi()
    {
        // False without an instance.
        CharaManager cManager = MonoBehaviourSingleton<CharaManager>.Instance;
        if (cManager != null)
        {
            // Runs the full check and hand-over.
            return cManager.StartHoldSushi();
        }
        // No manager.
        return false;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* EndHoldSushi                                   */
    /*  info  : すし持ちを終了する                              */
    /*  return:none                                                        */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// すし持ちを終了する
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    private void EndHoldSushi()
    {
        // Hides the button if shown.
        if (m_bHoldSushiViewUI)
        {
            // Button off.
            BattleUIManager.SetHoldSushiButton(false);
            // Remembered.
            m_bHoldSushiViewUI = false;
        }
        // Needs a player; both callers check one exists first.
        s_cCharaPlayer.ActionStop(true);
        // Timer cleared so UpdateHoldSushi checks the button again.
        m_fHoldSushiTime = 0.0f;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* GetBlendTexture                                   */
    /*  info  : 合成テクスチャを取得する                              */
    /*  return: Texture                                                        */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 合成テクスチャを取得する
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// Texture
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public Texture GetBlendTexture()
    {
        // Set on the component; null if unset.
        return m_cBlendTexture;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* GetRampTexture                                   */
    /*  info  : ランプテクスチャを取得する                              */
    /*  return: Texture                                                        */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// ランプテクスチャを取得する
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// Texture
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public Texture GetRampTexture()
    {
        // Set on the component; null if unset.
        return m_cRampTexture;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* GetTimeScale                                   */
    /*  info  : 時間係数を取得する                              */
    /*  return: float                                                        */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 時間係数を取得する
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// float
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static float GetTimeScale()
    {
        // Delta time times 60; 1.0 at 60 fps.
        return s_fTimeScale;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* RegistWaveStartList                                   */
    /*  info  : ウエーブ登録キャラを登録する                               */
    /*  return: none                                                        */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// ウエーブ登録キャラを登録する
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static void RegistWaveStartList(int nParamID, bool bRareFlag = false)
    {
        // Ignored without an instance.
        if (MonoBehaviourSingleton<CharaManager>.Instance != null)
        {
            // Set when the ID is already listed.
            bool bFlag = false;
            // Shared list read directly.
            List<AddWaveCharaInfo> cList = MonoBehaviourSingleton<CharaManager>.Instance.m_cWaveRegistList;

            // Current length.
            int nNum = cList.Count;
            // Linear search for the ID.
            for (int i = 0; i < nNum; ++i)
            {
                // The first registration wins; a later rare flag is ignored.
                if (cList[i].m_nParamID == nParamID)
                {
                    // Already listed.
                    bFlag = true;
                    // Stop searching.
                    break;
                }
            }

            // New IDs only.
            if (!bFlag)
            {
                // Struct local, copied into the list by value.
                AddWaveCharaInfo cInfo;
                // Parameter ID.
                cInfo.m_nParamID = nParamID;
                // Rare flag decides 5 copies instead of 8.
                cInfo.m_bRareFlag = bRareFlag;
                // Consumed by SetupWeveChara at the next ActionStart.
                MonoBehaviourSingleton<CharaManager>.Instance.m_cWaveRegistList.Add(cInfo);
            }
        }
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /*  RegistShopStartList                                                                          */
    /*   info  : 店登録キャラを登録する                                                       */
    /*  return : none                                                                           */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 店登録キャラを登録する
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static void RegistShopStartList(int nCharaID)
    {
        // Ignored without an instance.
        if (MonoBehaviourSingleton<CharaManager>.Instance != null)
        {
            // Duplicate IDs are ignored.
            if (MonoBehaviourSingleton<CharaManager>.Instance.m_cShopRegistList.IndexOf(nCharaID) == -1)
            {
                // Consumed by SetupShopChara at the next ActionStart.
                MonoBehaviourSingleton<CharaManager>.Instance.m_cShopRegistList.Add(nCharaID);
            }
        }
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* GetPlayerStartPosition                                      */
    /*  info  : プレイヤーの開始位置を返却                               */
    /*  return: Vector3                                                        */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// プレイヤーの開始位置を返却
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// Vector3
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static Vector3 GetPlayerStartPosition()
    {
        // Origin without a map.
        Vector3 vPlayerPos = GlobalParam.vZero;
        // Map supplies the spawn point.
        MapManager mapManager = MapManager.s_cInstance;
        // Otherwise the origin is kept.
        if (mapManager != null)
        {
            // out parameter filled by the map.
            mapManager.SettingPlacePlayer(out vPlayerPos);
            // Lifted 0.1 units above the spawn point.
            vPlayerPos.y += 0.1f;
        }
        // Origin or lifted spawn point.
        return vPlayerPos;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* GetPlayerGameObj                                      */
    /*  info  : プレイヤーのゲームオブジェクトを返却                               */
    /*  return: GameObject                                                        */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// プレイヤーのゲームオブジェクトを返却
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// GameObject
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static GameObject GetPlayerGameObj()
    {
        // Null outside a stage.
        return s_cGameObjectPlayer;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* GetPlayerChara                                      */
    /*  info  : プレイヤーのキャラを返却                                 */
    /*  return: CharaPlayer                                                        */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// プレイヤーのキャラを返却
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// CharaPlayer
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static CharaPlayer GetPlayerChara()
    {
        // Null outside a stage.
        return s_cCharaPlayer;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* GetPlayerWeaponGameObj                                      */
    /*  info  : プレイヤーの武器ゲームオブジェクトを返却                               */
    /*  return: GameObject                                                        */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// プレイヤーの武器ゲームオブジェクトを返却
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// GameObject
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static GameObject GetPlayerWeaponGameObj()
    {
        // Null without a player.
        if (s_cCharaPlayer != null)
        {
            // Weapon given at player creation or ChangePlayerWeapon.
            return s_cCharaPlayer.GetWeaponGameObj();
        }
        // No player.
        return null;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* IsPlayerChara                                      */
    /*  info  : プレイヤの存在を返却する                                */
    /*  return: bool                                                        */
    /*     true  : プレイヤーがいる                                           */
    /*     false : プレイヤーがいない                                    */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// プレイヤの存在を返却する
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// bool
    /// true  : プレイヤーがいる
    /// false : プレイヤーがいない
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static bool IsPlayerChara()
    {
        // True while a player wrapper exists.
        return (s_cCharaPlayer != null);
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* GetEnemyNum                                      */
    /*  info  : 敵キャラの数を返却                               */
    /*  return: int                                                        */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 敵キャラの数を返却
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// int
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static int GetEnemyNum()
    {
        // Live enemy slots, 0 to CHARA_MAX.
        return s_nCharaEnemyNum;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* GetEnemyGameObj                                      */
    /*  info  : 敵キャラのゲームオブジェクトを返却                               */
    /*  return: GameObject                                                        */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 敵キャラのゲームオブジェクトを返却
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// GameObject
    /// </para>
    /// </returns>
    /// <param name="nIndex">
    /// <para type="description">
    /// 配列ID
    /// </para>
    /// </param>
    /// <seealso cref="CallMethodName()"/>
    public static GameObject GetEnemyGameObj(int nIndex)
    {
        // Index at or past the count gives null.
        if (nIndex < s_nCharaEnemyNum)
        {
            // Live slot.
            return s_cGameObjectEnemy[nIndex];
        }
        // Past the live prefix.
        return null;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* GetEnemyChara                                      */
    /*  info  : 敵キャラクターを返却                               */
    /*  return: CharaEnemy                                                        */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 敵キャラクターを返却
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// CharaEnemy
    /// </para>
    /// </returns>
    /// <param name="nIndex">
    /// <para type="description">
    /// 配列ID
    /// </para>
    /// </param>
    /// <seealso cref="CallMethodName()"/>
    public static CharaEnemy GetEnemyChara(int nIndex)
    {
        // Index at or past the count gives null.
        if (nIndex < s_nCharaEnemyNum)
        {
            // Live slot.
            return s_cCharaEnemy[nIndex];
        }
        // Past the live prefix.
        return null;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* GetShopNum                                      */
    /*  info  : お店キャラの数を返却                               */
    /*  return: int                                                        */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// お店キャラの数を返却
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// int
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static int GetShopNum()
    {
        // Live shop slots.
        return s_nCharaShopNum;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* GetShopGameObj                                      */
    /*  info  : お店キャラのゲームオブジェクトを返却                               */
    /*  return: GameObject                                                        */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// お店キャラのゲームオブジェクトを返却
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// GameObject
    /// </para>
    /// </returns>
    /// <param name="nIndex">
    /// <para type="description">
    /// 配列ID
    /// </para>
    /// </param>
    /// <seealso cref="CallMethodName()"/>
    public static GameObject GetShopGameObj(int nIndex)
    {
        // Index at or past the count gives null.
        if (nIndex < s_nCharaShopNum)
        {
            // Live slot.
            return s_cGameObjectShop[nIndex];
        }
        // Past the live prefix.
        return null;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* GetShopChara                                      */
    /*  info  : お店キャラクターを返却                               */
    /*  return: CharaShop                                                        */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// お店キャラクターを返却
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// CharaShop
    /// </para>
    /// </returns>
    /// <param name="nIndex">
    /// <para type="description">
    /// 配列ID
    /// </para>
    /// </param>
    /// <seealso cref="CallMethodName()"/>
    public static CharaShop GetShopChara(int nIndex)
    {
        // Index at or past the count gives null.
        if (nIndex < s_nCharaShopNum)
        {
            // Live slot.
            return s_cCharaShop[nIndex];
        }
        // Past the live prefix.
        return null;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* GetSoldierNum                                      */
    /*  info  : 守りキャラの数を返却                               */
    /*  return: int                                                        */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 守りキャラの数を返却
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// int
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static int GetSoldierNum()
    {
        // Live soldier slots.
        return s_nCharaSoldierNum;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* GetSoldierGameObj                                      */
    /*  info  : 守りキャラのゲームオブジェクトを返却                               */
    /*  return: GameObject                                                        */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 守りキャラのゲームオブジェクトを返却
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// GameObject
    /// </para>
    /// </returns>
    /// <param name="nIndex">
    /// <para type="description">
    /// 配列ID
    /// </para>
    /// </param>
    /// <seealso cref="CallMethodName()"/>
    public static GameObject GetSoldierGameObj(int nIndex)
    {
        // Index at or past the count gives null.
        if (nIndex < s_nCharaSoldierNum)
        {
            // Live slot.
            return s_cGameObjectSoldier[nIndex];
        }
        // Past the live prefix.
        return null;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* GetSoldierChara                                      */
    /*  info  : 守りキャラクターを返却                               */
    /*  return: CharaSoldier                                                        */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 守りキャラクターを返却
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// CharaSoldier
    /// </para>
    /// </returns>
    /// <param name="nIndex">
    /// <para type="description">
    /// 配列ID
    /// </para>
    /// </param>
    /// <seealso cref="CallMethodName()"/>
    public static CharaSoldier GetSoldierChara(int nIndex)
    {
        // Index at or past the count gives null.
        if (nIndex < s_nCharaSoldierNum)
        {
            // Live slot.
            return s_cCharaSoldier[nIndex];
        }
        // Past the live prefix.
        return null;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* LateUpdate                                                                              */
    /*  info  : 雑多更新                                                                     */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 雑多更新
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    private void LateUpdate()
    {
        // Count captured up front: motions added during the loop are not run and are dropped by
        // the clear.
        for (int i = 0, loop = m_lstLateUpdate.Count; i < loop; i++ )
        {
            // Null entries are skipped.
            if (m_lstLateUpdate[i] != null)
            {
                // Runs after all Update calls of this frame.
                m_lstLateUpdate[i].LateUpdate();
            }
        }

        // Each registration covers one frame.
        m_lstLateUpdate.Clear();
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* AddLateUpdate                                                                              */
    /*  info  : モーションの追加                                                                     */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// モーションの追加
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static void AddLateUpdate(CharaMotion cCharaMotion)
    {
        // Ignored without an instance.
        if (MonoBehaviourSingleton<CharaManager>.Instance != null)
        {
            // Run and removed at the next LateUpdate.
            MonoBehaviourSingleton<CharaManager>.Instance.m_lstLateUpdate.Add(cCharaMotion);
        }
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* GetNearEnemyChara                                                                              */
    /*  info  : 近い敵を取得する                                                                     */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 近い敵を取得する
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <param name="cEnemy">
    /// <para type="description">
    /// 敵情報
    /// </para>
    /// </param>
    /// <param name="vPos">
    /// <para type="description">
    /// 座標情報
    /// </para>
    /// </param>
    /// <param name="nNum">
    /// <para type="description">
    /// 個数
    /// </para>
    /// </param>
    /// <seealso cref="CallMethodName()"/>
    public static void GetNearEnemyChara(ref CharaEnemy[] cEnemy, Vector3 vPos, int nNum = 1)
    {
        // Largest squared distance among the picks so far.
        float maxlen = -1;
        // Live enemy count.
        int nEnemeNum = s_nCharaEnemyNum;
        // Squared distances of the picks.
        float[] alen = new float[CHARA_MAX];
        // Slot of the farthest pick, the one to replace next.
        int nMaxIndex = 0;

        // nNum must be 1 to 49; otherwise the array is untouched.
        if (nNum < 1 || nNum >= CHARA_MAX)
        {
            // Logged only.
            Debug.Log("GetNearEnemyChara Error!!\n");
            // Nothing filled.
            return;
        }

        // Fewer enemies than asked for: all live enemies are copied in order.
        if (nNum > nEnemeNum)
        {
            // Local count only; the caller is not told.
            nNum = nEnemeNum;
            // Copies every live enemy.
            for (int i = 0; i < nEnemeNum; ++i)
            {
                // Same order as the table.
                cEnemy[i] = s_cCharaEnemy[i];
            }
            // Rest of the array untouched.
            return;
        }

        // Keeps the nNum nearest.
        for (int i = 0; i < nEnemeNum; ++i)
        {
            // Offset from vPos to this enemy.
            Vector3 lastLen = s_cCharaEnemy[i].m_vPos - vPos;
            // Squared XZ distance.
            float dist = UtilMath.GetLengthSQXZ(ref lastLen);

            // The first nNum enemies fill the picks.
            if (i < nNum)
            {
                // Distance stored.
                alen[i] = dist;
                // Enemy stored.
                cEnemy[i] = s_cCharaEnemy[i];
                // Tracks the farthest pick.
                if (dist > maxlen)
                {
                    // New farthest.
                    maxlen = dist;
                    // Its slot.
                    nMaxIndex = i;
                }
            }
            else
            {
                // A nearer enemy replaces the farthest pick.
                if (dist < maxlen)
                {
                    // Distance replaced.
                    alen[nMaxIndex] = dist;
                    // Enemy replaced.
                    cEnemy[nMaxIndex] = s_cCharaEnemy[i];
                    // Rescans for the new farthest; nNum 2, distances 9,4,1 give picks 1 and 4,
                    // farthest 4.
                    maxlen = alen[0];
                    nMaxIndex = 0;
                    // Checks the other picks.
                    for (int j = 1; j < nNum; j++)
                    {
                        // Strictly farther.
                        if (alen[j] > maxlen)
                        {
                            // New farthest.
                            maxlen = alen[j];
                            // Its slot.
                            nMaxIndex = j;
                        }
                    }
                }
            }
        }
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* GetPlayerAutoTarget                                                                              */
    /*  info  : プレイヤーの自動ターゲットを取得                                                                     */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// プレイヤーの自動ターゲットを取得
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <param name="fDis">
    /// <para type="description">
    /// 距離
    /// </para>
    /// </param>
    /// <param name="fAngle">
    /// <para type="description">
    /// 角度
    /// </para>
    /// </param>
    /// <seealso cref="CallMethodName()"/>
    public static Transform GetPlayerAutoTarget(float fDis, float fAngle)
    {
        // No player object: null.
        GameObject obj = s_cGameObjectPlayer;
        if (obj == null)
        {
            // No target.
            return null;
        }
        // Assumes a wrapper exists whenever the object does.
        CharaPlayer player = s_cCharaPlayer;
        // Player position.
        Vector3 vPos = player.m_vPos;
        // Best target so far.
        GameObject cTarget = null;
        // Squared range; shrinks as targets are found.
        float fChkDis = fDis * fDis;
        // Live enemy count.
        int nNum = s_nCharaEnemyNum;

        // Nearest moving enemy in range and angle.
        for (int i = 0; i < nNum; ++i)
        {
            // Only moving enemies.
            if (s_cCharaEnemy[i].GetStatus() != ECHARA_STATUS.eMOVE)
            {
                // Skip others.
                continue;
            }
            // Enemy position.
            Vector3 vEnemyPos = s_cCharaEnemy[i].m_vPos;
            // Offset from player.
            Vector3 vLen = vEnemyPos - vPos;
            // Squared XZ distance.
            float len = UtilMath.GetLengthSQXZ(ref vLen);
            // Enemies at height 1 or above are skipped; direction checked against the player's
            // forward and fAngle.
            if (vEnemyPos.y < 1.0f && len < fChkDis && CharaUtil.CheckDirection(vLen, obj.transform.forward, fAngle))
            {
                // New best.
                cTarget = s_cCharaEnemy[i].GetGameObject();
                // Later candidates must be nearer than this.
                fChkDis = len;
            }
        }

        // Structures compete with enemies.
        ObjectManager cObject = ObjectManager.s_cInstance;
        // Skipped without an object manager.
        if (cObject != null)
        {
            // Nearest strong point.
            ObjectStrongPoint cStrongPoint = cObject.GetNearestStrongPoint(ref vPos);
            // Only when its m_nStrength equals 3.
            if (cStrongPoint != null && cStrongPoint.m_nStrength == 3)
            {
                // Offset to the strong point.
                Vector3 vLen = cStrongPoint.m_vPosition - vPos;
                // Squared XZ distance.
                float len = UtilMath.GetLengthSQXZ(ref vLen);
                // Must beat the best enemy and pass the angle check.
                if (len < fChkDis && CharaUtil.CheckDirection(vLen, obj.transform.forward, fAngle))
                {
                    // Strong point wins.
                    cTarget = cStrongPoint.gameObject;
                    // Range shrinks.
                    fChkDis = len;
                }
            }

            // Enemy house too.
            ObjectEnemyHouse cEnemyHouse = cObject.GetEnemyHouse();
            if (cEnemyHouse != null)
            {
                // Offset to the house.
                Vector3 vLen = cEnemyHouse.m_vPosition - vPos;
                // Squared XZ distance.
                float len = UtilMath.GetLengthSQXZ(ref vLen);
                // Must beat everything so far.
                if (len < fChkDis && CharaUtil.CheckDirection(vLen, obj.transform.forward, fAngle))
                {
                    // House wins.
                    cTarget = cEnemyHouse.gameObject;
                    // Range shrinks.
                    fChkDis = len;
                }
            }
        }

        // Found something.
        if (cTarget != null)
        {
            // Its transform.
            return cTarget.transform;
        }

        // Nothing in range and angle.
        return null;
    }

    /*------------------------------------------------------------------------------------------*/
    /* GetPlayerAutoTarget                                                                              */
    /*  info  : プレイヤーの自動ターゲットを取得                                                                     */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// プレイヤーの自動ターゲットを取得
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <param name="fDis">
    /// <para type="description">
    /// 距離
    /// </para>
    /// </param>
    /// <seealso cref="CallMethodName()"/>
    public static Vector3 GetPlayerAutoTarget(float fDis)
    {
        // No player object: origin.
        GameObject obj = s_cGameObjectPlayer;
        if (obj == null)
        {
            // Origin.
            return GlobalParam.vZero;
        }
        // Assumes a wrapper exists whenever the object does.
        Vector3 vPos = s_cCharaPlayer.m_vPos;
        // Default: a point along the player's facing, from GlobalParam.vForward.
        Vector3 vRet = vPos + obj.transform.rotation * GlobalParam.vForward;
        // Squared range.
        float fChkDis = fDis * fDis;
        // Live enemy count.
        int nNum = s_nCharaEnemyNum;

        // No angle limit in this version.
        for (int i = 0; i < nNum; ++i)
        {
            // Only moving enemies.
            if (s_cCharaEnemy[i].GetStatus() != ECHARA_STATUS.eMOVE)
            {
                // Skip others.
                continue;
            }
            // Enemy position.
            Vector3 vEnemyPos = s_cCharaEnemy[i].m_vPos;
            // Offset.
            Vector3 vLen = vEnemyPos - vPos;
            // Squared XZ.
            float len = UtilMath.GetLengthSQXZ(ref vLen);
            // Nearer than the best so far.
            if (len < fChkDis)
            {
                // New aim point.
                vRet = vEnemyPos;
                // Range shrinks.
                fChkDis = len;
            }
        }

        // Structures compete.
        ObjectManager cObject = ObjectManager.s_cInstance;
        // Skipped without an object manager.
        if (cObject != null)
        {
            // Nearest strong point.
            ObjectStrongPoint cStrongPoint = cObject.GetNearestStrongPoint(ref vPos);
            // Only when its m_nStrength equals 3.
            if (cStrongPoint != null && cStrongPoint.m_nStrength == 3)
            {
                // Transform position, not m_vPosition as in the other overload.
                Vector3 vStrongpoint = cStrongPoint.gameObject.transform.position;
                // Offset.
                Vector3 vLen = vStrongpoint - vPos;
                // Squared XZ.
                float len = UtilMath.GetLengthSQXZ(ref vLen);
                // Must be nearer.
                if (len < fChkDis)
                {
                    // New aim point.
                    vRet = vStrongpoint;
                    // Range shrinks.
                    fChkDis = len;
                }
            }

            // Enemy house too.
            ObjectEnemyHouse cEnemyHouse = cObject.GetEnemyHouse();
            if (cEnemyHouse != null)
            {
                // Transform position.
                Vector3 vEnemyHouse = cEnemyHouse.transform.position;
                // Offset.
                Vector3 vLen = vEnemyHouse - vPos;
                // Squared XZ.
                float len = UtilMath.GetLengthSQXZ(ref vLen);
                // Must be nearer.
                if (len < fChkDis)
                {
                    // New aim point.
                    vRet = vEnemyHouse;
                    // Range shrinks.
                    fChkDis = len;
                }
            }
        }

        // Nearest target point, or the point along the player's facing.
        return vRet;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* UpdatePlayerInhale                                               */
    /*  info  : 玩具箱持ち更新                                 */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 玩具箱持ち更新
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static void UpdatePlayerInhale()
    {
        // No player object: nothing pulled.
        GameObject obj = s_cGameObjectPlayer;
        if (obj == null)
        {
            // Nothing pulled.
            return;
        }
        // Assumes a wrapper exists whenever the object does.
        Vector3 vPos = s_cCharaPlayer.m_vPos;
        // Live enemy count.
        int nNum = s_nCharaEnemyNum;
        // Each enemy checked.
        for (int i = 0; i < nNum; ++i)
        {
            // Dead and stopped enemies are not pulled.
            if (s_cCharaEnemy[i].GetStatus() == ECHARA_STATUS.eDEAD || s_cCharaEnemy[i].GetStatus() == ECHARA_STATUS.eFORCE_STOP
             )
            {
                // Skip.
                continue;
            }
            // Enemy position.
            Vector3 vEnemyPos = s_cCharaEnemy[i].m_vPos;
            // Offset from the enemy toward the player.
            Vector3 vLen = vPos - vEnemyPos;
            // Squared XZ distance.
            float sqLen = UtilMath.GetLengthSQXZ(ref vLen);
            // Within 15 units.
            if (sqLen < CharaManager.HAMMER_INHALE_DIST_SQUARE)
            {
                // Normalized in 3D, including y.
                vLen.Normalize();
                // 0.1 units per frame scaled to frame rate, about 6 units per second.
                vLen = vLen * 0.1f * GetTimeScale();
                // Moved toward the player.
                s_cCharaEnemy[i].AddPos(ref vLen);
            }
        }
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* GetPlayerStatus                                              */
    /*  info  : プレイヤーのステータスを返す                               */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// プレイヤーのステータスを返す
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static ECHARA_STATUS GetPlayerStatus()
    {
        // Player state if present.
        if (s_cCharaPlayer != null)
        {
            // Current status.
            return s_cCharaPlayer.GetStatus();
        }
        // eIDLE without a player.
        return ECHARA_STATUS.eIDLE;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* IsPlayerMoveStatus                                                                              */
    /*  info  : プレイヤーが移動状態かどうか確認                                                                     */
    /*  return: bool                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// プレイヤーが移動状態かどうか確認
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// bool
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static bool IsPlayerMoveStatus()
    {
        // No move during an event camera.
        if (EventCamera.EasyIsPlay())
        {
            // Blocked.
            return false;
        }
        // Player checks.
        if (s_cCharaPlayer != null)
        {
            // Not while down.
            if (s_cCharaPlayer.IsDown())
            {
                return false;
            }
            // Not while falling.
            if (s_cCharaPlayer.IsFall())
            {
                return false;
            }
            // Status decides the rest.
            ECHARA_STATUS eStatus = s_cCharaPlayer.GetStatus();
            // Idle or damage allow actions.
            if (eStatus == ECHARA_STATUS.eIDLE || eStatus == ECHARA_STATUS.eDAMAGE)
            {
                // Allowed.
                return true;
            }
            // Any other status blocks.
            return false;
        }
        // Without a player, true.
        return true;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* CheckSkillAction                                                                              */
    /*  info  : スキルのアクションチェック                                                                     */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// スキルのアクションチェック
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static bool CheckSkillAction()
    {
        // スキル使用中チェック
        // In use skill check
        if (!EasyGetActiveSkillEnable())
        {
            // Skill unavailable.
            return false;
        }

        // スキルチェックよりも回避チェックを優先する
        // Prioritize evasion checks over skill checks
        if (s_cCharaPlayer != null && s_cCharaPlayer.IsDodge())
        {
            // Dodging blocks skills.
            return false;
        }

        // 会話中などはスキル使わせない
        // I do not use a skill such as during the conversation
        return IsPlayerMoveStatus();
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* CheckDodgeAction                                                                              */
    /*  info  : 回避のアクションチェック                                                                     */
    /*  return: bool                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 回避のアクションチェック
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// bool
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static bool CheckDodgeAction()
    {
        // 会話中などは回避させない
        // I do not dodge, such as when you are talking
        return IsPlayerMoveStatus();
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* IsPlayerDead                                                                               */
    /*  info  : 寿司チャンが死んでいるかどうかチェック                                                                  */
    /*  return: bool
               true  死んでる                                         */
    /*          false 生存                                        */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 寿司チャンが死んでいるかどうかチェック
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// bool
    /// true  死んでる
    /// false 生存
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static bool IsPlayerDead()
    {
        // Player checks.
        if (s_cCharaPlayer != null)
        {
            // True only in eDEAD.
            return (s_cCharaPlayer.GetStatus() == ECHARA_STATUS.eDEAD);
        }

        // No player: not dead.
        return false;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* GetAcceleScaleMax                                                                              */
    /*  info  : 加速時最大速度倍率取得                                                            */
    /*  return: float                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 加速時最大速度倍率取得
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// float
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static float GetAcceleScaleMax()
    {
        // Player value if present.
        if (s_cCharaPlayer != null)
        {
            // Player's max.
            return s_cCharaPlayer.GetAcceleMax();
        }

        // Default 12 without a player.
        return 12.0f;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* GetAcceleStart                                                                              */
    /*  info  : 加速開始時に最高速度の何置きから始めるか取得                                                            */
    /*  return: float                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 加速開始時に最高速度の何置きから始めるか取得
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// float
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static float GetAcceleStart()
    {
        // Player value if present.
        if (s_cCharaPlayer != null)
        {
            // Player's start rate.
            return s_cCharaPlayer.GetAcceleStart();
        }
        // Default 0.7.
        return 0.7f;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* GetAcceleAdd                                                                            */
    /*  info  : 加速時速度加算値取得                                                            */
    /*  return: float                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 加速時速度加算値取得
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// float
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static float GetAcceleAdd()
    {
        // Player value if present.
        if (s_cCharaPlayer != null)
        {
            // Player's add.
            return s_cCharaPlayer.GetAcceleAdd();
        }

        // Default 0.01.
        return 0.01f;
    }

    // ------------------------------------------------------------------------------------------
    /* GetPlayerKnockBackPower                                                                                */
    /*  info  : プレイヤーのノックバック力を取得                                                                    */
    /*  return: float                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// プレイヤーのノックバック力を取得
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// float
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static float GetPlayerKnockBackPower()
    {
        // Player value if present.
        if (s_cCharaPlayer != null)
        {
            // Player's knockback.
            return s_cCharaPlayer.GetPlayerKnockBackPower();
        }

        // Default 0.6.
        return 0.6f;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* SetAllStopEnemy                                                                              */
    /*  info  : フリーズの登録                                                                   */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// フリーズの登録
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <param name="nTime">
    /// <para type="description">
    /// 表示時間
    /// </para>
    /// </param>
    /// <seealso cref="CallMethodName()"/>
    public static void SetAllStopEnemy(int nTime)
    {
        // Count captured up front.
        for (int i = 0, loop = s_nCharaEnemyNum; i < loop; i++)
        {
            // Same stop time for every live enemy.
            s_cCharaEnemy[i].SetStopTime(nTime);
        }
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* CharacterCombineMeshPlayer                                                                              */
    /*  info  : メッシュの結合処理                                                                        */
    /*  return: none
       [NORMALのプレイヤー用]                                         */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// メッシュの結合処理
    /// [NORMALのプレイヤー用]
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public void CharacterCombineMeshPlayer()
    {
        // Combining can be switched off on the component.
        if (m_bCombineCharacterMesh == false)
        {
            return;
        }

        // Needs a player object.
        if (s_cGameObjectPlayer == null)
        {
            return;
        }

        // Needs a baker prefab.
        if (m_cMeshBakerPrefab == null)
        {
            return;
        }

        // 範囲指定
        // Range specification
        float fBounds = 100.0f;
        // Wide bounds for the combined renderer.
        Bounds cBounds = new Bounds();
        // Centered at the origin.
        cBounds.center = GlobalParam.vZero;
        // Setting max and min gives ±100 on X and Z and ±5 on Y.
        cBounds.max = new Vector3(fBounds, 5.0f, fBounds);
        // Lower corner.
        cBounds.min = new Vector3(-fBounds, -5.0f, -fBounds);

        // Baker created once and reused.
        if (m_cMeshBakerPlayer == null)
        {
            // At the origin with no rotation.
            m_cMeshBakerPlayer = Instantiate(m_cMeshBakerPrefab, GlobalParam.vZero, GlobalParam.qIdentity) as GameObject;
        }

        // サブメッシュ対策
        // Countermeasures submesh
        List<GameObject> lstTarget = new List<GameObject>();
        // Distinct source materials.
        List<Material> lstMaterial = new List<Material>();

        // Current target.
        GameObject cTarget = null;
        // Current material.
        Material cMaterial = null;

        // メッシュをくくる処理
        // Processing to tie mesh
        MeshFilter[] aMeshFilter = s_cGameObjectPlayer.GetComponentsInChildren<MeshFilter>();
        // Static meshes.
        int nNum = aMeshFilter.Length;

        // Each filter.
        for (int i = 0; i < nNum; i++)
        {
            // No mesh: skipped.
            if (!aMeshFilter[i].sharedMesh)
            {
                continue;
            }
            // Owner object.
            cTarget = aMeshFilter[i].gameObject;
            // No renderer: skipped.
            if (!cTarget.renderer)
            {
                // Skipped.
                continue;
            }
            // Shared material, not an instance.
            cMaterial = cTarget.renderer.sharedMaterial;
            // Object added even if its material repeats.
            lstTarget.Add(cTarget);
            // Material added once.
            if (lstMaterial.IndexOf(cMaterial) == -1)
            {
                // New material.
                lstMaterial.Add(cMaterial);
            }
        }

        // メッシュをくくる処理
        // Processing to tie mesh
        SkinnedMeshRenderer[] aSkinnedMesh = s_cGameObjectPlayer.GetComponentsInChildren<SkinnedMeshRenderer>();
        // Skinned meshes.
        nNum = aSkinnedMesh.Length;

        // Each skinned mesh.
        for (int i = 0; i < nNum; i++)
        {
            // No mesh: skipped.
            if (!aSkinnedMesh[i].sharedMesh)
            {
                continue;
            }
            // Owner object.
            cTarget = aSkinnedMesh[i].gameObject;
            // No renderer: skipped.
            if (!cTarget.renderer)
            {
                // Skipped.
                continue;
            }
            // Shared material.
            cMaterial = cTarget.renderer.sharedMaterial;
            // Object added.
            lstTarget.Add(cTarget);
            // Material added once.
            if (lstMaterial.IndexOf(cMaterial) == -1)
            {
                // New material.
                lstMaterial.Add(cMaterial);
            }
        }

        // Guard before using the baker.
        if (m_cMeshBakerPlayer == null)
        {
            // Nothing combined.
            return;
        }
        // Baker component.
        MB3_MeshBaker cMeshBaker = m_cMeshBakerPlayer.GetComponent<MB3_MeshBaker>();
        // Old combined mesh cleared first.
        cMeshBaker.ClearMesh();

        // One result material per distinct source.
        int maxMaterialsPerCombinedMesh = lstMaterial.Count;

        // Fresh bake results each time.
        cMeshBaker.textureBakeResults = ScriptableObject.CreateInstance<MB2_TextureBakeResults>();
        // Source materials.
        cMeshBaker.textureBakeResults.materials = new Material[maxMaterialsPerCombinedMesh];
        // Result materials.
        cMeshBaker.textureBakeResults.resultMaterials = new MB_MultiMaterial[maxMaterialsPerCombinedMesh];
        // UV rectangles.
        cMeshBaker.textureBakeResults.prefabUVRects = new Rect[maxMaterialsPerCombinedMesh];
        // One submesh per material.
        cMeshBaker.textureBakeResults.doMultiMaterial = true;

        // Each material maps to itself.
        for (int i = 0; i < maxMaterialsPerCombinedMesh; i++)
        {
            // Source.
            cMeshBaker.textureBakeResults.materials[i] = lstMaterial[i];
            // Result entry.
            cMeshBaker.textureBakeResults.resultMaterials[i] = new MB_MultiMaterial();
            // Combined material is the source material itself.
            cMeshBaker.textureBakeResults.resultMaterials[i].combinedMaterial = lstMaterial[i];
            // Single source per result.
            cMeshBaker.textureBakeResults.resultMaterials[i].sourceMaterials.Add(lstMaterial[i]);
            // Full UV range, so UVs are left unchanged.
            cMeshBaker.textureBakeResults.prefabUVRects[i] = new Rect(0.0f, 0.0f, 1.0f, 1.0f);
        }

        // Adds all targets; no deletions.
        cMeshBaker.AddDeleteGameObjects(lstTarget.ToArray(), null, true);

        // Builds the combined mesh.
        cMeshBaker.Apply(null);

        // Combined renderer is skinned.
        SkinnedMeshRenderer cRenderer = (SkinnedMeshRenderer)cMeshBaker.meshCombiner.targetRenderer;
        // Bounds widened to the box above.
        cRenderer.localBounds = cBounds;

        // Static mesh cleanup.
        nNum = aMeshFilter.Length;
        // Each filter.
        for (int i = 0; i < nNum; ++i)
        {
            // Renderer removed so the original stops drawing.
            Destroy(aMeshFilter[i].gameObject.renderer);
            // Filter removed.
            Destroy(aMeshFilter[i]);
        }

        // Skinned mesh cleanup.
        nNum = aSkinnedMesh.Length;
        // Each skinned mesh.
        for (int i = 0; i < nNum; ++i)
        {
            // Whole child object removed.
            Destroy(aSkinnedMesh[i].gameObject);
        }
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* DeleteCharacterCombineMesh                                                                              */
    /*  info  : 結合メッシュからの削除処理                                                                     */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 結合メッシュからの削除処理
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <param name="cGameObject">
    /// <para type="description">
    /// 対象ゲームオブジェクト
    /// </para>
    /// </param>
    /// <seealso cref="CallMethodName()"/>
    public void DeleteCharacterCombineMesh(GameObject cGameObject)
    {
        // Skinned meshes under the object.
        SkinnedMeshRenderer[] aSkinnedMesh = cGameObject.GetComponentsInChildren<SkinnedMeshRenderer>();

        // サブメッシュ対策
        // Countermeasures submesh
        List<GameObject> lstTarget = new List<GameObject>();

        // メッシュをくくる処理
        // Processing to tie mesh
        int nNum = aSkinnedMesh.Length;
        // Each skinned mesh.
        for (int i = 0; i < nNum; i++)
        {
            // No mesh: skipped.
            if (!aSkinnedMesh[i].sharedMesh)
            {
                continue;
            }
            // Listed for removal.
            lstTarget.Add(aSkinnedMesh[i].gameObject);
        }

        // No baker: nothing to remove from.
        if (m_cMeshBakerPlayer == null)
        {
            // Nothing done.
            return;
        }
        // Baker component.
        MB3_MeshBaker cMeshBaker = m_cMeshBakerPlayer.GetComponent<MB3_MeshBaker>();
        // Deletion only.
        cMeshBaker.AddDeleteGameObjects(null, lstTarget.ToArray(), true);
        // Rebuilds the combined mesh.
        cMeshBaker.Apply(null);
    }

    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* GetMeshBackerRenderer                                                                              */
    /*  info  : メッシュベイカーの描画情報取得                                                                     */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// メッシュベイカーの描画情報取得
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public SkinnedMeshRenderer GetMeshBackerRenderer()
    {
        // Null without a baker.
        if (m_cMeshBakerPlayer == null)
        {
            // No renderer.
            return null;
        }

        // Baker component.
        MB3_MeshBaker cMeshBaker = m_cMeshBakerPlayer.GetComponent<MB3_MeshBaker>();
        // Needs a combiner.
        if (cMeshBaker != null && cMeshBaker.meshCombiner != null)
        {
            // Combined skinned renderer.
            return (SkinnedMeshRenderer)cMeshBaker.meshCombiner.targetRenderer;
        }

        // No combiner.
        return null;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* InitShader                                                                              */
    /*  info  : シェーダの設定                                                                  */
    /*  return: なし                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// シェーダの設定
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    private void InitShader()
    {
        // Player first.
        if (s_cCharaPlayer != null)
        {
            // Shader setup only for the player.
            s_cCharaPlayer.InitShader();
            // Hue.
            s_cCharaPlayer.InitHue();
        }

        // Enemies.
        int nCharaNum = s_nCharaEnemyNum;
        for (int i = 0; i < nCharaNum; i++)
        {
            // Hue only.
            s_cCharaEnemy[i].InitHue();
        }

        // Shops.
        nCharaNum = s_nCharaShopNum;
        for (int i = 0; i < nCharaNum; i++)
        {
            // Hue only.
            s_cCharaShop[i].InitHue();
        }

        // Soldiers.
        nCharaNum = s_nCharaSoldierNum;
        for (int i = 0; i < nCharaNum; i++)
        {
            // Hue only.
            s_cCharaSoldier[i].InitHue();
        }
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* SetPlayerSkateStopRate                                                                              */
    /*  info  : プレイヤスケート減速率を指定                                                                    */
    /*  return: none
          fRate：減速率( 0 〜 1 )                                             */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// プレイヤスケート減速率を指定
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <param name="fRate">
    /// <para type="description">
    /// 減速率( 0 〜 1 )
    /// </para>
    /// </param>
    /// <seealso cref="CallMethodName()"/>
    public static void SetPlayerSkateStopRate(float fRate = 0.9f)
    {
        // Needs a player.
        if (s_cCharaPlayer != null)
        {
            // Passed through; default 0.9.
            s_cCharaPlayer.SetSkateStopRate(fRate);
        }
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* GetPlayerList                                                                           */
    /*  info   : 使えるプレイヤの一覧                                                                   */
    /*  return: CharaParamData
          キャラクターバラメータデータ                                             */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 使えるプレイヤの一覧
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// CharaParamData
    /// キャラクターバラメータデータ
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static List<CharaParamData> GetPlayerList()
    {
        // Null without character data.
        CharaData cCharaData = CharaData.s_cInstance;
        if (cCharaData != null)
        {
            // From CharaData.
            return cCharaData.GetPlayerList();
        }

        // No data.
        return null;
    }

    /*------------------------------------------------------------------------------------------*/
    /* OnPause                                                                              */
    /*  info  : ポーズ開始                                                                  */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// ポーズ開始
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static void OnPause()
    {
        // Unity null check on the instance.
        if(MonoBehaviourSingleton<CharaManager>.Instance)
        {
            // Update will skip.
            MonoBehaviourSingleton<CharaManager>.Instance.m_bSkip = true;
        }
        // Player paused.
        if (s_cCharaPlayer != null)
        {
            // Player pause.
            s_cCharaPlayer.OnPause();
        }

        // Enemies.
        int nCharaNum = s_nCharaEnemyNum;
        for (int i = 0; i < nCharaNum; i++)
        {
            // Each paused.
            s_cCharaEnemy[i].OnPause();
        }

        // Shops.
        nCharaNum = s_nCharaShopNum;
        for (int i = 0; i < nCharaNum; i++)
        {
            // Each paused.
            s_cCharaShop[i].OnPause();
        }

        // Soldiers.
        nCharaNum = s_nCharaSoldierNum;
        for (int i = 0; i < nCharaNum; i++)
        {
            // Each paused.
            s_cCharaSoldier[i].OnPause();
        }
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* OnResume                                                                              */
    /*  info  : ポーズ終了                                                                  */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// ポーズ終了
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static void OnResume()
    {
        // Unity null check.
        if(MonoBehaviourSingleton<CharaManager>.Instance)
        {
            // Update runs again.
            MonoBehaviourSingleton<CharaManager>.Instance.m_bSkip = false;
        }
        // Player resumed.
        if (s_cCharaPlayer != null)
        {
            // Player resume.
            s_cCharaPlayer.OnResume();
        }

        // Enemies.
        int nCharaNum = s_nCharaEnemyNum;
        for (int i = 0; i < nCharaNum; i++)
        {
            // Each resumed.
            s_cCharaEnemy[i].OnResume();
        }

        // Shops.
        nCharaNum = s_nCharaShopNum;
        for (int i = 0; i < nCharaNum; i++)
        {
            // Each resumed.
            s_cCharaShop[i].OnResume();
        }

        // Soldiers.
        nCharaNum = s_nCharaSoldierNum;
        for (int i = 0; i < nCharaNum; i++)
        {
            // Each resumed.
            s_cCharaSoldier[i].OnResume();
        }
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* OnPauseCutin                                                                              */
    /*  info  : ポーズカットイン開始                                                                 */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// ポーズカットイン開始
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <param name="cCutInChara">
    /// <para type="description">
    /// カットインキャラクター（このキャラはポーズしない）
    /// </para>
    /// </param>
    /// <seealso cref="CallMethodName()"/>
    public static void OnPauseCutin(CharaBase cCutInChara)
    {
        // Everyone except the cut-in character; m_bSkip is not set, so Update keeps running.
        if (s_cCharaPlayer != null && s_cCharaPlayer != cCutInChara)
        {
            // Player paused.
            s_cCharaPlayer.OnPause();
        }

        // Enemies.
        int nCharaNum = s_nCharaEnemyNum;
        for (int i = 0; i < nCharaNum; i++)
        {
            // Cut-in character skipped.
            if (s_cCharaEnemy[i] != cCutInChara)
            {
                // Paused.
                s_cCharaEnemy[i].OnPause();
            }
        }

        // Shops.
        nCharaNum = s_nCharaShopNum;
        for (int i = 0; i < nCharaNum; i++)
        {
            // Skipped.
            if (s_cCharaShop[i] != cCutInChara)
            {
                // Paused.
                s_cCharaShop[i].OnPause();
            }
        }

        // Soldiers.
        nCharaNum = s_nCharaSoldierNum;
        for (int i = 0; i < nCharaNum; i++)
        {
            // Skipped.
            if (s_cCharaSoldier[i] != cCutInChara)
            {
                // Paused.
                s_cCharaSoldier[i].OnPause();
            }
        }
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* GetAllForceStop                                                                          */
    /*  info  : 全てのキャラクター停止フラグを取る                                                       */
    /*  return: true  : すべてのキャラクター停止                                                                  */
    /*          false : 全てのキャラクター可動                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 全てのキャラクター停止フラグを取る
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// true  : すべてのキャラクター停止
    /// false : 全てのキャラクター可動
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static bool GetAllForceStop()
    {
        // Stored flag.
        return s_bAllForceStop;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* SetAllForceStop                                                                          */
    /*  info  : 全てのキャラクター停止フラグを設定（インベントリオープン時に設定する想定）                              */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 全てのキャラクター停止フラグを設定（インベントリオープン時に設定する想定）
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <param name="bFlag">
    /// <para type="description">
    /// true  : すべてのキャラクター停止
    /// false : 全てのキャラクター可動
    /// </para>
    /// </param>
    /// <seealso cref="CallMethodName()"/>
    public static void SetAllForceStop(bool bFlag)
    {
        // Stored only.
        s_bAllForceStop = bFlag;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* ChangePlayer                                                                           */
    /*  info  : プレイヤー変更                                                                      */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// プレイヤー変更
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static void ChangePlayer()
    {
        // Needs an instance and a player.
        if (MonoBehaviourSingleton<CharaManager>.Instance && s_cCharaPlayer != null)
        {
            // Current player's parameters.
            CharaParamData cBaseParam = s_cCharaPlayer.GetMasterParam();
            // Same player already: no change.
            if (cBaseParam != null && cBaseParam.GetPlayerID() == GameParam.GetActionPlayerID())
            {
                // Nothing to do.
                return;
            }
            // New player spawns at the same spot.
            Vector3 vPos = s_cCharaPlayer.m_vPos;

            // Old combined mesh removed first.
            if (MonoBehaviourSingleton<CharaManager>.Instance.m_cMeshBakerPlayer)
            {
                // メッシュベイカープレイヤー削除
                // Mesh Baker player deletion
                MB3_MeshBaker cMeshBaker = MonoBehaviourSingleton<CharaManager>.Instance.m_cMeshBakerPlayer.GetComponent<MB3_MeshBaker>();
                // Mesh destroyed.
                cMeshBaker.DestroyMesh();
                // Result object destroyed.
                Destroy(cMeshBaker.meshCombiner.resultSceneObject);
                // Baker destroyed.
                Destroy(MonoBehaviourSingleton<CharaManager>.Instance.m_cMeshBakerPlayer);
                // Cleared so a new baker is made.
                MonoBehaviourSingleton<CharaManager>.Instance.m_cMeshBakerPlayer = null;
            }

            // Old player destroyed.
            Destroy(s_cGameObjectPlayer);
            // Cleared.
            s_cGameObjectPlayer = null;
            // Cleared.
            s_cCharaPlayer = null;

            //プレイヤー追加
            //Add Player
            MonoBehaviourSingleton<CharaManager>.Instance.AddPlayerChara(vPos);
            //結合切り替え
            //join the switch
            MonoBehaviourSingleton<CharaManager>.Instance.CharacterCombineMeshPlayer();

            //全キャラにプレイヤー変更情報送信
            //Send player change information to all characters
            for (int i = 0; i < s_nCharaEnemyNum; ++i)
            {
                // Enemies get the new player.
                s_cCharaEnemy[i].ChangePlayer(s_cCharaPlayer);
            }

            for (int i = 0; i < s_nCharaShopNum; ++i)
            {
                // Shops get it.
                s_cCharaShop[i].ChangePlayer(s_cCharaPlayer);
            }

            for (int i = 0; i < s_nCharaSoldierNum; ++i)
            {
                // Soldiers get it.
                s_cCharaSoldier[i].ChangePlayer(s_cCharaPlayer);
            }

            //スシストールにプレイヤー変更情報送信
            //Sent player change information Sushi Stall
            SushiStall.ChangePlayer(s_cCharaPlayer);

            //イベントカメラにプレイヤー変更情報送信
            //Send player change information to event camera
            EventCamera.ChangePlayer(s_cCharaPlayer);
        }
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* ResetShadowNum                                                                              */
    /*  info  : 影数をリセットする                                                                  */
    /*  return: なし                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 影数をリセットする
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    private void ResetShadowNum()
    {
        // New frame of shadow claims.
        m_nShadowDrawNum = 0;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* SetupShadow                                                                              */
    /*  info  : 影の設定                                                                  */
    /*  return: なし                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 影の設定
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    private void SetupShadow(CharaBase cChara)
    {
        // Effects off: no shadows.
        if (EffectManager.s_bEffectDraw == false)
        {
            return;
        }
        // High quality only.
        if (GameParam.GetOptionQualityHigh() == false)
        {
            return;
        }

        // Performance mode: no shadows.
        if (m_bPerformanceMode)
        {
            return;
        }

        // Guard.
        if (cChara == null)
        {
            return;
        }

        // Hidden characters get no shadow.
        if (cChara.GetDrawFlag() == false)
        {
            return;
        }

        // Height between -10 and 10, and within range.
        if (cChara.m_vPos.y > -10.0f && cChara.m_vPos.y < 10.0f &&
            cChara.m_fPlayerDistance < m_fShadwoDistance)
        {
            // なくなる可能生があるため
            // null check
            if (m_nShadowDrawNum < CHARA_SHADOW_MAX && m_cShadowObj[m_nShadowDrawNum])
            {
                // Copy of position.
                Vector3 vPos = cChara.m_vPos;
                // Uniform scale.
                Vector3 vScale = new Vector3(cChara.GetScale(), cChara.GetScale(), cChara.GetScale());
                // Above -0.5: snapped to the ground offset.
                if (vPos.y > -0.5f)
                {
                    // Ground height.
                    vPos.y = CHARA_SHADOW_OFFSET_Y;
                }
                // Moved.
                m_cShadowObj[m_nShadowDrawNum].transform.position = vPos;
                // Scaled.
                m_cShadowObj[m_nShadowDrawNum].transform.localScale = vScale;
            }
            // Counted even without a slot; 10 eligible fill slots 0 to 7.
            m_nShadowDrawNum++;
        }
    }

    /*------------------------------------------------------------------------------------------*/
    /* GetPlayerStrongConditionAvr                                                             */
    /*  info  : プレイヤーのステータス補正値（平均）を取得する              */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// プレイヤーのステータス補正値（平均）を取得する
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static float GetPlayerStrongConditionAvr(int nCondition)
    {
        // Default 1.
        float fValue = 1.0f;
        if (s_cCharaPlayer != null)
        {
            // Player value.
            fValue = s_cCharaPlayer.GetStrongConditionAvr(nCondition);
        }

        // 1 or player value.
        return fValue;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* GetPlayerStrongAttrAttack                                                             */
    /*  info  : プレイヤー攻撃力の属性補正値取得                                                                  */
    /*  return: float                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// プレイヤー攻撃力の属性補正値取得
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// float
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static float GetPlayerStrongAttrAttack()
    {
        // Default 1.
        float fValue = 1.0f;
        if (s_cCharaPlayer != null)
        {
            // Weapon attribute.
            int nWeaponType = s_cCharaPlayer.GetWeaponAttr();
            // Attack multiplier for it.
            fValue = s_cCharaPlayer.GetPlayerStrongAttrAvrAttack(nWeaponType);
        }
        // 1 or player value.
        return fValue;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* GetPlayerStrongAttrDefesce                                                             */
    /*  info  : プレイヤー防御力の属性補正値取得                                                                  */
    /*  return: float                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// プレイヤー防御力の属性補正値取得
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// float
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static float GetPlayerStrongAttrDefesce(int nAttribute)
    {
        // Default 1.
        float fValue = 1.0f;
        if (s_cCharaPlayer != null)
        {
            // Defense multiplier.
            fValue = s_cCharaPlayer.GetPlayerStrongAttrAvrDefense(nAttribute);
        }
        // 1 or player value.
        return fValue;
    }

    /*------------------------------------------------------------------------------------------*/
    /* UpdateShadowDistance                                                             */
    /*  info  : 影の距離を更新する              */
    /*  return: none                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 影の距離を更新する
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    private void UpdateShadowDistance()
    {
        // Slot 0 shows the pool exists.
        if (m_cShadowObj[0] != null)
        {
            // Hiding place.
            Vector3 vHide = GlobalParam.vZero;
            // 50 below.
            vHide.y = -50.0f;
            // Slots not claimed this frame.
            for (int i = m_nShadowDrawNum; i < CHARA_SHADOW_MAX; ++i)
            {
                // Parked.
                m_cShadowObj[i].transform.position = vHide;
            }
        }
    }

    /*------------------------------------------------------------------------------------------*/
    /* InitParformanceMode                                                                              */
    /*  info  : 戦闘モードの初期化                                                             */
    /*  return: なし                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 戦闘モードの初期化
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static void InitParformanceMode()
    {
        // Warning cleared.
        s_bWarningUI = false;
        // Draw count cleared.
        s_nDrawNum = 0;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* UpdatePerformanceMode                                                                              */
    /*  info  : パフォーマンスモードを更新する                                                                  */
    /*  return: なし                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// パフォーマンスモードを更新する
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public void UpdatePerformanceMode()
    {
        // Hysteresis: on above 13, off at 10 or below.
        if (m_bPerformanceMode)
        {
            // Stays on while warned and above 10.
            m_bPerformanceMode = s_bWarningUI && s_nDrawNum > 10;
        }
        else
        {
            // Turns on when warned and above 13.
            m_bPerformanceMode = s_bWarningUI && s_nDrawNum > 13;
        }
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* EasyGetPerformanceMode                                                                              */
    /*  info  : 軽量モードの取得                                                                  */
    /*  return: なし                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 軽量モードの取得
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static bool EasyGetPerformanceMode()
    {
        // Unity null check.
        if (MonoBehaviourSingleton<CharaManager>.Instance)
        {
            // Current mode.
            return MonoBehaviourSingleton<CharaManager>.Instance.m_bPerformanceMode;
        }

        // No manager: off.
        return false;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* SetPaformanceWarring                                                                              */
    /*  info  : 軽量モードのの警告を設定                                                                  */
    /*  return: なし                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 軽量モードの警告を設定
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static void SetPaformanceWarring(bool bWarning)
    {
        // Warning flag.
        s_bWarningUI = bWarning;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* AddDrawCharaNum                                                                              */
    /*  info  : 軽量モード描画数追加                                                                  */
    /*  return: なし                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 軽量モード描画数追加
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static void AddDrawCharaNum()
    {
        // Counted this frame.
        s_nDrawNum++;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* GetPlayerDraw                                          */
    /*  info  : プレイヤーの描画状態を取得する                       */
    /*                                                                   */
    /*  return: なし                                                   */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// プレイヤーの描画状態を取得する
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static bool GetPlayerDraw()
    {
        // Player flag.
        if (s_cCharaPlayer != null)
        {
            // Draw flag.
            return s_cCharaPlayer.GetDrawFlag();
        }

        // True without a player.
        return true;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* SetPlayerDraw                                          */
    /*  info  : プレイヤーの描画状態を設定する                       */
    /*                                                                   */
    /*  return: なし                                                   */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// プレイヤーの描画状態を設定する
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static void SetPlayerDraw(bool bFlag)
    {
        // Needs a player.
        if (s_cCharaPlayer != null)
        {
            // Set.
            s_cCharaPlayer.SetDrawFlag(bFlag);
        }
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* GetAllDraw                                          */
    /*  info  : 全キャラの描画状態を取得する                       */
    /*                                                                   */
    /*  return: なし                                                   */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 全キャラの描画状態を取得する
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static bool GetAllDraw()
    {
        // Stored flag.
        return s_bAllDraw;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* SetAllDraw                                          */
    /*  info  : 全キャラの描画状態を設定する                       */
    /*                                                                   */
    /*  return: なし                                                   */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 全キャラの描画状態を設定する
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static void SetAllDraw(bool bFlag)
    {
        // No change: no loops.
        if (bFlag == s_bAllDraw)
        {
            return;
        }

        // Stored.
        s_bAllDraw = bFlag;

        // Player not included.
        int nCharaNum = s_nCharaEnemyNum;
        for (int i = 0; i < nCharaNum; i++)
        {
            // Enemies.
            s_cCharaEnemy[i].SetDrawFlag(bFlag);
        }

        nCharaNum = s_nCharaShopNum;
        for (int i = 0; i < nCharaNum; i++)
        {
            // Shops.
            s_cCharaShop[i].SetDrawFlag(bFlag);
        }

        nCharaNum = s_nCharaSoldierNum;
        for (int i = 0; i < nCharaNum; i++)
        {
            // Soldiers.
            s_cCharaSoldier[i].SetDrawFlag(bFlag);
        }
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* SetAllShopCharaDraw                                          */
    /*  info  : お店キャラの描画状態を設定する                       */
    /*                                                                   */
    /*  return: なし                                                   */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// お店キャラの描画状態を設定する
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public void SetAllShopCharaDraw(bool bFlag)
    {
        // Shops only.
        int nCharaNum = s_nCharaShopNum;
        for (int i = 0; i < nCharaNum; i++)
        {
            // Set.
            s_cCharaShop[i].SetDrawFlag(bFlag);
        }
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* GetMotionStop                                          */
    /*  info  : 全キャラのモーション停止状態を取得する                       */
    /*                                                                   */
    /*  return: なし                                                   */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 全キャラのモーション停止状態を取得する
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static bool GetMotionStop()
    {
        // Stored flag.
        return s_bMotionStop;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* SetMotionStop                                          */
    /*  info  : 全キャラのモーション停止状態を設定する                       */
    /*                                                                   */
    /*  return: なし                                                   */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 全キャラのモーション停止状態を設定する
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static void SetMotionStop(bool bFlag)
    {
        // No change: no loops.
        if (bFlag == s_bMotionStop)
        {
            return;
        }

        // Stored.
        s_bMotionStop = bFlag;

        // Player first.
        if (s_cCharaPlayer != null)
        {
            // Player motion.
            CharaMotion cMotion = s_cCharaPlayer.GetMotion();
            // Skipped without one.
            if (cMotion != null)
            {
                // Stop or replay.
                if (bFlag)
                {
                    // Stopped.
                    cMotion.Stop();
                }
                else
                {
                    // Replayed.
                    cMotion.Replay();
                }
            }
        }

        // Enemies.
        int nCharaNum = s_nCharaEnemyNum;
        for (int i = 0; i < nCharaNum; i++)
        {
            // Motion.
            CharaMotion cMotion = s_cCharaEnemy[i].GetMotion();
            // Skipped without one.
            if (cMotion != null)
            {
                // Stop or replay.
                if (bFlag)
                {
                    // Stopped.
                    cMotion.Stop();
                }
                else
                {
                    // Replayed.
                    cMotion.Replay();
                }
            }
        }

        // Shops.
        nCharaNum = s_nCharaShopNum;
        for (int i = 0; i < nCharaNum; i++)
        {
            // Motion.
            CharaMotion cMotion = s_cCharaShop[i].GetMotion();
            // Skipped without one.
            if (cMotion != null)
            {
                // Stop or replay.
                if (bFlag)
                {
                    // Stopped.
                    cMotion.Stop();
                }
                else
                {
                    // Replayed.
                    cMotion.Replay();
                }
            }
        }

        // Soldiers.
        nCharaNum = s_nCharaSoldierNum;
        for (int i = 0; i < nCharaNum; i++)
        {
            // Motion.
            CharaMotion cMotion = s_cCharaSoldier[i].GetMotion();
            // Skipped without one.
            if (cMotion != null)
            {
                // Stop or replay.
                if (bFlag)
                {
                    // Stopped.
                    cMotion.Stop();
                }
                else
                {
                    // Replayed.
                    cMotion.Replay();
                }
            }
        }
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* GetCharaControllerMoveStop                                          */
    /*  info  : キャラの移動ストップを取得する                           */
    /*                                                                   */
    /*  return: なし                                                   */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// キャラの移動ストップを取得する
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static bool GetCharaControllerMoveStop()
    {
        // Constant false.
        return false;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* AddSoldierExp                                    */
    /*  info  : 寿司履歴で経験値をつむ                              */
    /*  return: なし                                                   */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 寿司履歴で経験値をつむ
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static void AddSoldierExp(int nSoldierType)
    {
        // Adds 5 exp; true on level up.
        if (GameParam.AddSoldierExp(nSoldierType, 5) == true)
        {
            // New level applied.
            SetSoldierLevelUp(nSoldierType);
        }
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* SetSoldierLevelUp                                    */
    /*  info  : 守りキャラのレベルを反映する                              */
    /*  return: なし                                                   */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 守りキャラのレベルを反映する
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static void SetSoldierLevelUp(int nSoldierType)
    {
        // Types 0 to 2 only.
        if (nSoldierType >= 0 && nSoldierType < 3)
        {
            // New level.
            int nLvl = GameParam.GetSoldierLvl(nSoldierType);
            // Live soldiers.
            for (int i = 0; i < s_nCharaSoldierNum; ++i)
            {
                // Parameters.
                CharaParamData cParam = s_cCharaSoldier[i].GetMasterParam();
                // Same type only.
                if (cParam != null && cParam.GetSoldierType() == nSoldierType)
                {
                    // Level applied.
                    s_cCharaSoldier[i].SetLevelUp(nLvl);
                }
            }
        }
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* ChangePlayerWeapon                                           */
    /*  info  : プレイヤーの武器を変更する                       */
    /*                                                                   */
    /*  return: なし                                                   */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// プレイヤーの武器を変更する
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static void ChangePlayerWeapon()
    {
        //プレイヤー武器更新
        //Player weapon update
        int nWeaponID = GameParam.GetActionPlayerWeaponID();
        // From action settings.
        int nWeaponAttr = GameParam.GetActionPlayerWeaponAttr();
        // Weapon replaced on the player object.
        GameObject weaponPrefab = WeaponManager.SetWeapon(ref s_cGameObjectPlayer, nWeaponID, nWeaponAttr);
        // Failure keeps the old weapon reference.
        if (weaponPrefab == null)
        {
            // Nothing else.
            return;
        }

        // Needs a wrapper.
        if (s_cCharaPlayer != null)
        {
            // New weapon.
            s_cCharaPlayer.SetWeaponGameObj(weaponPrefab);
        }
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* StartBossStage                                                                           */
    /*  info  : ボスステージを開始する                                                  */
    /*  return: なし                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// ボスステージを開始する
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static void StartBossStage()
    {
        // Needs an instance.
        if (MonoBehaviourSingleton<CharaManager>.Instance != null)
        {
            // Boss info.
            AddCharaInfo cAddInfo = new AddCharaInfo();
            // Stall position.
            cAddInfo.m_vPos = s_cSushiStallGameObj.transform.position;
            // 5 units to the stall's right.
            cAddInfo.m_vPos += s_cSushiStallGameObj.transform.rotation * GlobalParam.vRight * 5.0f;
            // Plus one step back along vBack.
            cAddInfo.m_vPos += s_cSushiStallGameObj.transform.rotation * GlobalParam.vBack;
            // Not a wave.
            cAddInfo.m_nWave = 0;
            // Fixed boss ID.
            cAddInfo.m_eCharaID = CharaParamID.ECHARA_PARAM_ID.eVI_MASTER_01;
            // Not a quest target.
            cAddInfo.m_bQuestTarget = false;
            // Routed by type.
            MonoBehaviourSingleton<CharaManager>.Instance.AddChara(cAddInfo);
        }
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* AddUIChara                                                                            */
    /*  info  : キャラクター追加                                                        */
    /*  return: CharaBase                                                                            */
    /*          追加したキャラを返す（失敗の場合はnull} .                               */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// キャラクター追加
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// CharaBase
    /// 追加したキャラを返す（失敗の場合はnull} .
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public CharaBase AddUIChara(CharaParamID.ECHARA_PARAM_ID eCharaID)
    {
        // Null on failure.
        CharaBase cRetChara = null;

        // Needs character data.
        CharaData cData = CharaData.s_cInstance;
        // Otherwise null.
        if (cData != null)
        {
            // ID.
            int nCharaID = (int)eCharaID;
            // Set before loading, so player data refers to this character.
            cData.SetPlayerResourceID(nCharaID);

            // 後でゲームオブジェクトをコピーする前に新しいゲームオブジェクトを注入する必要がある
            // Need to inject a new game object before copying it in a later game object
            GameObject obj = Instantiate(cData.LoadCharaResource(nCharaID)) as GameObject;

            // Default controller.
            AddCharacterControl(obj, 1.0f);
            // Player parameters.
            AddAnimation(obj, cData.GetPlayerParam());

            // Only when no player exists.
            if (s_cGameObjectPlayer == null)
            {
                // Stored as player object.
                s_cGameObjectPlayer = obj;
                // CharaUI stored in the player slot.
                s_cCharaPlayer = new CharaUI();
                if (s_cCharaPlayer != null)
                {
                    // Setup.
                    s_cCharaPlayer.SetGameObject(obj);
                    s_cCharaPlayer.SetMasterParam(cData.GetPlayerParam());
                    s_cCharaPlayer.Start();
                    // Viewer state.
                    s_cCharaPlayer.SetStatus(ECHARA_STATUS.eVIEWER);

                    // 武器ゲームオブジェクト追加
                    // Weapon game object added
                    CharaParamData cPlayerData = cData.GetPlayerParam();
                    // Player data.
                    CharaPlayerData cPlayerParam = cData.GetPlayerData(cPlayerData);
                    // Weapon only with data.
                    if (cPlayerParam != null)
                    {
                        // Attribute 0.
                        GameObject weaponPrefab = WeaponManager.SetWeapon(ref s_cGameObjectPlayer, cPlayerParam.GetWeaponID(), 0);
                        // Weapon stored.
                        s_cCharaPlayer.SetWeaponGameObj(weaponPrefab);
                    }

                    // Result.
                    cRetChara = s_cCharaPlayer;

                    // Hue.
                    s_cCharaPlayer.InitHue();
                    // Shader menu.
                    ShaderMenu cShaderMenu = ShaderMenu.GetInstance();
                    // Both needed.
                    if (cPlayerData != null && cShaderMenu!= null)
                    {
                        // Hue.
                        cShaderMenu.SetHueValue(cPlayerData.GetHue());
                        // Lightness.
                        cShaderMenu.SetLightnessValue(cPlayerData.GetLightness());
                        // Saturation.
                        cShaderMenu.SetSaturationValue(cPlayerData.GetSaturation());
                    }
                }
            }

            // Null when a player already existed.
            return cRetChara;
        }

        // No data.
        return null;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* DeleteUIChara                                                                           */
    /*  info  : キャラクター削除                                                        */
    /*  return: なし                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// キャラクター削除
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static void DeleteUIChara()
    {
        // Baker cleanup first.
        if (MonoBehaviourSingleton<CharaManager>.Instance && MonoBehaviourSingleton<CharaManager>.Instance.m_cMeshBakerPlayer)
        {
            // メッシュベイカープレイヤー削除
            // Mesh Baker player deletion
            MB3_MeshBaker cMeshBaker = MonoBehaviourSingleton<CharaManager>.Instance.m_cMeshBakerPlayer.GetComponent<MB3_MeshBaker>();
            // Mesh.
            cMeshBaker.DestroyMesh();
            // Result object.
            Destroy(cMeshBaker.meshCombiner.resultSceneObject);
            // Baker.
            Destroy(MonoBehaviourSingleton<CharaManager>.Instance.m_cMeshBakerPlayer);
            // Cleared.
            MonoBehaviourSingleton<CharaManager>.Instance.m_cMeshBakerPlayer = null;
        }

        // Player destroyed.
        Destroy(s_cGameObjectPlayer);
        // Cleared.
        s_cGameObjectPlayer = null;
        // Cleared.
        s_cCharaPlayer = null;

        // Enemies removed; shops and soldiers untouched.
        for (int i = 0; i < s_nCharaEnemyNum; ++i)
        {
            // Destroyed.
            Destroy(s_cGameObjectEnemy[i]);
            // Cleared.
            s_cGameObjectEnemy[i] = null;
            // Cleared.
            s_cCharaEnemy[i] = null;
        }
        // Count zeroed.
        s_nCharaEnemyNum = 0;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* EasyGetActiveSkillEnable                                                                                */
    /*  info  : アクティブスキルが利用可能かどうかを返す                                                                    */
    /*  return: bool                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// アクティブスキルが利用可能かどうかを返す
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// bool
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static bool EasyGetActiveSkillEnable()
    {
        // Needs a player.
        if (s_cCharaPlayer != null)
        {
            // プレイヤー死亡時はスキル使用出来ないようにする。
            // Do to use skill If the player death.

            if (s_cCharaPlayer.IsDead())
            {
                // Dead: false.
                return false;
            }

            // Not in a skill: true.
            if (s_cCharaPlayer.IsActionSkill() == false)
            {
                // Available.
                return true;
            }
        }
        // Otherwise false.
        return false;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* EasySetFloorDamage                                          */
    /*  info  : 床ダメージを設定する               */
    /*  return: なし                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 床ダメージを設定する
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <param name="nDamage">
    /// <para type="description">
    /// ダメージ値
    /// </para>
    /// </param>
    /// <seealso cref="CallMethodName()"/>
    public static void EasySetFloorDamage(int nDamage)
    {
        // Unity null check.
        if (MonoBehaviourSingleton<CharaManager>.Instance)
        {
            // Stored.
            MonoBehaviourSingleton<CharaManager>.Instance.m_nDamageFloor = nDamage;
        }
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* EasyGetFloorDamage                                          */
    /*  info  : 床ダメージを取得する               */
    /*  return: int                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 床ダメージを取得する
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// int
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static int EasyGetFloorDamage()
    {
        // Unity null check.
        if (MonoBehaviourSingleton<CharaManager>.Instance)
        {
            // Stored value.
            return MonoBehaviourSingleton<CharaManager>.Instance.m_nDamageFloor;
        }

        // Default 2.
        return 2;
    }
    /*------------------------------------------------------------------------------------------*/


    /*------------------------------------------------------------------------------------------*/
    /* EasySetSlowFloorScale                                         */
    /*  info  : 低速床の減速率を設定する              */
    /*  return: なし                                               */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 低速床の減速率を設定する
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <param name="fSlowRate">
    /// <para type="description">
    /// 減速率
    /// </para>
    /// </param>
    /// <seealso cref="CallMethodName()"/>
    public static void EasySetSlowFloorScale(float fSlowRate)
    {
        // Unity null check.
        if (MonoBehaviourSingleton<CharaManager>.Instance)
        {
            // Stored.
            MonoBehaviourSingleton<CharaManager>.Instance.m_fSlowFoor = fSlowRate;
        }
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* EasyGetSlowFoorScale                                          */
    /*  info  : 低速床の減速率を取得する              */
    /*  return: float                                              */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 低速床の減速率を取得する
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// float
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static float EasyGetSlowFoorScale()
    {
        // Unity null check.
        if (MonoBehaviourSingleton<CharaManager>.Instance)
        {
            // Stored value.
            return MonoBehaviourSingleton<CharaManager>.Instance.m_fSlowFoor;
        }

        // Default 0.3.
        return 0.3f;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* StartBossCutIn              　　　　　　　　　　　　　　　　　　　　　　　　　　　　　　　　　       */
    /*  info  : ボスワープ開始                                　　　         */
    /*  return: なし                                           　            　　　　　　　　　 */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// ボスワープ開始
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static void StartBossCutIn(CharaBase cBoss)
    {
        // Everyone hidden.
        CharaManager.SetAllDraw(false);
        // Player hidden.
        if (s_cCharaPlayer != null)
        {
            // Hidden.
            s_cCharaPlayer.SetDrawFlag(false);
        }

        // Boss shown again.
        if (cBoss != null)
        {
            // Visible.
            cBoss.SetDrawFlag(true);
        }

        // Player effects cleared.
        EffectManager cEffect = EffectManager.s_cInstance;
        // Guard.
        if (cEffect != null)
        {
            // Cleared.
            cEffect.DelCharaEffect(s_cCharaPlayer);
        }

        // Objects hidden.
        ObjectManager cObject = ObjectManager.s_cInstance;
        // Guard.
        if (cObject != null)
        {
            // Hidden.
            cObject.SetObjectView(false);
        }

        // Stall object.
        GameObject cStallObject = CharaManager.GetSushiStallObject();
        // Default.
        Vector3 vStallPos = GlobalParam.vZero;
        // Guard.
        if (cStallObject != null)
        {
            // Position.
            vStallPos = cStallObject.transform.position;
            // Sunk to -100.
            vStallPos.y = -100.0f;
            // Moved.
            cStallObject.transform.position = vStallPos;
        }

        // Boss position as fallback.
        Vector3 vEnemyHousePos = cBoss.m_vPos;
        // House.
        ObjectEnemyHouse cHouse = cObject.GetEnemyHouse();
        // Guard.
        if (cHouse != null)
        {
            // House position.
            vEnemyHousePos = cHouse.transform.position;
        }

        // House to stall, flat; house (0,0,0), stall (0,*,20) gives (0,0,1).
        Vector3 vTargetDir = cStallObject.transform.position - vEnemyHousePos;
        // Flat.
        vTargetDir.y = 0.0f;
        // Unit length.
        vTargetDir.Normalize();

        // Boss 3 units out: (0,0,3).
        Vector3 vBossStart = vEnemyHousePos + vTargetDir * 3.0f;
        // Player 12 units out: (0,0,12).
        Vector3 vPlayerStart = vEnemyHousePos + vTargetDir * 12.0f;

        // Boss facing from its old position.
        vTargetDir = cStallObject.transform.position - cBoss.m_vPos;
        // Flat.
        vTargetDir.y = 0.0f;

        // Boss moved.
        cBoss.SetPos(ref vBossStart);
        // Faces the stall.
        cBoss.GetGameObject().transform.rotation = Quaternion.LookRotation(vTargetDir);

        // Player.
        if (s_cCharaPlayer != null)
        {
            // Moved.
            s_cCharaPlayer.SetPos(ref vPlayerStart);
            // Faces back toward the boss side.
            s_cCharaPlayer.GetGameObject().transform.rotation = Quaternion.LookRotation(-vTargetDir);
        }

        // 店舗のキャラだけを消す。
        // Erase only the characters store.
        if (MonoBehaviourSingleton<CharaManager>.Instance)
        {
            // Shops hidden.
            MonoBehaviourSingleton<CharaManager>.Instance.SetAllShopCharaDraw(false);
        }
    }
    /*============================================================================*/

    /*------------------------------------------------------------------------------------------*/
    /* EndBossCutIn              　　　　　　　　　　　　　　　　　　　　　　　　　　　　　　　　　       */
    /*  info  : ボスワープ終了                                　　　         */
    /*  return: なし                                           　            　　　　　　　　　 */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// ボスワープ終了
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static void EndBossCutIn(CharaBase cBoss)
    {
        // Everyone shown.
        CharaManager.SetAllDraw(true);
        // Player.
        if (s_cCharaPlayer != null)
        {
            // Shown.
            s_cCharaPlayer.SetDrawFlag(true);

            // Power-up effect restored.
            if (s_cCharaPlayer.IsPowerUpSkill())
            {
                // Effect.
                EffectUtil.PlayerPowerUp();
            }
        }

        // Boss appear event.
        OccurEventUtility.OccurrenceBossAppear();

        // Objects.
        ObjectManager cObject = ObjectManager.s_cInstance;
        if (cObject != null)
        {
            // Shown.
            cObject.SetObjectView(true);
        }

        // Stall.
        GameObject cStallObject = CharaManager.GetSushiStallObject();
        // Guard.
        if (cStallObject != null)
        {
            // Position.
            Vector3 vStallPos = cStallObject.transform.position;
            // Height 0.
            vStallPos.y = 0.0f;
            // Moved.
            cStallObject.transform.position = vStallPos;
        }

        // 店舗のキャラを描画する
        // Store rendering the character
        if (MonoBehaviourSingleton<CharaManager>.Instance)
        {
            // Shops shown.
            MonoBehaviourSingleton<CharaManager>.Instance.SetAllShopCharaDraw(true);
        }
    }
    /*============================================================================*/

    /*------------------------------------------------------------------------------------------*/
    /* SkipPlayerMotion                                          */
    /*  info  : プレイヤーのモーションをスキップ処理します              */
    /*  return: なし                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// プレイヤーのモーションをスキップ処理します
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static void SkipPlayerMotion()
    {
        // Needs a player.
        if (s_cCharaPlayer != null)
        {
            // Ends motion.
            s_cCharaPlayer.EndMotion();
        }
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* SkipEventCharaMotion                                          */
    /*  info  : イベントカメラで映される側のモーションをスキップ         */
    /*  return: なし                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// イベントカメラで映される側のモーションをスキップ
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static void SkipEventCharaMotion()
    {
        // Event camera target.
        CharaBase cChara = EventCamera.EasyGetLookAtChara();
        // Guard.
        if (cChara != null)
        {
            // Ends motion.
            cChara.EndMotion();
        }
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* InitHealItemData                                          */
    /*  info  : 回復アイテム登録初期化             　　　　　      　         */
    /*  return: none                                                              */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 回復アイテム登録初期化
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public void InitHealItemData()
    {
        // Guard.
        if (m_cHealItem != null)
        {
            // Count zero.
            m_cHealItem.m_nNum = 0;
            // Timer zero, so the first queued item drops next update.
            m_cHealItem.m_fTime = 0;
            // Each value.
            for (int i = 0; i < m_cHealItem.m_anValue.Length; ++i)
            {
                // Cleared.
                m_cHealItem.m_anValue[i] = 0;
            }
        }
    }
    /*==========================================================================================*/

    /*------------------------------------------------------------------------------------------*/
    /* EasyRegistHealItem                                          */
    /*  info  : クエストクリア報酬から回復アイテムを直接追加          　　　　　         */
    /*  return: なし                                                              */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// クエストクリア報酬から回復アイテムを直接追加
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static void EasyRegistHealItem()
    {
        // Needs an instance.
        if (MonoBehaviourSingleton<CharaManager>.Instance != null)
        {
            // Registered.
            MonoBehaviourSingleton<CharaManager>.Instance.RegistHealItem();
        }
    }
    /*==========================================================================================*/

    /*------------------------------------------------------------------------------------------*/
    /* RegistHealItem                                          */
    /*  info  : 回復アイテム登録          　　　　　         */
    /*  return: なし                                                              */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 回復アイテム登録
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public void RegistHealItem()
    {
        // 持ち全て使われました。
        // I have all been used.
        if (GameParam.GetHealItemListNum() <= 0)
        {
            // Nothing listed.
            return;
        }

        // Count.
        int nUINum = GameParam.GetHealItemListNum();
        // Each listed item.
        for (int i = 0; i < nUINum; ++i)
        {
            // Next slot.
            int nIndex = m_cHealItem.m_nNum;
            // Overflow dropped.
            if (nIndex >= 0 && nIndex < m_cHealItem.m_anValue.Length)
            {
                // Value.
                m_cHealItem.m_anValue[nIndex] = GameParam.GetHealItemList(i);
                // Count up.
                m_cHealItem.m_nNum++;
            }
        }

        // List reset even if items were dropped.
        GameParam.ResetHealItemList();
    }
    /*==========================================================================================*/

    /*------------------------------------------------------------------------------------------*/
    /* UpdateHealItem                                                              */
    /*  info  : 回復アイテム更新                                             */
    /*  return: なし                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 回復アイテム更新
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public void UpdateHealItem()
    {
        // Items queued.
        if (m_cHealItem.m_nNum > 0)
        {
            // Countdown.
            m_cHealItem.m_fTime -= GlobalParam.s_DeltaTime;
            // Due.
            if (m_cHealItem.m_fTime < 0)
            {
                // Next in 0.3 s.
                m_cHealItem.m_fTime = 0.3f;
                // Head of queue.
                ObjectItem cObjectItem = StartHealObjectItem(m_cHealItem.m_anValue[0]);
                // If no object, the value is retried.
                if (cObjectItem != null)
                {
                    // Sound.
                    SoundManager.EasyPlaySE(SoundLabel.SE.CARE02);
                    // Removed.
                    DelHealList();
                }
            }
        }
    }
    /*============================================================================*/

    /*------------------------------------------------------------------------------------------*/
    /* DelHealList                                                              */
    /*  info  : 回復アイテムで使用済みのリストを削除     　            */
    /*  return: なし                                                                            */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 回復アイテムで使用済みのリストを削除
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// none
    /// </para>
    /// </returns>
    /// <param name="nListIndex">
    /// <para type="description">
    /// 削除開始位置
    /// </para>
    /// </param>
    /// <seealso cref="CallMethodName()"/>
    private void DelHealList(int nListIndex = 0)
    {
        // Shift left: [5,8] count 2 becomes [8,0].
        for (int i = nListIndex; i < m_cHealItem.m_nNum - 1; ++i)
        {
            // Next value.
            m_cHealItem.m_anValue[i] = m_cHealItem.m_anValue[i + 1];
            // Cleared.
            m_cHealItem.m_anValue[i + 1] = 0;
        }

        // Count down.
        m_cHealItem.m_nNum--;
        // Floor at zero.
        if (m_cHealItem.m_nNum < 0)
        {
            // Zero.
            m_cHealItem.m_nNum = 0;
            // Timer reset.
            m_cHealItem.m_fTime = 0.3f;
        }

        // UI count.
        BattleUIManager.ShowHealItemCount(GameParam.GetHealItemUINum());
    }
    /*============================================================================*/

    /*------------------------------------------------------------------------------------------*/
    /* GetSushiStallItemHealNum                                                       */
    /*  info  : 持ちの回復アイテム数取得              */
    /*  return: int                                             */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 持ちの回復アイテム数取得
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// int
    /// </para>
    /// </returns>
    /// <seealso cref="CallMethodName()"/>
    public static int GetSushiStallItemHealNum()
    {
        // Needs instance and data.
        if (MonoBehaviourSingleton<CharaManager>.Instance != null && MonoBehaviourSingleton<CharaManager>.Instance.m_cHealItem != null)
        {
            // Queued count.
            return MonoBehaviourSingleton<CharaManager>.Instance.m_cHealItem.m_nNum;
        }

        // Zero.
        return 0;
    }
    /*------------------------------------------------------------------------------------------*/

    /*------------------------------------------------------------------------------------------*/
    /* StartHealObjectItem                                                       */
    /*  info  : 回復アイテムを欠落させる               */
    /*  return: ObjectItem                                          */
    /*------------------------------------------------------------------------------------------*/
    /// <summary>
    /// <para type="description">
    /// 回復アイテムを欠落させる
    /// </para>
    /// </summary>
    /// <returns>
    /// <para type="description">
    /// ObjectItem
    /// </para>
    /// </returns>
    /// <param name="nValue">
    /// <para type="description">
    /// 回復値
    /// </para>
    /// </param>
    /// <seealso cref="CallMethodName()"/>
    private ObjectItem StartHealObjectItem(int nValue)
    {
        // Guard.
        ObjectManager cManager = ObjectManager.s_cInstance;
        if (cManager == null)
        {
            // Null.
            return null;
        }

        // Needs a player.
        if (s_cCharaPlayer == null)
        {
            // Null.
            return null;
        }

        // Item for this value.
        ObjectItem cItemObject = cManager.GetHealItemObject(nValue);
        // Guard.
        if (cItemObject != null)
        {
            // Player position.
            Vector3 vStart = s_cCharaPlayer.m_vPos;
            // Drop starts there.
            cItemObject.StartSky(ref vStart, nValue);
        }

        // Null if none.
        return cItemObject;
    }

    /// <summary>
    /// Turns the cut-in pause watch on or off and restarts its 10-second safety timer; no instance
    /// means no effect.
    /// </summary>
    public static void SetCutInMotionPause(bool bFlag)
    {
        // Unity null check.
        if (MonoBehaviourSingleton<CharaManager>.Instance)
        {
            // Flag.
            MonoBehaviourSingleton<CharaManager>.Instance.m_bPauseMotionAll = bFlag;
            // Timer reset.
            MonoBehaviourSingleton<CharaManager>.Instance.m_fPauseSafty = 0.0f;
        }
    }

    /// <summary>
    /// Runs once per Update: after the cut-in pause flag has stayed on for more than 10 seconds
    /// outside a game pause, resumes everything if enemies are paused while the player is not, then
    /// clears the flag.
    /// </summary>
    public void UpdateCutInMotionSafety()
    {
        // Counts only outside a game pause.
        if (m_bPauseMotionAll && !GameParam.GetPauseFlag())
        {
            // Seconds.
            m_fPauseSafty += GlobalParam.s_DeltaTime;

            // After 10 s.
            if (m_fPauseSafty > 10.0f)
            {
                // Player state.
                bool bPlayerPause = false;
                // Enemy state.
                bool bEnemyPause = false;

                // Player motion.
                if(s_cCharaPlayer!=null)
                {
                    // Motion.
                    CharaMotion cMotion = s_cCharaPlayer.GetMotion();
                    // Guard.
                    if(cMotion != null)
                    {
                        // Paused?
                        bPlayerPause = cMotion.IsPause();
                    }
                }

                // First enemy only.
                if(s_cCharaEnemy!=null && s_nCharaEnemyNum > 0 && s_cCharaEnemy[0] != null)
                {
                    // Motion.
                    CharaMotion cMotion = s_cCharaEnemy[0].GetMotion();
                    // Guard.
                    if(cMotion != null)
                    {
                        // Paused?
                        bEnemyPause = cMotion.IsPause();
                    }
                }

                // Enemies paused but player not.
                if (bEnemyPause == true && bPlayerPause == false)
                {
                    // Resumes all and clears m_bSkip.
                    OnResume();
                }

                // Flag cleared.
                m_bPauseMotionAll = false;
                // Timer cleared.
                m_fPauseSafty = 0.0f;
            }
        }
    }
}
