/*
 * Shows a character's five stats after a level-up, each with its new value and the amount gained.
 * Show copies the current stats, runs the level-up and item-ball parameter updates on the
 * character, then builds one UIListData per stat from the before and after values. Each row uses
 * the m_cParent entry at its Status index, and the character's event image is loaded from
 * Resources. OnClick_OK closes the panel, plays the enter sound and unlocks the result UI.
 */
using UnityEngine;


public class UIResultLevelUpStatus : UIPartsBase {

    public class UIListData
    {
        public GameObject m_cParent;

        public UISprite m_cUpIcon;
        public UILabel m_cValue;
        public UILabel m_cAddValue;

        /// <summary>
        /// Example: nValue 120 and nNewValue 135 give the value label "135" and the plus label
        /// "15", and both the plus label and the icon are shown; equal values hide the plus label
        /// and icon.
        /// </summary>
        public UIListData( GameObject obj, int nValue, int nNewValue )
        {
            m_cParent = obj;

            for( int i = 0; i < m_cParent.transform.childCount; i++ )
            {
                Transform Target = m_cParent.transform.GetChild( i );

                if( Target.name == "Label_Val" )
                {
                    m_cValue = Target.GetComponent< UILabel >();
                }
                else if( Target.name == "Label_PlusVal" )
                {
                    m_cAddValue = Target.GetComponent<UILabel>();
                }
                else if( Target.name == "Sprite_PlusIcon" )
                {
                    m_cUpIcon = Target.GetComponent<UISprite>();
                }
            }

            m_cValue.text = nNewValue.ToString();
            m_cAddValue.text = (nNewValue - nValue).ToString();

            bool val = nNewValue != nValue;
            m_cAddValue.enabled = val;
            m_cUpIcon.enabled = val;
        }
    }
    
    /// <summary>
    /// Each value is an index into m_cParent, so the inspector list must hold at least five entries
    /// in this order.
    /// </summary>
    enum Status
    {
        HP,
        ATK,
        DEF,
        CRT,
        SATK,
    }


    [SerializeField] private System.Collections.Generic.List<GameObject> m_cParent;
    [SerializeField] private UITexture m_cChara;


    private System.Collections.Generic.List< UIListData > m_lListData = new System.Collections.Generic.List<UIListData>();
    
   // Use this for initialization
	void Start()
    {
		
        m_eState = STATE.Close;
        UISceneManager.AddUI( this, EUI_TYPE.eUIRESULT_LEVELUPSTATUS );
	}

    public void Show( CharaEntity cChara )
    {
        ChangeState( STATE.Open );

        int nHP = cChara.m_nLife;
        int nATK = cChara.m_nAttack;
        int nDEF = cChara.m_nDefense;
        int nCRT = cChara.m_nCritical;
        int nSATK = cChara.m_nSkill;

        // The stats are copied into locals before these calls because the calls change the same
        // character fields that are read afterwards as the new values.
        GameParamUtil.UpdateParameterLevelUp( cChara );
        GameParamUtil.UpdateParameterItemBall( cChara );

        m_lListData.Add( new UIListData( m_cParent[ (int)Status.HP ], nHP, cChara.m_nLife ) );
        m_lListData.Add( new UIListData( m_cParent[ (int)Status.ATK ], nATK, cChara.m_nAttack ) );
        m_lListData.Add( new UIListData( m_cParent[ (int)Status.DEF ], nDEF, cChara.m_nDefense ) );
        m_lListData.Add( new UIListData( m_cParent[ (int)Status.CRT ], nCRT, cChara.m_nCritical ) );
        m_lListData.Add( new UIListData( m_cParent[ (int)Status.SATK ], nSATK, cChara.m_nSkill ) );

        // Loaded through Resources.Load with the path from the character's parameters; if no asset
        // matches, the texture becomes null.
        m_cChara.mainTexture = Resources.Load( cChara.m_cCharaParam.GetEventImageFilePath() ) as Texture2D;
    }
    public override void OnClick_OK( GameObject obj)
    { 
        this.ChangeState( STATE.Close );


        SoundManager.EasyPlaySE(SoundLabel.SE.ENTER01, null, false, 0.0f );

        UIResult cUI = UISceneManager.GetUIBase(EUI_TYPE.eUIRESULT) as UIResult;
        if( cUI != null )
        {
            cUI.SetLockClick( false );
        }
	}

}
