/// <summary>
/// WaveシステムにてWaveを管理する構造体
/// </summary>
public struct SpawnEnemyInfo
{
    /// <summary>敵ID</summary>
    public int m_nEnemyID;

    /// <summary>敵数</summary>
    public int m_nNum;

    /// <summary>行動ターゲット</summary>
    public int m_nTarget;
};
