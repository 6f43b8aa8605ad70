using UnityEngine;

/// <summary>
/// ゲームパラメータ初期化タイプ
/// </summary>
enum EGAMEPARAM_INIT_TYPE:int
{
	/// <summary>
	/// eMIN is 0, and real types run from 1 to 3.
	/// </summary>
	eMIN = 0,
	eSHOP_FOOD_MENU = 1,		//屋台メニュー
	eDEVELOPED_FOOD	= 2,		//開発済み料理リスト
	eFOOD_STUFF = 3,			//素材一覧
	/// <summary>
	/// eMAX gets the implicit value 4, one past the last type.
	/// </summary>
	eMAX
}
