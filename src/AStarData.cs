using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// マップのマス目の上で経路を探す（A*）.
/// 歩けるマスは MapManager.CheckWalkAble で決まる. 縦横斜めの8方向に進み、斜めは両脇のマスが
/// 歩ける時だけ通る. 結果は開始点から目的地までの AStar のつながり.
/// </summary>
public class AStarData
{
	private const float	COST_STRAIGHT	= 1.0f;			// 縦横に1マス進む重さ
	private const float	COST_DIAGONAL	= 1.41421356f;	// 斜めに1マス進む重さ

	private static readonly int[]	s_anDirH = { -1, 1, 0, 0, -1, -1, 1, 1 };	// 進む方向（縦）
	private static readonly int[]	s_anDirW = { 0, 0, -1, 1, -1, 1, -1, 1 };	// 進む方向（横）

	private AStar	m_cStart	= null;		// 経路の開始点
	private AStar	m_cGoal		= null;		// 経路の目的地

	public AStar GetStart(){ return m_cStart; }
	public AStar GetGoal(){ return m_cGoal; }

	// 経路を捨てる
	public void Clear()
	{
		m_cStart	= null;
		m_cGoal		= null;
	}

	/// <summary>
	/// vStart から vGoal までの経路を探す. 見つかったら経路を置き換えて true.
	/// 見つからなければ前の経路はそのまま.
	/// </summary>
	public bool Serch( Vector3 vStart, Vector3 vGoal )
	{
		MapManager	cMap = MapManager.s_cInstance;
		Point	ptStart	= cMap.PositionToPoint( vStart );
		Point	ptGoal	= cMap.PositionToPoint( vGoal );

		Dictionary<Point, float>	dicCost		= new Dictionary<Point, float>();	// 開始点からの重さ
		Dictionary<Point, Point>	dicParent	= new Dictionary<Point, Point>();	// 一つ前のマス
		List<Point>					lstOpen		= new List<Point>();				// 調べるマス

		dicCost[ptStart] = 0.0f;
		lstOpen.Add( ptStart );

		while( lstOpen.Count > 0 )
		{
			// Take the open cell with the lowest cost plus estimate. The estimate (diagonal
			// distance) never overestimates, so a cell taken here already has its cheapest cost.
			int		nBest = 0;
			float	fBest = float.MaxValue;
			for( int i = 0 ; i < lstOpen.Count ; i ++ )
			{
				float	fScore = dicCost[lstOpen[i]] + GetEstimate( lstOpen[i], ptGoal );
				if( fScore < fBest ){ fBest = fScore; nBest = i; }
			}
			Point	ptNow = lstOpen[nBest];
			lstOpen.RemoveAt( nBest );

			if( ptNow == ptGoal )
			{
				CreateRoute( ptStart, ptGoal, vGoal, dicParent );
				return true;
			}

			for( int i = 0 ; i < s_anDirH.Length ; i ++ )
			{
				Point	ptNext = new Point( ptNow.height + s_anDirH[i], ptNow.width + s_anDirW[i] );
				// The goal cell is entered even when it is not walkable (a target standing on a
				// house or the stall), but the route never passes through such a cell.
				if( ptNext != ptGoal && !cMap.CheckWalkAble( ptNext.height, ptNext.width ) ){ continue; }

				float	fStep = COST_STRAIGHT;
				if( s_anDirH[i] != 0 && s_anDirW[i] != 0 )
				{
					// No corner cutting: a diagonal step needs both side cells walkable.
					if( !cMap.CheckWalkAble( ptNow.height + s_anDirH[i], ptNow.width ) ||
						!cMap.CheckWalkAble( ptNow.height, ptNow.width + s_anDirW[i] ) ){ continue; }
					fStep = COST_DIAGONAL;
				}

				float	fCost = dicCost[ptNow] + fStep;
				float	fOld;
				if( dicCost.TryGetValue( ptNext, out fOld ) && fOld <= fCost ){ continue; }

				dicCost[ptNext]		= fCost;
				dicParent[ptNext]	= ptNow;
				if( !lstOpen.Contains( ptNext ) ){ lstOpen.Add( ptNext ); }
			}
		}

		return false;
	}

	// 目的地までの見積もり（斜めを含めたマスの距離）
	private static float GetEstimate( Point ptFrom, Point ptTo )
	{
		int	nH = Mathf.Abs( ptTo.height - ptFrom.height );
		int	nW = Mathf.Abs( ptTo.width - ptFrom.width );
		return COST_STRAIGHT * Mathf.Max( nH, nW ) + ( COST_DIAGONAL - COST_STRAIGHT ) * Mathf.Min( nH, nW );
	}

	// 目的地から開始点へたどって経路を作る
	private void CreateRoute( Point ptStart, Point ptGoal, Vector3 vGoal, Dictionary<Point, Point> dicParent )
	{
		// Every point sits at the centre of its cell except the goal, which is the position asked
		// for. When start and goal share a cell the route is that single point.
		m_cGoal = new AStar();
		m_cGoal.vPos	= vGoal;
		m_cGoal.nPosH	= ptGoal.height;
		m_cGoal.nPosW	= ptGoal.width;

		AStar	cNode = m_cGoal;
		Point	ptNow = ptGoal;
		while( ptNow != ptStart )
		{
			ptNow = dicParent[ptNow];

			AStar	cPrev = new AStar();
			cPrev.vPos	= MapManager.EasyPointToPosition( ptNow );
			cPrev.nPosH	= ptNow.height;
			cPrev.nPosW	= ptNow.width;
			cPrev.next	= cNode;
			cNode.prev	= cPrev;
			cNode		= cPrev;
		}
		m_cStart = cNode;
	}
}
