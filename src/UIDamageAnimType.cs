//! ダメージアニメーション用の種別ID
public enum UIDamageAnimType
{
	/// <summary>
	/// Values run from 0 to 6. Each critical kind sits 3 above its non-critical counterpart:
	/// NORMAL_WEAK = 1 and CRITICAL_WEAK = 4.
	/// </summary>
	EDAMAGE_NORMAL = 0,		//!< 通常
	EDAMAGE_NORMAL_WEAK,	//!< 弱点
	EDAMAGE_NORMAL_RESIST,	//!< 耐性
	EDAMAGE_CRITICAL,		//!< クリティカル
	EDAMAGE_CRITICAL_WEAK,	//!< クリティカル&弱点
	EDAMAGE_CRITICAL_RESIST,//!< クリティカル&耐性
	/// <summary>
	/// PLAYER is last at 6. Any new hit kind inserted before it shifts its value.
	/// </summary>
	EDAMAGE_PLAYER,			//!< プレイヤー

};	// UIDamageAnimType
