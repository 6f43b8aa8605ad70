/*
 * Header for the world screen showing the current galaxy name and a page counter of the form
 * "current/total". SetGalaxyCount must come before SetGalaxyID, because the counter text is built
 * once, from the stored count, when the ID is set.
 */
using UnityEngine;


/// <summary>
/// Uiトップ.
/// </summary>
public class UITopWorld : UIPartsBase
{

    /// <summary>
    /// ギャラクシー名.
    /// </summary>
    [SerializeField]
    UILabel m_cGalaxyName;

    /// <summary>
    /// ギャラクシーページ.
    /// </summary>
    [SerializeField]
    UILabel m_cGalaxyPage;

    /// <summary>
    /// 銀河_カウント.
    /// </summary>
    int m_nGalaxyCount = 1;

    protected override void Awake()
    {
        base.Awake();

        // UISceneManagerに登録.
        UISceneManager.AddUI(this, EUI_TYPE.eUITOPWORLD);
    }

    protected void Start()
    {
    }


    public override void UIStart()
    {
		ServerLogUtil.EasyDevLog("UITopWorld.UIStart");
		// Opens only when the current state is not NON; UIClose likewise skips a repeated Close.
		if( GetState() != STATE.NON ) {
			ChangeState( STATE.Open );
		}
    }

    public override void UIClose()
    {
        if (GetState() != STATE.Close)
        {
            ChangeState(STATE.Close);
        }
    }

    public void Anime_Open()
    {
        UIUtility.EasyStartAnime( animation, "UITopWorld_Open" );
    }

    public void Anime_Close()
    {
        UIUtility.EasyStartAnime( animation, "UITopWorld_Close" );
    }


    /// <summary>
    /// ギャラクシー名を設定する.
    /// </summary>
    /// <param name="sGalaxyText"></param>
    public void SetGalaxyName(string sGalaxyText)
    {
        m_cGalaxyName.text = sGalaxyText;
    }

    /// <summary>
    /// ギャラクシーページを設定する.
    /// </summary>
    /// <param name="nID"></param>
    public void SetGalaxyID(int nID)
    {
        // IDs are zero-based and shown one-based: with a count of 5, ID 0 gives "1/5" and ID 4
        // gives "5/5".
        m_cGalaxyPage.text = (nID + 1).ToString(string.Empty) + "/" + m_nGalaxyCount.ToString();
    }

    /// <summary>
    /// 銀河カウントを設定する
    /// </summary>
    /// <param name="nCount"></param>
    public void SetGalaxyCount(int nCount)
    {
        // Stays 1 until this is called.
        m_nGalaxyCount = nCount;
    }
}
