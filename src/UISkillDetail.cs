/*
 * Builds a character's skill board screen. For each board table in the character's skill set it
 * reuses or clones a Panel_Select row and fills the row's rank, board sprite, ability text and two
 * condition texts with progress numbers, open marks and colours. A second pass then fills the
 * row's five item slots. UISkillListButton wraps one row and builds a UISkillDetileItem for each
 * slot from named child objects. UISkillDetail keeps the rows in m_lSkillList and rebuilds them on
 * every UIStart, so SetCharaData must run first. Row clicks send the table index to the equip
 * screen, and Misc buttons pass the character to the sell or upgrade screens before switching to
 * them.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the sprites and labels of one item slot inside a row, each found by child name under the
/// slot transform. A child that is absent leaves its field null.
/// </summary>
public class UISkillDetileItem
{
    public Transform m_cTrans;
    public UISprite m_cSkillItem;
    public UISprite m_cSkillItemBG;
    public UISprite m_cSushiIcon;
    public UISprite m_cMixIcon;
    /// <summary>
    /// Index 0 comes from the Label_Defense child and index 1 from Label_Attack. SetSkillItemParam
    /// writes whichever attribute GetAttrType puts at that index, so the child names do not fix
    /// what is shown.
    /// </summary>
    public UILabel[] m_cAtrLabel = new UILabel[2];
    /// <summary>
    /// Taken from Sprite_Skill_Icon_00 and Sprite_Skill_Icon_01 and paired by index with
    /// m_cAtrLabel.
    /// </summary>
    public UISprite[] m_cCAtrIcon = new UISprite[2];

    //--------------------------------------
    // 初期化
    //--------------------------------------
    public UISkillDetileItem(Transform objButton)
    {
        m_cTrans = objButton;
        //--------------------------------------
        // SkillIconを取得.
        //--------------------------------------
        Transform childTransform = objButton.FindChild("Sprite_SkillIcon");
        if (childTransform != null)
        {
            m_cSkillItem = childTransform.GetComponent<UISprite>();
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
        childTransform = objButton.FindChild("Sprite_SushiIcon");
        if (childTransform != null)
        {
            m_cSushiIcon = childTransform.GetComponent<UISprite>();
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
            // The "00" format pads the index, giving Sprite_Skill_Icon_00 and
            // Sprite_Skill_Icon_01.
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
    /// Shows or hides all eight parts of the slot at once. No field is null-checked, so every one
    /// of those children must have been found in the constructor, or this throws.
    /// </summary>
    public void SetSkillItemEnable(bool bEnable)
    {
        m_cSkillItem.enabled = bEnable;
        m_cSushiIcon.enabled = bEnable;
        m_cSkillItemBG.enabled = bEnable;
        m_cAtrLabel[0].enabled = bEnable;
        m_cAtrLabel[1].enabled = bEnable;
        m_cCAtrIcon[0].enabled = bEnable;
        m_cCAtrIcon[1].enabled = bEnable;
        m_cMixIcon.enabled = bEnable;
    }
}

/// <summary>
/// Wraps one Panel_Select row: ability name, rank, two condition texts with check icons, three
/// param1/param2 label pairs, the board sprite, three open marks and m_cnSkillCount item slots.
/// Unlike UISkillDetileItem, most lookups here are not null-checked, so a missing child throws in
/// the constructor.
/// </summary>
public class UISkillListButton
{
    /// <summary>
    /// Number of item slots per row. The constructor builds SkillItem00 to SkillItem04, and
    /// UISkillDetail loops j from 0 to 4 to match.
    /// </summary>
    public const int m_cnSkillCount = 5;
    public Transform m_cObject;
    public UILabel m_cAbilityName;
    public UILabel m_cLank;
    public List<UISkillDetileItem> m_cIconList = new List<UISkillDetileItem>(5);
    public UISprite[] m_cCheckIcon = new UISprite[2];
    public UILabel[] m_cOpenText = new UILabel[2];
    /// <summary>
    /// Entries 0 to 2 hold the param2 labels for the base ability and the two conditions.
    /// m_cOpenMolText holds the matching param1 labels.
    /// </summary>
    public UILabel[] m_cOpenDenoText = new UILabel[3];
    public UILabel[] m_cOpenMolText = new UILabel[3];
    public UISprite m_cBoardSpr = new UISprite();
    /// <summary>
    /// Open marks for the base ability (0) and the two conditions (1 and 2). InitList enables each
    /// one from the matching IsSkillOpen result.
    /// </summary>
    public UISprite[] m_cSkillOpenSpr = new UISprite[3];

    public UISkillListButton(Transform objButton)
    {
        m_cObject = objButton;
        m_cAbilityName = objButton.FindChild("Label_Ability").GetComponent<UILabel>();
        m_cLank = objButton.FindChild("Label_Lank").GetComponent<UILabel>();
        m_cOpenText[0] = objButton.FindChild("Label_Skill01").GetComponent<UILabel>();
        m_cOpenText[1] = objButton.FindChild("Label_Skill02").GetComponent<UILabel>();
        m_cCheckIcon[0] = objButton.FindChild("Sprite_CheckIcon01").GetComponent<UISprite>();
        m_cCheckIcon[1] = objButton.FindChild("Sprite_CheckIcon02").GetComponent<UISprite>();
        m_cOpenDenoText[0] = objButton.FindChild("Label_Skill0_param2").GetComponent<UILabel>();
        m_cOpenDenoText[1] = objButton.FindChild("Label_Skill1_param2").GetComponent<UILabel>();
        m_cOpenDenoText[2] = objButton.FindChild("Label_Skill2_param2").GetComponent<UILabel>();
        m_cOpenMolText[0] = objButton.FindChild("Label_Skill0_param1").GetComponent<UILabel>();
        m_cOpenMolText[1] = objButton.FindChild("Label_Skill1_param1").GetComponent<UILabel>();
        m_cOpenMolText[2] = objButton.FindChild("Label_Skill2_param1").GetComponent<UILabel>();
       //金板.
        m_cBoardSpr = objButton.FindChild("Sprite_Borad").GetComponent<UISprite>();

        //スキル開放アイコン.
        for (int i = 0; i < 3; ++i)
        {
            // Plain concatenation gives Sprite_CheckIcon0, 1 and 2, not the zero-padded names used
            // for m_cCheckIcon. An absent child leaves its entry null, but a present child without
            // Sprite_CheckIconAdd throws.
            string sParam = "Sprite_CheckIcon" + i;
            Transform cTransform = objButton.FindChild(sParam);
            if (cTransform != null)
            {
                Transform childIcon = cTransform.FindChild("Sprite_CheckIconAdd");
                m_cSkillOpenSpr[i] = childIcon.GetComponent<UISprite>();
            }
        }
        string objectName = "SkillList";
        Transform objskillList = objButton.FindChild(objectName);
        // Slots are added in order, so m_cIconList[j] matches child SkillItem0j and the j passed
        // to GetSkillItem.
        for (int i = 0; i < m_cnSkillCount; ++i)
        {
            string sParam = "SkillItem" + i.ToString("00");
            Transform childLabels = objskillList.transform.FindChild(sParam);
            m_cIconList.Add(new UISkillDetileItem(childLabels));
        }
    }
}

//===============================================================
public class UISkillDetail : UIPartsBase
{
    /// <summary>
    /// Template row that is cloned when a character has more tables than there are existing rows.
    /// Each clone takes its parent and x position.
    /// </summary>
    [SerializeField]
    private GameObject             m_cBaseObject;
    /// <summary>
    /// Container searched by name for Panel_Select rows when hiding or reusing them.
    /// </summary>
    [SerializeField]
    private GameObject             m_cListObject;
    private CharaEntity            m_cCharaData;
    /// <summary>
    /// Vertical step between rows: row i is placed at the template's y plus this value times i.
    /// With -250, row 2 sits 500 units below the template.
    /// </summary>
    [SerializeField]
    private int m_cnOFFSET_POS_Y = -250;

    //==============================================
    // 本番用.
    //==============================================
    private List<UISkillListButton> m_lSkillList = new List<UISkillListButton>();
    /// <summary>
    /// Count of Panel_Select rows that exist. It starts at 1, so row 0 is always looked up as an
    /// existing Panel_Select00. It grows by one with each clone, and because no row is destroyed
    /// here, later calls reuse all of them.
    /// </summary>
    private int m_nObjectCount = 1;
    /// <summary>
    /// Text colour for open entries. InitList picks this or m_cDeActiveColor from each IsSkillOpen
    /// result.
    /// </summary>
    [SerializeField]
    private Color m_cActiveColor = new Color(255, 255, 255, 255);
    [SerializeField]
    private Color m_cDeActiveColor = new Color(255, 255, 255, 255);

    /// <summary>
    /// Registers with UISceneManager as eUISKILLDETAIL and starts Closed, so the first UIStart
    /// moves the screen to Open.
    /// </summary>
    private void Start()
    {
        UISceneManager.AddUI(this, EUI_TYPE.eUISKILLDETAIL);
        m_eState = STATE.Close;
    }

    /// <summary>
    /// Sets the title, opens the screen unless it is already open, and rebuilds the rows from
    /// m_cCharaData, which must already be set.
    /// </summary>
    public override void UIStart()
    {
        UISceneManager.UITitleChange(EGAMETEXT.STATUS_SKILLDETAIL);
        if (GetState() != STATE.Open)
        {
            ChangeState(STATE.Open);
        }

        InitList();

        OccurEventUtility.CheckStartEventSkillTop();
    }

    /// <summary>
    /// Rebuilds the rows in three passes: hide every known row, then show or clone one row per
    /// table and fill its texts, then fill each row's five slots. Example: with m_nObjectCount at 1
    /// and three tables, row 0 is reused, rows 1 and 2 are cloned and the count ends at 3. A later
    /// character with two tables reuses rows 0 and 1, and row 2 stays hidden.
    /// </summary>
    private void InitList()
    {
        int nSkillNum = m_cCharaData.m_cSkillSet.GetSkillBordTableMax();
        //--------------------------------------
        // リストオブジェクトのクリア.
        //--------------------------------------
        for (int i = 0; i < m_nObjectCount; ++i)
        {
            string parts = "Panel_Select" + i.ToString("00");
            Transform childObj = m_cListObject.transform.FindChild(parts);
            if (childObj != null)
            {
                childObj.gameObject.SetActive(false);
            }
        }
        // New UISkillListButton wrappers are built on every call, so m_lSkillList index i always
        // matches table i.
        m_lSkillList.Clear();

        for (int i = 0; i < nSkillNum; ++i)
        {
            UISkillListButton cButton = null;

            //--------------------------------------
            // オブジェクトの作成.
            //--------------------------------------
            if (i >= m_nObjectCount)
            {
                //--------------------------------------
                // 根本ObjectをCloneして名前変更.
                //--------------------------------------
                GameObject cLoadObject = Instantiate(m_cBaseObject) as GameObject;
                // The clone is parented to the template's parent before localScale and
                // localPosition are set, so both are relative to the same container as the
                // template.
                cLoadObject.transform.parent = m_cBaseObject.transform.parent;
                cLoadObject.transform.localScale = GlobalParam.vOne;
                cLoadObject.transform.localPosition = new Vector3(m_cBaseObject.transform.localPosition.x,
                                                                  m_cBaseObject.transform.localPosition.y + ((float)m_cnOFFSET_POS_Y * i),
                                                                  0.0f);
                // This name matches what the hide loop and the reuse branch search for, so the
                // clone is found on later calls.
                cLoadObject.name = "Panel_Select" + i.ToString("00");
                cLoadObject.SetActive(true);
                cButton = new UISkillListButton(cLoadObject.transform);
                m_nObjectCount++;
            }
            //--------------------------------------
            // オブジェクト使い回し.
            //--------------------------------------
            else
            {
                string parts = "Panel_Select" + i.ToString("00");
                Transform childObj = m_cListObject.transform.FindChild(parts);
                // Reactivates the row that the first loop hid.
                childObj.gameObject.SetActive(true);
                cButton = new UISkillListButton(childObj.transform);
            }
            GameText gameTextInstance = GameText.GetInstance();
            if (gameTextInstance != null)
            {
                // The rank text is set only when GameText exists. Otherwise the label keeps the
                // text from an earlier use of the row.
                cButton.m_cLank.text = gameTextInstance.GetText(EGAMETEXT.STATUS_SKILLLANK) + m_cCharaData.m_cSkillSet.GetSkillBordRank(i).ToString();
            }
            
            //--------------------------------------
            // スキル名設定.
            //--------------------------------------
            bool bOpenSkill = m_cCharaData.m_cSkillSet.IsSkillOpen(i, 0);
            bool bOpen01 = m_cCharaData.m_cSkillSet.IsSkillOpen(i, 1);
            bool bOpen02 = m_cCharaData.m_cSkillSet.IsSkillOpen(i, 2);
            // Counts the non-null items among table i's five slots, read from m_cSkillSet. That
            // count becomes the base ability's param1 value against a fixed 5: three filled slots
            // give 3 and 5.
            int nNum = 0;
            for (int j = 0; j < 5; ++j)
            {
                SkillItemEntity cItemData = m_cCharaData.m_cSkillSet.GetSkillItem(i, j);
                if (cItemData != null)
                {
                    nNum++;
                }
            }
            // The board sprite name comes from the table rank padded to two digits, so rank 3
            // gives ui_status_sushigeta_03.
            cButton.m_cBoardSpr.spriteName = "ui_status_sushigeta_" + m_cCharaData.m_cSkillSet.GetSkillBordRank(i).ToString("00");
            //--------------------------------------
            // スキル名.
            //--------------------------------------
            cButton.m_cAbilityName.text = m_cCharaData.m_cUISkillSet.GetSkillOpenText(i, 0) + " ⇒ " + m_cCharaData.m_cSkillSet.GetSkillGrowText(i,0);
            // Base ability progress: the param2 label always reads 5, and param1 reads the
            // filled-slot count.
            cButton.m_cOpenDenoText[0].text = "5";
            cButton.m_cOpenMolText[0].text = nNum.ToString();
            cButton.m_cSkillOpenSpr[0].enabled = bOpenSkill;

            //--------------------------------------
            // スキル条件01.
            //--------------------------------------
            int[] nRet = m_cCharaData.m_cUISkillSet.GetSkillOpenRate(i, 1);
            // GetSkillOpenRate must return at least two values: index 0 goes to the param1 label
            // and index 1 to param2. The m_cUISkillSet text is used only to choose the condition
            // icon; the shown text comes from m_cSkillSet.
            string sTypeID = m_cCharaData.m_cUISkillSet.GetSkillOpenText(i, 1);
            cButton.m_cOpenText[0].text = m_cCharaData.m_cSkillSet.GetSkillOpenText(i, 1) + " ⇒ " + m_cCharaData.m_cSkillSet.GetSkillGrowText(i,1);
            cButton.m_cOpenDenoText[1].text = nRet[1].ToString();
            cButton.m_cOpenMolText[1].text = nRet[0].ToString();
            // StringToType picks the icon from keywords in the condition text. A text containing
            // 攻撃 gives eICON_ATTACK's value padded to two digits.
            cButton.m_cCheckIcon[0].spriteName = "ui_status_skill_icon_" + StringToType( sTypeID).ToString("00");
            cButton.m_cSkillOpenSpr[1].enabled = bOpen01;

            //--------------------------------------
            // スキル条件02.
            //--------------------------------------
            nRet = m_cCharaData.m_cUISkillSet.GetSkillOpenRate(i, 2);
            sTypeID = m_cCharaData.m_cUISkillSet.GetSkillOpenText(i, 2);
            cButton.m_cOpenText[1].text = m_cCharaData.m_cSkillSet.GetSkillOpenText(i, 2) + " ⇒ " + m_cCharaData.m_cSkillSet.GetSkillGrowText(i,2);
            cButton.m_cOpenDenoText[2].text = nRet[1].ToString();
            cButton.m_cOpenMolText[2].text = nRet[0].ToString();
            cButton.m_cCheckIcon[1].spriteName = "ui_status_skill_icon_" + StringToType( sTypeID).ToString("00");
            cButton.m_cSkillOpenSpr[2].enabled = bOpen02;

            // Text colours follow the same open flags as the open marks, so the text and the marks
            // agree.
            cButton.m_cAbilityName.color = bOpenSkill ? m_cActiveColor : m_cDeActiveColor;
            cButton.m_cOpenText[0].color = bOpen01 ? m_cActiveColor : m_cDeActiveColor;
            cButton.m_cOpenText[1].color = bOpen02 ? m_cActiveColor : m_cDeActiveColor;

            m_lSkillList.Add(cButton);
        }

        // This slot pass runs only after every row exists, because SetSkillItemParam indexes
        // m_lSkillList by table. Empty slots are hidden explicitly, since a reused row could still
        // show the items of the previous character.
        for (int i = 0; i < nSkillNum; ++i)
        {
            for (int j = 0; j < 5; ++j)
            {
                SkillItemEntity cItemData = m_cCharaData.m_cUISkillSet.GetSkillItem(i, j);

                if (cItemData != null)
                {
                    SetSkillItemParam(i, j, cItemData);
                }
                else
                {
                    m_lSkillList[i].m_cIconList[j].SetSkillItemEnable(false);
                }
            }
        }
    }
    /// <summary>
    /// Maps a condition sentence to an ESTATUS_ICON_TYPE by the first keyword it contains, checked in this
    /// order, so a sentence with several keywords takes the earliest. Returns -1 when none match.
    /// </summary>
    private int StringToType(string sSentence)
    {
        if (sSentence.Contains("体力"))
        {
            return (int)UIStatusUtil.ESTATUS_ICON_TYPE.eICON_LIFE;
        }
        else if (sSentence.Contains("攻撃"))
        {
            return (int)UIStatusUtil.ESTATUS_ICON_TYPE.eICON_ATTACK;
        }
        else if (sSentence.Contains("防御"))
        {
            return (int)UIStatusUtil.ESTATUS_ICON_TYPE.eICON_DEFENSE;
        }
        else if (sSentence.Contains("スキル"))
        {
            return (int)UIStatusUtil.ESTATUS_ICON_TYPE.eICON_SKILL;
        }
        else if (sSentence.Contains("クリティカル"))
        {
            return (int)UIStatusUtil.ESTATUS_ICON_TYPE.eICON_CRITICAL;
        }

        return -1;
    }

    /// <summary>
    /// Refreshes the slots and text colours of rows already in m_lSkillList without rebuilding
    /// them. Unlike InitList, it uses fixed white and grey colours instead of the serialized ones.
    /// </summary>
    private void InitSkillItem()
    {
        for (int table = 0; table < m_lSkillList.Count; ++table)
        {
            for (int i = 0; i < 5; ++i)
            {
                //--------------------------------------
                // スロットがあれば合成スキルを書き込み.
                //--------------------------------------
                SkillItemEntity cItemData = m_cCharaData.m_cUISkillSet.GetSkillItem(table, i);
                if (cItemData != null)
                {
                    SetSkillItemParam(table, i, cItemData);
                }
                else
                {
                    m_lSkillList[table].m_cIconList[i].SetSkillItemEnable(false);
                }

            }
            //--------------------------------------
            // スキル開放判定
            //--------------------------------------
            bool bOpenSkill = m_cCharaData.m_cSkillSet.IsSkillOpen(table, 0);
            bool bOpen01 = m_cCharaData.m_cSkillSet.IsSkillOpen(table, 1);
            bool bOpen02 = m_cCharaData.m_cSkillSet.IsSkillOpen(table, 2);

            m_lSkillList[table].m_cAbilityName.color = bOpenSkill ? new Color(1.0f, 1.0f, 1.0f, 1.0f) : new Color(0.3372549f, 0.3372549f, 0.3372549f, 1.0f);
            m_lSkillList[table].m_cOpenText[0].color = bOpen01 ? new Color(1.0f, 1.0f, 1.0f, 1.0f) : new Color(0.3372549f, 0.3372549f, 0.3372549f, 1.0f);
            m_lSkillList[table].m_cOpenText[1].color = bOpen02 ? new Color(1.0f, 1.0f, 1.0f, 1.0f) : new Color(0.3372549f, 0.3372549f, 0.3372549f, 1.0f);
        }
    }

    /// <summary>
    /// Fills one slot from an item: up to two attribute values with their icons, the rarity frame,
    /// the sushi icon and the mix mark. GetAttrType must return at least two entries, and a
    /// negative type hides that label and icon. Example: types {eICON_ATTACK, -1} write attack into
    /// label 0 and show icon 0, then hide label 1 and icon 1.
    /// </summary>
    private void SetSkillItemParam(int nTableID, int nSetSkillID, SkillItemEntity cSetData)
    {
        int[] nAtrType = UIStatusUtil.GetAttrType(cSetData);
        for (int i = 0; i < 2; ++i)
        {
            switch (nAtrType[i])
            {
                case (int)UIStatusUtil.ESTATUS_ICON_TYPE.eICON_LIFE:
                    m_lSkillList[nTableID].m_cIconList[nSetSkillID].m_cAtrLabel[i].text = cSetData.m_cSkillItemUsrd.life.ToString();
                    break;
                case (int)UIStatusUtil.ESTATUS_ICON_TYPE.eICON_ATTACK:
                    m_lSkillList[nTableID].m_cIconList[nSetSkillID].m_cAtrLabel[i].text = cSetData.m_cSkillItemUsrd.attack.ToString();
                    break;
                case (int)UIStatusUtil.ESTATUS_ICON_TYPE.eICON_DEFENSE:
                    m_lSkillList[nTableID].m_cIconList[nSetSkillID].m_cAtrLabel[i].text = cSetData.m_cSkillItemUsrd.defense.ToString();
                    break;
                case (int)UIStatusUtil.ESTATUS_ICON_TYPE.eICON_CRITICAL:
                    m_lSkillList[nTableID].m_cIconList[nSetSkillID].m_cAtrLabel[i].text = cSetData.m_cSkillItemUsrd.critical.ToString();
                    break;
                case (int)UIStatusUtil.ESTATUS_ICON_TYPE.eICON_SKILL:
                    m_lSkillList[nTableID].m_cIconList[nSetSkillID].m_cAtrLabel[i].text = cSetData.m_cSkillItemUsrd.skill.ToString();
                    break;
            }

            // Both the label and the icon are re-enabled here, so an icon hidden earlier by
            // SetSkillItemEnable(false) or the else branch shows again when the slot is reused.
            if (nAtrType[i] >= 0)
            {
                m_lSkillList[nTableID].m_cIconList[nSetSkillID].m_cCAtrIcon[i].spriteName = "ui_status_skill_icon_" + nAtrType[i].ToString("00");
                m_lSkillList[nTableID].m_cIconList[nSetSkillID].m_cCAtrIcon[i].enabled = true;
                m_lSkillList[nTableID].m_cIconList[nSetSkillID].m_cAtrLabel[i].enabled = true;
            }
            else
            {
                m_lSkillList[nTableID].m_cIconList[nSetSkillID].m_cCAtrIcon[i].enabled = false;
                m_lSkillList[nTableID].m_cIconList[nSetSkillID].m_cAtrLabel[i].enabled = false;
            }
        }
        // Rarity picks the frame sprite, so rare 2 gives ui_status_skill_02.
        m_lSkillList[nTableID].m_cIconList[nSetSkillID].m_cSkillItem.spriteName = "ui_status_skill_" + (cSetData.m_cSkillItemUsrd.rare).ToString("00");
        m_lSkillList[nTableID].m_cIconList[nSetSkillID].m_cSushiIcon.spriteName = UIStatusUtil.GetSushiIconName(cSetData);
        m_lSkillList[nTableID].m_cIconList[nSetSkillID].m_cSkillItem.enabled = true;
        m_lSkillList[nTableID].m_cIconList[nSetSkillID].m_cSkillItemBG.enabled = true;
        m_lSkillList[nTableID].m_cIconList[nSetSkillID].m_cSushiIcon.enabled = true;
        // The mix icon shows only when mixCount is above zero.
        m_lSkillList[nTableID].m_cIconList[nSetSkillID].m_cMixIcon.enabled = ( cSetData.m_cSkillItemUsrd.mixCount > 0 );
    }

    /// <summary>
    /// Moves to Closed unless already closed. The rows are left as they are and rebuilt on the next
    /// UIStart.
    /// </summary>
    public override void UIClose()
    {
        if (GetState() != STATE.Close)
        {
            ChangeState(STATE.Close);
        }
    }

    private void Init()
    {
        
    }

    // 毎フレーム呼出.
    private void Update()
    {
        
    }

    /// <summary>
    /// Stores the character that InitList reads. It must be called before UIStart, and the same
    /// character is later handed to the equip, sell and upgrade screens.
    /// </summary>
    public void SetCharaData(CharaEntity cCharaData)
    {
        m_cCharaData = cCharaData;
    }
    /// <summary>
    /// Hands the selected table index and the character to the registered equip screen. Nothing
    /// happens if that screen is not registered or is not a UISkillEquip.
    /// </summary>
    private void SetSkillData(int nTableID)
    {
        UIListData uilistdata = UISceneManager.GetUIData(EUI_TYPE.eUISKILLEQUIP);
        if (uilistdata != null)
        {
            UISkillEquip cSkillUI = uilistdata.m_cUI as UISkillEquip;
            if (cSkillUI != null)
            {
                cSkillUI.SkillPlateID(nTableID,m_cCharaData);
            }
        }
    }
    /// <summary>
    /// Gives the sell screen this character before OnClick_Misc switches to it.
    /// </summary>
    private void SetCharaEntity()
    {
        UIListData uilistdata = UISceneManager.GetUIData(EUI_TYPE.eUISKILLSELL);

        UISkillSell cSkillSellUI = uilistdata.m_cUI as UISkillSell;

        if (cSkillSellUI != null)
        {
            cSkillSellUI.SetCharaData(m_cCharaData);
        }
    }
    /// <summary>
    /// Gives the upgrade screen this character before OnClick_Misc switches to it.
    /// </summary>
    private void SetSkillUpgradeCharaEntity()
    {
        UIListData uilistdata = UISceneManager.GetUIData(EUI_TYPE.eUISKILLUPGRADE);

        UISkillUpgrade cSkillUpgradeUI = uilistdata.m_cUI as UISkillUpgrade;

        if (cSkillUpgradeUI != null)
        {
            cSkillUpgradeUI.SetCharaData(m_cCharaData);
        }
    }

    /// <summary>
    /// nSelect is used as the table index, so it must match the row order that InitList built. The
    /// data is handed over before the screen change.
    /// </summary>
    public override void OnClick_Select(GameObject obj, int nSelect)
    {
        SetSkillData(nSelect);

        UISceneManager.UIChange(EUI_TYPE.eUISKILLEQUIP, true);
        SoundManager.EasyPlaySE(SoundLabel.SE.SELECT02, null, false, 0f);
    }

    public override void OnClick_Cancel(GameObject obj)
    {
        // Cancel goes back to the character select screen.
        UISceneManager.UIChange(EUI_TYPE.eUICHARASELECT, true);
        SoundManager.EasyPlaySE(SoundLabel.SE.CANCEL01, null, false, 0f);
    }

    public override void OnClick_Misc(GameObject obj)
    {
        // Buttons are told apart by substrings of their names. A name containing both Sell and
        // Strength runs both branches in turn.
        if (obj.name.Contains("Sell"))
        {
            UISceneManager uiScene = UISceneManager.Instance;
            if (uiScene != null)
            {
                SetCharaEntity();
                UISceneManager.UIChange(EUI_TYPE.eUISKILLSELL, true);
                SoundManager.EasyPlaySE(SoundLabel.SE.ENTER01, null, false, 0f);
            }
        }
        if (obj.name.Contains("Strength"))
        {
            UISceneManager uiScene = UISceneManager.Instance;
            if (uiScene != null)
            {
                SetSkillUpgradeCharaEntity();
                UISceneManager.UIChange(EUI_TYPE.eUISKILLUPGRADE, true);
                SoundManager.EasyPlaySE(SoundLabel.SE.ENTER01, null, false, 0f);
            }
        }

    }

    /// <summary>
    /// Item holder with a rate that defaults to -1 and two attribute values and types.
    /// </summary>
    public class SkillItemData
    {
        public SkillItemEntity m_cSkillItemData;
        public int m_nRate = -1;
        public int[] m_nAtrVal = new int[2];
        public int[] m_nAtrType = new int[2];
    }

    /// <summary>
    /// Table holder with three ability texts, three active flags and three text colours.
    /// </summary>
    public class SkillPlateData
    {
        public List<SkillItemData> m_lcSkillList = new List<SkillItemData>();
        public string[] m_sAbilityText = new string[3];
        public bool[] m_bActive = new bool[3];
        public Color[] m_cTextColor = new Color[3];
    }
}
