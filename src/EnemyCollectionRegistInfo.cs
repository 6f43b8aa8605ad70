/// <summary>
/// クエストで敵図鑑に登録される敵1件
/// </summary>
public class EnemyCollectionRegistInfo
{
	public int		m_CollectionID;		// 図鑑ID
	public int		m_CharaID;			// キャラID
	public bool		m_NewFlag;			// 初登録か
	public string	m_Name;				// 表示名
}
