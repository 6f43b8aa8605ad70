/*
 * Holds the widgets of one skill item button, looked up by child name once in the constructor. A
 * child that isn't found leaves its field null, so callers must allow for missing widgets.
 */
using UnityEngine;

public class UISkillItemData
{
    public UISprite m_cSkillItem;   // 左側スキルアイコン
    public UISprite m_cSushiIcon;   // 右側服アイコン

    // スキル情報.
    public UILabel[] m_cAtrLabel = new UILabel[2];
    /// <summary>
    /// Both arrays have two slots: index 0 takes Label_Defense and Sprite_Param00, and index 1
    /// takes Label_Attack and Sprite_Param01.
    /// </summary>
    public UISprite[] m_cCAtrIcon = new UISprite[2];

    public UISkillItemData(Transform objButton)
    {
        // Each lookup is independent, so one missing child doesn't affect the others.
        Transform cTrans = objButton.FindChild("Sprite_SkillIcon");
        if (cTrans != null)
        {
            m_cSkillItem = cTrans.GetComponent<UISprite>();
        }

        Transform cTrans01 = objButton.FindChild("Sprite_SushiIcon");
        if (cTrans01 != null)
        {
            m_cSushiIcon = cTrans01.GetComponent<UISprite>();
        }

        Transform cTrans02 = objButton.FindChild("Label_Defense");
        if (cTrans02 != null)
        {
            m_cAtrLabel[0] = cTrans02.GetComponent<UILabel>();
        }

        Transform cTrans03 = objButton.FindChild("Label_Attack");
        if (cTrans03 != null)
        {
            m_cAtrLabel[1] = cTrans03.GetComponent<UILabel>();
        }

        Transform cTrans04 = objButton.FindChild("Sprite_Param00");
        if (cTrans04 != null)
        {
            m_cCAtrIcon[0] = cTrans04.GetComponent<UISprite>();
        }

        Transform cTrans05 = objButton.FindChild("Sprite_Param01");
        if (cTrans05 != null)
        {
            m_cCAtrIcon[1] = cTrans05.GetComponent<UISprite>();
        }
    }
}
