/*
 * Runs the steps between the title and the world scene as a per-frame state machine. OnEnableScene
 * enters SCENE_START, and UpdateSequnce calls the Sequnce_ method for m_eSequenceID each frame.
 * The order is information, login bonus, a gift box list request, an optional app review, then
 * SceneWorld. The gift box step advances from an API callback rather than by polling, and it is
 * bounded by a timeout. A missing UI, a failed request or a timeout leads to an error dialog that
 * returns to SceneAppStart.
 */
using UnityEngine;

/// <summary>
/// シーンアップデート.
/// </summary>
public class SceneUpdate : SceneObject
{
	/// <summary>
	/// ギフトボックスリスト取得のタイムアウト時間.
	/// </summary>
	private const float GIFTBOX_LOADLIST_TIMEOUT_TIME = 30.0f;

	#region enum

	/// <summary>
	/// SEQUENCE.
	/// </summary>
	public enum SEQUENCE
	{
		UNDEFINE = 0,

		SCENE_START,				//!< シーン開始


		INFORMATION,				//!< インフォメーション
		LOGIN_BONUS,				//!< ログインボーナス

		UPDATE_GIFTBOX,				//!< ギフトボックス更新
		REVIEW,						//!< レビュー

		SCENE_END,					//!< シーン終了
		SCENE_ERROR,				//!< シーンエラー

		END,						//!< 終了
	}
	
	#endregion

	#region Members

	//!< インフォメーション
	[SerializeField]
	UIInformation m_cInformation;

	[SerializeField]
	UILogin m_cLogin;				//!< ログインボーナス

	private SEQUENCE m_eSequenceID;				//!< シーケンス
	private bool m_bChangeSequence;				//!< シーケンス変更
	/// <summary>
	/// Seconds spent in the current state; ChangeSequence resets it, and the gift box timeout reads
	/// it.
	/// </summary>
	private float m_fSequenceTime;				//!< シーケンス時間

	#endregion

	// シーン初期化
	protected override void Awake()
	{
		// 基本
		base.Awake();

		// Without the information UI, Awake returns before hiding it and before setting the
		// eUPDATE scene id.
		if( m_cInformation == null )
		{
			DBGLog.Error( "SceneUpdate.Awake() : m_cInformation == null ..." );
			return;
		}

		// InformationUI非表示
		m_cInformation.gameObject.SetActive( false );

		// インフォメーションのクリック無効フラグを解除
		m_cInformation.SetLockClick( false );

		GameSceneManager.SetScene( GameSceneManager.ESCENE.eUPDATE );
	}

	//! 初期処理
	private void Start()
	{
	}

	// アップデート関数
	private void Update()
	{
		UpdateSequnce();		// シーケンスアップデート
	}

	// シーン開始
	public override void OnEnableScene()
	{
		// シーケンスの初期開始
		ChangeSequence( SEQUENCE.SCENE_START );
	}

	// シーン終了
	public override void OnDisableScene()
	{
	}

	// シーケンス変更
	private void ChangeSequence( SEQUENCE eSequenceID )
	{
		// Here the flag is set only when clear, and there is no step counter; a second change
		// before the state clears the flag keeps the timer running.
		if( m_bChangeSequence == false )
		{
			m_bChangeSequence = true;
			m_fSequenceTime = 0.0f;
		}
		m_eSequenceID = eSequenceID;
	}

	// シーケンスアップデート
	private void UpdateSequnce()
	{
		// Values not listed, and END, fall to the default and do nothing.
		switch( m_eSequenceID )
		{
		case SEQUENCE.SCENE_START:	Sequnce_SceneStart();					break;		// シーン開始
		case SEQUENCE.INFORMATION:	Sequnce_Information();					break;		// インフォメーション
		case SEQUENCE.LOGIN_BONUS:	Sequnce_LogInBonus();					break;		// ログインボーナス
		case SEQUENCE.UPDATE_GIFTBOX:	Sequnce_UpdateGiftBox();			break;		// ギフトボックス更新
		case SEQUENCE.REVIEW:		Sequence_Review();						break;		// レビュー
		case SEQUENCE.SCENE_END:	Sequnce_SceneEnd();						break;		// シーン終了
		case SEQUENCE.SCENE_ERROR:	Sequnce_SceneError();					break;		// シーンエラー

		case SEQUENCE.END:																// 終了
		default:																break;
		}
	}

	// シーケンスUpdate
	private void Sequnce_SceneStart()
	{
		if( m_bChangeSequence )
		{
			m_bChangeSequence = false;

			var bFlag = true;

			// インフォメーション開く
			if( bFlag == true )
			{
				ChangeSequence( SEQUENCE.INFORMATION );
			}
			// 開かない
			else
			{
				ChangeSequence( SEQUENCE.SCENE_END );
			}
		}
	}

	// インフォメーション
	private static bool s_bAlredyInformation = false;
	private void Sequnce_Information()
	{
		if( m_bChangeSequence )
		{
			m_bChangeSequence = false;

			// Because this field is static, it survives reloading the scene. The information UI
			// opens only on the first entry during the run, and later entries go straight to the
			// login bonus.
			if( s_bAlredyInformation == false )
			{
				// UI起動
				if( m_cInformation != null )
				{
					// ロードUIを閉じる
					UIManager.EasyCloseUILoadingFull();

					m_cInformation.gameObject.SetActive( true );
					m_cInformation.Anime_Open();
					s_bAlredyInformation = true;
				}
				// 無ければエラー
				else
				{
					ChangeSequence( SEQUENCE.SCENE_ERROR );
				}
			}
			else
			{
				ChangeSequence( SEQUENCE.LOGIN_BONUS );
			}
		}

		// Execがfalseに切り替わったら、次へ
		else if( m_cInformation.GetExec() == false )
		{
			// ログインボーナスへ
			ChangeSequence( SEQUENCE.LOGIN_BONUS );
		}
	}

	// ログインボーナス
	private void Sequnce_LogInBonus()
	{
		if( m_bChangeSequence )
		{
			m_bChangeSequence = false;

			// The dialog flag is consumed here, so the login bonus UI shows once each time the
			// flag is set; without it the scene moves directly to the gift box.
			if( GameParam.GetLoginBonusDialog() == true )
			{
				GameParam.SetLoginBonusDialog( false );

				// ロードUIを閉じる
				UIManager.EasyCloseUILoadingFull();

				if( m_cLogin != null )
				{
					m_cLogin.gameObject.SetActive( true );
					m_cLogin.UIStart();
				}
				// エラー
				else
				{
					ChangeSequence( SEQUENCE.SCENE_ERROR );
				}
			}
			else
			{
				ChangeSequence( SEQUENCE.UPDATE_GIFTBOX );
			}
		}
		else if( m_cLogin.IsEnd() == true )
		{
			// 次へ
			ChangeSequence( SEQUENCE.UPDATE_GIFTBOX );
		}
	}


	// ギフトボックス更新
	private void Sequnce_UpdateGiftBox()
	{
		if(m_bChangeSequence)
		{
			m_bChangeSequence = false;

			m_fSequenceTime = 0;

			// 取得開始
			Start_API_LoadPresentBoxData();
		}
		// The timer uses real delta time and keeps running while the request is pending, including
		// after an eREOPEN response. At a delta of 0.5, frame 60 reaches 30.0 and the scene moves
		// to the error state if no callback has changed it.
		m_fSequenceTime += GlobalParam.s_RealDeltaTime;

		// 規定時間かかりすぎたら、エラーシーケンスへ抜ける
		if(m_fSequenceTime >= GIFTBOX_LOADLIST_TIMEOUT_TIME)
		{
			ChangeSequence(SEQUENCE.SCENE_ERROR);
		}
	}

	// レビュー
	private void Sequence_Review()
	{
		bool bFlag = false;

		if( m_bChangeSequence )
		{
			m_bChangeSequence = false;

			m_fSequenceTime = 0.0f;

			// ワールドクリア数が1以上で、まだレビューを表示していなければレビューを表示する
			// 既に表示済みなら終了シーケンスに移行
			var nWorldClear = GameParam.GetEventParam(EventParamID.EBEPARAM.eEventParamWorldClear);
			if( nWorldClear >= 1 )
			{
				// Example: one or more world clears with a review count of 0 starts the review; a
				// count of 1 or more, or no world clear, ends the scene.
				if( GameParam.GetLocalReviewNum() > 0 )
				{
					ChangeSequence( SEQUENCE.SCENE_END );
					return;
				}

				// アプリケーションレビューを実行
				UIManager.EasyCloseUILoadingFull();
				NoahHandler.EasyObtavexReview( "OBTAVEX" );
			}
			else
			{
				ChangeSequence( SEQUENCE.SCENE_END );
				return;
			}
		}

		// 実行終わるまで待つ
		bFlag = NoahHandler.EasyObtavexReviewExec();

		// Once the review has finished, the exec check returns false, which increments the count
		// and saves.
		if( bFlag == false )
		{
			// The count is now at least 1, so later visits skip the review.
			GameParam.SetLocalReviewNum( GameParam.GetLocalReviewNum() + 1 );
			SaveUtil.SaveAppSaveData();
			
			if( SaveUtil.IsExistAppSaveData() == true )
			{
				ChangeSequence( SEQUENCE.SCENE_END );
			}
			ChangeSequence( SEQUENCE.SCENE_END );
		}
	}

	/// <summary>
	/// ギフトボックスリスト取得開始.
	/// </summary>
	private void Start_API_LoadPresentBoxData()
	{
		// APIマネージャ取得
		var	a_o_api = APIManager.GetInstance();
		if(a_o_api != null)
		{
			// The callback, not this state, moves the sequence on. With no API manager nothing is
			// requested, and only the timeout ends the wait.
			a_o_api.LoadPresentBoxData(new APIResultCallback(CB_API_LoadPresentBoxData), true);
		}
	}

	/// <summary>
	/// API  レスポンス.
	/// </summary>
	/// <param name="cAPIResult">API  結果.</param>
	private void CB_API_LoadPresentBoxData( APIResult cAPIResult )
	{
		// 成功
		if( cAPIResult.m_eClientResult == EAPI_CL_RESULT.eOK )
		{
			ChangeSequence( SEQUENCE.REVIEW );
		}
		// やり直し
		else if( cAPIResult.m_eClientResult == EAPI_CL_RESULT.eREOPEN )
		{
			// ダイアログの応答を待つ
		}
		// エラー
		else
		{
			ChangeSequence( SEQUENCE.SCENE_ERROR );
		}
	}

	/// <summary>
	/// シーン終了.
	/// </summary>
	private void Sequnce_SceneEnd()
	{
		// The scene change is requested once on entry; END then stops any further work.
		if( m_bChangeSequence )
		{
			m_bChangeSequence = false;

			// ワールドシーンへ
			SceneManager.ChangeScene( "SceneWorld" );
		}

		// 終了へ
		ChangeSequence( SEQUENCE.END );
	}

	/// <summary>
	/// エラー.
	/// </summary>
	private void Sequnce_SceneError()
	{
		var bResult1 = false;
		var Flag1 = false;

		if( m_bChangeSequence )
		{
			m_bChangeSequence = false;

			// ダイアログ表示
			UIManager.Easy_SystemDialogOpen_Button1( EGAMETEXT.DIALOG_TITLE_ERROR, EGAMETEXT.DIALOG_MESSAGE_ILLEGAL, EGAMETEXT.OK );
		}

		// リザルトチェック
		bResult1 = UIManager.Easy_SystemDialog_CheckResult( ref Flag1 );

		// Once the dialog is answered, the app returns to SceneAppStart and the sequence stops at
		// END.
		if( bResult1 )
		{
			// アプリ開始シーンへ戻る
			SceneManager.ChangeScene( "SceneAppStart" );

			// シーケンス終了
			ChangeSequence( SEQUENCE.END );
		}
	}
}
