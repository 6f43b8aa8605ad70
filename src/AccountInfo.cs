/// <summary>
/// アカウント情報。
/// Saved by AccountUtil as encrypted JSON; the field names are the JSON keys.
/// </summary>
public class AccountInfo
{
	public int		appUserID;
	public string	kiiLoginName	= string.Empty;
	public string	kiiPassword		= string.Empty;
	public string	userName		= string.Empty;
	public string	deviceID		= string.Empty;
}
