using UnityEngine;

/// <summary>
/// チャレンジの種類ID
/// </summary>
public static class ChallengeTypeID
{
    /// <summary>
    /// Numbering starts at 1, so default(CHALLENGE_TYPE_ID), which is 0, is not a member.
    /// </summary>
    public enum CHALLENGE_TYPE_ID
    {
        /// <summary>
        /// Entries up to eCHTYPE_BREAK_NEST are counted per enemy level. Later entries apply to the
        /// whole stage.
        /// </summary>
        eCHTYPE_KILLING_TOTAL = 1,			// 対象：各Lv敵
        eCHTYPE_KILLING_SELF,				// 対象：各Lv敵
        eCHTYPE_KILLING_SPENEMY,			// 対象：各Lv敵
        eCHTYPE_KILLING_SPENEMY_SELF,		// 対象：各Lv敵
        eCHTYPE_BOSS_DOWN,					// 対象：各Lv敵
        eCHTYPE_BOSS_DOWN_TIMELIMIT,		// 対象：各Lv敵
        eCHTYPE_KILLING_STALL,              // 対象：各Lv敵
        eCHTYPE_KILLING_STALL_SPWEAPON,     // 対象：各Lv敵
        eCHTYPE_FULL_STALL,                 // 対象：各Lv敵
        eCHTYPE_BREAK_NEST,                 // 対象：各Lv敵
        eCHTYPE_TIMELIMIT,					// 対象：全体 
        eCHTYPE_PERFECT,					// 対象：全体 
        eCHTYPE_LOWER_SELF_DAMAGE,			// 対象：全体 
        eCHTYPE_LOWER_STALL_DAMAGE,			// 対象：全体 
        eCHTYPE_NO_ANGRY,					// 対象：全体 
        eCHTYPE_ALL_BREAK,					// 対象：全体 
        eCHTYPE_NO_FALL,					// 対象：全体 
        eCHTYPE_NO_SKILL,					// 対象：全体 
        eCHTYPE_VISIT_HOUSE,				// 対象：全体 
        eCHTYPE_ALL_VISIT_HOUSE,            // 対象：全体 
        eCHTYPE_NO_STALL_WEAPON,            // 対象：全体 
        /// <summary>
        /// These two last entries target allies and read an extra element: a dedicated weapon or an
        /// attribute.
        /// </summary>
        eCHTYPE_CHARA_SPWEAPON_TYPE,        // 対象：味方　要素に使う専用武器
        eCHTYPE_CHARA_SPATTR_TYPE,          // 対象：味方　要素の属性武器を使う（属性）
    };
}
