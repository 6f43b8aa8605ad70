using UnityEngine;

/// <summary>
/// キャラクターの色状態
/// </summary>
public enum ECHARA_COLOR{
	/// <summary>
	/// eNON is 0 and so is the default color; eMAX gives the count.
	/// </summary>
	eNON,
	eDAMAGE,

	eMAX,
}
