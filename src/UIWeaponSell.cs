/*
 * Builds the screen for selling weapon balls. Each unequipped ball becomes a WeaponItemStoreData
 * row, sorted by attack and drawn in a grid of slots wrapped by UIWeaponSellStore. UIStart must
 * run StoreInit before InitStoreView, because the view reads the data list and grows the slot list
 * to match it. Tapping a slot toggles its sale flag through SetSellMoney, which keeps the selected
 * count (capped at m_nSELLCOUNT_MAX) and the money total in step and redraws every slot. OK
 * confirms through a dialog and sends the selected IDs to the server, and Update shows only the
 * slots inside the scroll window each frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the widgets of one grid slot; the fields stay null until CreateObject binds them.
/// </summary>
public class UIWeaponSellStore
{
    public Transform m_cObject;
    public UISprite m_cWeaponItem;
    public UILabel m_cValTextLeft;
    public UILabel m_cValTextRight;
    public UISprite m_cCUnSelect;
    public UISprite m_cSelectIcon;
    public UILabel m_cValTextSyn;
    public UILabel m_cMixMaxCount;
    public UILabel m_cParameter03;
    public UISprite m_cMixIcon;

    /// <summary>
    /// Finds each widget by child name under the slot, and a child that is not found leaves its
    /// field null. Note that the Label_IconParameter04 child feeds m_cMixMaxCount while
    /// Label_IconParameter03 feeds m_cParameter03.
    /// </summary>
    public void CreateObject(Transform objButton)
    {
        m_cObject = objButton;

        Transform tranSlot = objButton.FindChild("Sprite_Weapon");
        if (tranSlot != null)
        {
            m_cWeaponItem = tranSlot.GetComponent<UISprite>();
        }
        Transform tranEffect0 = objButton.FindChild("Label_IconParameter00");
        if (tranEffect0 != null)
        {
            m_cValTextLeft = tranEffect0.GetComponent<UILabel>();
        }
        Transform tranEffect1 = objButton.FindChild("Label_IconParameter01");
        if (tranEffect1 != null)
        {
            m_cValTextRight = tranEffect1.GetComponent<UILabel>();
        }
        Transform tranEffect2 = objButton.FindChild("Label_IconParameter02");
        if (tranEffect2 != null)
        {
            m_cValTextSyn = tranEffect2.GetComponent<UILabel>();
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
        // Leaves the unselect overlay, the cursor and the mix icon as they are, unlike
        // SetSkillItemAllEnable.
        this.m_cWeaponItem.enabled = bEnable;
        this.m_cValTextLeft.enabled = bEnable;
        this.m_cValTextRight.enabled = bEnable;
        this.m_cValTextSyn.enabled = bEnable;
        this.m_cParameter03.enabled = bEnable;
        this.m_cValTextSyn.enabled = bEnable;
        this.m_cMixMaxCount.enabled = bEnable;
    }
    /// <summary>
    /// スキル枠全Object表示、非表示
    /// </summary>
    public void SetSkillItemAllEnable(bool bEnable)
    {
        // Also covers the overlay, the cursor and the mix icon, but not m_cParameter03.
        // RefreshStoreView uses it to blank every slot before it redraws the slots in use.
        this.m_cWeaponItem.enabled = bEnable;
        this.m_cValTextLeft.enabled = bEnable;
        this.m_cValTextRight.enabled = bEnable;
        this.m_cCUnSelect.enabled = bEnable;
        this.m_cSelectIcon.enabled = bEnable;
        this.m_cMixIcon.enabled = bEnable;
        this.m_cValTextSyn.enabled = bEnable;
        this.m_cMixMaxCount.enabled = bEnable;
    }
}

public class UIWeaponSell : UIPartsBase
{
    /// <summary>
    /// Grid layout for CreateIcon: each column moves a clone 101 units right, each row moves it 119
    /// units down, and a row holds 5 slots.
    /// </summary>
    [SerializeField]
    int m_nWEAPONCONOFFSET_X = 101;
    [SerializeField]
    int m_nWEAPONCONOFFSET_Y = -119;
    [SerializeField]
    int m_nWEAPONLIST_WIDE = 5;
    /// <summary>
    /// Most balls that can be marked for one sale; reaching it blocks further selection and puts
    /// the unselect overlay on every slot not picked.
    /// </summary>
    int m_nSELLCOUNT_MAX = 10;
    /// <summary>
    /// Bounds for Update's visibility window. With the scroll view at y 200 the view offset is 0,
    /// and slots from -564 up to but not including 188 stay active.
    /// </summary>
    float VIEW_START_Y = (+200);
    float VIEW_SIZE_Y = (376);
    float VIEW_RANGE_Y = 188;

    /// <summary>
    /// Recomputed by Update every frame.
    /// </summary>
    float m_fViewPosY;
    float m_fViewActiveMinY;
    float m_fViewActiveMaxY;

    [SerializeField]
    private UIScrollView m_cScrollView;
    [SerializeField]
    private GameObject m_cBaseObject;
    [SerializeField]
    private GameObject m_cListObject;

    [SerializeField]
    private UILabel m_cSellCountMaxText;
    [SerializeField]
    private UILabel m_cSellCount;
    /// <summary>
    /// Number of rows with m_bSellSelect set; SetSellMoney keeps it in step with the flags.
    /// </summary>
    private int m_nSellCount = 0;

    [SerializeField]
    private UILabel m_cMoneyMaxText;
    /// <summary>
    /// Sum of m_nSellVal over the selected rows, shown in m_cMoneyMaxText and put into the OK
    /// dialog.
    /// </summary>
    private int m_nSellMoney = 0;

    [SerializeField]
    private UILabel m_cSortLabel;
    /// <summary>
    /// Sort mode index, cycled through 0, 1 and 2 by the sort button.
    /// </summary>
    private int m_nListType = 0;

    [SerializeField]
    private UILabel m_cSkillItemCount;
    [SerializeField]
    private UILabel m_cStoreCount;

    /// <summary>
    /// Slot i draws m_lcStoreDataList[i]. The slot list only grows, so slots built for a longer
    /// earlier list are reused.
    /// </summary>
    List<UIWeaponSellStore> m_lcStoreViweList = new List<UIWeaponSellStore>();
    List<WeaponItemStoreData> m_lcStoreDataList = new List<WeaponItemStoreData>();

    /// <summary>
    /// One sellable ball with its display values, where -1 marks a value not set. StoreInit leaves
    /// m_nValRight at -1, so RefreshStoreView keeps the right label hidden. m_nIndex is the row's
    /// grid position after StoreInit's sort and the tie-break key for later sorts.
    /// </summary>
    public class WeaponItemStoreData
    {
        public WeaponBallEntity m_cWeaponItemData;
        public bool m_bEquip;
        public int m_nValLeft = -1;
        public int m_nValRight = -1;
        public int m_nIndex = -1;
        public int m_nSellVal = -1;
        public bool m_bSellSelect;

        public int m_nMixCount = -1;
        public int m_nMixMaxCount = -1;
        public int m_nIconID = -1;
        public bool m_bUnSelect;
    };

    /// <summary>
    /// Registers with the scene manager and starts closed; UIStart opens it.
    /// </summary>
    void Start()
    {
        UISceneManager.AddUI(this, EUI_TYPE.eUIWEAPONSELL);

        m_eState = STATE.Close;
    }


    /// <summary>
    /// StoreInit must come before InitStoreView because the view is built from the data list.
    /// </summary>
    public override void UIStart()
    {
		ServerLogUtil.EasyDevLog ("UIWeaponSell.UIStart");
        UISceneManager.UITitleChange(EGAMETEXT.STATUS_WEAPONBALL_SELL);
        if (GetState() != STATE.Open)
        {
            ChangeState(STATE.Open);
        }
        StoreInit();
        InitStoreView();
    }
    public override void UIClose()
    {
        if (GetState() != STATE.Close)
        {
            ChangeState(STATE.Close);
        }
    }

    /// <summary>
    /// Rebuilds the rows from a refreshed entity list and resets the selected count and money to
    /// zero, so any earlier selection is dropped.
    /// </summary>
    void StoreInit()
    {
        GameParamUtil.RefreshEntityList();
        List<WeaponBallEntity> cWepaonEntityList = GameParamUtil.GetWeaponBallEntityList();

        m_nSellCount = 0;
        m_nSellMoney = 0;
        m_cMoneyMaxText.text = m_nSellMoney.ToString();

        m_cSellCountMaxText.text = m_nSELLCOUNT_MAX.ToString();
        m_cSellCount.text = m_nSellCount.ToString();

        m_lcStoreDataList.Clear();

        int nCnt = 0;
        for (int i = 0; i < cWepaonEntityList.Count; i++)
        {
            // Equipped balls are skipped, so they never appear in the sell grid.
            if (!cWepaonEntityList[i].m_bEquipWeaponBall)
            {
                WeaponItemStoreData cWeaponStoreData = new WeaponItemStoreData();
                cWeaponStoreData.m_cWeaponItemData = cWepaonEntityList[i];
                cWeaponStoreData.m_bEquip = cWepaonEntityList[i].m_bEquipWeaponBall;
                cWeaponStoreData.m_nIconID = cWepaonEntityList[i].m_nIconID;
                cWeaponStoreData.m_nMixCount = cWepaonEntityList[i].m_cWeaponBallUsrd.mixCount;
                cWeaponStoreData.m_nMixMaxCount = cWepaonEntityList[i].m_cWeaponBallUsrd.mixLimit;
                // The price the sale credits: by the ball's mix count.
                cWeaponStoreData.m_nSellVal = GameParamUtil.GetSellWeaponBall( cWepaonEntityList[i] );

                // ウェポンアトリビュート表示
                switch (cWeaponStoreData.m_nIconID)
                {
                    // The left value follows the icon: attack, weight, or the element power for
                    // the five element icons. Any other icon keeps -1.
                    case WeaponBallIcon.ATTACK:
                        cWeaponStoreData.m_nValLeft = cWepaonEntityList[i].m_cWeaponBallUsrd.attack;
                        break;
                    case WeaponBallIcon.WEIGHT:
                        cWeaponStoreData.m_nValLeft = cWepaonEntityList[i].m_cWeaponBallUsrd.weight;
                        break;
                    case WeaponBallIcon.FIRE:
                    case WeaponBallIcon.WATER:
                    case WeaponBallIcon.ICE:
                    case WeaponBallIcon.THUNDER:
                    case WeaponBallIcon.GROUND:
                        cWeaponStoreData.m_nValLeft = cWepaonEntityList[i].m_cWeaponBallUsrd.attrPower;
                        break;
                }

                // Sequential index in entity-list order, which the sort uses to break ties.
                cWeaponStoreData.m_nIndex = nCnt;
                nCnt++;
                m_lcStoreDataList.Add(cWeaponStoreData);

            }
        }

        // Sorts by attack, highest first, and keeps ties in entity order. For example, attacks 5,
        // 9, 5 give 9 first, then the two 5s in their original order.
        MultiKeyComp<WeaponItemStoreData> mComp = new MultiKeyComp<WeaponItemStoreData>(
                        (a, b) => -((a.m_cWeaponItemData.m_cWeaponBallUsrd.attack) - (b.m_cWeaponItemData.m_cWeaponBallUsrd.attack)),
                        (a, b) => (a.m_nIndex - b.m_nIndex)
                         );
        m_lcStoreDataList.Sort(mComp);
        m_cSortLabel.text = GameText.GetInstance().GetText(EGAMETEXT.SORT_ATTACK);

        // Renumbers the rows so m_nIndex equals list position, which SetSellMoney relies on to
        // reach the row's slot.
        for (int i = 0; i < m_lcStoreDataList.Count; i++)
        {
            m_lcStoreDataList[i].m_nIndex = i;
        }

        m_cSkillItemCount.text = m_lcStoreDataList.Count.ToString();
        // Shows a fixed 30, not a count taken from the data.
        m_cStoreCount.text = 30.ToString();

    }
    /// <summary>
    /// With no rows, the whole base object is hidden and nothing else is done. Otherwise every
    /// existing slot is hidden first, and Update turns the needed ones back on. New slots are built
    /// only when rows outnumber slots, and then every index is drawn by CreateIcon; otherwise
    /// RefreshStoreView redraws the existing slots.
    /// </summary>
    void InitStoreView()
    {
        bool bActive = (0 < m_lcStoreDataList.Count);
        m_cBaseObject.SetActive(bActive);
        if (bActive)
        {
            for (int i = 0; i < m_lcStoreViweList.Count; i++)
            {
                m_lcStoreViweList[i].m_cObject.gameObject.SetActive(false);
            }

            if (m_lcStoreViweList.Count < m_lcStoreDataList.Count)
            {
                for (int i = m_lcStoreViweList.Count; i < m_lcStoreDataList.Count; i++)
                {
                    UIWeaponSellStore cStoreView = new UIWeaponSellStore();
                    m_lcStoreViweList.Add(cStoreView);
                }
                CreateIcon(0);
                // 一覧にアイコン表示
                for (int i = 0; i < m_lcStoreDataList.Count; i++)
                {
                    CreateIcon(i);
                }
            }
            else
            {
                RefreshStoreView();
            }
        }
    }
    /// <summary>
    /// Slot 0 reuses the WeaponSelect00 child already under the list object; other slots are clones
    /// of m_cBaseObject placed by grid position. For example, index 7 with 5 columns lands in
    /// column 7 % 5 = 2 and row 7 / 5 = 1, so it sits 202 right and 119 down from the base and is
    /// named WeaponSelect07.
    /// </summary>
    void CreateIcon(int nIndex)
    {
        if (nIndex == 0)
        {
            string name = "WeaponSelect" + nIndex.ToString("00");
            Transform transForm = m_cListObject.transform.FindChild(name);
            transForm.gameObject.SetActive(true);
            m_lcStoreViweList[nIndex].CreateObject(transForm);
        }
        else
        {
            GameObject button = Instantiate(m_cBaseObject) as GameObject;
            button.transform.parent = m_cBaseObject.transform.parent;
            button.transform.localScale = GlobalParam.vOne;
            button.transform.localPosition = new Vector3(m_cBaseObject.transform.localPosition.x + (m_nWEAPONCONOFFSET_X * (nIndex % m_nWEAPONLIST_WIDE)), m_cBaseObject.transform.localPosition.y + (m_nWEAPONCONOFFSET_Y * (nIndex / m_nWEAPONLIST_WIDE)), 0.0f);
            button.name = "WeaponSelect" + nIndex.ToString("00");
            button.SetActive(true);
            m_lcStoreViweList[nIndex].CreateObject(button.transform);
        }

        m_lcStoreViweList[nIndex].m_cWeaponItem.spriteName = "ui_status_weapon_icon_" + m_lcStoreDataList[nIndex].m_nIconID.ToString("00");
        m_lcStoreViweList[nIndex].m_cWeaponItem.enabled = true;

        m_lcStoreViweList[nIndex].m_cValTextLeft.text = m_lcStoreDataList[nIndex].m_nValLeft.ToString();
        m_lcStoreViweList[nIndex].m_cValTextRight.enabled = false;

        m_lcStoreViweList[nIndex].m_cValTextSyn.text = m_lcStoreDataList[nIndex].m_nMixCount.ToString();

        m_lcStoreViweList[nIndex].m_cMixMaxCount.text = m_lcStoreDataList[nIndex].m_nMixMaxCount.ToString();

        m_lcStoreViweList[nIndex].m_cSelectIcon.enabled = (m_lcStoreDataList[nIndex].m_bSellSelect == true);
        // An unselected slot gets the overlay only when the selection is full; at 10 of 10, every
        // slot not picked shows it.
        m_lcStoreViweList[nIndex].m_cCUnSelect.enabled = (m_lcStoreDataList[nIndex].m_bSellSelect != true && m_nSellCount == m_nSELLCOUNT_MAX) ? true : false;

        // The mix icon shows only for balls mixed at least once.
        m_lcStoreViweList[nIndex].m_cMixIcon.enabled = (m_lcStoreDataList[nIndex].m_cWeaponItemData.m_cWeaponBallUsrd.mixCount > 0);
    }
    /// <summary>
    /// Blanks all slots, then redraws one slot per row, so slots beyond the row count stay blank.
    /// The left value label is hidden when the value is not positive, which includes the -1
    /// default.
    /// </summary>
    void RefreshStoreView()
    {
        for (int i = 0; i < m_lcStoreViweList.Count; i++)
        {
            m_lcStoreViweList[i].SetSkillItemAllEnable(false);
        }
        for (int i = 0; i < m_lcStoreDataList.Count; i++)
        {
            m_lcStoreViweList[i].m_cWeaponItem.spriteName = "ui_status_weapon_icon_" + m_lcStoreDataList[i].m_nIconID.ToString("00");
            m_lcStoreViweList[i].m_cWeaponItem.enabled = true;

            m_lcStoreViweList[i].m_cValTextLeft.enabled = (0 < m_lcStoreDataList[i].m_nValLeft);
            m_lcStoreViweList[i].m_cValTextLeft.text = m_lcStoreDataList[i].m_nValLeft.ToString();
            m_lcStoreViweList[i].m_cValTextRight.enabled = (0 < m_lcStoreDataList[i].m_nValRight);


            m_lcStoreViweList[i].m_cValTextSyn.text = m_lcStoreDataList[i].m_nMixCount.ToString();
            m_lcStoreViweList[i].m_cValTextSyn.enabled = true;
            m_lcStoreViweList[i].m_cMixMaxCount.text = m_lcStoreDataList[i].m_nMixMaxCount.ToString();
            m_lcStoreViweList[i].m_cMixMaxCount.enabled = true;

            m_lcStoreViweList[i].m_cSelectIcon.enabled = (m_lcStoreDataList[i].m_bSellSelect == true);
            m_lcStoreViweList[i].m_cCUnSelect.enabled = (m_lcStoreDataList[i].m_bSellSelect != true && m_nSellCount == m_nSELLCOUNT_MAX) ? true : false;

            m_lcStoreViweList[i].m_cMixIcon.enabled = (m_lcStoreDataList[i].m_cWeaponItemData.m_cWeaponBallUsrd.mixCount > 0);
        }
    }


    bool CheckSkillSell(WeaponItemStoreData cSellData)
    {
        return false;
    }
    /// <summary>
    /// Toggles one row. Selecting adds its price and one to the count, unless the count is already
    /// at the cap, in which case the error sound plays instead. Deselecting subtracts both. The
    /// whole view is then redrawn, because crossing the cap changes the overlay on every unselected
    /// slot; for example, going from 9 to 10 selected puts the overlay on all remaining slots.
    /// </summary>
    void SetSellMoney(WeaponItemStoreData cSellData)
    {
        if (cSellData.m_bSellSelect != true)
        {
            if (m_nSellCount != m_nSELLCOUNT_MAX)
            {
                m_nSellMoney += cSellData.m_nSellVal;
                m_cMoneyMaxText.text = m_nSellMoney.ToString();
                // m_nIndex addresses the slot that draws this row.
                m_lcStoreViweList[cSellData.m_nIndex].m_cSelectIcon.enabled = true;
                cSellData.m_bSellSelect = true;

                m_nSellCount++;

                SoundManager.EasyPlaySE(SoundLabel.SE.SELECT02, null);
            }
            else
            {
                SoundManager.EasyPlaySE(SoundLabel.SE.ERROR01, null);
            }
        }
        else
        {
            m_nSellMoney -= cSellData.m_nSellVal;
            m_cMoneyMaxText.text = m_nSellMoney.ToString();
            m_lcStoreViweList[cSellData.m_nIndex].m_cSelectIcon.enabled = false;
            cSellData.m_bSellSelect = false;

            m_nSellCount--;
            SoundManager.EasyPlaySE(SoundLabel.SE.SELECT02, null);
        }


        m_cSellCount.text = m_nSellCount.ToString();

        RefreshStoreView();
    }
    /// <summary>
    /// Activates a slot only when its position, measured against the scroll offset, falls inside
    /// the window. Slot 0 and the slot of the last row stay active whatever their position.
    /// </summary>
    void Update()
    {

        // For example, the scroll view at y 300 gives an offset of -100, so a slot at -119
        // measures -19 and stays active.
        m_fViewPosY = -(m_cScrollView.transform.localPosition.y - VIEW_START_Y);
        m_fViewActiveMaxY = VIEW_RANGE_Y;
        m_fViewActiveMinY = -VIEW_SIZE_Y - VIEW_RANGE_Y;

        for (int i = 0; i < m_lcStoreViweList.Count; i++)
        {
            float w_fViewObjPosY = m_lcStoreViweList[i].m_cObject.transform.localPosition.y - m_fViewPosY;

            bool bActive = false;

            if (i == 0)
            {
                bActive = true;
            }
            else if (i == m_lcStoreDataList.Count - 1)
            {
                bActive = true;
            }
            else if (m_fViewActiveMinY <= w_fViewObjPosY && w_fViewObjPosY < m_fViewActiveMaxY)
            {
                bActive = true;
            }

            if (m_lcStoreViweList[i].m_cObject != null)
                m_lcStoreViweList[i].m_cObject.gameObject.SetActive(bActive);
        }
    }

    /// <summary>
    /// Returns to the weapon detail screen without selling.
    /// </summary>
    public override void OnClick_Cancel(GameObject obj)
    {
        UISceneManager.UIChange(EUI_TYPE.eUIWEAPONDETAIL, true);
        SoundManager.EasyPlaySE(SoundLabel.SE.CANCEL01, null);
    }
    /// <summary>
    /// If any row is selected, asks for confirmation with the total put in place of &lt;num&gt;.
    /// Otherwise it shows a one-button notice whose callback reloads the store. Clicks stay locked
    /// until a dialog callback releases them.
    /// </summary>
    public override void OnClick_OK(GameObject obj)
    {
        bool bSell = false;

        for (int i = 0; i < m_lcStoreDataList.Count; i++)
        {
            if (m_lcStoreDataList[i].m_bSellSelect)
            {
                bSell = true;
            }
        }
        GameText cGameText = GameText.GetInstance();

        if (bSell)
        {
            string strBuf = cGameText.GetText(EGAMETEXT.WEAPON_DIALOG_BUY_2);
            strBuf = strBuf.Replace("<num>", m_nSellMoney.ToString());

            UIDialogShow2(EGAMETEXT.DIALOG_CONFIRM_TITLE, strBuf, EGAMETEXT.YES, EGAMETEXT.NO, ConnectServerDialogCallback);
            SetLockClick(true);
        }
        else
        {
            string strBuf = cGameText.GetText(EGAMETEXT.WEAPON_DIALOG_BUY);
            UIDialogShow1(EGAMETEXT.DIALOG_CONFIRM_TITLE, strBuf, EGAMETEXT.OK, ErrorEndCallBack);
            SetLockClick(true);
        }

        SoundManager.EasyPlaySE(SoundLabel.SE.ENTER01, null);
    }

    /// <summary>
    /// Indexes past the row count are ignored.
    /// </summary>
    public override void OnClick_Select(GameObject obj, int nNum)
    {
        if (m_lcStoreDataList.Count > nNum)
        {
            SetSellMoney(m_lcStoreDataList[nNum]);
            SoundManager.EasyPlaySE(SoundLabel.SE.SELECT02, null);
        }
    }
    /// <summary>
    /// Each press of the sort button moves to the next of three modes, wrapping after 2, and
    /// re-sorts highest first by attack, weight or icon ID, with ties broken by m_nIndex. The slots
    /// are then redrawn in the new order.
    /// </summary>
    public override void OnClick_Misc(GameObject obj)
    {
        if (obj.name.Contains("Sort_Button") == true)
        {
            m_nListType++;
            m_nListType = m_nListType % 3;
            switch ((UIStatusUtil.EWEAPON_SORTTYPE)m_nListType)
            {
                case UIStatusUtil.EWEAPON_SORTTYPE.eSORT_ATTACK:
                    {
                        MultiKeyComp<WeaponItemStoreData> mComp = new MultiKeyComp<WeaponItemStoreData>(
                                        (a, b) => -((a.m_cWeaponItemData.m_cWeaponBallUsrd.attack) - (b.m_cWeaponItemData.m_cWeaponBallUsrd.attack)),
                                        (a, b) => (a.m_nIndex - b.m_nIndex)
                                         );
                        m_lcStoreDataList.Sort(mComp);
                        m_cSortLabel.text = GameText.GetInstance().GetText(EGAMETEXT.SORT_ATTACK);
                        break;
                    }
                case UIStatusUtil.EWEAPON_SORTTYPE.eSORT_WEIGHT:
                    {
                        MultiKeyComp<WeaponItemStoreData> mComp = new MultiKeyComp<WeaponItemStoreData>(
                                        (a, b) => -((a.m_cWeaponItemData.m_cWeaponBallUsrd.weight) - (b.m_cWeaponItemData.m_cWeaponBallUsrd.weight)),
                                        (a, b) => (a.m_nIndex - b.m_nIndex)
                                         );
                        m_lcStoreDataList.Sort(mComp);
                        m_cSortLabel.text = GameText.GetInstance().GetText(EGAMETEXT.SORT_WEIGHT);
                        break;
                    }
                case UIStatusUtil.EWEAPON_SORTTYPE.eSORT_ATTR:
                    {
                        MultiKeyComp<WeaponItemStoreData> mComp = new MultiKeyComp<WeaponItemStoreData>(
                                        (a, b) => -((a.m_nIconID) - (b.m_nIconID)),
                                        (a, b) => (a.m_nIndex - b.m_nIndex)
                                         );
                        m_lcStoreDataList.Sort(mComp);
                        m_cSortLabel.text = GameText.GetInstance().GetText(EGAMETEXT.SORT_EFFECT);
                    }
                    break;
            }

            RefreshStoreView();

            SoundManager.EasyPlaySE(SoundLabel.SE.SELECT02, null);
        }
    }

    /// <summary>
    /// On Yes, copies the IDs of the selected rows, in list order, into an array of m_nSellCount
    /// entries and sends them to the server. nCnt stops at that size, and any unfilled entry stays
    /// empty. On No, it only unlocks clicks.
    /// </summary>
    void ConnectServerDialogCallback(bool bRet)
    {
        if (bRet == true)
        {
            string[] lpStr = new string[m_nSellCount];

            for (int i = 0; i < m_nSellCount; i++)
            {
                lpStr[i] = string.Empty;
            }

            int nCnt = 0;
            for (int i = 0; i < m_lcStoreDataList.Count; i++)
            {
                if (m_lcStoreDataList[i].m_bSellSelect && nCnt < m_nSellCount)
                {
                    lpStr[nCnt] = m_lcStoreDataList[i].m_cWeaponItemData.m_cWeaponBallUsrd.ID;
                    nCnt++;
                }
            }

            APIManager.GetInstance().SellWeaponBall(CallBackSkillSell, lpStr);
        }
        else
        {
            SetLockClick(false);
        }
    }

    /// <summary>
    /// Unlocks clicks first. On success it shows a result dialog and locks again until
    /// ErrorEndCallBack reloads the store; on eREOPEN it changes to eUISKILLSELL.
    /// </summary>
    void CallBackSkillSell(APIResult ret)
    {
        SetLockClick(false);
        switch (ret.m_eClientResult)
        {
            case EAPI_CL_RESULT.eOK:  //データ要求成功
                {
                    string strBuf = GameText.GetInstance().GetText(EGAMETEXT.SKILL_DIALOG_BUY2);
                    UIDialogShow1(EGAMETEXT.DIALOG_CONFIRM_TITLE, strBuf, EGAMETEXT.OK, ErrorEndCallBack);
                    SetLockClick(true);
                }
                break;
            case EAPI_CL_RESULT.eREOPEN:
                {
                    UISceneManager.UIChange(EUI_TYPE.eUISKILLSELL, true);

                    break;
                }
        }
    }

    /// <summary>
    /// Same steps as ErrorEndCallBack.
    /// </summary>
    void EndCallBack(bool bRet)
    {
        // 設定用のフラグ
        if (bRet == true)
        {
            StoreInit();
            RefreshStoreView();
        }

        SetLockClick(false);
    }
    /// <summary>
    /// On confirm, reloads the rows, which clears all selections, and redraws them; clicks are
    /// unlocked either way.
    /// </summary>
    void ErrorEndCallBack(bool bRet)
    {
        // 設定用のフラグ
        if (bRet == true)
        {
            StoreInit();
            RefreshStoreView();
        }

        SetLockClick(false);
    }
    public void SetCharaData(CharaEntity cCharaEntity)
    {
    }


}
