using System;
using System.Collections.Generic;

/// <summary>
/// アクション情報データベースマスター情報.
/// </summary>
[Serializable]
public class ActionInfoDBMst
{
    // @brief アクション情報リスト.
    public Dictionary<int, ActionInfoData> ActionInfoList = new Dictionary<int, ActionInfoData>();
}
