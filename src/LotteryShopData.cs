/// <summary>
/// ガチャの価格データ. One row of shop/lottery_character or shop/lottery_skill.
/// </summary>
public class LotteryShopData
{
	/// <summary>
	/// type の値: 有償ポイントで払う. Any other type is paid with game money.
	/// </summary>
	public const int TYPE_PAID_POINT = 1;

	public int ID;				// ガチャID
	public int type;			// 支払い種類
	public int Price;			// 価格

	public int GetPrice()
	{
		return Price;
	}
}
