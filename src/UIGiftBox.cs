/*
 * Runs a scrollable gift box window as a per-frame state machine. Anime_Open sets eSTART, and
 * Update sends each frame to one Update_ method per EOTHERS_STATE; each method does its setup once
 * behind m_bThisStateInit, then calls ChangeOtherState to move on. The present list is loaded
 * through APIManager, and UpdateGiftBoxPanel fills a pool of 200 panels, made in Awake, with the
 * presents that pass the client checks. Clicks only raise flags, which Update_Exec reads before it
 * sends one open request at a time. Opened codes and their error flags go into parallel get-all
 * arrays, which hide opened entries and choose the result dialog.
 */
using UnityEngine;

/**
 * ギフトボックス.
 **/
public class UIGiftBox : UIPartsBase
{
//====================================================================================================
//定数/構造体.
//====================================================================================================
	//内部状態.
	public enum EOTHERS_STATE
	{
		/// <summary>
		/// eMIN and eSLEEP share 0, the idle value that GetExec and GetSceneExec test. Update has
		/// no case for eSLEEP, eEXEC_END_START, eEND or eMAX, so nothing runs each frame in those
		/// states.
		/// </summary>
		eMIN = 0,
		eSLEEP = eMIN,
		eSTART,
		eCONNECT_LOADLIST_START,
		eCONNECT_LOADLIST,
		eOPEN_START,
		eOPEN,
		eEXEC,
		eCONNECT_OPEN_PRESENT_START,
		eCONNECT_OPEN_PRESENT,
		eDIALOG_GETALL,
		eDIALOG_ATTENTION,
		eERROR_CONNECT_OPEN_PRESENT,
		eERROR_LIMIT_TIME,
		eERROR_END,
		eEXEC_END_START,
		eEXEC_END,
		eEND,
		eMAX,
	};

	//アイコン種類.
	public const string GIFTBOX_ICON_DEFAULT = "ui_common_icongift_01";			//未対応.
	/// <summary>
	/// Sprite names that UpdateGiftBoxPanel gives a panel's icon, one for each supported present
	/// type. GIFTBOX_ICON_DEFAULT is only the starting value of the local sprite variable.
	/// </summary>
	public const string GIFTBOX_ICON_MONEY = "ui_common_iconmoney_01";			//ゲーム内通貨.
	public const string GIFTBOX_ICON_PAID_POINT = "ui_common_iconsango_01";		//プレミアム通貨.
	public const string GIFTBOX_ICON_EXP_X2 = "ui_common_item_01";				//経験値 2倍.
	public const string GIFTBOX_ICON_MONEY_X2 = "ui_common_item_02";			//金額 2倍.

	//更新時間間隔.
	public const int		UPDATE_PANEL_TIME_SPAN	= 30;	//時間更新の間隔.


//====================================================================================================
//ローカル定数/ローカル構造体.
//====================================================================================================
	//パネル.
	private const int GIFTBOX_PANEL_UNDEFINE = -1;
	/// <summary>
	/// Base name for cloned panels; CreateGiftBoxPanel appends a five-digit index, so panel 7
	/// becomes UIGiftBoxPanel00007.
	/// </summary>
	private const string PANEL_BASE_NAME = "UIGiftBoxPanel";
	/// <summary>
	/// Caps both the panel pool and the get-all registry, so at most 200 presents are shown and at
	/// most 200 open results are recorded between resets.
	/// </summary>
	private const int GIFTBOX_PANEL_MAX = 200;

	//エラー表記.
	private const string ERROR_PRESENT_CODE = "[ERROR]";

	//通信タイムアウト待ち.
	private const float GIFTBOX_LOADLIST_TIMEOUT_TIME = 30.0f;
//====================================================================================================
//メンバ変数.
//====================================================================================================
	//スクロールパネル系.
	[SerializeField] protected UIGiftBoxPanel		m_cPanelTemplate;		//パネル テンプレート.
	/// <summary>
	/// Parent for cloned panels is m_cScrollViewContents; this view is only re-bounded after
	/// filling and toggled with the buttons.
	/// </summary>
	[SerializeField] protected UIScrollView			m_cScrollView;			//スクロールビュー.
	/// <summary>
	/// Pool of GIFTBOX_PANEL_MAX panels, created once; only the first m_nPanelNum entries hold
	/// presents that are currently shown.
	/// </summary>
	protected UIGiftBoxPanel [] m_cPanelArray;	//パネル.
	/// <summary>
	/// Count of shown panels, rebuilt by UpdateGiftBoxPanel; SetDrawGiftBoxPanel and Update_Exec
	/// only look at indexes below it.
	/// </summary>
	protected int				m_nPanelNum;	//パネル数.

	//UI部品の参照用.
	[SerializeField] protected UIButton		m_cButtonCancel;		//キャンセルボタン.
	/// <summary>
	/// These references may be left unset; SetButtonEnable skips any that are null.
	/// </summary>
	[SerializeField] protected UIButton		m_cButtonGetAll;		//すべて受け取るボタン.
	[SerializeField] protected UIButton		m_cButtonAttention;		//留意事項ボタン.
	[SerializeField] protected UIButton		m_cButtonScreen;		//全面ボタン.
	[SerializeField] protected UIButton		m_cButtonScrollBarBack;	//スクロールバー背景.
	[SerializeField] protected UIButton		m_cButtonScrollBarFore;	//スクロールバー前景.

	//入れ物系.
	[SerializeField] protected GameObject	m_cScrollViewContents;	//スクロールビューの中身.

	//パネル処理系.
	protected int		m_nReqPanelOpen = GIFTBOX_PANEL_UNDEFINE;	//開ける場所.
	/// <summary>
	/// Present code of the open request in flight, stored so CB_API_OpenPresentBoxData can record
	/// the result against it.
	/// </summary>
	protected string	m_strCurrentPresentCode;					//現在の通信店プレゼントコード.

	/// <summary>
	/// Parallel arrays: entry i of the code array pairs with entry i of the error array, and only
	/// the first m_nGetAllArrayNum pairs are valid.
	/// </summary>
	protected string []	m_strGetAllArray;		//開いたプレゼントコード配列.
	protected bool [] m_bGetAllErrorArray;	//開いたプレゼントエラー配列.
	protected int	m_nGetAllArrayNum;		//開いたプレゼントコード数.

	/// <summary>
	/// Raised by OnClick_Select(1) and read by Update_Exec on every pass, so while it stays true
	/// each remaining present is opened in turn; cleared only when no unrecorded panel is left.
	/// </summary>
	protected bool m_bGetAll;				//すべて取得したか.
	/// <summary>
	/// Raised by OnClick_Select(2); Update_Exec clears it and opens the attention dialog before it
	/// checks any panel click.
	/// </summary>
	protected bool m_bAttention;			//注意事項.

	//////////////////////////
	protected EOTHERS_STATE m_eThisState;			//自身の状態.
	/// <summary>
	/// False after every ChangeOtherState, so each Update_ method can run its one-time setup on the
	/// first frame of a state.
	/// </summary>
	protected bool			m_bThisStateInit;		//自身の状態の初期設定.
	protected int			m_nThisStateStep;		//自身の状態の現在ステップ.
	/// <summary>
	/// Seconds spent in the current state, added up from GlobalParam.s_RealDeltaTime; only the
	/// list-load timeout reads it.
	/// </summary>
	protected float         m_fStateTime;
//====================================================================================================
//ローカル関数.
//====================================================================================================
	//状態を変え、状態内部変数を初期化.
	protected void ChangeOtherState(EOTHERS_STATE eState)
	{
		// Resetting the init flag, step and timer together lets re-entering the same state, such
		// as eEXEC after a dialog, repeat its setup.
		m_eThisState = eState;
		m_bThisStateInit = false;
		m_nThisStateStep = 0;
		m_fStateTime	 = 0f;
	}

	//ボタンの切り替え.
	protected void SetButtonEnable(bool bTrue)
	{
		// Each control is null-checked on its own, so missing references in the inspector are
		// tolerated.
		if (m_cButtonCancel != null) m_cButtonCancel.enabled = bTrue;
		if (m_cButtonGetAll != null) m_cButtonGetAll.enabled = bTrue;
		if (m_cButtonAttention != null) m_cButtonAttention.enabled = bTrue;
		if (m_cButtonScreen != null) m_cButtonScreen.enabled = bTrue;
		if (m_cButtonScrollBarBack != null) m_cButtonScrollBarBack.enabled = bTrue;
		if (m_cButtonScrollBarFore != null) m_cButtonScrollBarFore.enabled = bTrue;
		if (m_cScrollView != null) m_cScrollView.enabled = bTrue;
	}

//====================================================================================================
//コールバック.
//====================================================================================================
	//初期化.
	protected override void Awake()
	{ 
		// The arrays must be created before ResetGetAllArray, which writes all 200 slots without a
		// null check.
		base.Awake();

		UISceneManager.AddUI(this, EUI_TYPE.eUIOTHERS_GIFTBOX);

		// The template is hidden before cloning, so clones start inactive until CreateGiftBoxPanel
		// switches them on.
		if (m_cPanelTemplate != null) m_cPanelTemplate.gameObject.SetActive(false);

		CreateGiftBoxPanel();	//パネル作成.
		CreateGetAllArray();	//「全て受け取る」配列作成.
		ResetGetAllArray();		//「全て受け取る」配列のリセット.

		// m_nPanelNum is still 0 here, so this hides every panel that CreateGiftBoxPanel just
		// switched on.
		SetDrawGiftBoxPanel(false);
		SetButtonEnable(false);

		// The window starts closed and idle; nothing happens until Anime_Open sets eSTART.
		m_eState = STATE.Close;
		ChangeOtherState(EOTHERS_STATE.eMIN);
	}

	// Use this for initialization
	protected void Start()
	{
	}

//====================================================================================================
//ステートビヘイビア.
//====================================================================================================
	public override void UIStart()
	{
		ServerLogUtil.EasyDevLog("UIGiftBox.UIStart");
	}

	//終了時.
	public override void UIClose()
	{
	}

	//更新.
	public void Update()
	{
		// Each handler may call ChangeOtherState, and the new state's handler runs on the next
		// frame, so one frame handles at most one state.
		switch (m_eThisState)
		{
		//--------------------.
		//開始.
		case EOTHERS_STATE.eSTART:
			Update_Start();
			break;
		//--------------------.
		//リスト通信開始.
		case EOTHERS_STATE.eCONNECT_LOADLIST_START:
			Update_ConnectLoadListStart();
			break;
		//--------------------.
		//リスト通信.
		case EOTHERS_STATE.eCONNECT_LOADLIST:
			Update_ConnectLoadList();
			break;
		//--------------------.
		//開く前処理.
		case EOTHERS_STATE.eOPEN_START:
			Update_OpenStart();
			break;
		//--------------------.
		//開く.
		case EOTHERS_STATE.eOPEN:
			Update_Open();
			break;
		//--------------------.
		//実行.
		case EOTHERS_STATE.eEXEC:
			Update_Exec();
			break;
		//--------------------.
		//開ける通信開始.
		case EOTHERS_STATE.eCONNECT_OPEN_PRESENT_START:
			Update_ConnectOpenPresentStart();
			break;
		//--------------------.
		//開ける通信.
		case EOTHERS_STATE.eCONNECT_OPEN_PRESENT:
			Update_ConnectOpenPresent();
			break;
		//--------------------.
		//「全て受け取る」の結果ダイアログ.
		case EOTHERS_STATE.eDIALOG_GETALL:
			Update_DialogGetAll();
			break;
		//--------------------.
		//留意ダイアログ.
		case EOTHERS_STATE.eDIALOG_ATTENTION:
			Update_DialogAttention();
			break;
		//--------------------.
		//エラー - 開ける通信エラー.
		case EOTHERS_STATE.eERROR_CONNECT_OPEN_PRESENT:
			Update_ErrorConnectOpenPresent();
			break;
		//--------------------.
		//エラー - 制限時間切れ.
		case EOTHERS_STATE.eERROR_LIMIT_TIME:
			Update_ErrorLimitTimeDialog();
			break;
		//--------------------.
		//エラー - 終了.
		case EOTHERS_STATE.eERROR_END:
			Update_ErrorEnd();
			break;
		//--------------------.
		//終了.
		case EOTHERS_STATE.eEXEC_END:
		{
			// Reached from Anime_Close; once the close animation has finished, the window goes
			// idle and the GameObject is switched off.
			bool bEnd = UIUtility.EasyCheckEndAnime(animation, "UIGiftBox_Close");
			if (bEnd)
			{
				ChangeOtherState(EOTHERS_STATE.eMIN);
				gameObject.SetActive(false);
			}
		}	break;
		}
	}

	//状態更新 - 開始.
	protected void Update_Start()
	{
		// The init flag set here is reset at once by ChangeOtherState, so this state lasts one
		// frame and only starts the window animation.
		if (!m_bThisStateInit)
		{
			UIUtility.EasyStartAnime(animation, "UIGiftBox_WindowOut", 0.0f, false);
			m_bThisStateInit = true;

			ChangeOtherState(EOTHERS_STATE.eCONNECT_LOADLIST_START);
		}
	}

	//状態更新 - リスト通信開始.
	protected void Update_ConnectLoadListStart()
	{
		//初回実行時.
		if (!m_bThisStateInit)
		{
			// Panels are hidden and input is locked while the list loads; the timeout below counts
			// from here.
			m_bThisStateInit = true;

			SetDrawGiftBoxPanel(false);
			SetButtonEnable(false);
			UISceneManager.ClickLockMenuTop(true);
			m_fStateTime = 0.0f;

			//通信開始.
			Start_API_LoadPresentBoxData();
		}

		// If neither callback result nor error moves the state on within 30 seconds of real time,
		// the window goes to the error end. This also covers a missing APIManager, which starts no
		// request, and an eREOPEN result, which leaves the state as it is.
		m_fStateTime += GlobalParam.s_RealDeltaTime;
		if (m_fStateTime >= GIFTBOX_LOADLIST_TIMEOUT_TIME)
		{
			ChangeOtherState(EOTHERS_STATE.eERROR_END);
		}
	}

	//状態更新 - 通信.
	protected void Update_ConnectLoadList()
	{
		//初回実行時.
		if (!m_bThisStateInit)
		{
			// Clears the get-all registry before the list is rebuilt, so entries that were hidden
			// as opened show again if they are still in GameParam's list. Update_DialogGetAll also
			// comes here directly, skipping the server load.
			ResetGetAllArray();
			m_bThisStateInit = true;
		}

		ChangeOtherState(EOTHERS_STATE.eOPEN_START);
	}

	//状態更新 - 開く直前.
	protected void Update_OpenStart()
	{
		//初回実行時.
		if (!m_bThisStateInit)
		{
			// The step counter spreads the work below over four frames: animation and lock, panel
			// fill, scroll bounds, then opening.
			m_bThisStateInit = true;
		}

		//ステップ1
		if (m_nThisStateStep == 0)
		{
			UIUtility.EasyStartAnime(animation, "UIGiftBox_WindowOut", 0.0f, false);

			SetButtonEnable(false);
			UISceneManager.ClickLockMenuTop(true);
		}
		//ステップ2
		else if (m_nThisStateStep == 1)
		{
			// The panels are filled first and then shown, so SetDrawGiftBoxPanel uses the new
			// m_nPanelNum.
			UpdateGiftBoxPanel();
			SetDrawGiftBoxPanel(true);
		}
		//ステップ3
		else if (m_nThisStateStep == 2)
		{
			//スクロールビューの内容確認.
			if (m_cScrollView != null)
			{
				// Done one frame after the panels were switched on, to pull the scroll view back
				// inside the new content bounds.
				m_cScrollView.RestrictWithinBounds(true, false, true);
			}
		}
		//ステップ4
		else if (m_nThisStateStep == 3)
		{
			// Opens the base window, plays the window sound effect and waits in eOPEN for the open
			// animation.
			ChangeState(STATE.Open);

			SoundManager.EasyPlaySE(SoundLabel.SE.WINDOW01, null, false, 0.0f);
			ChangeOtherState(EOTHERS_STATE.eOPEN);
		}

		m_nThisStateStep++;
	}

	//状態更新 - 開く.
	protected void Update_Open()
	{
		bool bEnd = false;

		//初回実行時.
		if (!m_bThisStateInit)
		{
			m_bThisStateInit = true;
		}

		// Stays in eOPEN until the "UIGiftBox_Open" animation has finished, then hands input to
		// eEXEC.
		bEnd = UIUtility.EasyCheckEndAnime(animation, "UIGiftBox_Open");
		if (bEnd)
		{
			ChangeOtherState(EOTHERS_STATE.eEXEC);
		}
	}

	//パネル配列の作成.
	protected void CreateGiftBoxPanel()
	{
		// Builds the pool only once; if the template or scroll view is missing, m_cPanelArray
		// stays null and every later panel method logs or returns.
		int nCnt = 0;
		UIGiftBoxPanel cPanel = null;

		if (null == m_cPanelArray)
		{
			//パネルがテンプレート情報がない場合.
			if (null == m_cPanelTemplate)
			{
				return;
			}

			//スクロールビューがない場合.
			if (null == m_cScrollView)
			{
				return;
			}

			m_cPanelArray = new UIGiftBoxPanel[GIFTBOX_PANEL_MAX];
			if (null == m_cPanelArray)
			{
				DBGLog.Error(ERROR_PRESENT_CODE + " UIGiftBox.CreateGiftBoxPanel() : Error...");
				return;
			}

			//配列作成.
			for (nCnt = 0; nCnt < GIFTBOX_PANEL_MAX; nCnt++)
			{
				// Each clone is renamed with its index, for example UIGiftBoxPanel00003 with icon
				// child ButtonIcon00003.
				cPanel = Object.Instantiate(m_cPanelTemplate) as UIGiftBoxPanel;
				if (null == cPanel)
				{
					DBGLog.Error(ERROR_PRESENT_CODE + " UIGiftBox.CreateGiftBoxPanel() : Error...");
					return;
				}

				//名前の変更.
				cPanel.name = PANEL_BASE_NAME + string.Format("{0:D5}", nCnt);

				cPanel.gameObject.SetActive(true);
				Transform cIcon = cPanel.transform.FindChild("ButtonIconTemplate");
				if (cIcon != null)
				{
					cIcon.gameObject.name = "ButtonIcon" + string.Format("{0:D5}", nCnt);
				}

				//スクロールビューの中身に接続.
				if (null != m_cScrollViewContents)
				{
					cPanel.transform.parent = m_cScrollViewContents.transform;
				}

				cPanel.transform.localScale = GlobalParam.vOne;
				cPanel.transform.localRotation = GlobalParam.qIdentity;
				// Panels stack downward 120 units apart from y = 262: panel 0 is at 262, panel 3
				// at -98, panel 199 at -23618.
				cPanel.transform.localPosition = new Vector3(-291.0f, 262 - 120 * nCnt);

				m_cPanelArray[nCnt] = cPanel;
			}

			for (nCnt = 0; nCnt < GIFTBOX_PANEL_MAX; nCnt++)
			{
				cPanel = m_cPanelArray[nCnt];
				if (null == cPanel)
				{
					DBGLog.Error(ERROR_PRESENT_CODE + " UIGiftBox.CreateGiftBoxPanel() : Error...");
					return;
				}

				// Every panel is switched on here; Awake hides them right after through
				// SetDrawGiftBoxPanel(false).
				cPanel.gameObject.SetActive(true);//全て有効
			}
		}
	}

	//更新処理(非表示) - パネルの作成・設定を行わない.
	protected void SetDrawGiftBoxPanel(bool bTrue)
	{
		// Panels below m_nPanelNum take bTrue and the rest are always hidden, so stale entries
		// past the count never show. The loop stops at the first null panel.
		int nCnt = 0;
		UIGiftBoxPanel cPanel = null;

		if (null == m_cPanelArray)
		{
			DBGLog.Error(ERROR_PRESENT_CODE + " UIGiftBox.SetDrawGiftBoxPanel() : Error...");
			return;
		}

		for (nCnt = 0; nCnt < GIFTBOX_PANEL_MAX; nCnt++)
		{
			cPanel = m_cPanelArray[nCnt];
			if (null == cPanel)
			{
				DBGLog.Error(ERROR_PRESENT_CODE + " UIGiftBox.SetDrawGiftBoxPanel() : Error...");
				return;
			}
			
			if (nCnt < m_nPanelNum)
			{
				cPanel.gameObject.SetActive(bTrue);
			}
			else
			{
				cPanel.gameObject.SetActive(false);
			}
		}
	}

	//更新処理(表示).
	protected void UpdateGiftBoxPanel()
	{
		// Rebuilds m_nPanelNum from GameParam's present list. Entries that are null, that fail
		// CheckPresentBoxUsrdError or that are already in the get-all registry are skipped, and
		// the rest fill panels from index 0.
		System.Collections.Generic.List<PresentBoxUsrd> cPresentBoxList = GameParam.GetPresentBoxList();
		int nNum = cPresentBoxList.Count;

		int nCnt = 0;
		UIGiftBoxPanel cPanel = null;
		PresentBoxUsrd cPresentBoxUsrd = null;

		bool bDraw = false;

		bool bError = false;
		bool bGetAll = false;
		bool bGetAllError = false;

		string strInfoText = "-";
		string strMoneyText = "-";
		string strIconSpriteName = GIFTBOX_ICON_DEFAULT;

		int nIDTemp = 0;

		if (null == m_cPanelArray)
		{
			DBGLog.Error(ERROR_PRESENT_CODE + " UIGiftBox.UpdateGiftBoxPanel() : Error...");
			return;
		}

		m_nPanelNum = 0;
		// Presents that are shown are packed into the front of the panel array, so panel index and
		// list index can differ. Filling stops once every panel slot is in use.
		for (nCnt = 0; nCnt < nNum && m_nPanelNum < GIFTBOX_PANEL_MAX; nCnt++)
		{
			//パネル取得.
			cPanel = m_cPanelArray[m_nPanelNum];
			if (null == cPanel)
			{
				DBGLog.Error(ERROR_PRESENT_CODE + " UIGiftBox.UpdateGiftBoxPanel() : Error...");
				return;
			}

			//プレゼント情報取得.
			cPresentBoxUsrd = cPresentBoxList[nCnt];

			//描画するか判定.
			bDraw = false;
			if (cPresentBoxUsrd != null)
			{
				//異常判定.
				bError = CheckPresentBoxUsrdError(cPresentBoxUsrd);

				//「全て受け取る」の結果で開いた
				bGetAll = CheckGetAllArray(cPresentBoxUsrd.ID, ref  bGetAllError);

				//エラーではない & 「全て受け取る」では開いてない.
				if( (!bError) & (!bGetAll) )
				{
					// CheckPresentBoxUsrdError flags NONE, the unsupported types and unknown
					// values, so only the money, paid-point and two boost types reach the switch
					// below.
					bDraw = true;
				}
			}

			//描画するなら.
			if (bDraw)
			{
				//メッセージ.
				strInfoText = cPresentBoxUsrd.message;

				//ギフトの中身.
				switch (cPresentBoxUsrd.presentType)
				{
				case EGIFT_TYPE.NONE:		break;//無し.
				//////////////////////////////////////////
				//未対応.
				case EGIFT_TYPE.GAME_STALL_PART:
				case EGIFT_TYPE.GAME_STALL_WEAPON:
				case EGIFT_TYPE.GAME_STALL_COLOR:
				case EGIFT_TYPE.GAME_WEAPON_BALL:
				case EGIFT_TYPE.GAME_SKILL_ITEM:
				case EGIFT_TYPE.GAME_CHARACTER:
				case EGIFT_TYPE.PARAMETER_UP:
					DBGLog.Error("UIGiftBox.Update() : [ERROR] 未対応パラメータ。");
					break;
				//////////////////////////////////////////
				//ゲーム内通貨.
				case EGIFT_TYPE.GAME_MONEY:
					// Reads presentParams[0] as the amount; for example GAME_MONEY with amount 500
					// puts "500" in the <num> tag of GIFTBOX_INDEX_MONEY.
					GetGiftBoxParamsValue(ref nIDTemp, cPresentBoxUsrd.presentParams, 0);
					{
						strMoneyText = GameText.EasyGetText(EGAMETEXT.GIFTBOX_INDEX_MONEY);
						strMoneyText = GameTextUtil.ConvTextTag(strMoneyText, "<money>", GameText.EasyGetText(EGAMETEXT.NAME_MONEY));
						strMoneyText = GameTextUtil.ConvTextTag(strMoneyText, "<num>", nIDTemp.ToString());
						strIconSpriteName = GIFTBOX_ICON_MONEY;
					}
					break;
				//プレミアム通貨.
				case EGIFT_TYPE.PAID_POINT_FREE:
				case EGIFT_TYPE.PAID_POINT:
					GetGiftBoxParamsValue(ref nIDTemp, cPresentBoxUsrd.presentParams, 0);
					{
						strMoneyText = GameText.EasyGetText(EGAMETEXT.GIFTBOX_INDEX_PAID_POINT);
						strMoneyText = GameTextUtil.ConvTextTag(strMoneyText, "<paid>", GameText.EasyGetText(EGAMETEXT.NAME_PAID_POINT));
						strMoneyText = GameTextUtil.ConvTextTag(strMoneyText, "<num>", nIDTemp.ToString());
						strIconSpriteName = GIFTBOX_ICON_PAID_POINT;
					}
					break;
				//経験値 2倍.
				case EGIFT_TYPE.BOOST_EXPERIENCE_TWO:
					GetGiftBoxParamsValue(ref nIDTemp, cPresentBoxUsrd.presentParams, 0);
					{
						strMoneyText = GameText.EasyGetText(EGAMETEXT.GIFTBOX_INDEX_EXP_X2);
						strMoneyText = GameTextUtil.ConvTextTag(strMoneyText, "<expx2>", GameText.EasyGetText(EGAMETEXT.NAME_BOOST_ITEM_EXP_X2));
						strMoneyText = GameTextUtil.ConvTextTag(strMoneyText, "<num>", nIDTemp.ToString());
						strIconSpriteName = GIFTBOX_ICON_EXP_X2;
					}
					break;
				//金額 2倍.
				case EGIFT_TYPE.BOOST_MONEY_TWO:
					GetGiftBoxParamsValue(ref nIDTemp, cPresentBoxUsrd.presentParams, 0);
					{
						strMoneyText = GameText.EasyGetText(EGAMETEXT.GIFTBOX_INDEX_MONEY_X2);
						strMoneyText = GameTextUtil.ConvTextTag(strMoneyText, "<moneyx2>", GameText.EasyGetText(EGAMETEXT.NAME_BOOST_ITEM_MONEY_X2));
						strMoneyText = GameTextUtil.ConvTextTag(strMoneyText, "<num>", nIDTemp.ToString());
						strIconSpriteName = GIFTBOX_ICON_MONEY_X2;
					}
					break;
				default: break;
				}

				//テキスト更新.
				cPanel.SetInfoText(strInfoText);
				cPanel.SetMoneyText(strMoneyText);

				//アイコン変更.
				cPanel.SetIconSpriteName(strIconSpriteName);

				//プレゼント更新.
				cPanel.SetPresentBoxUsrd(cPresentBoxUsrd);

				//残り時間テキストを更新.
				cPanel.UpdateRemainTimeText();

				//配列更新(ステップ２で描画されるようになる).
				m_cPanelArray[m_nPanelNum] = cPanel;

				// Only drawn presents advance the panel index, so with list entries A (error), B
				// and C, B goes to panel 0, C goes to panel 1, and m_nPanelNum becomes 2.
				m_nPanelNum++;
			}
		}
	}

	//パネル用の情報をチェック.
	protected bool CheckPresentBoxUsrdError(PresentBoxUsrd cPresentBoxUsrd)
	{
		// True means "do not show". Amounts must lie in 1..999999999 for game money, 1..99999 for
		// paid points and 1..999 for either boost. Every other type is rejected, as is any
		// deleteReason other than UNOPEN or any non-zero deleteDate. A null present returns false.
		bool bRet = false;
		if (null != cPresentBoxUsrd)
		{
			//ギフトの中身.
			switch (cPresentBoxUsrd.presentType)
			{
				//無し.
				case EGIFT_TYPE.NONE:
					bRet = true;
					break;
				//////////////////////////
				//ゲーム内通貨.
				case EGIFT_TYPE.GAME_MONEY:
					{
						bRet = CheckErrorGiftBoxParamsValue(cPresentBoxUsrd.presentParams, 0, 1, 999999999);
					}
					break;
				//プレミアム通貨.
				case EGIFT_TYPE.PAID_POINT_FREE:
				case EGIFT_TYPE.PAID_POINT:
					{
						bRet = CheckErrorGiftBoxParamsValue(cPresentBoxUsrd.presentParams, 0, 1, 99999);
					}
					break;
				//経験値 2倍.
				case EGIFT_TYPE.BOOST_EXPERIENCE_TWO:
					{
						bRet = CheckErrorGiftBoxParamsValue(cPresentBoxUsrd.presentParams, 0, 1, 999);
					}
					break;
				//金額 2倍.
				case EGIFT_TYPE.BOOST_MONEY_TWO:
					{
						bRet = CheckErrorGiftBoxParamsValue(cPresentBoxUsrd.presentParams, 0, 1, 999);
					}
					break;
				//////////////////////////
				//未対応.
				case EGIFT_TYPE.GAME_STALL_PART:
				case EGIFT_TYPE.GAME_STALL_WEAPON:
				case EGIFT_TYPE.GAME_STALL_COLOR:
				case EGIFT_TYPE.GAME_WEAPON_BALL:
				case EGIFT_TYPE.GAME_SKILL_ITEM:
				case EGIFT_TYPE.GAME_CHARACTER:
				case EGIFT_TYPE.PARAMETER_UP:
					bRet = true;
					break;
				default:
					bRet = true;
					break;
			}

			//受け取り理由.
			switch(cPresentBoxUsrd.deleteReason)
			{
				//未受取.
				case EGIFT_DELETE_REASON.UNOPEN:				break;
				//////////////////////////
				//対応しない.
				case EGIFT_DELETE_REASON.USER_OPEN:
				case EGIFT_DELETE_REASON.TIME_OVER:
				case EGIFT_DELETE_REASON.CAPACITY_OVER:
				default:
					bRet = true;
					break;
			}

			//削除タイミングが設定されているか.
			if (cPresentBoxUsrd.deleteDate != 0)
			{
				bRet = true;
			}
		}

		return bRet;
	}

	//プレゼントの制限時間オーバーの時.
	protected bool CheckPresentBoxUsrdTimeLimit(PresentBoxUsrd cPresentBoxUsrd)
	{
		// Only applies when openLimit is set: the deadline is sendDate plus 604800, and the
		// present counts as expired once server time reaches it. For example, sendDate 1000 and
		// server time 605800 leave 0 remaining, so it returns true.
		bool bRet = false;
		if (cPresentBoxUsrd.openLimit)
		{
			long nNowTime = GameParam.GetServerTime();
			long nSendTime = cPresentBoxUsrd.sendDate + 604800L;

			//残り時間.
			long nRemainTime = nSendTime - nNowTime;

			//制限時間を過ぎている.
			if (nRemainTime <= 0)
			{
				bRet = true;
			}
		}

		return bRet;
	}
	
	//状態更新.
	protected void Update_Exec()
	{
		UIGiftBoxPanel cPanel = null;
		int nIDTemp = 0;

		bool bNext = false;

		//初回実行時.
		if (!m_bThisStateInit)
		{
			// Runs each time eEXEC is entered, including after dialogs and after each get-all
			// open, so input is unlocked again there.
			UISceneManager.ClickLockMenuTop(false);
			SetButtonEnable(true);

			m_bThisStateInit = true;
		}

		// First confirms that every shown panel exists, so the loop below only meets a null panel
		// if the array changes between the two loops.
		if (m_cPanelArray == null) return;

		//----------------------------------------//
		//処理前異常チェック.
		for (nIDTemp = 0; nIDTemp < m_nPanelNum; nIDTemp++)
		{
			cPanel = m_cPanelArray[nIDTemp];
			if (null == cPanel)
			{
				DBGLog.Error(ERROR_PRESENT_CODE + " UIGiftBox.Update_Exec() : Error...");
				return;
			}
		}

		//----------------------------------------//
		//「留意事項」ボタン.
		if (m_bAttention)
		{
			m_bAttention = false;
			UISceneManager.ClickLockMenuTop(true);
			SetButtonEnable(false);
			ChangeOtherState(EOTHERS_STATE.eDIALOG_ATTENTION);
			return;			//終了.
		}

		//----------------------------------------//
		//リスト中身を取得.
		for(nIDTemp = 0 ; nIDTemp < m_nPanelNum ; nIDTemp++) 
		{
			// For each panel, bNext is raised by a panel click or by get-all mode unless the
			// present is already recorded. The first such panel is handled and the method returns,
			// so one present is dealt with per pass.
			bool bAdd		= false;
			bool bAllError	= false;

			//配列をひとつ取得.
			cPanel = m_cPanelArray[nIDTemp];
			if (null == cPanel)
			{
				DBGLog.Error(ERROR_PRESENT_CODE + " UIGiftBox.Update_Exec() : Error...");
				return;
			}

			//「開ける」ボタンがクリックされた時.
			if (cPanel.m_bClick || m_bGetAll)
			{
				//「全て受け取る」配列に登録されているか.
				if (!CheckGetAllArray(cPanel.m_cPresentBoxUsrd.ID, ref bAllError))
				{
					//プレゼントを開けに行く。
					bNext = true;
				}
			}

			//プレゼントを開くか.
			if (bNext)
			{
				//クライアントエラー判定.
				bAdd = false;
				bAllError = false;

				if (null != cPanel.m_cPresentBoxUsrd)
				{
					switch (cPanel.m_cPresentBoxUsrd.presentType)
					{
						//無し.
						case EGIFT_TYPE.NONE:			
						{
							bAdd		= true;
						}
						break;
						//ゲーム内通貨.
						case EGIFT_TYPE.GAME_MONEY:
						{
							bAdd			= CheckErrorGiftBoxParamsValue(cPanel.m_cPresentBoxUsrd.presentParams, 0, 0, 999999999);	//クライアント情報の範囲
							bAllError		= CheckLimitGiftBoxParamsValue(cPanel.m_cPresentBoxUsrd.presentParams, 0, GameParam.GetGameMoney(), 0, 999999999);//リミット判定.
						}
						break;
						//プレミアム通貨.
						case EGIFT_TYPE.PAID_POINT_FREE:
						case EGIFT_TYPE.PAID_POINT:
						{
							bAdd			= CheckErrorGiftBoxParamsValue(cPanel.m_cPresentBoxUsrd.presentParams, 0, 0, 99999);	//クライアント情報の範囲
							bAllError		= CheckLimitGiftBoxParamsValue(cPanel.m_cPresentBoxUsrd.presentParams, 0, GameParam.GetTotalPaidPoint(), 0, 99999);//リミット判定.
						}
						break;
						//経験値 2倍.
						case EGIFT_TYPE.BOOST_EXPERIENCE_TWO:
						{
							bAdd				= CheckErrorGiftBoxParamsValue(cPanel.m_cPresentBoxUsrd.presentParams, 0, 0, 999);	//クライアント情報の範囲
							bAllError			= CheckLimitGiftBoxParamsValue(cPanel.m_cPresentBoxUsrd.presentParams, 0, GameParam.GetBoostItem(EBOOST_ITEM_TYPE.eEXP_X2), 0, 999);	//リミット判定.
						}
						break;
						//金額 2倍.
						case EGIFT_TYPE.BOOST_MONEY_TWO:
						{
							bAdd				= CheckErrorGiftBoxParamsValue(cPanel.m_cPresentBoxUsrd.presentParams, 0, 0, 999);	//クライアント情報の範囲
							bAllError			= CheckLimitGiftBoxParamsValue(cPanel.m_cPresentBoxUsrd.presentParams, 0, GameParam.GetBoostItem(EBOOST_ITEM_TYPE.eGAME_MONEY_X2), 0, 999);	//リミット判定.
						}
						break;
						//未対応.
						case EGIFT_TYPE.GAME_STALL_PART:
						case EGIFT_TYPE.GAME_STALL_WEAPON:
						case EGIFT_TYPE.GAME_STALL_COLOR:
						case EGIFT_TYPE.GAME_WEAPON_BALL:
						case EGIFT_TYPE.GAME_SKILL_ITEM:
						case EGIFT_TYPE.GAME_CHARACTER:
						case EGIFT_TYPE.PARAMETER_UP:
						{
							bAdd			= true;
							bAllError		= false;
						}
						break;
						default:
						{
							bAdd			= true;
							bAllError		= false;
						}
						break;
					}
				}

				//----------------------------------------//

				//ボタンをクリックしていない状態にする.
				ResetClickStatusAll();

				//ボタン無効.
				SetButtonEnable(false);

				//画面操作停止 - リスト画面上のメニュー切り替え.
				UISceneManager.ClickLockMenuTop(true);

				//----------------------------------------//

				//受取上限エラーチェック.
				if (bAdd || bAllError)
				{
					// In get-all mode a present that fails the checks is recorded with its error
					// flag and the list is rebuilt, which hides it. The loop then goes on with the
					// rest, and the final dialog reports that some failed.
					if (m_bGetAll)
					{
						//開けたとみなす.
						RegistOpenGetAllArray(cPanel.m_cPresentBoxUsrd.ID, true);

						//一覧へ.
						ChangeOtherState(EOTHERS_STATE.eOPEN_START);
					}
					else
					{
						//ダイアログ - 受取上限間違い。
						if (bAdd)
						{
							ChangeOtherState(EOTHERS_STATE.eERROR_CONNECT_OPEN_PRESENT);
						}
						//ダイアログ - 受取上限間違い。
						else if (bAllError)
						{
							ChangeOtherState(EOTHERS_STATE.eERROR_CONNECT_OPEN_PRESENT);
						}
						else
						{
							ChangeOtherState(EOTHERS_STATE.eERROR_CONNECT_OPEN_PRESENT);
						}
					}
				}
				else
				{
					//通信用に何を開くかを受け取る.
					m_nReqPanelOpen = nIDTemp;

					//通信を開始する.
					ChangeOtherState(EOTHERS_STATE.eCONNECT_OPEN_PRESENT_START);
				}

				//----------------------------------------//

				//戻る.
				return;
			}
		}

		//「全て開ける」ボタンがクリックされた時.
		if (m_bGetAll)
		{
			//ダイアログ.
			ChangeOtherState(EOTHERS_STATE.eDIALOG_GETALL);

			//クリックした挙動はこれで終了.
			m_bGetAll = false;
		}
	}

	//エラーチェック.
	public static bool CheckErrorGiftBoxParamsValue(int [] nPresentsParams, int nParasmArrayID, int nMin, int nMax)
	{
		// Returns true (error) when the index is out of range or params is null, or when the value
		// lies outside nMin..nMax inclusive. For example, 0 with range 1..999 is an error, and 999
		// is not.
		bool bRet = false;
		int nParams = 0;

		bRet = GetGiftBoxParamsValue(ref nParams, nPresentsParams, nParasmArrayID);
		if (!bRet)
		{
			//取り出しに失敗した場合.
			return true;
		}

		if (nParams < nMin)
		{ 
			//下限オーバー.
			return true;
		}

		if (nMax < nParams)
		{
			//上限オーバー.
			return true;
		}

		return false;
	}

	//上限チェック.
	public static bool CheckLimitGiftBoxParamsValue(int [] nPresentsParams, int nParasmArrayID, int nAdd, int nMin, int nMax)
	{
		// Checks the value after adding nAdd, which callers pass as the current holding. A missing
		// value returns false here, unlike CheckErrorGiftBoxParamsValue, which leaves that case to
		// its own check.
		bool bRet = false;
		int nParams = 0;

		bRet = GetGiftBoxParamsValue(ref nParams, nPresentsParams, nParasmArrayID);
		if (!bRet)
		{
			//取り出しに失敗した場合.
			return false;
		}

		nParams += nAdd;

		if (nParams < nMin)
		{ 
			//下限オーバー.
			return true;
		}

		if (nMax < nParams)
		{
			//上限オーバー.
			return true;
		}

		return false;
	}

	//数値用意.
	public static bool GetGiftBoxParamsValue(ref int nValue, int [] nPresentsParams, int nParasmArrayID)
	{
		bool bRet = false;

		// nValue is set to 0 before any check, so on failure callers get 0 along with the false
		// result.
		nValue = 0;
		if (null == nPresentsParams)
		{
			return false;
		}

		//配列内の数値.
		if (0 <= nParasmArrayID && nParasmArrayID < nPresentsParams.Length)
		{
			nValue = nPresentsParams[nParasmArrayID];

			bRet = true;
		}
		return bRet;
	}

	//状態更新 - 取得通信開始.
	protected void Update_ConnectOpenPresentStart()
	{
		//初回実行時.
		if (!m_bThisStateInit)
		{
			// The index is checked against the pool size only. On success the request is sent and
			// this state waits until CB_API_OpenPresentBoxData changes it; an invalid index goes
			// to the error end.
			m_bThisStateInit = true;

			//開けるプレゼントを設定し通信.
			if (0 <= m_nReqPanelOpen && m_nReqPanelOpen < m_cPanelArray.Length)
			{
				Start_API_OpenPresentBoxData(m_cPanelArray[m_nReqPanelOpen].GetPresentCode());

				//リセットして終了.
				m_nReqPanelOpen = GIFTBOX_PANEL_UNDEFINE;
			}
			else
			{
				//不正情報エラー.
				ChangeOtherState(EOTHERS_STATE.eERROR_END);
			}
		}
	}

	//状態更新 - 取得通信.
	protected void Update_ConnectOpenPresent()
	{
		bool bClick = false;

		//初回実行時.
		if (!m_bThisStateInit)
		{
			// Shown after a single successful open; closing it goes to eSTART, which reloads the
			// list from the server.
			UIManager.Easy_SystemDialogOpen_Button1(EGAMETEXT.DIALOG_CONFIRM_TITLE, EGAMETEXT.GIFTBOX_RECEIPT_COMPLETE_MESSAGE, EGAMETEXT.OK);
			m_bThisStateInit = true;
		}

		if (UIManager.Easy_SystemDialog_CheckResult(ref bClick))
		{
			//プレゼントを開ける前に戻る.
			ChangeOtherState(EOTHERS_STATE.eSTART);
		}
	}

	//状態更新 - ダイアログ - 開ける通信エラー.
	protected void Update_ErrorConnectOpenPresent()
	{
		bool bClick = false;

		//初回実行時.
		if (!m_bThisStateInit)
		{
			// Reached when client checks reject a single clicked present; closing it returns to
			// eEXEC, which re-enables the buttons.
			UIManager.Easy_SystemDialogOpen_Button1(EGAMETEXT.DIALOG_CONFIRM_TITLE, EGAMETEXT.GIFTBOX_RECEIPT_ERROR_MANY_MESSAGE, EGAMETEXT.OK);
			m_bThisStateInit = true;
		}

		if (UIManager.Easy_SystemDialog_CheckResult(ref bClick))
		{
			//プレゼントの一覧に戻る.
			ChangeOtherState(EOTHERS_STATE.eEXEC);
		}
	}

	//状態更新 - ダイアログ - 「全て受け取る」の結果.
	protected void Update_DialogGetAll()
	{
		bool bClick = false;

		//初回実行時.
		if (!m_bThisStateInit)
		{
			// Picks the message from the registry: nothing recorded, at least one error, or all
			// recorded opens succeeded.
			if (m_nGetAllArrayNum <= 0)
			{
				UIManager.Easy_SystemDialogOpen_Button1(EGAMETEXT.DIALOG_CONFIRM_TITLE, EGAMETEXT.GIFTBOX_RECEIPTALL_NOTHING, EGAMETEXT.OK);
			}
			else if (CheckGetAllErrorExist())
			{
				UIManager.Easy_SystemDialogOpen_Button1(EGAMETEXT.DIALOG_CONFIRM_TITLE, EGAMETEXT.GIFTBOX_RECEIPTALL_COMPLETE_2, EGAMETEXT.OK);
			}
			else
			{
				UIManager.Easy_SystemDialogOpen_Button1(EGAMETEXT.DIALOG_CONFIRM_TITLE, EGAMETEXT.GIFTBOX_RECEIPTALL_COMPLETE, EGAMETEXT.OK);
			}

			m_bThisStateInit = true;
		}
		else
		{
			//確認ダイアログ
			if (UIManager.Easy_SystemDialog_CheckResult(ref bClick))
			{
				//プレゼントを開ける、リストにまず戻る.
				ChangeOtherState(EOTHERS_STATE.eCONNECT_LOADLIST);
			}
		}
	}

	//状態更新 - ダイアログ - 留意事項.
	protected void Update_DialogAttention()
	{
		bool bClick = false;

		//初回実行時.
		if (!m_bThisStateInit)
		{
			// Closing the attention dialog returns to eEXEC, which unlocks input again.
			m_bThisStateInit = true;
			UIManager.Easy_SystemDialogOpen_Button1(EGAMETEXT.DIALOG_CONFIRM_TITLE, EGAMETEXT.GIFTBOX_PLEASE_NOTE_MESSAGE, EGAMETEXT.OK);
		}
		else
		{
			//確認ダイアログ
			if (UIManager.Easy_SystemDialog_CheckResult(ref bClick))
			{
				//プレゼントの一覧に戻る.
				ChangeOtherState(EOTHERS_STATE.eEXEC);
			}
		}
	}

	//状態更新 - エラー - 制限時間切れ.
	protected void Update_ErrorLimitTimeDialog()
	{
		bool bClick = false;

		//初回実行時.
		if (!m_bThisStateInit)
		{
			m_bThisStateInit = true;
			// Reached when a single open returns eREOPEN; closing it restarts the list load from
			// the server.
			UIManager.Easy_SystemDialogOpen_Button1(EGAMETEXT.DIALOG_CONFIRM_TITLE, EGAMETEXT.GIFTBOX_RECEIPT_ERROR_TIME_ERROR, EGAMETEXT.OK);
		}
		else
		{
			//確認ダイアログ
			if (UIManager.Easy_SystemDialog_CheckResult(ref bClick))
			{
				//リスト取得開始に飛ぶ.
				ChangeOtherState(EOTHERS_STATE.eCONNECT_LOADLIST_START);
			}
		}
	}

	//状態更新 - エラー - 終了.
	protected void Update_ErrorEnd()
	{
		bool bClick = false;

		//初回実行時.
		if (!m_bThisStateInit)
		{
			// Used for load failures, load timeouts, invalid open requests and failed single
			// opens.
			UIManager.Easy_SystemDialogOpen_Button1(EGAMETEXT.DIALOG_TITLE_ERROR, EGAMETEXT.DIALOG_MESSAGE_ILLEGAL, EGAMETEXT.OK);
			m_bThisStateInit = true;
		}

		// Closing the error dialog closes the window. Anime_Close sets eEXEC_END, and the state
		// stays there so Update waits for the close animation and then deactivates the window.
		if( UIManager.Easy_SystemDialog_CheckResult(ref bClick) )
		{
			Anime_Close();

			//終了状態へ.
			ChangeOtherState(EOTHERS_STATE.eEXEC_END);
		}
	}

	//フレーム終了後通信メソッド.
	protected void Start_API_LoadPresentBoxData()
	{
		// Without an APIManager no request starts, and the 30-second timeout in
		// Update_ConnectLoadListStart ends the state instead.
		APIManager cAPIManager = APIManager.GetInstance();
		if (cAPIManager != null)
		{
			cAPIManager.LoadPresentBoxData(CB_API_LoadPresentBoxData, true);
		}

	}

	/// <summary>
	/// Called by APIManager when the load finishes. eOK moves on to building the list, eREOPEN
	/// changes nothing, and any other result ends with the error dialog.
	/// </summary>
	protected void CB_API_LoadPresentBoxData(APIResult cAPIResult)
	{
		//通信成功.
		if (EAPI_CL_RESULT.eOK == cAPIResult.m_eClientResult)
		{
			//次へ.
			ChangeOtherState(EOTHERS_STATE.eCONNECT_LOADLIST);
		}
		else
		{
			//再接続ではない.
			if (cAPIResult.m_eClientResult != EAPI_CL_RESULT.eREOPEN)
			{
				//エラー終了.
				ChangeOtherState(EOTHERS_STATE.eERROR_END);
			}
			//再接続は、『エラーコードチェック』で処理する.
		}
	}

	//ギフトボックス開くリクエスト.
	protected void Start_API_OpenPresentBoxData(string strPresentObjectID)
	{
		// A null code returns to eEXEC without a request. Without an APIManager,
		// m_strCurrentPresentCode stays null and the state stays in eCONNECT_OPEN_PRESENT_START.
		APIManager cAPIManager = APIManager.GetInstance();

		if (strPresentObjectID == null)
		{
			ChangeOtherState(EOTHERS_STATE.eEXEC);
			return;
		}

		m_strCurrentPresentCode = null;
		if (cAPIManager != null)
		{
			// Saved before sending so the callback can record the result under this code.
			m_strCurrentPresentCode = strPresentObjectID;
			cAPIManager.OpenPresent(CB_API_OpenPresentBoxData, strPresentObjectID);
		}
	}

	//プレゼント配列作成
	protected bool CreateGetAllArray()
	{
		// Each array is allocated only once; a second call keeps the contents and only resets the
		// count.
		if (m_strGetAllArray == null)
		{
			m_strGetAllArray = new string[GIFTBOX_PANEL_MAX];
			if (m_strGetAllArray == null)
			{
				DBGLog.Error("UIGiftBox.CreateGetAllArray() : new error...");
				return false;
			}
		}

		if(m_bGetAllErrorArray == null)
		{
			m_bGetAllErrorArray = new bool[GIFTBOX_PANEL_MAX];
			if (m_bGetAllErrorArray == null)
			{
				DBGLog.Error("UIGiftBox.CreateGetAllArray() : new error...");
				return false;
			}
		}

		m_nGetAllArrayNum = 0;

		return true;
	}

	//プレゼント配列リセット.
	protected void ResetGetAllArray()
	{
		 // Needs CreateGetAllArray to have run, since both arrays are written without a null
		 // check.
		 int nCnt = 0;

		for (nCnt = 0; nCnt < GIFTBOX_PANEL_MAX; nCnt++)
		{
			m_strGetAllArray[nCnt] = null;
			m_bGetAllErrorArray[nCnt] = false;
		}

		m_nGetAllArrayNum = 0;
	}

	//プレゼント配列チェック.
	protected bool CheckGetAllArray(string strPresentObjectID, ref bool bError)
	{
		// Linear search over the recorded entries by string equality. The first match returns true
		// and passes out its error flag; with no match bError stays false.
		int nCnt = 0;
		bError = false;

		for (nCnt = 0; nCnt < m_nGetAllArrayNum; nCnt++)
		{
			if (m_strGetAllArray[nCnt] == strPresentObjectID)
			{
				bError = m_bGetAllErrorArray[nCnt];
				return true;
			}
		}

		//見つからなかった.
		return false;
	}

	//プレゼント配列チェック.
	protected bool CheckGetAllErrorExist()
	{
		// True if any recorded open in this pass failed; Update_DialogGetAll uses it to choose the
		// partial-success message.
		int nCnt = 0;

		for (nCnt = 0; nCnt < m_nGetAllArrayNum; nCnt++)
		{
			if (m_bGetAllErrorArray[nCnt])
			{
				return true;
			}
		}

		//見つからなかった.
		return false;
	}

	//プレゼント配列登録.
	protected bool RegistOpenGetAllArray(string strPresentObjectID, bool bError)
	{
		// Appends without checking for duplicates; once 200 entries are recorded, further results
		// are logged and dropped.
		if (m_strGetAllArray == null)
		{
			DBGLog.Error("[ERROR] UIGiftBox.RegistOpenGetAllArray() : new error...");
			return false;
		}

		if (m_nGetAllArrayNum >= GIFTBOX_PANEL_MAX)
		{
			DBGLog.Error("[ERROR] UIGiftBox.RegistOpenGetAllArray() : new error...");
			return false;
		}

		//配列に登録.
		//プレゼントコード.
		m_strGetAllArray[m_nGetAllArrayNum] = strPresentObjectID;

		//エラー.
		m_bGetAllErrorArray[m_nGetAllArrayNum] = bError;

		m_nGetAllArrayNum++;//更新.

		return true;
	}

	/// <summary>
	/// Every result is recorded, success as false and any other result as true, so get-all mode
	/// goes back to eEXEC and skips this present. A single open goes to the completion dialog, the
	/// time-limit dialog for eREOPEN, or the error end.
	/// </summary>
	protected void CB_API_OpenPresentBoxData(APIResult cAPIResult)
	{
		if (EAPI_CL_RESULT.eOK == cAPIResult.m_eClientResult)
		{
			// receive open pressent
			RegistOpenGetAllArray(m_strCurrentPresentCode, false);	//成功.
			m_strCurrentPresentCode = null;

			//続けて送信.
			if (m_bGetAll)
			{
				ChangeOtherState(EOTHERS_STATE.eEXEC);
			}
			else
			{
				ChangeOtherState(EOTHERS_STATE.eCONNECT_OPEN_PRESENT);
			}
		}
		else if (EAPI_CL_RESULT.eREOPEN == cAPIResult.m_eClientResult)
		{
			RegistOpenGetAllArray(m_strCurrentPresentCode, true);
			m_strCurrentPresentCode = null;

			//続けて送信.
			if (m_bGetAll)
			{
				ChangeOtherState(EOTHERS_STATE.eEXEC);
			}
			else
			{
				ChangeOtherState(EOTHERS_STATE.eERROR_LIMIT_TIME);
			}
		}
		else
		{
			RegistOpenGetAllArray(m_strCurrentPresentCode, true);	//エラー.
			m_strCurrentPresentCode = null;

			//続けて送信.
			if (m_bGetAll)
			{
				ChangeOtherState(EOTHERS_STATE.eEXEC);
			}
			else
			{
				ChangeOtherState(EOTHERS_STATE.eERROR_END);
			}
		}
	}

//====================================================================================================
//外部参照関数.
//====================================================================================================
	//開く.
	public void Anime_Open()
	{
		// Sets the screen title, then starts the state machine from eSTART.
		UISceneManager.UITitleChange(EGAMETEXT.OTHERS_05);
		ChangeOtherState(EOTHERS_STATE.eSTART);
	}

	//閉じる.
	public void Anime_Close()
	{
		// Closes the base window and unlocks the top menu; Update then waits in eEXEC_END for the
		// close animation before going idle.
		ChangeState(STATE.Close);
		
		UIOthersTop.RequestReturnLevel(true);
		UISceneManager.ClickLockMenuTop(false);
		
		ChangeOtherState(EOTHERS_STATE.eEXEC_END);
	}

	//実行中.
	public bool GetExec()
	{
		// True from Anime_Open until the close animation finishes and the state returns to eMIN.
		if (m_eThisState == EOTHERS_STATE.eMIN) return false;
		else return true;
	}

	//シーン側の実行中.
	public bool GetSceneExec()
	{
		// Unlike GetExec, this is also false while the close animation plays in eEXEC_END.
		if (m_eThisState == EOTHERS_STATE.eMIN) return false;
		if (m_eThisState == EOTHERS_STATE.eEXEC_END) return false;

		return true;
	}

	//キャンセルボタン.
	public override void OnClick_Cancel(GameObject obj)
	{
		SoundManager.EasyPlaySE(SoundLabel.SE.CANCEL01, null, false, 0.0f);
		Anime_Close();
	}

	public override void OnClick_Icon(GameObject oGO, int nID)
	{
		// nID is used as a panel index; the flag is only read by Update_Exec, so clicks have no
		// effect in other states.
		if (m_cPanelArray != null && m_cPanelArray[nID] != null)
		{
			//ボタンクリックしたかだけ取得し、削除を開始.
			m_cPanelArray[nID].m_bClick = true;
		}
	}

	public override void OnClick_Select(GameObject oGO, int nID)
	{
		// 1 starts get-all and 2 opens the attention notes; other IDs are ignored.
		if (nID == 1)
		{
			m_bGetAll = true;
			SoundManager.EasyPlaySE(SoundLabel.SE.ENTER01, null, false, 0.0f);
		}
		else if(nID == 2)
		{
			m_bAttention = true;
			SoundManager.EasyPlaySE(SoundLabel.SE.SELECT02, null, false, 0.0f);
		}
	}

	//ボタンクリックのパネル全リセット.
	protected void ResetClickStatusAll()
	{
		int nCnt = 0;
		if (m_cPanelArray != null)
		{
			// Clears all 200 panels, not just the shown ones, so no click flag is left over for
			// the next Update_Exec pass.
			for (nCnt = 0; nCnt < GIFTBOX_PANEL_MAX; nCnt++)
			{
				if (m_cPanelArray[nCnt] != null)
				{
					m_cPanelArray[nCnt].m_bClick = false;
				}
			}
		}
	}
}
