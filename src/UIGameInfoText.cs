/*
 * Reports whether an info text's label animation has finished; short texts count as finished at
 * once.
 */
using UnityEngine;

public class UIGameInfoText : MonoBehaviour
{
	[SerializeField] UILabel m_cInfoLabel = null;
	[SerializeField] Animation m_cLabelAnimetion = null;
	private string m_cLabelAnimName = null;
	private int m_nTextType = -1;
	
	/// <summary>
	/// Stops the label clip and clears the stored clip name and type.
	/// </summary>
	private void Init()
	{
		m_cLabelAnimetion.Stop();
		m_nTextType = -1;
		m_cLabelAnimName = null;
	}
	
	void Update()
	{
	}
	
	/// <summary>
	/// A label text shorter than 26 characters returns true without checking the animation.
	/// Otherwise the named clip must have reached its length.
	/// </summary>
	public bool IsEnd()
	{
		if( m_cInfoLabel.text.Length < 26 )
		{
			return true;
		}
		
		AnimationState	cState = m_cLabelAnimetion[ m_cLabelAnimName ];
		if( cState == null )
		{
			return false;
		}
		
		if( cState.length > cState.time )
		{
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Returns the stored text type; Init sets it to -1.
	/// </summary>
	public int	GetPriorityType()
	{
		return m_nTextType;
	}
}
