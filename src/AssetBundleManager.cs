/*
 * Downloads assets from Kii Cloud storage into a local save directory, and loads objects by path;
 * both are driven from Update. A signal-driven state machine first fetches a list object and
 * decodes its body as JSON into AssetFileInfoList. It then walks the entries in order, skipping
 * each one whose local file already matches its MD5 hash, and otherwise refreshing the asset
 * object and writing its body to disk. Any failed call ends the run with eFAIL, and reaching the
 * end gives eSUCCESS. Kii callbacks report back by storing the returned object and dispatching
 * SIGNAL_API_SUCCESS or SIGNAL_API_FAIL. Separately, a four-step loader takes queued paths one at
 * a time, tries Resources.Load, falls back to a local .ast asset bundle, and caches the result by
 * path.
 */
using UnityEngine;
using KiiCorp.Cloud.Storage;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// アセットバンドル関係.
/// </summary>
public class AssetBundleManager : MonoBehaviourSingleton<AssetBundleManager>
{
    /// <summary>
    /// Read through GetDownloadResult; eNONE is returned while a run is going, before any run and
    /// when there is no instance, so callers can't tell these apart.
    /// </summary>
    public enum EDL_RESULT
    {
        eNONE,      // まだ終了してない
        eSUCCESS,   // 成功
        eFAIL,      // 失敗
    }

    /// <summary>
    /// These codes go through the same m_Fsm.Dispatch as FSM.eSIGNAL values, and each state reacts
    /// only to the codes its switch lists, so SIGNAL_START_DOWNLOAD does nothing outside
    /// State_Wait.
    /// </summary>
    private const int SIGNAL_API_SUCCESS = 1;           // APIの接続成功
    private const int SIGNAL_API_FAIL = 2;              // APIの接続失敗
    private const int SIGNAL_START_DOWNLOAD = 16;       // ダウンロード開始

    /// <summary>
    /// Bucket holding the individual assets, which State_RefreshAssetObject looks up by each
    /// entry's objectID.
    /// </summary>
    private static string BN_AS_ASSET_TBL = "as_asset_android_tbl";     // バケットネーム
    private static string OI_ASSET_LIST = "asset_list_android";         // アセットファイルリスト

    /// <summary>
    /// Together with OI_ASSET_LIST, this names the single list object whose body is the JSON entry
    /// list.
    /// </summary>
    private static string BN_AS_ASSET_LIST_TBL = "as_asset_list_tbl";     // バケットネーム
    

    /// <summary>
    /// Download state machine; the current state method receives every signal dispatched from
    /// Update and from the Kii callbacks.
    /// </summary>
    private FSM m_Fsm = new FSM();
    /// <summary>
    /// Set to eNONE when a run starts and to eSUCCESS or eFAIL when it ends; the last outcome stays
    /// until the next StartDownload.
    /// </summary>
    private EDL_RESULT m_eResult = EDL_RESULT.eNONE;

    /// <summary>
    /// Position in m_AssetFileInfoList.items; reset to 0 after a list arrives and advanced once per
    /// entry that is found cached or is downloaded.
    /// </summary>
    private int m_AssetFileInfoListIndex = 0;
    private AssetFileInfo m_CurAssetFileInfo = null;

    /// <summary>
    /// Starts empty and is replaced by each decoded list.
    /// </summary>
    private AssetFileInfoList m_AssetFileInfoList = new AssetFileInfoList();

    /// <summary>
    /// Hold the objects returned by the Refresh callbacks until the following body-download state
    /// uses them; the list object is cleared when its body state finishes.
    /// </summary>
    private KiiObject m_AssetListObject = null;
    private KiiObject m_AssetObject = null;

    // ロード
    private enum ELOAD_STEP
    {
        eWAIT,          // 待機
        eSTART_LOAD,    // ロード開始
        eUPDATE_LOAD,   // ロード中
        eFINISH,        // ロード終了
    };

    private ELOAD_STEP m_eLoadStep = ELOAD_STEP.eWAIT;
    /// <summary>
    /// Non-null only from the bundle fallback in eSTART_LOAD until eFINISH; only one path is in
    /// flight at a time.
    /// </summary>
    private WWW m_WWW = null;

    /// <summary>
    /// FIFO queue that allows duplicates; a repeated path is skipped once its first copy is cached.
    /// </summary>
    private List<string> m_LoadRequeset = new List<string>();   // ロードリクエスト
    /// <summary>
    /// Cache keyed by the exact string passed to LoadAsync; a failed bundle load leaves no entry.
    /// </summary>
    private Dictionary<string, UnityEngine.Object> m_LoadedObjects = new Dictionary<string,UnityEngine.Object>();  // ロードしたオブジェクト

    private string m_CurLoadPath = string.Empty;

    //--------------------------------------------------
    // 公開用の関数
    //--------------------------------------------------
    /// <summary>
    /// ダウンロード開始.
    /// </summary>
    public static void StartDownload()
    {
        if (Instance == null) { return; }

        // Only State_Wait reacts to this signal, so a call made while a download is running is
        // ignored.
        Instance.m_Fsm.Dispatch(SIGNAL_START_DOWNLOAD);
    }

    /// <summary>
    /// 結果を受け取る.
    /// </summary>
    public static EDL_RESULT GetDownloadResult()
    {
        if (Instance == null) { return EDL_RESULT.eNONE; }

        return Instance.m_eResult;
    }

    /// <summary>
    /// ロード開始.
    /// </summary>
    public static void LoadAsync(string path)
    {
        if (Instance == null) { return; }

        // The actual work happens later in UpdateLoad, one step per frame.
        Instance.m_LoadRequeset.Add(path);
    }

    public static T GetLoadObject<T>(string path) where T : class
    {
        if (Instance == null) { return null; }

        UnityEngine.Object loadObject = null;
        if (Instance.m_LoadedObjects.TryGetValue(path, out loadObject))
        {
            // Returns null when the path isn't loaded yet, its bundle failed, or the cached object
            // isn't a T, because as yields null on a type mismatch.
            return (loadObject as T);
        }
        return null;
    }

    /// <summary>
    /// ロードした物を解放する.
    /// </summary>
    public static void ReleaseLoadObject()
    {
        if (Instance == null) { return; }

        // m_eLoadStep and m_WWW are not reset, so a bundle load already waiting on its WWW still
        // finishes and stores its object after this clear.
        Instance.m_LoadRequeset.Clear();
        Instance.m_LoadedObjects.Clear();
    }

    //--------------------------------------------------
    /// <summary>
    /// 初期化.
    /// </summary>
    void Start()
    {
        // Enter the idle download state; nothing downloads until StartDownload.
        m_Fsm.ChangeState(State_Wait);
    }

    /// <summary>
    /// 更新.
    /// </summary>
    void Update()
    {
        // Update drives the download state machine and then the load steps.
        m_Fsm.Dispatch((int)FSM.eSIGNAL.UPDATE);
        UpdateLoad();
    }

    private void UpdateLoad()
    {
        // Each call advances at most one step, so a bundle load spans four calls (wait sees the
        // request, start, a done poll, finish), while a Resources hit takes two.
        switch (m_eLoadStep)
        {
            // 待機
            case ELOAD_STEP.eWAIT:
                {
                    if (m_LoadRequeset.Count > 0)
                    {
                        m_eLoadStep = ELOAD_STEP.eSTART_LOAD;
                    }
                }
                break;
            // ロード開始
            case ELOAD_STEP.eSTART_LOAD:
                {
                    // Take the oldest request first.
                    m_CurLoadPath = m_LoadRequeset[0];
                    m_LoadRequeset.RemoveAt(0);

                    // 既にロード済みならそのまま返す
                    if (m_LoadedObjects.ContainsKey(m_CurLoadPath))
                    {
                        // Already cached: drop the path and go back to waiting without reloading.
                        m_CurLoadPath = string.Empty;
                        m_eLoadStep = ELOAD_STEP.eWAIT;
                    }
                    else
                    {
                        // Resources is tried first; for example, Ui/Title is used from Resources
                        // if present, and otherwise from the save directory combined with Ui/Title
                        // plus .ast.
                        UnityEngine.Object requestObject = Resources.Load(m_CurLoadPath);
                        if (requestObject != null)
                        {
                            m_LoadedObjects[m_CurLoadPath] = requestObject;
                            m_CurLoadPath = string.Empty;
                            m_eLoadStep = ELOAD_STEP.eWAIT;
                        }
                        else
                        {
                            // asファイルは絶対パスで指定する必要がある.
                            m_WWW = new WWW("file://" + GetLoaclPath(m_CurLoadPath) + ".ast");
                            m_eLoadStep = ELOAD_STEP.eUPDATE_LOAD;
                        }
                    }
                }
                break;
            // ロード中
            case ELOAD_STEP.eUPDATE_LOAD:
                {
                    // Only completion is checked; the finish step skips a missing assetBundle.
                    if (m_WWW.isDone)
                    {
                        m_eLoadStep = ELOAD_STEP.eFINISH;
                    }
                }
                break;
            // ロード終了
            case ELOAD_STEP.eFINISH:
                {
                    // assetBundle is read once here, and only its mainAsset is cached.
                    AssetBundle bundle = m_WWW.assetBundle;
                    if (bundle != null)
                    {
                        m_LoadedObjects[m_CurLoadPath] = bundle.mainAsset;
                        // Unload(false) frees the bundle data but keeps the mainAsset just cached.
                        bundle.Unload(false);
                    }
                    // Clearing the WWW lets eWAIT start the next request with a new one.
                    m_WWW = null;
                    m_eLoadStep = ELOAD_STEP.eWAIT;
                }
                break;
        }
    }

    //--------------------------------------------------
    /// <summary>
    /// 待機.
    /// </summary>
    private void State_Wait(int sig)
    {
        switch (sig)
        {
            case SIGNAL_START_DOWNLOAD:     // ダウンロード開始
                {
                    Debug.Log("State_Wait.SIGNAL_START_DOWNLOAD");
                    // Clear the previous outcome so that pollers see eNONE during this run.
                    m_eResult = EDL_RESULT.eNONE;
                    m_Fsm.ChangeState(State_DownloadFileListObject);
                }
                break;
        }
    }

    /// <summary>
    /// ファイルリストをダウンロードする.
    /// </summary>
    private void State_DownloadFileListObject(int sig)
    {
        switch (sig)
        {
            case (int)FSM.eSIGNAL.START: // 開始
                {
                    Debug.Log("State_DownloadFileListObject.START");
                    // The list object is fetched by URI, and its callback stores it in
                    // m_AssetListObject.
                    Uri url = new Uri(KiiUtil.GetUriAS(BN_AS_ASSET_LIST_TBL, OI_ASSET_LIST));
                    KiiObject obj = KiiObject.CreateByUri(url);
                    obj.Refresh(CB_DownloadFileListObject);
                }
                break;
            case SIGNAL_API_SUCCESS:    // 成功
                {
                    m_Fsm.ChangeState(State_DownloadFileListBody);
                }
                break;
            case SIGNAL_API_FAIL:    // 失敗
                {
                    // Any API failure ends the whole run as eFAIL and returns to idle; nothing is
                    // retried.
                    m_eResult = EDL_RESULT.eFAIL;
                    m_Fsm.ChangeState(State_Wait);
                }
                break;
        }
    }

    private void State_DownloadFileListBody(int sig)
    {
        switch (sig)
        {
            case (int)FSM.eSIGNAL.START: // 開始
                {
                    Debug.Log("State_DownloadFileListBody.START");
                    MemoryStream ms = new MemoryStream();
                    // The body goes into a fresh MemoryStream that CB_DownloadFileListBody
                    // decodes.
                    m_AssetListObject.DownloadBody(ms, CB_DownloadFileListBody);
                }
                break;
            case (int)FSM.eSIGNAL.FINISH:// 終了
                {
                    // Drop the list object reference when leaving this state.
                    m_AssetListObject = null;
                }
                break;
            case SIGNAL_API_SUCCESS:    // 成功
                {
                    // Each downloaded list is walked from its first entry.
                    m_AssetFileInfoListIndex = 0;
                    m_Fsm.ChangeState(State_StartAssetDownload);
                }
                break;
            case SIGNAL_API_FAIL:    // 失敗
                {
                    m_eResult = EDL_RESULT.eFAIL;
                    m_Fsm.ChangeState(State_Wait);
                }
                break;
        }
    }

    private void State_StartAssetDownload(int sig)
    {
        switch (sig)
        {
            case (int)FSM.eSIGNAL.UPDATE:    // 更新
                {
                    Debug.Log("State_StartAssetDownload.START(" + m_AssetFileInfoListIndex + " / " + m_AssetFileInfoList.items.Count + ")");
                    // Reaching the end, or an empty list, means success; for example, with 3 items
                    // the run ends when the index reaches 3.
                    if (m_AssetFileInfoListIndex >= m_AssetFileInfoList.items.Count)
                    {
                        Debug.Log("State_StartAssetDownload.Finish");
                        m_eResult = EDL_RESULT.eSUCCESS;
                        m_Fsm.ChangeState(State_Wait);
                    }
                    else
                    {
                        m_CurAssetFileInfo = m_AssetFileInfoList.items[m_AssetFileInfoListIndex];
                        // A local copy with a matching hash needs no download.
                        if (IsLocalStorageExsit(m_CurAssetFileInfo))
                        {
                            Debug.Log("State_StartAssetDownload.IsLocalStorageExsit = " + m_CurAssetFileInfo.path);
                            m_AssetFileInfoListIndex++;
                            // Advance to the next entry and stay in this state to check it.
                            m_Fsm.ChangeState(State_StartAssetDownload);
                        }
                        else
                        {
                            // The file is missing, outside the save directory, unreadable or
                            // stale, so fetch the asset object first.
                            m_Fsm.ChangeState(State_RefreshAssetObject);
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// アセットをダウンロードする.
    /// </summary>
    private void State_RefreshAssetObject(int sig)
    {
        switch (sig)
        {
            case (int)FSM.eSIGNAL.START: // 開始
                {
                    Debug.Log("State_RefreshAssetObject.START");
                    // Build a reference from the entry's objectID in the asset bucket and refresh
                    // it; CB_RefreshAssetObject keeps the result in m_AssetObject.
                    KiiObject obj = Kii.Bucket(BN_AS_ASSET_TBL).NewKiiObject(m_CurAssetFileInfo.objectID);
                    obj.Refresh(CB_RefreshAssetObject);
                }
                break;
            case SIGNAL_API_SUCCESS:    // 成功
                {
                    m_Fsm.ChangeState(State_DownloadAssetBody);
                }
                break;
            case SIGNAL_API_FAIL:    // 失敗
                {
                    m_eResult = EDL_RESULT.eFAIL;
                    m_Fsm.ChangeState(State_Wait);
                }
                break;
        }
    }

    private void State_DownloadAssetBody(int sig)
    {
        switch (sig)
        {
            case (int)FSM.eSIGNAL.START: // 開始
                {
                    Debug.Log("State_DownloadAssetBody.START");
                    // CB_DownloadAssetBody writes this body to the entry's local path.
                    m_AssetObject.DownloadBody(new MemoryStream(), CB_DownloadAssetBody);
                }
                break;
            case SIGNAL_API_SUCCESS:    // 成功
                {
                    // The walk moves to the next entry only after a successful write.
                    m_AssetFileInfoListIndex++;
                    m_Fsm.ChangeState(State_StartAssetDownload);
                }
                break;
            case SIGNAL_API_FAIL:    // 失敗
                {
                    m_eResult = EDL_RESULT.eFAIL;
                    m_Fsm.ChangeState(State_Wait);
                }
                break;
        }
    }
    //--------------------------------------------------
    // コールバック
    //--------------------------------------------------
    void CB_DownloadFileListObject(KiiObject obj, Exception e)
    {
        Debug.Log("CB_DownloadFileListObject");
        if (e == null)  // 成功
        {
            // Keep the fetched object for State_DownloadFileListBody before signalling.
            m_AssetListObject = obj;
            m_Fsm.Dispatch(SIGNAL_API_SUCCESS);
        }
        else
        {
            m_Fsm.Dispatch(SIGNAL_API_FAIL);
        }
    }

    void CB_DownloadFileListBody(KiiObject obj, Stream stream, Exception e)
    {
        Debug.Log("CB_DownloadFileListBody");
        if (e == null)  // 成功
        {
            MemoryStream ms = stream as MemoryStream;
            // The body is read as UTF-8 JSON; ToArray returns all written bytes whatever the
            // stream position.
            string jsonData = System.Text.Encoding.UTF8.GetString(ms.ToArray());
            // The list is replaced before SIGNAL_API_SUCCESS, so the next state reads the new
            // entries.
            m_AssetFileInfoList = JsonUtil.Deserialize<AssetFileInfoList>(jsonData);

            m_Fsm.Dispatch(SIGNAL_API_SUCCESS);
        }
        else
        {
            m_Fsm.Dispatch(SIGNAL_API_FAIL);
        }
    }

    void CB_RefreshAssetObject(KiiObject obj, Exception e)
    {
        Debug.Log("CB_RefreshAssetObject");
        if (e == null)  // 成功
        {
            m_AssetObject = obj;
            m_Fsm.Dispatch(SIGNAL_API_SUCCESS);
        }
        else
        {
            m_Fsm.Dispatch(SIGNAL_API_FAIL);
        }
    }

    void CB_DownloadAssetBody(KiiObject obj, Stream stream, Exception e)
    {
        Debug.Log("CB_DownloadAssetBody");
        // The stream is closed first, but MemoryStream.ToArray still works after Close, so the
        // bytes stay available below.
        stream.Close();
        if (e == null)  // 成功
        {
            // ローカルに保存.
            string fullPath = GetLoaclPath(m_CurAssetFileInfo.path);
            MemoryStream ms = stream as MemoryStream;
            // Short-circuit: the file is written only if its path stays inside the save directory.
            // A rejected path or a failed write fails the run, and files written for earlier
            // entries stay on disk.
            if (IsInsideSaveDir(fullPath) && IOUtil.FileWriteBytes(fullPath, ms.ToArray()))
            {
                m_Fsm.Dispatch(SIGNAL_API_SUCCESS);
            }
            else
            {
                m_Fsm.Dispatch(SIGNAL_API_FAIL);
            }
        }
        else
        {
            m_Fsm.Dispatch(SIGNAL_API_FAIL);
        }
    }

    //--------------------------------------------------
    private string GetLoaclPath(string path)
    {
        // Path.Combine appends path to the save directory, but if path is rooted the result is
        // path alone, which IsInsideSaveDir rejects unless it lies under that directory.
        return Path.Combine(PathDefine.ASSET_SAVE_DIR, path);
    }

    /// <summary>
    /// 保存先ディレクトリ内のパスか.
    /// </summary>
    private static bool IsInsideSaveDir(string fullPath)
    {
        // An empty save directory means the current working directory.
        string saveDir = string.IsNullOrEmpty(PathDefine.ASSET_SAVE_DIR) ? "." : PathDefine.ASSET_SAVE_DIR;
        // Trim, then add exactly one separator, so both dir and dir/ become dir/; a target under
        // assets2 then fails the prefix test against assets/.
        string baseDir = Path.GetFullPath(saveDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        string target = Path.GetFullPath(fullPath);
        // GetFullPath resolves .. segments before this ordinal, case-sensitive prefix test; the
        // directory itself, lacking the trailing separator, does not count as inside.
        return target.StartsWith(baseDir, StringComparison.Ordinal);
    }

    /// <summary>
    /// アセットローカルストレージが存在するか.
    /// </summary>
    private bool IsLocalStorageExsit(AssetFileInfo assetFileInfo)
    {
        string fullPath = GetLoaclPath(assetFileInfo.path);
        // Any false result here means the entry is downloaded again.
        if (!IsInsideSaveDir(fullPath)) { return false; }

        // ファイルが存在するかどうか.
        if (!IOUtil.FileExists(fullPath)) { return false; }

        // データ読み込み.
        byte[] data = IOUtil.FileReadBytes(fullPath);
        if (data == null) { return false; }
        
        // ハッシュチェック.
        string hash = CryptUtil.MD5Hex(data);
        if (string.IsNullOrEmpty(hash)) { return false; }

        // Exact string match, so the listed hash must use the same letter case as MD5Hex's output.
        if (hash != assetFileInfo.hash) { return false; }

        return true;
    }
}
