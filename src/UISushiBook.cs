/*
 * Runs the sushi collection book screen: it builds a grid of icons from the collection database,
 * marks each as known, unknown or new from the saved flags, and opens a detail panel on click. A
 * per-frame state machine in Update drives the screen. Opening first claims any unclaimed rewards
 * for each full ten entries collected and shows a dialog. Leaving first sends the IDs viewed since
 * the last send, then plays the close animation and deactivates the object. ChangeState and
 * m_bStepInit give each server or dialog step a one-time init on its first frame.
 */
using UnityEngine;

public class UISushiBook : UIPartsBase{

	private const int	ICON_NUM_X	= 5;

	[SerializeField]
	private	float	ICON_START_X	= -240.0f;
	[SerializeField]
	private	float	ICON_START_Y	= 50.0f;
	private float	ICON_START_Z	= -20.0f;

	[SerializeField]
	private	float	ICON_DIST_X		= 120.0f;
	[SerializeField]
	private	float	ICON_DIST_Y		= -120.0f;

	/// <summary>
	/// Set in Awake from ICON_DIST_Y; with the default -120 the size is 480 and the range 240, and
	/// Update turns them into the icon visibility window.
	/// </summary>
	private float	VIEW_START_Y;
	private	float	VIEW_SIZE_Y;
	private	float	VIEW_RANGE_Y;

	public enum EOTHERS_STATE{
		eMIN	= 0,
		eSLEEP	= eMIN,			//!< 停止中
		eEXEC,					//!< 実行中
		eEXEC_DETAIL,			//!< 実行中
		eEXEC_SV_COLECTION_CHECK,//!<実行中
		eEXEC_SV_REWARD,		//!<実行中
		eEXEC_SV_REWARD_DIALOG,	//!<実行中
		eEXEC_ERROR,			//!<実行中
		eEXEC_END_START,		//!< 終了中
		eEXEC_END_WAIT,			//!< 終了中
		eMAX
	};
	private EOTHERS_STATE		m_eThisState;
	private int					m_nStateStep;
	/// <summary>
	/// False means the current state's init block has not run yet; each Update_* handler sets it
	/// when it runs that block, and ChangeState clears it.
	/// </summary>
	private bool				m_bStepInit;


	/// <summary>
	/// Clearing m_bStepInit makes the next state's handler run its init block once. Entering eEXEC
	/// turns scroll and icon input back on. Code that assigns m_eThisState directly skips both.
	/// </summary>
	private void	ChangeState( EOTHERS_STATE eState ){
		if( m_bStepInit == true ){
			m_nStateStep	= 0;
		}
		m_bStepInit	= false;

		m_eThisState	= eState;
		if( eState == EOTHERS_STATE.eEXEC ){
			SetIconCollderEnable( true );
		}
	}


	[SerializeField]
	private UIScrollView			m_cUIScrollView;
	[SerializeField]
	private UISushiBookIcon			m_cUIBookIcon;
	[SerializeField]
	private UISprite				m_cUISpriteIconSelect;

	[SerializeField]
	private UIButton				m_cScrollViewButton;
	[SerializeField]
	private BoxCollider				m_cScrollViewCollder;
	[SerializeField]
	private BoxCollider				m_cScrollBarBackCollder;
	[SerializeField]
	private BoxCollider				m_cScrollBarForeCollder;

	[SerializeField]
	private UISushiBookDetail		m_cUIBookDetail;

	private UISushiBookIcon[]	m_cIconArray;
	private int					m_nIconNum;

	private float				m_fViewPosY;
	private float				m_fViewActiveMinY;
	private float				m_fViewActiveMaxY;

	/// <summary>
	/// Set once the viewed-ID send has finished or was not needed; Update_CollectionCheckData then
	/// starts closing.
	/// </summary>
	private	bool				m_bSendCollectionCheckEnd;

	/// <summary>
	/// True when no unclaimed milestone remains or no request can be sent.
	/// </summary>
	private	bool				m_bSendRewardEndAll;
	/// <summary>
	/// True when the current reward request has returned or was not needed.
	/// </summary>
	private bool				m_bSendRewardEnd;
	/// <summary>
	/// Set by any successful claim during this opening; it decides whether the reward dialog is
	/// shown.
	/// </summary>
	private bool				m_bSendRewardSuccess;


	/// <summary>
	/// The template icon is hidden because it only serves as the copy source. Icons are built and
	/// given their status here, so they exist before the first open.
	/// </summary>
	protected override void Awake () {
		base.Awake();
		UISceneManager.AddUI( this , EUI_TYPE.eUIOTHERS_SUSHIBOOK );

		// 初期状態は開いていない
		m_eState		= UIPartsBase.STATE.Close;
		m_eThisState	= EOTHERS_STATE.eMIN;

		if( m_cUIBookIcon != null ){
			m_cUIBookIcon.gameObject.SetActive( false );
		}
		if( m_cUISpriteIconSelect != null ){
			m_cUISpriteIconSelect.gameObject.SetActive( true );
			m_cUISpriteIconSelect.enabled	= false;
		}

		if( m_cUIBookDetail != null ){
			m_cUIBookDetail.gameObject.SetActive( false );
		}

		VIEW_START_Y	= 190.0f;
		// With the default ICON_DIST_Y of -120: VIEW_SIZE_Y = 480, VIEW_RANGE_Y = 240.
		VIEW_SIZE_Y	= -ICON_DIST_Y * 4;
		VIEW_RANGE_Y	= -ICON_DIST_Y * 2;

		m_bSendCollectionCheckEnd	= false;

		m_bSendRewardEndAll			= false;
		m_bSendRewardEnd			= false;
		m_bSendRewardSuccess		= false;

		CreateIconList();
		UpdateStatus();
	}

	protected void Start () {
	}

	/// <summary>
	/// Fills m_cIconArray from index 1 to GetInfoNum()-1 and leaves index 0 empty. Icons are laid
	/// out in rows of ICON_NUM_X. With the defaults, i = 7 is nX 1 of row 1, so it sits at (-120,
	/// -70, -20).
	/// </summary>
	protected void CreateIconList(){

		Vector3		vScale	= new Vector3( 1.0f , 1.0f , 1.0f );
		Quaternion	qRot;	qRot	= new Quaternion();

		int			i;
		int			nX	= 0;
		int			nY	= 0;

		m_nIconNum	= CollectionSushiDB.GetInfoNum();

		// Allocated only once, sized by the database count at that moment.
		if( m_cIconArray == null ){
			m_cIconArray	= new UISushiBookIcon[ m_nIconNum ];
		}

		for( i = 1; i < m_nIconNum; i++ ){
			GameObject	obj		= Instantiate( m_cUIBookIcon.gameObject ) as GameObject;
			CollectionSushiInfo		info	= CollectionSushiDB.GetInfo( i );
			if( obj != null ){
				//名前
				if( info.m_CollectionID != i ){
					DBGLog.Error("[ERROR] UISushiBook.CreateIconList() : 図鑑ＩＤに異常 [INFO_ID] " + info.m_ID + " [ARRAY_ID] " + i );
				}
				// Instantiate names the copy with a trailing "(Clone)", which is 7 characters.
				// That suffix is replaced by the 5-digit index, so i = 12 ends in "00012".
				obj.name	= obj.name.Substring(0, obj.name.Length-7) + string.Format( "{0:D5}" , i );

				//座標設定
				Vector3		vPos;	vPos	= new Vector3( ICON_START_X + ICON_DIST_X * nX, ICON_START_Y + ICON_DIST_Y * nY , ICON_START_Z );

				// Parenting under the scroll view makes the icons move with scrolling.
				obj.transform.parent			= m_cUIScrollView.gameObject.transform;
				obj.transform.localRotation	= qRot;
				obj.transform.localScale		= vScale;
				obj.transform.localPosition	= vPos;

				obj.SetActive( true );

				m_cIconArray[i]	= obj.GetComponent( typeof( UISushiBookIcon ) ) as UISushiBookIcon;
			}

			nX ++;
			if( nX >= ICON_NUM_X ){
				nX = 0;
				nY ++;
			}
		}
	}

	/// <summary>
	/// The saved registered flag decides whether the real sprite or the unknown one is drawn and
	/// whether the icon takes clicks. "New" means registered but not yet viewed. Labels use 3
	/// digits, so i = 7 reads "No.007".
	/// </summary>
	protected void UpdateStatus(){

		CollectionSushiInfo	pInfo	= null;
		bool		bEnable		= false;
		int			i;

		for( i = 1; i < m_nIconNum; i++ ){
			pInfo	= CollectionSushiDB.GetInfo( i );
			bEnable	= false;

			if( m_cIconArray[i] != null ){
				string		strID	= "No." + string.Format( "{0:D3}" , i );

				bool		bRegist	= GameParam.GetSushiCollectionFlag( i );
				bool		bCheck	= GameParam.GetSushiCollectionCheckFlag( i );

				bool		bNew	= false;
				if( ( bRegist == true ) && ( bCheck == false ) ){
					bNew	= true;
				}

				if( pInfo != null ){
					m_cIconArray[i].SetIconTexture( null , pInfo.m_IconPath );
					m_cIconArray[i].SetLabelText( strID );

					m_cIconArray[i].SetDrawIcon( bRegist );
					m_cIconArray[i].SetDrawUnknown( !bRegist );
					m_cIconArray[i].SetDrawNew( bNew );

					m_cIconArray[i].SetIconColliderEnable( bRegist );

					bEnable	= true;
				}
			}

			if( bEnable == false ){
				m_cIconArray[i].SetLabelText( "No.???" );

				m_cIconArray[i].SetDrawIcon( false );
				m_cIconArray[i].SetDrawUnknown( true );
				m_cIconArray[i].SetDrawNew( false );

				m_cIconArray[i].SetIconColliderEnable( false );
			}
		}
	}

	/// <summary>
	/// The scroll view and both scroll bar colliders follow bTrue. An icon drawing the unknown
	/// sprite is always left unclickable, so unregistered entries stay closed even when input is
	/// enabled.
	/// </summary>
	public void SetIconCollderEnable( bool bTrue ){
		bool		bRegist	= false;

		if( m_cScrollViewButton != null ){
			m_cScrollViewButton.enabled	= bTrue;
		}
		if( m_cScrollBarBackCollder != null ){
			m_cScrollBarBackCollder.enabled	= bTrue;
		}
		if( m_cScrollBarForeCollder != null ){
			m_cScrollBarForeCollder.enabled	= bTrue;
		}
		if( m_cScrollViewCollder != null ){
			m_cScrollViewCollder.enabled	= bTrue;
		}

		for( int i = 1; i < m_nIconNum; i++ ){
			if( m_cIconArray[i] != null ){
				if( m_cIconArray[i].GetUnknownDraw() == true ){
					bRegist	= false;
				}else{
					bRegist	= bTrue;
				}
				m_cIconArray[i].SetIconColliderEnable( bRegist );
			}
		}
	}

	/// <summary>
	/// num is the database index. A missing entry shows "(UNKNOWN)" with empty fields and records
	/// ID 0. The recorded ID is what Start_API_CollectionCheckData later sends. All input stays off
	/// until Update sees the detail panel has finished.
	/// </summary>
	public override void OnClick_Icon( GameObject cObj , int num ){

		if( m_cUIBookDetail != null ){

			CollectionSushiInfo	info	= CollectionSushiDB.GetInfo( num );

			int		nID				= 0;
			string	strID;	strID	= string.Empty;
			string	strName			= "(UNKNOWN)";
			string	strMessage;		strMessage	= string.Empty;
			string	strIcon;		strIcon		= string.Empty;

			if( info != null ){
				nID		= info.m_CollectionID;
				strID	= "No." + string.Format( "{0:D3}" , num );
				strName	= info.m_NameText;
				strMessage	= info.m_InfoText;

				strIcon	= "SushiIcon/" + info.m_IconPath;
			}

			//図鑑チェック済みとして残すデータ
			GameParam.AddSushiCollectionRegistCheckList( nID );

			//図鑑チェック済みの処理
			UISushiBookIcon		cIcon	= cObj.GetComponent( typeof( UISushiBookIcon ) ) as UISushiBookIcon;
			if( cIcon != null ){
				cIcon.SetDrawNew( false );
			}

			m_eThisState	= EOTHERS_STATE.eEXEC_DETAIL;
			SetIconCollderEnable( false );
			UIMenuTop.EasySetButtonEnable( false );

			m_cUIBookDetail.gameObject.SetActive( true );
			m_cUIBookDetail.SetTexture( strIcon );
			m_cUIBookDetail.SetLabelID( strID );
			m_cUIBookDetail.SetLabelName( strName );
			m_cUIBookDetail.SetLabelMessage( strMessage );

			SoundManager.EasyPlaySE( SoundLabel.SE.SELECT01 , null , false , 0.0f );
			m_cUIBookDetail.Anime_Open();
		}
	}

	public void ReStartUI(){
		UpdateStatus();
	}
	public override void UIStart(){
		ServerLogUtil.EasyDevLog("UISushiBook.UIStart");
	}
	public override void UIClose(){
	}

	public void Update (){

		// The scroll offset from VIEW_START_Y is recomputed every frame in every state. For
		// example, a scroll view at local y 190 gives 0, and one at 430 gives 240.
		m_fViewPosY			= -( m_cUIScrollView.transform.localPosition.y - VIEW_START_Y );
		m_fViewActiveMaxY	= VIEW_RANGE_Y;
		m_fViewActiveMinY	= -VIEW_SIZE_Y - VIEW_RANGE_Y;

		if( m_eThisState == EOTHERS_STATE.eEXEC ){
			Update_Exec();
		}else if( m_eThisState == EOTHERS_STATE.eEXEC_DETAIL ){		//詳細画面中

			//詳細画面は操作できない
			if(( m_cUIBookDetail != null ) && ( m_cUIBookDetail.GetExec() == false )){
				m_eThisState	= EOTHERS_STATE.eEXEC;
				SetIconCollderEnable( true );
				UIMenuTop.EasySetButtonEnable( true );
			}
		}else if( m_eThisState == EOTHERS_STATE.eEXEC_SV_COLECTION_CHECK ){		//成功報酬確認中
			Update_CollectionCheckData();
		}else if( m_eThisState == EOTHERS_STATE.eEXEC_SV_REWARD ){		//成功報酬確認中
			Update_CheckReward();
		}else if( m_eThisState == EOTHERS_STATE.eEXEC_SV_REWARD_DIALOG ){		//成功報酬ダイアログ表示
			Update_CheckRewardDialog();
		}else if( m_eThisState == EOTHERS_STATE.eEXEC_ERROR ){		//エラーダイアログ表示
			Update_ErrorDialog();
		}else if( m_eThisState == EOTHERS_STATE.eEXEC_END_START ){		//終了中
			Anime_Close();
		}else if( m_eThisState == EOTHERS_STATE.eEXEC_END_WAIT ){		//終了中
			bool	bFinish	= UIUtility.EasyCheckEndAnime( animation , "UISushiBook_Close" );
			if( bFinish == true ){
				m_eThisState	= EOTHERS_STATE.eMIN;
				gameObject.SetActive( false );
			}
		}
	}

	/// <summary>
	/// An icon is active when its y minus the scroll offset lies in [-720, 240) with the defaults.
	/// At offset 0, an icon at y 50 is active and one at -790 is not. The first and last icons stay
	/// active regardless.
	/// </summary>
	public void Update_Exec(){
		int			i;

		for( i = 1; i < m_nIconNum; i++ ){
			if( m_cIconArray[i] != null ){
				float		fY;
				bool		bActive;
				fY	= m_cIconArray[i].transform.localPosition.y - m_fViewPosY;
				bActive	= false;
				if( i == 1 ){
					bActive	= true;
				}else if( i == ( m_nIconNum - 1 ) ){
					bActive	= true;
				}else if( ( m_fViewActiveMinY <= fY ) && ( fY < m_fViewActiveMaxY ) ){
					bActive	= true;
				}

				// SetActive is called only when the wanted state differs from the current one.
				if( m_cIconArray[i].gameObject.activeSelf != bActive ){
					m_cIconArray[i].gameObject.SetActive( bActive );
				}
			}
		}

		// A pending scene change from the menu makes the screen send the viewed IDs and close, as
		// the back button does.
		if( UIMenuTop.EasyGetSceneChangeWait() == true ){
			SetIconCollderEnable( false );
			ChangeState( EOTHERS_STATE.eEXEC_SV_COLECTION_CHECK );
		}
	}

	/// <summary>
	/// Acts only while browsing; clicks during the detail panel or the server steps are ignored.
	/// </summary>
	public override void OnClick_Back( GameObject obj ){
		if( m_eThisState == EOTHERS_STATE.eEXEC ){
			SoundManager.EasyPlaySE( SoundLabel.SE.CANCEL01 , null , false , 0.0f );
			ChangeState( EOTHERS_STATE.eEXEC_SV_COLECTION_CHECK );
			SetIconCollderEnable( false );
			UIMenuTop.EasySetButtonEnable( false );
		}
	}

	/// <summary>
	/// Sets the reward state directly without touching m_bStepInit. Its init block therefore runs
	/// only if that flag is false here, as it is by default on the first open.
	/// </summary>
	public void Anime_Open( ){
		UISceneManager.UITitleChange( EGAMETEXT.OTHERS_01 );

		ChangeState( UIPartsBase.STATE.Open );
		SoundManager.EasyPlaySE( SoundLabel.SE.WINDOW01 , null , false , 0.0f );

		ReStartUI();

		SetIconCollderEnable( false );
		UIMenuTop.EasySetSceneChangeWaitMode( true );

		m_bSendRewardEndAll	= false;
		m_bSendRewardSuccess	= false;

		// Opening always begins with the reward check; browsing starts only once
		// Update_CheckReward or its dialog moves to eEXEC.
		m_eThisState = EOTHERS_STATE.eEXEC_SV_REWARD;
	}
	/// <summary>
	/// Update calls this in eEXEC_END_START, but the state moves to eEXEC_END_WAIT at once, so it
	/// runs a single time. A detail panel that is still open is closed with it.
	/// </summary>
	public void Anime_Close( ){
		ChangeState( UIPartsBase.STATE.Close );

		if(( m_cUIBookDetail != null ) && ( m_cUIBookDetail.GetExec() == true )){
			m_cUIBookDetail.Anime_Close();
		}

		UIOthersTop.RequestReturnLevel( true );
		UIMenuTop.EasySetButtonEnable( true );
		UIMenuTop.EasySetSceneChangeWaitMode( false );

		m_eThisState = EOTHERS_STATE.eEXEC_END_WAIT;
	}

	public bool GetExec(){
		if( m_eThisState == EOTHERS_STATE.eMIN ){
			return false;
		}
		return true;
	}
	/// <summary>
	/// Unlike GetExec, this also reports false while the close animation plays.
	/// </summary>
	public bool GetSceneExec(){
		if( m_eThisState == EOTHERS_STATE.eMIN ){
			return false;
		}else if( m_eThisState == EOTHERS_STATE.eEXEC_END_WAIT ){
			return false;
		}
		return true;
	}

	/// <summary>
	/// Sends on the first frame, then waits for the callback (or an immediate finish) before
	/// starting to close.
	/// </summary>
	public void Update_CollectionCheckData(){
		if( m_bStepInit == false ){
			m_bStepInit	= true;

			m_bSendCollectionCheckEnd	= false;
			Start_API_CollectionCheckData();
		}

		if( m_bSendCollectionCheckEnd == true ){
			ChangeState( EOTHERS_STATE.eEXEC_END_START );
		}
	}

	/// <summary>
	/// A null or empty ID list, a zero list count or a missing APIManager finishes at once without
	/// a request.
	/// </summary>
	private void Start_API_CollectionCheckData(){
		APIManager		pAPIManager;	pAPIManager	= APIManager.GetInstance();

		int[]	nIDList	= GameParam.GetSushiCollectionRegistCheckList();

		if( nIDList == null ){
			m_bSendCollectionCheckEnd	= true;
			return;
		}else if( nIDList.Length <= 0 ){
			m_bSendCollectionCheckEnd	= true;
			return;
		}

		//登録されているリストなし
		if( GameParam.GetSushiCollectionRegistCheckListNum() <= 0 ){
			m_bSendCollectionCheckEnd	= true;
			return;
		}

		if( pAPIManager != null ){
			m_bSendCollectionCheckEnd	= false;
			pAPIManager.SushiCollectionCheck( CB_API_CollectionCheckData , nIDList );
		}else{
			m_bSendCollectionCheckEnd	= true;
		}
	}
	/// <summary>
	/// Clears the saved list whatever the result, so a failed send does not repeat.
	/// </summary>
	private void	CB_API_CollectionCheckData( APIResult cAPIResult ){
		GameParam.ResetSushiCollectionRegistCheckList();

		m_bSendCollectionCheckEnd	= true;
	}

	/// <summary>
	/// Claims milestones one request at a time. After each reply with more left, ChangeState into
	/// the same state clears m_bStepInit. That makes the next frame run Start_API_CheckReward again
	/// and recheck the flags, until m_bSendRewardEndAll is set.
	/// </summary>
	public void Update_CheckReward (){
		if( m_bStepInit == false ){
			m_bStepInit	= true;

			m_bSendRewardEnd	= false;
			Start_API_CheckReward();
		}

		if( m_bSendRewardEndAll == true ){
			if(m_bSendRewardSuccess == true ){
				ChangeState( EOTHERS_STATE.eEXEC_SV_REWARD_DIALOG );
			}else{
				ChangeState( EOTHERS_STATE.eEXEC );
			}
		}else if( m_bSendRewardEnd == true ){
			ChangeState( EOTHERS_STATE.eEXEC_SV_REWARD );
		}
	}

	/// <summary>
	/// Each ten entries collected is one milestone ID from 0. With 37 entries: 37 / 10 = 3, so IDs
	/// 0, 1 and 2 are checked. Fewer than 10 entries means nothing to claim.
	/// </summary>
	private void Start_API_CheckReward(){
		APIManager		pAPIManager;			pAPIManager	= APIManager.GetInstance();

		bool		bRewardFlag	= false;
		int			nLoopNum	= 0;
		int			nLoopId		= 0;

		nLoopNum	= GameParam.GetSushiCollectionNum();
		nLoopNum	/= 10;

		//報酬対象なし
		if( nLoopNum <= 0 ){
			m_bSendRewardEnd		= true;
			m_bSendRewardEndAll	= true;
			return;
		}


		// The first unclaimed milestone is sent and the method returns; the remaining ones wait
		// for later passes.
		for( nLoopId = 0 ; nLoopId < nLoopNum ; nLoopId++ ){
			int		nCheckID	= nLoopId;

			//報酬チェック対象確認
			bRewardFlag	= GameParam.GetSushiCollectionRewardFlag( nCheckID );

			//報酬対象あり、送信開始
			if( bRewardFlag == false ){

				if( pAPIManager != null ){
					m_bSendRewardEnd	= false;
					pAPIManager.SushiCollectionReward( CB_API_CheckReward , nCheckID );
					return;
				}else{
					m_bSendRewardEnd	= true;
					m_bSendRewardEndAll	= true;
					return;
				}
			}
		}

		//チェックが完了している
		m_bSendRewardEndAll	= true;
	}

	/// <summary>
	/// Any result other than eOK goes to the error dialog. That state change stops
	/// Update_CheckReward from running, even though m_bSendRewardEnd is still set.
	/// </summary>
	private void	CB_API_CheckReward( APIResult cAPIResult ){
		if( cAPIResult.m_eClientResult == EAPI_CL_RESULT.eOK ){
			m_bSendRewardSuccess	= true;
		}else if( cAPIResult.m_eClientResult == EAPI_CL_RESULT.eREOPEN ){
			ChangeState( EOTHERS_STATE.eEXEC_ERROR );
		}else{
			ChangeState( EOTHERS_STATE.eEXEC_ERROR );
		}

		m_bSendRewardEnd	= true;
	}
	/// <summary>
	/// The dialog names the highest full milestone: 37 entries → 37 / 10 * 10 = 30 in the
	/// "&lt;num&gt;" tag. If the dialog cannot open, browsing starts at once.
	/// </summary>
	public void Update_CheckRewardDialog(){
		bool	bTrue	= false;

		bool	bResult	= false;
		int		nPrizeNum;

		string	strPrize;


		if( m_bStepInit == false ){
			m_bStepInit	= true;

			nPrizeNum	= GameParam.GetSushiCollectionNum();
			nPrizeNum	/= 10;
			nPrizeNum	*= 10;


			strPrize	= GameText.EasyGetText( EGAMETEXT.SUSHI_BOOK_REWARD_MESSAGE );
			strPrize	= GameTextUtil.ConvTextTag( strPrize , "<num>" , nPrizeNum.ToString() );

			bResult	= UIManager.Easy_SystemDialogOpen_Button1( GameText.EasyGetText( EGAMETEXT.BOOK_REWARD_TITLE ) , strPrize , GameText.EasyGetText( EGAMETEXT.OK ) );
			if( bResult == false ){
				ChangeState( EOTHERS_STATE.eEXEC );
				return;
			}
		}


		bResult	= UIManager.Easy_SystemDialog_CheckResult( ref bTrue );
		if( bResult == true ){
			ChangeState( EOTHERS_STATE.eEXEC );
			return;
		}
	}

	/// <summary>
	/// Once the dialog is dismissed, or if it cannot open, the screen closes.
	/// </summary>
	public void Update_ErrorDialog(){
		bool	bTrue	= false;

		bool	bResult	= false;


		if( m_bStepInit == false ){
			m_bStepInit	= true;

			bResult	= UIManager.Easy_SystemDialogOpen_Button1( EGAMETEXT.DIALOG_TITLE_ERROR , EGAMETEXT.DIALOG_MESSAGE_ILLEGAL , EGAMETEXT.OK );
			if( bResult == false ){
				ChangeState( EOTHERS_STATE.eEXEC_END_START );
				return;
			}
		}

		bResult	= UIManager.Easy_SystemDialog_CheckResult( ref bTrue );
		if( bResult == true ){
			ChangeState( EOTHERS_STATE.eEXEC_END_START );
			return;
		}
	}
}
