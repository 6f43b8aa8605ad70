/*
 * Plays the title screen's stages as a step machine. The caller starts each stage with
 * StartAcqLogo, StartAttention, CloseAttention, StartMain or Close. Each of these clears the
 * flags, sets which parts are visible, starts an animation and sets an opening or closing step.
 * Update polls for the end of that animation, then sets m_IsAnimeEnd and moves to the resting
 * step. The caller polls IsAnimeEnd, IsTouchStart (set by either button handler) and IsEnd to
 * decide when to start the next stage.
 */
using UnityEngine;

/*
	UITitle.cs
	タイトル表示
*/

public class UITitle : UIPartsBase
{
	private enum STEP
	{
		/// <summary>
		/// SLEEP is 0, so a new instance starts asleep, and IsEnd is true before any stage has
		/// begun.
		/// </summary>
		SLEEP = 0,
		ACQLOGO_OPEN,
		ACQLOGO,
		ATTENTION_OPEN,
		ATTENTION,
		ATTENTION_CLOSE,
		MAIN_OPEN,
		MAIN,
		MAIN_CLOSE,
		END,
	}
	
	[SerializeField]
	private GameObject	m_AcqLogo;
	[SerializeField]
	private GameObject	m_TitleLogo;
	[SerializeField]
	private GameObject	m_Info;
	[SerializeField]
	private GameObject	m_ButtonCenter;
	[SerializeField]
	private GameObject	m_ButtonScene;	//シーン演出用ボタン
	
	[SerializeField]
	private UILabel			m_Label_Version;	//ラベル・バージョン表示
	[SerializeField]
	private UILabel			m_Label_UserID;	//ラベル・UserID表示
	[SerializeField]
	private UILabel			m_Label_UserName;	//ラベル・ユーザー名表示
	
	//タッチ制御用
	[SerializeField]
	private BoxCollider	m_cColliderScreen;	//スクリーンコライダー
	
	private STEP	m_eStep;
	private bool	m_IsTouchStart;
	private bool	m_IsAnimeEnd;

	protected override void Awake()
	{
		base.Awake();
	}

	// Use this for initialization
	public void Start()
	{
		// Every part starts hidden, and nothing becomes visible until the caller starts a stage.
		UIManager.EasyActiveWorldBG( false );
		UIWorldBG.EasySetupTitle( true );
		m_AcqLogo.SetActive( false );
		m_TitleLogo.SetActive( false );
		m_Info.SetActive( false );
		m_ButtonCenter.SetActive( false );
		m_ButtonScene.SetActive( false );

		//バージョン表示
		SetVersionText( AppDefine.APP_VERSION );
		//ユーザー表示
		SetUserNameText( GameParam.GetUserName(), GameParam.GetUserID_String() );
	}
	
	/// <summary>
	/// These base-class hooks do no work here; the title flow runs only through the Start and Close
	/// methods.
	/// </summary>
	public override void UIStart()
	{
	}
	
	public override void UIClose()
	{
	}

	/// <summary>
	/// バージョン文字列をセット
	/// </summary>
	public void SetVersionText( string strText )
	{
		// The <version> tag in the TITLE_VERSION text is replaced by strText, or by the TAG_ERROR
		// text when strText is empty.
		string	str = GameText.EasyGetText( EGAMETEXT.TITLE_VERSION );

		//バージョン文字列がなければエラー
		if( strText == string.Empty )
		{
			str = GameTextUtil.ConvTextTag( str, "<version>", GameText.EasyGetText( EGAMETEXT.TAG_ERROR ) );
		}
		else
		{
			str = GameTextUtil.ConvTextTag( str, "<version>", strText );
		}
		
		if( m_Label_Version != null )
		{
			m_Label_Version.text = str;
		}
	}

	/// <summary>
	/// ユーザーID文字列をセット
	/// </summary>
	public void SetUserIDText( string strText )
	{
		string	str = GameText.EasyGetText( EGAMETEXT.TITLE_USER_ID );

		//ユーザーID文字列がなければ空
		if( strText != string.Empty )
		{
			str = GameTextUtil.ConvTextTag( str, "<user_id>", strText );
		}
		else
		{
			str = string.Empty;
		}
		
		if( m_Label_UserID != null )
		{
			m_Label_UserID.text = str;
		}
	}

	/// <summary>
	/// ユーザー名文字列をセット
	/// </summary>
	public void SetUserNameText( string strName, string strID )
	{
		// The label is blanked unless the name, the ID and the template text are all non-empty.
		// Only then are both tags replaced.
		string	str = GameText.EasyGetText( EGAMETEXT.TITLE_USER_NAME );

		//ユーザー名がなければ空
		if( string.IsNullOrEmpty( strName ) )
		{
			str = string.Empty;
		}
		else if( string.IsNullOrEmpty( strID ) )
		{
			//IDがなければ空
			str = string.Empty;
		}
		else if( !string.IsNullOrEmpty( str ) )
		{
			str = GameTextUtil.ConvTextTag( str, "<user_name>", strName );
			str = GameTextUtil.ConvTextTag( str, "<user_id>", strID );
		}
		else
		{
			str = string.Empty;
		}
		
		if( m_Label_UserName != null )
		{
			m_Label_UserName.text = str;
		}
	}

	// Update is called once per frame
	public void Update()
	{
		// Only the opening and closing steps are checked here. ACQLOGO, ATTENTION and MAIN stay as
		// they are until the caller starts another stage.
		if( m_eStep == STEP.ACQLOGO_OPEN )
		{
			if( UIUtility.EasyCheckEndAnime( animation, "UITitleAcqLogo_Open" ) )
			{
				//オープンアニメ終わった
				m_IsAnimeEnd	= true;
				//ACQロゴ中
				m_eStep = STEP.ACQLOGO;
			}
		}
		else if( m_eStep == STEP.ATTENTION_OPEN )
		{
			if( UIUtility.EasyCheckEndAnime( animation, "UITitleAttention_Open" ) )
			{
				//オープンアニメ終わった
				m_IsAnimeEnd	= true;
				//警告中
				m_eStep = STEP.ATTENTION;
			}
		}
		else if( m_eStep == STEP.ATTENTION_CLOSE )
		{
			// The attention close ends in SLEEP rather than END, and IsEnd counts both as
			// finished.
			if( UIUtility.EasyCheckEndAnime( animation, "UITitleAttention_Close" ) )
			{
				//アニメ終わった
				m_IsAnimeEnd	= true;
				//何もない状態に戻る
				m_eStep = STEP.SLEEP;
			}
		}
		else if( m_eStep == STEP.MAIN_OPEN )
		{
			if( UIUtility.EasyCheckEndAnime( animation, "UITitleMain_Open" ) )
			{
				//オープンアニメ終わった
				m_IsAnimeEnd	= true;
				//メイン中
				m_eStep = STEP.MAIN;
			}
		}
		else if( m_eStep == STEP.MAIN )
		{
			//処理なし
		}
		else if( m_eStep == STEP.MAIN_CLOSE )
		{
			if( UIUtility.EasyCheckEndAnime( animation, "UITitleMain_Close" ) )
			{
				//クローズアニメ終わった
				m_IsAnimeEnd	= true;
				//終わり
				m_eStep = STEP.END;
			}
		}
	}

	/// <summary>
	/// タッチ取得
	/// </summary>
	public bool IsTouchStart()
	{
		return m_IsTouchStart;
	}

	/// <summary>
	/// アニメ終了したか
	/// </summary>
	public bool IsAnimeEnd()
	{
		return m_IsAnimeEnd;
	}

	/// <summary>
	/// 画面を消して良いかどうか
	/// </summary>
	public bool IsEnd()
	{
		if( m_eStep == STEP.END
		){
			//そのまま消して良い
			return true;
		}
		else
		{
			if( m_eStep == STEP.SLEEP )
			{
				return true;
			}
		}
		
		//次の演出中
		return false;
	}

	/// <summary>
	/// イベントOKボタンタッチ
	/// </summary>
	public override void OnClick_OK( GameObject go )
	{
		// Either button sets the touch flag and hides both buttons, so each stage takes one touch.
		// The flag stays set until the next Start or Close call clears it.
		m_IsTouchStart = true;
		m_ButtonCenter.SetActive( false );
		m_ButtonScene.SetActive( false );
	}

	/// <summary>
	/// イベント選択ボタンタッチ
	/// </summary>
	public override void OnClick_Select( GameObject go, int nID )
	{
		m_IsTouchStart = true;
		m_ButtonCenter.SetActive( false );
		m_ButtonScene.SetActive( false );
	}

	/// <summary>
	/// ACQLogo開始
	/// </summary>
	public void StartAcqLogo()
	{
		m_IsAnimeEnd	= false;
		m_IsTouchStart	= false;
		m_ButtonCenter.SetActive( false );
		m_ButtonScene.SetActive( true );

		m_AcqLogo.SetActive( true );
		m_TitleLogo.SetActive( false );
		m_Info.SetActive( false );
		
		UIUtility.EasyStartAnime( animation, "UITitleAcqLogo_Open", 0.0f, false );
		m_eStep = STEP.ACQLOGO_OPEN;
	}

	/// <summary>
	/// Attention開始
	/// </summary>
	public void StartAttention()
	{
		m_IsAnimeEnd	= false;
		m_IsTouchStart	= false;
		m_ButtonCenter.SetActive( false );
		m_ButtonScene.SetActive( true );

		m_AcqLogo.SetActive( true );
		m_TitleLogo.SetActive( false );
		m_Info.SetActive( false );
		
		UIUtility.EasyStartAnime( animation, "UITitleAttention_Open", 0.0f, false );
		m_eStep = STEP.ATTENTION_OPEN;
	}

	/// <summary>
	/// Attention終了
	/// </summary>
	public void CloseAttention()
	{
		// Shows the world background again, which Start had hidden.
		UIManager.EasyActiveWorldBG( true );
		m_IsAnimeEnd	= false;
		m_IsTouchStart	= false;
		m_ButtonCenter.SetActive( false );
		m_ButtonScene.SetActive( false );

		m_AcqLogo.SetActive( true );
		m_TitleLogo.SetActive( false );
		m_Info.SetActive( false );
		
		UIUtility.EasyStartAnime( animation, "UITitleAttention_Close", 0.0f, false );
		m_eStep = STEP.ATTENTION_CLOSE;
	}
	
	/// <summary>
	/// Main開始
	/// ゲーム起動時はオープンアニメを鳴らさない
	/// </summary>
	public void StartMain( bool bOpenAnime )
	{
		m_IsAnimeEnd	= false;
		m_IsTouchStart	= false;
		m_ButtonCenter.SetActive( true );
		m_ButtonScene.SetActive( true );

		m_AcqLogo.SetActive( true );
		m_TitleLogo.SetActive( true );
		m_Info.SetActive( true );
		
		// With bOpenAnime false, the step is still set to MAIN_OPEN. Leaving that step then
		// depends on what EasyCheckEndAnime reports for a clip that was never started.
		if( bOpenAnime )
		{
			//ゲーム開始以外の場合はオープンアニメを鳴らす
			UIUtility.EasyStartAnime( animation, "UITitleMain_Open", 0.0f, false );
		}

		//広告サイズ分換算
		if( m_cColliderScreen != null
			&& NoahHandler.s_fBannerSizeY > 0.0f
		){
			// Shrinks the screen collider by the banner height. Example: with Screen.height 1280,
			// s_fNGUIScreenWidth 640 and a 100-pixel banner, the scale is 2, the height becomes
			// 590 units and the centre y becomes 25. For a full-screen collider centred at 0, that
			// raises the bottom edge by 50 units and leaves the top where it was.
			float	fUnitScreenSize = Screen.height / UtilityManager.s_fNGUIScreenWidth;
			float	fColliderSize = ( Screen.height - NoahHandler.s_fBannerSizeY ) / fUnitScreenSize;
			float	fOffset = NoahHandler.s_fBannerSizeY / fUnitScreenSize / 2.0f;
			m_cColliderScreen.center = new Vector3( m_cColliderScreen.center.x, fOffset, m_cColliderScreen.center.z );
			m_cColliderScreen.size = new Vector3( m_cColliderScreen.size.x, fColliderSize, m_cColliderScreen.size.z );
		}

		m_eStep = STEP.MAIN_OPEN;
	}

	/// <summary>
	/// クローズ
	/// </summary>
	public void Close()
	{
		// Only the main steps start the closing animation; in any other step Close does nothing.
		// Calling it again during MAIN_CLOSE starts the clip again.
		switch( m_eStep )
		{
		case STEP.MAIN_OPEN:
		case STEP.MAIN:
		case STEP.MAIN_CLOSE:
			{
				m_IsAnimeEnd	= false;
				m_IsTouchStart	= false;

				// Only m_AcqLogo and the buttons are hidden here; the title logo and info stay on
				// for the closing animation.
				m_AcqLogo.SetActive( false );
				m_ButtonCenter.SetActive( false );
				m_ButtonScene.SetActive( false );
		
				UIUtility.EasyStartAnime( animation, "UITitleMain_Close", 0.0f, false );
				m_eStep = STEP.MAIN_CLOSE;
			}
			break;
		
		default:
			break;
		}
	}
}
