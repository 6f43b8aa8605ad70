/*
 * Shows one damage number: it sets the label, plays a clip chosen by the animation type, and
 * places the popup above the hit position with a small random scatter. Hide moves it well above
 * the scene and stops the clip.
 */
using UnityEngine;
using System;

public class UIDamageUnit : MonoBehaviour
{
    [SerializeField]
    Animation m_cShowAnimation = null;
    [SerializeField]
    UILabel m_cDamagetext = null;

	//	プレーヤー被ダメージ用追加
	string[] m_sAnimName = new string[]{
		"UIDamageHitNormal_01",
		"UIDamageHitNormal_02",
		"UIDamageHitNormal_03",
		"UIDamageHitCritical_01",
		"UIDamageHitCritical_02",
		"UIDamageHitCritical_03",
		"UIDamageHitPlayer_01",
	};
	
    const float OFFSET_Y = 1.0f;

    Vector3 m_vSpeed = GlobalParam.vZero;

    /// <summary>
    /// The type is cast to an index into m_sAnimName, so only the seven listed types are valid.
    /// </summary>
    public void Show(int damage, Vector3 vPos, UIDamageAnimType eType)
    {
        m_cDamagetext.text = damage.ToString();
        m_cDamagetext.enabled = true;
		
		//	アニメーションをダメージ量によって使い分ける
        m_cShowAnimation.Stop();
        m_cShowAnimation.Play(m_sAnimName[(int)eType]);
		
		//	ダメージ位置
        Vector3 a = vPos;
		a.y += OFFSET_Y;
		// The x and z jitter of up to 0.3 each way keeps repeated hits at one spot from
		// overlapping exactly.
		a.x += UnityEngine.Random.Range(-0.3f, 0.3f);
		a.z += UnityEngine.Random.Range(-0.3f, 0.3f);
		this.transform.position = a;
		
		//	速度
		m_vSpeed = GlobalParam.vZero;
		m_vSpeed.y = 5.0f;
    }

    void Start()
    {
    }
	
    void Update()
    {
        if (GameParam.GetPauseFlag()) return;
    }

    /// <summary>
    /// Parks the popup at y = 50 instead of disabling it, so it stays available for reuse.
    /// </summary>
    public void Hide()
    {
        this.transform.position = new Vector3(0f, 50f, 0f);
        m_cShowAnimation.Stop();
    }
}
