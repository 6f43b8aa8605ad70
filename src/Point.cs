/*
 * Integer grid coordinate stored as height and width. Sum, Sub and Div change the value in place,
 * while the operators copy an operand and return a new Point.
 */
using UnityEngine;

public struct Point {
	public int height;
	public int width;
	public static Point m_sZero = new Point(0,0);

	//初期値セットコンストラクタ
	public Point(int nPosH,int nPosW) {
		this.height = nPosH;
		this.width  = nPosW;
	}

	public void Sum(Point sAdd)
	{
		height += sAdd.height;
		width  += sAdd.width;
	}

	public void Sub(Point sSub)
	{
		height -= sSub.height;
		width  -= sSub.width;
	}

	public void Div(int nDiv)
	{
		// Integer division truncates toward zero, so (7, -7) divided by 2 becomes (3, -3). A
		// divisor of 0 throws DivideByZeroException.
		height /= nDiv;
		width  /= nDiv;
	}

	public override bool Equals(object obj)
	{
		if( obj == null || GetType() != obj.GetType() )
		{
			return false;
		}
		Point p = (Point)obj;
		return ( this == p );
	}

	public override int GetHashCode()
	{
		// Only height feeds the hash. Equal points still hash alike, but all points in one row
		// collide, for example (2,0) and (2,9).
		return height;
	}

	public static bool operator ==( Point a , Point b )
	{
		bool ret = ( a.height == b.height );
		ret &= ( a.width == b.width );

		return ret;
	}

	public static bool operator !=( Point a , Point b )
	{
		bool ret = !( a.height == b.height );
		ret |= !( a.width == b.width );

		return ret;
	}

	public static Point operator + ( Point a , Point b )
	{
		// ret is a copy of the struct a, so Sum changes the copy and leaves the caller's operand
		// as it was.
		Point ret = a;
		ret.Sum(b);

		return ret;
	}

	public static Point operator - ( Point a , Point b )
	{
		Point ret = a;
		ret.Sub(b);

		return ret;		
	}

	public static Point operator *( Point a , int b )
	{
		Point ret = a;
		ret.height *= b;
		ret.width *= b;

		return ret;	
	}
}
