/*
 * Runs the sushi stall customisation screen. It shows a 3D preview of the stall and its front and
 * back weapons, and labels for the current stall, weapons, colour and life. Its buttons open the
 * stall, weapon and colour sub-screens or buy a life upgrade. UIStart reads the saved selection
 * from GameParam, builds the preview through LoadSushiStallModel and fills the labels. Opening a
 * sub-screen plays the out animation, and StartInAnimation rebuilds the preview and labels when
 * control returns. The life upgrade goes from a dialog to a local money check to a server call,
 * and GameParam is only updated in the API callback.
 */
using System;
using UnityEngine;

public class UISushiStallTop : UIPartsBase
{
	/// <summary>
	/// Button numbers passed to OnClick_Select; LIFE takes the value after COLOR, so it is 5.
	/// </summary>
	private enum ESELECT_TYPE
    {
        STALL = 0x01,
        WEAPON1 = 0x02,
        WEAPON2 = 0x03,

        COLOR = 0x04,
        LIFE,
    }
    public GameObject m_objSushiStallModelParent;
    public UILabel m_cLabelSushiStall;
    public UILabel m_cLabelWeapon1;
    public UILabel m_cLabelWeapon2;
    public UILabel m_cLabelColor;
    public UILabel m_cLabelLife;

    public string m_strWeaponFrontJointName;
    public string m_strWeaponBackJointName;

	public GameObject m_ToggleButton;

    /// <summary>
    /// Cache of the last loaded model path, texture and colour values; LoadSushiStallModel compares
    /// against them to skip rebuilding or re-texturing when nothing changed.
    /// </summary>
    private string m_strSushiStallModelName;
    private string m_strSushiStallTexName;
    private float m_fSushiStallHue;
    private float m_fSushiStallStt;
    private float m_fSushiStallLhs;
    private int m_nLifeUpMoney;
    private int m_nLifeUpValue;
    private int m_nSushiStallID;
    private int m_nSushiStallColorID;
    /// <summary>
    /// Weapon IDs last attached by SetupWeapon; they are not updated while the closed (fly) model
    /// is shown, since no weapons are attached then.
    /// </summary>
    private int m_nFrontWeaponID;
    private int m_nBackWeaponID;
    private GameObject m_cFrontWeapon;
    private GameObject m_cBackWeapon;
    private GameObject m_cSushiStall;
    private UISushiStallWeapon m_cUIWeapon;
    /// <summary>
    /// Money left after the life upgrade, computed before the server call and written to GameParam
    /// only when the call succeeds.
    /// </summary>
    private int m_nTempMoney;
    private int m_nStallLifeLv;
    /// <summary>
    /// The sub-screen most recently opened from OnClick_Select; UIClose and StartOutAnimationTop
    /// close it.
    /// </summary>
    private UIPartsBase m_cSubUI;
    private bool m_bTutorial;

	/// <summary>
	/// Whether the preview shows the open model with weapons (true) or the fly model without them;
	/// flipped by the ToggleModel button.
	/// </summary>
	bool m_bOpenModel = true;

	protected void Start()
    {
		m_eState = STATE.Close;

		UISceneManager.AddUI(this, EUI_TYPE.eUISUSHISTALL);

		// チュートリアルイベントを起動するフラグ
		m_bTutorial = false;

		// Converts the saved life level into its life value from the stall table and stores it as
		// the maximum life.
		GameParam.SetSushiStallLifeMax(SushiStallDBManager.GetLife(GameParam.GetStallLife()));
    }

    public override void UIStart()
    {
		SceneWorld.EasySetStallLightEnable(false);

		ServerLogUtil.EasyDevLog("UISushiStallTop.UIStart");

		/* 2014.03.06 スクリプトにてタイトル表示を変更するタイプに変更 */
        UISceneManager.UITitleChange(EGAMETEXT.SUSHISTALL_TOP);
        SetLockClick(false);

		m_bOpenModel = true;
		// The level is cached and incremented locally after a successful upgrade, so
		// OnClick_Select prices the next level without rereading GameParam.
		m_nStallLifeLv = GameParam.GetStallLife();
        if (this.GetState() != STATE.Open)
        {
            this.ChangeState(STATE.Open);
        }

        m_nSushiStallID = GameParam.GetSushiStallID();
        m_nSushiStallColorID = GameParam.GetSushiStallColor();

		// Uses the saved weapon IDs for both slots and the open model, since m_bOpenModel was just
		// reset.
		LoadSushiStallModel( m_nSushiStallID, m_nSushiStallColorID, 
            GameParam.GetSushiStallWeaponID(0), GameParam.GetSushiStallWeaponID(1), m_bOpenModel );
        RefreshLabels();

        // The weapon sub-screen is kept so WEAPON1 and WEAPON2 can tell it which slot to edit
        // before it opens.
        UIListData cWeaponData = UISceneManager.GetUIData(EUI_TYPE.eUISUSHISTALL_WEAPON);
        if (cWeaponData != null)
        {
            m_cUIWeapon = cWeaponData.m_cUI as UISushiStallWeapon;
        }


		// チュートリアルイベントが必要か調べる
		m_bTutorial = OccurEventUtility.CheckStartEventStallCustomize();

		m_ToggleButton.SetActive (true);

    }
    
	static public bool s_bReturnActive = false;
    
	void Update()
	{
		//チュートリアル実行済みなら、クリック操作を出来るようにする
		if (m_bTutorial)
		{
			if (OccurEventUtility.CheckFinishEvent())
			{
				m_bTutorial = false;
				this.SetLockClick(false);
			}
		}

		// Public static flag; when set, the title is reset on the next frame and the flag clears
		// itself.
		if( s_bReturnActive )
		{
			s_bReturnActive = false;
			UISceneManager.UITitleChange(EGAMETEXT.SUSHISTALL_TOP);
		}
		
	}

    public override void UIClose()
    {
        SetLockClick(true);
        if (this.GetState() != STATE.Close)
        {
            this.ChangeState(STATE.Close);
        }

        // Closing this screen also closes whichever sub-screen was last opened.
        if (m_cSubUI != null)
        {
            m_cSubUI.UIClose();
        }
    }

    public override void OnClick_Select(GameObject obj, int nNum)
    {
        SoundManager.EasyPlaySE(SoundLabel.SE.SELECT02, null, false, 0);

        // Each sub-screen case stores the screen in m_cSubUI, starts it, and only then plays this
        // screen's out animation; if the sub-screen is not registered, nothing opens and no
        // animation plays.
        switch(nNum)
        {
            case (int)ESELECT_TYPE.STALL:
                m_cSubUI = UISceneManager.GetUIBase(EUI_TYPE.eUISUSHISTALL_CHANGE);
                if (m_cSubUI != null)
                {
                    m_cSubUI.UIStart();
					StartOutAnimation();
                }
                break;

            case (int)ESELECT_TYPE.WEAPON1:
                if (m_cUIWeapon != null)
                {
                    // Slot 0 is the front weapon and slot 1 the back, matching how
                    // GetSushiStallWeaponID(0) and (1) feed LoadSushiStallModel.
                    m_cUIWeapon.SetStallIndex(0);
                }
                m_cSubUI = UISceneManager.GetUIBase(EUI_TYPE.eUISUSHISTALL_WEAPON);
                if (m_cSubUI != null)
                {
                    m_cSubUI.UIStart();
					StartOutAnimation();
                }
                break;

            case (int)ESELECT_TYPE.WEAPON2:
                if (m_cUIWeapon != null)
                {
                    m_cUIWeapon.SetStallIndex(1);
                }
                m_cSubUI = UISceneManager.GetUIBase(EUI_TYPE.eUISUSHISTALL_WEAPON);
                if (m_cSubUI != null)
                {
                    m_cSubUI.UIStart();
					StartOutAnimation();
                }
                break;

            case (int)ESELECT_TYPE.COLOR:
                m_cSubUI = UISceneManager.GetUIBase(EUI_TYPE.eUISUSHISTALL_COLOR);
                if (m_cSubUI != null)
                {
                    m_cSubUI.UIStart();
					StartOutAnimation();
                }
                break;

            case (int)ESELECT_TYPE.LIFE:
                // Level 20 is the cap. Example: at level 3 the dialog shows the price of level 4,
                // the life of level 3 as <num02> and the life of level 4 as <num03>; at level 20
                // only the max dialog appears.
                if (m_nStallLifeLv < 20)
                {
                    m_nLifeUpMoney = SushiStallDBManager.GetLifePrice(m_nStallLifeLv + 1);
                    m_nLifeUpValue = SushiStallDBManager.GetLife(m_nStallLifeLv + 1);

                    if (MonoBehaviourSingleton<UIManager>.Instance != null)
                    {
                        string strMessage = GameText.EasyGetText(EGAMETEXT.SUSHISTALL_LIFEUPCOMMENT);
                        strMessage = strMessage.Replace("<num01>", m_nLifeUpMoney.ToString());
                        strMessage = strMessage.Replace("<num02>", SushiStallDBManager.GetLife(m_nStallLifeLv).ToString());
                        strMessage = strMessage.Replace("<num03>", m_nLifeUpValue.ToString());

                        UIDialogShow2(
                        GameText.EasyGetText(EGAMETEXT.SUSHISTALL_LIFEUPTITLE),
                        strMessage,
                        GameText.EasyGetText(EGAMETEXT.YES), SoundLabel.SE.PARTS02,
                        GameText.EasyGetText(EGAMETEXT.NO), SoundLabel.SE.CANCEL01, DialogLifeUpCallback);

                        // Clicks stay locked until DialogLifeUpCallback runs.
                        SetLockClick(true);
                    }
                }
                else
                {
                    this.UIDialogShow1(EGAMETEXT.SUSHISTALL_LIFEUPTITLE,
                       EGAMETEXT.SUSHISTALL_LIFEUPCOMMENT_MAX,
                       EGAMETEXT.OK, null);
                }
                break;
        }

    }

	public override void OnClick_Misc(GameObject obj)
	{
		SoundManager.EasyPlaySE(SoundLabel.SE.TRANSFORM01, null, false, 0);


		if(obj.name.Contains("ToggleModel"))
		{
			// Flipping the flag changes the resource path, so LoadSushiStallModel rebuilds the
			// preview; the cached weapon IDs are reused for the open model.
			m_bOpenModel = ! m_bOpenModel;
			this.LoadSushiStallModel(m_nSushiStallID, m_nSushiStallColorID, m_nFrontWeaponID, m_nBackWeaponID, m_bOpenModel );
		}

	}

    /// <summary>
    /// A different model path destroys every child of the parent and instantiates the new prefab at
    /// the parent's origin. The same path only swaps weapons when an ID differs and the model is
    /// open. Texture and HSL values are reapplied when the model was rebuilt or any of them
    /// changed. Null stall data leaves the preview untouched.
    /// </summary>
    public void LoadSushiStallModel( int nStallId, int nColorId, int nFrontWeapon, int nRearWeapon, bool bOpen = true)
    {
        m_nSushiStallID = nStallId;
        SushiStallData cData = SushiStallDBManager.GetPartsData(nStallId);
        if (cData != null)
        {
			string path = bOpen ? cData.GetModelPath () : cData.GetFlyModelPath ();

            bool bNewModel = m_strSushiStallModelName != path;
            if (bNewModel)
            {
                // モデルが違うなら作り直し
                m_cFrontWeapon = null;
                m_cBackWeapon = null;
                for (int n = 0; n < m_objSushiStallModelParent.transform.childCount; ++n)
                {
                    GameObject.DestroyObject(m_objSushiStallModelParent.transform.GetChild(n).gameObject);
                }

                m_strSushiStallModelName = path;
                m_cSushiStall = (GameObject)GameObject.Instantiate(Resources.Load(path), this.transform.position, this.transform.rotation);

                m_cSushiStall.transform.parent = m_objSushiStallModelParent.transform;
                m_cSushiStall.transform.localPosition = GlobalParam.vZero;
                m_cSushiStall.transform.localScale = GlobalParam.vOne;
                m_cSushiStall.transform.localRotation = GlobalParam.qIdentity;

                // The fly model gets no weapons, so the weapon references stay null after the
                // rebuild above.
                if (bOpen) {
                    this.SetupWeapon( m_cSushiStall.transform, nFrontWeapon, nRearWeapon );
                }
				// The whole instantiated hierarchy, weapons included, is moved to the parent's
				// layer.
				ChangeLayer(m_cSushiStall, m_objSushiStallModelParent.layer);
            }
            else
            {
                bool isChange = false;
                if( m_nFrontWeaponID != nFrontWeapon ){ isChange = true; }
                if( m_nBackWeaponID != nRearWeapon ){ isChange = true; }
                // While the closed model is shown, weapon changes are ignored; a later switch to
                // the open model changes the path, rebuilds, and attaches weapons from the IDs
                // passed then.
                if( isChange == true && bOpen ){
                	if (m_cFrontWeapon != null)
                	{
                    	GameObject.DestroyObject( m_cFrontWeapon );
                	}
                	if (m_cBackWeapon != null)
                	{
                    	GameObject.DestroyObject( m_cBackWeapon );
                	}

                	this.SetupWeapon( m_cSushiStall.transform, nFrontWeapon, nRearWeapon );
					ChangeLayer(m_cSushiStall, m_objSushiStallModelParent.layer);
            	}
            }

            // テクスチャ書き換え
            m_nSushiStallColorID = nColorId;
            // The colour ID is recorded even when nothing below is reapplied.
            string strTex = cData.GetColorTex(nColorId);
			float fHue = cData.GetColorHue(nColorId);
			float fStt = cData.GetColorSaturation(nColorId);
			float fLhs = cData.GetColorLightness(nColorId);
            if (bNewModel == true || m_strSushiStallTexName != strTex
                || m_fSushiStallHue != fHue || m_fSushiStallStt != fStt || m_fSushiStallLhs != fLhs )
            {
                m_strSushiStallTexName = strTex;
				m_fSushiStallHue = fHue;
				m_fSushiStallStt = fStt;
				m_fSushiStallLhs = fLhs;
				// Only direct children of the stall root are recoloured; those whose names contain
				// "edge" or "glass" keep their own material.
				for (int n = 0; n < m_cSushiStall.transform.childCount; ++n)
				{
					Transform child = m_cSushiStall.transform.GetChild(n);
					MeshRenderer renderer = child.GetComponent<MeshRenderer>();
					if (renderer != null && renderer.name.Contains("edge") == false && renderer.name.Contains("glass") == false)
					{ 
						renderer.material.mainTexture = Resources.Load(m_strSushiStallTexName) as Texture;
						renderer.material.SetFloat("_Hue", m_fSushiStallHue);
						renderer.material.SetFloat("_Saturation", m_fSushiStallStt);
						renderer.material.SetFloat("_Lightness", m_fSushiStallLhs);
					}
				}
            }
        }
    }

    /// <summary>
    /// Walks the hierarchy depth first from trn, looking for the joints named by the two joint-name
    /// fields, and instantiates the matching weapon prefab at each with an identity local
    /// transform. A matching joint's children are not searched. If neither joint exists, no weapon
    /// is created and the ID fields keep their previous values.
    /// </summary>
    private void SetupWeapon( Transform trn, int nFrontWeapon, int nRearWeapon )
    {
        if( trn.name == m_strWeaponFrontJointName )
        {
            m_nFrontWeaponID = nFrontWeapon;
            SushiStallWeaponData cWeaponData = SushiStallDBManager.GetWeaponData(m_nFrontWeaponID);
            m_cFrontWeapon = (GameObject)GameObject.Instantiate(Resources.Load(cWeaponData.GetModelPath()), GlobalParam.vZero, GlobalParam.qIdentity);

            m_cFrontWeapon.transform.parent = trn;
            m_cFrontWeapon.transform.localScale = GlobalParam.vOne;
            m_cFrontWeapon.transform.localPosition = GlobalParam.vZero;
            m_cFrontWeapon.transform.localRotation = GlobalParam.qIdentity;
        }
        else
        if (trn.name == m_strWeaponBackJointName)
        {
            m_nBackWeaponID = nRearWeapon;
            SushiStallWeaponData cWeaponData = SushiStallDBManager.GetWeaponData(m_nBackWeaponID);
            m_cBackWeapon = (GameObject)GameObject.Instantiate(Resources.Load(cWeaponData.GetModelPath()), GlobalParam.vZero, GlobalParam.qIdentity);

            m_cBackWeapon.transform.parent = trn;
            m_cBackWeapon.transform.localScale = GlobalParam.vOne;
            m_cBackWeapon.transform.localPosition = GlobalParam.vZero;
            m_cBackWeapon.transform.localRotation = GlobalParam.qIdentity;
        }
        else
        {
            for( int i = 0; i < trn.childCount; i++ )
            {
                this.SetupWeapon( trn.GetChild(i), nFrontWeapon, nRearWeapon );
            }
            return;
        }
    }
    
    //レイヤをセットし直す
	void ChangeLayer(GameObject obj, int layer)
	{
		obj.layer = layer;
		// Recurses into every descendant, not just direct children.
		for(int i = 0 ; i < obj.transform.childCount ; ++i)
		{
			ChangeLayer(obj.transform.GetChild(i).gameObject, layer);
		}

	}

    #region 金額アップのコールバック

    /// <summary>
    /// Runs when the confirmation dialog closes; bRet is true for Yes.
    /// </summary>
    private void DialogLifeUpCallback(bool bRet)
    {
        SetLockClick(false);

        if (bRet)
        {
            //お金が足りているか確認する（ただのローカルチェック）
            int nMoney = GameParam.GetGameMoney();
            // Example: with 1200 money and a price of 500 the upgrade proceeds, leaving 700 in
            // m_nTempMoney; with 300 money the shortage dialog reports 200.
            if (nMoney - m_nLifeUpMoney >= 0)
            {
                //APIマネージャが無ければ処理しない（開発中チェック用）
                if (APIManager.GetInstance() != null)
                {
                    m_nTempMoney = GameParam.GetGameMoney() - m_nLifeUpMoney;
                    // Both this screen and the menu top stay locked until EnhanceStallApiCallback
                    // runs.
                    SetLockClick(true); UISceneManager.ClickLockMenuTop(true);

                    APIManager.GetInstance().EnhanceStall(EnhanceStallApiCallback);
                }
            }
            else
            {
                int nMiss = m_nLifeUpMoney - nMoney;
                this.UIDialogShow_NoGameMoney(nMiss, this.DialogNotEnoughMoneyCallback);
                SetLockClick(false);
            }
        }
    }

    /// <summary>
    /// On eOK, commits the precomputed money and the new max life, advances the local level so the
    /// next LIFE click prices the following level, and refreshes labels. Any other result only
    /// unlocks input, leaving money and life unchanged.
    /// </summary>
    private void EnhanceStallApiCallback(APIResult result)
    {
        SetLockClick(false); UISceneManager.ClickLockMenuTop(false);

        if (result.m_eClientResult == EAPI_CL_RESULT.eOK)
        {
            //成功時の処理
            GameParam.SetGameMoney(m_nTempMoney);
            GameParam.SetSushiStallLifeMax(m_nLifeUpValue);

            m_nStallLifeLv++;
            RefreshLabels();
            SoundManager.EasyPlaySE(SoundLabel.SE.POWERUP02, null, false, 0);
        }
        else
        {
            //失敗時の処理
        }
    }

    /// <summary>
    /// Yes in the shortage dialog switches to the shop screen and its title.
    /// </summary>
    private void DialogNotEnoughMoneyCallback(bool bRet)
    {
        SetLockClick(false);
        if (bRet)
        {
            UISceneManager.UIChange(EUI_TYPE.eUISHOP, true);
            UISceneManager.UITitleChange(EGAMETEXT.UI_SHOP_TOP);
            UIMenuTop cTop = UISceneManager.GetUIBase(EUI_TYPE.eUIMENUTOP) as UIMenuTop;
            if( cTop != null ){
                cTop.ShowShopSprite();
            }
        }
    }

    #endregion

	void RefreshLabels()
    {
        // Labels come from GameParam rather than the cached fields, so they show the saved
        // selection; missing stall or weapon data shows "error!!".
        int nSushiStallID = GameParam.GetSushiStallID();
        SushiStallData cStallData = SushiStallDBManager.GetPartsData(nSushiStallID);
        if( cStallData != null ){
            m_cLabelSushiStall.text = cStallData.Name;
        }else{
            m_cLabelSushiStall.text = "error!!";
        }

        int nWeaponID = GameParam.GetSushiStallWeaponID(0);
        SushiStallWeaponData cWeaponData = SushiStallDBManager.GetWeaponData(nWeaponID);
        if( cWeaponData != null ){
            m_cLabelWeapon1.text = cWeaponData.Name;
        }else{
            m_cLabelWeapon1.text = "error!!";
        }
        
        nWeaponID = GameParam.GetSushiStallWeaponID(1);
        cWeaponData = SushiStallDBManager.GetWeaponData(nWeaponID);
        if( cWeaponData != null ){
            m_cLabelWeapon2.text = cWeaponData.Name;
        }else{
            m_cLabelWeapon2.text = "error!!";
        }
        
        int nColorID = GameParam.GetSushiStallColor();
        m_cLabelColor.text = SushiStallDBManager.GetColorName(nColorID);

        // Life is read from GameParam's level, not from m_nStallLifeLv.
        m_cLabelLife.text = SushiStallDBManager.GetLife(GameParam.GetStallLife()).ToString();
    }

    /*..........アニメーションのコールバック.........*/
	public void StartInAnimation()
    {
        // Runs when returning from a sub-screen: it reloads labels and the preview from GameParam
        // with the player's open or closed choice, then restarts the first animation whose name
        // contains "_In".
        RefreshLabels();
		m_ToggleButton.SetActive (true);

		LoadSushiStallModel( GameParam.GetSushiStallID(), GameParam.GetSushiStallColor(), 
            GameParam.GetSushiStallWeaponID(0), GameParam.GetSushiStallWeaponID(1), m_bOpenModel );

		foreach(AnimationState state in animation){
            if( state.name.Contains("_In") ){
                animation.Stop(state.name);
                animation.Play(state.name);
                break;
            }
        }
    }

	private void StartOutAnimation()
    {
		m_ToggleButton.SetActive (false);

		// The open model is forced while a sub-screen is shown, but m_bOpenModel is kept so
		// StartInAnimation restores the player's choice.
		LoadSushiStallModel( m_nSushiStallID, m_nSushiStallColorID, 
            GameParam.GetSushiStallWeaponID(0), GameParam.GetSushiStallWeaponID(1), true );

        foreach(AnimationState state in animation){
            if( state.name.Contains("_Out") ){
                animation.Play(state.name);
                break;
            }
        }
    }
	
	/// <summary>
	/// Acts only while the last sub-screen is open: it brings this screen back, closes the
	/// sub-screen, and clears s_bReturnActive so Update does not reset the title.
	/// </summary>
	public void StartOutAnimationTop()
    {
        if (m_cSubUI != null && m_cSubUI.GetState() != STATE.Close)
        {
			StartInAnimation();
            m_cSubUI.UIClose();
			// 2014.03.05 quick hack to avoid occur event
			s_bReturnActive = false;
        }
    }

}
