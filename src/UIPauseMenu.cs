/*
 * Runs the pause menu. Opening it blocks touch input, builds or refreshes a minimap, fills the
 * challenge rows and stops the sushi stall's sound; cancelling reverses these steps. MapManager
 * fills m_cMinimapParam with a texture and UV positions. CreateMiniMap turns those UVs into local
 * offsets from the texture centre and places or clones icons, then UpdateMinimapView applies the
 * zoom. Buttons reach OnClick_Select by number. A separate log list is built by AddLog and cleared
 * by InitLog.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * @class UIPauseMenuクラス
 * @brief ポーズメニュー処理
 */
public class UIPauseMenu : UIPartsBase
{
	/// <summary>
	/// Values start at 1 and must match the nNum that buttons pass to OnClick_Select.
	/// </summary>
	public enum EBUTTON_TYPE
	{
		eRETRY	= 1,	///< 戻る
		eSUSHI,			///< お持ち帰り
		eOPTION,		///< オプション
        eZOOM_PLUS,     ///< ミニマップ拡大
		eZOOM_MINUS,	///< ミニマップ縮小
	}

	public UILabel m_PlanetNameLabel;	///< 星の名前
    
	public GameObject m_LogBase;		///< ログ
	private List<GameObject> m_listLog = new List<GameObject>(0);	///< ログリスト
	public float m_fLogRowHeight = 40f;	///< ログオブジェを置く場所

	private const int QUEST_SIZE = 5;   ///< お題の数
    
	private const int MINIMAP_TEXTURE_SIZE = 256;       ///< ミニマップ用のテクスチャサイズ。
    private bool m_bMinimapCreated;                     ///< ミニマップが作成されているか。

    private MiniMapParameter m_cMinimapParam = new MiniMapParameter();      ///< ミニマップのパラメータ。

    /**
     * @brief ミニマップテクスチャ。
     */
    [SerializeField]
    private UITexture m_MinimapTexture;

    /**
     * @brief マップ中心の移動に合わせて移動させる自機とすしストールの位置。
     * @note  マップテクスチャの中心には常に自機な為,自機の位置は初期値に残した状態でUV座標を使用して移動する。
     */
    [SerializeField]
    private UISprite m_cMinimapPlayer;
    //! マップ中心の移動に合わせて移動させる自機とすしストールの位置。UV座標を使用して移動する。
    [SerializeField]
    private UISprite m_cMinimapSushiStall;
    //! マップ中心の移動に合わせて移動させる目的の位置。UV座標を使用して移動する。
    [SerializeField]
    private UISprite m_cMinimapBass;
    

    /**
     * @brief 巣の位置のオブジェクト。
     * @note  NPCの巣のように座標が固定のものはオブジェクトをプレハブ化して生成して座標とオン、オフでMinimap UIに出ます。
     */
    [SerializeField]
    private GameObject m_cMiniMapNPCObject;
    //! NPCの家
    [SerializeField]
	private List<UISprite> m_cMinimapNPCHouse = new List<UISprite>(5);
    /**
     * @brief 縮尺比。
     */
    [SerializeField]
    private float m_fZoomValue = 3.0f;

    /// <summary>
    /// This offset is applied to the texture position only in the unzoomed view.
    /// </summary>
    private Vector3 m_fOffsetPos = new Vector3(0.0f,49.0f,0.0f);

    /**
     * @brief お店の被害キャラクターの位置。
     * @note お店のキャラクターのように複数同時に出る場合があるアイコンの場合はプレハブの複製によるオブジェクトのオン、オフで管理します。
     */
    [SerializeField]
	private UISprite m_cMiniMapShopDamage;
    //! リストに格納されるお店の被害キャラクター。
	private List<UISprite> m_listMiniMapShopChara = new List<UISprite>(8);
    //! ズームイン状態を管理する。
    private bool m_bZoom;
    //! ズームインの際のインジケータ。
    [SerializeField]
    private UISprite m_cZoomPlusIcon;
    //! ズームアウトの際のインジケータ。
    [SerializeField]
    private UISprite m_cZoomMinusIcon;

	//! クエスト表示用
	[SerializeField]
	private List<GameObject> m_cQuestObject;

	//! チャレンジ名表示
	[SerializeField]
	private UILabel m_cChallengeLabel;

    /**
     * @brief 初期化。
     */
	protected override void Awake()
	{
        base.Awake();
	}

	/**
     * @brief 開始。
     */
	protected void Start()
	{
		//! 画面中央固定、ポーズメニュー非表示状態
        m_eState = STATE.Close;
        // m_bZoom starts false, so only the plus icon is visible at first.
        m_cZoomMinusIcon.enabled = false;

        if( m_MinimapTexture != null )
        {
            m_cMinimapParam.m_nPixcelRate = 0;  //!< 画素率。大きいほど解像度が落ちる。
            //! テクスチャを作ります。
            m_cMinimapParam.m_cMiniMapTexture = new Texture2D(MINIMAP_TEXTURE_SIZE, MINIMAP_TEXTURE_SIZE);
            m_MinimapTexture.mainTexture = m_cMinimapParam.m_cMiniMapTexture;
        }
        //! お店の人達のアイコンを画面に出さない用に下の方に移動しておきます。
        var offViewPos = new Vector3(0.0f, 1000.0f, 0.0f);
        for(var i = 0;i < m_cMinimapNPCHouse.Count;i++)
        {
            m_cMinimapNPCHouse[i].transform.localPosition = offViewPos;            
        }
        //! リストに追加。
        UISceneManager.AddUI(this, EUI_TYPE.eUIPAUSETOP);
	}
	
	/**
     * @brief UIを開く時の設定。
     */
	public override void UIStart()
	{
		//! ポーズ時タッチを無効にして、ポーズメニューを開ける
		GameParam.SetPauseMenuFlag(true);
        // ミニマップの作成。
        CreateMiniMap();

		// 画面中央固定、ポーズメニュー表示状態
        if(GetState() != STATE.Open)
        {
            // The state changes only when it is not already Open, so reopening does not re-trigger
            // the transition.
            this.ChangeState(STATE.Open);
        }
		// InitQuest refreshes the challenge rows on every open.
		InitQuest();
		

		// The stall's sound is stopped while paused. OnClick_Cancel restarts it.
		GameObject SushiStallObj = CharaManager.GetSushiStallObject();
		if(SushiStallObj != null)
		{
			SushiStall sushi = SushiStallObj.GetComponent<SushiStall>();
			if(sushi != null)
			{
				sushi.StopSE();
			}
		}

        // 持ち帰った際にズームインにしておく。
        m_cZoomPlusIcon.enabled = !m_bZoom;
        // The zoom icons are resynced to m_bZoom, so the menu reopens at the last chosen zoom.
        m_cZoomMinusIcon.enabled = m_bZoom;
	}
	
    /**
     * @brief UIを閉じる時の終了関数。
     */
	public override void UIClose()
	{
        // 画面中央固定、ポーズメニュー非表示状態
        if(GetState() != STATE.Close)
        {
            this.ChangeState(STATE.Close);
        }
	}

	/**
     * @brief 更新。
     */
	void Update()
	{
	}

    /**
     * @brief ミニマップの実行関数。
     */
    private void CreateMiniMap()
    {
        //! ミニマップの作成。
        MapManager cMapManager = MapManager.s_cInstance;
        // Without MapManager, the icons are still positioned from whatever UVs the parameter
        // already holds.
        if(cMapManager != null)
        {
            // 一回作成したらもう作らない。
            if(!m_bMinimapCreated)
            {
                // The first open creates the map and sets the planet name, and later opens only
                // update the map.
                m_bMinimapCreated = true;
                //! ミニマップの作成。
                cMapManager.CreateMinimap(ref m_cMinimapParam);
                SetPlanetLavel();
            }
            //! ミニマップの更新。
            else
            {
                cMapManager.UpdateMiniMap(ref m_cMinimapParam);
            }
        }

        // A UV maps to an offset from the texture centre. UV (0.75, 0.5) on a 256-wide widget
        // gives x = 256 * 0.25 = 64 and y = 0. The widget's width and height are used here, not
        // MINIMAP_TEXTURE_SIZE.
        Vector3 cPlayerPos = new Vector3(m_MinimapTexture.width * (m_cMinimapParam.m_vPlayerUV.x - 0.5f), m_MinimapTexture.height * (m_cMinimapParam.m_vPlayerUV.y - 0.5f), 0.0f);
        Vector3 cStallPos = new Vector3(m_MinimapTexture.width * (m_cMinimapParam.m_vStallUV.x - 0.5f), m_MinimapTexture.height * (m_cMinimapParam.m_vStallUV.y - 0.5f), 0.0f);
        Vector3 cBassPos = new Vector3(m_MinimapTexture.width * (m_cMinimapParam.m_vEnemyHouseUV.x - 0.5f), m_MinimapTexture.height * (m_cMinimapParam.m_vEnemyHouseUV.y - 0.5f), 0.0f);

        m_cMinimapPlayer.transform.localPosition = cPlayerPos;
        m_cMinimapSushiStall.transform.localPosition = cStallPos;
        m_cMinimapBass.transform.localPosition = cBassPos;
        // The enemy-house icon appears only in BOSS mode.
        m_cMinimapBass.gameObject.SetActive(GameParam.GetActionGameMode() == EACTION_GAME_MODE.BOSS);

        // Listcharapoint is indexed with the same i, so the strong-point array must be at least as
        // long as m_abIsNPCHouse.
        int MaxCount = m_cMinimapParam.m_abIsNPCHouse.Length;
        
        int nIndex = 0;

        ObjectStrongPoint[] Listcharapoint = null;
		if(ObjectManager.s_cInstance!=null)
		{
        	Listcharapoint = ObjectManager.s_cInstance.GetStrongPoint();
		}

        //! ミニマップにNPCの巣の情報を設定していく (リスト作るのもったいないので)
        for(var i = 0;i < MaxCount;i++)
        {
            bool bActive = m_cMinimapParam.m_abIsNPCHouse[i];

			// Without ObjectManager, a house is shown based on the map flag alone. Otherwise it
			// must also have been found.
			if(bActive && Listcharapoint!=null)
			{
				bActive &= Listcharapoint[i].GetFind();
			}

            if(bActive)
            {
                // nIndex counts active houses and is incremented before use, so the n-th active
                // house uses list slot n.
                ++nIndex;

                //! 全オブジェクトがアクティブの時
                if(m_cMinimapNPCHouse.Count - 1 < nIndex)
                {
                    GameObject cObjTemp = Instantiate(m_cMiniMapNPCObject) as GameObject;
                    cObjTemp.transform.parent = m_cMiniMapNPCObject.transform.parent;
                    cObjTemp.transform.localScale = GlobalParam.vOne;
                    cObjTemp.transform.rotation = m_cMiniMapNPCObject.transform.localRotation;
                    cObjTemp.transform.localPosition = new Vector3(m_cMiniMapNPCObject.transform.localPosition.x, m_cMiniMapNPCObject.transform.localPosition.y, 0.0f);
                    cObjTemp.SetActive(true);

                    UISprite cTempSprite = cObjTemp.GetComponent<UISprite>();
                    Vector3 cTempPos = new Vector3(m_MinimapTexture.width * (m_cMinimapParam.m_avNPCHouseUV[i].x - 0.5f), m_MinimapTexture.height * (m_cMinimapParam.m_avNPCHouseUV[i].y - 0.5f), 0.0f);
                    cTempSprite.transform.localPosition = cTempPos;
                    
                    m_cMinimapNPCHouse.Add(cTempSprite);
                }
                //! オブジェクトを検索して取得
                else
                {
                    Vector3 cTempPos = new Vector3(m_MinimapTexture.width * (m_cMinimapParam.m_avNPCHouseUV[i].x - 0.5f), m_MinimapTexture.height * (m_cMinimapParam.m_avNPCHouseUV[i].y - 0.5f), 0.0f);
                    m_cMinimapNPCHouse[nIndex].transform.localPosition = cTempPos;
                    m_cMinimapNPCHouse[nIndex].transform.localRotation = m_cMiniMapNPCObject.transform.localRotation;
                }
            }
        }

        //! 前回のお店の被害キャラのオブジェクトを全部非表示
        for(var i = 0;i < m_listMiniMapShopChara.Count;i++)
        {
            m_listMiniMapShopChara[i].gameObject.SetActive(false);
        }
        int ShopDamageCount = BattleUIManager.GetMiniMapCharaDamageCount();
        for(var i=0;i<ShopDamageCount;++i)
        {
            UISprite Damage = null;
            //! 既存のオブジェクトを使う
            if(i < m_listMiniMapShopChara.Count)
            {
                Damage = m_listMiniMapShopChara[i];
            }
			else
			{
                Damage = Instantiate(m_cMiniMapShopDamage) as UISprite;
	            Damage.transform.parent = m_cMiniMapShopDamage.transform.parent;
	            Damage.transform.localScale = GlobalParam.vOne;
	            Damage.transform.localRotation = m_cMiniMapShopDamage.transform.localRotation;
	            m_listMiniMapShopChara.Add(Damage);
			}

            // These icons take a local position straight from BattleUIManager, with no UV
            // conversion.
            Damage.transform.localPosition = BattleUIManager.GetMiniMapCharaDamageLocalPosition(i);
            Damage.gameObject.SetActive(true);
        }
        
        // The zoom is reapplied so that any icons cloned above get the current scale.
        UpdateMinimapView();

    }

	/**
	 * @brief	お題の取得
	 */
	private void InitQuest()
	{
		GalaxyManager cGalaxyManager = GalaxyManager.s_cInstance;
		if(cGalaxyManager !=null)
		{
			ChallengeParameter[] Param = cGalaxyManager.GetChallengeParameter();
			// Rows beyond the number of challenge parameters are left untouched. Children are used
			// by fixed index: 3 food icon, 4 detail, 6 progress, 7 reward, 8 and 9 reward-type
			// icons.
			for(int i=0 ;i<m_cQuestObject.Count ;++i)
			{
				if(Param.Length > i)
				{
					m_cQuestObject[i].transform.GetChild(4).GetComponent<UILabel>().text = Param[i].m_cDetail;
					m_cQuestObject[i].transform.GetChild(7).GetComponent<UILabel>().text = Param[i].m_cReward;

					m_cQuestObject[i].transform.GetChild(6).GetComponent<UILabel>().text = Param[i].m_cProgress;

					UISprite FoodIcon = m_cQuestObject[i].transform.GetChild(3).GetComponent<UISprite>();

					// The food icon appears only for a cleared challenge, and only then is its
					// sprite looked up.
					FoodIcon.enabled = Param[i].m_bClear;
					if(Param[i].m_bClear)
					{
						//! 食材IDを取る
						int FoodID = Param[i].m_nFoodID;
						FoodIcon.spriteName = ShopDatabaseManager.EasyGetFoodIconName(FoodID);
					}

					// Exactly one of the two reward-type icons is enabled for each row.
					bool IsGameMoney = (Param[i].m_eRewardType == EGIFT_TYPE.GAME_MONEY);
					{
						UISprite GameMoney = m_cQuestObject[i].transform.GetChild(8).GetComponent<UISprite>();
						UISprite Rich = m_cQuestObject[i].transform.GetChild(9).GetComponent<UISprite>();
						
						GameMoney.enabled = IsGameMoney;
						Rich.enabled = !IsGameMoney;
					}
				}
			}

			m_cChallengeLabel.text = GameText.EasyGetText(cGalaxyManager.GetChallengeSetNameID());
		}
    }
	
    /**
     * @brief ポーズメニューを開く際にステージレベルを更新。
     */
    public void SetPlanetLavel()
    {
		// Without a label, the method returns before any planet lookup.
		if( m_PlanetNameLabel == null )
		{
			return;
		}
		int PlanetID = GameParam.GetActionPlanetID();

        //! 星の名前の設定
        GalaxyManager cGalaxyManager = GalaxyManager.s_cInstance;
		if(cGalaxyManager!=null)
		{
			PlanetData cPlanetData = cGalaxyManager.GetPlanetData(PlanetID);
	        int nNameTextID = cPlanetData.GetNameTextID();
	        m_PlanetNameLabel.text = GameText.GetInstance().GetText(nNameTextID);
		}
    }

	/**
     * @brief 選択されたら実行される関数。（２回目用)
     * @param   nNum    UI個別の番号指定。
     */
	public override void OnClick_Select(GameObject obj,int nNum)
	{
		// Numbers that match no case, and eOPTION, do nothing.
		switch((EBUTTON_TYPE)nNum)
		{
		case EBUTTON_TYPE.eRETRY:		///< 撤退
        	SoundManager.EasyPlaySE(SoundLabel.SE.ENTER01, null, false, 0.0f);
			ButtonRetireDeside();
			break;
		case EBUTTON_TYPE.eSUSHI:		///< おもちかえり
        	SoundManager.EasyPlaySE(SoundLabel.SE.SELECT02, null, false, 0.0f);
			ButtonSushiStockDeside();
			break;
		case EBUTTON_TYPE.eOPTION:		///< オプション
			break;
        case EBUTTON_TYPE.eZOOM_PLUS:
        // Both zoom buttons toggle the state, so either one flips the zoom whichever was pressed.
        case EBUTTON_TYPE.eZOOM_MINUS:
		    SoundManager.EasyPlaySE(SoundLabel.SE.SELECT02, null, false, 0.0f);
            ButtonZoomDeside();
            break;
		}
	}

	/**
	 * @brief 撤退決定時の処理
	 */
	private void ButtonRetireDeside()
	{
		UIDialogShow2(EGAMETEXT.PAUSE_RETIRE_TITLE, 
					EGAMETEXT.DIALOG_RETIRE_DIALOG, 
					EGAMETEXT.YES,EGAMETEXT.NO,
					DialogEndCallback);
		// Clicks stay locked until DialogEndCallback unlocks them, whatever the answer.
		SetLockClick(true);
		SoundManager.EasyPlaySE(SoundLabel.SE.SELECT02, null, false, 0.0f);
	}
	
	/**
	 * @brief おすしストック決定時の処理
	 */
	private void ButtonSushiStockDeside()
	{
		UISceneManager.UIChange(EUI_TYPE.eUISUSHISTOCK, false);
	}

    /**
     * @brief ズーム決定時の処理
     */
    private void ButtonZoomDeside()
    {
        // Toggling flips which zoom icon is visible and then rescales the map.
        m_bZoom = !m_bZoom;
        m_cZoomPlusIcon.enabled = !m_bZoom;
        m_cZoomMinusIcon.enabled = m_bZoom;
        UpdateMinimapView();
    }

    /**
     * @brief ミニマップの見た目を管理する。
     */
    private void UpdateMinimapView()
    {
        if(m_bZoom)
        {
            // The texture is scaled by m_fZoomValue and shifted by minus the player icon offset
            // times the zoom. A player icon at (64, 0) with zoom 3 moves the texture to (-192, 0),
            // turned by its own local rotation.
            m_MinimapTexture.gameObject.transform.localPosition = m_MinimapTexture.gameObject.transform.localRotation * (m_cMinimapPlayer.gameObject.transform.localPosition * - m_fZoomValue);
            m_MinimapTexture.gameObject.transform.localScale = GlobalParam.vOne * m_fZoomValue;
            // The icons are scaled by the inverse of the zoom, which is 1/3 at the default value.
            m_cMinimapPlayer.transform.localScale = GlobalParam.vOne / m_fZoomValue;
            m_cMinimapSushiStall.transform.localScale = GlobalParam.vOne / m_fZoomValue;
            m_cMinimapBass.transform.localScale = GlobalParam.vOne / m_fZoomValue;
            for(var i = 0;i < m_cMinimapNPCHouse.Count;i++)
            {
                m_cMinimapNPCHouse[i].transform.localScale = GlobalParam.vOne / m_fZoomValue;
            }

            for(var i = 0;i < m_listMiniMapShopChara.Count;i++)
            {
                m_listMiniMapShopChara[i].transform.localScale = GlobalParam.vOne / m_fZoomValue;
            }
        }
        else
        {
            // The unzoomed view restores unit scales and the fixed offset position.
            m_MinimapTexture.gameObject.transform.localPosition = GlobalParam.vZero + m_fOffsetPos;
            m_MinimapTexture.gameObject.transform.localScale = GlobalParam.vOne;
            m_cMinimapPlayer.transform.localScale = GlobalParam.vOne;
            m_cMinimapSushiStall.transform.localScale = GlobalParam.vOne;
            m_cMinimapBass.transform.localScale = GlobalParam.vOne;
            for(var i = 0;i < m_cMinimapNPCHouse.Count;i++)
            {
                m_cMinimapNPCHouse[i].transform.localScale = GlobalParam.vOne;
            }

            for(var i = 0;i < m_listMiniMapShopChara.Count;i++)
            {
                m_listMiniMapShopChara[i].transform.localScale = GlobalParam.vOne;
            }
        }

    }

	/**
     * @brief 決定キャンセルボタン選択時の処理。
     * @param       obj         タッチされたオブジェクト。
     */
	public override void OnClick_Cancel(GameObject obj)
	{
		//! ポーズ時タッチを無効を解除して、ポーズメニューを閉じる
		GameParam.SetPauseMenuFlag(false);
		// Cancel mirrors UIStart: it clears the pause-menu flag, closes the UI and restarts the
		// stall's sound.
		UISceneManager.UIChange(EUI_TYPE.eUINONE, false);
        SoundManager.EasyPlaySE(SoundLabel.SE.CANCEL01, null, false, 0.0f);


		GameObject SushiStallObj = CharaManager.GetSushiStallObject();
		if(SushiStallObj != null)
		{
			SushiStall sushi = SushiStallObj.GetComponent<SushiStall>();
			if(sushi != null)
			{
				sushi.RestartSE();
			}
		}
	}

	/**
     * @brief リトライ決定時の処理
     * @param   bRet    true:はい押された。
     */
	private void DialogEndCallback(bool bRet)
	{
		if (bRet)
		{
			// Yes sets the retire flag and closes the menu. Either answer releases the click lock.
			GameParam.SetRetireFlag(true);
			//! ポーズ時タッチを無効を解除して、ポーズメニューを閉じる
			GameParam.SetPauseMenuFlag(false);
			UISceneManager.UIChange(EUI_TYPE.eUINONE, false);
		}
		SetLockClick(false);
	}

	/**
	 * @brief ログ初期化
	 */
	public void InitLog()
	{
		int nCount = m_listLog.Count;
		// Every row created by AddLog is destroyed before the list is cleared.
		if(nCount == 0) return ;
		
		for (int i = 0;i<nCount ;++i )
		{
			Destroy(m_listLog[i]);
		}
		m_listLog.Clear();
	}
	
	/**
	 * @brief 行を追加
	 * @param strText ログの行テキスト
	 * @param nCount 項目の種類
	 */
	public void AddLog(string strText,int nCount)
	{
		if(m_LogBase != null)
		{
			GameObject objLog = Instantiate(m_LogBase) as GameObject;
			objLog.transform.parent = m_LogBase.transform.parent;
			objLog.transform.localScale = GlobalParam.vOne;
			// Row n is placed at y = -40 * n, level with the template's x.
			objLog.transform.localPosition = new Vector3(m_LogBase.transform.localPosition.x,-m_fLogRowHeight * m_listLog.Count,0);
			objLog.transform.GetChild(0).GetComponent<UILabel>().text = strText;
			objLog.transform.GetChild(1).GetComponent<UILabel>().text 
						= GameText.GetInstance().GetText(EGAMETEXT.KAKERU) + nCount.ToString("##").PadLeft(2);
			objLog.SetActive(true);
			m_listLog.Add(objLog);
		}
	}
}
