// 一つのマップパーツのデータを表現します。

using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// A component that holds prefab lists for every wall, sea and floor part type, plus one terrain
/// list. Setup gathers the per-type lists into arrays indexed by the type constants, so callers can
/// pick a list by number instead of by field name.
/// </summary>
public class MapPartData : MonoBehaviour {

	// 配置壁タイプ
	protected const byte 	EMAP_PART_TYPE_MIN			= 0;
	/// <summary>
	/// Each part type value is also the index of its list in the wall, sea and floor arrays, so the
	/// values must stay contiguous from 0 to 14.
	/// </summary>
	protected const byte 	EMAP_PART_TYPE_CENTER		= 0;	// 通路中央
	protected const byte 	EMAP_PART_TYPE_SIDE			= 1;	// 端
	protected const byte 	EMAP_PART_TYPE_DOUBLESIDE	= 2;	// 回廊
	protected const byte 	EMAP_PART_TYPE_CORNER		= 3;	// 片端
	protected const byte 	EMAP_PART_TYPE_CURVE		= 4;	// コーナー
	protected const byte 	EMAP_PART_TYPE_CONVEX		= 5;	// 凸コーナー
	protected const byte 	EMAP_PART_TYPE_DIS1CORNER	= 6;	// 不透過1片端
	protected const byte 	EMAP_PART_TYPE_DIS2CORNER	= 7;	// 不透過2片端
	protected const byte 	EMAP_PART_TYPE_DIS3CORNER	= 8;	// 不透過3片端
	protected const byte 	EMAP_PART_TYPE_DISALLCORNER	= 9;	// 不透過全片端
	protected const byte 	EMAP_PART_TYPE_DISOPPOSITE	= 10;	// 不透過対面
	protected const byte 	EMAP_PART_TYPE_ALLEY		= 11;	// 路地
	protected const byte 	EMAP_PART_TYPE_REVERSEALLEY = 12;	// 逆路地
	protected const byte 	EMAP_PART_TYPE_TJUNCTION	= 13;	// T字路
	protected const byte 	EMAP_PART_TYPE_BLOCK		= 14;	// 塞壁
	/// <summary>
	/// This is the count of part types and the length of the three part arrays. A new type needs a
	/// value below it, its own wall, sea and floor lists, and matching lines in Setup.
	/// </summary>
	protected const byte 	EMAP_PART_TYPE_MAX			= 15;

	// 配置地形タイプ
	protected const byte 	EMAP_GEO_TYPE_MAX			= 1;

	// 配置柄タイプ
	protected const byte 	PART_VARIATION_DEFAULT		= 1;

    public GameObject m_cSeaPlane;
    /// <summary>
    /// The array initializers only create 15 empty slots, and each slot stays null until Setup
    /// assigns a list to it.
    /// </summary>
    public List<GameObject>[] m_acWallPart = new List<GameObject>[(int)EMAP_PART_TYPE_MAX];
	public List<GameObject>[] m_acSeaPart = new List<GameObject>[(int)EMAP_PART_TYPE_MAX];
	public List<GameObject>[] m_acFloorPart = new List<GameObject>[(int)EMAP_PART_TYPE_MAX];
	/// <summary>
	/// Its length comes from EMAP_GEO_TYPE_MAX, which is 1, so index 0 is the only valid slot.
	/// </summary>
	public List<GameObject>[] m_acGeoPart = new List<GameObject>[(int)EMAP_GEO_TYPE_MAX];

   	/// <summary>
   	/// Unity serializes these public lists, so their contents can be set on the component. The
   	/// constructor argument 1 is an initial capacity, not a size limit.
   	/// </summary>
   	public List<GameObject> m_acWallCenter		= new List<GameObject>( 1 );
   	public List<GameObject> m_acWallSide		= new List<GameObject>( 1 );
	public List<GameObject> m_acWallDoubleSide	= new List<GameObject>( 1 );
	public List<GameObject> m_acWallCorner		= new List<GameObject>( 1 );
   	public List<GameObject> m_acWallCurve		= new List<GameObject>( 1 );
	public List<GameObject> m_acWallConvex		= new List<GameObject>( 1 );
	public List<GameObject> m_acWallDis1Corner	= new List<GameObject>( 1 );
   	public List<GameObject> m_acWallDis2Corner	= new List<GameObject>( 1 );
	public List<GameObject> m_acWallDis3Corner	= new List<GameObject>( 1 );
	public List<GameObject> m_acWallDisAllCorner= new List<GameObject>( 1 );
   	public List<GameObject> m_acWallDisOpposite	= new List<GameObject>( 1 );
	public List<GameObject> m_acWallAlley		= new List<GameObject>( 1 );
   	public List<GameObject> m_acWallReverseAlley= new List<GameObject>( 1 );
   	public List<GameObject> m_acWallTJunction	= new List<GameObject>( 1 );
	public List<GameObject> m_acWallBlock		= new List<GameObject>( 1 );

   	/// <summary>
   	/// The sea lists mirror the wall lists one for one and are wired into m_acSeaPart the same way.
   	/// </summary>
   	public List<GameObject> m_acSeaCenter		= new List<GameObject>( 1 );
   	public List<GameObject> m_acSeaSide			= new List<GameObject>( 1 );
	public List<GameObject> m_acSeaDoubleSide	= new List<GameObject>( 1 );
	public List<GameObject> m_acSeaCorner		= new List<GameObject>( 1 );
   	public List<GameObject> m_acSeaCurve		= new List<GameObject>( 1 );
	public List<GameObject> m_acSeaConvex		= new List<GameObject>( 1 );
	public List<GameObject> m_acSeaDis1Corner	= new List<GameObject>( 1 );
   	public List<GameObject> m_acSeaDis2Corner	= new List<GameObject>( 1 );
	public List<GameObject> m_acSeaDis3Corner	= new List<GameObject>( 1 );
	public List<GameObject> m_acSeaDisAllCorner	= new List<GameObject>( 1 );
   	public List<GameObject> m_acSeaDisOpposite	= new List<GameObject>( 1 );
	public List<GameObject> m_acSeaAlley		= new List<GameObject>( 1 );
   	public List<GameObject> m_acSeaReverseAlley	= new List<GameObject>( 1 );
   	public List<GameObject> m_acSeaTJunction	= new List<GameObject>( 1 );
	public List<GameObject> m_acSeaBlock		= new List<GameObject>( 1 );

   	/// <summary>
   	/// The floor lists follow the same per-type pattern and feed m_acFloorPart.
   	/// </summary>
   	public List<GameObject> m_acFloorCenter		= new List<GameObject>( 1 );
   	public List<GameObject> m_acFloorSide		= new List<GameObject>( 1 );
	public List<GameObject> m_acFloorDoubleSide	= new List<GameObject>( 1 );
	public List<GameObject> m_acFloorCorner		= new List<GameObject>( 1 );
   	public List<GameObject> m_acFloorCurve		= new List<GameObject>( 1 );
	public List<GameObject> m_acFloorConvex		= new List<GameObject>( 1 );
	public List<GameObject> m_acFloorDis1Corner	= new List<GameObject>( 1 );
   	public List<GameObject> m_acFloorDis2Corner	= new List<GameObject>( 1 );
	public List<GameObject> m_acFloorDis3Corner	= new List<GameObject>( 1 );
	public List<GameObject> m_acFloorDisAllCorner= new List<GameObject>( 1 );
   	public List<GameObject> m_acFloorDisOpposite= new List<GameObject>( 1 );
	public List<GameObject> m_acFloorAlley		= new List<GameObject>( 1 );
   	public List<GameObject> m_acFloorReverseAlley= new List<GameObject>( 1 );
   	public List<GameObject> m_acFloorTJunction	= new List<GameObject>( 1 );
	public List<GameObject> m_acFloorBlock		= new List<GameObject>( 1 );

	/// <summary>
	/// This is the only terrain list, and it fills the single slot of m_acGeoPart.
	/// </summary>
	public List<GameObject> m_acGeoCenter		= new List<GameObject>( 1 );

	/// <summary>
	/// Must run before any of the four arrays is read. It stores references, not copies, so an item
	/// added to m_acWallCurve later is also seen through m_acWallPart[4]. Calling it twice
	/// reassigns the same lists and changes nothing.
	/// </summary>
	public void Setup()
	{
		// Each line pairs a type constant with the list of the same name. Pairing a constant with
		// the wrong list would hand out prefabs of another shape for that type with no error.
		m_acWallPart[EMAP_PART_TYPE_CENTER]			= m_acWallCenter;
		m_acWallPart[EMAP_PART_TYPE_SIDE]			= m_acWallSide;
		m_acWallPart[EMAP_PART_TYPE_DOUBLESIDE]		= m_acWallDoubleSide;
		m_acWallPart[EMAP_PART_TYPE_CORNER]			= m_acWallCorner;
		m_acWallPart[EMAP_PART_TYPE_CURVE]			= m_acWallCurve;
		m_acWallPart[EMAP_PART_TYPE_CONVEX]			= m_acWallConvex;
		m_acWallPart[EMAP_PART_TYPE_DIS1CORNER]		= m_acWallDis1Corner;
		m_acWallPart[EMAP_PART_TYPE_DIS2CORNER]		= m_acWallDis2Corner;
		m_acWallPart[EMAP_PART_TYPE_DIS3CORNER]		= m_acWallDis3Corner;
		m_acWallPart[EMAP_PART_TYPE_DISALLCORNER]	= m_acWallDisAllCorner;
		m_acWallPart[EMAP_PART_TYPE_DISOPPOSITE]	= m_acWallDisOpposite;
		m_acWallPart[EMAP_PART_TYPE_ALLEY]			= m_acWallAlley;
		m_acWallPart[EMAP_PART_TYPE_REVERSEALLEY]	= m_acWallReverseAlley;
		m_acWallPart[EMAP_PART_TYPE_TJUNCTION]		= m_acWallTJunction;
		m_acWallPart[EMAP_PART_TYPE_BLOCK]			= m_acWallBlock;

		// The same pairing as the wall block, applied to the sea parts.
		m_acSeaPart[EMAP_PART_TYPE_CENTER]			= m_acSeaCenter;
		m_acSeaPart[EMAP_PART_TYPE_SIDE]			= m_acSeaSide;
		m_acSeaPart[EMAP_PART_TYPE_DOUBLESIDE]		= m_acSeaDoubleSide;
		m_acSeaPart[EMAP_PART_TYPE_CORNER]			= m_acSeaCorner;
		m_acSeaPart[EMAP_PART_TYPE_CURVE]			= m_acSeaCurve;
		m_acSeaPart[EMAP_PART_TYPE_CONVEX]			= m_acSeaConvex;
		m_acSeaPart[EMAP_PART_TYPE_DIS1CORNER]		= m_acSeaDis1Corner;
		m_acSeaPart[EMAP_PART_TYPE_DIS2CORNER]		= m_acSeaDis2Corner;
		m_acSeaPart[EMAP_PART_TYPE_DIS3CORNER]		= m_acSeaDis3Corner;
		m_acSeaPart[EMAP_PART_TYPE_DISALLCORNER]	= m_acSeaDisAllCorner;
		m_acSeaPart[EMAP_PART_TYPE_DISOPPOSITE]		= m_acSeaDisOpposite;
		m_acSeaPart[EMAP_PART_TYPE_ALLEY]			= m_acSeaAlley;
		m_acSeaPart[EMAP_PART_TYPE_REVERSEALLEY]	= m_acSeaReverseAlley;
		m_acSeaPart[EMAP_PART_TYPE_TJUNCTION]		= m_acSeaTJunction;
		m_acSeaPart[EMAP_PART_TYPE_BLOCK]			= m_acSeaBlock;

		// The same pairing again, for the floor parts.
		m_acFloorPart[EMAP_PART_TYPE_CENTER]		= m_acFloorCenter;
		m_acFloorPart[EMAP_PART_TYPE_SIDE]			= m_acFloorSide;
		m_acFloorPart[EMAP_PART_TYPE_DOUBLESIDE]	= m_acFloorDoubleSide;
		m_acFloorPart[EMAP_PART_TYPE_CORNER]		= m_acFloorCorner;
		m_acFloorPart[EMAP_PART_TYPE_CURVE]			= m_acFloorCurve;
		m_acFloorPart[EMAP_PART_TYPE_CONVEX]		= m_acFloorConvex;
		m_acFloorPart[EMAP_PART_TYPE_DIS1CORNER]	= m_acFloorDis1Corner;
		m_acFloorPart[EMAP_PART_TYPE_DIS2CORNER]	= m_acFloorDis2Corner;
		m_acFloorPart[EMAP_PART_TYPE_DIS3CORNER]	= m_acFloorDis3Corner;
		m_acFloorPart[EMAP_PART_TYPE_DISALLCORNER]	= m_acFloorDisAllCorner;
		m_acFloorPart[EMAP_PART_TYPE_DISOPPOSITE]	= m_acFloorDisOpposite;
		m_acFloorPart[EMAP_PART_TYPE_ALLEY]			= m_acFloorAlley;
		m_acFloorPart[EMAP_PART_TYPE_REVERSEALLEY]	= m_acFloorReverseAlley;
		m_acFloorPart[EMAP_PART_TYPE_TJUNCTION]		= m_acFloorTJunction;
		m_acFloorPart[EMAP_PART_TYPE_BLOCK]			= m_acFloorBlock;

		// The geo array is indexed with the part type constant CENTER, whose value 0 is the one
		// slot that array has.
		m_acGeoPart[EMAP_PART_TYPE_CENTER]			= m_acGeoCenter;

		// Disabling the component stops Unity from calling its per-frame callbacks while the
		// fields and arrays remain readable, so the object serves only as a data holder after
		// Setup.
		enabled = false;
	}
}
