internal class UtilInfoBar  {
  /// <summary>
  /// Identifies which UI change this entry applies to.
  /// </summary>
  public int    m_nID;      // UI 变化 ID
  /// <summary>
  /// Time until which the UI change is held.
  /// </summary>
  public float  m_fChangeTime;  // 将 UI 变量保持到此为止
  public int    m_nEtcIndex;    // ETCImage 号码
};
