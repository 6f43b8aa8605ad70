/*
 * Deserializes the drop table JSON into m_cDropItem; LoadData returns false only when
 * deserialization yields null.
 */
using UnityEngine;

//ドロップ情報ＤＢクラス
public class DropItemDB
{
    public  DropItemMasterData m_cDropItem;

    public DropItemDB()
    {
    }

    public bool LoadData(string strJson)
    {
		m_cDropItem = JsonUtil.Deserialize<DropItemMasterData>(strJson);
		if( m_cDropItem == null ){
			return false;
		}
        return	true;
    }
}
