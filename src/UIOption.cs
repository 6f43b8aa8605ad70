/*
 * Runs the options window, which has two volume sliders and three on/off choices. The choices are
 * edited on a working copy of the option data, which is then either saved or discarded. Anime_Open
 * reads the stored options twice, once as an untouched original and once as the working copy,
 * pushes them into the cursors and buttons, and enters eEXEC. While in eEXEC, Update copies both
 * gauge values into SoundManager and into the working copy every frame, so volume changes are
 * heard at once. OK moves to eEXEC_SAVE, which stores and saves the copy, or falls into an error
 * dialog that returns to eEXEC. Back restores the original volumes and closes, and the close
 * animation is awaited before the object is deactivated.
 */
using UnityEngine;

/// <summary>
/// UIOption操作。
/// </summary>
public class UIOption : UIPartsBase
{
	/// <summary>
	/// Internal progress of the window, driven by Update. eMIN and eSLEEP share the value 0, so
	/// either name means the idle state.
	/// </summary>
	public enum EOTHERS_STATE
	{
		eMIN = 0,
		eSLEEP = 0,
		eEXEC,                                      // 実行.
		eEXEC_SAVE,			                        // 保存実行.
		eEXEC_ERROR_SAVE_DIALOG,                    // エラー保存ダイアログ.

		eEXEC_DETAIL,                               // 実行(詳細).
		eEXEC_END,                                  // 終了.
		eEXEC_END_WAIT,                             // 終了待ち.

		eMAX,                                       // 最大値.
	}

	// 状態変更.
	private void ChangeState(EOTHERS_STATE eState)
	{
		// Clearing m_bStateInit lets the new state's handler run its one-time setup, such as
		// opening the error dialog, on its first frame.
		m_bStateInit = false;
		m_nStateStep = 0;
		m_eThisState = eState;
	}

	// 起動.
	protected override void Awake()
	{
		base.Awake();
		
		// Registers with the scene manager under its UI type, then starts closed and idle until
		// Anime_Open is called.
		UISceneManager.AddUI(this, EUI_TYPE.eUIOTHERS_OPTION);
		m_eState		= UIPartsBase.STATE.Close;
		m_eThisState	= EOTHERS_STATE.eMIN;
	}

	// Use this for initialization
	protected void Start () {
    }

    public override void UIStart() { }
    public override void UIClose() { }

    // Update is called once per frame
    public void Update()
	{
		// Volume is applied live: each frame both the sound manager and the working copy follow
		// the gauges, while the stored options stay untouched until OK saves them.
		if (m_eThisState == EOTHERS_STATE.eEXEC) {
			// 音量調整.
			SoundManager.EasySetConfigVolumeBGM(m_cGaugeBGMSpeakerCursor.m_fGaugeValue);
			m_cSaveOptionLcld.m_fVolumeBGM = m_cGaugeBGMSpeakerCursor.m_fGaugeValue;
			SoundManager.EasySetConfigVolumeSE(m_cGaugeSESpeakerCursor.m_fGaugeValue);
			m_cSaveOptionLcld.m_fVolumeSE = m_cGaugeSESpeakerCursor.m_fGaugeValue;
			// スピーカーアイコンの更新.
			UpdateSpeakerIcon();
		} else
		// 保存実行.
		if (m_eThisState == EOTHERS_STATE.eEXEC_SAVE) {
			Update_Save();
		} else
		// セーブエラーダイアログ.
		if (m_eThisState == EOTHERS_STATE.eEXEC_ERROR_SAVE_DIALOG) {
			Update_ErrorSaveDialog();
		} else
		// 終了.
		if (m_eThisState == EOTHERS_STATE.eEXEC_END_WAIT) {
			// Polls until the close animation has finished, then returns to idle and deactivates
			// the object, which also stops these Update calls.
			bool	bResult = UIUtility.EasyCheckEndAnime( animation, "UIOption_Close" );
			if (bResult) {
				m_eThisState = EOTHERS_STATE.eMIN;
				gameObject.SetActive( false );
			}
		}
	}

	// バックボタン押下処理.
	public override void OnClick_Back(GameObject obj)
	{
		// Only acts while editing; in the save, dialog or closing states the button is ignored.
		// Update pushed gauge values into SoundManager, so the original volumes are written back
		// here to undo any change heard while dragging. The other choices live only in the working
		// copy and are simply not saved.
		if (m_eThisState == EOTHERS_STATE.eEXEC) {
			// オリジナルに戻す.
			SoundManager.EasySetConfigVolumeBGM(m_cSaveOptionLcldOriginal.m_fVolumeBGM);
			SoundManager.EasySetConfigVolumeSE(m_cSaveOptionLcldOriginal.m_fVolumeSE);
			// バック音.
			SoundManager.EasyPlaySE(SoundLabel.SE.CANCEL01, null, false, 0.0f);
			Anime_Close();
		}
	}

	// OKボタン押下処理.
	public override void OnClick_OK(GameObject obj)
	{
		if (m_eThisState == EOTHERS_STATE.eEXEC) {
			// OK音.
			SoundManager.EasyPlaySE(SoundLabel.SE.ENTER01, null, false, 0.0f);
			
			// Saving is not done here but on the next Update call, in eEXEC_SAVE.
			ChangeState(EOTHERS_STATE.eEXEC_SAVE);
		}
	}

	// アニメーションオープン.
	public void Anime_Open()
	{
		// 他タイトル変更.
		UISceneManager.UITitleChange(EGAMETEXT.OTHERS_01);

		ChangeState(UIPartsBase.STATE.Open);

		// ウインドウ音.
		SoundManager.EasyPlaySE(SoundLabel.SE.WINDOW01, null, false, 0.0f);

		// The first read keeps the values that OnClick_Back uses to restore volumes. The second
		// fills the copy that the controls edit and Update_Save stores.
		GameParam.GetOptionLcld(ref m_cSaveOptionLcldOriginal);
		GameParam.GetOptionLcld(ref m_cSaveOptionLcld);

		// Cursor positions and buttons are set from the working copy. bSE is false, so opening
		// plays no selection sound.
		SetSoundVolume(0, m_cSaveOptionLcld.m_fVolumeBGM);
		SetSoundVolume(1, m_cSaveOptionLcld.m_fVolumeSE);
		SetButtonSelect(0, m_cSaveOptionLcld.m_bQualityHigh, false);
		SetButtonSelect(1, m_cSaveOptionLcld.m_bPlayCutin, false);
		SetButtonSelect(2, m_cSaveOptionLcld.m_bReserveFlag2, false);

		// Set directly rather than through ChangeState, so m_bStateInit and m_nStateStep keep
		// their previous values.
		m_eThisState = EOTHERS_STATE.eEXEC;
	}

	// アニメーションクローズ.
	public void Anime_Close()
    {
       	ChangeState(UIPartsBase.STATE.Close);

		// UIOthersTopに任せる.
		UIOthersTop.RequestReturnLevel(true);

		// Deactivation happens later, in Update, once the close animation ends. UIOthersTop is
		// asked to return a level before that.
		m_eThisState = EOTHERS_STATE.eEXEC_END_WAIT;
	}

	// 実行中か？.
	public bool GetExec()
	{
		// Reports busy in every state except idle, including while the close animation is still
		// playing.
		if (m_eThisState == EOTHERS_STATE.eSLEEP) {
			return false;
		}
		
		return true;
	}
	// シーンとして実行中か？.
	public bool GetSceneExec()
	{
		if (m_eThisState == EOTHERS_STATE.eSLEEP) {
			return false;
		}
		// Unlike GetExec, this treats the closing phase as already not running.
		if (m_eThisState == EOTHERS_STATE.eEXEC_END_WAIT) {
			return false;
		}

		return true;
	}
	// ボタンの有効化.
	public void SetButtonEnable(bool bTrue)
	{
		bool	bEnable = bTrue;
		
		// Each reference is checked, so a button left unassigned in the inspector is skipped.
		if (m_cButtonIndex0_Select0 != null) {
			m_cButtonIndex0_Select0.enabled = bEnable;
		}
		if (m_cButtonIndex0_Select1 != null) {
			m_cButtonIndex0_Select1.enabled = bEnable;
		}
		if (m_cButtonIndex1_Select0 != null) {
			m_cButtonIndex1_Select0.enabled = bEnable;
		}
		if (m_cButtonIndex1_Select1 != null) {
			m_cButtonIndex1_Select1.enabled = bEnable;
		}
		if (m_cButtonIndex2_Select0 != null) {
			m_cButtonIndex2_Select0.enabled = bEnable;
		}
		if (m_cButtonIndex2_Select1 != null) {
			m_cButtonIndex2_Select1.enabled = bEnable;
		}
		if (m_cButtonBack != null) {
			m_cButtonBack.enabled = bEnable;
		}
		if (m_cButtonOK != null) {
			m_cButtonOK.enabled = bEnable;
		}
	}
	// スピーカーアイコンの更新.
	public void UpdateSpeakerIcon()
	{
		bool	bBGMSpeakerOn = false;
		bool	bSESpeakerOn = false;

		// A speaker shows as on for any value above zero; exactly 0 shows the off sprite.
		if (m_cGaugeBGMSpeakerCursor.m_fGaugeValue > 0.0f) {
			bBGMSpeakerOn = true;
		}
		if (m_cGaugeSESpeakerCursor.m_fGaugeValue > 0.0f) {
			bSESpeakerOn = true;
		}

		if (m_cSpriteBGMSpeakerOff != null) {
			m_cSpriteBGMSpeakerOff.enabled = !bBGMSpeakerOn;
		}
		if (m_cSpriteBGMSpeakerOn != null) {
			m_cSpriteBGMSpeakerOn.enabled = bBGMSpeakerOn;
		}
		if (m_cSpriteSESpeakerOff != null) {
			m_cSpriteSESpeakerOff.enabled = !bSESpeakerOn;
		}
		if (m_cSpriteSESpeakerOn != null) {
			m_cSpriteSESpeakerOn.enabled = bSESpeakerOn;
		}
	}

	// ボタンの選択.
	public void SetButtonSelect(int nID, bool bTrue, bool bSE)
	{
		// For true, the ON button shows its On sprite and the OFF button its Off sprite; for false
		// it is the reverse. The choice is also written to the working copy, so it reaches the
		// stored options only through Update_Save.
		if (nID == 0) {
			if (m_cSpriteIndex0_Select0_Off != null) {
				m_cSpriteIndex0_Select0_Off.enabled = bTrue;
			}
			if (m_cSpriteIndex0_Select0_On != null) {
				m_cSpriteIndex0_Select0_On.enabled = !bTrue;
			}
			if (m_cSpriteIndex0_Select1_Off != null) {
				m_cSpriteIndex0_Select1_Off.enabled = !bTrue;
			}
			if (m_cSpriteIndex0_Select1_On != null) {
				m_cSpriteIndex0_Select1_On.enabled = bTrue;
			}
			
			m_cSaveOptionLcld.m_bQualityHigh = bTrue;
		}
		if (nID == 1) {
			if (m_cSpriteIndex1_Select0_Off != null) {
				m_cSpriteIndex1_Select0_Off.enabled = bTrue;
			}
			if (m_cSpriteIndex1_Select0_On != null) {
				m_cSpriteIndex1_Select0_On.enabled = !bTrue;
			}
			if (m_cSpriteIndex1_Select1_Off != null) {
				m_cSpriteIndex1_Select1_Off.enabled = !bTrue;
			}
			if (m_cSpriteIndex1_Select1_On != null) {
				m_cSpriteIndex1_Select1_On.enabled = bTrue;
			}
			
			m_cSaveOptionLcld.m_bPlayCutin = bTrue;
		}
		if (nID == 2) {
			if (m_cSpriteIndex2_Select0_Off != null) {
				m_cSpriteIndex2_Select0_Off.enabled = bTrue;
			}
			if (m_cSpriteIndex2_Select0_On != null) {
				m_cSpriteIndex2_Select0_On.enabled = !bTrue;
			}
			if (m_cSpriteIndex2_Select1_Off != null) {
				m_cSpriteIndex2_Select1_Off.enabled = !bTrue;
			}
			if (m_cSpriteIndex2_Select1_On != null) {
				m_cSpriteIndex2_Select1_On.enabled = bTrue;
			}
			
			m_cSaveOptionLcld.m_bReserveFlag2 = bTrue;
		}
		
		// IDs other than 0 to 2 change nothing, but they can still play the sound.
		if (bSE) {
			// 選択音.
			SoundManager.EasyPlaySE(SoundLabel.SE.SELECT02, null, false, 0.0f);
		}
	}

	// 音量位置設定.
	public void SetSoundVolume(int nID, float fValue)
	{
		float	fPosX = 0.0f;
		// The value is clamped to 0..1 and mapped linearly between the cursor bounds. With the
		// defaults 0 and 290, a value of 0.5 gives x = 145, and 1.7 is clamped to 1 and gives 290.
		if (fValue < 0.0f) {
			fValue = 0.0f;
		} else
		if (1.0f < fValue) {
			fValue = 1.0f;
		}

		fPosX = VOLUME_MIN_POS_X + (fValue * (VOLUME_MAX_POS_X - VOLUME_MIN_POS_X));
		// nID 0 moves the BGM cursor and 1 moves the SE cursor; other IDs move nothing.
		if (nID == 0) {
			if (m_cSpriteBGMSpeakerCursor != null) {
				m_cSpriteBGMSpeakerCursor.transform.localPosition = new Vector3(fPosX, m_cSpriteBGMSpeakerCursor.transform.localPosition.y, m_cSpriteBGMSpeakerCursor.transform.localPosition.z);
			}
		} else
		if (nID == 1) {
			if (m_cSpriteSESpeakerCursor != null) {
				m_cSpriteSESpeakerCursor.transform.localPosition = new Vector3(fPosX, m_cSpriteSESpeakerCursor.transform.localPosition.y, m_cSpriteSESpeakerCursor.transform.localPosition.z);
			}
		}
	}

	// 選択済.
	public override void OnClick_Select(GameObject cObj, int num)
	{
		// Even numbers select OFF and odd numbers ON, for setting num / 2: 0–1 is quality, 2–3
		// cut-in and 4–5 flag 2. Other numbers are ignored.
		switch (num) {
		case 0: {
			// 画質：OFF
			SetButtonSelect(0, false, true);
			break;
		}

		case 1: {
			// 画質：ON
			SetButtonSelect(0, true, true);
			break;
		}

		case 2: {
			// カットイン：OFF
			SetButtonSelect(1, false, true);
			break;
		}

		case 3: {
			// カットイン：ON
			SetButtonSelect(1, true, true);
			break;
		}

		case 4: {
			// フラグ２：OFF
			SetButtonSelect(2, false, true);
			break;
		}

		case 5: {
			// フラグ２：ON
			SetButtonSelect(2, true, true);
			break;
		}
		}
	}
	
	// 保存.
	public void Update_Save()
	{
		if (!m_bStateInit) {
			m_bStateInit = true;
		}
		// Runs to the end within one frame. The working copy is stored, the save is requested, and
		// success is judged only by whether save data exists afterwards.
		GameParam.SetOptionLcld(m_cSaveOptionLcld);

		// 保存をお願いする.
		SaveUtil.SaveAppSaveData();

		// セーブエラーが起きてないか？.
		if (!SaveUtil.IsExistAppSaveData()) {
			// メッセージを表示する.
			ChangeState(EOTHERS_STATE.eEXEC_ERROR_SAVE_DIALOG);

			// Returning here keeps the window open, so the user's edits survive and can be saved
			// again from eEXEC.
			return;
		}

		// On success the window closes the same way as Back, but without restoring volumes, since
		// the saved values are now the current ones.
		Anime_Close();
	}

	// セーブエラー処理.
	public void Update_ErrorSaveDialog()
	{
		// The dialog is opened once, on the first frame after ChangeState reset the flag.
		if (!m_bStateInit) {
			m_bStateInit = true;
			
			// エラー用のダイアログを表示する.
			UIManager.Easy_SystemDialogOpen_Button1(EGAMETEXT.DIALOG_OPTION_SAVE_ERROR_TITLE, EGAMETEXT.DIALOG_OPTION_SAVE_ERROR_MESSAGE, EGAMETEXT.OK);
		}

		bool	bOK = false;
		// Polled every frame. Once the dialog reports a result, editing resumes with the working
		// copy unchanged.
		if (UIManager.Easy_SystemDialog_CheckResult(ref bOK)) {
			// 復帰する.
			ChangeState(EOTHERS_STATE.eEXEC);
		}
	}

	// 定数
	[SerializeField] private float VOLUME_MIN_POS_X = 0.0f;				// 音量カーソル位置.
	/// <summary>
	/// Cursor x range for volumes 0 and 1. Keep it in step with the bounds on UIOptionGauge, which
	/// converts positions back into values.
	/// </summary>
	[SerializeField] private float VOLUME_MAX_POS_X = 290.0f;			// 音量カーソル位置.
	
	// メンバ変数.
	private EOTHERS_STATE					m_eThisState		= EOTHERS_STATE.eMIN;	// 現在の状態.
	/// <summary>
	/// Reset by ChangeState and set by the state handlers to mark their one-time setup as done.
	/// </summary>
	private bool							m_bStateInit		= false;				// 初期化フラグ.

	private int								m_nStateStep		= 0;					// 制御遷移用
	
	[SerializeField] private UISprite		m_cSpriteBGMSpeakerOn				= null;	// スピーカーオン (BGM).
	[SerializeField] private UISprite		m_cSpriteBGMSpeakerOff				= null;	// スピーカーオフ (BGM).
	[SerializeField] private UISprite		m_cSpriteBGMSpeakerCursor			= null;	// スピーカーカーソル (BGM).
	[SerializeField] private UIDragObject	m_cDragBGMSpeakerCursor				= null;	// スピーカーカーソル (BGM).
	/// <summary>
	/// Source of the BGM volume read in Update. It must be assigned, as it is used without a null
	/// check.
	/// </summary>
	[SerializeField] private UIOptionGauge	m_cGaugeBGMSpeakerCursor			= null;	// スピーカーカーソル (BGM).

	[SerializeField] private UISprite		m_cSpriteSESpeakerOn				= null;	// スピーカーオン (SE).
	[SerializeField] private UISprite		m_cSpriteSESpeakerOff				= null;	// スピーカーオフ (SE).
	[SerializeField] private UISprite		m_cSpriteSESpeakerCursor			= null;	// スピーカーカーソル (SE).
	[SerializeField] private UIDragObject	m_cDragSESpeakerCursor				= null;	// スピーカーカーソル (SE).
	/// <summary>
	/// Source of the SE volume read in Update. It must be assigned, as it is used without a null
	/// check.
	/// </summary>
	[SerializeField] private UIOptionGauge	m_cGaugeSESpeakerCursor				= null;	// スピーカーカーソル (SE).
	
	[SerializeField] private UIButton		m_cButtonIndex0_Select0				= null;	// ボタン (画質OFF).
	[SerializeField] private UIButton		m_cButtonIndex0_Select1				= null;	// ボタン (画質ON).
	[SerializeField] private UISprite		m_cSpriteIndex0_Select0_Off			= null;	// 画質OFF (OFF).
	[SerializeField] private UISprite		m_cSpriteIndex0_Select0_On			= null;	// 画質OFF (ON).
    [SerializeField]
    private UISprite m_cSpriteIndex0_Select1_Off = null;    // 画質ON (OFF).
    [SerializeField] private UISprite		m_cSpriteIndex0_Select1_On			= null;	// 画質ON (ON).
	
    [SerializeField]
    private UIButton m_cButtonIndex1_Select0 = null;    // ボタン (カットインOFF).
    [SerializeField]
    private UIButton m_cButtonIndex1_Select1 = null;    // ボタン (カットインON).
    [SerializeField]
    private UISprite m_cSpriteIndex1_Select0_Off = null;    // カットインOFF (OFF).
    [SerializeField]
    private UISprite m_cSpriteIndex1_Select0_On = null;    // カットインOFF (ON).
    [SerializeField]
    private UISprite m_cSpriteIndex1_Select1_Off = null;    // カットインON (OFF).
    [SerializeField]
    private UISprite m_cSpriteIndex1_Select1_On = null;    // カットインON (ON).
    [SerializeField]
    private UIButton m_cButtonIndex2_Select0 = null;    // ボタン (フラグ２OFF).
    [SerializeField]
    private UIButton m_cButtonIndex2_Select1 = null;    // ボタン (フラグ２ON).
    [SerializeField]
    private UISprite m_cSpriteIndex2_Select0_Off = null;    // フラグ２OFF (OFF).
    [SerializeField]
    private UISprite m_cSpriteIndex2_Select0_On = null;    // フラグ２OFF (ON).
    [SerializeField]
    private UISprite m_cSpriteIndex2_Select1_Off = null;    // フラグ２ON (OFF).
    [SerializeField]
    private UISprite m_cSpriteIndex2_Select1_On = null;    // フラグ２ON (ON).
    [SerializeField] 
	private UIButton		m_cButtonBack						= null;	// ボタン (戻る).
	[SerializeField]	
	private UIButton		m_cButtonOK							= null;	// ボタン (おk)

	private float			m_fGaugeSoundTime		= 0.0f;				// スライダーするたびに音を鳴らす感覚.
	private float			GAUGE_SE_INTERVAL =0.1f;
	/// <summary>
	/// Values read when the window opened, used only to restore volumes on Back.
	/// </summary>
	private OptionLcld		m_cSaveOptionLcldOriginal			= null;	// オプション情報 (オリジナル).
	/// <summary>
	/// Working copy edited by the controls and stored by Update_Save. Anime_Open fills it before
	/// eEXEC is entered.
	/// </summary>
	private OptionLcld		m_cSaveOptionLcld					= null;	// オプション情報.
}
