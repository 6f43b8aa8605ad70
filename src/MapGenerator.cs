/*
 * Holds a tile map as parallel byte grids indexed [height, width] (terrain, cliff, floor, wall,
 * edge, colour, piece type and facing, objects, fixed attributes, gimmicks, area IDs) and turns
 * them into scene pieces, a minimap texture and per-cell queries. SetMapSize, SetPartData and the
 * filled grids must be in place first. AnalyseMapPart then sorts each cell's 3x3 neighbourhood
 * into a piece type and facing, and CreateMap recomputes colours and spawns one prefab per cell
 * plus a one-cell sea ring around the map. CreateMiniMap paints the colour grid into a texture and
 * stores the scale and offsets that PointToMiniMapUV reads later, while the many empty virtual
 * members return neutral values.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Mapgeneratorクラス
/// </summary>
public class MapGenerator : MonoBehaviour
{
	/// <summary>
	/// Part-type values double as indexes into each outer array of prefab lists (acMapPart[type]),
	/// so a category array needs a group at every type that can reach it; CreateMapPart turns
	/// values at or above EMAP_PART_TYPE_MAX, or past the groups supplied, into CENTER.
	/// </summary>
	protected const byte EMAP_PART_TYPE_MIN = 0;						// 最少
	protected const byte EMAP_PART_TYPE_CENTER = 0;						// ピースタイプ：中
	protected const byte EMAP_PART_TYPE_SIDE = 1;						// ピースタイプ：側面
	protected const byte EMAP_PART_TYPE_DOUBLESIDE = 2;					// ピースタイプ：二側面
	protected const byte EMAP_PART_TYPE_CORNER = 3;						// ピースタイプ：角
	protected const byte EMAP_PART_TYPE_CURVE = 4;						// ピースタイプ：湾曲
	protected const byte EMAP_PART_TYPE_CONVEX = 5;						// ピースタイプ：凸
	protected const byte EMAP_PART_TYPE_DIS1CORNER = 6;					// ピースタイプ：角欠1つ
	protected const byte EMAP_PART_TYPE_DIS2CORNER = 7;					// ピースタイプ：角欠2つ
	protected const byte EMAP_PART_TYPE_DIS3CORNER = 8;					// ピースタイプ：角欠3つ
	protected const byte EMAP_PART_TYPE_DISALLCORNER = 9;				// ピースタイプ：全角欠
	protected const byte EMAP_PART_TYPE_DISOPPOSITE = 10;				// ピースタイプ：対角欠
	protected const byte EMAP_PART_TYPE_ALLEY = 11;						// ピースタイプ：路ダブル
	protected const byte EMAP_PART_TYPE_REVERSEALLEY = 12;				// ピースタイプ：逆路ダブル
	protected const byte EMAP_PART_TYPE_TJUNCTION = 13;					// ピースタイプ：T字路
	protected const byte EMAP_PART_TYPE_BLOCK = 14;						// ピースタイプ：囲まれ
	protected const byte EMAP_PART_TYPE_MAX = 15;						// 最大
	
	protected const byte EMAP_GEO_TYPE_MAX = 1;							// GEOタイプ最大
	
	/// <summary>
	/// Facings become a rotation about Y when a piece is spawned: north 0°, south 180°, east 90°,
	/// west -90°. EMAP_PART_DIR_MAX is the exclusive upper bound for the random facing given to
	/// centre pieces.
	/// </summary>
	protected const byte EMAP_PART_DIR_MIN = 0;							// ピース方向最小
	protected const byte EMAP_PART_DIR_NORTH = 0;						// ピース方向：北
	protected const byte EMAP_PART_DIR_SOUTH = 1;						// ピース方向：南
	protected const byte EMAP_PART_DIR_EAST = 2;						// ピース方向：東
	protected const byte EMAP_PART_DIR_WEST = 3;						// ピース方向：西
	protected const byte EMAP_PART_DIR_MAX = 4;							// ピース方向最大
	
	/// <summary>
	/// Colour values index m_acMiniMapColorTable and pick the prefab group in CreateMap, so
	/// EMAP_COLOR_MAX (6) must match the table length.
	/// </summary>
	protected const byte EMAP_COLOR_MIN = 0;							// 最少
	protected const byte EMAP_COLOR_WALL = 0;							// 色：壁
	protected const byte EMAP_COLOR_FLOOR = 1;							// 色：床
	protected const byte EMAP_COLOR_GRASS = 2;							// 色：草
	protected const byte EMAP_COLOR_SOIL = 3;							// 色：土
	protected const byte EMAP_COLOR_HILL = 4;							// 色：丘
	protected const byte EMAP_COLOR_SEA = 5;							// 色：海
	protected const byte EMAP_COLOR_MAX = 6;							// 最大
	
	protected const byte EFIELD_ATTRIBUTE_WALL = 0;						// フィールド属性：壁
	protected const byte EFIELD_ATTRIBUTE_FLOOR = 1;					// フィールド属性：床
	
	/// <summary>
	/// EWALL_ATTRIBUTE_HILL is 0, so any other wall value (sea or lake) is coloured as sea by
	/// SettingMapColor and analysed as sea by AnalyseMapPart.
	/// </summary>
	public const byte EWALL_ATTRIBUTE_HILL = 0;							// 壁属性：丘
	public const byte EWALL_ATTRIBUTE_SEA = 1;							// 壁属性：海
	public const byte EWALL_ATTRIBUTE_LAKE = 2;							// 壁属性：湖
	
	protected const byte EEDGE_ATTRIBUTE_NONE = 0;						// 端属性：なし
	protected const byte EEDGE_ATTRIBUTE_WALL = 1;						// 端属性：壁
	protected const byte EEDGE_ATTRIBUTE_COAST = 2;						// 端属性：海岸線
	protected const byte EEDGE_ATTRIBUTE_WALL_CENTER = 3;				// 端属性：壁中央
	protected const byte EEDGE_ATTRIBUTE_WALL_TOP = 4;					// 端属性：壁頂
	protected const byte EEDGE_ATTRIBUTE_COAST_WATER = 5;				// 端属性：海
	protected const byte EEDGE_ATTRIBUTE_ALONE = 6;						// 端属性：単独
	
	public const byte EFLOOR_ATTRIBUTE_GRASS = 0;						// 床属性：草
	public const byte EFLOOR_ATTRIBUTE_SOIL = 1;						// 床属性：土
	
	public const byte ECLIFF_ATTRIBUTE_NOCLIFF = 0;						// 崖属性：非崖
	public const byte ECLIFF_ATTRIBUTE_CLIFF = 1;						// 崖属性：崖
	
	public const byte ERIVER_ATTRIBUTE_NORIVER = 0;						// 川属性：没
	public const byte ERIVER_ATTRIBUTE_RIVER = 1;						// 川属性：川
	
	public const byte EGEO_ATTRIBUTE_NONE = 0;							// 造形物属性：なし
	public const byte EGEO_ATTRIBUTE_VALID = 1;							// 造形物属性：有効
	
	/// <summary>
	/// Only ECRACK_ATTRIBUTE_CRACK is tested here: a cracked cliff cell is walkable and not a fall,
	/// and any other crack value leaves the cliff a fall.
	/// </summary>
	public const byte ECRACK_ATTRIBUTE_UNDEFINE = 0;					// ひび属性：未定義
	public const byte ECRACK_ATTRIBUTE_NORMAL = 1;						// ひび属性：通常
	public const byte ECRACK_ATTRIBUTE_CRACK = 2;						// ひび属性：ひび
	
	
	public const int EAREA_STRENGTH_RANDOM = 0;							// エリア：ランダム
	public const int EAREA_STRENGTH_RUBBLE = 1;							// エリア：がれき
	public const int EAREA_STRENGTH_NPC_HOUSE = 2;						// エリア：NPC拠点
	public const int EAREA_STRENGTH_ENEMY_NEST = 3;						// エリア：敵の巣
	public const int EAREA_STRENGTH_VOID = 4;							// エリア：空白
	public const int EAREA_STRENGTH_STALL = 5;							// エリア：出店
	public const int EAREA_STRENGTH_ENEMY_HOUSE = 6;					// エリア：敵拠点
	public const int EAREA_STRENGTH_RARE_NEST = 7;						// エリア：レア敵の巣
	
	
	/// <summary>
	/// Fixed attributes are compared by order, not only by equality. CheckWalkAble blocks values
	/// from EFIX_NOT_WALK_ABLE (12) up, CheckFallGimmickPosition rejects values from
	/// EFIX_NOT_CHANGE_GEO (5) up, and NearestFloor accepts only values up to EFIX_NOT_OBJECT (7),
	/// so renumbering these changes all three rules.
	/// </summary>
	public const byte EFIX_ATTRIBUTE_FREE = 0;							// 固定属性：フリー
	public const byte EFIX_ATTRIBUTE_ROUTE = 1;							// 固定属性：ルート
	public const byte EFIX_CONSTRAINT_WAVE = 2;							// 固定属性：散り制約
	public const byte EFIX_NOT_ENEMY = 3;								// 固定属性：敵出禁止
	public const byte EFIX_SAFETY = 4;									// 固定属性：安全
	public const byte EFIX_NOT_CHANGE_GEO = 5;							// 固定属性：造形制限
	public const byte EFIX_PERIPHERY = 6;								// 固定属性：外周
	public const byte EFIX_NOT_OBJECT = 7;								// 固定属性：壊れる物体不可フラグ
	public const byte EFIX_SPECIAL_AREA = 8;							// 固定属性：スペシャルエリア（出店・家・巣）
	public const byte EFIX_STALL_POINT = 9;								// 固定属性：屋台ポイント
	public const byte EFIX_BASE_POINT = 10;								// 固定属性：拠点ポイント
	public const byte EFIX_BRIDGE = 11;									// 固定属性：橋
	public const byte EFIX_NOT_WALK_ABLE = 12;							// 固定属性：歩行不可
	public const byte EFIX_HOUSE_POINT = 13;							// 固定属性：家ポイント
	public const byte EFIX_LONELY_ISLAND = 14;							// 固定属性：孤立した島（巣を作らない）
	
	public const byte EOBJECT_NONE = 0;									// オブジェクト：なし
	public const byte EOBJECT_PLAYER = 1;								// オブジェクト：プレイヤー
	public const byte EOBJECT_ENEMY = 2;								// オブジェクト：敵
	public const byte EOBJECT_WAVE_GIMMICK = 3;							// オブジェクト：ウェーブギミック
	public const byte EOBJECT_GEO_GIMMICK = 4;							// オブジェクト：造形ギミック
	public const byte EOBJECT_MAP_GIMMICK = 5;							// オブジェクト：マップギミック
	public const byte EOBJECT_MAP_TRESURE = 6;							// オブジェクト：マップオブジェクト（玩具箱、繋ぎ連、電池山、その他ゴミ）
	public const byte EOBJECT_MAP_OBJECT = 7;							// オブジェクト：マップオブジェクト（玩具箱、繋ぎ連、電池山、その他ゴミ）
	public const byte EOBJECT_BARRICADE = 8;							// オブジェクト：バリケード
	
	
	public const byte ISLAND_ID_NONE = 255;								// 島ＩＤ：なし
	
	/// <summary>
	/// Margin of cells kept out of CheckFallGimmickPosition's search on every side; with 2 on a
	/// 20-row map, rows 2 to 17 stay searchable.
	/// </summary>
	public const int MAP_BAILEY_SIZE = 2;
	
	/// <summary>
	/// 255, the largest byte, marks a cell with no area in the byte ID grid; GetCrossAreaID skips
	/// neighbours holding it.
	/// </summary>
	public const byte AREA_ID_NONE = 255;								// エリアＩＤ：なし
	
	protected bool m_bMapGenerated;
	protected int m_nRandomSeed;
	
	protected int m_nMapHeight;
	protected int m_nMapHeightHalf;
	protected int m_nMapWidth;
	protected int m_nMapWidthHalf;
	
	/// <summary>
	/// Every grid is indexed [height, width] and sized m_nMapHeight by m_nMapWidth. Nothing in this
	/// class allocates them, so they must be assigned before any method that reads them.
	/// </summary>
	protected byte[,] m_anIslandID;
	protected byte[,] m_anAreaID;
	
	/// <summary>
	/// m_aeField says wall or floor, and m_aeCliff, m_aeFloor and m_aeWall refine it;
	/// SettingMapColor and AnalyseMapPart both check them in the order cliff, then wall or floor.
	/// </summary>
	protected byte[,] m_aeField;
	protected byte[,] m_aeCliff;
	protected byte[,] m_aeFloor;
	protected byte[,] m_aeWall;
	
	protected byte[,] m_aeEdge;
	/// <summary>
	/// m_aeColor is derived from the layers above by SettingMapColor; m_aePartType and
	/// m_aePartDirection are written by AnalyseMapPart and read by CreateMapPart.
	/// </summary>
	protected byte[,] m_aeColor;
	protected byte[,] m_aePartType;
	protected byte[,] m_aePartDirection;
	
	/// <summary>
	/// Placement and gimmick layers read by the Check methods: m_aeSlow, m_aeSlip and m_aeDamage
	/// hold EGEO_ATTRIBUTE values and m_aeCrack holds ECRACK_ATTRIBUTE values.
	/// </summary>
	protected byte[,] m_aeObject;
	protected byte[,] m_aeFixAttribute;
	protected byte[,] m_aeSlow;
	protected byte[,] m_aeSlip;
	protected byte[,] m_aeCrack;
	protected byte[,] m_aeDamage;
	
	protected byte[,] m_aeRiver;
	
	protected Point m_sPlayerPoint;

	/// <summary>
	/// Prefab groups per part type, taken by reference from the MapPartData passed to SetPartData.
	/// </summary>
	protected MapPartData m_cMapPartData;
	protected List<GameObject>[] m_acWallPart;
	protected List<GameObject>[] m_acSeaPart;
	protected List<GameObject>[] m_acFloorPart;
	protected List<GameObject>[] m_acGeoPart;
	protected GameObject m_cSeaPlane;
	
	/// <summary>
	/// Fully transparent black, used to clear the minimap texture so the margins around the centred
	/// map image stay see-through.
	/// </summary>
	protected static readonly Color MAPTEXTURE_BUFFER_COLOR = new Color(0.00f, 0.00f, 0.00f, 0.00f);
	/// <summary>
	/// One colour per EMAP_COLOR value, in the same order; CreateMiniMap uses the first (wall)
	/// entry for any colour value outside the table.
	/// </summary>
	protected Color[] m_acMiniMapColorTable = new Color[6]{
		new Color(0.00f, 0.00f, 0.00f, 1.00f),		// EMAP_COLOR_WALL
		new Color(1.00f, 1.00f, 1.00f, 1.00f),		// EMAP_COLOR_FLOOR
		new Color(0.52f, 0.76f, 1.00f, 1.00f),		// EMAP_COLOR_GRASS
		new Color(0.77f, 0.92f, 0.97f, 1.00f),		// EMAP_COLOR_SOIL
		new Color(0.00f, 0.21f, 0.39f, 1.00f),		// EMAP_COLOR_HILL
		new Color(0.21f, 0.51f, 0.76f, 1.00f),		// EMAP_COLOR_SEA
	};
	
	/// <summary>
	/// ランダムシード設定
	/// </summary>
	/// <param name="nSeed">ランダムシード</param>
	public void SetRandomSeed(int nSeed)
	{
		// Reseeding UnityEngine.Random makes later Random.Range draws repeat for the same seed,
		// including the random facings and variations picked in CreateMapPart and
		// CreateMapPartForAround, as long as the draws happen in the same order.
		m_nRandomSeed = nSeed;
		
		// シード指定用渡し
		Random.seed = nSeed;
	}

	/// <summary>
	/// マップのサイズを設定
	/// </summary>
	/// <param name="height">高さ</param>
	/// <param name="width">幅</param>
	public void SetMapSize(int nHeight, int nWidth)
	{
		m_nMapHeight		= nHeight;
		// Halving goes through float and truncates toward zero, so 15 gives 7 and 16 gives 8.
		m_nMapHeightHalf	= ((int)(((float)nHeight) / 2.00f));
		 
		m_nMapWidth			= nWidth;
		m_nMapWidthHalf		= ((int)(((float)nWidth) / 2.00f));
	}
	
	/// <summary>
	/// マップパーツデータ設定
	/// </summary>
	public void SetPartData(MapPartData cPartData)
	{
		// The four group arrays are shared by reference, so later changes to cPartData's lists
		// show up here too.
		m_cMapPartData			= cPartData;
		
		// パーツグループをコピー
		m_acWallPart			= cPartData.m_acWallPart;
		m_acSeaPart				= cPartData.m_acSeaPart;
		m_acFloorPart			= cPartData.m_acFloorPart;
		m_acGeoPart				= cPartData.m_acGeoPart;
		
		// 海偽装板コピー
		m_cSeaPlane				= cPartData.m_cSeaPlane;
	}
	
	/// <summary>
	/// 海偽装板作成
	/// </summary>
	public GameObject CreateSeaPlane()
	{
		// Clones the template given by SetPartData and gives it the same map rotation CreateMap
		// applies, so it lines up with the built map; with no template it returns null.
		GameObject cSeaPlane;
		
		// 海偽装板あったら
		if(m_cSeaPlane != null)
		{
			// 生成
			cSeaPlane = Instantiate(m_cSeaPlane) as GameObject;
			
			// 回転設定
			cSeaPlane.transform.rotation = MapManager.EasyGetMapRotate();
			
			// 作成された海偽装板を返す
			return (cSeaPlane);
		}

		return (null);
	}
	
	/// <summary>
	/// 現マップ情報とマップ生成情報を用意（フルパラメータ生成用）
	/// </summary>
	virtual public void SetPlanetData(ref PlanetData cPlanet)
	{
	}

	/// <summary>
	/// パラメータからマップ生成（フルパラメータ生成用）
	/// </summary>
	virtual public void StartFullGenerate()
	{
	}
	
	
	/// <summary>
	/// マップデータを元にマップ構築
	/// </summary>
	virtual public void CreateMap(GameObject cMapSet)
	{
		// A null parent builds nothing.
		if(cMapSet == null)
		{
			return;
		}
		
		
		int i			= 0;
		int j			= 0;
		int nMapH		= m_nMapHeight;
		int nMapW		= m_nMapWidth;
		GameObject cNewPiece;
		
		
		// 色設定
		SettingMapColor();
		// SettingMapColor runs first so colours match the current terrain layers. The part type
		// and facing grids are not refreshed here, so AnalyseMapPart must already have run.
		byte[,] aeColor	= m_aeColor;
		
		
		cNewPiece		= null;
		// Looping from -1 to the size inclusive adds a one-cell ring around the map: a 10 by 10
		// map builds 12 by 12 = 144 pieces, 44 of them ring pieces taken from the sea group.
		for(i = -1; i <= nMapH; i++)
		{
			for(j = -1; j <= nMapW; j++)
			{
				cNewPiece	= null;
				
				// 端
				if(i < 0 || j < 0 || i >= nMapH || j >= nMapW)
				{
					cNewPiece	= CreateMapPartForAround(m_acSeaPart, i, j);
				}
				// 中
				else
				{
					// Wall and hill use wall prefabs, floor and grass use floor prefabs, soil uses
					// the geo group and sea the sea group. The base SettingMapColor writes only
					// sea, hill, grass and soil, and any other value spawns nothing.
					switch(aeColor[i, j])
					{
						// 壁
						case EMAP_COLOR_WALL:
							cNewPiece	= CreateMapPart(m_acWallPart, i, j);
							break;

						// 床
						case EMAP_COLOR_FLOOR:
							cNewPiece	= CreateMapPart(m_acFloorPart, i, j);
							break;

						// 床：芝
						case EMAP_COLOR_GRASS:
							cNewPiece	= CreateMapPart(m_acFloorPart, i, j);
							break;

						// 床：土
						case EMAP_COLOR_SOIL:
							cNewPiece	= CreateMapPart(m_acGeoPart, i, j);
							break;

						// 壁：丘
						case EMAP_COLOR_HILL:
							cNewPiece	= CreateMapPart(m_acWallPart, i, j);
							break;

						// 壁：海
						case EMAP_COLOR_SEA:
							cNewPiece	= CreateMapPart(m_acSeaPart, i, j);
							break;

						default:
							break;
					}
				}

				// 設置
				if(cNewPiece != null)
				{
					// Setting the parent keeps each piece's world placement, so the single
					// rotation below, applied after every piece is attached, turns the whole map
					// about the set's pivot; rotating the set first would leave later children
					// unrotated.
					cNewPiece.transform.parent	= cMapSet.transform;
				}
			}
		}
		
		// 回転設定
		cMapSet.transform.rotation	= MapManager.EasyGetMapRotate();
	}

	/// <summary>
	/// マップミニマップ生成
	/// </summary>
	public virtual bool CreateMiniMap(ref MiniMapParameter rcMiniMapParam)
	{
		// Returns false, leaving the texture untouched, when the parameter or its texture is
		// missing.
		if(rcMiniMapParam == null)
		{
			return (false);
		}
		
		// ミニマップ用テクスチャを取得
		Texture2D cMiniMapTexture		= rcMiniMapParam.m_cMiniMapTexture;
		if(cMiniMapTexture == null)
		{
			return (false);
		}

		int nPixRate					= rcMiniMapParam.m_nPixcelRate;
		// 0を指定してたら倍率最適化
		if(nPixRate <= 0)
		{
			// A rate of zero or less asks for the largest whole scale that fits. A 256 by 256
			// texture and a 60 by 40 map give min(256/60, 256/40) = min(4, 6) = 4 pixels per cell,
			// and the result is written back for PointToMiniMapUV.
			nPixRate					= Mathf.Min(cMiniMapTexture.height / m_nMapHeight, cMiniMapTexture.width / m_nMapWidth);
			
			rcMiniMapParam.m_nPixcelRate	= nPixRate;
		}

		// テクスチャを取得
		int nTextureH					= cMiniMapTexture.height;
		int nTextureW					= cMiniMapTexture.width;
		
		// The whole texture is cleared to the transparent buffer colour first, so any margin left
		// around the centred image stays see-through.
		Color cBufferColor				= MAPTEXTURE_BUFFER_COLOR;
		
		// 余白を設定
		for(int i = 0; i < nTextureH; i++)
		{
			for(int j = 0; j < nTextureW; j++)
			{
				cMiniMapTexture.SetPixel(i, j, cBufferColor);
			}
		}
		
		
		// テクスチャから生成するマップの大きさを計算
		int nNewMapH					= nTextureH / nPixRate;
		// Cells that fit are the texture size over the rate, capped at the map size: 256/4 = 64
		// rows is capped to 60 in the example. When the map needs more room than fits, only cells
		// from the top-left corner are drawn.
		if(nNewMapH >= m_nMapHeight)
		{
			nNewMapH					= m_nMapHeight;
		}
		int nNewMapW					= nTextureW / nPixRate;
		if(nNewMapW >= m_nMapWidth)
		{
			nNewMapW					= m_nMapWidth;
		}
		
		// 配置データは都合上０からしか処理しない
		int nPutMapTop					= 0;
		int nPutMapLeft					= 0;
		
		int nMiniNewMapH				= nNewMapH * nPixRate;
		int nMiniNewMapW				= nNewMapW * nPixRate;
		// Pixel buffer for the block SetPixels writes, nMiniNewMapH by nMiniNewMapW: 240 by 160 in
		// the example.
		Color[] aNewColors				= new Color[nMiniNewMapH * nMiniNewMapW];
		
		int nTranscribeCenterH			= 0;
		int nTranscribeCenterW			= 0;
		int nTranscribeStackPos			= 0;
		
		int i_fix_pnx					= 0;
		int j_fix_pnx					= 0;
		
		// マップ色情報
		byte ePartColor					= 0;
		byte[,] aeColor					= m_aeColor;
		
		
		// テクスチャへ色を書き込む用意
		for(int i = 0; i < nNewMapH; i++)
		{
			for(int j = 0; j < nNewMapW; j++)
			{
				ePartColor				= aeColor[i + nPutMapTop, j + nPutMapLeft];
				// Colour values outside the table take the wall colour rather than indexing past
				// it.
				if(ePartColor < 0 || ePartColor >= EMAP_COLOR_MAX)
				{
					cBufferColor		= m_acMiniMapColorTable[EMAP_COLOR_WALL];
				}
				else
				{
					cBufferColor		= m_acMiniMapColorTable[ePartColor];
				}
				
				for(i_fix_pnx = 0; i_fix_pnx < nPixRate; i_fix_pnx++)
				{
					for(j_fix_pnx = 0; j_fix_pnx < nPixRate; j_fix_pnx++)
					{
						nTranscribeCenterW	= j * nPixRate + j_fix_pnx;
						nTranscribeCenterH	= i * nPixRate + i_fix_pnx;
						
						// Each cell fills a rate by rate block. The map's height index runs along
						// the texture's x axis and its width along y, and SetPixels reads the
						// buffer with x varying fastest, hence w * nMiniNewMapH + h. With rate 4,
						// cell (2, 3) covers h pixels 8-11 and w pixels 12-15, and its first pixel
						// lands at 12*240 + 8 = 2888.
						nTranscribeStackPos	= nTranscribeCenterW * nMiniNewMapH + nTranscribeCenterH;
						
						aNewColors[nTranscribeStackPos]	= cBufferColor;
					}
				}
			}
		}

		// テクスチャ新規情報作成と移管
		int nYohakuH					= nTextureH - nMiniNewMapH;
		// Half the leftover pixels on each axis centre the image: (256 - 240) / 2 = 8 along height
		// and (256 - 160) / 2 = 48 along width.
		nYohakuH						= nYohakuH / 2;
		int nYohakuW					= nTextureW - nMiniNewMapW;
		nYohakuW						= nYohakuW / 2;
		
		// SetPixels takes x, y, block width and block height, so height goes to x here, matching
		// the buffer layout above.
		cMiniMapTexture.SetPixels(nYohakuH, nYohakuW, nMiniNewMapH, nMiniNewMapW, aNewColors);
		// The pixel edits reach the rendered texture only after Apply.
		cMiniMapTexture.Apply();

		// 補正用ベース位置算出
		float fOffsetH					= (float)(nYohakuH) + ((float)nPixRate / 2.00f);
		// The offsets point at the centre of cell 0's block, 8 + 4/2 = 10 along height in the
		// example; PointToMiniMapUV adds them to the scaled map coordinates.
		float fOffsetW					= (float)(nYohakuW) + ((float)nPixRate / 2.00f);
		
		// 新規マップひな形
		rcMiniMapParam.m_nScopeHMin		= nPutMapTop;
		// The scope minimum is the map cell drawn at the block origin, 0 here, and
		// PointToMiniMapUV subtracts it again.
		rcMiniMapParam.m_nScopeWMin		= nPutMapLeft;
		
		rcMiniMapParam.m_fRevisionH		= fOffsetH;
		rcMiniMapParam.m_fRevisionW		= fOffsetW;
		
		return (true);
	}

	/// <summary>
	/// マップミニマップ更新前処理
	/// </summary>
	public virtual void UpdateMiniMap(ref MiniMapParameter rcMiniMapParam)
	{
	}

	/// <summary>
	/// マップ色情報を設定
	/// </summary>
	virtual public void SettingMapColor()
	{
		int i								= 0;
		int j								= 0;
		int nMapH							= m_nMapHeight;
		int nMapW							= m_nMapWidth;
		byte[,] aeColor						= m_aeColor;
		byte[,] aeField						= m_aeField;
		byte[,] aeFloor						= m_aeFloor;
		byte[,] aeWall						= m_aeWall;
		byte[,] aeCliff						= m_aeCliff;
		
		// 色情報設定
		for(i = 0; i < nMapH; i++)
		{
			// Priority is cliff, then wall, then floor: a cliff cell is sea-coloured whatever its
			// field value, a non-hill wall (sea or lake) is sea-coloured too, and a floor is grass
			// or, for any other floor value, soil.
			for(j = 0; j < nMapW; j++)
			{
				// 崖
				if(aeCliff[i, j] == ECLIFF_ATTRIBUTE_CLIFF)
				{
					aeColor[i, j]					= EMAP_COLOR_SEA;
				}
				// 壁
				else if(aeField[i, j] == EFIELD_ATTRIBUTE_WALL)
				{
					// 丘
					if(aeWall[i, j] == EWALL_ATTRIBUTE_HILL)
					{
						aeColor[i, j]				= EMAP_COLOR_HILL;
					}
					// 海・湖
					else
					{
						aeColor[i, j]				= EMAP_COLOR_SEA;
					}
				}
				// 床
				else
				{
					// 植物？
					if(aeFloor[i, j] == EFLOOR_ATTRIBUTE_GRASS)
					{
						aeColor[i, j]				= EMAP_COLOR_GRASS;
					}
					// 土か鉱石などのオブジェ
					else
					{
						aeColor[i, j]				= EMAP_COLOR_SOIL;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// マップ座標をマップミニマップ座標へ割合変位
	/// 
	/// オブジェクト型のUV値
	/// </summary>
	/// <param name="cMiniMapParam">ミニマップ情報</param>
	/// <param name="vPoint">割合変位させる座標</param>
	/// <param name="rvUVPos">割合変位した座標</param>
	public void PointToMiniMapUV(MiniMapParameter cMiniMapParam, Point vPoint, ref Vector2 rvUVPos)
	{
		// ミニマップ用テクスチャを取得
		Texture2D cMiniMapTexture		= cMiniMapParam.m_cMiniMapTexture;
		int nPixRate					= cMiniMapParam.m_nPixcelRate;
		// Returns without touching rvUVPos when the texture is missing or the rate is zero, so it
		// must run after CreateMiniMap has stored the rate and offsets.
		if(cMiniMapTexture == null || nPixRate == 0)
		{
			return;
		}

		// テクスチャを取得
		int nTextureH					= cMiniMapTexture.height;
		int nTextureW					= cMiniMapTexture.width;
		
		// u comes from the height coordinate and v from the width, matching the axes CreateMiniMap
		// painted. With rate 4, scope 0, offset 10 and a 256-pixel texture, height 5 gives (5*4 +
		// 10) / 256 ≈ 0.117.
		float fPutPointH				= (float)((vPoint.height - cMiniMapParam.m_nScopeHMin) * nPixRate) + cMiniMapParam.m_fRevisionH;
		rvUVPos.x						= fPutPointH / (float)(nTextureH);
		
		fPutPointH						= (float)((vPoint.width - cMiniMapParam.m_nScopeWMin) * nPixRate) + cMiniMapParam.m_fRevisionW;
		rvUVPos.y						= fPutPointH / (float)(nTextureW);
	}
	

	//
	// Public
	//

	/// <summary>
	/// 指定マスの通路判定
	/// </summary>
	/// <param name="nPosH">マス指定用Ｈ（負値もしくはマップサイズ以上の指定で壁になる）</param>
	/// <param name="nPosW">マス指定用Ｗ（負値もしくはマップサイズ以上の指定で壁になる）</param>
	virtual public bool CheckWalkAble(int nPosH, int nPosW)
	{
		// The tests run in this order so that blocking marks win over terrain. Off-grid cells,
		// fixed attributes from EFIX_NOT_WALK_ABLE up (12, 13, 14) and barricades all block, even
		// on floor; after that plain floor passes, and a non-floor cliff cell passes only once
		// cracked.
		if(nPosH < 0 || nPosH >= m_nMapHeight || nPosW < 0 || nPosW >= m_nMapWidth)
		{
			return (false);
		}

		// 歩行不可
		if(m_aeFixAttribute[nPosH, nPosW] >= EFIX_NOT_WALK_ABLE)
		{
			return (false);
		}
		
		// バリケード
		if(m_aeObject[nPosH, nPosW] == EOBJECT_BARRICADE)
		{
			return (false);
		}
		
		// 通常床
		if(m_aeField[nPosH, nPosW] == EFIELD_ATTRIBUTE_FLOOR)
		{
			return (true);
		}
		
		// ヒビ先
		if(m_aeCliff[nPosH, nPosW] == ECLIFF_ATTRIBUTE_CLIFF && m_aeCrack[nPosH, nPosW] == ECRACK_ATTRIBUTE_CRACK)
		{
			return (true);
		}
		
		return (false);
	}
	
	/// <summary>
	/// 指定マスの崖判定
	/// </summary>
	/// <param name="nPosH">マス指定用Ｈ（負値もしくはマップサイズ以上の指定で壁になる）</param>
	/// <param name="nPosW">マス指定用Ｗ（負値もしくはマップサイズ以上の指定で壁になる）</param>
	virtual public bool CheckFall(int nPosH, int nPosW)
	{
		// A cliff is a fall only while uncracked, the exact opposite of the cracked-cliff case
		// CheckWalkAble lets through; off-grid cells never count as falls.
		if(nPosH < 0 || nPosH >= m_nMapHeight || nPosW < 0 || nPosW >= m_nMapWidth)
		{
			return (false);
		}
		
		// 範囲内
		return (m_aeCliff[nPosH, nPosW] == ECLIFF_ATTRIBUTE_CLIFF && m_aeCrack[nPosH, nPosW] != ECRACK_ATTRIBUTE_CRACK);
	}
	
	/// <summary>
	/// 指定マスの造形物判定
	/// </summary>
	/// <param name="nPosH">マス指定用Ｈ（負値もしくはマップサイズ以上の指定で壁になる）</param>
	/// <param name="nPosW">マス指定用Ｗ（負値もしくはマップサイズ以上の指定で壁になる）</param>
	virtual public bool CheckGeology(int nPosH, int nPosW)
	{
		if(nPosH < 0 || nPosH >= m_nMapHeight || nPosW < 0 || nPosW >= m_nMapWidth)
		{
			return (false);
		}

		// Only the floor layer is read, so any cell whose floor value is grass answers true
		// whatever its field value.
		return (m_aeFloor[nPosH, nPosW] == EFLOOR_ATTRIBUTE_GRASS);
	}
	
	/// <summary>
	/// 指定マスのスローギミック判定
	/// </summary>
	/// <param name="nPosH">マス指定用Ｈ（負値もしくはマップサイズ以上の指定で壁になる）</param>
	/// <param name="nPosW">マス指定用Ｗ（負値もしくはマップサイズ以上の指定で壁になる）</param>
	virtual public bool CheckSlowGimmick(int nPosH, int nPosW)
	{
		if(nPosH < 0 || nPosH >= m_nMapHeight || nPosW < 0 || nPosW >= m_nMapWidth)
		{
			return (false);
		}
		
		// Slow, slip and damage each compare one layer with EGEO_ATTRIBUTE_VALID; off-grid cells
		// answer false.
		return (m_aeSlow[nPosH, nPosW] == EGEO_ATTRIBUTE_VALID);
	}
	
	/// <summary>
	/// 指定マスのスリップギミック判定
	/// </summary>
	/// <param name="nPosH">マス指定用Ｈ（負値もしくはマップサイズ以上の指定で壁になる）</param>
	/// <param name="nPosW">マス指定用Ｗ（負値もしくはマップサイズ以上の指定で壁になる）</param>
	virtual public bool CheckSlipGimmick(int nPosH, int nPosW)
	{
		if(nPosH < 0 || nPosH >= m_nMapHeight || nPosW < 0 || nPosW >= m_nMapWidth)
		{
			return (false);
		}
		
		return (m_aeSlip[nPosH, nPosW] == EGEO_ATTRIBUTE_VALID);
	}
	
	/// <summary>
	/// 指定マスの湿地ギミック判定
	/// </summary>
	/// <param name="nPosH">マス指定用Ｈ（負値もしくはマップサイズ以上の指定で壁になる）</param>
	/// <param name="nPosW">マス指定用Ｗ（負値もしくはマップサイズ以上の指定で壁になる）</param>
	virtual public bool CheckDamageGimmick(int nPosH, int nPosW)
	{
		if(nPosH < 0 || nPosH >= m_nMapHeight || nPosW < 0 || nPosW >= m_nMapWidth)
		{
			return (false);
		}
		
		return (m_aeDamage[nPosH, nPosW] == EGEO_ATTRIBUTE_VALID);
	}
	
	/// <summary>
	/// 指定マスのひび割れ判定
	/// </summary>
	/// <param name="nPosH">マス指定用Ｈ（負値もしくはマップサイズ以上の指定で壁になる）</param>
	/// <param name="nPosW">マス指定用Ｗ（負値もしくはマップサイズ以上の指定で壁になる）</param>
	virtual public bool CheckCrackGimmick(int nPosH, int nPosW)
	{
		if(nPosH < 0 || nPosH >= m_nMapHeight || nPosW < 0 || nPosW >= m_nMapWidth)
		{
			return (false);
		}

		return (m_aeCrack[nPosH, nPosW] == ECRACK_ATTRIBUTE_CRACK);
	}
	
	/// <summary>
	/// 指定マスの周囲壁判定
	/// </summary>
	/// <param name="nPosH">マス指定用Ｈ（負値もしくはマップサイズ以上の指定で壁になる）</param>
	/// <param name="nPosW">マス指定用Ｗ（負値もしくはマップサイズ以上の指定で壁になる）</param>
	virtual public bool CheckAroundWall(int nPosH, int nPosW)
	{
		// Off-grid cells answer false. Inside the grid, every edge value except NONE and COAST
		// (wall, wall centre, wall top, coast water, alone) counts as a surrounding wall.
		if(nPosH < 0 || nPosH >= m_nMapHeight || nPosW < 0 || nPosW >= m_nMapWidth)
		{
			return (false);
		}

		// 端なしか海岸なら
		if(m_aeEdge[nPosH, nPosW] == EEDGE_ATTRIBUTE_NONE || m_aeEdge[nPosH, nPosW] == EEDGE_ATTRIBUTE_COAST)
		{
			return (false);
		}
		
		return (true);
	}
	
	/// <summary>
	/// バリケード壊す
	/// </summary>
	/// <param name="nPosH">破壊するマスの縦</param>
	/// <param name="nPosW">破壊するマスの横</param>
	virtual public void BreakBarricade(int nPosH, int nPosW)
	{
		// The coordinates must be inside the grid, as this method has no range test. Only a
		// barricade is cleared and other objects stay, after which the cell passes CheckWalkAble's
		// barricade test.
		if(m_aeObject[nPosH, nPosW] == EOBJECT_BARRICADE)
		{
			m_aeObject[nPosH, nPosW] = EOBJECT_NONE;
		}
	}

	/// <summary>
	/// 指定位置から指定ギミックが発動可能な位置を決定する
	/// </summary>
	/// <param name="nPosH">マス中心用Ｈ</param>
	/// <param name="nPosW">マス中心用Ｗ</param>
	/// <param name="nRange">検索範囲（奇数指定）</param>
	/// <param name="avFallPos">決定位置</param>
	virtual public void CheckFallGimmickPosition(int nPosH, int nPosW, int nRange, out Vector3[] avFallPos)
	{
		// 実稼働値ストック用
		List<Vector3> avPosFix		= new List<Vector3>(nRange * nRange);

		// nRange is meant to be odd and is halved to a radius, so 5 gives 2 and a 5 by 5 window.
		// The list capacity above uses the full width from before the halving.
		nRange						= nRange / 2;
		int nMinH					= nPosH - nRange;
		int nMaxH					= nPosH + nRange;
		
		int nMinW					= nPosW - nRange;
		int nMaxW					= nPosW + nRange;
		
		// マップ外部補正
		nMinH						= Mathf.Max(MAP_BAILEY_SIZE, nMinH);
		// The window is clamped to keep MAP_BAILEY_SIZE cells clear on every side: centre (1, 1)
		// with range 5 on a 20 by 20 map scans only rows and columns 2 to 3. If the clamped
		// minimum passes the maximum, nothing is scanned.
		nMaxH						= Mathf.Min((m_nMapHeight - MAP_BAILEY_SIZE - 1), nMaxH);
		
		nMinW						= Mathf.Max(MAP_BAILEY_SIZE, nMinW);
		nMaxW						= Mathf.Min((m_nMapWidth - MAP_BAILEY_SIZE - 1), nMaxW);
		
		// 初期化
		Vector3 vPosBuf				= GlobalParam.vZero;
		
		// マップデータ取得
		byte[,] aeField				= m_aeField;
		byte[,] aeFixAttribute		= m_aeFixAttribute;
		byte[,] aeSlow				= m_aeSlow;
		byte[,] aeSlip				= m_aeSlip;
		byte[,] aeDamage			= m_aeDamage;
		
		// 設置条件確認
		for(nPosH = nMinH; nPosH <= nMaxH; nPosH++)
		{
			// A cell qualifies only when it is floor, has a fixed attribute below
			// EFIX_NOT_CHANGE_GEO and carries no slow, slip or damage gimmick; each qualifying
			// cell is stored as a world position.
			for(nPosW = nMinW; nPosW <= nMaxW; nPosW++)
			{
				// 床以外
				if(aeField[nPosH, nPosW] != EFIELD_ATTRIBUTE_FLOOR)
				{
					continue;
				}

				// 制約
				if(aeFixAttribute[nPosH, nPosW] >= EFIX_NOT_CHANGE_GEO)
				{
					continue;
				}
				
				// ギミック
				if(aeSlow[nPosH, nPosW] == EGEO_ATTRIBUTE_VALID)
				{
					continue;
				}				
				
				if(aeSlip[nPosH, nPosW] == EGEO_ATTRIBUTE_VALID)
				{
					continue;
				}
				
				if(aeDamage[nPosH, nPosW] == EGEO_ATTRIBUTE_VALID)
				{
					continue;
				}
				
				// 位置抽出
				vPosBuf	= MapManager.EasyPointToPosition(nPosH, nPosW, true);
				
				// リストに追加
				avPosFix.Add(vPosBuf);
			}
		}

		// 出現可能な値がない場合は通す
		if(avPosFix.Count == 0)
		{
			// An empty result comes back as null, not an empty array, so callers must test for
			// null.
			avFallPos		= null;
		}
		// 値がある
		else
		{
			avFallPos		= avPosFix.ToArray();
		}
	}
	
	/// <summary>
	/// 最寄りの足場を探す
	/// </summary>
	/// <param name="rvPosition">探す起点位置</param>
	public virtual void NearestFloor(ref Vector3 rvPosition)
	{
		// 起算点
		Point sCalcCenter				= MapManager.EasyPositionToPoint(rvPosition);
		
		// マップサイズ
		int nMapH						= m_nMapHeight;
		int nMapW						= m_nMapWidth;
		
		// マップ貯蔵機構
		int nPosH						= 0;
		int nPosW						= 0;
		int nStackCount					= nMapH * nMapW;
		
		List<Point> asStackPoint		= new List<Point>(nStackCount);
		asStackPoint.Add(sCalcCenter);
		
		Point sStackPoint				= sCalcCenter;
		
		// マップ参照
		byte[,] aeField					= m_aeField;
		byte[,] aeFixAttribute			= m_aeFixAttribute;
		
		// 調査済書き込み用
		byte[,] aeCheckCount			= new byte[nMapH, nMapW];
		
		
		// Breadth-first search from the start cell. The front of the list is taken and accepted if
		// it is floor with a fixed attribute up to EFIX_NOT_OBJECT; otherwise its unchecked
		// neighbours are queued in the order w-1, h-1, h+1, w+1, and it is marked checked. Cells
		// are reached in rings of growing four-way step distance, so the first match is among the
		// nearest, with ties broken by queue order.
		while(asStackPoint.Count > 0)
		{
			// スタックから取得
			sStackPoint	= asStackPoint[0];
			
			// スタックの中で最初の座標を取得
			nPosH		= sStackPoint.height;
			// The start cell is indexed directly, so the position must map to a cell inside the
			// grid.
			nPosW		= sStackPoint.width;
			
			// 床のみ抽出
			if(aeField[nPosH, nPosW] == EFIELD_ATTRIBUTE_FLOOR && aeFixAttribute[nPosH, nPosW] <= EFIX_NOT_OBJECT)
			{
				// After the break sStackPoint holds the accepted cell; if the queue runs dry with
				// no match, it holds the last cell examined, and the position is snapped to that.
				break;
			}
			
			// 最初の地点から周囲へ展開（左調査）
			if(nPosW > 0 && aeCheckCount[nPosH, nPosW - 1] == 0)
			{
				asStackPoint.Add(new Point(nPosH, nPosW - 1));
			}
			
			// 最初の地点から周囲へ展開（上調査）
			if(nPosH > 0 && aeCheckCount[nPosH - 1, nPosW] == 0)
			{
				asStackPoint.Add(new Point(nPosH - 1, nPosW));
			}
			
			// 最初の地点から周囲へ展開（下調査）
			if(nPosH < (nMapH - 1) && aeCheckCount[nPosH + 1, nPosW] == 0)
			{
				asStackPoint.Add(new Point(nPosH + 1, nPosW));
			}

			// 最初の地点から周囲へ展開（右調査）
			if(nPosW < (nMapW - 1) && aeCheckCount[nPosH, nPosW + 1] == 0)
			{
				asStackPoint.Add(new Point(nPosH, nPosW + 1));
			}
			
			// 調査済み
			aeCheckCount[nPosH, nPosW]	= 1;

			// スタック削除
			asStackPoint.RemoveAt(0);
		}
		
		// 処理終了、もっとも近い床に補正
		rvPosition						= MapManager.EasyPointToPosition(sStackPoint, true);
	}
	
	/// <summary>
	/// 指定範囲の座標を取得
	/// </summary>
	/// <param name="nBaseH">起点Ｈ座標</param>
	/// <param name="nBaseW">起点Ｗ座標</param>
	/// <param name="nRangeH">Ｈ方向上下判定範囲</param>
	/// <param name="nRangeW">Ｗ方向上下判定範囲</param>
	/// <param name="nMinH">出力処理Ｈ最小位置</param>
	/// <param name="nMaxH">出力処理Ｈ最大位置</param>
	/// <param name="nMinW">出力処理Ｗ最小位置</param>
	/// <param name="nMaxW">出力処理Ｗ最大位置</param>
	public virtual void CreateMapScope(int nBaseH, int nBaseW, int nRangeH, int nRangeW, int nBailey, ref int nMinH, ref int nMaxH, ref int nMinW, ref int nMaxW)
	{
		// 調査範囲
		nMinH							= Mathf.Max(nBailey,				(nBaseH - nRangeH));
		// Minimums are inclusive and maximums exclusive, both kept nBailey cells inside the map,
		// and the incoming ref values are overwritten. With base 3, range 2 and bailey 2 on a
		// 20-row map: min = max(2, 1) = 2 and max = min(18, 6) = 6, so rows 2 to 5.
		nMaxH							= Mathf.Min((m_nMapHeight - nBailey),	(nBaseH + nRangeH + 1));
		
		nMinW							= Mathf.Max(nBailey,				(nBaseW - nRangeW));
		nMaxW							= Mathf.Min((m_nMapWidth - nBailey),	(nBaseW + nRangeW + 1));
	}

	/// <param name="nPosH">マス指定用Ｈ（負値もしくはマップサイズ以上の指定で壁になる）</param>
	/// <param name="nPosW">マス指定用Ｗ（負値もしくはマップサイズ以上の指定で壁になる）</param>
	virtual public int GetAreaID(int nPosH, int nPosW)
	{
		if(nPosH < 0 || nPosH >= m_nMapHeight || nPosW < 0 || nPosW >= m_nMapWidth)
		{
			// Off-grid cells and a missing area grid both give 0, the same value as a cell of area
			// 0. Cells inside return the stored byte as is, so an unassigned cell comes back as
			// 255.
			return (0);
		}
		
		if(m_anAreaID != null)
		{
			return ((int)(m_anAreaID[nPosH, nPosW]));
		}
		
		return (0);
	}
	


	/// <summary>
	/// 屋台ポイント取得
	/// </summary>
	virtual public Vector3 GetStallPosition()
	{
		// The base class has no special areas: the position getters return the zero vector or null
		// and the flags are false, so callers of the base must handle null lists.
		return (GlobalParam.vZero);
	}


	/// <summary>
	/// 敵拠点か判別
	/// </summary>
	virtual public bool IsEnemyHouse()
	{
		return (false);
	}
	
	/// <summary>
	/// 敵拠点ポイント取得
	/// </summary>
	virtual public Vector3 GetEnemyHousePosition()
	{
		return (GlobalParam.vZero);
	}
	
	/// <summary>
	/// 家ポイント取得
	/// </summary>
	virtual public List<Vector3> GetHousePosition()
	{
		return (null);
	}
	
	/// <summary>
	/// 巣ポイント取得
	/// </summary>
	virtual public List<Vector3> GetNestPosition()
	{
		return (null);
	}
	
	
	/// <summary>
	/// 特殊地形ポイント取得
	/// </summary>
	virtual public Vector3[] GetStrongPosition()
	{
		return (null);
	}

	/// <summary>
	/// エリア強度情報取得
	/// </summary>
	virtual public int[] GetAreaStrength()
	{
		return (null);
	}

	/// <summary>
	/// エリア強度情報設定
	/// </summary>
	virtual public void SetAreaStrength(int nAreaID, int nStrength)
	{
	}


	/// <summary>
	/// 屋台設置
	/// </summary>
	virtual public void PlaceSushiStall()
	{
	}

	/// <summary>
	/// 敵拠点設置
	/// </summary>
	virtual public void PlaceEnemyHouse()
	{
	}

	/// <summary>
	/// 拠点設置
	/// </summary>
	virtual public void PlaceVillage()
	{
	}

	/// <summary>
	/// 安全地帯設置
	/// </summary>
	virtual public void PlaceSafetyHouse()
	{
	}

	/// <summary>
	/// ルートポイント
	/// </summary>
	virtual public void PlaceRoutePoint()
	{
	}
	
	/// <summary>
	/// プレイヤーポイント
	/// </summary>
	virtual public void PlacePlayer(ref Vector3 rvPosition)
	{
	}
	
	/// <summary>
	/// 敵配置
	/// </summary>
	virtual public void PlaceEnemy(ref PlaceEnemyInfo[] acPlaceEnemyInfo)
	{
	}
	
	/// <summary>
	/// 造形ギミック配置
	/// </summary>
	virtual public void PlaceGeoGimmick(ref PlaceGeoGimmickInfo[] racPlaceGimmickInfo)
	{
	}
	
	/// <summary>
	/// 財宝箱配置
	/// </summary>
	virtual public void PlaceTreasure(ref PlaceGimmickInfo[] racPlaceTreasureInfo)
	{
	}
	
	/// <summary>
	/// バリケード配置
	/// </summary>
	virtual public void PlaceBarricade(ref PlaceGimmickInfo[] racPlaceTreasureInfo)
	{
	}
	
	/// <summary>
	/// 強化地形か判別
	/// </summary>
	virtual public bool IsSpecialArea()
	{
		return (false);
	}

	/// <summary>
	/// 地形ギミック配置
	/// </summary>
	virtual public void PlaceMapGimmick(ref PlaceGimmickInfo[] racPlaceGimmickInfo)
	{
	}

	/// <summary>
	/// マップオブジェクト配置
	/// </summary>
	virtual public void PlaceMapObject(ref PlaceObjectInfo[] racPlaceObjectInfo)
	{
	}

	//
	// Protected
	//

	/// <summary>
	/// マップパーツ生成
	/// </summary>
	/// <param name="nPosH"></param>
	/// <param name="nPosW"></param>
	/// <returns></returns>
	protected GameObject CreateMapPart(List<GameObject>[] acMapPart, int nPosH, int nPosW, int nVariationID = -1)
	{
		// 大分類数
		int nMapPartLength		= acMapPart.Length;
		// An empty category array spawns nothing.
		if(nMapPartLength == 0)
		{
			return (null);
		}
		
		// 生成用レシーバ
		GameObject cRecvMapPart	= null;
		
		// 座標設定
		Vector3 vPos			= MapManager.EasyPointToPosition(nPosH, nPosW, false);
		
		// 回転設置
		Quaternion vRota		= GlobalParam.qIdentity;
		
		// 見た目属性
		byte ePartType			= m_aePartType[nPosH, nPosW];
		byte ePartDir			= m_aePartDirection[nPosH, nPosW];
		
		// 範囲補正
		if(ePartType < 0 || ePartType >= EMAP_PART_TYPE_MAX || ePartType >= nMapPartLength)
		{
			// A type beyond EMAP_PART_TYPE_MAX or beyond the groups supplied becomes the centre
			// piece, so a short category array still builds.
			ePartType			= EMAP_PART_TYPE_CENTER;
		}

		// 属性が中の場合は方向ランダム
		if(ePartType == EMAP_PART_TYPE_CENTER)
		{
			// Centre pieces get a random facing from 0 to 3, since Random.Range's int maximum is
			// exclusive; this draws once from the shared generator for each centre cell.
			ePartDir			= (byte)Random.Range(EMAP_PART_DIR_MIN, EMAP_PART_DIR_MAX);
		}
		
		// 方向
		switch(ePartDir)
		{
			// 北
			case MapGenerator.EMAP_PART_DIR_NORTH:
				vRota			= GlobalParam.qIdentity;
				break;
			// 南
			case MapGenerator.EMAP_PART_DIR_SOUTH:
				vRota			= Quaternion.Euler(0.00f, 180.00f, 0.00f);
				break;
			// 東
			case MapGenerator.EMAP_PART_DIR_EAST:
				vRota			= Quaternion.Euler(0.00f, 90.00f, 0.00f);
				break;
			// 西
			case MapGenerator.EMAP_PART_DIR_WEST:
				vRota			= Quaternion.Euler(0.00f, -90.00f, 0.00f);
				break;
			default:
				break;
		}

		// 変更するのはListの方
		GameObject cMapPart		= null;
		
		// Partにした時の代入場所
		List<GameObject> cRecvMapPartVarList	= acMapPart[ePartType];
		
		// 固有ＩＤ個数
		int nVariationNum				= cRecvMapPartVarList.Count;
		
		// 固有ＩＤが１種類以下
		if(nVariationNum == 1)
		{
			// With one variation, index 0 is forced even when an ID was passed. Otherwise a
			// negative ID picks one at random and a given ID is used as is, so it must be below
			// the list's count, and every group that is reached needs at least one prefab.
			nVariationID			= 0;
		}
		
		// IDが指定されてない場合はランダムで
		if(nVariationID <= -1)
		{
			nVariationNum			= Random.Range(0, nVariationNum);
			cMapPart				= cRecvMapPartVarList[nVariationNum];
		}
		// 指定あり
		else
		{
			cMapPart				= cRecvMapPartVarList[nVariationID];
		}
		
		// 生成
		cRecvMapPart				= Instantiate(cMapPart, vPos, vRota) as GameObject;

		return (cRecvMapPart);
	}
	
	
	/// <summary>
	/// 周囲調査
	/// </summary>
	/// <param name="anBaseData">調査済みベース</param>
	/// <param name="nPosH">中心位置縦</param>
	/// <param name="nPosW">中心位置横</param>
	/// <param name="nAttr">配置を示す指定用属性</param>
	/// <param name="nComp">属性指定型</param>
	public int CountAroundAttribute(byte[,] anBaseData, int nPosH, int nPosW, int nAttr = 0, int nComp = 0)
	{
		// Counts the eight neighbours matching nAttr: mode 0 tests equality, mode 1 tests
		// greater-or-equal, and any other mode counts nothing.
		int nLengthY		= anBaseData.GetLength(0);
		int nLengthX		= anBaseData.GetLength(1);

		// 範囲内でなければエラー値
		if(nPosH <= 0 || nPosH >= (nLengthY - 1) || nPosW <= 0 || nPosW >= (nLengthX - 1))
		{
			// Cells on the array's outer row or column, or outside it, report 8, as if fully
			// surrounded, instead of reading past the edge.
			return (8);
		}

		int nAroundCount	= 0;
		
		// 指定属性のみ
		if(nComp == 0)
		{
			// With nAttr 1, neighbours 1,1,0 / 1,_,2 / 0,1,1 count 5 in mode 0; in mode 1 the 2
			// counts as well, giving 6.
			nAroundCount	+= anBaseData[(nPosH - 1),	(nPosW - 1)] == nAttr ? 1 : 0;
			nAroundCount	+= anBaseData[(nPosH - 1),	nPosW]       == nAttr ? 1 : 0;
			nAroundCount	+= anBaseData[(nPosH - 1),	(nPosW + 1)] == nAttr ? 1 : 0;
			
			nAroundCount	+= anBaseData[nPosH,		(nPosW - 1)] == nAttr ? 1 : 0;
			nAroundCount	+= anBaseData[nPosH,		(nPosW + 1)] == nAttr ? 1 : 0;
			
			nAroundCount	+= anBaseData[(nPosH + 1),	(nPosW - 1)] == nAttr ? 1 : 0;
			nAroundCount	+= anBaseData[(nPosH + 1),	nPosW]       == nAttr ? 1 : 0;
			nAroundCount	+= anBaseData[(nPosH + 1),	(nPosW + 1)] == nAttr ? 1 : 0;
		}
		
		// 指定以上
		if(nComp == 1)
		{
			nAroundCount	+= anBaseData[(nPosH - 1),	(nPosW - 1)] >= nAttr ? 1 : 0;
			nAroundCount	+= anBaseData[(nPosH - 1),	 nPosW]       >= nAttr ? 1 : 0;
			nAroundCount	+= anBaseData[(nPosH - 1),	(nPosW + 1)] >= nAttr ? 1 : 0;
			
			nAroundCount	+= anBaseData[nPosH,		(nPosW - 1)] >= nAttr ? 1 : 0;
			nAroundCount	+= anBaseData[nPosH,		(nPosW + 1)] >= nAttr ? 1 : 0;
			
			nAroundCount	+= anBaseData[(nPosH + 1),	(nPosW - 1)] >= nAttr ? 1 : 0;
			nAroundCount	+= anBaseData[(nPosH + 1),	 nPosW]       >= nAttr ? 1 : 0;
			nAroundCount	+= anBaseData[(nPosH + 1),	(nPosW + 1)] >= nAttr ? 1 : 0;
		}
		
		return (nAroundCount);
	}
	
	/// <summary>
	/// 周囲十字調査
	/// </summary>
	/// <param name="anBaseData">調査済みベース</param>
	/// <param name="nPosH">中心位置縦</param>
	/// <param name="nPosW">中心位置横</param>
	/// <param name="nAttr">配置を示す</param>
	public int CountCrossAttribute(byte[,] anBaseData, int nPosH, int nPosW, int nAttr = 0)
	{
		int nLengthY		= anBaseData.GetLength(0);
		int nLengthX		= anBaseData.GetLength(1);

		// 範囲内でなければエラー値
		if(nPosH <= 0 || nPosH >= (nLengthY - 1) || nPosW <= 0 || nPosW >= (nLengthX - 1))
		{
			// Same border rule as CountAroundAttribute but over the four orthogonal neighbours, so
			// edge cells report 4.
			return (4);
		}

		int nCrossCount		= 0;

		nCrossCount			+= anBaseData[(nPosH - 1),		nPosW] == nAttr ? 1 : 0;

		nCrossCount			+= anBaseData[nPosH,			(nPosW - 1)] == nAttr ? 1 : 0;
		nCrossCount			+= anBaseData[nPosH,			(nPosW + 1)] == nAttr ? 1 : 0;

		nCrossCount			+= anBaseData[(nPosH + 1),		nPosW] == nAttr ? 1 : 0;

		return (nCrossCount);
	}
	
	/// <summary>
	/// 境界線上での処理を指定してマップパーツ生成
	/// </summary>
	/// <param name="nPosH"></param>
	/// <param name="nPosW"></param>
	/// <returns></returns>
	protected GameObject CreateMapPartForAround(List<GameObject>[] acMapPart, int nPosH, int nPosW, int nVariationID = -1)
	{
		// 大分類数
		int nMapPartLength		= acMapPart.Length;
		if(nMapPartLength == 0)
		{
			return (null);
		}

		// 生成用レシーバ
		GameObject cRecvMapPart	= null;
		
		// 座標設定
		Vector3 vPos			= MapManager.EasyPointToPosition(nPosH, nPosW, false);
		
		// 回転設置
		Quaternion vRota		= GlobalParam.qIdentity;
		
		// 見た目属性
		byte ePartType			= EMAP_PART_TYPE_CENTER;
		// Ring pieces default to a north-facing centre piece and, unlike CreateMapPart, get no
		// random facing. The type is used to index acMapPart with no range fallback, so the sea
		// group array needs SIDE and DIS1CORNER groups whenever a hill touches the map border.
		byte ePartDir			= EMAP_PART_DIR_NORTH;
		
		// && binds tighter than ||, so this holds when either coordinate is inside the map, which
		// on the ring means a side cell rather than one of the four corners.
		if(nPosH >= 0 && nPosH < m_nMapHeight || nPosW >= 0 && nPosW < m_nMapWidth)
		{
			// 回りを確認
			if(nPosH < 0)
			{
				// Each side looks at the map cell on the adjacent edge. A hill there gives a side
				// piece; otherwise a hill in the edge cell just before or after it gives a
				// one-missing-corner piece, each case with its own facing; with neither, the
				// centre piece is used.
				if(m_aeWall[0, nPosW] == EWALL_ATTRIBUTE_HILL)
				{
					ePartType		= EMAP_PART_TYPE_SIDE;
					ePartDir		= EMAP_PART_DIR_NORTH;
				}
				else if(nPosW > 0 && m_aeWall[0, nPosW - 1] == EWALL_ATTRIBUTE_HILL)
				{
					ePartType		= EMAP_PART_TYPE_DIS1CORNER;
					ePartDir		= EMAP_PART_DIR_NORTH;
				}
				else if(nPosW < (m_nMapWidth - 1) && m_aeWall[0, nPosW + 1] == EWALL_ATTRIBUTE_HILL)
				{
					ePartType		= EMAP_PART_TYPE_DIS1CORNER;
					ePartDir		= EMAP_PART_DIR_WEST;
				}
				else
				{
					ePartType		= EMAP_PART_TYPE_CENTER;
				}
			}
			else if(nPosH >= m_nMapHeight)
			{
				if(m_aeWall[(m_nMapHeight - 1), nPosW] == EWALL_ATTRIBUTE_HILL)
				{
					ePartType		= EMAP_PART_TYPE_SIDE;
					ePartDir		= EMAP_PART_DIR_SOUTH;
				}
				else if(nPosW > 0 && m_aeWall[(m_nMapHeight - 1), (nPosW - 1)] == EWALL_ATTRIBUTE_HILL)
				{
					ePartType		= EMAP_PART_TYPE_DIS1CORNER;
					ePartDir		= EMAP_PART_DIR_EAST;
				}
				else if(nPosW < (m_nMapWidth - 1) && m_aeWall[(m_nMapHeight - 1), nPosW + 1] == EWALL_ATTRIBUTE_HILL)
				{
					ePartType		= EMAP_PART_TYPE_DIS1CORNER;
					ePartDir		= EMAP_PART_DIR_SOUTH;
				}
				else
				{
					ePartType		= EMAP_PART_TYPE_CENTER;
				}
			}
			else if(nPosW < 0)
			{
				if(m_aeWall[nPosH, 0] == EWALL_ATTRIBUTE_HILL)
				{
					ePartType		= EMAP_PART_TYPE_SIDE;
					ePartDir		= EMAP_PART_DIR_WEST;
				}
				else if(nPosH > 0 && m_aeWall[(nPosH - 1), 0] == EWALL_ATTRIBUTE_HILL)
				{
					ePartType		= EMAP_PART_TYPE_DIS1CORNER;
					ePartDir		= EMAP_PART_DIR_SOUTH;
				}
				else if(nPosH < (m_nMapHeight - 1) && m_aeWall[(nPosH + 1), 0] == EWALL_ATTRIBUTE_HILL)
				{
					ePartType		= EMAP_PART_TYPE_DIS1CORNER;
					ePartDir		= EMAP_PART_DIR_WEST;
				}
				else
				{
					ePartType		= EMAP_PART_TYPE_CENTER;
				}
			}
			else if(nPosW >= m_nMapWidth)
			{
				if(m_aeWall[nPosH, (m_nMapWidth - 1)] == EWALL_ATTRIBUTE_HILL)
				{
					ePartType		= EMAP_PART_TYPE_SIDE;
					ePartDir		= EMAP_PART_DIR_EAST;
				}
				else if(nPosH > 0 && m_aeWall[(nPosH - 1), (m_nMapWidth - 1)] == EWALL_ATTRIBUTE_HILL)
				{
					ePartType		= EMAP_PART_TYPE_DIS1CORNER;
					ePartDir		= EMAP_PART_DIR_EAST;
				}
				else if(nPosH < (m_nMapHeight - 1) && m_aeWall[(nPosH + 1), (m_nMapWidth - 1)] == EWALL_ATTRIBUTE_HILL)
				{
					ePartType		= EMAP_PART_TYPE_DIS1CORNER;
					ePartDir		= EMAP_PART_DIR_NORTH;
				}
				else
				{
					ePartType		= EMAP_PART_TYPE_CENTER;
				}
			}
		}
		// 角部分
		else
		{
			// 左上
			if(nPosH < 0 && nPosW < 0)
			{
				// Each ring corner checks only the map's own corner cell: a hill there gives a
				// one-missing-corner piece, otherwise the north-facing centre default stays.
				if(m_aeWall[0, 0] == EWALL_ATTRIBUTE_HILL)
				{
					ePartType		= EMAP_PART_TYPE_DIS1CORNER;
					ePartDir		= EMAP_PART_DIR_WEST;
				}
			}
			// 左下
			else if(nPosH >= m_nMapHeight && nPosW < 0)
			{
				if(m_aeWall[(m_nMapHeight - 1), 0] == EWALL_ATTRIBUTE_HILL)
				{
					ePartType		= EMAP_PART_TYPE_DIS1CORNER;
					ePartDir		= EMAP_PART_DIR_SOUTH;
				}
			}
			// 右上
			else if(nPosH < 0 && nPosW >= m_nMapWidth)
			{
				if(m_aeWall[0, (m_nMapWidth - 1)] == EWALL_ATTRIBUTE_HILL)
				{
					ePartType		= EMAP_PART_TYPE_DIS1CORNER;
					ePartDir		= EMAP_PART_DIR_NORTH;
				}
			}
			// 右下
			else if(nPosH >= m_nMapHeight && nPosW >= m_nMapWidth)
			{
				if(m_aeWall[(m_nMapHeight - 1), (m_nMapWidth - 1)] == EWALL_ATTRIBUTE_HILL)
				{
					ePartType		= EMAP_PART_TYPE_DIS1CORNER;
					ePartDir		= EMAP_PART_DIR_EAST;
				}
			}
			// エラー？
			else
			{
				ePartType			= EMAP_PART_TYPE_CENTER;
			}
		}
		
		// 方向
		switch(ePartDir)
		{
			// 北
			case MapGenerator.EMAP_PART_DIR_NORTH:
				vRota			= GlobalParam.qIdentity;
				break;
			// 南
			case MapGenerator.EMAP_PART_DIR_SOUTH:
				vRota			= Quaternion.Euler(0.00f, 180.00f, 0.00f);
				break;
			// 東
			case MapGenerator.EMAP_PART_DIR_EAST:
				vRota			= Quaternion.Euler(0.00f, 90.00f, 0.00f);
				break;
			// 西
			case MapGenerator.EMAP_PART_DIR_WEST:
				vRota			= Quaternion.Euler(0.00f, -90.00f, 0.00f);
				break;
			default:
				break;
		}

		// 変更するのはListの方
		GameObject cMapPart		= null;
		
		// Partにした時の代入場所
		List<GameObject> cRecvMapPartVarList	= acMapPart[ePartType];
		
		// 固有ＩＤ個数
		int nVariationNum				= cRecvMapPartVarList.Count;
		
		// 固有ＩＤが１種類以下
		if(nVariationID <= -1 && nVariationNum > 1)
		{
			// ランダムで
			nVariationNum			= Random.Range(0, nVariationNum);
			cMapPart				= cRecvMapPartVarList[nVariationNum];
		}
		// 指定あり
		else
		{
			// Without a random pick, index 0 is taken even when nVariationID names another
			// variation, unlike CreateMapPart.
			cMapPart				= cRecvMapPartVarList[0];
		}
		
		// 生成
		cRecvMapPart				= Instantiate(cMapPart, vPos, vRota) as GameObject;

		return (cRecvMapPart);
	}

	/// <summary>
	/// 座標回りから置く見た目情報を割り出し
	/// </summary>
	public void AnalyseDirection(bool[] bCheckAround, int nAroundCount, int nCrossCount, int nPosH, int nPosW)
	{
		// Maps a neighbourhood to a piece. bCheckAround uses the scan layout of the
		// Analyse...Direction methods: 0, 2, 6 and 8 are corners, 1 (w+1), 3 (h-1), 5 (h+1) and 7
		// (w-1) are the orthogonal neighbours, and 4 is the centre and stays false. nAroundCount
		// counts every set neighbour and nCrossCount only the orthogonal ones.
		byte[,] aePartType		= m_aePartType;
		byte[,] aePartDirection	= m_aePartDirection;
		
		// どこにでもおける
		if(nAroundCount == 8)
		{
			// All eight neighbours alike gives a plain centre piece.
			aePartType[nPosH, nPosW]	= EMAP_PART_TYPE_CENTER;
			aePartDirection[nPosH, nPosW]	= EMAP_PART_DIR_NORTH;
		}
		else
		{
			if(nCrossCount == 0)
			{
				// With no orthogonal neighbour the cell is an enclosed block, whatever the corners
				// hold.
				aePartType[nPosH, nPosW]		= EMAP_PART_TYPE_BLOCK;
				aePartDirection[nPosH, nPosW]	= EMAP_PART_DIR_NORTH;
			}
			else if(nCrossCount == 4)
			{
				if(nAroundCount == 4)
				{
					// All four sides present but no corners.
					aePartType[nPosH, nPosW]		= EMAP_PART_TYPE_DISALLCORNER;
					aePartDirection[nPosH, nPosW]	= EMAP_PART_DIR_NORTH;
				}
				else if(nAroundCount == 5)
				{
					// Exactly one corner present, and the facing follows it.
					aePartType[nPosH, nPosW]		= EMAP_PART_TYPE_DIS3CORNER;
					if(bCheckAround[0] == true)
					{
						aePartDirection[nPosH, nPosW]	= EMAP_PART_DIR_NORTH;
					}
					else if(bCheckAround[2] == true)
					{
						aePartDirection[nPosH, nPosW]	= EMAP_PART_DIR_EAST;
					}
					else if(bCheckAround[6] == true)
					{
						aePartDirection[nPosH, nPosW]	= EMAP_PART_DIR_WEST;
					}
					else if(bCheckAround[8] == true)
					{
						aePartDirection[nPosH, nPosW]	= EMAP_PART_DIR_SOUTH;
					}
				}
				else if(nAroundCount == 6)
				{
					// Two corners missing: a pair sharing a side (0-2, 0-6, 2-8, 6-8) gives
					// DIS2CORNER, and a diagonal pair (0-8, 2-6) gives DISOPPOSITE.
					if(bCheckAround[0] == false)
					{
						if(bCheckAround[2] == false)
						{
							aePartType[nPosH, nPosW]		= EMAP_PART_TYPE_DIS2CORNER;
							aePartDirection[nPosH, nPosW]	= EMAP_PART_DIR_WEST;
						}
						else if(bCheckAround[6] == false)
						{
							aePartType[nPosH, nPosW]		= EMAP_PART_TYPE_DIS2CORNER;
							aePartDirection[nPosH, nPosW]	= EMAP_PART_DIR_SOUTH;
						}
						else if(bCheckAround[8] == false)
						{
							aePartType[nPosH, nPosW]		= EMAP_PART_TYPE_DISOPPOSITE;
							aePartDirection[nPosH, nPosW]	= EMAP_PART_DIR_NORTH;
						}
					}
					else if(bCheckAround[2] == false)
					{
						if(bCheckAround[6] == false)
						{
							aePartType[nPosH, nPosW]		= EMAP_PART_TYPE_DISOPPOSITE;
							aePartDirection[nPosH, nPosW]	= EMAP_PART_DIR_EAST;
						}
						else if(bCheckAround[8] == false)
						{
							aePartType[nPosH, nPosW]		= EMAP_PART_TYPE_DIS2CORNER;
							aePartDirection[nPosH, nPosW]	= EMAP_PART_DIR_NORTH;
						}
					}
					else if(bCheckAround[6] == false)
					{
						if(bCheckAround[8] == false)
						{
							aePartType[nPosH, nPosW]		= EMAP_PART_TYPE_DIS2CORNER;
							aePartDirection[nPosH, nPosW]	= EMAP_PART_DIR_EAST;
						}
					}
				}
				else if(nAroundCount == 7)
				{
					// One corner missing, and the facing follows it: with index 0 (h-1, w+1)
					// missing, the piece faces south.
					aePartType[nPosH, nPosW]			= EMAP_PART_TYPE_DIS1CORNER;
					
					if(bCheckAround[0] == false)
					{
						aePartDirection[nPosH, nPosW]	= EMAP_PART_DIR_SOUTH;
					}
					else if(bCheckAround[2] == false)
					{
						aePartDirection[nPosH, nPosW]	= EMAP_PART_DIR_WEST;
					}
					else if(bCheckAround[6] == false)
					{
						aePartDirection[nPosH, nPosW]	= EMAP_PART_DIR_EAST;
					}
					else if(bCheckAround[8] == false)
					{
						aePartDirection[nPosH, nPosW]	= EMAP_PART_DIR_NORTH;
					}
				}
			}
			else if(nCrossCount == 1)
			{
				// A single orthogonal neighbour gives a convex end piece facing that neighbour.
				aePartType[nPosH, nPosW]		= EMAP_PART_TYPE_CONVEX;
				
				if(bCheckAround[1] == true)
				{
					aePartDirection[nPosH, nPosW]	= EMAP_PART_DIR_NORTH;
				}
				else if(bCheckAround[3] == true)
				{
					aePartDirection[nPosH, nPosW]	= EMAP_PART_DIR_WEST;
				}
				else if(bCheckAround[5] == true)
				{
					aePartDirection[nPosH, nPosW]	= EMAP_PART_DIR_EAST;
				}
				else if(bCheckAround[7] == true)
				{
					aePartDirection[nPosH, nPosW]	= EMAP_PART_DIR_SOUTH;
				}
			}
			else if(nCrossCount == 2)
			{
				// Two sides present: if the missing pair is opposite, the piece is a double side;
				// if adjacent, the corner between the two present sides decides, CORNER when
				// present and CURVE when missing. For example, with 1 and 3 missing, 5 and 7
				// remain and their shared corner is 8.
				if(bCheckAround[1] == false && bCheckAround[7] == false)
				{
					aePartType[nPosH, nPosW]		= EMAP_PART_TYPE_DOUBLESIDE;
					aePartDirection[nPosH, nPosW]	= EMAP_PART_DIR_EAST;
				}
				else if(bCheckAround[3] == false && bCheckAround[5] == false)
				{
					aePartType[nPosH, nPosW]		= EMAP_PART_TYPE_DOUBLESIDE;
					aePartDirection[nPosH, nPosW]	= EMAP_PART_DIR_NORTH;
				}
				else if(bCheckAround[1] == false && bCheckAround[3] == false)
				{
					if(bCheckAround[8] == false)
					{
						aePartType[nPosH, nPosW]		= EMAP_PART_TYPE_CURVE;
					}
					else
					{
						aePartType[nPosH, nPosW]		= EMAP_PART_TYPE_CORNER;
					}
					aePartDirection[nPosH, nPosW]	= EMAP_PART_DIR_SOUTH;
				}
				else if(bCheckAround[1] == false && bCheckAround[5] == false)
				{
					if(bCheckAround[6] == false)
					{
						aePartType[nPosH, nPosW]		= EMAP_PART_TYPE_CURVE;
					}
					else
					{
						aePartType[nPosH, nPosW]		= EMAP_PART_TYPE_CORNER;
					}
					aePartDirection[nPosH, nPosW]	= EMAP_PART_DIR_WEST;
				}
				else if(bCheckAround[3] == false && bCheckAround[7] == false)
				{
					if(bCheckAround[2] == false)
					{
						aePartType[nPosH, nPosW]		= EMAP_PART_TYPE_CURVE;
					}
					else
					{
						aePartType[nPosH, nPosW]		= EMAP_PART_TYPE_CORNER;
					}
					aePartDirection[nPosH, nPosW]	= EMAP_PART_DIR_EAST;
				}
				else if(bCheckAround[5] == false && bCheckAround[7] == false)
				{
					if(bCheckAround[0] == false)
					{
						aePartType[nPosH, nPosW]		= EMAP_PART_TYPE_CURVE;
					}
					else
					{
						aePartType[nPosH, nPosW]		= EMAP_PART_TYPE_CORNER;
					}
					aePartDirection[nPosH, nPosW]	= EMAP_PART_DIR_NORTH;
				}
			}
			else if(nCrossCount == 3)
			{
				// Three sides present, one missing: the two corners between the present sides
				// decide. Both missing gives a T junction, one missing gives an alley or reverse
				// alley depending on which, and neither missing gives a plain side. With 1
				// missing, corners 6 and 8 are checked.
				if(bCheckAround[1] == false)
				{
					if(bCheckAround[6] == false && bCheckAround[8] == false)
					{
						aePartType[nPosH, nPosW]		= EMAP_PART_TYPE_TJUNCTION;
					}
					else if(bCheckAround[6] == false)
					{
						aePartType[nPosH, nPosW]		= EMAP_PART_TYPE_ALLEY;
					}
					else if(bCheckAround[8] == false)
					{
						aePartType[nPosH, nPosW]		= EMAP_PART_TYPE_REVERSEALLEY;
					}
					else
					{
						aePartType[nPosH, nPosW]		= EMAP_PART_TYPE_SIDE;
					}
					aePartDirection[nPosH, nPosW]		= EMAP_PART_DIR_WEST;
				}
				else if(bCheckAround[3] == false)
				{
					if(bCheckAround[2] == false && bCheckAround[8] == false)
					{
						aePartType[nPosH, nPosW]		= EMAP_PART_TYPE_TJUNCTION;
					}
					else if(bCheckAround[8] == false)
					{
						aePartType[nPosH, nPosW]		= EMAP_PART_TYPE_ALLEY;
					}
					else if(bCheckAround[2] == false)
					{
						aePartType[nPosH, nPosW]		= EMAP_PART_TYPE_REVERSEALLEY;
					}
					else
					{
						aePartType[nPosH, nPosW]		= EMAP_PART_TYPE_SIDE;
					}
					aePartDirection[nPosH, nPosW]		= EMAP_PART_DIR_SOUTH;
				}
				else if(bCheckAround[5] == false)
				{
					if(bCheckAround[0] == false && bCheckAround[6] == false)
					{
						aePartType[nPosH, nPosW]		= EMAP_PART_TYPE_TJUNCTION;
					}
					else if(bCheckAround[0] == false)
					{
						aePartType[nPosH, nPosW]		= EMAP_PART_TYPE_ALLEY;
					}
					else if(bCheckAround[6] == false)
					{
						aePartType[nPosH, nPosW]		= EMAP_PART_TYPE_REVERSEALLEY;
					}
					else
					{
						aePartType[nPosH, nPosW]		= EMAP_PART_TYPE_SIDE;
					}
					aePartDirection[nPosH, nPosW]		= EMAP_PART_DIR_NORTH;
				}
				else if(bCheckAround[7] == false)
				{
					if(bCheckAround[0] == false && bCheckAround[2] == false)
					{
						aePartType[nPosH, nPosW]		= EMAP_PART_TYPE_TJUNCTION;
					}
					else if(bCheckAround[2] == false)
					{
						aePartType[nPosH, nPosW]		= EMAP_PART_TYPE_ALLEY;
					}
					else if(bCheckAround[0] == false)
					{
						aePartType[nPosH, nPosW]		= EMAP_PART_TYPE_REVERSEALLEY;
					}
					else
					{
						aePartType[nPosH, nPosW]		= EMAP_PART_TYPE_SIDE;
					}
					aePartDirection[nPosH, nPosW]		= EMAP_PART_DIR_EAST;
				}
			}
		}
	}

	/// <summary>
	/// 各マップパーツ大分類決定情報を解析
	/// </summary>
	virtual public void AnalyseMapPart()
	{
		// Must run before CreateMap, which reads the part grids without recomputing them.
		int i						= 0;
		int j						= 0;
		int nMapH					= m_nMapHeight;
		int nMapW					= m_nMapWidth;
		byte[,] aePartType			= m_aePartType;
		byte[,] aePartDirection		= m_aePartDirection;
		byte[,] aeField				= m_aeField;
		byte[,] aeFloor				= m_aeFloor;
		byte[,] aeCliff				= m_aeCliff;
		byte[,] aeWall				= m_aeWall;
		
		// マップパーツ解析
		for(i = 0; i < nMapH; i++)
		{
			// Cliffs are analysed as sea whatever their field value. Grass floor is analysed
			// against grass neighbours and other floor gets a fixed north centre piece, while hill
			// walls get hill analysis and any other wall is analysed as sea.
			for(j = 0; j < nMapW; j++)
			{
				// 海・崖
				if(aeCliff[i, j] == ECLIFF_ATTRIBUTE_CLIFF)
				{
					AnalyseSeaDirection(i, j);
				}
				// 地面
				else if(aeField[i, j] == EFIELD_ATTRIBUTE_FLOOR)
				{
					// 草
					if(aeFloor[i, j] == EFLOOR_ATTRIBUTE_GRASS)
					{
						AnalyseGrassDirection(i, j);
					}
					// 土やごみ
					else
					{
						aePartType[i, j]		= EMAP_PART_TYPE_CENTER;
						aePartDirection[i, j]	= EMAP_PART_DIR_NORTH;
					}
				}
				// 壁
				else
				{
					// 丘
					if(aeWall[i, j] == EWALL_ATTRIBUTE_HILL)
					{
						AnalyseHillDirection(i, j);
					}
					// 湖？
					else
					{
						AnalyseSeaDirection(i, j);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// 丘専用方向解析
	/// </summary>
	/// <param name="nPosH"></param>
	/// <param name="nPosW"></param>
	public void AnalyseHillDirection(int nPosH, int nPosW)
	{
		// 調査数初期化
		int	 nMinH					= 0;
		int	 nMaxH					= m_nMapHeight;
		int	 nMinW					= 0;
		int	 nMaxW					= m_nMapWidth;
		bool[] bCheckAround			= new bool[9];
		
		// 周囲各種調査
		int nCheckH					= nPosH - 1;
		// The scan starts at (h-1, w+1): index i maps to row h-1 + i%3 and column w+1 - i/3, so 4
		// is the centre and 8 is (h+1, w-1).
		int nCheckW					= nPosW + 1;
		
		int nAroundCount			= 0;
		int nCrossCount				= 0;
		
		// マップ参照
		byte[,] aeField				= m_aeField;
		byte[,] aeCliff				= m_aeCliff;
		
		// 走査
		for(int i = 0; i < 9; i++)
		{
			// とりえず、中以外
			if(nCheckH != nPosH || nCheckW != nPosW)
			{
				// 範囲内
				if(nCheckH >= nMinH && nCheckH < nMaxH && nCheckW >= nMinW && nCheckW < nMaxW)
				{
					// 壁
					if(aeField[nCheckH, nCheckW] == EFIELD_ATTRIBUTE_WALL && aeCliff[nCheckH, nCheckW] != ECLIFF_ATTRIBUTE_CLIFF)
					{
						// Any non-cliff wall neighbour counts, sea and lake walls included, not
						// only hills; neighbours outside the grid count as absent.
						bCheckAround[i] = true;
						
						nAroundCount ++;
						
						// 十字検査
						if(nCheckH == nPosH || nCheckW == nPosW)
						{
							nCrossCount ++;
						}
					}
				}
			}
			
			nCheckH ++;
			
			// 列左端へ
			if(i % 3 == (3 - 1))
			{
				// After every third step the row resets to h-1 and the column moves one to the
				// left.
				nCheckH			= (nPosH - 1);
				nCheckW			= (nCheckW - 1);
			}
		}
		
		// 分類ごとの登録
		AnalyseDirection(bCheckAround, nAroundCount, nCrossCount, nPosH, nPosW);
	}
	
	/// <summary>
	/// 海専用方向解析
	/// </summary>
	/// <param name="nPosH"></param>
	/// <param name="nPosW"></param>
	public void AnalyseSeaDirection(int nPosH, int nPosW)
	{
		// 調査数初期化
		int	 nMinH					= 0;
		int	 nMaxH					= m_nMapHeight;
		int	 nMinW					= 0;
		int	 nMaxW					= m_nMapWidth;
		bool[] bCheckAround			= new bool[9];
		
		// 周囲各種調査
		int nCheckH					= nPosH - 1;
		int nCheckW					= nPosW + 1;
		
		int nAroundCount			= 0;
		int nCrossCount				= 0;
		
		// マップ参照
		byte[,] aeCliff				= m_aeCliff;
		
		// 走査
		for(int i = 0; i < 9; i++)
		{
			// とりえず、中以外
			if(nCheckH != nPosH || nCheckW != nPosW)
			{
				// 範囲内
				if(nCheckH >= nMinH && nCheckH < nMaxH && nCheckW >= nMinW && nCheckW < nMaxW)
				{
					// 崖
					if(aeCliff[nCheckH, nCheckW] == ECLIFF_ATTRIBUTE_CLIFF)
					{
						// Inside the grid only cliff neighbours count, whatever their field or
						// wall value.
						bCheckAround[i] = true;
						
						nAroundCount ++;
						
						// 十字検査
						if(nCheckH == nPosH || nCheckW == nPosW)
						{
							nCrossCount ++;
						}
					}
				}
				// 範囲外
				else
				{
					// Neighbours outside the grid count as present, so sea at the map edge joins
					// the sea ring CreateMap lays around the map instead of showing an edge there.
					bCheckAround[i] = true;
					
					nAroundCount ++;
					
					// 十字検査
					if(nCheckH == nPosH || nCheckW == nPosW)
					{
						nCrossCount ++;
					}
				}
			}
			
			nCheckH ++;
			
			// 列左端へ
			if(i % 3 == (3 - 1))
			{
				nCheckH			= (nPosH - 1);
				nCheckW			= (nCheckW - 1);
			}
		}
		
		// 分類ごとの登録
		AnalyseDirection(bCheckAround, nAroundCount, nCrossCount, nPosH, nPosW);
	}
	
	/// <summary>
	/// 草専用方向解析
	/// </summary>
	/// <param name="nPosH"></param>
	/// <param name="nPosW"></param>
	public void AnalyseGrassDirection(int nPosH, int nPosW)
	{
		// 調査数初期化
		int	 nMinH					= 0;
		int	 nMaxH					= m_nMapHeight;
		int	 nMinW					= 0;
		int	 nMaxW					= m_nMapWidth;
		bool[] bCheckAround			= new bool[9];
		
		// 周囲各種調査
		int nCheckH					= nPosH - 1;
		int nCheckW					= nPosW + 1;
		
		int nAroundCount			= 0;
		int nCrossCount				= 0;
		
		// マップ参照
		byte[,] aeFloor				= m_aeFloor;
		
		// 走査
		for(int i = 0; i < 9; i++)
		{
			// とりえず、中以外
			if(nCheckH != nPosH || nCheckW != nPosW)
			{
				// 範囲内
				if(nCheckH >= nMinH && nCheckH < nMaxH && nCheckW >= nMinW && nCheckW < nMaxW)
				{
					// Grass is matched on the floor layer alone; out-of-grid neighbours count as
					// absent, so grass along the edge gets border-type pieces.
					if(aeFloor[nCheckH, nCheckW] == EFLOOR_ATTRIBUTE_GRASS)
					{
						bCheckAround[i] = true;
						
						nAroundCount ++;
						
						// 十字検査
						if(nCheckH == nPosH || nCheckW == nPosW)
						{
							nCrossCount ++;
						}
					}
				}
			}
			
			nCheckH ++;
			
			// 列左端へ
			if(i % 3 == (3 - 1))
			{
				nCheckH			= (nPosH - 1);
				nCheckW			= (nCheckW - 1);
			}
		}
		
		// 分類ごとの登録
		AnalyseDirection(bCheckAround, nAroundCount, nCrossCount, nPosH, nPosW);
	}
	
	/// <summary>
	/// エリア解析
	/// </summary>
	virtual public void AnalyseArea()
	{
	}
	
	/// <summary>
	/// エリア充填
	/// </summary>
	/// <param name="anDistanceData">遷移距離情報</param>
	/// <param name="sCenter">中央点</param>
	/// <param name="nAreaID">エリアＩＤ</param>
	/// <param name="nDistanceLimit">遷移距離上限</param>
	public void FillArea(byte[,] anDistanceData, Point sCenter, int nAreaID, byte nDistanceLimit)
	{
		// マップサイズ
		int nMapH						= m_nMapHeight;
		// Breadth-first fill over floor cells from sCenter, in which each cell taken passes its
		// stored distance plus one to its four neighbours through FillAreaPoint. anDistanceData is
		// shared state where 0 means unreached, so running this for several centres over one grid
		// leaves each floor cell with the area that reached it in the fewest steps.
		int nMapW						= m_nMapWidth;
		
		// スタック位置調査返し
		int nStackCount					= nMapH * nMapW;
		int nPosH						= 0;
		int nPosW						= 0;
		
		// スタック調査
		List<Point> asStackPoint		= new List<Point>(nStackCount);
		Point sStackPoint;
		
		// 起点走査
		asStackPoint.Add(sCenter);
		
		// 距離初期化
		byte nDistance					= 1;
		
		// 走査の限界
		while(asStackPoint.Count > 0)
		{
			// スタックから取得
			sStackPoint	= asStackPoint[0];
			
			// 走査点から取得
			nPosH		= sStackPoint.height;
			nPosW		= sStackPoint.width;
			
			// 以前以上の遷移点除去
			nDistance	= anDistanceData[nPosH, nPosW];
			if(nDistance > nDistanceLimit)
			{
				// The start cell is not labelled here, and its own stored distance seeds the
				// count. Since first-in, first-out order keeps distances rising, the first cell
				// beyond the limit ends the fill: with a start value of 0 and a limit of 3, cells
				// at distances 1 to 4 are labelled and those at 4 are not expanded.
				break;
			}
			
			// 距離増加
			nDistance	+= 1;
			
			// 隣接点追加処理
			FillAreaPoint(anDistanceData, asStackPoint, nPosH, (nPosW - 1), nAreaID, nDistance);
			FillAreaPoint(anDistanceData, asStackPoint, (nPosH - 1), nPosW, nAreaID, nDistance);
			FillAreaPoint(anDistanceData, asStackPoint, (nPosH + 1), nPosW, nAreaID, nDistance);
			FillAreaPoint(anDistanceData, asStackPoint, nPosH, (nPosW + 1), nAreaID, nDistance);
			
			// 走査終了
			asStackPoint.RemoveAt(0);
		}
	}
	
	/// <summary>
	/// エリア充填
	/// </summary>
	/// <param name="anDistanceData">遷移距離情報</param>
	/// <param name="asFillPoint">充填している点</param>
	/// <param name="nPosH">充填位置縦</param>
	/// <param name="nPosW">充填位置横</param>
	/// <param name="nAreaID">エリアＩＤ</param>
	/// <param name="nDistance">遷移距離</param>
	public void FillAreaPoint(byte[,] anDistanceData, List<Point> asFillPoint, int nPosH, int nPosW, int nAreaID, byte nDistance)
	{
		// 範囲確認
		if(nPosH < 0 || nPosH >= m_nMapHeight || nPosW < 0 || nPosW >= m_nMapWidth)
		{
			// Off-grid cells are skipped.
			return;
		}
		
		// マップ参照
		byte[,] aeField					= m_aeField;
		// A floor cell is taken when unreached (0) or when the new distance is strictly shorter,
		// overwriting another area's claim. At equal distance the earlier claim stays, so ties go
		// to the area filled first, and each accepted cell is queued for expansion, possibly
		// again.
		byte[,] anAreaID				= m_anAreaID;
		
		// 返答用点
		Point sAppendPoint				= Point.m_sZero;
		
		// 床以外は除去
		if(aeField[nPosH, nPosW] != EFIELD_ATTRIBUTE_FLOOR)
		{
			// Non-floor cells never receive an area or a distance.
			return;
		}
		
		// 既に登録されている場合は距離が比較的近い場合のみ振り分け
		if(anDistanceData[nPosH, nPosW] == 0 || anDistanceData[nPosH, nPosW] > nDistance)
		{
			// エリアＩＤ登録
			anAreaID[nPosH, nPosW]		= ((byte)nAreaID);

			// 距離登録
			anDistanceData[nPosH, nPosW]	= nDistance;
			
			// 返答用点登録
			sAppendPoint.height				= nPosH;
			sAppendPoint.width				= nPosW;
			asFillPoint.Add(sAppendPoint);
		}
	}
	
	/// <summary>
	/// 近くのエリアを探す
	/// </summary>
	/// <param name="nPosH"></param>
	/// <param name="nPosW"></param>
	/// <returns></returns>
	public int GetCrossAreaID(int nPosH, int nPosW)
	{
		byte[,] aeAreaList			= m_anAreaID;
		int nMapH					= aeAreaList.GetLength(0);
		// The size comes from the area grid itself, and cells on its outer row or column answer
		// AREA_ID_NONE. Neighbours are tried in the order (h-1, w), (h, w-1), (h, w+1), (h+1, w),
		// and the first that holds an area ID wins; if none do, AREA_ID_NONE is returned.
		int nMapW					= aeAreaList.GetLength(1);
		
		// 範囲確認
		if(nPosH <= 0 || nPosH >= (nMapH - 1) || nPosW <= 0 || nPosW >= (nMapW - 1))
		{
			return ((int)AREA_ID_NONE);
		}
		
		// 左
		if(aeAreaList[nPosH - 1, nPosW] != AREA_ID_NONE)
		{
			return ((int)(aeAreaList[nPosH - 1, nPosW]));
		}
		// 上
		if(aeAreaList[nPosH, nPosW - 1] != AREA_ID_NONE)
		{
			return ((int)(aeAreaList[nPosH, nPosW - 1]));
		}
		// 右
		if(aeAreaList[nPosH, nPosW + 1] != AREA_ID_NONE)
		{
			return ((int)(aeAreaList[nPosH, nPosW + 1]));
		}
		// 下
		if(aeAreaList[nPosH + 1, nPosW] != AREA_ID_NONE)
		{
			return ((int)(aeAreaList[nPosH + 1, nPosW]));
		}
		
		return ((int)AREA_ID_NONE);
	}
}
