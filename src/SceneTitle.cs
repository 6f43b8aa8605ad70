/*
 * Drives the title scene as a per-frame state machine. Update dispatches on m_eSequenceID to one
 * State_ method, and each state moves on by calling ChangeSequence. Start enters READY, which
 * waits for OnEnableScene. The scene then initializes parameters, loads or creates the local save,
 * loads master data, and plays the logo and attention screens before the title waits for a touch.
 * A touch starts account initialization, which may pass through terms, name entry or information
 * before the account is saved. The scene then leaves for the tutorial or the update scene, or
 * returns to SceneAppStart after an error dialog.
 */
using UnityEngine;

/// <summary>
/// SceneTitle.
/// </summary>
public class SceneTitle : SceneObject
{
	#region enum

	//! シーケンス定義
	public enum SEQUENCE
	{
		UNDEFINE = 0,

		// 準備
		READY,							//!< 開始準備
		INIT_GAME_PARAM,				//!< ゲームパラメータ初期化
		LOCAL_SAVE_READ,				//!< ローカルセーブ読み込み
		LOCAL_SAVE_READ_ERROR,			//!< ローカルセーブ読み込みエラー
		LOCAL_MASTER_READ,				//!< ローカルマスター読み込み
		INIT_NOAR,						//!< NOAR初期化
		ACQ_LOGO,						//!< ロゴ表示
		ATTENTION,						//!< 注意書き表示
		TITLE,							//!< タイトル画面メイン

		// ボタン押したのでファーストガチャ前の初期化
		SV_INIT_ACCOUNT,				//!< アカウント初期化
		SV_INIT_MASTERDATA,				//!< マスタデータ更新
		TERMS,							//!< 利用規約表示
		INPUT_USER_NAME,				//!< ユーザー名入力
		LOCAL_SAVE_ACCOUNT,				//!< アカウント情報保存
		INFORMATION,					//!< インフォメーション

		// ファーストガチャ
		GO_NEXT_SCENE,					//!< 次のシーンへ遷移

		// チュートリアル
		GO_TUTORIAL,					//!< チュートリアルへ遷移

		// アプリアップデート
		GO_UPDATE,						//!< アプリアップデートへ遷移

		SCENE_ERROR,
		SCENE_END,
		END,
	}

	#endregion


	#region Constant

	//! Attention表示時間
	public const float s_fAttentionTime = 2.0f;

	#endregion


	#region Members

	//! タイトル
	[SerializeField]
	UITitle m_cTitle;

	//! 利用規約
	[SerializeField]
	UITerms m_cTerms;

	//! ユーザー名入力
	[SerializeField]
	UIInputUserName m_cInputUserName;

	//! インフォメーションUI
	[SerializeField]
	UIInformation m_cInformation;

	//! 初期化シーケンス
	private AccountInitSeq m_AccountInitSeq;

	//! シーケンスID
	private SEQUENCE m_eSequenceID;

	//! シーケンス変更フラグ
	private bool m_bChangeSequence;

	//! シーケンス
	private int m_nSequenceStep;

	//! シーケンスタイム
	private float m_fStepTime;

	//! チュートリアルを遷移するか
	private bool m_bTutorialEffective;

	//! Scene開始時に呼ばれたか
	private bool m_bOnEnableScene;

	//! Title開く際の演出を行うフラグ
	private bool m_bTitleOpenAnime = true;

	//! 遷移先Scene
	private string m_strNextScene = "SceneAppStart";

	#endregion


	#region Function

	// シーン初期化
	protected override void Awake()
	{
		// 基本
		base.Awake();
	}

	// 初期処理
	protected void Start()
	{
		// SceneAppStart stays the target whenever no later state picks another one, as on the
		// save-error and account-error paths.
		m_strNextScene = "SceneAppStart";

		// 最初のシーケンスにかえる
		ChangeSequence( SEQUENCE.READY );
	}

	// シーン開始
	public override void OnEnableScene()
	{
		// サーバ初期化
		if( APIManager.GetInstance() != null )
		{
			APIManager.GetInstance().Init();
		}

		// TreasureData初期化
		TreasureDataManager.Init();

		// 環境色
		RenderSettings.ambientLight = Color.black;

		// 利用規約
		if( m_cTerms != null )
		{
			m_cTerms.gameObject.SetActive( true );
		}

        // Information
        if (m_cInformation != null)
        {
            m_cInformation.gameObject.SetActive(true);
        }

		GameSceneManager.SetScene( GameSceneManager.ESCENE.eTITLE );

		// State_Ready polls this flag, so the sequence entered in Start stays in READY until the
		// scene has been enabled here.
		m_bOnEnableScene = true;
	}

	// シーン終了
	public override void OnDisableScene()
	{
	}

	/// <summary>
	/// シーケンス状態変更.
	/// </summary>
	/// <param name="eSequenceID">after sequence ID.</param>
	public void ChangeSequence( SEQUENCE eSequenceID )
	{
		// Step and timer are reset only on the first change since the running state last cleared
		// m_bChangeSequence; a second change before that keeps them. States that clear the flag
		// before calling this therefore get a fresh step 0, which State_Attention,
		// State_InitUserAccount and State_SceneEnd count from.
		if( m_bChangeSequence == false )
		{
			m_nSequenceStep = 0;
			m_fStepTime = 0.0f;
		}
		m_eSequenceID = eSequenceID;
		// The flag tells the next state to run its one-time entry work; states that have such work
		// clear it on their first frame.
		m_bChangeSequence = true;
	}

	// アップデート
	private void Update()
	{
		// At most one state method runs per frame, chosen by m_eSequenceID; END matches but does
		// nothing, which leaves the scene idle once the next scene has been requested.
		if( m_eSequenceID == SEQUENCE.READY )
		{
			// 準備
			State_Ready();
		}

		else if( m_eSequenceID == SEQUENCE.INIT_GAME_PARAM )
		{
			// ゲームパラメータ
			State_InitGameParam();
		}

		else if( m_eSequenceID == SEQUENCE.LOCAL_SAVE_READ )
		{
			// ローカルセーブ読み込み
			State_LocalSaveRead();
		}

		else if( m_eSequenceID == SEQUENCE.LOCAL_SAVE_READ_ERROR )
		{
			// ローカルセーブ読み込みエラー
			State_LocalSaveReadError();
		}

		else if( m_eSequenceID == SEQUENCE.INIT_NOAR )
		{
			// NOAR初期化
			State_InitNoar();
		}

		else if( m_eSequenceID == SEQUENCE.ACQ_LOGO )
		{
			// ロゴ表示
			State_AcqLogo();
		}

		else if( m_eSequenceID == SEQUENCE.ATTENTION )
		{
			// 警告表示
			State_Attention();
		}

		else if( m_eSequenceID == SEQUENCE.TITLE )
		{
			// タイトル画面表示
			State_Title();
		}

		// ボタン押したタイミングからのシーケンス==========
		else if( m_eSequenceID == SEQUENCE.LOCAL_MASTER_READ )
		{
			// ローカルマスター読み込み
			State_LocalMasterRead();
		}

		else if( m_eSequenceID == SEQUENCE.SV_INIT_ACCOUNT )						
		{
			// ユーザーアカウント初期化
			State_InitUserAccount();
		}
		
		else if( m_eSequenceID == SEQUENCE.TERMS )
		{
			// 利用規約
			State_Terms();
		}

		else if( m_eSequenceID == SEQUENCE.INPUT_USER_NAME )
		{
			// ユーザー名入力
			State_InputUserName();
		}

		else if( m_eSequenceID == SEQUENCE.LOCAL_SAVE_ACCOUNT )
		{
			// アカウント情報保存
			State_LocalSaveAccount();
		}

		else if( m_eSequenceID == SEQUENCE.INFORMATION )
		{
			// インフォメーション
			State_Information();
		}
		//================================================


		else if( m_eSequenceID == SEQUENCE.GO_NEXT_SCENE )
		{
			// シーン移動
			State_GoNextScene();
		}

		else if( m_eSequenceID == SEQUENCE.GO_TUTORIAL )
		{
			// チュートリアルへ移動
			State_GoTutorial();
		}

		else if( m_eSequenceID == SEQUENCE.GO_UPDATE )
		{
			// アプリアップデートへ移動
			State_GoUpdate();
		}

		else if( m_eSequenceID == SEQUENCE.SCENE_ERROR )
		{
			// エラー
			State_SceneError();
		}
		else if( m_eSequenceID == SEQUENCE.SCENE_END )
		{
			// シーン遷移
			State_SceneEnd();
		}
		else if( m_eSequenceID == SEQUENCE.END )
		{
			// 終了
		}
	}


	#region SEQUENCE

	// 準備
	private void State_Ready()
	{
		if( m_bChangeSequence )
		{
			m_bChangeSequence = false;
		}

		// OnEnableSceneが呼ばれたら
		if( m_bOnEnableScene )
		{
			ChangeSequence( SEQUENCE.INIT_GAME_PARAM );
		}
	}

	// ゲームパラメータ初期化
	private void State_InitGameParam()
	{
		if( m_bChangeSequence )
		{
			m_bChangeSequence = false;

			// ゲームパラメータ初期化
			GameParam.InitParam();

			// 次へ
			ChangeSequence( SEQUENCE.LOCAL_SAVE_READ );
		}
	}

	// ローカルセーブ読み込み
	private void State_LocalSaveRead()
	{
		// This state never clears m_bChangeSequence, so INIT_NOAR and LOCAL_MASTER_READ are still
		// entered with the flag set. If loading fails, writing a fresh save is tried once, and
		// only if that also fails does the error dialog follow.
		bool bFlag = SaveUtil.LoadAppSaveData();

		// 成功
		if( bFlag )
		{
			// 次へ	
			if( m_cTitle != null )
			{
				// タイトル情報セット
				m_cTitle.SetVersionText( AppDefine.APP_VERSION );
				m_cTitle.SetUserNameText( GameParam.GetUserName(), GameParam.GetUserID_String() );
			}
			ChangeSequence( SEQUENCE.INIT_NOAR );
		}
		// 失敗
		else
		{
			// セーブデータがなかったらセーブして再チャレンジ
			bFlag = SaveUtil.SaveAppSaveData();
			if( bFlag )
			{
				// 次へ	
				if( m_cTitle != null )
				{
					// タイトル情報セット
					m_cTitle.SetVersionText( AppDefine.APP_VERSION );
					m_cTitle.SetUserNameText( GameParam.GetUserName(), GameParam.GetUserID_String() );
				}
				ChangeSequence( SEQUENCE.INIT_NOAR );
			}
			else
			{
				// セーブデータ読み込みに失敗
				ChangeSequence( SEQUENCE.LOCAL_SAVE_READ_ERROR );
			}
		}
	}

	// ローカルセーブ読み込みエラー
	private void State_LocalSaveReadError()
	{
		bool bResult1 = false;
		bool Flag1 = false;

		// The dialog opens once on entry, and its result is then polled every frame.
		if( m_bChangeSequence )
		{
			m_bChangeSequence = false;

			// ダイアログ表示
			UIManager.Easy_SystemDialogOpen_Button1( EGAMETEXT.DIALOG_OPTION_SAVE_ERROR_TITLE, EGAMETEXT.DIALOG_OPTION_SAVE_ERROR_MESSAGE, EGAMETEXT.OK );
		}

		// リザルトチェック
		bResult1 = UIManager.Easy_SystemDialog_CheckResult( ref Flag1 );

		// After the dialog is answered the scene ends with m_bTutorialEffective false and
		// m_strNextScene still SceneAppStart, so State_SceneEnd takes the direct path back to
		// SceneAppStart.
		if( bResult1 )
		{
			// シーン終了へ
			ChangeSequence( SEQUENCE.SCENE_END );
		}
	}

	// NOAR初期化
	private void State_InitNoar()
	{
		// GUID
		NoahHandler.EasyObtavexSetGUID();

		// 次へ
		ChangeSequence( SEQUENCE.LOCAL_MASTER_READ );
	}

	/// <summary>
	/// マスターデータ読み込み.
	/// </summary>
	private void State_LocalMasterRead()
	{
		// Entry is still flagged because LOCAL_SAVE_READ and INIT_NOAR pass through without
		// clearing m_bChangeSequence; the load starts once and IsLoadEnd is polled each frame
		// after that.
		if( m_bChangeSequence )
		{
			m_bChangeSequence = false;

			// マスターデータ読み込み開始
			GameDataManager.LoadStart();
		}

		// マスターデータ読み込み
		if( GameDataManager.IsLoadEnd() )
		{
			ChangeSequence( SEQUENCE.ACQ_LOGO );
		}
	}

	// ロゴ表示
	private void State_AcqLogo()
	{
		// 最初
		if( m_bChangeSequence )
		{
			m_bChangeSequence = false;

			SoundManager.EasyPlayBGM( SoundLabel.BGM.TITLE, false, 0.0f, 0.0f );

			m_cTitle.StartAcqLogo();
			// Entering the logo switches the GameSceneManager id to the logo id, replacing the
			// eTITLE set in OnEnableScene.
			GameSceneManager.SetScene( GameSceneManager.ESCENE.eTITLE_ACQLOGO );
		}

		// Either a touch or the end of the logo animation moves on to the attention screen.
		if( m_cTitle.IsTouchStart() || m_cTitle.IsAnimeEnd() )
		{
			ChangeSequence( SEQUENCE.ATTENTION );
		}
	}

	// 注意書き表示
	private void State_Attention()
	{
		if( m_bChangeSequence )
		{
			m_bChangeSequence = false;

			m_nSequenceStep = 0;
		}

		// 開始
		if( m_nSequenceStep == 0 )
		{
			m_cTitle.StartAttention();
			m_nSequenceStep ++;
		}
		// 開始中
		else if( m_nSequenceStep == 1 )
		{
			if( m_cTitle != null && m_cTitle.IsAnimeEnd() == true )
			{
				m_fStepTime = 0.0f;
				m_nSequenceStep ++;
			}
		}
		// 入力待ち
		else if( m_nSequenceStep == 2 )
		{
			// m_fStepTime counts up by the frame delta. With s_fAttentionTime at 2.0 and a delta
			// of 0.5, the wait ends on the fourth frame of step 2, or sooner if the title is
			// touched.
			m_fStepTime += GlobalParam.s_DeltaTime;
			if( m_fStepTime >= s_fAttentionTime )
			{
				m_fStepTime = 0.0f;
				m_nSequenceStep ++;
			}
			// 入力検知
			else if( m_cTitle.IsTouchStart() == true )
			{
				m_fStepTime = 0.0f;
				m_nSequenceStep ++;
			}
		}
		// 終了
		else if( m_nSequenceStep == 3 )
		{
			m_cTitle.CloseAttention();
			m_nSequenceStep ++;
		}
		// 終了中
		else if( m_nSequenceStep == 4 )
		{
			if( m_cTitle.IsAnimeEnd() == true )
			{
				// The increment does not survive: m_bChangeSequence is false here, so
				// ChangeSequence resets the step to 0 for the next state.
				m_nSequenceStep ++;
				ChangeSequence( SEQUENCE.TITLE );
			}
		}
	}

	// Title.
	private void State_Title()
	{
		if( m_bChangeSequence )
		{
			m_bChangeSequence = false;

			// zaginバナー表示
			NoahHandler.EasyObtavexShowBanner();
		
			// Only the first visit plays the opening animation. Later returns to TITLE, after
			// declined terms or an account error, call StartMain with false.
			m_cTitle.StartMain( m_bTitleOpenAnime );
			m_bTitleOpenAnime = false;
		}

		if( m_cTitle != null && m_cTitle.IsTouchStart() )
		{
			// zaginバナー非表示
			NoahHandler.EasyObtavexCloseBanner();

			SoundManager.EasyPlaySE( SoundLabel.SE.TITLEENTER01 );

			ChangeSequence( SEQUENCE.SV_INIT_ACCOUNT );
		}
	}

	// アカウント初期化
	private void State_InitUserAccount()
	{
		//サーバー接続確認
		AccountInitSeq.ERESULT eResult = AccountInitSeq.ERESULT.eUNDEFINE;
		var Flag1 = false;
		if( m_bChangeSequence )
		{
			m_bChangeSequence = false;

			m_nSequenceStep = 0;
		}

		// Step 0 restarts the account sequence once. Step 1 advances it and polls it each frame
		// until it reports a result.
		if( m_nSequenceStep == 0 )
		{
			Flag1 = StartInitUserAccount();

			if( Flag1 == false )
			{
				ChangeSequence( SEQUENCE.SCENE_ERROR );
				return;
			}

			m_nSequenceStep ++;
		}
		else if( m_nSequenceStep == 1 )
		{
			UpdateInitUserAccount();
			Flag1 = CheckUpdateInitUserAccount( ref eResult );

			// Each result picks the next state. eOK saves the account. eCREATE_USER goes through
			// terms and name entry and back here. eMAINTENANCE shows information and then retries
			// here. eERROR returns to the title.
			if( Flag1 == true )
			{
				// 初期化終了
				if( eResult == AccountInitSeq.ERESULT.eOK )
				{
					// アカウント情報保存
					ChangeSequence( SEQUENCE.LOCAL_SAVE_ACCOUNT );
				}

				// アカウント作成申請
				else if( eResult == AccountInitSeq.ERESULT.eCREATE_USER )
				{
					// 利用規約
					ChangeSequence( SEQUENCE.TERMS );
				}

				// メンテナンス中
				else if( eResult == AccountInitSeq.ERESULT.eMAINTENANCE )
				{
					//メンテナンス設定
					ChangeSequence( SEQUENCE.INFORMATION );//メンテナンス画面
				}

				// エラー
				else if( eResult == AccountInitSeq.ERESULT.eERROR )
				{
					// タイトルへ戻る
					ChangeSequence( SEQUENCE.TITLE );
				}

				// This runs after ChangeSequence has reset the step, so the next state starts at
				// 1. TITLE and TERMS ignore the step, and the chain from LOCAL_SAVE_ACCOUNT
				// reaches SCENE_END only after GO_UPDATE or GO_TUTORIAL reset it.
				m_nSequenceStep ++;
			}
		}
	}

	// 利用規約表示
	private void State_Terms()
	{
		if( m_bChangeSequence )
		{
			m_bChangeSequence = false;

			m_cTerms.Show();
		}

		// IsEnd is polled every frame. Once the terms UI is done, IsOK decides between name entry
		// and going back to the title.
		if( m_cTerms.IsEnd() )
		{
			// 入力したら次へ
			if( m_cTerms.IsOK() )
			{
				ChangeSequence( SEQUENCE.INPUT_USER_NAME );
			}
			// 入力していなかったら
			else
			{
				// タイトルへ
				ChangeSequence( SEQUENCE.TITLE );
			}
		}
	}

	//! インフォメーション表示
	private void State_Information()
	{
		if( m_bChangeSequence )
		{
			m_bChangeSequence = false;

			// UI起動
			if( m_cInformation != null )
			{
				m_cInformation.gameObject.SetActive( true );
				m_cInformation.Anime_Open();
			}
			// 無ければエラー
			else
			{
				// With no information UI the scene goes straight to the error state, and the
				// else-if keeps GetExec from being reached in that frame.
				ChangeSequence( SEQUENCE.SCENE_ERROR );
			}
		}

		// Execがfalseに切り替わったら、次へ
		else if( m_cInformation.GetExec() == false )
		{
			// サーバ接続確認へ
			ChangeSequence( SEQUENCE.SV_INIT_ACCOUNT );
		}
	}

	// ユーザー名入力
	private void State_InputUserName()
	{
		if( m_bChangeSequence )
		{
			m_bChangeSequence = false;

			if( m_cInputUserName != null )
			{
				// 開く
				m_cInputUserName.gameObject.SetActive( true );
				m_cInputUserName.Reset();
				m_cInputUserName.SetChangeUserNameMode( false );
				m_cInputUserName.Anime_Open();

				GameSceneManager.SetScene( GameSceneManager.ESCENE.eTITLE_INPUT_USER_NAME );
			}
		}

		if( m_cInputUserName != null && m_cInputUserName.GetExec() == false )
		{
			// 画面を閉じる
			m_cInputUserName.Anime_Close();

			// Account initialization runs again from step 0, now after the name has been entered.
			ChangeSequence( SEQUENCE.SV_INIT_ACCOUNT );
		}
	}

	// アカウント情報保存
	private void State_LocalSaveAccount()
	{
		bool bFlag = false;

		// GUID
		NoahHandler.EasyObtavexSetGUID();
		// A failed save reuses the save-error dialog, which ends the scene back at SceneAppStart.
		bFlag = SaveUtil.SaveAppSaveData();

		// 成功
		if( bFlag )
		{
			if( m_cTitle != null )
			{
				// タイトル情報セット
				m_cTitle.SetVersionText( AppDefine.APP_VERSION );
				m_cTitle.SetUserNameText( GameParam.GetUserName(), GameParam.GetUserID_String() );
			}
			// 次へ
			ChangeSequence( SEQUENCE.GO_NEXT_SCENE );
		}
		// 失敗
		else
		{
			// ローカルセーブ読み込みエラー
			ChangeSequence( SEQUENCE.LOCAL_SAVE_READ_ERROR );
		}
	}



	// シーン遷移
	private void State_GoNextScene()
	{
		// チュートリアルへ行くか
		if( CheckGoTutorial() )
		{
			ChangeSequence( SEQUENCE.GO_TUTORIAL );
		}
		// 次のシーケンスへ
		else
		{
			ChangeSequence( SEQUENCE.GO_UPDATE );
		}
	}

	/// <summary>
	/// チュートリアル遷移.
	/// </summary>
	private void State_GoTutorial()
	{
		if( m_bChangeSequence )
		{
			m_bChangeSequence = false;

			m_nSequenceStep = 0;
		}


		// 開始イベントをチェック
		if( m_nSequenceStep == 0 )
		{
			// A positive id means an opening event plays first; 0 or less goes straight to the
			// tutorial setup.
			int nEventID = OccurEventUtility.CheckStartEventOpening();
			
			// 発生するイベントがある
			if( nEventID > 0 )
			{
				BustupEventManager.EasyPlayEvent( nEventID );	

				m_cTitle.Close();
				m_nSequenceStep ++;
			}
			// 発生するイベントが無い
			else
			{
				// Both branches prepare the same run: tutorial mode, planet 1, and SceneAction
				// reached through the loading-screen path of State_SceneEnd.
				GameParam.SetActionGameMode( EACTION_GAME_MODE.TUTORIAL );
				GameParam.SetActionPlanetID( 1 );

				m_bTutorialEffective = true;
				m_strNextScene = "SceneAction";
				ChangeSequence( SEQUENCE.SCENE_END );
			}
		}

		// イベント実行待ち
		else if( m_nSequenceStep == 1 )
		{
			// 全て終わったら次へ
			bool bEnd = BustupEventManager.EasyGetPlayEventFlag();
			// Waits until the event manager no longer reports a playing event.
			if( !bEnd )
			{
				GameParam.SetActionGameMode( EACTION_GAME_MODE.TUTORIAL );
				GameParam.SetActionPlanetID( 1 );

				m_bTutorialEffective = true;
				m_strNextScene = "SceneAction";
				ChangeSequence( SEQUENCE.SCENE_END );
			}
		}
	}

	// アプリアップデートへ
	private void State_GoUpdate()
	{
		if( m_bChangeSequence )
		{
			// The flag is cleared before ChangeSequence so that the step, which may still hold a
			// value from earlier states, is reset to 0 for State_SceneEnd.
			m_bChangeSequence = false;

			m_bTutorialEffective = false;
			m_strNextScene = "SceneUpdate";
			ChangeSequence( SEQUENCE.SCENE_END );
		}
	}

	// エラー
	private void State_SceneError()
	{
		bool bResult1 = false;
		bool Flag1 = false;

		if( m_bChangeSequence )
		{
			m_bChangeSequence = false;

			// ダイアログ表示
			UIManager.Easy_SystemDialogOpen_Button1( EGAMETEXT.DIALOG_TITLE_ERROR, EGAMETEXT.DIALOG_MESSAGE_ILLEGAL, EGAMETEXT.OK );
		}

		// リザルトチェック
		bResult1 = UIManager.Easy_SystemDialog_CheckResult( ref Flag1 );

		if( bResult1 )
		{
			// Once the error dialog is answered, the scene returns to SceneAppStart through the
			// direct path.
			m_bTutorialEffective = false;
			m_strNextScene = "SceneAppStart";
			ChangeSequence( SEQUENCE.SCENE_END );
		}
	}

	/// <summary>
	/// シーン終了.
	/// </summary>
	private void State_SceneEnd()
	{
		if( m_bChangeSequence )
		{
			// State_SceneEnd keeps its own step ladder starting at 0, which every state that sends
			// the scene here has reset by clearing the flag before changing.
			m_bChangeSequence = false;
		}

		// チュートリアル
		if( m_bTutorialEffective )
		{
			// タイトルUI退場
			if( m_nSequenceStep == 0 )
			{
				// Tutorial path: close the title, wait for it, open the full loading screen at
				// rate 0 with dummy progress, wait until it reports open, then change scene.
				m_cTitle.Close();
				m_nSequenceStep ++;
			}

			// タイトルUI退場待ち
			else if( m_nSequenceStep == 1 )
			{
				if( m_cTitle.IsEnd() == true )
				{
					UIManager.EasyOpenUILoadingFull( true, false );
					UIManager.EasySetUILoadingFullRate( 0.0f );
					UIManager.EasySetUILoadingFullDummyProgressMode( true );
					m_nSequenceStep ++;
				}
			}

			// 演出待ち
			else if( m_nSequenceStep == 2 )
			{
				if( MonoBehaviourSingleton<UIManager>.Instance.GetOpenUILoadingFull() == true )
				{
					m_nSequenceStep ++;
				}
			}

			// 演出終了
			else if( m_nSequenceStep == 3 )
			{
				// シーン遷移
				SceneManager.ChangeScene( m_strNextScene );

				// Because END makes Update do nothing, the scene change is requested only once.
				ChangeSequence( SEQUENCE.END );
			}
		}

		// 直遷移
		else
		{
			// タイトルUI退場
			if( m_nSequenceStep == 0 )
			{
				// Direct path: same close and wait, but the scene changes as soon as the title UI
				// has ended, without a loading screen.
				m_cTitle.Close();
				m_nSequenceStep ++;
			}

			// タイトルUI退場待ち
			else if( m_nSequenceStep == 1 )
			{
				if( m_cTitle.IsEnd() == true )
				{
					m_nSequenceStep ++;
				}
			}

			// 演出終了
			else if( m_nSequenceStep == 2 )
			{
				// シーン遷移
				SceneManager.ChangeScene( m_strNextScene );

				ChangeSequence( SEQUENCE.END );
			}
		}
	}

	/// <summary>
	/// アカウントの初期化を開始する
	/// </summary>
	/// <returns>true:正常に初期化完了 false:なんらかのエラー(続行不能)</returns>
	private bool StartInitUserAccount()
	{
		// The sequence object is created once and reused. Initialize runs on every call, so each
		// return to SV_INIT_ACCOUNT starts a fresh attempt.
		if( m_AccountInitSeq == null )
		{
			m_AccountInitSeq = new AccountInitSeq();
			if( m_AccountInitSeq == null )
			{
				DBGLog.Error( "[ERROR] SceneTitle.State_InitAccount() : new error ...\n" );
				return false;
			}
		}

		m_AccountInitSeq.Initialize();
		return true;
	}

	/// <summary>
	/// アカウントの初期化を実行する
	/// </summary>
	private void UpdateInitUserAccount()
	{
		if( m_AccountInitSeq != null )
		{
			m_AccountInitSeq.Update();
		}
	}


	/// <summary>
	/// アカウントの初期化を実行する
	/// </summary>
	/// <returns>trueならば実行終了</returns>
	private bool CheckUpdateInitUserAccount( ref AccountInitSeq.ERESULT eRefResult )
	{
		if( m_AccountInitSeq == null )
		{
			// A missing sequence is reported as finished with eERROR, which State_InitUserAccount
			// maps back to TITLE.
			eRefResult = AccountInitSeq.ERESULT.eERROR;
			DBGLog.Error( "[ERROR] SceneTitle.State_InitAccount() : error ...\n" );
			return true;
		}

		m_AccountInitSeq.Update();


		// 終了
		if( m_AccountInitSeq.IsEnd() == true )
		{
			// 処理結果を取得
			eRefResult = m_AccountInitSeq.GetResult();

			return true;
		}

		// false means still running; eRefResult keeps the caller's eUNDEFINE.
		return false;
	}

	/// <summary>
	/// チュートリアルへ行くか判定
	/// </summary>
	/// <returns><c>true</c> チュートリアルへ; otherwise, <c>false</c>.</returns>
	private bool CheckGoTutorial()
	{
		// Example: with event parameter 1 at 0 and money at 0 the result is true and the tutorial
		// follows. With money at 100 and event 1 still 0 the result is false and the update scene
		// follows.
		bool bGoTutorial = false;	// 次に遷移するのはチュートリアルか

		// イベント1がなく、お金も0だったらチュートリアルへ
		if( GameParam.GetEventParam( 1 ) == 0 && GameParam.GetGameMoney() == 0 )
		{
			bGoTutorial = true;
		}

		return bGoTutorial;
	}

	#endregion SEQUENCE


	#endregion Function
}
