using UnityEngine;

/// <summary>
/// 申請された値バーの種類
/// キー登録の指定
/// </summary>
public enum EBOTTON_AGETYPE{

	/// <summary>
	/// Implicit values 0 to 3; eCLOSE comes after the three age buttons.
	/// </summary>
	eBOTTON_AGEMIN,
	eBOTTON_AGEMIDDLE,
	eBOTTON_AGEMAX,
	eCLOSE,
}
