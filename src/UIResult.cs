/*
 * Runs the post-game result screen as a chain of steps. Start builds the count-up plates, and
 * UIStart loads the active character and fills the level, experience and quest widgets. Update
 * then runs the current step's handler each frame while the state is RUN. Steps change only
 * through ChangeStep, which finishes the step being left before starting the next, so a click skip
 * and a natural end share one cleanup path. The steps go from Open through the level gauge, four
 * count-up plates, the reward and the quests to Input_Idle, where the buttons appear. OK switches
 * to the closing branch and restores the experience value written into GameParam during the gauge
 * fill.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// リザルトシーン
/// </summary>
public class UIResult : UIPartsBase
{

    /// <summary>
    /// 加算スピード
    /// </summary>
    private const float ADD_TIME = 60f;

    /// <summary>
    /// Enum： パラメータ上昇
    /// </summary>
    private enum ECOUNTUP_TYPE
    {
        TIME = 0,
        KILL_ENEMY,
        EXP,
        SELL_TOTAL,
    }

    /// <summary>
    /// リザルトシーンのステップ
    /// </summary>
    private enum ERESULT_STEP
    {
        Open,
        LevelUp,
        LevelUp_Status,
        ClearTime,
        KnockDown,
        Exp,
        Sell_Total,
        Item,
        Quest,
        Input_Idle,
        Close,
        End,
    }

    /// <summary>
    /// Hidden by FinishLevelUpAnim when the LevelUp step ends; that code checks it for null, so it
    /// may be left unassigned.
    /// </summary>
    [SerializeField]
    private GameObject m_cLevelUpParent;

    [SerializeField]
    private UILabel m_cLabelLv;
    [SerializeField]
    private UILabel m_cLabelTotalExp;
    [SerializeField]
    private UILabel m_cLabelNextExp;

    [SerializeField]
    private UISprite m_cExpGauge;
    [SerializeField]
    private UISprite m_cIcon;

    /// <summary>
    /// Marker made active once the gauge reaches the total and m_bExpMax is set.
    /// </summary>
    [SerializeField]
    private GameObject m_cExpMax; // 経験値MAXフラグ

    /// <summary>
    /// Set by ReslutInit when current plus earned experience reaches the level-cap threshold; the
    /// total is then clamped to that threshold.
    /// </summary>
    private bool m_bExpMax;               // 経験値MAXフラグ
    /// <summary>
    /// Experience at screen open. CloseScene writes it back into GameParam because UpdateLevelUp
    /// and FinishLevelUpAnim overwrite the GameParam value while the gauge fills.
    /// </summary>
    private int m_nInitPlayerExp;	    // 初期化用
	/// <summary>
	/// Kept as a float so per-frame increments smaller than one point add up; it is cast to int for
	/// comparisons and for GameParam.
	/// </summary>
	private float m_fPlayerExp;	        // プレイヤー経験値
	/// <summary>
	/// Set once CheckLevelUp reports a level-up. It decides whether LevelUp waits for the level-up
	/// animation and whether the status popup is shown.
	/// </summary>
	private bool m_bLevelUp;	        // レベルアップ判定
	private int m_nTotalExp;            // 総経験値
    /// <summary>
    /// Cumulative experience threshold of the level below the cap, from GetLevelUpExp(levelCap -
    /// 1); the next-exp label shows "0" once experience equals it.
    /// </summary>
    private int m_nLevelCapExp;        // レベルアップに必要な経験値
    private CharaEntity m_cCharaData;	    // 使用キャラデータ

	
	/// <summary>
	/// One sprite per challenge, matched by index to the challenge parameters in
	/// InitChallengeClearFlag, so it needs at least as many entries as there are challenges.
	/// </summary>
	[SerializeField]
	private List<UISprite> m_cQuestParent;		// クエスト親
	/// <summary>
	/// Guards StartCountUpAnim so it starts once per step; ChangeStep clears it on every step
	/// change.
	/// </summary>
	private bool m_bStartAnim;

    [SerializeField]
    private GameObject m_cOkBuuton;
    [SerializeField]
    private GameObject m_cGetItemBuuton;
    [SerializeField]
    private GameObject m_cSalesBuuton;
    [SerializeField]
    private GameObject m_cShipmentBuuton;
    [SerializeField]
    private GameObject m_cChallengeBuuton;

    /// <summary>
    /// Starts at Open, the enum's zero value, so the first RUN frames wait for the open animation.
    /// </summary>
    private ERESULT_STEP m_eStep;

    [SerializeField]
    private UILabel m_cMaoneyName;
    [SerializeField]
    private UILabel m_cChallengeLabel;
    /// <summary>
    /// Set by StartQuest when any challenge becomes newly cleared; OnClick_OK then shows an
    /// information dialog before closing.
    /// </summary>
    private bool m_bChallengeClear;

    [SerializeField]
    private List<GameObject> m_cParentResult = new List<GameObject>(7);
    private List<UIReaultPlate> m_listPlate = new List<UIReaultPlate>(7);

    /// <summary>
    /// Experience added to the gauge on the latest LevelUp frame.
    /// </summary>
    private float m_fAdd_Exp = 1.0f;

    // 報酬
    [SerializeField]
    private UISprite m_cGetItemIcon;
    [SerializeField]
    private UILabel m_cGetItemTitle;
    [SerializeField]
    private UILabel m_cGetItemName;
    [SerializeField]
    private UILabel m_cGetItemValue;

    /// <summary>
    /// ミッション
    /// </summary>
    private List<UIReaultChallenge> m_listChallenge = new List<UIReaultChallenge>(7);

    /// <summary>
    /// キャラクエストのチェック演出の間
    /// </summary>
    [SerializeField]
    private float m_fQuestWaitAnimTime = 0.3f;

    /// <summary>
    /// 初期化処理
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// UIStart処理
    /// </summary>
    protected void Start()
    {
        m_cMaoneyName.text = "0";
        UISceneManager.AddUI(this, EUI_TYPE.eUIRESULT);
        for (int i = 0; i < m_cParentResult.Count; i++)
        {
            // One plate wrapper per assigned parent, in inspector order.
            m_listPlate.Add(new UIReaultPlate(m_cParentResult[i]));
        }
        if (m_cParentResult.Count > 0)
        {
            // Only the first plate, used by ClearTime, gets m_bViewTime; the count check avoids
            // indexing an empty list.
            m_listPlate[0].m_bViewTime = true;
        }
    }

    /// <summary>
    /// 操作開始
    /// </summary>
    public override void UIStart()
    {
        ServerLogUtil.EasyDevLog("UIResult.UIStart");

        // Both null checks log and return before any state change or ReslutInit, leaving the
        // screen as it was.
        m_cCharaData = GameParam.GetActivePlayerEntity();
        if (m_cCharaData == null)
        {
            DBGLog.Error("[ERROR] UIResult.ReslutInit() : error ...");
            return;
        }
        if (m_cCharaData.m_cCharaParam == null)
        {
            DBGLog.Error("[ERROR] UIResult.ReslutInit() : error ...");
            return;
        }
		
		// プレイヤーの画像
        m_cIcon.spriteName = "ui_icon_" + m_cCharaData.m_cCharaParam.MdNm;

		// Opens the screen only if it is not already running, so a repeated UIStart re-initializes
		// the values without reopening.
		if(STATE.RUN != GetState())
		{
        	ChangeState(STATE.Open);
		}
        ReslutInit();
    }

    /// <summary>
    /// 終了（外部から設定時は強制終了
    /// </summary>
    public override void UIClose()
    {
        if (GetState() != STATE.Close)
        {
            ChangeState(STATE.Close);
        }
    }

    private bool IsEndOpenAnimation()
    {
        //----------------------------------------
        // OPENアニメーションが終わったかどうか
        //----------------------------------------
        string animName = "Open";

        // Returns true when no animation state has "Open" in its name, or when every such state's
        // time has reached its length; UpdateOpen polls this each frame.
        foreach (AnimationState animState in animation)
        {
            if (animState.name.Contains(animName))
            {
                // Time below length means still playing; for example length 1.0 and time 0.4
                // returns false.
                if (animState.length > animState.time)
                {
                    return false;	// 終わっていない
                }
            }
        }
        return true;
    }

    /// <summary>
    /// リザルト初期化
    /// </summary>
    private void ReslutInit()
    {
        // Cleared on every init so a level-up from an earlier showing does not carry over.
        m_bLevelUp = false;

        // キャラ経験値
		m_fPlayerExp = m_nInitPlayerExp = GameParam.GetActionPlayerExp();

        // 総経験値の算出
		m_nTotalExp = GameParam.GetActionPlayerExp() + GameParam.GetResultExp();

        CharaData characterData = CharaData.s_cInstance;

        // Without CharaData, the level, gauge and exp labels keep their previous contents, while
        // the quest and reward setup below still runs.
        if (characterData != null)
        {
            // レベル上限の経験値
            m_nLevelCapExp = characterData.GetLevelUpExp(m_cCharaData.m_cCharaUsrd.levelCap - 1);

            // Clamp example: current 900, earned 300 and cap threshold 1000 give a total of 1200,
            // so the total becomes 1000 and m_bExpMax is set, which later shows the max marker.
            if (m_nTotalExp >= m_nLevelCapExp)
            {
                m_nTotalExp = m_nLevelCapExp;
                m_bExpMax = true;
            }


            // キャラクターの次のレベルに上がるのに必要な経験値
			int nSubExp = characterData.GetLevelUpExp(m_cCharaData.m_nLevel) - m_cCharaData.m_nExp;
			// Remaining experience to the next level. It shows "0" when the starting experience
			// sits exactly at the cap threshold, and "N0" adds group separators.
			m_cLabelNextExp.text = (int)m_fPlayerExp == m_nLevelCapExp ? "0" : nSubExp.ToString("N0");

            // 現在の所持経験値
            m_cLabelTotalExp.text = m_cCharaData.m_nExp.ToString("N0");

            // 現在のレベル
            string strInfo = GameText.EasyGetText(EGAMETEXT.LV0);
            // For level 5 with cap 20, the label is the LV0 text with 5 in place of <num>,
            // followed by the SLASH text and 20.
            string strEL = "<num>";
            strInfo = strInfo.Replace(strEL, GameParam.GetActionPlayerLevel().ToString());         // レベル
            strInfo += GameText.EasyGetText(EGAMETEXT.SLASH) + m_cCharaData.m_cCharaUsrd.levelCap.ToString();   // 総合レベル
            m_cLabelLv.text = strInfo;

            // ゲージ量（%）
			int pastLvExp = (characterData.GetLevelUpExp(m_cCharaData.m_nLevel) - characterData.GetLevelUpExp(m_cCharaData.m_nLevel - 1));	        // 経験値変化量
			// The gauge shows progress within the current level. With thresholds 100 and 250 and
			// 175 experience, progress 75 over a span of 150 fills half the gauge.
			float progressExp = m_cCharaData.m_nExp - characterData.GetLevelUpExp(m_cCharaData.m_nLevel - 1);	// 進捗量

			float fRatio = (float)progressExp / (float)pastLvExp;	// 割合

			m_cExpGauge.fillAmount = fRatio;
        }

		// クエスト
		InitQuest();

		// 報酬
		m_cGetItemIcon.enabled = false;
		// Reward widgets stay hidden until the Item step fills them.
		m_cGetItemName.enabled = false;
		m_cGetItemTitle.enabled = false;
		m_cGetItemValue.enabled = false;

        // 各ボタン押下まで見えないように
        m_cOkBuuton.SetActive(false);
        // Hidden here and shown together in StartInputIdle once every presentation step has
        // passed.
        m_cSalesBuuton.SetActive(false);
        m_cShipmentBuuton.SetActive(false);
        m_cChallengeBuuton.SetActive(false);
    }

    /// <summary>
    /// 更新処理
    /// </summary>
    private void Update()
    {
		// UIが開いているときに処理する
		if(STATE.RUN == GetState())
		{
	        // Only RUN advances the presentation; Input_Idle and End do nothing here, leaving the
	        // screen to the button callbacks.
	        switch (m_eStep)
	        {
	            case ERESULT_STEP.Open:
	                UpdateOpen();
	                break;
	            case ERESULT_STEP.LevelUp:
	                UpdateLevelUp();
	                break;
	            case ERESULT_STEP.LevelUp_Status:
	                UpdateLevelUpStatus();
	                break;
	            case ERESULT_STEP.ClearTime:
	                UpdateClearTime();
	                break;
	            case ERESULT_STEP.KnockDown:
	                UpdateKnockDown();
	                break;
	            case ERESULT_STEP.Exp:
	                UpdateSellExp();
	                break;
	            case ERESULT_STEP.Sell_Total:
	                UpdateSellTotal();
	                break;
	            case ERESULT_STEP.Item:
	                UpdateGetItem();
	                break;
				case ERESULT_STEP.Quest:
					UpdateQuest();
					break;
	            case ERESULT_STEP.Input_Idle:
					break;
	            case ERESULT_STEP.End:
	                break;
	            default:
	                break;
	        }
		}
        // UIが閉じるときに処理する
        else if (STATE.OK == GetState())
        {
            // After CloseScene sets the state to OK, only the Close step does any work.
            switch (m_eStep)
            {
                case ERESULT_STEP.Close:
                    UpdateClose();
                    break;
                case ERESULT_STEP.End:
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// ステップ変更
    /// </summary>
    /// <param name="eType"></param>
    private void ChangeStep(ERESULT_STEP eType)
    {
        // Two switches run in order: the first finishes the step being left and the second starts
        // the new one, so m_eStep must be assigned between them.
        bool isSE = false;
        // Lets the next step start its count-up light animation once.
        m_bStartAnim = false;


        // 終了
        switch (m_eStep)
        {
            case ERESULT_STEP.Open:
                break;
            case ERESULT_STEP.LevelUp:
                // Snaps the gauge and labels to the final total, so a click skip lands on the same
                // values as a full fill.
                FinishLevelUpAnim();
                isSE = true;
                break;
            case ERESULT_STEP.LevelUp_Status:
                if (m_bLevelUp)
                {
                    // If the level-up popup is still open when this step is left, it is closed
                    // here.
                    UIResultLevelUpStatus cUI = UISceneManager.GetUIBase(EUI_TYPE.eUIRESULT_LEVELUPSTATUS) as UIResultLevelUpStatus;
                    if (cUI != null && cUI.GetState() != STATE.Close)
                    {
                        cUI.ChangeState(STATE.Close);
                    }
                }
                break;
            case ERESULT_STEP.ClearTime:
                // Finish runs when the step is left, whether its count ended or a click skipped
                // it.
                m_listPlate[0].Finish();
                isSE = true;
                break;
            case ERESULT_STEP.KnockDown:
                m_listPlate[1].Finish();
                isSE = true;
                break;
            case ERESULT_STEP.Exp:
                m_listPlate[2].Finish();
                isSE = true;
                break;
            case ERESULT_STEP.Sell_Total:
                m_listPlate[3].Finish();
				isSE = true;
                break;
            case ERESULT_STEP.Item:
                isSE = true;
                break;
			case ERESULT_STEP.Quest:
                break;
            case ERESULT_STEP.Input_Idle:
                break;
            case ERESULT_STEP.Close:
                break;
            case ERESULT_STEP.End:
                break;
            default:
                break;
        }

        if (isSE)
        {
            // Plays once for the steps flagged above: LevelUp, the four count-up steps and Item.
            SoundManager.EasyPlaySE(SoundLabel.SE.SELECT02);
        }

        // 開始
        m_eStep = eType;
        switch (m_eStep)
        {
            case ERESULT_STEP.Open:
                break;
            case ERESULT_STEP.LevelUp:
                break;
            case ERESULT_STEP.LevelUp_Status:
                if (m_bLevelUp)
                {
                    UIResultLevelUpStatus cUI = UISceneManager.GetUIBase(EUI_TYPE.eUIRESULT_LEVELUPSTATUS) as UIResultLevelUpStatus;
                    if (cUI != null)
                    {
                        // Clicks on this screen are locked while the level-up popup shows;
                        // UpdateLevelUpStatus waits for the popup's Close state.
                        SetLockClick(true);
                        cUI.Show(m_cCharaData);
                    }
                }
                break;
            case ERESULT_STEP.ClearTime:
                // Each plate receives its target value and whether the matching double boost item
                // was used; the boost flag is false for time and kills.
                m_listPlate[0].StartAnimation(GameParam.GetResultTimer(), false);
                break;
            case ERESULT_STEP.KnockDown:
                m_listPlate[1].StartAnimation(GameParam.GetResultPlayerKillNum(), false);
                break;
            case ERESULT_STEP.Exp:
                m_listPlate[2].StartAnimation(GameParam.GetResultExp(), GameParam.GetBoostItemUse(EBOOST_ITEM_TYPE.eEXP_X2));
                break;
            case ERESULT_STEP.Sell_Total:
                m_listPlate[3].StartAnimation(GameParam.GetResultMoney() + GameParam.GetResultPlayerFoodMoney(), GameParam.GetBoostItemUse(EBOOST_ITEM_TYPE.eGAME_MONEY_X2));
                break;
            case ERESULT_STEP.Item:
				// ゲット
				RewardData cClear = GameParam.GetResultClearReward();
                // With no clear reward, all reward widgets are hidden in the else branch.
                if (cClear != null)
                {
                    UIManager.SetRewardIconSprite(m_cGetItemIcon, cClear);
					// The value label is always emptied; only the title and name carry text.
					m_cGetItemValue.text = string.Empty;

                    switch (cClear.m_eType)
                    {
                        case EGIFT_TYPE.GAME_MONEY:      // お金
                            m_cGetItemTitle.text = GameText.EasyGetText(EGAMETEXT.TAG_MONEY).Replace("<money_num>", cClear.m_nNum.ToString());
							m_cGetItemName.text = string.Empty;
                            break;
                        // Only the name is set, so the title keeps whatever text it already held.
                        case EGIFT_TYPE.PAID_POINT_FREE:   // 無料PSP
                            m_cGetItemName.text = GameText.EasyGetText(EGAMETEXT.NAME_PAID_POINT);
                            break;
                        case EGIFT_TYPE.GAME_WEAPON_BALL:  // 鉄球
                            m_cGetItemTitle.text = GameText.EasyGetText(EGAMETEXT.WEAPONBALL);
                            // Shows the first positive stat in the order attack, weight,
                            // attribute. For example, attack 0 and weight 12 shows the WEIGHT text
                            // followed by 12, and the attribute is shown even when it is zero.
                            int nParam = cClear.m_cWeaponBall.m_cWeaponBallUsrd.attack;
                            if (nParam > 0)
                            {
                                m_cGetItemName.text = GameText.EasyGetText(EGAMETEXT.POWER) + nParam.ToString();
                            }
                            else
                            {
                                nParam = cClear.m_cWeaponBall.m_cWeaponBallUsrd.weight;
                                if (nParam > 0)
                                {
                                    m_cGetItemName.text = GameText.EasyGetText(EGAMETEXT.WEIGHT) + nParam.ToString();
                                }
                                else
                                {
                                    nParam = cClear.m_cWeaponBall.m_cWeaponBallUsrd.attr;
                                    m_cGetItemName.text = GameText.EasyGetText(EGAMETEXT.STATUS_ATTRIBUTE) + nParam.ToString();
                                }
                            }
                            break;
                        case EGIFT_TYPE.BOOST_EXPERIENCE_TWO:   // 経験値2倍アイテム
                            m_cGetItemName.text = GameText.EasyGetText(EGAMETEXT.NAME_BOOST_ITEM_EXP_X2);
                            break;
                        case EGIFT_TYPE.BOOST_MONEY_TWO:   // お金2倍アイテム
                            m_cGetItemName.text = GameText.EasyGetText(EGAMETEXT.NAME_BOOST_ITEM_MONEY_X2);
                            break;
                        // どれでもない
                        case EGIFT_TYPE.PAID_POINT:	// PSP
                        case EGIFT_TYPE.GAME_STALL_PART:	// 屋台素材
                        case EGIFT_TYPE.GAME_STALL_WEAPON:	// 屋台武器
                        case EGIFT_TYPE.GAME_STALL_COLOR:	// 屋台カラー
                        case EGIFT_TYPE.GAME_SKILL_ITEM:	// スキルアイテム
                        case EGIFT_TYPE.GAME_CHARACTER:	// キャラクター
                        default:
                            {
                                // Unhandled reward types log an error, but the widgets are still
                                // enabled below with whatever text they held.
                                DBGLog.Error(DBGLog.ECATEGORY.eUI, "UIResult error! cClear.m_eType = " + cClear.m_eType.ToString());
                                break;
                            }
                    }

                    m_cGetItemIcon.enabled = true;
                    m_cGetItemName.enabled = true;
					m_cGetItemValue.enabled = true;
                    m_cGetItemTitle.enabled = true;
                }
                else
                {
                    m_cGetItemIcon.enabled = false;
                    m_cGetItemName.enabled = false;
					m_cGetItemValue.enabled = false;
					m_cGetItemTitle.enabled = false;
                }

                break;
			case ERESULT_STEP.Quest:
				// Starts staggered check animations for the newly cleared challenges.
				StartQuest();
				break;
            case ERESULT_STEP.Input_Idle:
                StartInputIdle();
                break;
        }
    }


    private bool GetTouchEvent()
    {
        // True only on the frame the left button goes down, so each click advances at most one
        // step.
        return Input.GetMouseButtonDown(0);
    }

    private void UpdateOpen()
    {
        // Polls until the Open animation ends, then starts the gauge fill.
        if (IsEndOpenAnimation())
        {
            ChangeStep(ERESULT_STEP.LevelUp);
        }
    }
    private void UpdateLevelUp()
    {
        CharaData characterData = CharaData.s_cInstance;

        // A click or missing CharaData jumps straight to LevelUp_Status, and ChangeStep then runs
        // FinishLevelUpAnim to show the final values.
        if (GetTouchEvent() || characterData == null)
        {
			// レベルアップまでとばす
            ChangeStep(ERESULT_STEP.LevelUp_Status);
        }
        else
        {
            // nLevelUpExp holds the current level here, and fBar is the experience span of that
            // level.
            int nLevelUpExp = GameParam.GetActionPlayerLevel();
            int nPrevExp = characterData.GetLevelUpExp(nLevelUpExp - 1);
            float fBar = (characterData.GetLevelUpExp(nLevelUpExp) - nPrevExp);

            // Fill speed is one level span per unit of s_DeltaTime; for example, span 150 and
            // s_DeltaTime 0.02 add 3 experience this frame.
            m_fAdd_Exp = fBar * GlobalParam.s_DeltaTime;

            // プレイヤー経験値加算
            m_fPlayerExp += m_fAdd_Exp;

            // Clamps so the fill never passes the earned total.
            if ((int)m_fPlayerExp >= m_nTotalExp)
            {
                m_fPlayerExp = m_nTotalExp;
            }

            // The gauge sound plays on every fill frame. The following line then overwrites
            // GameParam's action experience with the running value, and CloseScene later restores
            // the starting value.
            SoundManager.EasyPlaySE(SoundLabel.SE.GAUGE01);

            // 貯めた貯金を反映するための処理
            GameParam.SetActionPlayerExp((int)m_fPlayerExp);

            // レベルアップ
            if (characterData.CheckLevelUp())
            {
                // On a level-up, the label is rebuilt from the level read again from GameParam
                // after the check.
                m_bLevelUp = true;

                StartLevelUpAnim();

                SoundManager.EasyPlaySE(SoundLabel.SE.LEVELUP);

                // レベルアップ数値の反映
                nLevelUpExp = GameParam.GetActionPlayerLevel();
                string strInfo = GameText.EasyGetText(EGAMETEXT.LV0).Replace("<num>", nLevelUpExp.ToString());       // レベル
                strInfo += GameText.EasyGetText(EGAMETEXT.SLASH) + m_cCharaData.m_cCharaUsrd.levelCap.ToString();        // 総合レベル

                m_cLabelLv.text = strInfo;
            }

            // Ratio within the level: 175 experience with previous threshold 100 and span 150
            // gives 0.5.
            float fRatio = (m_fPlayerExp - nPrevExp) / fBar;
            m_cExpGauge.fillAmount = fRatio;

            int nSubExp = characterData.GetLevelUpExp(nLevelUpExp) - (int)m_fPlayerExp;

            m_cLabelNextExp.text = (int)m_fPlayerExp == m_nLevelCapExp ? "0" : nSubExp.ToString("N0");


            // Once the total is reached, the step waits for the level-up animation if one played;
            // otherwise it moves on in the same frame.
            if ((int)m_fPlayerExp >= m_nTotalExp)
            {
                if (m_bExpMax)
                {
                    m_cExpMax.SetActive(true);
                }

                // レベルアップアニメ再生中の場合
                if (m_bLevelUp)
                {
                    if (IsEndLevelUpAnimation())
                    {
                        ChangeStep(ERESULT_STEP.LevelUp_Status);
                    }
                }
                else
                {
                    ChangeStep(ERESULT_STEP.LevelUp_Status);
                }
            }
        }
    }

    private void StartLevelUpAnim()
    {
        // LevelUpアニメーションの開始
        string strUp = "LevelUp";

        // Plays the first animation state whose name contains "LevelUp", stopping whatever else
        // was playing; nothing happens if no such state exists.
        foreach (AnimationState animState in animation)
        {
            if (animState.name.Contains(strUp))
            {
                animation.Stop();
                animation.Play(animState.name);
                break;
            }
        }
    }

    private bool IsEndLevelUpAnimation()
    {
        //----------------------------------------
        // LevelUpアニメーションが終わったかどうか
        //----------------------------------------
        string animName = "LevelUp";

        // Same check as IsEndOpenAnimation, applied to "LevelUp" states; it returns true when none
        // exist.
        foreach (AnimationState animState in animation)
        {
            if (animState.name.Contains(animName))
            {
                if (animState.length > animState.time)
                {
                    return false;	// 終わっていない
                }
            }
        }

        return true;
    }

    private void FinishLevelUpAnim()
    {
        // レベルアップの演出消し
        if (m_cLevelUpParent != null)
        {
            // Final-state snap run whenever the LevelUp step is left, whether by click or after
            // filling.
            m_cLevelUpParent.SetActive(false);
        }

        CharaData characterData = CharaData.s_cInstance;
        if (characterData == null)
        {
            return;
        }


        // Sets GameParam's action experience to the full total before the level-up check, matching
        // the state a complete fill would reach.
        GameParam.SetActionPlayerExp(m_nTotalExp);

        // レベルアップのボーナスを貯めておく
        if (characterData.CheckLevelUp())
        {
            StartLevelUpAnim();
            m_bLevelUp = true;
        }

        // Level, gauge and labels are then recomputed from the level read after the check.
        m_fPlayerExp = m_nTotalExp;

        int nLevelUpExp = GameParam.GetActionPlayerLevel();
        int nSubExp = characterData.GetLevelUpExp(nLevelUpExp) - GameParam.GetActionPlayerExp();

        int nPrevExp = characterData.GetLevelUpExp(nLevelUpExp - 1);
        // For example, total 400 with thresholds 300 and 500 fills 0.5 of the gauge.
        float fRatio = (float)(m_nTotalExp - nPrevExp) / (float)(characterData.GetLevelUpExp(nLevelUpExp) - nPrevExp);
        m_cExpGauge.fillAmount = fRatio;

        m_cLabelNextExp.text = (int)m_fPlayerExp == m_nLevelCapExp ? "0" : nSubExp.ToString("N0");

        // Only here does the total label change from the starting experience to the final total.
        m_cLabelTotalExp.text = m_nTotalExp.ToString("N0");

        // 数値の反映
        string strInfo = GameText.EasyGetText(EGAMETEXT.LV0).Replace("<num>", nLevelUpExp.ToString());       // レベル
        strInfo += GameText.EasyGetText(EGAMETEXT.SLASH) + m_cCharaData.m_cCharaUsrd.levelCap.ToString();        // 総合レベル
        m_cLabelLv.text = strInfo;



        if (m_bExpMax)
        {
            m_cExpMax.SetActive(true);
        }
    }

    private void UpdateLevelUpStatus()
    {
        // レベルアップのボーナスが付与されていたらレベルアップステータス表示
        if (m_bLevelUp)
        {
            // A missing popup UI lets the step continue; otherwise it waits for the popup to reach
            // Close, and without a level-up it continues at once.
            UIResultLevelUpStatus cUI = UISceneManager.GetUIBase(EUI_TYPE.eUIRESULT_LEVELUPSTATUS) as UIResultLevelUpStatus;
            if (cUI != null)
            {
                // レベルアップステータス表示UIが閉じるのを待つ
                if (cUI.GetState() == STATE.Close )
                {
                    ChangeStep(ERESULT_STEP.ClearTime);
                }
            }
            else
            {
                ChangeStep(ERESULT_STEP.ClearTime);
            }
        }
        else
        {
            ChangeStep(ERESULT_STEP.ClearTime);
        }
    }

    private void StartCountUpAnim()
    {
        // 数値が変化しているアニメを開始させる
        if (!m_bStartAnim)
        {
            // Restarts from time 0 the first state whose name contains "CountLight"; m_bStartAnim
            // keeps it from restarting every frame.
            string strCount = "CountLight";

            foreach (AnimationState animState in animation)
            {
                if (animState.name.Contains(strCount))
                {
                    animState.time = 0f;
                    animation.Play(animState.name);
                    m_bStartAnim = true;
                    break;
                }
            }
        }
    }

    private bool IsEndCountUpAnim()
    {
        // アニメーションが終わったか
        string animName = "CountLight";

        // Returns true when no "CountLight" state exists or every such state has reached its
        // length.
        foreach (AnimationState animState in animation)
        {
            if (animState.name.Contains(animName))
            {
                if (animState.length > animState.time)
                {
                    return false;	// 終わっていない
                }
            }
        }

        return true;
    }

    private void UpdateClearTime()
    {
        // Each count-up step either skips on a click or advances its plate; both paths go to the
        // next step, whose ChangeStep exit snaps the plate with Finish.
        if (GetTouchEvent())
        {
            ChangeStep(ERESULT_STEP.KnockDown);
        }
        else
        {
            m_listPlate[0].UpdateAtnimaion();

            if (!m_listPlate[0].IsAnimating())
            {
                ChangeStep(ERESULT_STEP.KnockDown);
            }
        }
    }

    private void UpdateKnockDown()
    {
        if (GetTouchEvent())
        {
            ChangeStep(ERESULT_STEP.Exp);
        }
        else
        {
            // Same pattern as UpdateClearTime, for plate 1, which is the knock-down count.
            m_listPlate[1].UpdateAtnimaion();

            if (!m_listPlate[1].IsAnimating())
            {
                ChangeStep(ERESULT_STEP.Exp);
            }
        }
    }

    private void UpdateSellExp()
    {
        if (GetTouchEvent())
        {
            ChangeStep(ERESULT_STEP.Sell_Total);
        }
        else
        {
            // Same pattern, for plate 2, which is the earned experience.
            m_listPlate[2].UpdateAtnimaion();

            if (!m_listPlate[2].IsAnimating())
            {
                ChangeStep(ERESULT_STEP.Sell_Total);
            }
        }
    }

    private void UpdateSellTotal()
    {
        if (GetTouchEvent())
        {
            ChangeStep(ERESULT_STEP.Item);
        }
        else
        {
            // Same pattern, for plate 3, which is money plus food money.
            m_listPlate[3].UpdateAtnimaion();

            if (!m_listPlate[3].IsAnimating())
            {
                ChangeStep(ERESULT_STEP.Item);
            }
        }
    }

    private void UpdateGetItem()
    {
        // Both branches move to Quest at once, so the reward step lasts one frame after it is
        // filled in.
        if (GetTouchEvent())
        {
            ChangeStep(ERESULT_STEP.Quest);
        }
        else
        {
			ChangeStep(ERESULT_STEP.Quest);
        }
    }


	/// <summary>
	/// クエスト
	/// </summary>
	private void InitQuest()
	{
		// Shows the check sprite for challenges already marked cleared in m_listChallenge, then
		// sets the challenge set name.
		GalaxyManager galaxyMan = GalaxyManager.s_cInstance;
		if (galaxyMan != null)
		{
		    ChallengeParameter[] tbChallenge = galaxyMan.GetChallengeParameter();

		    for (int i = 0; i < tbChallenge.Length; i++)
		    {
		        // Only indexes present in both the parameter table and m_listChallenge are
		        // touched.
		        if (0 <= i && i < m_listChallenge.Count)
		        {
		            if (m_listChallenge[i].m_bCleared)
		            {
		                m_listChallenge[i].SetSushiEnable(true);
		            }
		            else
		            {
		                m_listChallenge[i].SetSushiEnable(false);
		            }
		        }
		    }

		    // チャレンジセット名
		    m_cChallengeLabel.text = GameText.EasyGetText(galaxyMan.GetChallengeSetNameID());
		}
	}
	private void StartQuest()
	{
	    // Compares each stored flag with the live clear flag. Only the false-to-true entries
	    // animate, each starting m_fQuestWaitAnimTime after the previous one (0, 0.3, 0.6 with the
	    // default), and the stored flag is set so a second call does not replay them.
	    GalaxyManager galaxyMan = GalaxyManager.s_cInstance;
	    if (galaxyMan != null)
	    {
	        float wait = 0.0f;
	        ChallengeParameter[] tbChallenge = galaxyMan.GetChallengeParameter();
	        for (int i = 0; i < tbChallenge.Length; i++)
	        {
	            // Stops at the end of m_listChallenge if it is shorter than the parameter table.
	            if (i >= m_listChallenge.Count)
	            {
	                break;
	            }

	            if (m_listChallenge[i].m_bCleared == false && tbChallenge[i].m_bClear == true)
	            {
	                m_listChallenge[i].StartAnimation(wait);
	                m_listChallenge[i].m_bCleared = true;

	                wait += m_fQuestWaitAnimTime;
	                m_bChallengeClear = true;
	            }
	        }
	    }
	}

	private void UpdateQuest()
	{
		// A click finishes every check animation. Otherwise the step ends when no entry is still
		// animating, which happens at once for an empty list.
		if (GetTouchEvent())
		{
			FinishQuestAnim();
			ChangeStep(ERESULT_STEP.Input_Idle);
		}
		else
		{
			bool isAnim = true;
			for (int i = 0; i < m_listChallenge.Count; i++)
			{
				m_listChallenge[i].UpdateAnimation();
				// isAnim stays true only while every entry checked so far has stopped.
				isAnim &= !m_listChallenge[i].IsAnimating();
			}
			if (isAnim)
			{
				ChangeStep(ERESULT_STEP.Input_Idle);
			}
		}
	}


    private void UpdateClose()
    {
        // Waits for the "UIActionResult_OK" animation to end, then asks UISceneManager to switch
        // to no UI and parks the step at End.
        if (UIUtility.EasyCheckEndAnime(animation, "UIActionResult_OK"))
        {
            UISceneManager.UIChange(EUI_TYPE.eUINONE, true);
            ChangeStep(ERESULT_STEP.End);
        }
    }


	private void FinishQuestAnim()
	{
		// Calls Finish on every entry, so a click skip shows each check in its final state.
		for (int i = 0; i < m_listChallenge.Count; i++)
		{
			m_listChallenge[i].Finish();
		}
	}

    private void StartInputIdle()
    {
        // Shown only when the sequence reaches Input_Idle; m_cGetItemBuuton is not toggled here.
        m_cOkBuuton.SetActive(true);
        m_cSalesBuuton.SetActive(true);
        m_cShipmentBuuton.SetActive(true);
        m_cChallengeBuuton.SetActive(true);
    }


    /// <summary>
    /// ボタンOK
    /// </summary>
    /// <param name="go"></param>
    public override void OnClick_OK(GameObject go)
    {
        SoundManager.EasyPlaySE(SoundLabel.SE.ENTER01);

        SetLockClick(true);  // クリックロック

        // If any challenge was newly cleared and UIManager exists, closing waits for the
        // information dialog, which receives CloseScene as its callback; otherwise the screen
        // closes at once.
        if (m_bChallengeClear && MonoBehaviourSingleton<UIManager>.Instance != null)
        {
            UIDialogShow1(EGAMETEXT.DIALOG_TITLE_INFORMATION, EGAMETEXT.RESULT__ITEM_TO_BOX, EGAMETEXT.OK, CloseScene);
        }
        else
        {
            CloseScene();
        }
    }

    private void CloseScene(bool ret = true)
    {
        // State OK makes Update run the Close branch, and the next line restores GameParam's
        // action experience to the value captured in ReslutInit.
        ChangeState(STATE.OK);
        ChangeStep(ERESULT_STEP.Close);

        GameParam.SetActionPlayerExp(m_nInitPlayerExp);
    }

    /// <summary>
    /// ボタンSelect
    /// </summary>
    /// <param name="go"></param>
    public override void OnClick_Select(GameObject go, int nNum)
    {
        SoundManager.EasyPlaySE(SoundLabel.SE.SELECT02);
        // Each button opens its detail screen looked up from UISceneManager, locking clicks here
        // first; if that screen is missing, only the sound plays.
        if (go == m_cGetItemBuuton)
        {
            UIResultGetItemDetail cUI = UISceneManager.GetUIBase(EUI_TYPE.eUIRESULT_GETITEM) as UIResultGetItemDetail;
            if (cUI != null)
            {
                SetLockClick(true);  // クリックロック
                cUI.ChangeState(STATE.Open);
                cUI.SetupList();
            }
        }
        else if (go == m_cSalesBuuton)
        {
            UIResultSalesDetail cUI = UISceneManager.GetUIBase(EUI_TYPE.eUIRESULT_SALES) as UIResultSalesDetail;
            if (cUI != null)
            {
                SetLockClick(true);  // クリックロック
                cUI.UIStart();
            }
        }
        else if (go == m_cShipmentBuuton)
        {
            UIResultShipmentDetail cUI = UISceneManager.GetUIBase(EUI_TYPE.eUIRESULT_SHIPMENT) as UIResultShipmentDetail;
            // クリックロック
            if (cUI != null)
            {
                SetLockClick(true);
                cUI.UIStart();
            }
        }
        else if (go == m_cChallengeBuuton)
        {
            UIResultQuestDetail cUI = UISceneManager.GetUIBase(EUI_TYPE.eUIRESULT_QUESTDETAIL) as UIResultQuestDetail;
            if (cUI != null)
            {
                SetLockClick(true);  // クリックロック
                cUI.UIStart();
            }
        }
    }

    /// <summary>
    /// 課題チェック用
    /// </summary>
    public void InitChallengeClearFlag()
    {
		// Rebuilds the challenge list from the live parameters. The flags captured here are the
		// baseline StartQuest compares against, so only challenges cleared after this call
		// animate.
		GalaxyManager galaxyMan = GalaxyManager.s_cInstance;
		if(galaxyMan != null)
		{
        	ChallengeParameter[] tbChallenge = galaxyMan.GetChallengeParameter();

        	// Clearing first prevents duplicate entries when this is called again.
        	m_listChallenge.Clear();

        	for (int i = 0; i < tbChallenge.Length; i++)
        	{
            	// m_cQuestParent[i] must exist for every challenge index.
            	m_listChallenge.Add(new UIReaultChallenge(m_cQuestParent[i], tbChallenge[i].m_nFoodID));
				m_listChallenge[i].m_bCleared = tbChallenge[i].m_bClear;
        	}
		}
    }
}
