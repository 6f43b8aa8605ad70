using UnityEngine;
using System.Collections.Generic;

public class ActionInfoDBManger
{
    /// <summary>
     /// ロード完了フラグ.
     /// </summary>
    private bool bLoaded = false;

    /// <summary>
    /// データベース.
    /// </summary>
    ActionInfoTextDB m_cActionInfoDB = new ActionInfoTextDB();

    # region コンストラクタ

    /// <summary>
     /// コンストラクタ.
     /// </summary>
    private ActionInfoDBManger()
    {
    }

    /// <summary>
    /// インスタンスを作成.
    /// </summary>
    static ActionInfoDBManger m_Instance = null;
    public static ActionInfoDBManger CreateInstance()
    {
        if (m_Instance == null)
        {
            m_Instance = new ActionInfoDBManger();
        }
        return m_Instance;
    }

    /// <summary>
    /// インスタンスを取得.
    /// </summary>
    /// <returns></returns>
    public static ActionInfoDBManger GetInstance()
    {
        if (m_Instance == null)
        {
            m_Instance = new ActionInfoDBManger();
        }
        return m_Instance;
    }

    # endregion

    /// <summary>
    /// 初期処理.
    /// </summary>
    public void Start()
    {
        // 初期化.
        bLoaded = false;
    }

    /// <summary>
    /// アクション情報データベースを読み込む.
    /// </summary>
    /// <returns>false 読み込み失敗.</returns>
    public bool LoadRequest()
    {
        if (bLoaded)
        {
            return true;
        }

        bool bResult = true;

        // If the resource is missing, bResult stays true but bLoaded stays false, so the call
        // reports success and a later call tries again.
        TextAsset obj = Resources.Load("ActionInfo/action_info_db", typeof(TextAsset)) as TextAsset;
        if (obj)
        {
            bResult = m_cActionInfoDB.LoadData(obj.text);
            // Only a successful parse marks the data loaded; later calls then return true without
            // reading again.
            bLoaded = bResult;
        }

        if (bResult == false)
        {
            Debug.Log("ActionInfoDBManger.LoadDatabase() : Error!! ActionInfoDB.LoadFoodData();");
        }
        bResult &= bResult;

        return bResult;
    }

    /// <summary>
    /// 読み込みが終了したかチェックする.
    /// </summary>
    /// <returns></returns>
    public bool IsLaoded()
    {
        return bLoaded;
    }

    /// <summary>
    /// データ解放.
    /// </summary>
    public void Release()
    {
        // Frees unused assets, discards the parsed records and clears the flag;
        // a later load starts from an empty database.
        m_cActionInfoDB = new ActionInfoTextDB();
        Resources.UnloadUnusedAssets();
        bLoaded = false;
    }

    /// <summary>
     /// アクション情報を取得する
     /// </summary>
     /// <param name="FoodID">アクション情報ID</param>
     /// <returns></returns>
    public ActionInfoData GetActionInfoData(int FoodID)
    {
        return m_cActionInfoDB.GetActionInfoData(FoodID);
    }

    /// <summary>
    /// アクション情報をすべて取得する
    /// </summary>
    /// <returns></returns>
    public Dictionary<int, ActionInfoData> GetActionInfoDBList()
    {
        return m_cActionInfoDB.GetActionInfoDBList();
    }
}
