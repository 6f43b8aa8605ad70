/// <summary>
/// Enumerates paid-point present entries and attaches a Japanese text label to each through a
/// StringValue attribute. Most members take their value implicitly as one more than the member
/// above, and a few explicit assignments restart the count, so declaration order and numeric order
/// differ. Traced through, the members cover 1 to 78 with each number used once. Many members share
/// one label, so a label cannot be mapped back to a single member.
/// </summary>
public static class PaidPointPresentID
{
    /// <summary>
    /// 購入ポイント配布ID
    /// </summary>
    public enum EPAIDPOINT_PRESENT
    {
        /// <summary>
        /// The first value is set to 1, so no member is 0 and default(EPAIDPOINT_PRESENT) names no
        /// entry. The rest of the CHALLENGE series starts at 23, not here.
        /// </summary>
        [StringValue("チャレンジ100連勝記念！")]        eCHALLENGE_PRESENT_0000 = 1,
        [StringValue("ログインボーナス報酬")]           eLOGIN_BONUS_PRESENT_0000,
        /// <summary>
        /// Implicit numbering gives LOGIN_BONUS 2 and SUSHI_COLLECTION 0001 to 0015 the values 3 to
        /// 17, so each value is its suffix plus two.
        /// </summary>
        [StringValue("おさかなシリーズ報酬")]           eSUSHI_COLLECTION_PRESENT_0001,
        [StringValue("おさかなシリーズ報酬")]           eSUSHI_COLLECTION_PRESENT_0002,
        [StringValue("おさかなシリーズ報酬")]           eSUSHI_COLLECTION_PRESENT_0003,
        [StringValue("おさかなシリーズ報酬")]           eSUSHI_COLLECTION_PRESENT_0004,
        [StringValue("おさかなシリーズ報酬")]           eSUSHI_COLLECTION_PRESENT_0005,
        [StringValue("おさかなシリーズ報酬")]           eSUSHI_COLLECTION_PRESENT_0006,
        [StringValue("おさかなシリーズ報酬")]           eSUSHI_COLLECTION_PRESENT_0007,
        [StringValue("おさかなシリーズ報酬")]           eSUSHI_COLLECTION_PRESENT_0008,
        [StringValue("おさかなシリーズ報酬")]           eSUSHI_COLLECTION_PRESENT_0009,
        [StringValue("おさかなシリーズ報酬")]           eSUSHI_COLLECTION_PRESENT_0010,
        [StringValue("おさかなシリーズ報酬")]           eSUSHI_COLLECTION_PRESENT_0011,
        [StringValue("おさかなシリーズ報酬")]           eSUSHI_COLLECTION_PRESENT_0012,
        [StringValue("おさかなシリーズ報酬")]           eSUSHI_COLLECTION_PRESENT_0013,
        [StringValue("おさかなシリーズ報酬")]           eSUSHI_COLLECTION_PRESENT_0014,
        [StringValue("おさかなシリーズ報酬")]           eSUSHI_COLLECTION_PRESENT_0015,
        /// <summary>
        /// Explicitly 28, which breaks the run after 0015 at 17 and leaves 18 to 27 for the members
        /// declared below. Without this assignment it would be 18 and share that value with
        /// ENEMY_COLLECTION_PRESENT_0001.
        /// </summary>
        [StringValue("おさかなシリーズ報酬")]           eSUSHI_COLLECTION_PRESENT_0016 = 28,
        /// <summary>
        /// Resets the count to 18. ENEMY_COLLECTION 0001 to 0005 become 18 to 22, and CHALLENGE
        /// 0001 to 0005 follow as 23 to 27, which fills exactly the gap below 28.
        /// </summary>
        [StringValue("敵図鑑コンプリート報酬")]         eENEMY_COLLECTION_PRESENT_0001 = 18,
        [StringValue("敵図鑑コンプリート報酬")]         eENEMY_COLLECTION_PRESENT_0002,
        [StringValue("敵図鑑コンプリート報酬")]         eENEMY_COLLECTION_PRESENT_0003,
        [StringValue("敵図鑑コンプリート報酬")]         eENEMY_COLLECTION_PRESENT_0004,
        [StringValue("敵図鑑コンプリート報酬")]         eENEMY_COLLECTION_PRESENT_0005,
        /// <summary>
        /// Implicitly 23. Adding a member anywhere between here and CHALLENGE_PRESENT_0005 would
        /// push 0005 to 28, the same value as SUSHI_COLLECTION_PRESENT_0016, and C# accepts
        /// duplicate enum values without error.
        /// </summary>
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0001,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0002,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0003,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0004,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0005,
        /// <summary>
        /// Explicitly 29, one past SUSHI_COLLECTION_PRESENT_0016, so numbering continues without a
        /// gap. From here each value is its suffix plus 23; for example, 0010 is 33.
        /// </summary>
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0006 = 29,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0007,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0008,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0009,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0010,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0011,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0012,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0013,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0014,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0015,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0016,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0017,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0018,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0019,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0020,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0021,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0022,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0023,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0024,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0025,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0026,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0027,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0028,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0029,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0030,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0031,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0032,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0033,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0034,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0035,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0036,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0037,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0038,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0039,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0040,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0041,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0042,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0043,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0044,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0045,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0046,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0047,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0048,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0049,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0050,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0051,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0052,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0053,
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0054,
        /// <summary>
        /// This is the last member: 55 plus 23 gives 78, the highest value in the enum. A member
        /// appended after it would implicitly take 79.
        /// </summary>
        [StringValue("チャレンジ報酬")]                 eCHALLENGE_PRESENT_0055,
    }
}
