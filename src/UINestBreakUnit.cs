/*
 * Plays the pop-up animation and moves this object to the given world position.
 */
using UnityEngine;

public class UINestBreakUnit : MonoBehaviour {

    //! 表示時にポップするアニメーション
    [SerializeField]
    private Animation m_cShowAnimation;
    //! キャラのオフセット
    private const float OFFSET_Y = 3.0f;

    //! 再生するアニメーション名
    private string m_sAnimName = "UINestBreak_Open";
	
    /// <summary>
    /// 表示
    /// </summary>
    /// <param name="cPos">Position.</param>
    public void Show(Vector3 cPos)
    {
        // Stopping first makes a unit that is reused mid-animation restart the clip from the
        // beginning.
        m_cShowAnimation.Stop();
        m_cShowAnimation.Play(m_sAnimName);
        // 現在位置
        Vector3 cArea = cPos;
        this.transform.position = cArea;
    }
}
