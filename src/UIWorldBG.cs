/*
 * Holds three background textures for the world pages, previous, current and next, loaded from
 * Resources by two-digit page number. SetupPage and ChangePageFirstEndEvent fill the neighbours
 * with wrap-around at both ends; ChangePage plays a Next or Prev animation, and ChangePageEndEvent
 * rotates the three textures in that direction, loads the new far neighbour and resets the
 * animated nodes. Start stores the instance in a static field used by the Easy* methods and sizes
 * the textures to the screen.
 */
using UnityEngine;

/// <summary>
/// ExecuteInEditMode makes Start, with its static registration and texture sizing, run in the
/// editor as well.
/// </summary>
[ExecuteInEditMode]
public class UIWorldBG : UIPartsBase {

    #region 定義

    /// <summary>
    /// 画像のパス
    /// </summary>
    private const string RESOURCEPATH = "UI/PlanetBG/ui_planet_bg_";

    #endregion

    #region UIPrefab参照変数

    [SerializeField]
    private Transform m_cCurNode;
    [SerializeField]
    private Transform m_cPrevNode;
    [SerializeField]
    private Transform m_cNextNode;

    /// <summary>
    /// 現在の画像
    /// </summary>
    [SerializeField]
    private UITexture m_cCurTexture;
    
    /// <summary>
    /// 前の画像
    /// </summary>
    [SerializeField]
    private UITexture m_cPrevTexture;

    /// <summary>
    /// 次の画像
    /// </summary>
    [SerializeField]
    private UITexture m_cNextTexture;

    #endregion

    #region メンバ変数

    /// <summary>
    /// 画面サイズ（Height）
    /// </summary>
    private int m_nHeight = 0;

    /// <summary>
    /// 画面サイズ（Width）
    /// </summary>
    private int m_nWidth = 0;

    /// <summary>
    /// Direction of the last page change, read by ChangePageEndEvent: true rotates forward, false
    /// backward.
    /// </summary>
    bool m_bChangeNext = false; 

    /// <summary>
    /// アニメーション中を判定する変数
    /// </summary>
    private bool m_bStartAnimation = false;

    #endregion

	/// <summary>
	/// Highest page number; pages run from 1 to this count, and with the default of 1 every
	/// neighbour is page 1 until SetPageCount is called.
	/// </summary>
	private int m_nPageCount = 1;

    #region Public関数

    /// <summary>
    /// Set by Start to the most recently started instance; each Easy* method logs and does nothing
    /// while it is null.
    /// </summary>
    static UIWorldBG s_cWorldBG = null;
    /// <summary>
    /// ワールド背景_タイトルを再読み込み
    /// </summary>
    public static void EasySetupTitle( bool bChangeNow ) {
        if (s_cWorldBG == null)
        {
            DBGLog.Print("[ERROR] UIWorldBG.EasySetupTitle() : null ...");
            return;
        }

        s_cWorldBG.SetupTitle(bChangeNow);
    }

    /// <summary>
    /// ワールド背景_ページを再読み込み
    /// </summary>
    /// <param name="nGalaxyID"></param>
    public static void EasySetupPage(int nGalaxyID, bool bChangeNow)
    {
        if (s_cWorldBG == null)
        {
            DBGLog.Print("[ERROR] UIWorldBG.EasySetupPage() : null ...");
            return;
        }
        s_cWorldBG.SetupPage( nGalaxyID, bChangeNow );
    }

    /// <summary>
    /// ワールド背景_ページを切り替え
    /// </summary>
    /// <param name="bNext"></param>
    public static void EasyChangePage(bool bNext)
    {
        if (s_cWorldBG == null)
        {
            DBGLog.Print("[ERROR] UIWorldBG.EasyChangePage() : null ...");
            return;
        }
        s_cWorldBG.ChangePage( bNext );
    }

	public void SetPageCount(int nCount) {
		m_nPageCount = nCount;
	}

    #endregion

    protected void Start()
    {
        s_cWorldBG = this;
        UISceneManager.AddUI(this, EUI_TYPE.eUIWORLDBG);

		FitTextureToScreen();
	}
    
    private void Update()
    {

    }

    /// <summary>
    /// スクリーンに合わせてテクスチャの高さを調整する
    /// </summary>
	private void FitTextureToScreen()
	{
        // サイズ取得
        m_nHeight = Screen.height;
        m_nWidth = Screen.width;
		// Without a UIRoot above this transform no texture is resized.
		UIRoot uiRoot = GetUIRoot( transform );
		if(uiRoot != null ) 
		{
			float resolution = (float)uiRoot.manualHeight / uiRoot.manualWidth;
		
			float Screen_Height = m_nHeight;
			float Screen_Width = m_nWidth;
			float sResolution = Screen_Height / Screen_Width;

			// A zero dimension gives infinity or NaN above rather than an exception; this check
			// returns before any texture is resized.
			if( Screen_Height == 0.0f || Screen_Width == 0.0f ) {
				return;
			}

			// The texture height is the design height scaled by how much taller the screen is than
			// the design: a 640x960 design (ratio 1.5) on a 1125x2436 screen (ratio about 2.165)
			// gives fPar about 1.444 and a height of ceil(1.444 x 960) = 1386.
			float fPar = sResolution / resolution;

			// A screen wider than the design would give a factor below 1; clamping keeps the
			// textures at least the design height.
			if( fPar < 1.0f ) {
				//画面が回転してしまうとサイズの比率がかわるので
				//画像が小さくなりすぎないようにしておく
				fPar = 1.0f;
			}
			float fHeight = Mathf.Ceil( fPar * uiRoot.manualHeight);

			if( m_cCurTexture != null ) {
				m_cCurTexture.height = (int)fHeight ;
			}

			if( m_cPrevTexture != null ) {
				m_cPrevTexture.height = (int)fHeight;
			}
			if( m_cNextTexture != null ) {
				m_cNextTexture.height = (int)fHeight;
			}
		}
	}

    /// <summary>
	/// 切り替え先画像を設定する
    /// </summary>
    /// <param name="nGalaxyID"></param>
    public void SetupPage( int nGalaxyID, bool bChangeNow )
    {
        // While the ChangePageFirst animation runs, calls are ignored and ChangePageFirstEndEvent
        // loads the neighbours instead.
        if (m_bStartAnimation)
        {
            return;
        }

		int PrevGalaxyID = nGalaxyID - 1;
		int NextGalaxyID = nGalaxyID + 1;

		// 境界系はプラスマイナスする
		if( PrevGalaxyID - 1 < 0 ) {
			// Wrap-around with pages numbered from 1: with a count of 5, page 1 gets previous 5
			// and next 2, and page 5 gets previous 4 and next 1.
			PrevGalaxyID = m_nPageCount;
		}

		// 境界系はプラスマイナスする
		if( NextGalaxyID - 1>= m_nPageCount ) {
			NextGalaxyID = 1;
		}

		// 前のページの画像
		m_cPrevTexture.mainTexture = Resources.Load( RESOURCEPATH + PrevGalaxyID.ToString("00") ) as Texture;
		// A missing resource leaves the slot's texture null, so the wrap mode is set only on a
		// texture that loaded.
		if( m_cPrevTexture.mainTexture != null ) {
			m_cPrevTexture.mainTexture.wrapMode = TextureWrapMode.Clamp;
		}

		// 今のページの画像
		if( bChangeNow ) {
			// With bChangeNow false only the neighbours change and the current picture stays.
			m_cCurTexture.mainTexture = Resources.Load( RESOURCEPATH + nGalaxyID.ToString("00") ) as Texture;
			if( m_cCurTexture.mainTexture != null ) {
				m_cCurTexture.mainTexture.wrapMode = TextureWrapMode.Clamp;
			}
		}

		// 次のページの画像
		m_cNextTexture.mainTexture = Resources.Load( RESOURCEPATH + NextGalaxyID.ToString("00") ) as Texture;
		if( m_cNextTexture.mainTexture != null ) {
			m_cNextTexture.mainTexture.wrapMode = TextureWrapMode.Clamp;
		}
    }

    /// <summary>
	/// 切り替え先画像を設定する
    /// </summary>
    /// <param name="bChangeNow"></param>
    public void SetupTitle(bool bChangeNow)
    {
    }
    
    /// <summary>
    /// ページを切り替える
    /// </summary>
    /// <param name="nGalaxyID"></param>
    public void ChangePageFirst(int nGalaxyID)
    {
        // Blocks SetupPage until ChangePageFirstEndEvent clears the flag.
        this.m_bStartAnimation = true;
        // 次の画像
        m_cCurTexture.mainTexture = Resources.Load(RESOURCEPATH + nGalaxyID.ToString("00")) as Texture;
        if (m_cCurTexture.mainTexture != null)
        {
            m_cCurTexture.mainTexture.wrapMode = TextureWrapMode.Clamp;
        }

        animation.Play("UIBG_Start");
        m_bChangeNext = true;
    }

	/// <summary>
	/// ページを切り替える
	/// </summary>
	/// <param name="bNext"></param>
	public void ChangePage(bool bNext) {

        // 次へアニメーションを実行する
        animation.Play(bNext ? "UIBG_Next" : "UIBG_Prev");

        // Kept for ChangePageEndEvent, which rotates the textures in this direction.
        m_bChangeNext = bNext;
	}

    /// <summary>
    /// ルート取得.
    /// </summary>
    /// <param name="cTrn"></param>
    /// <returns></returns>
    public UIRoot GetUIRoot(Transform cTrn)
    {
        // Checks this transform first, then recurses through the parents, giving null at the top
        // of the hierarchy.
        UIRoot cRoot = cTrn.GetComponent<UIRoot>();
        if (cRoot != null)
        {
            return cRoot;
        }
        if (cTrn.parent != null)
        {
            return GetUIRoot(cTrn.parent);
        }

        return null;
    }

    public void ChangePageFirstEndEvent()
    {
        m_bStartAnimation = false;

        //現在の画像名(fig_world_bg_wXX)からページ番号を取得する。
        string CurName = m_cCurTexture.mainTexture.name;
        // The current texture's name must end in two digits, the page number; int.Parse throws
        // otherwise.
        int nGalaxyID = int.Parse(CurName.Substring(CurName.Length - 2, 2));

        int PrevGalaxyID = nGalaxyID - 1;
        int NextGalaxyID = nGalaxyID + 1;

        // 境界系はプラスマイナスする
        if (PrevGalaxyID - 1 < 0)
        {
            // Same wrap-around as in SetupPage.
            PrevGalaxyID = m_nPageCount;
        }

        // 境界系はプラスマイナスする
        if (NextGalaxyID - 1 >= m_nPageCount)
        {
            NextGalaxyID = 1;
        }

        // 前のページの画像
        m_cPrevTexture.mainTexture = Resources.Load(RESOURCEPATH + PrevGalaxyID.ToString("00")) as Texture;
        if (m_cPrevTexture.mainTexture != null)
        {
            m_cPrevTexture.mainTexture.wrapMode = TextureWrapMode.Clamp;
        }

        // 次のページの画像
        m_cNextTexture.mainTexture = Resources.Load(RESOURCEPATH + NextGalaxyID.ToString("00")) as Texture;
        if (m_cNextTexture.mainTexture != null)
        {
            m_cNextTexture.mainTexture.wrapMode = TextureWrapMode.Clamp;
        }
    }

    /// <summary>
    /// アニメーション終了イベント
    /// </summary>
    public void ChangePageEndEvent()
    {
        // Stays 1 if the texture name does not end in a number, so the refilled slot then shows
        // page 01.
        int _iGalaxyID = 1;

        if (m_bChangeNext)
        {
            // Forward: the old current becomes previous and the next becomes current, so only the
            // new next page has to be loaded.
            m_cPrevTexture.mainTexture = m_cCurTexture.mainTexture;
            m_cCurTexture.mainTexture = m_cNextTexture.mainTexture;

            int result;
            if (int.TryParse(m_cCurTexture.mainTexture.name.Substring(m_cCurTexture.mainTexture.name.Length - 2), out result))
            {
                _iGalaxyID = result + 1;
                if (_iGalaxyID - 1 >= m_nPageCount)
                {
                    // With a count of 5, arriving at page 5 loads page 1 as the next page.
                    _iGalaxyID = 1;
                }
            }

            m_cNextTexture.mainTexture = Resources.Load(RESOURCEPATH + _iGalaxyID.ToString("00")) as Texture;
            if (m_cNextTexture.mainTexture != null)
            {
                m_cNextTexture.mainTexture.wrapMode = TextureWrapMode.Clamp;
            }
        }
        else
        {
            // Backward mirrors the forward case, so only the new previous page is loaded.
            m_cNextTexture.mainTexture = m_cCurTexture.mainTexture;
            m_cCurTexture.mainTexture = m_cPrevTexture.mainTexture;

            int result;
            if (int.TryParse(m_cCurTexture.mainTexture.name.Substring(m_cCurTexture.mainTexture.name.Length - 2), out result))
            {
                _iGalaxyID = result - 1;
                if (_iGalaxyID - 1 < 0)
                {
                    // Arriving at page 1 loads the last page as the previous one.
                    _iGalaxyID = m_nPageCount;
                }
            }

            m_cPrevTexture.mainTexture = Resources.Load(RESOURCEPATH + _iGalaxyID.ToString("00")) as Texture;
            if (m_cPrevTexture.mainTexture != null)
            {
                m_cPrevTexture.mainTexture.wrapMode = TextureWrapMode.Clamp;
            }
        }

        // Stops the animation and resets alpha, position and scale so the rotated textures sit in
        // the rest layout from which the next change starts.
        animation.Stop();

        m_cPrevTexture.alpha = 1.0f;
        m_cCurTexture.alpha = 1.0f;
        m_cNextTexture.alpha = 1.0f;

        if (m_cPrevNode != null)
        {
            m_cPrevNode.transform.localPosition = GlobalParam.vZero;
            m_cPrevNode.transform.localScale = GlobalParam.vOne;
        }
        if (m_cCurNode != null)
        {
            m_cCurNode.transform.localPosition = GlobalParam.vZero;
            m_cCurNode.transform.localScale = GlobalParam.vOne;
        }
        if (m_cNextNode != null)
        {
            m_cNextNode.transform.localPosition = GlobalParam.vZero;
            m_cNextNode.transform.localScale = GlobalParam.vOne;
        }
    }
}
