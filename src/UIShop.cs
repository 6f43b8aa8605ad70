/*
 * Runs the shop's top screen. Opening it refreshes the offer button, and a button press either
 * goes to the item shop, starts the external offer, or, for paid points, runs an age selection
 * first. The age dialog calls back into DialogAgeSelect. That method records the chosen bracket
 * through UISceneManager and then opens the paid-point screen directly, asks for a yes/no
 * confirmation handled by DialogAgeUnder20Select, or shows a cancel notice. Answering no to the
 * confirmation reopens the age dialog, so the user loops until a bracket is confirmed or the
 * dialog is closed.
 */
using UnityEngine;

public class UIShop : UIPartsBase {
    [SerializeField]
    UIButton m_cButtonPaidPoint;
    [SerializeField]
    UIButton m_cButtonItem;
    [SerializeField]
    UIButton m_cButtonNoah;

    /// <summary>
    /// Values start at 1 so the button number passed to OnClick_Select maps directly: 1 is paid
    /// points, 2 is items and 3 is the offer.
    /// </summary>
    private enum ESHOP_TYPE {
        eSHOP_PAID_POINT = 1,
        eSHOP_ITEM,
        eSHOP_NOAH,
    }

	void Start () {
        m_eState = STATE.Close;
        UISceneManager.AddUI( this, EUI_TYPE.eUISHOP );
    }

	public override void UIStart() {
		ServerLogUtil.EasyDevLog("UIShop.UIStart");
        // Runs on every open, before the button visibility below, so the offer state is refreshed
        // each time the shop is entered.
        NoahHandler.EasyObtavexGetRewardView();
        // ノアオファー
        if( m_cButtonNoah != null ) {
            m_cButtonNoah.gameObject.SetActive( NoahHandler.EasyGetOfferEnable() );
        }

		if( GetState() != STATE.Open ) {
            ChangeState( STATE.Open );
        }
        OccurEventUtility.CheckStartEventShopTop();
	}

	public override void UIClose() {
        if( GetState() != STATE.Close ) {
            ChangeState( STATE.Close );
        }
	}

	void Update () {
	}

	public override void OnClick_Select(GameObject obj,int nNum) {
        SoundManager.EasyPlaySE( SoundLabel.SE.SELECT02,null );
        // A nNum outside 1 to 3 matches no case, so only the select sound plays.
        ESHOP_TYPE btn = (ESHOP_TYPE)nNum;

        switch (btn) {
            case ESHOP_TYPE.eSHOP_PAID_POINT:
                {
                    ShowAgeSelect();
                }
                break;
            case ESHOP_TYPE.eSHOP_ITEM:
                {
                    UISceneManager.UIChange( EUI_TYPE.eUISHOP_ITEM,true );
                    UISceneManager.UITitleChange( EGAMETEXT.UI_SHOP_ITEM );
                }
                break;
            case ESHOP_TYPE.eSHOP_NOAH:
                {
                    NoahHandler.EasyObtavexOffer();
                }
                break;
        }
	}

	public void ShowAgeSelect() {
        UISystemDialogAgeSelect ui = UISceneManager.GetUIBase(EUI_TYPE.eUISHOP_CHECKAGE) as UISystemDialogAgeSelect;
        if(ui!=null) {
            ui.Show(DialogAgeSelect);
        }
	}

	/// <summary>
	/// The age dialog calls this with the chosen bracket. The bracket is stored before branching,
	/// so it is recorded even when the user then cancels or answers no.
	/// </summary>
	void DialogAgeSelect(EBOTTON_AGETYPE eType) {
        UISceneManager.SetAgeType(eType);
        switch (eType) {
            case EBOTTON_AGETYPE.eBOTTON_AGEMIN:
            case EBOTTON_AGETYPE.eBOTTON_AGEMIDDLE:
                {
                    // The two lower brackets must confirm before entering the paid-point screen;
                    // their answer is handled by DialogAgeUnder20Select.
                    UIDialogShow2( GameText.EasyGetText( EGAMETEXT.DIALOG_CONFIRM_TITLE ), GameText.EasyGetText( EGAMETEXT.UI_SHOP_BUY_PAID_POINT_CONFIRM_DIALOG02 ), GameText.EasyGetText( EGAMETEXT.YES ), SoundLabel.SE.ENTER01, GameText.EasyGetText( EGAMETEXT.NO ), SoundLabel.SE.CANCEL01, DialogAgeUnder20Select );
                }
                break;
            case EBOTTON_AGETYPE.eBOTTON_AGEMAX:
                {
                    UISceneManager.UIChange( EUI_TYPE.eUISHOP_PAID_POINT,true );
                    UISceneManager.UITitleChange( EGAMETEXT.UI_SHOP_PAID_POINT );
                }
                break;
            case EBOTTON_AGETYPE.eCLOSE:
                {
                    UIDialogShow1( EGAMETEXT.DIALOG_CONFIRM_TITLE, EGAMETEXT.UI_SHOP_BUY_PAID_POINT_AGE_CANCEL, EGAMETEXT.OK,null );
                }
                break;
        }
	}

    private void SetButtonEnable(bool bTrue){
        if (m_cButtonPaidPoint != null) {
            m_cButtonPaidPoint.enabled = bTrue;
        }
        if (m_cButtonItem != null) {
            m_cButtonItem.enabled = bTrue;
        }
        if (m_cButtonNoah != null) {
            m_cButtonNoah.enabled = bTrue;
        }
    }
    
    /// <summary>
    /// Handles the answer to the confirmation shown for the two lower brackets. Yes opens the
    /// paid-point screen; no shows the age dialog again with the same callback, restarting the
    /// selection.
    /// </summary>
    private void DialogAgeUnder20Select(bool bRet) {
        if (bRet) {
            UISceneManager.UIChange( EUI_TYPE.eUISHOP_PAID_POINT,true );
            UISceneManager.UITitleChange( EGAMETEXT.UI_SHOP_PAID_POINT );
        }
        else {
            UISystemDialogAgeSelect ui = UISceneManager.GetUIBase(EUI_TYPE.eUISHOP_CHECKAGE) as UISystemDialogAgeSelect;
            if( ui!=null ) {
                ui.Show(DialogAgeSelect);
            }
        }
    }
}
