/*
 * Top bar showing the game money and total paid points read from GameParam, refreshed every frame,
 * plus a title text set by callers. A back-button press only sets a flag that other code reads
 * through GetCancelFlag. UIStart and UIClose change the base state behind guards, and Anime_Open
 * and Anime_Close start the bar's animations through UIUtility.
 */
using UnityEngine;


/// <summary>
/// Uiトップ.
/// </summary>
public class UITop : UIPartsBase
{
    /// <summary>
    /// マネーラベル.
    /// </summary>
    [SerializeField]
    private UILabel m_MoneyLabel;

    /// <summary>
    /// コーラルラベル.
    /// </summary>
    [SerializeField]
    private UILabel m_CoralLabel;

    /// <summary>
    /// タイトルラベル.
    /// </summary>
    [SerializeField]
    private UILabel m_TitleLabel;


    /// <summary>
    /// 戻るボタンを押したかどうか
    /// </summary>
    bool m_bCancel = false;


    /// <summary>
    /// 初期化.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        // UISceneManagerに登録.
        UISceneManager.AddUI(this, EUI_TYPE.eUITOP);
    }

    protected void Start()
    {
        m_bCancel = false;
    }


	public override void UIStart() {
		// Moves to Open only when the current state is not NON.
		if (GetState () != STATE.NON) {
			ChangeState (STATE.Open);
		}
	}

	public override void UIClose() {
		// Skips the change when already closing, so Close is not requested twice.
		if( GetState() != STATE.Close ) {
			ChangeState( STATE.Close );
		}
	}


    /// <summary>
    /// 初期化.
    /// </summary>
    private void Init()
    {
        m_bCancel = false;
    }

    private void Update()
    {
        TextUpdate();
    }

    /// <summary>
    /// 戻るボタンを押したとき.
    /// </summary>
    /// <param name="go"></param>
    public override void OnClick_Cancel(GameObject go)
    {
        // Once set, the flag stays true; only Start and Init clear it.
        m_bCancel = true;
    }

    /// <summary>
    /// 戻るボタンを押したかを取得します
    /// </summary>
    /// <returns></returns>
    public bool GetCancelFlag()
    {
        return m_bCancel;
    }

    /// <summary>
    /// ラベル設定.
    /// </summary>
    private void TextUpdate()
    {
        // Read on every Update, so changes in GameParam show without any notification.
        int nGameMoney = GameParam.GetGameMoney();
        m_MoneyLabel.text = nGameMoney.ToString();

        int nPaidPoint = GameParam.GetTotalPaidPoint();
        m_CoralLabel.text = nPaidPoint.ToString();
    }

    public void SetTitleText(string sTitleText)
    {
        m_TitleLabel.text = sTitleText;
    }


    public void Anime_Open()
    {
        UIUtility.EasyStartAnime(animation, "UITopCommon_Open");
    }

    public void Anime_Close()
    {
        UIUtility.EasyStartAnime(animation, "UITopCommon_Close");
    }
}
