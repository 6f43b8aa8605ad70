/// <summary>
/// Explicit IDs 1 to 17 for camera motions, in declaration order and without gaps. No eMAX member
/// is present, so the last member, 17, is the highest ID.
/// </summary>
public static class CamMotionID {
	public enum ECAMERA_MOTION_ID {
		eMOTION_PL_SWD_WIN_CAM = 1,
		eMOTION_PL_LAN_WIN_CAM = 2,
		eMOTION_PL_SKL_CAM = 3,
		eMOTION_PL_RAP_WIN_CAM = 4,
		eMOTION_PL_GRT_WIN_CAM = 5,
		eMOTION_PL_HAM_WIN_CAM = 6,
		eMOTION_BOSS_SA01_DED_CAM = 7,
		eMOTION_BOSS_TWO_DED_CAM = 8,
		eMOTION_BOSS_SA03_DED_CAM = 9,
		eMOTION_BOSS_OCT_DED_CAM = 10,
		eMOTION_BOSS_CLU_DED_CAM = 11,
		eMOTION_PL_SKL_PSV_CAM = 12,
		eMOTION_BOSS_SA01_ENT_CAM = 13,
		eMOTION_BOSS_CLU_ENT_CAM = 14,
		eMOTION_BOSS_TWO_ENT_CAM = 15,
		eMOTION_BOSS_SA03_ENT_CAM = 16,
		eMOTION_BOSS_OCT_ENT_CAM = 17,
	};
}
