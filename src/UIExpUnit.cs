/*
 * One experience popup that plays its open clip and tracks a character. It stays 1 unit above the
 * character with a random horizontal offset until the clip stops playing.
 */
using UnityEngine;
using System;

public class UIExpUnit : MonoBehaviour
{
    [SerializeField]
    Animation m_cShowAnimation = null;
    [SerializeField]
    UILabel m_cDamagetext = null;
	
    const float OFFSET_Y = 1.0f;

	string m_sAnimName = "UIEXP_Open";

    Vector3 m_vOffset = GlobalParam.vZero;
	
	private CharaBase m_cChara = null;

    /// <summary>
    /// The offset is rolled once per Show, so the popup keeps the same position relative to the
    /// moving character.
    /// </summary>
    public void Show(int exp, CharaBase charaBase)
    {
        m_cDamagetext.text = exp.ToString();
        m_cDamagetext.enabled = true;
        m_cShowAnimation.Stop();
        m_cShowAnimation.Play(m_sAnimName);
        m_vOffset.y = OFFSET_Y;
        m_vOffset.x = UnityEngine.Random.Range(-0.3f, 0.3f);
        m_vOffset.z = UnityEngine.Random.Range(-0.3f, 0.3f);
        transform.position = charaBase.m_vPos + m_vOffset;
		m_cChara = charaBase;
    }
	
    void Update()
    {
        if ( m_cChara == null )
        {
            return;
        }
		
        // Releases the character when the clip ends, so the popup then stays where it last was.
        if ( m_cShowAnimation.isPlaying )
        {
            transform.position = m_cChara.m_vPos + m_vOffset;
        }
        else
        {
            m_cChara = null;
        }
    }

}
