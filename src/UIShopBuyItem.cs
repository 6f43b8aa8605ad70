/*
 * Builds the in-game item shop by cloning a template plate once per shop entry and lets the user
 * spend paid points on boosts or game money. Start stacks the clones vertically and binds each to
 * an ItemData that picks its icon from the entry's item and effect type. A tap checks the
 * paid-point balance, then the cap on the resulting holding, and shows a buy confirmation, a cap
 * error or a shortfall prompt. The confirmation's yes calls BuyPaidItem, and PurchaseCallback
 * reports the result. SetLockClick is set at the start of a tap and released by whichever dialog
 * or API callback ends that path.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class UIShopBuyItem : UIPartsBase {
    [SerializeField]
    UnityEngine.GameObject m_cPlateBase;
    [SerializeField]
    UIScrollView m_cScrollView;
    private List<ItemData> m_listData = new List<ItemData>();
    private int m_nSelectIndex;
    [SerializeField]
    float m_fOffsetY = -135f;

    public class ItemData {
        public UILabel m_cName;
        public UILabel m_cPrice;
        public UISprite m_cIcon;
        UISprite m_cHideSprite;

        public InGameShopData m_cData;

        /// <summary>
        /// Children are matched by name. Any other child with a UIButton is renamed to Select plus
        /// a two-digit nIndex (index 3 gives Select03), so each clone's button gets a distinct
        /// name.
        /// </summary>
        public ItemData(InGameShopData cData,GameObject cParent,int nIndex) {
            m_cData = cData;
            for (int i = 0; i < cParent.transform.childCount; i++) {
                Transform target = cParent.transform.GetChild(i);
                if(target.name=="InfoLabel"){
                    m_cName = target.GetComponent<UILabel>();
                }
                else if(target.name=="MoneyLabel") {
                    m_cPrice = target.GetComponent<UILabel>();
                }
                else if(target.name=="Icon") {
                    m_cIcon = target.GetComponent<UISprite>();
                }
                else if(target.name=="Hide_Sprite_UnSelect") {
                    m_cHideSprite = target.GetComponent<UISprite>();
                }
                else {
                    UIButton button = target.GetComponent<UIButton>();
                    if(button!=null) {
                        button.name = "Select" + nIndex.ToString("00");
                    }
                }
            }
            m_cName.text = m_cData.GetItemName();
            m_cPrice.text = m_cData.GetPrice().ToString();
            // Item type 0 uses effect type 0 or 1 to pick one of the two boost icons, and item
            // type 1 uses the money icon. Any other combination keeps the sprite copied from the
            // template.
            switch(m_cData.GetItemType()) {
                case 0:
                    {
                        switch (m_cData.GetEffectType()) {
                            case 0:
                                {
                                    m_cIcon.spriteName = "ui_ingameshop_item_01";
                                }break;
                            case 1:
                                {
                                    m_cIcon.spriteName = "ui_ingameshop_item_02";
                                }break;
                        }
                    }break;
                case 1:
                    {
                        m_cIcon.spriteName = "ui_common_iconmoney_01";
                    }break;
            }
        }

        public void SetHide(bool bHide){
            m_cHideSprite.enabled = bHide;
        }

        public bool GetHide() {
            return m_cHideSprite.enabled;
        }
        
        public int GetPrice() {
            return m_cData.GetPrice();
        }
    }

	void Start () {
        m_eState = STATE.Close;
        UISceneManager.AddUI( this, EUI_TYPE.eUISHOP_ITEM );

        //オプション。ゲーム内課金
        Vector3 vPos = m_cPlateBase.transform.localPosition;
        // nCreateCount advances only for non-null entries, so it equals each ItemData's index in
        // m_listData.
        int nCreateCount = 0;
        if (ShopDatabaseManager.GetInstance() != null) {
            InGameShopData[] data = ShopDatabaseManager.GetInstance().GetInGameShopList();
            if (data != null){
                for (int i = 0; i < data.Length; i++) {
                    InGameShopData cData = data[i];
                    if(cData == null) {
                        continue;
                    }
                    GameObject newObj = UnityEngine.Object.Instantiate(m_cPlateBase) as GameObject;
                    newObj.transform.parent = m_cPlateBase.transform.parent;
                    newObj.transform.localScale = GlobalParam.vOne;
                    newObj.transform.localPosition = vPos;
                    newObj.SetActive(true);
                    m_listData.Add(new ItemData(cData, newObj, nCreateCount));
                    nCreateCount++;
                    // Each clone sits m_fOffsetY below the previous one. With the default of -135
                    // and a template at y 0, the clones land at 0, -135, -270 and so on.
                    vPos.y += m_fOffsetY;
                }
            }
        }
        m_cPlateBase.SetActive(false);
    }

    public override void UIStart() {
		ServerLogUtil.EasyDevLog("UIShopBuyItem.UIStart");
        m_cScrollView.SetDragAmount(0f,0f,false);
		if( GetState() != STATE.Open ) {
            ChangeState( STATE.Open );
        }
        SoundManager.EasyPlaySE( SoundLabel.SE.WINDOW01,null );
        Update_ListHide();
        OccurEventUtility.CheckStartEventShopTop();
    }

	private void Update_ListHide(){
    }

	public override void UIClose() {
        if( GetState() != STATE.Close ) {
            ChangeState( STATE.Close );
        }
	}

	public override void OnClick_Select(GameObject obj,int nNum) {
        m_nSelectIndex = nNum;

        //未購入アイテム2なら押せないようにする
        if(m_listData[m_nSelectIndex].GetHide()==true) {
            return;
        }

        SoundManager.EasyPlaySE( SoundLabel.SE.SELECT02,null );
        string s;
        if( MonoBehaviourSingleton<UIManager>.Instance != null ) {
            // The lock taken here is released by whichever dialog or callback ends this tap; on
            // the buy path it stays on until PurchaseCallback.
            SetLockClick(true);
            //所持有料ポイントで購入可能かチェック
            bool bPaidPoint = GameParam.GetTotalPaidPoint()>=m_listData[m_nSelectIndex].GetPrice();
            UISystemDialog dialog = MonoBehaviourSingleton<UIManager>.Instance.GetSystemDialog();

            if(bPaidPoint) {
                //購入不可なら出ないので、入っている量をチェック
                int value = 0;
                InGameShopData cData = m_listData[m_nSelectIndex].m_cData;
                bool bMaxOver = false;
                string errorMessage=string.Empty;
                // Boosts of either effect may not exceed 999 held, and game money may not exceed
                // 999999999. Example: 995 held plus a pack of 10 gives 1005, so the cap message
                // appears instead of the confirmation. An item or effect type outside these cases
                // leaves bMaxOver false.
                switch(cData.GetItemType()) {
                    case 0:
                        switch (cData.GetEffectType()) {
                            case 0:
                                value = cData.GetAddNum() + GameParam.GetBoostItem( EBOOST_ITEM_TYPE.eEXP_X2 );
                                bMaxOver = value > 999;
                                errorMessage = GameText.EasyGetText( EGAMETEXT.PAID_POINT_MAX_2 );
                                break;
                            case 1:
                                value = cData.GetAddNum() + GameParam.GetBoostItem( EBOOST_ITEM_TYPE.eGAME_MONEY_X2 );
                                bMaxOver = value > 999;
                                errorMessage = GameText.EasyGetText( EGAMETEXT.PAID_POINT_MAX_3 );
                                break;
                        }
                    break;
                    case 1:
                        value = cData.GetAddNum() + GameParam.GetGameMoney();
                        bMaxOver = value > 999999999;
                        errorMessage = GameText.EasyGetText(EGAMETEXT.PAID_POINT_MAX_4);
                        break;
                }

                if(bMaxOver==false) {
                    s = GameText.EasyGetText( EGAMETEXT.SHOP_BUY_CHECK );
                    s = s.Replace("<name>",m_listData[m_nSelectIndex].m_cData.GetDialogItemName());
                    s = s.Replace("<num>",m_listData[m_nSelectIndex].m_cData.GetPrice().ToString());
                    dialog.ShowButton2( GameText.EasyGetText( EGAMETEXT.UI_SHOP_BUY_ITEM ), s, GameText.EasyGetText(EGAMETEXT.YES),GameText.EasyGetText(EGAMETEXT.NO),CheckBuyCallback);  
                    UISceneManager.ClickLockMenuTop( true );
                }
                else {
                    dialog.ShowButton1( GameText.EasyGetText( EGAMETEXT.UI_SHOP_BUY_ITEM ), errorMessage, GameText.EasyGetText(EGAMETEXT.OK),(ret) =>
                    {
                        SetLockClick(false);
                    } ); 
                }
            }
            else {
                // The shortfall is shown to the user: a price of 300 with 120 points gives 180,
                // which is substituted for <paid>.
                int nValue = m_listData[m_nSelectIndex].GetPrice()-GameParam.GetTotalPaidPoint();
                s = GameText.EasyGetText(EGAMETEXT.CL_NO_POINT);
                s = s.Replace("<paid>",nValue.ToString());
                dialog.ShowButton2( GameText.EasyGetText( EGAMETEXT.UI_SHOP_BUY_ITEM ), s, GameText.EasyGetText(EGAMETEXT.YES), GameText.EasyGetText(EGAMETEXT.NO), DialogNotEnoughMoneyCallback );  
            }
            return;
        }
	}

    /// <summary>
    /// Yes keeps both locks on and starts BuyPaidItem with the entry's ID; no releases both.
    /// </summary>
    void CheckBuyCallback(bool bRet) {
        if (bRet) {
            //購入
            if (APIManager.GetInstance() != null) {
                InGameShopData cData = m_listData[m_nSelectIndex].m_cData;
                APIManager.GetInstance().BuyPaidItem( PurchaseCallback, cData.GetID());
                UISceneManager.ClickLockMenuTop( true );
            }
        } else {
            SetLockClick(false);
            UISceneManager.ClickLockMenuTop( false );
        }
    }

    /// <summary>
    /// Yes leaves for the shop top, calls ShowShopSprite on the menu top and opens the age
    /// selection, leading the user toward buying paid points.
    /// </summary>
    void DialogNotEnoughMoneyCallback(bool bRet) {
        SetLockClick(false);
        if (bRet) {
            UISceneManager.UIChange( EUI_TYPE.eUISHOP,true );
            UISceneManager.UITitleChange( EGAMETEXT.UI_SHOP_TOP );
            UIMenuTop top = UISceneManager.GetUIBase(EUI_TYPE.eUIMENUTOP) as UIMenuTop;
            if( top!=null ) {
                top.ShowShopSprite();
            }
            UIShop cShop = UISceneManager.GetUIBase(EUI_TYPE.eUISHOP) as UIShop;
            if(cShop!=null) {
                cShop.ShowAgeSelect();
            }
        }
    }

	public override void OnClick_Cancel(GameObject obj) {
        SoundManager.EasyPlaySE( SoundLabel.SE.CANCEL01,null );
        UISceneManager.UIChange( EUI_TYPE.eUISHOP,true );
        UISceneManager.UITitleChange( EGAMETEXT.UI_SHOP_TOP );
	}


    /// <summary>
    /// Both locks are released before the result dialog appears. The success text names the item at
    /// m_nSelectIndex, which still holds the tapped row.
    /// </summary>
    private void PurchaseCallback(APIResult result) {
        SetLockClick(false);
        UISceneManager.ClickLockMenuTop(false);
        if(result.m_eClientResult==EAPI_CL_RESULT.eOK) {
            string s = GameText.EasyGetText( EGAMETEXT.UI_SHOP_BUY_END );
            s = s.Replace("<name>",m_listData[m_nSelectIndex].m_cData.GetDialogItemName());
            UISystemDialog dialog = MonoBehaviourSingleton<UIManager>.Instance.GetSystemDialog();
            dialog.ShowButton1( GameText.EasyGetText( EGAMETEXT.DIALOG_CONFIRM_TITLE ), s, GameText.EasyGetText(EGAMETEXT.OK),(ret) => {} );

            

            Update_ListHide();
        } else {
            string s = GameText.EasyGetText( EGAMETEXT.UI_SHOP_BUY_ERROR );
            UISystemDialog dialog = MonoBehaviourSingleton<UIManager>.Instance.GetSystemDialog();
            dialog.ShowButton1( GameText.EasyGetText( EGAMETEXT.DIALOG_CONFIRM_TITLE ), s, GameText.EasyGetText(EGAMETEXT.OK),(ret) => {} );    
        }
	}

}
