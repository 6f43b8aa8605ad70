using UnityEngine;

/// <summary>
/// A* で見つけた経路の1点. 開始点から目的地まで next / prev でつながる.
/// </summary>
public class AStar
{
	public Vector3	vPos;		// 位置
	public int		nPosH;		// マップのマス（縦）
	public int		nPosW;		// マップのマス（横）
	public AStar	next;		// 次の点（目的地では null）
	public AStar	prev;		// 前の点（開始点では null）
}
