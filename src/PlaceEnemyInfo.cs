/*
 * Carries one enemy placement: character ID, position, and quest-target and wave flags.
 */
using UnityEngine;

public class PlaceEnemyInfo
{
	public int m_nCharaID;
	public Vector3 m_vPosition;
	public bool m_bQuestTarget;
	public bool m_bWave;
};
