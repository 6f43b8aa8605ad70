/// <summary>
/// Holds integer result codes: SUCCESS is 1000, and every error code is 9000 or above, with the
/// specific errors numbered 9001 through 9009 after the general NORMAL_ERROR.
/// </summary>
public static class ClientResultDefine
{
	public const int SUCCESS = 1000;
    public const int NORMAL_ERROR = 9000;    // 通常エラー

    public const int NO_GAMEMONEY = 9001;    // ゲームマネー不足
    public const int NO_POINT     = 9002;    // オトクルポイント不足
    public const int BOX_OVERFLOW = 9003;    //  お宝装備所持数オーバー
    public const int NO_RANK = 9004;    //  ランク足りない
    public const int RANK_OVERFLOW = 9005;    //  ランクオーバー
    public const int BOX_LOST = 9006;    //  装備存在しない
    public const int ALL_CHARA_LEVEL_MAX = 9007;    //  自キャラがレベルMAX
    public const int MIX_OVERFLOW = 9008;    //  合成上限
    public const int MIX_NO_TYPE = 9009;    //  合成できるリソースがなかった
}
