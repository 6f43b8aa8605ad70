/*
 * Holds three Inspector-serialized settings, m_MargineX, m_MargineY and m_Percent, but defines no
 * behaviour.
 */
using UnityEngine;

public class UIColliderAutoAttach : MonoBehaviour
{
		[SerializeField]
		private float	m_MargineX = 0.0f;
		[SerializeField]
		private float	m_MargineY = 0.0f;
		[SerializeField]
		private bool	m_Percent = false;

}
