/*
 * Names one object the server changed, so the client can refresh or delete it.
 */
using UnityEngine;

public class KiiOpRefreshInfo
{
	public EKIIOP_TYPE				opType;
	public string					bucket		= string.Empty;
	public string					objId		= string.Empty;
}
