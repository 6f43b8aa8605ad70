/*
 * One floating health gauge: it follows a character at 2 units above its position, shows its name,
 * and fills by remaining life. It hides itself and drops the character once its 5-second timer
 * runs out, unless Show or ResetTime restarts the timer.
 */
using UnityEngine;

using KiiCorp.Cloud.Storage;
using KiiCorp.Cloud.Analytics;

public class UIEnemyGaugeUnit : MonoBehaviour
{
    [SerializeField]
    UISprite m_Gauge = null;
	[SerializeField]
	UILabel m_cName = null;

    const float OFFSET_Y = 2.0f;
    const float HIDE_SEC = 5.0f;   // フェードアウトまで

    CharaBase m_cCharaBase = null;
    float m_HideSec = 0f;

    /// <summary>
    /// Extends visibility without changing the target; UIEnemyGauge calls this on repeated hits.
    /// </summary>
    public	void	ResetTime()
    {
        m_HideSec = HIDE_SEC;
		
    }
    
    public	float	GetTime()
    {
        return m_HideSec;
    }

    /// <summary>
    /// The name is read once here; only position and fill update afterwards.
    /// </summary>
    public void Show( CharaBase charaBase )
    {
        m_cCharaBase = charaBase;
        m_HideSec = HIDE_SEC;
	
		m_cName.text = charaBase.GetMasterParam().GetName();

        gameObject.SetActive(true);

        UpdateGauge();
    }

    public CharaBase GetTargetBase()
    {
        return m_cCharaBase;
    }

    void Update()
    {
        // Counts down with GlobalParam's delta time. Going below zero releases the character and
        // deactivates the object.
        if ( m_HideSec > 0 )
        {
            m_HideSec -= GlobalParam.s_DeltaTime;
            if ( m_HideSec < 0 )
            {
                m_cCharaBase = null;
                m_HideSec = 0;
                gameObject.SetActive(false);
            }
        }

        if ( m_cCharaBase != null )
        {
            Vector3 vPos = m_cCharaBase.m_vPos;
            vPos.y += OFFSET_Y;
            transform.position = vPos;
        }
		
        UpdateGauge();
    }

    void UpdateGauge()
    {
        if ( m_cCharaBase != null )
        {
            // Fill is the life ratio; for example, 30 of 120 gives 0.25.
            m_Gauge.fillAmount = (float)m_cCharaBase.GetLife() / (float)m_cCharaBase.GetLifeMax();
        }
    }
}
