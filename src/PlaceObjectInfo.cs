/*
 * Placement record for one object: an enable flag, ID, position, rotation, a scale with a min and
 * max range, random-rotation and fixed-offset flags, an offset and a constraint number.
 */
using UnityEngine;

public class PlaceObjectInfo
{
	public bool m_bEnable;
	public int m_nObjectID;
	public Vector3 m_vPosition;
	public Quaternion m_qRotate;
	public float m_fScale;
	public float m_fScaleMin;
	public float m_fScaleMax;
	public bool m_bRandomRotate;
	public bool m_bFixOffset;
	public Vector3 m_vOffset;
	public int m_nPlaceConstraint;
}
