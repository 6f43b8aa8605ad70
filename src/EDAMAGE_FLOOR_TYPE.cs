using UnityEngine;

/// <summary>
/// ステージ ダメージ床タイプ
/// </summary>
public enum EDAMAGE_FLOOR_TYPE
{
	eDAMAGE_FLOOR_MIN,
	/// <summary>
	/// NONE equals MIN (0), so a loop from MIN to MAX includes the no-damage floor.
	/// </summary>
	eDAMAGE_FLOOR_NONE = eDAMAGE_FLOOR_MIN,      //ダメージ床 なし
	eDAMAGE_FLOOR_LAVA,	                        //ダメージ床 溶岩タイプ
	eDAMAGE_FLOOR_POISON,                       //ダメージ床 毒タイプ
	eDAMAGE_FLOOR_BURN,							//ダメージ床 火炎タイプ
	eDAMAGE_FLOOR_ELECTRIC,                     //ダメージ床 電撃タイプ

	/// <summary>
	/// eMAX is 5, one past eDAMAGE_FLOOR_ELECTRIC.
	/// </summary>
	eDAMAGE_FLOOR_MAX,
};
