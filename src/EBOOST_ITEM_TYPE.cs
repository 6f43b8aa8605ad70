using UnityEngine;

/// <summary>
/// 購入情報の表示内容
/// </summary>
public enum EBOOST_ITEM_TYPE{
	
	/// <summary>
	/// Order matches EBOOST_EFFECT_TYPE, so a cast between the two enums lines up only while both
	/// keep this order.
	/// </summary>
	eEXP_X2,			//経験値2倍
	eGAME_MONEY_X2,		//獲得金額2倍
	/// <summary>
	/// eEND equals the item count (2), so any new item goes before it.
	/// </summary>
	eEND,
}
