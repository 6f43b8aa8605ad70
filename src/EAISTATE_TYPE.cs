using UnityEngine;

/// <summary>
/// エラーナンバーAIのステータス指定
/// </summary>
public enum EAISTATE_TYPE
{
	/// <summary>
	/// Members after eNON take implicit values counting up by one, so inserting or reordering
	/// entries renumbers every later state and breaks any stored or serialized value.
	/// </summary>
	eNON = 0,			//ステータスなし
	eNORMAL,			//通常ステータス
	eAPP_ATTACK,		//アプローチ攻撃
	eAWAY_ATTACK,		//離れた攻撃
	eDAMAGE,			//ダメージ中
	eWAIT,				//硬直
	eAPP_PLAYER,		//プレイヤーに接近中
	eREPAIR_STALL,		//屋台修理時の動き
	eCURED_STALL,		//屋台治療時の動き
	eSECURITY_STALL,	//屋台護衛時の動き
	eAPP_STALL,			//屋台へ移動中
	eEBI_APP_ATK,		//エビ、接近、攻撃
	eEBI_FAR_ATK,		//エビ、遠距離攻撃(小離れ)
	eEAT,				//食事中
	eCROWD,				//群衆
	eAPP,				//通常アプローチ
	eMAG_APP_ATK,       //マグロ、接近、攻撃
	eMAG_FAR_ATK,       //マグロ、遠距離攻撃(追うテキ)
	eOCT_FAR_ATK,       //たこ、遠距離攻撃(横)
	eAJI_APP_ATK,       //アジ、接近、攻撃
	eKAI_FAR_ATK,       //貝、遠距離攻撃（貝柱）
	eKAI_DEF,           //貝、防御（小離れ）
	eCRA_FAR_ATK,       //カニ、遠距離(泡)
	eCRA_APP_ATK,       //カニ、接近攻撃
	eANA_FAR_ATK,       //あなご、遠距離攻撃(粘液)
	eANA_APP_ATK,       //あなご、接近攻撃
	eIKABOSS_ATK01,     //イカボス 攻撃水弾
	eIKABOSS_ATK02,     //イカ 弾けアタック
	eIKABOSS_ATK03,     //イカ 近接ナゲアタック
	/// <summary>
	/// Sits mid-list; new states should be appended at the end so earlier implicit values keep
	/// their numbers.
	/// </summary>
	eROUNDABOUT,        //攻撃から別ステータスに移行する際　敵のX座標の位置に合わせる
	eIKABOSS_SKL,       //イカのスキル
	eBOSS_ATK01,        //捨てキャラから移行 攻撃1
	eBOSS_ATK02,        //捨てキャラから移行 攻撃2
	eBOSS_ATK03,        //捨てキャラから移行 攻撃3
	eBOSS_SKL01,         //捨てキャラから移行 スキル1
	eBOSS_SKL02,        //捨てキャラから移行 スキル2
	eBOSS_SKL03,        //捨てキャラから移行 スキル3
	eTAKO_SKL,          //Tako スキル
	eEAT_NORMAL,
	eSAN_APP_ATK,       //秋刀魚 攻撃
	eEBI_STEP,
	eIKA_APP_ATK,
	eAWAY,              //離れる
	eIKA_INC_ATK,				//イカ 墨攻撃
	eZAK_FAR_ATK,				//鰤　遠距離
	eTAI_FAR_ATK,				//タイ　遠距離
	eTAI_APP_ATK,				//タイ　接近
	eMAG_SKL_ATK01,				//鮪　ボス攻撃1
	eMAG_SKL_ATK02,				//鮪　ボス攻撃2
	eMAG_SKL_ATK03,				//鮪　ボス攻撃3
	eCRA_BOSS_ATK01,			//蟹ボス　攻撃1　泡弾け　
	eCRA_BOSS_ATK02,			//蟹ボス　攻撃2の前フリ
	eCRA_BOSS_FAR_ATK,			//蟹ボス　泡攻撃
	eCRA_BOSS_ATK03,			//蟹ボス　攻撃2　横移動
	eEBI_BOSS_SKL,				//海老ボス　スキル①
	eEBI_BOSS_ATK,				//エビボスの攻撃
	eEBI_BOSS_STEP,				//エビボスの踏みつけ
	eEBI_BOSS_FAR_ATK,			//海老ボス　遠距離攻撃
	eSAL_FAR_ATK,				//鮭　遠距離
	eSAL_APP_ATK,				//鮭　接近式
	eKAI_BOSS_SKL,				//貝防衛隊　SKILL
	/// <summary>
	/// Last entries carry no explicit value; appending after them is the only change that leaves
	/// all existing numbers intact.
	/// </summary>
	eKAI_BOSS_APP_ATK,
	eKAI_BOSS_FAR_ATK,
}
