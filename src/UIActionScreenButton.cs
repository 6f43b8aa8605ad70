/*
 * Wraps a screen-wide button whose enabled state and click flag are kept in static fields, so
 * other code can set or read them without a reference. A click sets the touch flag, and this
 * object's LateUpdate clears it again. The flag is therefore only seen by code that reads it
 * between the click and that LateUpdate.
 */
using UnityEngine;

using KiiCorp.Cloud.Storage;
using KiiCorp.Cloud.Analytics;

public class UIActionScreenButton : MonoBehaviour
{
	[SerializeField] private UIButton    m_Button;
	[SerializeField] private BoxCollider m_Collider;
	
	/// <summary>
	/// Each Awake overwrites this, so the most recently woken instance receives enable calls.
	/// </summary>
	private static UIActionScreenButton s_Instance = null;
	
	void Awake()
	{
	    s_Instance = this;
	}
	
	/// <summary>
	/// Remembered statically so that a state set before any instance exists is applied in Start.
	/// </summary>
	static	bool	s_bEnable = false;
	
	// Use this for initialization
	void Start()
	{
		SetEnable( s_bEnable );
	}
	
	static	bool	s_bTouch = false;
	
	void LateUpdate()
	{
		s_bTouch = false;
	}
	
	void OnClick()
	{
		s_bTouch = true;
	}
	
	/// <summary>
	/// Records the state even with no instance, for the next Start to pick up.
	/// </summary>
	public static void EasySetEnable( bool bTrue )
	{
		s_bEnable = bTrue;
		if ( s_Instance != null )
		{
			s_Instance.SetEnable( bTrue );
		}
	}
	
	/// <summary>
	/// Both the button and its collider are toggled, so a disabled button cannot receive clicks.
	/// </summary>
	public void SetEnable( bool bTrue )
	{
		if ( m_Button != null )
		{
			m_Button.enabled = bTrue;
		}
		
		if ( m_Collider != null )
		{
			m_Collider.enabled = bTrue;
		}
		
		s_bEnable = bTrue;
	}
	
	public static bool EasyGetTouch()
	{
		return s_bTouch;
	}
}
