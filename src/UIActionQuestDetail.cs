/*
 * Shows a window of challenge rows filled from GalaxyManager's challenge array, along with a set
 * name and a cleared count. Awake publishes one instance in s_cInstance, and the static Easy*
 * wrappers do nothing until it is set. Each UIListData finds its labels and icons by searching a
 * row object's hierarchy by node name. It then renders one challenge according to the contents
 * mode: REWARD shows the reward text and a money or gift icon, and PROGRESS shows the progress
 * text. Rows are built lazily on the first AppActive or AppDeactive. Update refreshes them every
 * frame only while the window is slid in and updates are switched on. OK and Cancel both toggle
 * the slide.
 */
using UnityEngine;
using System.Collections.Generic;


// ------------------------------
// アクションチャレンジ情報 UI
// ------------------------------
public class UIActionQuestDetail : UIPartsBase
{
    //===========================================
    // サブクラス
    //===========================================

    public enum ECONTENTS_MODE
    {
        /// <summary>
        /// UpdateChallenge tests only for REWARD and PROGRESS, so UNDEFINE and NONE both blank the
        /// reward and progress text and hide both reward icons.
        /// </summary>
        UNDEFINE = 0,
        NONE,
        REWARD,
        PROGRESS,
    }


    //===========================================
    // サブクラス
    //===========================================
    public class UIListData
    {
        /// <summary>
        /// Root of one row; SearchNode scans it and its descendants.
        /// </summary>
        public GameObject m_cObject;

        public UISprite m_cSushiIcon;                   // 職人アイコン
        public UILabel m_cName;                         // チャレンジ名
        public UILabel m_cCount;                        // カウント
        public UILabel m_cReward;                       // 報酬

        public UISprite m_cMoneyIcon;                   // お金アイコン
        public UISprite m_cGiftIcon;                    // ギフトアイコン

        /// <summary>
        /// Last challenge passed to UpdateChallenge; a null value renders the row empty.
        /// </summary>
        private ChallengeParameter m_cChallenge;


        public UIListData( GameObject cObject )
        {
            m_cObject = cObject;
            m_cChallenge = null;

            if( m_cObject != null )
            {
                SearchNode( m_cObject.transform );
            }
        }

        /// <summary>
        /// Walks depth-first over the node and all its descendants, root included. Names must match
        /// exactly as written, and a later node with the same name overwrites an earlier match.
        /// </summary>
        public void SearchNode( Transform cTrans )
        {
            if( cTrans == null )
            {
                return;
            }

            if (cTrans.name == "Label_QuestTitle")
            {
                m_cName = cTrans.GetComponent<UILabel>();
            }
            else if (cTrans.name == "Label_Count")
            {
                m_cCount = cTrans.GetComponent<UILabel>();
            }
            else if (cTrans.name == "Sprite_CheckIcon")
            {
                m_cSushiIcon = cTrans.GetComponent<UISprite>();
            }
            else if (cTrans.name == "Label_RewradItem")
            {
                m_cReward = cTrans.GetComponent<UILabel>();
            }
            else if (cTrans.name == "Sprite_ItemIcon")
            {
                m_cMoneyIcon = cTrans.GetComponent<UISprite>();
            }
            else if (cTrans.name == "Sprite_giftIcon")
            {
                m_cGiftIcon = cTrans.GetComponent<UISprite>();
            }

            int nNum = 0;
            nNum = cTrans.childCount;

            for( int i = 0; i < nNum; i++ )
            {
                Transform cChildTrans = cTrans.GetChild( i );
                SearchNode( cChildTrans );
            }
        }


        /// <summary>
        /// Each part is skipped when SearchNode did not find it, so rows with fewer nodes still
        /// work.
        /// </summary>
        public void UpdateChallenge( ChallengeParameter cChallenge, ECONTENTS_MODE eMode )
        {
            m_cChallenge = cChallenge;

            //---------------------
            // チャレンジ名
            //---------------------
            if( m_cName != null )
            {
                // The name is shown in every mode, unlike the reward and progress text.
                if( m_cChallenge != null )
                {
                    m_cName.text = m_cChallenge.m_cDetail;
                }
                else
                {
                    m_cName.text = string.Empty;
                }
            }


            //---------------------
            // 報酬数
            //---------------------
            if( m_cReward != null )
            {
                // Reward text appears only in REWARD mode with a challenge present; every other
                // case clears it.
                if( eMode == ECONTENTS_MODE.REWARD )
                {
                    if( m_cChallenge != null )
                    {
                        m_cReward.text = m_cChallenge.m_cReward;
                    }
                    else
                    {
                        m_cReward.text = string.Empty;
                    }
                }
                else
                {
                    m_cReward.text = string.Empty;
                }
            }


            //---------------------
            // 進捗状況
            //---------------------
            if( m_cCount != null )
            {
                if( eMode == ECONTENTS_MODE.PROGRESS )
                {
                    if( m_cChallenge != null )
                    {
                        m_cCount.text = m_cChallenge.m_cProgress;
                    }
                    else
                    {
                        m_cCount.text = string.Empty;
                    }
                }
                else
                {
                    m_cCount.text = string.Empty;
                }
            }


            //---------------------
            // 職人アイコン
            //---------------------
            if( m_cSushiIcon != null )
            {
                if( m_cChallenge != null )
                {
                    // The check icon is visible only for cleared challenges, and its sprite comes
                    // from the challenge's food ID.
                    m_cSushiIcon.enabled = m_cChallenge.m_bClear;
                    m_cSushiIcon.spriteName = ShopDatabaseManager.EasyGetFoodIconName( m_cChallenge.m_nFoodID );
                }
                else
                {
                    m_cSushiIcon.enabled = false;
                }
            }


            //---------------------
            // 報酬アイコン表示
            //---------------------
            bool bMoney = false;
            // bMoney is true only for GAME_MONEY, so in REWARD mode any other reward type shows
            // the gift icon. A null challenge also shows the gift icon.
            if( m_cChallenge != null && m_cChallenge.m_eRewardType == EGIFT_TYPE.GAME_MONEY )
            {
                bMoney = true;
            }


            // お金アイコン
            if( m_cMoneyIcon != null )
            {
                if( eMode == ECONTENTS_MODE.REWARD  )
                {
                    m_cMoneyIcon.enabled = bMoney;
                }
                else
                {
                    m_cMoneyIcon.enabled = false;
                }
            }

            // ギフトアイコン
            if (m_cGiftIcon != null)
            {
                if (eMode == ECONTENTS_MODE.REWARD)
                {
                    m_cGiftIcon.enabled = !bMoney;
                }
                else
                {
                    m_cGiftIcon.enabled = false;
                }
            }
        }
    }


    //===========================================
    // メンバー変数
    //===========================================

    // Start 時にアクティブ状態にしてください
    static UIActionQuestDetail s_cInstance = null;



    /// <summary>
    /// One row is built from each object, in list order, and row i shows challenge i.
    /// </summary>
    [SerializeField]
    private List<GameObject> m_cQuestObject;

    [SerializeField]
    private UILabel m_cLabelNumQuest;              // 達成チャレンジ数

    [SerializeField]
    private UILabel m_cChallengeLabel;             // チャレンジセット名

    /// <summary>
    /// Records whether CreateChallenge has built the rows. Start resets it to false.
    /// </summary>
    private bool m_bSetup;


    // シーンによってコンテンツの表示を変えたいのでこの呼び出しが欲しい...
    public ECONTENTS_MODE m_eContentsMode = ECONTENTS_MODE.NONE;


    // ステージモードでの表示更新をさせたいので、外側で制御できるようにしたいact-273
    bool m_bUpdate;

    /// <summary>
    /// Set by SetExec, which gates the per-frame refresh in Update together with m_bUpdate.
    /// </summary>
    bool m_bWindowIn;

    /// <summary>
    /// Showing activates the GameObject before AppActive runs; hiding leaves the GameObject active
    /// and only closes or moves the window.
    /// </summary>
    public static void EasyAppSetActive( bool bTrue, bool bImmidiate = false )
    {
        if( s_cInstance != null )
        {
            if( bTrue )
            {
                s_cInstance.gameObject.SetActive( true );
                s_cInstance.AppActive();
            }
            else
            {
                s_cInstance.AppDeactive( bImmidiate );
            }
        }
    }


    // 開いたページのコンテンツモードを伝達
    public static void EasySetContentsMode( ECONTENTS_MODE eMode )
    {
        if( s_cInstance != null )
        {
            s_cInstance.SetContentsMode( eMode );
        }
    }


    /// <summary>
    /// The flag is read by OnClick_OK and OnClick_Cancel; AppActive turns it on and AppDeactive
    /// turns it off.
    /// </summary>
    public static void EasySetButtonEnable( bool bTrue )
    {
        if( s_cInstance != null )
        {
            s_cInstance.SetButtonEnable( bTrue );
        }
    }


    bool m_bButtonEnable;
    public void SetButtonEnable( bool bTrue )
    {
        m_bButtonEnable = bTrue;
    }

    /// <summary>
    /// Changing the mode re-renders the rows immediately instead of waiting for Update.
    /// </summary>
    void SetContentsMode( ECONTENTS_MODE eMode )
    {
        m_eContentsMode = eMode;


        UpdateChallenge();
    }




    /// <summary>
    /// Rebuilt by CreateChallenge; its count follows m_cQuestObject, not the number of challenges.
    /// </summary>
    List<UIListData> m_lListData = new List<UIListData>();

	
    // Start 時に s_cInstance をセットしないと機能しません
    protected override void Awake()
    {
		// The first instance to wake stays registered, and later instances do not replace it.
		if(s_cInstance == null)
		{
			s_cInstance = this;
		}

        base.Awake();
	}


    /// <summary>
    /// m_bWindowIn resets to false only when the state actually changes to Open. The window
    /// therefore opens collapsed and Update skips refreshing until SetExec(true).
    /// </summary>
    void AppActive()
    {
        if( !m_bSetup )
        {
            CreateChallenge();

            m_bSetup = true;
        }


        UpdateChallenge();


        m_bUpdate = true;

        SetButtonEnable( true );


        if( m_eState != STATE.Open )
        {
            ChangeState( STATE.Open );
            m_bWindowIn = false;
        }
    }


    /// <summary>
    /// AppDeactive also builds the rows if needed, so a first call that hides the window still
    /// leaves them filled.
    /// </summary>
    void AppDeactive( bool bImmidiate )
    {
        if( !m_bSetup )
        {
            CreateChallenge();

            m_bSetup = true;
        }


        UpdateChallenge();


        m_bUpdate = false;

        SetButtonEnable( false );

        if( bImmidiate )
        {
            // Immediate hiding moves the window to x = -2000 and sets Close directly, without the
            // transition that ChangeState would run.
            s_cInstance.transform.localPosition = new Vector3( -2000.0f, 0.0f, 0.0f );
            m_eState = STATE.Close;
        }
        else
        {
            if( m_eState != STATE.Close )
            {
                ChangeState( STATE.Close );
            }
        }
    }


    /// <summary>
    /// Empty overrides; opening and closing are handled through AppActive and AppDeactive.
    /// </summary>
    public override void UIStart()
    {
    }

    public override void UIClose()
    {
    }


    // Use this for initialization
    protected void Start()
    {
        // The window starts closed with no rows built, so the first AppActive runs
        // CreateChallenge.
        m_eState = STATE.Close;


        m_bSetup = false;
    }
	
	// Update is called once per frame
	protected void Update ()
    {
        // Both flags must be true; either one alone stops the per-frame refresh.
        if (!m_bWindowIn)
        {
            return;
        }


        if (!m_bUpdate)
        {
            return;
        }

        UpdateChallenge();
	}


    /// <summary>
    /// Clearing first keeps a rebuild from duplicating rows. The set name starts blank and the
    /// counter starts at 0 until UpdateChallenge fills them.
    /// </summary>
    void CreateChallenge()
    {
        if( m_lListData != null )
        {
            m_lListData.Clear();
        }

        if( m_cQuestObject != null )
        {
            for( int i = 0; i < m_cQuestObject.Count; i++ )
            {
                UIListData cData = new UIListData( m_cQuestObject[i] );

                if( m_lListData != null )
                {
                    m_lListData.Add( cData );
                }
            }
        }


        if( m_cChallengeLabel != null )
        {
            m_cChallengeLabel.text = string.Empty;
        }


        if( m_cLabelNumQuest != null )
        {
            int nNum = 0;
            string cText = null;

            // The "<num>" tag in the localized text is replaced with the count, here 0.
            cText = GameText.EasyGetText( EGAMETEXT.ACTION_QUEST_NUM );
            cText = GameTextUtil.ConvTextTag( cText, "<num>", nNum.ToString() );
            m_cLabelNumQuest.text = cText;
        }
    }



    // 表示更新
    public void UpdateChallenge()
    {
        // Counts cleared challenges among the challenges that have a row. A challenge beyond the
        // last row is not counted.
        int nChallengeNum = 0;

        string cText = null;


        // チャレンジデータ取得
        if( m_lListData == null )
        {
            return;
        }

        // Without a GalaxyManager the rows, set name and count keep their previous values.
        GalaxyManager cGalaxyMgr = GalaxyManager.s_cInstance;
        if( cGalaxyMgr == null )
        {
            return;
        }

        ChallengeParameter[] cChallenge = cGalaxyMgr.GetChallengeParameter();



        // リストに反映
        if( m_lListData != null )
        {
            for( int i = 0; i < m_lListData.Count; i++ )
            {
                // The rows are matched to challenges by index; rows beyond the challenge array and
                // null entries render as empty rows.
                ChallengeParameter cParam = ( i < cChallenge.Length ) ? cChallenge[i] : null;
                m_lListData[i].UpdateChallenge( cParam, m_eContentsMode );

                // Only non-null cleared entries count; for example, three rows with clear flags
                // true, false, true give 2.
                if( cParam != null && cParam.m_bClear )
                {
                    nChallengeNum++;
                }
            }
        }


        // チャレンジセット名
        if( m_cChallengeLabel != null )
        {
            // The set name is looked up from the text ID that GalaxyManager supplies.
            m_cChallengeLabel.text = GameText.EasyGetText( cGalaxyMgr.GetChallengeSetNameID() );
        }


        // チャレンジ達成数
        if( m_cLabelNumQuest != null )
        {
            cText = GameText.EasyGetText( EGAMETEXT.ACTION_QUEST_NUM );
            cText = GameTextUtil.ConvTextTag( cText, "<num>", nChallengeNum.ToString() );
            m_cLabelNumQuest.text = cText;
        }
    }


    public static void EasySetExec(bool bTrue)
    {
        if (s_cInstance != null)
        {
            s_cInstance.SetExec(bTrue);
        }
    }

    /// <summary>
    /// Each call plays the slide animation and the select sound, even when the flag value does not
    /// change.
    /// </summary>
    public void SetExec(bool bTrue)
    {
        m_bWindowIn = bTrue;
        if (m_bWindowIn)
        {
            UIUtility.EasyStartAnime(animation, "UIActionQuestDetail_WindowIn", 0.0f, false);
        }
        else
        {
            UIUtility.EasyStartAnime(animation, "UIActionQuestDetail_WindowOut", 0.0f, false);
        }

        SoundManager.EasyPlaySE(SoundLabel.SE.SELECT02, null, false, 0.0f);
    }

    /// <summary>
    /// OKをクリックしたお。
    /// </summary>
    /// <param name="obj"></param>
    public override void OnClick_OK(GameObject obj)
    {
        // OK and Cancel act the same way: when buttons are enabled, each flips the slide state.
        if (!m_bButtonEnable)
        {
            return;
        }


        SetExec(!m_bWindowIn);
    }

    /// <summary>
    /// Cancelをクリックしたお。
    /// </summary>
    /// <param name="obj"></param>
    public override void OnClick_Cancel(GameObject obj)
    {
        if (!m_bButtonEnable)
        {
            return;
        }


        SetExec(!m_bWindowIn);
    }
}
