/*
 * Drives the top menu bar of category plates. Awake makes the first instance the static one behind
 * the Easy* helpers and registers it with UISceneManager. Update watches the open and close
 * animations finish to settle the menu state. A category click is accepted only while the menu is
 * OPEN and buttons are enabled. It lights the clicked button's sprite, then either switches UI at
 * once through ChangeUIType or, in scene-change wait mode, stores the choice for Update to apply
 * once wait mode is cleared. The stall button can be greyed out and refused, depending on an event
 * parameter.
 */
using UnityEngine;


/*==========================================================================================

	UI：Menu 上部

 =========================================================================================*/
public class UIMenuTop : UIPartsBase
{
	/*==========================================================================================

		変数

	 =========================================================================================*/
	// プレートスプライト
	[SerializeField]
	UISprite m_cSpriteMap;
	[SerializeField]
	UISprite m_cSpriteStatus;
	[SerializeField]
	UISprite m_cSpriteSushiStall;
	[SerializeField]
	UISprite m_cSpriteGacha;
	[SerializeField]
	UISprite m_cSpriteShop;
	[SerializeField]
	UISprite m_cSpriteOther;				// オプション
	/// <summary>
	/// Update shows this badge when a gift or book reward is pending. It is optional: Update skips
	/// it when unassigned.
	/// </summary>
	[SerializeField]
	UISprite m_cSpriteNewOther;				// オプション新着本体
	/// <summary>
	/// Tinted by SetSushiStallButtonEnable rather than switched on and off. It may be left
	/// unassigned, which the tint code checks for.
	/// </summary>
	[SerializeField]
	UISprite m_cSpriteStallBG;				// 寿司スタンドのスプライト(灰色にする)

	/// <summary>
	/// While true, a clicked category is only reserved. Update applies it on the first frame after
	/// this turns false.
	/// </summary>
	bool m_bSceneChangeWait;				// シーン変更しない
	/// <summary>
	/// The category held while a change is reserved. Update resets it to eUndefine once the change
	/// is applied.
	/// </summary>
	EPauseMenuTable m_eReserveMenu;			// 次メニューのシーン

	/// <summary>
	/// Master switch, checked first by OnClick_Category. It is cleared during the close animation
	/// and while a change is reserved.
	/// </summary>
	bool m_bButtonAllEnable = true;
	/// <summary>
	/// Extra gate for the stall button only. A refused stall click plays the error sound instead of
	/// changing anything.
	/// </summary>
	bool m_bButtonStallEnable = true;

	/// <summary>
	/// Anime_Open moves to OPEN_WAIT, and Update moves to OPEN when that animation ends.
	/// Anime_Close moves through CLOSE_WAIT to CLOSE the same way. Clicks are accepted only in
	/// OPEN.
	/// </summary>
	public enum EMENUSTATE
	{
		UNDEFINE = 0,
		CLOSE,
		OPEN_WAIT,
		OPEN,
		CLOSE_WAIT,

		MAX,
		MIN = UNDEFINE,
	};

	// メニューステート
	EMENUSTATE m_eMenuState = EMENUSTATE.CLOSE;

	/// <summary>
	/// SLEEP means nothing is pending. RESERVE_CHANGE means a category is held in m_eReserveMenu,
	/// and GetSceneChangeWait then reports true.
	/// </summary>
	public enum ESCENE_CHANGE_STATE
	{
		UNDEFINE = 0,
		SLEEP,					// 待機中
		RESERVE_CHANGE,			// 変更予約中

		MAX,
		MIN = UNDEFINE,
	};

	// チェンジステート
	ESCENE_CHANGE_STATE m_eSceneChangeState = ESCENE_CHANGE_STATE.SLEEP;

	/*==========================================================================================

	メニュー遷移先定義(ポーズメニュー用)

 =========================================================================================*/
	public enum EPauseMenuTable
	{
		/// <summary>
		/// OnClick_Category casts the button number straight to this enum, so button numbers must
		/// match these values; for example, 3 selects eStallButton.
		/// </summary>
		eUndefine = 0,				// 未定義
		eMapButton,					// マップ
		eStatusButton,				// ステータス
		eStallButton,				// 屋台
		eGachaButton,				// ガチャ
		eShopButton,				// ショップ
		eOtherButton,				// その他
	};


	/*==========================================================================================

		コンストラクタ

	 =========================================================================================*/
	static UIMenuTop s_cInstance = null;
	
	/// <summary>
	/// A second instance only logs an error. It still runs the base Awake and registers with
	/// UISceneManager as eUIMENUTOP, but the Easy* helpers keep using the first instance.
	/// </summary>
	protected override void Awake()
	{
		if (s_cInstance == null)
		{
			s_cInstance = this;
		}
		else
		{
			DBGLog.Print("[ERROR] UIMenuTop.Awake() : Already Instance ...");
			DBGScrLog.DrawError("[ERROR] UIMenuTop.Awake() : Already Instance ...");
		}

		base.Awake();

		UISceneManager.AddUI( this, EUI_TYPE.eUIMENUTOP );
	}
	

	/*==========================================================================================

		初期化
	 =========================================================================================*/
	// Use this for initialization
	protected void Start()
	{
		// Starts with only the map plate lit and buttons enabled, then greys or restores the stall
		// button from the event parameter.
		m_cSpriteMap.enabled = true;
		m_cSpriteSushiStall.enabled = false;
		m_cSpriteStatus.enabled = false;
		m_cSpriteGacha.enabled = false;
		m_cSpriteShop.enabled = false;
		m_cSpriteOther.enabled = false;

		SetButtonEnable( true );
		// 屋台の稼働状態のチェック
		CheckStallUnlock();
	}


	/*==========================================================================================

		スプライトの表示設定

	 =========================================================================================*/
	void SpriteVisible( bool bVisible )
	{
		// Covers the six category plates only. The new-item badge and the stall background are
		// left alone.
		m_cSpriteMap.enabled = bVisible;
		m_cSpriteSushiStall.enabled = bVisible;
		m_cSpriteStatus.enabled = bVisible;
		m_cSpriteGacha.enabled = bVisible;
		m_cSpriteShop.enabled = bVisible;
		m_cSpriteOther.enabled = bVisible;
	}


	/*==========================================================================================

		SE再生
	 =========================================================================================*/
	public void PlayMenuGimmickSE()
	{
	}


	/*====================================================================================*/
	/*==========================================================================================


		外部イベント


	 =========================================================================================*/
	/*====================================================================================*/
	static public void EasySetSceneChangeWaitMode( bool bTrue )
	{
		// Does nothing when no instance has registered.
		if( null != s_cInstance )
			s_cInstance.SetSceneChangeWaitMode( bTrue );
	}
	public void SetSceneChangeWaitMode( bool bTrue )
	{
		m_bSceneChangeWait = bTrue;
	}

	static public bool EasyGetSceneChangeWait()
	{
		// Returns false when no instance exists, the same answer as having no reservation.
		if( null != s_cInstance )
			return s_cInstance.GetSceneChangeWait();

		return false;
	}
	public bool GetSceneChangeWait()
	{
		// Reports whether a change is reserved, not the wait-mode flag set by
		// SetSceneChangeWaitMode.
		if (m_eSceneChangeState == ESCENE_CHANGE_STATE.RESERVE_CHANGE)
		{
			return true;
		}

		return false;
	}

	static public void EasySetButtonEnable( bool bTrue )
	{
		if( null != s_cInstance )
			s_cInstance.SetButtonEnable( bTrue );
	}
	public void SetButtonEnable( bool bTrue )
	{
		m_bButtonAllEnable = bTrue;
	}

	public void Anime_Open()
	{
		// Repeated calls while opening or open are ignored, so the animation is not restarted.
		if (m_eMenuState == EMENUSTATE.OPEN_WAIT ||
			m_eMenuState == EMENUSTATE.OPEN)
		{
			return;
		}

		// ボタンを有効にする
		SetButtonEnable( true );

		// オープンアニメ開始
		UIUtility.EasyStartAnime(animation, "UIMenuPause_Open", 0.0f);
		// Update polls this state and moves to OPEN when the open animation has ended.
		m_eMenuState = EMENUSTATE.OPEN_WAIT;
	}

	public void Anime_Close()
	{
		// Repeated calls while closing or closed are ignored. Buttons stay disabled until a later
		// open or an applied change re-enables them.
		if (m_eMenuState == EMENUSTATE.CLOSE ||
			m_eMenuState == EMENUSTATE.CLOSE_WAIT)
		{
			return;
		}

		// ボタンを無効にする
		SetButtonEnable( false );

		// クローズアニメ開始
		UIUtility.EasyStartAnime(animation, "UIMenuPause_Close", 0.0f);
		m_eMenuState = EMENUSTATE.CLOSE_WAIT;
	}

	void Update()
	{
		// アニメ終了検知
		if (m_eMenuState == EMENUSTATE.OPEN_WAIT)
		{
			// Scene requests are sent once, on the frame the open animation ends. Every scene is
			// released except the shop, which stays requested.
			if (UIUtility.EasyCheckEndAnime(animation, "UIMenuPause_Open") == true)
			{
				m_eMenuState = EMENUSTATE.OPEN;

				// 消していいシーンを消す
				SceneStatus.EasyRequestActive(false);
				SceneSushiStall.EasyRequestActive(false);
				SceneGacha.EasyRequestActive(false);
				SceneInGameShop.EasyRequestActive(true);	// ショップは登録しておく
				SceneOthers.EasyRequestActive(false);
			}
		}

		if (m_eMenuState == EMENUSTATE.CLOSE_WAIT)
		{
			if (UIUtility.EasyCheckEndAnime(animation, "UIMenuPause_Close") == true)
			{
				m_eMenuState = EMENUSTATE.CLOSE;
			}
		}

		// お知らせ表示判定
		if ((m_eMenuState != EMENUSTATE.UNDEFINE) && (m_cSpriteNewOther != null))
		{
			// Evaluated every frame in any state but UNDEFINE. The checks short-circuit, so a
			// pending gift alone shows the badge without querying the books.
			bool is_new = false;

			if (GetGiftBoxNew()) is_new = true;
			else if (GetSushiBookNew()) is_new = true;
			else if (GetEnemyBookNew()) is_new = true;

			if (is_new)
			{
				m_cSpriteNewOther.enabled = true;
			}
			else
			{
				m_cSpriteNewOther.enabled = false;
			}
		}

		// 遷移中
		if( ESCENE_CHANGE_STATE.RESERVE_CHANGE == m_eSceneChangeState )
		{
			// Applies the reserved category only after wait mode is cleared. It then re-enables
			// the buttons that were disabled when the category was reserved.
			if( false == m_bSceneChangeWait )
			{
				ChangeUIType( m_eReserveMenu );
				m_eSceneChangeState = ESCENE_CHANGE_STATE.SLEEP;
				m_eReserveMenu = EPauseMenuTable.eUndefine;
	
				// ボタンを有効に更新
				SetButtonEnable( true );
			}
		}
	}

	// 図鑑の報酬の有無を取得
	bool GetSushiBookNew()
	{
		// お寿司
		return GameParam.GetSushiCollectionRewardExistFlag();
	}
	bool GetEnemyBookNew()
	{
		// わるもの
		return GameParam.GetEnemyCollectionRewardExistFlag();
	}

	// プレゼントボックスの新着の有無を取得
	bool GetGiftBoxNew()
	{
		// Any entry in the present box list counts as new.
		if( GameParam.GetPresentBoxListNum() > 0 )
		{
			return true;
		}
		return false;
	}


	/*==========================================================================================

		メニュー変更処理

	 =========================================================================================*/
	void ChangeUIType( EPauseMenuTable eType )
	{
		// Each case sets all five scene requests explicitly, changes the main UI and title, and
		// switches the top UI to eUITOP without cross-fade. A value with no case, such as
		// eUndefine, does nothing.
		switch( eType )
		{
			case UIMenuTop.EPauseMenuTable.eMapButton:						// マップ

				// シーン更新リクエスト
				SceneStatus.EasyRequestActive(true);
				SceneSushiStall.EasyRequestActive(false);
				SceneGacha.EasyRequestActive(false);
				SceneInGameShop.EasyRequestActive(true);
				SceneOthers.EasyRequestActive(false);

				// The map case sets no title, and it is the only case that also changes the BGM.
				UISceneManager.UIChange( EUI_TYPE.eUIWORLD );

				// TOP の各種ボタンを消す
				UISceneManager.UITopChange( EUI_TYPE.eUITOP, false );
				
				// サウンド
				SoundManager.EasyPlayBGM( SoundLabel.BGM.SPACE_01, false, 0.0f, 0.0f );

				SoundManager.EasyPlaySE( SoundLabel.SE.MENU01, null );
				break;

			case UIMenuTop.EPauseMenuTable.eStatusButton:					// ステータス
				// シーン更新リクエスト
				SceneStatus.EasyRequestActive(true);
				SceneSushiStall.EasyRequestActive(false);
				SceneGacha.EasyRequestActive(false);
				SceneInGameShop.EasyRequestActive(true);
				SceneOthers.EasyRequestActive(false);

				UISceneManager.UITitleChange( EGAMETEXT.UI_STATUS );
				UISceneManager.UIChange( EUI_TYPE.eUICHARASELECT );

				// TOP の各種ボタンを消す
				UISceneManager.UITopChange( EUI_TYPE.eUITOP, false );
				
				SoundManager.EasyPlaySE( SoundLabel.SE.MENU01, null );
				break;

			case UIMenuTop.EPauseMenuTable.eStallButton:					// 屋台
				// シーン更新リクエスト
				SceneStatus.EasyRequestActive(false);
				SceneSushiStall.EasyRequestActive(true);
				SceneGacha.EasyRequestActive(false);
				SceneInGameShop.EasyRequestActive(true);
				SceneOthers.EasyRequestActive(false);

				UISceneManager.UITitleChange( EGAMETEXT.SUSHISTALL_TOP );
				
				// 先にTOPを変える（シーン変更前に）
				UISceneManager.UITopChange( EUI_TYPE.eUITOP, false);
				// Only this case switches the top before UIChange; the other cases switch it
				// afterwards.
				UISceneManager.UIChange( EUI_TYPE.eUISUSHISTALL, true );	// UI変更

				// 屋台のプレート表示中なら、アウトアニメを開始
				if( m_cSpriteSushiStall.enabled )
				{
					UIPartsBase cUI = UISceneManager.GetUIBase( EUI_TYPE.eUISUSHISTALL );
				
					UISushiStallTop cSushiStall = cUI as UISushiStallTop;
					if( null != cSushiStall )
					{
						cSushiStall.StartOutAnimationTop();
					}
				}

				SoundManager.EasyPlaySE( SoundLabel.SE.MENU01, null );
				break;

			case UIMenuTop.EPauseMenuTable.eGachaButton:					// ガチャ
				// シーン更新リクエスト
				SceneStatus.EasyRequestActive(true);
				SceneSushiStall.EasyRequestActive(false);
				SceneGacha.EasyRequestActive(true);
				SceneInGameShop.EasyRequestActive(true);
				SceneOthers.EasyRequestActive(false);

				UISceneManager.UITitleChange( EGAMETEXT.UI_GACHA );
				UISceneManager.UIChange( EUI_TYPE.eUIGACHA );

				// TOP の切り替え
				UISceneManager.UITopChange( EUI_TYPE.eUITOP, false );
				
				//サウンド
				SoundManager.EasyPlaySE( SoundLabel.SE.MENU01, null );
				break;

			case UIMenuTop.EPauseMenuTable.eShopButton:						// ショップ
				// シーン更新リクエスト
				SceneStatus.EasyRequestActive(false);
				SceneSushiStall.EasyRequestActive(false);
				SceneGacha.EasyRequestActive(false);
				SceneInGameShop.EasyRequestActive(true);
				SceneOthers.EasyRequestActive(false);

				UISceneManager.UITitleChange( EGAMETEXT.UI_SHOP_TOP );
				UISceneManager.UIChange( EUI_TYPE.eUISHOP );

				// TOP の切り替え
				UISceneManager.UITopChange( EUI_TYPE.eUITOP, false );
				
				SoundManager.EasyPlaySE( SoundLabel.SE.MENU01, null );
				break;

			case UIMenuTop.EPauseMenuTable.eOtherButton:					// その他
				SceneStatus.EasyRequestActive(false);
				SceneSushiStall.EasyRequestActive(false);
				SceneGacha.EasyRequestActive(false);
				SceneInGameShop.EasyRequestActive(true);
				SceneOthers.EasyRequestActive(true);

				UISceneManager.UITitleChange( EGAMETEXT.UI_OTHER );
				UISceneManager.UIChange( EUI_TYPE.eUIOTHERS );

				// TOP の切り替え
				UISceneManager.UITopChange( EUI_TYPE.eUITOP, false );
				
				SoundManager.EasyPlaySE( SoundLabel.SE.MENU01, null );
				break;
		}

	}

	/*==========================================================================================

	カテゴリが押されたとき

	 =========================================================================================*/
	public override void OnClick_Category(GameObject obj, int nNum)
	{
		// The gates run in order: the all-buttons switch, then the OPEN state (both return
		// silently), then the stall switch, which plays the error sound when it refuses.
		bool bProc = false;

		// 許可が出てない
		if( false == m_bButtonAllEnable )
			return;

		if (m_eMenuState != EMENUSTATE.OPEN)
			return;

		// There is no range check. A number with no matching case reaches ChangeUIType and does
		// nothing there, though the plate sprites have already been swapped.
		EPauseMenuTable eType = (EPauseMenuTable) nNum;

		bProc = true;
		if( eType == EPauseMenuTable.eStallButton )		// 屋台ボタン
		{
			if( false == m_bButtonStallEnable )
				bProc = false;
		}

		if( true == bProc )
		{
			// 現在表示されているプレートスプライトをOffにする
			SpriteVisible( false );

			// ボタンにくっついているスプライト(画像)を見えるようにする
			UISprite sprite = obj.GetComponentInChildren<UISprite>();
			// Takes the first UISprite found under the clicked button, so the plate must sit on or
			// under that button object.
			if (sprite != null)
				sprite.enabled = true;

			// シーンチェンジ待ち
			if( true == m_bSceneChangeWait )
			{
				// Disabling the buttons keeps a second click from overwriting the reserved
				// category before Update applies it.
				m_eSceneChangeState = ESCENE_CHANGE_STATE.RESERVE_CHANGE;
				m_eReserveMenu = eType;

				// シーン変更が終わるまではボタンを無効に変更
				SetButtonEnable( false );
				SoundManager.EasyPlaySE( SoundLabel.SE.SELECT02, null );
			}
			else
			{
				ChangeUIType( eType );
			}
		}
		else
		{
			SoundManager.EasyPlaySE( SoundLabel.SE.ERROR01, null );
		}
	}




	/*==========================================================================================

		プレート表示

	 =========================================================================================*/
	// ショップのプレートを表示
	public void ShowShopSprite()
	{
		// 現在表示されているプレートスプライトをOffにする
		SpriteVisible( false );
		// Lights only the shop plate, with no UI change or scene request.
		m_cSpriteShop.enabled = true;
	}

	// ステータスのプレートを表示
	public void ShowStatusSprite()
	{
		// 現在表示されているプレートスプライトをOffにする
		SpriteVisible( false );
		// Unlike the shop variant, this also requests the status scene.
		m_cSpriteStatus.enabled = true;
		// リクエスト
		SceneStatus.EasyRequestActive( true );
	}


	/*==========================================================================================

		屋台ボタンの稼働表示

	 =======================================================================================*/
	public void SetSushiStallButtonEnable( bool bEnable )
	{
		// A disabled stall button is drawn in dark grey (0.25, 0.25, 0.25); an enabled one goes
		// back to full white (1, 1, 1). Alpha is 1 in both cases.
		float fColor = 0.25f;

		if( true == bEnable )
		{
			fColor = 1.0f;
		}

		if( null != m_cSpriteStallBG )
		{
			m_cSpriteStallBG.color = new Color( fColor, fColor, fColor );
		}

		// The flag is set even when the background sprite is unassigned, so stall clicks are still
		// gated.
		m_bButtonStallEnable = bEnable;
	}

	// 屋台の稼働状態をチェックして、トップのボタンを更新
	public void CheckStallUnlock()
	{
		bool bEnable = true;

		// イベントパラメータで稼働を判定
		if( GameParam.GetEventParam( 2 ) != 0 )
		{
			bEnable = true;
		}
		else
		{
			bEnable = false;
		}

		SetSushiStallButtonEnable( bEnable );
	}
}
