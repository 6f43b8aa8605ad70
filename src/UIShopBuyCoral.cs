/*
 * Lists paid-point packs on a fixed set of panels and limits each purchase by the age bracket and
 * the running payment total. Start binds one ListData per shop entry to a pre-placed panel and
 * deactivates unused panels. UIStart locks input, asks the server to recover pending purchases and
 * recomputes which rows are shaded. A tap repeats the same bracket check and rejects a purchase
 * that would push held points past 99999; otherwise it locks input and calls PurchasePaidPoint.
 * PurchaseCallback then unlocks, reports the result and refreshes the shading, or on failure
 * offers another recovery pass.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIShopBuyCoral : UIPartsBase {
    [SerializeField]
    UIScrollView m_cScrollView;
    [SerializeField]
    List<GameObject> m_listPanel = new List<GameObject>();
    private List<ListData> m_listData = new List<ListData>();
    private int m_nSelectIndex;
    [SerializeField]
    public int m_nListCount = 6;
    private EBOTTON_AGETYPE m_eAgeType;

    /// <summary>
    /// Wraps one panel: it finds the labels and the shade sprite by child name and pairs them with
    /// the shop entry and, when found, the store's product info.
    /// </summary>
    public class ListData {
        UILabel m_cInfoLabel;
        UILabel m_cMoneyLabel;
        public ChargeShopData m_cData;
        UISprite m_cHideSprite;
        StoreProductInfo m_cStoreProductInfo;

        public ListData(GameObject obj,ChargeShopData cData) {
            m_cData = cData;
            for (int i = 0; i < obj.transform.childCount; i++) {
                Transform target = obj.transform.GetChild(i);
                if(target.name=="InfoLabel"){
                    m_cInfoLabel = target.GetComponent<UILabel>();
                }
                else if(target.name=="MoneyLabel") {
                    m_cMoneyLabel = target.GetComponent<UILabel>();
                }
                else if(target.name=="Hide_Sprite_UnSelect") {
                    m_cHideSprite = target.GetComponent<UISprite>();
                }
            }
            m_cInfoLabel.text = m_cData.GetItemName();
            // The label takes the shop entry's own price, while the limit checks use GetPrice
            // below.
            m_cMoneyLabel.text = m_cMoneyLabel.text.Replace("<num>", m_cData.GetPrice().ToString());
            //費用はストア課金の日本円を利用するように変更
            m_cStoreProductInfo = StoreManager.GetProductInfo(m_cData.GetItemID());
        }

        /// <summary>
        /// 課金アイテムの値段を取得(Storeマスタがない場合、Assetの値段をお使いください)
        /// </summary>
        /// <returns></returns>
        public int GetPrice() {
            int price;
            // The store price is used only if product info exists and its price string parses as
            // an integer. For example, "480" gives 480, while a missing record or a string with a
            // currency sign falls back to the shop entry's price.
            if (m_cStoreProductInfo != null && int.TryParse(m_cStoreProductInfo.price, out price)) {
	        	return price;
	        }
	        return m_cData.GetPrice();
        }

        /// <summary>
        /// Without store product info the row is always shaded whatever bHide says, so
        /// OnClick_Select ignores taps on it.
        /// </summary>
        public void SetHide(bool bHide){
            //マスタが読み込んでいない場合は常に非表示
            if(m_cStoreProductInfo != null) {
                m_cHideSprite.enabled = bHide;
			}else {
                m_cHideSprite.enabled = true;
			}
        }

        public bool GetHide() {
            return m_cHideSprite.enabled;
        }

    }

	void Start () {
        m_eState = STATE.Close;
        UISceneManager.AddUI( this, EUI_TYPE.eUISHOP_PAID_POINT );

        // Every non-null entry is counted, even those beyond the panel count, but only entries
        // that fit get a ListData, so indices in m_listData match panel indices.
        int nSpawnCount = 0;
        if( ShopDatabaseManager.GetInstance()!=null ) {
            ChargeShopData[] data = ShopDatabaseManager.GetInstance().GetChargeShopList();
            if(data!=null) {
                for (int i = 0; i < data.Length;i++){
                    ChargeShopData cData = data[i];
                    if (cData == null) {
                        continue;
                    }
                    if (nSpawnCount < m_listPanel.Count) {
                        m_listData.Add(new ListData(m_listPanel[nSpawnCount], cData));
                    }
                    nSpawnCount++;
                }
            }
        }
        // Panels with no entry are deactivated; if there are more entries than panels, this loop
        // does nothing.
        for (int i = nSpawnCount; i < m_listPanel.Count; i++) {
            m_listPanel[i].SetActive(false);
        }
    }

    public void SetAgeType(EBOTTON_AGETYPE eType) {
        m_eAgeType = eType;
    }

    public override void UIStart() {
		ServerLogUtil.EasyDevLog("UIShopBuyCoral.UIStart");
        m_cScrollView.SetDragAmount(0f,0f, false);
		if( GetState() != STATE.Open ) {
            ChangeState( STATE.Open );
        }
        SoundManager.EasyPlaySE( SoundLabel.SE.WINDOW01,null );

        if( APIManager.GetInstance()!=null ) {
            SetLockClick(true);
            // Input stays locked until APIPurchasePaidPointRecoveryCallback runs; if APIManager is
            // absent, no lock is taken.
            APIManager.GetInstance().PurchasePaidPointRecovery( APIPurchasePaidPointRecoveryCallback );
        }
        // Shading is computed now from the current totals and again in the recovery callback.
        Update_ListHide();
    }

	/// <summary>
	/// 支払総額で表示非表示を切り替える　
	/// (購入可能かどうかも、GameParam.GetPaymentTotal()を使いお願いします)
	/// </summary>
	private void Update_ListHide(){
        for (int i = 0; i < m_listData.Count; i++) {
            ListData data = m_listData[i];

            bool bCheck=false;
            // Example: in the lowest bracket, a payment total of 4000 plus a price of 1200 gives
            // 5200, which is over 5000, so the row is shaded. The middle bracket allows up to
            // 20000 and the top bracket has no limit.
            int nTotalPaid = GameParam.GetPaymentTotal() + data.GetPrice();
            // Any other m_eAgeType value, including eCLOSE, leaves bCheck false and shades every
            // row.
            switch (m_eAgeType) {
                case EBOTTON_AGETYPE.eBOTTON_AGEMIN:
                    bCheck = nTotalPaid <= 5000;
                    break;
                case EBOTTON_AGETYPE.eBOTTON_AGEMIDDLE:
                    bCheck = nTotalPaid <= 20000;
                    break;
                case EBOTTON_AGETYPE.eBOTTON_AGEMAX:
                    bCheck = true;
                    break;
            }

            data.SetHide(!bCheck);
        }
    }

    /// <summary>
    /// Both outcomes release the locks and refresh the shading in the same way.
    /// </summary>
    private void APIPurchasePaidPointRecoveryCallback(APIResult result) {
        if( result.m_eClientResult == EAPI_CL_RESULT.eOK ) {
            SetLockClick( false );
            UISceneManager.ClickLockMenuTop( false );
        } else {
            SetLockClick( false );
            UISceneManager.ClickLockMenuTop( false );
        }

        Update_ListHide();
    }

	public override void UIClose() {
        if( GetState() != STATE.Close ) {
            ChangeState( STATE.Close );
        }
	}

	public override void OnClick_Select(GameObject obj,int nNum) {
        // nNum is used directly as an index into m_listData, so it must be below the number of
        // bound rows.
        m_nSelectIndex = nNum;
        //未購入アイテム2なら押せないようにする
        if (m_listData[m_nSelectIndex].GetHide() == true) {
            return;
        }

        SoundManager.EasyPlaySE( SoundLabel.SE.SELECT02,null );
        if( MonoBehaviourSingleton<UIManager>.Instance!=null ) {
            //支払総額で購入制限をする
            ListData data = m_listData[m_nSelectIndex];
            bool bCheck=false;
            // Same bracket check as Update_ListHide, repeated so the tap is judged by the totals
            // at the moment of the click.
            int nTotalPaid = GameParam.GetPaymentTotal() + data.GetPrice();
            switch( m_eAgeType ) {
                case EBOTTON_AGETYPE.eBOTTON_AGEMIN:
                    bCheck = nTotalPaid <= 5000;
                    break;
                case EBOTTON_AGETYPE.eBOTTON_AGEMIDDLE:
                    bCheck = nTotalPaid <= 20000;
                    break;
                case EBOTTON_AGETYPE.eBOTTON_AGEMAX:
                    bCheck = true;
                    break;
            }
            //購入可能か
            if(bCheck) {
                //99999を超えていたらアイテムの購入は不可
                int nTotal = data.m_cData.GetAddNum() + GameParam.GetPaidPoint();
                // Example: holding 99500 points and choosing a pack that adds 600 gives 100100,
                // which exceeds 99999, so the limit dialog appears instead of a purchase.
                bool bMaxOver = nTotal > 99999;
                if (bMaxOver==false) {
                    if (APIManager.GetInstance() != null) {
                        SetLockClick(true);
                        UISceneManager.ClickLockMenuTop(true);
                        ChargeShopData cData = m_listData[m_nSelectIndex].m_cData;
                        // Both locks stay on until PurchaseCallback releases them. m_nSelectIndex
                        // must not change before then, because the callback reads it for the item
                        // name.
                        APIManager.GetInstance().PurchasePaidPoint( PurchaseCallback, cData.GetItemID());
                    }
                }
                else {
                    UISystemDialog dialog = MonoBehaviourSingleton<UIManager>.Instance.GetSystemDialog();
                    dialog.ShowButton1( GameText.EasyGetText( EGAMETEXT.DIALOG_CONFIRM_TITLE ), GameText.EasyGetText( EGAMETEXT.PAID_POINT_MAX_1 ), GameText.EasyGetText(EGAMETEXT.OK),NotPurchaseCallback);
                }
            } else {
                UISystemDialog dialog = MonoBehaviourSingleton<UIManager>.Instance.GetSystemDialog();
                dialog.ShowButton1( GameText.EasyGetText( EGAMETEXT.DIALOG_CONFIRM_TITLE ), GameText.EasyGetText( EGAMETEXT.UI_SHOP_BUY_PAID_POINT_NOT_PURCHASE ), GameText.EasyGetText(EGAMETEXT.OK),NotPurchaseCallback);
            }
            return;
        }
	}
    /// <summary>
    /// Closing either rejection dialog releases this screen's click lock.
    /// </summary>
    private void NotPurchaseCallback(bool ret) {
        SetLockClick(false);
    }

	public override void OnClick_Cancel(GameObject obj) {
        SoundManager.EasyPlaySE( SoundLabel.SE.CANCEL01,null );
        UISceneManager.UIChange( EUI_TYPE.eUISHOP,true );
        UISceneManager.UITitleChange( EGAMETEXT.UI_SHOP_TOP );
	}

    private void PurchaseCallback(APIResult result) {
        SetLockClick(false);
        UISceneManager.ClickLockMenuTop(false);
        if(result.m_eClientResult==EAPI_CL_RESULT.eOK) {
            string s = GameText.EasyGetText( EGAMETEXT.UI_SHOP_BUY_END );
            // m_nSelectIndex still holds the tapped row, since input was locked while the purchase
            // ran.
            s = s.Replace("<name>",m_listData[m_nSelectIndex].m_cData.GetDialogItemName());
            UISystemDialog dialog = MonoBehaviourSingleton<UIManager>.Instance.GetSystemDialog();
            dialog.ShowButton1( GameText.EasyGetText( EGAMETEXT.DIALOG_CONFIRM_TITLE ), s, GameText.EasyGetText(EGAMETEXT.OK),(ret) => {} );

            Update_ListHide();
        } else {
            string s = GameText.EasyGetText( EGAMETEXT.UI_SHOP_BUY_ERROR );
            UISystemDialog dialog = MonoBehaviourSingleton<UIManager>.Instance.GetSystemDialog();
            // Pressing OK re-locks input and runs recovery again; its callback releases the locks
            // and refreshes the shading.
            dialog.ShowButton1( GameText.EasyGetText( EGAMETEXT.DIALOG_CONFIRM_TITLE ), s, GameText.EasyGetText(EGAMETEXT.OK),(ret) =>
            {
                if( APIManager.GetInstance() != null ) {
                    UISceneManager.ClickLockMenuTop( true );
                    SetLockClick( true );
                    APIManager.GetInstance().PurchasePaidPointRecovery( APIPurchasePaidPointRecoveryCallback );
                }
            } );    
        }
	}
}
