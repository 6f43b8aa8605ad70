/*
 * Holds scaling state for one effect: child renderers with their count, a scale value, and up to
 * five saved particle base positions.
 */
using UnityEngine;

//エフェクト毎に登録が許可されているオブジェクト数
public class EffectScaleInfo
{
	public const int		SCALE_INFO_MAX		= 5;
	
	public Renderer[]	m_acRenderer;												//子階層オブジェクト保持
	public int			m_nRendererNum;											//子階層オブジェクト数

	public float		m_fScale;												//スケール値保持

	public Vector3[]	m_avBasicPos			= new Vector3[SCALE_INFO_MAX];		//Particleの場合使用 基本座標保持エリア
}
