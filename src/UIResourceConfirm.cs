/*
 * Shows the player's paid point totals, filling tags in two labels from GameParam each time the
 * panel opens. Anime_Open fills the labels and enters eEXEC. Cancel calls Anime_Close, which asks
 * UIOthersTop to re-enable its menu through RequestReturnLevel and then waits in Update for the
 * close clip before deactivating the game object.
 */
using UnityEngine;
using System;

public class UIResourceConfirm : UIPartsBase
{
//---------------------------------------------
// ï∂éöóÒíuä∑å^
//---------------------------------------------
public const string m_Replace_ResourceAllTag = "<resource_num>";
public const string m_Replace_ResourceBuyTag = "<resource_buy_num>";
public const string m_Replace_ResourceFreeTag = "<resource_free_num>";
  
//---------------------------------------------
// UIç\ê¨ïi
//---------------------------------------------
public UILabel m_LabelText_ResourceAll = null;
public UILabel m_LabelText_ResourceDetail = null;
  //---------------------------------------------
  // ì‡ïîìÆçÏ
  //---------------------------------------------
  public enum
  EOTHERS_STATE
  {
    /// <summary>
    /// As in UIOthersTop, eMIN and eSLEEP are both 0.
    /// </summary>
    eMIN = 0,
    eSLEEP = 0,
    eEXEC,
    eEXEC_END,
    eEXEC_END_WAIT,
    eMAX,
  }
  private EOTHERS_STATE m_eThisState;
  /// <summary>
  /// Label text captured on the first open, before any tag is replaced; null until then.
  /// </summary>
  private string m_ResourceAllTemplate = null;
  private string m_ResourceDetailTemplate = null;

	// Use this for initialization
  protected override void Awake ()
  {
    base.Awake ();
    
    // Starts closed and idle; the panel appears only when a caller activates it and calls
    // Anime_Open.
    UISceneManager.AddUI(this, EUI_TYPE.eUIOTHERS_RESOURCE_CONFIRM);
    m_eState = STATE.Close;
    m_eThisState = EOTHERS_STATE.eMIN;
    

  }
	
  protected void
  Start()
  {

  }

  public override void
  UIStart()
  {
  }

  public override void UIClose()
  {
  }
  public void Update()
  {
    if(m_eThisState == EOTHERS_STATE.eEXEC_END_WAIT)
    {
      bool bAnimeEnd = UIUtility.EasyCheckEndAnime(this.animation, "UIResourceConfirm_Close");
      if(bAnimeEnd == true)
      {
        m_eThisState = EOTHERS_STATE.eMIN;
        // Deactivated only after the clip ends, so the close animation stays visible.
        this.gameObject.SetActive(false);
      }
    }
  }
  
  public override void
  OnClick_Cancel(GameObject obj)
  {
    SoundManager.EasyPlaySE (SoundLabel.SE.ENTER01);
    
    Anime_Close();
  }
  

  //---------------------------------------------
  // ÉAÉjÉÅáAã@î\ån
  //---------------------------------------------
  public void
  Anime_Open()
  {
    ChangeState(STATE.Open);
    SoundManager.EasyPlaySE (SoundLabel.SE.WINDOW01);
    
    if(null != m_LabelText_ResourceAll)
    {
      // Replace only acts on tags still present in the text. Once a tag is filled it is gone, so the
      // original label text is kept and each open replaces from it.
      if(null == m_ResourceAllTemplate)
      {
        m_ResourceAllTemplate = m_LabelText_ResourceAll.text;
      }
      m_LabelText_ResourceAll.text = m_ResourceAllTemplate.Replace (m_Replace_ResourceAllTag, GameParam.GetTotalPaidPoint().ToString ());
    }
    if(null != m_LabelText_ResourceDetail)
    {
      if(null == m_ResourceDetailTemplate)
      {
        m_ResourceDetailTemplate = m_LabelText_ResourceDetail.text;
      }
      // The two detail tags are filled in turn: the first replace starts from the template and the
      // second works on its result, so a template holding both tags ends up with both numbers.
      m_LabelText_ResourceDetail.text = m_ResourceDetailTemplate.Replace (m_Replace_ResourceBuyTag, GameParam.GetPaidPoint().ToString ());
      m_LabelText_ResourceDetail.text = m_LabelText_ResourceDetail.text.Replace (m_Replace_ResourceFreeTag, GameParam.GetPaidPointFree().ToString ());
    }
    
    m_eThisState = EOTHERS_STATE.eEXEC;
	}
  
  public void
  Anime_Close()
  {
    ChangeState(STATE.Close);
    // The return request is raised as closing begins, so UIOthersTop, still in eEXEC underneath
    // this overlay, re-enables its buttons on its next Update.
    UIOthersTop.RequestReturnLevel(true);
    m_eThisState = EOTHERS_STATE.eEXEC_END_WAIT;
  }
  
  public bool
  GetExec()
  {
    if(m_eThisState == EOTHERS_STATE.eSLEEP)
    {
      return false;
    }
    return true;
  }
  
  /// <summary>
  /// Unlike GetExec, false while the close clip plays.
  /// </summary>
  public bool GetSceneExec()
  {
    if(m_eThisState == EOTHERS_STATE.eSLEEP)
    {
      return false;
    }
    if(m_eThisState == EOTHERS_STATE.eEXEC_END_WAIT)
    {
      return false;
    }
    return true;
  }
}
