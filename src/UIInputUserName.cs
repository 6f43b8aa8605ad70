/*
 * Runs the user-name dialog as a per-frame state machine, either for a first registration or for a
 * rename. The mode is chosen by SetChangeUserNameMode before Start reads it. After the open
 * animation, Update enables the name input and keeps the OK button's look in step with whether the
 * label text passes the empty, space-only and forbidden-word checks. On OK, Update re-validates
 * the name and sends it with the stored login name and password. The API callbacks only set
 * success or failure; Update then saves the account locally or returns to input, and finally waits
 * for the close animation before deactivating.
 */
using UnityEngine;
using System;

//==============================================================================
//! ユーザー名登録実装クラス
//==============================================================================
public class UIInputUserName : UIPartsBase 
{

	//--------------------------------------------------------
	//! 状態遷移
	//--------------------------------------------------------
	public enum EOTHERS_STATE
	{
		/// <summary>
		/// The normal order is eEXEC, eEXEC_INPUT, eEXEC_INPUT_WAIT, eEXEC_INPUT_OK, eEXEC_SEND,
		/// eEXEC_SEND_WAIT, then success or fail, eEXEC_END, eEXEC_END_WAIT and eMIN. A rejected
		/// name or a failed send goes back to eEXEC_INPUT.
		/// </summary>
		eMIN = 0,
		eSLEEP = eMIN,
		eEXEC,
		eEXEC_INPUT,
		eEXEC_INPUT_WAIT,
		eEXEC_INPUT_OK,
		eEXEC_SEND,
		eEXEC_SEND_WAIT,
		eEXEC_SEND_RESULT_SUCCESS,
		eEXEC_SEND_RESULT_FAIL,
		eEXEC_END,
		eEXEC_END_WAIT,
		eMAX,
	}
	
	//編集情報
	private EOTHERS_STATE m_eThisState;

	/// <summary>
	/// True for a rename and false for first play. It chooses the starting label text, the API
	/// callback used and whether closing returns a level.
	/// </summary>
	private bool m_bChangeUserNameMode;

	[SerializeField] private UILabel m_LabelUserName;
	[SerializeField] private BoxCollider m_ColliderInputUserName;

	//! 入力用OKボタン
	private bool m_LastInputEnable;
	/// <summary>
	/// m_LastInputEnable records the state last applied to these three widgets, so Update_InputOK
	/// can skip frames where validity did not change.
	/// </summary>
	[SerializeField] private BoxCollider m_ButtonCollider;
	[SerializeField] private UISprite m_ButtonSprite;
	[SerializeField] private UILabel m_ButtonLabel;

	//入力可否情報
	[SerializeField] private TextAsset m_FobbidunTextAsset;

	//! ユーザー名
	private string m_UserName = string.Empty;

	/********************************************************/
	//! ユーザー名を変更するか
	/********************************************************/
	public void SetChangeUserNameMode( bool bTrue )
	{
		// Must be set before Start runs to affect the starting label text; it is also read later
		// when sending and closing.
		m_bChangeUserNameMode = bTrue;
	}

	/********************************************************/
	//! スタート
	/********************************************************/
	protected override void Awake()
	{
		base.Awake();
		UISceneManager.AddUI( this, EUI_TYPE.eUIOTHERS_NAMECHANGE );
		m_eState = STATE.Close;
		m_eThisState = EOTHERS_STATE.eMIN;
		// The input collider stays off until Update reaches eEXEC_INPUT after the open animation.
		SetInputNameEnable( false );
	}

	/********************************************************/
	//! スタート
	/********************************************************/
	protected void Start()
	{
		if( m_bChangeUserNameMode )
		{
			//名前変更
			m_UserName = GameParam.GetUserName();
		}
		else
		{
			//初回プレイ
			m_UserName = string.Empty;
		}

	
		//ラベルに入れておく
		if( m_LabelUserName != null )
		{
			m_LabelUserName.text = m_UserName;
		}
	}

	/********************************************************/
	//! UI全体のスタート
	/********************************************************/
	public override void UIStart()
	{
	}

	/********************************************************/
	//! UI全体のストップ
	/********************************************************/
	public override void UIClose()
	{

	}

	/********************************************************/
	//! リセット
	/********************************************************/
	public void Reset()
	{
		// Turns off both the name input and the OK button, and records false as the applied state.
		SetInputNameEnable( false );
		SetInputOKEnable( false );
	}
	
	//-------------------------------------------
	// UI-Utility
	//-------------------------------------------	
	/********************************************************/
	//! 名前入力正当性確認
	/********************************************************/
	public bool Check_InputOK( string strText )
	{
		// All three checks run even after one fails, and any failure rejects the name. For
		// example, a string of spaces fails the space-only check, and "" fails both the empty and
		// the space-only checks.
		bool bTrue = true;

		//- 空
		if( CheckFobbiden_Empty( strText ) )
		{
			bTrue = false;
		}

		//- 空白のみ
		if( CheckFobbiden_OnlySpace( strText ) )
		{
			bTrue = false;
		}

		//- NGワード
		if( CheckFobbiden_NGWord( strText ) )
		{
			bTrue = false;
		}

		return bTrue;
	}

	/********************************************************/
	//! 入力想定最新化 同じ値でも強制更新版
	/********************************************************/
	public void Update_InputOK( bool bForce )
	{
		string strText = m_LabelUserName.text;

		bool bEnable = true;
		bool bUpdate = false;

		// Validation reads the label text, not m_UserName, so it reflects what is currently typed.
		bEnable = Check_InputOK( strText );

		//変更情報
		if( m_LastInputEnable != bEnable )
		{
			bUpdate = true;
		}

		//強制更新
		if( bForce )
		{
			// Without bForce, the widgets are only touched when validity flips, for example from
			// false to true on the first valid character.
			bUpdate = true;
		}

		//更新
		if( bUpdate )
		{
			SetInputOKEnable( bEnable );
		}

	}
	
	/********************************************************/
	//! 入力OK
	/********************************************************/
	public void SetInputOKEnable( bool bTrue )
	{
		m_LastInputEnable = bTrue;

		if( m_ButtonCollider != null )
		{
			m_ButtonCollider.enabled = m_LastInputEnable;
		}

		if( m_ButtonSprite != null )
		{
			//入力可能
			if( m_LastInputEnable )
			{
				// Enabled shows full white, and disabled tints the sprite and label to half grey.
				// The collider toggle above is what blocks clicks.
				m_ButtonSprite.color = new Color( 1.0f, 1.0f, 1.0f );
			}
			//不可能
			else
			{
				m_ButtonSprite.color = new Color( 0.5f, 0.5f, 0.5f );
			}
		}

		if( m_ButtonLabel != null )
		{
			//入力可能
			if( m_LastInputEnable )
			{	
				m_ButtonLabel.color = new Color( 1.0f, 1.0f, 1.0f );
			}
			//不可能
			else
			{
				m_ButtonLabel.color = new Color( 0.5f, 0.5f, 0.5f );
			}

		}
	}
	
	/********************************************************/
	//! アップデート
	/********************************************************/
	public void Update()
	{
		if( m_eThisState == EOTHERS_STATE.eEXEC )
		{
			//アニメ終了通知
			bool bResult = UIUtility.EasyCheckEndAnime( animation, "UISystemDialog_Open" );
			
			if( bResult )
			{
				m_eThisState = EOTHERS_STATE.eEXEC_INPUT;
			}
		}
		else if( m_eThisState == EOTHERS_STATE.eEXEC_INPUT )
		{
			//入力開始
			SetInputNameEnable( true );
			// eEXEC_INPUT is also the return point after a rejected name or a failed send, and it
			// re-enables the collider that OK turned off.
			m_eThisState = EOTHERS_STATE.eEXEC_INPUT_WAIT;
		}
		else if( m_eThisState == EOTHERS_STATE.eEXEC_INPUT_WAIT )
		{
			//入力可・不可の更新
			Update_InputOK( false );
		}
		//--------------------------------------------------
		// 決定を押した
		else if( m_eThisState == EOTHERS_STATE.eEXEC_INPUT_OK )
		{
			string strText = m_LabelUserName.text;
		
			// The name is checked again here because OnClickButton_OK accepts the click without
			// validating it.
			bool bEnable = Check_InputOK( strText );

			//問題なし
			if( bEnable )
			{
				//送信用ユーザー名設定
				m_UserName = strText;

				m_eThisState = EOTHERS_STATE.eEXEC_SEND;
			}
			//不可
			else
			{
				m_eThisState = EOTHERS_STATE.eEXEC_INPUT;
			}
		}
		else if( m_eThisState == EOTHERS_STATE.eEXEC_SEND )
		{
			/*
			 * ユーザー名を送信する
			 */
			AccountUtil.CreateAccountInfo();
			// Both modes call CreateUser with the same arguments and differ only in the callback.
			if( APIManager.GetInstance() )
			{
				//キー情報をアカウント情報から取得
				if( m_bChangeUserNameMode )
				{
					APIManager.GetInstance().CreateUser( 
															CB_UserRename,
															GameParam.GetKiiLoginName(),
															GameParam.GetKiiPassword(),
															m_UserName );
				}
				else
				{
					APIManager.GetInstance().CreateUser( 
															CB_UserCreate,
															GameParam.GetKiiLoginName(),
															GameParam.GetKiiPassword(),
															m_UserName );
				}
				
				// Leaving eEXEC_SEND makes the request go out once. eEXEC_SEND_WAIT then does
				// nothing until a callback moves the state on.
				m_eThisState = EOTHERS_STATE.eEXEC_SEND_WAIT;
			}
			else
			{
				DBGLog.Error("[ERROR] UIInputUserName.Update() : APIManager is Dead ...\n");
				// Without an APIManager, the dialog returns to input rather than waiting for a
				// callback.
				m_eThisState = EOTHERS_STATE.eEXEC_INPUT;
			}
		}
		else if( m_eThisState == EOTHERS_STATE.eEXEC_SEND_WAIT )
		{
			//API強制待機
		}
		else if( m_eThisState == EOTHERS_STATE.eEXEC_SEND_RESULT_SUCCESS )
		{
			// The saved record combines the name just sent with the login name, password and
			// device ID that GameParam currently holds.
			AccountInfo cAccountInfo = new AccountInfo();
			if( cAccountInfo != null )
			{
				cAccountInfo.userName = m_UserName;
				cAccountInfo.kiiLoginName = GameParam.GetKiiLoginName();
				cAccountInfo.kiiPassword = GameParam.GetKiiPassword();
				cAccountInfo.deviceID = GameParam.GetDeviceID();
			}
			else
			{
				DBGLog.Error("[ERROR] UIInputUserName.Update() : new fail...\n");
			}

			AccountUtil.SaveAccount( cAccountInfo );

			// eEXEC_END calls Anime_Close on the next frame, which then moves to eEXEC_END_WAIT.
			m_eThisState = EOTHERS_STATE.eEXEC_END;
		}
		else if( m_eThisState == EOTHERS_STATE.eEXEC_SEND_RESULT_FAIL )
		{
			DBGLog.Error("[ERROR] UIInputUserName.Update() : send fail...\n");
			// The label keeps the typed text, and going back to eEXEC_INPUT re-enables editing for
			// another try.
			m_eThisState = EOTHERS_STATE.eEXEC_INPUT;
		}
		//--------------------------------------------------
		else if( m_eThisState == EOTHERS_STATE.eEXEC_END )
		{
			Anime_Close();
		}
		else if( m_eThisState == EOTHERS_STATE.eEXEC_END_WAIT )
		{
			//アニメ終了通知
			bool bResult = UIUtility.EasyCheckEndAnime( animation, "UISystemDialog_Close" );

			//終了
			if( bResult )
			{
				m_eThisState = EOTHERS_STATE.eMIN;
				this.gameObject.SetActive( false );
			}
		}
	}

	/********************************************************/
	//! API結果（新規作成側）
	/********************************************************/
	private void CB_UserCreate( APIResult cAPIResult )
	{
		//成功
		if( cAPIResult.m_eClientResult == EAPI_CL_RESULT.eOK )
		{
			// Only the state changes here; saving and closing happen in Update. An eREOPEN result
			// leaves eEXEC_SEND_WAIT in place for a later callback.
			m_eThisState = EOTHERS_STATE.eEXEC_SEND_RESULT_SUCCESS;
		}
		//リトライ
		else if( cAPIResult.m_eClientResult == EAPI_CL_RESULT.eREOPEN )
		{
		}
		//失敗
		else
		{
			m_eThisState = EOTHERS_STATE.eEXEC_SEND_RESULT_FAIL;
		}
	}

	/********************************************************/
	//! API結果（変更側）
	/********************************************************/
	private void CB_UserRename( APIResult cAPIResult )
	{
		//成功
		if( cAPIResult.m_eClientResult == EAPI_CL_RESULT.eOK )
		{
			// Handled the same way as CB_UserCreate.
			m_eThisState = EOTHERS_STATE.eEXEC_SEND_RESULT_SUCCESS;
		}
		//リトライ
		else if( cAPIResult.m_eClientResult == EAPI_CL_RESULT.eREOPEN )
		{
		}
		//失敗
		else
		{
			m_eThisState = EOTHERS_STATE.eEXEC_SEND_RESULT_FAIL;
		}
	}

	//-------------------------------------------
	// UIイベント
	//-------------------------------------------	
	/********************************************************/
	//! 名前入力許可
	/********************************************************/
	private void SetInputNameEnable( bool bTrue )
	{
		if( m_ColliderInputUserName != null )
		{
			m_ColliderInputUserName.enabled = bTrue;
		}
	}

	/********************************************************/
	//! ボタン項目(入力OK)
	/********************************************************/
	private void OnClickButton_OK( GameObject obj )
	{
		//入力受付中の場合のみ
		if( m_eThisState == EOTHERS_STATE.eEXEC_INPUT_WAIT )
		{
			//入力禁止
			SetInputNameEnable( false );

			//効果音
			SoundManager.EasyPlaySE( SoundLabel.SE.ENTER01 );

			// Clicks in any other state are ignored, so pressing again while sending has no
			// effect.
			m_eThisState = EOTHERS_STATE.eEXEC_INPUT_OK;
		}
	}

	/********************************************************/
	//! キャンセル押下
	/********************************************************/
	public override void OnClick_Cancel( GameObject obj )
	{
		//効果音
		SoundManager.EasyPlaySE( SoundLabel.SE.CANCEL01 );

		//退場化設定
		Anime_Close();
	}

	/********************************************************/
	//! 入場開始側
	/********************************************************/
	public void Anime_Open()
	{
		ChangeState( STATE.Open );
		
		//効果音
		SoundManager.EasyPlaySE( SoundLabel.SE.WINDOW01 );

		m_eThisState = EOTHERS_STATE.eEXEC;
	}

	/********************************************************/
	//! 退場開始側
	/********************************************************/
	public void Anime_Close()
	{
		ChangeState( STATE.Close );

		// Only a rename returns a level on UIOthersTop; a first registration closes without it.
		if( m_bChangeUserNameMode )
		{
			UIOthersTop.RequestReturnLevel(true);
		}
		
		m_eThisState = EOTHERS_STATE.eEXEC_END_WAIT;
	}

	/********************************************************/
	//! 処理中か？（部分処理モーダルモード用）
	/********************************************************/
	public bool GetExec()
	{
		if( m_eThisState == EOTHERS_STATE.eMIN ){ return false; }
		return true;
	}

	/********************************************************/
	//! UISceneManager向けシーン内で行われているのか
	/********************************************************/
	public bool GetSceneExec()
	{
		if( m_eThisState == EOTHERS_STATE.eMIN ){ return false; }
		if( m_eThisState == EOTHERS_STATE.eEXEC_END_WAIT ){ return false; }
		return true;
	}

	//------------------------------------------------------------------------
	// NGワード機能
	//------------------------------------------------------------------------
	/********************************************************/
	//! NGチェック 空の場合
	/********************************************************/
	public static bool CheckFobbiden_Empty( string strText )
	{
		return string.IsNullOrEmpty( strText );
	}

	/********************************************************/
	//! NGチェック 空白のみの場合
	/********************************************************/
	public static bool CheckFobbiden_OnlySpace( string strText )
	{
		//半角空白
		const char cSpace = ' ';

		//全角空白
		const char cSpaceWide = '　';

		// Returns true only if every character is a half-width or full-width space. An empty
		// string also returns true, because the loop never runs.
		int		nLength = strText.Length;

		//全文字を走査
		for( int nIdx = 0; nIdx < nLength; ++nIdx )
		{
			if( strText[nIdx] != cSpace
			 && strText[nIdx] != cSpaceWide )
			{
				return false;
			}
		}

		return true;
	}

	/********************************************************/
	//! NGワード判定
	/********************************************************/
	public bool CheckFobbiden_NGWord( string strText )
	{
		int nIndex = 0;

		//テキストファイルが未接続
		if( m_FobbidunTextAsset == null )
		{
			// With no asset assigned, or an empty one, no word is forbidden.
			return false;
		}

		//テキストファイルが空っぽ
		if( string.IsNullOrEmpty( m_FobbidunTextAsset.text ) )
		{
			return false;
		}

		//リスト化
		char[] cActionDol = { '\r','\n' ,};

		// Splitting on CR and LF separately turns each CRLF into an empty entry, which the loop
		// skips. For example, "ab\r\ncd" gives "ab", "" and "cd".
		string[] aList = m_FobbidunTextAsset.text.Split( cActionDol );

		if( aList != null )
		{
			int	nListNum = aList.Length;

			//全項目を走査
			for( int nCnt = 0; nCnt < nListNum; ++nCnt )
			{
				//該当項目
				if( !string.IsNullOrEmpty( aList[nCnt] ) )
				{
					//文中のどこかに禁止語があればNG
					nIndex = strText.IndexOf( aList[nCnt] );
					// Any substring match rejects the name, so with the entry "ab" the name "xaby"
					// is forbidden. IndexOf(string) compares using the current culture.
					if( nIndex >= 0 )
					{
						return true;
					}
				}
			}
		}

		return false;
	}

}
