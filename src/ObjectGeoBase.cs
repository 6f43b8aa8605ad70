/*
 * Builds block terrain from a byte grid. For each cell equal to 1, CreateGeoPart places four
 * quarter pieces under this object, each chosen and rotated from the occupancy of its neighbours.
 * ExecCombineMeshSet then merges those pieces and deletes the children, so it must run after
 * CreateGeoObject. SetView later toggles the merged mesh.
 */
using UnityEngine;

public class ObjectGeoBase : ObjectBase {

	public GameObject		m_cGeoPartCenter;		// センター
	public GameObject		m_cGeoPartSide;			// サイド
	public GameObject		m_cGeoPartCorner;		// 直角
	public GameObject		m_cGeoPartDis1Corner;	// 横一区画あり直角
	
	// Use this for initialization
	void Start ()
	{
		StartBase();
	}

	// 初期のジオ生成
	public virtual void CreateGeoObject( byte[,] anGeoData )
	{
		int nMapHeight = anGeoData.GetLength(0);
		int nMapWidth = anGeoData.GetLength(1);

		int y = 0;
		int x = 0;

		for( y = 0; y < nMapHeight; y ++ )
		{
			for( x = 0; x < nMapWidth; x ++ )
			{
				// ジオ生成
				if( anGeoData[y,x] == 1 )
				{
					// 前後左右をチェックして作成
					CreateGeoPart( anGeoData, y, x );
				}
			}
		}
	}


	// メッシュのコンバイン
	public virtual void ExecCombineMeshSet()
	{
		CombineMultiMeshSet cMeshSet = gameObject.GetComponent<CombineMultiMeshSet>();
		if( cMeshSet != null)
		{
			cMeshSet.ExecCombineMeshSet();

			// まとめ終わったらGeoのGameObjectは削除
			cMeshSet.DeleteChildrenForGeoGimmick();
		}
	}

	// Geo部位生成
	public void CreateGeoPart( byte[,] anGeoData, int nPosH, int nPosW )
	{
		int nMapHeight = anGeoData.GetLength(0);
		int nMapWidth = anGeoData.GetLength(1);

		bool[] bGeo = new bool[9];
		int nGeoH = nPosH-1;
		int nGeoW = nPosW+1;
		// Reads a 3×3 neighbourhood into bGeo, one column at a time. Index 0–2 cover rows H-1..H+1
		// at column W+1, 3–5 cover column W, and 6–8 cover column W-1. Cells outside the grid
		// count as empty.
		for(int i=0;i<9;i++)
		{
			if( nGeoH >= 0 && nGeoH < nMapHeight && nGeoW >= 0 && nGeoW < nMapWidth)
			{
				if( anGeoData[nGeoH,nGeoW] == 1 )
				{
					bGeo[i] = true;
				}
			}
			
			nGeoH++;
			if( i % 3 == 2 )
			{
				nGeoH = nPosH-1;
				nGeoW --;
			}
		}
		
		// Each quarter piece sits 0.5 off the cell centre on x and z.
		Vector3	v3GeoPos			= MapManager.EasyPointToPosition( nPosH, nPosW, false );
		Vector3	v3GeoPartPos		= GlobalParam.vZero;
		Quaternion	qGeoPartRotate	= GlobalParam.qIdentity;
		GameObject	cGeoPart		= null;
		GameObject	cGeoPartInstance	= null;
		
		
		// 左前
		v3GeoPartPos	= v3GeoPos;
		v3GeoPartPos.x	= v3GeoPartPos.x - 0.5f;
		v3GeoPartPos.z	= v3GeoPartPos.z + 0.5f;
		// Each quarter passes its two edge neighbours and the diagonal between them. For example,
		// this quarter uses (H,W+1), (H-1,W) and the corner (H-1,W+1).
		AnalyzePartDirection( out cGeoPart, out qGeoPartRotate, bGeo[1], bGeo[3], bGeo[0] );
		cGeoPartInstance			= Instantiate( cGeoPart, v3GeoPartPos, qGeoPartRotate ) as GameObject;
		cGeoPartInstance.transform.parent	= gameObject.transform;

		// 右前
		v3GeoPartPos	= v3GeoPos;
		v3GeoPartPos.x	= v3GeoPartPos.x + 0.5f;
		v3GeoPartPos.z	= v3GeoPartPos.z + 0.5f;
		AnalyzePartDirection( out cGeoPart, out qGeoPartRotate, bGeo[5], bGeo[1], bGeo[2] );
		// One lookup table serves all four quarters: each quarter's result is turned by its own
		// yaw of 0, 90, -90 or 180 degrees.
		qGeoPartRotate *= Quaternion.Euler( 0.0f, 90.0f, 0.0f );
		cGeoPartInstance			= Instantiate( cGeoPart, v3GeoPartPos, qGeoPartRotate ) as GameObject;
		cGeoPartInstance.transform.parent	= gameObject.transform;

		// 左後
		v3GeoPartPos	= v3GeoPos;
		v3GeoPartPos.x	= v3GeoPartPos.x - 0.5f;
		v3GeoPartPos.z	= v3GeoPartPos.z - 0.5f;
		AnalyzePartDirection( out cGeoPart, out qGeoPartRotate, bGeo[3], bGeo[7], bGeo[6] );
		qGeoPartRotate *= Quaternion.Euler( 0.0f, -90.0f, 0.0f );
		cGeoPartInstance			= Instantiate( cGeoPart, v3GeoPartPos, qGeoPartRotate ) as GameObject;
		cGeoPartInstance.transform.parent	= gameObject.transform;

		// 右後
		v3GeoPartPos	= v3GeoPos;
		v3GeoPartPos.x	= v3GeoPartPos.x + 0.5f;
		v3GeoPartPos.z	= v3GeoPartPos.z - 0.5f;
		AnalyzePartDirection( out cGeoPart, out qGeoPartRotate, bGeo[7], bGeo[5], bGeo[8] );
		qGeoPartRotate *= Quaternion.Euler( 0.0f, 180.0f, 0.0f );
		cGeoPartInstance			= Instantiate( cGeoPart, v3GeoPartPos, qGeoPartRotate ) as GameObject;
		cGeoPartInstance.transform.parent	= gameObject.transform;
	}

	// 生成ジオ部位、生成角度の解析
	public void AnalyzePartDirection( out GameObject cPart, out Quaternion qRotate, bool bFront, bool bSide, bool bCorner )
	{
		// With both edge neighbours and the diagonal filled, the result is the centre piece. With
		// both edges but no diagonal, it is Dis1Corner turned 90°. With one edge only, it is the
		// side piece. With no edges, it is the corner piece, whatever bCorner is. An isolated cell
		// therefore gets four corner pieces.
		cPart = null;
		qRotate = GlobalParam.qIdentity;

		if( bFront == true )
		{
			if( bSide == true )
			{
				if( bCorner == true )
				{
					cPart = m_cGeoPartCenter;
					qRotate = GlobalParam.qIdentity;
				}
				else
				{
					cPart = m_cGeoPartDis1Corner;
					qRotate = Quaternion.Euler( 0.0f, 90.0f, 0.0f );
				}
			}
			else
			{
				cPart = m_cGeoPartSide;
				qRotate = Quaternion.Euler( 0.0f, -90.0f, 0.0f );
			}
		}
		else
		{
			if( bSide == true )
			{
				cPart = m_cGeoPartSide;
				qRotate = GlobalParam.qIdentity;
			}
			else
			{
				cPart = m_cGeoPartCorner;
				qRotate = GlobalParam.qIdentity;
			}
		}
	}

	
	// 表示設定
	public override void SetView( bool bView )
	{
		// Acts only on the combined mesh, so it has an effect once ExecCombineMeshSet has merged
		// the pieces.
		CombineMultiMeshSet cMeshSet = gameObject.GetComponent<CombineMultiMeshSet>();
		if( cMeshSet != null)
		{
			cMeshSet.SetMeshView( bView );
		}
	}
}
