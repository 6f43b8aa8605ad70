/// <summary>
/// クエストで寿司図鑑に登録される寿司1件
/// </summary>
public class SushiCollectionRegistInfo
{
	public int		m_CollectionID;		// 図鑑ID
	public int		m_SushiID;			// 寿司ID
	public bool		m_NewFlag;			// 初登録か
	public string	m_Name;				// 表示名
}
