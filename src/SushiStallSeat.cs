/*
 * Pairs a seat GameObject with the CharaBase sitting there, which stays null until assigned.
 */
using UnityEngine;

public class SushiStallSeat
{
	public SushiStallSeat( GameObject cObject )
	{
		m_cSeat = cObject;
	}

	public GameObject	m_cSeat;
	public CharaBase	m_cSittingChara;
}
