/*
 * Runs the startup account sequence as a chain of state functions on one FSM: read the saved
 * account file, log in, check maintenance, load the game data sets one by one, settle and save the
 * app user ID, refresh server-side user info, set up the store, send the login KPI, receive
 * presents, then stop in State_Finish. Request states make their API call on SIG_ENTER and pass
 * CB_Common or CB_ServiceStatus, which turn the reply into a signal for the current state. Callers
 * run Initialize, call Update repeatedly until IsEnd, then read GetResult; any failure records its
 * result and jumps straight to State_Finish.
 */
using UnityEngine;

/// <summary>
/// 起動時アカウント初期化シーケンスクラス
/// </summary>
public class AccountInitSeq
{
	//
	// 定数定義
	//
	private const int SIGNAL_API_SUCCESS	= 1;
	private const int SIGNAL_API_FAIL		= 2;
	private const int SIGNAL_API_MAINTENANCE= 3;

	/// <summary>
	/// 処理結果
	/// </summary>
	public enum ERESULT {
		eUNDEFINE,
		eOK,						// 正常
		eCREATE_USER,				// ユーザー見つからなくて作成が必要
		eMAINTENANCE,				// メンテナンス中
		eERROR,						// 処理エラー
	}


	//
	// インスタンス変数
	//
	private FSM m_Fsm = new FSM();
	/// <summary>
	/// Written by the failure branches before they jump to State_Finish, and reset to eOK by
	/// Initialize, so a rerun does not inherit a previous run's error.
	/// </summary>
	private ERESULT m_eResult = ERESULT.eOK;


	/// <summary>
	/// コンストラクタ
	/// </summary>
	public AccountInitSeq()
	{
		// 開始状態
		m_Fsm.ChangeState(State_None);

		return;
	}

	/// <summary>
	/// 動作更新処理
	/// </summary>
	public void Update()
	{
		// Sends SIGNAL_UPDATE to the current state. Only State_LoadAccount acts on it, so the
		// sequence waits in that state until Update is called again after Initialize.
		m_Fsm.Dispatch(FSM.SIGNAL_UPDATE);

		return;
	}

	/// <summary>
	/// 初期化する
	/// </summary>
	public void Initialize()
	{
		// Starting is allowed only from the idle State_None or after a run has reached
		// State_Finish. A call made while a run is in progress is logged and ignored, and that run
		// carries on untouched.
		if( m_Fsm.CurrentState != State_None && m_Fsm.CurrentState != State_Finish ){
			// 命令不正
			DBGLog.Error("## AccountInitSeq.StartInit Fail.");
			return;
		}

		// Clears the previous run's result before the chain begins again.
		m_eResult = ERESULT.eOK;
		m_Fsm.ChangeState(State_Start_Auth);

		return;
	}

	/// <summary>
	/// 初期化シーケンス終了か
	/// </summary>
	/// <returns>true で完了</returns>
	public bool IsEnd()
	{
		// True both after a complete run and after any early exit, so GetResult is needed to tell
		// the two apart.
		return m_Fsm.CurrentState == State_Finish;
	}

	/// <summary>
	/// 初期化シーケンス終了後に呼ぶ
	/// 処理結果の取得
	/// </summary>
	/// <returns>処理結果</returns>
	public ERESULT GetResult()
	{
		// Before the end, including in the initial State_None, this reports eERROR rather than the
		// in-progress m_eResult, so a premature call never looks like success.
		if( IsEnd() ){
			return m_eResult;
		}
		return ERESULT.eERROR;
	}

	
	/// <summary>
	/// 開始直後の状態
	/// </summary>
	/// <param name="sig">呼び出し元からのシグナル</param>
	void State_None(int sig)
	{
		// ここは何もしない
		return;
	}

	/// <summary>
	/// 終了時の状態
	/// </summary>
	/// <param name="sig">呼び出し元からのシグナル</param>
	void State_Finish(int sig)
	{
		return;
	}

	
	//-------------------------------------------------------------------------
	//
	// 認証系の初期化ここから
	//
	//-------------------------------------------------------------------------
	/// <summary>
	/// 認証系の初期化開始
	/// </summary>
	/// <param name="sig">呼び出し元からのシグナル</param>
	void State_Start_Auth(int sig)
	{
		switch( sig )
		{
		case FSM.SIG_ENTER:
			{
				DBGLog.Print("## AccountInitSeq.State_Start_Auth");
				// The Start and Finish marker states only log and pass control on, splitting the
				// chain into phases: auth, data load, server update, system init and game init.
				m_Fsm.ChangeState(State_LoadAccount);
			}
			break;
		}

		return;
	}


	/// <summary>
	/// アカウントデータの読み込み
	/// </summary>
	/// <param name="sig">呼び出し元からのシグナル</param>
	void State_LoadAccount(int sig)
	{
		switch( sig )
		{
		// Acts on SIGNAL_UPDATE rather than SIG_ENTER, so the file is read on the first Update
		// after this state is entered.
		case FSM.SIGNAL_UPDATE:
			{
				DBGLog.Print("## AccountInitSeq.State_LoadAccount");

				// A null result covers an empty file name, a missing file, a failed load and JSON
				// that deserializes to null alike, and every one of these is treated as an account
				// that still has to be created.
				AccountInfo accInfo = AccountUtil.LoadAccount();
				if( accInfo != null ){
					GameParam.SetKiiLoginName(accInfo.kiiLoginName);
					GameParam.SetKiiPassword(accInfo.kiiPassword);
					// A stored ID of zero or less counts as not yet assigned, so GameParam keeps
					// whatever user ID it already holds.
					if (0 < accInfo.appUserID) {
						GameParam.SetUserID(accInfo.appUserID);
					}
					GameParam.SetUserName(accInfo.userName);
					// ログインへ
					m_Fsm.ChangeState(State_Login);
				}else{
					// ユーザーが見つからないので新規へ
					m_eResult = ERESULT.eCREATE_USER;
					// eCREATE_USER ends the sequence before any server call is made.
					m_Fsm.ChangeState(State_Finish);
				}
			}
			break;
		}

		return;
	}


	/// <summary>
	/// ログイン（認証）
	/// </summary>
	/// <param name="sig">呼び出し元からのシグナル</param>
	void State_Login(int sig)
	{
		switch( sig )
		{
		case FSM.SIG_ENTER:
			{
				DBGLog.Print("## AccountInitSeq.State_Login");
				// Login uses the credentials just copied from the file into GameParam; the reply
				// comes back through CB_Common as SIGNAL_API_SUCCESS or SIGNAL_API_FAIL.
				APIManager.GetInstance().Login(this.CB_Common, GameParam.GetKiiLoginName(), GameParam.GetKiiPassword());
			}
			break;
		case SIGNAL_API_FAIL:
			{
				m_eResult = ERESULT.eERROR;				// 失敗したら終了更新へ
				m_Fsm.ChangeState(State_Finish);
			}
			break;
		case SIGNAL_API_SUCCESS:
			{
				m_Fsm.ChangeState(State_ServiceStatus);	// メンテナンス状態取得へ
			}
			break;
		}

		return;
	}

	/// <summary>
	/// メンテナンス情報
	/// </summary>
	/// <param name="sig">呼び出し元からのシグナル</param>
	void State_ServiceStatus(int sig)
	{
		switch (sig)
		{
		case FSM.SIG_ENTER:
			{
				DBGLog.Print("## AccountInitSeq.State_ServiceStatus");
				// Uses CB_ServiceStatus instead of CB_Common because this reply has a third
				// outcome, maintenance, which arrives as SIGNAL_API_MAINTENANCE.
				APIManager.GetInstance().ServiceStatus(this.CB_ServiceStatus, true);
			}
			break;
		case SIGNAL_API_FAIL:
			{
				// 失敗したら終了更新へ
				m_eResult = ERESULT.eERROR;
				m_Fsm.ChangeState(State_Finish);
			}
			break;
		case SIGNAL_API_MAINTENANCE:
			{
				// メンテナンス中のため終了更新へ
				m_eResult = ERESULT.eMAINTENANCE;
				m_Fsm.ChangeState(State_Finish);
			}
			break;
		case SIGNAL_API_SUCCESS:
			{
				m_Fsm.ChangeState(State_Finish_Auth);		// 認証系終了へ
			}
			break;
		}

		return;
	}

	/// <summary>
	/// 認証系の初期化終了
	/// </summary>
	/// <param name="sig">呼び出し元からのシグナル</param>
	void State_Finish_Auth(int sig)
	{
		switch( sig )
		{
		case FSM.SIG_ENTER:
			{
				DBGLog.Print("## AccountInitSeq.State_Finish_Auth");
				m_Fsm.ChangeState(State_Start_KiiDataLoad);
			}
			break;
		}

		return;
	}


	//-------------------------------------------------------------------------
	//
	// データ初期化系ここから
	//
	//-------------------------------------------------------------------------
	/// <summary>
	/// データ読込系の初期化開始
	/// </summary>
	/// <param name="sig">呼び出し元からのシグナル</param>
	void State_Start_KiiDataLoad(int sig)
	{
		switch( sig )
		{
		case FSM.SIG_ENTER:
			{
				DBGLog.Print("## AccountInitSeq.State_Start_KiiDataLoad");
				m_Fsm.ChangeState(State_LoadSkillItemData);
			}
			break;
		}

		return;
	}

	/// <summary>
	/// スキルアイテム情報ロード
	/// </summary>
	/// <param name="sig">呼び出し元からのシグナル</param>
	void State_LoadSkillItemData(int sig)
	{
		// This is the pattern every data-load state shares: make the request on SIG_ENTER, then
		// let InnerState_LoadCommonResponse route the later reply. The chain loads skill items,
		// weapons, characters, stall status, stall custom, stall weapons, quest progress,
		// collection, present box and user basic data, with one request outstanding at a time.
		if( sig == FSM.SIG_ENTER ){
			DBGLog.Print("## AccountInitSeq.State_LoadSkillItemData");
			APIManager.GetInstance().LoadSkillItemData(this.CB_Common);
		}
		InnerState_LoadCommonResponse(sig, State_LoadWeaponData);
	}

	/// <summary>
	/// 武器情報ロード
	/// </summary>
	/// <param name="sig">呼び出し元からのシグナル</param>
	void State_LoadWeaponData(int sig)
	{
		if( sig == FSM.SIG_ENTER ){
			DBGLog.Print("## AccountInitSeq.State_LoadWeaponData");
			APIManager.GetInstance().LoadWeaponData(this.CB_Common);
		}
		InnerState_LoadCommonResponse(sig, State_LoadCharacterData);
	}

	/// <summary>
	/// キャラクター情報ロード
	/// </summary>
	/// <param name="sig">呼び出し元からのシグナル</param>
	void State_LoadCharacterData(int sig)
	{
		if( sig == FSM.SIG_ENTER ){
			DBGLog.Print("## AccountInitSeq.State_LoadCharacterData");
			APIManager.GetInstance().LoadCharacterData(this.CB_Common);
		}
		InnerState_LoadCommonResponse(sig, State_LoadStallStatusData);
	}

	/// <summary>
	/// 屋台状態ロード
	/// </summary>
	/// <param name="sig">呼び出し元からのシグナル</param>
	void State_LoadStallStatusData(int sig)
	{
		if( sig == FSM.SIG_ENTER ){
			DBGLog.Print("## AccountInitSeq.State_LoadStallStatusData");
			APIManager.GetInstance().LoadStallStatusData(this.CB_Common);
		}
		InnerState_LoadCommonResponse(sig, State_LoadStallCustomData);
	}

	/// <summary>
	/// 屋台カスタムロード
	/// </summary>
	/// <param name="sig">呼び出し元からのシグナル</param>
	void State_LoadStallCustomData(int sig)
	{
		if( sig == FSM.SIG_ENTER ){
			DBGLog.Print("## AccountInitSeq.State_LoadStallCustomData");
			APIManager.GetInstance().LoadStallCustomData(this.CB_Common);
		}
		InnerState_LoadCommonResponse(sig, State_LoadStallWeaponData);
	}

	/// <summary>
	/// 屋台の武器をロード
	/// </summary>
	/// <param name="sig">呼び出し元からのシグナル</param>
	void State_LoadStallWeaponData(int sig)
	{
		if( sig == FSM.SIG_ENTER ){
			DBGLog.Print("## AccountInitSeq.State_LoadStallWeaponData");
			APIManager.GetInstance().LoadStallWeaponData(this.CB_Common);
		}
		InnerState_LoadCommonResponse(sig, State_LoadQuestProgressData);
	}

	/// <summary>
	/// クエスト進行状態ロード
	/// </summary>
	/// <param name="sig">呼び出し元からのシグナル</param>
	void State_LoadQuestProgressData(int sig)
	{
		if( sig == FSM.SIG_ENTER ){
			DBGLog.Print("## AccountInitSeq.State_LoadQuestProgressData");
			APIManager.GetInstance().LoadQuestProgressData(this.CB_Common);
		}
		InnerState_LoadCommonResponse(sig, State_LoadCollectionData);
	}

	/// <summary>
	/// コレクション情報ロード
	/// </summary>
	/// <param name="sig">呼び出し元からのシグナル</param>
	void State_LoadCollectionData(int sig)
	{
		if( sig == FSM.SIG_ENTER ){
			DBGLog.Print("## AccountInitSeq.State_LoadCollectionData");
			APIManager.GetInstance().LoadCollectionData(this.CB_Common);
		}
		InnerState_LoadCommonResponse(sig, State_LoadPresentBoxData);
	}

	/// <summary>
	/// プレゼントBox情報ロード
	/// </summary>
	/// <param name="sig">呼び出し元からのシグナル</param>
	void State_LoadPresentBoxData(int sig)
	{
		if( sig == FSM.SIG_ENTER ){
			DBGLog.Print("## AccountInitSeq.State_LoadPresentBoxData");
			APIManager.GetInstance().LoadPresentBoxData(this.CB_Common, false);
		}
		InnerState_LoadCommonResponse(sig, State_LoadUserBasicData);
	}

	/// <summary>
	/// ユーザー基本情報ロード
	/// </summary>
	/// <param name="sig">呼び出し元からのシグナル</param>
	void State_LoadUserBasicData(int sig)
	{
		if( sig == FSM.SIG_ENTER ){
			DBGLog.Print("## AccountInitSeq.State_LoadUserBasicData");
			APIManager.GetInstance().LoadUserBasicData(this.CB_Common);
		}
		InnerState_LoadCommonResponse(sig, State_Finish_KiiDataLoad);
	}

	/// <summary>
	/// 汎用の成功失敗
	/// </summary>
	/// <param name="sig">呼び出し元からのシグナル</param>
	/// <param name="nextState">成功した時の遷移先</param>
	void InnerState_LoadCommonResponse(int sig, FSM.StateFunction nextState)
	{
		switch( sig )
		{
		case SIGNAL_API_FAIL:
			{
				m_eResult = ERESULT.eERROR;				// 失敗したら終了更新へ
				m_Fsm.ChangeState(State_Finish);
			}
			break;
		case SIGNAL_API_SUCCESS:
			{
				m_Fsm.ChangeState(nextState);	// 成功したら次へ
			}
			break;
		}

		return;
	}

	/// <summary>
	/// データ読込系の初期化終了
	/// </summary>
	/// <param name="sig">呼び出し元からのシグナル</param>
	void State_Finish_KiiDataLoad(int sig)
	{
		switch( sig )
		{
		case FSM.SIG_ENTER:
			{
				DBGLog.Print("## AccountInitSeq.State_Finish_KiiDataLoad");
				m_Fsm.ChangeState(State_Start_ServerUpdateSystem);
			}
			break;

		}

		return;
	}

	//-------------------------------------------------------------------------
	//
	// サーバー更新系ここから
	//
	//-------------------------------------------------------------------------
	/// <summary>
	/// サーバー更新系の初期化開始
	/// </summary>
	/// <param name="sig">呼び出し元からのシグナル</param>
	void State_Start_ServerUpdateSystem(int sig)
	{
		switch( sig )
		{
		case FSM.SIG_ENTER:
			{
				DBGLog.Print("## AccountInitSeq.State_Start_ServerUpdateSystem");
				m_Fsm.ChangeState(State_GetAppUserID);
			}
			break;
		}

		return;
	}

	/// <summary>
	/// アプリユーザーID取得
	/// </summary>
	/// <param name="sig">呼び出し元からのシグナル</param>
	void State_GetAppUserID(int sig)
	{
		switch( sig )
		{
		case FSM.SIG_ENTER:
			{
				DBGLog.Print("## AccountInitSeq.State_GetAppUserID");
				// Success always leads on to State_CreateAppUser, which then decides whether a
				// creation request is needed.
				APIManager.GetInstance().GetAppUserID(this.CB_Common);
			}
			break;
		case SIGNAL_API_FAIL:
			{
				m_eResult = ERESULT.eERROR;				// 失敗したら終了更新へ
				m_Fsm.ChangeState(State_Finish);
			}
			break;
		case SIGNAL_API_SUCCESS:
			{
				m_Fsm.ChangeState(State_CreateAppUser);	// アプリユーザー作成へ
			}
			break;
		}

		return;
	}

	/// <summary>
	/// アプリユーザー作成
	/// </summary>
	/// <param name="sig">呼び出し元からのシグナル</param>
	void State_CreateAppUser(int sig)
	{
		switch( sig )
		{
		case FSM.SIG_ENTER:
			{
				DBGLog.Print("## AccountInitSeq.State_CreateAppUser");

				// CSD上に作成したユーザーではない場合、そのまま次のAPIへ
				if( GameParam.GetUserID().ToString() == KiiCorp.Cloud.Storage.KiiUser.CurrentUser.Displayname ){
					m_Fsm.ChangeState(State_SaveAppUserID);
					// Return rather than break, so CreateAppUser is not called after the state has
					// already changed.
					return;
				}

				APIManager.GetInstance().CreateAppUser(this.CB_Common);
			}
			break;
		case SIGNAL_API_FAIL:
			{
				m_eResult = ERESULT.eERROR;				// 失敗したら終了更新へ
				m_Fsm.ChangeState(State_Finish);
			}
			break;
		case SIGNAL_API_SUCCESS:
			{
				m_Fsm.ChangeState(State_SaveAppUserID);	// ユーザーID保存へ
			}
			break;
		}

		return;
	}

	/// <summary>
	/// アプリユーザーID保存
	/// </summary>
	/// <param name="sig">呼び出し元からのシグナル</param>
	void State_SaveAppUserID(int sig)
	{
		switch( sig )
		{
		case FSM.SIG_ENTER:
			{
				DBGLog.Print("## AccountInitSeq.State_SaveAppUserID");

				// カレントに反映済みのためファイルに保存する

				AccountInfo accInfo = AccountUtil.LoadAccount();
				// The file loaded at State_LoadAccount, or the chain would not be here, so null
				// now means it went missing or became unreadable since then.
				if( accInfo == null ){
					m_eResult = ERESULT.eERROR;				// 失敗したら終了更新へ
					m_Fsm.ChangeState(State_Finish);
					// break leaves the switch, which skips the normal transition below.
					break;
				}

				// ゲームIDが違う場合だけセーブ
				if( accInfo.appUserID != GameParam.GetUserID() ){
					accInfo.appUserID = GameParam.GetUserID();
					// A failed write ends the whole sequence with eERROR, even though the server
					// steps before it succeeded.
					if( AccountUtil.SaveAccount(accInfo) == false ){
						m_eResult = ERESULT.eERROR;				// 失敗したら終了更新へ
						m_Fsm.ChangeState(State_Finish);
						break;
					}
				}

				m_Fsm.ChangeState(State_Finish_ServerUpdateSystem);
			}
			break;
		}

		return;
	}

	/// <summary>
	/// サーバー更新系の初期化終了
	/// </summary>
	/// <param name="sig">呼び出し元からのシグナル</param>
	void State_Finish_ServerUpdateSystem(int sig)
	{
		switch( sig )
		{
		case FSM.SIG_ENTER:
			{
				DBGLog.Print("## AccountInitSeq.State_Finish_ServerUpdateSystem");
				m_Fsm.ChangeState(State_Start_ServerUpdateApp);
			}
			break;

		}

		return;
	}

	//-------------------------------------------------------------------------
	//
	// サーバー更新系ここから
	//
	//-------------------------------------------------------------------------
	/// <summary>
	/// アプリ叩き：ライフタイム用の情報の更新
	/// </summary>
	/// <param name="sig">呼び出し元からのシグナル</param>
	void State_Start_ServerUpdateApp(int sig)
	{
		switch( sig )
		{
		case FSM.SIG_ENTER:
			{
				DBGLog.Print("## AccountInitSeq.State_Start_ServerUpdateApp");
				m_Fsm.ChangeState(State_UpdateUserPublic);
			}
			break;
		}

		return;
	}

	/// <summary>
	/// ユーザー公開情報更新
	/// </summary>
	/// <param name="sig">呼び出し元からのシグナル</param>
	void State_UpdateUserPublic(int sig)
	{
		switch( sig )
		{
		case FSM.SIG_ENTER:
			{
				DBGLog.Print("## AccountInitSeq.State_UpdateUserPublic");
				// Public user info is updated before the app user is fetched. Each step in this
				// phase waits for its own CB_Common reply before the next request is made.
				APIManager.GetInstance().UpdateUserPublic(this.CB_Common);
			}
			break;
		case SIGNAL_API_FAIL:
			{
				m_eResult = ERESULT.eERROR;				// 失敗したら終了更新へ
				m_Fsm.ChangeState(State_Finish);
			}
			break;
		case SIGNAL_API_SUCCESS:
			{
				m_Fsm.ChangeState(State_GetAppUser);	// 成功したらアプリユーザー情報取得へ
			}
			break;
		}

		return;
	}

	/// <summary>
	/// アプリユーザー情報取得
	/// </summary>
	/// <param name="sig">呼び出し元からのシグナル</param>
	void State_GetAppUser(int sig)
	{
		switch( sig )
		{
		case FSM.SIG_ENTER:
			{
				DBGLog.Print("## AccountInitSeq.State_GetAppUser");
				APIManager.GetInstance().GetAppUser(this.CB_Common);
			}
			break;
		case SIGNAL_API_FAIL:
			{
				m_eResult = ERESULT.eERROR;				// 失敗したら終了更新へ
				m_Fsm.ChangeState(State_Finish);
			}
			break;
		case SIGNAL_API_SUCCESS:
			{
				m_Fsm.ChangeState(State_FlushOperation);	// 成功したらオペレーション問い合わせへ
			}
			break;
		}

		return;
	}

	/// <summary>
	/// オペレーションチェック
	/// </summary>
	/// <param name="sig">呼び出し元からのシグナル</param>
	void State_FlushOperation(int sig)
	{
		switch( sig )
		{
		case FSM.SIG_ENTER:
			{
				DBGLog.Print("## AccountInitSeq.State_FlushOperation");
				// Any failure reported through CB_Common, whether in this request or a later one
				// in the phase, ends the sequence with eERROR; there is no retry in this class.
				APIManager.GetInstance().FlushOperation(this.CB_Common);
			}
			break;
		case SIGNAL_API_FAIL:
			{
				m_eResult = ERESULT.eERROR;				// 失敗したら終了更新へ
				m_Fsm.ChangeState(State_Finish);
			}
			break;
		case SIGNAL_API_SUCCESS:
			{
				m_Fsm.ChangeState(State_InitPlatform);	// 成功したらプラットフォーム情報取得へ
			}
			break;
		}

		return;
	}

	/// <summary>
	/// プラットフォームユーザー情報取得
	/// </summary>
	/// <param name="sig">呼び出し元からのシグナル</param>
	void State_InitPlatform(int sig)
	{
		switch( sig )
		{
		case FSM.SIG_ENTER:
			{
				DBGLog.Print("## AccountInitSeq.State_InitPlatform");
				APIManager.GetInstance().InitPlatform(this.CB_Common);
			}
			break;
		case SIGNAL_API_FAIL:
			{
				m_eResult = ERESULT.eERROR;				// 失敗したら終了更新へ
				m_Fsm.ChangeState(State_Finish);
			}
			break;
		case SIGNAL_API_SUCCESS:
			{
				m_Fsm.ChangeState(State_Finish_ServerUpdateApp); // 成功したらサーバー更新系の初期化終了へ
			}
			break;
		}

		return;
	}

	/// <summary>
	/// アプリ叩き：ライフタイム用の情報の更新
	/// </summary>
	/// <param name="sig">呼び出し元からのシグナル</param>
	void State_Finish_ServerUpdateApp(int sig)
	{
		switch( sig )
		{
		case FSM.SIG_ENTER:
			{
				DBGLog.Print("## AccountInitSeq.State_Finish_ServerUpdateApp");
				m_Fsm.ChangeState(State_Start_SystemInit);
			}
			break;
		}

		return;
	}


	//-------------------------------------------------------------------------
	//
	// システム初期化更新系ここから
	//
	//-------------------------------------------------------------------------
	/// <summary>
	/// システム初期化：システム系の初期化後から
	/// </summary>
	/// <param name="sig">呼び出し元からのシグナル</param>
	void State_Start_SystemInit(int sig)
	{
		switch( sig )
		{
		case FSM.SIG_ENTER:
			{
				DBGLog.Print("## AccountInitSeq.State_Start_SystemInit");
				m_Fsm.ChangeState(State_InitStore);		// ストアの初期化へ
			}
			break;
		}

		return;
	}

	/// <summary>
	/// ストアの初期化
	/// </summary>
	/// <param name="sig">呼び出し元からのシグナル</param>
	void State_InitStore(int sig)
	{
		switch( sig )
		{
		case FSM.SIG_ENTER:
			{
				DBGLog.Print("## AccountInitSeq.State_InitStore");

				// The store phase runs PurchaseInit, PurchaseGetProduct and
				// PurchasePaidPointRecovery in that order, each waiting for its CB_Common reply,
				// and a failure in any of them ends the whole sequence.
				APIManager.GetInstance().PurchaseInit(this.CB_Common);
			}
			break;
		case SIGNAL_API_FAIL:
			{
				m_eResult = ERESULT.eERROR;				// 失敗したら終了更新へ
				m_Fsm.ChangeState(State_Finish);
			}
			break;
		case SIGNAL_API_SUCCESS:
			{
				m_Fsm.ChangeState(State_GetStoreProduct);		// 成功したら次へ
			}
			break;
		}

		return;
	}


	/// <summary>
	/// アイテムの取得
	/// </summary>
	/// <param name="sig">呼び出し元からのシグナル</param>
	void State_GetStoreProduct(int sig)
	{
		switch( sig )
		{
		case FSM.SIG_ENTER:
			{
				DBGLog.Print("## AccountInitSeq.State_GetStoreProduct");

				APIManager.GetInstance().PurchaseGetProduct(this.CB_Common);
			}
			break;
		case SIGNAL_API_FAIL:
			{
				m_eResult = ERESULT.eERROR;				// 失敗したら終了更新へ
				m_Fsm.ChangeState(State_Finish);
			}
			break;
		case SIGNAL_API_SUCCESS:
			{
				m_Fsm.ChangeState(State_PaidPointRecovery);		// 成功したら次へ
			}
			break;
		}

		return;
	}


	/// <summary>
	/// 有料ポイント復旧チェック
	/// </summary>
	/// <param name="sig">呼び出し元からのシグナル</param>
	void State_PaidPointRecovery(int sig)
	{
		switch( sig )
		{
		case FSM.SIG_ENTER:
			{
				DBGLog.Print("## AccountInitSeq.State_PaidPointRecovery");

				APIManager.GetInstance().PurchasePaidPointRecovery(this.CB_Common);
			}
			break;
		case SIGNAL_API_FAIL:
			{
				m_eResult = ERESULT.eERROR;				// 失敗したら終了更新へ
				m_Fsm.ChangeState(State_Finish);
			}
			break;
		case SIGNAL_API_SUCCESS:
			{
				m_Fsm.ChangeState(State_InitKPI);
			}
			break;
		}

		return;
	}


	/// <summary>
	/// Sends the login KPI without waiting for a reply and moves on at once; m_eResult is not
	/// touched here.
	/// </summary>
	void State_InitKPI(int sig)
	{
		switch( sig )
		{
		case FSM.SIG_ENTER:
			{
				DBGLog.Print("## AccountInitSeq.State_InitKPI");

				// KPIの送信
				KpiUtil.SendLogin();

				m_Fsm.ChangeState(State_Finish_SystemInit);
			}
			break;
		}

		return;
	}

	/// <summary>
	/// システム初期化：システム初期化後から
	/// </summary>
	/// <param name="sig">呼び出し元からのシグナル</param>
	void State_Finish_SystemInit(int sig)
	{
		switch( sig )
		{
		case FSM.SIG_ENTER:
			{
				DBGLog.Print("## AccountInitSeq.State_Finish_SystemInit");
				m_Fsm.ChangeState(State_Start_GameInit);		// ゲーム系初期化へ
			}
			break;
		}

		return;
	}

	//-------------------------------------------------------------------------
	//
	// 各ゲーム向け初期化系ここから
	//
	//-------------------------------------------------------------------------
	/// <summary>
	/// ゲーム向けの初期化開始
	/// </summary>
	/// <param name="sig">呼び出し元からのシグナル</param>
	void State_Start_GameInit(int sig)
	{
		switch( sig )
		{
		case FSM.SIG_ENTER:
			{
				DBGLog.Print("## AccountInitSeq.State_Start_GameInit");
				m_Fsm.ChangeState(State_AllPresentRecv);		// 全プレゼント受け取りへ
			}
			break;
		}

		return;
	}

	/// <summary>
	/// 全プレゼント受け取りAPI
	/// </summary>
	/// <param name="sig">呼び出し元からのシグナル</param>
	void State_AllPresentRecv(int sig)
	{
		if( sig == FSM.SIG_ENTER ){
			DBGLog.Print("## AccountInitSeq.State_AllPresentRecv");
			APIManager.GetInstance().RecvAllPresent(this.CB_Common);
		}
		// Receiving all presents is the last server request of the chain, and its failure also
		// ends with eERROR.
		InnerState_LoadCommonResponse(sig, State_DownloadAsset);
	}
	/// <summary>
	/// Passes straight through to State_Finish_GameInit without issuing any request on entry.
	/// </summary>
	void State_DownloadAsset(int sig)
	{
		switch( sig )
		{
		case FSM.SIG_ENTER:
			{
				DBGLog.Print("## AccountInitSeq.State_DownloadAsset");
				m_Fsm.ChangeState(State_Finish_GameInit);
			}
			break;
		}

		return;
	}

	/// <summary>
	/// ゲーム向けの初期化終了
	/// </summary>
	/// <param name="sig">呼び出し元からのシグナル</param>
	void State_Finish_GameInit(int sig)
	{
		switch( sig )
		{
		case FSM.SIG_ENTER:
			{
				DBGLog.Print("## AccountInitSeq.State_Finish_GameInit");
				// Reaching State_Finish this way leaves m_eResult at eOK, and this is the only
				// path that reports success.
				m_Fsm.ChangeState(State_Finish);		// 終了へ
			}
			break;
		}

		return;
	}

	//--------------------------------------------
	// コールバック関数
	//--------------------------------------------
	/// <summary>
	/// 汎用登録
	/// </summary>
	/// <param name="result">API結果</param>
	void CB_Common(APIResult result){

		// Only the client-side result is checked, and m_eApiResult is ignored here. The signal
		// goes to whichever state is current when the reply arrives, which is the requesting state
		// while only one request is outstanding.
		if( result.m_eClientResult == EAPI_CL_RESULT.eOK ){
			// 成功
			m_Fsm.Dispatch(SIGNAL_API_SUCCESS);

		}else{
			// ERROR
			m_Fsm.Dispatch(SIGNAL_API_FAIL);
		}

		return;
	}


	/// <summary>
	/// サービスステータス
	/// </summary>
	/// <param name="result">API結果</param>
	void CB_ServiceStatus(APIResult result)
	{
		// A client-side success can still carry eERR_SERVICE_UNAVAILABLE_NOT_NOTIFY as the API
		// result, which is mapped to maintenance; any other API result counts as success.
		if (result.m_eClientResult == EAPI_CL_RESULT.eOK){
			// 成功
			if (result.m_eApiResult == EAPI_RESULT.eERR_SERVICE_UNAVAILABLE_NOT_NOTIFY) {
				// メンテナンス中
				m_Fsm.Dispatch(SIGNAL_API_MAINTENANCE);
			} else {
				m_Fsm.Dispatch(SIGNAL_API_SUCCESS);
			}

		}
		else {
			// ERROR
			m_Fsm.Dispatch(SIGNAL_API_FAIL);
		}

		return;
	}


	/// <summary>
	/// ストアの初期化成功コールバック
	/// </summary>
	void CB_StoreManagerInit_Success(){
		Debug.Log("CB_StoreManagerInit_Success");
		m_Fsm.Dispatch(SIGNAL_API_SUCCESS);
	}


	/// <summary>
	/// ストアの初期化失敗コールバック
	/// </summary>
	/// <param name='msg'>
	/// Message.
	/// </param>
	void CB_StoreManagerInit_Fail(string msg){
		Debug.LogError("CB_StoreManagerInit_Fail : " + msg);
		m_Fsm.Dispatch(SIGNAL_API_FAIL);
	}

}
