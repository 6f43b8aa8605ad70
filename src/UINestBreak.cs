/*
 * Hands out pooled UINestBreakUnit popups in round-robin order, so once all units have been used,
 * each Show reuses the oldest.
 */
using UnityEngine;

public class UINestBreak : MonoBehaviour {

    //! UIオブジェクト
    [SerializeField]
    private UINestBreakUnit[] m_cNestBreak;

    //! 表示中のインデックス
    private int m_nIndex = 0;

    /// <summary>
    /// UINestBreakを表示
    /// </summary>
    public void Show(Vector3 vPos)
    {
        // 表示オブジェクトを取得して、表示させる
        UINestBreakUnit obj = m_cNestBreak[m_nIndex];
        // The index wraps with modulo. With three units, calls use slots 0, 1, 2, 0, and so on.
        ++m_nIndex;
        m_nIndex %= m_cNestBreak.Length;
        obj.Show(vPos);
    }
}
