/// <summary>
/// お寿司(食材)のショップデータ. One row of shop/food_db.
/// </summary>
public class ShopFood
{
	public int ID;
	public string Name;			// 名前
	public string TexName;		// アイコンのスプライト名
	public int Price;			// 売値
	public int Popular;			// 人気
	public int DropObj;			// ドロップ先 (MapGimmickID, 0 は通常)

	/// <summary>
	/// ドロップ先のギミックIDを取得.
	/// </summary>
	public int GetDropObject()
	{
		return DropObj;
	}
}
