using UnityEngine;

/// <summary>
/// Holds the sprites and labels of one skill sell store entry, gathered from a button's children so
/// they can be shown or hidden together.
/// </summary>
public class UISkillSellStore
{
    public Transform m_cObject;

    /// <summary>
    /// Index 0 and 1 match the children Sprite_Skill_Icon_00 and Sprite_Skill_Icon_01 found in
    /// CreateObject.
    /// </summary>
    public UISprite[] m_cCAtrIcon = new UISprite[2];
    /// <summary>
    /// Index 0 holds the Label_Defense label and index 1 holds the Label_Attack label.
    /// </summary>
    public UILabel[] m_cAtrLabel = new UILabel[2];

    public UISprite m_cSkillItem;
    public UISprite m_cSushiIcon;
    public UISprite m_cCheck;
    public UISprite m_cCUnSelect;
    public UISprite m_cSelectIcon;
    public UISprite m_cMixIcon;
    public UISprite m_cIconBG;

    public Vector3 m_vPostion = GlobalParam.vZero;

    /// <summary>
    /// Looks up each child by exact name under objButton; a missing child leaves its field
    /// unchanged, which is null on a fresh instance. Call this before either Set method, because
    /// they use every field without null checks.
    /// </summary>
    public void CreateObject(Transform objButton)
    {
        m_cObject = objButton;
        // The button's own sprite serves as the background that SetSkillItemAllEnable toggles.
        m_cIconBG = objButton.gameObject.GetComponent<UISprite>();

        Transform objTransfrom = objButton.FindChild("Sprite_SkillIcon");
        if (objTransfrom != null)
        {
            m_cSkillItem = objTransfrom.GetComponent<UISprite>();
        }

        objTransfrom = objButton.FindChild("Sprite_SushiIcon");
        if (objTransfrom != null)
        {
            m_cSushiIcon = objTransfrom.GetComponent<UISprite>();
        }
        
        objTransfrom = objButton.FindChild("Sprite_CheckIcon");
        if (objTransfrom != null)
        {
            m_cCheck = objTransfrom.GetComponent<UISprite>();
        }

    
        objTransfrom = objButton.FindChild("Label_Defense");
        if (objTransfrom != null)
        {           
            m_cAtrLabel[0] = new UILabel();
            m_cAtrLabel[0] = objTransfrom.GetComponent<UILabel>();
        }

        objTransfrom = objButton.FindChild("Label_Attack");
        if (objTransfrom != null)
        {
            m_cAtrLabel[1] = new UILabel();
            m_cAtrLabel[1] = objTransfrom.GetComponent<UILabel>();
        }

        objTransfrom = objButton.FindChild("Sprite_UnSelect");
        if (objTransfrom != null)
        {
            m_cCUnSelect = objTransfrom.GetComponent<UISprite>();
        }


        objTransfrom = objButton.FindChild("Sprite_SelectIcon");
        if (objTransfrom != null)
        {
            m_cSelectIcon = objTransfrom.GetComponent<UISprite>();
        }


        objTransfrom = objButton.FindChild("Sprite_MixIcon");
        if (objTransfrom != null)
        {
            m_cMixIcon = objTransfrom.GetComponent<UISprite>();
        }

        for (int i = 0; i < 2; i++)
        {
            // The "00" format pads the index to two digits, so i = 1 gives "Sprite_Skill_Icon_01".
            string strChild = "Sprite_Skill_Icon_" + i.ToString("00");
            objTransfrom = objButton.FindChild(strChild);
            if (objTransfrom != null)
            {
                m_cCAtrIcon[i] = new UISprite();
                m_cCAtrIcon[i] = objTransfrom.GetComponent<UISprite>();
            }
        }
    }


    /// <summary>
    /// Toggles only the entry's content: the skill and sushi icons, both labels and both attribute
    /// icons. The check, unselect, select and mix markers and the background stay as they are.
    /// </summary>
    public void SetSkillItemEnable(bool bEnable)
    {
        m_cSkillItem.enabled = bEnable;
        m_cSushiIcon.enabled = bEnable;
        m_cAtrLabel[0].enabled = bEnable;
        m_cAtrLabel[1].enabled = bEnable;
        m_cCAtrIcon[0].enabled = bEnable;
        m_cCAtrIcon[1].enabled = bEnable;
    }

    /// <summary>
    /// Toggles everything SetSkillItemEnable does, plus the four marker sprites and the background,
    /// so passing false hides the whole entry.
    /// </summary>
    public void SetSkillItemAllEnable(bool bEnable)
    {
        m_cSkillItem.enabled = bEnable;
        m_cSushiIcon.enabled = bEnable;
        m_cAtrLabel[0].enabled = bEnable;
        m_cAtrLabel[1].enabled = bEnable;
        m_cCAtrIcon[0].enabled = bEnable;
        m_cCAtrIcon[1].enabled = bEnable;
        m_cCheck.enabled = bEnable;
        m_cCUnSelect.enabled = bEnable;
        m_cSelectIcon.enabled = bEnable;
        m_cMixIcon.enabled = bEnable;
        m_cIconBG.enabled = bEnable;
    }
}
