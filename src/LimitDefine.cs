/// <summary>
/// Collects numeric caps as compile-time constants; because they are const, their values are copied
/// into every referencing assembly when it is built.
/// </summary>
public static class LimitDefine
{

	public const int USER_NAME_MAX = 8;

	/// <summary>
	/// 999,999,999 is below int.MaxValue (2,147,483,647), so two capped amounts add without
	/// overflow, but three do not.
	/// </summary>
	public const int GAME_MONEY_MAX = 999999999;
	public const int PAID_POINT_MAX = 99999;

	public const int SKILL_ITEM_HAVE_MAX = 99;
	public const int PRESENT_BOX_MAX = 200;
	/// <summary>
	/// Evaluates to 604,800 seconds (60 × 60 × 24 × 7).
	/// </summary>
	public const int PRESNET_BOX_OPEN_LIMIT_DATE = 60 * 60 * 24 * 7;	// 1week

	public const int BOOST_ITEM_EXP_X2_MAX = 999;
	public const int BOOST_ITEM_MONEY_X2_MAX = 999;

	public const int LEVEL_MAX = 50;
	public const int FINAL_LEVEL_MAX = 100;
	public const int LEVEL_CAP_RELEASE = 5;

	public const int EQUIP_SKILL_ITEM_TABLE_MAX = 10;
	public const int EQUIP_SKILL_ITEM_SET_MAX = 5;

	public const int EQUIP_WEAPON_BALL_SET_MAX = 5;

	public const int EQUIP_ACTIVE_SKILL_SET_MAX = 2;

	/// <summary>
	/// The integer product 999 * 60 is 59,940, then converted to float; the value stays exact
	/// because float holds every integer up to 2^24 exactly.
	/// </summary>
	public const float RESULT_TIME_MAX = 999 * 60;	// プレイ時間（秒）*60の値が入る

	public const int SKILL_ITEM_RARE_MAX = 5;	// レア度のMAX
	public const int SKILL_ITEM_MIX_MAX = 1;	// 合成数
	public const int SKILL_ITEM_STORE_MAX = 30;

	public const int WEAPON_VALUE_MAX = 100;
	public const int WEAPON_BALL_STORE_MAX = 30;
	public const int WEAPON_BALL_MIX_MAX = 1;	// 合成数

	public const int STALL_TYPE_MAX = 100;
	public const int STALL_PAINT_MAX = 100;
	public const int STALL_WEAPON_MAX = 100;
	public const int STALL_ENHANCE_MAX = 20;
	public const int STALL_WEAPON_ENHANCE_MAX = 20;

	// GameData

	public const int PLANET_MAX = 512;
	public const int CHALLENGE_MAX = 512;

	/// <summary>
	/// All EFoodData values (1 to 237) fall below this bound of 512.
	/// </summary>
	public const int SUSHI_COLLECTION_MAX = 512;
	public const int SUSHI_COLLECTION_REWARD_MAX = 256;

	public const int ENEMY_COLLECTION_MAX = 512;
	public const int ENEMY_COLLECTION_REWARD_MAX = 256;


	public const int EVENT_FLAG_MAX = 256;
	public const int EVENT_PARAM_MAX = 64;

	public const int TUTORIAL_FLAG_MAX = 128;

	// PlayerData

	public const int GIFTBOX_VALUE_MIN = 1;

	public const int PURCHASE_MAX_UNDER15 = 5000;
	public const int PURCHASE_MAX_16TO19 = 20000;


}
