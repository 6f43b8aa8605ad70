/*
 * Holds one drop result: food item IDs with their count in m_nNum, and heal item IDs with their
 * count in m_nHealNum. ResetData zeroes the counts and every slot so the object can be reused.
 */
using UnityEngine;

//ドロップ情報クラス
public class DropItemInfo
{
	public const int DROP_FOOD_MAX = 16;
	public const int DROP_HEAL_MAX = 8;
	public int			m_nNum;
	public int[]		m_anID		= new int[DROP_FOOD_MAX];
	public int			m_nHealNum;
	public int[]		m_anHeal	= new int[DROP_HEAL_MAX];

    public DropItemInfo()
    {
    }
    
    public void	ResetData()
    {
    	m_nNum = 0;
    	m_nHealNum = 0;
    	for( int i = 0; i < DROP_FOOD_MAX; i++ )
    	{
    		m_anID[i] = 0;
    	}
    	for( int i = 0; i < DROP_HEAL_MAX; i++ )
    	{
    		m_anHeal[i] = 0;
    	}
    }
}
