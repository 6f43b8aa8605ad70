/*
 * Holds one timed color change for a character, with s_sInit as its zeroed reset value.
 */
using UnityEngine;

public struct CharaColor
{
	public float m_fTime;					//	変化をさせる時間
	public Vector3 m_vColor;				//	変更色
	public ECHARA_COLOR m_eStatus;			//	変更ステータス

	public static CharaColor s_sInit = new CharaColor()
	{
		m_fTime = 0,
		m_vColor = Vector3.zero,
		m_eStatus = ECHARA_COLOR.eNON,
	};
}
