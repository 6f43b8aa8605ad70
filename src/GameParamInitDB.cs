/// <summary>
/// ゲーム全体で利用するデータの初期化データベースクラス
/// </summary>
public class GameParamInitDB
{
    /// <summary>
    /// A plain record of four public integer fields with no logic of its own.
    /// </summary>
    public int ID;
    public int DtId;
    public int Val;
    public int Num;
}
