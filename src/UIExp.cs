/*
 * Queues experience popups and releases them one at a time with at least m_fDelay seconds between
 * them, cycling through a fixed pool of UIExpUnit objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIExp : MonoBehaviour
{
	private const float HIDE_SEC = 3.0f;   // フェードアウトまで

    [SerializeField]
    private UIExpUnit[] m_cExp = null;

    private int m_nIndex = 0;
    private float m_fNextShowTime = 0.0f;
	
	private class listExp
	{
		public int m_nExp = 0;
		public CharaBase m_cCharaBase = null;
		
		public listExp( int exp, CharaBase charaBase )
		{
			m_nExp = exp;
			m_cCharaBase = charaBase;
		}
	}
    [SerializeField]
    private float m_fDelay = 0.25f;

    private List<listExp> m_listExp = new List<listExp>( 16 );

	/// <summary>
	/// Only queues the value; Update decides when it appears.
	/// </summary>
	public void Show( int exp, CharaBase charaBase )
	{
		m_listExp.Add( new listExp( exp, charaBase ) );
	}
	
	void Update()
	{
		// Stops counting once the timer is negative, so an idle queue shows the next entry
		// immediately.
		if ( m_fNextShowTime >= 0.0f )
		{
			m_fNextShowTime -= GlobalParam.s_DeltaTime;
		}
		// Takes the oldest entry first. For example, with a 0.25 delay, three calls in one frame
		// appear about 0.25 seconds apart, on units 0, 1 and 2.
		if ( m_listExp.Count > 0 && m_fNextShowTime <= 0.0f )
		{
            m_fNextShowTime = m_fDelay;
		    UIExpUnit cDamage = m_cExp[m_nIndex];
		    cDamage.Show( m_listExp[0].m_nExp, m_listExp[0].m_cCharaBase );
		    m_listExp.RemoveAt(0);
            m_nIndex++;
            m_nIndex %= m_cExp.Length;
		}
	}
}
