/*
 * Lists the foods sold on the result screen, with each row cloned from a hidden template plate.
 * Start hides the template, records its position and registers the panel. UIStart opens the panel,
 * plays the window sound and calls SetupList. SetupList runs once and clones one plate per
 * sold-food entry from GameParam, stepping each by m_fOffsetY. Each row looks up its food in
 * ShopDatabaseManager and shows the icon, name, unit price times count and the total.
 */
using UnityEngine;

public class UIResultSalesDetail : UIPartsBase {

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
        /// nID selects the food in the shop database and nCount is the number sold; all widget
        /// filling happens here.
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
                else if( Target.name == "Label_StockCount" )
                {
                    m_cDetailRight = Target.GetComponent<UILabel>();
                }
            }

            // If the database or the food is missing, the row keeps the template's icon and texts.
            if( ShopDatabaseManager.GetInstance() != null )
            {

                ShopFood cInfo = ShopDatabaseManager.GetInstance().GetFood( m_nFoodID );
                if( cInfo != null )
                {
                    m_cIcon.spriteName = cInfo.TexName;
                    m_cName.text = cInfo.Name;
                    // The template text holds <num1> and <num2> placeholders. Example: price 120
                    // and count 3 give "120" and "3" here, and the right label shows 360.
                    string sText = m_cDetailLeft.text;
                    // An empty format string gives the same general number format as ToString()
                    // with no argument.
                    sText = sText.Replace("<num1>", cInfo.Price.ToString(string.Empty));
                    sText = sText.Replace("<num2>", m_nCount.ToString());
                    m_cDetailLeft.text = sText;
                    m_cDetailRight.text = (cInfo.Price * m_nCount).ToString();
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

    void Start()
    {
        m_eState = STATE.Close;
        m_cPlateBase.SetActive(false);
        UISceneManager.AddUI( this, EUI_TYPE.eUIRESULT_SALES );
        m_bSetup = false;

        m_vBasePos = m_cPlateBase.transform.localPosition;
       
    }


    public void SetupList()
    {
        if( m_bSetup == true )
        {
            return;
        }

        m_bSetup = true;

        // The count and each entry come from GameParam, indexed 0 to nNum − 1; with a count of
        // zero, no rows are built.
        int nNum = GameParam.GetResultSellFoodDataNum();


        Vector3 vPos = m_vBasePos;

        m_lSushiList.Capacity = nNum;
        for( int i = 0; i < nNum; i++ )
        {
            ResultSellFood cData = GameParam.GetResultSellFoodData(i);

            GameObject Plate = Instantiate(m_cPlateBase) as GameObject;
	        // Assigning transform.parent keeps the world scale, so the local scale is reset to one
	        // before the plate is positioned.
	        Plate.transform.parent = m_cPlateBase.transform.parent;
	        Plate.transform.localScale = GlobalParam.vOne;
	        Plate.transform.localPosition = vPos;
	        Plate.SetActive(true);

            m_lSushiList.Add( new UIListData(Plate, cData.m_nID, cData.m_nNum) ); 

            // Each row sits one m_fOffsetY further along y than the previous one, starting at the
            // template's recorded position.
            vPos.y += m_fOffsetY;
        }
    }
    /// <summary>
    /// Closes this panel, plays the enter sound and then re-enables clicks on the main result UI if
    /// it is registered.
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
