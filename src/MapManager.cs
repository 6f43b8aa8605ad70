/*
 * Wraps one MapGenerator for one planet's map: it loads the planet's data and prefabs, drives
 * generation, and exposes grid queries and placement. SetupPlanet must run first, then
 * StartMapGenerate, then the SettingPlace methods. Those methods roll weighted tables from
 * GalaxyManager data and hand the arrays to the generator and then to ObjectManager. World
 * positions and grid cells convert through a fixed Y rotation and a part scale, so every Vector3
 * query first becomes a clamped Point. Static Easy wrappers either forward counts to ObjectManager
 * or reach the instance registered by Start, returning defaults when none is registered.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// マップ管理.
/// </summary>
public class MapManager
{
    //==================================================
    //public
    static public MapManager s_cInstance = null; //!< インスタンス
    //==================================================
    // private
    private PlanetData m_cPlanetData = null; //!< 惑星データ.
    /// <summary>
    /// Prefab references loaded from Resources by SetupPlanet; the map set prefab is only
    /// instantiated later, in StartMapGenerate.
    /// </summary>
    private GameObject m_cMapGeneratorPrefab = null; //!< マップジェネレータのプレハブ.
    private GameObject m_cMapSetPrefab = null; //!< マップセットのプレハブ.
    private GameObject m_cMapPartDataPrefab = null; //!< パーツデータのプレハブ.
    /// <summary>
    /// Null until SetupPlanet. Methods with a null check return a default before then, while the
    /// Check, placement and area methods use it directly.
    /// </summary>
    private MapGenerator m_cMapGenerator = null;  //!< マップジェネレータ
    /// <summary>
    /// Full and half sizes are stored separately and are only changed together by SetMapSize; the
    /// half values choose the grid cell that maps to the world origin.
    /// </summary>
    private int m_nMapHeight = 30; //!< マップの高さ
    private int m_nMapWidth = 30; //!< マップの幅
    private int m_nMapHeightHalf = 15; //!< マップの高さの半分
    private int m_nMapWidthHalf = 15; //!< マップの幅の半分
    /// <summary>
    /// Stays -1 until SetupPlanet draws a seed and passes it to the generator.
    /// </summary>
    private int m_nRandomSeed = -1; //!< ランダム種.
    /// <summary>
    /// World units per grid cell, used in both directions by PositionToPoint and PointToPosition.
    /// </summary>
    private float m_fMapPartScale = 2.0f; //!< マップパーツのスケール.
    /// <summary>
    /// Degrees about the Y axis; Start and SetMapSize build the two quaternions below from this
    /// angle and its negation.
    /// </summary>
    private float m_fMapRotate = 45.0f; //!< マップの回転.
    private Quaternion m_qMapRotate = GlobalParam.qIdentity; //!< マップの回転クォータニオン.
    private Quaternion m_qMapReRotate = GlobalParam.qIdentity; //!< マップの回転を戻すクォータニオン.
    /// <summary>
    /// Set by StartMapGenerate; while it is null, SetMapView only records its flag.
    /// </summary>
    private GameObject m_cMapPartSet = null; //!< マップパーツセット.
    private GameObject m_cSeaPlanePart = null; //!< 水面パーツ.
    private bool m_bMapViewFlag = true; //!< マップ表示フラグ
    private bool m_bSeaViewFlag = true; //!< 海表示フラグ
    /// <summary>
    /// Derived in SetupPlanet as (level + 10) / 10, so a level 0 planet gets this default of 1.0.
    /// </summary>
    private float m_fPlanetDifficulty = 1.0f; //!< 惑星の難易度係数.
    //==================================================
    // public
    /// <summary>
    /// 初期化.
    /// </summary>
    public void Start()
    {
        // MapManager does not derive from MonoBehaviour, so Unity will not call this; its owner
        // must, and the static wrappers that read s_cInstance depend on the instance registered
        // here.
        s_cInstance = this;
        // Forward and inverse rotations are cached so the coordinate conversions only multiply by
        // a stored quaternion.
        m_qMapRotate = Quaternion.Euler( 0.0f, m_fMapRotate, 0.0f );
        m_qMapReRotate = Quaternion.Euler( 0.0f, -m_fMapRotate, 0.0f );
    }
    /// <summary>
    /// スタート地点の取得.
    /// </summary>
    /// <returns>The stall position.</returns>
    public Vector3 GetStallPosition()
    {
        // Falls back to the zero vector before SetupPlanet has created a generator.
        if( m_cMapGenerator != null ){
            return m_cMapGenerator.GetStallPosition();
        }
        return GlobalParam.vZero;
    }
    /// <summary>
    /// 敵の巣があるかどうか.
    /// </summary>
    /// <returns>The is enemy house.</returns>
    public bool GetIsEnemyHouse()
    {
        // False before a generator exists.
        if( m_cMapGenerator != null ){
            return m_cMapGenerator.IsEnemyHouse();
        }
        return false;
    }
    /// <summary>
    /// 敵の巣の位置を取得.
    /// </summary>
    /// <returns>The enemy house position.</returns>
    public Vector3 GetEnemyHousePosition()
    {
        if( m_cMapGenerator != null ){
            return m_cMapGenerator.GetEnemyHousePosition();
        }
        return GlobalParam.vZero;
    }
    /// <summary>
    /// 拠点の位置を取得.
    /// </summary>
    /// <returns>The strong position.</returns>
    public Vector3[] GetStrongPosition()
    {
        // Returns null, not an empty array, before a generator exists, so callers must check.
        if( m_cMapGenerator != null ){
            return m_cMapGenerator.GetStrongPosition();
        }
        return null;
    }

    /// <summary>
    /// 拠点数を取得.
    /// </summary>
    /// <returns>The strong point number.</returns>
    public static int EasyGetStrongPointNum()
    {
        // Static and independent of s_cInstance; the count is kept by ObjectManager.
        return ObjectManager.EasyGetStrongPointNum();
    }

    /// <summary>
    /// タイプ種別の拠点数取得.
    /// </summary>
    /// <returns>The strong point type number.</returns>
    /// <param name="nStrongType">Strong type.</param>
    public static int EasyGetStrongPointTypeNum( int nStrongType )
    {
        return ObjectManager.EasyGetStrongPointTypeNum( nStrongType );
    }

    /// <summary>
    /// プレイヤーの拠点の数を取得.
    /// </summary>
    /// <returns>The player house number.</returns>
    public static int EasyGetPlayerHouseNum()
    {
        // Passes strong type 2 to the per-type count; the house and nest counts below pass types 1
        // and 3.
        return ObjectManager.EasyGetStrongPointTypeNum( 2 );
    }

    /// <summary>
    /// 家の数を取得.
    /// </summary>
    /// <returns>The house number.</returns>
    public static int EasyGetHouseNum()
    {
        return ObjectManager.EasyGetStrongPointTypeNum( 1 );
    }

    /// <summary>
    /// 巣の数を取得.
    /// </summary>
    /// <returns>The nest number.</returns>
    public static int EasyGetNestNum()
    {
        return ObjectManager.EasyGetStrongPointTypeNum( 3 );
    }

    /// <summary>
    /// 家の位置を取得.
    /// </summary>
    /// <returns>The house position.</returns>
    public List<Vector3> GetHousePosition()
    {
        // Returns null before a generator exists, as GetNestPosition does.
        if( m_cMapGenerator != null ){
            return m_cMapGenerator.GetHousePosition();
        }
        return null;
    }
    /// <summary>
    /// 巣の位置を取得.
    /// </summary>
    /// <returns>The nest position.</returns>
    public List<Vector3> GetNestPosition()
    {
        if( m_cMapGenerator != null ){
            return m_cMapGenerator.GetNestPosition();
        }
        return null;
    }

    /// <summary>
    /// マップ回転を取得.
    /// </summary>
    /// <returns>The map rotate.</returns>
    static public Quaternion EasyGetMapRotate()
    {
        // Without a registered instance this is the identity, so callers rotating by it leave
        // vectors unrotated.
        if( s_cInstance != null ){
            return s_cInstance.m_qMapRotate;
        }
        return GlobalParam.qIdentity;
    }

    /// <summary>
    /// マップ回転を取得.
    /// </summary>
    /// <returns>The map rotate.</returns>
    static public Quaternion EasyGetMapReRotate()
    {
        // Inverse of EasyGetMapRotate; also the identity when no instance is registered.
        if( s_cInstance != null ){
            return s_cInstance.m_qMapReRotate;
        }
        return GlobalParam.qIdentity;
    }
    /// <summary>
    /// 位置→座標.
    /// </summary>
    /// <returns>The position to point.</returns>
    /// <param name="vPosition">座標.</param>
    static public Point EasyPositionToPoint( Vector3 vPosition )
    {
        // Without an instance every position maps to Point.m_sZero.
        if( s_cInstance != null ){
            return s_cInstance.PositionToPoint( vPosition );
        }
        return Point.m_sZero;
    }

    /// <summary>
    /// 位置→座標.
    /// </summary>
    /// <returns>The position to point.</returns>
    /// <param name="vPosition">位置.</param>
    public Point PositionToPoint( Vector3 vPosition )
    {
        Point ptPoint = Point.m_sZero;

        // Undoes the map's Y rotation first so the grid axes line up with world x and z;
        // PointToPosition applies the forward rotation, so the two conversions invert each other.
        vPosition = m_qMapReRotate * vPosition;
        // Scales to cells, shifts by the half size and adds 0.5 before the int cast to round to
        // the nearest cell. With scale 2 and half 15, x = 4 gives 4/2 + 15 + 0.5 = 17.5, so height
        // 17.
        ptPoint.height = (int)(vPosition.x / m_fMapPartScale + m_nMapHeightHalf + 0.5f );
        ptPoint.width = (int)(vPosition.z / m_fMapPartScale + m_nMapWidthHalf + 0.5f );
        // Clamps into 0..size-1, so positions off the map land on an edge cell. For example, x =
        // -40 gives -4.5, which truncates to -4 and is clamped to 0.
        UtilMath.ClipValue( ref ptPoint.height, 0, m_nMapHeight - 1 );
        UtilMath.ClipValue( ref ptPoint.width, 0, m_nMapWidth - 1 );

        return ptPoint;
    }

    /// <summary>
    /// 座標→ワールド座標.
    /// </summary>
    /// <returns>The point to position.</returns>
    /// <param name="vPoint">座標.</param>
    /// <param name="bRotate">回転フラグ.</param>
    static public Vector3 EasyPointToPosition( Point vPoint, bool bRotate = true )
    {
        // Without an instance the result is the zero vector, whatever the point.
        if( s_cInstance != null ){
            return s_cInstance.PointToPosition( vPoint.height, vPoint.width, bRotate );
        }
        return GlobalParam.vZero;
    }
    /// <summary>
    /// 座標→ワールド座標.
    /// </summary>
    /// <returns>The point to position.</returns>
    /// <param name="nPosH">座標.</param>
    /// <param name="nPosW">座標.</param>
    /// <param name="bRotate">回転フラグ.</param>
    static public Vector3 EasyPointToPosition( int nPosH, int nPosW, bool bRotate = true )
    {
        if( s_cInstance != null ){
            return s_cInstance.PointToPosition( nPosH, nPosW, bRotate );
        }
        return GlobalParam.vZero;
    }
    /// <summary>
    /// 座標→ワールド座標.
    /// </summary>
    /// <returns>The point to position.</returns>
    /// <param name="nPosH">座標.</param>
    /// <param name="nPosW">座標.</param>
    /// <param name="bRotate">回転フラグ.</param>
    public Vector3 PointToPosition( int nPosH, int nPosW, bool bRotate = true )
    {
        Vector3 vPosition = GlobalParam.vZero;

        // Cell position relative to the origin cell: with half 15 and scale 2, cell (17, 15) gives
        // x = 2 and z = 0, which becomes (4, 0, 0) after scaling.
        vPosition.x = nPosH - m_nMapHeightHalf;
        vPosition.y = 0.0f;
        vPosition.z = nPosW - m_nMapWidthHalf;
        vPosition *= m_fMapPartScale;

        // When false, the result stays in unrotated grid space. When true, (4, 0, 0) is turned 45
        // degrees about Y, which PositionToPoint undoes.
        if( bRotate == true ){
            vPosition = m_qMapRotate * vPosition;
        }

        return vPosition;
    }
    /// <summary>
    /// マップサイズを設定.
    /// </summary>
    /// <param name="nHeight">Height.</param>
    /// <param name="nHeightHalf">Height half.</param>
    /// <param name="nWidth">Width.</param>
    /// <param name="nWidthHalf">Width half.</param>
    public void SetMapSize( int nHeight, int nHeightHalf, int nWidth, int nWidthHalf )
    {
        // Half sizes are taken as given, not computed from the full sizes, so callers must keep
        // them consistent; both conversions rely on them.
        m_nMapHeight=nHeight;
        m_nMapWidth=nWidth;
        m_nMapHeightHalf=nHeightHalf;
        m_nMapWidthHalf=nWidthHalf;
        // Rebuilds the rotations from the unchanged m_fMapRotate, so they equal what Start built.
        m_qMapRotate = Quaternion.Euler( 0.0f, m_fMapRotate, 0.0f );
        m_qMapReRotate = Quaternion.Euler( 0.0f, -m_fMapRotate, 0.0f );
    }

    /// <summary>
    /// 惑星構築.
    /// </summary>
    public void SetupPlanet()
    {
        // Looks up the planet chosen in GameParam; everything after this reads that PlanetData,
        // and the placement methods later rely on m_cPlanetData set here.
        int nID = GameParam.GetActionPlanetID();
        GalaxyManager cGalaxyManager = GalaxyManager.s_cInstance;
        PlanetData cPlanetData = cGalaxyManager.GetPlanetData( nID );
        m_cPlanetData = cPlanetData;

        string MapPartSetPrefabName = cPlanetData.GetMapPartSetPrefabName();
        string strMapPartSetPrefabPath = "Map/" + MapPartSetPrefabName;
        // The part data prefab path is Map/ plus the planet's part set name; the prefab is
        // instantiated and set up before the generator receives it.
        m_cMapPartDataPrefab = Resources.Load( strMapPartSetPrefabPath ) as GameObject;

        GameObject cPart = GameObject.Instantiate( m_cMapPartDataPrefab ) as GameObject;
        MapPartData cPartData = cPart.GetComponent<MapPartData>();
        cPartData.Setup();

        string strMapName = cPlanetData.GetMapGeneratorPrefabName();
        // The generator prefab also comes from Map/; its MapGenerator component becomes
        // m_cMapGenerator.
        m_cMapGeneratorPrefab = Resources.Load( "Map/" + strMapName ) as GameObject;

        //マップ生成
        cPart = GameObject.Instantiate( m_cMapGeneratorPrefab ) as GameObject;

        m_cMapGenerator = cPart.GetComponent<MapGenerator>();
        // The int overload of Random.Range excludes its upper bound, so the seed lies in
        // 0..int.MaxValue-1. The seed reaches the generator before the planet and part data do.
        m_nRandomSeed = Random.Range( 0,int.MaxValue );
        m_cMapGenerator.SetRandomSeed( m_nRandomSeed );

        m_cMapGenerator.SetPlanetData( ref m_cPlanetData );
        m_cMapGenerator.SetPartData( cPartData );

        //ひとまずハードコードしている。
        string strMapSetPrefabPath = "Map/" + "1.0.0/MapSet";
        // Loaded here but instantiated only in StartMapGenerate, which therefore needs SetupPlanet
        // to have run first.
        m_cMapSetPrefab = Resources.Load( strMapSetPrefabPath ) as GameObject;

        // Footstep and pond effects and sounds are set globally on EffectUtil from the planet.
        EffectUtil.SetFootEffect01( cPlanetData.GetFootEffect01() );
        EffectUtil.SetFootEffect02( cPlanetData.GetFootEffect02() );
        EffectUtil.SetFootSE01( cPlanetData.GetFootSE01() );
        EffectUtil.SetFootSE02( cPlanetData.GetFootSE02() );
        EffectUtil.SetPondEffect( cPlanetData.GetPondEffect() );

        //ライトの明るさを設定.
        Color cLightColor = Color.black;
        // Each light that Light.GetLights returns for the directional type gets the planet's light
        // color.
        cPlanetData.GetLightColor( out cLightColor );
        Light[] aLights = Light.GetLights( LightType.Directional, 1 );
        int nLen = aLights.Length;
        for( int i = 0; i < nLen; ++i ){
            aLights[i].color = cLightColor;
        }

        // Wave setup is skipped when no WaveManager instance exists.
        WaveManager cWaveManager = WaveManager.s_cInstance;
        if (cWaveManager != null)
        {
            cWaveManager.SetWaveSystem(cPlanetData.GetWaveID());
        }

        CustomerPlaceData cCustomerPlaceData = cGalaxyManager.GetCustomerPlaceData( cPlanetData.GetCustomerPlaceID() );
        // Each customer ID of the planet's customer place is registered with CharaManager.
        int[] nCustomerIDList = cCustomerPlaceData.GetCustomerID();
        nLen = nCustomerIDList.Length;
        for( int i = 0; i < nLen; ++i ){
            CharaManager.RegistShopStartList( nCustomerIDList[i] );
        }

        // The integer level plus 10 is divided as a float: level 5 gives 1.5 and level 0 gives
        // 1.0.
        m_fPlanetDifficulty = ( cPlanetData.GetPlanetLevel() + 10 ) / 10.0f;

        // Drop difficulty gets the raw level rather than the derived factor; the clear food count
        // comes from the planet's clear constraint.
        GameParam.SetActionDropDifficulty( cPlanetData.GetPlanetLevel() );
        GameParam.SetClearFoodNum( cPlanetData.GetPlanetClearConstraint() );
    }
    /// <summary>
    /// マップ生成開始.
    /// </summary>
    public void StartMapGenerate()
    {
        // Needs SetupPlanet, which created m_cMapGenerator and loaded m_cMapSetPrefab; full
        // generation runs before any mesh is built.
        m_cMapGenerator.StartFullGenerate();

        //マップ描画セット
        GameObject cPart = GameObject.Instantiate( m_cMapSetPrefab ) as GameObject;
        // The instantiated map set is the parent that CreateMap fills with parts and whose
        // combiner then merges them.
        CombineMultiMeshSet cMultiMeshSet = cPart.GetComponent<CombineMultiMeshSet>();

        //マップパーツセット
        m_cMapGenerator.CreateMap( cPart );

        //水面パーツ
        m_cSeaPlanePart = m_cMapGenerator.CreateSeaPlane();

        //マップ回転
        cPart.transform.rotation = m_qMapRotate;

        // The rotation is set on the root before merging. The children are then deleted, leaving
        // the combined meshes, and the planet's map color is applied as the ambient color.
        cMultiMeshSet.ExecCombineMeshSet();
        cMultiMeshSet.DeleteChildrenForMap();

        Color cMapColor = Color.black;
        m_cPlanetData.GetMapColor( out cMapColor );
        cMultiMeshSet.SetAmbientColorForMap( ref cMapColor );

        // Kept for SetMapView. Disabling the generator component next stops its Unity callbacks,
        // but its query methods stay callable by the Check and placement methods.
        m_cMapPartSet = cPart;

        //解放処理に委ね.
        m_cMapGenerator.enabled = false;
    }
    /// <summary>
    /// ミニマップの生成.
    /// </summary>
    /// <param name="rcMinimapParam">パラメータ.</param>
    public bool CreateMinimap( ref MiniMapParameter rcMinimapParam )
    {
        // False before a generator exists; otherwise the generator's own result.
        if( m_cMapGenerator == null ){
            return false;
        }
        return m_cMapGenerator.CreateMiniMap( ref rcMinimapParam );
    }
    /// <summary>
    /// ミニマップを更新.
    /// </summary>
    /// <param name="rcMinimapParam">パラメータ.</param>
    public void UpdateMiniMap( ref MiniMapParameter rcMinimapParam )
    {
        // Does nothing before a generator exists.
        if( m_cMapGenerator != null || m_cMapGenerator != null ){
            m_cMapGenerator.UpdateMiniMap( ref rcMinimapParam );
        }
    }
    /// <summary>
    /// UVの変換.
    /// </summary>
    /// <param name="vPosition">ワールド座標.</param>
    /// <param name="rvUVPos">UV変換座標.</param>
    public void PositionToMiniMapUV( MiniMapParameter cMiniMapParam, Vector3 vPosition, ref Vector2 rvUVPos )
    {
        if( m_cMapGenerator != null ){
            // Converts through the registered static instance rather than this one; the clamped
            // cell is then mapped to texture coordinates written into rvUVPos, which stays
            // untouched when no generator exists.
            Point ptPosition = MapManager.EasyPositionToPoint( vPosition );
            m_cMapGenerator.PointToMiniMapUV( cMiniMapParam, ptPosition, ref rvUVPos );
        }
    }
    /// <summary>
    /// 歩行可能かどうか(座標系)
    /// </summary>
    public bool CheckWalkAble( Vector3 vPosition ) {
        // The position is clamped to the grid first, so a query off the map answers for the
        // nearest edge cell; the generator must already exist, as it is used without a null check.
        Point cPosition = PositionToPoint( vPosition );
        return m_cMapGenerator.CheckWalkAble( cPosition.height, cPosition.width );
    }
    /// <summary>
    /// 歩行可能かどうか(配列系)
    /// </summary>
    public bool CheckWalkAble( int nPosH, int nPosW ){
        // Array form: indices reach the generator unclamped, unlike the Vector3 form.
        return m_cMapGenerator.CheckWalkAble( nPosH, nPosW );
    }
    /// <summary>
    /// 穴かどうか(座標系)
    /// </summary>
    public bool CheckFall( Vector3 vPosition ){
        // Same clamp-then-query pattern as CheckWalkAble, here for fall cells.
        Point cPosition = PositionToPoint( vPosition );
        return m_cMapGenerator.CheckFall( cPosition.height, cPosition.width );
    }
    /// <summary>
    /// 穴かどうか(配列系)
    /// </summary>
    public bool CheckFall( int nPosH, int nPosW ){
        return m_cMapGenerator.CheckFall( nPosH, nPosW );
    }
    /// <summary>
    /// 地質情報によるダメージがあるかどうか(座標系)
    /// </summary>
    public bool CheckGeology( Vector3 vPosition ){
        // Clamp-then-query again; the Vector3 forms of the slow, slip, damage and crack checks
        // below follow the same pattern.
        Point cPosition = PositionToPoint( vPosition );
        return m_cMapGenerator.CheckGeology( cPosition.height, cPosition.width );
    }
    /// <summary>
    /// 地質情報によるダメージがあるかどうか(配列系)
    /// </summary>
    public bool CheckGeology( int nPosH, int nPosW ){
        return m_cMapGenerator.CheckGeology( nPosH, nPosW );
    }
    /// <summary>
    /// 移動速度影響の場ギミックかどうか(座標系)
    /// </summary>
    public bool CheckSlowGimmick( Vector3 vPosition ){
        Point cPosition = PositionToPoint( vPosition );
        return m_cMapGenerator.CheckSlowGimmick( cPosition.height, cPosition.width );
    }
    /// <summary>
    /// 移動速度影響の場ギミックかどうか(配列系)
    /// </summary>
    public bool CheckSlowGimmick( int nPosH, int nPosW ){
        return m_cMapGenerator.CheckSlowGimmick( nPosH, nPosW );
    }
    /// <summary>
    /// すべりの場ギミックかどうか(座標系)
    /// </summary>
    public bool CheckSlipGimmick( Vector3 vPosition ){
        Point cPosition = PositionToPoint( vPosition );
        return m_cMapGenerator.CheckSlipGimmick( cPosition.height, cPosition.width );
    }
    /// <summary>
    /// すべりの場ギミックかどうか(配列系)
    /// </summary>
    public bool CheckSlipGimmick( int nPosH, int nPosW ){
        return m_cMapGenerator.CheckSlipGimmick( nPosH, nPosW );
    }
    /// <summary>
    /// ダメージの場ギミックかどうか(座標系)
    /// </summary>
    public bool CheckDamageGimmick( Vector3 vPosition ){
        Point cPosition = PositionToPoint( vPosition );
        return m_cMapGenerator.CheckDamageGimmick( cPosition.height, cPosition.width );
    }
    /// <summary>
    /// ダメージの場ギミックかどうか(配列系)
    /// </summary>
    public bool CheckDamageGimmick( int nPosH, int nPosW ){
        return m_cMapGenerator.CheckDamageGimmick( nPosH, nPosW );
    }
    /// <summary>
    /// 足場による分割かどうか(座標系)
    /// </summary>
    public bool CheckCrackGimmick( Vector3 vPosition ){
        Point cPosition = PositionToPoint( vPosition );
        return m_cMapGenerator.CheckCrackGimmick( cPosition.height, cPosition.width );
    }

    /// <summary>
    /// 足場による分割かどうか(配列系)
    /// </summary>
    public bool CheckCrackGimmick( int nPosH, int nPosW ){
        return m_cMapGenerator.CheckCrackGimmick( nPosH, nPosW );
    }

    /// <summary>
    /// 周囲のうち落とせる位置を調査する
    /// </summary>
    /// <returns>The fall gimmick position.</returns>
    /// <param name="vPosition">Position.</param>
    public void CheckFallGimmickPosition( Vector3 vPosition, int nRange, out Vector3[] avFallPos )
    {
        // Converts the centre position to a clamped cell; the generator then fills avFallPos from
        // that cell and nRange.
        Point cPosition = PositionToPoint( vPosition );
        m_cMapGenerator.CheckFallGimmickPosition( cPosition.height, cPosition.width, nRange, out avFallPos );
    }

    /// <summary>
    /// エリアIDを取得(座標系)
    /// </summary>
    public int GetAreaID( ref Vector3 vPosition ){
        // vPosition is passed by ref but only read here.
        Point cPosition = PositionToPoint( vPosition );
        return m_cMapGenerator.GetAreaID( cPosition.height, cPosition.width );
    }
    /// <summary>
    /// エリアIDを取得(配列系)
    /// </summary>
    public int GetAreaID( int nPosH, int nPosW ){
        return m_cMapGenerator.GetAreaID( nPosH, nPosW );
    }
    /// <summary>
    /// キャラクターの近くにバリケードがあるかどうか(座標系)
    /// </summary>
    /// <returns><c>true</c>, if around wall was checked, <c>false</c> otherwise.</returns>
    public bool CheckAroundWall( Vector3 vPosition )
    {
        Point cPosition = PositionToPoint( vPosition );
        return m_cMapGenerator.CheckAroundWall( cPosition.height, cPosition.width );
    }
    /// <summary>
    /// キャラクターの近くにバリケードがあるかどうか(配列系)
    /// </summary>
    /// <returns><c>true</c>, if around wall was checked, <c>false</c> otherwise.</returns>
    public bool CheckAroundWall( int nPosH, int nPosW )
    {
        return m_cMapGenerator.CheckAroundWall( nPosH, nPosW );
    }

    /// <summary>
    /// バリケードを外す.
    /// </summary>
    /// <param name="vPosition">Position.</param>
    public void BreakBarricade( Vector3 vPosition )
    {
        // The barricade at the clamped cell of the position is removed through the generator.
        Point cPosition = PositionToPoint( vPosition );
        m_cMapGenerator.BreakBarricade( cPosition.height, cPosition.width );
    }

    //エリアの強度
    public void SetAreaStrength( int nAreaID, int nStrength ){
        // Ignored before a generator exists.
        if( m_cMapGenerator != null ){
            m_cMapGenerator.SetAreaStrength( nAreaID, nStrength );
        }
    }


    /// <summary>
    /// キャラクターの影の色を取得.
    /// </summary>
    /// <returns>The shadow color.</returns>
    public void GetCharacterShadowColor( out Color cColor )
    {
        // Black is the result when no planet data is loaded yet.
        cColor = Color.black;

        if( m_cPlanetData != null ){
            m_cPlanetData.GetShadowColor( out cColor );
        }
    }
    /// <summary>
    /// 敵の巣の色を取得
    /// </summary>
    /// <param name="vHSVColor">V HSVC olor.</param>
    public void GetEnemyHouseColor( out Vector3 vHSVColor )
    {
        // The zero vector is the result when no planet data is loaded.
        vHSVColor = GlobalParam.vZero;

        if( m_cPlanetData != null ){
            m_cPlanetData.GetEnemyHouseColor( out vHSVColor );
        }
    }

    //--------------------------------------------------
    //配置処理
    //--------------------------------------------------
    /// <summary>
    /// プレイヤーの配置.
    /// </summary>
    public void SettingPlacePlayer( out Vector3 rvPosition ){
        // The output starts at zero and the generator writes into it through ref.
        rvPosition = GlobalParam.vZero;
        m_cMapGenerator.PlacePlayer( ref rvPosition );
    }
    /// <summary>
    /// 最寄りの床情報を取得.
    /// </summary>
    /// <returns>The floor.</returns>
    public void NearestFloor( ref Vector3 rvPosition )
    {
        // The adjusted position comes back through the same ref.
        m_cMapGenerator.NearestFloor( ref rvPosition );
    }

    //--------------------------------------------------
    //敵
    //--------------------------------------------------
    /// <summary>
    /// 敵の配置.
    /// </summary>
    public void SettingPlaceEnemy( out PlaceEnemyInfo[] acPlaceEnemyInfo ){

        // Builds one enemy slot per the planet's enemy count, fills the slots by a cumulative
        // weighted roll over the enemy place table, and hands the array to the generator.
        GalaxyManager cGalaxyManager = GalaxyManager.s_cInstance;
        int nEnemyPlaceDataID = m_cPlanetData.GetEnemyPlaceID();
        EnemyPlaceData cEnemyPlaceData = cGalaxyManager.GetEnemyPlaceData( nEnemyPlaceDataID );
        int nEnemyNum = m_cPlanetData.GetEnemyNum();
        acPlaceEnemyInfo = new PlaceEnemyInfo[nEnemyNum];
        int[] anEnemyID = cEnemyPlaceData.GetEnemyID();
        int[] anEnemyRate = cEnemyPlaceData.GetEnemyRate();
        int nEnemyIDLen = anEnemyID.Length;
        float[] afRate = new float[nEnemyIDLen];
        CharaData cCharaData = CharaData.s_cInstance;
        CharaParamData[] acCharaParamData = new CharaParamData[nEnemyIDLen];
        // When CharaData has no instance, the method returns with the array allocated but every
        // slot null, and the generator is not called.
        if( cCharaData == null ){ //たまにnullになることがあったのでとりあえず.
            return;
        }
        float fCalcRate = 0.0f;
        float fRate = 0.0f;
        // afRate holds running totals, so rates 30 and 50 give bounds 0.3 and 0.8. Rows with ID 0
        // keep bound 0 and can never be picked, because rolls are never negative.
        for( int i = 0; i < nEnemyIDLen; ++i ){
            if( anEnemyID[i] != 0 ){
                if( anEnemyRate[i] != 0 ){ //レートが設定されているならそれぞれの設定値を元にする.
                    fRate += anEnemyRate[i] / 100.0f;
                    afRate[i] = fRate;
                }else{ //レートが設定されていないならいい感じにサイズで決める.
                    acCharaParamData[i] = cCharaData.GetCharaParam( anEnemyID[i] );
                    // Size-based weight: 0.3 divided by the character scale, capped at 0.5. Scale
                    // 2 gives 0.15; scale 0.5 gives 0.6, which is capped to 0.5.
                    fCalcRate = 0.3f;
                    fCalcRate *= (1.0f / acCharaParamData[i].GetScale());
                    if( fCalcRate > 0.5f ){
                        fCalcRate = 0.5f;
                    }
                    fRate += fCalcRate;
                    afRate[i] = fRate;
                }
            }
        }

        //内容決定
        int nAnimalID = 0;
        PlaceEnemyInfo cPlaceEnemyInfo = null;
        bool bAction = false;
        for( int i = 0; i < nEnemyNum; ++i ){
            cPlaceEnemyInfo = new PlaceEnemyInfo();
            bAction = false;
            // The first row whose running total exceeds the roll wins; with bounds 0.3 and 0.8, a
            // roll of 0.5 picks the second row.
            fRate = Random.Range(0,1.0f);
            nAnimalID = 0;
            for( ; nAnimalID < nEnemyIDLen; ++nAnimalID ){
                if( fRate < afRate[nAnimalID] ){
                    bAction = true;
                    break;
                }
            }
            // A roll at or above the final total matches nothing and leaves its slot null, so with
            // a total of 0.8 about a fifth of the slots stay empty.
            if( bAction == false ){
                continue;  //忘れてるけどレートの余りが本当ならいないルート.
            }
            cPlaceEnemyInfo.m_nCharaID = anEnemyID[nAnimalID];
            acPlaceEnemyInfo[i] = cPlaceEnemyInfo;
        }

        // The generator receives the array by ref, so it can alter slots or replace the array.
        m_cMapGenerator.PlaceEnemy( ref acPlaceEnemyInfo );
    }

    /// <summary>
    /// 敵リストを取得.
    /// </summary>
    public int[] GetPlaceEnemyList() {

        // Returns the raw ID table, zeros included, without rolling.
        GalaxyManager cGalaxyManager = GalaxyManager.s_cInstance;
        int nEnemyPlaceDataID = m_cPlanetData.GetEnemyPlaceID();
        EnemyPlaceData cEnemyPlaceData = cGalaxyManager.GetEnemyPlaceData( nEnemyPlaceDataID );
        int[] anEnemyID = cEnemyPlaceData.GetEnemyID();

		return anEnemyID;
    }

    //--------------------------------------------------
    //ウェーブシステム配置
    //--------------------------------------------------
    /// <summary>
    /// ウェーブシステムの配置.
    /// </summary>
    public void SettingPlaceWaveSystem()
    {
        // Stops when no planet data is loaded; the generator must exist, since it is used without
        // a check.
        ObjectManager cObjectManager = ObjectManager.s_cInstance;
        GalaxyManager cGalaxyManager = GalaxyManager.s_cInstance;

        PlanetData cPlanetData = m_cPlanetData;
        if( cPlanetData == null ){
            return;
        }

        //敵の巣
        if( m_cMapGenerator.IsEnemyHouse() == true ){
            // An enemy house registers its position with ObjectManager, and its life is
            // initialized from the planet.
            Vector3 vPosition = m_cMapGenerator.GetEnemyHousePosition();
            cObjectManager.AddEnemyHouse( ref vPosition );
            int nLife = cPlanetData.GetEnemyHouseLife();
            GameParam.InitEnemyHouseLife( nLife );
        }

        //敵の巣と友達の家.
        Vector3[] avStrongPosition = m_cMapGenerator.GetStrongPosition();
        // Strong positions, area strengths and customer IDs go to ObjectManager together with both
        // nest life values, but only when none of the three arrays is null.
        int[] anAreaStrength = m_cMapGenerator.GetAreaStrength();
        int nNestLife = cPlanetData.GetEnemyNestLife();
        int nKindNestLife = cPlanetData.GetRareNestLife();

        CustomerPlaceData cCustomerPlaceData = cGalaxyManager.GetCustomerPlaceData( cPlanetData.GetCustomerPlaceID() );
        int[] nCustomerIDList = cCustomerPlaceData.GetCustomerID();
        if( avStrongPosition != null && anAreaStrength != null && nCustomerIDList != null ){
            cObjectManager.AddStrongPoint( avStrongPosition, anAreaStrength, nCustomerIDList, nNestLife, nKindNestLife );
        }
    }

    //--------------------------------------------------
    //マップオブジェクト配置
    //--------------------------------------------------
    /// <summary>
    /// マップオブジェクトを配置.
    /// </summary>
    public void SettingPlaceMapObject()
    {
        // Uses the same cumulative-roll scheme as enemy placement, over the object place table;
        // each chosen ID then indexes ObjectManager's map object data directly.
        GalaxyManager cGalaxyManager = GalaxyManager.s_cInstance;
        int nObjectNum = m_cPlanetData.GetObjectNum();
        PlaceObjectInfo[] acPlaceObjectInfo = new PlaceObjectInfo[nObjectNum];
        int nObjectPlaceID = m_cPlanetData.GetObjectPlaceID();
        ObjectPlaceData cObjectPlaceData = cGalaxyManager.GetObjectPlaceData( nObjectPlaceID );
        float fRate = 0.0f;
        int[] anObjectID = cObjectPlaceData.GetObjectID();
        int[] anObjectPlaceRate = cObjectPlaceData.GetObjectPlaceRate();
        int nObjectPlaceDataLen = anObjectID.Length;
        float[] afRate = new float[nObjectPlaceDataLen];
        for( int i = 0; i < nObjectPlaceDataLen; ++i ){
            if( anObjectID[i] != 0 ){
                fRate += anObjectPlaceRate[i] / 100.0f;
                afRate[i] = fRate;
            }
        }

        //内容決定
        ObjectManager cObjectManager = ObjectManager.s_cInstance;
        MapObjectData[] aMapObjectData = cObjectManager.GetMapObjectData();
        bool bAction = false;
        int nObjectID = 0;
        int nObjectIDIndex = 0;
        MapObjectData cMapObjectData = null;
        PlaceObjectInfo cPlaceObjectInfo = null;
        for( int i = 0; i < nObjectNum; ++i ){
            // A fresh roll per slot. Unmatched rolls leave the slot null, and IDs without map
            // object data do too, the latter with a log line.
            fRate = Random.Range(0,1.0f);
            bAction = false;
            nObjectIDIndex = 0;
            for( ; nObjectIDIndex < nObjectPlaceDataLen; ++nObjectIDIndex ){
                if( fRate < afRate[nObjectIDIndex] ){
                    nObjectID = anObjectID[nObjectIDIndex];
                    bAction = true;
                    break;
                }
            }
            if( bAction == false ){
                continue;
            }
            cPlaceObjectInfo = new PlaceObjectInfo();
            // The object ID indexes the array directly, so the data array must be longer than the
            // largest ID in the table.
            cMapObjectData = aMapObjectData[nObjectID];
            if( cMapObjectData == null ){
                Debug.Log( "MapManager::SettingPlaceMapObject() Invalid ObjectID : " + nObjectID );
                continue;
            }
            cPlaceObjectInfo.m_nObjectID = nObjectID;
            cPlaceObjectInfo.m_fScaleMin = cMapObjectData.GetScaleMin();
            cPlaceObjectInfo.m_fScaleMax = cMapObjectData.GetScaleMax();
            cPlaceObjectInfo.m_bRandomRotate = cMapObjectData.GetRandomRotate();
            cPlaceObjectInfo.m_bFixOffset = cMapObjectData.GetFixOffsetFlag();
            cMapObjectData.GetOffset( out cPlaceObjectInfo.m_vOffset );
            cPlaceObjectInfo.m_nPlaceConstraint = cMapObjectData.GetSpecialCondition();
            // Objects are built disabled before the arrays reach the generator and ObjectManager.
            cPlaceObjectInfo.m_bEnable = false;
            acPlaceObjectInfo[i] = cPlaceObjectInfo;
        }

        // The generator sees the array first; ObjectManager then gets whatever array the ref
        // parameter holds afterwards.
        m_cMapGenerator.PlaceMapObject( ref acPlaceObjectInfo );
        cObjectManager.AddMapObject( acPlaceObjectInfo );
    }
    //--------------------------------------------------
    //マップギミック配置
    //--------------------------------------------------
    /// <summary>
    /// マップギミックを配置.
    /// </summary>
    public void SettingPlaceMapGimmick()
    {
        // Places four groups in order: terrain gimmicks, treasures, barricades produced by the
        // generator, and other gimmicks. Each group is passed to the generator and then registered
        // with ObjectManager.
        ObjectManager cObjectManager = ObjectManager.s_cInstance;
        MapGimmickData[] aMapGimmickData = cObjectManager.GetMapGimmickData();

        GalaxyManager cGalaxyManager = GalaxyManager.s_cInstance;
        int nGeoPlaceDataID = m_cPlanetData.GetGimmickGeoPlaceID();
        GeoPlaceData cGeoPlaceData = cGalaxyManager.GetGeoPlaceData( nGeoPlaceDataID );

        int nGimmickNum = 0;
        int[] anGimmickID = cGeoPlaceData.GetGimmickID();
        int[] anPlaceNum = cGeoPlaceData.GetGeoPlaceNum();
        int[] anSize = cGeoPlaceData.GetGeoPlaceSize();
        int[] anPlaceRate = cGeoPlaceData.GetGeoPlaceRate();
        int[] anDamage = cGeoPlaceData.GetDamage();
        int nGeoPlaceDataLen = anGimmickID.Length;

        // A first pass counts the nonzero IDs so the terrain array is sized with no empty slots.
        for( int i = 0; i < nGeoPlaceDataLen; ++i ){
            if( anGimmickID[i] != 0 ){
                nGimmickNum += 1;
            }
        }
        //地形ギミック配置
        PlaceGeoGimmickInfo[] acPlaceGeoGimmickInfo = new PlaceGeoGimmickInfo[nGimmickNum];
        PlaceGeoGimmickInfo cPlaceGeoGimmickInfo = null;
        MapGimmickData cMapGimmickData = null;
        int nGimmickID = 0;
        int nGimmickIDIndex = 0;
        // A second pass copies each nonzero row into the next compact slot; nGimmickIDIndex
        // advances only on a copy, so rows with ID 0 leave no gaps.
        for( int i = 0; i < nGeoPlaceDataLen; ++i ){
            nGimmickID = anGimmickID[i];
            if( nGimmickID != 0 ){
                cMapGimmickData = aMapGimmickData[nGimmickID];
                cPlaceGeoGimmickInfo = new PlaceGeoGimmickInfo();
                cPlaceGeoGimmickInfo.m_nGimmickID = cMapGimmickData.GetID();
                cPlaceGeoGimmickInfo.m_eType = (EOBJECT_TYPE)( cMapGimmickData.GetGimmickType() );
                cPlaceGeoGimmickInfo.m_nCount = anPlaceNum[i];
                cPlaceGeoGimmickInfo.m_nSize = anSize[i];
                cPlaceGeoGimmickInfo.m_nEfValue = anDamage[i];
                // The percent rate becomes a fraction, so 25 gives 0.25; count, size and damage
                // come from the same table row.
                cPlaceGeoGimmickInfo.m_fRate = anPlaceRate[i] / 100.0f;
                cPlaceGeoGimmickInfo.m_bSplash = false;
                cPlaceGeoGimmickInfo.m_bEnable = false;
                acPlaceGeoGimmickInfo[nGimmickIDIndex] = cPlaceGeoGimmickInfo;
                nGimmickIDIndex++;
            }
        }

        m_cMapGenerator.PlaceGeoGimmick( ref acPlaceGeoGimmickInfo );
        cObjectManager.AddGeoGimmick( acPlaceGeoGimmickInfo );

        // Treasure slots use the enemy-style roll, but rows with ID 0 get an explicit bound of 0
        // rather than relying on the array default.
        int nTreasureNum = m_cPlanetData.GetTreasureNum();
        PlaceGimmickInfo[] acPlaceGimmickInfo = new PlaceGimmickInfo[nTreasureNum];
        nGeoPlaceDataID = m_cPlanetData.GetTreasurePlaceID();
        TreasurePlaceData cTreasurePlaceData = cGalaxyManager.GetTreasurePlaceData( nGeoPlaceDataID );
        anGimmickID = cTreasurePlaceData.GetGimmickID();
        anPlaceRate = cTreasurePlaceData.GetTreasurePlaceRate();
        nGeoPlaceDataLen = anGimmickID.Length;
        float[] afRate = new float[nGeoPlaceDataLen];

        float fRate = 0.0f;
        for( int i = 0; i < nGeoPlaceDataLen; ++i ){
            if( anGimmickID[i] != 0 ){
                fRate += anPlaceRate[i] / 100.0f;
                afRate[i] = fRate;
            }else{
                afRate[i] = 0.0f;
            }
        }

        //宝箱ギミック配置
        bool bAction = false;
        int nPlaceData = 0;
        PlaceGimmickInfo cPlaceGimmickInfo = null;
        for( int i = 0; i < nTreasureNum; ++i ){
            fRate = Random.Range(0,1.0f);
            bAction = false;
            nPlaceData = 0;
            for( ; nPlaceData < nGeoPlaceDataLen; ++nPlaceData ){
                if( fRate < afRate[nPlaceData] ){
                    nGimmickID = anGimmickID[nPlaceData];
                    bAction = true;
                    break;
                }
            }
            if( bAction == false ){
                continue;
            }
            cPlaceGimmickInfo = new PlaceGimmickInfo();
            cMapGimmickData = aMapGimmickData[nGimmickID];
            if( cMapGimmickData == null ){
                Debug.Log( "MapManager::SettingPlaceMapGimmick() Invalid GimmickID : " + nGimmickID + " : " + fRate + " : " + afRate[nPlaceData] );
                continue;
            }
            cPlaceGimmickInfo.m_nGimmickID = nGimmickID;
            cPlaceGimmickInfo.m_nGimmickType = cMapGimmickData.GetGimmickType();
            cPlaceGimmickInfo.m_bEnable = false;
            // Unmatched rolls and missing gimmick data leave slots null.
            acPlaceGimmickInfo[i] = cPlaceGimmickInfo;
        }

        m_cMapGenerator.PlaceTreasure( ref acPlaceGimmickInfo );
        cObjectManager.AddMapGimmick( acPlaceGimmickInfo, false );

        // Cleared before the ref call so that a null afterwards skips barricade registration;
        // otherwise each returned entry gets the planet's barricade ID and is enabled.
        acPlaceGimmickInfo = null;
        m_cMapGenerator.PlaceBarricade( ref acPlaceGimmickInfo );
        if( acPlaceGimmickInfo != null ){
            int nGimmickID2 = m_cPlanetData.GetBarricadeID();
            int nLen = acPlaceGimmickInfo.Length;
            for( int i = 0; i < nLen; ++i ){
                acPlaceGimmickInfo[i].m_nGimmickID = nGimmickID2;
                acPlaceGimmickInfo[i].m_bEnable = true;
            }
            cObjectManager.AddMapGimmick( acPlaceGimmickInfo, false );
        }

        //その他任意ギミック配置
        nTreasureNum = m_cPlanetData.GetGimmickNum();
        acPlaceGimmickInfo = new PlaceGimmickInfo[nTreasureNum];
        nGeoPlaceDataID = m_cPlanetData.GetGimmickObjectPlaceID();
        GimmickPlaceData cGimmickPlaceData = cGalaxyManager.GetGimmickPlaceData( nGeoPlaceDataID );
        anGimmickID = cGimmickPlaceData.GetGimmickID();
        anPlaceRate = cGimmickPlaceData.GetGimmickPlaceRate();
        anDamage = cGimmickPlaceData.GetDamage();
        nGeoPlaceDataLen = anGimmickID.Length;

        fRate = 0.0f;
        afRate = new float[nGeoPlaceDataLen];
        // This rebuilds the cumulative bounds in an afRate array allocated for the
        // gimmick table.
        for( int i = 0; i < nGeoPlaceDataLen; ++i ){
            if( anGimmickID[i] != 0 ){
                fRate += anPlaceRate[i] / 100.0f;
                afRate[i] = fRate;
            }else{
                afRate[i] = 0.0f;
            }
        }
        for( int i = 0; i < nTreasureNum; ++i ){
            fRate = Random.Range(0,1.0f);
            bAction = false;
            nPlaceData = 0;
            for( ; nPlaceData < nGeoPlaceDataLen; ++nPlaceData ){
                if( fRate < afRate[nPlaceData] ){
                    nGimmickID = anGimmickID[nPlaceData];
                    bAction = true;
                    break;
                }
            }
            if( bAction == false ){
                continue;
            }
            cPlaceGimmickInfo = new PlaceGimmickInfo();
            cMapGimmickData = aMapGimmickData[nGimmickID];
            if( cMapGimmickData == null ){
                Debug.Log( "MapManager::SettingPlaceMapGimmick() Invalid GimmickID : " + nGimmickID + " : " + fRate + " : " + afRate[nPlaceData] );
                continue;
            }
            cPlaceGimmickInfo.m_nGimmickID = nGimmickID;
            cPlaceGimmickInfo.m_nGimmickType = cMapGimmickData.GetGimmickType();
            // Damage is read at the matched row, where the roll loop stopped.
            cPlaceGimmickInfo.m_nEfValue = anDamage[nPlaceData];
            cPlaceGimmickInfo.m_bEnable = false;
            acPlaceGimmickInfo[i] = cPlaceGimmickInfo;
        }

        m_cMapGenerator.PlaceMapGimmick( ref acPlaceGimmickInfo );
        cObjectManager.AddMapGimmick( acPlaceGimmickInfo, true );
    }
    /// <summary>
    /// 惑星データを取得
    /// </summary>
    /// <returns>The planet data.</returns>
    public PlanetData GetPlanetData()
    {
        // Null before SetupPlanet.
        return m_cPlanetData;
    }
    /// <summary>
    /// 惑星の難易度を取得.
    /// </summary>
    public static float EasyGetPlanetDifficulty()
    {
        // Falls back to 1.0, the factor for a level 0 planet, when no instance exists.
        if( s_cInstance != null ){
            return s_cInstance.m_fPlanetDifficulty;
        }
        return 1.0f;
    }
    /// <summary>
    /// マップを描画しているかどうか
    /// </summary>
    public static bool EasyGetMapView()
    {
        // False without an instance, even though the instance's own default is true.
        if( s_cInstance != null ){
            return s_cInstance.m_bMapViewFlag;
        }
        return false;
    }
    /// <summary>
    /// マップを描画するかどうか
    /// </summary>
    public static void EasySetMapView( bool bView )
    {
        if( s_cInstance != null ){
            s_cInstance.SetMapView( bView );
        }
    }
    public void SetMapView( bool bView )
    {
        // The flag is stored even before the map exists; the mesh is toggled only when the map set
        // and its combiner are present.
        m_bMapViewFlag = bView;
        if( m_cMapPartSet != null ){
            CombineMultiMeshSet cMulti = m_cMapPartSet.GetComponent<CombineMultiMeshSet>();
            if( cMulti != null ){
                cMulti.SetMeshView( bView );
            }
        }
    }
    /// <summary>
    /// 海を描画しているかどうか
    /// </summary>
    public static bool EasyGetSeaView()
    {
        // False without an instance, as with the map view flag.
        if( s_cInstance != null ){
            return s_cInstance.m_bSeaViewFlag;
        }
        return false;
    }
    /// <summary>
    /// 海を描画するかどうか
    /// </summary>
    public static void EasySetSeaView( bool bView )
    {
        if( s_cInstance != null ){
            s_cInstance.SetSeaView( bView );
        }
    }
    public void SetSeaView( bool bView )
    {
        // Every Renderer under the sea plane, the root's own included, is toggled; before
        // StartMapGenerate only the flag changes.
        m_bSeaViewFlag = bView;
        if( m_cSeaPlanePart != null ){
            Renderer[] acRenderer = m_cSeaPlanePart.GetComponentsInChildren<Renderer>();
            int nLen = acRenderer.Length;
            for( int i = 0; i < nLen; ++i )
            {
                acRenderer[i].enabled = bView;
            }
        }
    }
}
