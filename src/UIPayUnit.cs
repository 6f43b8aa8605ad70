/*
 * Shows one payment popup above a character: the money amount, an optional chip bonus and a sprite
 * animation. The popup hides again once the animation's length has elapsed.
 */
using UnityEngine;

public class UIPayUnit : MonoBehaviour
{
	[SerializeField]
	private	UISprite	m_MoneySprite;
	[SerializeField]
	private	UILabel		m_LabelMoney;
	[SerializeField]
	private	UILabel		m_LabelChip;

	private	float		m_fTime;
	private string		m_strAnimName = "";

	private void Start()
	{
		m_MoneySprite.enabled	= false;
		m_LabelMoney.enabled	= false;
		m_LabelChip.enabled		= false;

		// Keeps only the name of the first animation state, which Show plays and uses for the
		// timer.
		foreach( AnimationState state in m_MoneySprite.animation ){
			m_strAnimName = state.name;
			break;
		}

	}

	private void Update()
	{
		if( m_fTime > 0.0f ){
			// Counts down with smoothed frame time and hides all three parts on the frame the
			// timer crosses zero.
			m_fTime -= Time.smoothDeltaTime;
			if( m_fTime <= 0.0f ){
				m_MoneySprite.enabled	= false;
				m_LabelMoney.enabled	= false;
				m_LabelChip.enabled		= false;
				m_fTime = 0.0f;
			}
		}
	}

	public void Show( CharaBase cShowChara , int nMoney , int nChip , float fTime )
	{
		m_MoneySprite.enabled	= true;
		m_MoneySprite.animation.Play( m_strAnimName );
		m_LabelMoney.enabled	= true;
		m_LabelChip.enabled		= true;
	
		
		m_LabelMoney.text		= nMoney.ToString();
		// A chip value of 5 shows "+5"; zero or a negative value leaves the label empty.
		m_LabelChip.text		= (nChip > 0) ? "+" + nChip.ToString() : "";
		m_fTime					= m_MoneySprite.animation[m_strAnimName].length;

		// キャラ座標取得
		transform.position		= cShowChara.m_vPos + new Vector3( 0.0f , 2.2f , 0.0f );
	}
}
