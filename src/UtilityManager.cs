/*
 * Keeps the real screen size, its length in inches and the ratios from a 640x960 virtual layout to
 * the real screen in static fields. Static helpers scale virtual positions, sizes and font sizes
 * by those ratios. Update_ScreenUtility recomputes everything from Screen, once in Awake and again
 * every LateUpdate; before that, the fields hold values taken at class load. One persistent
 * GameObject hosts the component: Awake destroys any second instance, and CreateInstance finds or
 * builds it on demand.
 */
using UnityEngine;

public class UtilityManager : MonoBehaviour
{
    /// <summary>
    /// Threshold in inches on the longer screen side at or above which GetTablet reports a tablet.
    /// </summary>
    public static float     TABLET_INCH_JUDGE           = 6.0f;
    //スクリーンのサイズ
    public static int       s_nScreenSizeIX             = Screen.width;
    public static int       s_nScreenSizeIY             = Screen.height;
    public static float     s_fScreenSizeFX             = Screen.width;
    public static float     s_fScreenSizeFY             = Screen.height;
    public static float     s_fScreenInch               = 0.0f;	//インチ
    public static float     s_fScreenInchFX             = 0.0f;	//インチ
    public static float     s_fScreenInchFY             = 0.0f;	//インチ
    //そこから考える仮のスクリーンサイズ(ここを基準に考える)
    public static int       s_nVirtualScreenSizeIX      = 640;
    public static int       s_nVirtualScreenSizeIY      = 960;
    public static float     s_fVirtualScreenSizeFX      = s_nVirtualScreenSizeIX;
    public static float     s_fVirtualScreenSizeFY      = s_nVirtualScreenSizeIY;
    //テキストのサイズ
    public static int       s_nFontSize                 = 20;
    public static int       s_nFontLineSize             = s_nFontSize;

    /// <summary>
    /// Computed once at class load as 640 / (20 / 2) = 64 with integer division; a later change to
    /// s_nFontSize does not update it.
    /// </summary>
    public static int       s_nCharaPerLineNum          = s_nVirtualScreenSizeIX/(s_nFontSize/2);
    //NGUIのスクリーンサイズ(新しく作るシーンは640:960が基準)
    public static int       s_nNGUIScreenWidth          = 640;
    public static int       s_nNGUIScreenHeight         = 960;
    public static float     s_fNGUIScreenWidth          = 640.0f;
    public static float     s_fNGUIScreenHeight         = 960.0f;

    private static GameObject s_cInstance = null;
    private static UtilityManager s_cUtilityManager = null;

    private          GUIStyle s_cLabelStyle = null;

    //S********生成と破棄****************************************************
    private static bool s_bCreateEnable = true;
    //**フラグ判定***********************************************************/
    public static bool GetTablet()
    {
        // Uses the inch length of the longer side, not the diagonal. Before the first
        // Update_ScreenUtility the inch value is 0, so this returns false.
        if (s_fScreenInch >= TABLET_INCH_JUDGE)
        {
            return true;
        }
        return false;
    }

    public static float GetScreenInch()
    {
        return s_fScreenInch;
    }

    //**実際のそれぞれのサイズを出す
    public static float RealScreenSizeFX()
    {
        return s_fScreenSizeFX;
    }

    public static float RealScreenSizeFY()
    {
        return s_fScreenSizeFY;
    }


    //**仮の座標から実際の座標にする*************************************
    //フォントサイズを算出(Y単体で使用)
    public static int VirtualToRealFontSize()
    {
        return s_nRealFontSize;
    }
    //フォントサイズを算出(Yを基準に算出)
    public static int VirtualToRealFontSize(int nSize)
    {
        // Scales by real height over the 960 virtual height and truncates: size 20 gives 40 on a
        // 1920-pixel-tall screen and 10 on a 480-pixel-tall one, and any result under 1 is raised
        // to 1.
        int nFontSize = 0;
        float fRate = nSize / s_fVirtualScreenSizeFY;
        float fRealSize = 0;
        fRealSize = (int)(s_fScreenSizeFY * fRate);
        nFontSize = (int)fRealSize;
        if (nFontSize == 0) nFontSize = 1;
        return nFontSize;
    }
    public static float VirtualToRealButtonSize(float fSize)
    {
        // Uses the ratio of the real shorter side in both orientations. A 1280x720 landscape
        // screen takes 720/960 = 0.75, so a 100 button becomes 75; a 720x1280 portrait screen
        // takes 720/640 = 1.125, giving 112.5.
        if (s_fScreenSizeFX > s_fScreenSizeFY)
        {
            return (fSize * s_fVirtualScreenRateY);
        }
        else
        {
            return (fSize * s_fVirtualScreenRateX);
        }
    }
    public static float VirtualToRealPosX(float f)
    {
        return (f * s_fVirtualScreenRateX);
    }
    public static int VirtualToRealPosIX(float f)
    {
        return (int)(f * s_fVirtualScreenRateX);
    }
    public static float VirtualToRealPosY(float f)
    {
        return (f * s_fVirtualScreenRateY);
    }
    public static int VirtualToRealPosIY(float f)
    {
        return (int)(f * s_fVirtualScreenRateY);
    }
    private static float RateToRealPosX(float f)
    {
        return (f * s_fVirtualScreenRateX);
    }
    private static int RateToRealPosIX(float f)
    {
        return (int)(f * s_fVirtualScreenRateX);
    }
    private static int RateToRealPosY(float f)
    {
        return (int)(f * s_fVirtualScreenRateY);
    }

    //***サイズを比率に変換**************************************
    static float       s_fVirtualScreenRateX        = (s_fScreenSizeFX / s_fVirtualScreenSizeFX);
    /// <summary>
    /// Static initializers run in textual order, so these read the screen size set at the top of
    /// the class; Update_ScreenUtility overwrites them.
    /// </summary>
    static float       s_fVirtualScreenRateY        = (s_fScreenSizeFY / s_fVirtualScreenSizeFY);

    //***フォントサイズを実数に変換**************************************
    static int         s_nRealFontSize              = s_nFontSize;
    /// <summary>
    /// The initial rate divides by the real screen height; Update_ScreenUtility replaces it with 20
    /// divided by the 960 virtual height.
    /// </summary>
    static float       s_fFontRate                  = (float)s_nFontSize/(float)Screen.height;

    //*******************************************************************
    public static void Reset()
    {
        // Dropping the cached reference lets the next UtilityManager whose Awake runs register
        // itself instead of being destroyed as a duplicate.
        s_cUtilityManager = null;
        if (s_cUtilityManager)
        {
            s_cUtilityManager = CreateInstance();
            s_cUtilityManager = null;
            if (s_cUtilityManager) return;
        }
    }
    /// <summary>
    /// Finds the GameObject named UtilityManager, or creates and persists one, then returns its
    /// component, adding it if missing. Returns null once any UtilityManager has been destroyed,
    /// because OnDestroy turns creation off for good.
    /// </summary>
    private static UtilityManager CreateInstance()
    {
        if (s_bCreateEnable == false) return null;
        //ゲームオブジェクトがなければ生成
        if (s_cInstance == null)
        {
            s_cInstance = GameObject.Find("UtilityManager");
            if (s_cInstance == null)
            {
                s_cInstance = new GameObject();
                if (s_cInstance == null)
                {
                    Debug.LogError("[ERROR] UtilityManager.CreateInstance() : new error...");
                    return null;
                }
                s_cInstance.name = "UtilityManager";

                DontDestroyOnLoad(s_cInstance);
                Debug.Log("[SUCCESS] UtilityManager.CreateInstance() : new GameObject.");
            }
        }
        //ユーティリティーマネージャー管理
        if (s_cUtilityManager == null)
        {
            s_cUtilityManager = s_cInstance.GetComponent(typeof(UtilityManager)) as UtilityManager;
            if (s_cUtilityManager == null)
            {
                s_cUtilityManager = s_cInstance.AddComponent(typeof(UtilityManager)) as UtilityManager;
                if (s_cUtilityManager == null)
                {
                    Debug.LogError("[ERROR] UtilityManager.CreateInstance() : AddComponet error...");
                    return null;
                }
            }
            else
            {
                return s_cUtilityManager;
            }
        }
        return s_cUtilityManager;
    }

    //S********ゲームの流れそのまま***************************************
    //#CallOrder - awake => onenable => start
    //プレハブにする際は、awakeにする
    void Awake()
    {
        // A second instance destroys its own GameObject; that also runs its OnDestroy and so turns
        // off CreateInstance.
        if (s_cUtilityManager != null && s_cUtilityManager != this)
        {
            Destroy(base.gameObject);
            return;
        }
        s_cUtilityManager = this;

        Update_ScreenUtility();
        //破棄されないようにする
        DontDestroyOnLoad(base.gameObject);
    }
    void Start()
    {
    }
    //#遷移した際に破棄
    void OnDestroy()
    {
        s_bCreateEnable = false;
    }
    /// <summary>
    /// Runs every frame, so a resolution or orientation change reaches the ratios from the next
    /// LateUpdate on.
    /// </summary>
    void LateUpdate()
    {
        Update_ScreenUtility();
        Update_AppUserID();
    }

    //**リソース確認用****************************************************
    void OnGUI_Font()
    {
        // GUI.skin is only usable inside OnGUI, so this has to run from an OnGUI call; the style
        // is built once and reused.
        if (s_cLabelStyle == null)
        {
            s_cLabelStyle = new GUIStyle(GUI.skin.label);
            if (s_cLabelStyle == null)
            {
                DBGLog.Print("[ERROR] UtilityManager.OnGUI() : new error...");
                return;
            }
        }
        if (s_cLabelStyle != null)
        {
            s_cLabelStyle.fontSize = s_nFontSize;
            // Writes back the line height the label style reports for this font size, replacing
            // the 20 set at class load.
            s_nFontLineSize = (int)s_cLabelStyle.lineHeight;
        }
    }

    //数値を合わせる
    void Update_ScreenUtility()
    {
        //スクリーンのサイズ
        s_nScreenSizeIX = Screen.width;
        // On a 1080x1920 portrait screen this gives ratios 1080/640 = 1.6875 and 1920/960 = 2.0,
        // and the default font becomes 20 / 960 * 1920 = 40.
        s_nScreenSizeIY = Screen.height;
        s_fScreenSizeFX = Screen.width;
        s_fScreenSizeFY = Screen.height;
        //仮のスクリーンから実際のスクリーンサイズに修正する比率

        s_fVirtualScreenRateX = (s_fScreenSizeFX / s_fVirtualScreenSizeFX);
        s_fVirtualScreenRateY = (s_fScreenSizeFY / s_fVirtualScreenSizeFY);

        s_fScreenInchFX = (Screen.width / Screen.dpi);
        s_fScreenInchFY = (Screen.height / Screen.dpi);

        if (Screen.width >= Screen.height) s_fScreenInch = s_fScreenInchFX;
        else s_fScreenInch = s_fScreenInchFY;

        //実際のフォントサイズに修正する比率
        s_fFontRate = (s_nFontSize / s_fVirtualScreenSizeFY);
        s_nRealFontSize = (int)(s_fScreenSizeFY * s_fFontRate);
        if (s_nRealFontSize == 0) s_nRealFontSize = 1;
    }
    void Update_AppUserID()
    {

    }
}
