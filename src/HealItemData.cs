/*
 * Holds a count, a time and HEAL_ITEM_ANIM (32) preallocated integer values.
 */
using UnityEngine;

public class HealItemData {

	public const int HEAL_ITEM_ANIM		= 32;

	public int		m_nNum;
	public float	m_fTime;
	public int[]	m_anValue	= new int[HEAL_ITEM_ANIM];
}
