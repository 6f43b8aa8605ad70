/*
 * Displays one gift in a gift-box list. Callers push the icon, info, money and time texts in
 * through the setters and attach a PresentBoxUsrd record, which UpdateRemainTimeText and
 * GetPresentCode then read. UpdateRemainTimeText shows the error marker until that record is set,
 * and it can be called again to refresh the countdown against server time.
 */
using UnityEngine;

//===================================================
//! プレゼントパネルクラス
//===================================================
public class UIGiftBoxPanel : UIPartsBase {

	private const string ERROR_PRESENT_CODE = "[ERROR]";	//! プレゼントコードなし
	private const string ERROR_TIME_TEXT    = "[ERROR]";	//! 時間なし

	/// <summary>
	/// The Set methods below skip their write when the matching serialized reference is unassigned.
	/// </summary>
	[SerializeField] private UIButton m_cButtonReceive;	//! 受け取りボタン
	[SerializeField] private UISprite m_cIcon;			//! プレゼントアイコン
	[SerializeField] private UILabel m_cInfoLabel;		//! プレゼントインフォメーションテキスト
	[SerializeField] private UILabel m_cMoneyLabel;		//! プレゼント金額テキスト
	[SerializeField] private UILabel m_cTimeLabel;		//! プレゼント残り時間テキスト

	//! プレゼント受け取りタイプ
	public bool m_bClick = false;

	//! プレゼント管理情報
	public PresentBoxUsrd m_cPresentBoxUsrd;

	/*
	 * awake
	 */
	protected override void Awake () {
	}

	/*
	 * start
	 */
	void Start () {
	}
	
	/*
	 * update
	 */
	void Update () {
	}

	/*
	 * 残り時間テキストの更新
	 */
	public void UpdateRemainTimeText()
	{
		long cRemainTime = 0L;
		long cDeadTimestamp = 0L;
		long cNowTimestamp = 0L;
		string strTimeText = "-";
		
		if( m_cPresentBoxUsrd != null )
		{
			// 現在時刻と開封期限（送付から7日）から、残り時間テキストを設定
			cNowTimestamp = GameParam.GetServerTime();
			// 604800 is 7 × 24 × 3600. With sendDate 1,000 and server time 2,000, the deadline is
			// 605,800 and the remaining time is 603,800, so the in-limit branch is taken.
			cDeadTimestamp = m_cPresentBoxUsrd.sendDate + 604800L;
			cRemainTime = cDeadTimestamp - cNowTimestamp;

			// openLimit is tested before the remaining time, so a gift without a limit shows the
			// no-limit text even when the computed time is negative. A remaining time of exactly
			// zero still counts as in limit.
			if( !m_cPresentBoxUsrd.openLimit )
			{
				// 期限無し
				strTimeText = GameText.EasyGetText( EGAMETEXT.GIFTBOX_TIME_NO_LIMIT );
			}
			else if( cRemainTime >= 0L )
			{
				// 期限内
				strTimeText = UIUtility.Conv_RemainTime_To_Text( cRemainTime );
			}
			else
			{
				// 期限切れ
				strTimeText = GameText.EasyGetText( EGAMETEXT.GIFTBOX_TIME_LIMIT_BREAK );
			}
		}
		else
		{
			// プレゼントのコードが取得できなかった
			strTimeText = ERROR_TIME_TEXT;
		}

		// 設定
		m_cTimeLabel.text = strTimeText;
	}

	/*
	 * プレゼント受け取りボタンの状態設定
	 */
	public void SetReceiveButtonEnable( bool bTrue )
	{
		if( m_cButtonReceive != null )
		{
			// Hides or shows the whole button object rather than only disabling its input.
			m_cButtonReceive.gameObject.SetActive( bTrue );
		}
	}

	/*
	 * アイコンスプライト設定
	 */
	public void SetIconSpriteName( string strName )
	{
		if( m_cIcon != null )
		{
			m_cIcon.spriteName = strName;
		}
	}

	/*
	 * インフォメーションテキスト設定
	 */
	public void SetInfoText( string strText )
	{
		if( m_cInfoLabel != null )
		{
			m_cInfoLabel.text = strText;
		}
	}

	/*
	 * 資金テキスト設定
	 */
	public void SetMoneyText( string strText )
	{
		if( m_cMoneyLabel != null )
		{
			m_cMoneyLabel.text = strText;
		}
	}

	/*
	 * 残り時間テキスト設定
	 */
	public void SetTimeText( string strText )
	{
		if( m_cTimeLabel != null )
		{
			m_cTimeLabel.text = strText;
		}
	}

	/*
	 * プレゼント管理情報の設定
	 */
	public void SetPresentBoxUsrd( PresentBoxUsrd cUsrd )
	{
		m_cPresentBoxUsrd = cUsrd;
	}

	/*
	 * プレゼントコードの取得
	 */
	public string GetPresentCode()
	{
		if( m_cPresentBoxUsrd != null )
		{
			return m_cPresentBoxUsrd.ID;
		}
		// Returns the error marker instead of null when no record is attached.
		return ERROR_PRESENT_CODE;
	}
}
