/*
 * Resizes the left and right frame sprites when the screen size changes, checking in Awake and
 * then every frame; the previous width and height hold the last size seen, so the sprites are only
 * touched on a change.
 */
using UnityEngine;

public class UIFrame : MonoBehaviour
{
	[SerializeField] private UISprite m_spLeft;
	[SerializeField] private UISprite m_spRight;

	private	int	m_nPrevWidth;
	private	int	m_nPrevHeight;

	void Awake()
	{
		UpdateFrame();
	}

	void Update()
	{
		UpdateFrame();
	}
	
	private void UpdateFrame()
	{
		bool	bAlertSize = false;

		if( m_nPrevWidth != UnityEngine.Screen.width )
		{
			m_nPrevWidth = UnityEngine.Screen.width;
			bAlertSize = true;
		}
		if( m_nPrevHeight != UnityEngine.Screen.height )
		{
			m_nPrevHeight = UnityEngine.Screen.height;
			bAlertSize = true;
		}
		
		if( bAlertSize )
		{
			// 最低解像度から2倍のサイズにする.
			int	nWidthSize  = Mathf.Max( m_nPrevWidth , 640 ) * 2;
			int	nHeightSize = Mathf.Max( m_nPrevHeight, 960 ) * 2;
			
			m_spLeft.width   = nWidthSize;
			m_spRight.width  = nWidthSize;
			m_spLeft.height  = nHeightSize;
			m_spRight.height = nHeightSize;
		}
	}

}
