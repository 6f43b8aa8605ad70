/*
 * Builds a procedural map on Start. It instantiates the generator, part-data and map-set prefabs,
 * then gives the generator the size, part data and a seed. It then generates the map, fills the
 * map set, adds a sea plane when the part data has one, rotates the set about Y and, if enabled,
 * merges its meshes. Last, it creates a mini-map texture and binds it to the board's material. The
 * public Setting and Create methods reuse the generator built in Start, so Start must run first.
 */
using UnityEngine;

public class MapViewer : MonoBehaviour {
	// サイズ
	public int	m_nMapSizeHeight = 30;
	public int	m_nMapSizeWidth = 20;
	// シード設定
	public int	m_nSettingSeed = -1;
	private int m_nRandomSeed;
	// マッププレハブ
	public GameObject	m_cMapGeneratorPrefab;
	// マップセットプレハブ
	public GameObject	m_cMapSetPrefab;
	// マップ部品データプレハブ
	public GameObject	m_cPartDataPrefab;
	
	// マップ部品データオブジェクト
	private GameObject	m_cPartDataObject;
	// マップ生成オブジェクト
	private GameObject	m_cMapGeneratorObject;
	// マップセットオブジェクト
	private GameObject	m_cMapSetObject;
	
	// マップ部品データ
	private MapPartData	m_cPartData;
	// マップ生成
	private MapGenerator		m_cMapGenerator;
	// マップセット
	private CombineMultiMeshSet	m_cMapSet;
	
	// マップマネージャ
	private MapManager	m_cMapManager;
	
	// ミニマップ用テクスチャ
	public Texture2D			m_cMiniMapTexture;
	// ミニマップ板
	public GameObject		m_cMiniMapBoard;
	
	// マップ回転
	public float	m_fMapRotate = 45.0f;
	
	// マップを結合
	public bool		m_bCombineMap = true;
    
	// 生成
	public void Start()
	{
		// マップマネージャ生成
		m_cMapManager = new MapManager();
		m_cMapManager.Start();
		
		// マップ生成オブジェクト生成
		m_cMapGeneratorObject = Instantiate(m_cMapGeneratorPrefab) as GameObject;
		m_cMapGenerator = m_cMapGeneratorObject.GetComponent<MapGenerator>();
		
		// マップ部品データ生成/セットアップ
		m_cPartDataObject = Instantiate(m_cPartDataPrefab) as GameObject;
		m_cPartData = m_cPartDataObject.GetComponent<MapPartData>();
		m_cPartData.Setup();
		
		m_cMapGenerator.SetMapSize(m_nMapSizeHeight, m_nMapSizeWidth);
		m_cMapGenerator.SetPartData(m_cPartData);
		// ランダムシード設定
		if(m_nSettingSeed!=-1){
			m_nRandomSeed = m_nSettingSeed;
		}else{
			// Integer Random.Range excludes its max, so the seed lands between 0 and int.MaxValue
			// - 1.
			m_nRandomSeed = Random.Range(0, int.MaxValue);
		}
		m_cMapGenerator.SetRandomSeed(m_nRandomSeed);
		
		// マップを作成
		m_cMapGenerator.StartFullGenerate();
		
		// マップセットオブジェクト生成
		m_cMapSetObject = Instantiate(m_cMapSetPrefab) as GameObject;
		m_cMapSet = m_cMapSetObject.GetComponent<CombineMultiMeshSet>();
		
		// マップ生成
		m_cMapGenerator.CreateMap( m_cMapSetObject );
		
		// 海があれば海の描画
		if(m_cPartData.m_cSeaPlane!=null){
			m_cMapGenerator.CreateSeaPlane();
		}
		
		// マップの向きを設定
		m_cMapSetObject.transform.rotation = Quaternion.Euler(0.0f, m_fMapRotate, 0.0f);
		
		// 結合実行フラグ
		if(m_bCombineMap)
		{
			// すべてのメッシュを１つに結合
			m_cMapSet.ExecCombineMeshSet();
		}
				
		// ミニマップ用テクスチャ作成
		int nMiniMapSizeHeight = m_nMapSizeHeight * 4;
		int nMiniMapSizeWidth = m_nMapSizeWidth * 4;
		m_cMiniMapTexture = new Texture2D( nMiniMapSizeHeight, nMiniMapSizeWidth );
		m_cMiniMapBoard.renderer.material.mainTexture = m_cMiniMapTexture;
	}
	
	// GUI
	public void OnGUI()
	{
	}

	public void SettingMapSize()
	{
		m_cMapGenerator.SetMapSize(m_nMapSizeHeight, m_nMapSizeWidth);
	}
	
	public void SettingRandomSeed()
	{
		if(m_nSettingSeed!=-1){
			m_nRandomSeed = m_nSettingSeed;
		}else{
			m_nRandomSeed = Random.Range(0, int.MaxValue);
		}
		
		m_cMapGenerator.SetRandomSeed(m_nRandomSeed);
	}
	
	public void DestroyMap()
	{
		// 子をすべて削除
		int nChildNum = m_cMapSetObject.transform.childCount;
		// Counts down from childCount - 1 to 0, so every child of the set is queued for
		// destruction before the set itself.
		for(int i = nChildNum-1; i>=0; --i){
			Destroy(m_cMapSetObject.transform.GetChild(i).gameObject);
		}
		Destroy(m_cMapSetObject);
	}

	public void CreateMap()
	{
		// 生成済みのマップを削除
		if(m_cMapSetObject){
			// Unity's Destroy takes effect at the end of the frame, so the old set still exists
			// while the new one is instantiated below.
			Destroy(m_cMapSetObject);
		}
		
		// マップセットオブジェクト生成
		m_cMapSetObject = Instantiate(m_cMapSetPrefab) as GameObject;
		m_cMapSet = m_cMapSetObject.GetComponent<CombineMultiMeshSet>();
		
		// マップ生成
		m_cMapGenerator.CreateMap( m_cMapSetObject );
		
		// マップの向きを設定
		m_cMapSetObject.transform.rotation = Quaternion.Euler(0.0f, m_fMapRotate, 0.0f);
	}
	
	public void CreateMiniMap()
	{
		// 生成済みのテクスチャを削除
		if(m_cMiniMapTexture){
			Destroy(m_cMiniMapTexture);
		}

		// ミニマップ用テクスチャ作成
		m_cMiniMapTexture = new Texture2D(m_nMapSizeHeight, m_nMapSizeWidth);
		m_cMiniMapBoard.renderer.material.mainTexture = m_cMiniMapTexture;
	}
	
}
