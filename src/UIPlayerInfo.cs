/**
 * @file UIPlayerInfo.cs
 * @brief プレイヤー情報Info管理クラス
 */

using UnityEngine;
using System.Collections.Generic;

/**
 * @class プレイヤー情報Info管理クラス
 * @brief プレイヤー情報Info管理クラス
 */
public class UIPlayerInfo: MonoBehaviour
{
    /**
     * @class 情報データクラス
     * @brief 情報データクラス
     */
    public class PlayerInfoData
    {
        /// <summary>
        /// Insertion order, used to break ties between equal priorities.
        /// </summary>
        public int m_nIndex = 0;                        ///< 登録順インデックス
        public int m_nPriority = 0;                     ///< 優先順位
        /// <summary>
        /// Not read by this class.
        /// </summary>
        public bool m_bloop = false;                    ///< ループ再生

        public float m_fTime = 0.0f;                    ///< 表示経過時間
        public bool m_bStart = false;                   ///< 表示開始
        public bool m_bEnd = false;                     ///< 表示終了
        public string m_sAnimName = string.Empty;       ///< アニメ名
    }

    [SerializeField]
    private Animation m_cAnimation;                     ///< アニメさん

    /// <summary>
    /// Queue of pending animations; the head item is the one playing.
    /// </summary>
    private List<PlayerInfoData> m_lcInfoData = new List<PlayerInfoData>(); ///> 種類データ
    private int m_nAddCount = 0;                        ///< 登録通番

    private string [] m_sPlayerUIAnimName = new string[]    ///< プレイヤー情報アニメ名
    {
        "UIActionInfo_PlayerDamage_In",                     ///< プレイヤー情報ダメージ
        "UIActionInfo_PlayerRecovery_In",                   ///< プレイヤー情報回復
        "UIActionInfo_PlayerCaution_In",                    ///< プレイヤー情報注意
    };

    /**
     * @brief 更新
     */
	public void Update()
    {
        if (m_lcInfoData.Count > 0)
        {
            // The head's animation starts once, on the first frame it is at the front.
            if (m_lcInfoData[0].m_bStart == false)
            {
                m_lcInfoData[0].m_bStart = true;
                StartAnim(m_lcInfoData[0].m_sAnimName);
            }
            // アニメ終了
            if (IsAnimation(m_lcInfoData[0].m_sAnimName))
            {
                // Finished means no matching animation state has a time below its length.
                m_lcInfoData.Remove(m_lcInfoData[0]);
            }
        }
    }

    /**
     * @brief アニメーションデータを追加
     * @brief eType     アニメーションタイプ
     */
    public void AddAnimationData(EPLAYERINFO_ANIM_TYPE eType)
    {
        PlayerInfoData cData = new PlayerInfoData();
        cData.m_bEnd = false;
        cData.m_bStart = false;

        cData.m_fTime = 0.0f;
        cData.m_nPriority = (int)eType;
        cData.m_nIndex = m_nAddCount++;
        // The enum value indexes m_sPlayerUIAnimName, so it must be 0 to 2 and in the same order.
        cData.m_sAnimName = m_sPlayerUIAnimName[(int)eType];

        m_lcInfoData.Add(cData);

        // Re-sorting can put a higher-priority entry ahead of one already started, which then
        // restarts from its beginning once it is back at the head.
        ListSort();
        for (int i = 1; i < m_lcInfoData.Count; i++)
        {
            m_lcInfoData[i].m_bStart = false;
        }
    }

    /**
     * @brief リストソート
     */
    private void ListSort()
    {
        m_lcInfoData.Sort(new MultiKeyComp<PlayerInfoData>
            (
                (PlayerInfoData a, PlayerInfoData b) => 
                {
                    // Higher priority first; ties fall through to the earlier index.
                    return -(a.m_nPriority - b.m_nPriority);
                },
                (PlayerInfoData a, PlayerInfoData b) => 
                {
                    return (a.m_nIndex - b.m_nIndex);
                }
            ));
    }

    /**
     * @brief アニメーションチェック
     * @brief sAnimaName アニメーション名
     * @return true : アニメーション完了 false : まだアニメーション再生中
     */
    private bool IsAnimation(string sAnimName)
    {
        foreach (AnimationState item in m_cAnimation)
        {
            // Name matching is by substring, so any state whose name contains this one also
            // counts.
            if (item.name.Contains(sAnimName))
            {
                if (item.length > item.time)
                {
                    return false;
                }
            }
        }

        return true;
    }

    /**
     * @brief アニメーションを開始させる
     * brief sAnimaName アニメーション名
     */
    private void StartAnim(string sAnimaName)
    {
        foreach (AnimationState item in m_cAnimation)
        {
            if (item.name.Contains(sAnimaName))
            {
                // The animation is stopped so the new clip restarts from the beginning.
                m_cAnimation.animation.Stop();
                m_cAnimation.animation.Play(item.name);
                break;
            }
        }
    }
}
