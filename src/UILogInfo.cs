/**
 * @file UILogInfo.cs
 * @brief フィールド画面上のログ表示用UIクラス
 */

using UnityEngine;

/**
 * @class Log情報UIクラス
 * @brief フィールド画面上のログ表示用UIクラス
 */
public class UILogInfo : UIPartsBase
{
	/// <summary>
	/// The value is negative, so row n sits at y = -35 * n and each later row is lower.
	/// </summary>
	const float m_fRowHeight = -35f; ///< 行間

    [SerializeField]
	private int m_nViewMax = 10; ///< 最大表示行数
    [System.NonSerialized]
	public bool bTestView; ///< テスト用

	GameObject m_objBar; ///< 原本となるオブジェクト
	GameObject[] m_arrBar; ///< 行のオブジェクト
	int m_nNextViewNum; ///< 次行の番号
	int m_nViewCount; ///< 行数

	public AnimationClip m_cAnimClip; ///< アニメーションクリップ

	float m_fTsetTime = 2f; ///< テスト用

	/**
	 * @brief 初期化
	 */
	protected void Start() 
	{
		//! 現在の行をマテリアル分割させないようにメッシュを分割しておく
		m_objBar = transform.GetChild(0).gameObject;
		// The rows form a ring buffer of m_nViewMax slots. Slot 0 reuses the existing first child,
		// and clones under the same parent fill the rest.
		m_arrBar = new GameObject[m_nViewMax];
		m_arrBar[0] = m_objBar;

		//! 最大時と同じだけ行を描画させておく
		for (int i = 1; i < m_nViewMax; i++)
		{
			m_arrBar[i] = Instantiate(m_objBar) as GameObject;
			m_arrBar[i].transform.parent = m_objBar.transform.parent;
			m_arrBar[i].transform.localPosition = m_objBar.transform.localPosition;
			m_arrBar[i].transform.localScale = m_objBar.transform.localScale;
		}
	}
	
	/**
	 * @brief 更新
	 */
	void Update() 
	{
		//! テスト中はランダムにログを表示させます
		if(bTestView)
		{
			// In test mode a random log line fires every 0.3 to 1.3 seconds.
			m_fTsetTime -= GlobalParam.s_DeltaTime;
			if(m_fTsetTime <0f)
			{
				// The integer overload of Random.Range excludes its maximum, so LOG_MAX itself is
				// never picked.
				StartLog(GameText.GetInstance().GetText((EGAMETEXT) Random.Range((int)EGAMETEXT.LOG_MIN,(int)EGAMETEXT.LOG_MAX)));
				m_fTsetTime = 0.3f + Random.Range(0f,1f);
			}
		}

		//! 表示行の削除
		int nDelCount = 0;
		// The oldest visible slot is m_nNextViewNum minus m_nViewCount, wrapped. Finished rows are
		// counted from there until the first one still playing, so only a leading run is removed.
		// With a maximum of 10, next 2 and count 4, the slots checked are 8, 9, 0 and 1.
		for (int i = 0; i < m_nViewCount; i++)
		{
			//! 既に表示されていた最初の行から調べる
			int nIndex = m_nNextViewNum -m_nViewCount +i;
			if(nIndex < 0)
				nIndex += m_nViewMax;
			//! 再生終了なら削除数の増加
			//! 再生中なら終了
			if(m_arrBar[nIndex].transform.GetChild(0).animation.isPlaying == false)
			{
				++nDelCount;
			}else
			{
				break;
			}
		}
		
		//! 削除分上に詰める
		if(nDelCount >0)
		{
			for (int i = 0; i < m_nViewCount-nDelCount; i++)
			{
				// The surviving rows start nDelCount slots after the oldest, and each is moved up
				// to y = -35 * i.
				int nIndex = m_nNextViewNum -m_nViewCount +i + nDelCount;
				if(nIndex < 0)
					nIndex += m_nViewMax;
				m_arrBar[nIndex].transform.localPosition = new Vector3(0,m_fRowHeight * i,0);
			}
			m_nViewCount -= nDelCount;
		}
	}

	/**
	 * @brief ログの表示を開始
	 * @param strLog ログの内容
	 */
	public void StartLog(string strLog)
	{
		//! 新規行にテキストを設定しておく
		m_arrBar[m_nNextViewNum].transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = strLog;
		// The new row goes directly below the rows currently shown.
		m_arrBar[m_nNextViewNum].transform.localPosition = new Vector3(0,m_fRowHeight * m_nViewCount,0);

		//! アニメーション設定されていれば、アニメーション開始
		if(m_cAnimClip!=null)
		{
			Animation cAnim = m_arrBar[m_nNextViewNum].transform.GetChild(0).animation;
			cAnim.Play(m_cAnimClip.name);
		}

		//! 次の行の調整、行数の増加
		m_nNextViewNum = (m_nNextViewNum + 1)%m_nViewMax;
		m_nViewCount++;
		if(m_nViewCount > m_nViewMax)
			m_nViewCount = m_nViewMax;
	}
}
