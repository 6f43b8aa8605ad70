/*
 * Declares the challenge identifiers as an enum nested in a static class that has no state and no
 * methods. Values start at 1, and each later member takes the previous value plus one, so every
 * number depends only on declaration order.
 */
using UnityEngine;

/// <summary>
/// チャレンジリスト内のID
/// チャレンジリスト内のテキストID欄からコピーしてくること
/// </summary>
public static class ChallengeID
{
    /// <summary>
    /// The underlying type is int, and casting a number that matches no member still yields a
    /// value, so code converting stored numbers can check them with Enum.IsDefined.
    /// </summary>
    public enum CHALLENGE_ID
    {
        /// <summary>
        /// Numbering starts at 1, so 0 is not a named member, yet a default CHALLENGE_ID reads as
        /// 0.
        /// </summary>
        eCHALLENGE_WARLD001_STAGE001 = 1,           //倒すのが前提
        eCHALLENGE_WARLD001_STAGE002,               //倒すのが前提
        eCHALLENGE_WARLD001_STAGE003,               //倒すのが前提
        eCHALLENGE_WARLD001_STAGE004,               //倒すのが前提
        eCHALLENGE_WARLD001_STAGE005,               //倒すのが前提
        eCHALLENGE_WARLD001_STAGE006,               //倒すのが前提
        eCHALLENGE_WARLD001_STAGE007,               //倒すのが前提
        eCHALLENGE_WARLD001_STAGE008,               //倒すのが前提
        eCHALLENGE_WARLD001_STAGE009,               //倒すのが前提
        eCHALLENGE_WARLD001_STAGE010,               //倒すのが前提

        /// <summary>
        /// Each world block holds ten members, so this one is 11 and WARLD002_STAGE010 is 20; by
        /// the same count WARLD005_STAGE001 is 41.
        /// </summary>
        eCHALLENGE_WARLD002_STAGE001,               //倒すのが前提
        eCHALLENGE_WARLD002_STAGE002,               //倒すのが前提
        eCHALLENGE_WARLD002_STAGE003,               //倒すのが前提
        eCHALLENGE_WARLD002_STAGE004,               //倒すのが前提
        eCHALLENGE_WARLD002_STAGE005,               //倒すのが前提
        eCHALLENGE_WARLD002_STAGE006,               //倒すのが前提
        eCHALLENGE_WARLD002_STAGE007,               //倒すのが前提
        eCHALLENGE_WARLD002_STAGE008,               //倒すのが前提
        eCHALLENGE_WARLD002_STAGE009,               //倒すのが前提
        eCHALLENGE_WARLD002_STAGE010,               //倒すのが前提

        eCHALLENGE_WARLD003_STAGE001,               //倒すのが前提
        eCHALLENGE_WARLD003_STAGE002,               //倒すのが前提
        eCHALLENGE_WARLD003_STAGE003,               //倒すのが前提
        eCHALLENGE_WARLD003_STAGE004,               //倒すのが前提
        eCHALLENGE_WARLD003_STAGE005,               //倒すのが前提
        eCHALLENGE_WARLD003_STAGE006,               //倒すのが前提
        eCHALLENGE_WARLD003_STAGE007,               //倒すのが前提
        eCHALLENGE_WARLD003_STAGE008,               //倒すのが前提
        eCHALLENGE_WARLD003_STAGE009,               //倒すのが前提
        eCHALLENGE_WARLD003_STAGE010,               //倒すのが前提

        eCHALLENGE_WARLD004_STAGE001,               //倒すのが前提
        eCHALLENGE_WARLD004_STAGE002,               //倒すのが前提
        eCHALLENGE_WARLD004_STAGE003,               //倒すのが前提
        eCHALLENGE_WARLD004_STAGE004,               //倒すのが前提
        eCHALLENGE_WARLD004_STAGE005,               //倒すのが前提
        eCHALLENGE_WARLD004_STAGE006,               //倒すのが前提
        eCHALLENGE_WARLD004_STAGE007,               //倒すのが前提
        eCHALLENGE_WARLD004_STAGE008,               //倒すのが前提
        eCHALLENGE_WARLD004_STAGE009,               //倒すのが前提
        eCHALLENGE_WARLD004_STAGE010,               //倒すのが前提

        eCHALLENGE_WARLD005_STAGE001,               //倒すのが前提
        eCHALLENGE_WARLD005_STAGE002,               //倒すのが前提
        eCHALLENGE_WARLD005_STAGE003,               //倒すのが前提
        eCHALLENGE_WARLD005_STAGE004,               //倒すのが前提
        eCHALLENGE_WARLD005_STAGE005,               //倒すのが前提
        eCHALLENGE_WARLD005_STAGE006,               //倒すのが前提
        eCHALLENGE_WARLD005_STAGE007,               //倒すのが前提
        eCHALLENGE_WARLD005_STAGE008,               //倒すのが前提
        eCHALLENGE_WARLD005_STAGE009,               //倒すのが前提
        eCHALLENGE_WARLD005_STAGE010,               //倒すのが前提

        /// <summary>
        /// Comes after the fifty world stage members, so it is 51 and the next member is 52;
        /// inserting or reordering anything above shifts both.
        /// </summary>
        eCHALLENGE_OHITUZHI_WATER_01,

        eCHALLENGE_OHITUZHI_WATER_02,

        /// <summary>
        /// The eleventh stages sit after the two members above instead of inside their world
        /// blocks, taking 53 through 57; moving them into the blocks would change every value after
        /// the insertion point.
        /// </summary>
        eCHALLENGE_WARLD001_STAGE011,               //倒すのが前提
        eCHALLENGE_WARLD002_STAGE011,               //倒すのが前提
        eCHALLENGE_WARLD003_STAGE011,               //倒すのが前提
        eCHALLENGE_WARLD004_STAGE011,               //倒すのが前提
        /// <summary>
        /// Last member, at 57; members appended below it leave all existing values unchanged.
        /// </summary>
        eCHALLENGE_WARLD005_STAGE011,               //倒すのが前提
    };
}
