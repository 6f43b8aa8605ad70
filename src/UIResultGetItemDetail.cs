/*
 * Shows the rewards earned on the result screen as a vertical list of rows, each cloned from a
 * hidden template plate. Start hides the template, records its local position and registers the
 * panel with UISceneManager. SetupList runs once per panel, guarded by m_bSetup: it gathers the
 * clear reward and the non-null challenge rewards, then clones one plate per reward, each
 * m_fOffsetY further along y. Each UIListData finds the labels and icon among its plate's children
 * by name and fills them according to the reward type. OnClick_OK closes the panel and unlocks
 * clicks on the main result UI.
 */
using UnityEngine;

public class UIResultGetItemDetail : UIPartsBase
{

    /// <summary>
    /// Binds one cloned plate to one reward; all of the work is done in the constructor, and the
    /// object is only kept in the panel's list afterwards.
    /// </summary>
    public class UIListData
    {
        public GameObject m_cObject;
        public UISprite m_cIcon;
        public UILabel m_cIconLeft;
        public UILabel m_cIconRight;
        public UILabel m_cName;
        public UILabel m_cDetailLeft;

        private RewardData m_cReward;

        public UIListData(GameObject obj, RewardData cReward)
        {
            m_cObject = obj;
            m_cReward = cReward;


            // Only direct children are searched, and a name that is not found leaves its field
            // null. The plate template must therefore hold children with these names for the
            // reward types that write to them.
            for( int i = 0; i < m_cObject.transform.childCount; i++ )
            {
                Transform Target = m_cObject.transform.GetChild( i );

                if( Target.name == "Sprite_Icon" )
                {
                    m_cIcon = Target.GetComponent< UISprite >();
                }
                else if( Target.name == "Label_Name" )
                {
                    m_cName = Target.GetComponent<UILabel>();
                }
                else if( Target.name == "Label_DetailLeft" )
                {
                    m_cDetailLeft = Target.GetComponent<UILabel>();
                }
                else if( Target.name == "Label_IconLeft" )
                {
                    m_cIconLeft = Target.GetComponent<UILabel>();
                }
                else if( Target.name == "Label_IconRight" )
                {
                    m_cIconRight = Target.GetComponent<UILabel>();
                    // The right-hand icon label is hidden for every reward type and is not used
                    // again below.
                    m_cIconRight.enabled = false;
                }
            }



            // The icon is set before the type switch, so even a type that only logs an error still
            // shows its icon.
            UIManager.SetRewardIconSprite(m_cIcon, m_cReward);
           
            switch( m_cReward.m_eType )
            {
                case EGIFT_TYPE.GAME_MONEY:
                {
                    m_cName.text = GameText.EasyGetText(EGAMETEXT.REWARD);
                    m_cIconLeft.text = m_cReward.m_nNum.ToString();
                    // For game money the icon-side number is filled but hidden, so the amount
                    // shows only in the detail label.
                    m_cIconLeft.enabled = false;
                    m_cDetailLeft.text = m_cReward.m_nNum.ToString();
                }
                break;
                case EGIFT_TYPE.PAID_POINT_FREE:
                {
                    m_cName.text = GameText.EasyGetText(EGAMETEXT.NAME_PAID_POINT);
                    m_cIconLeft.text = m_cReward.m_nNum.ToString();
                    m_cDetailLeft.text = m_cReward.m_nNum.ToString();
                }
                break;
                case EGIFT_TYPE.GAME_WEAPON_BALL:
                {
                    if( m_cReward.m_cWeaponBall != null && m_cReward.m_cWeaponBall.m_cWeaponBallUsrd != null )
                    {
                        WeaponBallUsrd cUsrd = m_cReward.m_cWeaponBall.m_cWeaponBallUsrd;
                        CharaAttrData cAttrData = CharaData.GetAttrData(cUsrd.attr);

                        m_cName.text = GameText.EasyGetText(EGAMETEXT.WEAPONBALL);
                        
                        // The detail label's current text serves as a template with <name> and
                        // <num> placeholders. Each plate is a fresh clone of the template, so the
                        // label still holds its placeholder text at this point.
                        string sText = m_cDetailLeft.text;

                        // Attribute data is found for attr 0 and 1 (no attribute) too, so only an
                        // attribute above 1 shows its power; other balls show attack or weight.
                        if( cAttrData != null && cUsrd.attr > 1 )
                        {
                            m_cIconLeft.text = cUsrd.attrPower.ToString();
                            sText = sText.Replace("<name>", GameText.EasyGetText(cAttrData.GetNameID()));
                            sText = sText.Replace("<num>", cUsrd.attrPower.ToString());
                            m_cDetailLeft.text = sText;
                        }
                        else if (cUsrd.attack > 0)
                        {
                            m_cIconLeft.text = cUsrd.attack.ToString();
                            sText = sText.Replace("<name>", GameText.EasyGetText(EGAMETEXT.POWER));
                            sText = sText.Replace("<num>", cUsrd.attack.ToString());
                            m_cDetailLeft.text = sText;
                        }
                        else
                        {
                            m_cIconLeft.text = cUsrd.weight.ToString();
                            sText = sText.Replace("<name>", GameText.EasyGetText(EGAMETEXT.WEIGHT));
                            sText = sText.Replace("<num>", cUsrd.weight.ToString());
                            m_cDetailLeft.text = sText;
                        }
                    }
                    else
                    {
                        // Without ball data the name and detail labels keep the template's text;
                        // only the icon has been set.
                        DBGLog.Error(DBGLog.ECATEGORY.eUI, "UIResultGetItemDetail error! m_cReward.m_cWeaponBall == null!!" );
                    }
                }
                break;
                case EGIFT_TYPE.BOOST_EXPERIENCE_TWO:
                {
                    m_cName.text = GameText.EasyGetText(EGAMETEXT.NAME_BOOST_ITEM_EXP_X2);
                    m_cIconLeft.text = m_cReward.m_nNum.ToString();
                    m_cDetailLeft.text = m_cReward.m_nNum.ToString();
                }
                break;
                case EGIFT_TYPE.BOOST_MONEY_TWO:
                {
                    m_cName.text = GameText.EasyGetText(EGAMETEXT.NAME_BOOST_ITEM_MONEY_X2);
                    m_cIconLeft.text = m_cReward.m_nNum.ToString();
                    m_cDetailLeft.text = m_cReward.m_nNum.ToString();
                }
                break;

                // These types, and any type not listed, only log an error, so the row keeps the
                // template's texts next to the icon set above.
                case EGIFT_TYPE.PAID_POINT:
                case EGIFT_TYPE.GAME_STALL_PART:
                case EGIFT_TYPE.GAME_STALL_WEAPON:
                case EGIFT_TYPE.GAME_STALL_COLOR:
                case EGIFT_TYPE.GAME_SKILL_ITEM:
                case EGIFT_TYPE.GAME_CHARACTER:
                default:
                {
                    DBGLog.Error(DBGLog.ECATEGORY.eUI, "UIResultGetItemDetail error! m_cReward.m_eType = " + m_cReward.m_eType.ToString() );
                }
                break;
            }
        }

    }

    /// <summary>
    /// Added to y once per row, so a negative value stacks the rows downward from the template's
    /// position.
    /// </summary>
    [SerializeField] private float m_fOffsetY;
    [SerializeField] private GameObject m_cPlateBase;

    private bool m_bSetup;
    private System.Collections.Generic.List< UIListData > m_lSushiList = new System.Collections.Generic.List< UIListData >();
    private Vector3 m_vBasePos = GlobalParam.vZero;

    /// <summary>
    /// Start must run before SetupList, because SetupList clones from m_vBasePos, which is recorded
    /// here. The template is hidden so that only the clones appear.
    /// </summary>
    void Start()
    {
        m_eState = STATE.Close;
        m_cPlateBase.SetActive(false);
        UISceneManager.AddUI( this, EUI_TYPE.eUIRESULT_GETITEM );
        m_bSetup = false;

        m_vBasePos = m_cPlateBase.transform.localPosition;
       
    }


    /// <summary>
    /// Builds the rows only on the first call; later calls return at once, so rewards that change
    /// afterwards are not shown.
    /// </summary>
    public void SetupList()
    {
        if( m_bSetup == true )
        {
            return;
        }

        m_bSetup = true;


        //クエストクリア報酬
        System.Collections.Generic.List< RewardData > lReward = new System.Collections.Generic.List< RewardData >(8);

        // The clear reward comes first, so it occupies the row at the template's position. A
        // reward with type NONE is skipped so that it gets no empty row.
        RewardData clear = GameParam.GetResultClearReward();
        if( clear != null && clear.m_eType != EGIFT_TYPE.NONE )
        {
            lReward.Add( clear );
        }


        // Null entries in the challenge reward array are skipped and take no row or slot.
        RewardData [] aChallengeReward = GameParam.GetResultChallengeReward();
        if(aChallengeReward != null)
        {
            foreach( RewardData value in aChallengeReward )
            {
                if( value != null )
                {
                    lReward.Add( value );
                }
            }
        }

        Vector3 vPos = m_vBasePos;

        // Example: one clear reward and two challenge rewards give three plates, at base y, base y
        // + offset and base y + 2 × offset.
        m_lSushiList.Capacity = lReward.Count;
        for( int i = 0; i < lReward.Count; i++ )
        {
            RewardData cReward = lReward[ i ];

            GameObject Plate = Instantiate(m_cPlateBase) as GameObject;
	        // Clones are placed under the template's parent so they share its layout space.
	        // Assigning transform.parent keeps the world scale, so the local scale is reset to one
	        // afterwards.
	        Plate.transform.parent = m_cPlateBase.transform.parent;
	        Plate.transform.localScale = GlobalParam.vOne;
	        Plate.transform.localPosition = vPos;
	        Plate.SetActive(true);

            m_lSushiList.Add( new UIListData(Plate, cReward) ); 

            vPos.y += m_fOffsetY;
        }
    }
    /// <summary>
    /// Closes this panel first, then re-enables clicks on the main result UI; if that UI is not
    /// registered, only the close happens.
    /// </summary>
    public override void OnClick_OK( GameObject obj)
    { 
        ChangeState( STATE.Close );

        UIResult cUI = UISceneManager.GetUIBase(EUI_TYPE.eUIRESULT) as UIResult;
        if( cUI != null )
        {
            cUI.SetLockClick( false );
        }
	}


}
