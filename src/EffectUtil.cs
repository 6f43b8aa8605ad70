/*
 * Static helpers that start and stop visual effects through EffectManager, plus some sound effects
 * through SoundManager, for the player, other characters, terrain and stall objects. Most methods
 * pick a fixed effect ID and call EasyPlayEffect with a Transform to follow or a position,
 * returning its int result; Hide methods call EasyHideEffect by effect ID. Foot and terrain
 * effects use IDs stored by the Set methods, where 0 means none configured, and FootEffect chooses
 * among them each step. StartAction and EndAction reset the item timer and floor-damage flag, and
 * Update runs the item timer and hides the floor-damage effect.
 */
using UnityEngine;

// エフェクト共通関数
public class EffectUtil
{
    /// <summary>
    /// Sound for the default foot step, set by SetFootSE01 and played by FootEffect without a zero
    /// check.
    /// </summary>
    private static int s_nFoot01SEID;
    /// <summary>
    /// Clears the item-effect timer and floor-damage flag so state from a previous action is not
    /// carried into the next.
    /// </summary>
    public static void StartAction()
    {
        EffectManager.s_cInstance.StartAction();

        s_fItemEffect = 0;
        s_bFloorDamage = false;
    }

    public static void EndAction()
    {
        EffectManager.s_cInstance.EndAction();

        s_fItemEffect = 0;
        s_bFloorDamage = false;
    }

    /// <summary>
    /// Zero until SetFootEffect01 is called, and while zero FootEffect01 plays nothing.
    /// </summary>
    private static int s_nFoot01EffectID = 0;    // エフェクト：足元01
    /// <summary>
    /// Expected once per frame: the item timer subtracts GlobalParam.s_DeltaTime and the foot check
    /// reads the player's current floor state.
    /// </summary>
    public static void Update()
    {
        UpdateItemEffect();

        UpdateFootEffect();
    }

    // エフェクトパラメータ開始
    private static void StartEffect(ref SEffectParam sParam, EffectID.EEFECT_ID eID)
    {
        // 初期化
        sParam.m_bStart = false;
        sParam.m_fTime = 0;
        sParam.m_cEffect = EffectManager.EasyGetEffectGameObj(eID);
        if (sParam.m_cEffect)
        {
            // Stops the found effect's particle system right after lookup, if the object has one.
            sParam.m_cParticleSystem = sParam.m_cEffect.GetComponent<ParticleSystem>();
            if (sParam.m_cParticleSystem)
            {
                sParam.m_cParticleSystem.Stop();
            }
        }
    }

    // エフェクトパラメータ終了
    private static void EndEffect(ref SEffectParam sParam)
    {
        // 初期化
        sParam.m_bStart = false;
        // Drops both references so the effect objects are no longer held by sParam.
        sParam.m_cEffect = null;
        sParam.m_cParticleSystem = null;
    }


    // 武器の当たり判定が出ているエフェクト
    public static void AttackWeaponEffect(EffectID.EEFECT_ID eEffectID, CharaBase cChara)
    {
        // 追従エフェクト
        CharaPlayer cPlayer = CharaManager.GetPlayerChara();
        // The position and scale come from the player's weapon, whatever cChara is; cChara is only
        // passed through, and nothing plays without a player.
        if( cPlayer != null ) {
            EffectManager.EasyPlayEffect( eEffectID, cPlayer.GetWeaponEffectPos(), true, cPlayer.GetScale(), cChara );
        }
    }

    // ダメージエフェクト
    public static void DamageEffect(Transform cTrans, CharaBase cChara)
    {
        // A null cChara skips the visibility check, so the hit effect still plays.
        if (cChara != null)
        {
            // 透明なら見えないエフェクトを出す必要はない
            if (!cChara.GetMeshRenderEnable())
            {
                return;
            }
        }

        // 追従エフェクト
        EffectManager.EasyPlayEffect(EffectID.EEFECT_ID.eEF_HIT_01, cTrans, false, 1.0f, cChara);
    }

    public static void HideDamageEffect()
    {
    }

    // 死亡エフェクト
    public static void DeadEffect(Transform cTrans, CharaBase cChara)
    {
        // Same visibility rule as DamageEffect, but with eEF_DTH_01 and true as the third
        // argument.
        if (cChara != null)
        {
            // 透明なら見えないエフェクトを出す必要はない
            if (!cChara.GetMeshRenderEnable())
            {
                return;
            }
        }

        // 追従エフェクト
        EffectManager.EasyPlayEffect(EffectID.EEFECT_ID.eEF_DTH_01, cTrans, true, 1.0f, cChara);
    }

    // 攻撃警告エフェクト
    public static void PreMotionEffect(Transform cTrans, CharaBase cChara)
    {
        if (cChara != null)
        {
            // 透明なら見えないエフェクトを出す必要はない
            if (!cChara.GetMeshRenderEnable())
            {
                return;
            }
        }

        // 追従エフェクト
        EffectManager.EasyPlayEffect(EffectID.EEFECT_ID.eEF_PRM_01, cTrans, true, 1.0f, cChara);
    }
    /// <summary>
    /// Same as the Transform overload but places the effect at a fixed position passed by
    /// reference.
    /// </summary>
    public static void PreMotionEffect(ref Vector3 rvPos, CharaBase cChara)
    {
        if (cChara != null)
        {
            // 透明なら見えないエフェクトを出す必要はない
            if (!cChara.GetMeshRenderEnable())
            {
                return;
            }
        }

        // 追従エフェクト
		EffectManager.EasyPlayEffect(EffectID.EEFECT_ID.eEF_PRM_01, ref rvPos, true, 1.0f, cChara);
    }

    // 再攻撃エフェクト
    public static void RecastEffect(Transform cTrans, CharaBase cChara)
    {
        if (cChara != null)
        {
            // 透明なら見えないエフェクトを出す必要はない
            if (!cChara.GetMeshRenderEnable())
            {
                return;
            }
        }

        // 追従エフェクト
        EffectManager.EasyPlayEffect(EffectID.EEFECT_ID.eEF_RCS_01, cTrans, true, 1.0f, cChara);
    }

    // 爆発エフェクト
    public static void ExplosionEffect(Transform cTrans)
    {
        // 追従エフェクト
		EffectManager.EasyPlayEffect(EffectID.EEFECT_ID.eEF_EXP_01, cTrans, true, 1.0f, null);
    }


	// アイテム
	private static float s_fItemEffect = 0;				// エフェクト：アイテム取得
	/// <summary>
	/// Starts the glow pillar and the timer that UpdateItemEffect counts down; s_fItemEffect holds
	/// the seconds left, with 0 meaning no timer is running.
	/// </summary>
	public static void ItemEffect()
	{
		// プレイヤー取得
		CharaPlayer cPlayer = CharaManager.GetPlayerChara();
		if(cPlayer != null)
		{
			// 光の柱
			Vector3 vPos = cPlayer.m_vPos;
			// Raises the glow 1 unit above the player; vPos is a struct copy, so m_vPos itself is
			// unchanged.
			vPos.y += 1.0f;
			EffectManager.EasyPlayEffect(EffectID.EEFECT_ID.eEF_GLW_01, ref vPos, false, 1.0f , null );
		}

		// The timer starts at 2 seconds even if no player exists.
		s_fItemEffect = 2.0f;
	}

	// アイテムエフェクト更新
	public static void UpdateItemEffect()
	{
		// タイマー
		if(s_fItemEffect > 0)
		{
			// 経過
			s_fItemEffect -= GlobalParam.s_DeltaTime;
			
			//制限時間時に非表示
			if(s_fItemEffect < 0)
			{
				// Hides on the first update that takes the timer below zero; with 0.3 s frames,
				// 2.0 reaches about -0.1 on the seventh update.
				EffectManager.EasyHideEffect(EffectID.EEFECT_ID.eEF_GLW_01);
				s_fItemEffect = 0;
			}
		}
	}

    // パワータンク効果中のエフェクト
    public static void PowerSaveEffect(Transform cTrans, CharaBase cChara)
    {
        // 追従エフェクト
        EffectManager.EasyPlayEffect(EffectID.EEFECT_ID.eEF_GTH_01, cTrans, false, 1.0f, cChara);
    }

    public static void HidePowerSaveEffect()
    {
        EffectManager.EasyHideEffect(EffectID.EEFECT_ID.eEF_GTH_01);
    }

    /// <summary>
    /// Registers the effect with EffectManager before storing its ID for FootEffect01.
    /// </summary>
    public static void SetFootEffect01( int nEffectID )
    {
        // 登録
        EffectManager.EasyRegisterEffect( (EffectID.EEFECT_ID)nEffectID );
        s_nFoot01EffectID = nEffectID;
    }
	public static void SetFootSE01( int nSEID ) { s_nFoot01SEID = nSEID; }
	public static void FootEffect01(Transform cTrans, CharaBase cChara)
	{
        // Plays only with a configured ID and, when cChara is given, only if its mesh renderer is
        // enabled.
        if( s_nFoot01EffectID != 0 ) {
		    if (cChara != null)
		    {
			    // 透明なら見えないエフェクトを出す必要はない
			    if (!cChara.GetMeshRenderEnable())
			    {
				    return;
			    }
		    }

			EffectID.EEFECT_ID eEffectID = (EffectID.EEFECT_ID)s_nFoot01EffectID;
		    
		    // 足元01
			EffectManager.EasyPlayEffect(eEffectID, cTrans, true, 1.0f, cChara);
        }
	}
	
    private static int s_nFoot02EffectID;                               // エフェクト：足元02
	private static int s_nFoot02SEID;
    
    public static void SetFootEffect02( int nEffectID )
    {
        // 登録
        EffectManager.EasyRegisterEffect( (EffectID.EEFECT_ID)nEffectID );
        // Mirrors SetFootEffect01 for the effect FootEffect chooses when CheckGeology returns
        // true.
        s_nFoot02EffectID = nEffectID;
    }
	public static void SetFootSE02( int nSEID ) { s_nFoot02SEID = nSEID; }
    public static void FootEffect02(Transform cTrans, CharaBase cChara)
    {
        if( s_nFoot02EffectID != 0 ) {
		    if (cChara != null)
		    {
			    // 透明なら見えないエフェクトを出す必要はない
			    if (!cChara.GetMeshRenderEnable())
			    {
				    return;
			    }
		    }

			EffectID.EEFECT_ID eEffectID = (EffectID.EEFECT_ID)s_nFoot02EffectID;

		    // 足元02
			EffectManager.EasyPlayEffect(eEffectID, cTrans, true, 1.0f, cChara);
        }
    }

    private static int s_nSlowFootEffectID;                             // エフェクト：鈍足
	private static int s_nSlowFootSEID;
    /// <summary>
    /// Stores the effect and sound together; a 0 in either keeps that part from playing.
    /// </summary>
    public static void SetSlowFootEffect( int nEffectID, int nSEID )
    {
        // 登録
        EffectManager.EasyRegisterEffect( (EffectID.EEFECT_ID)nEffectID );
        s_nSlowFootEffectID = nEffectID;
		s_nSlowFootSEID = nSEID;
    }
    public static void FootEffectSlow(Transform cTrans, CharaBase cChara)
    {
        // Unlike the foot 01 and 02 effects, the slow, damage and slip effects make no visibility
        // check.
        if( s_nSlowFootEffectID != 0 ) {
			EffectID.EEFECT_ID eEffectID = (EffectID.EEFECT_ID)s_nSlowFootEffectID;

		    // 鈍足
			EffectManager.EasyPlayEffect(eEffectID, cTrans, true, 1.0f, cChara);
        }
    }
	
    private static int s_nDamageFootEffectID;                           // エフェクト：地形ダメージ
	private static int s_nDamageFootSEID;
    /// <summary>
    /// Set when the damage foot effect plays and cleared by HideFootEffectDamage, StartAction or
    /// EndAction, so the hide runs once per stretch of floor damage.
    /// </summary>
    private static bool s_bFloorDamage;
    public static void SetDamageFootEffect( int nEffectID, int nSEID)
    {
        // 登録
        EffectManager.EasyRegisterEffect( (EffectID.EEFECT_ID)nEffectID );
        s_nDamageFootEffectID = nEffectID;
		s_nDamageFootSEID = nSEID;
    }
    public static void FootEffectDamage(Transform cTrans, CharaBase cChara)
    {
        if( s_nDamageFootEffectID != 0 ) {
			EffectID.EEFECT_ID eEffectID = (EffectID.EEFECT_ID)s_nDamageFootEffectID;

			// 地形ダメージ
			EffectManager.EasyPlayEffect(eEffectID, cTrans, true, 1.0f, cChara);
            s_bFloorDamage = true;
        }
    }
    public static void UpdateFootEffect()
    {
        // 地形ノダメージ判定が出ていない場合
        if (!CharaUtil.GetPlayerDamageFloor())
        {
            // Once the player is off the damage floor, the effect is hidden on the next Update.
            HideFootEffectDamage();
        }
    }
    public static void HideFootEffectDamage()
    {
        // 地形ダメージ
        if (s_nDamageFootEffectID != 0 && s_bFloorDamage)
        {
			// The two checks keep EasyHideEffect from being called when nothing was configured or
			// played.
			EffectID.EEFECT_ID eEffectID = (EffectID.EEFECT_ID)s_nDamageFootEffectID;
			EffectManager.EasyHideEffect(eEffectID);
			s_bFloorDamage = false;
        }
    }

    private static int s_nSlipFootEffectID;                             // エフェクト：スケートボード
	private static int s_nSlipFootSEID;
    public static void SetSlipFootEffect( int nEffectID, int nSEID)
    {
        // 登録
        EffectManager.EasyRegisterEffect( (EffectID.EEFECT_ID)nEffectID );
        s_nSlipFootEffectID = nEffectID;
		s_nSlipFootSEID = nSEID;
    }
    public static void FootEffectSlip(Transform cTrans, CharaBase cChara)
    {
        if( s_nSlipFootEffectID != 0 ) {
			EffectID.EEFECT_ID eEffectID = (EffectID.EEFECT_ID)s_nSlipFootEffectID;

		    // スライディング
			EffectManager.EasyPlayEffect(eEffectID, cTrans, true, 1.0f, cChara);
        }
    }
    
    private static int s_nPondEffectID;                                 // エフェクト：池エフェクト
    public static void SetPondEffect( int nEffectID )
    {
        // 登録
        EffectManager.EasyRegisterEffect( (EffectID.EEFECT_ID)nEffectID );
        s_nPondEffectID = nEffectID;
    }
    public static void PondEffect(ref Vector3 vPos)
    {
        // No effect plays until SetPondEffect has stored a non-zero ID.
        if( s_nPondEffectID != 0 ) {
		    // 池エフェクト
			EffectID.EEFECT_ID eEffectID = (EffectID.EEFECT_ID)s_nPondEffectID;
			EffectManager.EasyPlayEffect( eEffectID, ref vPos, true, 1.0f, null );
        }
    }

	// 温泉
	public static int JetupGeyserEffect(Transform cTrans)
	{
		EffectID.EEFECT_ID eID = EffectID.EEFECT_ID.eEF_GEY_00;		// 惑星0

		// Planet 2 uses eEF_GEY_03; every other planet ID falls back to eEF_GEY_00.
		int nID = GameParam.GetActionPlanetID();
		if(nID == 2)
		{
			eID = EffectID.EEFECT_ID.eEF_GEY_03;					// 惑星2
		}
	
		// Returns EasyPlayEffect's int unchanged.
		return EffectManager.EasyPlayEffect(eID, cTrans, true, 1.0f, null);
	}

	public static bool IsJetupAlive(int nArrayID)
	{
		return EffectManager.EasyIsPlayEffect(nArrayID);
	}

	public static int JetupWaitEffect( Transform cTrans )
	{
		EffectID.EEFECT_ID eID = EffectID.EEFECT_ID.eEF_GYW_00;		// 惑星0
		
		int nID = GameParam.GetActionPlanetID();
		if(nID == 2)
		{
			eID = EffectID.EEFECT_ID.eEF_GEY_04;					// 惑星2
		}
		return EffectManager.EasyPlayEffect(eID, cTrans, true, 1.0f, null);
	}

	public static void HideJetupWaitEffect(int nArrayID)
	{
		EffectID.EEFECT_ID eID = EffectID.EEFECT_ID.eEF_GYW_00;		// 惑星0

		// Chooses the effect ID by the same planet rule as JetupWaitEffect, so while the planet ID
		// is unchanged the hide targets the effect type that call started.
		int nID = GameParam.GetActionPlanetID();
		if(nID == 2)
		{
			eID = EffectID.EEFECT_ID.eEF_GEY_04;					// 惑星2
		}

		EffectManager.EasyHideEffect(eID, nArrayID);
	}

	// 落石
	public static void FallRock(ref Vector3 vPos)
	{
		EffectID.EEFECT_ID eID = EffectID.EEFECT_ID.eEF_FRK_01;

		// 惑星番号
		int nPlanetNum = GameParam.GetActionPlanetID();
		// Planet 2 uses eEF_FRK_02, planet 3 eEF_FRK_03, and any other planet eEF_FRK_01.
		if(nPlanetNum == 2)
		{
			eID = EffectID.EEFECT_ID.eEF_FRK_02;
		}
		else if(nPlanetNum == 3)
		{
			eID = EffectID.EEFECT_ID.eEF_FRK_03;
		}

		EffectManager.EasyPlayEffect(eID, ref vPos, true, 1.0f, null );
	}
	
	// 足場関連まとめ
	public static void FootEffect( CharaBase cChara )
	{
		// Only the player gets foot effects; other characters return at once.
		if( cChara.GetCharaType() != ECHARA_TYPE.ePLAYER )
			return;


		// 鈍足
		if(CharaUtil.GetPlayerSlow())
		{
			// The branches are exclusive in this order: slow floor, damage floor, skate floor,
			// then the normal step, so on a slow floor neither the damage nor the skate effect
			// plays.
			FootEffectSlow(cChara.GetTrans(), cChara);
			// Each special-floor sound plays only when its SE ID is non-zero.
			if( s_nSlowFootSEID != 0 ) { SoundManager.EasyPlaySE( s_nSlowFootSEID, null ); }
		}
        // 地形ダメージ
        else if(CharaUtil.GetPlayerDamageFloor())
        {
            FootEffectDamage(cChara.GetTrans(), cChara);
			if( s_nDamageFootSEID != 0 ) { SoundManager.EasyPlaySE( s_nDamageFootSEID, null ); }
        }
        // 足場のスケートボード
        else if (CharaUtil.GetPlayerSkate())
        {
            FootEffectSlip(cChara.GetTrans(), cChara);
			if(s_nSlipFootSEID != 0) { SoundManager.EasyPlaySE(s_nSlipFootSEID, null); }
        }
		else
		{
			MapManager cMapManager = MapManager.s_cInstance;
			// Without a MapManager the normal step plays neither effect nor sound.
			if(cMapManager != null)
			{
				// A true CheckGeology result selects the second foot effect and sound, false the
				// first; these two sounds are played without a zero-ID check.
				if(cMapManager.CheckGeology(cChara.m_vPos))

				{
					FootEffect02(cChara.GetTrans(), cChara);
					SoundManager.EasyPlaySE( s_nFoot02SEID, null );
				}
				else
				{
					FootEffect01( cChara.GetTrans(), cChara );
					SoundManager.EasyPlaySE(s_nFoot01SEID, null);
				}
			}
		}
	}
	
	
	// 寿ー司ースタンド
	// 煙
	public static int SushiStallSmoke(Transform cTrans)
	{
		// The stall helpers return EasyPlayEffect's int, while their Stop and Hide counterparts
		// hide by effect ID instead of by that int.
		return EffectManager.EasyPlayEffect(EffectID.EEFECT_ID.eEF_YTI_SMOKE_01, cTrans, true, 1.0f, null);
	}

	public static void SushiStallSmokeStop()
	{
		EffectManager.EasyHideEffect(EffectID.EEFECT_ID.eEF_YTI_SMOKE_01);
	}

	// 煙2
	public static int SushiStallSmoke2(Transform cTrans)
	{
		return EffectManager.EasyPlayEffect(EffectID.EEFECT_ID.eEF_YTI_SMOKE_02, cTrans, true, 1.0f, null);
	}

	public static void SushiStallSmoke2Stop()
	{
		EffectManager.EasyHideEffect(EffectID.EEFECT_ID.eEF_YTI_SMOKE_02);
	}

	// 爆発
	public static int SushiStallExplosion(Transform cTrans)
	{
		return EffectManager.EasyPlayEffect(EffectID.EEFECT_ID.eEF_YTI_EXPLOSION_01, cTrans, true, 1.0f, null);
	}

	// 塵
	public static int SushiStallScrap(Transform cTrans)
	{
		return EffectManager.EasyPlayEffect(EffectID.EEFECT_ID.eEF_YTI_SCRAP_01, cTrans, true, 1.0f, null);
	}

	// 砲塔銃　マズル
	public static int SushiStallGunMuzzle(Transform cTrans)
	{
		return EffectManager.EasyPlayEffect(EffectID.EEFECT_ID.eEF_YTI_HEIKI_GUN_MUZZLE_01, cTrans, true, 1.0f, null);
	}

	// 砲塔レール
	public static int SushiStallRail(Transform cTrans)
	{
		return EffectManager.EasyPlayEffect(EffectID.EEFECT_ID.eEF_YTI_HEIKI_RAIL_01, cTrans, true, 1.0f, null);
	}
	
	// 砲塔レール　マズル
	public static int SushiStallRailMuzzle(Transform cTrans)
	{
		return EffectManager.EasyPlayEffect(EffectID.EEFECT_ID.eEF_YTI_HEIKI_RAIL_MUZZLE_01, cTrans, true, 1.0f, null);
	}

	// 砲塔火
	public static int SushiStallFire(Transform cTrans)
	{
		return EffectManager.EasyPlayEffect(EffectID.EEFECT_ID.eEF_YTI_HEIKI_FIRE_01, cTrans, true, 1.0f, null);
	}

	public static void HideSushiStallFire()
	{
		EffectManager.EasyHideEffect(EffectID.EEFECT_ID.eEF_YTI_HEIKI_FIRE_01);
	}

	// 砲塔キャノン
	public static int SushiStallCannon(Transform cTrans)
	{
		return EffectManager.EasyPlayEffect(EffectID.EEFECT_ID.eEF_YTI_HEIK_CANNON_01, cTrans, true, 1.0f, null);
	}

	// 砲塔キャノン　マズル
	public static int SushiStallCannonMuzzle(Transform cTrans)
	{
		return EffectManager.EasyPlayEffect(EffectID.EEFECT_ID.eEF_YTI_HEIKI_CANNON_MUZZLE_01, cTrans, true, 1.0f, null);
	}

	// 砲塔マイクロ
	public static int SushiStallMicro1(Transform cTrans)
	{
		return EffectManager.EasyPlayEffect(EffectID.EEFECT_ID.eEF_YTI_HEIKI_MICRO_01, cTrans, true, 1.0f, null);
	}
	public static void HideSushiStallMicro1()
	{
		EffectManager.EasyHideEffect(EffectID.EEFECT_ID.eEF_YTI_HEIKI_MICRO_01);
	}

	// 砲塔マイクロ2
	public static int SushiStallMicro2(Transform cTrans)
	{
		return EffectManager.EasyPlayEffect(EffectID.EEFECT_ID.eEF_YTI_HEIKI_MICRO_02, cTrans, true, 1.0f, null);
	}
	public static void HideSushiStallMicro2()
	{
		EffectManager.EasyHideEffect(EffectID.EEFECT_ID.eEF_YTI_HEIKI_MICRO_02);
	}

	// 砲塔マイクロ3
	public static int SushiStallMicro3(Transform cTrans)
	{
		return EffectManager.EasyPlayEffect(EffectID.EEFECT_ID.eEF_YTI_HEIKI_MICRO_03, cTrans, true, 1.0f, null);
	}
	public static void HideSushiStallMicro3()
	{
		EffectManager.EasyHideEffect(EffectID.EEFECT_ID.eEF_YTI_HEIKI_MICRO_03);
	}

	// 砲塔マイクロ4
	public static int SushiStallMicro4(Transform cTrans)
	{
		return EffectManager.EasyPlayEffect(EffectID.EEFECT_ID.eEF_YTI_HEIKI_MICRO_04, cTrans, true, 1.0f, null);
	}
	/// <summary>
	/// Position overload of SushiStallMicro4 for a spot not tied to a Transform.
	/// </summary>
	public static int SushiStallMicro4(ref Vector3 rvPos)
	{
		return EffectManager.EasyPlayEffect(EffectID.EEFECT_ID.eEF_YTI_HEIKI_MICRO_04, ref rvPos, true, 1.0f, null);
	}
	
	public static void HideSushiStallMicro4()
	{
		EffectManager.EasyHideEffect(EffectID.EEFECT_ID.eEF_YTI_HEIKI_MICRO_04);
	}


	
	// お店キャラ
	// 空からワープしてくるエフェクト(ここは煙のエフェクトを使用)
	public static int ShopCharaSky(Transform cTrans, CharaBase cChara)
	{
		// Plays a smoke effect for the warp-in; cChara is passed through to EasyPlayEffect.
		return EffectManager.EasyPlayEffect(EffectID.EEFECT_ID.eEF_GUEST_SMOKE_01, cTrans, true, 1.0f, cChara);
	}
	
	// 敵の家 攻撃
	public static int AttackEnemyHouse(ref Vector3 rvPos)
	{
		return EffectManager.EasyPlayEffect(EffectID.EEFECT_ID.eEF_MAP_SMOKE_01, ref rvPos, true, 1.0f, null);
	}

	// 敵の家 破壊
	public static int BreakEnemyHouse(ref Vector3 rvPos)
	{
		return EffectManager.EasyPlayEffect(EffectID.EEFECT_ID.eEF_MAP_SMOKE_L, ref rvPos, true, 1.0f, null);
	}
	
	// 敵の家 Ｍ破壊
	public static int ChangeHouse(ref Vector3 rvPos)
	{
		return EffectManager.EasyPlayEffect(EffectID.EEFECT_ID.eEF_MAP_SMOKE_M, ref rvPos, true, 1.0f, null);
	}
	
	// 敵の家 Ｓ破壊
	public static int ChangeNest(ref Vector3 rvPos)
	{
		return EffectManager.EasyPlayEffect(EffectID.EEFECT_ID.eEF_MAP_SMOKE_S, ref rvPos, true, 1.0f, null);
	}
	
	
	// 回復エフェクト
	public static int HealEffectPlayer()
	{
		// Returns 0 when there is no player; otherwise the effect follows the player's transform.
		CharaPlayer cPlayer = CharaManager.GetPlayerChara();
		if (cPlayer != null)
		{
			return EffectManager.EasyPlayEffect(EffectID.EEFECT_ID.eEF_HEAL_01, cPlayer.GetGameObject().transform, true, 1.0f, cPlayer);
		}
		
		return 0;
	}

	
	// 勝利のエフェクト
	public static int WinGame()
	{
		CharaPlayer cPlayer = CharaManager.GetPlayerChara();
		if ( cPlayer != null)
		{
			// Placed at the player's m_vPos, passed by reference, rather than following the
			// transform as the heal and buff effects do.
			return EffectManager.EasyPlayEffect(EffectID.EEFECT_ID.eEF_VICTORY_01, ref cPlayer.m_vPos, false, 1.0f, cPlayer);
		}
		
		return 0;
	}


	// バフの発動
	public static int PlayerPowerUp()
	{
		CharaPlayer cPlayer = CharaManager.GetPlayerChara();
		if (cPlayer != null)
		{
			return EffectManager.EasyPlayEffect(EffectID.EEFECT_ID.eEF_BUFF_01, cPlayer.GetGameObject().transform, true, 1.0f, cPlayer);
		}
		
		return 0;
	}

	public static void HidePlayerPowerUp()
	{
		EffectManager.EasyHideEffect(EffectID.EEFECT_ID.eEF_BUFF_01);
	}



	// ダッシュ開始
	public static int StartPlayerDash()
	{
		// Follows the player's transform; HidePlayerDash stops it by effect ID.
		CharaPlayer cPlayer = CharaManager.GetPlayerChara();
		if (cPlayer != null)
		{
			return EffectManager.EasyPlayEffect(EffectID.EEFECT_ID.eEF_DSH_02, cPlayer.GetGameObject().transform, true, 1.0f, cPlayer);
		}
		
		return 0;
	}

	public static void HidePlayerDash()
	{
		EffectManager.EasyHideEffect(EffectID.EEFECT_ID.eEF_DSH_02);
	}



	// ガードヒットエフェクト
	public static void StartGuardHit(ref Vector3 rvPos)
	{
		// The int from EasyPlayEffect is discarded, so callers cannot query this hit effect by
		// that value.
		EffectManager.EasyPlayEffect(EffectID.EEFECT_ID.eEF_HIT_02, ref rvPos, true, 1.0f, null);
	}
}
