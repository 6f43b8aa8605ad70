/*
 * Lists challenge results on the result screen, using a fixed set of row objects assigned in the
 * inspector. UIStart opens the panel, plays the window sound and calls SetupList. The first
 * SetupList call builds one UIListData per row from GalaxyManager's challenge parameters and sets
 * the challenge-set title; later calls only refresh each existing row's icons. OnClick_OK closes
 * the panel, plays the enter sound and unlocks the result UI.
 */
using UnityEngine;

public class UIResultQuestDetail : UIPartsBase {

    public class UIListData
    {
        public GameObject m_cObject;
        public UISprite m_cSushiIcon;
        public UILabel m_cName;
        public UILabel m_cCount;
        public UILabel m_cReward;
        public UISprite m_cMoneyIcon;
        public UISprite m_cGiftIcon;
        private ChallengeParameter m_cChallenge;

        /// <summary>
        /// Finds its widgets among the row's direct children by name. The title, reward and
        /// progress texts are set only here, while icon visibility is left to RefreshView so that
        /// it can be run again.
        /// </summary>
        public UIListData( GameObject obj, ChallengeParameter cChallenge )
        {
            m_cObject = obj;
            m_cChallenge = cChallenge;

            for( int i = 0; i < m_cObject.transform.childCount; i ++ )
            {
                Transform Target = m_cObject.transform.GetChild( i );

                if( Target.name == "Label_QuestTitle" )
                {
                    m_cName = Target.GetComponent<UILabel>();
                }
                else if ( Target.name == "Label_Count")
                {
                    m_cCount = Target.GetComponent<UILabel>();
                }
                else if ( Target.name == "Sprite_CheckIcon" )
                {
                    m_cSushiIcon = Target.GetComponent<UISprite>();
                }
                else if( Target.name == "Label_RewradItem" )
                {
                    m_cReward = Target.GetComponent<UILabel>();
                }
                else if( Target.name == "Sprite_ItemIcon" )
                {
                    m_cMoneyIcon = Target.GetComponent<UISprite>();
                }
                else if( Target.name == "Sprite_giftIcon" )
                {
                    m_cGiftIcon = Target.GetComponent<UISprite>();
                }
            }

            m_cName.text = m_cChallenge.m_cDetail;
            m_cReward.text = m_cChallenge.m_cReward;
            m_cCount.text = m_cChallenge.m_cProgress;
            int nID = m_cChallenge.m_nFoodID;
            // The check-icon sprite is chosen from the challenge's food ID; RefreshView decides
            // whether it is visible.
            m_cSushiIcon.spriteName = ShopDatabaseManager.EasyGetFoodIconName(nID);

            RefreshView();
        }

        /// <summary>
        /// Recomputes only icon visibility from m_cChallenge; the texts set in the constructor are
        /// not touched.
        /// </summary>
        public void RefreshView()
        {
            // The check icon is visible only for a cleared challenge.
            m_cSushiIcon.enabled = m_cChallenge.m_bClear;

          
            // A money reward shows the money icon and any other reward type shows the gift icon,
            // so exactly one of the two is visible.
            bool bMoney = (m_cChallenge.m_eRewardType == EGIFT_TYPE.GAME_MONEY);
            m_cMoneyIcon.enabled = bMoney;
            m_cGiftIcon.enabled = !(bMoney);
        }
    }
    [SerializeField] private System.Collections.Generic.List< GameObject > m_cQuestObject;
    [SerializeField] private UILabel m_cChallengeLabel;

    private bool m_bSetup;
    private System.Collections.Generic.List<UIListData> m_lListData = new System.Collections.Generic.List<UIListData>();

    public override void UIStart()
    {
        ChangeState( STATE.Open);

        SoundManager.EasyPlaySE(SoundLabel.SE.WINDOW01, null, false, 0.0f );

        this.SetupList();
    }



    void Start()
    {
        m_eState = STATE.Close;

        UISceneManager.AddUI( this, EUI_TYPE.eUIRESULT_QUESTDETAIL );
        m_bSetup = false;

       
    }

    /// <summary>
    /// The first call builds the rows; each later call only refreshes the rows that already exist.
    /// </summary>
    public void SetupList()
    {
        if( m_bSetup == true )
        {
            foreach(UIListData list in m_lListData)
            {
                list.RefreshView();
            }
            return;
        }

        // Set before InitQuest, so a first call that finds no GalaxyManager still counts as set
        // up, and later calls then refresh an empty list.
        m_bSetup = true;

        InitQuest();
    }


    private void InitQuest()
    {
        GalaxyManager cGalaxyManager = GalaxyManager.s_cInstance;
        if(cGalaxyManager != null)
        {
            ChallengeParameter [] aChallenge = cGalaxyManager.GetChallengeParameter();
        
            // One row per inspector object, paired by index, so the challenge array must have at
            // least as many entries as m_cQuestObject.
            for( int i = 0; i < m_cQuestObject.Count; i++ )
            {
                m_lListData.Add( new UIListData( m_cQuestObject[i], aChallenge[i] ) );
            }

            // The title comes from a text ID supplied by GalaxyManager and is set only on the
            // first build.
            m_cChallengeLabel.text = GameText.EasyGetText( cGalaxyManager.GetChallengeSetNameID() );
        }
    }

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
