/*
 * Runs an enemy nest that the player damages at close range, that sends waves of enemies, and that
 * collapses into rubble when the shared enemy-house life reaches zero. While intact, Update checks
 * the player for an auto-attack trigger and a hit, and wobbles the house during post-hit
 * invincibility. Once broken, it plays a timed collapse and then asks for one last wave. Routine,
 * counter and break waves all write into the one m_sSpawnInfo, which Update drains one enemy at a
 * time through SpawnEnemy. SettingEnemyHouseParameter must run before the house can be destroyed,
 * because AddDamage reads the drop info it creates.
 */
using UnityEngine;

public class ObjectEnemyHouse : ObjectBase {

	/// <summary>
	/// Seconds during which AddDamage ignores further hits after a normal hit. A hit flagged as
	/// active skill uses the shorter ACTIVE_SKILL_INVINCIBLE_TIME instead.
	/// </summary>
	private const float				INVINCIBLE_TIME				= 0.6f;
	/// <summary>
	/// Length of the collapse in Update. The rubble swap happens once less than RUBBLE_APPEAR_TIME
	/// remains, that is 2.4 s into the collapse.
	/// </summary>
	private const float				BREAK_TIME					= 4.0f;
	private const float				RUBBLE_APPEAR_TIME			= 1.6f;
	private const float				ACTIVE_SKILL_INVINCIBLE_TIME= 0.2f;
    private const float             SPAWN_ENEMY_INTERVAL        = 0.3f;
    private const float             POINT_HIT_DISTANCE          = 2.8f;
    private const float             POINT_HIT_DIRECTION         = 45f;

    /// <summary>
    /// The damage popup always shows 10, while life only drops by DAMAGE_HIT_VALUE per accepted
    /// hit.
    /// </summary>
    private const int               DAMAGE_DRAW_VALUE           = 10;
    private const int               DAMAGE_HIT_VALUE            = 1;


	public	GameObject				m_cEnemyHouse				= null;
	public	GameObject				m_cEnemyRubble				= null;

	private Renderer[]				m_acHouseRenderer			= null;
	private Renderer[]				m_acRubbleRenderer			= null;

	private bool					m_bBreak					= false;
	private bool					m_bBreakAnim				= false;
	private bool					m_bRubbleAppear				= false;

	private float					m_fBreakTimer				= 0.0f;
	private float					m_fDamagerTimer				= 0.0f;
	private float					m_fRotateTheta				= 0.0f;

	/// <summary>
	/// Which wave currently feeds m_sSpawnInfo: 0 for routine or none, 2 for counter, 3 for break.
	/// A routine wave needs 0, a counter wave needs 2 or less, and SpawnEnemy resets the value to 0
	/// once the queue empties.
	/// </summary>
	private int						m_nExecWaveType				= 0;
	private float					m_fRoutineWaveInterval		= 0.0f;
	private float					m_fRoutineWaveTimer			= 0.0f;
	private int						m_nCounterWaveBorder		= 0;
	private int						m_nAttackCount				= 0;
	private float					m_fSpawnTimer				= 0.0f;

	private AddCharaInfo			m_cAddCharaInfo				= new AddCharaInfo();
	private SpawnEnemyInfo			m_sSpawnInfo				= default(SpawnEnemyInfo);
	protected	DropItemInfo        m_cDropItem                 = null;
	
	public	Vector3					m_vPosition					= Vector3.zero;
	private	Quaternion				m_qInitRotate				= GlobalParam.qIdentity;
	private Vector3					m_vSpawnDirection			= GlobalParam.vZero;


	// Use this for initialization
	public void Awake()
	{
		// Rubble renderers start hidden so that only the intact house shows until the collapse
		// swaps them.
		if( m_cEnemyHouse != null )
		{
			m_acHouseRenderer = m_cEnemyHouse.GetComponentsInChildren<Renderer>();
		}
		if( m_cEnemyRubble != null )
		{
			m_acRubbleRenderer = m_cEnemyRubble.GetComponentsInChildren<Renderer>();

			for( int i = 0; i < m_acRubbleRenderer.Length; i ++ )
			{
				m_acRubbleRenderer[i].enabled = false;
			}
		}
	}


	// Use this for initialization
	public void Start()
	{
		StartBase();

		m_eType = EOBJECT_TYPE.eOBJECT_TYPE_BREAK;

		m_vPosition = transform.position;

		MapManager cMapMgr = MapManager.s_cInstance;
		if( cMapMgr != null )
		{
            Vector3 v3Color;
			cMapMgr.GetEnemyHouseColor( out v3Color );

			// Needs m_cEnemyHouse to be assigned with at least one renderer. Editing
			// sharedMaterial recolours every renderer that uses that material, not just this
			// house.
			Material cMat = m_acHouseRenderer[0].sharedMaterial;
			if( cMat != null )
			{
				cMat.SetFloat("_Hue", v3Color.x );
				cMat.SetFloat("_Saturation", v3Color.y );
				cMat.SetFloat("_Lightness", v3Color.z );
			}
		}

		WaveManager cWaveMgr = WaveManager.s_cInstance;
		if( cWaveMgr != null )
		{
			m_fRoutineWaveInterval	= cWaveMgr.GetRoutineWaveInterval( 1 );
			m_nCounterWaveBorder	= cWaveMgr.GetCounterWaveBorder( 1 );
			// Staggers the first routine wave. For example, an interval of 10 gives a first wave
			// after 5 to 10 seconds.
			m_fRoutineWaveTimer		= Random.Range( m_fRoutineWaveInterval/2.0f, m_fRoutineWaveInterval );
		}
		m_bBreak = false;
	}
	
	// Update is called once per frame
	public void Update()
	{
		if( GameParam.GetPauseFlag() )
		{
			return;
		}

		if( m_bBreak == false )
		{
			CharaPlayer cPlayer = CharaManager.GetPlayerChara();
			if( cPlayer != null )
			{
				// A running player who is not yet attacking is switched into attack mode when the
				// house is close and in front of them.
				if( CharaUtil.GetPlayerAttack() == false		&&
					CharaUtil.GetPlayerRunning() 				)
				{
					Vector3 v3PosDiff = m_vPosition - cPlayer.m_vPos;
					float fSquareLength = UtilMath.GetLengthSQXZ( ref v3PosDiff );
					float fOffsetLength = CharaUtil.GetPlayerSwingDis() + POINT_HIT_DISTANCE;
					// Distances are compared squared to avoid a square root. For example, a swing
					// distance of 1.2 gives (1.2 + 2.8)² = 16, so the trigger needs an XZ distance
					// under 4.
					fOffsetLength *= fOffsetLength;

					if( fSquareLength < fOffsetLength &&
						CharaUtil.CheckDirection( v3PosDiff, cPlayer.GetTrans().forward, POINT_HIT_DIRECTION ) )
					{
						CharaUtil.SetPlayerAttack( true );
					}
				}

				// During the attack window, the attack point must fall within reach of the house.
				// The player must also face it, unless an active skill is running.
				if( cPlayer.IsAttackTime() )
				{
					Vector3 v3AttackVector = Vector3.zero;
					cPlayer.CalcAttackVector( out v3AttackVector );

					Vector3 v3Diff = v3AttackVector - m_vPosition;
					float fSquareLength = UtilMath.GetLengthSQXZ( ref v3Diff );
					float fOffsetLength = CharaUtil.GetPlayerHitDis() * CharaUtil.GetPlayerHitDisOffset() + POINT_HIT_DISTANCE;
					fOffsetLength *= fOffsetLength;

					if( fSquareLength < fOffsetLength )
					{
						v3Diff = m_vPosition - cPlayer.m_vPos;
						if( CharaUtil.IsPlayerActiveSkill() ||
							CharaUtil.CheckDirection( v3Diff, cPlayer.GetTrans().forward, POINT_HIT_DIRECTION ) )
						{
							int nDamage = cPlayer.ExecObjectAttack();
							AddDamage( nDamage, true );
						}
					}
				}
			}

			if( m_fDamagerTimer > 0.0f )
			{
				m_fDamagerTimer -= GlobalParam.s_DeltaTime;

				// Theta falls from 1.5π to 0 as the timer runs out. The Euler angles are cos/sin
				// values in degrees plus timer×2, so the tilt stays within about 1.2 degrees.
				m_fRotateTheta = Mathf.PI * ( m_fDamagerTimer /INVINCIBLE_TIME ) * 1.5f;
				transform.rotation = Quaternion.Euler( Mathf.Cos( m_fRotateTheta ), m_fDamagerTimer * 2.0f, Mathf.Sin( m_fRotateTheta ) );
			}
			else
			{
				transform.rotation = m_qInitRotate;
			}
		}
		else
		{
			if( m_fBreakTimer > 0.0f )
			{
				m_fBreakTimer -= GlobalParam.s_DeltaTime;
				
				Vector3 v3EnemyHousePos = m_cEnemyHouse.transform.position;
				// For the first second of the collapse (timer above 3) the house shakes by ±0.14.
				// After that it shakes by ±0.06 and sinks 0.025 per frame.
				if( m_fBreakTimer > 3.0f )
				{
					v3EnemyHousePos.x = m_vPosition.x + Random.Range( -0.14f, 0.14f );
					v3EnemyHousePos.z = m_vPosition.z + Random.Range( -0.14f, 0.14f );
				}
				else
				{
					v3EnemyHousePos.x = m_vPosition.x + Random.Range( -0.06f, 0.06f );
					v3EnemyHousePos.z = m_vPosition.z + Random.Range( -0.06f, 0.06f );
					v3EnemyHousePos.y -= 0.025f;
				}
				m_cEnemyHouse.transform.position = v3EnemyHousePos;

				// The renderer swap runs only once per collapse, guarded by m_bRubbleAppear.
				if( m_bRubbleAppear == false &&
					m_fBreakTimer < RUBBLE_APPEAR_TIME )
				{
					int nRenderCount = m_acRubbleRenderer.Length;
					for( int i = 0; i < nRenderCount; ++i )
					{
						m_acRubbleRenderer[i].enabled = true;
					}
					nRenderCount = m_acHouseRenderer.Length;
					for( int i = 0; i < nRenderCount; ++i )
					{
						m_acHouseRenderer[i].enabled = false;
					}

					m_bRubbleAppear = true;
				}
			}
			else if ( m_bBreakAnim )
			{
				
				// Reached once, when the collapse timer has run out. It queues the break wave
				// (type 3), whatever wave is pending.
				WaveManager cWaveMgr = WaveManager.s_cInstance;
				if( cWaveMgr != null )
				{
					cWaveMgr.GetSpawnEnemyInfo( 1, 3, 0, ref m_sSpawnInfo );
					m_fSpawnTimer = 0.0f;
					m_nExecWaveType = 3;
				}
				m_bBreakAnim = false;
			}
		}

		if( m_fRoutineWaveTimer > 0.0f )
		{
			m_fRoutineWaveTimer -= GlobalParam.s_DeltaTime;
		}
		else if( m_bBreak == false )
		{
			// Life as a truncated percentage. For example, 37 of 50 gives 74.
			int nEnemyHouseHPPer = (int)( (float)GameParam.GetEnemyHouseLife() / (float)GameParam.GetEnemyHouseLifeMax() * 100.0f );
			WaveManager cWaveMgr = WaveManager.s_cInstance;
			// A routine wave is requested only when no other wave is pending. The timer resets
			// either way, so a skipped routine wave waits one full interval.
			if( cWaveMgr != null && m_nExecWaveType <= 0 )
			{
				cWaveMgr.GetSpawnEnemyInfo( 1, 0, nEnemyHouseHPPer, ref m_sSpawnInfo );
				m_fSpawnTimer = 0.0f;
				m_nExecWaveType = 0;
			}
			m_fRoutineWaveTimer = m_fRoutineWaveInterval;
		}

		// Spawns one queued enemy at once when a wave is set (m_fSpawnTimer = 0), then one every
		// SPAWN_ENEMY_INTERVAL seconds until m_nNum reaches 0.
		if( m_sSpawnInfo.m_nNum > 0 )
		{
			if( m_fSpawnTimer > 0.0f )
			{
				m_fSpawnTimer -= GlobalParam.s_DeltaTime;
			}
			else
			{
				SpawnEnemy();
				if( m_bBreak )
				{
					OccurEventUtility.OccurrenceExecWave();
				}
			}
		}
	}

	//	建物が攻撃を受けた
	public void AddDamage( int nDamage, bool bActiveSkill = false ) 
	{
		// Hits during invincibility or after destruction are dropped. Hits stop counting once the
		// house breaks.
		if( m_fDamagerTimer > 0.0f )
		{
			return;
		}

		if( m_bBreak )
		{
			return;
		}
		
		// The passed damage is replaced, so every accepted hit removes exactly 1 life.
		nDamage = DAMAGE_HIT_VALUE;

		ObjectManager cObjMgr = ObjectManager.s_cInstance;
		if( cObjMgr != null )
		{
			GameParam.SubEnemyHouseLife( nDamage );
			int nLife = GameParam.GetEnemyHouseLife();

			CharaPlayer cPlayer = CharaManager.GetPlayerChara();
			// Requires a player character, because its position anchors the damage popup.
			BattleUIManager.DamageShow( DAMAGE_DRAW_VALUE, cPlayer.m_vPos, UIDamageAnimType.EDAMAGE_NORMAL );

			if( bActiveSkill )
			{
				m_fDamagerTimer = ACTIVE_SKILL_INVINCIBLE_TIME;
			}
			else
			{
				m_fDamagerTimer = INVINCIBLE_TIME;
			}

			if( nLife <= 0 )
			{
				SoundManager.EasyPlaySE( SoundLabel.SE.BIGNEST_DESTROY01, gameObject, true, 0.0f );
				EffectUtil.BreakEnemyHouse( ref m_vPosition );
				m_eStatus = EOBJECT_STATUS.eLOST;

				transform.rotation = m_qInitRotate;

				// Requires m_cDropItem, which is set by SettingEnemyHouseParameter. m_anHeal needs
				// at least m_nHealNum entries.
				int nDropNum = m_cDropItem.m_nHealNum;
				if( nDropNum > 0 )
				{
					Vector3 v3DropPos	= m_vPosition;
					v3DropPos.y = 2.5f;
					Vector3 v3DropDir	= new Vector3( 0.0f, 12.0f, 4.0f );
					// Heal items are thrown in a ring. With 4 drops, the launch vector (0,12,4) is
					// turned 90° before each throw, so the first goes out at 90° and the last at
					// 360°.
					Quaternion qAngle	= Quaternion.Euler( 0, 360.0f/nDropNum, 0 );

					int[] anHeal = m_cDropItem.m_anHeal;
					for( int i = 0; i < nDropNum; i++ )
					{
						v3DropDir = qAngle * v3DropDir;
						ObjectManager.DropHealItem( ref v3DropPos, ref v3DropDir, anHeal[i] );
					}
				}

				m_bBreak		= true;
				m_fBreakTimer	= BREAK_TIME;
				m_bBreakAnim	= true;
				m_bRubbleAppear = false;
			}
			else
			{
				// Every m_nCounterWaveBorder hits that do not destroy the house trigger a counter
				// wave. The counter resets even when the wave is refused.
				m_nAttackCount++;
				if( m_nAttackCount >= m_nCounterWaveBorder )
				{
					WaveManager cWaveMgr = WaveManager.s_cInstance;
					if( cWaveMgr != null && m_nExecWaveType <= 2 )
					{
						int nEnemyHouseHPPer = (int)( (float)GameParam.GetEnemyHouseLife() / (float)GameParam.GetEnemyHouseLifeMax() * 100.0f );
						cWaveMgr.GetSpawnEnemyInfo( 1, 2, nEnemyHouseHPPer, ref m_sSpawnInfo );
						m_fSpawnTimer = 0.0f;
						m_nExecWaveType = 2;
					}
					m_nAttackCount = 0;
				}

				SoundManager.EasyPlaySE( SoundLabel.SE.BIGNEST_ATTACK01, gameObject, true, 0.0f );
			}
		}


	}

	/// <summary>
	/// Hiding turns off both renderer sets. Showing restores whichever of house or rubble matches
	/// the collapse state, so both arrays must exist.
	/// </summary>
	public override void SetView( bool bEnable )
	{
		if( bEnable == false )
		{
			int nRenderCount = m_acHouseRenderer.Length;
			for( int n = 0; n < nRenderCount; ++n )
			{
				m_acHouseRenderer[n].enabled = false;
			}
			nRenderCount = m_acRubbleRenderer.Length;
			for( int n = 0; n < nRenderCount; ++n )
			{
				m_acRubbleRenderer[n].enabled = false;
			}
		}
		else
		{
			int nRenderCount = m_acHouseRenderer.Length;
			for( int n = 0; n < nRenderCount; ++n )
			{
				m_acHouseRenderer[n].enabled = ( m_bRubbleAppear == false );
			}
			nRenderCount = m_acRubbleRenderer.Length;
			for( int n = 0; n < nRenderCount; ++n )
			{
				m_acRubbleRenderer[n].enabled = m_bRubbleAppear;
			}
		}
	}

    /// <summary>
    /// Creates the next queued enemy at the house and launches it. It also sets the delay before
    /// the next spawn.
    /// </summary>
    public void SpawnEnemy()
    {
		CharaManager cCharaMgr = MonoBehaviourSingleton<CharaManager>.Instance;
		if( cCharaMgr == null )
		{
			return;
		}

		// One AddCharaInfo instance is reused for every spawn, and its fields are overwritten each
		// time.
		AddCharaInfo cInfo = m_cAddCharaInfo;
		cInfo.m_eCharaID	= (CharaParamID.ECHARA_PARAM_ID)m_sSpawnInfo.m_nEnemyID;
		cInfo.m_nWave       = 2;
        cInfo.m_vPos        = m_vPosition;
		CharaEnemy cEnemy	= cCharaMgr.NewWaveChara( cInfo, false ) as CharaEnemy;
        if (cEnemy != null)
        {
			// ターゲット影響を受けない敵はランダムで機銃 or 本体を狙う
			int nTarget = m_sSpawnInfo.m_nTarget;
			if( nTarget == 0 )
			{
				// An integer Random.Range excludes the maximum, so an untargeted enemy gets a
				// value from 1 to 11.
				nTarget = Random.Range( 1, 12 );
			}
			cEnemy.SetTargetType( (ENEMYTARGET_TYPE)nTarget );

			// ターゲットの設定：スタンダードな巣から出てくるウェーブ敵の場合
			cEnemy.ChangeAI(cEnemy.GetMasterParam().GetWaveAI());

			// The launch vector is the stall direction turned by a random ±45° yaw and scaled by
			// 3, with y forced to 20. Before SettingEnemyHouseParameter runs, the direction is
			// zero and the launch is straight up.
			Vector3 v3Spawn = m_vSpawnDirection;
			Quaternion qSpawnRot = Quaternion.Euler( 0f, Random.Range(-POINT_HIT_DIRECTION, POINT_HIT_DIRECTION), 0f );
			v3Spawn = qSpawnRot * v3Spawn;
			v3Spawn *= 3.0f;
			v3Spawn.y = 20.0f;
            cEnemy.StartJumpEnemy( ref v3Spawn );
        }

        SoundManager.EasyPlaySE( SoundLabel.SE.POP02, gameObject, true, 0.0f );

        // The count drops and the delay restarts even when NewWaveChara returns no enemy, so a
        // failed spawn still uses up a slot.
        m_sSpawnInfo.m_nNum--;
        m_fSpawnTimer = SPAWN_ENEMY_INTERVAL;
		if( m_sSpawnInfo.m_nNum <= 0 )
		{
			m_nExecWaveType = 0;
		}
    }

    public void SettingEnemyHouseParameter()
    {
		DropManager.EasyCreateDropInfo( ref m_cDropItem, GlobalParam.EIDENTIFIER_TYPE_FOR_DROPINFO.eIDENTIFIER_TYPE_FOR_DROPINFO_ENEMYHOUSE );

		MapManager cMapMgr = MapManager.s_cInstance;
		if( cMapMgr != null )
		{
			// スポーン
			Vector3 v3Stall = cMapMgr.GetStallPosition();
			// Normalised direction from the house to the stall. Its y part is later overwritten in
			// SpawnEnemy.
			m_vSpawnDirection = v3Stall - transform.position;
			m_vSpawnDirection.Normalize();
		}
    }
    
    // 敵の巣が壊されたか
    public bool GetEnemyHouseBroken()
    {
        return m_bBreak;
    }
}
