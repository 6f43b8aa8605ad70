/*
 * Runs the sushi stall during the action game. On the first update with no player, it builds the
 * stall model from the chosen parts data, colors it, and collects the seats and the front and back
 * weapon joints from its hierarchy. On each unpaused frame it finds the player's nearest squared
 * distance to the collider points. That distance drives player healing and heal-item registration.
 * The same frame reacts to stall life crossing 60% and 30% with smoke, sounds and warnings,
 * toggles the renderers by camera distance, and updates both weapons. Damage and healing change
 * the stall life stored in GameParam. Explosion sounds run on their own timer, and a static
 * instance lets outside code swap the player.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/**
 * @file SushiStall.cs
 * @brief 寿司屋
 * @date 2014/10/22
 */
public class SushiStall : MonoBehaviour {

    private const float HEAL_DIS    = 7.0f;
    /// <summary>
    /// Squared heal radius compared with m_fPlayerDisSQ. 49 is 7 squared, so no square root is
    /// needed for the check.
    /// </summary>
    private const float HEAL_DIS_SQ = 49.0f;

    /// <summary>
    /// Every mesh renderer of the body and both weapon roots. InitRenderTable fills it and
    /// SetRenderEnable toggles the renderers together.
    /// </summary>
    private MeshRenderer[]  m_acRenderer;
    /// <summary>
    /// Stays null until Init finds a player. Update keeps calling Init until this is set, and
    /// ChangePlayer can replace it.
    /// </summary>
    private CharaBase       m_cPlayer;
    /// <summary>
    /// Countdown to the next heal tick. It starts at zero, so the first tick fires on the first
    /// frame the player qualifies.
    /// </summary>
    private float           m_PlayerHealTime;
    /// <summary>
    /// Square of m_fSupllyDis, computed in Init; with the default 3.0 it is 9.
    /// </summary>
    private float           m_fSupllyDis2;
    /// <summary>
    /// Player's nearest squared distance to the collider points. It is refreshed each frame before
    /// the heal and supply steps read it.
    /// </summary>
    private float           m_fPlayerDisSQ;
    [SerializeField]
    private string          m_strSeatName;
    [SerializeField]
    private string          m_strWeaponBodyName;
    [SerializeField]
    private string          m_strWeaponArmName;
    [SerializeField]
    private string          m_strWeaponEffectName;
    [SerializeField]
    private string          m_strWeaponFrontJointName;
    [SerializeField]
    private string          m_strWeaponBackJointName;
    private GameObject      m_cBodyObject;
    /// <summary>
    /// Seconds left before the body object is deactivated after an explosion; zero means nothing is
    /// pending.
    /// </summary>
    private float           m_fOffTime;
    /// <summary>
    /// Countdown between repeated low-life warnings in UpdatUI.
    /// </summary>
    private float           m_fWarningUI;
    private bool            m_bExplosion;
    private float           m_fExplosionTime;
    private float           m_fExplosionSETime;
    [SerializeField]
    private List<GameObject> m_RoutePos = new List<GameObject>();
    private SushiStallWeapon m_cFrontWeapon = new SushiStallWeapon();
    private SushiStallWeapon m_cBackWeapon = new SushiStallWeapon();
    private List<SushiStallSeat> m_acSeat = new List<SushiStallSeat>();
    [SerializeField]
    private Vector3         m_vSeatOffset = new Vector3( 0.0f, -0.7f, 0.0f );
    [SerializeField]
    private List<GameObject> m_acColliderPos = new List<GameObject>();
    [SerializeField]
    private float           m_fColliderRudius = 1.5f;
    /// <summary>
    /// Tracks the renderers' current enabled state, so SetRenderEnable touches them only when the
    /// wanted state changes.
    /// </summary>
    private bool            m_bRenderer = true;
    [SerializeField]
    private float           m_fSupllylDelayTime = 1.0f;
    [SerializeField]
    private float           m_fSupllyDis = 3.0f;
    /// <summary>
    /// Stall life percentage from the previous frame, rounded up. Because it starts at 100, a stall
    /// that begins below 60% or 30% fires those threshold effects on its first frame.
    /// </summary>
    private int             m_nLifeRate = 100;
    public float            m_fExplosionSETotal = 1.5f;
    public float            m_fExplosionSEInterval = 0.5f;
    
#region public member function

    /// <summary>
    /// Set by Init. ChangePlayer writes through it, so calls made before Init have no effect.
    /// </summary>
    private static SushiStall	s_cInstance = null;

    /**
     * @brief 座席数を取得する
     * @return 座席数
     */
    public int GetSeatCount() {
        return( m_acSeat.Count );
    }

    /**
     * @brief 座っているか
     * @param nIndex 座席ID
     * @retval true 座っている
     * @retval false 座っていない
     */
    public bool IsSeatSat( int nIndex ) {
        // Only the upper bound is checked; an index at or past the seat count reads as an empty
        // seat.
        return( nIndex < m_acSeat.Count ? m_acSeat[ nIndex ].m_cSittingChara != null : false );
    }

    /**
     * @brief 座席に座っているキャラを取得する
     * @param nIndex 座席ID
     * @return キャラ
     */
    public CharaBase GetSeatChara( int nIndex ) {
        // Returns null both for an empty seat and for an index at or past the seat count.
        return( nIndex < m_acSeat.Count ? m_acSeat[ nIndex ].m_cSittingChara : null );
    }

    /**
     * @brief キャラが座っている座席IDを取得する
     * @param cChara 取得対象のキャラ
     * @retval -1 座席に座っていない
     */
    public int GetSitCharaIndex( CharaBase cChara ) {
        // Linear scan where the first seat holding cChara wins; passing null returns the first
        // empty seat.
        int nNum = GetSeatCount();

        for( int i = 0; i < nNum; i++ ) {
            if( m_acSeat[ i ].m_cSittingChara == cChara ) {
                return( i );
            }
        }

        return( -1 );
    }

    public int GetSeatUseCount() {
        int nMax = GetSeatCount();
        int nUseCount = 0;

        for( int i = 0; i < nMax; i++ ) {
            if( m_acSeat[ i ].m_cSittingChara != null ) {
                nUseCount++;
            }
        }
        return( nUseCount );
    }

    /**
     * @brief 座席に座らせる
     * @param nIndex 座席ID
     * @param cChara 座らせるキャラ
     * @note キャラの座標変更、向きの変更を行う
     */
    public void SeatOnChara( int nIndex, CharaBase cChara ) {
        // The index is not range-checked here, so it must be below the seat count or the list
        // indexer throws. The full-seat check runs after the assignment so that the seat being
        // filled is counted.
        m_acSeat[ nIndex ].m_cSittingChara	= cChara;

        // This only ever sets the result flag to true; freeing a seat later does not clear it.
        if( CheckSushiStallFullSeat() ) {
            GameParam.SetResultSushiStallFullSeat( true );
        }

        Vector3 vPos = GetSeatPos( nIndex );
        // Moves the character to the seat position and copies the seat's rotation, so
        // SetupBodyObject must have found the seats first.
        cChara.SetPos( ref vPos );
        cChara.GetGameObject().transform.rotation = m_acSeat[ nIndex ].m_cSeat.transform.rotation;
    }

    /**
     * @brief 座席から降ろす
     * @param nIndex 座席ID
     * @param cChara 降ろすキャラ
     */
    public void SeatOffChara( int nIndex, CharaBase cChara ) {
        m_acSeat[nIndex].m_cSittingChara = null;
    }

    /**
    * @brief 座席が全て埋まっているか
    */
    public bool CheckSushiStallFullSeat() {
        // With no seats the loop does not run and the stall counts as full.
        int nMax = GetSeatCount();
        bool bFull = true;
        for( int i = 0; i < nMax; i++ ) {
            if( m_acSeat[ i ].m_cSittingChara == null ) {
                bFull = false;
                break;
            }
        }
        return (bFull);
    }
    
    /**
     * @brief 当たり判定用の半径を取得
     * @return 当たり判定用の半径
     */
	public float GetColliderRudius()
	{
	    return( m_fColliderRudius );
	}

    public float GetDistanceSQ( Vector3 pos )
	{
	    // Returns the smallest squared distance over all collider points. With no points it stays
	    // float.MaxValue, and then the heal and supply checks never pass.
	    float fMin = float.MaxValue;

		for(int i =0;i<m_acColliderPos.Count;i++)
		{
		    Vector3 vDis = m_acColliderPos[ i ].transform.position - pos;
	        float fLengthSQ = UtilMath.GetLengthSQXZ( ref vDis );
	        if( fLengthSQ < fMin )
	        {
	            fMin = fLengthSQ;
	        }
		}
	    return( fMin );
	}

    /**
     * @brief 座席の座標を取得する
     * @param nIndex 座席ID
     * @return 座席の座標
     */
    public Vector3 GetSeatPos( int nIndex ) {
        // An index at or past the seat count falls back to GlobalParam.vZero.
        if( nIndex < m_acSeat.Count ) {
            return( m_acSeat[ nIndex ].m_cSeat.transform.position );
        }
        return( GlobalParam.vZero );
    }

    /**
     * @brief 座席の向きを取得する
     * @param nIndex 座席ID
     * @return 座席の向き
     */
    public Quaternion GetSeatRot( int nIndex ) {
        if( nIndex < m_acSeat.Count ) {
            return( m_acSeat[ nIndex ].m_cSeat.transform.rotation );
        }
        return( GlobalParam.qIdentity );
    }

    /**
     * @brief テーブルの座標を取得する
     * @param nIndex 座席ID
     * @return テーブルの座標
     */
    public Vector3 GetTablePos( int nIndex ) {
        if( nIndex < m_acSeat.Count ) {
            // Offsets half a unit along GlobalParam.vForward turned by the seat's rotation, then
            // 1.5 units up. AddSupplySushi uses this point as the landing spot for supplied sushi.
            Vector3 vPos = m_acSeat[ nIndex ].m_cSeat.transform.rotation * GlobalParam.vForward * 0.5f;
            vPos.y += 1.5f;
            return( m_acSeat[ nIndex ].m_cSeat.transform.position + vPos );
        }
        return( GlobalParam.vZero );
    }

	/// <summary>
	/// Update calls this while no player is known, so it may run several times. The m_cBodyObject
	/// check stops the model, seats and weapons from being built twice, while the other steps
	/// simply repeat.
	/// </summary>
	private void Init(){
        s_cInstance  = this;
	    
	    CharaManager.SetSushiStallObject( gameObject );

        m_fSupllyDis2 = m_fSupllyDis * m_fSupllyDis;
        m_cPlayer = CharaManager.GetPlayerChara();

        if( MonoBehaviourSingleton<SushiStallWeaponBulletManager>.Instance != null ) {
            MonoBehaviourSingleton<SushiStallWeaponBulletManager>.Instance.RefreshData();
        }

        // The body comes from the parts entry for the stall ID in GameParam. Coloring and seat and
        // weapon discovery run on the new instance before the renderer table is filled, because
        // that table reads the weapon roots set up here.
        if( m_cBodyObject == null ) {
            int nId = GameParam.GetSushiStallID();
            SushiStallData cData = SushiStallDBManager.GetPartsData( nId );
            if( cData != null ) {
                m_cBodyObject = ( GameObject )Instantiate( Resources.Load( cData.GetModelPath() ), transform.position, transform.rotation );
                m_cBodyObject.transform.parent = transform;
                SetupStallColor( m_cBodyObject.transform, cData );
                SetupBodyObject( m_cBodyObject.transform );
                InitRenderTable();
            }
        }

        // Applies a fixed 90 degree yaw each time Init runs. The body is already parented at this
        // point, so it turns with the stall.
        transform.rotation = Quaternion.Euler( 0.0f, 90.0f, 0.0f );
    }

    /// <summary>
    /// Looks only at direct children of cTrn and skips those whose names contain "edge" or "glass".
    /// Every other child with a mesh renderer gets the texture and the hue, saturation and
    /// lightness for the color index stored in GameParam.
    /// </summary>
    public static void SetupStallColor( Transform cTrn, SushiStallData cData ) {
        int nColorId = GameParam.GetSushiStallColor();
        string path = cData.GetColorTex( nColorId );
        float hue = cData.GetColorHue( nColorId );
        float sat = cData.GetColorSaturation( nColorId );
        float lns = cData.GetColorLightness( nColorId );
        for( int i = 0; i < cTrn.childCount; i++ ) {
            MeshRenderer cRenderer = cTrn.GetChild( i ).GetComponent<MeshRenderer>();
            if( cRenderer != null ) {
                if( !cRenderer.name.Contains( "edge" ) &&
                    !cRenderer.name.Contains( "glass" ) ) {
                    cRenderer.material.mainTexture = Resources.Load(path) as Texture;
                    cRenderer.material.SetFloat( "_Hue", hue );
                    cRenderer.material.SetFloat( "_Saturation", sat );
                    cRenderer.material.SetFloat( "_Lightness", lns );
                }
            }
        }
    }

    /// <summary>
    /// Stops both weapons' sounds before resetting them with the same part names SetupBodyObject
    /// used. It then refreshes the bullet manager if one exists.
    /// </summary>
    public void ResetWeapon() {
        m_cFrontWeapon.StopSE();
        m_cBackWeapon.StopSE();
        m_cFrontWeapon.Reset( ref m_strWeaponBodyName, ref m_strWeaponArmName, ref m_strWeaponEffectName );
        m_cBackWeapon.Reset( ref m_strWeaponBodyName, ref m_strWeaponArmName, ref m_strWeaponEffectName );
        if( MonoBehaviourSingleton<SushiStallWeaponBulletManager>.Instance != null ) {
            MonoBehaviourSingleton<SushiStallWeaponBulletManager>.Instance.RefreshData();
        }
    }

    /// <summary>
    /// Walks the hierarchy depth first and handles children before their parent, so seat indices
    /// follow that order. Seat names match by substring and weapon joints by exact name, and each
    /// transform takes at most one role.
    /// </summary>
    private void SetupBodyObject( Transform cTransform ) {
        for( int i = 0; i < cTransform.childCount; i++ ) {
            SetupBodyObject( cTransform.GetChild( i ) );
        }
        if( cTransform.name.Contains( m_strSeatName ) ) {
            m_acSeat.Add( new SushiStallSeat( cTransform.gameObject ) );
            cTransform.position += m_vSeatOffset;   // スキンメッシュだから動かしても関係ないはず
        } else if( cTransform.name == m_strWeaponFrontJointName ) {
            m_cFrontWeapon.Setup( true, ref cTransform, ref m_strWeaponBodyName, ref m_strWeaponArmName, ref m_strWeaponEffectName );
        } else if( cTransform.name == m_strWeaponBackJointName ) {
            m_cBackWeapon.Setup( false, ref cTransform, ref m_strWeaponBodyName, ref m_strWeaponArmName, ref m_strWeaponEffectName );
        }
    }


    #region
    /// <summary>
    /// In tutorial mode nothing past Init runs. The player check comes first because every later
    /// step uses m_cPlayer. The explosion timer keeps running while the player is dead or a retry
    /// is pending. The distance is cached before the heal and supply steps read it.
    /// </summary>
    private void Update()
    {
	    if(m_cPlayer==null){
            Init();
	        return;
	    }

        if( GameParam.GetActionGameMode() == EACTION_GAME_MODE.TUTORIAL ) {
            return;
        }

        UpdateExprosion();

        if( CharaManager.IsPlayerDead() || GameParam.GetRetryFlag() ) {
            return;
        }
        if( GameParam.GetPauseFlag() ) {
            return;
        }

        m_fPlayerDisSQ = GetDistanceSQ( m_cPlayer.m_vPos );

        Update_CharaLifeUp();
        Update_Suplly();
        Update_Effect();
        UpdatUI();
        UpdateClip();
        m_cFrontWeapon.Update();
        m_cBackWeapon.Update();
	}

    private void Update_CharaLifeUp(){
        // 回復
        if( m_cPlayer == null ) {
            return;
        }

        // Squared distance is compared with the squared radius.
        if( m_fPlayerDisSQ > HEAL_DIS_SQ ) {
            return;
        }

        if( m_cPlayer.IsDead()) {
            return;
        }				
        // Each tick heals 5% of max life, truncated: a max of 250 gives 12.5, so 12. Adding the
        // delay to the timer, rather than assigning it, keeps the tick rate steady when a frame
        // overshoots.
        if( m_cPlayer.GetLife() < m_cPlayer.GetLifeMax() )
        {
            m_PlayerHealTime -= GlobalParam.s_DeltaTime;
            if( m_PlayerHealTime <= 0.0f ) {
                float fRate = m_cPlayer.GetLifeMax() * 0.05f;
                m_cPlayer.SetLife( m_cPlayer.GetLife() + (int)fRate );
                m_PlayerHealTime += m_fSupllylDelayTime;

                BattleUIManager.ShowPlayerAnim( EPLAYERINFO_ANIM_TYPE.ePLAYER_HEAL );
                EffectUtil.HealEffectPlayer();
                SoundManager.EasyPlaySE( SoundLabel.SE.CARE01 );
            }
        }
    }

    private void Update_Suplly(){
        // 回復
        if( m_cPlayer != null ) {
            // While the player is inside the supply radius, a heal item registration is requested
            // every frame.
            if( m_fPlayerDisSQ < m_fSupllyDis2 ) {
                CharaManager.EasyRegistHealItem();
            }
        }
    }

    private void Update_Effect(){
        // 煙
        int nPreLafeRate = m_nLifeRate;
        // Life percentage rounded up, so partial damage still reads as the higher value: 590 of
        // 1000 gives 59, and 599 of 1000 gives 60.
        float per = 100.0f * GameParam.GetSushiStallLife() / GameParam.GetSushiStallLifeMax();
        m_nLifeRate = ( int )Mathf.Ceil( per );

        // Runs the post-explosion countdown. Update skips this step while the player is dead, a
        // retry is pending or the game is paused, so the body stays visible in those states.
        if( m_fOffTime > 0.0f ) {
            m_fOffTime -= GlobalParam.s_DeltaTime;
            if( m_fOffTime <= 0.0f ) {
                m_cBodyObject.SetActive( false );
            }
        }

        // Effects fire only when the rounded percentage crosses a threshold between frames.
        // Falling from 60 to 59 starts the light smoke, and falling below 30 swaps in the heavy
        // smoke and the warning. One large hit, such as 70 to 20, runs both blocks in order.
        // Rising back reverses them, checking 30 before 60.
        if( m_nLifeRate < nPreLafeRate ) {
            if( nPreLafeRate >= 60 && m_nLifeRate < 60 ) {
                CharaManager.SetPaformanceWarring( false );
                EffectUtil.SushiStallSmoke( transform );
                SoundManager.EasyPlaySE( SoundLabel.SE.ALERT01 );
            }
            if( nPreLafeRate >= 30 && m_nLifeRate < 30 ) {
                BattleUIManager.ShowShopAnim( ESHOP_ANIM_TYPE.eSHOP_WARRING );
                CharaManager.SetPaformanceWarring( true );
                EffectUtil.SushiStallSmokeStop();
                EffectUtil.SushiStallSmoke2( transform );
                SoundManager.EasyPlaySE( SoundLabel.SE.ALERT01 );
            }
        } else if( m_nLifeRate > nPreLafeRate ) {
            if( m_nLifeRate >= 30 && nPreLafeRate < 30 ) {
                CharaManager.SetPaformanceWarring( false );
                EffectUtil.SushiStallSmoke( transform );
                EffectUtil.SushiStallSmoke2Stop();
            }
            if( m_nLifeRate >= 60 && nPreLafeRate < 60 ) {
                CharaManager.SetPaformanceWarring( false );
                EffectUtil.SushiStallSmokeStop();
            }
        }
    }

    public void UpdatUI(){
    if(GameParam.GetSushiStallLifeMax()<=0){
            return;
        }
        float per = 100.0f * GameParam.GetSushiStallLife() / GameParam.GetSushiStallLifeMax();
        // m_fWarningUI starts at zero, so the first frame below 30% shows the warning at once.
        // After that it repeats every 3 seconds while life stays low.
        if(per<30.0f ){	// 30%
            m_fWarningUI -= GlobalParam.s_DeltaTime;
            if( m_fWarningUI < 0.0f ) {
                m_fWarningUI = 3.0f; // 一定間隔
                BattleUIManager.ShowShopAnim( ESHOP_ANIM_TYPE.eSHOP_WARRING );
            }
        }
    }

    /// <summary>
    /// Stops both smoke effects and schedules the body to hide after 1 second through
    /// Update_Effect. It also resets the sound timers that UpdateExprosion reads.
    /// </summary>
    public void Exprosion(){
        EffectUtil.SushiStallSmoke2Stop();
        EffectUtil.SushiStallSmokeStop();
        EffectUtil.SushiStallExplosion( transform );

        m_fOffTime = 1.0f;

        m_bExplosion = true;
        m_fExplosionTime = 0.0f;
        m_fExplosionSETime = 0.0f;
        SoundManager.EasyPlaySE( SoundLabel.SE.EXPLOSION, gameObject, true );
    }

    public void UpdateExprosion() {
        if( !m_bExplosion ) {
            return;
        }
        m_fExplosionTime += GlobalParam.s_DeltaTime;
        m_fExplosionSETime += GlobalParam.s_DeltaTime;
        // For the first m_fExplosionSETotal seconds, a pair of sounds plays each interval; with
        // the defaults of 1.5 and 0.5 that is about three pairs. After that, once one more
        // interval passes, a closing sound plays once and the explosion ends.
        if( m_fExplosionTime <= m_fExplosionSETotal ) {
            if( m_fExplosionSETime >= m_fExplosionSEInterval ) {
                SoundManager.EasyPlaySE( SoundLabel.SE.BREAK03, gameObject, true );
                SoundManager.EasyPlaySE( SoundLabel.SE.EXPLOSION, gameObject, true );
                m_fExplosionSETime = 0.0f;
            }
        } else if( m_fExplosionSETime >= m_fExplosionSEInterval ) {
            SoundManager.EasyPlaySE( SoundLabel.SE.TROUBLE02, gameObject, true );
            m_bExplosion = false;
        }
    }

    /// <summary>
    /// Works in two passes. The first counts the renderers in the body and in each weapon root to
    /// size the array, and the second fills it in the same order.
    /// </summary>
    public void InitRenderTable() {
        if( m_cBodyObject == null ) {
            return;
        }
        int nMax = 0;
        MeshRenderer[] acRender = m_cBodyObject.GetComponentsInChildren<MeshRenderer>();
        nMax += acRender.Length;
        if( m_cFrontWeapon != null ) {
            GameObject cObj = m_cFrontWeapon.GetRootObject();
            if( cObj != null ) {
                acRender = cObj.GetComponentsInChildren<MeshRenderer>();
                if( acRender != null ) {
                    nMax += acRender.Length;
                }
            }
        }
        if( m_cBackWeapon != null ) {
            GameObject cObj = m_cBackWeapon.GetRootObject();
            if( cObj != null ) {
                acRender = cObj.GetComponentsInChildren<MeshRenderer>();
                if( acRender != null ) {
                    nMax += acRender.Length;
                }
            }
        }
        m_acRenderer = new MeshRenderer[ nMax ];
        nMax = 0;
        acRender = m_cBodyObject.GetComponentsInChildren<MeshRenderer>();
        for( int i = 0; i < acRender.Length; i++ ) {
            m_acRenderer[ nMax ] = acRender[ i ];
            nMax++;
        }
        if( m_cFrontWeapon != null ) {
            GameObject cObj = m_cFrontWeapon.GetRootObject();
            if( cObj != null ) {
                acRender = cObj.GetComponentsInChildren<MeshRenderer>();
                if( acRender != null ) {
                    for( int i = 0; i < acRender.Length; i++ ) {
                        m_acRenderer[ nMax ] = acRender[ i ];
                        nMax++;
                    }
                }
            }
        }
        if( m_cBackWeapon != null ) {
            GameObject cObj = m_cBackWeapon.GetRootObject();
            if( cObj != null ) {
                acRender = cObj.GetComponentsInChildren<MeshRenderer>();
                if( acRender != null ) {
                    for( int i = 0; i < acRender.Length; i++ ) {
                        m_acRenderer[ nMax ] = acRender[ i ];
                        nMax++;
                    }
                }
            }
        }
        // The renderers are enabled when collected, so the cached state is reset to match.
        m_bRenderer = true;
    }

    public void UpdateClip() {
        Vector3 vCameraPos = ActionCamera.GetTargetPos();
        vCameraPos -= transform.position;
        vCameraPos.y = 0.0f;
        // 225 is compared with a squared distance, so the stall is drawn only while the camera
        // target is within 15 units.
        float fDist = UtilMath.GetLengthSQXZ( ref vCameraPos );
        if( fDist < 225.0f ) {
            SetRenderEnable( true );
        } else {
            SetRenderEnable( false );
        }
    }

    public void SetRenderEnable( bool bFlag ) {
        if( m_bRenderer != bFlag ) {
            m_bRenderer = bFlag;
            if( m_acRenderer != null ) {
                for( int i = 0; i < m_acRenderer.Length; i++ ) {
                    m_acRenderer[ i ].enabled = bFlag;
                }
            }
        }
    }

    /** @brief ダメージ値を追加 */
    public void AddDamage( int nDamage, Vector3 vPos, ECHARA_ATTACKTYPE eAttackType, UIDamageAnimType eDamageAnimType ) {
        // Life is clamped at zero, but the full nDamage is added to the result total even when it
        // exceeds the remaining life.
        int nNowDamage = GameParam.GetSushiStallLife();
        nNowDamage -= nDamage;
        if( nNowDamage < 0 ) {
            nNowDamage = 0;
        }
        GameParam.SetSushiStallDamageInfo( true );
        GameParam.AddResultSushiStallDamage( nDamage );
        GameParam.SetSushiStallLife( nNowDamage );
        BattleUIManager.ShowShopAnim( ESHOP_ANIM_TYPE.eSHOP_DAMAGE );

        EffectUtil.SushiStallScrap( transform );

        PlayDamageSE( eAttackType, eDamageAnimType );
    }

    /** @brief ダメージSE再生 */
    private void PlayDamageSE( ECHARA_ATTACKTYPE eAttackType, UIDamageAnimType eDamageAnimType ) {
        // Bullets play their own sound and return early. Other attack types fall through to the
        // sound chosen by damage animation type, and unlisted animation types play nothing.
        switch( eAttackType ) {
            case ECHARA_ATTACKTYPE.eOBJECT_BULLET:
                SoundManager.EasyPlaySE( SoundLabel.SE.BUBBLE02, gameObject );
                return;
            case ECHARA_ATTACKTYPE.eOBJECT_BOMB:
            case ECHARA_ATTACKTYPE.eOBJECT_FLOOR:
            case ECHARA_ATTACKTYPE.eOBJECT_FALL:
                break;
        }
        switch( eDamageAnimType ) {
            case UIDamageAnimType.EDAMAGE_NORMAL:
            case UIDamageAnimType.EDAMAGE_NORMAL_WEAK:
            case UIDamageAnimType.EDAMAGE_NORMAL_RESIST:
                SoundManager.EasyPlaySE( SoundLabel.SE.YATAI_DAMAGE02, gameObject );
                break;
            case UIDamageAnimType.EDAMAGE_CRITICAL:
            case UIDamageAnimType.EDAMAGE_CRITICAL_WEAK:
            case UIDamageAnimType.EDAMAGE_CRITICAL_RESIST:
            case UIDamageAnimType.EDAMAGE_PLAYER:
                SoundManager.EasyPlaySE( SoundLabel.SE.YATAI_DAMAGE02, gameObject );
                break;
        }
    }

    /** @brief 回復値を追加 */
    public void CureLife( int nValue, Vector3 vPos ) {
        int nNowLife = GameParam.GetSushiStallLife();
        nNowLife += nValue;
        // Clamped to the maximum; nValue is added as given.
        if( nNowLife > GameParam.GetSushiStallLifeMax() ) {
            nNowLife = GameParam.GetSushiStallLifeMax();
        }
        GameParam.SetSushiStallLife( nNowLife );
    }

    /** @brief 寿司注文 */
    public void OrderShusi( int nSushiID ) {
    }

    /** @brief 寿司をサプライ */
    public void AddSupplySushi( int nSushiId, int nSeatID, bool bBossDrop ) {
        // The flight starts one unit above the player and ends at the table point for nSeatID.
        Vector3 vStartPos = m_cPlayer.m_vPos;
        Vector3 vEndPos = GetTablePos( nSeatID );
        vStartPos.y++;
        BattleUIManager.ShowSushiStallSupply( nSushiId, bBossDrop, vStartPos, vEndPos );
        SoundManager.EasyPlaySE( SoundLabel.SE.JUMP_SUSHI01, gameObject, true );
    }

    /// <summary>
    /// Picks entry and exit waypoints from route points on the far side of the start-to-end line
    /// from the stall center. With one such point, it serves as both. With two or more, only the
    /// first two are compared, and the one nearer vStartPos becomes vInPos, with the first winning
    /// ties. With none, both are GlobalParam.vZero.
    /// </summary>
    public void GetRoutePosition( Vector3 vStartPos, Vector3 vEndPos, out Vector3 vInPos, out Vector3 vOutPos ) {
        BoxCollider cBoxCollider = GetComponent<BoxCollider>();

        // ターゲットからネタ番場の中心へのベクトル
        Vector3 vCrossVec = vStartPos - vEndPos;
        // ベクトルの終点はネタ番場の中心へ

        Vector3 vCenter = base.gameObject.transform.position;
        if( cBoxCollider ) {
            // The box collider's center is local, so it is rotated into world space before being
            // added.
            vCenter += base.gameObject.transform.rotation * cBoxCollider.center;
        }

        Vector3 vLeftVec = Vector3.Cross( vCrossVec, vCenter - vStartPos );

        List<Vector3> acPos = new List<Vector3>();

        // The Y of a cross product with vCrossVec tells which side of the line a point lies on.
        // Mathf.Sign returns 1 for zero, so a point exactly on the line counts as the positive
        // side.
        float sg = Mathf.Sign( vLeftVec.y );

        for( int i = 0; i < m_RoutePos.Count; i++ ) {
            Vector3 vRouteVecL = Vector3.Cross( vCrossVec, m_RoutePos[ i ].transform.position - vStartPos );
            float rg = Mathf.Sign( vRouteVecL.y );

            if( sg != rg ) {
                acPos.Add( m_RoutePos[ i ].transform.position );
            }
        }

        if( acPos.Count == 1 ) {
            vInPos = vOutPos = acPos[ 0 ];
        } else if( acPos.Count > 1 ) {
            Vector3 vLen0Vec = acPos[ 0 ] - vStartPos;
            Vector3 vLen1Vec = acPos[ 1 ] - vStartPos;
            bool bSwap = UtilMath.GetLengthSQXZ( ref vLen0Vec ) - UtilMath.GetLengthSQXZ( ref vLen1Vec ) <= 0.0f;
            vInPos = bSwap ? acPos[ 0 ] : acPos[ 1 ];
            vOutPos = !bSwap ? acPos[ 0 ] : acPos[ 1 ];
        } else {
            vInPos = vOutPos = GlobalParam.vZero;
        }
    }

    /// <summary>
    /// Redirects the live stall to a new player; it does nothing before Init has run.
    /// </summary>
    public static void ChangePlayer( CharaPlayer cCharaPlayer ) {
        if( s_cInstance != null ) {
            s_cInstance.m_cPlayer = cCharaPlayer;
        }
    }

    /// <summary>
    /// Unknown weapon IDs and unlisted weapon types register no effects.
    /// </summary>
    public static void RegisterEffect( int nWeaponID ) {
        SushiStallWeaponData cData = SushiStallDBManager.GetWeaponData( nWeaponID );
        if( cData != null ) {
            RegisterEffectByType( cData.Typ );
        }
    }

    public static void RegisterEffectByType( int nWeaponType ) {
        switch( ( ESUSHISTALL_WEAPON_TYPE )nWeaponType ) {
            case ESUSHISTALL_WEAPON_TYPE.CANNON:
                DoRegisterEffect( EffectID.EEFECT_ID.eEF_YTI_HEIKI_CANNON_MUZZLE_01 );
                DoRegisterEffect( EffectID.EEFECT_ID.eEF_YTI_HEIK_CANNON_01 );
                break;
            case ESUSHISTALL_WEAPON_TYPE.GUN:
                DoRegisterEffect( EffectID.EEFECT_ID.eEF_YTI_HEIKI_GUN_MUZZLE_01 );
                break;
            case ESUSHISTALL_WEAPON_TYPE.MISSILE:
                DoRegisterEffect( EffectID.EEFECT_ID.eEF_YTI_HEIKI_GUN_MUZZLE_01 );
                DoRegisterEffect( EffectID.EEFECT_ID.eEF_YTI_HEIKI_MISSILE_01 );
                break;
            case ESUSHISTALL_WEAPON_TYPE.LASER:
                DoRegisterEffect( EffectID.EEFECT_ID.eEF_YTI_HEIKI_LASER_02 );
                break;
            case ESUSHISTALL_WEAPON_TYPE.WAVE:
                DoRegisterEffect( EffectID.EEFECT_ID.eEF_YTI_HEIKI_MICRO_01 );
                DoRegisterEffect( EffectID.EEFECT_ID.eEF_YTI_HEIKI_MICRO_02 );
                DoRegisterEffect( EffectID.EEFECT_ID.eEF_YTI_HEIKI_MICRO_03 );
                DoRegisterEffect( EffectID.EEFECT_ID.eEF_YTI_HEIKI_MICRO_04 );
                break;
            case ESUSHISTALL_WEAPON_TYPE.FIRE:
                DoRegisterEffect( EffectID.EEFECT_ID.eEF_YTI_HEIKI_FIRE_01 );
                DoRegisterEffect( EffectID.EEFECT_ID.eEF_YTI_HEIKI_FIRE_02 );
                break;
            case ESUSHISTALL_WEAPON_TYPE.RAILGUN:
                DoRegisterEffect( EffectID.EEFECT_ID.eEF_YTI_HEIKI_RAIL_MUZZLE_01 );
                DoRegisterEffect( EffectID.EEFECT_ID.eEF_YTI_HEIKI_RAIL_01 );
                break;
        }
    }

    public static void DoRegisterEffect( EffectID.EEFECT_ID eEffectID ) {
        EffectManager.EasyRegisterEffect( eEffectID );
    }

    /** @brief SE一時停止 */
    public void StopSE() {
        // Pauses the sounds of both weapons and of the shared bullet manager; RestartSE resumes
        // them in the same order.
        m_cFrontWeapon.StopSE();
        m_cBackWeapon.StopSE();
        if( MonoBehaviourSingleton<SushiStallWeaponBulletManager>.Instance != null ) {
            MonoBehaviourSingleton<SushiStallWeaponBulletManager>.Instance.StopSE();
        }
    }

    /** @brief SE再生 */
    public void RestartSE() {
        m_cFrontWeapon.RestartSE();
        m_cBackWeapon.RestartSE();
        if( MonoBehaviourSingleton<SushiStallWeaponBulletManager>.Instance != null ) {
            MonoBehaviourSingleton<SushiStallWeaponBulletManager>.Instance.RestartSE();
        }
    }
    #endregion
    #endregion
}
