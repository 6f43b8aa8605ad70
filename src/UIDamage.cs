/*
 * Keeps a fixed pool of damage popups and hands them out round-robin, so new numbers reuse the
 * oldest popup.
 */
using UnityEngine;

public class UIDamage : MonoBehaviour
{
	[SerializeField] private UIDamageUnit[] m_Damages = null;
	private int m_nIndex = 0;
	private const float HIDE_SEC = 3.0f;   // フェードアウトまで

	/// <summary>
	/// For example, with 3 units, successive calls use units 0, 1, 2, then 0 again, restarting
	/// whatever unit 0 was showing.
	/// </summary>
	public void Show( int damage, Vector3 vPos, UIDamageAnimType nType )
	{
		UIDamageUnit cDamage = m_Damages[ m_nIndex ];

		m_nIndex++;
		m_nIndex %= m_Damages.Length;

		cDamage.Show( damage, vPos, nType );
	}
	
	/// <summary>
	/// Hides every pooled popup at once.
	/// </summary>
	public void HideAll()
	{
		for ( int i = 0; i < m_Damages.Length; i++ )
		{
			m_Damages[ i ].Hide();
		}
	}
}
