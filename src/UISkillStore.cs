/*
 * Wraps one skill item slot. CreateObject finds the slot's sprites and labels by child name under
 * a transform, leaving any absent one null, and two methods toggle their visibility. CreateObject
 * must run before either toggle, since both dereference the fields without checks.
 * SetSkillItemEnable covers the item, sushi icon, frame and the two attribute label-and-icon
 * pairs. SetSkiilItemAllEnable adds the mix, select, check and unselect sprites.
 */
using UnityEngine;

/// <summary>
/// Has no constructor, so every sprite field stays null until CreateObject runs.
/// </summary>
public class UISkillStore
{
    public Transform m_cTrans;
    public UISprite m_cSkillItem;
    public UISprite m_cSushiIcon;
    public UISprite m_cSkillItemBG;
    public UISprite m_cCheck;
    public UISprite m_cCUnSelect;
    public UISprite m_cMixIcon;
    public UISprite m_cCSelectIcon;
    public UISprite m_cCNewEquip;
    /// <summary>
    /// Index 0 comes from Label_Defense and index 1 from Label_Attack, paired by index with
    /// m_cCAtrIcon from Sprite_Skill_Icon_00 and _01.
    /// </summary>
    public UILabel[] m_cAtrLabel = new UILabel[2];
    public UISprite[] m_cCAtrIcon = new UISprite[2];

    //--------------------------------------
    // 初期化
    //--------------------------------------
    public void CreateObject(Transform objButton)
    {
        // Calling this again with another transform replaces the fields it finds, but keeps the
        // earlier ones wherever the new slot lacks that child.
        m_cTrans = objButton;
        //--------------------------------------
        // SkillIconを取得.
        //--------------------------------------
        Transform childTransform = objButton.FindChild("Sprite_SkillIcon");
        if (childTransform != null)
        {
            m_cSkillItem = childTransform.GetComponent<UISprite>();
        }
        childTransform = objButton.FindChild("Sprite_SushiIcon");
        if (childTransform != null)
        {
            m_cSushiIcon = childTransform.GetComponent<UISprite>();
        }
        childTransform = objButton.FindChild("Sprite_PG");
        if (childTransform != null)
        {
            m_cSkillItemBG = childTransform.GetComponent<UISprite>();
        }
        childTransform = objButton.FindChild("Label_Defense");
        if (childTransform != null)
        {
            m_cAtrLabel[0] = new UILabel();
            m_cAtrLabel[0] = childTransform.GetComponent<UILabel>();
        }
        childTransform = objButton.FindChild("Label_Attack");
        if (childTransform != null)
        {
            m_cAtrLabel[1] = new UILabel();
            m_cAtrLabel[1] = childTransform.GetComponent<UILabel>();
        }
        childTransform = objButton.FindChild("Sprite_CheckIcon");
        if (childTransform != null)
        {
            m_cCheck = childTransform.GetComponent<UISprite>();
        }
        childTransform = objButton.FindChild("Sprite_UnSelect");
        if (childTransform != null)
        {
            m_cCUnSelect = childTransform.GetComponent<UISprite>();
        }
        childTransform = objButton.FindChild("Sprite_SelectIcon");
        if (childTransform != null)
        {
            m_cCSelectIcon = childTransform.GetComponent<UISprite>();
        }
        childTransform = objButton.FindChild("Sprite_NewEquip");
        if (childTransform != null)
        {
            m_cCNewEquip = childTransform.GetComponent<UISprite>();
        }
        childTransform = objButton.FindChild("Sprite_MixIcon");
        if (childTransform != null)
        {
            m_cMixIcon = childTransform.GetComponent<UISprite>();
        }
        //------------------------------------------
        // パラメータアイコンのロード.
        //------------------------------------------
        for (int i = 0; i < 2; ++i)
        {
            string sParam = "Sprite_Skill_Icon_" + i.ToString("00");
            childTransform = objButton.FindChild(sParam);
            if (childTransform != null)
            {
                m_cCAtrIcon[i] = new UISprite();
                m_cCAtrIcon[i] = childTransform.GetComponent<UISprite>();
            }
        }
    }

    /// <summary>
    /// Leaves the mix, select, check, unselect and new-equip sprites untouched, so they keep their
    /// current state.
    /// </summary>
    public void SetSkillItemEnable( bool bEnable )
    {
        m_cSkillItem.enabled = bEnable;
        m_cSushiIcon.enabled = bEnable;
        m_cSkillItemBG.enabled = bEnable;
        m_cAtrLabel[0].enabled = bEnable;
        m_cAtrLabel[1].enabled = bEnable;
        m_cCAtrIcon[0].enabled = bEnable;
        m_cCAtrIcon[1].enabled = bEnable;
    }

    /// <summary>
    /// m_cCNewEquip is the only sprite found by CreateObject that neither this method nor
    /// SetSkillItemEnable changes.
    /// </summary>
    public void SetSkiilItemAllEnable(bool bEnable)
    {
        m_cSkillItem.enabled = bEnable;
        m_cSushiIcon.enabled = bEnable;
        m_cSkillItemBG.enabled = bEnable;
        m_cAtrLabel[0].enabled = bEnable;
        m_cAtrLabel[1].enabled = bEnable;
        m_cCAtrIcon[0].enabled = bEnable;
        m_cCAtrIcon[1].enabled = bEnable;
        m_cMixIcon.enabled = bEnable;
        m_cCSelectIcon.enabled = bEnable;
        m_cCheck.enabled = bEnable;
        m_cCUnSelect.enabled = bEnable;
    }
}
