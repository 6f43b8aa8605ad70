/// <summary>
/// 有償ポイントで買うアイテム. One row of shop/ingame_shop.
/// </summary>
public class InGameShopData
{
	public int ID;
	public int ItemType;			// ESHOP_ITEM_TYPE: 0 ブースト, 1 ゲーム内通貨
	public int EffectType;			// EBOOST_EFFECT_TYPE: 0 経験値2倍, 1 入手金額2倍 (ブーストのみ)
	public string ItemName;			// リスト表示名
	public string DialogItemName;	// ダイアログ表示名
	public int Price;				// 有償ポイントでの価格
	public int AddNum;				// 増える数

	public int GetID()
	{
		return ID;
	}

	public int GetItemType()
	{
		return ItemType;
	}

	public int GetEffectType()
	{
		return EffectType;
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
