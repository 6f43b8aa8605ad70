/*
 * Runs the skill gacha screen in two variants, normal and rare, which are chosen through
 * SetSkillGatchaType before UIStart. UIStart calls ObjectInit, which resets every visual to the
 * idle layout and picks sprites, the price and the currency icon from arrays indexed by the
 * EGACHA_TYPE value. A select click checks with GameParamChecker whether the purchase is possible,
 * showing a shop or box dialog if not, or a confirmation dialog if so. Accepting that dialog sends
 * the purchase through APIManager, and ConnectingSaverSkillGacha fills the result panel and starts
 * the reveal animation. Update then advances m_eStep through UPDATE, FADEIN and FADEOUT by polling
 * legacy Animation states, until a tap resets the screen to IDLE.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UISkillGacha : UIPartsBase {

	//=============================================================
	//	Define
	//=============================================================
	private const int GAMEPARAM_NORMAL_SKILL_GACHA = 1;
	private const int GAMEPARAM_RARE_SKILL_GACHA = 2;

	//	スキルガチャフローステップ
	private enum ESkillGachaFlowStep {
		/// <summary>
		/// m_eStep is created as new ESkillGachaFlowStep(), which is eGACHA_INIT (0), so select and
		/// cancel clicks are ignored until ObjectInit sets eGACHA_IDLE.
		/// </summary>
		eGACHA_INIT,
		eGACHA_IDLE,
		eGACHA_UPDATE,
		eGACHA_COMPLETE,
		eGACHA_FADEIN,
		eGACHA_FADEOUT
	}

	/// <summary>
	/// The numeric values serve as array indexes: eSKILL_RARE is 0 and eSKILL_NORMAL is 1, so every
	/// two-element name array and m_cParticle list the rare entry first.
	/// </summary>
	public enum EGACHA_TYPE
	{
		eSKILL_RARE,
		eSKILL_NORMAL
	}

	//===============================================================
	//	field
	//===============================================================



	//=====================================================
	//	Serialize Field
	//=====================================================

	//===========================================
	//	オブジェ設定
	//===========================================

	//	エフェクト更新
	[SerializeField]
	GameObject	m_cEffectUI;

	//	もどるボタン
	[SerializeField]
	GameObject	m_cReturnButton;

	//	ヘッダ
	[SerializeField]
	GameObject	m_cHeader;
	//	リザルトモニター
	[SerializeField]
	GameObject	m_cResultMonitor;
	//	お寿司
	[SerializeField]
	GameObject	m_cSushi;
	//	コベア
	[SerializeField]
	GameObject  m_cBelt;
	//	お寿司テクスチャ
	[SerializeField]
	UITexture	m_cSushiTex;

	//	ヘッダー
	Vector3 m_cHeaderPos = new Vector3();

	//	はてな
	[SerializeField]
	GameObject m_cQuestion;

	//	スキル値
	[SerializeField]
	GameObject m_cVlaue;

	//	金額ラベル
	[SerializeField]
	UILabel	m_cMoneyLabel;

	//	p_情報ラベル
	[SerializeField]
	UILabel	m_cPlayerMoneyLabel;
	// 情報
	[SerializeField]
	GameObject m_cInfo;


	//	初期座標記憶用
	Vector3		m_vBeltPos	= new Vector3();		// ベルトの座標

	//	戻り座標判定
	[SerializeField]
	float		m_fLoopKeyPostion	= 0.4f;		// ベルトの座標

	// 初確認
	bool m_bFarst = true;

	//	パーティクル
	[SerializeField]
	List< ParticleSystem > m_cParticle = new List<ParticleSystem>();

	//	フロー
	private ESkillGachaFlowStep m_eStep	= new ESkillGachaFlowStep();

	//	ガチャタイプ
	private EGACHA_TYPE m_eGachaType = EGACHA_TYPE.eSKILL_NORMAL;

	//	くちを変える名前
	string[] m_sAnimName = { "SkillAnimationRare_Get", "SkillAnimation_Get" };
	/// <summary>
	/// Like m_sAnimName, each array is indexed by (int)m_eGachaType, e.g. m_sPlateName[1] is used
	/// for the normal gacha; a new gacha type needs an entry in every one of them.
	/// </summary>
	string[] m_sPlateName = { "ui_gacha_dish_02", "ui_gacha_dish_01" };
	string[] m_sMoneyName = { "ui_common_sango_01", "ui_common_money_01" };
	string[] m_sBGName = { "ui_gacha_space_02", "ui_gacha_space_01" };
	string[] m_sResultEffectBGName = { "ui_gacha_dialog_01", "ui_gacha_dialog_02" };
	string[] m_sButtonTexture = { "ui_gacha_topmenu_04", "ui_gacha_topmenu_02" };

	//	ボタンのオブジェクト
	[SerializeField]
	GameObject m_cButtonObject;

	// 二択ボタン
	[SerializeField]
	List< UISprite > m_cButton;

	// 引数のボタンの取って来る
	List< UISprite > GetButton()
	{
		return m_cButton;
	}

	//	寿司ページャー
	[SerializeField]
	UITexture m_SushiTexture = null;

	//	SkillItem
	[SerializeField]
	GameObject m_SkillItem = null;
	/// <summary>
	/// Built once from m_SkillItem's transform in ObjectInit and reused afterwards, so
	/// ConnectingSaverSkillGacha depends on ObjectInit having run at least once.
	/// </summary>
	UISkillItemData m_cSkillItem = null;

	//　属性
	[SerializeField]
	UILabel[] m_cParamAt;

	//　属性
	[SerializeField]
	UILabel[] m_cParamType;

	//　レアリティ
	[SerializeField]
	UILabel m_cRate;
	
	//	メニュータブヘッダ
	[SerializeField]
	UIWidget m_cHeaderWidget;

	/// <summary>
	/// Returns the button index that OnClick_Select stores when it shows the confirmation dialog.
	/// </summary>
	int GetSelect()
	{
		return m_nSelect;
	}

	// 選んだ数字を受け取る
	int m_nSelect = 0;

	//	選択済み
	bool m_bSelect = false;
	//	スキップ判定
	bool m_bSkip = false;

	/// <summary>
	/// Its starting local position is captured in Start and restored by each ObjectInit.
	/// </summary>
	[SerializeField]
	GameObject m_cButton_Select01;
	Vector3 m_vButton_Select01Pos = new Vector3();

	/// <summary>
	/// Toggled pairwise with m_lcSprite_StarBlackAdd by index, so the Add list needs at least as
	/// many entries as this one, and both need at least as many entries as the highest rarity
	/// value.
	/// </summary>
	[SerializeField]
	List<UISprite> m_lcSprite_StarBlack;

	[SerializeField]
	List<UISprite> m_lcSprite_StarBlackAdd;

	//	スプライト配列
	[SerializeField]
	UISprite m_cSpriteDish;
	[SerializeField]
	UISprite m_cSpriteMoneyIcon;
	[SerializeField]
	UISprite m_cSpritePlayerMoneyIcon;
	[SerializeField]
	UISprite m_cButtonSprite;
	[SerializeField]
	UIButton m_cGachaButton;
	[SerializeField]
	UISprite m_cBGSprite;

	/// <summary>
	/// Every entry receives the same sprite name, taken from m_sResultEffectBGName for the current
	/// gacha type.
	/// </summary>
	[SerializeField]
	List<UISprite> m_cResultEffecyBGSprite = new List<UISprite>();
	
	
	//==================================================
	// 初期化
	//==================================================
	void Start()
	{
		// Start runs before the first Update, and the positions it captures here become the
		// baseline that ObjectInit restores after every draw.
		UISceneManager.AddUI( this, EUI_TYPE.eUISKILL_GACHA );
		//
		m_vBeltPos	= m_cBelt.transform.localPosition;		// 表示座標

		//	ヘッダー座標記憶
		m_cHeaderPos = m_cHeader.transform.localPosition;

		m_vButton_Select01Pos = m_cButton_Select01.transform.localPosition;

		//	初期化
		m_eState	= STATE.Close;			// 初期画面表示
	}

	/// <summary>
	/// Opens the state only if it is not already open, resets all visuals and locks the top menu
	/// clicks, which UIClose releases again.
	/// </summary>
	public override void UIStart()
	{
		ServerLogUtil.EasyDevLog("UISkillGacha.UIStart");
		// ステートチェック
		if ( GetState() != STATE.Open ) {
			// フローチェンジ
			this.ChangeState( STATE.Open );
		}

		//	オブジェクト初期化
		ObjectInit();

		UISceneManager.ClickLockMenuTop( true );

	}

	
	/// <summary>
	/// Called from UIStart and from GachaFadeIn while the reset-in animation is finished, so the
	/// screen is rebuilt for the next draw and left in eGACHA_IDLE.
	/// </summary>
	void ObjectInit()
	{
		m_bSelect = false;
		// m_bFarst set to true makes the next reveal animation start at time 0, and m_bSkip set to
		// false allows one more skip.
		m_bFarst = true;
		m_bSkip = false;

		// とりあえずオブジェクト消す
		m_cEffectUI.SetActive( false );

		// パーティクル
		for( int i = 0; i < m_cParticle.Count; ++i ){
			// Stops every particle system, not only the one for the current type.
			m_cParticle[ i ].Stop();
		}

		//	テクスチャ変更
		m_cButtonSprite.spriteName = m_sButtonTexture[(int)m_eGachaType];
		// The button uses the same sprite for normal, hover and disabled, so its look does not
		// change with button state.
		m_cGachaButton.normalSprite = m_sButtonTexture[ (int) m_eGachaType ];
		m_cGachaButton.hoverSprite = m_sButtonTexture[ (int) m_eGachaType ];
		m_cGachaButton.disabledSprite = m_sButtonTexture[ (int) m_eGachaType ];
		m_cBGSprite.spriteName = m_sBGName[ (int) m_eGachaType ];
		//	リザルトエフェクト背景 
		for( int i = 0; i < m_cResultEffecyBGSprite.Count; ++i ){
			m_cResultEffecyBGSprite[ i ].spriteName = m_sResultEffectBGName[ (int) m_eGachaType ];
		}

		//	リザルト
		m_cResultMonitor.SetActive( false );

		//	寿司の軌跡を戻す
		m_cSushi.transform.transform.localScale = GlobalParam.vOne;
		//	座標を戻す
		m_cBelt.transform.localPosition = m_vBeltPos;

		//	はてな変更
		m_cQuestion.SetActive( true );

		//	ベールを表示
		m_cVlaue.SetActive( true );

		//	寿司テクスチャ非表示
		m_cSushiTex.color = new Color( 1.0f, 1.0f, 1.0f, 1.0f );	

		//	戻るボタン表示
		m_cReturnButton.SetActive( true );

		//	ヘッダー関係座標
		m_cHeader.SetActive( true );
		// Restores position, scale and alpha from values captured in Start.
		m_cHeader.transform.localPosition = m_cHeaderPos;
		m_cHeader.transform.transform.localScale = GlobalParam.vOne; 
		m_cHeaderWidget.alpha = 1.0f;
		
		m_cButton_Select01.transform.localPosition = m_vButton_Select01Pos;
		m_cButton_Select01.transform.transform.localScale = GlobalParam.vOne;



		//	情報
		m_cInfo.SetActive( true );

		//	選択ボタン
		m_cButtonObject.SetActive( true );

		//	値初期化
		m_nSelect = 0;//0:左,1右.はみ出すのでみてない

		//	フロー
		m_eStep	= ESkillGachaFlowStep.eGACHA_IDLE;


		// Only the first call creates the wrapper, and later calls reuse it.
		if( m_cSkillItem == null ){
			//	スキルステータス初期化
			Transform parent = m_SkillItem.transform;
			m_cSkillItem = new UISkillItemData( parent );
		}

		//	ガチャ更新

		GameText inst = GameText.GetInstance();

		// The price is refreshed only when a GameText instance exists; otherwise the label keeps
		// its previous text.
		if( inst != null ){
			if( m_eGachaType == EGACHA_TYPE.eSKILL_NORMAL ){
				//	通常ガチャのお寿司の金額

				
				int price = 0;
				// Shows 0 when no lottery data is found for the id.
				LotteryShopData lottery = GameParamChecker.GetLotterySkillItem( GAMEPARAM_NORMAL_SKILL_GACHA );
				if( lottery != null ){
					price = lottery.GetPrice();
				}

				m_cMoneyLabel.text = price.ToString();
				
			}else{
				int price = 0;
				LotteryShopData lottery = GameParamChecker.GetLotterySkillItem( GAMEPARAM_RARE_SKILL_GACHA );
				if( lottery != null ){
					price = lottery.GetPrice();
				}
				m_cMoneyLabel.text = price.ToString();
			}
		}
		
		//	テクスチャ更新
		m_cSpriteMoneyIcon.spriteName = m_sMoneyName[ (int) m_eGachaType ];
		m_cSpritePlayerMoneyIcon.spriteName = m_sMoneyName[ (int) m_eGachaType ];
		m_cSpriteDish.spriteName = m_sPlateName[ (int) m_eGachaType ];

		// Unlocks clicks so the select and return buttons respond in the idle state.
		SetLockClick( false );
	}

	public override void UIClose()
	{
		//	フローチェンジ
		if ( GetState() != STATE.Close ) {
			this.ChangeState( STATE.Close );
		}

		// Releases the top menu lock taken by UIStart and restores the menu BGM.
		UISceneManager.ClickLockMenuTop( false );

		SoundManager.EasyPlayBGM( SoundLabel.BGM.SPACE_01 , false , 0.0f , 0.0f );
	}
	//==================================================
	//	毎フレーム更新
	//==================================================
	void Update()
	{
		// eGACHA_INIT and eGACHA_COMPLETE fall through with no action.
		switch( m_eStep )
		{
			case ESkillGachaFlowStep.eGACHA_IDLE:
				break;
			case ESkillGachaFlowStep.eGACHA_UPDATE:
				GachaAnimationUpdate();
				break;
			case ESkillGachaFlowStep.eGACHA_FADEIN:
				GachaFadeIn();
				break;
			case ESkillGachaFlowStep.eGACHA_FADEOUT:
				GachaFadeOut();
				break;

		}

		// Runs every frame in any step, so the player's balance label follows changes made
		// elsewhere.
		UpdateText();
	}

	void UpdateText()
	{
		int num = 0;
		// The normal gacha shows game money and the rare gacha shows the total paid points,
		// matching the icon set from m_sMoneyName.
		if( m_eGachaType == EGACHA_TYPE.eSKILL_NORMAL ){
			// ゲームマネーの更新
			num = GameParam.GetGameMoney();
		}else{
			//	プレミアムガチャの寿司
			num = GameParam.GetTotalPaidPoint();
		}
		
		m_cPlayerMoneyLabel.text = num.ToString();
	}
	
	//==================================================
	//	アニメーション処理追加
	//==================================================
	void GachaAnimationUpdate()
	{
		//	カメラ移動前のボタンで	リザルト画面が動く

		//	終了して、ボタンを選ぶ
		if( EndAnimation( m_sAnimName[ (int) m_eGachaType ] ) ){

			// Once the reveal animation has ended, any held mouse button or touch starts the
			// reset-in animation and moves to FADEIN.
			if ( Input.GetMouseButton(0) || Input.touchCount > 0 ) {
				SoundManager.EasyPlayBGM( SoundLabel.BGM.CUSTOMIZE_01 , false , 0.0f , 0.0f );
				// 初期表示にリセットする

				StartAnim( "SkillAnimation_ResetIn", 0.0f );

				m_eStep = ESkillGachaFlowStep.eGACHA_FADEIN;
			}
		}

		//	処理が終わってたらスキップしない
		if( m_bSkip == false && CheckSkipAnim( m_sAnimName[ (int) m_eGachaType ] ) ){
			//	クリック後に、一定時間待つ

			if ( Input.GetMouseButton(0) || Input.touchCount > 0 ) {
				//	アニメーション等をとばす
				SkipAnim( m_sAnimName[ (int) m_eGachaType ], 4.0f );
				// CheckSkipAnim is true while the matching animation time is at or below 4
				// seconds, so a tap then jumps it to 4.0 once; m_bSkip stops further jumps until
				// ObjectInit clears it.
				m_bSkip = true;
			}
		}
	}

	/// <summary>
	/// ObjectInit runs only after the reset-in animation has finished, then reset-out plays and
	/// FADEOUT waits for it.
	/// </summary>
	void GachaFadeIn()
	{
		//	表示ボタン終了後
		if( EndAnimation( "SkillAnimation_ResetIn" ) ){
			ObjectInit();

			StartAnim( "SkillAnimation_ResetOut", 0.0f );
			m_eStep = ESkillGachaFlowStep.eGACHA_FADEOUT;
		}
	}

	void GachaFadeOut()
	{
		if( EndAnimation( "SkillAnimation_ResetOut" ) ){
			m_eStep = ESkillGachaFlowStep.eGACHA_IDLE;
			m_bSelect = false;
		}
	}

	/// <summary>
	/// Matches states by substring; returns false if any matching state has passed 4 seconds and
	/// true otherwise, including when no state matches.
	/// </summary>
	bool CheckSkipAnim( string sAnimaName )
	{
		foreach( AnimationState anime in animation ){
			//	指定文字で確認
			//	格納
			if( anime.name.Contains( sAnimaName )){
				if( anime.time > 4.0f ){
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Sets the first matching state to the given time and plays it, e.g. time 0.4 starts 0.4
	/// seconds in.
	/// </summary>
	void StartAnim( string sAnimaName, float time )
	{
		foreach( AnimationState anime in animation ){
			//	指定文字で確認
			//	格納
			if( anime.name.Contains( sAnimaName )){
				anime.time = time;
				animation.Play(anime.name);
				break;
			}
		}
	}

	/// <summary>
	/// Only moves the time of the first matching state and does not call Play, so the animation
	/// must already be playing.
	/// </summary>
	void SkipAnim( string sAnimaName, float time )
	{
		foreach( AnimationState anime in animation ){
			//	指定文字で確認
			//	格納
			if( anime.name.Contains( sAnimaName )){
				anime.time = time;
				break;
			}
		}
	}

	/// <summary>
	/// False while any matching state has time below its length, e.g. length 3.0 and time 2.5; true
	/// at 3.0, or when no state name matches.
	/// </summary>
	bool EndAnimation( string sAnimaName )
	{
		foreach( AnimationState anime in animation ){
			//	指定文字で確認
			//	格納
			if( anime.name.Contains( sAnimaName )){
				if( anime.length > anime.time ){
					return false;
				}
			}
		}
		return true;
	}

	//===========================================================
	//	オーバーライド関係
	//===========================================================
	//=============================
	//	キャンセルボタン処理
	//=============================
	public override void OnClick_Cancel( GameObject obj ) {
		// Back navigation is honoured only when idle, so it cannot interrupt a draw or a reset.
		if( m_eStep == ESkillGachaFlowStep.eGACHA_IDLE ){
			//	ガチャuna
			UISceneManager.UIChange( EUI_TYPE.eUIGACHA, true );

			SoundManager.EasyPlayBGM( SoundLabel.BGM.SPACE_01 , false , 0.0f , 0.0f );
			SoundManager.EasyPlaySE( SoundLabel.SE.CANCEL01 , (GameObject)null , false , 0.0f );
		}
	}

	//=============================
	//	OKボタン処理
	//=============================
	public override void OnClick_OK( GameObject obj ){
	}

	//=============================
	//	選択ボタン処理
	//=============================
	public override void OnClick_Select( GameObject obj, int num ){
		//　ボタン処理

		//	ステートチェック
		if( m_eStep != ESkillGachaFlowStep.eGACHA_IDLE ){
			// Clicks during a draw animation or a reset are ignored.
			return;
		}


		//	確認で、他で処理されたらとばす
		bool abort = false;


		GPCResult gpResult = null;
		int price = 0;
		string sDialogMessage = null;

		switch ( m_eGachaType ) {
		
		case EGACHA_TYPE.eSKILL_NORMAL:
			
			// BuyLotterySkillItem here only checks whether a purchase can be made; price is filled
			// in through out for the shortage dialogs. The request to the server is sent later
			// from the dialog callback.
			gpResult = GameParamChecker.BuyLotterySkillItem( GAMEPARAM_NORMAL_SKILL_GACHA,  out price );

			break;

		case EGACHA_TYPE.eSKILL_RARE:

			gpResult = GameParamChecker.BuyLotterySkillItem( GAMEPARAM_RARE_SKILL_GACHA , out price);
			
			break;

		default: 
			break;
		}
		
		// The error message is read before the switch because the box overflow dialog displays it.
		sDialogMessage = gpResult.GetErrorMessage();


		// Any result code other than these three goes on to the confirmation dialog.
		switch( gpResult.m_nResultCord  )
		{
			case ClientResultDefine.NO_POINT:
				UIDialogShow_NoPaidPoint( price, Dialog_NoPaidPointError_Func );
				abort = true;
				break;
			case ClientResultDefine.NO_GAMEMONEY:
				UIDialogShow_NoGameMoney( price, Dialog_NoMoneyError_Func );
				abort = true;
				break;
			case ClientResultDefine.BOX_OVERFLOW:
				UIDialogShow1( EGAMETEXT.DIALOG_CONFIRM_TITLE, sDialogMessage, EGAMETEXT.OK, Dialog_BoxOverFlowError_Func );
				abort = true;
				break;
		}


		if ( abort ) {
			return;
		}

		//	確認
		if( m_bSelect == false && m_eStep == ESkillGachaFlowStep.eGACHA_IDLE ){
			// DUMMY is replaced by the title for either gacha type in the switch below.
			EGAMETEXT eGameText = EGAMETEXT.DUMMY;

			// The price shown in the confirmation comes from the lottery data, not from the out
			// value of the check above.
			price = 0;
			switch( m_eGachaType )
			{
				case EGACHA_TYPE.eSKILL_NORMAL:

					LotteryShopData lottery = GameParamChecker.GetLotterySkillItem( GAMEPARAM_NORMAL_SKILL_GACHA );
					if( lottery != null ){ price = lottery.GetPrice(); }

					eGameText = EGAMETEXT.GACHA_NORMALSKILL_DIALOG_TITLE;
					sDialogMessage = GameText.EasyGetText( EGAMETEXT.GACHA_NORMALSKILL_DIALOG );
					break;
				case EGACHA_TYPE.eSKILL_RARE:
					LotteryShopData lottery2 = GameParamChecker.GetLotterySkillItem( GAMEPARAM_RARE_SKILL_GACHA );
					if( lottery2 != null ){ price = lottery2.GetPrice(); }
					eGameText = EGAMETEXT.GACHA_RARESKILL_DIALOG_TITLE;
					sDialogMessage = GameText.EasyGetText( EGAMETEXT.GACHA_RARESKILL_DIALOG );
					break;
			}
			// Puts the price into the "<num>" placeholder, so a price of 300 gives "300" in the
			// message.
			sDialogMessage = sDialogMessage.Replace( "<num>", price.ToString() );

			//	本人確認
			UIDialogShow2( eGameText, sDialogMessage , EGAMETEXT.YES,EGAMETEXT.NO, Dialog_GetSkillItem_Func );

			// サウンド
			SoundManager.EasyPlaySE( SoundLabel.SE.ENTER01 , (GameObject)null , false , 0.0f );

			//選択ボタンの値取ってくる
			m_nSelect = num;
		}
	}

	/// <summary>
	/// Dialog_NoPaidPointError_Func
	/// </summary>
	/// <param name="bTrue">The b true.</param>
	void Dialog_NoPaidPointError_Func( bool bTrue )
	{
		//	ショップに移動
		if( bTrue ){
			// The shop is opened only when the dialog is accepted, and clicks are unlocked in both
			// cases.
			UISceneManager.UIChange( EUI_TYPE.eUISHOP, true );

			SoundManager.EasyPlayBGM( SoundLabel.BGM.SPACE_01, false, 0.0f, 0.0f );

			UISceneManager.UITitleChange( EGAMETEXT.UI_SHOP_TOP );

			UIMenuTop menuTop = UISceneManager.GetUIBase( EUI_TYPE.eUIMENUTOP ) as UIMenuTop;
			
			if( menuTop != null ){
				menuTop.ShowShopSprite();
			}
		}
		else
		{
		}
		SetLockClick( false );
	}

	/// <summary>
	/// Dialog_NoMoneyError_Func
	/// </summary>
	/// <param name="bTrue">The b true.</param>
	void Dialog_NoMoneyError_Func( bool bTrue )
	{
		//	ショップに移動
		if( bTrue ){
			UISceneManager.UIChange( EUI_TYPE.eUISHOP, true );

			SoundManager.EasyPlayBGM( SoundLabel.BGM.SPACE_01, false, 0.0f, 0.0f );

			UISceneManager.UITitleChange( EGAMETEXT.UI_SHOP_TOP );

			UIMenuTop menuTop = UISceneManager.GetUIBase( EUI_TYPE.eUIMENUTOP ) as UIMenuTop;
			
			if( menuTop != null ){
				menuTop.ShowShopSprite();
			}
		}
		else
		{
		}
		SetLockClick( false );
	}

	/// <summary>
	/// Dialog_BoxOverFlowError_Func
	/// </summary>
	/// <param name="bTrue">The b true.</param>
	void Dialog_BoxOverFlowError_Func( bool bTrue )
	{
		//	ステータス
		if( bTrue ){
			// Accepting the box overflow dialog opens the character select screen with the status
			// title.
			UISceneManager.UIChange( EUI_TYPE.eUICHARASELECT, true );

			SoundManager.EasyPlayBGM( SoundLabel.BGM.SPACE_01, false, 0.0f, 0.0f );

			UISceneManager.UITitleChange( EGAMETEXT.UI_STATUS );

			UIMenuTop menuTop = UISceneManager.GetUIBase( EUI_TYPE.eUIMENUTOP ) as UIMenuTop;
			
			if( menuTop != null ){
				menuTop.ShowStatusSprite();
			}
		}
		SetLockClick( false );
	}

	/// <summary>
	/// Callback for the purchase request sent from Dialog_GetSkillItem_Func. On failure, a failed
	/// cast or a missing item it returns with m_eStep still IDLE and m_bSelect still true, so later
	/// select clicks stop before the confirmation dialog until ObjectInit runs again.
	/// </summary>
	void ConnectingSaverSkillGacha( APIResult ret )
	{
		//	成功
		if( ret.m_eClientResult == EAPI_CL_RESULT.eOK ){
			//	キャスト成功
			APIResultLotterySkillItem cResult = ret as APIResultLotterySkillItem;

			if( cResult == null ){
				return;
			}

			//	寿司取ってくる
			SkillItemUsrd result = GameParam.GetSkillItem( cResult.m_UsrdID );
			
			if( result == null ){
				return;
			}

			//	テクスチャを変更
			//	背景
			m_cSkillItem.m_cSkillItem.spriteName = "ui_status_skill_"+ result.rare.ToString( "00" );

			// attr_type holds one entry per attribute slot; a negative value hides that slot's
			// label, parameter and icon.
			int[] attr_type = UIStatusUtil.GetAttrType( result );

			GameText inst = GameText.GetInstance();
			// Exactly two slots are read, so attr_type, m_cParamAt, m_cParamType and the item's
			// label and icon arrays each need at least two entries.
			for( int i = 0; i < 2; ++i ){
				m_cSkillItem.m_cAtrLabel[ i ].enabled = ( attr_type[ i ] >= 0 );
				m_cParamAt[ i ].enabled = ( attr_type[ i ] >= 0 );
				m_cSkillItem.m_cCAtrIcon[ i ].enabled = ( attr_type[ i ] >= 0 );

				if( inst != null ){
					// Codes map 0 to life, 1 to attack, 2 to defense, 3 to skill and 4 to
					// critical, and the icon name uses the same code, e.g. 4 gives
					// "ui_status_skill_icon_04"; any other non-negative code leaves the slot's
					// previous text.
					switch( attr_type[ i ] ){
							//	体力
						case 0:

							m_cParamType[i].text = GameText.GetInstance().GetText(EGAMETEXT.SORT_LIFE);

							//	数値
							m_cSkillItem.m_cAtrLabel[ i ].text = result.life.ToString();
							m_cParamAt[ i ].text = result.life.ToString();
							
							//	アイコン
							m_cSkillItem.m_cCAtrIcon[ i ].spriteName = "ui_status_skill_icon_"+ attr_type[ i ].ToString( "00" );
							break;
							//	攻撃
						case 1:
							
							m_cParamType[i].text = GameText.GetInstance().GetText(EGAMETEXT.SORT_ATTACK);

							
							m_cParamAt[ i ].text = result.attack.ToString();

							//	数値
							m_cSkillItem.m_cAtrLabel[ i ].text = result.attack.ToString();
							//	アイコン
							m_cSkillItem.m_cCAtrIcon[ i ].spriteName = "ui_status_skill_icon_"+ attr_type[ i ].ToString( "00" );
							break;
							//	Guard
						case 2:

							m_cParamType[i].text = GameText.GetInstance().GetText(EGAMETEXT.SORT_GUARD);

							//	数値
							m_cSkillItem.m_cAtrLabel[ i ].text = result.defense.ToString();
							
							m_cParamAt[ i ].text = result.defense.ToString();
							
							//	アイコン
							m_cSkillItem.m_cCAtrIcon[ i ].spriteName = "ui_status_skill_icon_"+ attr_type[ i ].ToString( "00" );
							break;
							//	Critical
						case 4:

							m_cParamType[i].text = GameText.GetInstance().GetText(EGAMETEXT.SORT_CRITICAL);

							//	数値
							m_cSkillItem.m_cAtrLabel[ i ].text = result.critical.ToString();
							
							m_cParamAt[ i ].text = result.critical.ToString();
							
							//	アイコン
							m_cSkillItem.m_cCAtrIcon[ i ].spriteName = "ui_status_skill_icon_"+ attr_type[ i ].ToString( "00" );
							break;
							//	Skill
						case 3:

							m_cParamType[i].text = GameText.GetInstance().GetText(EGAMETEXT.SORT_SKILL);

							//	数値
							m_cSkillItem.m_cAtrLabel[ i ].text = result.skill.ToString();
							
							m_cParamAt[ i ].text = result.skill.ToString();
							
							//	アイコン
							m_cSkillItem.m_cCAtrIcon[ i ].spriteName = "ui_status_skill_icon_"+ attr_type[ i ].ToString( "00" );
							break;
						default:
							break;
					}

					//	表示の反映
					m_cParamType[i].enabled = (attr_type[ i ] >= 0 );
				}
			}

			//　UISkillGachaに反映させる
			m_cRate.text = result.rare.ToString();


			//　スプライト名をつける
			//　スシアイコンをとる
			string path = "SushiIcon/" + UIStatusUtil.GetSushiIconName( result );
			
			//	リソース取得
			m_SushiTexture.mainTexture = Resources.Load( path ) as Texture2D;

			
			// The same icon name serves both as the Resources path under "SushiIcon/" for the
			// large texture and as the small sprite name.
			m_cSkillItem.m_cSushiIcon.spriteName = UIStatusUtil.GetSushiIconName( result );


			// Only the particle system at this type's index is stopped; StartParticle restarts it.
			m_cParticle[ (int) m_eGachaType ].Stop();

			// Clears every star, then enables the first rare entries, e.g. rare 3 enables indexes
			// 0, 1 and 2.
			for( int i = 0; i < m_lcSprite_StarBlack.Count; i++ ){

				m_lcSprite_StarBlack[ i ].enabled = false;
				m_lcSprite_StarBlackAdd[ i ].enabled = false;
			}

			for( int i = 0; i < result.rare; i++ ){


				m_lcSprite_StarBlack[ i ].enabled = true;
				m_lcSprite_StarBlackAdd[ i ].enabled = true;
			}

			

			//	アニメーション開始
			if( m_bFarst ){
				// ObjectInit sets m_bFarst, so the start from m_fLoopKeyPostion applies only to a
				// result that arrives before the next ObjectInit.
				StartAnim( m_sAnimName[ (int) m_eGachaType ], 0.0f );
				m_bFarst = false;
			}else{
				StartAnim( m_sAnimName[ (int) m_eGachaType ], m_fLoopKeyPostion );
			}

			//	演出中音楽
			SoundManager.EasyPlayBGM( SoundLabel.BGM.GACHA_02 , false , 0.0f , 0.0f );

			// From here Update drives GachaAnimationUpdate each frame.
			m_eStep = ESkillGachaFlowStep.eGACHA_UPDATE;
		}
	}




	//=============================
	//	ダイアログコールバック処理
	//=============================

	void Dialog_GetSkillItem_Func( bool ret )
	{
		//	スキルうる
		if( ret ){
			// The server reply arrives later in ConnectingSaverSkillGacha.
			switch( m_eGachaType ){
				case EGACHA_TYPE.eSKILL_NORMAL:
					APIManager.GetInstance().BuyLotterySkillItem( ConnectingSaverSkillGacha, GAMEPARAM_NORMAL_SKILL_GACHA );
					break;
				case EGACHA_TYPE.eSKILL_RARE:
					APIManager.GetInstance().BuyLotterySkillItem( ConnectingSaverSkillGacha, GAMEPARAM_RARE_SKILL_GACHA );
					break;
			}

			//	確認
			m_bSelect = true;

		}
		else
		{
		}
		SetLockClick( false );
		// Keeps the top menu locked after the dialog, as the gacha screen is still open.
		UISceneManager.ClickLockMenuTop( true );
	}


	/// <summary>
	/// Starts the particle.
	/// </summary>
	public void StartParticle(){

		// Simulates with zero time and then plays the particle system at this gacha type's index.
		m_cParticle[ (int) m_eGachaType ].Simulate( 0.0f );
		m_cParticle[ (int) m_eGachaType ].Play();

	}


	/// <summary>
	/// Sets the skill gatcha type.
	/// </summary>
	/// <param name="eType">E type.</param>
	public void SetSkillGatchaType( EGACHA_TYPE eType )
	{
		// Must be called before UIStart, since ObjectInit reads the type to pick sprites and the
		// price.
		m_eGachaType = eType;
	}
}
