/*
 * Runs the "others" menu: a scrollable list of buttons whose index, passed to OnClick_Select,
 * either opens a web page or shows a child panel. Full-screen children (option, both books, gift
 * box) close this menu first. Overlay children (information, resource confirm, credit) leave it
 * open but disable its buttons and scroll view. A child signals that it has finished through the
 * static RequestReturnLevel flag, which Update reads each frame. While the menu is running it is
 * re-enabled in place; once its close animation has finished it reopens fully.
 */
using UnityEngine;

public class UIOthersTop : UIPartsBase
{
  //---------------------------------------------
  // ÉÅÉjÉÖÅ[ëIëIÇ«
  //---------------------------------------------
  private const int CONTENTS_OPTION = (0);
  private const int CONTENTS_SUSHIBOOK = (1);
  private const int CONTENTS_ENEMYBOOK = (2);
  private const int CONTENTS_TITLE_SITE = (3);
  private const int CONTENTS_INFOMATION = (4);
  private const int CONTENTS_GIFTBOX = (5);
  private const int CONTENTS_RESOURCE_CONFIRM = (6);
  private const int CONTENTS_HELP = (7);
  private const int CONTENTS_SUPPORT = (8);
  private const int CONTENTS_CREDIT = (9);
  private const int CONTENTS_SMARTPHONE_RULE = (10);
  private const int CONTENTS_PRIVACY_POLICY = (11);
  private const int CONTENTS_SETTLEMENT_OF_FUNDS = (12);
  private const int CONTENTS_SPEC_CM_TRANSACTIONS = (13);
  private const int CONTENTS_MAX = (14);

  [SerializeField]
    private UIScrollView m_cUIScrollViewMenu;
  /// <summary>
  /// Menu buttons switched together by SetButtonEnable, indexed in step with
  /// m_cUIColliderButtonArray, whose length sets that loop's bound.
  /// </summary>
  [SerializeField]
    private UIButton[] m_cUIButtonArray = null;
  [SerializeField]
    private BoxCollider[] m_cUIColliderButtonArray = null;
  [SerializeField]
    private UIButton m_cUIButtonScrollViewMenu = null;
  /// <summary>
  /// Scroll bar colliders, switched on and off together with the scroll view by
  /// SetScrollViewEnable.
  /// </summary>
  [SerializeField]
    private BoxCollider m_cUIColliderScrollBarBack = null;
  [SerializeField]
    private BoxCollider m_cUIColliderScrollBarFore = null;

  [SerializeField]
    private UIOption m_cUIOption = null;

  [SerializeField]
    private UISushiBook m_cUISushiBook = null;
  [SerializeField]
    private UISushiBookDetail m_cUISushiBookDetail = null;
  [SerializeField]
    private UIEnemyBook m_cUIEnemyBook = null;
  [SerializeField]
    private UIEnemyBookDetail m_cUIEnemyBookDetail = null;

  [SerializeField]
    private UICredit m_cUICredit = null;
  [SerializeField]
    private UIResourceConfirm m_cUIResourceConfirm = null;
  [SerializeField]
    private UIGiftBox m_cUIGiftBox = null;
  [SerializeField]
    private UIInformation m_cUIInformation = null;

  [SerializeField]
    private UIInputUserName m_cUIInputUserName = null;
  
  /// <summary>
  /// "New" badges on the sushi book, enemy book and gift box items; their enabled flag is copied
  /// from GameParam each time the matching Update*New method runs.
  /// </summary>
  [SerializeField]
    private UISprite m_cUISushiBookNew = null;
  [SerializeField]
    private UISprite m_cUIEnemyBookNew = null;
  [SerializeField]
    private UISprite m_cUIGiftBoxNew = null;

  //---------------------------------------------
  // ì‡ïîÇ≈égópÇ∑ÇÈÇ‡ÇÃ
  //---------------------------------------------
  public enum
  EOTHERS_STATE
  {
    /// <summary>
    /// eMIN and eSLEEP share the value 0, so the idle and sleeping states are one state; a new
    /// instance starts there because the field defaults to 0.
    /// </summary>
    eMIN = 0,
    eSLEEP = 0,
    eEXEC,
    eEXEC_END,
    eEXEC_END_WAIT,
    eMAX,
  }

  /// <summary>
  /// Own lifecycle state, kept apart from the base class m_eState that ChangeState moves between
  /// Open and Close.
  /// </summary>
  private EOTHERS_STATE m_eThisState;

  /// <summary>
  /// Static, so any child panel can set it without a reference to this menu. Update consumes and
  /// clears it, and UIClose clears it so that a pending request cannot reopen the menu.
  /// </summary>
  static bool s_bRequestReturnLevel = false;
  public static void RequestReturnLevel(bool bTrue)
  {
    s_bRequestReturnLevel = bTrue;
  }

  /// <summary>
  /// Registers with UISceneManager under eUIOTHERS, hides every child, and marks the base state
  /// Close so that the first Anime_Open makes the ChangeState call.
  /// </summary>
  protected override void Awake()
  {
    base.Awake();

    UISceneManager.AddUI(this, EUI_TYPE.eUIOTHERS);

    SetOthersAllInit();

    m_eState = STATE.Close;
  }
	
  /// <summary>
  /// Keeps the menu inert until UIStart opens it.
  /// </summary>
  protected void Start()
  {
    SetScrollViewEnable(false);
    SetButtonEnable(false);
  }

  /// <summary>
  /// Hides the children again before opening, so a panel left active by an earlier visit does not
  /// show on top of the menu.
  /// </summary>
  public override void UIStart()
  {
    SetOthersAllInit();
    Anime_Open ();
  }
  
  /// <summary>
  /// Closes each child that is still running (GetExec true), so none outlives the menu.
  /// </summary>
  public override void UIClose()
  {
    if (m_cUIOption != null &&
        m_cUIOption.GetExec())
    {
      m_cUIOption.Anime_Close();
    }    
    if (m_cUISushiBook != null &&
        m_cUISushiBook.GetExec())
    {
      m_cUISushiBook.Anime_Close();
    }
    if (m_cUIEnemyBook != null &&
        m_cUIEnemyBook.GetExec())
    {
      m_cUIEnemyBook.Anime_Close();
    }
    if (m_cUICredit != null &&
        m_cUICredit.GetExec())
    {
      m_cUICredit.Anime_Close();
    }
    if (m_cUIEnemyBook != null &&
        m_cUIEnemyBook.GetExec())
    {
      m_cUIEnemyBook.Anime_Close();
    }
		if (m_cUISushiBook != null &&
        m_cUISushiBook.GetExec()) {
			m_cUISushiBook.Anime_Close ();
		}
		if (m_cUIResourceConfirm != null && 
		    m_cUIResourceConfirm.GetExec()) {
			m_cUIResourceConfirm.Anime_Close();
		}
		
		if (m_cUIGiftBox != null &&
		    m_cUIGiftBox.GetExec()) {
      m_cUIGiftBox.Anime_Close();
		}
    if (m_cUIInformation != null &&
        m_cUIInformation.GetExec()) {
      m_cUIInformation.Anime_Close();
    }
    
    if (m_cUIInputUserName != null &&
        m_cUIInputUserName.GetExec()) {
      m_cUIInputUserName.Anime_Close();
    }
 		
		// Cleared before closing; otherwise a child's request would make Update reopen the menu
		// once the close animation ends and the state returns to eMIN.
		RequestReturnLevel (false);

    Anime_Close();
  }
  
  //---------------------------------------------
  // ê¨å˜ÅEÉfÅ[É^ÇÃï\é¶
  //---------------------------------------------
  private void
  SetOthersAllInit()
  {
    // Deactivates the child panels and detail views, refreshing the three badges along the way.
    if (null != m_cUIOption)
    {
      m_cUIOption.gameObject.SetActive(false);
    }
    if (null != m_cUISushiBook)
    {
      m_cUISushiBook.gameObject.SetActive(false);
    }
    UpdateSushiBookNew();
    if (null != m_cUISushiBookDetail)
    {
      m_cUISushiBookDetail.gameObject.SetActive(false);
    }
    if (null != m_cUIEnemyBook)
    {
      m_cUIEnemyBook.gameObject.SetActive(false);
    }
    UpdateEnemyBookNew();
    if (null != m_cUIEnemyBookDetail)
    {
      m_cUIEnemyBookDetail.gameObject.SetActive(false);
    }
    if (null != m_cUICredit)
    {
      m_cUICredit.gameObject.SetActive(false);
    }
    if (null != m_cUIResourceConfirm)
    {
      m_cUIResourceConfirm.gameObject.SetActive(false);
    }
    if (null != m_cUIGiftBox)
    {
      m_cUIGiftBox.gameObject.SetActive(false);
    }
    UpdateGiftBoxNew();
    if (null != m_cUIInformation)
    {
      m_cUIInformation.gameObject.SetActive(false);
    }
    if (null != m_cUIInputUserName)
    {
      m_cUIInputUserName.gameObject.SetActive(false);
    }
  }
  /// <summary>
  /// After Anime_Close, it waits for the UIOthersTop_Close clip to end and then drops to eMIN.
  /// While running, it refreshes the badges, and on a return request from an overlay child it
  /// restores the title, buttons and scroll view without replaying the open animation. At eMIN, a
  /// return request means a full-screen child has closed, so the whole menu reopens. A request that
  /// arrives during the close wait stays pending until the clip ends.
  /// </summary>
  private void
  Update()
  {
    if(m_eThisState == EOTHERS_STATE.eEXEC_END_WAIT)
    {
      bool bAnimeEnd = UIUtility.EasyCheckEndAnime(this.animation, "UIOthersTop_Close");
      if(bAnimeEnd == true)
      {
        m_eThisState = EOTHERS_STATE.eMIN;
      }
    }
    else if(m_eThisState == EOTHERS_STATE.eEXEC)
    {
      UpdateSushiBookNew();
      UpdateEnemyBookNew();
      UpdateGiftBoxNew();

      if (true == s_bRequestReturnLevel)
      {
        s_bRequestReturnLevel = false;
        UISceneManager.UITitleChange(EGAMETEXT.UI_OTHER);
        SetButtonEnable(true);
        SetScrollViewEnable(true);
      }
    }
    else if(m_eThisState == EOTHERS_STATE.eMIN)
    {
      if (true == s_bRequestReturnLevel)
      {
        s_bRequestReturnLevel = false;
        Anime_Open ();
      }
    }
  }

  /// <summary>
  /// Plays the select sound and dispatches on nNum; unknown indices do nothing. If a child field is
  /// null, the sound still plays and the menu stays enabled. Full-screen children get Anime_Close
  /// first, which puts this menu in eEXEC_END_WAIT. Overlay children skip that step, so the menu
  /// remains in eEXEC underneath them.
  /// </summary>
  public override void OnClick_Select(GameObject obj, int nNum)
  {
    switch(nNum)
    {
    default:
      break;

    //---------------------------------------------
		// í≤àÌìíäçê›íË
    case CONTENTS_OPTION:
      SoundManager.EasyPlaySE (SoundLabel.SE.SELECT02);
      
      if (m_cUIOption != null)
      {
        Anime_Close();

        m_cUIOption.gameObject.SetActive(true);
        m_cUIOption.Anime_Open();

        SetScrollViewEnable(false);
        SetButtonEnable(false);
      }
      break;

    case CONTENTS_SUSHIBOOK:
      SoundManager.EasyPlaySE (SoundLabel.SE.SELECT02);
      
      if (m_cUISushiBook != null)
      {
        Anime_Close();

        m_cUISushiBook.gameObject.SetActive(true);
        m_cUISushiBook.Anime_Open();

        SetScrollViewEnable(false);
        SetButtonEnable(false);
      }
      break;

    case CONTENTS_ENEMYBOOK:
      SoundManager.EasyPlaySE (SoundLabel.SE.SELECT02);
      
      if (m_cUIEnemyBook != null)
      {
        Anime_Close();

        m_cUIEnemyBook.gameObject.SetActive(true);
        m_cUIEnemyBook.Anime_Open();

        SetScrollViewEnable(false);
        SetButtonEnable(false);
      }
      break;

    case CONTENTS_TITLE_SITE:
      SoundManager.EasyPlaySE (SoundLabel.SE.SELECT02);
      
      // URL items leave the menu state untouched, and the screen stays as it was.
      Application.OpenURL(AppDefine.WWW_TITLE_SITE);
      break;

    //---------------------------------------------
    // óòópãKñÒ
    case CONTENTS_INFOMATION:
      SoundManager.EasyPlaySE (SoundLabel.SE.SELECT02);
      
      if (m_cUIInformation != null)
      {
        m_cUIInformation.gameObject.SetActive(true);
        m_cUIInformation.Anime_Open();

        m_cUIInformation.SetOthersFlag(true);

        SetScrollViewEnable(false);
        SetButtonEnable(false);
      }
      break;
    
    case CONTENTS_GIFTBOX:
      SoundManager.EasyPlaySE (SoundLabel.SE.SELECT02);
      
      if (m_cUIGiftBox != null)
      {
        Anime_Close();

        m_cUIGiftBox.gameObject.SetActive(true);
        m_cUIGiftBox.Anime_Open();

        SetScrollViewEnable(false);
        SetButtonEnable(false);
      }
      break;
      
    case CONTENTS_RESOURCE_CONFIRM:
      SoundManager.EasyPlaySE (SoundLabel.SE.SELECT02);
      if(m_cUIResourceConfirm != null)
      {
        m_cUIResourceConfirm.gameObject.SetActive(true);
        m_cUIResourceConfirm.Anime_Open();

        SetScrollViewEnable(false);
        SetButtonEnable(false);
      }
      break;
    case CONTENTS_HELP:
      SoundManager.EasyPlaySE (SoundLabel.SE.SELECT02);
      Application.OpenURL(AppDefine.WWW_HELP);
      break;
    case CONTENTS_SUPPORT:
      SoundManager.EasyPlaySE (SoundLabel.SE.SELECT02);
      Application.OpenURL(AppDefine.WWW_SUPPORT);
      break;
    case CONTENTS_CREDIT:
      SoundManager.EasyPlaySE (SoundLabel.SE.SELECT02);
      if (m_cUICredit != null)
      {
        m_cUICredit.gameObject.SetActive(true);
        m_cUICredit.Anime_Open();

        SetScrollViewEnable(false);
        SetButtonEnable(false);
      }
      break;
    case CONTENTS_SMARTPHONE_RULE:
    SoundManager.EasyPlaySE (SoundLabel.SE.SELECT02);
    Application.OpenURL(AppDefine.WWW_SMARTPHONE_RULE);
      break;
    case CONTENTS_PRIVACY_POLICY:
    SoundManager.EasyPlaySE (SoundLabel.SE.SELECT02);
    Application.OpenURL(AppDefine.WWW_PRIVACY_POLICY);
      break;
    case CONTENTS_SETTLEMENT_OF_FUNDS:
    SoundManager.EasyPlaySE (SoundLabel.SE.SELECT02);
    Application.OpenURL(AppDefine.WWW_SETTLEMENT_OF_FUNDS);
      break;
    case CONTENTS_SPEC_CM_TRANSACTIONS:
    SoundManager.EasyPlaySE (SoundLabel.SE.SELECT02);
    Application.OpenURL(AppDefine.WWW_SPEC_CM_TRANSACTIONS);
      break;
    }
  }

  #region
  //---------------------------------------------
  // ÉAÉjÉÅáAã@î\ån
  //---------------------------------------------
  public void
  Anime_Open()
  {
    // Guarded so that opening while already Open does not call ChangeState again.
    if (STATE.Open != m_eState)
    {
      ChangeState(STATE.Open);
    }
		UISceneManager.UITitleChange (EGAMETEXT.UI_OTHER);
    
    SetScrollViewEnable(true);
    SetButtonEnable(true);

		UpdateGiftBoxNew ();

    // eEXEC makes Update start polling the badges and return requests.
    m_eThisState = EOTHERS_STATE.eEXEC;
	}

  public void
  Anime_Close()
  {
    // Same guard as in Anime_Open, for the Close state.
    if(STATE.Close != m_eState)
    {
      ChangeState(STATE.Close);
    }
    
    SetScrollViewEnable(false);
    SetButtonEnable(false);
    
    // Update moves this to eMIN once the close clip finishes; GetSceneExec reports false in the
    // meantime.
    m_eThisState = EOTHERS_STATE.eEXEC_END_WAIT;
  }
  
  private void
  UpdateSushiBookNew()
  {
		// The badge shows only while GetSushiCollectionRewardExistFlag is true; a null sprite is
		// left alone.
		if ( null != m_cUISushiBookNew ) {
			if (GameParam.GetSushiCollectionRewardExistFlag ()) {
				m_cUISushiBookNew.enabled = true;
			} else {
				m_cUISushiBookNew.enabled = false;
			}
		}
  }

  private void
  UpdateEnemyBookNew()
  {
		if ( null != m_cUIEnemyBookNew ) {
			if (GameParam.GetEnemyCollectionRewardExistFlag ()) {
				m_cUIEnemyBookNew.enabled = true;
			} else {
        m_cUIEnemyBookNew.enabled = false;
      }
    }
  }

	private void
  UpdateGiftBoxNew()
  {
		// The badge shows when the present box list has at least one entry; a count of zero or
		// below hides it.
		if ( null != m_cUIGiftBoxNew ) {
			if ( GameParam.GetPresentBoxListNum() > 0 )
      {
				m_cUIGiftBoxNew.enabled = true;
      }
			else
			{
				m_cUIGiftBoxNew.enabled = false;
			}
		}
	}

  /// <summary>
  /// False only at state 0. It stays true while running and while the close clip is still playing.
  /// </summary>
  public bool
  GetExec()
  {
    if((m_eThisState == EOTHERS_STATE.eSLEEP)
      )
    {
      return false;
    }
    return true;
  }
  /// <summary>
  /// Stricter than GetExec: also false during eEXEC_END_WAIT, so it is true only while the menu is
  /// open and running.
  /// </summary>
  public bool
  GetSceneExec()
  {
    if (m_eThisState == EOTHERS_STATE.eSLEEP)
    {
      return false;
    }
    if(m_eThisState == EOTHERS_STATE.eEXEC_END_WAIT)
    {
      return false;
    }
    return true;
  }

  /// <summary>
  /// Enables or disables the scroll view, its button and both scroll bar colliders together,
  /// skipping null references.
  /// </summary>
  private void
  SetScrollViewEnable(bool bTrue)
  {
    if(null != m_cUIScrollViewMenu)
    {
      m_cUIScrollViewMenu.enabled = bTrue;
    }
    if(null != m_cUIButtonScrollViewMenu)
    {
      m_cUIButtonScrollViewMenu.isEnabled = bTrue;
    }
    if(null != m_cUIColliderScrollBarBack)
    {
      m_cUIColliderScrollBarBack.enabled = bTrue;
    }
    if(null != m_cUIColliderScrollBarFore)
    {
      m_cUIColliderScrollBarFore.enabled = bTrue;
    }
  }

  /// <summary>
  /// Does nothing if either array is null. The loop runs over the collider array's length but sets
  /// isEnabled on the button at the same index, so m_cUIButtonArray needs at least that many
  /// entries; null entries are skipped.
  /// </summary>
  public void
  SetButtonEnable(bool bTrue)
  {
    int nLoopMax = 0;
    int nLoopCnt = 0;

    if(m_cUIColliderButtonArray == null)
    {
      return;
    }
    if(m_cUIButtonArray == null)
    {
      return;
    }

    nLoopMax = m_cUIColliderButtonArray.Length;
    for(nLoopCnt = 0; nLoopCnt < nLoopMax; nLoopCnt++)
    {
      if(null != m_cUIButtonArray[nLoopCnt])
      {
        m_cUIButtonArray[nLoopCnt].isEnabled = bTrue;
      }
    }
  }
  #endregion
}
