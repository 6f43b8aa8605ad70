/*
 * Runs one non-player enemy each frame. Update branches on m_eStatus (move, damage, dead, cut-in,
 * forced stop), and the move and damage paths call UpdateAI and then CheckPlayerAttack. The AI is
 * data-driven: an AI state type from the database holds state infos whose events (find, distance,
 * count, seconds, HP rate, random rate and others) switch the state in CheckAIChange, and each
 * state holds an action list that IncrementAIAction steps through by each action's end condition.
 * The per-action update methods walk A* routes, attack the targets in m_listAttackTarget, repair
 * or sit at the sushi stall, eat dead characters, or follow enemies that share the parameter ID. A
 * death runs a timed sequence that drops items and experience and then respawns the enemy or parks
 * it for a wave; planet attack, HP and experience multipliers sit in static fields shared by all
 * instances.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class CharaEnemy  : CharaBase
{
    /// <summary>
    /// Growth factor applied to m_fScale and m_fScaleEat after each meal in UpdateAI_EAT. The same
    /// value also serves as the non-boss drop scatter range and as the base of the re-path interval
    /// in UpdateAI_Approach and UpdateAI_AppPlayer.
    /// </summary>
    private const float     EATUPSCALE = 1.5f;
	
	/// <summary>
	/// Player object and player character. Start and ChangePlayer set them, ResetMember clears
	/// them, and UpdateMove does nothing while either is null.
	/// </summary>
	protected GameObject				m_cPlayer = null;	
	protected CharaPlayer				m_cPlayerChara = null;
	
	/* 初期位置 */
	protected Vector3					m_vInitPos;
	
	/// <summary>
	/// Per-frame velocity of a non-boss cut-in jump. StartJumpEnemy sets it to 0.04 of the given
	/// vector, and UpdateJumpStart applies gravity to it until the enemy lands.
	/// </summary>
	protected Vector3					m_vJump;
	
	protected CharacterController		m_cCharaController = null;
	/// <summary>
	/// Set when a player hit lands in CheckPlayerAttack; cleared in Start, on respawn and in
	/// InitWaveChara.
	/// </summary>
	protected bool						m_bDamageChace;
	/// <summary>
	/// Lets StartDamageEffect spawn its effect only once until EndDamageEffect clears the flag.
	/// </summary>
	protected bool						m_bDamageEffect;
	/// <summary>
	/// Seconds spent in the current attack or repair action. It is compared with the wait A,
	/// animation and wait B boundaries to fire each phase once.
	/// </summary>
	protected float						m_fAIAttackTime;
	/// <summary>
	/// Zero means the death sequence has not started, so UpdateDead does its one-time work. The
	/// value 7 marks a corpse as no longer edible and as forced-removed, and 30 is the cap that
	/// enables a respawn check.
	/// </summary>
	protected float						m_fDeadCnt;
    /// <summary>
    /// Makes the boss-down event fire on one frame before RemoveFromDead is called on the following
    /// frames.
    /// </summary>
    protected bool                      m_bDeadEventCheck;
	protected int						m_nStopFlag;
	/// <summary>
	/// A nonzero value puts the enemy into eFORCE_STOP at the end of Start and after each death,
	/// instead of the distance-based respawn.
	/// </summary>
	protected int						m_nWaveFlag;
	
	/* AI */
	protected CharaEnemyTarget			m_cAITarget = null;
	/// <summary>
	/// Every state info for the current AI type. ChageAIState and LinkEnemyAttack look up states in
	/// it.
	/// </summary>
	protected AIStateType				m_cAIStateType;
	/// <summary>
	/// The current state's events, which CheckAIChange and CheckChangeDamageAI evaluate.
	/// </summary>
	protected AIStateInfo				m_cAIStateInfo;
	/// <summary>
	/// The current state's action list. GetCrowdAttackEnemy also reads its Atk flag.
	/// </summary>
	protected AIState					m_cAIState;
	protected AIAction					m_cAIAction;
	/// <summary>
	/// Index into m_cAIState.Act. When it wraps to 0, m_nAIStateCount goes up by one.
	/// </summary>
	protected int						m_nAIActionIndex;
	/// <summary>
	/// Completed passes through the state's action list. Comparing it with the old count detects a
	/// new pass, which eRATE events and the damage-state event check rely on.
	/// </summary>
	protected int						m_nAIStateCount;
	protected int						m_nAIStateOldCount;
	/// <summary>
	/// Seconds since the state was entered; read by eSEC events.
	/// </summary>
	protected float						m_fAIStateTime;
	/// <summary>
	/// Loop count of a looping animation, or the number of finished attacks. Action end type
	/// eANIMCOUNT compares against it.
	/// </summary>
	protected int						m_nAIActionCount;
	protected int						m_nAIActionOldCount;
	protected float						m_fAIActionTime;
	/// <summary>
	/// Accumulated knockback weight. It falls by 5 per second in UpdateAI and triggers the eDAMAGE
	/// event once it reaches the parameter's flinch value.
	/// </summary>
	protected float						m_fCurFlinch;
	/// <summary>
	/// Seconds that random walking has barely moved. Past 2 seconds a new random route is chosen.
	/// </summary>
	protected float						m_fDontMoveTimer;
	protected AStarData					m_cAStarData = new AStarData();
	/// <summary>
	/// Current waypoint in the linked route built by m_cAStarData. A null value means there is no
	/// route to follow.
	/// </summary>
	protected AStar						m_cAStarTarget;
	/// <summary>
	/// A squared XZ distance: a waypoint counts as reached within 0.7 units.
	/// </summary>
	protected float						m_fAStarNearDis = 0.49f;
	/// <summary>
	/// Time since the last periodic re-path while chasing a target or the player.
	/// </summary>
	protected float						m_fAStarTime;
	/// <summary>
	/// Read by action end type eEND. Each action sets it when its own goal is met.
	/// </summary>
	protected bool						m_bActionEnd;
	protected bool						m_bAroundRight = true;
	/// <summary>
	/// Number of corpses eaten. It is capped by m_cParamDB.Eat for eFIND_EAT and passed to drop
	/// creation.
	/// </summary>
	protected int						m_nEatCount = 0;
	/// <summary>
	/// The previous frame's IsAttackTime. Its rising edge starts the attack lunge.
	/// </summary>
	protected bool						m_bAttack;
	/// <summary>
	/// Targets that can still be hit by the current attack. A target is removed once it is hit, so
	/// each target is hit at most once per swing.
	/// </summary>
	protected List<CharaEnemyTarget>	m_listAttackTarget = new List<CharaEnemyTarget>();
	/// <summary>
	/// Together with m_fPlayerAttackTime, stops one player swing from damaging this enemy on more
	/// than one frame.
	/// </summary>
	protected bool 						m_bAttackedFromPlayer;
	protected float						m_fPlayerAttackTime = 0f;
	/// <summary>
	/// Sushi stall seat that this enemy occupies, or -1 for none. InitAIAction releases the seat
	/// before any new action starts.
	/// </summary>
	protected int						m_nSeat = -1;
	/// <summary>
	/// Priority target type that GetNearestTarget uses. StartAI loads it from the parameter's
	/// PriTg.
	/// </summary>
	public ENEMYTARGET_TYPE				m_nCurTargetType;
	/// <summary>
	/// Number of hits taken. An eDAMAGECOUNT event fires on every Val-th hit.
	/// </summary>
	protected int						m_nDamageCount;
	protected float						m_fMoveRate = 1f;
	protected float						m_fAttackRate = 1f;
	protected float						m_fAttackDelayRate = 1f;
	protected float						m_fDefRate = 1f;
	protected float						m_fHPRate = 1f;
	/// <summary>
	/// Product of EATUPSCALE over all meals. Together with m_fScaleInit (spawn scale divided by the
	/// database scale), it multiplies GetAttack.
	/// </summary>
	protected float						m_fScaleEat = 1f;
	protected float						m_fScaleInit = 1f;
	
	/// <summary>
	/// Shared step counter for GetStallAroundPos. Successive calls from any enemy pick different
	/// angles around the stall.
	/// </summary>
	private static int					s_nAroundStallCount = 0;
	
	/* PlanetParamの上昇値(敵が弱い場合でも他の値から取得できるようにstaticにしておく) */
	protected static float				s_fPlanetAtkRate = 1f;
	protected static float				s_fPlanetHpRate = 1f;
	protected static float				s_fPlanetExpRate = 1f;
	
	/// <summary>
	/// Same-ID enemy that this one follows in eCROWD. IsCrowdTargetMine keeps follow chains from
	/// looping back to this enemy.
	/// </summary>
	protected CharaEnemy				m_cCrowdTarget;
	/// <summary>
	/// Last movement step: a direction times speed times delta time. Attacks reuse it as a lunge
	/// velocity that decays each frame.
	/// </summary>
	protected Vector3					m_vOldDir = GlobalParam.vZero;
	
	public ENEMYTARGET_TYPE GetPriorityTarget()
	{
		// Returns the current priority target type, which SetTargetType can change.
		return m_nCurTargetType;
	}

	public void SetMoveRate(float fRate)
	{
		m_fMoveRate = fRate;
	}

	public float GetMoveRate()
	{
		return m_fMoveRate;
	}

	public void SetAttackRate(float fRate)
	{
		m_fAttackRate = fRate;
	}
	
	public float GetAttackRate()
	{
		return m_fAttackRate;
	}

	public void SetAttackDelayRate(float fRate)
	{
		m_fAttackDelayRate = fRate;
	}
	
	public float GetAttackDelayRate()
	{
		return m_fAttackDelayRate;
	}

	public void SetTargetType(ENEMYTARGET_TYPE eType)
	{
		m_nCurTargetType = eType;
	}

	public CharaEnemyTarget GetAITarget()
	{
		return m_cAITarget;
	}
	
	/// <summary>
	/// A run speed applies while the enemy has an AI target and a walk speed otherwise, each scaled
	/// by m_fMoveRate.
	/// </summary>
	private float GetMoveSpeed()
	{
		if (m_cAITarget != null)
		{
			return m_cParamDB.GetRunSpeed() * m_fMoveRate;
		}
		
		return m_cParamDB.GetMoveSpeed() * m_fMoveRate;
	}
	
	/// <summary>
	/// The attack value comes from the ArAtk slot of the current action (eATTACK is 0, then
	/// eATTACK2 through eSKILL3 are 1 to 5); any other action uses m_nAttack. For example, ArAtk[0]
	/// = 100 with rates 1.2, 1.0, 1.5 and 1.0 gives 1.8, so the result is 180 after truncation.
	/// </summary>
	public override int GetAttack()
	{
		int nAttack;
		
		switch (m_cAIAction.GetActionType())
		{
		case EAIACTION_TYPE.eATTACK:	nAttack = m_cParamDB.ArAtk[0];		break;
		case EAIACTION_TYPE.eATTACK2:	nAttack = m_cParamDB.ArAtk[1];		break;
		case EAIACTION_TYPE.eATTACK3:	nAttack = m_cParamDB.ArAtk[2];		break;
		case EAIACTION_TYPE.eSKILL1:	nAttack = m_cParamDB.ArAtk[3];		break;
		case EAIACTION_TYPE.eSKILL2:	nAttack = m_cParamDB.ArAtk[4];		break;
		case EAIACTION_TYPE.eSKILL3:	nAttack = m_cParamDB.ArAtk[5];		break;
		default:					nAttack = m_nAttack;				break;
		}
		
		float fRate = m_fAttackRate * s_fPlanetAtkRate * m_fScaleInit * m_fScaleEat;

		// The multiply and cast are skipped when the combined rate is exactly 1.
		if (fRate != 1f)
		{
			nAttack = (int)((float)nAttack * fRate);
		}
		
		return nAttack;
	}
	
	public virtual void Start()
	{
		// An enemy already placed in forced stop skips all setup.
		if( m_eStatus == ECHARA_STATUS.eFORCE_STOP ){
			return;
		}
		
		StartBase(ECHARA_TYPE.eNPC);
		
		m_eStatus		= ECHARA_STATUS.eMOVE;
		m_cPlayer		= CharaManager.GetPlayerGameObj();
		m_cPlayerChara		= CharaManager.GetPlayerChara();
		m_cCharaController  = m_cGameObject.GetComponent<CharacterController>();
		m_fAIAttackTime 	= 0.0f;
		m_fDeadCnt		= 0.0f;
		m_nEatCount		= 0;
		
		m_nStopFlag = 60;
		m_bDamageChace 		= false;
		m_bDamageEffect		= false;
		m_vInitPos		= m_cGameObject.transform.position;
		// StartAI runs after the position and controller are set, because action setup can search
		// routes from m_vPos.
		StartAI(m_eAIType);
		
		// Example: a spawn scale of 3 against a database scale of 2 gives 1.5. This value scales
		// both max life and attack.
		m_fScaleInit = m_fScale / m_cParamDB.GetScale();

		/* PlanetParamの上昇値を取得 */
		GalaxyManager cGalaxyManager = GalaxyManager.s_cInstance;
		
		if (cGalaxyManager != null)
		{
			int nPlanetID = GameParam.GetActionPlanetID();
			PlanetData cPlanet = cGalaxyManager.GetPlanetData(nPlanetID);
			// These rates are static, so the most recent Start sets them for every enemy.
			s_fPlanetAtkRate = GameParamUtil.GetEnemyUpRate(cPlanet.GetEnemyLevel());
			s_fPlanetExpRate = GameParamUtil.GetExpUpRate(cPlanet.GetEnemyLevel(), GameParam.GetActionPlayerLevel());
			s_fPlanetHpRate = GameParamUtil.GetExpHpRate(cPlanet.GetEnemyLevel());
			
			if(m_cParamDB != null)
			{
				// Example: database life 200, HP rate 1.5 and m_fScaleInit 2 give a max life of
				// 600. Current life is set to full.
				int nLifeMax = (int)((float)m_cParamDB.GetLife() * s_fPlanetHpRate * m_fScaleInit);
				
				SetLifeMax(nLifeMax);
				SetLife(nLifeMax);
			}
		}
		
		
		// Wave enemies are set up but wait in forced stop until released.
		if (m_nWaveFlag != 0)
		{
			m_eStatus = ECHARA_STATUS.eFORCE_STOP;
		}
	}

	protected void StartAI(EAISTATETYPE_TYPE eAIType)
	{
		if (m_cParamDB != null)
		{
			// The priority target must be set before ChangeAI, because eAPPROACH setup calls
			// GetNearestTarget with this type.
			m_nCurTargetType = (ENEMYTARGET_TYPE)m_cParamDB.PriTg;
		}

		ChangeAI(eAIType);
	}

	public void ChangeAI(EAISTATETYPE_TYPE eAIType)
	{
		// Clears the target and crowd link so the new AI type starts without state from the old
		// one.
		m_cAITarget = null;
		m_eAIType = eAIType;
		m_cCrowdTarget = null;
		m_bAttack = false;

		// With eNON the state fields are left as they were. UpdateAI then returns early for
		// this type.
		if (CharaData.s_cInstance != null && eAIType != EAISTATETYPE_TYPE.eNON)
		{
			AIDataBase cAIDataBase = CharaData.s_cInstance.GetAIDataBase();
			m_cAIStateType = cAIDataBase.GetAIStateType(m_eAIType);
			// Entering a type starts at its first state info and at that state's first action.
			m_cAIStateInfo = m_cAIStateType.StIn[0];
			m_cAIState = cAIDataBase.GetAIState(m_cAIStateInfo.GetStateType());
			m_cAIAction = m_cAIState.Act[0];
			m_nAIActionIndex = 0;
			InitAIAction();
		}
	}

	public float InitHue()
	{
		if( m_cGameObject != null){
			SkinnedMeshRenderer cSkinnedMeshRenderer = GetRenderer();
			
			if( cSkinnedMeshRenderer != null){
				// Iterates by the shared material count and sets the hue, saturation and lightness
				// floats on each material. The return value reads m_cParamDB even when there is no
				// game object.
				for(int i = 0;i < cSkinnedMeshRenderer.sharedMaterials.Length;i++){
					cSkinnedMeshRenderer.materials[i].SetFloat("_Hue",        m_cParamDB.GetHue());
					cSkinnedMeshRenderer.materials[i].SetFloat("_Saturation", m_cParamDB.GetSaturation());
					cSkinnedMeshRenderer.materials[i].SetFloat("_Lightness",  m_cParamDB.GetLightness());
				}
			}
		}
		
		return m_cParamDB.GetHue();
	}
	
	public override void ResetMember()
	{
		base.ResetMember();
		
		m_cPlayer 		= null;
		m_cPlayerChara 		= null;
		m_cCharaController 	= null;
	}
	
	public override void CalcObjectDamage(int nAttack, ref Vector3 rVec, ECHARA_ATTACKTYPE eType)
	{
		base.CalcObjectDamage(nAttack, ref rVec, eType);
	}
	
	public override void AddPos(ref Vector3 vAdd)
	{
		// A zero vector skips the controller call entirely.
		if((vAdd.x != 0f)
		|| (vAdd.z != 0f)
		|| (vAdd.y != 0f)){
		    // On a clean move the cached position is advanced by the requested amount. On any
		    // collision it is re-read from the transform, which holds the position the controller
		    // actually reached.
		    if (m_cCharaController.Move(vAdd) == CollisionFlags.None){
				m_vPos += vAdd;
			} else {
				m_vPos = m_cGameObject.transform.position;
			}
		}
	}

	/// <summary>
	/// Moves, then undoes the move if the new position is a fall spot, and returns false. Because
	/// vAdd is passed by reference, callers that pass m_vOldDir get it back negated.
	/// </summary>
	public bool AddPosNotFall(ref Vector3 vAdd)
	{
		AddPos(ref vAdd);

		MapManager cMapManager = MapManager.s_cInstance;
		if (cMapManager != null)
		{
			if (cMapManager.CheckFall(m_vPos))
			{
				vAdd = -vAdd;
				AddPos(ref vAdd);
				return false;
			}
		}

		return true;
	}
	
	public virtual void Update()
	{
		if( m_bSkip == true ){
			return;
		}
		
		// The attack timer advances before the status branch, so every status sees the updated
		// timer.
		UpdateAttackTime();
		
		switch (m_eStatus)
		{
            // Viewer, cut-in and forced-stop statuses return early and skip fall handling and
            // deletion. The move, damage and dead statuses fall through to the shared tail.
            case ECHARA_STATUS.eVIEWER:
            {
				UpdateAction();
				UpdateColor();
				return;
			}
			case ECHARA_STATUS.eCUT_IN:
			{
				UpdateJumpStart();
				return;
			}
			case ECHARA_STATUS.eFORCE_STOP:
			{
				UpdateForceStop();
				return;
			}
			case ECHARA_STATUS.eMOVE:
			{
				UpdateMove();
				break;
			}
			case ECHARA_STATUS.eDAMAGE:
			{
				UpdateDamage();
				break;
				}
			case ECHARA_STATUS.eDEAD:
			{
				UpdateDead();
				break;
			}
		}

		// Fall runs before the action update so that a dead status set by falling is handled on
		// the next frame.
		UpdateFall();
		UpdateAction();
		UpdateColor();
		UpdateDelete();
	}
		
	protected void UpdateForceStop()
	{
        /* 待機アニメーションでないなら待機アニメーションにする */
		int nActionID = GetAction();

		// Sit-range poses are reset to the plain sit pose; any other action is stopped.
		if (CharaActionID.m_nACT_SIT <= nActionID && nActionID <= CharaActionID.m_nACT_SIT_DAMAGE)
		{
			SetAction(CharaActionID.m_nACT_SIT, false);
		}
		else
		{
			ActionStop(true);
		}

		UpdateAction();
		UpdateColor();
	}

	private void UpdateJumpStart()
	{
		// A boss stays in its enter animation until the animation finishes or the action changes.
		// It then ends the cut-in and starts running.
		if (m_cParamDB.GetBossFlag() != 0)
		{
			UpdateAction();

			if (GetAction() != CharaActionID.m_nACT_BOSS_ENTER || IsAnimationFinish() == true)
			{
				CharaManager.EndBossCutIn(this);
				
				m_eStatus = ECHARA_STATUS.eMOVE;
				ActionRun(true);
				UpdateAction();
			}
		}
		else
		{
			// Gravity per frame. Example: a jump vector y of 10 gives 0.4, which peaks after about
			// 13 frames at time scale 1.
			m_vJump.y -= CharaManager.GetTimeScale() * 0.03f;
			
			Vector3 vAdd = m_vPos;
			vAdd += m_vJump;

			// Landing clamps y to 0 and hands control back to normal movement.
			if (vAdd.y < 0)
			{
				vAdd.y = 0;
				m_vJump = GlobalParam.vZero;
				m_eStatus = ECHARA_STATUS.eMOVE;
			}
			
			if (m_eStatus == ECHARA_STATUS.eMOVE)
			{
				ActionRun(true);
			}
			else
			{
				ActionStop(true);
			}

			UpdateAction();
			
			SetPos(ref vAdd);
		}

		UpdateColor();
	}

	protected virtual void UpdateMove()
	{
		// A global force stop switches status here, and Update handles it from the next frame.
		if(CharaManager.GetAllForceStop() == true){
			m_eStatus = ECHARA_STATUS.eFORCE_STOP;
			return;
		}

		if (m_cPlayerChara == null || m_cPlayer == null)
		{
			return;
		}

		if (IsConditionStop() == true)
		{
			ActionStop(true);
			return;
		}
		
		// Movement and AI pause while the player falls as well as while this enemy falls.
		if (m_cPlayerChara.IsFall() == true)
		{
			return;
		}
		
		if (IsFall() == true)
		{
			return;
		}
		
		UpdateAI();
		
		/* 攻撃判定を確認*/
		CheckPlayerAttack();
	}
	
	/*! 攻撃判定を確認
	 *
	 * プレイヤーの攻撃範囲を敵が取得していないなら
	 * 攻撃範囲を取得している場合は、下記にある攻撃判定の2回目で実施
	 * 「Enemy.UpdateAI_Attack() way1」
	 */
	private void CheckPlayerAttack()
	{
		// Marks the player's attack as available when this enemy is within swing distance plus its
		// own radius and inside the player's ±60° front cone.
		if (CharaUtil.GetPlayerAttack() == false)
		{
			if (CharaUtil.GetPlayerRunning() == true)
			{
				/* プレイヤーの攻撃可能範囲内なら攻撃範囲を取得 */
				Vector3 vDiff  = m_vPos - m_cPlayerChara.m_vPos;
				float	fLengthSQXZ = UtilMath.GetLengthSQXZ(ref vDiff);
				float	fLength = CharaUtil.GetPlayerSwingDis() + m_cParamDB.HRad;
				fLength *= fLength;
	
				if (fLengthSQXZ < fLength)
				{
					/* 角度判定：プレイヤーの正面に対して ±60度なら攻撃可能 */
					if (CharaUtil.CheckDirection(vDiff, m_cPlayer.transform.forward, 60f))
					{
						CharaUtil.SetPlayerAttack(true);
					}
				}
			}
		}
		
		// While the player's attack time keeps dropping below the stored value, this enemy stays
		// marked as already hit. Once the time is not lower, or the attack ends, the mark clears
		// and a new swing can land.
		if (m_bAttackedFromPlayer == true)
		{
			if (m_cPlayerChara.IsAttackTime() == false)
			{
				m_bAttackedFromPlayer = false;
			}
			else
			{
				if (m_fPlayerAttackTime <= m_cPlayerChara.GetAttackTime())
				{
					m_bAttackedFromPlayer = false;
				}
				else
				{
					m_fPlayerAttackTime = m_cPlayerChara.GetAttackTime();
				}
			}
		}
		
		if (m_bAttackedFromPlayer == false)
		{
			if (m_cPlayerChara.IsAttackTime() == true)
			{
				Vector3 vPos = GlobalParam.vZero;
				m_cPlayerChara.CalcAttackVector(out vPos);
				Vector3 vDiff  = vPos - m_vPos;
				float	fLengthSQXZ = UtilMath.GetLengthSQXZ(ref vDiff);
				// Hit radius = hit distance × offset + the enemy's radius, and it is compared
				// squared. Example: 1.5 × 1.2 + 0.5 = 2.3, so the squared limit is 5.29.
				float	fLength = CharaUtil.GetPlayerHitDis() * CharaUtil.GetPlayerHitDisOffset() + m_cParamDB.HRad;
				fLength *= fLength;
				
				if (fLengthSQXZ < fLength)
				{
					/* ダメージを受けたらダメージAIを優先する */
					Vector3 vDiffDir = m_vPos - m_cPlayerChara.m_vPos;
					// An active player skill hits regardless of the front cone.
					if (CharaUtil.IsPlayerActiveSkill() == true || CharaUtil.CheckDirection(vDiffDir, m_cPlayer.transform.forward, 60f))
					{
						CharaUtil.SetPlayerAttack(true);
						m_bDamageChace	= true;
						m_eStatus		= ECHARA_STATUS.eDAMAGE;

						WeaponData cWeaponData = GameParam.GetActionPlayerWeapon();
						
						// A guarding enemy takes no knockback and no damage, shows a 0 damage
						// number, and passes 0 as the attack to the flinch check.
						bool bGuard = IsGuradAction();
						int nCalcAttack = 0;
						
						if (bGuard == false)
						{
							Vector3 vNormal = m_cPlayer.transform.forward;
							
							/* 自分の Def * 攻撃者の AtkBk * キャラの与えるデメージノックバック */	
							float fKnockBackPower = CharaManager.GetPlayerKnockBackPower() * m_cParamDB.GetDamageKnockBack();

							m_vForceMove    = vNormal;
							m_vForceMove.Normalize();
							m_vForceMove    = m_vForceMove * fKnockBackPower;

							// Damage is applied before CheckChangeDamageAI, so its HP-rate events
							// see life after the hit.
							nCalcAttack = CalcAttack(m_cPlayerChara, this, cWeaponData);
							CalcDamage(nCalcAttack, ECHARA_ATTACKTYPE.ePLAYER);
							CheckConditionAttack(m_cPlayerChara);
						}
						else
						{
							BattleUIManager.DamageShow(0, m_vPos, UIDamageAnimType.EDAMAGE_NORMAL);
						}
						
						CharaUtil.PlayPlayerAttackSE();
						
						/* ダメージ：ノックバックAIのフラッチ値算出に使用 重さの算出 */
						float fWeight = cWeaponData.GetWeight() * 0.05f * cWeaponData.GetAttackOffset();
						CheckChangeDamageAI(fWeight, nCalcAttack, false);
						
						/* NPCにプレイヤーが攻撃した時の相手のプレイヤー決定 */
						if (m_cAITarget == null || (m_cParamDB.AtkBk == true && m_cPlayer != m_cAITarget.gameObject))
						{
							m_cAITarget = new CharaEnemyTarget(m_cPlayer, m_cPlayerChara);	
						}

						m_bAttackedFromPlayer = true;
						// Stores the swing's attack time, which the check above compares against.
						m_fPlayerAttackTime = m_cPlayerChara.GetAttackTime();
					}
				}
			}
		}
	}

	protected void UpdateDamage()
	{
		// Without a controller, the damage status neither moves nor recovers.
		if(m_cCharaController != null){
			DamageResetCondition();
			
			AddPos(ref m_vForceMove);
			StartDamageEffect();
			
			// Knockback decays by 10% per frame. Example: 0.5 falls below the stop limit (about
			// 0.032 in length) after 27 frames.
			m_vForceMove *= 0.9f;

			float fLengthSQXZ = UtilMath.GetLengthSQXZ(ref m_vForceMove);
			
			// Once the knockback is spent, the effect ends and the status goes back to moving.
			if (fLengthSQXZ < 0.001f)
			{
				EndDamageEffect();
				m_eStatus = ECHARA_STATUS.eMOVE;
			}

			UpdateAI();
			
			/* 攻撃判定を確認*/
			CheckPlayerAttack();
		}
	}

	protected void UpdateDead()
	{
		// The first dead frame does one-time work and makes the counter nonzero so that the work
		// does not repeat.
		if(m_fDeadCnt == 0.0f){
			m_fDeadCnt += GlobalParam.s_DeltaTime;
			/* ダメージエフェクト開始 */
			if( m_eLastAttackType != ECHARA_ATTACKTYPE.eFALL ){
				StartDamageEffect();
			}
			/* 死亡時に音 */
			SoundManager.EasyPlaySE(SoundLabel.SE.DEAD01, GetGameObject(), false);
			
			/* 死亡成績記録 */
			AddDeadResult();
			
			/* コリジョン停止 */
			SetControllerEnable(false);
			
			/* 攻撃アニメに切り替え */
			SetAction(7, true);
			
			/* イベント発生確認 */
			m_bDeadEventCheck = false;
		} else if (m_fDeadCnt >= 7.0f || IsAnimationFinish() == true){
        // The counter advances only after the death animation has finished or the counter has
        // reached 7. RemoveFromDead(true) can force the counter to 7.
        m_fDeadCnt += GlobalParam.s_DeltaTime;
        
            // The first frame of this phase fires the boss event. Every later frame calls
            // RemoveFromDead.
            if (m_bDeadEventCheck == false)
            {
				if (m_cParamDB.GetBossFlag() != 0)
				{
					OccurEventUtility.OccurrenceBossDown();
				}
				
                m_bDeadEventCheck = true;
            }
            else
            {
                RemoveFromDead(false);
            }
		}
	}

    protected virtual void RemoveFromDead(bool bForce)
    {
        // Grave, drops and experience happen only while the enemy is still below LOST_POS. After
        // the move to LOST_POS below, later calls skip this block.
        if (m_vPos.y < (CharaDefine.LOST_POS.y - 0.1f))
		{
			/* 墓を設置 */
			EffectUtil.DeadEffect(m_cGameObject.transform, this);
			
			/* ダメージエフェクト削除 */
			EffectUtil.HideDamageEffect();
			
			/* ドロップチェック */
			DropItem();
			
			/* 経験値取得 */
			AddExp();
		}
        
		Vector3 vPos = CharaDefine.LOST_POS;
		SetPos(ref vPos);

		// A forced removal (from being eaten) pushes the counter to 7, which also stops the corpse
		// from being picked as an eat target again.
		if( bForce == true && m_fDeadCnt < 7.0f ){
			m_fDeadCnt = 7.0f;
		}
			
		if (m_nWaveFlag != 0)
		{
			// Wave enemies reset and then wait stopped, instead of waiting for the distance-based
			// respawn.
			InitWaveChara();

			/* 復活待ちなので停止 */
			m_eStatus = ECHARA_STATUS.eFORCE_STOP;
		}
		else if (m_fDeadCnt > 30.0f)
		{
			// After 30 seconds the counter is held at 30, and the respawn is retried every frame
			// until its distance condition holds.
			m_fDeadCnt = 30.0f;
			/* 復活条件 */
			Vector3 vPlayerPos = m_cPlayerChara.m_vPos;
			Vector3 vEnemyInitPos = m_vInitPos;
			Vector3 vDiff = vPlayerPos - vEnemyInitPos;
			float fLengthSQXZ = UtilMath.GetLengthSQXZ(ref vDiff);
			// Respawn happens only when the player is more than 20 units (400 squared) from the
			// spawn point in XZ.
			if (fLengthSQXZ > 400f)
			{
				SetControllerEnable(true);
				SetLife(GetLifeMax());
				m_vForceMove  	= GlobalParam.vZero;
				m_fAIAttackTime	= 0f;
				m_fDeadCnt		= 0.0f;
				m_bDamageChace 	= false;
				m_bDamageEffect	= false;
				
				m_cGameObject.transform.rotation = GlobalParam.qIdentity;
				
				SetPos(ref m_vInitPos); 
				m_eStatus 		= ECHARA_STATUS.eMOVE;
				
				// AI restarts from the type's first state, as in Start.
				StartAI(m_eAIType);
			}
		}
    }

	public void InitWaveChara()
	{
		SetControllerEnable(true);
		
		SetLife(GetLifeMax());
		
		m_vForceMove  	= GlobalParam.vZero;
		m_fAIAttackTime	= 0f;
		m_fDeadCnt		= 0.0f;
		m_bDamageChace 	= false;
		m_bDamageEffect	= false;
		
		m_cGameObject.transform.rotation = GlobalParam.qIdentity;
		
		// The spawn point becomes CharaManager's lost position, so the enemy is parked there until
		// a wave moves it.
		m_vInitPos = CharaManager.vLostPos;
		SetPos(ref m_vInitPos); 
	}

	private void StartDamageEffect()
	{
		if (m_bDamageEffect == false)
		{
			// A guarding enemy shows a guard-hit effect at its position. Otherwise a damage effect
			// is attached to its transform.
			if (IsGuradAction() == true)
			{
				EffectUtil.StartGuardHit(ref m_vPos);
			}
			else
			{
				EffectUtil.DamageEffect(m_cMainTrans, this);
			}
			
			m_bDamageEffect = true;
		}
	}
	
	private void EndDamageEffect()
	{
		// The shared damage effect is hidden only when not guarding, matching what
		// StartDamageEffect created.
		if (IsGuradAction() == false)
		{
			EffectUtil.HideDamageEffect();
		}

		m_bDamageEffect = false;
	}


	protected void AddDeadResult()
	{
		if(m_cParamDB != null){
			// Records the kill by parameter ID and attack type. A boss kill also stores the result
			// timer value.
			GameParam.AddResultKillChara(m_cParamDB.ID, m_eLastAttackType );
			if( m_cParamDB.GetBossFlag() != 0 ){
				GameParam.SetResultBossKill( true );
				GameParam.SetResultBossKillTime( GameParam.GetResultTimer() );
			}
		}
		
		if( m_eLastAttackType == ECHARA_ATTACKTYPE.ePLAYER ){
			GameParam.AddResultPlayerKillNum(1);
		}
	}
	
	protected void DropItem()
	{
		bool bDrop = false;
		Vector3 vDistance = m_cPlayerChara.m_vPos - m_vPos;
		
		// No drops when the player is more than 10 units away in XZ.
		if (UtilMath.GetLengthSQXZ(ref vDistance) > 10.0f * 10.0f)
		{
			return;
		}

		DropManager.EasyCreateDropInfoForCharacter(ref m_cDropItem, m_cParamDB.ID, m_nEatCount);
		
		DropItemInfo cDropInfo = m_cDropItem;
		if (cDropInfo == null)
		{
			return;
		}

		bool bBoss = (GetMasterParam().GetBossFlag() != 0);
		
		Vector3 vDrop   = GlobalParam.vZero;
		Vector3 vPos    = m_vPos;
		
		if(bBoss == true){
			// Boss drops start 2.5 units higher.
			vPos.y += 2.5f;
		}
		
		if (cDropInfo.m_nNum > 0)
		{
			if (cDropInfo.m_nNum == 1)
			{
				// A single item is thrown upward with a random XZ offset of ±3 for bosses and ±1.5
				// otherwise.
				float fRandomRange = bBoss ? 3.0f : EATUPSCALE;
				vDrop.x = Random.Range(-fRandomRange, fRandomRange);
				vDrop.z = Random.Range(-fRandomRange, fRandomRange);
				vDrop.y = 8.0f;
				ObjectManager.DropItem(ref vPos, ref vDrop, cDropInfo.m_anID[0], bBoss);
				bDrop = true;
			}
			else
			{
				vDrop.y = 8;
				vDrop.z = bBoss ? 3.0f : EATUPSCALE;

				// Several items are spread by rotating the launch vector a fixed step per item.
				// The step uses integer division: 3 items give 120° each, and 7 items give 51°.
				Quaternion quat = Quaternion.Euler(0, 360 / cDropInfo.m_nNum, 0); 
				
				for (int i = 0; i < cDropInfo.m_nNum; i++) 
				{
					vDrop = quat * vDrop;
					ObjectManager.DropItem(ref vPos, ref vDrop, cDropInfo.m_anID[i], bBoss);
					bDrop = true;
				}
			}
		}
		
		if (cDropInfo.m_nHealNum > 0)
		{
			if (cDropInfo.m_nHealNum == 1)
			{
				float fRandomRange = bBoss ? 3.0f : EATUPSCALE;
				vDrop.x = Random.Range(-fRandomRange, fRandomRange);
				vDrop.z = Random.Range(-fRandomRange, fRandomRange);
				vDrop.y = 8;
				ObjectManager.DropHealItem(ref vPos, ref vDrop, cDropInfo.m_anHeal[0]);
				bDrop = true;
			}
			else
			{
				vDrop.y = 8;
				// Several heal items use an x offset where regular items used z, and each is
				// rotated by the integer step.
				vDrop.x = bBoss ? 3.0f : EATUPSCALE;

				Quaternion quat = Quaternion.Euler(0, 360 / cDropInfo.m_nHealNum, 0); 
				
				for (int i = 0; i < cDropInfo.m_nHealNum; i++) 
				{
					vDrop = quat * vDrop;
					ObjectManager.DropHealItem(ref vPos, ref vDrop, cDropInfo.m_anHeal[i]);
					bDrop = true;
				}
			}
		}
		
		// One drop sound plays if anything dropped. It is attached to the player when there is
		// one.
		if (bDrop == true)
		{
			if (m_cPlayerChara != null)
			{
				SoundManager.EasyPlaySE(SoundLabel.SE.DROP01, m_cPlayerChara.GetGameObject(), false );
			}
			else
			{
				SoundManager.EasyPlaySE(SoundLabel.SE.DROP01, null, false );
			}
		}
	}
	
	protected bool AddExp()
	{
		if (m_cParamDB !=null)
		{			
			Vector3 vDistance = m_cPlayerChara.m_vPos - m_vPos;
			float fLengthSQXZ = UtilMath.GetLengthSQXZ(ref vDistance);
			
			// Experience is dropped only within 10 units of the player in XZ.
			if(fLengthSQXZ < 10.0f * 10.0f)
			{
				/* プレイヤー経験値加算 */
				float fTmpExp = m_cParamDB.GetExp();
				fTmpExp *= s_fPlanetExpRate;
	       		
				// Example: base experience 50 × planet rate 1.3 = 65 after truncation.
				ObjectManager.DropEXPItem(m_vPos, (int)fTmpExp);
				
				return true;
			}
		}
		
		return false;
	}
	
	protected void UpdateFall()
	{
		// Cleared every frame, so IsFall reports only the current frame.
		m_bFall = false;

		if (IsDead() == true)
		{
			return;
		}

		// On ground, on a crack gimmick, or in boss mode, the enemy is snapped to height 0.
		if (IsGround() == true
		||  IsCrackGimmick() == true
		||  GameParam.IsActionGameModeBoss() == true)
		{
			Vector3	vPos		= m_vPos;
			vPos.y	= 0f;
			SetPos(ref vPos);
		}
		else
		{
			if(m_cCharaController != null){
				Vector3	vAdd    = GlobalParam.vZero;
				// Otherwise it sinks 0.1 × time scale per frame and loses any knockback.
				vAdd.y  = -0.1f * CharaManager.GetTimeScale();
					
				// The controller radius is shrunk while falling.
				m_cCharaController.radius = 0.01f;
				vAdd   += m_vPos;
					
				SetPos(ref vAdd);
				m_vForceMove   = GlobalParam.vZero;
				m_bFall        = true;
				PlayFallSound(m_vPos.y);
			} else {
				Vector3	vAdd    = GlobalParam.vZero;
				vAdd.y  = -0.1f * CharaManager.GetTimeScale();
					
				vAdd   += m_vPos;
					
				SetPos(ref vAdd);
				m_vForceMove   = GlobalParam.vZero;
				m_bFall        = true;
				PlayFallSound(m_vPos.y);
			}
		}

		if (m_cGameObject)
		{
			// Below -2.5 the enemy dies, and the counter is reset so UpdateDead runs its one-time
			// work.
			if (m_vPos.y < -2.5f)
			{
				m_fDeadCnt		= 0f;
	            m_bFallSound	= false;
				m_eStatus		= ECHARA_STATUS.eDEAD;
			}
		}
	}
	
	public void ChangePlayer(CharaPlayer cPlayer)
	{
		 // A null player is ignored and the current references are kept.
		 if (cPlayer != null)
		 {
			 m_cPlayerChara = cPlayer;
			 m_cPlayer = cPlayer.GetGameObject();
		 }
	}
	
	public bool IsFall()
	{
		return m_bFall;
	}
	
	private void SetControllerEnable(bool bFlag)
	{
		if(m_cCharaController != null){
			Vector3 vCenter = m_cCharaController.center;
		
			if(bFlag == true){
				// Collision is turned off by lifting the controller center to 100 and turned back
				// on by restoring it to 0.7; the component itself stays enabled.
				vCenter.y = 0.7f;
			} else {
				vCenter.y = 100f;
			}
		
			m_cCharaController.center = vCenter;
		}
	}
    
    protected float GetPreAttackTime()
    {
		// Time at which the warning effect plays in UpdateAI_Attack: wait A minus a fixed offset,
		// clamped to 0.
		float fTime = GetAttackWaitA() - 299.99997f;
		if (fTime < 0)
		{
			return 0;
		}
		
		return fTime;
	}
	
	protected float GetAttackWaitA()
	{
		// Each attack action reads its own ArWitA slot (eATTACK and any other type use slot 0),
		// scaled by the attack delay rate.
		switch (m_cAIAction.GetActionType())
		{
  			case EAIACTION_TYPE.eATTACK2:	return m_fAttackDelayRate == 1f ? m_cParamDB.ArWitA[1] : m_cParamDB.ArWitA[1] * m_fAttackDelayRate;
			case EAIACTION_TYPE.eATTACK3:	return m_fAttackDelayRate == 1f ? m_cParamDB.ArWitA[2] : m_cParamDB.ArWitA[2] * m_fAttackDelayRate;
			case EAIACTION_TYPE.eSKILL1:	return m_fAttackDelayRate == 1f ? m_cParamDB.ArWitA[3] : m_cParamDB.ArWitA[3] * m_fAttackDelayRate;
			case EAIACTION_TYPE.eSKILL2:	return m_fAttackDelayRate == 1f ? m_cParamDB.ArWitA[4] : m_cParamDB.ArWitA[4] * m_fAttackDelayRate;
			case EAIACTION_TYPE.eSKILL3:	return m_fAttackDelayRate == 1f ? m_cParamDB.ArWitA[5] : m_cParamDB.ArWitA[5] * m_fAttackDelayRate;
			default:						return m_fAttackDelayRate == 1f ? m_cParamDB.ArWitA[0] : m_cParamDB.ArWitA[0] * m_fAttackDelayRate;
		}
	}
	
	protected float GetAttackWaitB()
	{
		switch (m_cAIAction.GetActionType())
		{
			// Same slot mapping as wait A, but a scaled value is truncated to an integer. Example:
			// 1.7 × 1.5 = 2.55 becomes 2.
			case EAIACTION_TYPE.eATTACK2:	return m_fAttackDelayRate == 1f ? m_cParamDB.ArWitB[1] : (int)(m_cParamDB.ArWitB[1] * m_fAttackDelayRate);
			case EAIACTION_TYPE.eATTACK3:	return m_fAttackDelayRate == 1f ? m_cParamDB.ArWitB[2] : (int)(m_cParamDB.ArWitB[2] * m_fAttackDelayRate);
			case EAIACTION_TYPE.eSKILL1:	return m_fAttackDelayRate == 1f ? m_cParamDB.ArWitB[3] : (int)(m_cParamDB.ArWitB[3] * m_fAttackDelayRate);
			case EAIACTION_TYPE.eSKILL2:	return m_fAttackDelayRate == 1f ? m_cParamDB.ArWitB[4] : (int)(m_cParamDB.ArWitB[4] * m_fAttackDelayRate);
			case EAIACTION_TYPE.eSKILL3:	return m_fAttackDelayRate == 1f ? m_cParamDB.ArWitB[5] : (int)(m_cParamDB.ArWitB[5] * m_fAttackDelayRate);
			default:						return m_fAttackDelayRate == 1f ? m_cParamDB.ArWitB[0] : (int)(m_cParamDB.ArWitB[0] * m_fAttackDelayRate);
		}
	}
	
	protected float GetAttackAnimTime()
	{
		// Picks an animation ID for each attack type and returns that animation's length.
		int nAnimID = 3;
		
		switch (m_cAIAction.GetActionType())
		{
			case EAIACTION_TYPE.eATTACK2:	nAnimID = 4;	break;
			case EAIACTION_TYPE.eATTACK3:	nAnimID = 5;	break;
			case EAIACTION_TYPE.eSKILL1: 	nAnimID = 9;	break;
			case EAIACTION_TYPE.eSKILL2: 	nAnimID = 10;	break;
			case EAIACTION_TYPE.eSKILL3: 	nAnimID = 11;	break;
			default:						nAnimID = 3;	break;
		}
		
		return GetAnimationTime(nAnimID);
	}
	
	/* 攻撃前に移動する量 */
	protected float GetAttackMove()
	{
		// Lunge speed of the current attack. UpdateAI_Attack multiplies it by delta time and the
		// forward vector.
		switch (m_cAIAction.GetActionType())
		{
			case EAIACTION_TYPE.eATTACK2:	return m_cParamDB.ArMov[1];
			case EAIACTION_TYPE.eATTACK3:	return m_cParamDB.ArMov[2];
			case EAIACTION_TYPE.eSKILL1:	return m_cParamDB.ArMov[3];
			case EAIACTION_TYPE.eSKILL2:	return m_cParamDB.ArMov[4];
			case EAIACTION_TYPE.eSKILL3:	return m_cParamDB.ArMov[5];
			default:						return m_cParamDB.ArMov[0];
		}
	}
	
	/* 攻撃範囲内の角度 */
	protected float GetAttackAng()
	{
		// Half-angle of the hit cone for the current attack, passed to CharaUtil.CheckDirection.
		switch (m_cAIAction.GetActionType())
		{
			case EAIACTION_TYPE.eATTACK2:	return m_cParamDB.ArAng[1];
			case EAIACTION_TYPE.eATTACK3:	return m_cParamDB.ArAng[2];
			case EAIACTION_TYPE.eSKILL1:	return m_cParamDB.ArAng[3];
			case EAIACTION_TYPE.eSKILL2:	return m_cParamDB.ArAng[4];
			case EAIACTION_TYPE.eSKILL3:	return m_cParamDB.ArAng[5];
			default:						return m_cParamDB.ArAng[0];
		}
	}
	
	protected float GetAttackTotalTime()
	{
		// Full length of one attack: wait before the animation, the animation itself, and wait
		// after it.
		float fTotalTime = GetAttackWaitA() + GetAttackWaitB() + GetAttackAnimTime();
		return fTotalTime;
	}
	
	protected float GetAttackDistance()
	{
		// Without an action the range is 0.
		if (m_cAIAction == null)
		{
			return 0f;
		}
	
		switch (m_cAIAction.GetActionType())
		{
			case EAIACTION_TYPE.eATTACK2:	return m_cParamDB.ArDis[1];
			case EAIACTION_TYPE.eATTACK3:	return m_cParamDB.ArDis[2];
			case EAIACTION_TYPE.eSKILL1:	return m_cParamDB.ArDis[3];
			case EAIACTION_TYPE.eSKILL2:	return m_cParamDB.ArDis[4];
			case EAIACTION_TYPE.eSKILL3:	return m_cParamDB.ArDis[5];
			case EAIACTION_TYPE.eATTACK:	return m_cParamDB.ArDis[0];
		}

		// For a non-attack action, the range comes from the next action in the list. Example: with
		// actions [APPROACH, SKILL1], approaching uses ArDis[3].
		int nNextIndex = (m_nAIActionIndex + 1) % m_cAIState.Act.Count;

		switch (m_cAIState.Act[nNextIndex].GetActionType())
		{
			case EAIACTION_TYPE.eATTACK2:	return m_cParamDB.ArDis[1];
			case EAIACTION_TYPE.eATTACK3:	return m_cParamDB.ArDis[2];
			case EAIACTION_TYPE.eSKILL1:	return m_cParamDB.ArDis[3];
			case EAIACTION_TYPE.eSKILL2:	return m_cParamDB.ArDis[4];
			case EAIACTION_TYPE.eSKILL3:	return m_cParamDB.ArDis[5];
		}
		
		return m_cParamDB.ArDis[0];
	}
	
	/* 相手に与えるノックバック */
	protected float GetAttackKnockBack()
	{
		// Knockback strength dealt by the current attack, scaled by the victim's knockback factor.
		switch (m_cAIAction.GetActionType())
		{
			case EAIACTION_TYPE.eATTACK2:	return m_cParamDB.ArKB[1];
			case EAIACTION_TYPE.eATTACK3:	return m_cParamDB.ArKB[2];
			case EAIACTION_TYPE.eSKILL1:	return m_cParamDB.ArKB[3];
			case EAIACTION_TYPE.eSKILL2:	return m_cParamDB.ArKB[4];
			case EAIACTION_TYPE.eSKILL3:	return m_cParamDB.ArKB[5];
			default:						return m_cParamDB.ArKB[0];
		}
	}

	public void SetStopTime( int nTime )
	{
		m_nStopFlag = nTime;	
	}
	
	public int GetWaveFlag()
	{
		return m_nWaveFlag;
	}
	
	public void SetWaveFlag( int nWaveFlag )
	{
		m_nWaveFlag = nWaveFlag;
	}
	
	protected virtual void UpdateAI()
	{
		// The eNON type runs no AI; see ChangeAI.
		if (m_eAIType == EAISTATETYPE_TYPE.eNON)
		{
			return;
		}

		/* 状態の切り替え確認 */
		CheckAIChange();
		
		switch (m_cAIAction.GetActionType())
		{
			case EAIACTION_TYPE.eRANDOM_WALK:
			{
				UpdateAI_RandomWalk();
				break;
			}
			case EAIACTION_TYPE.eWAIT:
			{
				UpdateAI_Wait();
				break;
			}
			case EAIACTION_TYPE.eAPPROACH:
			{
				UpdateAI_Approach();
				break;
			}
			case EAIACTION_TYPE.eAWAY:
			{
				UpdateAI_Away();
				break;
			}
			case EAIACTION_TYPE.eDAMAGE:
			{
				UpdateAI_Damage();
				break;
			}
			case EAIACTION_TYPE.eAPP_PLAYER:
			{
				UpdateAI_AppPlayer();
				break;
			}
			case EAIACTION_TYPE.eREPAIR_STALL:
			{
				UpdateAI_RepairStall();
				break;
			}
			case EAIACTION_TYPE.eAPP_STALL:
			{
				UpdateAI_AppStall();
				break;
			}
			case EAIACTION_TYPE.eCURED_STALL:
			{
				UpdateAI_CuredStall();
				break;
			}
			case EAIACTION_TYPE.eAROUND_STALL:
			{
				UpdateAI_AroundStall();
				break;
			}
			case EAIACTION_TYPE.eEAT:
			{
				UpdateAI_EAT();
				break;
			}
			case EAIACTION_TYPE.eCROWD:
			{
				UpdateAI_Crowd();
				break;
			}
			case EAIACTION_TYPE.eROUNDABOUT:
			{
				UpdateAI_Roundabout();
				break;
			}
			default:
			{
				if (m_cAIAction.GetActionType() == EAIACTION_TYPE.eATTACK
				||  m_cAIAction.GetActionType() == EAIACTION_TYPE.eATTACK2
				||  m_cAIAction.GetActionType() == EAIACTION_TYPE.eATTACK3
				||  m_cAIAction.GetActionType() == EAIACTION_TYPE.eSKILL1
				||  m_cAIAction.GetActionType() == EAIACTION_TYPE.eSKILL2
				||  m_cAIAction.GetActionType() == EAIACTION_TYPE.eSKILL3)
				{
					UpdateAI_Attack();
				}
				break;
			}
		}
		
		// Flinch decays 5 per second and is floored at 0.
		m_fCurFlinch -= 5f * GlobalParam.s_DeltaTime;

		if (m_fCurFlinch < 0f)
		{
			m_fCurFlinch = 0f;
		}
	}
	
	private void CheckAIChange()
	{
		// State time advances even on frames where no event is checked.
		m_fAIStateTime += GlobalParam.s_DeltaTime;
		
		if (m_cPlayer == null)
		{
			return;
		}
		
		if (m_cAIStateInfo == null)
		{
			return;
		}
		
		bool bChange = false;
		bool bRateEvent = false;
		bool bCheck = m_cAIStateInfo.GetStateType() != EAISTATE_TYPE.eDAMAGE;
		
		// A damage state checks its events only on the frame a new pass through its actions
		// starts.
		if (bCheck == false)
		{
			bCheck = m_nAIStateCount != m_nAIStateOldCount;
		}
		
		if (bCheck == true)
		{
			// Events are tried in list order; each one overwrites bChange, and the first true
			// event switches state.
			foreach (AIStateEvent cEvent in m_cAIStateInfo.Eve)
			{
				switch (cEvent.GetEventType())
				{
					case EAISTATEEVENT_TYPE.eFIND:
					{
						CharaEnemyTarget cTarget = GetNearestTarget(m_nCurTargetType);
						if (cTarget != null)
						{
							// Finding requires the target to be within find distance and inside
							// this enemy's ±60° front cone.
							bChange = IsNearTarget(cTarget.gameObject, m_cParamDB.GetFindDistance()) && CharaUtil.CheckDirection(cTarget.GetPosition() - m_vPos, m_cGameObject.transform.forward, 60f);
                            
                            if (bChange == true)
                            {
                            	m_cAITarget = cTarget;
                            }
						}
						break;
					}
                    case EAISTATEEVENT_TYPE.eAPPROACH:
                    {
                    	if (m_cAITarget != null)
                    	{
                    		// A Val of 0 means the distance of the current or next attack.
                    		float fDistance = (cEvent.Val == 0f) ? GetAttackDistance() : cEvent.Val;
	                    	bChange = IsNearTarget(m_cAITarget.gameObject, fDistance);
						}     	
                    	break;
					}
					case EAISTATEEVENT_TYPE.eCOUNT:
					{
						bChange = m_nAIStateCount >= cEvent.Val;
						break;
					}
					case EAISTATEEVENT_TYPE.eSEC:
					{
						bChange = m_fAIStateTime >= cEvent.Val;
						break;
					}
					case EAISTATEEVENT_TYPE.eRATE:
					{
						// Random-rate events are only flagged here and resolved after the loop,
						// and only on a new pass.
						bRateEvent = m_nAIStateCount != m_nAIStateOldCount;
						break;
					}
					case EAISTATEEVENT_TYPE.eLOST:
					{
						if (m_cAITarget != null)
						{
							bChange = !IsNearTarget(m_cAITarget.gameObject, m_cParamDB.GetFindDistance());
							if (bChange == true)
							{
								m_cAITarget = null;
							}
	                    }
	                    else
	                    {
	                    	// Having no target counts as lost.
	                    	bChange = true;
						}
						break;
					}
					case EAISTATEEVENT_TYPE.eSTALL_HP_DOWN:
					{
						// Example: Val 50 with the stall at 40 of 100 life (40%) switches state.
						bChange = cEvent.Val > (float)GameParam.GetSushiStallLife() / (float)GameParam.GetSushiStallLifeMax() * 100f;
						break;
					}
					case EAISTATEEVENT_TYPE.eSTALL_HP_UP:
					{
						bChange = cEvent.Val <= (float)GameParam.GetSushiStallLife() / (float)GameParam.GetSushiStallLifeMax() * 100f;
						break;
					}
					case EAISTATEEVENT_TYPE.eHP_UP_RATE:
					{
						bChange = cEvent.Val <= (float)GetLife() / (float)GetLifeMax() * 100f;
						
						break;
					}
					case EAISTATEEVENT_TYPE.eHP_DOWN_RATE:
					{
						bChange = cEvent.Val > (float)GetLife() / (float)GetLifeMax() * 100f;
						break;
					}
					case EAISTATEEVENT_TYPE.eNEAR_ATK:
					{
						if (m_cAITarget != null)
						{
							float fDistance = m_cParamDB.ArDis[0];
							// Val 1 to 6 picks ArDis slots 0 to 5; any other value keeps slot 0.
							switch ((int)cEvent.Val)
							{
								case 1: fDistance = m_cParamDB.ArDis[0]; break;
								case 2: fDistance = m_cParamDB.ArDis[1]; break;
								case 3: fDistance = m_cParamDB.ArDis[2]; break;
								case 4: fDistance = m_cParamDB.ArDis[3]; break;
								case 5: fDistance = m_cParamDB.ArDis[4]; break;
								case 6: fDistance = m_cParamDB.ArDis[5]; break;
							}

							bChange = IsNearTarget(m_cAITarget.gameObject, fDistance);
						}
						
						break;
					}
					case EAISTATEEVENT_TYPE.eFAR_ATK:
					{
						if (m_cAITarget != null)
						{
							float fDistance = m_cParamDB.ArDis[0];
							switch ((int)cEvent.Val)
							{
								case 1: fDistance = m_cParamDB.ArDis[0]; break;
								case 2: fDistance = m_cParamDB.ArDis[1]; break;
								case 3: fDistance = m_cParamDB.ArDis[2]; break;
								case 4: fDistance = m_cParamDB.ArDis[3]; break;
								case 5: fDistance = m_cParamDB.ArDis[4]; break;
								case 6: fDistance = m_cParamDB.ArDis[5]; break;
							}

							bChange = !IsNearTarget(m_cAITarget.gameObject, fDistance);
						}

						break;
					}
					case EAISTATEEVENT_TYPE.eFIND_EAT:
					{
						// Corpses are searched only while the eat count is below the limit.
						if (m_nEatCount < m_cParamDB.Eat)
						{
							CharaEnemyTarget cTarget = GetNearestEatTarget();
							if (cTarget != null)
							{
								bChange = IsNearTarget(cTarget.gameObject, m_cParamDB.GetFindDistance());
								if (bChange == true)
								{
									m_cAITarget = cTarget;
								}
							}
						}
						break;
					}
					case EAISTATEEVENT_TYPE.eCROWD_ATK:
					{
						// A same-ID enemy in an attacking state within twice the find distance
						// makes this enemy join and copy its target.
						CharaEnemy cCrowdEnemy = GetCrowdAttackEnemy(m_cParamDB.GetFindDistance() * 2f);
						
						if (cCrowdEnemy != null)
						{
							bChange = true;
							m_cAITarget = cCrowdEnemy.m_cAITarget;
						}
						
						break;
					}
                }
				
                if (bChange == true)
                {
					ChageAIState(cEvent.GetNextStateType());
					break;
				}
			}
			
			if (bChange == false)
			{
				if (bRateEvent == true)
				{
					List<AIStateEvent> arEvent = m_cAIStateInfo.Eve.FindAll(
						delegate (AIStateEvent cEvent)
		                {
	                    	return cEvent.GetEventType() == EAISTATEEVENT_TYPE.eRATE;
	                    }
	                );	
					
					float fAllRate = 0f;
					
					foreach (AIStateEvent cEvent in arEvent)
					{
						fAllRate += cEvent.Val;
					}
						
					// The draw is taken over the rate total or 100, whichever is larger. Each
					// event is then compared with its own Val, not with a running sum. Example:
					// rates 30 and 50 with a draw of 40 picks the second event, and a draw of 70
					// picks neither.
					float   fRate    = Random.Range(0f, fAllRate > 100f ? fAllRate : 100f);
					
					foreach (AIStateEvent cEvent in arEvent)
			       	{
			        	if (fRate <= cEvent.Val)
			        	{
			            	bChange = true;
			            	
							ChageAIState(cEvent.GetNextStateType());
			            	break;
			        	}
					}
				}
			}
		}
		
		// Syncing the old count here makes pass-based checks fire on one frame only.
		m_nAIStateOldCount = m_nAIStateCount;
		
		if (bChange == false)
		{
			m_fAIActionTime += GlobalParam.s_DeltaTime;
			
			// With several actions, the end condition of each action in the list is tested against
			// the shared counters, and the first true one advances to the next index.
			if (m_cAIState.Act.Count > 1)
			{
				foreach (AIAction cAction in m_cAIState.Act)
				{
					switch (cAction.GetActionEndType())
					{
						case EAIACTIONEND_TYPE.eANIMCOUNT:
						{
							bChange = m_nAIActionCount >= (int)cAction.Val;
							break;
						}
						case EAIACTIONEND_TYPE.eSEC:
						{
							bChange = m_fAIActionTime >= cAction.Val;
							break;
						}
						case EAIACTIONEND_TYPE.eEND:
						{
							bChange = m_bActionEnd;
							break;
						}
					}
					
					if (bChange == true)
					{
						IncrementAIAction();
						break;
					}
				}
			}
			else if(m_cAIState.Act.Count == 1)
			{
				// A single-action state counts a pass each time its action count changes, then
				// resets that count.
				if(m_nAIActionOldCount != m_nAIActionCount)
				{
					m_nAIStateCount++;
					m_nAIActionCount = 0;
					m_nAIStateOldCount = 0;
				}
			}
		}
		
		m_nAIActionOldCount = m_nAIActionCount;
	}

	private void ChageAIState(EAISTATE_TYPE eStateType)
	{
		// The state info comes from the current type, and the action list comes from the global AI
		// database.
		m_cAIStateInfo	= m_cAIStateType.GetStateInfo(eStateType);
		m_cAIState		= CharaData.s_cInstance.GetAIDataBase().GetAIState(eStateType);

		m_cAIAction		= m_cAIState.Act[0];
		m_nAIActionIndex	= 0;
		m_fAIStateTime	= 0f;
		m_nAIStateCount	= 0;
		m_nAIStateOldCount	= 0;
		// Counters reset before InitAIAction, so the first action starts clean.
		InitAIAction();
	}

	private void InitAIAction()
	{
		m_nAIActionCount = 0;
		m_nAIActionOldCount = 0;
		m_fAIActionTime	= 0f;
		m_bActionEnd = false;
		
		// Any seat is released first, so sitting never carries over into another action.
		if (m_nSeat != -1)
		{
			SushiStall cStall = CharaManager.GetSushiStallObject().GetComponent<SushiStall>();
			if (cStall != null)
			{
				/* 座席から一旦下りる */
				cStall.SeatOffChara(m_nSeat, this);
			} 
		}
		
		m_nSeat = -1;

		switch (m_cAIAction.GetActionType())
		{
			case EAIACTION_TYPE.eRANDOM_WALK:
			{
				m_cAITarget = null;
				SearchRandomAIRoute();
				ActionRun(true);
				break;
			}
			case EAIACTION_TYPE.eWAIT:
			{
				m_cAITarget = null;
				ActionStop(true);
				break;
			}
			case EAIACTION_TYPE.eAPPROACH:
			{
				// GetNearestTarget returns a target in every case, falling back to the player.
				if (m_cAITarget == null)
				{
					m_cAITarget = GetNearestTarget(m_nCurTargetType);
				}

				Vector3 vPos = m_cAITarget.GetPosition();
				SearchAIRoute(vPos, true);
				ActionRun(true);
				break;
			}
			case EAIACTION_TYPE.eAWAY:
			{
				SearchAwayAIRoute();
				ActionRun(true);
				break;
			}
			case EAIACTION_TYPE.eDAMAGE:
			{
				SetAction(CharaActionID.m_nACT_DAMAGE, true);
				LinkEnemyAttack(true);
				break;
			}
			case EAIACTION_TYPE.eAPP_PLAYER:
			{
				SearchAIRoute(m_cPlayerChara.m_vPos, true);
				ActionRun(true);
				break;
			}
			case EAIACTION_TYPE.eREPAIR_STALL:
			{
				ActionStop(true);
				// The stall becomes the target. Its attack timer restarts for the repair timing in
				// UpdateAI_RepairStall.
				m_cAITarget = new CharaEnemyTarget(CharaManager.GetSushiStallObject(), null);
				m_fAIAttackTime = 0f;
				break;  
			}
			case EAIACTION_TYPE.eAPP_STALL:
			{
				m_cAITarget = new CharaEnemyTarget(CharaManager.GetSushiStallObject(), null);
				SearchAIRoute(m_cAITarget.GetPosition(), true);
				ActionRun(true);
				break;
			}
			case EAIACTION_TYPE.eCURED_STALL:
			{
				/* 座席に近づく */
				m_nSeat = GetNearSeat();
				// With no free seat, the enemy idles; UpdateAI_CuredStall keeps retrying.
				if (SitSeat(m_nSeat) == false)
				{
					m_nSeat = -1;
					SetAction(CharaActionID.m_nACT_IDLE, true);
				}
				break;
			}
			case EAIACTION_TYPE.eAROUND_STALL:
			{
				m_cAITarget = null;
				SearchAIRoute(GetStallAroundPos(), true);
				ActionRun(true);
				break;
			}
			case EAIACTION_TYPE.eEAT:
			{
				// The predation UI is shown for the length of the eating animation.
				BattleUIManager.ShowPredation(ref m_vPos, GetAnimationTime(CharaActionID.m_nACT_PREDATION));
				SetAction(CharaActionID.m_nACT_PREDATION, true);
				UpdateAction();
				break;
			}
			case EAIACTION_TYPE.eCROWD:
			{
				ActionRun(true);
				break;
			}
			case EAIACTION_TYPE.eROUNDABOUT:
			{
				ActionRun(true);
				// Random.Range with integers excludes the upper bound, so this is a 50/50 choice
				// of circling direction.
				m_bAroundRight = Random.Range(0, 2) == 0;
				break;
			}
			default:
			{
				if (m_cAIAction.GetActionType() == EAIACTION_TYPE.eATTACK
				||  m_cAIAction.GetActionType() == EAIACTION_TYPE.eATTACK2
				||  m_cAIAction.GetActionType() == EAIACTION_TYPE.eATTACK3
				||  m_cAIAction.GetActionType() == EAIACTION_TYPE.eSKILL1
				||  m_cAIAction.GetActionType() == EAIACTION_TYPE.eSKILL2
				||  m_cAIAction.GetActionType() == EAIACTION_TYPE.eSKILL3)
				{
					// The hit list is rebuilt for each attack, so every target can be hit once per
					// swing.
					RefreshAttackTargetList();
					m_fAIAttackTime = 0f;
					m_vOldDir = GlobalParam.vZero;
				}
				break;
			}
		}
	}

	private void UpdateAI_RandomWalk()
	{
		if (IsAnimationLoop())
		{
			// Each loop of the walk animation counts toward an eANIMCOUNT end.
			m_nAIActionCount = GetAnimationCount();
		}
		
		if (m_cCharaController == null)
		{
			return;
		}

		Vector3 vOldPos = m_vPos;
		
		if (m_cAStarTarget == null)
		{
			SearchRandomAIRoute();
		}
		else
		{
			// Step = turned direction flattened to XZ, normalized, times speed and delta time.
			m_vOldDir = CulcRotation(m_cAStarTarget.vPos, 360f);
			m_vOldDir.y = 0.0f;
			m_vOldDir.Normalize();
			m_vOldDir   = m_vOldDir * GetMoveSpeed();
			m_vOldDir  *= GlobalParam.s_DeltaTime;
			
			AddPosNotFall(ref m_vOldDir);
			m_cGameObject.transform.rotation = Quaternion.LookRotation(m_vOldDir);
			
			Vector3	vDiff = m_cAStarTarget.vPos - m_vPos;

			if (UtilMath.GetLengthSQXZ(ref vDiff) < m_fAStarNearDis)
			{
				m_cAStarTarget = m_cAStarTarget.next;
			}
		}

		Vector3 vNewPos = m_vPos;
		Vector3 vDiffPos = vNewPos - vOldPos;
		float fDiff = UtilMath.GetLengthSQXZ(ref vDiffPos);
		
		// Moving less than 0.01 units in XZ counts as stuck.
		if (fDiff < 0.0001f)
		{
			m_fDontMoveTimer += GlobalParam.s_DeltaTime;
		}
		else
		{
			m_fDontMoveTimer = 0;
		}

		// After 2 seconds stuck, a new random route is chosen.
		if (m_fDontMoveTimer > 2)
		{
			SearchRandomAIRoute();
			m_fDontMoveTimer = 0;
		}
	}

	private void UpdateAI_Wait()
	{
		if (IsAnimationLoop())
		{
			m_nAIActionCount = GetAnimationCount();
		}
	}

	private void UpdateAI_Approach()
	{
		if (m_cAITarget == null || m_cCharaController == null)
		{
			return;
		}

		if (IsAnimationLoop())
		{
			m_nAIActionCount = GetAnimationCount();
		}

		Vector3 vOldPos = m_vPos;
		
		if (m_cAStarTarget != null)
		{
			m_vOldDir = CulcRotation(m_cAStarTarget.vPos, 360f);
			/* Astarの地点に到着していたら次のAstarの地点へ */
			Vector3 vDiff = m_cAStarTarget.vPos - m_vPos;
			if (UtilMath.GetLengthSQXZ(ref vDiff) < m_fAStarNearDis)
			{
				// When the waypoint reached leaves only the final node, the route is dropped and
				// the enemy heads straight for the target.
				m_cAStarTarget = m_cAStarTarget.next;

				if (m_cAStarTarget != null)
				{
					if (m_cAStarTarget.next == null)
					{
						m_cAStarTarget = null;
					}
				}
			}
		}
		else
		{
			m_vOldDir = CulcRotation(m_cAITarget.GetPosition(), 360);
		}
        
		m_vOldDir.y = 0f;
        m_vOldDir.Normalize();
        m_vOldDir   = m_vOldDir * GetMoveSpeed();
        m_vOldDir  *= GlobalParam.s_DeltaTime;
        
        m_cGameObject.transform.rotation = Quaternion.LookRotation(m_vOldDir);
        AddPosNotFall(ref m_vOldDir);

		m_fAStarTime += GlobalParam.s_DeltaTime;

		Vector3 vDiffTarget = m_cAITarget.GetPosition() - m_vPos;
		float fLengthSQXZTarget = UtilMath.GetLengthSQXZ(ref vDiffTarget);
		float fNearDis = 4f;

		// Within 2 units (4 squared) there is no periodic re-path. Example: at squared distance
		// 36, (36 - 16) / 16 + 1.5 = 2.75 seconds between searches.
		if (fLengthSQXZTarget > fNearDis)
		{
			/* 16mまででは 1.5 ～ 3.0 秒の比を与える */
			float fDiffNearDis = fLengthSQXZTarget - (fLengthSQXZTarget < 16f ? fLengthSQXZTarget : 16f);
			float fNearRate = EATUPSCALE + fDiffNearDis / 16f;
			
			if (m_fAStarTime >= fNearRate)
			{
				SearchAIRoute(m_cAITarget.GetPosition(), false);
				m_fAStarTime = 0f;
			}
		}
		
		/* 攻撃可能範囲なら終了 */
		if (m_bActionEnd == false)
		{
			// The action ends once the target is within the range of the current or next attack.
			m_bActionEnd = IsNearTarget(m_cAITarget.gameObject, GetAttackDistance()); 
		}

		if (GetCharaType() == ECHARA_TYPE.eNPC)
		{
			MapManager cMapManager = MapManager.s_cInstance;

			if (cMapManager == null || m_vOldDir == GlobalParam.vZero)
			{
				return;
			}

			// Looks for other enemies within 0.7 units that run a different action type and are
			// closer to the player than this one.
			float fAvoidToSelfDisSQ = 0.7f * 0.7f;
			Vector3 vDiff = m_cPlayerChara.m_vPos - vOldPos;
			float fPlayerDis = UtilMath.GetLengthSQXZ(ref vDiff);
			float fNearEnemyDis = fAvoidToSelfDisSQ;
			Vector3 vNearEnemyPos = GlobalParam.vZero;
			bool bNearEnemy = false;
			
			for (int i = 0; i < CharaManager.GetEnemyNum(); i++)
			{
				CharaEnemy cTargetEnemy = CharaManager.GetEnemyChara(i);

				if (cTargetEnemy != null)
				{
					if (cTargetEnemy != this)
					{
						if (cTargetEnemy.m_cAIAction.GetActionType() == m_cAIAction.GetActionType())
						{
							continue;
						}
						
						vDiff = cTargetEnemy.m_vPos - m_vPos;
						
						float fDiff = UtilMath.GetLengthSQXZ(ref vDiff);
						/* 距離 */
						if (fDiff < fNearEnemyDis)
						{
							/* プレイヤーより近い位置だったら退避の必要はない */
							vDiff = m_cPlayerChara.m_vPos - cTargetEnemy.m_vPos;
							if (UtilMath.GetLengthSQXZ(ref vDiff) < fPlayerDis)
							{
								fNearEnemyDis = fDiff;
								vNearEnemyPos = cTargetEnemy.m_vPos;
								bNearEnemy = true;
							}
						}
					}
				}
			}
			
			if (bNearEnemy == true)
			{
				vDiff = vNearEnemyPos - m_vPos;
				
				// The sidestep turns 45° to one side of the blocking enemy, chosen by the sign of
				// the cross product.
				float rate = Vector3.Cross(vDiff, m_vOldDir).y >= 0f ? 1f : -1f;
							
				/* 外積が 0 返しても 右方向へ */
				Quaternion   quat = Quaternion.Euler(0, 45f * rate, 0);
				
				Vector3 vDir    = quat * m_vOldDir;
				
				Vector3 vNextPos = vOldPos + vDir;
				
				// The sidestep replaces this frame's move only if its end point is walkable.
				if (cMapManager.CheckWalkAble(vNextPos) == true)
				{
					vNextPos.y = 0f;
					SetPos(ref vOldPos);
					AddPos(ref vDir);
				}
			}
		}			
	}

	private void UpdateAI_Away()
	{
		if (IsAnimationLoop())
		{
			m_nAIActionCount = GetAnimationCount();
		}

		if (m_cCharaController == null)
		{
			return;
		}

		if (m_cAStarTarget == null)
		{
			// Running out of route recomputes an escape route and ends the action.
			SearchAwayAIRoute();
			m_bActionEnd = true;
			if (m_cAStarTarget == null)
			{
				return;
			}
		}
            
        m_vOldDir = CulcRotation(m_cAStarTarget.vPos, 360f);
        m_vOldDir.y = 0f;
        m_vOldDir.Normalize();
        m_vOldDir   = m_vOldDir * GetMoveSpeed();
        m_vOldDir  *= GlobalParam.s_DeltaTime;
           		
        AddPosNotFall(ref m_vOldDir);
        
        m_cGameObject.transform.rotation = Quaternion.LookRotation(m_vOldDir);
        
		Vector3 vDiff = m_cAStarTarget.vPos - m_vPos;
           
		if (UtilMath.GetLengthSQXZ(ref vDiff) < m_fAStarNearDis)
		{
			m_cAStarTarget = m_cAStarTarget.next;
		}
	}	

	private void UpdateAI_Attack()
	{
		// On the rising edge of attack time, the lunge starts along the facing direction.
		if (m_bAttack == false && IsAttackTime() == true)
		{
			m_vOldDir	= m_cGameObject.transform.forward * GetAttackMove();
			m_vOldDir  *= GlobalParam.s_DeltaTime;
		}
		
		if (UtilMath.GetLengthSQXZ(ref m_vOldDir) != 0f)
		{
			// Each frame moves by the average of the current and decayed step, which is 0.95 of
			// the current step. Example: 0.05 per frame moves 0.0475, then decays to 0.045.
			Vector3 vMoveNext = m_vOldDir * 0.9f;
			Vector3 vMove = (m_vOldDir + vMoveNext) / 2.0f;
			
			AddPos(ref vMove);
			
			m_vOldDir = vMoveNext;

			float MOVE_SQ = UtilMath.GetLengthSQXZ(ref m_vOldDir);
			
			// Below a squared length of 0.001, the lunge stops.
			if (MOVE_SQ < 0.001f)
			{
				m_vOldDir = GlobalParam.vZero;
			}
		}

		m_bAttack = IsAttackTime();
		
		if (m_cAITarget == null)
		{
			return;
		}
		
		float fEndTime = m_fAIAttackTime + GlobalParam.s_DeltaTime;
		float fPreAnimTime = GetAttackWaitA();
		float fLeadTime = GetPreAttackTime();
		
		// Each phase boundary fires once, on the frame where the interval from the current time to
		// the current time plus delta time crosses it.
		if (fEndTime < fPreAnimTime)
		{
			/* 攻撃準備アニメーションが終わるまで */
			
			/* ゆっくりプレイヤーを向く */
			Vector3 vPlayerPos = CulcRotation(m_cAITarget.GetPosition(), 720f);
			vPlayerPos.y = 0f;
			m_cGameObject.transform.rotation = Quaternion.LookRotation(vPlayerPos);
			
			if (m_fAIAttackTime <= fLeadTime && fEndTime > fLeadTime)
			{
				/* 予兆エフェクト */
				EffectUtil.PreMotionEffect(ref m_vPos, this);
			}
			
			/* ターゲットが死んでいるなら終了 */
			if (IsTargetDead() == true)
			{
				m_cAITarget = null;
				SetAction(CharaActionID.m_nACT_IDLE, true);
				m_nAIActionCount++;
				m_bActionEnd = true;
			}
		}
		else if (m_fAIAttackTime <= fPreAnimTime && fEndTime > fPreAnimTime)
		{
			/* 準備アニメーションを迎えた時の処理を一回だけ行う */
			
			switch (m_cAIAction.GetActionType())
			{
				case EAIACTION_TYPE.eATTACK2:	ActionAttack2(true);	break;
				case EAIACTION_TYPE.eATTACK3:	ActionAttack3(true);	break;
	            case EAIACTION_TYPE.eSKILL1:	SetAction(CharaActionID.m_nACT_SPECIAL_ATACK1, true);		break;
	            case EAIACTION_TYPE.eSKILL2:	SetAction(CharaActionID.m_nACT_SPECIAL_ATACK2, true);	break;
	            case EAIACTION_TYPE.eSKILL3:	SetAction(CharaActionID.m_nACT_SPECIAL_ATACK3, true);	break;
				default:						ActionAttack(true);		break;
			}
		}
        else
        {
        	float fTmpA = fPreAnimTime + GetAttackAnimTime();
        	float fTmpB = fTmpA + GetAttackWaitB();
			
			if (m_fAIAttackTime <= fTmpB && fEndTime > fTmpB)
			{
				/* 攻撃終了 */
				m_nAIActionCount++;
				m_bActionEnd = true;
			}
		
			if(m_fAIAttackTime <= fTmpA && fEndTime > fTmpA){
				/* 待機アニメへ戻す */
				SetAction(CharaActionID.m_nACT_IDLE, true);
			}
			
			if (IsAttackTime() == true)
			{
				// Iterates backwards because hit targets are removed in the loop.
				for (int i = m_listAttackTarget.Count - 1; i >= 0; i--)
				{
					GameObject gameObject = m_listAttackTarget[i].gameObject;
					float fDistance = GetAttackDistance();
					
					/* ボスは当たり判定大きい */
					if (m_listAttackTarget[i].charaBase != null)
					{
						// The target's own radius is added to the reach.
						fDistance += m_listAttackTarget[i].charaBase.GetMasterParam().HRad;
					}
					
					bool bNear = IsNearTarget(gameObject, fDistance);
					Vector3 vDiffDir = m_listAttackTarget[i].GetPosition() - m_vPos;

					// A hit needs both range and the attack's cone.
					if (bNear == true && CharaUtil.CheckDirection(vDiffDir, m_cGameObject.transform.forward, GetAttackAng()) == true)
					{
						if (gameObject == m_cPlayer)
						{
							// A player flagged as no-damage takes nothing, but is still removed
							// from the list for this swing.
							if (m_cPlayerChara.GetNoDamageFlag() == false)
							{
								vDiffDir.Normalize();
								vDiffDir    = vDiffDir * GetAttackKnockBack() * m_cPlayerChara.GetMasterParam().GetDamageKnockBack();
								CharaUtil.SetPlayerDamageVector(ref vDiffDir);

								int nCalcAttack = CalcAttack(this, m_cPlayerChara);

								m_cPlayerChara.CalcDamage(nCalcAttack, ECHARA_ATTACKTYPE.eNPC);
								m_cPlayerChara.CheckConditionAttack(this);
								
								CharaUtil.SetPlayerDamageFlag(true);
								CharaUtil.SetPlayerDownFlag(GetMotionDownFlag() != 0 );
							}
						}
						else if (gameObject == CharaManager.GetSushiStallObject())
						{
							SushiStall cSushiStall = gameObject.GetComponent<SushiStall>();
							if (cSushiStall != null)
							{
								// The stall's damage point is placed at attack distance along the
								// last movement direction.
								Vector3 vPos = m_vPos + Vector3.Normalize(m_vOldDir) * GetAttackDistance();
								cSushiStall.AddDamage(GetAttack(), vPos, ECHARA_ATTACKTYPE.eNPC, m_eDamageUIType);
							}
						}
						else if (m_listAttackTarget[i].charaBase != null)
						{
							switch (m_listAttackTarget[i].charaBase.GetCharaType())
							{
								case ECHARA_TYPE.eNPC:
								case ECHARA_TYPE.eSHOP:
								case ECHARA_TYPE.eSOLDIER:
								{
									CharaEnemy cEnemy = m_listAttackTarget[i].charaBase as CharaEnemy;
									if (cEnemy != null)
									{
										cEnemy.m_vForceMove = cEnemy.m_vPos - m_vPos;
		
										cEnemy.m_vForceMove.Normalize();
										cEnemy.m_vForceMove = cEnemy.m_vForceMove * GetAttackKnockBack() * cEnemy.m_cParamDB.GetDamageKnockBack();

										int nCalcAttack = CalcAttack(this, cEnemy);
										
										cEnemy.SetStatus(ECHARA_STATUS.eDAMAGE);
										
										cEnemy.CalcDamage(nCalcAttack, GetAttackType());
										cEnemy.CheckConditionAttack(this);
										
										/* ダメージ：ノックバックAIのフラッチ値算出に使用 重さの算出 */
										float fWeight = GetAttackKnockBack() / m_cParamDB.GetDamageKnockBack();
										fWeight *= 100f;
										cEnemy.CheckChangeDamageAI(fWeight, nCalcAttack, false);
									}
									break;
								}
							}
						}

						// Any target that was in range and inside the cone is removed, whether or
						// not damage applied.
						m_listAttackTarget.RemoveAt(i);
					}
				}
			}
		}
        
        m_fAIAttackTime += GlobalParam.s_DeltaTime;
	}

	private void UpdateAI_Damage()
	{
		// The damage action ends when its non-looping animation finishes.
		if (IsAnimationFinish() == true && IsAnimationLoop() == false)
		{
			SetAction(CharaActionID.m_nACT_IDLE, true);
			m_nAIActionCount++;
			m_bActionEnd = true;
		}
	}

    protected virtual void UpdateAI_AppPlayer()
    {
		if (m_cCharaController == null)
		{
			return;
		}
		
		if (IsAnimationLoop())
		{
			m_nAIActionCount = GetAnimationCount();
		}

		// Re-path when the route has ended, when idle with the player beyond 2 units, or when the
		// interval expires.
		bool bSearch = false;

		Vector3 vDiff = m_cPlayerChara.m_vPos - m_vPos;
		float fDistancePlayerSQXZ = UtilMath.GetLengthSQXZ(ref vDiff);

		float fNearDis = 4f;
		
		if (m_cAStarTarget != null)
		{
			m_vOldDir = CulcRotation(m_cAStarTarget.vPos, 360f);
			m_vOldDir.y = 0f;
            m_vOldDir.Normalize();
            m_vOldDir   = m_vOldDir * GetMoveSpeed();
            m_vOldDir  *= GlobalParam.s_DeltaTime;
           		
            m_cGameObject.transform.rotation = Quaternion.LookRotation(m_vOldDir);
            AddPosNotFall(ref m_vOldDir);
       		
			vDiff = m_cAStarTarget.vPos - m_vPos;
           
			if (UtilMath.GetLengthSQXZ(ref vDiff) < m_fAStarNearDis)
			{
				m_cAStarTarget = m_cAStarTarget.next;

				if (m_cAStarTarget != null)
				{
					if (m_cAStarTarget.next == null)
					{
						m_cAStarTarget = null;
						bSearch = true;
					}
				}
			}
		}
		else
		{
			// With no route, the enemy stands idle until the next search.
			m_vOldDir = GlobalParam.vZero;
			SetAction(CharaActionID.m_nACT_IDLE, true);
			if (fDistancePlayerSQXZ > fNearDis)
			{
				bSearch = true;
			}
		}

		m_fAStarTime += GlobalParam.s_DeltaTime;

		if (bSearch == false && fDistancePlayerSQXZ > fNearDis)
		{
			/* 16mまででは 1.5 ～ 3.0 秒の比を与える */
			float fDiffNearDis = fDistancePlayerSQXZ - (fDistancePlayerSQXZ < 16f ? fDistancePlayerSQXZ : 16f);
			float fNearRate = EATUPSCALE + fDiffNearDis / 16f;
			
			if (m_fAStarTime >= fNearRate)
			{
				bSearch = true;
			}
		}
		
		if (bSearch == true)
		{
            SearchAIRoute(m_cPlayerChara.m_vPos, false);
			m_fAStarTime = 0f;
			ActionRun(true);
		}
			
		/* 攻撃可能範囲なら終了 */
		if (m_bActionEnd == false)
		{
			// The action ends once the player is within the attack distance (compared squared).
			fNearDis = GetAttackDistance();
			fNearDis *= fNearDis;
			m_bActionEnd = fDistancePlayerSQXZ <= fNearDis;
		}
    }

	private void UpdateAI_RepairStall()
	{
		if (m_cAITarget  == null)
		{
			return;
		}
		
		// The time before this frame is kept, so each boundary check fires on exactly one frame.
		float fOldAIAttackTime = m_fAIAttackTime;
		m_fAIAttackTime += GlobalParam.s_DeltaTime;
		
		float fPreAttackTime = GetAttackWaitA();

		// During the pre-wait, the enemy turns straight to face the stall.
		if (m_fAIAttackTime < fPreAttackTime)
		{
			/* 開始時間と終了の判定はしない、移動値に織り込んでいるので動いた時にターゲットとの距離がここで求める値とずれるので */
            Vector3 vTarget = m_cAITarget.GetPosition() - m_vPos;
            vTarget.y = 0;
            m_cGameObject.transform.rotation = Quaternion.LookRotation(vTarget);
		}
		else if(m_fAIAttackTime >= fPreAttackTime && fOldAIAttackTime < fPreAttackTime)
		{
			// When the wait ends, the stall is queued for one repair hit and the attack animation
			// starts.
			m_listAttackTarget.Add(new CharaEnemyTarget(CharaManager.GetSushiStallObject(), null));
			
			ActionAttack(true);
		}
		else
		{
			float fAnimTime = fPreAttackTime + GetAttackAnimTime();
			float fWaitTime = fAnimTime + GetAttackWaitB();
			
			if (m_fAIAttackTime >= fWaitTime && fOldAIAttackTime < fWaitTime)
			{
				// After the animation and wait B, the repair counts as done.
				m_nAIActionCount++;
				m_bActionEnd = true;
			}
			
			if (m_fAIAttackTime >= fAnimTime && fOldAIAttackTime < fAnimTime)
			{
				SetAction(CharaActionID.m_nACT_IDLE, true);
			}
				
			if (IsAttackTime() == true)
			{
				for (int i = m_listAttackTarget.Count - 1; i >= 0; i--)
				{
					GameObject gameObject = m_listAttackTarget[i].gameObject;
					
					float fAttackDis = GetAttackDistance();
					
					/* ボスは当たり判定大きい */
					if (m_listAttackTarget[i].charaBase != null)
					{
						fAttackDis += m_listAttackTarget[i].charaBase.GetMasterParam().HRad;
					}
					
					if (IsNearTarget(gameObject, fAttackDis))
					{
						if (gameObject == CharaManager.GetSushiStallObject())
						{
							SushiStall cSushiStall = gameObject.GetComponent<SushiStall>();
							if (cSushiStall != null)
							{
								Vector3 vPos = m_vPos + Vector3.Normalize(m_vOldDir) * GetAttackDistance();
								// The stall is healed by this enemy's attack value. The action
								// ends early once the stall is at full life.
								cSushiStall.CureLife(GetAttack(), vPos);
								if (m_bActionEnd == false)
								{
									m_bActionEnd = GameParam.GetSushiStallLife() == GameParam.GetSushiStallLifeMax();
								}
							}
						}
						
						m_listAttackTarget.RemoveAt(i);
					}
				}
			}
		}
	}

	protected void UpdateAI_AppStall()
	{
		if (IsAnimationLoop())
		{
			m_nAIActionCount = GetAnimationCount();
		}

		if (m_cAStarTarget != null)
		{
			m_vOldDir = m_cAStarTarget.vPos - m_vPos;
			
			m_vOldDir = CulcRotation(m_cAStarTarget.vPos, 360f);
						m_vOldDir.y = 0f;
            m_vOldDir.Normalize();
            		
            m_vOldDir   = m_vOldDir * GetMoveSpeed();
            m_vOldDir  *= GlobalParam.s_DeltaTime;
           		
            m_cGameObject.transform.rotation = Quaternion.LookRotation(m_vOldDir);

            // If the step would fall, it is undone and the route to the stall is searched again.
            if (AddPosNotFall(ref m_vOldDir) == false)
            {
				SearchAIRoute(m_cAITarget.gameObject.transform.position, true);            
			}
       		
			Vector3 vDiff = m_cAStarTarget.vPos - m_vPos;
           
			if (UtilMath.GetLengthSQXZ(ref vDiff) < m_fAStarNearDis)
			{
				m_cAStarTarget = m_cAStarTarget.next;
				
				// At the end of the route, the enemy idles at the stall.
				if (m_cAStarTarget == null)
				{
					m_cAStarTarget = null;
					SetAction(CharaActionID.m_nACT_IDLE, true);
				}
			}

			if (m_bActionEnd == false)
			{
				m_bActionEnd = IsNearTarget(m_cAITarget.gameObject, GetAttackDistance()); 
			}

		}
	}

	private void UpdateAI_CuredStall()
	{
		// Keeps trying to sit until a free seat is found.
		if (m_nSeat < 0)
		{
			/* 座っていない */
			m_nSeat = GetNearSeat();
			if (SitSeat(m_nSeat) == false)
			{
				m_nSeat = -1;
			}
		}
		else
		{
			// SIT_STAND is the full-life pose. After it finishes, the action ends only if life is
			// still at the maximum.
			if (GetAction() == CharaActionID.m_nACT_SIT_STAND)
			{
				/* HPMaxな立ち待機中 */
				if (IsAnimationFinish() == true)
				{
					// The action ends only if life is still full, and counts one loop.
					m_bActionEnd = GetLife() == GetLifeMax();
					m_nAIActionCount = 1;
				}
			}
			else
			{
				if (IsAnimationFinish() == true)
				{
					if (GetLife() == GetLifeMax())
					{
						SetAction(CharaActionID.m_nACT_SIT_STAND, true);
					}
					else
					{
						SetAction(CharaActionID.m_nACT_SIT, true);
						UpdateAction();
					
						SetAction(CharaActionID.m_nACT_SIT_EAT, true);
						
						// Each seated meal heals a quarter of max life, capped at max. Example:
						// max 100 and life 30 give 55.
						int nLifeRate = GetLifeMax() / 4;
						int nLife = Mathf.Min(GetLife() + nLifeRate, GetLifeMax());
						SetLife(nLife);
						
						/* ソルジャー育成 */
	                	CharaManager.AddSoldierExp(m_cParamDB.GetSoldierType());
			
	               		/* 材料消費 */
						ActionFood cFood = GameParam.GetSushiStallFood(0);
						// Each heal consumes the food in stall slot 0, if there is one.
						if (cFood != null)
						{
							int nFoodID = cFood.m_nID;
							
							/* 食材を減らす */
	                 		GameParam.SellFood(nFoodID, false);  
							GameParam.SubSushiStallFood(0);
						}				
					}
				}
			}
		}
	}
	
	/* 回転しながら寿司屋の周りを歩く */
	private void UpdateAI_AroundStall()
	{
		if (IsAnimationLoop())
		{
			m_nAIActionCount = GetAnimationCount();
		}

		if (m_cAStarTarget != null)
		{
			m_vOldDir = CulcRotation(m_cAStarTarget.vPos, 360f);
			m_vOldDir.y = 0f;
            m_vOldDir.Normalize();
            m_vOldDir   = m_vOldDir * GetMoveSpeed();
            m_vOldDir  *= GlobalParam.s_DeltaTime;
           		
            m_cGameObject.transform.rotation = Quaternion.LookRotation(m_vOldDir);
            AddPosNotFall(ref m_vOldDir);
       		
			Vector3 vDiff = m_cAStarTarget.vPos - m_vPos;
           
			if (UtilMath.GetLengthSQXZ(ref vDiff) < m_fAStarNearDis)
			{
				// Reaching any waypoint ends the action.
				m_cAStarTarget = m_cAStarTarget.next;
				m_bActionEnd = true;
			}
		}
		
		// With no route, a new point around the stall is picked.
		if (m_cAStarTarget == null)
		{
			SearchAIRoute(GetStallAroundPos(), true);
		}
	}
	
	private void UpdateAI_EAT()
	{
		// After the eating animation, the enemy grows and its attack scales with it. Two meals
		// give 1.5 × 1.5 = 2.25.
		if (IsAnimationFinish() == true)
		{
			m_nEatCount++;
			m_bActionEnd = true;
			m_nAIActionCount = 1;
			m_fScaleEat *= EATUPSCALE;
			m_fScale *= EATUPSCALE;

			if (m_cGameObject != null)
			{
				m_cGameObject.transform.localScale = GlobalParam.vOne * m_fScale;
			}

			CharaEnemy cEnemy = m_cAITarget.charaBase as CharaEnemy;
			if (cEnemy != null)
			{
				/* 死体削除 */
				cEnemy.RemoveFromDead(true);
			}
			
			m_cAITarget = null;
		}
	}
	
	private void UpdateAI_Crowd()
	{
		// Only a living same-ID enemy within twice the find distance whose follow chain does not
		// lead back here can become the followed enemy.
		if (m_cCrowdTarget == null)
		{
			CharaEnemy cEnemy = GetNearCrowd();
			if (cEnemy != null)
			{
				if (IsNearTarget(cEnemy.m_cGameObject, m_cParamDB.GetFindDistance() * 2f))
				{
					m_cCrowdTarget = cEnemy;
				}
			}
		}
		
		if (m_cCrowdTarget != null)
		{
			if (m_cAStarTarget == null)
			{
				// Once the followed enemy drifts beyond find distance, the enemy may switch to a
				// nearer one and routes toward it.
				if (IsNearTarget(m_cCrowdTarget.m_cGameObject, m_cParamDB.GetFindDistance()) == false)
				{
					CharaEnemy cNearEnemy = GetNearCrowd();
					
					if (cNearEnemy != null && IsNearTarget(cNearEnemy.m_cGameObject, m_cParamDB.GetFindDistance()) == true)
					{
						m_cCrowdTarget = cNearEnemy;
					}
					
					SearchAIRoute(m_cCrowdTarget.m_vPos, true);
				}
			}

			// Movement itself reuses random walking, which also picks a random route whenever
			// there is none.
			UpdateAI_RandomWalk();
		}
		else
		{
			/* その場所で立ち止まる */
			UpdateAI_RandomWalk();
		}
	}

	private void UpdateAI_Roundabout()
	{
		if (m_cAITarget == null)
		{
			m_cAITarget = GetNearestTarget(m_nCurTargetType);
			
			if (m_cAITarget == null)
			{
				SetAction(CharaActionID.m_nACT_IDLE, true);
			}
			else
			{
				ActionRun(true);
			}
		}
	
		if (m_cAITarget == null)
		{
			return;
		}

		if (IsAnimationLoop())
		{
			m_nAIActionCount = GetAnimationCount();
		}
	
		m_vOldDir   = m_cAITarget.GetPosition() - m_vPos;
		m_vOldDir.y = 0f;
        m_vOldDir.Normalize();
        m_vOldDir   = m_vOldDir * GetMoveSpeed();
        m_vOldDir  *= GlobalParam.s_DeltaTime;

		// Circles the target by stepping at 90° to the line toward it.
		float fClock = m_bAroundRight ? 90f : -90f;
		float fArlog = fClock;
			
		Vector3 vAdd  = Quaternion.Euler(0f, fArlog, 0f) * m_vOldDir;
		Vector3 vPos  = m_vPos + vAdd;

		MapManager cMapManager = MapManager.s_cInstance;
		if (cMapManager == null)
		{
			return;
		}
		
		// Blocked steps narrow the angle by 10° toward the target. The loop leaves fArlog 10°
		// below the angle last used for vAdd.
		while (cMapManager.CheckWalkAble(vPos) == false && Mathf.Abs(fArlog) > 1f)
		{
			vAdd = Quaternion.Euler(0f, fArlog, 0f) * m_vOldDir;
			vPos = m_vPos + vAdd;

			fArlog -= fClock / 9f;
		}

		// When the angle reaches about 0, the direction reverses and this frame does not move.
		if (Mathf.Abs(fArlog) <= 1f)
		{
			/* 行き止まりだったので、逆回転にする 次のステップで 逆方向に動く */
			m_bAroundRight = !m_bAroundRight;
		}
		else
		{
			m_vOldDir = vAdd;
			m_cGameObject.transform.rotation = Quaternion.LookRotation(m_vOldDir);
			AddPos(ref vAdd);
		}
	}
 
	/*! ターゲットのキャラオブジェクトからキャラベースを取得する
 	 *  
	 *  @param obJect     : キャラクターのオブジェクト
	 *  @return CharaEnemy：キャラクターのベース
	 */
	private CharaEnemy GetTargetChara(GameObject obj)
	{
		// Searches shops, then soldiers, then enemies, for the character that owns the object.
		// Returns null when none owns it.
		for (int i = 0; i < CharaManager.GetShopNum(); i++)
		{
			if(CharaManager.GetShopGameObj(i) == obj)
			{
				return CharaManager.GetShopChara(i);
			}
		}

		for (int i = 0; i < CharaManager.GetSoldierNum(); i++)
		{
			if(CharaManager.GetSoldierGameObj(i) == obj)
			{
				return CharaManager.GetSoldierChara(i);
			}
		}
		
		for (int i = 0; i < CharaManager.GetEnemyNum(); i++)
		{
			if(CharaManager.GetEnemyGameObj(i) == obj)
			{
				return CharaManager.GetEnemyChara(i);
			}
		}
		
		return null;
	}

    private void IncrementAIAction()
    {
    	// Past the last action, the index wraps to the first action and the state's pass count
    	// goes up.
    	if (++m_nAIActionIndex >= m_cAIState.Act.Count)
	    {
	    	m_nAIActionIndex = 0;
	    	m_nAIStateCount++;
	    }

	    m_cAIAction = m_cAIState.Act[m_nAIActionIndex];
	    InitAIAction();
	}
	
	private void CheckChangeDamageAI(float fWeight, int nAttack, bool bAttackPow)
	{
		if (m_cAIStateInfo == null)
		{
			return;
		}
		
		// Counts every hit, including guarded ones.
		m_nDamageCount++;
		
		/* 基本値 */
		float fBase = GetMasterParam().GetWeight() * 0.05f;

		/* ノックバック設定値 - 基本値 */
		float fWerDiff = fWeight - fBase;
		if (fWerDiff <= 0)
		{
			fWerDiff = 0f;
		}
		
		m_fCurFlinch += fWerDiff;

		bool bChangeAI = m_fCurFlinch >= m_cParamDB.GetFlinch();
			
		if (bChangeAI == true)
		{
			// Reaching the flinch value consumes it and switches to the state named by the first
			// eDAMAGE event.
			m_fCurFlinch -= m_cParamDB.GetFlinch();
			foreach (AIStateEvent cEvent in m_cAIStateInfo.Eve)
			{
				if (cEvent.GetEventType() == EAISTATEEVENT_TYPE.eDAMAGE)
				{
					ChageAIState(cEvent.GetNextStateType());
					break;
				}
			}
		}
		else
		{
			foreach (AIStateEvent cEvent in m_cAIStateInfo.Eve)
			{
				switch (cEvent.GetEventType())
				{
					case EAISTATEEVENT_TYPE.eDAMAGEPOW:
					{
						bChangeAI = bAttackPow;
						break;
					}
					case EAISTATEEVENT_TYPE.eDAMAGECOUNT:
					{
						// Fires on every Val-th hit. Example: Val 3 fires on hits 3, 6 and 9.
						bChangeAI = (m_nDamageCount % (int)cEvent.Val) == 0;
						break;
					}
					case EAISTATEEVENT_TYPE.eDAMAGERATE:
					{
						// Fires when this hit moves the lost-life percentage across Val. Example:
						// max 100, 20 damage leaving 60 life: 40% now, 20% before, so Val 30
						// fires.
						float fRateNow = 100f * (GetLifeMax() - GetLife()) / GetLifeMax();
						float fRateDmg = 100f * (GetLifeMax() - (GetLife() + nAttack)) / GetLifeMax();
						bChangeAI = fRateNow >= cEvent.Val && fRateDmg < cEvent.Val;
						break;
					}
				}
					
				if (bChangeAI == true)
				{
					ChageAIState(cEvent.GetNextStateType());
					break;
				}
			}
		}
	}
	
	
	
	private bool IsNearTarget(GameObject objTargets, float fDistance)
	{
		Vector3 vPos;
		float fDT;
		 
		// The stall is measured against its collider, adding the collider radius to the distance.
		if (CharaManager.GetSushiStallObject() == objTargets)
		{
			SushiStall cSushiStall = CharaManager.GetSushiStallObject().GetComponent<SushiStall>();
			if (cSushiStall != null)
			{
				fDistance += cSushiStall.GetColliderRudius();
				fDT = fDistance * fDistance;
				return cSushiStall.GetDistanceSQ(m_vPos) <= fDT;
			}
		}
		else if (objTargets != m_cPlayer)
		{
			// Strong points get 8 extra units of reach, and the enemy house gets 18.
			if (objTargets.GetComponent<ObjectStrongPoint>() != null)
			{
				fDistance += 8.0f;
			}
			else if (objTargets.GetComponent<ObjectEnemyHouse>() != null)
			{
				fDistance += 18.0f;
			}
		}

		fDT = fDistance * fDistance;
		vPos = objTargets.transform.position - m_vPos;
		// Other objects use the center distance in XZ, compared squared.
		return UtilMath.GetLengthSQXZ(ref vPos) <= fDT;
	}
	
	/* 現在の優先たーげっとから一番近いオブジェクトを返す */
	protected virtual CharaEnemyTarget GetNearestTarget(ENEMYTARGET_TYPE eType)
	{
		// Every branch returns a new target, and the player is the fallback, so the result is
		// never null.
		switch (eType)
		{
			// eNON picks the nearest of the player, the stall, and living shop and soldier
			// characters.
			case ENEMYTARGET_TYPE.eNON:
            {
				GameObject gameObjectNear = m_cPlayer; 
				CharaBase cCharaNear = m_cPlayerChara;
				
				Vector3 vDiff = m_cPlayerChara.m_vPos - m_vPos;
                float fLengthSQXZ = UtilMath.GetLengthSQXZ(ref vDiff);
                float fNear;
                
                if (CharaManager.GetSushiStallObject() != null)
                {
					vDiff = CharaManager.GetSushiStallObject().transform.position - m_vPos;
					fNear = UtilMath.GetLengthSQXZ(ref vDiff);
					if (fNear < fLengthSQXZ)
					{
						gameObjectNear = CharaManager.GetSushiStallObject();
						fLengthSQXZ = fNear;
						cCharaNear = null;
					}
				}
				
                for (int i = 0; i < CharaManager.GetShopNum(); i++)
                {
			        CharaEnemy cEnemy = CharaManager.GetShopChara(i);
				    
				    if (cEnemy.IsDead() == false)
				    {
					    vDiff = cEnemy.m_vPos - m_vPos;
					    fNear = UtilMath.GetLengthSQXZ(ref vDiff);

					    if (fNear < fLengthSQXZ)
					    {
					        gameObjectNear = cEnemy.GetGameObject();
					        fLengthSQXZ = fNear;
					        cCharaNear = cEnemy;
					    }
				    }
				}

				for (int i = 0; i < CharaManager.GetSoldierNum(); i++)
                {
			        CharaEnemy cEnemy = CharaManager.GetSoldierChara(i);
				    
				    if (cEnemy.IsDead() == false)
				    {
					    vDiff = cEnemy.m_vPos - m_vPos;
					    fNear = UtilMath.GetLengthSQXZ(ref vDiff);

					    if (fNear < fLengthSQXZ)
					    {
					        gameObjectNear = cEnemy.GetGameObject();
					        fLengthSQXZ = fNear;
					        cCharaNear = cEnemy;
					    }
				    }
				}
                
                if (gameObjectNear != null)
				{
					return new CharaEnemyTarget(gameObjectNear, cCharaNear);
				}
				
				break;
			}
			case ENEMYTARGET_TYPE.ePLAYER:
			{
				return new CharaEnemyTarget(m_cPlayer, m_cPlayerChara);
			}
			case ENEMYTARGET_TYPE.eVISITER:
			{
				GameObject gameObjectNear = null; 
				CharaBase cCharaNear = null;
				
				float fNearDis = float.MaxValue;
				
                for (int i = 0; i < CharaManager.GetShopNum(); i++)
                {
			        CharaEnemy cEnemy = CharaManager.GetShopChara(i);
				    
				    if (cEnemy.IsDead() == false)
				    {
						Vector3 vDiff = cEnemy.m_vPos - m_vPos;
						float   fDis    = UtilMath.GetLengthSQXZ(ref vDiff);
						
					    if (fDis < fNearDis)
					    {
					        gameObjectNear = cEnemy.GetGameObject();
					        fNearDis = fDis;
					        cCharaNear = cEnemy;
					    }
				    }
				}
				
				if (gameObjectNear != null)
				{
					return new CharaEnemyTarget(gameObjectNear, cCharaNear);
				}
				
				break;
			}
			case ENEMYTARGET_TYPE.eSUSHISTALL:
			{
				if (CharaManager.GetSushiStallObject() != null)
				{
					return new CharaEnemyTarget(CharaManager.GetSushiStallObject(), null);
				}
				break;
			}
			case ENEMYTARGET_TYPE.eHOUSE:
			{
				if (ObjectManager.s_cInstance != null)
				{
					const int                     nMaxSize  = 2;
					ObjectStrongPoint             cTmpObj   = null;
					Vector3                       vDiffVec  = GlobalParam.vZero;
					float                         fDiffDis  = float.MaxValue;
					float                         fDis;                      
					ObjectStrongPoint[]           arObjSP   = ObjectManager.s_cInstance.GetStrongPoint();
					
					if (arObjSP != null)
					{
						// The strong point scans start at index 2 and stop at the first null
						// entry. They use 3D distance, unlike the character scans.
						for (int i = nMaxSize; i < arObjSP.Length; ++i)
					    {
					        if (arObjSP[i] == null)
					        {
					        	break;
							}
					        
					        // Strength 2 marks the points this type targets; IsTargetDead treats a
					        // change of strength as the target being gone.
					        if (arObjSP[i].m_nStrength == 2)
					        {
								vDiffVec  = arObjSP[i].m_vPosition - m_vPos;
								fDis = UtilMath.GetLengthSQ(ref vDiffVec);
								if (fDis < fDiffDis)
								{
									fDiffDis = fDis;
									cTmpObj  = arObjSP[i];
								}
					        }
					    }
						
						if (cTmpObj != null)
						{
							return new CharaEnemyTarget(cTmpObj.gameObject, null);
						}
					}
				}
				break;
			}
			case ENEMYTARGET_TYPE.eRUBBLE:
			{
				if (ObjectManager.s_cInstance != null)
				{
					const int                     nMaxSize  = 2;
					ObjectStrongPoint             cTmpObj   = null;
					Vector3                       vDiffVec  = GlobalParam.vZero;
					float                         fDiffDis  = float.MaxValue;
					float                         fDis;                      
					ObjectStrongPoint[]           arObjSP   = ObjectManager.s_cInstance.GetStrongPoint();
					
					if (arObjSP != null)
					{
						for (int i = nMaxSize; i < arObjSP.Length; ++i)
					    {
					        if(arObjSP[i] == null){
					        	break;
							}
					        
					        if (arObjSP[i].m_nStrength == 1)
					        {
								vDiffVec  = arObjSP[i].m_vPosition - m_vPos;
								fDis = UtilMath.GetLengthSQ(ref vDiffVec);
								if (fDis < fDiffDis)
								{
									fDiffDis = fDis;
									cTmpObj  = arObjSP[i];
								}
					        }
					    }
						
						if (cTmpObj)
						{
							return new CharaEnemyTarget(cTmpObj.gameObject, null);
						}
					}
				}
				break;
			}
			case ENEMYTARGET_TYPE.eENEMYBASE:
			{
				if (ObjectManager.s_cInstance != null)
				{
					const int                     nMaxSize  = 2;
					ObjectStrongPoint             cTmpObj   = null;
					Vector3                       vDiffVec  = GlobalParam.vZero;
					float                         fDiffDis  = float.MaxValue;
					float                         fDis;                      
					ObjectStrongPoint[]           arObjSP   = ObjectManager.s_cInstance.GetStrongPoint();
					
					if (arObjSP != null)
					{
						for (int i = nMaxSize; i < arObjSP.Length; ++i)
					    {
					        if (arObjSP[i] == null)
					        {
					        	break;
							}
					        
					        if (arObjSP[i].m_nStrength == 3)
					        {
								vDiffVec  = arObjSP[i].m_vPosition - m_vPos;
								fDis = UtilMath.GetLengthSQ(ref vDiffVec);
								if (fDis < fDiffDis)
								{
									fDiffDis = fDis;
									cTmpObj  = arObjSP[i];
								}
					        }
					    }
						
						if (cTmpObj)
						{
							return new CharaEnemyTarget(cTmpObj.gameObject, null);
						}
					}
				}
				break;
			}
			case ENEMYTARGET_TYPE.eENEMYHOUSE:
			{
				if (ObjectManager.s_cInstance != null)
				{
					ObjectEnemyHouse cObjHouse = ObjectManager.s_cInstance.GetEnemyHouse();
					if (cObjHouse)
					{
						return new CharaEnemyTarget(cObjHouse.gameObject, null);
					}
				}
				break;
			}
			case ENEMYTARGET_TYPE.eSOLDIER:
			{
				Vector3 vDiff;
		      	float   fDiffDis    = float.MaxValue;
		      	float   fDis;
		        CharaEnemy cEnemy;
				CharaEnemy cTarget = null;

				// Soldiers before index 2 are skipped here.
				for (int i = 2; i < CharaManager.GetSoldierNum(); i++)
			    {
			    	cEnemy = CharaManager.GetSoldierChara(i);

					if (cEnemy.IsDead() == false)      
				    {
			        	vDiff = cEnemy.m_vPos - m_vPos;

				        fDis = UtilMath.GetLengthSQXZ(ref vDiff);
	
				        if (fDis < fDiffDis)
				        {
				            cTarget = cEnemy;
				            fDiffDis = fDis;
				        }
				    }
				}

				if (cTarget != null)
				{
					return new CharaEnemyTarget(cTarget.m_cGameObject, cTarget);
				}
				
				break;
			}
			case ENEMYTARGET_TYPE.eENEMYBASE_RUBBLE:
			{
				if (ObjectManager.s_cInstance != null)
				{
					const int                     nMaxSize  = 2;
					ObjectStrongPoint             cTmpObj   = null;
					Vector3                       vDiffVec  = GlobalParam.vZero;
					float                         fDiffDis  = float.MaxValue;
					float                         fDis;                      
					ObjectStrongPoint[]           arObjSP   = ObjectManager.s_cInstance.GetStrongPoint();
					
					if (arObjSP != null)
					{
						for (int i = nMaxSize; i < arObjSP.Length; ++i)
					    {
					        if(arObjSP[i] == null)
					        {
					        	break;
							}
					        
					        // Accepts strength 3 or 1.
					        if (arObjSP[i].m_nStrength == 3 || arObjSP[i].m_nStrength == 1)
					        {
								vDiffVec  = arObjSP[i].m_vPosition - m_vPos;
								fDis = UtilMath.GetLengthSQ(ref vDiffVec);
								if (fDis < fDiffDis)
								{
									fDiffDis = fDis;
									cTmpObj  = arObjSP[i];
								}
					        }
					    }
						
						if (cTmpObj)
						{
							return new CharaEnemyTarget(cTmpObj.gameObject, null);
						}
					}
				}
				break;
			}
			case ENEMYTARGET_TYPE.eHOUSE_RUBBLE:
			{
				if (ObjectManager.s_cInstance != null)
				{
					const int                     nMaxSize  = 2;
					ObjectStrongPoint             cTmpObj   = null;
					Vector3                       vDiffVec  = GlobalParam.vZero;
					float                         fDiffDis  = float.MaxValue;
					float                         fDis;                      
					ObjectStrongPoint[]           arObjSP   = ObjectManager.s_cInstance.GetStrongPoint();
					
					if (arObjSP != null)
					{
						for (int i = nMaxSize; i < arObjSP.Length; ++i)
					    {
					        if (arObjSP[i] == null)
					        {
					        	break;
							}
					        
					        // Accepts strength 2 or 1.
					        if (arObjSP[i].m_nStrength == 2 || arObjSP[i].m_nStrength == 1)
					        {
								vDiffVec  = arObjSP[i].m_vPosition - m_vPos;
								fDis = UtilMath.GetLengthSQ(ref vDiffVec);
								if (fDis < fDiffDis)
								{
									fDiffDis = fDis;
									cTmpObj  = arObjSP[i];
								}
					        }
					    }
						
						if (cTmpObj)
						{
							return new CharaEnemyTarget(cTmpObj.gameObject, null);
						}
					}
				}
				break;
			}	
			// The nearest living shop or soldier character.
			case ENEMYTARGET_TYPE.eVISITER_SOLDIER:
			{
				CharaEnemy cNearCharaEnemy = null;
				float fNearDis = float.MaxValue;
				
                for (int i = 0; i < CharaManager.GetShopNum(); i++)
                {
			        CharaEnemy cEnemy = CharaManager.GetShopChara(i);
				    
				    if (cEnemy.IsDead() == false)
				    {
						Vector3 vDiff = cEnemy.m_vPos - m_vPos;
						float   fDis    = UtilMath.GetLengthSQXZ(ref vDiff);
						
					    if (fDis < fNearDis)
					    {
					        cNearCharaEnemy = cEnemy;
					        fNearDis = fDis;
					    }
				    }
				}
				
                for (int i = 0; i < CharaManager.GetSoldierNum(); i++)
                {
			        CharaEnemy cEnemy = CharaManager.GetSoldierChara(i);
				    
				    if (cEnemy.IsDead() == false)
				    {
						Vector3 vDiff = cEnemy.m_vPos - m_vPos;
						float   fDis    = UtilMath.GetLengthSQXZ(ref vDiff);
						
					    if (fDis < fNearDis)
					    {
					        cNearCharaEnemy = cEnemy;
					        fNearDis = fDis;
					    }
				    }
				}
				
				if (cNearCharaEnemy != null)
				{
					return new CharaEnemyTarget(cNearCharaEnemy.m_cGameObject, cNearCharaEnemy);
				}
				break;
			}
		}

		return new CharaEnemyTarget(m_cPlayer, m_cPlayerChara);
	}

	protected virtual CharaEnemyTarget GetNearestEatTarget()
	{
		List<CharaEnemy> listEnemyTarget = new List<CharaEnemy>();
		
		/* 今いる敵リストから取得 */
		GetEatTargetEnemyList(ref listEnemyTarget);
		
		CharaEnemy cEnemy = null;
		Vector3 vDiffVec;
		float fDiffDis = float.MaxValue;
		float fDis;
		
		for (int i = 0; i < CharaManager.GetShopNum(); i++)
		{
			CharaEnemy cTarget = CharaManager.GetShopChara(i);
			
			/* ビューワーの消滅申請されていないか、寿司屋に座っていない場合 */
			if (cTarget.IsDead() == true && cTarget.m_bDeleteFlag == false && cTarget.m_fDeadCnt < 7f)
			{
				vDiffVec = cTarget.m_vPos - m_vPos;
				fDis = UtilMath.GetLengthSQXZ(ref vDiffVec);
				
				if (fDis < fDiffDis)
				{	
					bool bFind = false;
					
					// A corpse already claimed by another enemy is skipped, and that claim is
					// taken off the list.
					for (int j = 0; j < listEnemyTarget.Count; j++)
					{
						if (listEnemyTarget[j].m_cAITarget.charaBase == cTarget)
						{
							listEnemyTarget.RemoveAt(j);
							bFind = true;
							break;
						}
					}
					
					if (bFind == false)
					{
						cEnemy = cTarget;
						fDiffDis = fDis;
					}
				}
			}
		}
		
		for (int i = 0; i < CharaManager.GetSoldierNum(); i++)
		{
			CharaEnemy cTarget = CharaManager.GetSoldierChara(i);
			
			/* ビューワーの消滅申請されていないか、寿司屋に座っていない場合 */
			if (cTarget.IsDead() == true && cTarget.m_bDeleteFlag == false && cTarget.m_fDeadCnt < 7f)
			{
				vDiffVec = cTarget.m_vPos - m_vPos;
				fDis = UtilMath.GetLengthSQXZ(ref vDiffVec);
				
				if (fDis < fDiffDis)
				{	
					bool bFind = false;
					
					for (int j = 0; j < listEnemyTarget.Count; j++)
					{
						if (listEnemyTarget[j].m_cAITarget.charaBase == cTarget)
						{
							listEnemyTarget.RemoveAt(j);
							bFind = true;
							break;
						}
					}
					
					if (bFind == false)
					{
						cEnemy = cTarget;
						fDiffDis = fDis;
					}
				}
			}
		}
		
		if (cEnemy != null)
		{
			return new CharaEnemyTarget(cEnemy.m_cGameObject, cEnemy);
		}

		// Returns null when there is no free corpse.
		return null;
	}
	
	/*!
 	 *  キャラが食している敵が、プレイヤーが食している敵と同じか確認するためのもの
	 *  自分がターゲットの敵が自分の射程範囲内にいた場合に、その敵のターゲットが
	 *  倒されているかどうか確認する
	 *
	 *  @param listEnemy : ターゲット
	 */
	private void GetEatTargetEnemyList(ref List<CharaEnemy> listEnemy)
	{
		// Collects living enemies other than this one whose AI target is a dead character.
		listEnemy.Clear();
		
		{
			int		nNum = CharaManager.GetEnemyNum();
			CharaEnemy cTargetEnemy;
			
			for (int i = 0; i < nNum; i++)
	        {         	
		        cTargetEnemy = CharaManager.GetEnemyChara(i);
				if (cTargetEnemy.IsDead() == false
				&&  cTargetEnemy != this
				&&  cTargetEnemy.m_cAITarget != null
				&&  cTargetEnemy.m_cAITarget.charaBase != null
				&&  cTargetEnemy.m_cAITarget.charaBase.IsDead() == true)
				{
					listEnemy.Add(cTargetEnemy);
				}
			}
		}
	}

	protected CharaEnemy GetNearCrowd()
	{
		CharaEnemy cRetEnemy = null;
		
		Vector3 vDiffVec;
		/* dtの値 */
		float fDiffDis = float.MaxValue;
		/* dの値 */
		float fDis;
		
		{
			int		nNum = CharaManager.GetEnemyNum();
			CharaEnemy cEnemy;
			
			for (int i = 0; i < nNum; i++)
	        {
		        cEnemy = CharaManager.GetEnemyChara(i);
				if (cEnemy == this)
				{
					continue;
				}
				
				// Only living enemies with the same parameter ID count, and only those not already
				// following a chain back to this enemy.
				if (cEnemy.IsDead() == false
				&&  cEnemy.GetParamID() == GetParamID()
				&&  IsCrowdTargetMine(cEnemy) == false)
	            {
	                vDiffVec = cEnemy.m_vPos - m_vPos;
	                fDis = UtilMath.GetLengthSQXZ(ref vDiffVec);

					if (fDis < fDiffDis)
	                {
	                    cRetEnemy = cEnemy;
	                    fDiffDis = fDis;
	                }
				}
			}
		}
		
		return cRetEnemy;
	}
	
	protected CharaEnemy GetCrowdAttackEnemy(float fNearDis)
	{
		// Takes a plain distance and compares it squared.
		fNearDis *= fNearDis;
		{
			int nNum = CharaManager.GetEnemyNum();
			CharaEnemy cEnemy;
			
			for (int i = 0; i < nNum; i++)
	        {
		        cEnemy = CharaManager.GetEnemyChara(i);
				if (cEnemy == this)
				{
					continue;
				}
				
				if (cEnemy.IsDead() == false
				&&  cEnemy.GetParamID() == GetParamID())
	            {
	            	Vector3 vDiffVec = cEnemy.m_vPos - m_vPos;
	                float fTmp = UtilMath.GetLengthSQXZ(ref vDiffVec);
	                
	                bool bAttackNow = fTmp < fNearDis;
			
	                // Returns the first match in list order, not the nearest.
	                if (bAttackNow == true && cEnemy.m_cAIState.Atk == true)
	                {
						return cEnemy;
					}
				}
			}
		}
		
		return null;
	}
	
	private bool IsCrowdTargetMine(CharaEnemy cEnemy)
	{
		// Follows the chain of crowd targets and reports whether it reaches this enemy.
		if (cEnemy.m_cCrowdTarget == null)
		{
			return false;
		}
		
		if (cEnemy.m_cCrowdTarget == this)
		{
			return true;
		}
		
		return IsCrowdTargetMine(cEnemy.m_cCrowdTarget);
	}

	protected virtual void RefreshAttackTargetList()
	{
		m_listAttackTarget.Clear();

		// The player and the stall are always included, followed by living shop and soldier
		// characters.
		m_listAttackTarget.Add(new CharaEnemyTarget(m_cPlayer, m_cPlayerChara));
		
		if (CharaManager.GetSushiStallObject() != null)
		{
			m_listAttackTarget.Add(new CharaEnemyTarget(CharaManager.GetSushiStallObject(), null));
		}

		for (int i = 0; i < CharaManager.GetShopNum(); i++)
        {
        	CharaEnemy cTarget = CharaManager.GetShopChara(i);
        	
        	if (cTarget.IsDead() == true)
        	{
        		continue;
			}
        	
			m_listAttackTarget.Add(new CharaEnemyTarget(cTarget.GetGameObject(), cTarget));
		}

		for (int i = 0; i < CharaManager.GetSoldierNum(); i++)
        {
        	CharaEnemy cTarget = CharaManager.GetSoldierChara(i);
        	
        	if (cTarget.IsDead() == true)
        	{
        		continue;
			}
        	
			m_listAttackTarget.Add(new CharaEnemyTarget(cTarget.GetGameObject(), cTarget));
		}
	}

	protected void SearchAIRoute(Vector3 vPos, bool bClear)
	{
		int nSafe = 0;
		
		// Without bClear, a failed search keeps the current route.
		if (bClear == true)
		{
			m_cAStarTarget = null;
			m_cAStarData.Clear();
		}

		if (m_cAStarData.Serch(m_vPos, vPos) == true)
		{
			if (CharaManager.GetSushiStallObject() != null)
			{
				// The detour is added only when the stall exists and is not itself the goal.
				if (m_cAITarget != null && m_cAITarget.gameObject != CharaManager.GetSushiStallObject())
				{
					SushiStall cSushiStall = CharaManager.GetSushiStallObject().GetComponent<SushiStall>();
					if (cSushiStall != null)
					{
						BoxCollider cBoxCol = CharaManager.GetSushiStallObject().GetComponent<BoxCollider>();
						RaycastHit cRayHit;
						AStar cStare = null;
						AStar cGoal = null;
						
						m_cAStarTarget = m_cAStarData.GetStart();
						nSafe = 0;

						float    fLength;
						Vector3  vDiff;
						
						// Finds the first segment from the start that a ray, raised 0.1 units,
						// sends through the stall's box collider. The walk is capped at 100
						// segments.
						while (m_cAStarTarget.next != null)
						{
							if (m_cAStarTarget.nPosH != m_cAStarTarget.next.nPosH || m_cAStarTarget.nPosW != m_cAStarTarget.next.nPosW)
							{
								vDiff = m_cAStarTarget.next.vPos - m_cAStarTarget.vPos;
								fLength = UtilMath.GetLength(ref vDiff);
								
								Ray cRay = new Ray(m_cAStarTarget.vPos + GlobalParam.vUp * 0.1f, m_cAStarTarget.next.vPos - m_cAStarTarget.vPos);
								
								if (cBoxCol.Raycast(cRay, out cRayHit, fLength))
								{
									cStare = m_cAStarTarget;
									break;
								}
							
								nSafe++;
							
								if (nSafe > 100)
								{
									break;
								}
							}
							else
							{
								Debug.Log("ASter Result Have Same Point In Route ...");
							}
							
							m_cAStarTarget = m_cAStarTarget.next;
						}
							
						if (cStare != null)
						{
							m_cAStarTarget = m_cAStarData.GetGoal();
							nSafe = 0;

							// Then finds the first blocked segment walking back from the goal.
							while (m_cAStarTarget.prev != null)
							{
								if (m_cAStarTarget.nPosH != m_cAStarTarget.prev.nPosH || m_cAStarTarget.nPosW != m_cAStarTarget.prev.nPosW)
								{
									vDiff = m_cAStarTarget.prev.vPos - m_cAStarTarget.vPos;
									
									fLength = UtilMath.GetLength(ref vDiff);
									
									Ray cRay = new Ray(m_cAStarTarget.vPos + GlobalParam.vUp * 0.1f, m_cAStarTarget.prev.vPos - m_cAStarTarget.vPos);
									if (cBoxCol.Raycast(cRay, out cRayHit, fLength))
									{
										cGoal = m_cAStarTarget;
										break;
									}
								
									nSafe++;
								
									if (nSafe > 100)
									{
										break;
									}
								}
								else
								{
									Debug.Log("ASter Result Have Same Point In Route ...");
								}
								
								m_cAStarTarget = m_cAStarTarget.prev;
							}
							
							if (cGoal != null)
							{
								Vector3 vRoutePos;
								Vector3 vRouteGoalPos;
								cSushiStall.GetRoutePosition(cStare.vPos, cGoal.vPos, out vRoutePos, out vRouteGoalPos);
								
								// Splices in one detour point, or two if the stall returns
								// different points, between the two blocked nodes.
								if (vRoutePos == vRouteGoalPos)
								{
									AStar cCenter = new AStar();
									cCenter.vPos = vRoutePos;
									cCenter.prev = cStare;
									cStare.next = cCenter;
			 
									cCenter.next = cGoal;
									cGoal.prev = cCenter;
								}
								else
								{
									AStar cCenter = new AStar();
									AStar cCenter2 = new AStar();

									cCenter.vPos = vRoutePos;
									cCenter2.vPos = vRouteGoalPos;
									
									cCenter.prev = cStare;
									cStare.next = cCenter;
			 
									cCenter.next = cCenter2;
									cCenter2.prev = cCenter;
									
									cCenter2.next = cGoal;
									cGoal.prev = cCenter2;
								}
							}
						}
					}
				}
			}
			
			// The route starts at the node after the start node.
			m_cAStarTarget = m_cAStarData.GetStart();
			if (m_cAStarTarget != null)
			{
				m_cAStarTarget = m_cAStarTarget.next;
			}
		}
	}
	
	private void SearchRandomAIRoute()
	{
		int		nSafeCnt = 0;
		Point 	cStartPoint = MapManager.EasyPositionToPoint(m_vPos);
		Point 	cTarPoint;
		Vector3	vTar = GlobalParam.vZero;
		
		while (true)
		{
			// Tries up to 11 random cells within ±4 cells. If none is walkable, the route goes to
			// the zero vector.
			cTarPoint.width = cStartPoint.width + Random.Range(-4, 5);
			cTarPoint.height = cStartPoint.height + Random.Range(-4, 5);

			if (MapManager.s_cInstance.CheckWalkAble(cTarPoint.height, cTarPoint.width))
			{
				vTar = MapManager.EasyPointToPosition(cTarPoint, true);
				break;
			}

			nSafeCnt++;
			if (nSafeCnt > 10)
			{
				break;
			}
		}
		
		SearchAIRoute(vTar, true);
	}

	private void SearchAwayAIRoute()
	{
		if (m_cAITarget == null)
		{
			m_cAITarget = GetNearestTarget(m_nCurTargetType);
		}

		Point cStartPoint  = MapManager.EasyPositionToPoint(m_vPos);
		Point cTargetPoint = MapManager.EasyPositionToPoint(m_cAITarget.GetPosition());
		
		Point cTarget;
		Vector3 vTarget   = GlobalParam.vZero;

		/* 反対側へ逃げる */
		cTarget = cStartPoint + (cStartPoint - cTargetPoint);
		
		if (MapManager.s_cInstance.CheckWalkAble(cTarget.height, cTarget.width))
		{
			vTarget = MapManager.EasyPointToPosition(cTarget, true);
		}
		else
		{
			/* 同じ方向へ逃げる */
			cTarget = (cTargetPoint - cStartPoint) * -2 + cStartPoint;

			if (MapManager.s_cInstance.CheckWalkAble(cTarget.height, cTarget.width))
			{
				vTarget = MapManager.EasyPointToPosition(cTarget, true);
			}
			else
			{
				/* 四方から選びランダムで逃げる */
				int nSafeCnt			= 0;
				int	nRadiusMaxCount		= 1;
				Point	cAddPoint;
				
				while (true)
				{
					// Otherwise tries random offsets around that cell with a radius growing from 1
					// to 11. If none is walkable, the route goes to the zero vector.
					cAddPoint.width = Random.Range(-nRadiusMaxCount, nRadiusMaxCount + 1);
					cAddPoint.height = Random.Range(-nRadiusMaxCount, nRadiusMaxCount + 1);

					if (MapManager.s_cInstance.CheckWalkAble(cTarget.height + cAddPoint.height, cTarget.width + cAddPoint.width))
					{
						vTarget = MapManager.EasyPointToPosition(cTarget.height + cAddPoint.height, cTarget.width + cAddPoint.width, true);
						break;
					}

					nRadiusMaxCount++;
					nSafeCnt++;
			
					if (nSafeCnt > 10)
					{
						break;
					}
				}
			}
		}

		SearchAIRoute(vTarget, true);
	}
	
	/* 数匹の敵が一緒に攻撃する（背後になる位置入り） */
	private void LinkEnemyAttack(bool bSameEnemy)
	{
		// A negative EfDis disables linking.
		if (m_cParamDB.EfDis >= 0)
		{
	        float fEfDis = m_cParamDB.EfDis * m_cParamDB.EfDis;

			{
		        int nNum = CharaManager.GetEnemyNum();
				CharaEnemy cEnemy;
				
				for (int i = 0; i < nNum; i++)
			    {
			        cEnemy = CharaManager.GetEnemyChara(i);
					// Recruits other living enemies with no target, limited to the same ID when
					// bSameEnemy is set, within EfDis.
					if (cEnemy == this || cEnemy.IsDead() == true)
					{
						continue;
					}
					
					if (bSameEnemy == true && m_cParamDB.ID != cEnemy.m_cParamDB.ID)
					{
						continue;
					}
					
					if (cEnemy.m_cAITarget != null)
					{
						continue;
					}

					Vector3 vDiffVec = cEnemy.m_vPos - m_vPos;
			        float fdis = UtilMath.GetLengthSQXZ(ref vDiffVec);
					
					if (fdis <= fEfDis)
				    {
				       	cEnemy.m_cAITarget = m_cAITarget;
						// Recruits take this target and the type's attack state info. The `??`
						// falls back to this enemy's own state info when there is no attack info.
						cEnemy.m_cAIStateInfo = m_cAIStateType.GetAttackInfo();
						
						cEnemy.m_cAIState = CharaData.s_cInstance.GetAIDataBase().GetAIState((cEnemy.m_cAIStateInfo ?? m_cAIStateInfo).GetStateType());
						
						cEnemy.m_cAIAction = cEnemy.m_cAIState.Act[0];
						cEnemy.m_nAIActionIndex = 0;

					    if (cEnemy.m_cAIStateInfo == null)
					    {
					       	DBGLog.Print("cEnemy.m_cAIStateInfo is null ...");
					    }
					    else if (cEnemy.m_cAIState == null)
					    {
					       	DBGLog.Print("cEnemy.m_cAIState is null ...");
						}
					    else if (cEnemy.m_cAIAction == null)
					    {
					       	DBGLog.Print("cEnemy.m_cAIAction is null ...");
						}
					    else if (cEnemy.m_cAIStateInfo.Eve == null)
					    {
					       	DBGLog.Print("cEnemy.m_cAIStateInfo.Eve is null ...");
						}
					    else
					    {
							for (int j = 0; j < cEnemy.m_cAIStateInfo.Eve.Count; j++)
							{
								AIStateEvent cEvent = cEnemy.m_cAIStateInfo.Eve[j];
							
								// Each recruit then switches at once to the state named by its
								// first count or seconds event.
								if (cEvent.GetEventType() == EAISTATEEVENT_TYPE.eCOUNT
								|| cEvent.GetEventType() == EAISTATEEVENT_TYPE.eSEC)
								{
									cEnemy.ChageAIState(cEvent.GetNextStateType());
									break; 
								} 
							}
						}
					}        
			    }
			}
		}
	}
	
	public void SendDeleteChara(CharaBase cChara)
	{
		if (m_cAITarget != null)
		{
			// Drops every reference to a character being deleted. Only the first matching entry in
			// the attack list is removed.
			if (m_cAITarget.gameObject == cChara.GetGameObject())
			{
				m_cAITarget = null;
			}
		}
	
		if (m_cCrowdTarget == cChara)
		{
			m_cCrowdTarget = null;
		}
		
		for (int i = 0; i < m_listAttackTarget.Count; i++)
		{
			if (m_listAttackTarget[i].charaBase == cChara)
			{
				m_listAttackTarget.RemoveAt(i);
				break;
			}
		}
	}
	
	private Vector3 GetStallAroundPos()
	{
		GameObject cStall = CharaManager.GetSushiStallObject();
		Vector3 vRet = GlobalParam.vZero;
		
		if (cStall != null && MapManager.s_cInstance != null)
		{
			Vector3 vStallPos = cStall.transform.position;
			
			const float CircleRadians = 1.6929694f;
			const float fRange = 6f;
		
			int nSafeCount = 0;

			float fDigree = 0;
			while (true)
			{
				vRet = vStallPos;
				// Each try advances the shared counter by a fixed angle step, so successive
				// enemies spread around the stall.
				fDigree = s_nAroundStallCount * CircleRadians;
				vRet.x += Mathf.Cos(fDigree) * fRange;
				vRet.z += Mathf.Sin(fDigree) * fRange;
				s_nAroundStallCount++;
				
				nSafeCount++;
				
				// After 11 tries, the last point is returned even if it is not walkable. With no
				// stall or map, the zero vector is returned.
				if (nSafeCount > 10)
				{
					break;
				}
				
				if (MapManager.s_cInstance.CheckWalkAble(vRet))
				{
					break;
				}
			}
		}
		
		return vRet;
	}
	
	private int GetNearSeat()
	{
		GameObject cStall = CharaManager.GetSushiStallObject();
		if (cStall != null)
		{
			SushiStall cSushiStall = cStall.GetComponent<SushiStall>();
			if (cSushiStall != null)
			{
				int nRet = -1;
				float fDiff = float.MaxValue;
				float fTmp = float.MaxValue;
				
				{
					int nNum = cSushiStall.GetSeatCount();
					Vector3 vDiff;
					for (int i = 0; i < nNum; i++)
					{
						// Nearest free seat by XZ distance, or -1 when all seats are taken.
						if (cSushiStall.IsSeatSat(i) == false)
			            {
							vDiff = cSushiStall.GetSeatPos(i) - m_vPos;
							fTmp = UtilMath.GetLengthSQXZ(ref vDiff);
							if (fTmp < fDiff)
							{
								fDiff = fTmp;
								nRet = i;
							}
						}
					}
				}
				
				return nRet;
			}
		}
		
		return -1;
	}
	
	private bool SitSeat(int nIndex)
	{
		if (nIndex < 0)
		{
			return false;
		}
		
		GameObject cStall = CharaManager.GetSushiStallObject();
		if (cStall != null)
		{
			SushiStall cSushiStall = cStall.GetComponent<SushiStall>();
			if (cSushiStall != null)
			{
				// Rejects out-of-range or taken seats. Otherwise registers the seat and starts the
				// sit pose.
				if (nIndex < cSushiStall.GetSeatCount() && cSushiStall.IsSeatSat(nIndex) == false)
				{
					cSushiStall.SeatOnChara(nIndex, this);
					SetAction(CharaActionID.m_nACT_SIT, true);
					UpdateAction();
					
					return true;
				}
			}
		}
		
		return false;
	}
	
	/* ターゲットがいない、ターゲットがいる場合は生きているかどうか */
	private bool IsTargetDead()
	{
		// No target counts as dead.
		if (m_cAITarget == null)
		{
			return true;
		}
		
		if (m_cAITarget.gameObject == m_cPlayer)
		{
			return m_cPlayerChara.IsDead();
		}
		
		if (m_cAITarget.gameObject == CharaManager.GetSushiStallObject())
		{
			// The stall is down at life 0 or less.
			return GameParam.GetSushiStallLife() <= 0;
		}

		for (int i = 0; i < m_listAttackTarget.Count; i++)
		{
			if (m_listAttackTarget[i].gameObject == m_cAITarget.gameObject)
			{
				if (m_listAttackTarget[i].charaBase != null)
				{
					return m_listAttackTarget[i].charaBase.IsDead();
				}
				break;
			}
		}
		
		// The enemy house is never treated as dead.
		if (m_cAITarget.gameObject.GetComponent<ObjectEnemyHouse>() != null)
		{
			return false;
		}
		
		if (m_cAITarget.gameObject.GetComponent<ObjectStrongPoint>() != null)
		{
			int nStrength = m_cAITarget.gameObject.GetComponent<ObjectStrongPoint>().m_nStrength;
			
			// A strong point counts as gone when its strength no longer matches what the target
			// type aims at.
			switch (m_nCurTargetType)
			{
				case ENEMYTARGET_TYPE.eHOUSE:
				{
					return nStrength != 2;
				}
				case ENEMYTARGET_TYPE.eENEMYBASE:
				{
					return nStrength != 3;
				}
				case ENEMYTARGET_TYPE.eENEMYBASE_RUBBLE:
				{
					/* 設置物の耐久力が0撃破された時にターゲットを変更 */
					return nStrength == 2;
				}
				case ENEMYTARGET_TYPE.eRUBBLE:
				{
					return nStrength != 1;
				}
				case ENEMYTARGET_TYPE.eHOUSE_RUBBLE:
				{
					/* 設置物の耐久力が0撃破された時にターゲットを変更 */
					return nStrength == 3;
				}				
			}
			
			return false;
		}
	
		// An object that none of the checks above recognize counts as dead.
		return true;
	}

	public override void StartAttackBall(MotionData cMotionData = null)
	{
		if (m_cObjectAttack != null && m_cGameObject != null)
		{
			// Needs both an attack object and a game object; otherwise nothing starts.
			m_cObjectAttack.StartAttack(this, cMotionData);
			StartAttackBallEffect();
		}
	}

	/*!
 	 *  回転を求める
 	 *	敵が向くべき方角
	 */
	private Vector3 CulcRotation(Vector3 vToPos, float fRotSpeed)
	{		
		/* フレームレートに対して一定の回転位置に補間 */
 		float fRot = fRotSpeed * GlobalParam.s_DeltaTime;
		
		/* 敵の正面方向 */
		Vector3 vFromPos = m_cGameObject.transform.forward;
		
		/* vToPosは、到達させるターゲットの位置 */
	    Vector3 vDiff    = vToPos - m_vPos;
			
		/* 向くべき方向と、現在向いている方向の角度 */
		float fAngle = Vector3.Angle(vFromPos, vDiff);

		/* 1回の移動距離より差が少なければ */
		if (fAngle < fRot)
		{
			/* 代入でいい */
			vFromPos = vToPos - m_vPos;
		}
		else
		{
			/* 1回の移動距離より差が大きいので補正をかける */
			float f = fRot / fAngle;
			// The turn is capped at fRotSpeed × delta time. Example: 360° per second at 1/60 s
			// allows 6°, so a 30° gap lerps by 0.2. The result is not normalized, and callers
			// normalize it.
			vFromPos = Vector3.Lerp(vFromPos, vDiff.normalized, f);
		}
		
		return vFromPos;
	}

    public override void StartJumpEnemy( ref Vector3 vJump )
    {
		// Both branches enter eCUT_IN, which UpdateJumpStart handles. A boss plays its entry
		// music, cut-in and enter animation; other enemies jump instead.
		if (m_cParamDB.GetBossFlag() != 0)
		{
			SoundManager.EasyPlayBGM(SoundLabel.BGM.BATTLE_EVENT_01);
			CharaManager.StartBossCutIn(this);
			SetAction(CharaActionID.m_nACT_BOSS_ENTER, true);
			m_eStatus = ECHARA_STATUS.eCUT_IN;
		}
		else
		{
			m_vJump = vJump * 0.04f;
			m_eStatus = ECHARA_STATUS.eCUT_IN;
		}
	}
}
