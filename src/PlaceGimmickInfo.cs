/*
 * Settings for placing one gimmick: an enable flag, ID, type number, position and two integer
 * values.
 */
using UnityEngine;

public class PlaceGimmickInfo
{
	public bool m_bEnable;
	public int m_nGimmickID;
	public int m_nGimmickType;
	public Vector3 m_vPosition;
	public int m_nEfValue;
	public int m_nSpecialCondition;
};
