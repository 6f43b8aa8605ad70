/*
 * Queues shop alert animations and plays them one at a time, and separately plays a countdown
 * animation showing a number. AddAnimationData appends an entry whose priority is its enum value,
 * sorts the queue by priority and then by arrival, and clears the start flag of every entry except
 * the head. Update starts the head's animation once and removes the head when IsAnimation reports
 * it finished, so the next entry starts on a later frame.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIShopInfo : UIPartsBase {
    public class ShopInfoData
    {
        public int m_nIndex;
        public int m_nPriority;
        public bool m_bloop;
        public float m_fTime;
        public bool m_bStart;
        public bool m_bEnd;
        public string m_sAnimName = string.Empty;

    }


    [SerializeField] private Animation m_cAnimation;
    private List<ShopInfoData> m_lcInfoData = new List<ShopInfoData>();
    /// <summary>
    /// Increases by one on every add and is never reset; it gives each entry its arrival order for
    /// tie-breaking.
    /// </summary>
    private int m_nAddCount = 0;

    [SerializeField] private Animation m_cCountDownAnim;
    [SerializeField] private UILabel m_cCountDownLabel;


    public void Update()
    {
        if (m_lcInfoData.Count == 0)
        {
            return;
        }

        // The head's animation is started only once, on the first frame it is seen at the head.
        if (!m_lcInfoData[0].m_bStart)
        {
            m_lcInfoData[0].m_bStart = true;
            StartAnim(m_lcInfoData[0].m_sAnimName);
        }

        if (IsAnimation(m_lcInfoData[0].m_sAnimName))
        {
            m_lcInfoData.Remove(m_lcInfoData[0]);
        }
    }

    /// <summary>
    /// Indexed by the ESHOP_ANIM_TYPE value, so the enum's values must run 0 to 2 in this order.
    /// That same value is the priority, so caution entries outrank recovery entries, which outrank
    /// damage entries.
    /// </summary>
    private string[] m_sShopUIAnimName = { "UIActionInfo_ShopDamage_In", "UIActionInfo_ShopRecovery_In", "UIActionInfo_ShopCaution_In", };
    public void AddAnimationData(ESHOP_ANIM_TYPE eType)
    {
        ShopInfoData cData = new ShopInfoData();
        cData.m_bEnd = false;
        cData.m_bStart = false;
        cData.m_fTime = 0.0f;
        cData.m_nPriority = (int)eType;
        cData.m_nIndex = m_nAddCount++;
        cData.m_sAnimName = m_sShopUIAnimName[(int)eType];
        m_lcInfoData.Add(cData);

        ListSort();
        // After sorting, an entry that was playing may no longer be the head. Clearing its flag
        // makes it play again from the start when it returns to the head; the head keeps its own
        // flag, so an animation already running there is not restarted.
        for (int i = 1; i < m_lcInfoData.Count; i++)
        {
            m_lcInfoData[i].m_bStart = false;
        }
    }

    private void ListSort()
    {
        // The first comparison puts higher priority first; the second puts the earlier-added entry
        // first by m_nIndex.
        m_lcInfoData.Sort(new MultiKeyComp<ShopInfoData>(
            new Comparison<ShopInfoData>((a, b) => { return -(a.m_nPriority - b.m_nPriority); }),
           new Comparison<ShopInfoData>((a, b) => { return a.m_nIndex - b.m_nIndex; })
        ));
    }

    /// <summary>
    /// Returns true (finished) unless some state whose name contains sAnimName still has time left;
    /// a name that matches no state also returns true.
    /// </summary>
    private bool IsAnimation(string sAnimName)
    {
        foreach (AnimationState state in m_cAnimation)
        {
            if (state.name.Contains(sAnimName))
            {
                if (state.length > state.time)
                {
                    return false;
                }
            }
        }
        return true;
    }


    private void StartAnim(string sAnimaName)
    {
        foreach (AnimationState state in m_cAnimation)
        {
            if(state.name.Contains(sAnimaName))
            {
                // All animations are stopped before the matching one is played, so only one shop
                // alert is running at a time.
                m_cAnimation.Stop();
                m_cAnimation.Play( state.name );
                break;
            }
        }
    }

    /// <summary>
    /// Sets the number, restarts the countdown animation and plays the alert sound; if no state
    /// name matches, nothing at all changes, not even the label.
    /// </summary>
    public void SetCountDown( int nTime )
    {
        foreach (AnimationState state in m_cCountDownAnim)
        {
            if(state.name.Contains("UIActionInfo_CountDown_In"))
            {
                m_cCountDownLabel.text = nTime.ToString();
                m_cCountDownAnim.Stop();
                m_cCountDownAnim.Play( state.name );
                SoundManager.EasyPlaySE(SoundLabel.SE.ALERT02, null, false, 0.0f );
                break;
            }
        }

    }

}
