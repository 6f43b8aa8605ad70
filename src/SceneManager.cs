/*
 * Keeps one persistent SceneManager that switches scenes asynchronously and tracks which scenes
 * are present through SceneObject components, which register themselves by GameObject name in a
 * static dictionary when they awake and unregister when destroyed. A change request sets a loading
 * flag and disables the current scene's SceneObject. It then picks a single load or additive
 * loads, loads the target plus the non-lazy members of its group, and enables the target's
 * SceneObject. Scene groups map each scene name to its group, so switching within one group keeps
 * the other scenes loaded.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using System;
/// <summary>
/// SceneManager:
/// シーン管理とシーン切り替え.
/// 非同期ゲームシーン管理.
/// カスタマイズも許容.
/// </summary>
public class SceneManager : MonoBehaviour
{
  [System.Serializable]
  public class SceneInfo
  {
    /// <summary>
    /// When true, GetLoadScenes skips this scene while loading the group; it is loaded only when it
    /// is itself the target.
    /// </summary>
    public bool lazyLoad;
    public string sceneName = string.Empty;
  }

  [System.Serializable]
  public class SceneGroup
  {
    public SceneInfo[] sceneInfos;
    public string groupName = string.Empty;
  }

  //--------------------------------------
  // serialized private fields
  //--------------------------------------
  [SerializeField]
  private SceneGroup[] m_SceneGroups;

  [SerializeField]
  private string m_FirstSceneName = string.Empty;

  /// <summary>
  /// Static, so these maps are shared by every instance and survive scene loads; InitSceneGroup
  /// rebuilds the group map on each Awake.
  /// </summary>
  private static Dictionary<string, SceneGroup> m_SceneGroupDic = new Dictionary<string, SceneGroup>();
  /// <summary>
  /// Keyed by the SceneObject's GameObject name, and it doubles as the "scene is loaded" test, so
  /// each scene's SceneObject must be named exactly like its scene.
  /// </summary>
  private static Dictionary<string, SceneObject> m_SceneObjectDic = new Dictionary<string, SceneObject>();

  private SceneObject m_CurrentSceneObject;
  /// <summary>
  /// Set by InnerChangeScene and cleared only at the end of LoadSceneAsync; requests made in
  /// between are dropped with a warning.
  /// </summary>
  private bool m_IsLoading;
  /// <summary>
  /// Starts empty, so the first deactivation finds no SceneObject and NotifySceneActivate stays
  /// silent.
  /// </summary>
  private string m_CurrentSceneName = string.Empty;

  //--------------------------------------
  // properties
  //--------------------------------------
  private static SceneManager m_Instance = null;
  public static SceneManager Instance
  {
    get
    {
      return m_Instance;
    }
    private set
    {
      m_Instance = value;
    }
  }


  //--------------------------------------
  // private methods
  //--------------------------------------
  void SingletonInit()
  {
    // The first instance survives scene loads; any later copy destroys its own GameObject.
    if (Instance == null)
    {
      Instance = this;
      DontDestroyOnLoad(gameObject);
    }
    else
    {
      // 既にインスタンスが存在する場合、重複した SceneManager を破棄する
      Destroy(gameObject);
    }
  }

  //--------------------------------------
  // static methods
  //--------------------------------------

  public static void RegisterSceneObject(SceneObject sceneObject)
  {
    // A second object with an already registered name is not added; it only logs a warning.
    if (!m_SceneObjectDic.ContainsKey(sceneObject.name))
    {
      m_SceneObjectDic.Add(sceneObject.name, sceneObject);

      DBGLog.Print("[SUCCESS] SceneManager.RegisterSceneObject: [{0}] added.", sceneObject.name);
    }
    else
    {
      DBGLog.Warning("[ERROR] SceneManager.RegisterSceneObject: [{0}] is exist.", sceneObject.name);
    }
  }

  public static void RemoveSceneObject(SceneObject sceneObject)
  {
    if (m_SceneObjectDic.Remove(sceneObject.name))
    {
      DBGLog.Print("[SUCCESS] SceneManager.RemoveSceneObject: [{0}] removed.", sceneObject.name);
    }
    else
    {
      DBGLog.Warning("[ERROR] SceneManager.RemoveSceneObject: [{0}] is not found.", sceneObject.name);
    }
  }

  public static void ChangeScene(string sceneName)
  {
    // Unity's bool conversion is false for a missing or destroyed instance, so the request is
    // silently ignored.
    if (Instance)
    {
      Instance.InnerChangeScene(sceneName);
    }
  }

  public static SceneObject GetCurrentSceneObject()
  {
    if (Instance)
    {
      return Instance.m_CurrentSceneObject;
    }
    return null;
  }

  /// <summary>
  /// ゲームを最初から再スタート.
  /// </summary>
  public static void ResetGame()
  {
    if(Instance)
    {
      // The resets run before the scene change; if a load is already running, the change is
      // dropped but both resets have still happened.
      GameParam.InitParam();
      BustupEventManager.ForceReset();
      Instance.InnerChangeScene("SceneAppStart");
    }
  }


  //--------------------------------------
  // MonoBehaviour's virtual methods
  //--------------------------------------

  void Awake()
  {
    SingletonInit();
    InitSceneGroup();
  }

  void Start()
  {
    ChangeSceneFirst();
  }

  void LateUpdate()
  {
  }

  //--------------------------------------
  // overide methods
  //--------------------------------------

  void InitSceneGroup()
  {
    // A scene listed in several groups ends up mapped to the last group that lists it.
    m_SceneGroupDic.Clear();
    foreach (SceneGroup sceneGroup in m_SceneGroups)
    {
      foreach (SceneInfo sceneInfo in sceneGroup.sceneInfos)
      {
        m_SceneGroupDic[sceneInfo.sceneName] = sceneGroup;
      }
    }
  }

  // 最初のシーンへ
  void ChangeSceneFirst()
  {
    InnerChangeScene("SceneAppStart");
  }

  void InnerChangeScene(string sceneName)
  {
    if (string.IsNullOrEmpty(sceneName))
    {
      DBGLog.Warning("SceneManager.InnerChangeScene: sceneName is empty or null.");
      return;
    }

    if (m_IsLoading)
    {
      DBGLog.Warning("SceneManager.InnerChangeScene: m_IsLoading is true.");
      return;
    }

    // The flag is set before the coroutine starts so no second change can begin while this one
    // runs.
    m_IsLoading = true;

    NotifySceneActivate(m_CurrentSceneName, false);
    // Example: current "A" and target "B" in the same group gives true, so "A" stays loaded; a
    // target outside that group gives false and a single load.
    bool isAdditive = IsAdditiveLoad(m_CurrentSceneName, sceneName);
    StartCoroutine(LoadSceneAsync(sceneName, isAdditive));
  }

  IEnumerator LoadSceneAsync(string dstSceneName, bool isAdditive)
  {
    string strSceneEmptyName = null;
    if (!isAdditive)
    {
      // A single load replaces every loaded scene, and the SceneObjects destroyed with them
      // unregister through OnDestroy.
      strSceneEmptyName = dstSceneName;
      yield return StartCoroutine(InnerLoadLevel(strSceneEmptyName));
    }

    // After a single load the target's SceneObject has already registered, so GetLoadScenes leaves
    // it out and only adds group members.
    var loadScenes = GetLoadScenes(dstSceneName);
    foreach (var sceneName in loadScenes)
    {
      // Checked again because a scene loaded earlier in this loop may have registered the name.
      if (!IsLoadedScene(sceneName))
      {
        yield return StartCoroutine(InnerLoadLevelAdditive(sceneName));
      }
    }

    yield return null;

    StartNewScene(dstSceneName);

    m_IsLoading = false;
  }

  void StartNewScene(string sceneName)
  {
    m_CurrentSceneName = sceneName;
    // Only now does the target become current, after every scene in the list has finished loading.
    NotifySceneActivate(sceneName, true);

    DBGLog.Print("SceneManager.StartNewScene: [{0}]", sceneName);
  }

  void NotifySceneActivate(string sceneName, bool isActive)
  {
    SceneObject sceneObject = null;
    // Found only if a SceneObject with this exact GameObject name is currently registered.
    if(m_SceneObjectDic.TryGetValue(sceneName, out sceneObject))
    {
      DBGLog.Print("SceneManager.NotifySceneActivate({0}): [{1}]", isActive, sceneName);
      if(isActive)
      {
        sceneObject.OnEnableScene();
        AudioListenerManager.EasyUpdateAudioListener();

        m_CurrentSceneObject = sceneObject;
      }
      else
      {
        sceneObject.OnDisableScene();
        // Switches the audio listener on while the old scene is disabled; activation later
        // refreshes it with EasyUpdateAudioListener.
        AudioListenerManager.EasySetAudioListenerEnable(true);
      }
    }
    else
    {
      if(isActive)
      {
        // An activated scene without a SceneObject leaves no stale current object behind.
        m_CurrentSceneObject = null;
      }
      if (!string.IsNullOrEmpty(sceneName))
      {
        DBGLog.Warning("SceneManager.NotifySceneActivate: [{0}] is not found.", sceneName);
      }
    }
  }

  SceneGroup GetSceneGroup(string sceneName)
  {
    SceneGroup sceneGroup = null;
    if(m_SceneGroupDic.TryGetValue(sceneName, out sceneGroup))
    {
      return sceneGroup;
    }
    return null;
  }

  /// <summary>
  /// scene group と単独の scene と混合型も許容.
  /// </summary>
  List<string> GetLoadScenes(string dstSceneName)
  {
    // Example: target "B" in group {A, B, C(lazy)} with nothing loaded yields ["B", "A"]; "C" is
    // skipped.
    List<string> loadScenes = new List<string>();
    if (!IsLoadedScene(dstSceneName))
    {
      loadScenes.Add(dstSceneName);
    }
    var sceneGroup = GetSceneGroup(dstSceneName);
    if (sceneGroup != null)
    {
      foreach (var sceneInfo in sceneGroup.sceneInfos)
      {
        if (!sceneInfo.lazyLoad && sceneInfo.sceneName != dstSceneName && !IsLoadedScene(sceneInfo.sceneName))
        {
          loadScenes.Add(sceneInfo.sceneName);
        }
      }
    }
    return loadScenes;
  }

  /// <summary>
  /// 使われているシーンか、もし使われたら /true/、だけど、使われてなかったら /false/.
  /// </summary>
  bool IsLoadedScene(string sceneName)
  {
    // True only while a SceneObject of that name is registered, so a scene without one always
    // counts as unloaded and is loaded again.
    return m_SceneObjectDic.ContainsKey(sceneName);
  }

  /// <summary>
  /// 追加読み込みで切り替えられるか判定する.
  /// 真(true)ならば、同じシーンまたは同じ group 内のシーンの切り替え、
  /// 偽(false)ならば、単独のシーンとして読み込み直す.
  /// </summary>
  bool IsAdditiveLoad(string srcSceneName, string dstSceneName)
  {
    // Reloading the current scene is additive; since it is still registered nothing loads, and it
    // is just disabled and re-enabled.
    if (srcSceneName == dstSceneName)
    {
      return true;
    }
    var srcSceneGroup = GetSceneGroup(srcSceneName);
    // Both scenes must belong to a group, and to the same group, for an additive switch.
    if (srcSceneGroup == null)
    {
      return false;
    }
    var dstSceneGroup = GetSceneGroup(dstSceneName);
    if (dstSceneGroup == null)
    {
      return false;
    }
    return srcSceneGroup == dstSceneGroup;
  }

  // 非同期読み込み(単独)
  IEnumerator InnerLoadLevel(string sceneName)
  {
    AsyncOperation cAsyncOp = null;

    yield return null;

    cAsyncOp = Application.LoadLevelAsync(sceneName);
    // With activation held, Unity stops progress at 0.9 and isDone stays false until activation is
    // allowed.
    cAsyncOp.allowSceneActivation = false;
    cAsyncOp.priority = 0;

    yield return null;

    //[Log] Using alloawSceneActivation may result in less accurate progress value on WebPlayer.
    //就用Update的方式判斷進度吧
    while (!cAsyncOp.isDone)
    {
      // Activation is released once loading reaches that 0.9 hold, so the loop ends when the scene
      // is in place.
      if (cAsyncOp.progress >= 0.9f)
      {
        cAsyncOp.allowSceneActivation = true;
      }

      yield return null;
    }

    yield return cAsyncOp;
  }

  // 非同期読み込み
  IEnumerator InnerLoadLevelAdditive(string sceneName)
  {
    AsyncOperation cAsyncOp = null;

    yield return null;

    cAsyncOp = Application.LoadLevelAdditiveAsync(sceneName);
    // Same hold-and-release pattern as InnerLoadLevel, but the loaded scene is added to those
    // already present.
    cAsyncOp.allowSceneActivation = false;
    cAsyncOp.priority = 0;

    yield return null;

    while (!cAsyncOp.isDone)
    {
      if (cAsyncOp.progress >= 0.9f)
      {
        cAsyncOp.allowSceneActivation = true;
      }

      yield return null;
    }

    yield return cAsyncOp;
  }

  /// <summary>
  /// Calls to this method, including their argument evaluation, are removed unless
  /// SCENE_MANAGER_LOG is defined.
  /// </summary>
  [Conditional("SCENE_MANAGER_LOG")]
  private static void Log(string format, params object[] args)
  {
    string strMsg = string.Format(format, args);
    DBGLog.Print(strMsg);
  }

  [Conditional("SCENE_MANAGER_LOG")]
  private static void LogError(string format, params object[] args)
  {
    string strMsg = string.Format(format, args);
    DBGLog.Error(strMsg);
    DBGScrLog.DrawError(strMsg);
  }
}

/// <summary>
/// シーン情報サプライヤ.
/// </summary>
public class SceneObject : MonoBehaviour
{
  //--------------------------------------
  // MonoBehaviour's virtual methods
  //--------------------------------------

  protected virtual void Awake()
  {
    // Registration happens while the scene's objects awake during loading, which is what makes
    // IsLoadedScene true for that scene.
    SceneManager.RegisterSceneObject(this);
  }

  protected virtual void OnDestroy()
  {
    // Unregistering here makes a destroyed scene count as unloaded, so a later change loads it
    // again.
    SceneManager.RemoveSceneObject(this);
  }

  //--------------------------------------
  // public methods
  //--------------------------------------
  public virtual void OnEnableScene()
  {
  }

  /// <summary>
  /// Called by NotifySceneActivate before the manager switches away from this scene; override to
  /// react.
  /// </summary>
  public virtual void OnDisableScene()
  {
  }
}
