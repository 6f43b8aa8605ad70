/// <summary>
/// 武器の敵に対する補正用のパラメータ定数類
/// </summary>
public static class WeaponHitType
{
    /// <summary>ノックバック時</summary>
    public const int KnockBackType = 1;

    /// <summary>停止時のぞっこけ時間</summary>
    public const int StopType = 2;

    /// <summary>スロウ状態の時間（硬直補正）</summary>
    public const int SlowType = 3;
}
