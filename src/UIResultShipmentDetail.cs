/*
 * Lists the foods shipped on the result screen, cloning one hidden template plate per entry in the
 * same way as the sales list. The count and the entries come from GameParam's action-food data.
 * Each row shows the unit price times count with a "× 0.1" suffix, and its right label shows a
 * tenth of the total. Start must run before the one-time SetupList, which UIStart calls after
 * opening the panel. OnClick_OK closes the panel and unlocks the result UI.
 */
using UnityEngine;

public class UIResultShipmentDetail : UIPartsBase {

    public class UIListData
    {
        public GameObject m_cObject;
        public UISprite m_cIcon;
        public UILabel m_cName;
        public UILabel m_cDetailLeft;
        public UILabel m_cDetailRight;

        private int m_nFoodID;
        private int m_nCount;

        /// <summary>
        /// Fills the row's widgets from the shop database entry for nID; if that entry is missing,
        /// the template texts are kept.
        /// </summary>
        public UIListData( GameObject obj, int nID, int nCount )
        {
            m_cObject = obj;
            m_nFoodID = nID;
            m_nCount = nCount;

            for( int i = 0; i < m_cObject.transform.childCount; i++ )
            {
                Transform Target = m_cObject.transform.GetChild( i );

                if( Target.name == "Sprite_ShushiIcon" )
                {
                    m_cIcon = Target.GetComponent< UISprite >();
                }
                else if( Target.name == "Label_Name" )
                {
                    m_cName = Target.GetComponent<UILabel>();
                }
                else if( Target.name == "Label_MoneyCount" )
                {
                    m_cDetailLeft = Target.GetComponent<UILabel>();
                }
                else if( Target.name == "Label_SalesCount" )
                {
                    m_cDetailRight = Target.GetComponent<UILabel>();
                }
            }

            if( ShopDatabaseManager.GetInstance() != null )
            {
                ShopFood cInfo = ShopDatabaseManager.GetInstance().GetFood( m_nFoodID );
                if( cInfo != null )
                {
                    m_cIcon.spriteName = cInfo.TexName;
                    m_cName.text = cInfo.Name;
                    string sText = m_cDetailLeft.text;
                    sText = sText.Replace("<num1>", cInfo.Price.ToString(string.Empty));
                    sText = sText.Replace("<num2>", m_nCount.ToString());
                    // The KAKERU text and "0.1" are appended after the placeholders are filled, so
                    // the displayed expression reads as the price times the count times 0.1.
                    m_cDetailLeft.text = sText + GameText.EasyGetText(EGAMETEXT.KAKERU) + "0.1";
                    // Integer arithmetic: the product is computed first and then divided by 10,
                    // truncating. Example: price 125 and count 3 give 375 / 10 = 37.
                    int nPrice = cInfo.Price*m_nCount/10;
                    m_cDetailRight.text = nPrice.ToString();
                }
            }
        }
    }



    [SerializeField] private float m_fOffsetY;
    [SerializeField] private GameObject m_cPlateBase;

    private bool m_bSetup;
    private System.Collections.Generic.List< UIListData > m_lSushiList = new System.Collections.Generic.List< UIListData >();
    private Vector3 m_vBasePos = GlobalParam.vZero;

    public override void UIStart()
    {
        ChangeState( STATE.Open);

        SoundManager.EasyPlaySE(SoundLabel.SE.WINDOW01, null, false, 0.0f );

        this.SetupList();
    }

    /// <summary>
    /// Hides the template so that only clones appear, and records its position before SetupList can
    /// run.
    /// </summary>
    void Start()
    {
        m_eState = STATE.Close;
        m_cPlateBase.SetActive(false);
        UISceneManager.AddUI( this, EUI_TYPE.eUIRESULT_SHIPMENT );
        m_bSetup = false;

        m_vBasePos = m_cPlateBase.transform.localPosition;
       
    }


    /// <summary>
    /// Builds the rows once; later calls return at once even if GameParam's data has changed.
    /// </summary>
    public void SetupList()
    {
        if( m_bSetup == true )
        {
            return;
        }

        m_bSetup = true;

        // Action-food entries are read by index 0 to nNum − 1; a count of zero leaves the list
        // empty.
        int nNum = GameParam.GetActionFoodNum();


        Vector3 vPos = m_vBasePos;

        m_lSushiList.Capacity = nNum;
        for( int i = 0; i < nNum; i++ )
        {
            ActionFood cData = GameParam.GetActionFood(i);

            GameObject Plate = Instantiate(m_cPlateBase) as GameObject;
	        // Clones share the template's parent; the local scale is reset because assigning
	        // parent keeps the world scale.
	        Plate.transform.parent = m_cPlateBase.transform.parent;
	        Plate.transform.localScale = GlobalParam.vOne;
	        Plate.transform.localPosition = vPos;
	        Plate.SetActive(true);

            m_lSushiList.Add( new UIListData(Plate, cData.m_nID, cData.m_nNum) ); 

            vPos.y += m_fOffsetY;
        }
    }
    /// <summary>
    /// Closes this panel, plays the enter sound and unlocks clicks on the main result UI when that
    /// UI is found.
    /// </summary>
    public override void OnClick_OK( GameObject obj)
    { 
        ChangeState( STATE.Close );

        SoundManager.EasyPlaySE(SoundLabel.SE.ENTER01, null, false, 0.0f );

        UIResult cUI = UISceneManager.GetUIBase(EUI_TYPE.eUIRESULT) as UIResult;
        if( cUI != null )
        {
            cUI.SetLockClick( false );
        }
	}
}
