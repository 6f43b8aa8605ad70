/*
 * Groups the start-conditioned multipliers registered to one growth rate; starts empty.
 */
using System.Collections.Generic;

/// <summary>
/// 1つの成長倍率に登録された開始条件付き倍率の一覧
/// </summary>
public class ActivePlayerScaleStartList
{
	public List<ActivePlayerScaleStart>	m_lstData	= new List<ActivePlayerScaleStart>();
}
