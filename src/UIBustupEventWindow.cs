using UnityEngine;

/// <summary>
/// 立ち絵イベントウィンドウ.
/// The window BustupEventManager drives through the static Easy* calls: a character portrait on
/// the left and on the right that slides in from its side of the screen (fading as well when
/// asked) and back out, a still picture over an optional black background, the message text and
/// the skip button. A tap on the window goes to BustupEventManager.Easy_OnClick_Wait, a tap on a
/// button whose name holds "Skip" to Easy_OnClick_Skip. In auto step mode a line stays for its own
/// time. Like the manager it is kept across scene loads. Portraits load from
/// ResourcesDefine.BUSTUP_CHARA_BASE + the chara row's Tex, stills from BUSTUP_EVENT_STILL + Tex.
/// </summary>
public class UIBustupEventWindow : UIPartsBase
{
	/// <summary>
	/// 立ち絵の位置.
	/// </summary>
	public enum EPLACE
	{
		eLEFT,
		eRIGHT,
		eMAX,
	}

	private const int	STEP_TYPE_AUTO		= 1;		// ステップ種類 (0 タップ待ち, 1 オート)
	private const float	CHARA_MOVE_TIME		= 0.3f;		// 立ち絵の出入り時間(秒)
	private const float	CHARA_MOVE_X		= 400.0f;	// 立ち絵が画面外から入る距離
	private const float	STILL_FADE_TIME		= 1.0f;		// スチルのフェード時間(秒)
	private const float	SKIP_OUT_TIME		= 0.3f;		// スキップボタンが消える時間(秒)
	private const float	AUTO_LINE_TIME		= 2.0f;		// オートで1行を出す時間(秒、指定なしの時)

	[SerializeField]
	private UITexture	m_cCharaLeft;		// 左の立ち絵
	[SerializeField]
	private UITexture	m_cCharaRight;		// 右の立ち絵
	[SerializeField]
	private UITexture	m_cStill;			// スチル
	[SerializeField]
	private UISprite	m_cStillBlack;		// スチルの黒背景
	[SerializeField]
	private UISprite	m_cMessageWindow;	// メッセージ枠
	[SerializeField]
	private UILabel		m_cMessage;			// メッセージ
	[SerializeField]
	private UIButton	m_cSkipButton;		// スキップボタン

	private static UIBustupEventWindow s_cInstance = null;

	private UITexture[]	m_acChara		= new UITexture[(int)EPLACE.eMAX];
	private Vector3[]	m_avCharaPos	= new Vector3[(int)EPLACE.eMAX];	// 立ち位置
	private bool[]		m_abCharaIn		= new bool[(int)EPLACE.eMAX];		// 出ている(出ていく途中は false)
	private bool[]		m_abCharaFade	= new bool[(int)EPLACE.eMAX];		// 出入りにフェードを伴う
	private float[]		m_afCharaRate	= new float[(int)EPLACE.eMAX];		// 0 画面外 ～ 1 立ち位置

	private bool		m_bStillIn;
	private bool		m_bStillBlack;
	private float		m_fStillRate;		// 0 非表示 ～ 1 表示

	private bool		m_bEventExec;		// イベント中(閉じきるまで)
	private bool		m_bEventEnd;		// 閉じている途中
	private bool		m_bMoving;			// 立ち絵・スチルが動いている
	private bool		m_bSkipShow;		// スキップボタン表示
	private bool		m_bSkipEnable;		// スキップボタン受付
	private float		m_fSkipOutTimer;
	private int			m_nStepType;
	private float		m_fAutoTimer;		// オートで今の行を出しておく残り時間

	//=========================================================================
	// Easy (static)
	//=========================================================================

	public static void EasyReset()
	{
		if( s_cInstance != null )
		{
			s_cInstance.ResetWindow();
		}
	}

	public static void EasyEventStart()
	{
		if( s_cInstance != null )
		{
			s_cInstance.EventStart();
		}
	}

	public static void EasyEventEnd()
	{
		if( s_cInstance != null )
		{
			s_cInstance.EventEnd();
		}
	}

	/// <summary>
	/// イベント中か. True from EventStart until everything has gone out after EventEnd.
	/// </summary>
	public static bool EasyGetEventExec()
	{
		if( s_cInstance == null )
		{
			return false;
		}
		return s_cInstance.m_bEventExec;
	}

	public static void EasySetInputEnable( bool bFlag )
	{
		if( s_cInstance != null )
		{
			s_cInstance.SetLockClick( !bFlag );
		}
	}

	public static void EasySetStepType( int nStepType )
	{
		if( s_cInstance != null )
		{
			s_cInstance.m_nStepType = nStepType;
		}
	}

	/// <summary>
	/// オートで次へ進んでよいか. True once the line's time is up and nothing is moving; without a
	/// window nothing holds the event up.
	/// </summary>
	public static bool EasyGetAutoModeComplete()
	{
		if( s_cInstance == null )
		{
			return true;
		}
		return s_cInstance.m_fAutoTimer <= 0.0f && !s_cInstance.m_bMoving;
	}

	/// <summary>
	/// 立ち絵を出す. nCharaID is a BustupEventCharaID; a portrait already standing there only
	/// changes its picture. strText becomes the message (empty clears it); fValue is how long the
	/// line stays in auto mode (0 or less: the default time).
	/// </summary>
	public static void EasyProc_EasyCharaIn( EPLACE ePlace, int nCharaID, string strText, float fValue, bool bWithFade )
	{
		if( s_cInstance != null )
		{
			s_cInstance.CharaIn( ePlace, nCharaID, strText, fValue, bWithFade );
		}
	}

	public static void EasyProc_EasyCharaOut( EPLACE ePlace, bool bWithFade )
	{
		if( s_cInstance != null )
		{
			s_cInstance.m_abCharaIn[(int)ePlace] = false;
			s_cInstance.m_abCharaFade[(int)ePlace] = bWithFade;
		}
	}

	/// <summary>
	/// スチルを出す. bBlack puts the black background behind it, bNoFade shows it at once.
	/// </summary>
	public static void EasyProc_EasyStillIn( BustupEventStillID.EBESTILL eStill, string strText, bool bBlack, bool bNoFade )
	{
		if( s_cInstance != null )
		{
			s_cInstance.StillIn( eStill, strText, bBlack, bNoFade );
		}
	}

	/// <summary>
	/// スチルを消す. bBlack fades the black background out with it, bNoFade hides it at once.
	/// </summary>
	public static void EasyProc_EasyStillOut( bool bBlack, bool bNoFade )
	{
		if( s_cInstance != null )
		{
			s_cInstance.m_bStillIn = false;
			s_cInstance.m_bStillBlack = bBlack;
			if( bNoFade )
			{
				s_cInstance.m_fStillRate = 0.0f;
			}
		}
	}

	/// <summary>
	/// スキップ区間の始まり: the skip button shows and takes taps.
	/// </summary>
	public static void EasyProc_EasySkipIn()
	{
		if( s_cInstance != null )
		{
			s_cInstance.m_bSkipShow = true;
			s_cInstance.m_bSkipEnable = true;
		}
	}

	public static void EasySetSkipButtonEnable( bool bFlag )
	{
		if( s_cInstance != null )
		{
			s_cInstance.m_bSkipEnable = bFlag;
		}
	}

	/// <summary>
	/// スキップボタンを下げる. EasyGetSkipOutExec stays true while it goes.
	/// </summary>
	public static void EasySkipOut()
	{
		if( s_cInstance != null )
		{
			s_cInstance.m_fSkipOutTimer = s_cInstance.m_bSkipShow ? SKIP_OUT_TIME : 0.0f;
			s_cInstance.m_bSkipShow = false;
			s_cInstance.m_bSkipEnable = false;
		}
	}

	public static bool EasyGetSkipOutExec()
	{
		if( s_cInstance == null )
		{
			return false;
		}
		return s_cInstance.m_fSkipOutTimer > 0.0f;
	}

	//=========================================================================
	// 処理
	//=========================================================================

	protected override void Awake()
	{
		// The first window is the one the static calls reach.
		if( s_cInstance == null )
		{
			s_cInstance = this;
			DontDestroyOnLoad( gameObject );
		}
		m_acChara[(int)EPLACE.eLEFT] = m_cCharaLeft;
		m_acChara[(int)EPLACE.eRIGHT] = m_cCharaRight;
		for( int i = 0; i < (int)EPLACE.eMAX; i++ )
		{
			m_avCharaPos[i] = m_acChara[i].transform.localPosition;
		}
		base.Awake();
	}

	private void Start()
	{
		m_eState = STATE.Close;
		ResetWindow();
	}

	/// <summary>
	/// 全部消す. Portraits, still, message and skip button go at once.
	/// </summary>
	private void ResetWindow()
	{
		for( int i = 0; i < (int)EPLACE.eMAX; i++ )
		{
			m_abCharaIn[i] = false;
			m_afCharaRate[i] = 0.0f;
		}
		m_bStillIn = false;
		m_fStillRate = 0.0f;
		m_cMessage.text = string.Empty;
		m_bSkipShow = false;
		m_bSkipEnable = false;
		m_fSkipOutTimer = 0.0f;
		m_nStepType = BustupEventListDB.STEP_NORMAL;
		m_fAutoTimer = 0.0f;
		m_bEventEnd = false;
		m_bMoving = false;
		ApplyView();
	}

	private void EventStart()
	{
		m_bEventExec = true;
		m_bEventEnd = false;
		ChangeState( STATE.Open );
		ApplyView();
	}

	/// <summary>
	/// Sends the portraits and the still out; the window closes when they are gone.
	/// </summary>
	private void EventEnd()
	{
		for( int i = 0; i < (int)EPLACE.eMAX; i++ )
		{
			m_abCharaIn[i] = false;
		}
		m_bStillIn = false;
		m_cMessage.text = string.Empty;
		m_fAutoTimer = 0.0f;
		m_bEventEnd = true;
	}

	private void CharaIn( EPLACE ePlace, int nCharaID, string strText, float fValue, bool bWithFade )
	{
		int nPlace = (int)ePlace;
		BustupEventCharaInfo cInfo = BustupEventCharaDB.GetInfo( nCharaID );
		if( cInfo != null )
		{
			m_acChara[nPlace].mainTexture = Resources.Load( ResourcesDefine.BUSTUP_CHARA_BASE + cInfo.Tex, typeof(Texture2D) ) as Texture2D;
		}
		if( !m_abCharaIn[nPlace] )
		{
			m_abCharaIn[nPlace] = true;
			m_abCharaFade[nPlace] = bWithFade;
		}

		m_cMessage.text = strText;
		m_fAutoTimer = 0.0f;
		if( !string.IsNullOrEmpty( strText ) )
		{
			m_fAutoTimer = ( fValue > 0.0f ) ? fValue : AUTO_LINE_TIME;
		}
	}

	private void StillIn( BustupEventStillID.EBESTILL eStill, string strText, bool bBlack, bool bNoFade )
	{
		BustupEventStillInfo cInfo = BustupEventStillDB.GetInfo_FromKey( eStill );
		m_cStill.mainTexture = Resources.Load( ResourcesDefine.BUSTUP_EVENT_STILL + cInfo.Tex, typeof(Texture2D) ) as Texture2D;
		m_bStillIn = true;
		m_bStillBlack = bBlack;
		if( bNoFade )
		{
			m_fStillRate = 1.0f;
		}
		m_cMessage.text = strText;
	}

	private void Update()
	{
		if( !m_bEventExec && m_fSkipOutTimer <= 0.0f )
		{
			return;
		}

		float fDelta = GlobalParam.s_DeltaTime;
		bool bMove = false;
		for( int i = 0; i < (int)EPLACE.eMAX; i++ )
		{
			m_afCharaRate[i] = Approach( m_afCharaRate[i], m_abCharaIn[i], fDelta / CHARA_MOVE_TIME );
			bMove |= ( m_afCharaRate[i] != ( m_abCharaIn[i] ? 1.0f : 0.0f ) );
		}
		m_fStillRate = Approach( m_fStillRate, m_bStillIn, fDelta / STILL_FADE_TIME );
		bMove |= ( m_fStillRate != ( m_bStillIn ? 1.0f : 0.0f ) );
		m_bMoving = bMove;

		if( m_fSkipOutTimer > 0.0f )
		{
			m_fSkipOutTimer -= fDelta;
		}
		if( m_nStepType == STEP_TYPE_AUTO && m_fAutoTimer > 0.0f )
		{
			m_fAutoTimer -= fDelta;
		}

		// 閉じきった
		if( m_bEventEnd && !bMove )
		{
			m_bEventEnd = false;
			m_bEventExec = false;
			ChangeState( STATE.Close );
		}

		ApplyView();
	}

	private static float Approach( float fRate, bool bIn, float fStep )
	{
		return bIn ? Mathf.Clamp01( fRate + fStep ) : Mathf.Clamp01( fRate - fStep );
	}

	/// <summary>
	/// 表示に反映. A portrait stands at its place at rate 1 and is CHARA_MOVE_X off to its side at
	/// rate 0.
	/// </summary>
	private void ApplyView()
	{
		for( int i = 0; i < (int)EPLACE.eMAX; i++ )
		{
			float fRate = m_afCharaRate[i];
			float fSide = ( i == (int)EPLACE.eLEFT ) ? -1.0f : 1.0f;
			UITexture cChara = m_acChara[i];
			cChara.enabled = ( fRate > 0.0f );
			cChara.alpha = m_abCharaFade[i] ? fRate : 1.0f;
			cChara.transform.localPosition = m_avCharaPos[i] + new Vector3( fSide * CHARA_MOVE_X * ( 1.0f - fRate ), 0.0f, 0.0f );
		}

		m_cStill.enabled = ( m_fStillRate > 0.0f );
		m_cStill.alpha = m_fStillRate;
		m_cStillBlack.enabled = ( m_bStillBlack && m_fStillRate > 0.0f );
		m_cStillBlack.alpha = m_fStillRate;

		bool bMessage = !string.IsNullOrEmpty( m_cMessage.text );
		m_cMessage.enabled = bMessage;
		m_cMessageWindow.enabled = bMessage;

		m_cSkipButton.gameObject.SetActive( m_bSkipShow );
		m_cSkipButton.isEnabled = m_bSkipEnable;
	}

	/// <summary>
	/// タップ. The skip button skips while it takes taps; any other tap steps the event on.
	/// </summary>
	public override void OnClick_Misc( GameObject obj )
	{
		if( obj.name.Contains( "Skip" ) )
		{
			if( m_bSkipShow && m_bSkipEnable )
			{
				m_bSkipEnable = false;
				BustupEventManager.Easy_OnClick_Skip();
			}
		}
		else
		{
			BustupEventManager.Easy_OnClick_Wait();
		}
	}
}
