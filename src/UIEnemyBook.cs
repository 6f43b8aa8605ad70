/*
 * Runs the enemy collection book screen: a scrollable grid of icons, one per collection DB entry
 * from ID 1 up, plus a detail panel opened by clicking an icon. Awake builds the grid from the
 * template icon and fills each icon from local save flags, and Update then drives a state machine
 * kept in m_eThisState. Opening asks the server for unclaimed milestone rewards and shows a dialog
 * if one was granted; closing first sends the IDs viewed in detail, then plays the close animation
 * and deactivates the object. m_bStepInit lets each server or dialog state run its start step
 * once.
 */
using UnityEngine;

public class UIEnemyBook : UIPartsBase
{
	//-----------------------
	// このシーンの定義
	//-----------------------
	// STEP
	public enum EOTHERS_STATE
	{
		eMIN = 0,

		//-------------------
		eSLEEP = eMIN,
		/// <summary>
		/// eEXEC is normal browsing; the eEXEC_SV_* states wait on server replies, and
		/// eEXEC_END_START and eEXEC_END_WAIT run the close.
		/// </summary>
		eEXEC,
		eEXEC_DETAIL,

		eEXEC_SV_COLECTION_CHECK,
		eEXEC_SV_REWARD,
		eEXEC_SV_REWARD_DIALOG,
		eEXEC_ERROR,
		eEXEC_END_START,
		eEXEC_END_WAIT,


		//-------------------
		eMAX,
	}
	//-----------------------
	// 定数定義
	//-----------------------
	private const int	ICON_NUM_X				= 5;
	//-----------------------
	// パラメータ
	//-----------------------
	// 定数
	[SerializeField] private float ICON_START_X				= -240.0f;
	[SerializeField] private float ICON_START_Y				= 50.0f;
	private float ICON_START_Z				= -20.0f;
	[SerializeField] private float ICON_DIST_X				= 120.0f;
	[SerializeField] private float ICON_DIST_Y				= -120.0f;
	/// <summary>
	/// Parent of every cloned icon; its localPosition.y is read each Update to work out which icons
	/// are in view.
	/// </summary>
	[SerializeField] private UIScrollView m_cUIScrollView;
	// その他汎用
	private float VIEW_START_Y;
	/// <summary>
	/// Set in Awake from ICON_DIST_Y; with the default -120, VIEW_SIZE_Y is 480 and VIEW_RANGE_Y is
	/// 240.
	/// </summary>
	private float VIEW_SIZE_Y;
	private float VIEW_RANGE_Y;

	// ステータスアップデート
	// 念のため他に列挙は用意しているが、実質この３つで１セットだとします。
	private EOTHERS_STATE m_eThisState = EOTHERS_STATE.eMIN;
	/// <summary>
	/// m_bStepInit false means the current state's handler has not run its one-time start block
	/// yet; ChangeState clears it on every call.
	/// </summary>
	private int m_nStateStep = 0;
	private bool m_bStepInit = false;
	//-----------------------
	// リソース
	//-----------------------
	[SerializeField] private UIEnemyBookIcon m_cUIBookIcon;
	[SerializeField] private UISprite m_cUISpriteIconSelect;
	[SerializeField] private UIButton m_cScrollViewButton;
	[SerializeField] private BoxCollider m_cScrollViewCollder;
	[SerializeField] private BoxCollider m_cScrollBarBackCollder;
	[SerializeField] private BoxCollider m_cScrollBarForeCollder;
	[SerializeField] private UIEnemyBookDetail m_cUIBookDetail;
	/// <summary>
	/// Indexed by collection ID, sized to the DB count; slot 0 stays null because every loop over
	/// it starts at 1.
	/// </summary>
	private UIEnemyBookIcon[] m_cIconArray = null;
		
	//-----------------------
	// ステータス自作内容
	//-----------------------
	// ステータス
	private string DEFAULT_NAME = "[UNKNOWN]";
	private int m_nIconNum = 0;

	// 実質マジックナンバーとします、別に出なくてＯＫです。
	private float m_fViewPosY = 0.0f;
	/// <summary>
	/// Window of icon y offsets, relative to the view, inside which icons stay active; recomputed
	/// at the top of each Update.
	/// </summary>
	private float m_fViewActiveMinY;
	private float m_fViewActiveMaxY;

	// サーバー同期フラグ
	private bool m_bSendCollectionCheckEnd;
	/// <summary>
	/// m_bSendRewardEndAll is set once the scan finds no unclaimed reward, or no request can be
	/// sent; m_bSendRewardEnd is set after each single reply; m_bSendRewardSuccess stays true once
	/// any reply succeeded.
	/// </summary>
	private bool m_bSendRewardEndAll;
	private bool m_bSendRewardEnd;
	private bool m_bSendRewardSuccess;
	//===================================================================================================
	//function
	//===================================================================================================
	//--------------------------------------------------
	private void ChangeState(EOTHERS_STATE eState)
	{
		// Calling this with the state already current still clears m_bStepInit, so that state's
		// start block runs again next frame; Update_CheckReward relies on this to send one reward
		// request per pass.
		if(m_bStepInit == true)
		{
			m_nStateStep = 0;
		}
		m_bStepInit = false;
		m_eThisState = eState;
	}
	//--------------------------------------------------
	protected override void Awake()
	{
		base.Awake();
		// Registers with UISceneManager under the enemy book type and starts in the base Close
		// state.
		UISceneManager.AddUI(this, EUI_TYPE.eUIOTHERS_ENEMYBOOK);
		m_eState = STATE.Close;

		m_eThisState = EOTHERS_STATE.eMIN;

		// Activeを切るＯＢＪＥＣＴ
		if(m_cUIBookIcon != null)
		{
			// The template icon is only a source for clones, so it is hidden; CreateIconList
			// activates each copy.
			m_cUIBookIcon.gameObject.SetActive(false);
		}
		if(m_cUISpriteIconSelect != null)
		{
			m_cUISpriteIconSelect.gameObject.SetActive(true);
			// The selection frame's object stays active but its sprite is hidden until
			// OnClick_Icon moves it onto a clicked icon.
			m_cUISpriteIconSelect.enabled = false;
		}
		if(m_cUIBookDetail != null)
		{
			m_cUIBookDetail.gameObject.SetActive(false);
		}


		// スクロールサイズ
		VIEW_START_Y = 190.0f;
		// Scroll sizes follow the serialized row spacing: four rows of height and two rows of
		// range.
		VIEW_SIZE_Y = -ICON_DIST_Y * 4.0f;
		VIEW_RANGE_Y = -ICON_DIST_Y * 2.0f;

		// サーバー同期フラグ
		m_bSendCollectionCheckEnd = false;
		m_bSendRewardEndAll = false;
		m_bSendRewardEnd = false;
		m_bSendRewardSuccess = false;

		// ＵＩリストを作る
		CreateIconList();
		// ステータス
		UpdateStatus();
	}
	//--------------------------------------------------
	protected void Start()
	{
	}
	//--------------------------------------------------
	public void SetIconCollderEnable( bool bTrue )
	{
		// Turns scroll bar and scroll view input on or off, then icon colliders; an icon showing
		// its unknown cover always gets false, so undiscovered entries stay unclickable even when
		// bTrue is true.
		bool bCheck = false;
		int i = 0;
		// スクロールバー
		if(m_cScrollViewButton != null)
		{
			m_cScrollViewButton.enabled = bTrue;
		}
		if(m_cScrollBarBackCollder != null)
		{
			m_cScrollBarBackCollder.enabled = bTrue;
		}
		if(m_cScrollBarForeCollder != null)
		{
			m_cScrollBarForeCollder.enabled = bTrue;
		}
		if(m_cScrollViewCollder != null)
		{
			m_cScrollViewCollder.enabled = bTrue;
		}

		// 子図鑑コリジョン
		for(i=0;i<m_nIconNum;i++)
		{
			if(m_cIconArray[i] != null)
			{
				// Reset per icon; only a discovered icon (unknown cover hidden) follows bTrue.
				bCheck = false;
				// 未発見フラグ
				if(m_cIconArray[i].GetUnknownDraw() == true)
				{
					bCheck = false;
				}
				else
				{
					bCheck = bTrue;
				}
				m_cIconArray[i].SetIconColliderEnable( bCheck );
			}
		}
	}
	//--------------------------------------------------
	public override void OnClick_Icon(GameObject cObj, int nNum)
	{
		if(m_cUIBookDetail != null)
		{
			// nNum is used directly as the collection DB index.
			CollectionEnemyInfo cInfo = CollectionEnemyDB.GetInfo( nNum );
			int nViewID = 0;
			string strViewID = string.Empty;
			string strViewName = DEFAULT_NAME;
			string strViewMessage = string.Empty;
			int nCharaID = 0;
			float fOffsetX = 0.0f;
			float fOffsetY = 0.0f;
			float fOffsetZ = 0.0f;
			float fRotateY = 0.0f;
			float fScale = 1.0f;
			// When the DB has no entry, the panel shows DEFAULT_NAME, an empty ID label and chara
			// ID 0.
			if(cInfo != null)
			{
				nViewID = cInfo.m_CollectionID;
				// Zero-padded to three digits, e.g. ID 7 gives "No.007".
				strViewID = "No." + string.Format("{0:D3}", nViewID);
				nCharaID = cInfo.m_CharaID;
				strViewMessage = cInfo.m_InfoText;
				// Offsets and scale are stored as thousandths, e.g. 1500 becomes 1.5; RotateY is
				// used as given in degrees.
				fOffsetX = cInfo.m_OffsetX / 1000.0f;
				fOffsetY = cInfo.m_OffsetY / 1000.0f;
				fOffsetZ = cInfo.m_OffsetZ / 1000.0f;
				fRotateY = cInfo.m_RotateY;
				fScale = cInfo.m_Scale / 1000.0f;;
				// The name comes from the chara data, not the collection entry; if either lookup
				// fails it stays DEFAULT_NAME.
				if(CharaData.s_cInstance != null)
				{
					CharaParamData cData = CharaData.s_cInstance.GetCharaParam( nCharaID );
					if(cData != null)
					{
						strViewName = cData.GetName();
					}
				}
			}
			//-----------------------------------------
			if(m_cUISpriteIconSelect != null)
			{
				if(cObj != null)
				{
					m_cUISpriteIconSelect.enabled = true;
					m_cUISpriteIconSelect.gameObject.transform.localPosition = cObj.transform.localPosition;
				}
			}
			//-----------------------------------------
			m_eThisState = EOTHERS_STATE.eEXEC_DETAIL;
			SetIconCollderEnable( false );
			UIMenuTop.EasySetButtonEnable( false );
			//-----------------------------------------
			m_cUIBookDetail.gameObject.SetActive(true);
		
			// 表示すべきキャラを指定する
			m_cUIBookDetail.SetEnemyChara(nCharaID, fOffsetX,fOffsetY,fOffsetZ,fRotateY,fScale);
			// Text設定
			m_cUIBookDetail.SetLabelID( strViewID );
			m_cUIBookDetail.SetLabelName( strViewName );
			m_cUIBookDetail.SetLabelMessage( strViewMessage );

			// 開く
			m_cUIBookDetail.Anime_Open();

			//--------
			GameParam.AddEnemyCollectionRegistCheckList(nViewID);

			//--------
			// 新規フラグをＯＦＦに
			UIEnemyBookIcon cUISprite = cObj.GetComponent( typeof(UIEnemyBookIcon) ) as UIEnemyBookIcon;
			// The viewed ID was queued above for the server check sent on close; here only this
			// icon's New badge is hidden right away.
			if(cUISprite != null)
			{
				cUISprite.SetDrawNew(false);
			}

			//------
			// ＳＥ
			// カーソル移動音をＳＥを鳴らす
			SoundManager.EasyPlaySE(SoundLabel.SE.SELECT01);
		}
	}
	//--------------------------------------------------
	protected void CreateIconList()
	{
		// Clones one icon per DB entry from index 1 and lays them out left to right, five per row,
		// under the scroll view.
		int i = 0;
		int x = 0;
		int y = 0;
		GameObject cNewObj = null;
		//-----------------------
		Vector3 vScale = new Vector3(1.0f, 1.0f, 1.0f);
		Quaternion vAngle;
		Vector3 vPos;
		vAngle = new Quaternion();
		// 実際定義したい図鑑の数を確定させる。
		m_nIconNum = CollectionEnemyDB.GetInfoNum();
		// Allocated only on the first call; the array has m_nIconNum slots, so index m_nIconNum-1
		// is the last icon.
		if(m_cIconArray == null)
		{
			m_cIconArray = new UIEnemyBookIcon[ m_nIconNum ];
		}
		
		//------
		// １〜
		for(i=1;i<m_nIconNum;i++)
		{
			cNewObj = GameObject.Instantiate(m_cUIBookIcon.gameObject) as GameObject;
			CollectionEnemyInfo cInfo = CollectionEnemyDB.GetInfo( i );
			if(cNewObj != null)
			{
				// A mismatch between the entry's collection ID and its index is logged but the
				// icon is still built.
				if(cInfo.m_CollectionID != i)
				{
					DBGLog.Error("[ERROR] UIEnemyBook.CreateIconList() : 図鑑ＩＤに異常 [INFO_ID] " + cInfo.m_ID + " [ARRAY_ID] " + i);
				}
				// オブジェクト名変更
				cNewObj.name = cNewObj.name.Substring( 0, cNewObj.name.Length-7 ) + string.Format("{0:D5}", i);
				// The name above drops the 7-character "(Clone)" suffix that Instantiate adds and
				// appends the index, e.g. 7 gives "…00007". Column x and row y count from the
				// first icon, e.g. i = 7 gives x = 1, y = 1, so position (-120, -70) with default
				// spacing.
				vPos = new Vector3(ICON_START_X + (ICON_DIST_X * x), ICON_START_Y + (ICON_DIST_Y * y), ICON_START_Z);
				// 親
				cNewObj.transform.parent = m_cUIScrollView.gameObject.transform;
				// 角度
				cNewObj.transform.localRotation = vAngle;
				// 大きさ
				cNewObj.transform.localScale = vScale;
				// 場所
				cNewObj.transform.localPosition = vPos;
				// 表示
				cNewObj.SetActive(true);
				// リンク
				m_cIconArray[ i ] = cNewObj.GetComponent( typeof(UIEnemyBookIcon) ) as UIEnemyBookIcon;
			}

			//--------
			x++;
			// Wraps to the next row after ICON_NUM_X icons.
			if(x >= ICON_NUM_X)
			{
				x = 0;
				y++;
			}
		}
	}
	//--------------------------------------------------
	public void UpdateStatus()
	{
		//-------------------
		CollectionEnemyInfo cInfo = null;

		//-------------------
		bool bCheck = false;
		int i = 0;
		// Refreshes each icon from local save data; called from Awake and again on every open
		// through ReStartUI.
		for(i=1;i<m_nIconNum;i++)
		{
			//---------
			cInfo = CollectionEnemyDB.GetInfo( i );
			bCheck = false;
			//----------
			if(m_cIconArray[ i ] != null)
			{
				// Label text, e.g. index 12 gives "No.012".
				string strNo = "No." + string.Format("{0:D3}", i);
				// チェック
				// ローカルセーブデータ
				bool bFlag = GameParam.GetEnemyCollectionFlag(i);
				// 表示リクエスト
				bool bFlagCheck = GameParam.GetEnemyCollectionCheckFlag(i);
				bool bNew = false;
				// 新規フラグ
				if(bFlag == true)
				{
					// An entry is New when it is collected locally but its check flag is not yet
					// set.
					if(bFlagCheck == false)
					{
						bNew = true;
					}
				}

				// Collected entries show their picture and can be clicked; uncollected ones show
				// the unknown cover with a disabled collider.
				if(cInfo != null)
				{
					//----------
					// 図鑑を埋めている場合
					m_cIconArray[i].SetIconTexture(null, cInfo.m_IconPath);
					m_cIconArray[i].SetLabelText(strNo);
					m_cIconArray[i].SetDrawIcon(bFlag);
					m_cIconArray[i].SetDrawUnknown(!bFlag);
					// 新着フラグ
					m_cIconArray[i].SetDrawNew(bNew);

					// データ取得可能
					m_cIconArray[i].SetIconColliderEnable(bFlag);
					//
					bCheck = true;
				}
			}
			//----------
			// 図鑑を埋めていない場合
			if(bCheck == false)
			{
				// データ上存在しないもの
				m_cIconArray[i].SetLabelText("No.???");
				// Entries with no DB info get a "No.???" label, the unknown cover, no badge and no
				// click.
				m_cIconArray[i].SetDrawIcon(false);
				m_cIconArray[i].SetDrawUnknown(true);
				m_cIconArray[i].SetDrawNew(false);
				// データ取得不能
				m_cIconArray[i].SetIconColliderEnable(false);
			}
		}
	}
	//--------------------------------------------------
	public void ReStartUI()
	{
		// ステータスの更新
		UpdateStatus();
	}
	//--------------------------------------------------
	public override void UIStart()
	{
		ServerLogUtil.EasyDevLog("UIEnemyBook.UIStart");
	}
	//--------------------------------------------------
	public override void UIClose()
	{
	}
	//--------------------------------------------------
	public void Update()
	{
		//-----------------------
		// ビュー位置
		m_fViewPosY = -(m_cUIScrollView.transform.localPosition.y - VIEW_START_Y);
		// With default values the window is [-720, 240), matching the Awake sizes.
		m_fViewActiveMaxY =  VIEW_RANGE_Y;
		m_fViewActiveMinY = -VIEW_SIZE_Y - VIEW_RANGE_Y;

		//-----------------------
		// このシーンのＵＰＤＡＴＥの予定
		//-----------------------
		// 処理を制御する
		if(m_eThisState == EOTHERS_STATE.eEXEC)
		{
			// This check stands apart from the else-if chain below, so a switch to
			// eEXEC_SV_COLECTION_CHECK made inside Update_Exec is handled in the same frame.
			Update_Exec();
		}
		if(m_eThisState == EOTHERS_STATE.eEXEC_DETAIL)
		{
			if(m_cUIBookDetail != null)
			{
				// 図鑑側が率先して制御終了連絡
				if(m_cUIBookDetail.GetExec() == false)
				{
					// The detail panel reports it has finished closing; browsing and input resume.
					m_eThisState = EOTHERS_STATE.eEXEC;

					SetIconCollderEnable( true );
					UIMenuTop.EasySetButtonEnable( true );
				}
			}
		}
		else if(m_eThisState == EOTHERS_STATE.eEXEC_SV_COLECTION_CHECK)
		{
			Update_CollectionCheckData();
		}
		else if(m_eThisState == EOTHERS_STATE.eEXEC_SV_REWARD)
		{
			Update_CheckReward();
		}
		else if(m_eThisState == EOTHERS_STATE.eEXEC_SV_REWARD_DIALOG)
		{
			Update_CheckRewardDialog();
		}
		else if(m_eThisState == EOTHERS_STATE.eEXEC_ERROR)
		{
			Update_ErrorDialog();
		}
		else if(m_eThisState == EOTHERS_STATE.eEXEC_END_START)
		{
			// 終了判定
			Anime_Close();
		}


		// Also separate from the chain, so Anime_Close's switch to eEXEC_END_WAIT is checked in
		// the same frame.
		if(m_eThisState == EOTHERS_STATE.eEXEC_END_WAIT)
		{
			// 自分のシーンが終了した場合
			bool bCheck = UIUtility.EasyCheckEndAnime( animation, "UISushiBook_Close" );
			if(bCheck == true)
			{
				// 終了した場合、オブジェクトごと表示を切るようにする
				m_eThisState = EOTHERS_STATE.eMIN;
				// 終了
				this.gameObject.SetActive(false);
			}
		}
	}
	//--------------------------------------------------
	public void Update_Exec()
	{
		// 表示範囲内のアイコンだけをアクティブにする
		int i = 0;
		for(i=1;i<m_nIconNum;i++)
		{
			if(m_cIconArray[i] != null)
			{
				// Holds the icon's local y minus the view offset, e.g. an icon at y = -790 with
				// the view at its start (offset 0) gives -790, below -720, so it is deactivated.
				float fX = m_cIconArray[i].transform.localPosition.y;
				fX = fX - m_fViewPosY;
				bool bCheck = false;
				// The first and last icons stay active whatever the scroll position.
				if(i == 1)
				{
					bCheck = true;
				}
				else if(i == (m_nIconNum-1))
				{
					bCheck = true;
				}
				else if((m_fViewActiveMinY <= fX)&&(fX < m_fViewActiveMaxY))
				{
					bCheck = true;
				}
				// SetActive is called only when the wanted state differs from the current one.
				if(m_cIconArray[i].gameObject.activeSelf != bCheck)
				{
					m_cIconArray[i].gameObject.SetActive( bCheck );
				}
			}
		}

		//---------------
		// 戻るが許可されれば
		if(UIMenuTop.EasyGetSceneChangeWait() == true)
		{
			// 各ＩＣＯＮのコリジョンを終了させておく
			SetIconCollderEnable( false );
			// Starts the same close path as OnClick_Back, but without the cancel SE or turning off
			// the UIMenuTop buttons.
			ChangeState(EOTHERS_STATE.eEXEC_SV_COLECTION_CHECK);
		}
	}
	//--------------------------------------------------
	public override void OnClick_Back(GameObject obj)
	{
		// Back is only taken while browsing; during server waits, dialogs or the detail panel it
		// is ignored.
		if(m_eThisState == EOTHERS_STATE.eEXEC)
		{
			SoundManager.EasyPlaySE(SoundLabel.SE.CANCEL01);
			// 終了検知へ
			ChangeState(EOTHERS_STATE.eEXEC_SV_COLECTION_CHECK);
			// 各ＩＣＯＮのコリジョンを終了させておく
			SetIconCollderEnable( false );
			// トップの終了検知系も止める
			UIMenuTop.EasySetButtonEnable( false );
		}
	}
	//--------------------------------------------------
	// ここから終わりのＵＩ
	//--------------------------------------------------
	public void Anime_Open()
	{
		// ＵＩを自作
		UISceneManager.UITitleChange(EGAMETEXT.OTHERS_02);
		// Calls the ChangeState overload that takes the base STATE, not the private EOTHERS_STATE
		// one.
		ChangeState(STATE.Open);
		// 開くのSE
		SoundManager.EasyPlaySE(SoundLabel.SE.WINDOW01);

		// おまけＵＩを立ち上げる
		ReStartUI();
		// Icons are refreshed and their colliders enabled before the reward check begins.
		SetIconCollderEnable(true);

		// ここから立ち上がりの処理

		//--------------------------
		// サーバーに報酬チェック申請を出す
		//--------------------------
		// 戻るが押せない状態
		UIMenuTop.EasySetSceneChangeWaitMode( true );
		// 終了報告
		m_bSendRewardEndAll = false;
		// m_bSendRewardEnd is reset later, in Update_CheckReward's start block. The state is set
		// directly, so this relies on m_bStepInit being false from the last ChangeState.
		m_bSendRewardSuccess = false;
		// シーン処理
		m_eThisState = EOTHERS_STATE.eEXEC_SV_REWARD;
	}
	//--------------------------------------------------
	public void Anime_Close()
	{
		// ここに終わりの処理
		ChangeState(STATE.Close);
		// 詳細ＵＩ
		if(m_cUIBookDetail != null)
		{
			// Closes the detail panel too if it is still running.
			if(m_cUIBookDetail.GetExec() == true)
			{
				m_cUIBookDetail.Anime_Close();
			}
		}

		// 表示終了
		UIOthersTop.RequestReturnLevel( true );

		// おまけＵＩを終了させる。
		UIMenuTop.EasySetButtonEnable( true );
		// Releases the scene-change wait set in Anime_Open.
		UIMenuTop.EasySetSceneChangeWaitMode( false );

		// シーン処理
		m_eThisState = EOTHERS_STATE.eEXEC_END_WAIT;
	}
	//--------------------------------------------------
	public bool GetExec()
	{
		// 処理をしないＳＴＡＴＥなら終了
		if(m_eThisState == EOTHERS_STATE.eMIN)
		{
			// eMIN is reached only after the close animation ends, so this stays true during the
			// close.
			return false;
		}
		// 実行あり
		return true;
	}
	//--------------------------------------------------
	public bool GetSceneExec()
	{
		// 処理をしないＳＴＡＴＥなら終了
		if(m_eThisState == EOTHERS_STATE.eMIN)
		{
			return false;
		}
		// Unlike GetExec, this also returns false while waiting for the close animation.
		if(m_eThisState == EOTHERS_STATE.eEXEC_END_WAIT)
		{
			return false;
		}
		// 実行あり
		return true;
	}
	//--------------------------------------------------
	// サーバー状態をチェックしデータを更新する
	public void Update_CollectionCheckData()
	{
		//--------------------------------------------
		if(m_bStepInit == false)
		{
			// The first pass clears the done flag and sends the request; later passes only poll
			// the flag.
			m_bStepInit = true;

			// 終了報告
			m_bSendCollectionCheckEnd = false;

			// サーバーにデータチェックを送信する
			Start_API_CollectionCheckData();
		}
		//--------------------------------------------
		// 終了報告
		if(m_bSendCollectionCheckEnd == true)
		{
			// 終わりのＳＴＡＴＥへ
			ChangeState(EOTHERS_STATE.eEXEC_END_START);
		}
	}
	//--------------------------------------------------
	// ---------------------------------------------------
	// チェック内容をサーバーに送信する
	// ---------------------------------------------------
	// サーバーに通信通知 APIの呼び出し
	private void Start_API_CollectionCheckData()
	{
		// これを呼ぶときに考えることはなし
		// サーバーにコマンド送る
		APIManager cAPI = APIManager.GetInstance();
		// IDs queued by OnClick_Icon since the last send.
		int[] nCheckList = GameParam.GetEnemyCollectionRegistCheckList();
		if(nCheckList == null)
		{
			// With nothing to send the flag is set at once, so the caller moves to eEXEC_END_START
			// in the same call.
			m_bSendCollectionCheckEnd = true;
			return;
		}
		if(nCheckList.Length <= 0)
		{
			m_bSendCollectionCheckEnd = true;
			return;
		}
		// The queued count is checked apart from the array length; zero also ends the check
		// without a request.
		int nCheck = GameParam.GetEnemyCollectionRegistCheckListNum();
		if(nCheck <= 0)
		{
			m_bSendCollectionCheckEnd = true;
			return;
		}
		// On a missing APIManager the check is marked done so closing is not held up.
		if(cAPI != null)
		{
			// フラグをＯＦＦにしておく
			m_bSendCollectionCheckEnd = false;
			// 通信
			cAPI.EnemyCollectionCheck( CB_API_CollectionCheckData, nCheckList );
		}
		else
		{
			// 予期せぬ例外
			m_bSendCollectionCheckEnd = true;
		}
	}
	//-----------------------
	// サーバー通信結果
	private void CB_API_CollectionCheckData( APIResult cAPIResult )
	{
		// 登録チェックリストをリセットする
		GameParam.ResetEnemyCollectionRegistCheckList();
		//
		m_bSendCollectionCheckEnd = true;
	}
	//--------------------------------------------------
	// サーバー状態をチェックしデータを更新する
	// ---------------------------------------------------
	// チェック内容をサーバーに送信する
	public void Update_CheckReward()
	{
		// インスタンス準備
		if(m_bStepInit == false)
		{
			// Each entry into this state sends at most one reward request.
			m_bStepInit = true;
			// 終了報告
			m_bSendRewardEnd = false;
			// サーバーに送信する
			Start_API_CheckReward();
		}
		// 終了処理
		// 終了報告
		if(m_bSendRewardEndAll == true)
		{
			// Once no reward remains, the dialog is shown only if some reward in this run
			// succeeded.
			if(m_bSendRewardSuccess == true)
			{
				// 終わりのＳＴＡＴＥへ
				ChangeState(EOTHERS_STATE.eEXEC_SV_REWARD_DIALOG);
			}
			else
			{
				// なにもなければ終了へ
				ChangeState(EOTHERS_STATE.eEXEC);
			}
		}
		else if(m_bSendRewardEnd == true)
		{
			// may 同じ状態でもいいので、とりあえずこっち
			// 終わりのＳＴＡＴＥへ
			ChangeState(EOTHERS_STATE.eEXEC_SV_REWARD);
		}
	}
	//--------------------------------------------------
	// ---------------------------------------------------
	// チェック内容をサーバーに送信する
	// ---------------------------------------------------
	// サーバーに通信通知 APIの呼び出し
	private void Start_API_CheckReward()
	{
		// これを呼ぶときに考えることはなし
		// サーバーにコマンド送る
		APIManager cAPI = APIManager.GetInstance();

		//----
		bool bCheck = false;
		// One reward per 10 collected entries, rounded down, with reward IDs from 0.
		int nFullNum = 0;
		int nRewardID = 0;
		// 報酬の数を取得する
		nFullNum = GameParam.GetEnemyCollectionNum();
		// 完成数÷１０の切り捨てを行なう
		nFullNum = (nFullNum / 10);
		// 報酬数ゼロなら
		if(nFullNum <= 0)
		{
			// 処理を終わらせる
			m_bSendRewardEnd = true;
			m_bSendRewardEndAll = true;
			return;
		}
		// なにかが見つかっている場合
		// それなりに発見したアイテムに関する報酬があるかチェック
		for(int i=0;i<nFullNum;i++)
		{
			// E.g. 23 collected gives rewards 0 and 1; the first whose local claimed flag is false
			// is requested, and the scan stops there.
			nRewardID = i;
			// ローカルに報酬回収を行ったかどうかのセーブフラグチェック
			bCheck = GameParam.GetEnemyCollectionRewardFlag(nRewardID);
			// 報酬を取得してないフラグを持っている場合
			if(bCheck == false)
			{
				// 存在している場合は見つけ次第
				if(cAPI != null)
				{
					// 終了報告
					m_bSendRewardEnd = false;
					// 報酬取得処理
					cAPI.EnemyCollectionReward( CB_API_CheckReward, nRewardID );
					// 見つけ次第終了
					return;
				}
				else
				{
					// キャンセルでおわり
					m_bSendRewardEnd = true;
					m_bSendRewardEndAll = true;
					return;
				}
			}
		}
		// Every reward up to nFullNum is already claimed.
		m_bSendRewardEndAll = true;
	}
	//-----------------------
	// サーバー通信結果
	private void CB_API_CheckReward( APIResult cAPIResult )
	{
		// 成功
		if(cAPIResult.m_eClientResult == EAPI_CL_RESULT.eOK)
		{
			// Success only sets the flag; after m_bSendRewardEnd, Update_CheckReward re-enters
			// this state and scans again.
			m_bSendRewardSuccess = true;
		}
		else if(cAPIResult.m_eClientResult == EAPI_CL_RESULT.eREOPEN)
		{
			// Reopen and any other failure both go to the error dialog; once the state changes,
			// Update_CheckReward no longer runs, so the m_bSendRewardEnd set below is not acted
			// on.
			ChangeState(EOTHERS_STATE.eEXEC_ERROR);
		}
		else
		{
			ChangeState(EOTHERS_STATE.eEXEC_ERROR);
		}
		m_bSendRewardEnd = true;
	}
	//--------------------------------------------------
	// ---------------------------------------------------
	// 報酬のダイアログ処理
	// ---------------------------------------------------
	public void Update_CheckRewardDialog()
	{
		//----
		bool bCheck = false;
		bool bDialogWait = false;
		int nFullNum = 0;
		string strMessage = null;
		// 最初だけ
		if(m_bStepInit == false)
		{
			// ストッパーを起動してダイアログ処理を開始できる状態にする
			m_bStepInit = true;
			// 情報取得
			// 報酬の数を取得する
			nFullNum = GameParam.GetEnemyCollectionNum();
			// 完成数÷１０の切り捨てを行なう
			nFullNum = (nFullNum / 10);
			// The milestone reached, e.g. 23 collected gives 20, is put into the message's "<num>"
			// tag.
			nFullNum = nFullNum * 10;
			// メッセージ取得
			strMessage = GameText.EasyGetText(EGAMETEXT.ENEMY_BOOK_REWARD_MESSAGE);
			// "<num>"タグを書き換える
			strMessage = GameTextUtil.ConvTextTag(strMessage, "<num>", nFullNum.ToString());
			// ダイアログ初期化
			bCheck = UIManager.Easy_SystemDialogOpen_Button1
			(
				GameText.EasyGetText(EGAMETEXT.BOOK_REWARD_TITLE),
				strMessage,
				GameText.EasyGetText(EGAMETEXT.OK)
			);
			// 初期化に失敗した場合、止める
			if(bCheck == false)
			{
				// なにもなければ終了へ
				ChangeState(EOTHERS_STATE.eEXEC);
				// If the dialog cannot open, browsing starts without it.
				return;
			}
		}
		//-------------
		bCheck = UIManager.Easy_SystemDialog_CheckResult( ref bDialogWait );
		// フラグがある場合は処理を待つ
		if(bCheck == true)
		{
			// なにもなければ終了へ
			ChangeState(EOTHERS_STATE.eEXEC);
			// The result check returning true ends the dialog and returns to browsing.
			return;
		}
	}
	//--------------------------------------------------
	// ---------------------------------------------------
	// エラー処理
	// ---------------------------------------------------
	public void Update_ErrorDialog()
	{
		//----
		bool bCheck = false;
		// Shows an error dialog once; whether it opens or is closed, the screen moves on to
		// closing.
		bool bDialogWait = false;
		// 最初だけ
		if(m_bStepInit == false)
		{
			// ストッパーを起動してダイアログ処理を開始できる状態にする
			m_bStepInit = true;
			// ダイアログ初期化
			bCheck = UIManager.Easy_SystemDialogOpen_Button1
			(
				EGAMETEXT.DIALOG_TITLE_ERROR,
				EGAMETEXT.DIALOG_MESSAGE_ILLEGAL,
				EGAMETEXT.OK
			);
			// 初期化に失敗した場合、止める
			if(bCheck == false)
			{
				// なにもなければ終了へ
				ChangeState(EOTHERS_STATE.eEXEC_END_START);
				return;
			}
		}
		//-------------
		bCheck = UIManager.Easy_SystemDialog_CheckResult( ref bDialogWait );
		// フラグがある場合は処理を待つ
		if(bCheck == true)
		{
			// なにもなければ終了へ
			ChangeState(EOTHERS_STATE.eEXEC_END_START);
			return;
		}
	}
}
