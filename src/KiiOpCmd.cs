/*
 * Adds the target bucket, object id and expected object version to an operation.
 */
using KiiCorp.Cloud.Storage;

public class KiiOpCmd : KiiOpBase
{
	public int												objVer;
	public string											bucket		= string.Empty;
	public string											objId		= string.Empty;
}
