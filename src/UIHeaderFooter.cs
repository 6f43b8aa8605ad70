/*
 * Drives the header/footer bar. A selection plays a menu sound, the HP gauge is refreshed from
 * GameParam every m_fLifeUpDelaty seconds, and the money and level labels are rewritten every
 * frame.
 */
using UnityEngine;

public class UIHeaderFooter : UIPartsBase 
{
	private enum EMENU_ORDER
	{
		eNONE = 0,
		eHOME,
		eWORLD,
		eSTATUS,
		eQUEST,
		eSHOP,
	}
	
	[SerializeField] private UISprite			m_cHPGauge;
	[SerializeField] private UILabel			m_cLabelMoney;
	[SerializeField] private UILabel			m_cLabelLevel;

	private float				m_fTimer;
	[SerializeField] private float m_fLifeUpDelaty = 1.0f;
	
	public override void OnClick_Select( GameObject obj ,int nNum)
	{
		SoundManager.EasyPlaySE( SoundLabel.SE.MENU01, null );
	}
	
	void Update()
	{
		m_fTimer -= GlobalParam.s_DeltaTime;
		
		if( m_fTimer <= 0.0f )
		{
			// Adding the delay instead of setting it carries any overshoot into the next wait; the
			// timer starts at zero, so the first frame refreshes the gauge.
			m_fTimer += m_fLifeUpDelaty;
			
			// A zero maximum is skipped so the division below never divides by zero.
			if( GameParam.GetActionPlayerLifeMax() > 0 )
			{
				float fRate = (float) GameParam.GetActionPlayerLife() / (float) GameParam.GetActionPlayerLifeMax();
				
				m_cHPGauge.fillAmount = fRate;
			}
		}
		
		UpdateUI();
	}
	
	private void UpdateUI()
	{
		m_cLabelMoney.text	= GameParam.GetGameMoney().ToString();
		m_cLabelLevel.text	= GameParam.GetActionPlayerLevel().ToString();
	}
}
