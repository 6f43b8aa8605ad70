/*
 * Holds one sushi supply entry (sushi ID, count, seat ID and boss-drop flag), all set once by the
 * constructor.
 */
using UnityEngine;

public class SupplySushiData
{
    public SupplySushiData( int nID, int nCount, int nSeatID, bool bBossDrop )
    {
        m_nSushiID		= nID;
        m_nCount		= nCount;
        m_nSeatID		= nSeatID;
        m_bBossDrop		= bBossDrop;
    }

    public int	m_nSushiID;
    public int	m_nCount;
    public int	m_nSeatID;
    public bool m_bBossDrop;
}
