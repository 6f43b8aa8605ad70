#if !BATTLE_SERVER

using System;
using UnityEngine;

/// <summary>
/// UIパーツベース.
/// </summary>
[RequireComponent(typeof(Animation))]
public class UIPartsBase : MonoBehaviour
{
	/// <summary>
	/// UIの状態タイプ.
	/// </summary>
	public enum STATE
	{
		NON = -1,

		Open = 0,
		Close,
		Back,
		Next,
		OK,
		Cancel,
		Up,
		Down,
		Icon,
		Select,
		Category,
		Wait,

		RUN = Open,
	}

	public const int PARTS_NUMBER_ERROR = -1;

	[SerializeField]
	private bool m_bEnableInAnimating = false;

	[SerializeField]
	private bool m_bInitHidePosition = false;
	[SerializeField]
	protected STATE			m_eState			= STATE.NON;				// 現在状態

	private AnimationState	m_CurAnimState		= null;						// 現在実行中のアニメーション
	private float			m_fCurAnimTime		= 0.0f;						// 実行時間
	private bool			m_bEnbaleSameFrameClicked = false;				// 同一フレーム中のクリック時の処理を実行するか

	private bool			m_bLockClick		= false;					// クリックを受け付けるか
	private bool			m_bRequestAwake = false;

	private EUI_TYPE		m_eUISceneType		= EUI_TYPE.eUINONE;			// シーンの形式識別リテラル

	private bool			m_bEnablePanelAndSprite = true;					// UIのActiveフラグ

	private static Vector3	s_cHidePos			= new Vector3( 10000, 10000, 0 );	// パーツが退避する座標
	private static bool		s_bClicked			= false;					// 同フレーム中にクリックされたかどうかのフラグ

	/// <summary>
	/// 現在の状態を返す.
	/// </summary>
	public STATE GetState()
	{
		return m_eState;
	}
	/// <summary>
	/// UIクリック受付設定.
	/// trueにするとそのUIはクリックを受け付けなくなる.
	/// </summary>
	public void SetLockClick( bool bLock )
	{
		m_bLockClick = bLock;
	}

	/// <summary>
	/// UIクリック受付設定.
	/// trueならそのUIはクリックを受け付けない.
	/// </summary>
	public bool GetLockClick()
	{
		return m_bLockClick;
	}

	/// <summary>
	/// UIのシーンタイプを取得.
	/// </summary>
	public EUI_TYPE GetUISceneType()
	{
		return m_eUISceneType;
	}

	/// <summary>
	/// UIのシーンタイプをセット.
	/// </summary>
	public void SetUISceneType( EUI_TYPE eType )
	{
		m_eUISceneType = eType;
	}

	/// <summary>
	/// UIのAwake要求.
	/// </summary>
	public void RequestAwake()
	{
		m_bRequestAwake = true;
	}

	/// <summary>
	/// 同一フレーム中にクリックされた時の処理を実行するかを設定.
	/// </summary>
	public void SetEnableSameFrameClicked( bool bEnable )
	{
		m_bEnbaleSameFrameClicked = bEnable;
	}

	/// <summary>
	/// アニメーション中に表示されたままにするかを返す.
	/// </summary>
	public bool GetEnableInAnimating() {
		return m_bEnableInAnimating;
	}

	/// <summary>
	/// 初期化.
	/// </summary>
	protected virtual void Awake()
	{
		// UIButtonに対応するOnClick()を登録する
		SetupUIButton( gameObject );
		
		if( m_eState != STATE.NON )
		{
			ChangeState( m_eState );
		}

		if( m_bInitHidePosition ) {
			transform.localPosition = s_cHidePos;
			SetEnablePanelAndSprite( false );
		}

		m_bRequestAwake = false;
	}

	protected virtual void OnDestroy()
	{
		if( m_eUISceneType != EUI_TYPE.eUINONE )
		{
			UISceneManager.RemoveUIData( m_eUISceneType );
		}
	}

	/// <summary>
	/// UI起動時通知.
	/// </summary>
	public virtual void UIStart()
	{
	}

	/// <summary>
	/// UI終了時通知.
	/// </summary>
	public virtual void UIClose()
	{
	}
	/// <summary>
	/// 無ゲームマネー時ダイアログ.
	/// </summary>
	public void UIDialogShow_NoGameMoney( int nShort, Action<bool> OnDialog )
	{
		string strMessage = GameText.EasyGetText( EGAMETEXT.CL_NO_GAMEMONEY );
		// 差額が０なら差額項目を付けない
		if( nShort > 0 )
		{
			string strTag = GameText.EasyGetText( EGAMETEXT.TAG_MONEY );
			strTag = GameTextUtil.ConvTextTag( strTag, "<money_num>", nShort.ToString() );
			strMessage = GameTextUtil.ConvTextTag( strMessage, "<money>", strTag );
		}
		else
		{
			strMessage = GameTextUtil.ConvTextTag( strMessage, "<money>", string.Empty );
		}

		UIDialogShow2(GameText.EasyGetText(EGAMETEXT.DIALOG_CONFIRM_TITLE), strMessage, GameText.EasyGetText(EGAMETEXT.YES), SoundLabel.SE.ENTER01, GameText.EasyGetText(EGAMETEXT.NO), SoundLabel.SE.CANCEL01, OnDialog);
	}
	/// <summary>
	/// 無ゲームペイドポイント時ダイアログ.
	/// </summary>
	public void UIDialogShow_NoPaidPoint( int nShort, Action<bool> OnDialog )
	{
		string strMessage = GameText.EasyGetText( EGAMETEXT.CL_NO_POINT );
		// 差額が０なら差額項目を付けない
		if( nShort > 0 )
		{
			string strTag = GameText.EasyGetText( EGAMETEXT.TAG_PAID );
			strTag = GameTextUtil.ConvTextTag( strTag, "<paid_num>", nShort.ToString() );
			strMessage = GameTextUtil.ConvTextTag( strMessage, "<paid>", strTag );
		}
		else
		{
			strMessage = GameTextUtil.ConvTextTag( strMessage, "<paid>", string.Empty );
		}

		UIDialogShow2(GameText.EasyGetText(EGAMETEXT.DIALOG_CONFIRM_TITLE), strMessage, GameText.EasyGetText(EGAMETEXT.YES), SoundLabel.SE.ENTER01, GameText.EasyGetText(EGAMETEXT.NO), SoundLabel.SE.CANCEL01, OnDialog);
	}

	/// <summary>
	/// OKダイアログ呼び出し.
	/// </summary>
	public void UIDialogShow1(EGAMETEXT eTitle, EGAMETEXT eMessage, EGAMETEXT eOK, Action<bool> OnDialog = null)
	{
		UIDialogShow1( GameText.EasyGetText( eTitle ), GameText.EasyGetText( eMessage ), GameText.EasyGetText( eOK ), OnDialog );
	}
	public void UIDialogShow1(EGAMETEXT eTitle, string strMessage, EGAMETEXT eOK, Action<bool> OnDialog = null)
	{
		UIDialogShow1( GameText.EasyGetText( eTitle ), strMessage, GameText.EasyGetText( eOK ), OnDialog );
	}
	public void UIDialogShow1( string strTitle, string strMessage, string strOK, Action<bool> OnDialog = null )
	{
		UISystemDialog cSystemDialog = MonoBehaviourSingleton<UIManager>.Instance.GetSystemDialog();
		if (cSystemDialog == null) {
			DBGLog.Error("[ERROR] UIPartsBase.UIDialogShow1() : UISystemDialog is null...");
			return;
		}
		if (!cSystemDialog.gameObject.activeSelf) {
			cSystemDialog.gameObject.SetActive (true);
		}
		cSystemDialog.ShowButton1 (strTitle, strMessage, strOK, OnDialog);
	}

	/// <summary>
	/// OK／CANCELダイアログ呼び出し.
	/// </summary>
	public void UIDialogShow2(EGAMETEXT eTitle, EGAMETEXT eMessage, EGAMETEXT eOK, EGAMETEXT eCancel, Action<bool> OnDialog = null)
	{
		UIDialogShow2(GameText.EasyGetText(eTitle), GameText.EasyGetText(eMessage), GameText.EasyGetText(eOK), SoundLabel.SE.ENTER01, GameText.EasyGetText(eCancel), SoundLabel.SE.CANCEL01, OnDialog);
	}
	public void UIDialogShow2(EGAMETEXT eTitle, EGAMETEXT eMessage, EGAMETEXT eOK, SoundLabel.SE eSEOK, EGAMETEXT eCancel, SoundLabel.SE eSECancel, Action<bool> OnDialog = null)
	{
		UIDialogShow2(GameText.EasyGetText(eTitle), GameText.EasyGetText(eMessage), GameText.EasyGetText(eOK), eSEOK, GameText.EasyGetText(eCancel), eSECancel, OnDialog);
	}
	public void UIDialogShow2(EGAMETEXT eTitle, string strMessage, EGAMETEXT eOK, EGAMETEXT eCancel, Action<bool> OnDialog = null)
	{
		UIDialogShow2(GameText.EasyGetText(eTitle), strMessage, GameText.EasyGetText(eOK), SoundLabel.SE.ENTER01, GameText.EasyGetText(eCancel), SoundLabel.SE.CANCEL01, OnDialog);
	}
	public void UIDialogShow2(string strTitle, string strMessage, string strOK, SoundLabel.SE eSEOK, string strCancel, SoundLabel.SE eSECancel, Action<bool> OnDialog = null)
	{
		UISystemDialog systemDialog = MonoBehaviourSingleton<UIManager>.Instance.GetSystemDialog();
		if (systemDialog == null) {
			DBGLog.Error("[ERROR] UIPartsBase.UIDialogShow2() : UISystemDialog is null...");
			return;
		}
		if (!systemDialog.gameObject.activeSelf) {
			systemDialog.gameObject.SetActive (true);
		}
		systemDialog.ShowButton2 (strTitle, strMessage, strOK, eSEOK, strCancel, eSECancel, OnDialog);
	}

	/// <summary>
	/// UIButtonに対応するOnClick()を登録する
	/// </summary>
	private void SetupUIButton(GameObject gobj)
	{
		// gobjにコンポーネントが追加されているか
		UIButton btn = gobj.GetComponent<UIButton>();
		if (btn) {
			EventDelegate ev = new EventDelegate(this, "OnClick");
			ev.parameters[0] = new EventDelegate.Parameter(gobj, "obj");
			EventDelegate.Add(btn.onClick, ev);
		}
		// 子もチェックしてみる
		for (int i=0; i<gobj.transform.childCount; i++) {
			SetupUIButton(gobj.transform.GetChild(i).gameObject);
		}
	}

	/// <summary>
	/// 更新.
	/// </summary>
	private void LateUpdate()
	{
		if (!s_bClicked)
		{
			// アンドロイドのBackキーをエミュレート
			if (m_bEnablePanelAndSprite && m_eState != STATE.Close && m_eState != STATE.NON)
			{
				if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
				{
					if (Input.GetKey(KeyCode.Escape))
					{
						OnClick_AndroidBack();
					}
				}
			}
		}
		else
		{
			s_bClicked = false;
		}

		if(m_eState == STATE.Close && !IsAnimationPlaying() && m_bEnablePanelAndSprite)
		{
			// 隠し離すまで
			SetEnablePanelAndSprite( false );
			// 楽なので画面外に強制移動
			MoveToOutOfScreen();
		}

		if( m_CurAnimState != null )
		{
			m_fCurAnimTime += GlobalParam.s_DeltaTime;
		}
	}

	public bool IsExec()
	{
		if( m_eState == STATE.NON && m_bRequestAwake == false )
		{
			return false;
		}
		if( m_eState == STATE.Close && !IsAnimationPlaying() )
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// UIボタンクリック時の処理
	/// </summary>
	private void OnClick(GameObject obj)
	{
		if( m_bLockClick )
		{
			return;
		}

		if( s_bClicked && !m_bEnbaleSameFrameClicked )
		{
			return;
		}

		if( GetState() == UIPartsBase.STATE.Close && IsAnimationPlaying() )
		{
			return;
		}

		s_bClicked = true;

		// 名前で判断してコールバックメソッドを呼び出し
		if (obj.name.Contains("Back"))
		{
			OnClick_Back(obj);
		}
		else if (obj.name.Contains("Next"))
		{
			OnClick_Next(obj);
		}
		else if (obj.name.Contains("Cancel"))
		{
			OnClick_Cancel(obj);
		}
		else if (obj.name.Contains("OK"))
		{
			OnClick_OK(obj);
		}
		else if (obj.name.Contains("Open"))
		{
			OnClick_Open(obj);
		}
		else if (obj.name.Contains("Close"))
		{
			OnClick_Close(obj);
		}
		else if (obj.name.Contains("Select"))
		{
			int nNum = -1;
			if(!int.TryParse(obj.name.Substring(obj.name.Length - 2), out nNum))
			{
				nNum = -1;
			}
				
			OnClick_Select(obj, nNum);
		}
		else if (obj.name.Contains("Category"))
		{
			int nNum = -1;
			if(!int.TryParse(obj.name.Substring(obj.name.Length - 2), out nNum))
			{
				nNum = -1;
			}
			
			OnClick_Category(obj, nNum);
		}
		else if (obj.name.Contains("Icon"))
		{
			int nNum = -1;
			if(!int.TryParse(obj.name.Substring(Math.Max(0, obj.name.Length - 5)), out nNum))
			{
				nNum = -1;
			}
			
			OnClick_Icon(obj, nNum);
		}
		else if (obj.name.Contains("Up"))
		{
			OnClick_Up(obj);
		}
		else if (obj.name.Contains("Down"))
		{
			OnClick_Down(obj);
		}
		else
		{
			OnClick_Misc(obj);
		}
	}

	/// <summary>
	/// UIボタンクリック時の処理.
	/// 子で再定義してください.
	/// </summary>
	public virtual void OnClick_Misc(GameObject obj)
	{
	}

	/// <summary>
	/// UIボタンクリック時の処理.
	/// 子で再定義してください.
	/// </summary>
	public virtual void OnClick_OK(GameObject obj)
	{
		ChangeState(STATE.OK);
	}

	/// <summary>
	/// UIボタンクリック時の処理.
	///  子で再定義してください.
	/// </summary>
	public virtual void OnClick_Cancel(GameObject obj)
	{
		ChangeState(STATE.Cancel);
	}

	/// <summary>
	/// UIボタンクリック時の処理.
	/// 子で再定義してください.
	/// </summary>
	public virtual void OnClick_Open(GameObject obj)
	{
		ChangeState(STATE.Open);
	}

	/// <summary>
	/// UIボタンクリック時の処理.
	/// 子で再定義してください.
	/// </summary>
	public virtual void OnClick_Close(GameObject obj)
	{
		ChangeState(STATE.Close);
	}

	/// <summary>
	/// UIボタンクリック時の処理.
	/// 子で再定義してください.
	/// </summary>
	public virtual void OnClick_Back(GameObject obj)
	{
		ChangeState(STATE.Back);
	}

	/// <summary>
	/// UIボタンクリック時の処理
	/// 子で再定義してください.
	/// </summary>
	public virtual void OnClick_Next(GameObject obj)
	{
		ChangeState(STATE.Next);
	}

	/// <summary>
	/// UIボタンクリック時の処理
	/// 子で再定義してください.
	/// </summary>
	public virtual void OnClick_Select(GameObject obj, int nNum)
	{
		ChangeState(STATE.Select, nNum);
	}

	/// <summary>
	/// UIボタンクリック時の処理
	/// 子で再定義してください.
	/// </summary>
	public virtual void OnClick_Category(GameObject obj, int nNum)
	{
		ChangeState(STATE.Category, nNum);
	}

	/// <summary>
	/// UIボタンクリック時の処理
	/// 子で再定義してください.
	/// </summary>
	public virtual void OnClick_Icon(GameObject obj, int nNum)
	{
		ChangeState(STATE.Icon, nNum);
	}

	/// <summary>
	/// UIボタンクリック時の処理
	/// 子で再定義してください.
	/// </summary>
	public virtual void OnClick_Down(GameObject obj)
	{
		ChangeState(STATE.Down);
	}

	/// <summary>
	/// UIボタンクリック時の処理
	/// 子で再定義してください.
	/// </summary>
	public virtual void OnClick_Up(GameObject obj)
	{
		ChangeState(STATE.Up);
	}

	public virtual void OnClick_AndroidBack()
	{
	}

	/// <summary>
	/// 状態変更.
	/// </summary>
	public void ChangeState(STATE eState)
	{
		SetEnablePanelAndSprite( true );

		m_eState = eState;
		m_CurAnimState = null;
		if(eState < 0 || eState > STATE.Category)
		{
			return;
		}
		string animeName = eState.ToString();
		foreach(AnimationState animState in animation)
		{
			if(animState.name.Contains(animeName))
			{
				animation.Stop ();
				animation.Play(animState.name);

				m_CurAnimState = animState;
				m_fCurAnimTime = 0.0f;

				break;
			}
		}
	}

	/// <summary>
	/// STATE.SelectかSTATE.Iconかをナンバー情報を加味して使い分ける.
	/// </summary>
	public void ChangeState( STATE eState, int nNum )
	{
		m_eState = eState;
		m_CurAnimState = null;
		if(eState < 0 || eState > STATE.Category)
		{
			return;
		}
		string animeName = eState.ToString();
		string strNum = nNum.ToString();
		if (nNum < 10) {
			strNum = "0" + strNum;
		}
		foreach(AnimationState animState in animation)
		{
			if(animState.name.Contains(animeName))
			{
				bool play = false;
				if( nNum == PARTS_NUMBER_ERROR )
				{// State.x01のようなパーツナンバーが違和感のあるやつ
					int nDummy;
					play = !int.TryParse( animState.name.Substring( animState.name.Length - 2 ), out nDummy );
				}
				else
				{// State.x01のようなナンバー付きパーツ
					play = animState.name.Contains( strNum );
				}

				if( play )
				{
					animation.Play(animState.name);
					m_CurAnimState = animState;
					m_fCurAnimTime = 0.0f;

					break;
				}
			}
		}
	}

	/// <summary>
	/// アニメーション実行中かどうかを返す.
	/// </summary>
	public bool IsAnimationPlaying()
	{
		if( m_CurAnimState == null )
		{
			return false;
		}
		return m_fCurAnimTime < m_CurAnimState.length;
	}

	/// <summary>
	/// 画面外に強制移動させる.
	/// </summary>
	public void MoveToOutOfScreen()
	{
		if(animation != null)
		{
			animation.Stop();
		}
		
		transform.localPosition = s_cHidePos;
	}

	/// <summary>
	/// UIのActive管理.
	/// </summary>
	public void SetEnablePanelAndSprite(bool bEnable)
	{
		if( m_bEnablePanelAndSprite != bEnable )
		{
			m_bEnablePanelAndSprite = bEnable;
			DoSetEnableSprite( bEnable, transform );
		}
	}
	private void DoSetEnableSprite(bool bEnable, Transform trn)
	{
		if( !bEnable || !trn.name.Contains( "Hide_" ) )
		{
			UISprite cUISprite = trn.GetComponent<UISprite>();
			if( cUISprite != null )
			{
				cUISprite.enabled = bEnable;
			}
			UILabel cUILabel = trn.GetComponent<UILabel>();
			if( cUILabel != null )
			{
				cUILabel.enabled = bEnable;
			}
			UIPanel cUIPanel = trn.GetComponent<UIPanel>();
			if( cUIPanel != null )
			{
				cUIPanel.enabled = bEnable;
				cUIPanel.Refresh();
			}
		}
		
		for( int i=0; i < trn.childCount; i++ )
		{
			DoSetEnableSprite( bEnable, trn.GetChild( i ) );
		}
	}

	public float GetCurAnimLength()
	{
		return m_CurAnimState!=null ? m_CurAnimState.length : 0.0f;
	}
}

#endif
