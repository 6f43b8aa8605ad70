/// <summary>
/// 有償ポイント(コーラル)の課金商品. One row of shop/android_charge_shop.
/// </summary>
public class ChargeShopData
{
	public string ItemID;			// ストアの商品ID
	public string ItemName;			// リスト表示名
	public string DialogItemName;	// ダイアログ表示名
	public int Price;				// 価格 (ストアに値段がない時に表示)
	public int AddNum;				// 増えるポイント数

	public string GetItemID()
	{
		return ItemID;
	}

	public string GetItemName()
	{
		return ItemName;
	}

	public string GetDialogItemName()
	{
		return DialogItemName;
	}

	public int GetPrice()
	{
		return Price;
	}

	public int GetAddNum()
	{
		return AddNum;
	}
}
