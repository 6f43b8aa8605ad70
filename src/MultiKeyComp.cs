using System;
using System.Collections.Generic;

/// <summary>
/// 複数キーでの比較.
/// The comparisons are tried in the order given; the first one that does not answer 0 decides,
/// so later keys only break ties of the earlier ones.
/// </summary>
public class MultiKeyComp<T> : IComparer<T>
{
	private Comparison<T>[] m_acComparison;

	public MultiKeyComp( params Comparison<T>[] acComparison )
	{
		m_acComparison = acComparison;
	}

	public int Compare( T a, T b )
	{
		for( int i = 0; i < m_acComparison.Length; i++ )
		{
			int nResult = m_acComparison[i]( a, b );
			if( nResult != 0 )
			{
				return nResult;
			}
		}
		return 0;
	}
}
