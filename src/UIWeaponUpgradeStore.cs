/*
 * Wraps one slot of a weapon-ball grid. The constructor looks up each widget by child name under
 * the slot transform and leaves a field null when that child is absent. SetSkillItemEnable then
 * shows or hides the main widgets together.
 */
using UnityEngine;

public class UIWeaponUpgradeStore
{
    /// <summary>
    /// The constructor does not set m_cObject.
    /// </summary>
    public GameObject m_cObject;
    public UISprite m_cSkillItem;
    public UILabel m_cParameter00;
    public UILabel m_cParameter01;
    public UILabel m_cParameter03;
    public UILabel m_cMixCount;
    public UILabel m_cMixMaxCount;
    public UISprite m_cCheck;
    public UISprite m_cCUnSelect;
    public UISprite m_cSelectIcon;
    public UISprite m_cFixSelectIcon;
    public UISprite m_cMixIcon;

    /// <summary>
    /// Label_IconParameter02 feeds m_cMixCount, Label_IconParameter04 feeds m_cMixMaxCount and
    /// Label_IconParameter03 feeds m_cParameter03. Unlike UIWeaponSellStore, it also binds
    /// Sprite_CheckIcon and Sprite_FixCursol.
    /// </summary>
    public UIWeaponUpgradeStore(Transform objButton)
    {
        Transform tranSlot = objButton.FindChild("Sprite_Weapon");
        if (tranSlot != null)
        {
            m_cSkillItem = tranSlot.GetComponent<UISprite>();
        }
        Transform tranEffect0 = objButton.FindChild("Label_IconParameter00");
        if (tranEffect0 != null)
        {
            m_cParameter00 = tranEffect0.GetComponent<UILabel>();
        }
        Transform tranEffect1 = objButton.FindChild("Label_IconParameter01");
        if (tranEffect1 != null)
        {
            m_cParameter01 = tranEffect1.GetComponent<UILabel>();
        }
        Transform tranEffect2 = objButton.FindChild("Label_IconParameter02");
        if (tranEffect2 != null)
        {
            m_cMixCount = tranEffect2.GetComponent<UILabel>();
        }
        Transform tranEffect3 = objButton.FindChild("Label_IconParameter04");
        if (tranEffect3 != null)
        {
            m_cMixMaxCount = tranEffect3.GetComponent<UILabel>();
        }
        Transform tranEffect4 = objButton.FindChild("Label_IconParameter03");
        if (tranEffect4 != null)
        {
            m_cParameter03 = tranEffect4.GetComponent<UILabel>();
        }
        Transform tranCheck = objButton.FindChild("Sprite_CheckIcon");
        if (tranCheck != null)
        {
            m_cCheck = tranCheck.GetComponent<UISprite>();
        }
        Transform tranUnSelect = objButton.FindChild("Sprite_UnSelect");
        if (tranUnSelect != null)
        {
            m_cCUnSelect = tranUnSelect.GetComponent<UISprite>();
        }
        Transform tranCurSol = objButton.FindChild("Cursol");
        if (tranCurSol != null)
        {
            m_cSelectIcon = tranCurSol.GetComponent<UISprite>();
        }
        Transform tranFixCurSol = objButton.FindChild("Sprite_FixCursol");
        if (tranFixCurSol != null)
        {
            m_cFixSelectIcon = tranFixCurSol.GetComponent<UISprite>();
        }

        Transform tranMixIcon = objButton.FindChild("Sprite_MixIcon");
        if (tranMixIcon != null)
        {
            m_cMixIcon = tranMixIcon.GetComponent<UISprite>();
        }
    }
    /// <summary>
    /// スキル枠表示、非表示
    /// </summary>
    public void SetSkillItemEnable(bool bEnable)
    {
        this.m_cSkillItem.enabled = bEnable;
        this.m_cParameter00.enabled = bEnable;
        // m_cParameter01 is turned off whatever bEnable is, so this method never shows it. The
        // check, cursors, overlay and mix icon are left as they are.
        this.m_cParameter01.enabled = false;
        this.m_cParameter03.enabled = bEnable;
        this.m_cMixCount.enabled = bEnable;
        this.m_cMixMaxCount.enabled = bEnable;

    }

}
