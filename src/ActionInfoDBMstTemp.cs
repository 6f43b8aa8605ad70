using System;
using System.Collections.Generic;

/// <summary>
/// アクション情報データベース仮マスター情報.
/// </summary>
[Serializable]
public class ActionInfoDBMstTemp
{
    // @brief アクション情報リスト.
    public List<ActionInfoData> ActionInfoList;
}
