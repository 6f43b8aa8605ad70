/*
 * Runs the world map screen: galaxy pages of planet buttons, a cursor, and a flying stall model
 * that moves to the chosen planet, plus boost toggles and galaxy paging. Show activates the
 * sub-panels and indexes the galaxy and planet child objects by their two-digit name suffixes. It
 * then calls UIStart, which loads the stall model, restores the last selected planet through
 * SetupSelect and refreshes the labels and badges. Clicking another planet moves the selection.
 * Clicking the selected, enabled planet sends a quest request with the toggled boosts. ChangePage
 * switches galaxy data at once and plays a page animation. Slot 10 of a galaxy is always treated
 * as the boss planet.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ワールドUIクラス
/// </summary>
public class UIWorld : UIPartsBase
{
	/// <summary>
	/// BEGINE_NEXT and BEGINE_PREV mean a page turn is held back until a tutorial event finishes;
	/// END_WAIT counts down after the page animation has started.
	/// </summary>
	private enum EPAGECHANGE_TUTORIAL
	{
		NONE,
		BEGINE_NEXT,
		BEGINE_PREV,
		END_WAIT,
	}

	// メイン
	public GameObject m_cMainPanel;
	public UILabel m_cPlanetLabel;				// 現ミッション名表示用ラベル
	public UILabel m_cChallengeClearLabel;		// ミッションクリア点数表示用ラベル
	public UISprite m_cCursol;
	public GameObject m_objSushiStallRoot;
	public GameObject m_objSushiStallModelParent;
	public Transform m_objGalaxyParent;

	//universal
	[SerializeField]
	UIMenuTop m_UIMenuTop;
	[SerializeField]
	UITopWorld m_UITopWorld;
	[SerializeField]
	UITop m_UITop;
	// planet
	[SerializeField]
	GameObject m_UIPlanetObj;			//全体Obj
	[SerializeField]
	GameObject m_UIPlanetMenuObj;		//Menu用Obj

	[SerializeField]
	UILabel			m_UIPlanetClear;	//クリア条件ラベル

	[SerializeField]
	GameObject		m_UIPrevGalaxy;		//前の銀河へ移動ボタン
	[SerializeField]
	GameObject		m_UINextGalaxy;		//次の銀河へ移動ボタン

	//
	private int m_nSelectIndex;
	/// <summary>
	/// Position in m_acGalaxyData, which is not the galaxy ID; the ID keys m_cGalaxyObj.
	/// </summary>
	private int m_nGalaxyIndex;
	// その他コンポーネント
	public UILabel m_cBoostMoneyLabel;
	public UISprite m_cBoostMoneySprite;
	public UISprite m_cBoostMoneyCheck;
	public UILabel m_cBoostExpLabel;
	public UISprite m_cBoostExpSprite;
	public UISprite m_cBoostExpCheck;
	/// <summary>
	/// Target index of a page turn, kept so that a deferred turn can be run from Update.
	/// </summary>
	private int m_nNextGalaxyIndex;

	// 各銀河のコンポーネント
	private Dictionary<int, UIWorldGalaxy> m_cGalaxyObj = new Dictionary<int, UIWorldGalaxy>(16);
	// 内部データ
	private GalaxyData[] m_acGalaxyData;
	/// <summary>
	/// Planet parameters of the current galaxy; the array index matches the planet slot number.
	/// </summary>
	private PlanetParameter[] m_acCurPlanetParam;
	private GalaxyData m_cCurGalaxyData;
	/// <summary>
	/// Previous galaxy, kept so that EventGalaxyChange can hide its page.
	/// </summary>
	private GalaxyData m_cOldGalaxyData;
	/// <summary>
	/// Path of the loaded stall model; a matching path skips reinstantiation.
	/// </summary>
	private string m_strSushiStallModelName = null;
	private TweenPosition m_cTweenPosSushiStall;	// すしやの移動Tween
	/// <summary>
	/// Original move duration, restored by EventGalaxyChange after ChangePage shortens it to 0.3
	/// seconds.
	/// </summary>
	private float m_fTweenPosTime;
	private TweenScale m_cTweenSclSushiStall;		// すしやの移動Tween
	/// <summary>
	/// Becomes true only after a successful quest accept; IsSelected needs it.
	/// </summary>
	private bool m_bSclReverseFinished;

	// ストアで使用するカラーID
	private int m_nColorID = -1;

	// 銀河切替
	private EPAGECHANGE_TUTORIAL	m_eGalaxyPageChange;	// 銀河変えのイベント読み込みフラグ
	private const string			STR_PAGECHANGE_ANIM		= "UIPlanet_Page";
	private const string			STR_PAGECHANGE_ANIM_L	= "UIPlanet_PageL";
	/// <summary>
	/// Seconds left in the END_WAIT phase.
	/// </summary>
	private float					m_fGalaxyPageChangeTime;
	public float					m_fGalaxyPageLeft		= 63.0f;
	public float					m_fGalaxyPageRight		= 238.0f;

	/// <summary>
	/// Instantiated particle effect attached to the stall model.
	/// </summary>
	private GameObject	m_bSshiStallEffect;
	// 派生子、ポケットフォレストで呼び
	public int GetGalaxyID()
	{
		// Needs m_cCurGalaxyData, which is set by SetupSelect or ChangePage.
		return m_cCurGalaxyData.ID;
	}

	protected override void Awake()
	{
		base.Awake();

		// Sub-panels stay hidden until Show activates them.
		m_UIMenuTop.gameObject.SetActive( false );
		m_UITopWorld.gameObject.SetActive( false );
		m_UITop.gameObject.SetActive( false );
		m_UIPlanetObj.gameObject.SetActive( false );
		m_UIPlanetMenuObj.gameObject.SetActive( false );

		UISceneManager.AddUI( this, EUI_TYPE.eUIWORLD );
	}

	protected void Start()
	{

	}

	/// <summary>
	/// Set by ChangePage; Update clears the click locks once this object's animation stops.
	/// </summary>
	bool m_bChangingPage;
	bool m_bBoostMoney;
    bool m_bBoostExp;
    /// <summary>
    /// Set by CheckBossPlanetAnimation; Update plays the boss reveal when the current animation
    /// ends.
    /// </summary>
    bool m_bBossEnableAnim;
	GameObject m_objStallBody;
	/// <summary>
	/// Countdown before the stall particles start.
	/// </summary>
	float m_fStartParticle;
	/// <summary>
	/// Limits the login-bonus dialog to once per lifetime of this component.
	/// </summary>
	bool m_bLoginBonusDialog;

	public void Update()
	{
		if( m_bChangingPage )
		{
			if(!this.animation.isPlaying)
			{
				m_bChangingPage = false;
				SetLockClick( false );
				UISceneManager.ClickLockMenuTop( false );
			}
		}

        // Waits for any animation on this object to finish, then unlocks clicks and opens the boss
        // planet in slot 10.
        if (m_bBossEnableAnim)
        {
            if (!this.animation.isPlaying)
            {
                SoundManager.EasyPlaySE(SoundLabel.SE.BOSS_PLANET01);

                m_bBossEnableAnim = false;
                SetLockClick(false);
                m_cGalaxyObj[m_cCurGalaxyData.ID].m_cPlanet[10].m_cButton.animation.Play("UIPlanetBoss_Open");

            }
        }
        // 探索クエスト読み込み
        if( m_eGalaxyPageChange != EPAGECHANGE_TUTORIAL.NONE )
        {
	        // Deferred work runs only once OccurEventUtility reports that the running event has
	        // finished.
	        if(OccurEventUtility.CheckFinishEvent())
	        {
		        switch( m_eGalaxyPageChange )
		        {
		        case EPAGECHANGE_TUTORIAL.BEGINE_NEXT:	// イベント終了後
			        ChangePage( m_nNextGalaxyIndex, true );
			        SoundManager.EasyPlaySE( SoundLabel.SE.WARP01 );
			        break;

		        case EPAGECHANGE_TUTORIAL.BEGINE_PREV:
			        ChangePage( m_nNextGalaxyIndex, false );
			        SoundManager.EasyPlaySE( SoundLabel.SE.WARP01 );
			        break;

		        case EPAGECHANGE_TUTORIAL.END_WAIT:
			        // When the END_WAIT timer runs out, a galaxy-change event check runs once and
			        // the state goes back to NONE.
			        m_fGalaxyPageChangeTime -= GlobalParam.s_DeltaTime;
			        if( m_fGalaxyPageChangeTime <= 0.0f )
			        {
				        OccurEventUtility.CheckStartEventGalaxyChange();
				        m_eGalaxyPageChange = EPAGECHANGE_TUTORIAL.NONE;
			        }
			        break;
		        }
	        }
        }

		// Select sets this to 0.01, so the particles start on about the next frame.
		if( m_fStartParticle > 0.0f )
		{
			m_fStartParticle -= GlobalParam.s_DeltaTime;
			if( m_fStartParticle <= 0.0f )
			{
				if( m_bSshiStallEffect != null )
				{
					m_bSshiStallEffect.GetComponent<ParticleSystem>().Play();
				}
			}
		}
	}

	public override void UIStart()
	{
		ServerLogUtil.EasyDevLog("UIWorld.UIStart");

		// When the state is not NON, the scale tween restarts from zero so the stall grows in
		// again.
		if( GetState() != STATE.NON )
		{
			ChangeState( STATE.Open );
			m_cTweenSclSushiStall.enabled = true;
			m_cTweenSclSushiStall.tweenFactor = 0.0f;
			m_cTweenSclSushiStall.PlayForward();
		}

		// カラーの切替
		LoadSushiStallModel();

		// 初期化
		GalaxyManager cGalaxyManager = GalaxyManager.s_cInstance;
		// Reset here so that a missing GalaxyManager leaves no galaxy list from a previous run.
		m_acGalaxyData = null;
		if( cGalaxyManager != null )
		{
			// ギャラクシリストの初期化(こいつだけ早期に初期化しないと、カメラの場所決めてるやつが死ぬ)
			cGalaxyManager.InitGalaxyList();

			// クリアしているステージの取得
			m_acGalaxyData = cGalaxyManager.GetEnableGalaxy();
		}

		//====
		m_UITopWorld.UIStart();

		// クリックロック解除
		SetLockClick( false );

		// 前回起動した場所を設定する
		int nPlanetID = GameParam.GetActionPlanetID();
		// Needs m_acGalaxyData and m_cGalaxyObj, so this must run after the list is fetched and
		// after SetupGalaxy.
		SetupSelect( nPlanetID );

		// ブートメニューの情報更新
		int nBoost = GameParam.GetBoostItem( EBOOST_ITEM_TYPE.eGAME_MONEY_X2 );
		m_cBoostMoneyLabel.text = nBoost.ToString();
		if( nBoost > 0 )
		{
			// String.Replace swaps every "01" in the sprite name for "00" when boosts are owned,
			// and the reverse when the count is zero.
			m_cBoostMoneySprite.spriteName = m_cBoostMoneySprite.spriteName.Replace( "01", "00" );
		}
		else
		{
			m_cBoostMoneySprite.spriteName = m_cBoostMoneySprite.spriteName.Replace( "00", "01" );
		}

		nBoost = GameParam.GetBoostItem( EBOOST_ITEM_TYPE.eEXP_X2 );
		m_cBoostExpLabel.text = nBoost.ToString();
		if( nBoost > 0 )
		{
			m_cBoostExpSprite.spriteName = m_cBoostExpSprite.spriteName.Replace( "01", "00" );
		}
		else
		{
			m_cBoostExpSprite.spriteName = m_cBoostExpSprite.spriteName.Replace( "00", "01" );
		}
		// The check marks show toggle states, which persist across UIStart calls.
		m_cBoostMoneyCheck.enabled = m_bBoostMoney;
		m_cBoostExpCheck.enabled = m_bBoostExp;

		// 個別情報の更新
		SetupGalaxyView();
		// Both views read m_acCurPlanetParam and m_nSelectIndex as set by SetupSelect just above.
		UpdatePlanetView();

		//-------------------------------
		//銀河切替ボタン
		bool bActivePageNav = false;
		// The galaxy arrows and the top world bar are shown only when more than one galaxy is
		// enabled.
		if( m_acGalaxyData != null )
		{
			if( m_acGalaxyData.Length > 1 )
			{
				bActivePageNav = true;
			}
		}
		if( m_UIPrevGalaxy != null )
		{
			m_UIPrevGalaxy.SetActive( bActivePageNav );
		}
		if( m_UINextGalaxy != null )
		{
			m_UINextGalaxy.SetActive( bActivePageNav );
		}
		if( m_UITopWorld != null )
		{
			m_UITopWorld.gameObject.SetActive( bActivePageNav );
		}
		//-------------------------------

		bool bLoginBonusDialog = !m_bLoginBonusDialog && GameParam.IsNextDay();
		if (bLoginBonusDialog)
		{
			m_bLoginBonusDialog = true;
			UIManager.Easy_SystemDialogOpen_Button1(EGAMETEXT.DUMMY, EGAMETEXT.GIFTBOX_DIALOG6, EGAMETEXT.OK, DialogLoginBonusCallback);
		}
	}

	public override void UIClose()
	{
		// Guards against closing twice, which would reverse the scale tween and close the top bar
		// again.
		if( GetState() != STATE.Close )
		{
			ChangeState( STATE.Close );
			m_cTweenSclSushiStall.PlayReverse();

			var cTopWorld = UISceneManager.GetUIBase( EUI_TYPE.eUITOPWORLD ) as UITopWorld;
			cTopWorld.UIClose();
		}
	}

	/// <summary>
	/// 選択しているプラネットIDの取得
	/// </summary>
	public int GetSelectPlanetID()
	{
		// Null before SetupSelect runs or when no galaxy exists; the method then returns 0.
		if( m_acCurPlanetParam != null )
		{
			return m_acCurPlanetParam[m_nSelectIndex].m_nID;
		}

		return 0;
	}

	public bool IsSelected()
	{
		// True once the state is Select and the server accepted the quest; OnClick_Select then
		// ignores clicks.
		return m_bSclReverseFinished && GetState() == STATE.Select;
	}

	/// <summary>
	/// 現在開発中のプラネットを探し、UIの位置を修正する
	/// </summary>
	private void SetupSelect( int nPlanetID )
	{
		GalaxyManager cGalaxyManager = GalaxyManager.s_cInstance;
		if( cGalaxyManager == null )
		{
			return;
		}

		// 前回起動の、銀河インデックス、プラネットインデックス、現在の銀河データを探し出す
		m_nGalaxyIndex = 0;
		m_nSelectIndex = 0;
		m_acCurPlanetParam = null;
		bool bFind = false;

		// The outer condition stops at the first galaxy with a match, and the break leaves the
		// inner loop, so the first galaxy and slot holding the ID wins.
		for( int i=0; !bFind && (i < m_acGalaxyData.Length); ++ i )
		{
			m_acCurPlanetParam = cGalaxyManager.GetPlanetParameter( m_acGalaxyData[i].ID );
			for( int j=0; j< m_acCurPlanetParam.Length; ++ j )
			{
				if( m_acCurPlanetParam[j] != null && m_acCurPlanetParam[j].m_nID == nPlanetID )
				{
					bFind = true;
					m_nGalaxyIndex = i;
					m_nSelectIndex = j;

					m_cCurGalaxyData = m_acGalaxyData[i];

					// すしやと、カーソルの場所を指定
					m_objSushiStallRoot.transform.position = m_cGalaxyObj[m_cCurGalaxyData.ID].m_cPlanet[j].m_cButton.transform.position;
					m_cCursol.transform.position = m_cGalaxyObj[m_cCurGalaxyData.ID].m_cPlanet[j].m_cButton.transform.position;

					break;
				}
			}
		}
		if( m_cCurGalaxyData == null )
		{
			DBGScrLog.DrawError( "[ERROR] UIWorld : 前回起動の、惑星データが見つかりませんでした。" );
			// With no galaxies at all, the method logs and returns before updating the title or
			// the top bar.
			if( m_acGalaxyData.Length <= 0 )
			{
				DBGScrLog.DrawError( "[ERROR] UIWorld : 銀河データが不正です。" );
				return;
			}
			m_cCurGalaxyData = m_acGalaxyData[0];
		}

		// 銀河UI情報の更新
		UISceneManager.UITitleChange(m_cCurGalaxyData.GetGalaxyName());

		// The top bar and the background get the galaxy count and current position, so they match
		// the restored page.
		var cTopWorld = UISceneManager.GetUIBase( EUI_TYPE.eUITOPWORLD ) as UITopWorld;
		if( cTopWorld != null )
		{
			cTopWorld.SetGalaxyCount( m_acGalaxyData.Length );
			cTopWorld.SetGalaxyID( m_nGalaxyIndex );
		}

		var cBackGround = UISceneManager.GetUIBase( EUI_TYPE.eUIWORLDBG ) as UIWorldBG;
		if( cBackGround != null )
		{
			cBackGround.SetPageCount( m_acGalaxyData.Length );
			cBackGround.SetupPage( m_cCurGalaxyData.ID, false );
		}
	}

	private void SetupGalaxy()
	{
		// このUIが表示された直後に子オブジェクトから情報を展開
		if( m_cMainPanel != null )
		{
			// Built once; later Show calls reuse the dictionary.
			if( m_cGalaxyObj.Count == 0 )
			{
				// 子のオブジェクトから、銀河要素をセットアップ
				for( int i=0; i<m_objGalaxyParent.childCount; ++ i )
				{
					Transform trn = m_objGalaxyParent.GetChild( i );
					// A name such as "Galaxy03" becomes key 3. Names without a numeric suffix are
					// skipped, and a repeated suffix makes Dictionary.Add throw.
					if( trn.name.Contains("Galaxy") )
					{
						int nIndex;
						if( int.TryParse( trn.name.Substring( trn.name.Length - 2 ), out nIndex ) )
						{
							m_cGalaxyObj.Add( nIndex, new UIWorldGalaxy() );
							m_cGalaxyObj[nIndex].m_cParent = trn.gameObject;
							SetupGalaxyGameObject( trn, nIndex );
						}
					}
				}
			}
		}

		// Runs on every Show, caching the tweens and the base move duration and resetting the
		// accept flag.
		m_cTweenPosSushiStall = m_objSushiStallRoot.GetComponent<TweenPosition>();
		m_cTweenSclSushiStall = m_objSushiStallRoot.GetComponent<TweenScale>();
		m_fTweenPosTime	= m_cTweenPosSushiStall.duration;
		m_bSclReverseFinished	= false;
	}

	private void LoadSushiStallModel()
	{
		int nSushiStallID = GameParam.GetSushiStallID();
		SushiStallData cData = SushiStallDBManager.GetPartsData( nSushiStallID );
		if( cData != null )
		{
			string strModelPath = cData.GetFlyModelPath();
			// A new model is built only when the stall's model path changes; otherwise only the
			// color may change.
			if( m_strSushiStallModelName != strModelPath )
			{
				// Unity defers destruction to the end of the frame, so childCount stays the same
				// while this loop runs.
				for( int i=0; i<m_objSushiStallModelParent.transform.childCount; ++ i )
				{
					GameObject.DestroyObject( m_objSushiStallModelParent.transform.GetChild( i ).gameObject );
				}
				m_strSushiStallModelName = strModelPath;
				// カラーIDの取得
				m_nColorID = GameParam.GetSushiStallColor();
				// The model is created at this object's transform, then reparented and reset to a
				// local identity transform.
				m_objStallBody = ((GameObject)GameObject.Instantiate( Resources.Load( strModelPath ), transform.position, transform.rotation ));
				m_objStallBody.transform.parent			= m_objSushiStallModelParent.transform;
				m_objStallBody.transform.localPosition	= GlobalParam.vZero;
				m_objStallBody.transform.localScale		= GlobalParam.vOne;
				m_objStallBody.transform.localRotation	= GlobalParam.qIdentity;
				// Puts the model and all its descendants on the parent's layer.
				ChangeLayer( m_objStallBody, m_objSushiStallModelParent.layer );

				SushiStall.SetupStallColor( m_objStallBody.transform, cData );

				// エフェクト読み込み
				if( EffectManager.s_cInstance != null )
				{
					// The effect attaches to the model child named at_yatai_effect. If there is no
					// such child it stays unparented, but its transform is still reset.
					m_bSshiStallEffect = GameObject.Instantiate( EffectManager.s_cInstance.LoadResource( EffectID.EEFECT_ID.eEF_YTI_BOOSTER_01 ) ) as GameObject;
					for( int i = 0; i < m_objStallBody.transform.childCount; ++ i )
					{
						if( m_objStallBody.transform.GetChild( i ).name == "at_yatai_effect" )
						{
							m_bSshiStallEffect.transform.parent = m_objStallBody.transform.GetChild( i );
							break;
						}
					}
					m_bSshiStallEffect.transform.localScale = GlobalParam.vOne;
					m_bSshiStallEffect.transform.localPosition = GlobalParam.vZero;
					ChangeLayer( m_bSshiStallEffect, m_objSushiStallModelParent.layer );
					// Kept stopped until the stall moves; Update starts it and
					// OnFinishSushiStallMove stops it.
					m_bSshiStallEffect.GetComponent<ParticleSystem>().Stop();

					m_cTweenPosSushiStall.SetOnFinished( OnFinishSushiStallMove );
				}

			}
			else if( m_nColorID != GameParam.GetSushiStallColor() )
			{
				m_nColorID = GameParam.GetSushiStallColor();
				SushiStall.SetupStallColor( m_objSushiStallModelParent.transform.GetChild(0), cData );
			}
		}
	}

	/// <summary>
	/// Depth-first recursion over every descendant.
	/// </summary>
	private void ChangeLayer( GameObject obj, int layer )
	{
		obj.layer = layer;
		for( int i=0; i<obj.transform.childCount; ++ i )
		{
			ChangeLayer( obj.transform.GetChild( i ).gameObject, layer );
		}
	}

	/// <summary>
	/// 銀河のオブジェクトをセットアップ
	/// </summary>
	/// <param name="trn"></param>
	private void SetupGalaxyGameObject( Transform trn, int nIndex )
	{
		// Children whose names contain "Select" and end in two digits become planet slots. For
		// example, "Select10" is slot 10, the boss slot.
		for( int i=0; i<trn.childCount; ++ i )
		{
			Transform trnSelect = trn.GetChild( i );
			if( trnSelect.name.Contains("Select") )
			{
				int nNum;
				if( int.TryParse( trnSelect.name.Substring( trnSelect.name.Length - 2 ), out nNum ) )
				{
					UIWorldPlanet cPlanet = new UIWorldPlanet();
					cPlanet.m_cButton = trnSelect.GetComponent<UIButton>();

					// Name tests run in order, so a name that matches two tests goes to the first
					// match. GaugeFrame takes its first child as the fill sprite.
					for( int j=0; j<trnSelect.childCount; ++ j )
					{
						Transform trnChild = trnSelect.GetChild( j );
						if( trnChild.name.Contains("Planet") )
						{
							cPlanet.m_cPlanet = trnChild.GetComponent<UISprite>();
						}
						else if( trnChild.name.Contains("Back") )
						{
							cPlanet.m_cPlanetBack = trnChild.GetComponent<UISprite>();
						}
						else if( trnChild.name.Contains("Comp") )
						{
							cPlanet.m_cCompleted = trnChild.GetComponent<UISprite>();
						}
						else if( trnChild.name.Contains("New") )
						{
							cPlanet.m_cNew = trnChild.GetComponent<UISprite>();
						}
						else if( trnChild.name.Contains("Clear") )
						{
							cPlanet.m_cClear = trnChild.GetComponent<UISprite>();
						}
						else if( trnChild.name.Contains("Rank") )
						{
							cPlanet.m_cRank = trnChild.GetComponent<UILabel>();
						}
						else if(trnChild.name.Contains("GaugeFrame"))
						{
							cPlanet.m_cProgressBG = trnChild.GetComponent<UISprite>();
							cPlanet.m_cProgress = trnChild.GetChild(0).GetComponent<UISprite>();
						}
						else if(trnChild.name.Contains("NumProgress"))
						{
							cPlanet.m_cNumProgress = trnChild.GetComponent<UILabel>();
						}
						else if(trnChild.name.Contains("Obj_Blind"))
						{
							cPlanet.m_cObj_Blind = trnChild.GetComponent<UIWidget>();
						}
					}

					m_cGalaxyObj[nIndex].m_cPlanet.Add( nNum, cPlanet );
				}
			}
		}
	}

	/// <summary>
	/// ワールドの上部メニュー使用非使用設定 スタティック版
	/// </summary>
	/// <param name="bTrue">If set to <c>true</c> b true.</param>
	public static void EasySetUIWorldTopMenuDraw( bool bTrue )
	{
		// Static form that finds the registered instance and does nothing when none exists.
		UIWorld world = UISceneManager.GetUIBase(EUI_TYPE.eUIWORLD) as UIWorld;
		if(world != null)
		{
			world.SetUIWorldTopMenuDraw( bTrue );
		}
	}
	/// <summary>
	/// ワールドの上部メニュー使用非使用設定
	/// </summary>
	/// <param name="bTrue">If set to <c>true</c> b true.</param>
	public void SetUIWorldTopMenuDraw( bool bTrue )
	{
		if(m_UIMenuTop != null)
		{
			// Always activates and enables the menu, then plays the open or close animation
			// depending on the flag.
			m_UIMenuTop.gameObject.SetActive( true );
			m_UIMenuTop.enabled = true;
			if( bTrue )
			{
				m_UIMenuTop.Anime_Open();
			}
			else
			{
				m_UIMenuTop.Anime_Close();
			}
		}
	}
	
	// おもて向きのUIを表示する
	public void	Show()
	{
		// Order matters: SetupGalaxy builds the planet dictionary and the tweens that UIStart and
		// CheckBossPlanetAnimation then read.
		m_UIMenuTop.gameObject.SetActive( true );
		m_UITopWorld.gameObject.SetActive( true );
		m_UITop.gameObject.SetActive( true );
		m_UIPlanetObj.gameObject.SetActive( true );

		m_UIPlanetMenuObj.gameObject.SetActive( true );

		SetupGalaxy();

		UIStart();

		// Start もあるけどUI遷移中のスクリプト初期化チェックが警告になるので専用の関数を用意
		if(m_UIMenuTop != null)
		{
			m_UIMenuTop.Anime_Open();
		}

		if(m_UITop != null)
		{
			m_UITop.Anime_Open();
		}

		if(m_UITopWorld != null)
		{
			m_UITopWorld.Anime_Open();
		}
		if(m_UIPlanetMenuObj != null)
		{
			// Tests the planet menu object but plays this object's own open animation.
			Anime_Open();
		}

		this.CheckBossPlanetAnimation();
	}

    public void CheckBossPlanetAnimation()
    {
        // When slot 10 is enabled and the scene manager's boss flag is still unset, clicks are
        // locked and the reveal is queued for Update. SelectAPICallback later sets the flag.
        bool bossEnable = m_cGalaxyObj[m_cCurGalaxyData.ID].m_cPlanet[10].m_bEnable;
        if (bossEnable && !UISceneManager.GetBossPlanetEnable())
        {
            m_bBossEnableAnim = true;
            SetLockClick(true);
        }
    }

	public void	Anime_Open()
	{
		UIUtility.EasyStartAnime( this.animation, "UIPlanet_Open", 0.0f );
	}

	public void	Anime_Close()
	{
		UIUtility.EasyStartAnime( this.animation, "UIPlanet_Close", 0.0f );
	}
	public bool GetCloseFlag()
	{
		if(UIUtility.EasyCheckEndAnime( this.animation, "UIPlanet_Close" ))
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// 銀河情報の更新
	/// </summary>
	private void SetupGalaxyView()
	{
		GalaxyManager cGalaxyManager = GalaxyManager.s_cInstance;
		if( cGalaxyManager == null )
		{
			return;
		}

		// Only the current galaxy's page is active; the others are hidden.
		foreach( KeyValuePair<int, UIWorldGalaxy> cKeyValue in m_cGalaxyObj )
		{
			bool bActive = (cKeyValue.Key == m_cCurGalaxyData.ID);
			cKeyValue.Value.m_cParent.gameObject.SetActive( bActive ? true : false );

			if( bActive )
			{
				// 銀河の惑星情報の更新
				foreach( KeyValuePair<int, UIWorldPlanet> pair in cKeyValue.Value.m_cPlanet )
				{
					UIWorldPlanet cPlanet = pair.Value;
					// Planet slots whose key is past the end of the parameter array are left
					// unchanged.
					if( pair.Key < m_acCurPlanetParam.Length )
					{
						cPlanet.m_cPlanetParam = m_acCurPlanetParam[pair.Key];
						cPlanet.m_cPlanetData = cGalaxyManager.GetPlanetData( cPlanet.m_cPlanetParam.m_nID );

						bool bEnable = cPlanet.m_cPlanetParam.m_bOpen;
						cPlanet.m_bNew = GameParam.GetPlanetNew( cPlanet.m_cPlanetParam.m_nID );
						cPlanet.m_bClear = GameParam.GetPlanetClear( cPlanet.m_cPlanetParam.m_nID );
						cPlanet.m_bComp = IsCompleteChallenges( cPlanet.m_cPlanetParam.m_nID );
						cPlanet.m_bEnable = bEnable;

						// Badge priority is New, then Completed, then Clear, so at most one of
						// these shows.
						cPlanet.m_cNew.enabled = cPlanet.m_bNew;
						cPlanet.m_cCompleted.enabled = !cPlanet.m_bNew && cPlanet.m_bComp;
						cPlanet.m_cClear.enabled = !cPlanet.m_bNew && !cPlanet.m_bComp && cPlanet.m_bClear;

						// Each GetChallenge* call reloads the challenge list for this planet
						// through InitChallengeList.
						cPlanet.m_nChaleengetCount = GetChallengeCount( cPlanet.m_cPlanetParam.m_nID );
						cPlanet.m_nChaleengetClear = GetChallengeClearCount( cPlanet.m_cPlanetParam.m_nID );

						if( cPlanet.m_cRank != null )
						{
							string strText = GameText.EasyGetText( EGAMETEXT.PLANET_LV );
							strText = GameTextUtil.ConvTextTag( strText, "<num>", cPlanet.m_cPlanetData.EnmyLv.ToString() );
							cPlanet.m_cRank.text = strText;
						}

						if(cPlanet.m_cProgress != null && cPlanet.m_cNumProgress != null)
						{
							int galaxyID = cKeyValue.Key;
							// Unlock progress is the galaxy's total cleared challenges capped at
							// this slot's requirement. For example, a requirement of 12 with 15
							// cleared gives 12, a rate of 1.0 and the text "12/12".
							int constraintSushiNum = GetGalaxyData(galaxyID).GetConstraintSushiMarkNum()[pair.Key];
							int clearChallengeCount = Mathf.Min(GetCurGalaxyClearChallengeCount(cKeyValue.Value), constraintSushiNum);
							float progressRate = (float)clearChallengeCount / (float)constraintSushiNum;

							// The gauge and its number show only for planets that are not yet
							// open.
							cPlanet.m_cProgressBG.enabled =!bEnable;
							cPlanet.m_cProgress.enabled = !bEnable;
							cPlanet.m_cNumProgress.enabled = !bEnable;

							// The blind overlay is hidden only for open planets, and only when no
							// boss reveal is pending.
							cPlanet.m_cObj_Blind.alpha = (!m_bBossEnableAnim && bEnable) ? 0.0f : 1.0f;
							

                            //惑星開放進捗が1を超えるなら表示を更新しない
							if(progressRate <= 1.0f)
							{
								cPlanet.m_cProgress.fillAmount = progressRate;
								cPlanet.m_cNumProgress.text = clearChallengeCount.ToString() + "/" + constraintSushiNum.ToString();
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// 要素を選択
	/// </summary>
	/// <param name="obj"></param>
	public override void OnClick_Select( GameObject obj, int nNum )
	{
		if( IsSelected() )
		{
			return;
		}
		// A click on the selected slot confirms it; a click on any other slot moves the selection.
		if( m_nSelectIndex == nNum )
		{
			if( m_cGalaxyObj[m_cCurGalaxyData.ID].m_cPlanet[m_nSelectIndex].m_bEnable )
			{
				int nStoreMaxCount = GameParam.GetWeaponBallBoxCount();
				// At 30 or more, a yes/no dialog appears instead of the quest request; YES opens
				// the character screen.
				if( nStoreMaxCount >= 30 )
				{
					UIDialogShow2( EGAMETEXT.DIALOG_WARNING_TITLE, EGAMETEXT.DUNGEON_LIMITATION_DIALOG3, EGAMETEXT.YES, EGAMETEXT.NO, DialogStoreMaxCallback );
				}
				else if( APIManager.GetInstance() != null )
				{
					SoundManager.EasyPlaySE( SoundLabel.SE.PLANET01, null, false, 0f );

					// API通信
					ChangeState( STATE.Select );
					SetLockClick( true );
					UISceneManager.ClickLockMenuTop( true );
					m_cTweenSclSushiStall.PlayReverse();

					List<EBOOST_ITEM_TYPE> cBoostList = new List<EBOOST_ITEM_TYPE>();
					if( m_bBoostExp )
					{
						cBoostList.Add( EBOOST_ITEM_TYPE.eEXP_X2 );
					}
					if( m_bBoostMoney )
					{
						cBoostList.Add( EBOOST_ITEM_TYPE.eGAME_MONEY_X2 );
					}
					// Sends the planet ID stored when the selection last moved and saves it as the
					// last played planet.
					APIManager.GetInstance().AceptQuest( SelectAPICallback, GameParam.GetActionPlanetID(), cBoostList.ToArray() );
					GameParam.SetLocalLastPlayPlanetID( GameParam.GetActionPlanetID() );
					SaveUtil.SaveAppSaveData();
				}
			}
			else
			{
				// ダイアログを開く
				bool bStartEvent = OccurEventUtility.CheckStartEventSelectLockPlanet();	// ロック中チュートリアル
				// The locked-planet dialog shows only when no tutorial event started.
				if( !bStartEvent && MonoBehaviourSingleton<UIManager>.Instance != null )
				{
					 UIDialogShow1( EGAMETEXT.DIALOG_WARNING_TITLE, EGAMETEXT.DUNGEON_LIMITATION_DIALOG2, EGAMETEXT.OK, null );
				}
			}
		}
		else
		{
			// 要素変更
			m_nSelectIndex = nNum;

			// 現在選択の惑星IDを見て、選択していると解る惑星の設定を変更
			int nPlanetID = GetSelectPlanetID();
			GameParam.SetActionPlanetID( nPlanetID );
			UpdatePlanetView();

			// ターゲットを移動
			Vector3 v = obj.transform.localPosition;
			m_cCursol.transform.localPosition = v;
			m_cTweenPosSushiStall.from = m_objSushiStallRoot.transform.localPosition;
			m_cTweenPosSushiStall.to   = v;
			m_cTweenPosSushiStall.tweenFactor = 0.0f;
			m_cTweenPosSushiStall.enabled = true;
			m_cTweenPosSushiStall.PlayForward();
			m_cTweenPosSushiStall.SetOnFinished( OnFinishSushiStallMove );

			// 効果音
			SoundManager.EasyPlaySE( SoundLabel.SE.PLANET01, null, false, 0.0f );

			// 反転させる
			bool bNext = m_cTweenPosSushiStall.from.x <= m_cTweenPosSushiStall.to.x;
			m_objStallBody.transform.localRotation = Quaternion.Euler( 0f, bNext ? 0 : 180, 0 ); 
			// Particles start on about the next Update and stop when the move tween finishes.
			m_fStartParticle = 0.01f;
		}
	}
	private void DialogStoreMaxCallback( bool bRet )
	{
		if( bRet )
		{
			// Confirming switches to the character screen with the status title and sprite, and
			// activates the in-game shop.
			UISceneManager.UIChange( EUI_TYPE.eUICHARASELECT, true );
			UISceneManager.UITitleChange( EGAMETEXT.UI_STATUS );

			var uiMenuTop = UISceneManager.GetUIBase(EUI_TYPE.eUIMENUTOP) as UIMenuTop;
			if(uiMenuTop != null)
			{
				uiMenuTop.ShowStatusSprite();
			}

			SceneInGameShop.EasyRequestActive( true );
		}
	}

	private void OnFinishSushiStallMove()
	{
		if( m_bSshiStallEffect != null )
		{
			m_bSshiStallEffect.GetComponent<ParticleSystem>().Stop();
		}
	}

	/// <summary>
	/// プラネット選択したあとのAPIのコールバック
	/// </summary>
	/// <param name="result"></param>
	private void SelectAPICallback(APIResult result)
	{
		if( result.m_eClientResult == EAPI_CL_RESULT.eOK )
		{
			// デフォルトの機能の無効化
			m_bSclReverseFinished = true;
			
			// ブーストメニューの状態保存
			GameParam.SetBoostItemUse( EBOOST_ITEM_TYPE.eEXP_X2, m_bBoostExp );
			GameParam.SetBoostItemUse( EBOOST_ITEM_TYPE.eGAME_MONEY_X2, m_bBoostMoney );

			// ボス惑星が開放されているなら、ボス惑星開放用フラグをON
			bool bBossEnable = m_cGalaxyObj[m_cCurGalaxyData.ID].m_cPlanet[10].m_bEnable;
			UISceneManager.SetBossPlanetEnable( bBossEnable );
		}
	}

	/// <summary>
	/// 惑星情報の更新
	/// </summary>
	private void UpdatePlanetView()
	{
		GalaxyManager cGalaxyManager = GalaxyManager.s_cInstance;
		if( cGalaxyManager == null )
		{
			return;
		}



		// Reloads the selected planet's challenge list, then fills the name, cleared count and
		// clear-condition labels.
		int nPlanetID = GetSelectPlanetID();
		// チャレンジ情報の取得も行う
		cGalaxyManager.InitChallengeList( nPlanetID );

		// UIの表示用データの更新
		PlanetData cPlanetData = cGalaxyManager.GetPlanetData( nPlanetID );
		// 惑星名
		int nTextID = cPlanetData.GetNameTextID();
		m_cPlanetLabel.text = GameText.GetInstance().GetText( nTextID );
		// チャレンジクリア状況
		m_cChallengeClearLabel.text = "x " + GetChallengeClearCount( nPlanetID ).ToString();

		// クリア数の設定
		bool bBoss = (m_nSelectIndex == 10);
		if(bBoss)
		{
			m_UIPlanetClear.text = GameText.EasyGetText(EGAMETEXT.PLANET_CLEAR_BOSS);
		}
		else
		{
			m_UIPlanetClear.text = GameText.EasyGetText(EGAMETEXT.PLANET_CLEAR_NORMAL).Replace("<num>", cPlanetData.ClCnst.ToString());
		}
	}

	/// <summary>
	/// チャレンジが全てクリアしているかの制御
	/// </summary>
	/// <param name="nPlanetID"></param>
	/// <returns></returns>
	private bool IsCompleteChallenges( int nPlanetID )
	{
		// Returns true for a planet with no challenges, because the loop finds nothing uncleared.
		GalaxyManager cGalaxyManager = GalaxyManager.s_cInstance;
		if( cGalaxyManager == null )
		{
			return false;
		}

		cGalaxyManager.InitChallengeList( nPlanetID );
		ChallengeParameter[] acChallengeParam = cGalaxyManager.GetChallengeParameter();
		for( int i=0; i<acChallengeParam.Length; ++ i )
		{
			if( !acChallengeParam[i].m_bClear )
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// チャレンジの総数を取得
	/// </summary>
	/// <param name="nPlanetID"></param>
	/// <returns></returns>
	private int GetChallengeCount( int nPlanetID )
	{
		GalaxyManager cGalaxyManager = GalaxyManager.s_cInstance;
		if( cGalaxyManager == null )
		{
			return 0;
		}

		// Same reload as in the other challenge helpers; the count is the array length.
		cGalaxyManager.InitChallengeList( nPlanetID );
		ChallengeParameter[] acChallengeParam = cGalaxyManager.GetChallengeParameter();
		
		return acChallengeParam.Length;
	}

	/// <summary>
	/// クリアしているチャレンジの総数を取得
	/// </summary>
	/// <param name="nPlanetID"></param>
	/// <returns></returns>
	private int GetChallengeClearCount( int nPlanetID )
	{
		GalaxyManager cGalaxyManager = GalaxyManager.s_cInstance;
		if( cGalaxyManager == null )
		{
			return 0;
		}

		cGalaxyManager.InitChallengeList( nPlanetID );
		ChallengeParameter[] acChallengeParam = cGalaxyManager.GetChallengeParameter();

		// Counts the entries whose m_bClear flag is set.
		int nTotal = 0;
		for( int i=0; i<acChallengeParam.Length; ++ i )
		{
			if( acChallengeParam[i].m_bClear )
			{
				nTotal ++;
			}
		}

		return nTotal;
	}

	/// <summary>
	/// 現在のページのチャレンジクリア数を取得
	/// </summary>
	/// <param name="cGalaxy"></param>
	/// <returns></returns>
	private int GetCurGalaxyClearChallengeCount(UIWorldGalaxy cGalaxy)
	{
		// Reads the dictionary by keys 0 to Count - 1, using the values stored by SetupGalaxyView.
		int clearChallengeCount = 0;
		for(int i = 0; i < cGalaxy.m_cPlanet.Count; ++i)
		{
			clearChallengeCount += cGalaxy.m_cPlanet[i].m_nChaleengetClear;
		}
		return clearChallengeCount;
	}

	/// <summary>
	/// 現在のページのチャレンジ数を取得
	/// </summary>
	/// <param name="cGalaxy"></param>
	/// <returns></returns>
	private int GetCurGalaxyChallengeCount(UIWorldGalaxy cGalaxy)
	{
		int challengeCount = 0;
		for(int i = 0; i < cGalaxy.m_cPlanet.Count; ++i)
		{
			challengeCount += cGalaxy.m_cPlanet[i].m_nChaleengetCount;
		}
		return challengeCount;
	}

	/// <summary>
	/// 銀河データを取得
	/// </summary>
	/// <param name="nGalaxyID"></param>
	/// <returns></returns>
	private GalaxyData GetGalaxyData(int nGalaxyID)
	{
		// Linear search by ID; returns null when no galaxy matches.
		for(int i = 0; i < m_acGalaxyData.Length; ++i)
		{
			if(m_acGalaxyData[i].GetID() == nGalaxyID)
			{
				return m_acGalaxyData[i];
			}
		}

		return null;
	}

	public int GetNextGalaxyIndex()
	{
		return m_nNextGalaxyIndex;
	}

	/// <summary>
	/// その他の要素をクリック
	/// </summary>
	/// <param name="obj"></param>
	public override void OnClick_Misc(GameObject obj)
	{
		// Dispatches on the clicked object's name, tested in this order.
		if( obj.name.Contains("Right") )
		{
			// 次のページへ
			if( m_acGalaxyData.Length > 1 )
			{
				// Wraps around: with 3 galaxies, Right from index 2 goes to 0 and Left from index
				// 0 goes to 2.
				m_nNextGalaxyIndex = m_nGalaxyIndex + 1;
				if( m_nNextGalaxyIndex >= m_acGalaxyData.Length )
				{
					m_nNextGalaxyIndex = 0;
				}

				// If a tutorial event starts, the page turn is stored and Update runs it when the
				// event finishes.
				bool bStartEvent = OccurEventUtility.CheckStartEventBeforeGalaxyChange();
				if(!bStartEvent)
				{
					ChangePage( m_nNextGalaxyIndex, true );
					SoundManager.EasyPlaySE( SoundLabel.SE.WARP01 );
				}
				else
				{
					m_eGalaxyPageChange = EPAGECHANGE_TUTORIAL.BEGINE_NEXT;
				}
			}
		}
		else if( obj.name.Contains("Left") )
		{
			// 前のページへ
			if( m_acGalaxyData.Length > 1 )
			{
				m_nNextGalaxyIndex = m_nGalaxyIndex - 1;
				if( m_nNextGalaxyIndex < 0 )
				{
					m_nNextGalaxyIndex = m_acGalaxyData.Length - 1;
				}

				bool bStartEvent = OccurEventUtility.CheckStartEventBeforeGalaxyChange();
				if(!bStartEvent)
				{
					ChangePage( m_nNextGalaxyIndex, false );
					SoundManager.EasyPlaySE( SoundLabel.SE.WARP01 );
				}
				else
				{
					m_eGalaxyPageChange = EPAGECHANGE_TUTORIAL.BEGINE_PREV;
				}

			}
		}
		else if( obj.name.Contains("BoostCoin") )
		{
			// The tutorial check runs even when none are owned; the toggle only flips when the
			// count is above zero.
			OccurEventUtility.CheckStartEventSelectBoostItem();
			if( GameParam.GetBoostItem( EBOOST_ITEM_TYPE.eGAME_MONEY_X2 ) > 0 )
			{
				m_bBoostMoney = !m_bBoostMoney;
				m_cBoostMoneyCheck.enabled = m_bBoostMoney;
				SoundManager.EasyPlaySE( m_bBoostMoney ? SoundLabel.SE.SUB_WINDOW09 : SoundLabel.SE.SUB_WINDOW08 );
			}
		}
		else if( obj.name.Contains("BoostExp") )
		{
			OccurEventUtility.CheckStartEventSelectBoostItem();
			if( GameParam.GetBoostItem( EBOOST_ITEM_TYPE.eEXP_X2 ) > 0 )
			{
				m_bBoostExp = !m_bBoostExp;
				m_cBoostExpCheck.enabled = m_bBoostExp;
				SoundManager.EasyPlaySE( m_bBoostExp ? SoundLabel.SE.SUB_WINDOW09 : SoundLabel.SE.SUB_WINDOW08 );
			}
		}
		//メインボタンクリック
		else if(obj.name == "Sprite_Ring01")
		{
			var cWorldQuest = UISceneManager.GetUIBase( EUI_TYPE.eUIWORLD_QUESTDETAL ) as UIWorldQuest;
			if(cWorldQuest != null)
			{
				// Clicks stay locked while the quest detail panel is open.
				SetLockClick(true);
				cWorldQuest.Show( GetSelectPlanetID() );
				SoundManager.EasyPlaySE( SoundLabel.SE.ENTER01 );
				OccurEventUtility.CheckStartEventSelectChallenge();
			}
		}
	}

	private void DialogSearchCallback( bool bOKFlag )
	{
		// Clicks are unlocked whatever the answer.
		SetLockClick( false );

		if( bOKFlag )
		{
			GalaxyManager cGalaxyManager = GalaxyManager.s_cInstance;
			if( cGalaxyManager == null )
			{
				return;
			}
		}
	}

	private void DialogLoginBonusCallback(bool bOKFlag)
	{
		// Either answer sets the flag and reloads through the SceneUpdate scene.
		GameParam.SetLoginBonusDialog(true);
		SceneManager.ChangeScene("SceneUpdate");
	}

	public void EventGalaxyChange()
	{
		// 銀河のページを切替
		foreach( Transform trn in m_objGalaxyParent )
		{
			// Pages are matched by the two-digit ID inside the name, for example ID 3 matches
			// "03". Only the new page is shown and only the old page hidden.
			if( trn.name.Contains( m_cCurGalaxyData.ID.ToString("00") ) )
			{
				trn.gameObject.SetActive( true );
			}
			else if( trn.name.Contains( m_cOldGalaxyData.ID.ToString("00") ) )
			{
				trn.gameObject.SetActive( false );
			}
		}
		// タイトルの変更も忘れずに
		UISceneManager.UITitleChange( m_cCurGalaxyData.GetGalaxyName() );

		var cTopWorld = UISceneManager.GetUIBase( EUI_TYPE.eUITOPWORLD ) as UITopWorld;
		if( cTopWorld != null )
		{
			cTopWorld.SetGalaxyID( m_nGalaxyIndex );
		}

		// 新しい銀河の情報のセットアップ
		SetupGalaxyView();

		// 現在選択している惑星の適用
		m_cCursol.transform.position = m_cGalaxyObj[m_cCurGalaxyData.ID].m_cPlanet[m_nSelectIndex].m_cButton.transform.position;
		m_objSushiStallRoot.transform.position = m_cCursol.transform.position;

		int nPlanetID = GetSelectPlanetID();
		GameParam.SetActionPlanetID( nPlanetID );
		UpdatePlanetView();

		// Restores the move duration that ChangePage shortened.
		m_cTweenPosSushiStall.duration = m_fTweenPosTime;
	}

	public void ChangePage( int nPage, bool bNext)
	{
		// Locks input and switches galaxy data and selection right away; the visible page changes
		// later in EventGalaxyChange.
		SetLockClick( true );
		UISceneManager.ClickLockMenuTop( true );

		m_bChangingPage = true;
		m_nGalaxyIndex = nPage;

		m_cOldGalaxyData = m_cCurGalaxyData;
		m_cCurGalaxyData = m_acGalaxyData[m_nGalaxyIndex];
		m_acCurPlanetParam = GalaxyManager.s_cInstance.GetPlanetParameter( m_cCurGalaxyData.ID );
		m_nSelectIndex = 0;

		m_objStallBody.transform.localRotation = Quaternion.Euler( 0f, bNext ? 0 : 180, 0 ); 
		this.animation.Play( bNext ? STR_PAGECHANGE_ANIM : STR_PAGECHANGE_ANIM_L );

		m_eGalaxyPageChange = EPAGECHANGE_TUTORIAL.END_WAIT;
		// The END_WAIT timer uses the length of the STR_PAGECHANGE_ANIM clip.
		m_fGalaxyPageChangeTime = this.animation[STR_PAGECHANGE_ANIM].length;
		m_cTweenPosSushiStall.duration = 0.3f;
		// Clearing the finish callbacks keeps OnFinishSushiStallMove from stopping the particles
		// started below; the next planet click registers it again.
		m_cTweenPosSushiStall.onFinished.Clear();


		var cBackGround = UISceneManager.GetUIBase( EUI_TYPE.eUIWORLDBG ) as UIWorldBG;
		if( cBackGround != null )
		{
			cBackGround.ChangePage( bNext );
		}
		if( m_bSshiStallEffect != null )
		{
			m_bSshiStallEffect.GetComponent<ParticleSystem>().Play();
		}
	}
}
