/// <summary>
/// 強個体生成ポイントに送るパラメータ
/// </summary>
public struct StrongPointParameter
{
    /// <summary>強個体IDに対する抽選結果</summary>
    public int m_nArea;
    /// <summary>
    /// Int paired with the area lottery result; no range check here.
    /// </summary>
    public int m_nStrength;
    
    /// <summary>Nest情報</summary>
    public int m_nEnemyNestLife;
    /// <summary>
    /// Nest kind, grouped with nest life under nest information.
    /// </summary>
    public int m_nNestType;
}
