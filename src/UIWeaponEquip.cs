/*
 * Lets the player fill a character's five weapon-ball slots from a storage list, previewing stat
 * totals and price before sending the result through APIManager. Init builds the storage data from
 * unequipped balls that have an empty charaID and sorts it, InitStoreView builds or repaints the
 * grid cells, InitEquipItem reads the balls already in the slots, and SetPlateData recomputes the
 * stat preview and price. OnClick_Select picks a storage item and arms slot buttons;
 * OnClick_Category then places it through SetEquipData or takes a pending ball out through
 * ReEquipData, and both rewrite the character's slot board. OnClick_OK checks money and confirms,
 * DialogFixEquipCallBack sends the five slot IDs, and Update polls an animation before leaving.
 * The storage, existing-equip and pending-equip data lists are kept in step with their view lists
 * by index.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 
/// 装備武器球拡張UI
/// 装備武器球リスト表示UI
/// 武器限界突破ウィンドウ
/// 
/// </summary>
public class UIWeaponEquip : UIPartsBase
{
    // 定数
    [SerializeField]
    private const int m_cnWeaponEquipCount = 5;

    /// <summary>
    ///
    ///
    /// スキル拡張データ結果
    /// 
    /// </summary>
    public class WeaponItemData
    {
        public WeaponBallEntity m_cSkillItemData;   //スキルデータ
        /// <summary>
        /// Holds the one stat shown for the ball's icon type: attack for ATTACK, weight for WEIGHT,
        /// attrPower for the five element icons; any other icon ID leaves it at -1.
        /// </summary>
        public int m_nValLeft = -1;                 //左パラメータ値
        public int m_nValRight = -1;                //右パラメータ値
        public int m_nValSyn = 0;                   //限界突破パラメータ値
        public int m_nMixMaxCount = -1;               //限界突破総数
        public int m_nIconID = -1;                  //アイコンID
        /// <summary>
        /// For storage items this is the position in the sorted list (renumbered in Init) and
        /// serves both as the sort tiebreak and as the item's identity in CheckEquipItem and
        /// ReEquipData; for already-equipped items it is the slot number.
        /// </summary>
        public int m_nIndex = -1;                   //ソートリスト上のインデックス
        /// <summary>
        /// Slot 0 to 4 the item occupies or is pending for, or -1 when it is in no slot; storage
        /// cells show their check frame when this is above -1.
        /// </summary>
        public int m_nEquipIndex = -1;              //格納リスト上のインデックス
        public bool m_bEquip;                       //装備フラグ
        /// <summary>
        /// m_bSelect marks the storage item picked for placement; m_bUnLock marks the items greyed
        /// out while another is picked, both set and cleared in OnClick_Select and
        /// OnClick_Category.
        /// </summary>
        public bool m_bSelect;                      //選択フラグ
        public bool m_bUnLock;                      //ロックフラグ

        public WeaponItemData()
        {/*--処理なし--*/}
    }

    private enum EDRAG_STATE
    {
        eIDLE = 0,
        eUPDATE,
        eRELESE,
    }

    /// <summary>
    /// CreateIcon places clone n at the template position plus X * (n % m_nWEAPONLIST_WIDE) and Y *
    /// (n / m_nWEAPONLIST_WIDE); with the defaults, index 7 is column 2, row 1, so it is offset by
    /// (202, -119).
    /// </summary>
    [SerializeField]
    private int m_nWEAPONICONOFFSET_X = 101;

    [SerializeField]
    private int m_nWEAPONICONOFFSET_Y = -119;

    [SerializeField]
    private int m_nWEAPONLIST_WIDE = 5;
    /// <summary>
    /// Recomputed every Update to decide which storage cells stay active while the scroll view
    /// moves.
    /// </summary>
    private float m_fViewPosY;
    private float m_fViewActiveMinY;
    private float m_fViewActiveMaxY;

    /// <summary>
    /// Update keeps a cell active when its offset y falls in [-VIEW_SIZE_Y - VIEW_RANGE_Y,
    /// VIEW_RANGE_Y), which with these values is [-564, 188).
    /// </summary>
    private float VIEW_START_Y = 200;
    private float VIEW_SIZE_Y = 376;
    private float VIEW_RANGE_Y = (188);
    /// <summary>
    /// 各種パラメーター表示テキスト
    /// </summary>
    [SerializeField]
    private UILabel m_cWeaponText;
    [SerializeField]
    private UILabel m_cAbilityText;
    [SerializeField]
    private UILabel m_cPowerText;
    [SerializeField]
    private UILabel m_cWeightText;
    [SerializeField]
    private UILabel m_cAttrValText;

    [SerializeField]
    private UILabel m_cPowerDiffText;
    [SerializeField]
    private UILabel m_cWeightDiffText;
    [SerializeField]
    private UILabel m_cAttrDiffText;

    [SerializeField]
    private UISprite m_cAttrSpr;    //属性アイコン
    [SerializeField]
    private UILabel m_cNoAttrLabel; //属性無しラベル

    /// <summary>
    /// m_cUpColor tints a stat difference above zero and m_cDownColor one at zero or below; the
    /// active and inactive colours tint the ability text by IsSkillOpen(0).
    /// </summary>
    [SerializeField]
    private Color m_cUpColor = new Color(255.0f, 255.0f, 255.0f, 255.0f);
    [SerializeField]
    private Color m_cDownColor = new Color(255.0f, 255.0f, 255.0f, 255.0f);
    [SerializeField]
    private Color m_cActiveColor = new Color(255.0f, 255.0f, 255.0f, 255.0f);
    [SerializeField]
    private Color m_cDeActiveColor = new Color(255.0f, 255.0f, 255.0f, 255.0f);

    //拡張パラメータ
    private int m_nBasePower = 0;
    /// <summary>
    /// With m_nBasePower, set in InitEquipItem as the weapon's own value plus the balls already
    /// equipped, and shown until SetPlateData overwrites the labels.
    /// </summary>
    private int m_nBaseWeight = 0;
    private int m_nBaseAttrPower = 0;

    /// <summary>
    /// Template cell for the storage grid: cloned by CreateIcon for every index above 0, and
    /// deactivated by InitStoreView when the storage list is empty.
    /// </summary>
    [SerializeField]
    private GameObject m_cBaseObject;
    [SerializeField]
    private GameObject m_cListObject;

    /// <summary>
    /// SetPlateData writes a fixed 30 here and the storage count into m_cItemCount.
    /// </summary>
    [SerializeField]
    private UILabel m_cSroreCount;
    [SerializeField]
    private UILabel m_cItemCount;
    [SerializeField]
    private UILabel m_cPrice;
    [SerializeField]
    private UILabel m_cSortLabel;

    [SerializeField]
    private UISprite m_cSkillCheckIcon;     //スキル解放チェックアイコン

    [SerializeField]
    private GameObject m_cSkillAnimObj;     //スキルオープン演出用ゲームオブジェクト
    /// <summary>
    /// Raised by DialogConnectingCallBack after the equip request returns; Update then waits for
    /// the skill-open animation before changing screens.
    /// </summary>
    bool m_bComplete = false;

    /// <summary>
    /// Sum of GetEquipWeaponBallMoney() over the pending balls, rebuilt in SetPlateData and
    /// compared with the player's money in OnClick_OK.
    /// </summary>
    private int m_nPrice = 0;
    /// <summary>
    /// Cycles 0, 1, 2 in OnClick_Misc and is cast to UIStatusUtil.EWEAPON_SORTTYPE to choose the
    /// storage sort key.
    /// </summary>
    private int m_nListType = 0;

    //アニメーション
    private bool m_bPreAbilityOpen = false;    //能力解放アイコン表示フラグ

    /// <summary>
    /// Set through SetCharaData; Init and InitEquipItem dereference it, so it must be assigned
    /// before UIStart runs.
    /// </summary>
    private CharaEntity m_cCharaData;           //キャラデータ
    [SerializeField]
    private UIScrollView m_cScrollView;         //スクロールビュー
    /// <summary>
    /// Becomes true after a successful placement in OnClick_Category; OnClick_OK only opens the
    /// confirm dialog when it is set.
    /// </summary>
    private bool m_bChange = false;

    /// <summary>
    /// The storage view list is index-aligned with m_lcStoreDataList; RefreshStoreView and
    /// CreateIcon read both lists with the same index, so the view list must never be shorter.
    /// </summary>
    List<UIWeaponStore> m_lcStoreViweList = new List<UIWeaponStore>();      //格納リストビューデータ
    List<WeaponItemData> m_lcStoreDataList = new List<WeaponItemData>();    //格納リストデータ

    /// <summary>
    /// The equip view list always has m_cnWeaponEquipCount entries, one per slot; m_lnEquipList
    /// holds the balls the character had when the screen opened, and m_lnNewEquipList the storage
    /// items given a slot in this session.
    /// </summary>
    List<UIWeaponStore> m_lcEquipViweList = new List<UIWeaponStore>();      //装備リストビューデータ
    List<WeaponItemData> m_lnEquipList = new List<WeaponItemData>();        //装備リストデータ
    List<WeaponItemData> m_lnNewEquipList = new List<WeaponItemData>();     //装備リストデータ

    /// <summary>
    /// Slot number last tapped in OnClick_Category; CheckEquipItem compares attribute balls' slots
    /// against it.
    /// </summary>
    private int m_nSelect = -1;                                             //選択中の装備スロット

    /// <summary>
    /// 初期化
    /// </summary>
    void Start()
    {
        // Registers with UISceneManager under its UI type so the scene manager can open it later,
        // and starts in the closed state.
        UISceneManager.AddUI(this, EUI_TYPE.eUIWEAPONEQUIP);
        m_eState = STATE.Close;
    }
    /// <summary>
    /// ゲームデータの初期化
    /// </summary>
    private void Init()
    {
        // Clears per-session flags and price so a reopened screen does not keep a previous
        // session's pending state.
        m_bChange = false;
        m_bComplete = false;
        m_nPrice = 0;

        // 所持しているスキルデータから、装備できるものを取り出して形成する。
        List<WeaponBallEntity> cSEntList = GameParamUtil.GetUIWeaponBallEntityList();
        // Rebuilt on every open from GameParamUtil's ball list, keeping only balls that are not
        // equipped and whose charaID is string.Empty.
        m_lcStoreDataList.Clear();
        int nCount = 0;
        for (int ii = 0; ii < cSEntList.Count; ++ii)
        {
            // 装備されていない、かつ、キャラ専用スキルではないもの
            if (cSEntList[ii].m_bEquipWeaponBall == false &&
                cSEntList[ii].m_cWeaponBallUsrd.charaID == string.Empty)
            {
                // Each kept ball becomes a storage item with no slot (m_nEquipIndex stays -1), not
                // selected and not greyed.
                WeaponItemData cData = new WeaponItemData();
                cData.m_cSkillItemData = cSEntList[ii];
                cData.m_bEquip = cSEntList[ii].m_bEquipWeaponBall;
                cData.m_nIconID = cSEntList[ii].m_nIconID;
                cData.m_nValSyn = cSEntList[ii].m_cWeaponBallUsrd.mixCount;
                cData.m_nMixMaxCount = cSEntList[ii].m_cWeaponBallUsrd.mixLimit;

                // Picks which stat the cell's left value shows; an icon ID outside these cases
                // keeps m_nValLeft at -1.
                switch (cSEntList[ii].m_nIconID)
                {
                    case WeaponBallIcon.ATTACK:
                        cData.m_nValLeft = cSEntList[ii].m_cWeaponBallUsrd.attack;
                        break;
                    case WeaponBallIcon.WEIGHT:
                        cData.m_nValLeft = cSEntList[ii].m_cWeaponBallUsrd.weight;
                        break;

                    case WeaponBallIcon.FIRE:
                        cData.m_nValLeft = cSEntList[ii].m_cWeaponBallUsrd.attrPower;
                        break;
                    case WeaponBallIcon.WATER:
                        cData.m_nValLeft = cSEntList[ii].m_cWeaponBallUsrd.attrPower;
                        break;
                    case WeaponBallIcon.ICE:
                        cData.m_nValLeft = cSEntList[ii].m_cWeaponBallUsrd.attrPower;
                        break;
                    case WeaponBallIcon.THUNDER:
                        cData.m_nValLeft = cSEntList[ii].m_cWeaponBallUsrd.attrPower;
                        break;
                    case WeaponBallIcon.GROUND:
                        cData.m_nValLeft = cSEntList[ii].m_cWeaponBallUsrd.attrPower;
                        break;
                }

                // Position among the accepted balls before sorting, used as the second sort key so
                // equal primary keys keep this order.
                cData.m_nIndex = nCount;
                cData.m_bSelect = false;
                cData.m_bUnLock = false;
                nCount++;

                // 追加
                m_lcStoreDataList.Add( cData );
            }
        }

        // ソート順の指定
        // http://ja.wikipedia.org/wiki/Dictionary_order_%28programming%29
        m_lcStoreDataList.Sort(new MultiKeyComp<WeaponItemData>(
                           (a, b) => { return -(a.m_cSkillItemData.m_cWeaponBallUsrd.attack - b.m_cSkillItemData.m_cWeaponBallUsrd.attack); },
                           (a, b) => { return (a.m_nIndex - b.m_nIndex); }
                           ));

        // The comparers given to MultiKeyComp above are attack descending, then m_nIndex
        // ascending: for attacks 9 and 5 the first returns -(9-5) = -4, putting the 9 first.
        m_cSortLabel.text = GameText.GetInstance().GetText(EGAMETEXT.SORT_ATTACK);
        // ソート後のデータのインデックス番号を振り直す
        for (int ii = 0; ii < m_lcStoreDataList.Count; ++ii)
        {
            // Renumbering makes m_nIndex equal the list position, which the lookups in
            // CheckEquipItem and ReEquipData depend on.
            m_lcStoreDataList[ii].m_nIndex = ii;
        }

        // 初期化
        if (m_lcEquipViweList.Count == 0)
        {
            // On the first open only, binds five slot views to scene objects named Equip_Weapon00
            // to Equip_Weapon04; GameObject.Find returns null for a missing or inactive object, so
            // those must be active in the scene.
            for (int ii = 0; ii < m_cnWeaponEquipCount; ++ii)
            {
                string strName = "Equip_Weapon" + ii.ToString("00");
                GameObject targetObj = GameObject.Find(strName);

                UIWeaponStore weaponView = new UIWeaponStore();
                weaponView.CreateObject(targetObj.transform);
                weaponView.SetSkillItemEnable(false);
                weaponView.m_cCNewEquip.enabled = false;
                weaponView.m_cValTextSyn.enabled = false;
                weaponView.m_cCSelectIcon.enabled = false;
                m_lcEquipViweList.Add(weaponView);
            }
        }
        else
        {
            // Later opens reuse the slot views and only clear their new, selection and limit-break
            // marks.
            for (int ii = 0; ii < m_lcEquipViweList.Count; ++ii)
            {
                m_lcEquipViweList[ii].m_cCNewEquip.enabled = false;
                m_lcEquipViweList[ii].m_cCSelectIcon.enabled = false;
                m_lcEquipViweList[ii].m_cValTextSyn.enabled = false;
            }
        }

        // Snapshot of whether ability 0 is open before any change; SetPlateData compares against
        // it to play a sound when it becomes open.
        m_bPreAbilityOpen = m_cCharaData.m_cUIWeaponSet.IsSkillOpen(0);
    }
    private void InitEquipItem()
    {
        // Both lists are rebuilt from the character's slot board, so any pending assignment from
        // an earlier session is dropped.
        m_lnEquipList.Clear();
        m_lnNewEquipList.Clear();
        int nAddPower = 0;
        int nAddWeight = 0;
        int nAtriValue = 0;
        //装備中のスキルのInitをする
        for (int ii = 0; ii < m_cnWeaponEquipCount; ++ii)
        {
            // GetWeaponBall returns null for an empty slot, which takes the else branch and hides
            // the slot's contents.
            WeaponBallEntity cSkill = m_cCharaData.m_cUIWeaponSet.GetWeaponBall(ii);
            if (cSkill != null)
            {
                // Sprite names are the prefix plus the icon ID in two digits, e.g. icon 3 gives
                // ui_status_weapon_icon_03.
                m_lcEquipViweList[ii].m_cWeaponItem.spriteName = "ui_status_weapon_icon_" + cSkill.m_nIconID.ToString("00");

                WeaponItemData cData = new WeaponItemData();
                cData.m_bEquip = true;
                cData.m_cSkillItemData = cSkill;
                cData.m_nIndex = ii;
                cData.m_nEquipIndex = ii;
                cData.m_nValSyn = cSkill.m_cWeaponBallUsrd.mixCount;
                cData.m_nMixMaxCount = cSkill.m_cWeaponBallUsrd.mixLimit;
                cData.m_nIconID = cSkill.m_nIconID;
                // Attack and weight balls add to their totals; an element ball assigns rather than
                // adds, so the attribute bonus is the attrPower of the last element ball found in
                // slot order.
                switch (cSkill.m_nIconID)
                {
                    case WeaponBallIcon.ATTACK:
                        nAddPower += cSkill.m_cWeaponBallUsrd.attack;
                        cData.m_nValLeft = cSkill.m_cWeaponBallUsrd.attack;
                        break;
                    case WeaponBallIcon.WEIGHT:
                        nAddWeight += cSkill.m_cWeaponBallUsrd.weight;
                        cData.m_nValLeft = cSkill.m_cWeaponBallUsrd.weight;
                        break;

                    case WeaponBallIcon.FIRE:
                    case WeaponBallIcon.WATER:
                    case WeaponBallIcon.ICE:
                    case WeaponBallIcon.THUNDER:
                    case WeaponBallIcon.GROUND:
                        cData.m_nValLeft = cSkill.m_cWeaponBallUsrd.attrPower;
                        nAtriValue = cSkill.m_cWeaponBallUsrd.attrPower;
                        break;
                }

                m_lcEquipViweList[ii].SetSkillItemEnable(true);
                m_lcEquipViweList[ii].m_cValTextLeft.text = cData.m_nValLeft.ToString();
                m_lcEquipViweList[ii].m_cValTextSyn.text = cData.m_nValSyn.ToString();
                m_lcEquipViweList[ii].m_cMixMaxCount.text = cData.m_nMixMaxCount.ToString();
                m_lcEquipViweList[ii].m_cValTextRight.enabled = false;
                // The limit-break icon shows only when the ball's mixCount is above zero.
                m_lcEquipViweList[ii].m_cMixIcon.enabled = (cData.m_cSkillItemData.m_cWeaponBallUsrd.mixCount > 0);
                m_lnEquipList.Add(cData);
            }
            else
            {
                m_lcEquipViweList[ii].SetSkillItemEnable(false);
                m_lcEquipViweList[ii].m_cCNewEquip.enabled = false;
                m_lcEquipViweList[ii].m_cMixIcon.enabled = false;
            }
        }

        WeaponData cWData = GameParamUtil.GetWeaponData(m_cCharaData);

        // Each total is the weapon's own value from WeaponData plus the ball sums; e.g. attack 100
        // with attack balls of 10 and 15 gives 125.
        m_nBasePower = cWData.GetAttack()   + nAddPower;
        m_nBaseWeight = cWData.GetWeight()  + nAddWeight;
        m_nBaseAttrPower = cWData.GetAttributes() + nAtriValue;

        m_cPowerText.text = m_nBasePower.ToString();
        m_cWeightText.text = m_nBaseWeight.ToString();
        m_cAttrValText.text = m_nBaseAttrPower.ToString();
        m_cWeaponText.text = GameParamUtil.GetWeaponName(m_cCharaData);
        m_cAbilityText.text = m_cCharaData.m_cUIWeaponSet.GetSkillGrowText(0);

        // Ability 0's text is tinted by whether it is open with the current slot board.
        bool bSkillOpen = m_cCharaData.m_cUIWeaponSet.IsSkillOpen(0);
        m_cAbilityText.color = bSkillOpen ? m_cActiveColor : m_cDeActiveColor;
    }
    /// <summary>
    /// 拡張値などのデータ処理
    /// </summary>
    private void SetPlateData()
    {
        // These end as the ball contributions after pending changes, which are shown as the
        // difference labels next to the weapon's own values.
        int nAddPower = 0;
        int nAddWeight = 0;
        int nAddAtri = 0;

        // Starts as no attribute; any element ball found in the existing or pending lists switches
        // to its icon sprite.
        m_cNoAttrLabel.enabled = true;
        m_cAttrSpr.enabled = false;

        // Sums every ball already equipped, whether or not a pending ball will replace it; the
        // next loop takes replaced ones back out.
        for (int ii = 0; ii < m_lnEquipList.Count; ++ii)
        {
            switch (m_lnEquipList[ii].m_nIconID)
            {
                case WeaponBallIcon.ATTACK:
                    nAddPower += m_lnEquipList[ii].m_cSkillItemData.m_cWeaponBallUsrd.attack;
                    break;
                case WeaponBallIcon.WEIGHT:
                    nAddWeight += m_lnEquipList[ii].m_cSkillItemData.m_cWeaponBallUsrd.weight;
                    break;

                case WeaponBallIcon.FIRE:
                case WeaponBallIcon.WATER:
                case WeaponBallIcon.ICE:
                case WeaponBallIcon.THUNDER:
                case WeaponBallIcon.GROUND:
                    nAddAtri += m_lnEquipList[ii].m_cSkillItemData.m_cWeaponBallUsrd.attrPower;
                    m_cAttrSpr.spriteName = "ui_status_weapon_icon_" + m_lnEquipList[ii].m_nIconID.ToString("00");
                    m_cNoAttrLabel.enabled = false;
                    m_cAttrSpr.enabled = true;
                    break;
            }
        }
        for (int ii = 0; ii < m_lnNewEquipList.Count; ++ii)
        {
            // For each pending item, an existing attack or weight ball in the same slot is
            // subtracted before the pending ball is added, e.g. slot 0 attack 10 replaced by
            // attack 15 gives 10 - 10 + 15 = 15.
            int nIndex = m_lnNewEquipList[ii].m_nEquipIndex;

            for (int jj = 0; jj < m_lnEquipList.Count; ++jj)
            {
                if (m_lnEquipList[jj].m_nEquipIndex == nIndex)
                {
                    switch (m_lnEquipList[jj].m_nIconID)
                    {
                        case WeaponBallIcon.ATTACK:
                            nAddPower -= m_lnEquipList[jj].m_cSkillItemData.m_cWeaponBallUsrd.attack;
                            break;
                        case WeaponBallIcon.WEIGHT:
                            nAddWeight -= m_lnEquipList[jj].m_cSkillItemData.m_cWeaponBallUsrd.weight;
                            break;
                    }
                }
            }

            switch (m_lnNewEquipList[ii].m_nIconID)
            {
                case WeaponBallIcon.ATTACK:
                    nAddPower += m_lnNewEquipList[ii].m_cSkillItemData.m_cWeaponBallUsrd.attack;
                    break;
                case WeaponBallIcon.WEIGHT:
                    nAddWeight += m_lnNewEquipList[ii].m_cSkillItemData.m_cWeaponBallUsrd.weight;
                    break;

                case WeaponBallIcon.FIRE:
                case WeaponBallIcon.WATER:
                case WeaponBallIcon.ICE:
                case WeaponBallIcon.THUNDER:
                case WeaponBallIcon.GROUND:
                    // An element ball here overwrites the running attribute value with its own
                    // attrPower instead of adding to it.
                    nAddAtri = m_lnNewEquipList[ii].m_cSkillItemData.m_cWeaponBallUsrd.attrPower;
                    m_cAttrSpr.spriteName = "ui_status_weapon_icon_" + m_lnNewEquipList[ii].m_nIconID.ToString("00");
                    m_cNoAttrLabel.enabled = false;
                    m_cAttrSpr.enabled = true;
                    break;
            }

            // Repaints the slot view with the pending ball's values so the slot shows what will be
            // equipped.
            nIndex = m_lnNewEquipList[ii].m_nEquipIndex;
            m_lcEquipViweList[nIndex].m_cValTextLeft.text = m_lnNewEquipList[ii].m_nValLeft.ToString();
            m_lcEquipViweList[nIndex].m_cValTextRight.enabled = false;
            m_lcEquipViweList[nIndex].m_cValTextSyn.text = m_lnNewEquipList[ii].m_nValSyn.ToString();
            m_lcEquipViweList[nIndex].m_cMixMaxCount.text = m_lnNewEquipList[ii].m_nMixMaxCount.ToString();
        }
        // One GetEquipWeaponBallMoney() charge per pending ball; e.g. three pending balls at 100
        // each gives 300.
        m_nPrice = 0;
        for (int ii = 0; ii < m_lnNewEquipList.Count; ++ii)
        {
            m_nPrice += m_cCharaData.m_cUIWeaponSet.GetEquipWeaponBallMoney();
        }

        m_cAbilityText.text = m_cCharaData.m_cUIWeaponSet.GetSkillGrowText(0);

        bool bOpen = m_cCharaData.m_cUIWeaponSet.IsSkillOpen(0);
        bool bPlay = false;

        // The check icon follows IsSkillOpen(0) on the character's current slot board, which
        // SetEquipData and ReEquipData keep rewritten.
        m_cSkillCheckIcon.enabled = m_cCharaData.m_cUIWeaponSet.IsSkillOpen(0);

        // 変動操作が入った場合、フラグ値を監視して、スキルオープンSEを入れる
        if (m_bPreAbilityOpen != m_cCharaData.m_cUIWeaponSet.IsSkillOpen(0))
        {
            m_bPreAbilityOpen = m_cCharaData.m_cUIWeaponSet.IsSkillOpen(0);
            if (m_cCharaData.m_cUIWeaponSet.IsSkillOpen(0))
            {
                bPlay = true;
            }
        }
        if (bPlay)
            SoundManager.EasyPlaySE(SoundLabel.SE.POWERUP_MAX02);

        m_cAbilityText.color = bOpen ? m_cActiveColor : m_cDeActiveColor;


        // The main stat labels show the weapon's own values; the ball contribution goes to the
        // difference labels below.
        WeaponData cWData = GameParamUtil.GetWeaponData(m_cCharaData);

        m_cPowerText.text = cWData.GetAttack().ToString();
        m_cWeightText.text = cWData.GetWeight().ToString();
        m_cAttrValText.text = cWData.GetAttributes().ToString();

        // A difference of zero hides its label, so the "-" chosen for zero is never seen; -7 shows
        // as "-7" in the down colour, 12 as "+12" in the up colour.
        m_cPowerDiffText.enabled = (nAddPower != 0);
        m_cWeightDiffText.enabled = (nAddWeight != 0);
        m_cAttrDiffText.enabled = (nAddAtri != 0);

        string strF = nAddPower > 0 ? "+" : "-";
        m_cPowerDiffText.text = strF + Mathf.Abs(nAddPower).ToString();

        strF = nAddWeight > 0 ? "+" : "-";
        m_cWeightDiffText.text = strF + Mathf.Abs(nAddWeight).ToString();

        strF = nAddAtri > 0 ? "+" : "-";
        m_cAttrDiffText.text = strF + Mathf.Abs(nAddAtri).ToString();

        m_cPowerDiffText.color = (nAddPower > 0) ? m_cUpColor : m_cDownColor;
        m_cWeightDiffText.color = (nAddWeight > 0) ? m_cUpColor : m_cDownColor;
        m_cAttrDiffText.color = (nAddAtri > 0) ? m_cUpColor : m_cDownColor;

        m_cItemCount.text = m_lcStoreDataList.Count.ToString();
        // Shows a fixed 30 beside the count of items in the storage list.
        m_cSroreCount.text = 30.ToString();
        m_cPrice.text = m_nPrice.ToString();
    }

    private void ResetEquipItem()
    {
        // Clears all five slots, repaints the existing balls, then paints pending ones over them
        // with the new mark, so a pending ball wins in a slot both lists use.
        for (int ii = 0; ii < m_cnWeaponEquipCount; ++ii)
        {
            m_lcEquipViweList[ii].SetSkillItemEnable(false);
            m_lcEquipViweList[ii].m_cCNewEquip.enabled = false;
        }
        for (int ii = 0; ii < m_lnEquipList.Count; ++ii)
        {
            if (m_lnEquipList.Count > ii)
            {
                int nIndex = m_lnEquipList[ii].m_nEquipIndex;
                m_lcEquipViweList[nIndex].SetSkillItemEnable(true);
                m_lcEquipViweList[nIndex].m_cValTextLeft.text = m_lnEquipList[ii].m_nValLeft.ToString();
                m_lcEquipViweList[nIndex].m_cValTextSyn.text = m_lnEquipList[ii].m_nValSyn.ToString();
                m_lcEquipViweList[nIndex].m_cValTextRight.enabled = false;
                m_lcEquipViweList[nIndex].m_cWeaponItem.spriteName = "ui_status_weapon_icon_" + m_lnEquipList[ii].m_cSkillItemData.m_nIconID.ToString("00");
                m_lcEquipViweList[nIndex].m_cMixIcon.enabled = (m_lnEquipList[ii].m_cSkillItemData.m_cWeaponBallUsrd.mixCount > 0);
            }
            else
            {
                m_lcEquipViweList[ii].SetSkillItemEnable(false);
                /*-- ハイライト表示初期化処理 --*/
                m_lcEquipViweList[ii].m_cCNewEquip.enabled = false;
                m_lcEquipViweList[ii].m_cCSelectIcon.enabled = false;
                m_lcEquipViweList[ii].m_cMixIcon.enabled = false;
            }
        }
        // Pending items also clear their slot's selection icon, since a placement ends the
        // slot-choosing step.
        for (int ii = 0; ii < m_lnNewEquipList.Count; ++ii)
        {
            int nIndex = m_lnNewEquipList[ii].m_nEquipIndex;
            m_lcEquipViweList[nIndex].SetSkillItemEnable(true);
            m_lcEquipViweList[nIndex].m_cValTextLeft.text = m_lnNewEquipList[ii].m_nValLeft.ToString();
            m_lcEquipViweList[nIndex].m_cValTextSyn.text = m_lnNewEquipList[ii].m_nValSyn.ToString();
            m_lcEquipViweList[nIndex].m_cValTextRight.enabled = false;
            m_lcEquipViweList[nIndex].m_cWeaponItem.spriteName = "ui_status_weapon_icon_" + m_lnNewEquipList[ii].m_cSkillItemData.m_nIconID.ToString("00");
            m_lcEquipViweList[nIndex].m_cCNewEquip.enabled = true;
            m_lcEquipViweList[nIndex].m_cCSelectIcon.enabled = false;
            m_lcEquipViweList[nIndex].m_cMixIcon.enabled = (m_lnNewEquipList[ii].m_cSkillItemData.m_cWeaponBallUsrd.mixCount > 0);
        }
    }

    /// <summary>
    /// 格納リスト表示初期化
    /// </summary>
    private void InitStoreView()
    {
        // オブジェクトが一つもなければ

        bool bActive = m_lcStoreDataList.Count > 0;
        // 要素がなければ非表示に
        m_cBaseObject.SetActive(bActive);

        // An empty storage list hides the template cell and only runs the repaint pass, which
        // returns early for an empty list.
        if (bActive)
        {
            // 一度すべてのオブジェクトを非表示にする
            for (int ii = 0; ii < m_lcStoreViweList.Count; ++ii)
            {
                // All cells start hidden; Update turns the visible ones back on each frame.
                m_lcStoreViweList[ii].m_cObject.gameObject.SetActive(false);
            }

            // New cells are created only when the data outgrew the view list; otherwise existing
            // cells are repainted without instantiating.
            if (m_lcStoreDataList.Count > m_lcStoreViweList.Count)
            {
                // InstantiateされたObjectのうち、インスタンス要素数よりリストの個体数が
                // 多いとき、足りない分のUIを作る
                // ※先頭要素は作られているので、Listのサイズより追加分だけの個体数があったらオブジェクトは作らない
                for (int ii = m_lcStoreViweList.Count; ii < m_lcStoreDataList.Count; ++ii)
                {
                    UIWeaponStore cItemUI = new UIWeaponStore();
                    m_lcStoreViweList.Add(cItemUI);
                }

                // CreateIcon builds an object only for entries that have none, so calling it again
                // for index 0, the last index and then every index just repaints the ones already
                // built.
                CreateIcon(0);
                CreateIcon(m_lcStoreDataList.Count - 1);

                for (int ii = 0; ii < m_lcStoreDataList.Count; ++ii)
                {
                    CreateIcon(ii);
                }
            }
            else
            {
                // 無駄にデータ新規生成をしないように
                RefreshStoreView();
            }
        }
        else
        {
            RefreshStoreView();
        }
    }
    /// <summary>
    /// 格納リスト表示Refresh
    /// </summary>
    private void RefreshStoreView()
    {
        //見えるもの以外だけではバグが出るっぽいので一回全部初期化して作り直す
        for (int ii = 0; ii < m_lcStoreViweList.Count; ++ii)
        {
            // Every cell is disabled and hidden first so cells beyond the current data count show
            // nothing.
            m_lcStoreViweList[ii].SetSkillItemEnable(false);
            m_lcStoreViweList[ii].m_cObject.gameObject.SetActive(false);
        }
        if (m_lcStoreDataList.Count == 0)
            return;

        // The first and last cells are forced active; the rest are left to Update's visibility
        // pass.
        m_lcStoreViweList[0].m_cObject.gameObject.SetActive(true);
        if ((m_lcStoreDataList.Count - 1) > 0)
            m_lcStoreViweList[m_lcStoreDataList.Count - 1].m_cObject.gameObject.SetActive(true);

        // Requires the view list to be at least as long as the data list, which InitStoreView
        // ensures before any repaint.
        for (int ii = 0; ii < m_lcStoreDataList.Count; ++ii)
        {
            //アイコンスプライトを動的ロード
            m_lcStoreViweList[ii].m_cWeaponItem.spriteName = "ui_status_weapon_icon_" + m_lcStoreDataList[ii].m_nIconID.ToString("00");
            m_lcStoreViweList[ii].m_cWeaponItem.enabled = true;

            //基礎値
            m_lcStoreViweList[ii].m_cValTextLeft.text = m_lcStoreDataList[ii].m_nValLeft.ToString();
            m_lcStoreViweList[ii].m_cValTextLeft.enabled = true;

            m_lcStoreViweList[ii].m_cValTextRight.enabled = false;

            //限界突破数
            m_lcStoreViweList[ii].m_cValTextSyn.text = m_lcStoreDataList[ii].m_nValSyn.ToString();

            //限界突破最大数
            m_lcStoreViweList[ii].m_cMixMaxCount.text = m_lcStoreDataList[ii].m_nMixMaxCount.ToString();

            //外枠
            m_lcStoreViweList[ii].m_cCheck.enabled = (m_lcStoreDataList[ii].m_nEquipIndex > -1);
            // Greyed items show the unselectable frame here, driven by m_bUnLock.
            m_lcStoreViweList[ii].m_cCUnSelect.enabled = m_lcStoreDataList[ii].m_bUnLock;
            //ハイライト表示
            m_lcStoreViweList[ii].m_cCSelectIcon.enabled = m_lcStoreDataList[ii].m_bSelect;

            //限界突破アイコン
            m_lcStoreViweList[ii].m_cMixIcon.enabled = (m_lcStoreDataList[ii].m_cSkillItemData.m_cWeaponBallUsrd.mixCount > 0);
        }
    }
    /// <summary>
    /// インスタンス番号の渡されたオブジェクトを横幅方向に並べて作成
    /// </summary>
    private void CreateIcon(int nIndex)
    {
        // Comparing as UnityEngine.Object uses Unity's equality, so a destroyed object also counts
        // as missing and gets rebuilt.
        if ((UnityEngine.Object)m_lcStoreViweList[nIndex].m_cObject == (UnityEngine.Object)null)
        {
            // 先頭の要素はもともと作ってあるリストの先頭なので、複製せずにオブジェクトを作る。
            if (nIndex == 0)
            {
                //インスタンスクローン用親
                string strName = "WeaponSelect" + nIndex.ToString("0000");
                // Index 0 reuses the existing child WeaponSelect0000 under the list object instead
                // of cloning; FindChild returns null if that child is absent.
                Transform targetObj = m_cListObject.transform.FindChild(strName);
                targetObj.gameObject.SetActive(true);

                m_lcStoreViweList[nIndex].CreateObject(targetObj.transform);
            }
            else
            {
                // Other indices clone the template under the same parent with unit scale, offset
                // on the grid described at the offset fields.
                GameObject obj = UnityEngine.Object.Instantiate(m_cBaseObject) as GameObject;
                obj.transform.parent = m_cBaseObject.transform.parent;
                obj.transform.localScale = GlobalParam.vOne;
                obj.transform.localPosition = new Vector3(m_cBaseObject.transform.localPosition.x +
                        (m_nWEAPONICONOFFSET_X * (nIndex % m_nWEAPONLIST_WIDE)),
                        m_cBaseObject.transform.localPosition.y +
                        (m_nWEAPONICONOFFSET_Y * (nIndex / m_nWEAPONLIST_WIDE)),
                        0.0f
                );

                // Names use four digits, e.g. index 12 gives WeaponSelect0012; OnClick_Select
                // parses the last four characters of the name back into the index.
                obj.name = "WeaponSelect" + nIndex.ToString("0000");
                obj.SetActive(true);

                m_lcStoreViweList[nIndex].CreateObject(obj.transform);
            }
        }

        m_lcStoreViweList[nIndex].m_cWeaponItem.spriteName = "ui_status_weapon_icon_" + m_lcStoreDataList[nIndex].m_nIconID.ToString("00");
        m_lcStoreViweList[nIndex].m_cWeaponItem.enabled = true;

        m_lcStoreViweList[nIndex].m_cValTextLeft.text = m_lcStoreDataList[nIndex].m_nValLeft.ToString();

        m_lcStoreViweList[nIndex].m_cValTextRight.enabled = false;

        m_lcStoreViweList[nIndex].m_cValTextSyn.text = m_lcStoreDataList[nIndex].m_nValSyn.ToString();
        m_lcStoreViweList[nIndex].m_cMixMaxCount.text = m_lcStoreDataList[nIndex].m_nMixMaxCount.ToString();

        //外枠
        m_lcStoreViweList[nIndex].m_cCheck.enabled = (m_lcStoreDataList[nIndex].m_nEquipIndex > -1);
        // Here the unselectable frame follows m_bSelect, while RefreshStoreView drives the same
        // frame from m_bUnLock.
        m_lcStoreViweList[nIndex].m_cCUnSelect.enabled = m_lcStoreDataList[nIndex].m_bSelect;

        m_lcStoreViweList[nIndex].m_cCSelectIcon.enabled = m_lcStoreDataList[nIndex].m_bSelect;

        //限界突破アイコン
        m_lcStoreViweList[nIndex].m_cMixIcon.enabled = (m_lcStoreDataList[nIndex].m_cSkillItemData.m_cWeaponBallUsrd.mixCount > 0);
    }

    /// <summary>
    /// UIがシーンを開く
    /// </summary>
    public override void UIStart()
    {
        // Logs through ServerLogUtil.EasyDevLog and sets the screen title before opening.
        ServerLogUtil.EasyDevLog( "UIWeaponEquip.UIStart" );

        UISceneManager.UITitleChange(EGAMETEXT.STATUS_WEAPONBALL_EQUIP);

        if (GetState() != STATE.Open)
        {
            this.ChangeState(STATE.Open);
        }

        // Order matters: InitStoreView needs the storage list from Init, InitEquipItem needs the
        // slot views Init creates, and SetPlateData needs m_lnEquipList from InitEquipItem.
        Init();
        InitStoreView();
        InitEquipItem();
        SetPlateData();

        // Runs OccurEventUtility's start check after all lists and labels are ready.
        OccurEventUtility.CheckStartEventWeaponEquip();
    }
    /// <summary>
    /// UIがシーンを閉じる
    /// </summary>
    public override void UIClose()
    {
        // Only changes state when not already closed, then returns the scroll view to its start so
        // the next open begins at the top.
        if (GetState() != STATE.Close)
        {
            this.ChangeState(STATE.Close);
        }

        // スクロールViewを位置を戻す
        m_cScrollView.ResetPosition();
    }
    /// <summary>
    /// 移動UIアップデート
    /// </summary>
    void Update()
    {
        //-----------------------------リスト上限を決めて、リスト内は描画しないように検査
        // 選択的に表示するようにする
        m_fViewPosY = -(m_cScrollView.transform.localPosition.y - VIEW_START_Y);
        // The scroll offset is -(scroll y - 200); e.g. scroll y 500 gives -300, so a cell at local
        // y -400 sits at -100, inside [-564, 188), and stays active.
        m_fViewActiveMaxY = VIEW_RANGE_Y;
        m_fViewActiveMinY = -VIEW_SIZE_Y - VIEW_RANGE_Y;

        for (int ii = 0; ii < m_lcStoreDataList.Count; ++ii)
        {
            // 角オブジェクトの現在の位置
            float fItemPosY = m_lcStoreViweList[ii].m_cObject.localPosition.y - m_fViewPosY;

            bool bIsViewON = false;

            // Viweの上下終端表示は常に有効にしておく
            if (ii == 0)
            {
                bIsViewON = true;
            }
            else
                if (ii == (m_lcStoreDataList.Count - 1))
                {
                    bIsViewON = true;
                }
                // リストの中心位置に近い部分は表示する
                else
                    if (fItemPosY >= m_fViewActiveMinY && fItemPosY < m_fViewActiveMaxY)
                    {
                        bIsViewON = true;
                    }

            // Cells whose object is missing or destroyed are skipped when setting visibility.
            if ((UnityEngine.Object)m_lcStoreViweList[ii].m_cObject != (UnityEngine.Object)null)
            {
                m_lcStoreViweList[ii].m_cObject.gameObject.SetActive(bIsViewON);
            }
        }
        //--------------------------------------------------------------------------

        if (m_bComplete == true)
        {
            // Leaves for the weapon detail screen only after the skill-open animation finishes,
            // and only when the ability was open; otherwise the server callback has already
            // changed screens.
            bool bNextSceneReq = false;

            if (m_bPreAbilityOpen == true)
            {
                if (EndAnimation("UISkillEquip_SkillOpen") == true)
                {
                    m_bComplete = false;
                    bNextSceneReq = true;
                }
            }

            if (bNextSceneReq == true)
            {
                StopAnim("UISkillEquip_SkillOpen");
                SetLockClick(false);
                UISceneManager.UIChange(EUI_TYPE.eUIWEAPONDETAIL, true);
            }
        }
    }

    /// <summary>
    /// Plays the first animation state whose name contains the given text, starting at the given
    /// time.
    /// </summary>
    private void StartAnim(string sAnimaName, float time)
    {
        foreach (AnimationState anim in m_cSkillAnimObj.animation)
        {
            if (anim.name.Contains(sAnimaName) == true)
            {
                anim.time = time;
                m_cSkillAnimObj.animation.Play(anim.name);
                break;
            }
        }
    }
    /// <summary>
    /// True when no matching state still has time left (time &lt; length), which includes the case
    /// where no state name matches.
    /// </summary>
    private bool EndAnimation(string sAnimaName)
    {
        foreach (AnimationState anim in m_cSkillAnimObj.animation)
        {
            if (anim.name.Contains(sAnimaName) == true && anim.length > anim.time)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Stops only the first matching state, mirroring StartAnim.
    /// </summary>
    private void StopAnim(string sAnimaName)
    {
        foreach (AnimationState anim in m_cSkillAnimObj.animation)
        {
            if (anim.name.Contains(sAnimaName) == true)
            {
                m_cSkillAnimObj.animation.Stop(anim.name);
                break;
            }
        }
    }

    /// <summary>
    /// 装備チェック
    /// </summary>
    private bool CheckEquipItem(WeaponItemData cCheckData)
    {
        // 格納リストのアイテムが、選択されているスロットに装備できるかどうか

        // 属性はすべて装備可能か？
        bool bAllAtriEquip = false;
        switch (cCheckData.m_cSkillItemData.m_nIconID)
        {
            case WeaponBallIcon.FIRE:
            case WeaponBallIcon.WATER:
            case WeaponBallIcon.ICE:
            case WeaponBallIcon.THUNDER:
            case WeaponBallIcon.GROUND:
                bAllAtriEquip = true;
                break;
        }

        // 属性ならスロット上限一杯でなければ装備できる
        if (bAllAtriEquip == true)
        {
            // 装備リストのやつが、属性スロットは一つしか埋まらないように調べて

            for (int ii = 0; ii < m_lnNewEquipList.Count; ++ii)
            {
                switch (m_lnNewEquipList[ii].m_cSkillItemData.m_nIconID)
                {
                    case WeaponBallIcon.FIRE:
                    case WeaponBallIcon.WATER:
                    case WeaponBallIcon.ICE:
                    case WeaponBallIcon.THUNDER:
                    case WeaponBallIcon.GROUND:
                        // 属性IDがインデックスにされているので、違う属性IDである、＝選択した
                        // インデックスの装備スロットIDではない
                        if (m_lnNewEquipList[ii].m_nEquipIndex != m_nSelect)
                        {
                            return false;
                        }
                        break;
                }
            }
            for (int ii = 0; ii < m_lnEquipList.Count; ++ii)
            {
                switch (m_lnEquipList[ii].m_cSkillItemData.m_nIconID)
                {
                    case WeaponBallIcon.FIRE:
                    case WeaponBallIcon.WATER:
                    case WeaponBallIcon.ICE:
                    case WeaponBallIcon.THUNDER:
                    case WeaponBallIcon.GROUND:
                        if (m_lnEquipList[ii].m_nEquipIndex != m_nSelect)
                        {
                            return false;
                        }
                        break;
                }
            }
        }

        // すでに一度保存済み同じものが保存されていないか？
        for (int ii = 0; ii < m_lnNewEquipList.Count; ++ii)
        {
            if (m_lnNewEquipList[ii].m_nIndex == cCheckData.m_nIndex)
                return false;
        }

        // 最終的に装備可能
        return true;
    }
    /// <summary>
    /// 新規装備リストの送り
    /// </summary>
    private bool SetEquipData(WeaponItemData cAddData, int nEquipIndex)
    {
        // 装備スロット選択カーソルボタンが表示されていなければ装備できない
        if (m_lcEquipViweList[nEquipIndex].m_cCSelectIcon.enabled == false)
            return false;

        bool bExistReverse = false;

        // If another storage item already holds the slot, it takes the incoming item's old slot:
        // e.g. A in slot 2, B unplaced (-1) put into slot 2 leaves A at -1 and B at 2; had B been
        // in slot 4, A would move to 4.
        for (int ii = 0; ii < m_lcStoreDataList.Count; ++ii)
        {
            if (nEquipIndex == m_lcStoreDataList[ii].m_nEquipIndex)      //既にリストに登録があるならば
            {
                //装備情報1を2に渡す
                m_lcStoreDataList[ii].m_nEquipIndex = cAddData.m_nEquipIndex;

                //装備情報2を1に渡す
                cAddData.m_nEquipIndex = nEquipIndex;

                //既に装備されているものを外した事にする
                bExistReverse = true;
            }
        }
        if (bExistReverse == false)
        {
            cAddData.m_nEquipIndex = nEquipIndex;
        }

        // The pending list is rebuilt from every storage item that has a slot, in storage order,
        // so swaps and removals are reflected without tracking them one by one.
        m_lnNewEquipList.Clear();

        //装備できるリストを作る
        for (int ii = 0; ii < m_lcStoreDataList.Count; ++ii)
        {
            if (m_lcStoreDataList[ii].m_nEquipIndex > -1)
            {
                m_lnNewEquipList.Add(m_lcStoreDataList[ii]);
            }
        }

        //データ側のキャラステータスに反映する
        for( int ii = 0; ii < m_cnWeaponEquipCount; ++ii)
        {
            m_cCharaData.m_cUIWeaponSet.SetSkillBord(ii, null);
        }

        for (int ii = 0; ii < m_lnEquipList.Count; ++ii)
        {
            m_cCharaData.m_cUIWeaponSet.SetSkillBord(m_lnEquipList[ii].m_nEquipIndex, m_lnEquipList[ii].m_cSkillItemData);
        }
        for (int ii = 0; ii < m_lnNewEquipList.Count; ++ii)
        {
            m_cCharaData.m_cUIWeaponSet.SetSkillBord(m_lnNewEquipList[ii].m_nEquipIndex, m_lnNewEquipList[ii].m_cSkillItemData);
        }

        // Repaints the slots and the storage grid; SetPlateData is left to the caller.
        ResetEquipItem();
        RefreshStoreView();

        return true;
    }
    /// <summary>
    /// 再装備
    /// </summary>
    /// <param name="nReEquipData"></param>
    private void ReEquipData(WeaponItemData nReEquipData)
    {
        // Finds the storage entry by m_nIndex, clears its slot's marks, removes it from the
        // pending list and sets its slot back to -1.
        for (int ii = 0; ii < m_lcStoreDataList.Count; ++ii)
        {
            if (m_lcStoreDataList[ii].m_nIndex == nReEquipData.m_nIndex)
            {
                m_lcEquipViweList[nReEquipData.m_nEquipIndex].m_cCNewEquip.enabled = false;
                m_lcEquipViweList[nReEquipData.m_nEquipIndex].m_cCSelectIcon.enabled = false;


                m_lcEquipViweList[nReEquipData.m_nEquipIndex].m_cMixIcon.enabled = false;

                // List.Remove matches this object reference; callers pass an entry taken from the
                // storage list, which is the same object held in the pending list.
                m_lnNewEquipList.Remove(nReEquipData);
                m_cCharaData.m_cUIWeaponSet.SetSkillBord(nReEquipData.m_nEquipIndex, null);
                m_lcStoreDataList[ii].m_bEquip = false;
                m_lcStoreDataList[ii].m_nEquipIndex = -1;
                m_lcStoreViweList[ii].m_cCheck.enabled = false;
            }
        }

        // Rewrites the board the same way as SetEquipData, so an existing ball in the freed slot
        // becomes visible again.
        for (int ii = 0; ii < m_cnWeaponEquipCount; ++ii)
        {
            m_cCharaData.m_cUIWeaponSet.SetSkillBord(ii, null);
        }
        for (int ii = 0; ii < m_lnEquipList.Count; ++ii)
        {
            m_cCharaData.m_cUIWeaponSet.SetSkillBord(m_lnEquipList[ii].m_nEquipIndex, m_lnEquipList[ii].m_cSkillItemData);
        }
        for (int ii = 0; ii < m_lnNewEquipList.Count; ++ii)
        {
            m_cCharaData.m_cUIWeaponSet.SetSkillBord(m_lnNewEquipList[ii].m_nEquipIndex, m_lnNewEquipList[ii].m_cSkillItemData);
        }

        ResetEquipItem();
    }

    /// <summary>
    /// 選択
    /// </summary>
    public override void OnClick_Select(GameObject obj, int nSelect)
    {
        int nObjIndex = -1;

        // The cell index comes from the last four characters of the tapped object's name; anything
        // not numeric gives -1.
        if (!int.TryParse(obj.name.Substring(obj.name.Length - 4), out nObjIndex))
        {
            nObjIndex = -1;
        }

        // 常に武器専用スキルの選択は不可能にしておく
        bool isSelect = false;
        // True when some storage item is currently picked for placement.
        for (int ii = 0; ii < m_lcStoreDataList.Count; ++ii)
        {
            if (m_lcStoreDataList[ii].m_bSelect == true)
            {
                isSelect = true;
            }
        }

        // Tapping a greyed item while nothing is picked is refused with the error sound.
        if (m_lcStoreDataList[nSelect].m_bUnLock == true &&
            isSelect == false)
        {
            // 操作不可リストのものなので、BUZZERを鳴らす
            SoundManager.EasyPlaySE(SoundLabel.SE.ERROR01);
            return;
        }

        //選択されたものの中から、対象のオブジェクトを決める
        if (m_lcStoreDataList[nObjIndex].m_bUnLock == false)
        {
            m_lcStoreViweList[nObjIndex].m_cCSelectIcon.enabled = true;
            m_lcStoreDataList[nObjIndex].m_bSelect = true;
            m_lcStoreDataList[nObjIndex].m_bUnLock = false;
            for (int ii = 0; ii < m_lcEquipViweList.Count; ++ii)
            {
                m_lcEquipViweList[ii].m_cCSelectIcon.enabled = true;
            }
            for (int ii = 0; ii < m_lcStoreDataList.Count; ++ii)
            {
                if (m_lcStoreDataList[ii].m_bSelect == false)
                {
                    m_lcStoreViweList[ii].m_cCUnSelect.enabled = true;
                    m_lcStoreDataList[ii].m_bSelect = false;
                    m_lcStoreDataList[ii].m_bUnLock = true;
                }
                SoundManager.EasyPlaySE(SoundLabel.SE.SELECT02);
            }

            int nLockIndex = -1;

            // 属性, もしくはパワー・ウエイトが武器スキル選択に来たのであれば、選択できるものはひとつだけ.
            if (m_lcStoreDataList[nSelect].m_nIconID < WeaponBallIcon.ATTACK)
            {
                // まだ武器専用スキルが入っていなければ固定値を計算します

                // 属性スキルを装備しようとしていたら....
                if (m_lcStoreDataList[nObjIndex].m_nEquipIndex < 0)
                {
                    // 新規パワーとウエイトの入っている武器を外す
                    for (int ii = 0; ii < m_lnNewEquipList.Count; ++ii)
                    {
                        if (m_lnNewEquipList[ii].m_nIconID < WeaponBallIcon.ATTACK)
                        {
                            nLockIndex = m_lnNewEquipList[ii].m_nEquipIndex;
                        }
                    }
                }
                for (int ii = 0; ii < m_lnEquipList.Count; ++ii)
                {
                    if (m_lnEquipList[ii].m_nIconID < WeaponBallIcon.ATTACK)
                    {
                        nLockIndex = m_lnEquipList[ii].m_nEquipIndex;
                    }
                }
            }

            // nLockIndexが-1でなければロック有効
            if (nLockIndex > -1)
            {
                for (int ii = 0; ii < m_lcEquipViweList.Count; ++ii)
                {
                    if (ii == nLockIndex)
                    {
                        m_lcEquipViweList[ii].m_cCSelectIcon.enabled = true;
                    }
                    else
                    {
                        m_lcEquipViweList[ii].m_cCSelectIcon.enabled = false;
                    }
                }
            }
        }
        else
        {
            // Tapping a greyed item while another is picked cancels the whole selection and
            // disarms every slot.
            for (int ii = 0; ii < m_lcEquipViweList.Count; ++ii)
            {
                m_lcEquipViweList[ii].m_cCSelectIcon.enabled = false;
            }
            for (int ii = 0; ii < m_lcStoreDataList.Count; ++ii)
            {
                m_lcStoreViweList[ii].m_cCUnSelect.enabled = false;
                m_lcStoreViweList[ii].m_cCSelectIcon.enabled = false;
                m_lcStoreDataList[ii].m_bSelect = false;
                m_lcStoreDataList[ii].m_bUnLock = false;
            }
            SoundManager.EasyPlaySE(SoundLabel.SE.SELECT02);
        }
    }

    /// <summary>
    /// カテゴリー
    /// 装備スロット外しはこちらに
    /// </summary>
    public override void OnClick_Category(GameObject obj, int nSelect)
    {
        // Tapping a slot means removal only when it holds a pending ball and no storage item is
        // picked; otherwise it is treated as a placement target.
        bool bFlag = false;
        //解除ボタンを押したか判定している出来ると、ハイライトされているか
        for (int ii = 0; ii < m_lnNewEquipList.Count; ++ii)
        {
            if (m_lnNewEquipList[ii].m_nEquipIndex == nSelect)
            {
                bFlag = true;
            }
        }
        for (int ii = 0; ii < m_lcStoreDataList.Count; ++ii)
        {
            if (m_lcStoreDataList[ii].m_bSelect)
            {
                bFlag = false;
            }
        }

        if (bFlag)
        {
            //解除の場合
            for (int ii = 0; ii < m_lcStoreDataList.Count; ++ii)
            {
                // Removes every storage item assigned to this slot, then recomputes the preview.
                if (m_lcStoreDataList[ii].m_nEquipIndex == nSelect)
                {
                    ReEquipData(m_lcStoreDataList[ii]);
                }
            }
            SetPlateData();
            SoundManager.EasyPlaySE(SoundLabel.SE.PANEL02);
        }
        else
        {
            // Remembers the tapped slot and tries to place the picked item there through
            // SetEquipData.
            m_nSelect = nSelect;
            bool bChange = false;

            // どの値が選択してある格納ビューデータで、どの装備スロットボタンが選択してある。
            for (int ii = 0; ii < m_lcStoreDataList.Count; ++ii)
            {
                if (m_lcStoreDataList[ii].m_bSelect)
                {
                    // SetEquipData returns false when the slot was not armed, leaving the
                    // selection in place so the player can tap another slot.
                    bChange = SetEquipData(m_lcStoreDataList[ii], m_nSelect);
                    if (bChange)
                    {
                        m_lcStoreViweList[ii].m_cCheck.enabled = true;

                        SetPlateData();
                        m_bChange = true;
                    }
                }
            }

            // After a successful placement, all slot buttons are disarmed and every storage item
            // is unpicked and ungreyed.
            if (bChange)
            {
                for (int ii = 0; ii < m_lcEquipViweList.Count; ++ii)
                {
                    m_lcEquipViweList[ii].m_cCSelectIcon.enabled = false;
                }

                for (int ii = 0; ii < m_lcStoreDataList.Count; ++ii)
                {
                    m_lcStoreViweList[ii].m_cCUnSelect.enabled = false;
                    m_lcStoreViweList[ii].m_cCSelectIcon.enabled = false;
                    m_lcStoreDataList[ii].m_bSelect = false;
                    m_lcStoreDataList[ii].m_bUnLock = false;
                }
                SoundManager.EasyPlaySE(SoundLabel.SE.PANEL02);
            }
        }
    }
    /// <summary>
    /// その他
    /// </summary>
    /// <param name="obj"></param>
    public override void OnClick_Misc(GameObject obj)
    {
        if (obj.name.Contains("Sort_Button"))
        {
            // The sort key cycles attack, weight, attribute, then back to attack.
            m_nListType++;
            m_nListType = m_nListType % 3;
            switch ((UIStatusUtil.EWEAPON_SORTTYPE)m_nListType)
            {
                case UIStatusUtil.EWEAPON_SORTTYPE.eSORT_ATTACK:
                    // Each sort keeps m_nIndex as tiebreak; m_nIndex is not renumbered here, so
                    // ties keep the order from the last Init.
                    m_lcStoreDataList.Sort(new MultiKeyComp<WeaponItemData>(
                           //幅優先の処理
                           (a, b) => { return -(a.m_cSkillItemData.m_cWeaponBallUsrd.attack - b.m_cSkillItemData.m_cWeaponBallUsrd.attack); },
                           //深さ優先の処理
                           (a, b) => { return (a.m_nIndex - b.m_nIndex); }
                           ));
                    m_cSortLabel.text = GameText.GetInstance().GetText(EGAMETEXT.SORT_ATTACK);
                    break;
                case UIStatusUtil.EWEAPON_SORTTYPE.eSORT_WEIGHT:
                    m_lcStoreDataList.Sort(new MultiKeyComp<WeaponItemData>(
                           //幅優先の処理
                           (a, b) => { return -(a.m_cSkillItemData.m_cWeaponBallUsrd.weight - b.m_cSkillItemData.m_cWeaponBallUsrd.weight); },
                           //深さ優先の処理
                           (a, b) => { return (a.m_nIndex - b.m_nIndex); }
                           ));
                    m_cSortLabel.text = GameText.GetInstance().GetText(EGAMETEXT.SORT_WEIGHT);
                    break;
                case UIStatusUtil.EWEAPON_SORTTYPE.eSORT_ATTR:
                    // Sorts by icon ID descending, so balls with the same icon ID are grouped
                    // together.
                    m_lcStoreDataList.Sort(new MultiKeyComp<WeaponItemData>(
                           //幅優先の処理
                           (a, b) => { return -(a.m_nIconID - b.m_nIconID); },
                           //深さ優先の処理
                           (a, b) => { return (a.m_nIndex - b.m_nIndex); }
                           ));

                    m_cSortLabel.text = GameText.GetInstance().GetText(EGAMETEXT.SORT_EFFECT);
                    break;
            }

            //リフレッシュ !!

            RefreshStoreView();
            SoundManager.EasyPlaySE(SoundLabel.SE.SELECT02);
        }
    }
    /// <summary>
    /// キャンセル
    /// </summary>
    public override void OnClick_Cancel(GameObject obj)
    {
        // Passes the character to GameParamUtil.ReturnEntityWeaponBall before returning to the
        // weapon detail screen without sending anything.
        GameParamUtil.ReturnEntityWeaponBall(m_cCharaData);
        UISceneManager.UIChange(EUI_TYPE.eUIWEAPONDETAIL, true);
        SoundManager.EasyPlaySE(SoundLabel.SE.CANCEL01);
    }
    /// <summary>
    /// 決定(裏通信)
    /// </summary>
    /// <param name="obj"></param>
    public override void OnClick_OK(GameObject obj)
    {
        // Does nothing beyond the enter sound when no ball is pending.
        if (m_lnNewEquipList.Count > 0)
        {
            // When money is short, the dialog receives the shortfall, e.g. price 300 with 120 held
            // gives 180; its callback can open the shop.
            if (GameParam.GetGameMoney() < m_nPrice)
            {
                // ＧＢ足らんよダイアログ表示
                this.UIDialogShow_NoGameMoney(m_nPrice - GameParam.GetGameMoney(), DialogWarningCallBack);
                SetLockClick(true);
                base.OnClick_OK(obj);
            }
            else
                if (m_bChange)
                {
                    // 動作確認を取るダイアログ

                    string gemeText = string.Empty;
                    if (m_lnNewEquipList.Count == 0)
                    {
                        gemeText = GameText.EasyGetText(EGAMETEXT.WEAPON_DIALOG_RELEASE1);
                    }
                    else
                    {
                        // The second confirm text is chosen when any pending ball goes into a slot
                        // that already held a ball, otherwise the first.
                        bool bFlag = false;

                        for (int ii = 0; ii < m_lnNewEquipList.Count; ++ii)
                        {
                            for (int jj = 0; jj < m_lnEquipList.Count; ++jj)
                            {
                                if (m_lnNewEquipList[ii].m_nEquipIndex == m_lnEquipList[jj].m_nEquipIndex)
                                {
                                    bFlag = true;
                                }
                            }
                        }

                        if (bFlag)
                        {
                            gemeText = GameText.EasyGetText(EGAMETEXT.WEAPON_DIALOG_RELEASE2);
                        }
                        else
                        {
                            gemeText = GameText.EasyGetText(EGAMETEXT.WEAPON_DIALOG_RELEASE1);
                        }
                    }

                    // The confirm text carries the price in place of its <num> marker.
                    gemeText = gemeText.Replace("<num>", m_nPrice.ToString());

                    UIDialogShow2(
                        EGAMETEXT.DIALOG_CONFIRM_TITLE,
                        gemeText,
                        EGAMETEXT.YES,
                        EGAMETEXT.NO,
                        DialogFixEquipCallBack);

                    // Clicks stay locked until the dialog callback runs.
                    SetLockClick(true);
                    base.OnClick_OK(obj);
                }
                else
                {
                    SetLockClick(true);
                    base.OnClick_OK(obj);
                }
        }

        SoundManager.EasyPlaySE(SoundLabel.SE.ENTER01);
    }

    /// <summary>
    /// キャラデータセット
    /// </summary>
    public void SetCharaData(CharaEntity cChara)
    {
        // Must be called before UIStart, since Init reads the character's weapon set.
        m_cCharaData = cChara;
    }

    /// <summary>
    ///
    /// 通信コールバック
    /// 
    /// </summary>
    private void DialogConnectingCallBack(APIResult cRet)
    {
        // Starts the skill-open animation from time zero and raises m_bComplete for Update to
        // watch.
        SetLockClick(false);

        StartAnim("UISkillEquip_SkillOpen", 0f);
        m_bComplete = true;

        if (m_bPreAbilityOpen)
        {
            SoundManager.EasyPlaySE(SoundLabel.SE.POWERUP02);
        }

        // フラグを監視して、シーン切り替えの有無を決定する方式
        bool bSceneChange = true;
        // When the ability is open, Update changes screens once the animation ends; otherwise the
        // screen changes at once.
        if (m_bPreAbilityOpen)
        {
            bSceneChange = false;
        }

        if (bSceneChange)
        {
            UISceneManager.UIChange(EUI_TYPE.eUIWEAPONDETAIL, true);
        }
    }

    private void DialogFixEquipCallBack(bool bRet)
    {
        if (bRet == true)
        {
            APIManager cAPIM = APIManager.GetInstance();
            if (cAPIM != null)
            {
                // Passes the character to GameParamUtil.FixEntityWeaponBall before sending the
                // request.
                GameParamUtil.FixEntityWeaponBall(m_cCharaData);

                // Slots without a ball stay string.Empty; existing IDs are written first and
                // pending IDs overwrite them, e.g. existing a in slot 0 with pending b in slot 0
                // and c in slot 3 gives [b, empty, empty, c, empty].
                string[] target = new string[5];
                for (int ii = 0; ii < m_cnWeaponEquipCount; ++ii)
                {
                    target[ii] = string.Empty;
                }
                for (int ii = 0; ii < m_lnEquipList.Count; ++ii)
                {
                    int nIndex = m_lnEquipList[ii].m_nEquipIndex;
                    target[nIndex] = m_lnEquipList[ii].m_cSkillItemData.m_cWeaponBallUsrd.ID;
                }

                for (int ii = 0; ii < m_lnNewEquipList.Count; ++ii)
                {
                    target[m_lnNewEquipList[ii].m_nEquipIndex] = m_lnNewEquipList[ii].m_cSkillItemData.m_cWeaponBallUsrd.ID;
                }

                // The request carries the character ID and all five slot IDs;
                // DialogConnectingCallBack handles the reply.
                cAPIM.EquipWeaponBall(DialogConnectingCallBack, m_cCharaData.m_cCharaUsrd.ID, target);
            }
        }

        // Clicks are unlocked whether the player chose yes or no.
        SetLockClick(false);
    }

    /// <summary>
    ///
    /// Bゲーム入手買い物リンク
    /// 
    /// </summary>
    private void DialogWarningCallBack(bool bRet)
    {
        // Choosing yes opens the shop, sets its title and asks the top menu, when registered, to
        // show its shop sprite.
        if (bRet == true)
        {
            // ショップへ
            UISceneManager.UIChange(EUI_TYPE.eUISHOP, true);
            UISceneManager.UITitleChange(EGAMETEXT.UI_SHOP_TOP);

            UIMenuTop uitop = UISceneManager.GetUIBase(EUI_TYPE.eUIMENUTOP) as UIMenuTop;
            if (uitop != null)
            {
                uitop.ShowShopSprite();
            }
        }

        // Unlocks clicks that OnClick_OK locked before showing this dialog.
        SetLockClick(false);
    }
}
