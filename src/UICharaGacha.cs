/*
 * Runs the character gacha screen as a frame-driven state machine. OnClick_OK pre-checks the
 * purchase and asks for confirmation, Dialog_PlayerChara_Func sends the purchase request, and
 * ConnectSaverCharaLottery loads the drawn character's image, name and star count, then starts the
 * draw animation. Update dispatches on m_eStep: first the draw animation, then a result dialog,
 * then reset-out and reset-in animations, then back to idle. ObjectInit restores every widget to
 * the pose cached in Start; it runs both when the screen opens and midway through the reset. OK
 * and Cancel are ignored unless the step is idle.
 */
using UnityEngine;
using System.Collections.Generic;

public class UICharaGacha : UIPartsBase
{
    /// <summary>
    /// Lottery id handed to GameParamChecker both for the price lookup and for the purchase
    /// pre-check.
    /// </summary>
    private const int GAMEPARAM_NORMAL_CHARA_GACHA = 1;
    private const int GAMEPARAM_RARE_CHARA_GACHA = 2;

    [SerializeField]
    private GameObject m_cFrame;
    [SerializeField]
    private GameObject m_cMainPanel;
    [SerializeField]
    private UIPanel m_cMonitorPanel;
    [SerializeField]
    private GameObject m_cMonitorObject;
    [SerializeField]
    private GameObject m_cReslutPanel;
    [SerializeField]
    private GameObject m_cPanelMonitor;
    [SerializeField]
    private GameObject m_cHeader;
    [SerializeField]
    private GameObject m_cRadiation;
    [SerializeField]
    private GameObject m_cRingeEffect;
    [SerializeField]
    private GameObject m_cResultLabel;
    [SerializeField]
    private GameObject m_cInfoLabel;
    [SerializeField]
    private UILabel m_cMoneyLabel;
    [SerializeField]
    private GameObject m_cStarObject;
    [SerializeField]
    private UILabel m_cPlayerMoney;
    [SerializeField]
    private List<UISprite> m_lcSprite_StarBlack;
    [SerializeField]
    private List<UISprite> m_lcSprite_StarBlackAdd;
    [SerializeField]
    private ParticleSystem m_cParticle;
    [SerializeField]
    private UITexture m_cCharaTexture;

    /// <summary>
    /// Outcome of the last successful draw, mapped from the server result. It is read to choose the
    /// result dialog and again in GetCharaCallBack.
    /// </summary>
    private CharaGachaResultType m_eResultType;

    /// <summary>
    /// True while the result dialog is open. CharaViewer holds the flow at eGACHA_COMPLETE until
    /// GetCharaCallBack clears it with a positive answer.
    /// </summary>
    private bool m_bDialog = false;
    /// <summary>
    /// Set after a draw animation has been started; while it is true, the next draw starts
    /// CharaAnimation_Get at m_fLoopKeyPostion instead of 0. ObjectInit clears it.
    /// </summary>
    private bool m_bFarst = false;
    private string m_sGetCharaName = null;
    /// <summary>
    /// Current flow step dispatched by Update; IDLE is the only step in which OK and Cancel act.
    /// </summary>
    private EGachaFlowStep m_eStep = EGachaFlowStep.eGACHA_IDLE;

    /// <summary>
    /// Frame and monitor poses captured in Start so that ObjectInit can undo what the animations
    /// changed.
    /// </summary>
    private Vector3 m_vInitPostion = new Vector3();
    private Quaternion m_vInitRot = new Quaternion();
    private Vector3 m_vInitMonitorBGPotion = new Vector3();

    /// <summary>
    /// Checked by OnClick_OK together with the step; cleared by ObjectInit and GachaFadeOut.
    /// </summary>
    private bool m_bSelect = false;
    /// <summary>
    /// Limits the tap-to-skip jump to once per draw; ObjectInit clears it.
    /// </summary>
    private bool m_bSkip = false;

    /// <summary>
    /// Level cap of the drawn character, used to fill the numbers in the limit-break dialogs.
    /// </summary>
    private int m_nGetCharaLevelCap = 0;
    private int m_nCharaID = 0;
    /// <summary>
    /// Clip time in seconds at which CharaAnimation_Get starts when m_bFarst is set; default 0.4.
    /// </summary>
    [SerializeField]
    private float m_fLoopKeyPostion = 0.4f;
    /// <summary>
    /// ゲーム開始前に一回だけ呼ばれるよ
    /// </summary>
    void Start()
    {
        // Registers with the scene manager under eUICHARA_GACHA; the screen begins closed until
        // UIStart opens it.
        UISceneManager.AddUI(this, EUI_TYPE.eUICHARA_GACHA);
        // These caches must be filled before ObjectInit first runs, because ObjectInit writes them
        // back onto the frame and monitor.
        m_vInitPostion = m_cFrame.transform.localPosition;
        m_vInitRot = m_cFrame.transform.localRotation;
        m_vInitMonitorBGPotion = m_cMonitorObject.transform.localPosition;
        m_eState = STATE.Close;
    }

    /// <summary>
    /// UIが動き出した最初の一回目だけ呼ばれるよ
    /// </summary>
	public override void UIStart()
    {
        ServerLogUtil.EasyDevLog("UICharaGacha.UIStart");
        // Opens only when not already open, so ChangeState is called only on an actual change.
        if (GetState() != UIPartsBase.STATE.Open)
        {
            ChangeState(STATE.Open);
        }

        // Widgets and flags are reset and the particle stopped, so the screen starts at the idle
        // step with no effect playing.
        ObjectInit();
        m_cParticle.Stop();
    }

    /// <summary>
    /// オブジェクトの初期化を行う
    /// </summary>
    private void ObjectInit()
    {
        // Clears every per-draw flag so a leftover dialog, skip or repeat-draw state cannot carry
        // into the next draw.
        m_bDialog = false;
        m_bFarst = false;
        m_sGetCharaName = null;
        m_bSelect = false;
        m_bSkip = false;

        // Restores the frame's scale, position and rotation from the Start caches, then the
        // monitor's clip region, scale and position.
        m_cFrame.SetActive(true);
        m_cFrame.transform.localScale = GlobalParam.vOne;
        m_cFrame.transform.localPosition = m_vInitPostion;
        m_cFrame.transform.localRotation = m_vInitRot;

        m_cMonitorPanel.baseClipRegion = new Vector4(0.0f, 590.0f, 520.0f, 340.0f);
        m_cMonitorObject.transform.localScale = GlobalParam.vOne;
        m_cMonitorObject.transform.localPosition = m_vInitMonitorBGPotion;
        m_cMonitorObject.SetActive(true);

        // Only the main panel and info label stay visible; the result panel, monitor panel, ring
        // effect, radiation, result label and star object are hidden.
        m_cMainPanel.SetActive(true);
        m_cReslutPanel.SetActive(false);
        m_cPanelMonitor.SetActive(false);
        m_cRingeEffect.SetActive(false);
        m_cRadiation.SetActive(false);
        m_cResultLabel.SetActive(false);

        m_cInfoLabel.SetActive(true);
        m_cHeader.transform.localPosition = new Vector3(0.0f, -1000.0f, 0.0f);
        // Sets the step back to idle; GachaFadeIn relies on assigning FADEOUT after this call.
        m_eStep = EGachaFlowStep.eGACHA_IDLE;

        GameText gameText = GameText.GetInstance();
        // The price label is written only when a GameText instance exists; otherwise it keeps its
        // previous text. A missing lottery entry shows 0.
        if (null != gameText)
        {
            int nPrice = 0;
            LotteryShopData cData = GameParamChecker.GetLotteryChara(GAMEPARAM_NORMAL_CHARA_GACHA);
            if (null != cData)
            {
                nPrice = cData.GetPrice();
            }
            m_cMoneyLabel.text = nPrice.ToString();
        }

        m_cStarObject.SetActive(false);

        // Releases this screen's click lock and calls ClickLockMenuTop(true); UIClose and
        // GetCharaCallBack call it with false.
        SetLockClick(false);
        UISceneManager.ClickLockMenuTop(true);
    }
    /// <summary>
    /// UIが完全にUIListから削除させるタイミングの直前で一回だけ呼ばれるよ
    /// </summary>
    public override void UIClose()
    {
        // Mirrors UIStart. It changes state only when needed, undoes the menu-top lock set in
        // ObjectInit and switches back to the SPACE_01 BGM.
        if (GetState() != UIPartsBase.STATE.Close)
        {
            ChangeState(STATE.Close);
        }
        UISceneManager.ClickLockMenuTop(false);
        SoundManager.EasyPlayBGM(SoundLabel.BGM.SPACE_01, false, 0, 0);
    }

    /// <summary>
    /// 毎フレーム呼ばれるよ
    /// </summary>
    void Update()
    {
        // Each frame runs only the handler for the current step; IDLE does nothing, and the
        // handlers themselves advance m_eStep when their animation or dialog finishes.
        switch (m_eStep)
        {
            case EGachaFlowStep.eGACHA_IDLE:
                {
                }
                break;
            case EGachaFlowStep.eGACHA_UPDATE:
                {
                    GachaAnimationUpdate();
                }
                break;
            case EGachaFlowStep.eGACHA_COMPLETE:
                {
                    CharaViewer();
                }
                break;
            case EGachaFlowStep.eGACHA_FADEIN:
                {
                    GachaFadeIn();
                }
                break;
            case EGachaFlowStep.eGACHA_FADEOUT:
                {
                    GachaFadeOut();
                }
                break;
        }

        // The paid-point balance label is refreshed every frame, whatever the step.
        int nPlayerMoney = GameParam.GetTotalPaidPoint();
        m_cPlayerMoney.text = nPlayerMoney.ToString();

    }

    /// <summary>
    /// ガシャアニメーション処理.
    /// </summary>
    private void GachaAnimationUpdate()
    {
        // アニメーションが終わったらメッセージウィンドウを開く.
        if (EndAnimation("CharaAnimation_Get"))
        {
            //終わったらタップでだす.
            if (Input.GetMouseButton(0) || 0 < Input.touchCount)
            {
                // Reached only once CharaAnimation_Get has ended and a mouse button or touch is
                // down in this frame. Each result type fills a different text template and opens a
                // one-button dialog whose answer goes to GetCharaCallBack.
                switch (m_eResultType)
                {
                    case CharaGachaResultType.eGET_CHARA:
                        {
                            string sDialogMessage = GameText.EasyGetText(EGAMETEXT.GACHA_CHARA_GET);
                            sDialogMessage = sDialogMessage.Replace("<name>", m_sGetCharaName);
                            UIDialogShow1(EGAMETEXT.GACHA_CHARA_DIALOG_TITLE, sDialogMessage, EGAMETEXT.OK, GetCharaCallBack);
                        }
                        break;
                    case CharaGachaResultType.eLEVEL_CAP_RELEASE:
                        {
                            string sDialogMessage = GameText.EasyGetText(EGAMETEXT.GACHA_CHARA_LIMITBREAK);
                            sDialogMessage = sDialogMessage.Replace("<name>", m_sGetCharaName);
                            // The limit-break text shows the old and new cap: with a cap of 30,
                            // <num01> becomes 25 and <num02> becomes 30.
                            sDialogMessage = sDialogMessage.Replace("<num01>", (m_nGetCharaLevelCap-5).ToString());
                            sDialogMessage = sDialogMessage.Replace("<num02>", (m_nGetCharaLevelCap).ToString());
                            UIDialogShow1(EGAMETEXT.DIALOG_CONFIRM_TITLE, sDialogMessage, EGAMETEXT.OK, GetCharaCallBack);
                        }
                        break;
                    case CharaGachaResultType.eCOMPLETE:
                        {
                            string sDialogMessage = GameText.EasyGetText(EGAMETEXT.GACHA_CHARA_LIMITBREAK_ALL_MAX);
                            sDialogMessage = sDialogMessage.Replace("<name>", m_sGetCharaName);
                            // The all-max text spans ten levels: a cap of 100 gives 90 for <num01>
                            // and 100 for <num02>.
                            sDialogMessage = sDialogMessage.Replace("<num01>", (m_nGetCharaLevelCap-10).ToString());
                            sDialogMessage = sDialogMessage.Replace("<num02>", (m_nGetCharaLevelCap).ToString());
                            UIDialogShow1(EGAMETEXT.DIALOG_CONFIRM_TITLE, sDialogMessage, EGAMETEXT.OK, GetCharaCallBack);
                        }
                        break;
                    // An unmatched type opens no dialog but still sets m_bDialog below, so the
                    // flow waits at COMPLETE.
                    default:
                        break;
                }
              
                // The click lock stays on while the dialog is open. m_bDialog keeps CharaViewer
                // waiting, and moving to COMPLETE stops this method from running again.
                SetLockClick(true);
                m_bDialog = true;
                m_eStep = EGachaFlowStep.eGACHA_COMPLETE;
            }
        }

       // Independently of the end check, a press while the clip time is at most 4 seconds jumps
       // the clip to 4 seconds. CheckSkipAnim turns false past 4 seconds, and m_bSkip allows only
       // one jump per draw. Example: a tap at 1.5 seconds moves the clip to 4.0, and it plays on
       // from there.
       if (!m_bSkip && CheckSkipAnim("CharaAnimation_Get"))
       {
           if (Input.GetMouseButton(0) || 0 < Input.touchCount)
           {
               SkipAnim("CharaAnimation_Get",4.0f);
               m_bSkip = true;
           }
       }

    }

    /// <summary>
    /// キャラ表示
    /// </summary>
    private void CharaViewer()
    {
        //ダイアログ表示中は停止
        if (false == m_bDialog)
        {
            // Runs once the dialog has been answered. It stops the particles, starts
            // CharaAnimation_ResetOut from the beginning, moves to FADEIN and changes the BGM to
            // CUSTOMIZE_01.
            m_cParticle.Stop();
            StartAnim("CharaAnimation_ResetOut",0.0f);
            m_eStep = EGachaFlowStep.eGACHA_FADEIN;

            SoundManager.EasyPlayBGM(SoundLabel.BGM.CUSTOMIZE_01, false, 0, 0);
        }
    }

    /// <summary>
    /// ガチャフェードイン処理
    /// </summary>
    private void GachaFadeIn()
    {
        // When ResetOut has ended, the widgets are reset behind it and ResetIn starts. ObjectInit
        // sets the step to IDLE, so FADEOUT must be assigned after it, or the flow would return to
        // idle before ResetIn finishes.
        if (EndAnimation("CharaAnimation_ResetOut"))
        {
            ObjectInit();
            StartAnim("CharaAnimation_ResetIn", 0.0f);
            m_eStep = EGachaFlowStep.eGACHA_FADEOUT;
        }
    }

    /// <summary>
    /// ガチャフェードアウト処理.
    /// </summary>
    private void GachaFadeOut()
    {
        if (EndAnimation("CharaAnimation_ResetIn"))
        {
            // Returns to idle only after ResetIn has ended, so OK and Cancel stay blocked for the
            // whole reset.
            m_eStep = EGachaFlowStep.eGACHA_IDLE;
            m_bSelect = false;
        }
    }

    /// <summary>
    /// アニメーション開始処理
    /// </summary>
    private void StartAnim(string sAnimaName, float time)
    {
        // Finds the first state whose name contains sAnimaName (a substring match), sets its time,
        // stops the playing clips and plays that state by its full name. If nothing matches,
        // nothing changes.
        foreach (AnimationState state in animation)
        {
            if (state.name.Contains(sAnimaName))
            {
                state.time = time;
                animation.Stop();
                animation.Play(state.name);
                break;
            }
        }
    }

    /// <summary>
    /// SKIP出来るかどうかチェック.
    /// </summary>
    /// <param name="sAnimaName"></param>
    /// <returns></returns>
    private bool CheckSkipAnim(string sAnimaName)
    {
        // Returns false as soon as a matching state's time exceeds 4 seconds; otherwise it returns
        // true, including when no state matches.
        foreach (AnimationState state in animation)
        {

            if (state.name.Contains(sAnimaName) && 4.0f < state.time)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// アニメーションをスキップ
    /// </summary>
    private void SkipAnim(string sAnimaName,float time)
    {
        // Moves the time of the first matching state without restarting or stopping it; if nothing
        // matches, the clips are untouched.
        foreach (AnimationState state in animation)
        {
            if (state.name.Contains(sAnimaName))
            {
                state.time = time;
                break;
            }
        }
    }

    /// <summary>
    /// 終了判定
    /// </summary>
    /// <returns>true アニメーション再生終了</returns>
    private bool EndAnimation(string sAnimaName)
    {
        // Returns false while any matching state's time is below its length, and true otherwise;
        // with no matching state it reports finished.
        foreach (AnimationState state in animation)
        {
            if (state.name.Contains(sAnimaName) && state.length > state.time)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 閉じる.
    /// </summary>
    /// <param name="obj">キャンセルが押されたGameObject</param>
    public override void OnClick_Cancel(GameObject obj)
    {
        //アニメーション中はキャンセルをきかせない.
        if (m_eStep != EGachaFlowStep.eGACHA_IDLE)
        {
            return;
        }

        // From idle, returns to the gacha top screen with the SPACE_01 BGM and the cancel sound.
        UISceneManager.UIChange(EUI_TYPE.eUIGACHA, true);
        SoundManager.EasyPlayBGM(SoundLabel.BGM.SPACE_01, false, 0, 0);
        SoundManager.EasyPlaySE(SoundLabel.SE.CANCEL01, null, false, 0.0f);
    }

    /// <summary>
    /// はいボタン.
    /// </summary>
    /// <param name="obj"></param>
    public override void OnClick_OK(GameObject obj)
    {
        if (m_eStep != EGachaFlowStep.eGACHA_IDLE)
        {
            return;
        }

        bool bError = false;
        int nNum = 0;

        // Checks locally whether the draw can be bought; nNum is forwarded to the shortage
        // dialogs. Each of the three handled errors opens its own dialog and skips the
        // confirmation. Any other result code goes on to confirmation.
        GPCResult cResult = GameParamChecker.BuyLotteryChara(GAMEPARAM_NORMAL_CHARA_GACHA,out nNum);
        string sMessage = cResult.GetErrorMessage();

        switch (cResult.m_nResultCord)
        {
            case (int)GPC.Error.PLAYER_PAID_POINT_NOT_ENOUGH:
                UIDialogShow_NoPaidPoint(nNum, Dialog_NoPaidPointError_Func);
                bError = true;
                break;
            case (int)GPC.Error.PLAYER_POINT_NOT_ENOUGH:
                UIDialogShow_NoGameMoney(nNum, Dialog_NoMoneyError_Func);
                bError = true;
                break;
            case (int)GPC.Error.PLAYER_CHARA_MAX_OF_LV:
                UIDialogShow1(EGAMETEXT.DIALOG_CONFIRM_TITLE, sMessage, EGAMETEXT.OK, Dialog_CharaAllMaxError_Func);
                bError = true;
                break;
        }

        if (!bError)
        {
            // The confirmation text gets the price of lottery 1 in place of <num>; a missing entry
            // shows 0. The answer to this dialog goes to Dialog_PlayerChara_Func.
            if (m_bSelect == false && m_eStep == EGachaFlowStep.eGACHA_IDLE)
            {
                int nPrice = 0;
                sMessage = GameText.EasyGetText(EGAMETEXT.GACHA_CHARA_DIALOG);

                LotteryShopData cData = GameParamChecker.GetLotteryChara(GAMEPARAM_NORMAL_CHARA_GACHA);
                if (null != cData)
                {
                    nPrice = cData.GetPrice();
                }

                sMessage = sMessage.Replace("<num>", nPrice.ToString());
                UIDialogShow2(EGAMETEXT.GACHA_CHARA_DIALOG_TITLE, sMessage, EGAMETEXT.YES, EGAMETEXT.NO, Dialog_PlayerChara_Func);

                SoundManager.EasyPlaySE(SoundLabel.SE.ENTER01, null, false, 0.0f);
            }
        }
    }
    /**
    * お金がありません
    */
    void Dialog_NoPaidPointError_Func(bool bTrue)
    {
        // On yes, switches to the shop screen with the shop title and the shop sprite on the menu
        // top. In either case the click lock is released.
        if (bTrue)
        {
            UISceneManager.UIChange(EUI_TYPE.eUISHOP, true);
            SoundManager.EasyPlayBGM(SoundLabel.BGM.SPACE_01, false, 0, 0);
            UISceneManager.UITitleChange(EGAMETEXT.UI_SHOP_TOP);

            UIMenuTop ui = UISceneManager.GetUIBase(EUI_TYPE.eUIMENUTOP) as UIMenuTop;
            if (ui != null)
            {
                ui.ShowShopSprite();
            }
        }

        SetLockClick(false);
    }

    /*
    *   お金がありません
    */
    void Dialog_NoMoneyError_Func(bool bTrue)
    {
        // Same handling as Dialog_NoPaidPointError_Func, here for the game-point shortage dialog.
        if (bTrue)
        {
            UISceneManager.UIChange(EUI_TYPE.eUISHOP, true);
            SoundManager.EasyPlayBGM(SoundLabel.BGM.SPACE_01, false, 0, 0);
            UISceneManager.UITitleChange(EGAMETEXT.UI_SHOP_TOP);

            UIMenuTop ui = UISceneManager.GetUIBase(EUI_TYPE.eUIMENUTOP) as UIMenuTop;
            if (ui != null)
            {
                ui.ShowShopSprite();
            }
        }

        SetLockClick(false);
    }

    /// <summary>
    /// ボックスあふれてますよダイアログ
    /// </summary>
    /// <param name="bTrue"></param>
    private void Dialog_BoxOverFlowError_Func(bool bTrue)
    {
        // Only releases the click lock, whatever the answer.
        SetLockClick(false);
    }

    /// <summary>
    /// Chara全員Ｖ１００だよダイアログ
    /// </summary>
    /// <param name="bTrue"></param>
    private void Dialog_CharaAllMaxError_Func(bool bTrue)
    {
        // On yes, returns to the gacha top screen; the click lock is released in either case.
        if (bTrue)
        {
            UISceneManager.UIChange(EUI_TYPE.eUIGACHA, true);
            SoundManager.EasyPlayBGM(SoundLabel.BGM.SPACE_01, false, 0, 0);
            UISceneManager.UITitleChange(EGAMETEXT.UI_GACHA);
        }

        SetLockClick(false);
    }

    /// <summary>
    /// キャラガシャ結果
    /// </summary>
    /// <param name="ret"></param>
    private void ConnectSaverCharaLottery(APIResult ret)
    {
        // Only eOK does work; eREOPEN and any other client result leave the screen as it is. A
        // failed cast or an unknown character id returns early, so the step stays at idle.
        switch (ret.m_eClientResult)
        {
            case EAPI_CL_RESULT.eOK:
                APIResultLotteryChara cResult = ret as APIResultLotteryChara;

                if (null == cResult)
                {
                    return;
                }

                CharacterUsrd cCharaUserData = GameParam.GetCharacter(cResult.m_UsrdID);

                if (null == cCharaUserData)
                {
                    return;
                }

                if (cCharaUserData == null)
                {
                    return;
                }
                CharaEntity cCharaEntity = GameParamUtil.GetCharaEntity(cCharaUserData);

                // The cap, image, name and id of the drawn character are stored for the result
                // dialog and for GetCharaCallBack.
                m_nGetCharaLevelCap = cCharaEntity.m_cCharaUsrd.levelCap;

                string pathEventImage = cCharaEntity.m_cCharaParam.GetEventImageFilePath();
                // Loads the event image from Resources by the path the character data gives; the
                // as-cast yields null if the asset is missing or is not a Texture2D.
                m_cCharaTexture.mainTexture = Resources.Load(pathEventImage) as Texture2D;
                m_sGetCharaName = cCharaEntity.m_cCharaParam.GetName();

                m_nCharaID = cCharaEntity.m_cCharaUsrd.characterID;
                m_cParticle.Stop();
                // All stars are hidden first, then the first Rare of them are shown. Both lists
                // use the same index i, so StarBlackAdd needs at least as many entries as
                // StarBlack, and Rare must not exceed either count. Example: Rare 3 with five
                // stars enables entries 0 to 2.
                for (int i = 0; i < m_lcSprite_StarBlack.Count; i++)
                {
                    m_lcSprite_StarBlack[i].enabled = false;
                    m_lcSprite_StarBlackAdd[i].enabled = false;
                }

                for (int i = 0; i < cCharaEntity.m_cCharaParam.Rare; i++)
                {
                    m_lcSprite_StarBlack[i].enabled = true;
                    m_lcSprite_StarBlackAdd[i].enabled = true;
                }


                // The first draw since ObjectInit starts CharaAnimation_Get at 0; a later one
                // starts at m_fLoopKeyPostion.
                if (m_bFarst)
                {
                    StartAnim("CharaAnimation_Get",m_fLoopKeyPostion);
                }
                else
                {
                    StartAnim("CharaAnimation_Get", 0.0f);
                }

                //BGMをガチャ音席に変更.
                SoundManager.EasyPlayBGM(SoundLabel.BGM.GACHA_01, false, 0, 0);
                m_bFarst = true;

                // Maps the server type onto the local result type; an unlisted type leaves the
                // previous value in place.
                switch (cResult.m_eType)
                {
                    case APIResultLotteryChara.ETYPE.eGET_CHARA:
                        {
                            m_eResultType = CharaGachaResultType.eGET_CHARA;                            
                        }
                        break;
                    case APIResultLotteryChara.ETYPE.eLEVEL_CAP_RELEASE:
                        {
                            m_eResultType = CharaGachaResultType.eLEVEL_CAP_RELEASE;                            
                        }
                        break;
                    case APIResultLotteryChara.ETYPE.eCOMPLETE:
                        {
                            m_eResultType = CharaGachaResultType.eCOMPLETE;                            
                        }
                        break;
                }

                // Set last, so Update begins GachaAnimationUpdate only after the animation, stars
                // and result type are in place.
                m_eStep = EGachaFlowStep.eGACHA_UPDATE;

                break;
            case EAPI_CL_RESULT.eREOPEN:
                break;
        }
    }

    /// <summary>
    /// 入手ボタン.
    /// </summary>
    private void GetCharaCallBack(bool ret)
    {
        // A positive answer runs the event check for the result type, or returns to the gacha top
        // after eCOMPLETE. It also clears m_bDialog so CharaViewer can start the reset. A negative
        // answer leaves m_bDialog set. Both paths release this screen's click lock and the menu
        // top's.
        if (ret)
        {
            switch (m_eResultType)
            {
                case CharaGachaResultType.eGET_CHARA:
                    {
                        // ガチャ結果イベントチェック
                        OccurEventUtility.CheckStartEventLotteryGetChara(m_nCharaID);
                    }
                    break;
                case CharaGachaResultType.eLEVEL_CAP_RELEASE:
                    {
                        // ガチャ結果イベントチェック
                        OccurEventUtility.CheckStartEventLotteryDoublebook(m_nCharaID);
                    }
                    break;
                case CharaGachaResultType.eCOMPLETE:
                    {
                        UISceneManager.UIChange(EUI_TYPE.eUIGACHA, true);                        
                    }
                    break;
                default:
                    break;
            }

            m_bDialog = false;
        }

        SetLockClick(false);
        UISceneManager.ClickLockMenuTop(false);
    }

    /// <summary>
    /// プレイヤーのタマを使用するか選択.
    /// </summary>
    private void Dialog_PlayerChara_Func(bool ret)
    {
        if (ret)
        {
            // On yes, the purchase request goes to APIManager with ConnectSaverCharaLottery as its
            // callback, and the step stays idle until that callback runs. On no, nothing is sent.
            APIManager api = APIManager.GetInstance();
            APIResultCallback cb = new APIResultCallback (ConnectSaverCharaLottery);
            api.BuyLotteryChara(cb);
        }

        UISceneManager.ClickLockMenuTop(true);
        SetLockClick(false);
    }

    /// <summary>
    /// パーティクルのスタート.
    /// </summary>
    public void StartParticle()
    {
        // Simulate(0) with its default restart resets the system to time zero, so Play starts the
        // effect from the beginning.
        m_cParticle.Simulate(0.0f);
        m_cParticle.Play();
    }

    /// <summary>
    /// キャラガシャの結果タイプ.
    /// </summary>
    private enum CharaGachaResultType
    {
        /// <summary>
        /// Local copy of the three server outcomes: a new character, a level-cap release, and every
        /// cap maxed.
        /// </summary>
        eGET_CHARA = 0,
        eLEVEL_CAP_RELEASE,
        eCOMPLETE,
    }

    /// <summary>
    /// ガシャの進行ステップ.
    /// </summary>
    private enum EGachaFlowStep
    {
        /// <summary>
        /// Update steps in flow order: IDLE, then UPDATE (draw animation), COMPLETE (dialog),
        /// FADEIN (ResetOut), FADEOUT (ResetIn), and back to IDLE.
        /// </summary>
        eGACHA_INIT = 0,
        eGACHA_IDLE,
        eGACHA_UPDATE,
        eGACHA_COMPLETE,
        eGACHA_FADEIN,
        eGACHA_FADEOUT,
    }
}
