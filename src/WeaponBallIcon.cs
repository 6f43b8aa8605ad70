/**
 ボールのアイコンの画像IDを取得する
 0 炎 1 水 2 氷 3 雷 4 土 10 属性なし 
 */
public static class WeaponBallIcon
{
    /// <summary>
    /// The element icons occupy 0 to 4, and 5 to 9 are unused. ATTACK is 10, which matches the
    /// no-attribute entry in the header above.
    /// </summary>
    public const int FIRE = 0;
    public const int WATER = 1;
    public const int ICE = 2;
    public const int THUNDER = 3;
    public const int GROUND = 4;
    public const int ATTACK = 10;
    /// <summary>
    /// WEIGHT is 11, which the header list above does not include.
    /// </summary>
    public const int WEIGHT = 11;
}
