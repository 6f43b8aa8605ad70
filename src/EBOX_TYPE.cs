using UnityEngine;

/// <summary>
/// ボックスの種類
/// </summary>
public enum EBOX_TYPE{

	/// <summary>
	/// eEND equals the number of box types; new types go before it.
	/// </summary>
	eWEAPON,

	eEND,			//種類の数
}
