/*
 * Holds a fixed map's name, version and dimensions, with its cell values kept as a list of integer
 * arrays.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using KiiCorp.Cloud.Storage;

public class FixedMapData
{
	public String name;
	public String version;
	public int m_nMapHeight;
	public int m_nMapWidth;
	public List<WidthData> data;
}

public class WidthData
{
	public int[] m_anWidth;
}
