/*
 * Loads the map object and gimmick tables once, then for each action loads the prefabs the chosen
 * planet needs. It builds the placed objects, gimmicks, enemy nest and defense points under named
 * container GameObjects, and runs pooled drop items. Start must run first: it parses both tables
 * into arrays indexed by ID and registers the static instance that the static Easy* and Drop*
 * methods go through; with no instance those methods return a default or do nothing. For an
 * action, LoadActionObjectResources and LoadActionGimmickResources fill the prefab arrays and
 * raise the flags that the Add* builders check, and InitDropItem then fills the fixed drop pools
 * from those prefabs. Drop requests mostly reuse an idle pooled item or else recycle the one out
 * longest, and EndAction clears prefabs, flags and pooled items so the next action loads afresh.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Plain class, not a MonoBehaviour, so its Start is called by whatever owns it rather than by
/// Unity.
/// </summary>
public class ObjectManager
{


	// =======================================================================
	// 定数
	// =======================================================================
	// ドロップアイテムの生成限界数
	private const int DROP_ITEM_MAX			= 128;
	// ガジェット固定配置のID
	public const int STALL_POINT_ID			= 0;
	public const int ENEMY_HOUSE_POINT_ID	= 1;
	public const int STRONG_POINT_ID_MIN	= 2;

	// 回復アイテムの種類
	public const int HEAL_BORDER_S			= 50;
	/// <summary>
	/// Heal pools are chosen by thresholds: 500 or more (the literal the drop code uses, equal to
	/// HEAL_BORDER_L) goes to L, this value or more to M, and everything lower, including values
	/// under HEAL_BORDER_S, to S.
	/// </summary>
	public const int HEAL_BORDER_M			= 200;
	public const int HEAL_BORDER_L			= 500;
	// 経験値アイテムの種類
	public const int EXP_BORDER_01			= 0;
	/// <summary>
	/// These four borders form the table ExecDropEXPItem splits a total against, from the top down;
	/// the first entry of 0 means any positive remainder exceeds some entry, so the table index
	/// never falls below 0.
	/// </summary>
	public const int EXP_BORDER_02			= 10;
	public const int EXP_BORDER_03			= 100;
	public const int EXP_BORDER_04			= 500;

	/// <summary>
	/// EEXP_TYPE_MAX minus 1, that is 3, is the starting index into the EXP border table, the 500
	/// entry.
	/// </summary>
	public const int EEXP_TYPE_MIN			= 0;
	public const int EEXP_TYPE_01			= 0;
	public const int EEXP_TYPE_02			= 1;
	public const int EEXP_TYPE_03			= 2;
	public const int EEXP_TYPE_04			= 3;
	public const int EEXP_TYPE_MAX			= 4;	

	// 特殊アイテムの生成限界数
	public const int DROP_NORMAL_MAX		= 16;		// 通常
	/// <summary>
	/// Each pool array below is allocated at its matching size, and InitDropItem fills the normal,
	/// rare, EXP and heal pools to that full size when their prefabs are loaded.
	/// </summary>
	public const int DROP_RARE_MAX			= 8;		// レア
	public const int DROP_EXP01_MAX			= 16;		// EXP
	public const int DROP_EXP02_MAX			= 16;		// EXP
	public const int DROP_EXP03_MAX			= 8;		// EXP
	public const int DROP_EXP04_MAX			= 4;		// EXP
	public const int DROP_HEAL_S_MAX		= 8;		// ヒール
	public const int DROP_HEAL_M_MAX		= 8;		// ヒール
	public const int DROP_HEAL_L_MAX		= 4;		// ヒール
	/// <summary>
	/// Also serves as the "no empty slot" marker in GetEnableDropItemOther, which holds because
	/// m_acDropOther is allocated at exactly this length.
	/// </summary>
	public const int DROP_OTHER_MAX			= 8;		// その他

	
	private MapObjectDB				m_cObjectDataBase	= new MapObjectDB();	// オブジェクト関連のDataBaseオブジェクト.
	private MapGimmickDB			m_cGimmickDataBase	= new MapGimmickDB();	// ギミック関連のDataBaseオブジェクト.
	private bool					m_bInit				= false;				// ワンショット初期化用フラグ.
	private bool					m_bObjectInitialized= false;				// オブジェクト初期化フラグ.
	/// <summary>
	/// Indexed directly by object ID and sized to the largest ID plus one, with null slots for IDs
	/// absent from the table.
	/// </summary>
	private MapObjectData[]			m_acObjectData;								// オブジェクトデータ.
	/// <summary>
	/// Same indexing as m_acObjectData; only IDs the current planet places get a prefab, and
	/// EndAction clears them all.
	/// </summary>
	private GameObject[]			m_acObjectPrefab;							// オブジェクトプレハブ.

	private bool					m_bGimmickInitialized= false;				// ギミック初期化フラグ.
	/// <summary>
	/// Indexed directly by gimmick ID, sized to the largest ID plus one.
	/// </summary>
	private MapGimmickData[]		m_acGimmickData;							// ギミックデータ.
	/// <summary>
	/// Filled per action by LoadGimmickResources and LoadActionGimmickResources, and cleared by
	/// EndAction.
	/// </summary>
	private GameObject[]			m_acGimmickPrefab;							// ギミックプレハブ.

	/// <summary>
	/// Reset by StartAction; read and written only through the static Easy accessors here.
	/// </summary>
	private bool					m_bQuickTakeItem = false;					// 取得高速化フラグ.

	//!< オブジェクト削除リスト.
	private ObjectBreak[]			m_acObjectBreak;							// 壊れるオブジェクトリスト.

	//!< プレハブオブジェクト.
	private GameObject				m_cObjectSetPrefab;							// オブジェクト制御オブジェクト.
	private GameObject				m_cEnemyHousePrefab;						// 敵の巣オブジェクト.
	private GameObject				m_cStrongPointPrefab;						// 防衛ポイント Strongpoint. 

	//!< Object系の制御オブジェクト.
	private GameObject				m_cMapObjectSet = null;						// ObjectSet.
	private GameObject				m_cMapGimmickSet = null;					// ギミック.
	private GameObject				m_cGeoGimmickSet = null;					// Geoギミック.
	private GameObject				m_cWaveGimmickSet = null;					// Wave制御ギミック.
	private GameObject				m_cDropItemSet = null;						// ドロップアイテム達.

	private ObjectEnemyHouse		m_cEnemyHouse = null;						// 拠点ギミック.
	/// <summary>
	/// Indexed by area: AddStrongPoint stores each point at the index of its input position, which
	/// it also sets as m_nArea, so GetNearestStrongPoint can look one up by area ID; skipped
	/// entries stay null.
	/// </summary>
	private ObjectStrongPoint[]		m_acStrongPoint = null;						// 防衛ポイント Strongpoint
	private EDAMAGE_FLOOR_TYPE		m_eDamageFloorType;


	//!< ドロップアイテム群.
	private ObjectItem[]			m_acDropNormal = new ObjectItem[DROP_NORMAL_MAX];
	private ObjectItem[]			m_acDropRare = new ObjectItem[DROP_RARE_MAX];
	private ObjectItem[]			m_acDropExp01 = new ObjectItem[DROP_EXP01_MAX];
	private ObjectItem[]			m_acDropExp02 = new ObjectItem[DROP_EXP02_MAX];
	private ObjectItem[]			m_acDropExp03 = new ObjectItem[DROP_EXP03_MAX];
	private ObjectItem[]			m_acDropExp04 = new ObjectItem[DROP_EXP04_MAX];
	private ObjectItem[]			m_acDropHealS = new ObjectItem[DROP_HEAL_S_MAX];
	private ObjectItem[]			m_acDropHealM = new ObjectItem[DROP_HEAL_M_MAX];
	private ObjectItem[]			m_acDropHealL = new ObjectItem[DROP_HEAL_L_MAX];
	/// <summary>
	/// Unlike the other pools, InitDropItem never fills this one; GetEnableDropItemOther creates
	/// items into its empty slots on demand, so it can hold a mix of gimmick IDs.
	/// </summary>
	private ObjectItem[]			m_acDropOther = new ObjectItem[DROP_OTHER_MAX];
	private	bool					m_bObjectViewFlag = true;						// オブジェクトの描画フラグ
	/// <summary>
	/// Set by Start; every static method of this class reaches the instance through this field.
	/// </summary>
	static public ObjectManager		s_cInstance = null;

	//----------------------------------------------------------------------------------
	//! General作成処理(Monobehaviorで初期化できないものはここ).
	//----------------------------------------------------------------------------------
	public void		Start()
	{
		// One-shot guard: later calls leave the instance and the parsed tables untouched, so the
		// tables are not parsed again.
		if( m_bInit == false )
		{
			s_cInstance = this;

			// コーナー/オブジェクト/ギミック情報のロード.
			LoadMapObjectDB();
			LoadMapGimmickDB();

			// 初期化済み.
			m_bInit = true;
		}
	}

	//----------------------------------------------------------------------------------
	//! アクション遷移時の処理.
	//----------------------------------------------------------------------------------
	public void StartAction()
	{
		// 初期化.
		m_bQuickTakeItem = false;
	}


	//----------------------------------------------------------------------------------
	//! アクション終了時の処理.
	//----------------------------------------------------------------------------------
	public void EndAction()
	{
		int i;
		int num;

		// コーナー/オブジェクト関連.
		num = m_acObjectPrefab.Length;
		// Only prefab references are dropped; the ID-indexed data arrays from Start are kept, so
		// the next action can reload prefabs without reparsing. This loop needs Start to have
		// built the arrays, which a table with no rows leaves null.
		for( i=0; i<num; i++ ) 
		{
			m_acObjectPrefab[ i ] = null;
		}
		// With the flag cleared, AddMapObject returns early and GetMapObjectData returns null
		// until LoadActionObjectResources runs again.
		m_bObjectInitialized = false;

		// ギミック関連
		num = m_acGimmickPrefab.Length;
		for( i=0; i<num; i++ ) 
		{
			m_acGimmickPrefab[ i ] = null;
		}
		// Likewise AddMapGimmick and AddGeoGimmick return early until the gimmick flag is raised
		// again.
		m_bGimmickInitialized = false;

		// ドロップアイテムの破棄
		DestroyDropItem( m_acDropNormal );			// 通常
		DestroyDropItem( m_acDropRare );			// レア
		DestroyDropItem( m_acDropExp01 );			// EXP
		DestroyDropItem( m_acDropExp02 );			// EXP
		DestroyDropItem( m_acDropExp03 );			// EXP
		DestroyDropItem( m_acDropExp04 );			// EXP
		DestroyDropItem( m_acDropHealS );			// ヒール
		DestroyDropItem( m_acDropHealM );			// ヒール
		DestroyDropItem( m_acDropHealL );			// ヒール
		DestroyDropItem( m_acDropOther );			// その他

	}





	// ドロップアイテムの破棄
	public void DestroyDropItem( ObjectItem[] acDropItem )
	{
		// Destroys each pooled item's GameObject but leaves the array slots pointing at it;
		// InitDropItem overwrites every slot of any pool it refills.
		int nMax = acDropItem.Length;
		for( int index = 0; index < nMax; index++ )
		{
			if( acDropItem[ index ] != null )
			{
				GameObject.Destroy( acDropItem[ index ].gameObject );
			}
		}
	}


	//----------------------------------------------------------------------------------
	//! ドロップアイテムの作成[Action遷移時Create]
	//----------------------------------------------------------------------------------
	public void	InitDropItem()
	{
		// マップが作られていなければドロップもない
		if( m_acGimmickPrefab == null )
		{
			// Without a parsed gimmick table there are no prefab slots to draw from, so no pools
			// are built.
			return;
		}

		// ドロップアイテムセットオブジェクト作成
		if( m_cDropItemSet == null )
		{
			// Created once and kept across actions; every pooled item, including those
			// GetEnableDropItemOther creates later, is parented here, so that method relies on
			// this having run.
			m_cDropItemSet = new GameObject();
			m_cDropItemSet.name = "DropItemSet";
		}


		// 通常
		CreateDropItem( m_acDropNormal, (int)MapGimmickID.MAP_GIMMICK_ID.eGIMMICK_DROPITEM_NORMAL, m_cDropItemSet );

		// レア
		CreateDropItem( m_acDropRare, (int)MapGimmickID.MAP_GIMMICK_ID.eGIMMICK_DROPITEM_RARE, m_cDropItemSet );

		// EXP
		CreateDropItem( m_acDropExp01, (int)MapGimmickID.MAP_GIMMICK_ID.eGIMMICK_DROPITEM_EXP_01, m_cDropItemSet );
		// Each pool is filled to its full length now rather than on demand; the Other pool is not
		// built here.
		CreateDropItem( m_acDropExp02, (int)MapGimmickID.MAP_GIMMICK_ID.eGIMMICK_DROPITEM_EXP_02, m_cDropItemSet );
		CreateDropItem( m_acDropExp03, (int)MapGimmickID.MAP_GIMMICK_ID.eGIMMICK_DROPITEM_EXP_03, m_cDropItemSet );
		CreateDropItem( m_acDropExp04, (int)MapGimmickID.MAP_GIMMICK_ID.eGIMMICK_DROPITEM_EXP_04, m_cDropItemSet );

		// ヒール
		CreateDropItem( m_acDropHealS, (int)MapGimmickID.MAP_GIMMICK_ID.eGIMMICK_DROPITEM_POTION_S, m_cDropItemSet );
		CreateDropItem( m_acDropHealM, (int)MapGimmickID.MAP_GIMMICK_ID.eGIMMICK_DROPITEM_POTION_M, m_cDropItemSet );
		CreateDropItem( m_acDropHealL, (int)MapGimmickID.MAP_GIMMICK_ID.eGIMMICK_DROPITEM_POTION_L, m_cDropItemSet );	
	}

	//----------------------------------------------------------------------------------
	//! ドロップアイテムの作成
	//----------------------------------------------------------------------------------
	public void CreateDropItem( ObjectItem[] acDropItem, int nGimmickID, GameObject cParent )
	{
		// Fills every slot of the pool with a new instance of the gimmick's prefab, parented under
		// cParent and configured from the gimmick data. If the prefab was not loaded for this
		// action or the ID has no data row, the pool is left as it was. nGimmickID must lie within
		// the gimmick arrays.
		GameObject cNewObject = null;

		GameObject cPrefab = m_acGimmickPrefab[ nGimmickID ];
		MapGimmickData cGimmickData = m_acGimmickData[ nGimmickID ];

		int nMax = acDropItem.Length;

		if( cPrefab != null && cGimmickData != null )
		{
			// 生成
			for( int index = 0; index < nMax; index++ )
			{
				cNewObject = (GameObject)Object.Instantiate( cPrefab );
				cNewObject.transform.parent = cParent.transform;

				// A prefab without an ObjectItem component leaves a null slot, and the pool
				// searches skip null slots.
				acDropItem[ index ] = cNewObject.GetComponent< ObjectItem >();
				if( acDropItem[ index ] != null )
				{
					acDropItem[ index ].SettingParameter( cGimmickData );
				}

			}
		}
	}


	//----------------------------------------------------------------------------------
	//! Mapに依存しない汎用Object情報のロード.
	//----------------------------------------------------------------------------------
	public bool		LoadMapObjectDB()
	{
		// Parses the object table text and rebuilds m_acObjectData as an ID-indexed array; the
		// return value is the parse result, while the array is built from whatever rows the
		// database then holds.
		bool bRet = false;

		TextAsset cTextAsset = (TextAsset)Resources.Load( "object/data/map_object_db", typeof(TextAsset) );
		if( cTextAsset != null ) 
		{
			bRet = m_cObjectDataBase.LoadData( cTextAsset.text );
			if( bRet == false )
			{
				Debug.Log( "ObjectManager.LoadMapObjectDB() : Load Failed..." );
			}
		}

		// オブジェクト情報セット.
		if( m_cObjectDataBase != null && m_cObjectDataBase.m_cMapObjectData != null )
		{
			// A table with no rows leaves both arrays unallocated.
			int num = m_cObjectDataBase.m_cMapObjectData.data.Count;
			if( 0 < num )
			{
				// maxNo starts at 0, so the arrays always have at least one slot; IDs must be
				// non-negative. Example: IDs 1, 4 and 7 give arrays of length 8 with slots 0, 2,
				// 3, 5 and 6 left null.
				int maxNo = 0;
				List< MapObjectData >	pMapObjectData = m_cObjectDataBase.m_cMapObjectData.data;

				for( int i=0; i<num; i++ )
				{
					if( maxNo < pMapObjectData[ i ].GetID() )
					{
						maxNo = pMapObjectData[ i ].GetID();
					}
				}

				m_acObjectData		= new MapObjectData[ maxNo +1 ];
				m_acObjectPrefab	= new GameObject[ maxNo +1 ];

				for( int i=0; i<num; i++ )
				{
					// A duplicate ID overwrites the earlier entry, so the last row with that ID
					// wins.
					m_acObjectData[ pMapObjectData[ i ].ID ] = pMapObjectData[ i ];
				}
			}
		}
		return( bRet );
	}


	//----------------------------------------------------------------------------------
	//! アクション用オブジェクトのロード(選択されたコーナー限定).
	//----------------------------------------------------------------------------------
	public void		LoadActionObjectResources()
	{
		// 惑星のコーナー情報を取得.
		int nActionPlanetID		= GameParam.GetActionPlanetID();
		// Resolves the action planet to its object placement record and loads only the prefabs
		// that record lists; each step of this lookup chain is used directly, so the planet and
		// placement IDs must resolve.
		GalaxyManager cManager	= GalaxyManager.s_cInstance;
		PlanetData cPlanetData	= cManager.GetPlanetData( nActionPlanetID );
		int		objectPlaceID	= cPlanetData.GetObjectPlaceID();
		ObjectPlaceData cObjectPlaceData = cManager.GetObjectPlaceData( objectPlaceID );
		int[]	acID			= cObjectPlaceData.GetObjectID();
		int		num				= acID.Length;

		int		nID;
		string	cPath;
		GameObject cPrefab;
		for( int i = 0; i<num; i++ ) 
		{
			nID = acID[ i ];
			// ID 0 marks an empty entry and IDs with no table row are skipped; a repeated ID just
			// loads the same prefab again.
			if( nID == 0 || m_acObjectData[ nID ] == null )
			{
				continue;
			}

			// プレハブロード
			cPath = "object/" + m_acObjectData[ nID ].GetPrefabName();
			// Prefab names are relative to the Resources "object" folder; a missing prefab is
			// reported through DBGScrLog and leaves its slot null.
			cPrefab	= Resources.Load( cPath ) as GameObject;
			if( cPrefab != null )
			{
				m_acObjectPrefab[ nID ] = cPrefab;
			}
			else
			{
				DBGScrLog.DrawError( "Broken Object Prefeb ... [OBJ] " + cPath );
			}
		}

		// 特殊オブジェクトのロード
		m_cObjectSetPrefab = (GameObject)Resources.Load( "object/1.0.0/ObjectSet" );

		// Raised even if some prefabs failed to load, which opens AddMapObject and
		// GetMapObjectData.
		m_bObjectInitialized = true;
	}



	//----------------------------------------------------------------------------------
	//! ギミック情報ロード.
	//----------------------------------------------------------------------------------
	public bool		LoadMapGimmickDB()
	{
		// Same scheme as LoadMapObjectDB, applied to the gimmick table and its two arrays.
		bool bRet = false;

		TextAsset cTextAsset = (TextAsset)Resources.Load( "object/data/map_gimmick_db", typeof(TextAsset) );
		if( cTextAsset != null ) 
		{
			bRet = m_cGimmickDataBase.LoadData( cTextAsset.text );
			if( bRet == false )
			{
				Debug.Log( "ObjectManager.LoadMapObjectDB() : Load Failed..." );
			}
		}

		// ギミック情報セット.
		if( m_cGimmickDataBase != null && m_cGimmickDataBase.m_cMapGimmickData != null )
		{
			int num = m_cGimmickDataBase.m_cMapGimmickData.data.Count;
			if( 0 < num )
			{
				int maxNo = 0;
				List< MapGimmickData >	pMapGimmickData = m_cGimmickDataBase.m_cMapGimmickData.data;

				for( int i=0; i<num; i++ )
				{
					if( maxNo < pMapGimmickData[ i ].GetID() )
					{
						maxNo = pMapGimmickData[ i ].GetID();
					}
				}

				m_acGimmickData		= new MapGimmickData[ maxNo +1 ];
				m_acGimmickPrefab	= new GameObject[ maxNo +1 ];

				for( int i=0; i<num; i++ )
				{
					m_acGimmickData[ pMapGimmickData[ i ].ID ] = pMapGimmickData[ i ];
				}
				// Unlike the object side, the gimmick flag is raised here as soon as the table has
				// rows, before any gimmick prefab is loaded.
				m_bGimmickInitialized = true;
			}
		}
		return( bRet );
	}



	//----------------------------------------------------------------------------------
	//! アクション用ギミックのロード
	//----------------------------------------------------------------------------------
	public void		LoadGimmickResources( int[] anGimmickID )
	{
		// Loads prefabs for a list of gimmick IDs into the ID-indexed prefab array by the same
		// rules as the object loader: ID 0 and IDs without a row are skipped, and a missing prefab
		// is reported and leaves its slot null.
		int num = anGimmickID.Length;
		int nID;
		string	cPath;
		GameObject cPrefab;
		for( int i = 0; i<num; i++ ) 
		{
			nID = anGimmickID[ i ];
			if( nID == 0 || m_acGimmickData[ nID ] == null )
			{
				continue;
			}

			// プレハブロード
			cPath = "object/" + m_acGimmickData[ nID ].GetPrefabName();
			cPrefab	= Resources.Load( cPath ) as GameObject;
			if( cPrefab != null )
			{
				m_acGimmickPrefab[ nID ] = cPrefab;
			}
			else
			{
				DBGScrLog.DrawError( "Broken Object Gimmick ... [OBJ] " + cPath );
			}
		}
	}

	
	//----------------------------------------------------------------------------------
	//! アクション用オブジェクトのロード(選択されたアクティブギミック限定).
	//----------------------------------------------------------------------------------
	public void		LoadActionGimmickResources()
	{
		// 惑星のコーナー情報を取得.
		int nActionPlanetID		= GameParam.GetActionPlanetID();
		// The action planet's three placement tables, for action, geo and treasure gimmicks, each
		// pass their ID list to LoadGimmickResources, so treasure chests load through the same
		// gimmick arrays.
		GalaxyManager cManager	= GalaxyManager.s_cInstance;
		PlanetData cPlanetData	= cManager.GetPlanetData( nActionPlanetID );

			// Actionギミック
			int		gimPlaceID	= cPlanetData.GetGimmickObjectPlaceID();
			GimmickPlaceData cGimObjectPlaceData = cManager.GetGimmickPlaceData( gimPlaceID );
			LoadGimmickResources( cGimObjectPlaceData.GetGimmickID() );

		// Geoギミック
		int		geoPlaceID	= cPlanetData.GetGimmickGeoPlaceID();
		GeoPlaceData cGeoObjectPlaceData = cManager.GetGeoPlaceData( geoPlaceID );
		LoadGimmickResources( cGeoObjectPlaceData.GetGimmickID() );

		// 宝箱(擬似ギミック)
		int		treePlaceID	= cPlanetData.GetTreasurePlaceID();
		TreasurePlaceData cTreObjectPlaceData = cManager.GetTreasurePlaceData( treePlaceID );
		LoadGimmickResources( cTreObjectPlaceData.GetGimmickID() );

		// 特殊ギミック
		int	gimmickMax = m_acGimmickData.Length;
		EOBJECT_TYPE eData;

		string	cPath;
		GameObject cPrefab;
		// Every gimmick of item, attack or skull type is loaded whatever the planet places, so
		// that InitDropItem and GetEnableDropItemOther find the drop prefabs they instantiate.
		for( int i = 0; i<gimmickMax; i++ ) 
		{
			if( m_acGimmickData[ i ] != null )
			{
				// 特殊オブジェクトのみ生成
				eData = (EOBJECT_TYPE)m_acGimmickData[ i ].GetGimmickType();
				if( eData == EOBJECT_TYPE.eOBJECT_TYPE_ITEM || 
					eData == EOBJECT_TYPE.eOBJECT_TYPE_ATTACK || 
					eData == EOBJECT_TYPE.eOBJECT_TYPE_SKULL )
				{
					cPath = "object/" + m_acGimmickData[ i ].GetPrefabName();
					cPrefab	= Resources.Load( cPath ) as GameObject;
					if( cPrefab != null )
					{
						m_acGimmickPrefab[ i ] = cPrefab;
					}
					else
					{
						DBGScrLog.DrawError( "Broken Object Gimmick ... [OBJ] " + cPath );
					}
				}
			}
		}

		// バリケードロード
		int nBarID = cPlanetData.GetBarricadeID();
		// A barricade ID of 0 means the planet has none; the nest and defense point prefabs that
		// follow are loaded for every planet.
		if( nBarID != 0 ) 
		{
			// プレハブロード
			cPath = "object/" + m_acGimmickData[ nBarID ].GetPrefabName();
			cPrefab	= Resources.Load( cPath ) as GameObject;
			if( cPrefab != null )
			{
				m_acGimmickPrefab[ nBarID ] = cPrefab;
			}
			else
			{
				DBGScrLog.DrawError( "Broken Object Gimmick ... [OBJ] " + cPath );
			}
		}

		// 拠点ギミックのロード
		m_cEnemyHousePrefab  = (GameObject)Resources.Load( "object/1.0.0/gim_common/gim_enemy_house" );

		// 防衛ポイント gim_strong_point.
		m_cStrongPointPrefab = (GameObject)Resources.Load( "object/1.0.0/gim_common/gim_strong_point" );

		// ギミックフラグオン
		m_bGimmickInitialized = true;
	}


	//----------------------------------------------------------------------------------
	//! Object情報も返す.
	//----------------------------------------------------------------------------------
	public MapObjectData[] GetMapObjectData()
	{
		// Returns the shared ID-indexed array itself, not a copy, or null before the action
		// objects are loaded and after EndAction.
		if( m_bObjectInitialized )
		{
			return(	m_acObjectData );
		}
		return( null );
	}

	//----------------------------------------------------------------------------------
	//! Gimmick情報も返す.
	//----------------------------------------------------------------------------------
	public MapGimmickData[] GetMapGimmickData()
	{
		if( m_bObjectInitialized )
		{
			return(	m_acGimmickData );
		}
		return( null );
	}

	//----------------------------------------------------------------------------------
	//! 敵の拠点を返す.
	//----------------------------------------------------------------------------------
	public ObjectEnemyHouse GetEnemyHouse()
	{
		return( m_cEnemyHouse );
	}

	//----------------------------------------------------------------------------------
	//! 敵の拠点が壊れているかどうか.
	//----------------------------------------------------------------------------------
	public bool GetEnemyHouseBroken()
	{
		// With no nest placed this reports true.
		if( m_cEnemyHouse != null )
		{
			return( m_cEnemyHouse.GetEnemyHouseBroken() );
		}
		return( true ); 
	}

	//----------------------------------------------------------------------------------
	//! 状態をセットする.
	//----------------------------------------------------------------------------------
	static public void	EasySetDamageFloorType( int nType )
	{
		// With no instance the value is dropped, and a later EasyGetDamageFloorType returns
		// eDAMAGE_FLOOR_MIN.
		if( s_cInstance != null )
		{
			s_cInstance.m_eDamageFloorType = (EDAMAGE_FLOOR_TYPE)nType;
		}
	}

	//----------------------------------------------------------------------------------
	//! 状態を返す.
	//----------------------------------------------------------------------------------
	static public EDAMAGE_FLOOR_TYPE EasyGetDamageFloorType()
	{
		if( s_cInstance == null )
		{
			return( EDAMAGE_FLOOR_TYPE.eDAMAGE_FLOOR_MIN );
		}
		return( s_cInstance.m_eDamageFloorType );
	}
	//----------------------------------------------------------------------------------
	//! 防衛ポイント情報を返す.
	//----------------------------------------------------------------------------------
	static public ObjectStrongPoint[] EasyGetStrongPoint()
	{
		if( s_cInstance == null )
		{
			return( null );
		}
		return( s_cInstance.GetStrongPoint() );
	}

	//----------------------------------------------------------------------------------
	//! 防衛ポイント情報を返す.
	//----------------------------------------------------------------------------------
	public ObjectStrongPoint[] GetStrongPoint()
	{
		return( m_acStrongPoint );
	}

	//----------------------------------------------------------------------------------
	//! 防衛ポイントの数を返す.
	//----------------------------------------------------------------------------------
	static public int EasyGetStrongPointNum()
	{
		if( s_cInstance == null )
		{
			return( 0 );
		}

		return( s_cInstance.GetStrongPointNum() );
	}


	//----------------------------------------------------------------------------------
	//! 防衛ポイントの数を返す.
	//----------------------------------------------------------------------------------
	public int GetStrongPointNum()
	{
		// Counts only filled slots, so areas AddStrongPoint left empty are excluded. Example:
		// input strengths 1, 0, 7, 4, 2 fill three slots and give 3.
		if( s_cInstance == null )
		{
			return( 0 );
		}

		if( m_acStrongPoint == null )
		{
			return( 0 );
		}

		int nCount = 0;
		int nArrayMax = m_acStrongPoint.Length;
		for( int index = 0; index < nArrayMax; index++ )
		{
			if( m_acStrongPoint[ index ] != null )
			{
				nCount++;
			}
		}

		return( nCount );
	}


	//----------------------------------------------------------------------------------
	//! 指定したタイプの防衛ポイントの数を返す.
	//----------------------------------------------------------------------------------
	static public int EasyGetStrongPointTypeNum( int nStrongType )
	{
		if( s_cInstance == null )
		{
			return( 0 );
		}

		return( s_cInstance.GetStrongPointTypeNum( nStrongType ) );
	}


	//----------------------------------------------------------------------------------
	//! 指定したタイプの防衛ポイントの数を返す.
	//----------------------------------------------------------------------------------
	public int GetStrongPointTypeNum( int nStrongType )
	{
		int nCount = 0;
		int nArrayMax = 0;
		if( m_acStrongPoint == null )
		{
			return( 0 );
		}

		nArrayMax = m_acStrongPoint.Length;
		// -1 asks for every slot and returns the array length, empty slots included; with
		// strengths 1, 0, 7, 4, 2 that is 5.
		if( nStrongType == -1 )
		{
			return( nArrayMax );
		}

		for( int index = 0; index < nArrayMax; index++ )
		{
			// Compares the stored strength, so rare nests (input 7, stored as 3) count as type 3.
			if( m_acStrongPoint[ index ] != null && 
				m_acStrongPoint[ index ].m_nStrength == nStrongType )
			{
				nCount++;
			}
		}
		return( nCount );
	}






	//----------------------------------------------------------------------------------
	//! 指定位置のエリアの防衛ポイントを返す.
	//----------------------------------------------------------------------------------
	public ObjectStrongPoint GetNearestStrongPoint( ref Vector3 vPosition )
	{
		// No distance comparison is made: the position is mapped to an area ID and the point at
		// that index is returned, which AddStrongPoint made equal to the area. Areas 0 to 254 are
		// accepted, m_acStrongPoint must already exist for them, and an area past the array logs
		// an error and gives null, as do a missing MapManager and an empty slot.
		MapManager cManager = MapManager.s_cInstance;
		if( cManager != null )
		{
			int nArea = cManager.GetAreaID( ref vPosition );
			if( nArea >=0 && nArea < 255 )
			{
				if( nArea >= m_acStrongPoint.Length )
				{
					DBGLog.Error( "[ERROR] ObjectManager::GetNearestStrongPoint() : Array is over... [ID] " + nArea + " [NUM] "+ m_acStrongPoint.Length );
				}
				else
				{
					return( m_acStrongPoint[ nArea ] );
				}
			}
		}

		return( null );
	}

	//----------------------------------------------------------------------------------
	//! ObjectBreak情報を返す.
	//----------------------------------------------------------------------------------
	static public ObjectBreak[] EasyGetObjectBreak()
	{
		// Returns the array built by the most recent AddMapGimmick call, or null before any call.
		if( s_cInstance == null )
		{
			return( null );
		}
		return( s_cInstance.m_acObjectBreak );
	}



	//----------------------------------------------------------------------------------
	//! 敵の巣のギミックの追加.
	//----------------------------------------------------------------------------------
	public void AddEnemyHouse( ref Vector3 vPosition )
	{
		// 制御オブジェクト作る.
		if( m_cWaveGimmickSet == null )
		{
			// The wave container is shared with AddStrongPoint; whichever runs first creates it.
			m_cWaveGimmickSet = new GameObject();
			m_cWaveGimmickSet.name = "WaveGimmickSet";
		}

		// オブジェクト作成
		GameObject cGO = (GameObject)Object.Instantiate( m_cEnemyHousePrefab, vPosition, GlobalParam.qIdentity );

		// ペアレント化
		cGO.transform.parent = m_cWaveGimmickSet.transform;

		// パラメータ設定
		ObjectEnemyHouse cEnemyHouse = cGO.GetComponent<ObjectEnemyHouse>();
		// Only the last nest added is kept for GetEnemyHouse and SetObjectView, while earlier ones
		// stay under the wave container. The nest prefab comes from LoadActionGimmickResources.
		if( cEnemyHouse != null )
		{
			// 設定
			cEnemyHouse.SettingEnemyHouseParameter();

			m_cEnemyHouse = cEnemyHouse;
		}
	}



	//----------------------------------------------------------------------------------
	//! 防衛ポイント Strongpointの追加.
	//----------------------------------------------------------------------------------
	public void AddStrongPoint( Vector3[] avPosition, int[] anStrength, int[] anCustomerID , int nNestLife, int nRareNestLife )
	{
		// 制御オブジェクト作る.
		if( m_cWaveGimmickSet == null )
		{
			m_cWaveGimmickSet = new GameObject();
			m_cWaveGimmickSet.name = "WaveGimmickSet";
		}

		// Positions and strengths are parallel arrays indexed alike, and the strength array must
		// be at least as long as the positions. An empty position list logs a warning and keeps
		// the previous points.
		int nMax = avPosition.Length;
		if( nMax == 0 )
		{
			Debug.LogWarning( "[WARNING] Failed Strong Point" );
			return;
		}

		// Replaces the previous array, so earlier points drop out of every lookup here while their
		// GameObjects stay under the wave container.
		m_acStrongPoint = new ObjectStrongPoint[ nMax ];


		ObjectStrongPoint[] pStrongPoint = m_acStrongPoint;
		// Each point is created at its given position with the map rotation applied to it alone.
		Quaternion qRotate = MapManager.EasyGetMapRotate();
		GameObject cGO = null;
		ObjectStrongPoint cStrongPoint = null;

		// One parameter object serves every point; all four fields are rewritten before each
		// SettingPointParameter call.
		StrongPointParameter parameter = new StrongPointParameter();
		for( int index = 0; index < nMax; index++ )
		{
			// Strength 0 marks an area with no point, and 4, 5 and 6 are skipped as well; those
			// slots stay null.
			if( anStrength[ index ] == 0 )
			{
				continue;
			}

			if( anStrength[ index ] == 4 || anStrength[ index ] == 5 || anStrength[ index ] == 6 )
			{
				continue;
			}
			// オブジェクト作成
			cGO = (GameObject)Object.Instantiate( m_cStrongPointPrefab, avPosition[ index ], qRotate );
			cGO.transform.parent = m_cWaveGimmickSet.transform;

			cStrongPoint = cGO.GetComponent<ObjectStrongPoint>();
			if( cStrongPoint != null )
			{
				// パラメータ設定
				parameter.m_nArea		= index;

				// Input 7 becomes a rare nest: stored strength 3, nest type 2 and the rare nest
				// life. Any other kept value is stored as given, with nest type 0 and the normal
				// life. Example: inputs 2 and 7 store strengths 2 and 3.
				if( anStrength[ index ] == 7 )
				{
					// レア巣
					parameter.m_nStrength		= 3;
					parameter.m_nNestType		= 2;
					parameter.m_nEnemyNestLife	= nRareNestLife;
				}
				else
				{
					// ノーマル巣
					parameter.m_nStrength		= anStrength[ index ];
					parameter.m_nNestType		= 0;
					parameter.m_nEnemyNestLife	= nNestLife;
				}

				cStrongPoint.SettingPointParameter( ref parameter );

				pStrongPoint[ index ] = cStrongPoint;
			}
		}
	}



	//----------------------------------------------------------------------------------
	//! 防衛ポイント達成レート.
	//----------------------------------------------------------------------------------
	public float GetStrongPointRate()
	{
		// Share of slots whose stored strength is 3, divided by the full array length including
		// empty slots. Example: strengths 1, 0, 7, 4, 2 give one point at 3 (the rare nest) out of
		// 5, so 0.2. Before AddStrongPoint the result is 0.
		if( m_acStrongPoint != null )
		{
			ObjectStrongPoint[] anStrongPoint = m_acStrongPoint;
			float	fMax	= anStrongPoint.Length;
			float	fCount	= 0;
			for( int index = 0; index < fMax; index++ )
			{
				if( anStrongPoint[ index ] != null && 
					anStrongPoint[ index ].m_nStrength == 3 )
				{
					fCount++;
				}
			}

			return( ( fCount / fMax ) );
		}

		return( 0 );
	}


	//----------------------------------------------------------------------------------
	//! ギミックをグループ化する
	//----------------------------------------------------------------------------------
	static public void EasyAddGimmickGroup( GameObject cGO )
	{
		if( s_cInstance != null )
		{
			s_cInstance.AddGimmickGroup( cGO );
		}
	}
	public void AddGimmickGroup( GameObject cGO )
	{
		if( cGO == null )
		{
			DBGLog.Error( "[ERROR] ObjectManager.AddGimmickGroup() : GameObject is null..." );
			return;
		}

		// グループオブジェクト検索
		GameObject cGroup = GameObject.Find( "Group_Gimmick" );
		// Looked up by name on every call so all grouped gimmicks share one parent;
		// GameObject.Find only sees active objects, so an inactive group leads to a second one
		// being made.
		if( cGroup == null )
		{
			// グループオブジェクトがないので作る
			cGroup = new GameObject();
			if( cGroup == null )
			{
				DBGLog.Error( "[ERROR] ObjectManager.AddGimmickGroup() : new error..." );
				return;
			}
			cGroup.name = "Group_Gimmick";
		}
		cGO.transform.parent = cGroup.transform;
	}


	//----------------------------------------------------------------------------------
	//! ギミックのプレハブ取得
	//----------------------------------------------------------------------------------
	static public GameObject EasyGetGimmickPrefab( int nGimmickID )
	{
		if( s_cInstance != null )
		{
			return( s_cInstance.GetGimmickPrefab( nGimmickID ) );
		}
		return( null );
	}
	public GameObject GetGimmickPrefab( int nGimmickID )
	{
		// ID 0 counts as no gimmick; out-of-range IDs and slots not loaded this action give null.
		if( m_acGimmickPrefab != null && nGimmickID > 0 && nGimmickID < m_acGimmickPrefab.Length )
		{
			return( m_acGimmickPrefab[ nGimmickID ] );
		}
		return( null );
	}

	//----------------------------------------------------------------------------------
	//! Object制御GameObjectを作成.
	//----------------------------------------------------------------------------------
	public void	AddMapObject( PlaceObjectInfo[] acObjectInfo )
	{
		// Does nothing until LoadActionObjectResources has run; each placed ID must have had its
		// prefab loaded for this planet.
		if( m_bObjectInitialized == false )
		{
			return;
		}

		if( acObjectInfo == null )
		{
			return;
		}

		// 制御オブジェクト作る.
		if( m_cMapObjectSet == null )
		{
			// The ObjectSet prefab is instantiated once at the origin and reused by later calls;
			// its transform receives the map rotation after the objects are added.
			m_cMapObjectSet = (GameObject)Object.Instantiate( m_cObjectSetPrefab, GlobalParam.vZero, GlobalParam.qIdentity ); 
		}

		// カウンタの制限.
		int maxNum = acObjectInfo.Length;
		int nID = 0;
		float	fScale = 1;
		Vector3 vPosition = GlobalParam.vZero;
		Quaternion qRotate = GlobalParam.qIdentity;

		PlaceObjectInfo info	= null;
		GameObject cNewObject = null;
		// Null, disabled and -1 entries are skipped and the loop goes on, whereas the gimmick
		// loops stop at the first null.
		for( int i = 0; i < maxNum; i++ ) 
		{
			info = acObjectInfo[ i ];
			if( info == null )
			{
				continue;
			}
			// このデータを使うかどうか.
			if( info.m_bEnable == false )
			{
				continue;
			}

			// 何もいないもの.
			if( info.m_nObjectID == -1 )
			{
				continue;
			}

			// オブジェクト情報.
			nID			= info.m_nObjectID;
			vPosition	= info.m_vPosition;
			qRotate		= info.m_qRotate;
			fScale		= info.m_fScale;
			// Created at its world pose, then reparented; assigning transform.parent keeps the
			// world pose, so the rotation later set on the container turns every object about the
			// origin.
			cNewObject	= (GameObject)Object.Instantiate( m_acObjectPrefab[ nID ], vPosition, qRotate );
			if( cNewObject == null )
			{
				Debug.Log( "ObjectManager.AddMapObject() : Create Object Failed" );
				continue;
			}
			cNewObject.transform.parent = m_cMapObjectSet.transform;

			// A single stored factor gives uniform scale.
			cNewObject.transform.localScale = new Vector3( fScale, fScale, fScale );
		}

		// 回転する.
		m_cMapObjectSet.transform.rotation = MapManager.EasyGetMapRotate();

		// CombineMultiMeshSet処理.
		//  -> 複数のMeshFilterとかを結合.
		CombineMultiMeshSet cMultiMeshSet = m_cMapObjectSet.GetComponent< CombineMultiMeshSet >();
		// Mesh merging and child cleanup are done by the container's CombineMultiMeshSet component
		// once every object is parented and rotated; without that component the individual objects
		// remain as they are.
		if( cMultiMeshSet != null )
		{
			cMultiMeshSet.ExecCombineMeshSet();
			cMultiMeshSet.DeleteChildrenForObject();
		}
	}


	//----------------------------------------------------------------------------------
	//! ギミック制御GameObjectを作成
	//----------------------------------------------------------------------------------
	public void	AddMapGimmick( PlaceGimmickInfo[] acGimmickInfo, bool bRotate )
	{
		// Does nothing until the gimmick table is loaded; bRotate decides whether the whole
		// gimmick container takes the map rotation.
		if( m_bGimmickInitialized == false )
		{
			return;
		}

		if( acGimmickInfo == null )
		{
			return;
		}

		// 制御オブジェクト作る.
		if( m_cMapGimmickSet == null )
		{
			m_cMapGimmickSet = new GameObject();
			m_cMapGimmickSet.name = "MapGimmickSet";
		}

		// カウンタの制限.
		int maxNum = acGimmickInfo.Length;

		int nID = 0;

		Vector3 vPosition = GlobalParam.vZero;
		Quaternion qRotate = GlobalParam.qIdentity;


		PlaceGimmickInfo info =	null;
		GameObject	cNewObject = null;
		MapGimmickData cGimmickData = null;

		// 特殊ギミック(壊すと床が降りる&爆発系)
		List< ObjectBreak > cBreakList = new List< ObjectBreak >( maxNum );

		for( int i=0; i<maxNum; i++ )
		{
			info = acGimmickInfo[ i ];
			if( info == null )
			{
				// A null entry ends the scan, so entries after it are ignored.
				break;
			}

			// このデータを使うかどうか.
			if( info.m_bEnable == false )
			{
				continue;
			}
			// 何もいないもの.
			if( info.m_nGimmickID == -1 )
			{
				continue;
			}

			// データ,.
			nID			= info.m_nGimmickID;
			vPosition	= info.m_vPosition;

			// qRotate is never reassigned, so each gimmick starts unrotated and any rotation comes
			// from the container when bRotate is true.
			cNewObject	= (GameObject)Object.Instantiate( m_acGimmickPrefab[ nID ], vPosition, qRotate );
			if( cNewObject == null )
			{
				Debug.Log( "ObjectManager.AddMapGimmick() : Create Gimmick Failed" );
				continue;
			}

			ObjectBase	cBase	= cNewObject.GetComponent< ObjectBase >();
			cGimmickData		= m_acGimmickData[ nID ];
			if( cBase != null && cGimmickData != null )
			{
				cBase.SettingParameter( m_acGimmickData[ nID ] );
				cBase.SettingEffectiveValue( info.m_nEfValue );

				EOBJECT_TYPE eType = (EOBJECT_TYPE)cGimmickData.GetGimmickType();
				if( eType == EOBJECT_TYPE.eOBJECT_TYPE_BREAK || eType == EOBJECT_TYPE.eOBJECT_TYPE_BARRICADE )
				{
					// Breakable and barricade gimmicks are collected for EasyGetObjectBreak.
					cBreakList.Add( cBase as ObjectBreak );
				}
			}

			cNewObject.transform.parent = m_cMapGimmickSet.transform;
		}

		if( bRotate )
		{
			m_cMapGimmickSet.transform.rotation = MapManager.EasyGetMapRotate();
		}
		// Replaced on every call, so only the last call's breakables are returned.
		m_acObjectBreak = cBreakList.ToArray();
	}

	//----------------------------------------------------------------------------------
	//! Geoギミックの生成
	//----------------------------------------------------------------------------------
	public void	AddGeoGimmick( PlaceGeoGimmickInfo[] acGimmickInfo )
	{
		// Geo gimmicks are built from a byte grid rather than a position: each one receives its
		// geometry, data and effective value, then the map rotation on its own transform, then
		// mesh combining.
		if( m_bGimmickInitialized == false )
		{
			return;
		}

		if( acGimmickInfo == null )
		{
			return;
		}

		// 制御オブジェクト作る.
		if( m_cGeoGimmickSet == null )
		{
			m_cGeoGimmickSet = new GameObject();
			m_cGeoGimmickSet.name = "GeoGimmickSet";
		}

		// カウンタの制限.
		int maxNum = acGimmickInfo.Length;

		int nID = 0;
		byte[,] cGeomet = null;

		PlaceGeoGimmickInfo info =	null;
		ObjectGeoBase		cBase = null;
		GameObject cNewObject = null;

		// マップの回転
		Quaternion rotate = MapManager.EasyGetMapRotate();

		for( int i=0; i<maxNum; i++ )
		{
			info = acGimmickInfo[ i ];
			if( info == null )
			{
				// As in AddMapGimmick, a null entry ends the scan.
				break;
			}

			// このデータを使うかどうか.
			if( info.m_bEnable == false )
			{
				continue;
			}
			// 何もいないもの.
			if( info.m_nGimmickID == -1 )
			{
				continue;
			}

			// データ,.
			nID			= info.m_nGimmickID;
			cGeomet		= info.m_anMap;
			// 位置・方向は関係ない。

			cNewObject	= (GameObject)Object.Instantiate( m_acGimmickPrefab[ nID ] );
			if( cNewObject == null )
			{
				Debug.Log( "ObjectManager.AddGeoGimmick() : Create Gimmick Failed" );
				continue;
			}

			cBase = cNewObject.GetComponent< ObjectGeoBase >();
			if( cBase != null )
			{
				cBase.CreateGeoObject( cGeomet );
				cBase.SettingParameter( m_acGimmickData[ nID ] );
				cBase.SettingEffectiveValue( info.m_nEfValue );
			}

			cNewObject.transform.rotation = rotate;

			// CombineMultiMeshSet処理.
			//  -> 複数のMeshFilterとかを結合.
			cBase.ExecCombineMeshSet();
			cNewObject.transform.parent = m_cGeoGimmickSet.transform;
		}
	}



	//----------------------------------------------------------------------------------
	//! ドロップアイテムで使えるオブジェクトを返す
	//----------------------------------------------------------------------------------
	public ObjectItem GetEnableDropItem( ObjectItem[] acDropItem )
	{
		// The first non-null item that is not currently dropped is reused. If none is idle, the
		// non-boss drop with the longest exec time is taken via TakeItem and returned. Example:
		// exec times 2.0, 5.5 and 3.1 with none idle select index 1. If every item is a boss drop,
		// index 0 is recycled.
		int num = acDropItem.Length;
		int number = 0;
		float maxTime = 0.0f;
		bool enable = false;

		ObjectItem obj = null;

		for( int i=0; i<num; ++i )
		{
			obj = acDropItem[i];
			if( obj == null )
			{
				continue;
			}

			if( obj.GetDropExec() == false )
			{
				number = i;
				enable = true;
				break;
			}

			if( obj.GetBossDrop() == false )
			{
				if( obj.GetExecTime() > maxTime )
				{
					maxTime = obj.GetExecTime();
					number = i;
				}
			}
		}

		// An empty pool has nothing to hand out.
		if( acDropItem[ number ] == null )
		{
			return( null );
		}

		if( enable == false )	// 両方満杯時・最も長く地面に落ちている物を削除	
		{
			acDropItem[ number ].TakeItem();
		}

		return( acDropItem[ number ] );
	}
	public ObjectItem GetEnableDropItemOther( ObjectItem[] acDropItem, int nGimmickID )
	{
		// Works on the shared Other pool, whose slots hold mixed gimmick IDs: it notes the lowest
		// empty slot and looks only at items of the requested ID, reusing an idle one at once.
		// Failing that, an empty slot gets a new instance of that gimmick's prefab, so the pool
		// grows before anything is recycled; with no empty slot, the longest-out item of that ID
		// is recycled, and if there is none null is returned.
		int num = acDropItem.Length;
		int number = 0;
		// Starts at the pool length, meaning no empty slot has been found yet.
		int nullNumber = DROP_OTHER_MAX;
		float maxTime = 0.0f;
		bool enable = false;
		bool useEmpty = false;

		ObjectItem obj = null;

		// 同じオブジェクトで分析
		for( int i=0; i<num; ++i )
		{
			obj = acDropItem[i];
			if( obj == null )
			{
				if( i < nullNumber )
				{
					nullNumber = i;
				}
			}
			else if( obj.GetGimmickID() == nGimmickID )
			{
				// 同じ種類のドロップアイテムが存在の場合
				if( obj.GetDropExec() == false )
				{
					// 今回のドロップではない
					// 使われていないオブジェクトを見つける
					number = i;
					enable = true;
					break;
				}

				// 既に出現中の場合は最も長く地面にあるものを返す
				if( obj.GetExecTime() > maxTime )
				{
					maxTime = obj.GetExecTime();
					number = i;
				}
				useEmpty = true;

			}
			
		}

		// 未使用領域が指定のオブジェクトで一杯の場合は新規作成を行なえない
		if( enable == false )
		{
			if( nullNumber != DROP_OTHER_MAX )
			{
				// 指定のドロップアイテムが見つからなかったので作る
				GameObject cNewObject = null;
				// Needs the prefab loaded by LoadActionGimmickResources and the DropItemSet
				// container created by InitDropItem.
				GameObject cPrefab = m_acGimmickPrefab[ nGimmickID ];
				MapGimmickData cGimmickData = m_acGimmickData[ nGimmickID ];

				if( cPrefab != null && cGimmickData != null )
				{
					// 生成
					cNewObject = (GameObject)Object.Instantiate( cPrefab );
					cNewObject.transform.parent = m_cDropItemSet.transform;

					// ドロップアイテム生成
					acDropItem[ nullNumber ] = cNewObject.GetComponent< ObjectItem >();
					if( acDropItem[ nullNumber ] != null )
					{
						acDropItem[ nullNumber ].SettingParameter( cGimmickData );
					}
					number = nullNumber;
				}
				else
				{
					DBGLog.Print( "Failed Create Break Object Drop Item [ Not Found Data ]..." );
					return( null );
				}
			}
			else
			{
				// useEmpty is set once any item of the requested ID was seen, and number then
				// holds the longest-out one. Example: a full pool of 8 with three items of this ID
				// out for 1.0, 4.0 and 2.5 recycles the 4.0 item.
				if( useEmpty )
				{
					acDropItem[ number ].TakeItem();
				}
				else
				{
					DBGLog.Print( "Failed Create Break Object Drop Item [ Not Found Space ]..." );
					return( null );
				}
			}
		}

		return( acDropItem[ number ] );
	}

	//----------------------------------------------------------------------------------
	//! 指定した場所へアイテムをドロップ
	//----------------------------------------------------------------------------------
	static public ObjectItem DropItem( ref Vector3 vPos, ref Vector3 vAccel, int nFoodID, bool bBossDrop = false )
	{
		if( s_cInstance != null )
		{
			return( s_cInstance.ExecDropItem( ref vPos, ref vAccel, nFoodID, bBossDrop ) );
		}
		return( null );
	}
	public ObjectItem ExecDropItem( ref Vector3 vPos, ref Vector3 vAccel, int nFoodID, bool bBossDrop )
	{
		// DB取得
		ShopDatabaseManager cDBmanager = ShopDatabaseManager.GetInstance();
		if( cDBmanager == null )
		{
			return( null );
		}

		ShopFood cFood = cDBmanager.GetFood( nFoodID );
		if( cFood == null )
		{
			return( null );
		}

		// DBからドロップ先を判別
		int nType = cFood.GetDropObject();
		// A food drop object of 0 means the normal pool; the normal and rare IDs use their fixed
		// pools, and any other ID goes through the Other pool keyed by that ID.
		if( nType == 0 )
		{
			nType = (int)MapGimmickID.MAP_GIMMICK_ID.eGIMMICK_DROPITEM_NORMAL;
		}

		ObjectItem cNewObject = null;
		switch( nType )
		{
		case (int)MapGimmickID.MAP_GIMMICK_ID.eGIMMICK_DROPITEM_NORMAL:
			cNewObject = GetEnableDropItem( m_acDropNormal );
			break;
		case (int)MapGimmickID.MAP_GIMMICK_ID.eGIMMICK_DROPITEM_RARE:
			cNewObject = GetEnableDropItem( m_acDropRare );
			break;

		default:
			cNewObject = GetEnableDropItemOther( m_acDropOther, nType );
			break;
		}

		// アイテムを設置
		if( cNewObject != null )
		{
			// 座標調整
			vPos.y += 1.0f;

			// food情報の更新
			cNewObject.SetFoodID( nFoodID, bBossDrop );

			// ドロップ開始
			cNewObject.StartDrop( ref vPos, ref vAccel );

			// vPos is passed by ref, so once an item is dropped the caller's position comes back
			// raised by 1.
			return( cNewObject );
		}
		return( null );
	}


	//----------------------------------------------------------------------------------
	//! 指定した場所へHPアイテムをドロップ
	//----------------------------------------------------------------------------------
	static public void DropHealItem( ref Vector3 vPos, ref Vector3 vAccel, int nValue )
	{
		if( s_cInstance != null )
		{
			s_cInstance.ExecDropHealItem( ref vPos, ref vAccel, nValue );
		}
	}
	public void ExecDropHealItem( ref Vector3 vPos, ref Vector3 vAccel, int nValue )
	{
		// Routes by value with the heal thresholds. Example: 350 draws from M and 30 from S. The
		// value is stored on the item, and when an item is found the caller's vPos comes back
		// raised by 1.
		ObjectItem cNewObject = null;
		if( nValue >= 500 )
		{
			// L
			cNewObject = GetEnableDropItem( m_acDropHealL );
		}
		else if( nValue >= HEAL_BORDER_M )
		{
			// M
			cNewObject = GetEnableDropItem( m_acDropHealM );
		}
		else if( nValue >= HEAL_BORDER_S )
		{
			// S
			cNewObject = GetEnableDropItem( m_acDropHealS );
		}
		else
		{
			cNewObject = GetEnableDropItem( m_acDropHealS );
		}

		// アイテムを設置
		if( cNewObject != null )
		{
			// 座標調整
			vPos.y += 1.0f;

			// ドロップ開始
			cNewObject.SetHealItem( nValue );
			cNewObject.StartDrop( ref vPos, ref vAccel );
		}
	}
	public ObjectItem GetHealItemObject( int nValue )
	{
		// Chooses the pool by the same thresholds as ExecDropHealItem but never recycles: it
		// returns the first idle item only while every dropped item in that pool still has status
		// eSKY, and null otherwise or when nothing is idle.
		ObjectItem[] anObjects = m_acDropHealS;
		if( nValue >= 500 )
		{
			// L
			anObjects = m_acDropHealL;
		}
		else if( nValue >= HEAL_BORDER_M )
		{
			// M
			anObjects = m_acDropHealM;
		}
		else if( nValue >= HEAL_BORDER_S )
		{
			// S
			anObjects = m_acDropHealS;
		}
		else
		{
			anObjects = m_acDropHealS;
		}


		// 使用可能なオブジェクトを検索
		int nMax = anObjects.Length;
		int nObjectNo = 0;
		bool bEnable = false;

		for( int index = 0; index < nMax; index++ )
		{
			if( anObjects[ index ] != null && anObjects[ index ].GetDropExec() == false )
			{
				nObjectNo = index;
				bEnable = true;
				break;
			}
		}

		if( bEnable )
		{
			// 生きているオブジェクトを検索
			for( int index = 0; index < nMax; index++ )
			{
				if( anObjects[ index ] != null && 
					anObjects[ index ].GetDropExec() == true )
				{
					// 空間にないとき
					if( anObjects[ index ].GetStatus() != EOBJECT_STATUS.eSKY )
					{
						bEnable = false;
						break;
					}
				}
			}
		}

		// どれも使われていないとき
		if( bEnable == false )
		{
			return( null );
		}

		return( anObjects[ nObjectNo ] );
	}


	//----------------------------------------------------------------------------------
	//! 指定した場所へEXPアイテムをドロップ
	//----------------------------------------------------------------------------------
	static public void DropEXPItem( Vector3 vPos, int nValue )
	{
		if( s_cInstance != null )
		{
			s_cInstance.ExecDropEXPItem( vPos, nValue );
		}
	}
	public void ExecDropEXPItem( Vector3 vPos, int nValue )
	{
		// Unity's integer Random.Range excludes the upper bound, so there are 3 to 9 pieces.
		int nDropNum = Random.Range( 3, EXP_BORDER_02 );		// drop 3 ~ 9 
		int[] anValues = new int[ nDropNum ];

		int[] narrTable =  { EXP_BORDER_01, EXP_BORDER_02, EXP_BORDER_03, EXP_BORDER_04 };
		int nTableNo = EEXP_TYPE_MAX - 1;
		int nCount = 0;
		int nValue1 = 0;
		int nExplose = 0;
		// Splits the total into pieces from the largest border down. Above the current border, a
		// piece is drawn from the border up to half the excess (upper bound excluded); otherwise
		// the next lower border is tried. The last slot takes the remainder. Example, 1200 in 5
		// slots: 500..849, say 600, leaves 600; 500..549, say 520, leaves 80; borders 500 and 100
		// are passed; at 10, say 30 and 20; the last slot takes 30.
		while( nValue > 0 )
		{
			if( nCount == nDropNum - 1 )
			{
				anValues[ nCount ] = nValue;
				nValue = 0;
				nCount++;
				break;
			}

			// Once the border reaches 0, a piece is drawn from 0 up to half the remainder, so a
			// piece can be 0 and its slot is then left empty.
			if( nValue > narrTable[ nTableNo ] )
			{
				// テーブルの値より大きいのでアイテム生成
				nExplose = ( nValue - narrTable[ nTableNo ] ) / 2;
				nValue1 = Random.Range( narrTable[ nTableNo ], narrTable[ nTableNo ] + nExplose );
				anValues[ nCount ] = nValue1;
				nValue -= nValue1;
				nCount++;
			}
			else
			{
				// 次のテーブル値に
				nTableNo--;
			}
		}

		// 配置する総数を把握
		nCount = 0;
		// Zero pieces are not placed, so only non-zero ones count toward dividing the circle.
		for( int index = 0; index < nDropNum; index++ )
		{
			nValue1 = anValues[ index ];
			if( nValue1 != 0 )
			{
				nCount++;
			}
		}

		// 配置
		ObjectItem cNewObject = null;
		Vector3 vForce = new Vector3( 1.1f, 8.0f, 1.1f );
		// Each placed piece turns the launch force a further 360/nCount degrees about Y; with 4
		// pieces the forces point 90 degrees apart.
		Quaternion qRotate =  Quaternion.Euler( new Vector3( 0.0f, 360.0f / nCount, 0.0f ) );
		for( int index = 0; index < nDropNum; index++ )
		{
			nValue1 = anValues[ index ];
			if( nValue1 == 0 )
			{
				continue;
			}

			// Pieces choose pools by the EXP borders: 500 or more Exp04, 100 or more Exp03, 10 or
			// more Exp02, else Exp01. In the example, 600 and 520 use Exp04 and 30, 20, 30 use
			// Exp02.
			if( nValue1 >= 500 )
			{
				cNewObject = GetEnableDropItem( m_acDropExp04 );
			}
			else if( nValue1 >= EXP_BORDER_03 )
			{
				cNewObject = GetEnableDropItem( m_acDropExp03 );
			}
			else if( nValue1 >= EXP_BORDER_02 )
			{
				cNewObject = GetEnableDropItem( m_acDropExp02 );
			}
			else
			{
				cNewObject = GetEnableDropItem( m_acDropExp01 );
			}

			// アイテムを設置
			if( cNewObject != null )
			{
				Vector3 vNewPos = vPos;
				// The height is fixed at 1.8 instead of being taken from vPos.
				vNewPos.y = 1.8f;

				vForce = qRotate * vForce;

				cNewObject.SetExpItem( nValue1 );
				cNewObject.StartDrop( ref vNewPos, ref vForce );
			}
		}
	}


	//----------------------------------------------------------------------------------
	//! 条件アイテムをすぐ取る設定
	//!		1つのドロップアイテムを生成後呼び出される
	//----------------------------------------------------------------------------------
	static public void EasySetQuickTakeItem( bool bFlag = true )
	{
		// The flag stays set until StartAction clears it or it is set again.
		if( s_cInstance != null )
		{
			s_cInstance.m_bQuickTakeItem = bFlag;
		}
	}

	//----------------------------------------------------------------------------------
	//! 条件アイテムをすぐとるかどうか？
	//----------------------------------------------------------------------------------
	static public bool EasyGetQuickTakeItem()
	{
		if( s_cInstance != null )
		{
			return( s_cInstance.m_bQuickTakeItem );
		}
		return( false );
	}

	//----------------------------------------------------------------------------------
	//! 挙動の制御フラグを返す
	//----------------------------------------------------------------------------------
	static public bool EasyGetObjectView()
	{
		// Reports false when there is no instance, although the field itself starts true.
		if( s_cInstance != null )
		{
			return( s_cInstance.m_bObjectViewFlag );
		}
		return( false );
	}

	//----------------------------------------------------------------------------------
	//! 挙動の制御フラグを設定する
	//----------------------------------------------------------------------------------
	static public void EasySetObjectView( bool bView )
	{
		if( s_cInstance != null )
		{
			s_cInstance.SetObjectView( bView );
		}
	}
	public void SetObjectView( bool bView )
	{
		// Passes the flag to the nest, every defense point, the merged object meshes and every
		// ObjectBase under the gimmick and geo containers; pooled drop items are not touched.
		// GetComponentsInChildren called without arguments skips inactive children.
		m_bObjectViewFlag = bView;

		// 敵の巣オブジェクト
		if( m_cEnemyHouse != null )
		{
			m_cEnemyHouse.SetView( bView );
		}

		// 防衛ポイントオブジェクト
		if( m_acStrongPoint != null )
		{
			int num = m_acStrongPoint.Length;
			for( int index = 0; index < num; index++ )
			{
				if( m_acStrongPoint[ index ] != null )
				{
					m_acStrongPoint[ index ].SetView( bView );
				}
			}
		}

		// コーナー/オブジェクト関連
		if( m_cMapObjectSet != null )
		{
			CombineMultiMeshSet cData = m_cMapObjectSet.GetComponent<CombineMultiMeshSet>();
			if( cData != null )
			{
				cData.SetMeshView( bView );
			}
		}

		// マップギミック
		if( m_cMapGimmickSet != null )
		{
			ObjectBase[] cData = m_cMapGimmickSet.GetComponentsInChildren<ObjectBase>();
			int num = cData.Length;

			for( int index = 0; index < num; index++ )
			{
				cData[index].SetView( bView );
			}
		}

		// Geoギミック
		if( m_cGeoGimmickSet != null )
		{
			ObjectBase[] cData = m_cGeoGimmickSet.GetComponentsInChildren<ObjectBase>();
			int num = cData.Length;

			for( int index = 0; index < num; index++ )
			{
				cData[index].SetView( bView );
			}
		}
	}
}
