/*
 * Parses a JSON text of action records and files each one in a dictionary under its ID for look-up
 * by ID or as a whole. LoadData adds to the same dictionary on every call, so records pile up
 * until the owner replaces this object.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// アクション情報データベース.
/// </summary>
public class ActionInfoTextDB
{
    /// <summary>
    /// アクション情報データベースマスター情報を読み込む
    /// </summary>
    private ActionInfoDBMst m_ActionInfoMst = new ActionInfoDBMst();

    /// <summary>
    /// コンストラクタ.
    /// </summary>
    public ActionInfoTextDB()
    {
    }

    /// <summary>
    /// アクション情報データベースを登録する
    /// </summary>
    /// <param name="json">アクション情報データベース情報</param>
    /// <returns>false 登録失敗.</returns>
    public bool LoadData(string json)
    {
        ActionInfoDBMstTemp stActionInfoUnZip = JsonUtil.Deserialize<ActionInfoDBMstTemp>( json );
        if (stActionInfoUnZip == null)
        {
            return false;
        }

        // The parsed list must be present; an ID already in the dictionary makes Add throw
        // ArgumentException, which stops the load part-way.
        foreach (ActionInfoData stActionInfo in stActionInfoUnZip.ActionInfoList)
        {
            m_ActionInfoMst.ActionInfoList.Add(stActionInfo.ID, stActionInfo);
        }
        return true;
    }

    /// <summary>
    /// アクション情報データベースを取得する
    /// </summary>
    /// <param name="ActionInfoID"></param>
    /// <returns></returns>
    public ActionInfoData GetActionInfoData(int ActionInfoID)
    {
        // An unknown ID gives null rather than an exception.
        if (m_ActionInfoMst.ActionInfoList.ContainsKey(ActionInfoID))
        {
            return m_ActionInfoMst.ActionInfoList[ActionInfoID];
        }
        return null;
    }

    /// <summary>
    /// アクションリストを取得する
    /// </summary>
    public Dictionary<int, ActionInfoData> GetActionInfoDBList()
    {
        return m_ActionInfoMst.ActionInfoList;
    }
}
