/*
 * Data shapes for the sushi collection table: the JSON root with its entry list, and the entry
 * whose m_CollectionID CollectionSushiDB uses as its array index.
 */
using UnityEngine;
using System.Collections.Generic;

public class CollectionSushiInfoMstd
{
	public string						name;
	public string						version;
	public List<CollectionSushiInfo>	data;
}

public class CollectionSushiInfo
{
	public int						m_ID;
	public int						m_CollectionID;
	public int						m_SushiID;
	public string					m_NameText;
	public string					m_EnemyText;
	public string					m_InfoText;
	public string					m_IconPath;
};
