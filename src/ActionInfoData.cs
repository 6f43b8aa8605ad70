using UnityEngine;

/// <summary>
/// アクション情報のデータ
/// </summary>
[System.Serializable]
public class ActionInfoData
{
    /// <summary>
    /// ID
    /// </summary>
    public int ID;

    /// <summary>
    /// どのゲームテキストか?
    /// </summary>
    public int GameTextID;

    /// <summary>
    /// 優先度
    /// </summary>
    public int Priority = 0;

    /// <summary>
    /// 表示色のカラーID
    /// </summary>
    public int ColorID;

    /// <summary>
    /// マスコットタイプ
    /// </summary>
    public string MascotType;
    /// <summary>
    /// 表示タイプ
    /// </summary>
    public int ViewType = 0;
}
