using UnityEngine;

/// <summary>
/// キャラクターのステータス状態
/// </summary>
public enum ECHARA_STATUS
{
	/// <summary>
	/// Implicit values from 0; eMAX is the count and new statuses go before it.
	/// </summary>
	eIDLE, 						//通常状態
	eMOVE,						//移動中

	eDAMAGE,					//ダメージ状態
	eDEAD, 						//HP０状態

	eFORCE_STOP ,				//移動不可状態

	eVIEWER,					//見物客
	eCUT_IN,					//カットイン演出
	eRUN_SUSHI_STALL,			//屋台目指して移動中

	eEAT,						//食事

	ePANIC,						//パニック 屋台から逃げる

	eMAX,
}
