/*
 * Assigns enemy health gauges from a fixed set of units. A character that already has a gauge only
 * gets its timer refreshed.
 */
using UnityEngine;

public class UIEnemyGauge : MonoBehaviour
{
    [SerializeField]
    UIEnemyGaugeUnit[] m_GaugeUnits = null;
    
    /// <summary>
    /// The first idle unit (time at or below zero) is used. If all are busy, the unit with the
    /// least time left is taken. For example, with times 2.0, 0.5 and 4.0, unit 1 is replaced. The
    /// array must be non-empty, since nNo starts at 0.
    /// </summary>
    public void Show( CharaBase charaBase )
    {
		int nNum = m_GaugeUnits.Length;
		
	    for ( int i = 0; i < nNum; i++ )
	    {
	        if ( m_GaugeUnits[i].GetTargetBase() == charaBase )
	        {
	            m_GaugeUnits[i].ResetTime();
	            return;
	        }
	    }
		
	    float fTime = float.MaxValue;
	    int nNo = 0;
	    for ( int i = 0; i < nNum; i++ )
	    {
	        if ( m_GaugeUnits[i].GetTime() <= 0 )
	        {
	            m_GaugeUnits[i].Show(charaBase);
	            return;
	        }
	        else if ( m_GaugeUnits[i].GetTime() < fTime )
	        {
	            fTime = m_GaugeUnits[i].GetTime();
	            nNo = i;
	        }
	    }
		
	    m_GaugeUnits[nNo].Show(charaBase);
    }
}
