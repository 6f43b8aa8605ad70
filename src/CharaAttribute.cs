//Attackerのステータス属性と共有
/// <summary>
/// キャラクターの属性別ID
/// </summary>
public static class CharaAttribute
{
	/// <summary>
	/// Numbering starts at 1, so an unset value of 0 matches no attribute.
	/// </summary>
	public enum ECharaAttribute
	{
		eATTR_NOTHING = 1,	// 属性なし
		eATTR_FIRE,			// 炎属性
		eATTR_WATER,		// 水属性
		eATTR_ICE,			// 氷属性
		eATTR_THUNDER,		// 雷属性
		eATTR_GROUND,		// 地属性
	}
}
