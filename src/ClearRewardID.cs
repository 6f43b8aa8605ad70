/*
 * Lists clear reward identifiers as an enum that runs consecutively from 1 to 55, with no methods
 * or state.
 */
using UnityEngine;

/// <summary>
/// 16進数になりそうな数字は10進数にして送ること
/// 番号は必ずゲームマスターから取ってくること
/// </summary>
public static class ClearRewardID
{
    public enum CLEAR_REWARD_ID
    {
        /// <summary>
        /// Only this member has an explicit value, and each later one is its predecessor plus one,
        /// so eG0010_REWARD_55 is 55 and every suffix matches its value; inserting or removing a
        /// member breaks that match for everything after it.
        /// </summary>
        eG0010_REWARD_01 = 1,
        eG0010_REWARD_02,
        eG0010_REWARD_03,
        eG0010_REWARD_04,
        eG0010_REWARD_05,
        eG0010_REWARD_06,
        eG0010_REWARD_07,
        eG0010_REWARD_08,
        eG0010_REWARD_09,
        eG0010_REWARD_10,
        eG0010_REWARD_11,
        eG0010_REWARD_12,
        eG0010_REWARD_13,
        eG0010_REWARD_14,
        eG0010_REWARD_15,
        eG0010_REWARD_16,
        eG0010_REWARD_17,
        eG0010_REWARD_18,
        eG0010_REWARD_19,
        eG0010_REWARD_20,
        eG0010_REWARD_21,
        eG0010_REWARD_22,
        eG0010_REWARD_23,
        eG0010_REWARD_24,
        eG0010_REWARD_25,
        eG0010_REWARD_26,
        eG0010_REWARD_27,
        eG0010_REWARD_28,
        eG0010_REWARD_29,
        eG0010_REWARD_30,
        eG0010_REWARD_31,
        eG0010_REWARD_32,
        eG0010_REWARD_33,
        eG0010_REWARD_34,
        eG0010_REWARD_35,
        eG0010_REWARD_36,
        eG0010_REWARD_37,
        eG0010_REWARD_38,
        eG0010_REWARD_39,
        eG0010_REWARD_40,
        eG0010_REWARD_41,
        eG0010_REWARD_42,
        eG0010_REWARD_43,
        eG0010_REWARD_44,
        eG0010_REWARD_45,
        eG0010_REWARD_46,
        eG0010_REWARD_47,
        eG0010_REWARD_48,
        eG0010_REWARD_49,
        eG0010_REWARD_50,
        eG0010_REWARD_51,
        eG0010_REWARD_52,
        eG0010_REWARD_53,
        eG0010_REWARD_54,
        /// <summary>
        /// Members appended after this one keep all earlier values stable.
        /// </summary>
        eG0010_REWARD_55,
    }
}
