/*
 * Shows the gacha top menu. UIStart fills the price labels for the normal skill, rare skill and
 * normal character lotteries, then runs the lottery-top event check. OnClick_Select maps the
 * button number onto a draw type and pre-checks the purchase. It then switches to the character or
 * skill gacha screen unless a blocking error dialog was opened. Point shortages don't block the
 * switch. The dialog callbacks release the click lock and, for a full skill box, send the player
 * to the status screen.
 */
using UnityEngine;

public class UIGachaTop : UIPartsBase
{
    /// <summary>
    /// Lottery ids passed to GameParamChecker. Character and skill lotteries are looked up through
    /// separate calls, so the same number names different entries.
    /// </summary>
    private const int GAMEPARAM_NORMAL_CHARA_GACHA = 1;
    private const int GAMEPARAM_RARE_CHARA_GACHA = 2;

    private const int GAMEPARAM_NORMAL_SKILL_GACHA = 1;
    private const int GAMEPARAM_RARE_SKILL_GACHA = 2;

    /// <summary>
    /// ボタンのタイプ.
    /// </summary>
    private enum EGACHA_TYPE
    {
        /// <summary>
        /// Values match the nNum given to OnClick_Select: 1 is character, 2 is rare skill, 3 is
        /// normal skill.
        /// </summary>
        eGACHA_CHARA = 1,   //キャラガチャ.
        eGACHA_REARSKILL,   // レアスキルガシャ
        eGACHA_SKILL,       // スキルガシャ
    }

    [SerializeField]
    private UILabel m_cCharaGachaLabel;
    [SerializeField]
    private UILabel m_cSkillNormalGachaLabel;
    [SerializeField]
    private UILabel m_cSkillRareGachaLabel;

    /// <summary>
    /// 初めだけ呼ばれます.
    /// </summary>
    protected void Start()
    {
        // Starts closed and registers under eUIGACHA; UIStart opens it.
        m_eState = STATE.Close;
        UISceneManager.AddUI(this, EUI_TYPE.eUIGACHA);
    }

	public override void UIStart ()
    {
        ServerLogUtil.EasyDevLog("UIGachaTop.UIStart");
        // Sets the title, opens the screen if needed, refreshes the prices and unlocks clicks
        // before the event check runs.
        UISceneManager.UITitleChange(EGAMETEXT.GACHA_TOP);

        if (GetState() != STATE.Open)
        {
            ChangeState(STATE.Open);
        }

        PriceInit();
        SetLockClick(false);

        OccurEventUtility.CheckStartEventLotteryTop();
    }

    /// <summary>
    /// Closes only when needed and leaves clicks unlocked.
    /// </summary>
    public override void UIClose()
    {
        if (GetState() != STATE.Close)
        {
            ChangeState(STATE.Close);
        }

        SetLockClick(false);
    }


    private void PriceInit()
    {
        // Looks up each lottery by id and writes its price into the matching label.
        LotteryShopData cData = GameParamChecker.GetLotterySkillItem(GAMEPARAM_NORMAL_SKILL_GACHA);
        int nPrice = 0;
        if (cData != null)
            nPrice = cData.GetPrice();
        m_cSkillNormalGachaLabel.text = nPrice.ToString();

        cData = GameParamChecker.GetLotterySkillItem(GAMEPARAM_RARE_SKILL_GACHA);
        if (cData != null)
            nPrice = cData.GetPrice();
        m_cSkillRareGachaLabel.text = nPrice.ToString();

        cData = GameParamChecker.GetLotteryChara(GAMEPARAM_NORMAL_CHARA_GACHA);
        if (cData != null)
            nPrice = cData.GetPrice();
        m_cCharaGachaLabel.text = nPrice.ToString();
    }

    void Update()
    {

    }

    /// <summary>
    /// ボタンクリック.
    /// </summary>
    /// <param name="obj"></param>
    public override void OnClick_Select(GameObject obj, int nNum)
    {

        // The button number is cast directly, so 2 selects the rare skill draw; a number outside 1
        // to 3 reaches default and does nothing.
        EGACHA_TYPE eType = (EGACHA_TYPE)nNum;

        switch (eType)
        {
            case EGACHA_TYPE.eGACHA_CHARA:
                int nUseNum = 0 ;
                // Only PLAYER_CHARA_MAX_OF_LV stops the switch here and shows its dialog. A point
                // shortage falls through; UICharaGacha.OnClick_OK checks it again and shows the
                // shortage dialog there.
                GPCResult cResult = GameParamChecker.BuyLotteryChara(GAMEPARAM_NORMAL_CHARA_GACHA, out nUseNum);
                string sDialogMessage = cResult.GetErrorMessage();
                bool bError = false;

                switch (cResult.m_nResultCord)
                {
                    case (int)GPC.Error.PLAYER_PAID_POINT_NOT_ENOUGH:
                        break;
                    case (int)GPC.Error.PLAYER_POINT_NOT_ENOUGH:
                        break;
                    case (int)GPC.Error.PLAYER_CHARA_MAX_OF_LV:
                        UIDialogShow1(EGAMETEXT.DIALOG_CONFIRM_TITLE, sDialogMessage, EGAMETEXT.OK, Dialog_CharaAllMaxError_Func);
                        bError = true;
                        break;
                    default:
                        break;
                }

                // モーダル表示中は遷移しない
                if (false == bError)
                {
                    UISceneManager.UIChange(EUI_TYPE.eUICHARA_GACHA, true);
                    SoundManager.EasyPlayBGM(SoundLabel.BGM.CUSTOMIZE_01, false, 0, 0);
                }
                // The select sound plays whether or not the screen switched.
                SoundManager.EasyPlaySE(SoundLabel.SE.SELECT02, null, false, 0.0f);
                break;
            case EGACHA_TYPE.eGACHA_SKILL:
                nUseNum = 0;
                // For skill draws, only PLAYER_SKILL_BOX_NOT_ENOUGH blocks the switch; it shows a
                // dialog answered by Dialog_BoxMaxError_Func.
                GPCResult cResult1 = GameParamChecker.BuyLotterySkillItem(GAMEPARAM_NORMAL_SKILL_GACHA, out nUseNum);
                string sDialogMessage1 = cResult1.GetErrorMessage();
                bool bError1 = false;

                switch (cResult1.m_nResultCord)
                {
                    case (int)GPC.Error.PLAYER_PAID_POINT_NOT_ENOUGH:
                        break;
                    case (int)GPC.Error.PLAYER_POINT_NOT_ENOUGH:
                        break;
                    case (int)GPC.Error.PLAYER_SKILL_BOX_NOT_ENOUGH:
                        UIDialogShow1(EGAMETEXT.DIALOG_CONFIRM_TITLE, sDialogMessage1, EGAMETEXT.OK, Dialog_BoxMaxError_Func);
                        bError1 = true;
                        break;
                    default:
                        break;
                }

                // モーダル表示中は遷移しない
                if (false == bError1)
                {
                    UISceneManager.UIChange(EUI_TYPE.eUISKILL_GACHA, true);

                    // After switching, the skill gacha screen is fetched from the scene manager
                    // and, when it is a UISkillGacha, given the normal type.
                    UIListData cData = UISceneManager.GetUIData(EUI_TYPE.eUISKILL_GACHA);
                    UISkillGacha cUI = cData.m_cUI as UISkillGacha;
                    if (null != cUI)
                    {
                        cUI.SetSkillGatchaType(UISkillGacha.EGACHA_TYPE.eSKILL_NORMAL);
                    }

                    SoundManager.EasyPlayBGM(SoundLabel.BGM.CUSTOMIZE_01, false, 0, 0);
                }
                SoundManager.EasyPlaySE(SoundLabel.SE.SELECT02, null, false, 0.0f);
                break;
            case EGACHA_TYPE.eGACHA_REARSKILL:
                nUseNum = 0;
                GPCResult cResult2 = GameParamChecker.BuyLotterySkillItem(GAMEPARAM_RARE_SKILL_GACHA, out nUseNum);
                string sDialogMessage2 = cResult2.GetErrorMessage();
                bool bError2 = false;

                switch (cResult2.m_nResultCord)
                {
                    case (int)GPC.Error.PLAYER_PAID_POINT_NOT_ENOUGH:
                        break;
                    case (int)GPC.Error.PLAYER_POINT_NOT_ENOUGH:
                        break;
                    case (int)GPC.Error.PLAYER_SKILL_BOX_NOT_ENOUGH:
                        UIDialogShow1(EGAMETEXT.DIALOG_CONFIRM_TITLE, sDialogMessage2, EGAMETEXT.OK, Dialog_BoxMaxError_Func);
                        bError2 = true;
                        break;
                    default:
                        break;
                }

                // モーダル表示中は遷移しない
                if (false == bError2)
                {
                    UISceneManager.UIChange(EUI_TYPE.eUISKILL_GACHA, true);

                    // Same as the normal skill branch, except that lottery 2 is checked and
                    // eSKILL_RARE is set.
                    UIListData cData2 = UISceneManager.GetUIData(EUI_TYPE.eUISKILL_GACHA);
                    UISkillGacha cUI = cData2.m_cUI as UISkillGacha;
                    if (null != cUI)
                    {
                        cUI.SetSkillGatchaType(UISkillGacha.EGACHA_TYPE.eSKILL_RARE);
                    }
                    SoundManager.EasyPlayBGM(SoundLabel.BGM.CUSTOMIZE_01, false, 0, 0);
                }
                SoundManager.EasyPlaySE(SoundLabel.SE.SELECT02, null, false, 0.0f);
                break;
            default:
                break;

        }
    }


    /// <summary>
    /// Chara全員Ｖ１００だよダイアログ
    /// </summary>
    /// <param name="bTrue"></param>
    private void Dialog_CharaAllMaxError_Func(bool bTrue)
    {
       // Only releases the click lock; the player stays on this screen.
       SetLockClick(false);
    }

    /// <summary>
    /// ボックスあふれてますよダイアログ
    /// </summary>
    /// <param name="bTrue"></param>
    private void Dialog_BoxMaxError_Func(bool bTrue)
    {
        // On yes, moves to the character select screen with the status title and the status sprite
        // on the menu top. The click lock is released either way.
        if (bTrue)
        {
            UISceneManager.UIChange(EUI_TYPE.eUICHARASELECT, true);
            SoundManager.EasyPlayBGM(SoundLabel.BGM.SPACE_01, false, 0, 0);

            UISceneManager.UITitleChange(EGAMETEXT.UI_STATUS);

            UIMenuTop ui = UISceneManager.GetUIBase(EUI_TYPE.eUIMENUTOP) as UIMenuTop;
            if (ui != null)
            {
                ui.ShowStatusSprite();
            }
        }

        SetLockClick(false);
    }
}
