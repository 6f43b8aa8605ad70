using System.Collections.Generic;


/// <summary>
/// ゲームパラメータ初期値クラス
/// </summary>
public class GameParamInitMstd
{
    public string m_strResourcesFolder;
    /// <summary>
    /// Initial value rows for parameters used across the whole game; this file never fills them in.
    /// </summary>
    public List<GameParamInitDB> m_lstGameParamInitDB;

    /// <summary>
    /// パラメータを初期化
    /// </summary>
    public void InitGameParam()
    {

    }
}
