/// <summary>
/// Plain data holder with path, object ID and hash strings, all defaulting to empty.
/// </summary>
public class AssetFileInfo
{
	public string path = string.Empty;
	public string objectID = string.Empty;
	public string hash = string.Empty;
}
