using UnityEngine;

/// <summary>
/// ランダムマップ生成
/// The generator that a map generator prefab carries: StartFullGenerate fills the cell tables of
/// MapGenerator from its random seed, so SettingMapColor and CreateMap can build the map from them.
/// It stands in for the project's map generators, whose classes are not in the scripts: the layout
/// rule (walls round the rim, hills and sea at random inside, roads from the centre to the centres
/// of a 3x3 grid of areas, which hold the stall, the NPC houses, the nests and rubble) is its own,
/// not theirs. It also places the stall, the player and the enemies, and marks the minimap.
/// </summary>
public class MapGeneratorRandom : MapGenerator
{
	// 内側の壁になる割合
	private const float WALL_RATE = 0.2f;

	// エリアの分割数（縦横）
	private const int AREA_DIVISION = 3;

	// The areas round the stall's (the centre, 4) in the order the NPC houses, then the monster
	// nests take them: the sides first, each followed by the one opposite, then the corners.
	private static readonly int[] AREA_ORDER = { 1, 7, 3, 5, 0, 8, 2, 6 };

	private int m_nNestNum;
	private int m_nHouseNum;
	private int[] m_anAreaStrength;
	private Vector3[] m_avStrongPosition;

	/// <summary>
	/// 現マップ情報とマップ生成情報を用意（フルパラメータ生成用）
	/// The planet's map size, for this generator and for MapManager's cell/position conversions,
	/// and its numbers of monster nests and NPC houses.
	/// </summary>
	override public void SetPlanetData(ref PlanetData cPlanet)
	{
		SetMapSize(cPlanet.GetMapHeight(), cPlanet.GetMapWidth());
		MapManager.s_cInstance.SetMapSize(m_nMapHeight, m_nMapHeightHalf, m_nMapWidth, m_nMapWidthHalf);
		m_nNestNum	= cPlanet.GetMonsterNestNum();
		m_nHouseNum	= cPlanet.GetNPCHouseNum();
	}

	/// <summary>
	/// パラメータからマップ生成（フルパラメータ生成用）
	/// The outer ring is hill wall; every inner cell is drawn from the seed set by SetRandomSeed:
	/// a wall (hill or sea) at WALL_RATE, otherwise floor (grass or soil); then the roads and the areas.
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

		// 通路：a floor road three cells wide from the centre to each area's centre, first along H
		// then along W, so the stall reaches every area and each area's centre stands in the open.
		for(int nArea = 0; nArea < AREA_DIVISION * AREA_DIVISION; nArea++)
		{
			int nPosH	= nMapH / 2;
			int nPosW	= nMapW / 2;
			while(true)
			{
				for(int i = nPosH - 1; i <= nPosH + 1; i++)
				{
					for(int j = nPosW - 1; j <= nPosW + 1; j++)
					{
						if(m_aeFixAttribute[i, j] != EFIX_PERIPHERY)
						{
							m_aeField[i, j]	= EFIELD_ATTRIBUTE_FLOOR;
						}
					}
				}
				if(nPosH != AreaCenterH(nArea))
				{
					nPosH	+= (nPosH < AreaCenterH(nArea)) ? 1 : -1;
				}
				else if(nPosW != AreaCenterW(nArea))
				{
					nPosW	+= (nPosW < AreaCenterW(nArea)) ? 1 : -1;
				}
				else
				{
					break;
				}
			}
		}

		// 見た目解析
		AnalyseMapPart();

		// エリア：AREA_DIVISION x AREA_DIVISION blocks; the centre one holds the stall, the others
		// the NPC houses, the monster nests and rubble, in AREA_ORDER.
		m_anAreaID			= new byte[nMapH, nMapW];
		for(int i = 0; i < nMapH; i++)
		{
			for(int j = 0; j < nMapW; j++)
			{
				m_anAreaID[i, j]	= (byte)(i * AREA_DIVISION / nMapH * AREA_DIVISION + j * AREA_DIVISION / nMapW);
			}
		}
		m_anAreaStrength	= new int[AREA_DIVISION * AREA_DIVISION];
		m_anAreaStrength[AREA_DIVISION * AREA_DIVISION / 2]	= EAREA_STRENGTH_STALL;
		for(int nCount = 0; nCount < AREA_ORDER.Length; nCount++)
		{
			m_anAreaStrength[AREA_ORDER[nCount]]	= (nCount < m_nHouseNum) ? EAREA_STRENGTH_NPC_HOUSE : (nCount < m_nHouseNum + m_nNestNum) ? EAREA_STRENGTH_ENEMY_NEST : EAREA_STRENGTH_RUBBLE;
		}
	}

	// エリア中心
	private int AreaCenterH(int nArea)
	{
		return ((nArea / AREA_DIVISION * 2 + 1) * m_nMapHeight / (AREA_DIVISION * 2));
	}

	private int AreaCenterW(int nArea)
	{
		return ((nArea % AREA_DIVISION * 2 + 1) * m_nMapWidth / (AREA_DIVISION * 2));
	}

	/// <summary>
	/// 特殊地形ポイント取得
	/// The floor nearest the centre of each area.
	/// </summary>
	override public Vector3[] GetStrongPosition()
	{
		if(m_avStrongPosition == null)
		{
			m_avStrongPosition	= new Vector3[m_anAreaStrength.Length];
			for(int nArea = 0; nArea < m_avStrongPosition.Length; nArea++)
			{
				m_avStrongPosition[nArea]	= MapManager.EasyPointToPosition(AreaCenterH(nArea), AreaCenterW(nArea));
				NearestFloor(ref m_avStrongPosition[nArea]);
			}
		}
		return (m_avStrongPosition);
	}

	/// <summary>
	/// マップミニマップ生成
	/// The map is drawn by the base; the places on it are set at once.
	/// </summary>
	public override bool CreateMiniMap(ref MiniMapParameter rcMiniMapParam)
	{
		bool bResult = base.CreateMiniMap(ref rcMiniMapParam);
		if(bResult)
		{
			UpdateMiniMap(ref rcMiniMapParam);
		}
		return (bResult);
	}

	/// <summary>
	/// マップミニマップ更新前処理
	/// The places of the player, the stall and the areas' NPC houses on the minimap.
	/// </summary>
	override public void UpdateMiniMap(ref MiniMapParameter rcMiniMapParam)
	{
		CharaPlayer cPlayer	= CharaManager.GetPlayerChara();
		if(cPlayer != null)
		{
			PointToMiniMapUV(rcMiniMapParam, MapManager.EasyPositionToPoint(cPlayer.m_vPos), ref rcMiniMapParam.m_vPlayerUV);
		}
		PointToMiniMapUV(rcMiniMapParam, MapManager.EasyPositionToPoint(GetStallPosition()), ref rcMiniMapParam.m_vStallUV);

		Vector3[] avPosition				= GetStrongPosition();
		rcMiniMapParam.m_abIsNPCHouse		= new bool[avPosition.Length];
		rcMiniMapParam.m_avNPCHouseUV		= new Vector2[avPosition.Length];
		for(int nArea = 0; nArea < avPosition.Length; nArea++)
		{
			rcMiniMapParam.m_abIsNPCHouse[nArea]	= (m_anAreaStrength[nArea] == EAREA_STRENGTH_NPC_HOUSE);
			PointToMiniMapUV(rcMiniMapParam, MapManager.EasyPositionToPoint(avPosition[nArea]), ref rcMiniMapParam.m_avNPCHouseUV[nArea]);
		}
	}

	/// <summary>
	/// エリア強度情報取得
	/// </summary>
	override public int[] GetAreaStrength()
	{
		return (m_anAreaStrength);
	}

	/// <summary>
	/// エリア強度情報設定
	/// </summary>
	override public void SetAreaStrength(int nAreaID, int nStrength)
	{
		m_anAreaStrength[nAreaID]	= nStrength;
	}

	/// <summary>
	/// 屋台ポイント取得
	/// The floor nearest the map's centre.
	/// </summary>
	override public Vector3 GetStallPosition()
	{
		Vector3 vPosition = GlobalParam.vZero;
		NearestFloor(ref vPosition);
		return (vPosition);
	}

	/// <summary>
	/// プレイヤーポイント
	/// The player starts at the stall.
	/// </summary>
	override public void PlacePlayer(ref Vector3 rvPosition)
	{
		rvPosition = GetStallPosition();
	}

	/// <summary>
	/// 敵配置
	/// Each enemy stands on the floor nearest a random inner cell.
	/// </summary>
	override public void PlaceEnemy(ref PlaceEnemyInfo[] acPlaceEnemyInfo)
	{
		foreach(PlaceEnemyInfo cInfo in acPlaceEnemyInfo)
		{
			if(cInfo != null)
			{
				cInfo.m_vPosition = MapManager.EasyPointToPosition(Random.Range(1, m_nMapHeight - 1), Random.Range(1, m_nMapWidth - 1));
				NearestFloor(ref cInfo.m_vPosition);
			}
		}
	}
}
