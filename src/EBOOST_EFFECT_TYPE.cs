using UnityEngine;

/// <summary>
/// 効果のタイプ
/// </summary>
public enum EBOOST_EFFECT_TYPE
{
	/// <summary>
	/// Implicit values 0 and 1; order matters if the value is stored or used as an index.
	/// </summary>
	eBOOST_TYPE_EXPERIENCE2,	//経験値2倍
	eBOOST_TYPE_GETMONEY2,		//入手金額2倍
}
