using UnityEngine;

public enum ECHARA_ATTACKTYPE{
	/// <summary>
	/// eNON is 0, so a default value means no attacker.
	/// </summary>
	eNON,				//誰でもない

	ePLAYER,			//プレイヤー
	eNPC,				//NPC
	eSOLDIER,			//兵士
	eSUSHI_STALL,		//屋台

	eFALL,				//落下
	eOBJECT_BULLET,		//弾オブジェクト
	eOBJECT_BOMB,		//爆弾オブジェクト
	eOBJECT_FLOOR,		//床ダメージオブジェクト


	/// <summary>
	/// Added after eOBJECT_FLOOR, so eOBJECT_FALL is one higher than it would be without this
	/// entry.
	/// </summary>
	eOBJECT_FLOOR_ELECTRIC,   //床ダメージオブジェクト  電撃

	eOBJECT_FALL,		//落ちるオブジェクト

}
