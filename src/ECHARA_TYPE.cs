using UnityEngine;

public enum ECHARA_TYPE{
	eMIN,
	/// <summary>
	/// ePLAYER equals eMIN (0), so loops from eMIN to eMAX cover every type including the player.
	/// </summary>
	ePLAYER = eMIN,			//プレイヤー
	eNPC,					//NPC
	eSHOP,					//屋台

	eSOLDIER,				//兵士

	eMAX,					//キャラクタータイプのMAX
}
