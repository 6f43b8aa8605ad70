/// <summary>
/// Declares two integer enums of effect identifiers, each nested in a static class so callers write
/// EffectID.EEFECT_ID or EffectOffsetID.EEFECT_OFFSET_ID. Many offset members share a suffix with
/// an effect member, but the two enums are numbered independently. For example, eEF_ATK_PL_RAP_A_01
/// is 36 while eEFOF_ATK_PL_RAP_A_01 is 10. Casting one enum to the other therefore picks an
/// unrelated member rather than the matching one.
/// </summary>
public static class EffectID
{
	public enum EEFECT_ID
	{
		/// <summary>
		/// Counting starts at 1, so 0 is no named member even though default(EEFECT_ID) is 0.
		/// </summary>
		eEF_ATK_PL_GRT_A_01 = 1,
		eEF_ATK_PL_GRT_B_01,
		eEF_ATK_PL_GRT_C_01,

		eEF_ATK_PL_LAN_A_01,
		eEF_ATK_PL_LAN_B_01,
		eEF_ATK_PL_LAN_C_01,

		eEF_ATK_PL_SWD_A_01,
		eEF_ATK_PL_SWD_B_01,
		eEF_ATK_PL_SWD_C_01,

		eEF_HIT_01,

		eEF_DSH_01,
		eEF_DTH_01,
		eEF_PRM_01,
		eEF_RCS_01,

		eEF_EXP_01,
		eEF_GLW_01,
		eEF_GTH_01,
		eEF_DST_01,
		eEF_LEF_01,
		eEF_PND_01,
		eEF_SND_01,
		eEF_WOD_00,

		eEF_GEY_00,
		eEF_GYW_00,

		eEF_BKF_01,
		eEF_BUB_01,
		
		eEF_FRK_01,
		eEF_FRK_02,
		eEF_FRK_03,
		
		eEF_GEY_03,
		eEF_GEY_04,

		eEF_PON_02,
		eEF_SND_02,

		eEF_BKF_02,

		eEF_ITEM_GLW_02,

		eEF_ATK_PL_RAP_A_01,
		eEF_ATK_PL_RAP_B_01,
		eEF_ATK_PL_RAP_C_01,

		eEF_ATK_PL_HAM_A_01,
		eEF_ATK_PL_HAM_B_01,
		eEF_ATK_PL_HAM_C_01,

		eEF_ATK_EN_SWING_01,

		eEF_YTI_SMOKE_01,
		eEF_YTI_EXPLOSION_01,
		eEF_YTI_SCRAP_01,

		eEF_YTI_HEIKI_GUN_MUZZLE_01,

		eEF_GUEST_SMOKE_01,

		eEF_YTI_HEIKI_RAIL_01,
		eEF_YTI_HEIKI_RAIL_MUZZLE_01,

		eEF_YTI_HEIKI_FIRE_01,

		eEF_YTI_HEIK_CANNON_01,				//敵の攻撃エフェクト１７（キャノン用）
		eEF_YTI_HEIKI_CANNON_MUZZLE_01,		//敵の攻撃エフェクト１８（キャノン発射煙用）

		eEF_YTI_HEIKI_MICRO_01,			//敵の攻撃エフェクト１９（機銃の被弾エフェクト１）
		eEF_YTI_HEIKI_MICRO_02,			//敵の攻撃エフェクト２０（機銃の被弾エフェクト２）
		eEF_YTI_HEIKI_MICRO_03,			//敵の攻撃エフェクト２１（機銃の被弾エフェクト３）
		eEF_YTI_HEIKI_MICRO_04,			//敵の攻撃エフェクト２２（機銃の被弾エフェクト４）

		eEF_ATK_EN_SLASH_01,
		eEF_ATK_EN_SMASH_01,
		eEF_ATK_EN_SHOCK_01,

		eEF_ATK_EN_BOOW_01,

		eEF_YTI_HEIKI_MISSILE_01,

		eEF_STATE_SWOON,				//状態異常表示：気絶

		eEF_MAP_DMG_POISON,	//マップ被ダメージエフェクト：毒
		eEF_MAP_DMG_FIRE,	//マップ被ダメージエフェクト：火
		eEF_MAP_DMG_THUNDER,	//マップ被ダメージエフェクト：雷


		eEF_SKL_PL_GRT_01,
		eEF_SKL_PL_SWD_01,
		eEF_SKL_PL_LAN_01_C,
		eEF_SKL_PL_HAM_01,
		eEF_SKL_PL_RAP_01,

		eEF_ATK_EN_SWING_02,

		eEF_HEAL_01,
		eEF_BUFF_01,

		//マップ用　煙エフェクト
		eEF_MAP_SMOKE_01,

		eEF_MAP_SMOKE_S,	//サイズ：小
		eEF_MAP_SMOKE_M,	//サイズ：中
		eEF_MAP_SMOKE_L,	//サイズ：大

		eEF_ATK_EN_SLASH_02,
		eEF_ATK_EN_FIRE_02,

		eEF_HIT_EXPLOSION_01,
		eEF_HIT_FIRE_01,
		eEF_HIT_ICE_01,
		eEF_HIT_INK_01,
		eEF_HIT_POISON_01,
		eEF_HIT_THUNDER_01,
		eEF_HIT_WATER_01,

		eEF_STATE_BURN,
		eEF_STATE_ICE,
		eEF_STATE_INC,
		eEF_STATE_PARALYSIS,
		eEF_STATE_POISON,

		/// <summary>
		/// Counting from 1, the member before this one, eEF_STATE_POISON, is 91, so the explicit 93
		/// leaves 92 unassigned. eEF_ATK_SD_SHT_01 then follows as 94.
		/// </summary>
		eEF_ATK_SD_LNG_01 = 93,
		eEF_ATK_SD_SHT_01,

		eEF_YTI_HEIKI_LASER_02,

		eEF_ATK_ENEX_SA_SKL_01_C,

		/// <summary>
		/// eEF_ATK_ENEX_SA_SKL_01_C is 96, so setting this member to 98 leaves 97 unassigned.
		/// Counting continues from here up to eEF_YTI_BOOSTER_01 at 109.
		/// </summary>
		eEF_SKL_PL_LAN_01_B = 98,
		eEF_YTI_HEIKI_FIRE_02,
		eEF_ATK_EN_FIRE_01,
		eEF_ATK_EN_ICE_01,
		eEF_ATK_EN_INC_01,
		eEF_ATK_EN_THUNDER_01,

		eEF_SKL_PL_GRT_02,
		eEF_SKL_PL_HAM_02,
		eEF_SKL_PL_LAN_02,
		eEF_SKL_PL_RAP_02,
		eEF_SKL_PL_SWD_02,

		/// <summary>
		/// This is 109, and the next member is set to 111, so 110 has no member. The members from
		/// there through eEF_HIT_02 run 111 to 129.
		/// </summary>
		eEF_YTI_BOOSTER_01,

		//自機攻撃　特大（武器誘導型）

		//始点
		eEF_ATK_ENEX_SA_SKL_01_B_LP = 111,

		//始点
		eEF_ATK_ENEX_SA03_SKL_01_A,

		//終点
		eEF_ATK_ENEX_SA03_SKL_01_B,

		//始点
		eEF_ATK_ENEX_OCT_SKL_01_B,
		//終点
		eEF_ATK_ENEX_OCT_SKL_01_C,
		//完了
		eEF_ATK_ENEX_OCT_SKL_01_D,

		eEF_PND_03,
		eEF_YTI_SMOKE_02,
		eEF_NIGIRI_01,
		eEF_VICTORY_01,
		eEF_RARE_NEST_01,

		//マカバ用攻撃
		//始点
		eEF_ATK_EN_HADOU_01,

		//初期位置２箇所
		eEFOF_ATK_ENEX_TWO_SKL_01_A,

		//終点
		eEFOF_ATK_ENEX_TWO_SKL_01_B,

		eEF_UI_BALL_01,
		eEF_DSH_02,

		//シールド消滅
		eEF_SHIELD_02,

		//スシストール撃沈
		eEF_EXEPLOSION_01,

		//ヒット　小 
		eEF_HIT_02,

	}
}

public static class EffectOffsetID
{
	/// <summary>
	/// No explicit values, so each member equals its position counted from 1. Inserting a member
	/// renumbers all that follow; eEFOF_NIGIRI_01 ends the list at 53, while eEF_NIGIRI_01 is 119.
	/// </summary>
	public enum EEFECT_OFFSET_ID
	{
		eEFOF_ATK_PL_GRT_A_01 = 1,
		eEFOF_ATK_PL_GRT_B_01,
		eEFOF_ATK_PL_GRT_C_01,

		eEFOF_ATK_PL_LAN_A_01,
		eEFOF_ATK_PL_LAN_B_01,
		eEFOF_ATK_PL_LAN_C_01,

		eEFOF_ATK_PL_SWD_A_01,
		eEFOF_ATK_PL_SWD_B_01,
		eEFOF_ATK_PL_SWD_C_01,

		eEFOF_ATK_PL_RAP_A_01,
		eEFOF_ATK_PL_RAP_B_01,
		eEFOF_ATK_PL_RAP_C_01,
							
		eEFOF_ATK_PL_HAM_A_01,
		eEFOF_ATK_PL_HAM_B_01,
		eEFOF_ATK_PL_HAM_C_01,

		eEFOF_ATK_EN_BOOW_01,

		eEFOF_ATK_EN_SMASH_01,

		eEFOF_SKL_PL_GRT_01,
		eEFOF_SKL_PL_SWD_01,
		eEFOF_SKL_PL_LAN_01_C,
		eEFOF_SKL_PL_HAM_01,
		eEFOF_SKL_PL_RAP_01,

		eEFOF_ATK_EN_BOOW_01_HL,
		eEFOF_ATK_EN_BOOW_01_HR,

		eEFOF_ATK_EN_SMASH_01_H,
		eEFOF_ATK_EN_SHOCK_01_H,

		eEFOF_ATK_EN_SWING_01_M,

		eEFOF_ATK_EN_BOOW_01_H,

		eEFOF_ATK_EN_SWING_02_M,

		eEFOF_ATK_EN_SMASH_01_M,

		eEFOF_HEAL_01,
		eEFOF_BUFF_01,

		eEFOF_ATK_EN_SLASH_01_HR,
		eEFOF_ATK_EN_SLASH_01_HL,
		eEFOF_ATK_EN_SLASH_02_HR,
		eEFOF_ATK_EN_SLASH_02_HL,
		eEFOF_ATK_EN_FIRE_02_H,

		eEFOF_ATK_SD_LNG_01,
		eEFOF_ATK_SD_SHT_01,

		eEFOF_SKL_PL_LAN_01_B,

		//自機攻撃　特大（木霊）
		eEFOF_ATK_ENEX_SA_SKL_01_C,

		eEFOF_SKL_PL_GRT_02,
		eEFOF_SKL_PL_HAM_02,
		eEFOF_SKL_PL_LAN_02,
		eEFOF_SKL_PL_RAP_02,
		eEFOF_SKL_PL_SWD_02,

		eEFOF_ATK_ENEX_SA_SKL_01_B_LP,

		//自機攻撃　特大（レーザー型）
		eEFOF_ATK_ENEX_SA03_SKL_01_A,
		eEFOF_ATK_ENEX_SA03_SKL_01_B,

		eEFOF_ATK_ENEX_OCT_SKL_01_B,
		eEFOF_ATK_ENEX_OCT_SKL_01_C,
		eEFOF_ATK_ENEX_OCT_SKL_01_D,

		eEFOF_NIGIRI_01,
	}
}
