/*
 * After Init, each frame asks CharaManager for the enemies nearest the player and shows a marker
 * over each one flagged as a quest target. The remaining units are hidden. Units are filled from
 * index 0, so the shown units always form a prefix of m_TargetUnits.
 */
using UnityEngine;

public class UIQuestTarget : MonoBehaviour
{
    // 取る対象の数
    [SerializeField]
    private UIQuestTargetUnit[] m_TargetUnits;

    private bool m_IsInit;    //!< 初期化が完了したか
    /// <summary>
    /// 初期化
    /// </summary>
    public void Init()
    {
        m_IsInit = true;
    }

    /// <summary>
    /// 更新
    /// </summary>
    private void Update()
    {
        if (m_IsInit == false) return;

        GameObject player = CharaManager.GetPlayerGameObj();
        if (player == null) return;

        CharaEnemy[] nearEnemys = new CharaEnemy[m_TargetUnits.Length];
        // The buffer has one slot per unit, and entries left null are skipped below.
        CharaManager.GetNearEnemyChara(ref nearEnemys, player.transform.position, nearEnemys.Length - 1);
        int showCount = 0;
        for (int i = 0; i < nearEnemys.Length; ++i )
        {
            if (showCount >= m_TargetUnits.Length)
            {
                break;
            }

            if (nearEnemys[i] != null)
            {
                if (nearEnemys[i].GetQuestTarget())
                {
                    m_TargetUnits[showCount].Show(nearEnemys[i]);
                    ++showCount;
                }
            }
        }
        // Every unit past the last one shown is hidden, so no marker from an earlier frame stays
        // up.
        for (int i = showCount; i < m_TargetUnits.Length; ++i)
        {
            m_TargetUnits[i].Hide();
        }
    }
}
