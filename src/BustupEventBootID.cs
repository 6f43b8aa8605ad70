/// <summary>
/// Numbers the occasions at which a bust-up event can be started, covering common and opening use,
/// moments during an action stage, menu and top screens, and galaxy changes. Values are explicit
/// and run from 1 to 40 without gaps, so each can be matched against a stored integer.
/// </summary>
public static class BustupEventBootID {
    public enum EBEBOOT {
        eBEBOOT_COMMON = 1,
        eBEBOOT_OPENING = 2,
        eBEBOOT_ACTION_START = 3,
        eBEBOOT_ACTION_PLAYING = 4,
        eBEBOOT_ACTION_BOSS_APPEAR = 5,
        eBEBOOT_ACTION_SUCCESS = 6,
        eBEBOOT_ACTION_FAILED = 7,
        eBEBOOT_ACTION_TIME_OVER = 8,
        eBEBOOT_ACTION_PLAYER_DEAD = 9,
        eBEBOOT_ACTION_STALL_BREAK = 10,
        eBEBOOT_ACTION_RETIRE = 11,
        eBEBOOT_ACTION_USE_SKILL = 12,
        eBEBOOT_ACTION_GET_FOOD = 13,
        eBEBOOT_ACTION_SELL_FOOD = 14,
        eBEBOOT_LOTTERY_GET_CHARA = 15,
        eBEBOOT_ACTION_MEET_CUSTOMER = 16,
        eBEBOOT_ACTION_DISCOVER_ENEMY_NEST = 17,
        eBEBOOT_ACTION_INVITE_CUSTOMER = 18,
        eBEBOOT_ACTION_BOSS_DOWN = 19,
        eBEBOOT_ACTION_EXEC_WAVE = 20,
        eBEBOOT_WORLD_START = 21,
        eBEBOOT_SKILL_EQUIP = 22,
        eBEBOOT_SKILL_COMPOSE = 23,
        eBEBOOT_WEAPON_EQUIP = 24,
        eBEBOOT_WEAPON_COMPOSE = 25,
        eBEBOOT_STALL_CUSTOMIZE = 26,
        eBEBOOT_LOTTERY_TOP = 27,
        eBEBOOT_LOTTERY_DOUBLEBOOK = 28,
        eBEBOOT_SHOP_TOP = 29,
        eBEBOOT_ACTION_HOLD = 30,
        eBEBOOT_SELECT_LOCK_PLANET = 31,
        eBEBOOT_SKILL_TOP = 32,
        eBEBOOT_WEAPON_TOP = 33,
        eBEBOOT_SELECT_CHALLENGE_LIST = 34,
        eBEBOOT_SELECT_BOOST_ITEM = 35,
        eBEBOOT_STATUS_TOP = 36,
        eBEBOOT_GALAXY_CHANGE = 37,
        eBEBOOT_ACTION_BEFORE_RESULT = 38,
        eBEBOOT_BEFORE_GALAXY_CHANGE = 39,
        eBEBOOT_ACTION_WARNING_LIFE = 40,
        /// <summary>
        /// eMAX has no written value, so it takes 41, one past the last trigger; that makes it
        /// usable as an array size for lookups indexed by value.
        /// </summary>
        eMAX
    };
}
