/// <summary>
/// Collects resource paths as string constants, grouped by subsystem: data tables, model and effect
/// folders, map and object sets, shop, event, collection, sound and version data. Values ending in
/// a slash are folder prefixes that form a full path once a name is appended. The rest each name
/// one asset, written without a file extension. Because these are const, each value is copied into
/// every assembly that uses it at compile time, so changing one means rebuilding those assemblies.
/// </summary>
public static class ResourcesDefine
{
	public	const	string	CHARA_PARAM_DB				= "Chara/Data/chara_param_db";
	public	const	string	CHARA_ACTION_DB				= "Chara/Data/chara_action_db";
	public	const	string	MOTION_DB					= "Chara/Data/motion_db";
	public	const	string	LEVEL_UP_DB					= "Chara/Data/level_up_db";
	public	const	string	CHARA_SKILL_DB				= "Chara/Data/chara_skill_db";
	public	const	string	CHARA_SKILL_SET_DB			= "Chara/Data/chara_skillset_db";
	public	const	string	CHARA_SKILL_SHOP_DB			= "Chara/Data/chara_skillshop_db";
	public	const	string	CHARA_ATTR_DB				= "Chara/Data/chara_attr_db";
    public  const   string  CHARA_PLAYER_DB             = "Chara/Data/chara_player_db";
    public  const   string  CAM_MOTION_DB               = "Chara/Data/cam_motin_db";
    public  const   string  CONDITION_DB                = "Chara/Data/condition_db";
	
	/// <summary>
	/// This prefix includes a 1.0.0 segment, so appending a model name directly gives
	/// Chara/Model/1.0.0/ followed by that name.
	/// </summary>
	public	const	string	CHARA_MODEL_FOLDER			= "Chara/Model/1.0.0/";
	public	const	string	MOTION_FOLDER				= "Motion/";

	public	const	string	AI_STATE_DB					= "AI/AIStateDB";
	public	const	string	AI_STATE_ACTION_DB			= "AI/AIStateActionDB";

	public  const   string  EFFECT_DB                   = "Effect/Data/effect_db";
	public  const   string  EFFECT_OFFSET_DB            = "Effect/Data/effectoffset_db";
	public  const   string  EFFECT_FOLDER               = "Effect/";
	
	public  const   string  EVCAMERA_FOLDER             = "CameraMotion/";
	/// <summary>
	/// EVCAMERA_POS and EVCAMERA_LOK hold bare names with no folder, so unlike the entries around
	/// them they are not paths on their own.
	/// </summary>
	public  const   string  EVCAMERA_POS                = "EvMotionObj";
	public  const   string  EVCAMERA_LOK                = "EvMotionLookAtObj";

	public	const	string	WEAPON_DB					= "Weapon/Data/weapon_db";
    public  const   string  WEAPON_SKILL_DB             = "Weapon/Data/weapon_skill_db";
    public  const   string  WEAPON_SKILLSET_DB          = "Weapon/Data/weapon_skillset_db";
    public  const   string  WEAPON_SKILLSHOP_DB         = "Weapon/Data/weapon_skillshop_db";
    public  const   string  WEAPON_BALL_DB              = "Weapon/Data/weapon_ball_db";
	public	const	string	WEAPON_FOLDER				= "Weapon/Model/1.0.0/";

	public	const	string	DROP_FOOD_DB				= "drop/data/drop_food_db";
	public	const	string	DROP_FOLDER					= "drop/";

	public	const	string	GALAXY_DB					= "galaxy/data/galaxy_db";
	public	const	string	PLANET_DB					= "galaxy/data/planet_db";
    public	const	string	CHALLENGE_DB    			= "galaxy/data/challenge_db";
    public	const	string	CHALLENGE_TYPE_DB  			= "galaxy/data/challengetype_db";
    /// <summary>
    /// ENEMY_DB through TREASURE_DB point at *_place_db tables and REWARD_DB at clear_reward_db, so
    /// the constant names do not repeat the asset names.
    /// </summary>
    public	const	string	ENEMY_DB  			        = "galaxy/data/enemy_place_db";
    public	const	string	CUSTOMER_DB			        = "galaxy/data/customer_place_db";
    public	const	string	GEO_DB				  	    = "galaxy/data/geo_place_db";
    public	const	string	GIMMICK_DB			  	    = "galaxy/data/gimmick_place_db";
    public	const	string	OBJECT_DB			  	    = "galaxy/data/object_place_db";
	public	const	string	TREASURE_DB					= "galaxy/data/treasure_place_db";
    public	const	string	REWARD_DB					= "galaxy/data/clear_reward_db";
	public	const	string	GALAXY_FOLDER				= "galaxy/";

    public	const	string	MAP_GENERATOR_DB		    = "Map/Data/map_generator_db";
    public	const	string	FIXED_MAP_DATA_FOLDER	    = "Map/Data/FixedMap/";
    public	const	string	MAP_FOLDER				    = "Map/";
    /// <summary>
    /// Unlike OBJECT_SET, this value has no leading top folder. Appended to MAP_FOLDER it would
    /// read Map/1.0.0/MapSet, the same shape as OBJECT_SET.
    /// </summary>
    public	const	string	MAP_SET						= "1.0.0/MapSet";

    public	const	string	WAVE_SYSTEM_DB		        = "wave/data/wave_system_db";
    public	const	string	WAVE_TABLE_DB	    	    = "wave/data/wave_table_db";

	/// <summary>
	/// These two name single assets inside the object folder rather than tables; MAP_OBJECT_DB and
	/// MAP_GIMMICK_DB below are the data tables.
	/// </summary>
	public	const	string	ENEMY_HOUSE					= "object/1.0.0/gim_common/gim_enemy_house";
	public	const	string	STRONG_POINT				= "object/1.0.0/gim_common/gim_strong_point";
	public	const	string	MAP_OBJECT_DB				= "object/data/map_object_db";
	public  const   string  MAP_GIMMICK_DB				= "object/data/map_gimmick_db";
	
	public	const	string	OBJECT_FOLDER				= "object/";
	public	const	string	OBJECT_SET					= "object/1.0.0/ObjectSet";

    public  const   string   GAME_PARAM_DB              = "Param/Data/init_param_db";

	public	const	string	SHUSHISTALL_WEAPON_DB		= "SushiStall/SushiStallWeapon" ;
	public	const	string	SHUSHISTALL_PARTS_DB		= "SushiStall/SushiStallParts" ;
	public	const	string	SHUSHISTALL_COLOR_DB		= "SushiStall/SushiStallColor" ;
	public	const	string	SHUSHISTALL_LIFE_DB			= "SushiStall/SushiStallLife";

    public  const   string  FOOD_DB                     = "shop/food_db";
	public	const	string	LOTTERY_CHARA_DB			= "shop/lottery_character";
    public  const   string  LOTTERY_SKILL_DB            = "shop/lottery_skill";
	public	const	string	ACTION_INFO_DB				= "ActionInfo/action_info_db" ;
	public	const	string	CHARGE_SHOP_DB				= "shop/android_charge_shop";
    public  const   string  INGAME_SHOP_DB              = "shop/ingame_shop";

	public	const	string	LOGIN_BONUS_DB				= "loginbonus/login_bonus_db";
	
	public	const	string	BUSTUP_EVENT_LIST_DB		= "event/data/bustup_event_list_db";
	public	const	string	BUSTUP_EVENT_CHARA_DB		= "event/data/bustup_event_chara_db";
	public	const	string	BUSTUP_EVENT_STILL_DB		= "event/data/bustup_event_still_db";
	/// <summary>
	/// Despite the DB suffix, this value ends with a slash, so it is a folder prefix for event data
	/// rather than one table.
	/// </summary>
	public	const	string	BUSTUP_EVENT_DATA_DB		= "event/data/";
	public	const	string	BUSTUP_EVENT_BUSTUP			= "UI/bustup/";
	public	const	string	BUSTUP_EVENT_STILL			= "UI/still/";
	/// <summary>
	/// This value ends partway through a file name, so the appended text completes the asset name;
	/// a suffix such as 010 gives UI/bustup/1.0.0/ui_event_010.
	/// </summary>
	public	const	string	BUSTUP_CHARA_BASE			= "UI/bustup/1.0.0/ui_event_";
	
	public	const	string	COLLECTION_ENEMY_DB			= "UI/Collection/collection_enemy_db";
	public	const	string	COLLECTION_SUSHI_DB			= "UI/Collection/collection_sushi_db";
	public	const	string	COLLECTION_EVENT_DB			= "UI/Collection/collection_event_db" ;
	public	const	string	COLLECTION_HELP_DB			= "UI/Collection/collection_help_db" ;

	public	const	string	SOUND_BGM_LIST_DB			= "Sound/SoundDB_BGM"	    ;	// 全BGMデータテーブルリストのリソースパス
	public	const	string	SOUND_SE_LIST_DB			= "Sound/SoundDB_SE"		;	// 全SEデータテーブルリストのリソースパス
	public	const	string	SOUND_BGM_RESOURCE_FOLDER	= "Sound/BGM"				;	// BGMリソースフォルダパス
	public	const	string	SOUND_SE_RESOURCE_FOLDER	= "Sound/SE"				;	// SEリソースフォルダパス

	public  const   string  FILE_VERSION_DB             = "version/data_version";
}
