/*
 * Shows three on-screen sliders for hue, saturation and lightness and pushes their values into a
 * material every frame. The material is the shared one on the character manager's mesh renderer.
 * The instance registers itself as a static singleton in Start. Callers can preset the values or
 * hide the panel through the setters. Hiding only stops the drawing, and Update keeps applying the
 * values.
 */
using UnityEngine;

public class ShaderMenu : MonoBehaviour {
	private static ShaderMenu		s_cInstance = null;
	
	private float	m_fHueValue;
	private float	m_fSaturationValue = 1.0f;
	private float	m_fLightnessValue = 1.0f;
	
	private bool	m_bDrawFlag = true;

	void Start()
	{
		s_cInstance = this;
	}
	
	public static ShaderMenu GetInstance()
	{
		return	s_cInstance;
	}
		
	public void SetDrawFlag(bool bFlag)
	{
		m_bDrawFlag = bFlag;
	}
	public void SetHueValue( float fVal )
	{
		m_fHueValue = fVal;
	}
	public void SetSaturationValue( float fVal )
	{
		m_fSaturationValue = fVal;
	}
	public void SetLightnessValue( float fVal )
	{
		m_fLightnessValue = fVal;
	}
	
	// GUI描画
	void OnGUI()
	{
		// 隠す
		if(!m_bDrawFlag){
			return;
		}
		
		// At 800 px wide, sliders are 200 px, start at x 300 and y 16 and stack 20 px apart, and
		// labels sit at x 700 from y 15.
		int nBaseWidth = (Screen.width/4);
		int nSliderWidth = nBaseWidth;
		int nSliderHeight = 20;
		int nSliderPosX = ((Screen.width/2)-(nSliderWidth/2));
		int nSliderPosY = (Screen.width/50);
		
		int nLabelWidth = 100;
		int nLabelHeight = 20;
		int nLabelPosX = Screen.width-nLabelWidth;
		int nLabelPosY = 15;
		
		Rect cDrawRect = new Rect(nSliderPosX, nSliderPosY, nSliderWidth, nSliderHeight);
		nSliderPosY += nSliderHeight;
		
		Rect cDrawRectLabel = new Rect(nLabelPosX, nLabelPosY, nLabelWidth, nLabelHeight);
		nLabelPosY += nLabelHeight;

		m_fHueValue = GUI.HorizontalSlider(cDrawRect, m_fHueValue, 0.0f, 1.0f);
		GUI.Label (cDrawRectLabel, "Hue="+m_fHueValue);
		
		cDrawRect = new Rect(nSliderPosX, nSliderPosY, nSliderWidth, nSliderHeight);
		nSliderPosY += nSliderHeight;
		cDrawRectLabel = new Rect(nLabelPosX, nLabelPosY, nLabelWidth, nLabelHeight);
		nLabelPosY += nLabelHeight;
		
		m_fSaturationValue = GUI.HorizontalSlider(cDrawRect, m_fSaturationValue, 0.0f, 1.0f);
		GUI.Label (cDrawRectLabel, "Saturation="+m_fSaturationValue);
		
		cDrawRect = new Rect(nSliderPosX, nSliderPosY, nSliderWidth, nSliderHeight);
		cDrawRectLabel = new Rect(nLabelPosX, nLabelPosY, nLabelWidth, nLabelHeight);
		
		m_fLightnessValue = GUI.HorizontalSlider(cDrawRect, m_fLightnessValue, 0.0f, 1.0f);
		GUI.Label (cDrawRectLabel, "Lightness="+m_fLightnessValue);
	}
	
	void Update()
	{
		CharaManager	cCharaManager = CharaManager.Instance;
		
		// Nothing is applied while the manager or its renderer is missing, and the slider values
		// keep their state until one appears.
		if(cCharaManager){
			SkinnedMeshRenderer	cPartRenderer = cCharaManager.GetMeshBackerRenderer();
			if(cPartRenderer != null){
				// Writing to sharedMaterial changes every renderer that uses this material, not
				// just this one.
				Material cMaterial = cPartRenderer.sharedMaterial;
				cMaterial.SetFloat("_Hue", m_fHueValue);
				cMaterial.SetFloat("_Saturation", m_fSaturationValue);
				cMaterial.SetFloat("_Lightness", m_fLightnessValue);
			}
		}
	}
	

}
