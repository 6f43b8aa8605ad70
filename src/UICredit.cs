/*
 * Registers itself with UISceneManager as the credit screen on Awake and tracks its own open and
 * close progress in EOTHERS_STATE alongside the base class STATE. Anime_Open moves to eEXEC. A
 * cancel click plays a sound and calls Anime_Close, which asks UIOthersTop to show its return
 * button and moves to eEXEC_END_WAIT. Update then polls the "UIInformation_Close" animation and,
 * once it has ended, goes back to eMIN and deactivates the GameObject. GetExec and GetSceneExec
 * report this state to callers, while UIStart and UIClose do nothing here.
 */
using UnityEngine;

// 今後に使う
public class UICredit : UIPartsBase
{
	//============================================
	//			define
	//============================================


	//============================================
	//			enum
	//============================================
	public enum	EOTHERS_STATE
	{
		/// <summary>
		/// eMIN and eSLEEP share the value 0, so a check against eMIN also matches eSLEEP.
		/// </summary>
		eMIN = 0,
		eSLEEP = 0,
		eEXEC,
		eEXEC_END,
		eEXEC_END_WAIT,
		eMAX,
	};


	//============================================
	//			field
	//============================================

	// ステータス＝状態遷移時に使う
	EOTHERS_STATE				m_eThisState;				// このクラスの状態



	//============================================
	//			アウェイク
	//============================================
	protected override void Awake()
	{
		base.Awake();

		// 登録
		UISceneManager.AddUI( this, EUI_TYPE.eUIOTHERS_CREDIT );

		// 初期化
		m_eState = STATE.Close;
		// Starting at eMIN makes GetExec and GetSceneExec return false until Anime_Open runs.
		m_eThisState = EOTHERS_STATE.eMIN;
	}


	//============================================
	//			スタート
	//============================================
	protected void Start()
	{

	}


	//============================================
	//			UI更新開始
	//============================================
	public override void UIStart()
	{
	}


	//============================================
	//			UI終了要請
	//============================================
	public override void UIClose()
	{
	}


	//============================================
	//			更新
	//============================================
	public void Update()
	{
		// 遷移確認
		if ( m_eThisState == EOTHERS_STATE.eEXEC_END_WAIT ) {
			// アニメ終了を待つ
			bool ret = UIUtility.EasyCheckEndAnime( animation, "UIInformation_Close" );
			// 終了
			if ( ret == true ) {
				// Resetting to eMIN before deactivating makes GetExec false again, and once the
				// object is inactive Unity stops calling Update until it is shown again.
				m_eThisState = EOTHERS_STATE.eMIN;
				// 初期非表示を設定する
				this.gameObject.SetActive( false );
			}
		}
	}


	//============================================
	//			呼ばれる関数
	//============================================
	//============================
	//		キャンセル
	//============================
	public override void OnClick_Cancel( GameObject obj )
	{
		//	サウンド
		SoundManager.EasyPlaySE( SoundLabel.SE.ENTER01 , (GameObject)null , false , 0.0f );
		Anime_Close();
	}


	//============================
	//			呼ばれる関数
	//			アニメを再生させる
	//============================
	public void Anime_Open()
	{
		// 状態遷移
		ChangeState( UIPartsBase.STATE.Open );

		// サウンド
		SoundManager.EasyPlaySE( SoundLabel.SE.WINDOW01 , (GameObject)null , false , 0.0f );

		// 画面を開く
		m_eThisState = EOTHERS_STATE.eEXEC;
	}

	//============================
	//			呼ばれる関数
	//			アニメを再生させる
	//============================
	public void Anime_Close()
	{
		// 状態遷移
		ChangeState( UIPartsBase.STATE.Close );

		// 戻るボタンをつける
		UIOthersTop.RequestReturnLevel( true );

		// 画面を閉じる
		m_eThisState = EOTHERS_STATE.eEXEC_END_WAIT;
	}


	//============================================
	//		開いていて一時停止していたらfalse
	//============================================
	public bool GetExec()
	{
		// Returns true in eEXEC and also in eEXEC_END_WAIT, so it still counts as running while
		// the close animation plays.
		if ( m_eThisState == EOTHERS_STATE.eMIN ) {
			return false;
		}

		return true;
	}
	//============================================
	//		SceneのUI呼び出しで使う
	//============================================
	public bool GetSceneExec()
	{
		// 基本状態
		if ( m_eThisState == EOTHERS_STATE.eMIN ) {
			return false;
		}

		// 終了まち
		if ( m_eThisState == EOTHERS_STATE.eEXEC_END_WAIT ) {
			// Unlike GetExec, this excludes the closing wait, so it is true only once the screen
			// is opened and not yet closing.
			return false;
		}

		return true;
	}
}
