/*
 * Holds minimap state passed between MapManager and the map generator: texture, marker UVs, house
 * flags and scope values.
 */
using UnityEngine;

/// <summary>
/// ミニマップのパラメータ.
/// </summary>
public class MiniMapParameter{
	public int m_nPixcelRate;
	public Texture2D m_cMiniMapTexture;
	public Vector2 m_vPlayerUV;
	public Vector2 m_vEnemyHouseUV;
	public Vector2 m_vStallUV;
	public bool[] m_abIsNPCHouse;
	public Vector2[] m_avNPCHouseUV;
	public int m_nScopeHMin;
	public int m_nScopeWMin;
	public float m_fRevisionH;
	public float m_fRevisionW;
}
