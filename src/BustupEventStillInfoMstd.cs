/*
 * Plain data classes for a named, versioned list of still IDs and texture names.
 */
using System.Collections.Generic;

public class BustupEventStillInfoMstd
{
	public string name;

	public string version;

	public List<BustupEventStillInfo> data;
}
public class BustupEventStillInfo
{
	public int ID;

	public string Tex;
}
