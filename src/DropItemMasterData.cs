/*
 * Matches the drop table's JSON layout, keeping its rows in a list.
 */
using System.Collections.Generic;

/// <summary>
/// ドロップ情報テーブルのマスターデータ（drop/data/drop_food_db）.
/// </summary>
public class DropItemMasterData
{
	public string				name;
	public string				version;
	public List<DropItemData>	data;		// ドロップ情報
}
