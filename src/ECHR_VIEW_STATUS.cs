/*
 * Enumerates the tool's states as consecutive integers, with eINIT as zero.
 */
using UnityEngine;

/// <summary>
/// プレファブ制作ツールのステータス
/// </summary>
public enum ECHR_VIEW_STATUS{
	
	eINIT,

	eSELECT_MODEL,
	eSELECT_VEIW,

	eSELECT_MENU,
	eSELECT_MOTION,
	eSELECT_CAMERA,
	eSELECT_ADD_CHARA,

	eSTATUS_END,		//ステータスのEND
}
