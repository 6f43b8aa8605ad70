/*
 * Shows a notices window. Anime_Open requests the notice list from the server and locks the top
 * menu, and Update waits for the callback's success flag. Update then builds one text block from
 * the list held by GameParam, opens the window and plays a sound. Cancel stops that sound and
 * starts the close, after which Update waits for the close animation, returns to eMIN and
 * deactivates the object. The menu lock is released either on close or when the request fails.
 */
using UnityEngine;
using System.Collections.Generic;

//==============================================================================
//! お知らせ実装クラス
//==============================================================================
public class UIInformation : UIPartsBase 
{
	//--------------------------------------------------------
	//! 状態遷移
	//--------------------------------------------------------
	public enum EOTHERS_STATE
	{
		/// <summary>
		/// eSLEEP aliases eMIN, which GetExec and GetSceneExec both treat as idle.
		/// </summary>
		eMIN = 0,
		eSLEEP = eMIN,
		eCONNECTING,
		eEXEC,
		eEXEC_END,
		eEXEC_END_WAIT,
		eMAX,
	}
	
	//編集情報
	private EOTHERS_STATE m_eThisState;

	//! お知らせ情報読込完了
	private bool m_bReadInfomation;

	//! お知らせ情報
	private List<InfomationUsrd> m_InfomationList;

	//各種コンポート
	public UILabel m_InfomationLabel;

	//! 呼び出し元情報
	[SerializeField] private bool m_bOthers = false;
	
	//! 効果音オンオフ用
	private uint m_hSound;

	//! テキスト
	private string m_InfomationText = string.Empty;

	/********************************************************/
	//! 呼び出し元フラグ設定
	/********************************************************/
	public void SetOthersFlag(bool bTrue)
	{
		// When set, closing the window or a failed request also asks UIOthersTop to return a
		// level.
		m_bOthers = bTrue;
	}

	/********************************************************/
	//! スタート
	/********************************************************/
	protected override void Awake()
	{
		base.Awake();
		UISceneManager.AddUI( this, EUI_TYPE.eUIOTHERS_INFOMATION );
		// The window starts closed and idle and only moves forward once Anime_Open is called.
		m_eState = STATE.Close;
		m_eThisState = EOTHERS_STATE.eMIN;
	}

	/********************************************************/
	//! スタート
	/********************************************************/
	protected void Start()
	{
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
	//! アップデート
	/********************************************************/
	public void Update()
	{
		//--------------------------------------
		//接続中
		if( m_eThisState == EOTHERS_STATE.eCONNECTING )
		{
			//API待機
			if( m_bReadInfomation )
			{
				// The list is read from GameParam rather than from the callback argument, so the
				// callback only signals readiness.
				m_InfomationList = GameParam.GetInformationList();
				m_InfomationText = "[000000FF]";

				//リスト登録あり
				if( m_InfomationList.Count > 0 )
				{
					// Each entry adds a separator, its start time followed by '～', the title, a
					// blank line, the content and another blank line. A closing separator follows
					// the last entry, so two entries give three separators.
					foreach( InfomationUsrd cData in m_InfomationList )
					{
						string strMainte = UIUtility.Conv_UnixTime_To_Text( cData.startTimestamp );

						m_InfomationText += "================\n"; 

						//開始時刻
						m_InfomationText += strMainte + "～\n";

						//件名
						m_InfomationText += cData.title + "\n";
						m_InfomationText += "\n"; 
						
						//詳細
						m_InfomationText += cData.content + "\n";
						m_InfomationText += "\n"; 
					}

					m_InfomationText += "================\n";
				}
				else
				{
					// With an empty list, the prefix is followed by the default notice text and no
					// separators.
					m_InfomationText += GameText.EasyGetText( EGAMETEXT.INFORMATION_DEFAULT_TEXT );
				}

				m_InfomationLabel.text = m_InfomationText;

				//ボタン無効
				UISceneManager.ClickLockMenuTop( true );

				ChangeState( STATE.Open );
				
				//効果音
				m_hSound = SoundManager.EasyPlaySE( SoundLabel.SE.WINDOW01 );

				// Leaving eCONNECTING here keeps the text from being rebuilt and the sound from
				// replaying every frame.
				m_eThisState = EOTHERS_STATE.eEXEC;
			}
		}
		//--------------------------------------
		//終了処理（アニメ待機)
		else if( m_eThisState == EOTHERS_STATE.eEXEC_END_WAIT )
		{
			//アニメ終了通知
			bool bResult = UIUtility.EasyCheckEndAnime( animation, "UIInformation_Close" );

			//終了
			if( bResult )
			{
				m_eThisState = EOTHERS_STATE.eMIN;
				this.gameObject.SetActive( false );
			}
		}
	}
	
	/// <summary>
	/// Stops the opening sound through its stored handle before playing the confirm sound.
	/// </summary>
	public override void OnClick_Cancel( GameObject obj )
	{		
		//効果音
		SoundManager.EasyStopSE( m_hSound, 0 );
		SoundManager.EasyPlaySE( SoundLabel.SE.ENTER01 );

		//退場化設定
		Anime_Close();
	}

	
	/********************************************************/
	//! 入場開始側
	/********************************************************/
	public void Anime_Open()
	{
		APIManager cApiManager = APIManager.GetInstance();

		//! お知らせ情報
		if( cApiManager )
		{
			cApiManager.GetInformation( CB_API_GetInfomation );
		}

		//ボタン無効
		UISceneManager.ClickLockMenuTop( true );

		m_eThisState = EOTHERS_STATE.eCONNECTING;
		// The flag is cleared so that Update waits for a fresh callback rather than a previous
		// result.
		m_bReadInfomation = false;
	}

	/********************************************************/
	//! 退場開始側
	/********************************************************/
	public void Anime_Close()
	{
		//ボタン有効
		UISceneManager.ClickLockMenuTop( false );

		ChangeState( STATE.Close );

		//呼び出し元が存在する場合
		if( m_bOthers )
		{
			UIOthersTop.RequestReturnLevel( true );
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
		// Unlike GetExec, this treats the closing animation phase as not running in the scene.
		if( m_eThisState == EOTHERS_STATE.eEXEC_END_WAIT ){ return false; }
		return true;
	}

	/********************************************************/
	//! お知らせ取得結果
	/********************************************************/
	private void CB_API_GetInfomation( APIResult cAPIResult )
	{
		//成功
		if( cAPIResult.m_eClientResult == EAPI_CL_RESULT.eOK )
		{
			// Only the flag is set here, and Update does the rest on its next frame. An eREOPEN
			// result changes nothing, so the window stays in eCONNECTING and waits for a later
			// callback.
			m_bReadInfomation = true;
		}
		//リトライ
		else if( cAPIResult.m_eClientResult == EAPI_CL_RESULT.eREOPEN )
		{
		}
		//失敗
		else
		{
			// On failure the window gives up waiting and gives input back to the menu and its caller.
			m_bReadInfomation = false;
			UISceneManager.ClickLockMenuTop( false );
			if( m_bOthers ){ UIOthersTop.RequestReturnLevel( true ); }
			// Going straight to eMIN skips the close-animation wait, because the window was only
			// opened after a success.
			m_eThisState = EOTHERS_STATE.eMIN;
		}
	}
}
