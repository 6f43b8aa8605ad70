using UnityEngine;

/// <summary>
/// ランダムマップ生成
/// The generator that a map generator prefab carries: StartFullGenerate fills the cell tables of
/// MapGenerator from its random seed, so SettingMapColor and CreateMap can build the map from them.
/// </summary>
public class MapGeneratorRandom : MapGenerator
{
	// 内側の壁になる割合
	private const float WALL_RATE = 0.2f;

	/// <summary>
	/// パラメータからマップ生成（フルパラメータ生成用）
	/// The outer ring is hill wall; every inner cell is drawn from the seed set by SetRandomSeed:
	/// a wall (hill or sea) at WALL_RATE, otherwise floor (grass or soil).
	/// </summary>
	override public void StartFullGenerate()
	{
		int nMapH	= m_nMapHeight;
		int nMapW	= m_nMapWidth;

		m_aeField			= new byte[nMapH, nMapW];
		m_aeCliff			= new byte[nMapH, nMapW];
		m_aeFloor			= new byte[nMapH, nMapW];
		m_aeWall			= new byte[nMapH, nMapW];
		m_aeEdge			= new byte[nMapH, nMapW];
		m_aeColor			= new byte[nMapH, nMapW];
		m_aePartType		= new byte[nMapH, nMapW];
		m_aePartDirection	= new byte[nMapH, nMapW];
		m_aeObject			= new byte[nMapH, nMapW];
		m_aeFixAttribute	= new byte[nMapH, nMapW];
		m_aeSlow			= new byte[nMapH, nMapW];
		m_aeSlip			= new byte[nMapH, nMapW];
		m_aeCrack			= new byte[nMapH, nMapW];
		m_aeDamage			= new byte[nMapH, nMapW];
		m_aeRiver			= new byte[nMapH, nMapW];

		for(int i = 0; i < nMapH; i++)
		{
			for(int j = 0; j < nMapW; j++)
			{
				// 外周
				if(i == 0 || j == 0 || i == nMapH - 1 || j == nMapW - 1)
				{
					m_aeField[i, j]			= EFIELD_ATTRIBUTE_WALL;
					m_aeWall[i, j]			= EWALL_ATTRIBUTE_HILL;
					m_aeFixAttribute[i, j]	= EFIX_PERIPHERY;
				}
				// 壁
				else if(Random.value < WALL_RATE)
				{
					m_aeField[i, j]			= EFIELD_ATTRIBUTE_WALL;
					m_aeWall[i, j]			= (Random.value < 0.5f) ? EWALL_ATTRIBUTE_HILL : EWALL_ATTRIBUTE_SEA;
				}
				// 床
				else
				{
					m_aeField[i, j]			= EFIELD_ATTRIBUTE_FLOOR;
					m_aeFloor[i, j]			= (Random.value < 0.5f) ? EFLOOR_ATTRIBUTE_GRASS : EFLOOR_ATTRIBUTE_SOIL;
				}
			}
		}

		// 見た目解析
		AnalyseMapPart();
	}
}
