/*
 * Makes the Inspector-assigned AudioListener reachable through static helpers, and turns it on
 * only when it is the sole listener found in the scene, or when a caller asks directly.
 */
using UnityEngine;

public class AudioListenerManager : MonoBehaviour {

	[SerializeField]
	private AudioListener	m_cAudioListener;

	private bool m_bEnable = true;

	private static AudioListenerManager m_cInstance = null;
	
	public static void EasyUpdateAudioListener()
	{
		if(m_cInstance == null) return;

		m_cInstance.UpdateAudioListener();
	}
	
	public void UpdateAudioListener()
	{
		bool		bEnable = false;

		if(m_cAudioListener != null) {
			AudioListener[]	aAudio = FindObjectsOfType( typeof(AudioListener) ) as AudioListener[];
			if(aAudio.Length > 1)	bEnable = false;
			else					bEnable = true;

			// m_bEnable caches the last applied state, so enabled is written only on change;
			// SetAudioListenerEnable updates it too.
			if(m_bEnable != bEnable) {
				m_cAudioListener.enabled = bEnable;
				m_bEnable = bEnable;
			}
		}
	}

	public static void EasySetAudioListenerEnable( bool bTrue )
	{
		if(m_cInstance == null) return;

		m_cInstance.SetAudioListenerEnable(bTrue);
	}

	public void SetAudioListenerEnable( bool bTrue )
	{
		if(m_cAudioListener != null) {
			m_cAudioListener.enabled = bTrue;
		}
		m_bEnable = bTrue;
	}

	
	void	Awake ()
	{
		m_cInstance = this;
	}

	void Start()
	{
		enabled = false;
	}
}
