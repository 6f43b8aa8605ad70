/*
 * Drives the player character each frame by reading tilt input from ActionCamera, moving it
 * through a CharacterController and choosing its motion, while shared player flags in CharaUtil
 * carry attack, damage, skill and UI requests in and out. Update picks one branch by status and
 * action: death, cut-in, forced stop, active skill, dodge, holding, then idle, damage or
 * knockback. Falling, floor hazards, critical rolls, the chain of chasing shop characters and the
 * swap to no-silhouette materials are handled here too. Start must run before Update, because it
 * fetches the CharacterController and the player and weapon data that most methods read.
 */
using UnityEngine;

public class CharaPlayer : CharaBase
{
	/// <summary>
	/// Only STEP_00 is used in the code shown, as the zero value for the float fall timer.
	/// </summary>
	private const int STEP_00	= 0;
	private const int STEP_01	= 1;
	private const int STEP_02	= 2;
	private const int STEP_03	= 3;

	private	CharaPlayerData			m_cPlayerDB;
	private	CharacterController		m_cCharaController;
	private	EWEAPON_TYPE			m_eWeaponType;
	private WeaponDB				m_cWeaponDB;
	private	GameObject				m_cWeaponGameObj;
	private Transform				m_cWeaponEffectPos;
	private Material[]				m_cNoSilMaterials;
	private Material[]				m_cBaseMaterials;
	/// <summary>
	/// Fixed five slots, filled from index 0 with no gaps; m_nChaseListNum is the number of slots
	/// in use.
	/// </summary>
	private CharaShop[]				m_acChaseList			= new CharaShop[ 5 ];
	private int						m_nChaseListNum;
	private Transform				m_cAutoTargetTrans;		// 通常攻撃時に使う自動で狙う対象
	private bool					m_bAutoTargetInit;		// 自動で狙う対象を初期化したかどうか

	private bool					m_bDamageEffect			= false;

	//-------------------
	// work
	private int						m_nActiveSkillUI = 0;
	/// <summary>
	/// Chain stage for the second-phase skill: 0 none, 1 first skill done, 2 waiting and running, 3
	/// finishing attack. Any nonzero value keeps IsActionSkill true.
	/// </summary>
	private int						m_nActiveSkillChain = 0;
	private int						m_nCriticalPower = 0;
	private int						m_nSkillPower = 0;
	/// <summary>
	/// Holds 1, 2 or 3 (attack, defense or speed) while the buff timer runs, and goes back to 0
	/// when it expires.
	/// </summary>
	private int						m_nPowerUpSkillKind = 0;	// パワーアップスキル発動中の効果種類

	/// <summary>
	/// Movement rate and swing rate are shares of CharaManager.GetAcceleScaleMax(), so about 0 to
	/// 1, and they set the critical level in CheckCritical.
	/// </summary>
	private float					m_fPlayerMoveRate;
	private float					m_fPlayerRotRate;
	private float					m_fKnockBackPower;
	private float					m_fFoorEffectTime = 0.0f;
	private	float					m_fAutoTargetTime = 0.0f;
	private	float					m_fPowerUpSkill = 0.0f;	// パワーアップスキルの残り時間
	/// <summary>
	/// Grace time in seconds before an airborne player starts to drop. It is reset to 0.4 on normal
	/// ground and to 0 on a cracked floor.
	/// </summary>
	private	float					m_fFallTime;
	/// <summary>
	/// Upward step per frame while jetting; it shrinks by 0.001 times the time scale each frame
	/// until it reaches zero.
	/// </summary>
	private	float					m_fJetFallY = 0.0f;
	/// <summary>
	/// Keeps the walk motion going for 0.3 seconds after input stops.
	/// </summary>
	private	float					m_fInputTime = 0.0f;
	private	float					m_fFallSafetyTime = 0.0f;	// 落下セーフティー
	private	float					m_fDodgeTime = 0.0f;	// 回避継続時間
	private float					m_fEulerRotY = 0.0f;
	/// <summary>
	/// Sliding velocity carried between frames on slippery ground, capped at length 0.1.
	/// </summary>
	private Vector3					m_vSkate = GlobalParam.vZero;
	private Vector3					m_vAutoTargetPos = GlobalParam.vZero;	// 自動で狙う対象の座標
	/// <summary>
	/// Hit position used by the forward big attack; UpdateAttackMove pushes it forward by
	/// m_vAttackPosMove each frame.
	/// </summary>
	private Vector3					m_vAttackPos = GlobalParam.vZero;
	private Vector3					m_vAttackPosMove = GlobalParam.vZero;
	private bool					m_bDashEffect = false;
	private bool					m_bJumpSE = false;
	private bool					m_bAttackMove = false;	// 移動攻撃の有効化
	private bool					m_bInhale = false;
	/// <summary>
	/// Tracks whether the weapon is in its shown position, so DrawWeapon applies the 500 offset
	/// only once per hide.
	/// </summary>
	private bool					m_bWeapoDraw = true;

	//-------------------
	// const
	public Vector3 m_vInitPos = GlobalParam.vZero;

	//-------------------
	// method
	public virtual void Start()
	{
		// Resets every per-run work field, because Start is also where the spawn position, the
		// CharacterController and the player data entry are captured. Knockback power comes from
		// the weapon entry: weight × 0.05 × attack offset, then × 0.6 / 10; for example, weight
		// 100 and offset 1 give 5, then 0.3. The elemental attribute comes from the equipped
		// WeaponData instead, and it is left unchanged when that data is null.
		StartBase( ECHARA_TYPE.eMIN );

		m_cPlayerDB = CharaData.EasyGetPlayerData( m_cParamDB );

		// ステータス設定
		m_nLife = GameParam.GetActionPlayerLife();

		m_fEulerRotY = 0.0f;

		m_cCharaController = m_cGameObject.GetComponent<CharacterController>(); 

		m_fFoorEffectTime = 0.0f;
		m_fAutoTargetTime = 0.0f;
		m_fPowerUpSkill = 0.0f;
		m_nPowerUpSkillKind = 0;
		m_bAttackMove = false;
		m_bInhale = false;

		m_fJetFallY = 0.0f;

		m_fFallTime = 0.4f;
		m_fInputTime = 0.0f;

		m_fFallSafetyTime = 0.0f;
		m_fDodgeTime = 0.0f;

		m_vSkate = GlobalParam.vZero;
		m_vAutoTargetPos = GlobalParam.vZero;
		m_vAttackPos = GlobalParam.vZero;
		m_vAttackPosMove = GlobalParam.vZero;
		m_bAutoTargetInit = false;
		m_cAutoTargetTrans = null;
		m_cWeaponGameObj = null;
		m_bJumpSE = false;
		m_bDashEffect = false;
		m_bWeapoDraw = true;

		m_bDamageEffect = false;
		m_vInitPos = m_cGameObject.transform.position;

		CharaUtil.SetPlayerAttackWaitMax( m_cParamDB.ArWitA[ 0 ] );

		WeaponManager cWeaponManager = WeaponManager.s_cInstance;
		if( cWeaponManager != null ) {
			if( m_cPlayerDB != null ) {
				m_cWeaponDB = cWeaponManager.GetWeaponDB( m_cPlayerDB.GetWeaponID() );
			}
			if( m_cWeaponDB != null ) {
				m_eWeaponType		= ( EWEAPON_TYPE )m_cWeaponDB.GetWeaponType();
				m_eDamageSE			= ( SoundLabel.SE )m_cWeaponDB.GetDamageSEID();
				float fWeaponWeight	= m_cWeaponDB.GetWeight() * 0.05f * m_cWeaponDB.GetAttackOffset();
				m_fKnockBackPower	= 0.6f * fWeaponWeight / 10.0f;
			}
		}

		WeaponData	cWeaponData	= GameParam.GetActionPlayerWeapon();
		if( cWeaponData != null ) {
			m_nAttribute = cWeaponData.GetAttributes();
		}
	}

	/// <summary>
	/// Applies the computed stats only for player IDs above zero; any other entry keeps the values
	/// set in Start. Skill 1 is set up after skill 0, so when both skills share a kind, skill 1's
	/// value stays in GameParam.
	/// </summary>
	public override void InitPlayerOffset()
	{
		if( m_cParamDB != null && m_cParamDB.GetPlayerID() > 0 ) {	// 本番プレイヤのとき
			SetAttack( CharaData.CalcPlayerAttack() );
			SetDefense( CharaData.CalcPlayerDefense() );
			SetLifeMax( CharaData.CalcPlayerLifeMax() );
			SetLife( GetLifeMax() );
			SetSkillPower( CharaData.CalcPlayerSkillPower() );
			SetCriticalPower( CharaData.CalcPlayerCritical() );
			InitActiveSkillPowerUp( 0 );
			InitActiveSkillPowerUp( 1 );
			// 武器の成長度込みの振りに関するパラメータ設定
			WeaponData	cWeaponData	= GameParam.GetActionPlayerWeapon();
			if( cWeaponData != null ) {
				// 武器のDBを取得
				WeaponManager	cWeaponManager	= WeaponManager.s_cInstance;
				if( cWeaponManager != null ) {
					m_cWeaponDB		= cWeaponManager.GetWeaponDB( cWeaponData.GetID() );
				}
				// 成長度が0で強くならないと最低値が1になるように防止
				float	fGrowUp	= GameParam.GetScalePlayerGrowUp( (int)GameDefine.TYPE_STATUS.eVIBRATION_SWING );
				// With a growth factor of 0, the swing and hit distances would be multiplied down
				// to zero, so 0 is treated as the neutral factor 1.
				if( fGrowUp == 0.0f ) {
					fGrowUp = 1.0f;
				}

				if( m_cWeaponDB != null ) {
					CharaUtil.SetupPlayerSwingDis( m_cWeaponDB.GetSwingDistance() * fGrowUp );
					CharaUtil.SetupPlayerHitDis( m_cWeaponDB.GetHitDistance() * fGrowUp );
					CharaUtil.SetPlayerHitDisOffset( 1.0f );
					CharaUtil.SetPlayerAttackScale( 1.0f );
				}
			}
		}
	}

	/// <summary>
	/// Writes one active skill's strength into GameParam. Attack and speed are stored as
	/// multipliers (value 0.2 becomes 1.2), while defense and heal are stored raw. IDs other than 0
	/// and 1, locked skills and kinds outside 1 to 4 change nothing.
	/// </summary>
	private void InitActiveSkillPowerUp( int nSkillID )
	{
		if( nSkillID != 0 && nSkillID != 1 ) {
			return;
		}

		if( GameParam.IsUnlockActiveSkill( nSkillID ) == true ) {
			CharaPlayerData	cPlayerData	= CharaData.EasyGetPlayerData( m_cParamDB );
			if( cPlayerData == null ) {
				return;
			}

			int	nSkillKind   = cPlayerData.GetActiveSkill01Kind();
			float	fSkillValue  = cPlayerData.GetActiveSkill01KindValue();
			if( nSkillID == 1 ) {
				nSkillKind   = cPlayerData.GetActiveSkill02Kind();
				fSkillValue  = cPlayerData.GetActiveSkill02KindValue();
			}
			switch( nSkillKind ) {
			case 1:		// 攻撃力UP
				GameParam.SetActiveSkillAttackUp( fSkillValue + 1.0f );
				break;
			case 2:		// 防御力UP
				GameParam.SetActiveSkillDefenseUp( fSkillValue );
				break;
			case 3:		// 移動速度UP
				GameParam.SetActiveSkillSpeedUp( fSkillValue + 1.0f );
				break;
			case 4:		// HP回復
				GameParam.SetActiveSkillHeal( fSkillValue );
				break;
			}
		}
	}

	/// <summary>
	/// Moves through the CharacterController in sub-steps so that no single step is longer than the
	/// capsule radius on X or Z. Y does not count toward the split. For example, with radius 0.5
	/// and x = 1.2: 1.2 becomes 0.6 and then 0.3, so the move runs as 4 steps of a quarter each.
	/// </summary>
	public override void AddPos( ref Vector3 vAdd )
	{
		if( vAdd.x != 0.0f || vAdd.z != 0.0f || vAdd.y != 0.0f ) {
			// 移動先の距離によっては、１フレームでカプセルの移動距離分を超えて、引っ掛かりが発生したりすの
			// で、１フレームの移動ベクトルを半分にして、２回移動するようにする。
			float fMoveScale = 1.0f;
			int   nMoveCount = 1;

			// 移動距離が大きいほど移動回数を多くするようにする。
			// １回の移動距離がカプセルの半径以下に収まるまで繰り返す
			float fDist = System.Math.Max(
				System.Math.Abs( vAdd.x ), System.Math.Abs( vAdd.z ) );
			while( fDist > m_cCharaController.radius ) {
				fDist /= 2.0f;
				fMoveScale /= 2.0f;
				nMoveCount *= 2;	// 移動回数２倍
			}
	
			// 算出した回数分、移動する
			for( int i = 0; i < nMoveCount; ++i ) {
				// On a free move, m_vPos advances by the step. On any collision it is resynced to
				// the transform, which the controller has already placed.
				if( m_cCharaController.Move( vAdd * fMoveScale ) == CollisionFlags.None ) {
					m_vPos += vAdd * fMoveScale;
				} else {
					m_vPos = m_cGameObject.transform.position;
				}
			}
		}
	}

	/// <summary>
	/// The attack, condition and UI timers run first, even when the player is dead or in a cut-in.
	/// Only one special branch runs per frame, in this priority order. The eMOVE status runs
	/// knockback and fall only, so auto-targeting, motion choice and colour are skipped that frame.
	/// </summary>
	public virtual void Update()
	{
		if( m_bSkip ) {
			return;
		}

		UpdateAttackTimePlayer();
		UpdateCondition();
		CharaUtil.UpdatePlayerAttackWait();					// 攻撃の間隔カウントダウン
		CharaUtil.UpdatePlayerAttackVariationTime();		// 攻撃後のコンボタイムカウントダウン

		CharaUtil.UpdatePlayerUI( m_nLife, m_nLifeMax );

		if( m_eStatus == ECHARA_STATUS.eDEAD ) {
			// 死んだとき
			UpdateDead();
			return;
		}
		if( m_eStatus == ECHARA_STATUS.eVIEWER || 
			m_eStatus == ECHARA_STATUS.eCUT_IN ) {
			UpdateCutIn();
			return;
		} else if( m_eStatus == ECHARA_STATUS.eFORCE_STOP ) {
			UpdateForceStop();
			return;
		} else if( IsActionSkill() == true ) {
			// スキル時
			UpdateSkillAction();
			return;
		} else if( IsDodge() == true ) {
			// 回避時
			UpdateDodge();
			return;
		} else if( IsHoldSushi() == true ) {
			// イベント時
			UpdateHoldSushi();
			return;
		}

		if( m_eStatus == ECHARA_STATUS.eIDLE ) {
			MovePlayer();
		} else if( m_eStatus == ECHARA_STATUS.eDAMAGE ) {
			UpdateDamage();
		} else if( m_eStatus == ECHARA_STATUS.eMOVE ) {
			UpdateKnockBack();
			UpdateFall();
			return;
		}

		UpdateAutoTargetNormal();
		PlayerMotion();
		UpdateFall();
		UpdateColor();
	}

	/// <summary>
	/// Input becomes motion at 0.008 per unit of tilt per time-scale unit. For example, a tilt of x
	/// = 10 at time scale 1 gives vAdd.x = -0.08. The step is computed before the force-stop, stun
	/// and controller checks, but is applied only after them.
	/// </summary>
	private void MovePlayer()
	{
		float fMoveScale	= GetPlayerMoveScale();
		Vector3 vAdd;
		Vector2 vAccele	= ActionCamera.GetAccele() * fMoveScale;
		float fAcceleDis	= ActionCamera.GetAcceleDis() * fMoveScale;
		float fAccelMax		= CharaManager.GetAcceleScaleMax() ;
		vAdd.x = -vAccele.x * 0.008f * CharaManager.GetTimeScale();
		vAdd.y = 0.0f;
		vAdd.z = -vAccele.y * 0.008f * CharaManager.GetTimeScale();

		// 全キャラクター移動停止
		if( CharaManager.GetAllForceStop() ) {
			m_eStatus = ECHARA_STATUS.eFORCE_STOP;
			return;
		}

		// スタン時
		if( IsConditionStop() ) {
			return;
		}

		if( m_cCharaController == null ) {
			return;
		}

		// Skate = シュバリア効果と凍らせる敵効果を合わせて判定
		// スキルによる状態も判定する
		bool bSkate = CharaUtil.GetPlayerSkate() || IsConditionSlip();
		// Sliding adds 5% of the input to the carried velocity each frame, so a change of
		// direction builds up slowly. The move rate is taken from the length measured before the
		// clamp to 0.1.
		if( bSkate && m_bFall == false ) {
			m_vSkate += vAdd * 0.05f;
			float fSkateLength = UtilMath.GetLength( ref m_vSkate );
			float fSkateMax = 0.1f;
			if( fSkateLength > fSkateMax ) {
				m_vSkate.Normalize();
				m_vSkate = m_vSkate * fSkateMax;
			}
			m_fPlayerMoveRate = fSkateLength / fAccelMax;
			AddPos( ref m_vSkate );
		} else {
			m_vSkate = GlobalParam.vZero;
			m_fPlayerMoveRate = fAcceleDis / fAccelMax;
			AddPos( ref vAdd );
		}

		// 振り幅が最大に行くほど、回数を増やす
		m_fPlayerRotRate	= ActionCamera.GetAcceleDis() / CharaManager.GetAcceleScaleMax();

		// 方向を顔が向く方向に変える
		if( ActionCamera.GetAcceleDis() > 1.0f ) {
			// プレイヤーの現在の向きをベクトル型に
			Vector3		vForward	= new Vector3( 0.0f, 0.0f, 1.0f );

			// プレイヤーの移動ベクトルをベクトル型に
			Vector3		vNormal		= vAdd;
			vNormal.Normalize();
			// プレイヤーの向きと移動ベクトルの角度差を求める
			// だけど acos のように、0°～180°の値をとってしまうので、
			float	fAngle	= Vector3.Angle( vForward, vNormal );
			// 移動ベクトルのX軸が0未満であれば
			if( vNormal.x < 0.0f ) {
				// 左回転確定なので回転を負の値に
				fAngle = -fAngle;
			}
			// この時点で、プレイヤーの向きに対して正面が０°で左右それぞれに指定の移動ベクトルへの角度の値
			// プレイヤーの体の向きはオイラー角だからそのまま使う

			// 入力中はゆっくり向きを変える
			const float	fTURN_DIR_VALUE_NORMAL	= 1.8f * 100.0f;
			// The non-input rate is 180 degrees per time-scale unit, so when input is released the
			// body turns almost at once. While input is held, it turns 5 degrees per step.
			const float	fTURN_DIR_VALUE_JUMP	= 5.0f;
			float	fTurnValue	= fTURN_DIR_VALUE_NORMAL;
			// Angles run from -180 to 180. Facing snaps to the target when the gap is within one
			// step, or within one step of 360. Otherwise it steps the shorter way: from 170 toward
			// -170 with a step of 5, the gap of 340 has a wrapped gap of 20, so it goes to 175.
			// Past 180, the gap reaches 355 or more and it snaps to -170.
			if( ActionCamera.GetInputFlag() ) {
				fTurnValue	= fTURN_DIR_VALUE_JUMP;
			}

			// １フレームの回転しろを決める
			float fAddTurnValue = fTurnValue * CharaManager.GetTimeScale();
			// 対象との角度の差を求める
			float fTargetVal = Mathf.Abs( m_fEulerRotY - fAngle );
			// これ以下なら回転の必要は無い
			if( fTargetVal <= fAddTurnValue || fTargetVal >= ( 360.0f - fAddTurnValue )) {
				// 最適値結果
				m_fEulerRotY = fAngle;
			} else {
				// 左回りか右回りかを判定する必要がある
				if( m_fEulerRotY < fAngle ) {
					// 差の値を求める
					float fLeftVal = Mathf.Abs( m_fEulerRotY + 360.0f - fAngle );
					// 現在値を左まわりのほうで計算したときのほうが小さければ、
					// 負の値で左回りにするように修正
					if( fTargetVal < fLeftVal ) {
						// 角度値をプラスして右回りで回す
						m_fEulerRotY += fAddTurnValue;
					} else {
						m_fEulerRotY -= fAddTurnValue;
					}
				} else if( m_fEulerRotY > fAngle ) {
					float fRightVal = Mathf.Abs( m_fEulerRotY - fAngle - 360.0f );
					if( fTargetVal < fRightVal ) {
						// 角度値をマイナスして左回りで回す
						m_fEulerRotY -= fAddTurnValue;
					} else {
						m_fEulerRotY += fAddTurnValue;
					}
				}
			}
				// オイラー角度で回転させる
			m_cGameObject.transform.rotation = Quaternion.Euler( 0, (int)m_fEulerRotY, 0 );
		}

		// The floor timer starts at 0, so the first tick lands on the first frame on the hazard.
		// After that it repeats every 1.5 seconds while the player stays on it. The damage colour
		// is refreshed every frame.
		if( CharaUtil.GetPlayerDamageFloor() == true ) {
			SetDamageFloorColor();
			m_fFoorEffectTime -= GlobalParam.s_DeltaTime;
			if( m_fFoorEffectTime < 0.0f ) {
				EDAMAGE_FLOOR_TYPE		eDamageFloor	= ObjectManager.EasyGetDamageFloorType();
				ECHARA_ATTACKTYPE		eAttackType		= ECHARA_ATTACKTYPE.eOBJECT_FLOOR;
				if( eDamageFloor == EDAMAGE_FLOOR_TYPE.eDAMAGE_FLOOR_ELECTRIC ) {
					StartFloorCondition( 8, 5, 0.7f );
					eAttackType	= ECHARA_ATTACKTYPE.eOBJECT_FLOOR_ELECTRIC;
				} else if( eDamageFloor == EDAMAGE_FLOOR_TYPE.eDAMAGE_FLOOR_POISON ) {
					StartFloorCondition( 10, 6, 0.3f );
				} else if(
							eDamageFloor == EDAMAGE_FLOOR_TYPE.eDAMAGE_FLOOR_LAVA ||
							eDamageFloor == EDAMAGE_FLOOR_TYPE.eDAMAGE_FLOOR_BURN ) {
					StartFloorCondition( 9, 3, 0.3f );
				}
				// Only the electric floor changes the attack type. Poison, lava and burn floors
				// still hit as a plain floor attack after their condition roll.
				int		nValue			= CharaManager.EasyGetFloorDamage();
				CalcDamage( nValue, eAttackType );
				m_fFoorEffectTime = 1.5f;
			}
		}

		// ダッシュエフェクト
		UpdateDashEffect();
	}

	private void StartFloorCondition( int nConditionID, int nBaseConditionID, float fAvr )
	{
		// The chance is the floor's base rate scaled by the player's multiplier for the base
		// condition. For example, 0.7 × 1.0 gives a 70% chance per tick.
		float	fResult	= fAvr * CharaUtil.GetPlayerSkillConditionAvrage( nBaseConditionID );
		if( Random.value < fResult ) {
			StartCondition( nConditionID );
		}
	}

	/// <summary>
	/// A dash needs the tilt scale near full and a tilt above 70% of the maximum, for example above
	/// 8.4 when the maximum is 12.
	/// </summary>
	private bool IsDash()
	{
		return ActionCamera.GetAcceleScale() > 0.99f &&
			   ActionCamera.GetAcceleDis() > ( CharaManager.GetAcceleScaleMax() * 0.7f );
	}

	/// <summary>
	/// A slow condition takes priority over a slow floor. The floor slowdown applies only when
	/// high-speed mode and the dash effect are both off. The speed buff then multiplies whichever
	/// value was chosen.
	/// </summary>
	private float GetPlayerMoveScale()
	{
		float	fSkateScale	= 1.0f;

		if( IsConditionSlow() ) {
			fSkateScale	= GetConditionSpeed();
		} else if( CharaUtil.GetPlayerSlow() ) {
			if( ActionCamera.GetHiSpeedMode() == false && m_bDashEffect == false ) {
				fSkateScale	= CharaManager.EasyGetSlowFoorScale();
			}
		}

		// スピード強化の有無
		if( IsPowerUpSkill() && GetPowerUpSkillKind() == 3 ) {
			fSkateScale	*= GameParam.GetActiveSkillSpeedUp();
		}

		return fSkateScale;
	}

	public float GetMoveRate()
	{
		return m_fPlayerMoveRate;
	}

	public float GetRotRate()
	{
		return m_fPlayerRotRate;
	}

	/// <summary>
	/// The colour time is 0.5 for every floor type, so it is refreshed each frame the floor is
	/// active.
	/// </summary>
	public void SetDamageFloorColor()
	{
		EDAMAGE_FLOOR_TYPE	eDamageFloor	= ObjectManager.EasyGetDamageFloorType();
		if( eDamageFloor == EDAMAGE_FLOOR_TYPE.eDAMAGE_FLOOR_POISON ) {
			m_vDamageColor		= CharaDefine.PL_COL_POISON;
			m_sColor.m_fTime	= 0.5f;
		} else if( eDamageFloor == EDAMAGE_FLOOR_TYPE.eDAMAGE_FLOOR_ELECTRIC ) {
			m_vDamageColor		= CharaDefine.PL_COL_ELECTRIC;
			m_sColor.m_fTime	= 0.5f;
		} else {
			m_vDamageColor		= CharaDefine.PL_COL_DAMAGE;
			m_sColor.m_fTime	= 0.5f;
		}
	}

	/// <summary>
	/// Invulnerability is set again on every damage frame, so the 2.0 or 0.5 seconds count from
	/// when the pushback ends. The push decays by 0.9 each frame and ends when the squared XZ
	/// length is below 0.001. For example, 0.3 falls below about 0.0316 after 22 frames. A downed
	/// player keeps the fall action instead of being stopped.
	/// </summary>
	private void UpdateDamage()
	{
		if( m_cCharaController == null ) {
			return;
		}

		bool bDown	= IsDown();

		// ダウン時は無敵時間を長くする
		if( bDown ) {
			m_fNoDamage	= 2.0f;
			ActionCamera.ForceStop();
		} else {
			m_fNoDamage	= 0.5f;
		}

		DamageResetCondition();

		CharaUtil.ResetPlayerPowerCharge();

		AddPos( ref m_vForceMove );
		m_vForceMove = m_vForceMove * 0.9f;
		float fLength = UtilMath.GetLengthSQXZ( ref m_vForceMove );
		if( m_bDamageEffect == false ) {
			EffectUtil.DamageEffect( m_cGameObject.transform, this );
			m_bDamageEffect = true;
		}
		if( fLength < 0.001f ) {
			if( bDown == false ) {
				ActionStop();
			}
			EffectUtil.HideDamageEffect();
			m_bDamageEffect = false;
			m_eStatus		= ECHARA_STATUS.eIDLE;
		}
	}

	public bool IsDown()
	{
		return( GetAction() == CharaActionID.m_nACT_FALL );
	}

	/// <summary>
	/// Runs while the status is eMOVE. The attack motion that matches the current combo step is
	/// applied again each frame until CharaUtil reports that the knockback time has run out.
	/// </summary>
	private void UpdateKnockBack()
	{
		if( m_cCharaController == null ) {
			return;
		}

		AddPos( ref m_vForceMove );
		m_vForceMove = m_vForceMove * 0.9f;
		// ノックバック時間更新＆終了判定
		if( CharaUtil.UpdateKnockbackTime() ) {
			ActionStop();
			m_eStatus = ECHARA_STATUS.eIDLE;
		} else {
			// 継続の場合には攻撃バリエーションに応じたアクション
			switch( CharaUtil.GetPlayerAttackVariations() ) {
			case 0:
				ActionAttack();
				break;
			case 1:
				ActionAttack2();
				break;
			case 2:
				ActionAttack3();
				break;
			default:
				ActionAttack();
				break;
			}
		}
	}

	/// <summary>
	/// Sets the action from input and pending requests. Later calls override earlier ones: attack
	/// after movement, then damage, then rocket, then death. The attack, damage and running flags
	/// are cleared at the end, so each of these requests lasts only one frame. The skill requests
	/// are consumed as they are read.
	/// </summary>
	private void PlayerMotion()
	{
		float 	fAcceleDis;
		fAcceleDis = ActionCamera.GetAcceleDis();

		bool bRunning = false;

		bool bFinishMotion	= IsAnimationFinish();
		int	nNowAction		= GetAction();

		UpdateNoDamage( nNowAction );

		if( IsConditionStop() ) {
			m_fInputTime = 0.0f;
			UpdatePlayerAction();
			return;
		}

		if( fAcceleDis > 1.0f ) {
			bRunning = true;
			if( ActionCamera.GetInputFlag() ) {
				// 入力されている間は移動モーション
				SetAction( CharaActionID.m_nACT_WALK, bFinishMotion );
				m_fInputTime = 0.3f;
			} else {
				// 移動慣性が小さいときは走りモーション
				if( fAcceleDis < 3.0f ) {
					// Below 3 the run motion is chosen, and at 3 or more the walk motion, as the
					// ids stand.
					SetAction( CharaActionID.m_nACT_RUN, bFinishMotion );
				}
				// 移動慣性の値によるモーション
				else {
					SetAction( CharaActionID.m_nACT_WALK, bFinishMotion );
				}
				m_fInputTime = 0.0f;
			}
		} else {
			// 移動させる量が０の場合は少しの間持続させる
			m_fInputTime -= GlobalParam.s_DeltaTime;
			if( m_fInputTime > 0.0f ) {
				SetAction( CharaActionID.m_nACT_WALK, bFinishMotion );
			} else {
				m_fInputTime = 0.0f;
				// 停止アニメーション
				ActionStop( bFinishMotion );
			}
		}

		if( CharaUtil.GetPlayerSkill( 0 ) == true ) {
			CharaUtil.SetPlayerSkill( 0, false );
			ActionSkill( 0, true );
		}
		if( CharaUtil.GetPlayerSkill( 1 ) == true ) {
			CharaUtil.SetPlayerSkill( 1, false );
			ActionSkill( 1, true );
		}

		// 攻撃してきたとき
		if( CharaUtil.GetPlayerAttack() ) {
			// The combo step advances before it is read, so each request moves to the next
			// variation. Any value other than 1 or 2 falls back to the first attack.
			CharaUtil.NextPlayerAttackVariations();
			switch( CharaUtil.GetPlayerAttackVariations() ) {
			case 0:
				ActionAttack();
				break;
			case 1:
				ActionAttack2();
				break;
			case 2:
				ActionAttack3();
				break;
			default:
				ActionAttack();
				break;
			}
		} else {
			// 攻撃していないときは攻撃バリエーションをリセットしておく
			CharaUtil.ResetPlayerAttackVariations();
		}

		UpdatePlayerDamage();

		// 空中にいる時
		if( m_fJetFallY > 0.0f ) {
			SetAction( CharaActionID.m_nACT_ROCKET, true );
		}
		// 落下状態の時
		if( m_bFall ) {
			SetAction( CharaActionID.m_nACT_ROCKET, true );
		}

		// 死んだ？
		if( m_nLife <= 0 ) {
			SoundManager.EasyPlaySE( SoundLabel.SE.COLLAPSE01, GetGameObject(), true, 0.0f );
			SetAction( CharaActionID.m_nACT_DEAD, true );
		}

		UpdatePlayerAction();

		// UIアニメ用のパラメータ設定
		CharaUtil.SetPlayerRunning( bRunning );
		CharaUtil.SetPlayerAttack( false );
		CharaUtil.SetPlayerDamageFlag( false );
	}

	/// <summary>
	/// A knock-down forces the fall action. A pending damage vector is copied into the pushback and
	/// the power charge is cleared. The status moves to eDAMAGE only while life is above zero,
	/// which leaves the death handling in PlayerMotion.
	/// </summary>
	private void UpdatePlayerDamage()
	{
		if( CharaUtil.GetPlayerDamageFlag() == true ) {
			if( CharaUtil.GetPlayerDownFlag() ) {
				ForceActionDown();
				ActionCamera.ForceStop();
				CharaUtil.SetPlayerDownFlag( false );
			}
			m_vForceMove = CharaUtil.GetPlayerDamageVector();
			CharaUtil.ResetPlayerPowerCharge();
			// 死んでない時はノックバック
			if( m_nLife > 0 ) {
				BattleUIManager.ShowPlayerAnim( EPLAYERINFO_ANIM_TYPE.ePLAYER_DAMAGE );
				m_eStatus = ECHARA_STATUS.eDAMAGE;
			}
		}
	}

	/// <summary>
	/// The timer never goes below zero, so m_fNoDamage &gt; 0 is a direct invulnerability test.
	/// </summary>
	private void UpdateNoDamage( int nNowAction )
	{
		// ダメージ無効時間
		if( m_fNoDamage > 0.0f ) {
			// Invulnerability above 10 seconds comes from dodging (it is set to 20). It is dropped
			// right away once the action is back to walking or a lower id, so leftover dodge
			// invulnerability doesn't carry into normal play.
			if( m_fNoDamage > 10.0f && nNowAction <= CharaActionID.m_nACT_WALK ) {
				m_fNoDamage = 0.0f;
			}
			m_fNoDamage -= GlobalParam.s_DeltaTime;
			if( m_fNoDamage < 0.0f ) {
				m_fNoDamage = 0.0f;
			}
		}
	}

	/// <summary>
	/// A player who is already down passes through idle, with one motion update, before the fall
	/// action is set again. This way a repeated knock-down is set as a change of action, not the
	/// same id twice.
	/// </summary>
	private void ForceActionDown()
	{
		if( GetAction() == CharaActionID.m_nACT_FALL ) {
			SetAction( CharaActionID.m_nACT_IDLE, true );
			if( m_cCharaMotion != null ) {
				m_cCharaMotion.Update();
			}
		}
		SetAction( CharaActionID.m_nACT_FALL, true );
	}

	/// <summary>
	/// Needs SetWeaponGameObj to have found the effect joint. SetAttackTime(0) also zeroes the
	/// auto-target timer, so one hit on an object ends the current swing.
	/// </summary>
	public int ExecObjectAttack()
	{
	    int		nDamage	= CalcAttack( this ); 
		
		Vector3 vPos	= m_cWeaponEffectPos.position;
		EffectUtil.AttackEnemyHouse( ref vPos );
		CharaUtil.SetPlayerHitAction();					// ヒットしたときのアクション指定
		SetAttackTime( 0.0f );	// 攻撃判定を終了する

		return nDamage;
	}

	private bool CheckMapFall()
	{
		MapManager cMap = MapManager.s_cInstance;
		if( cMap != null ) {
			if( cMap.CheckFall( m_vPos ) ) {
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// The weapon is not hidden here, but the dash effect is, because the dead branch returns
	/// before MovePlayer would hide it.
	/// </summary>
	private void UpdateDead()
	{
		// 死んだとき
		SetAction( CharaActionID.m_nACT_DEAD, true );		// 崩れるアクションにしておく
		UpdateDashEffect( false );
		UpdatePlayerAction();
		UpdateColor();
	}

	/// <summary>
	/// Starts and hides the effect only on a change of state, so it can be called every frame.
	/// Passing false hides it whatever the tilt.
	/// </summary>
	private void UpdateDashEffect( bool bEffectFlag = true )
	{
		if( IsDash() && bEffectFlag ) {
			if( m_bDashEffect == false ) {
				EffectUtil.StartPlayerDash();
				m_bDashEffect = true;
			}
		} else {
			if( m_bDashEffect ) {
				EffectUtil.HidePlayerDash();
				m_bDashEffect = false;
			}
		}
	}

	/// <summary>
	/// Handles three cases: a jet lift, the air-time grace then a drop, and landing on ground or a
	/// cracked floor. m_bFall is cleared first and becomes true only after the player drops below y
	/// = 0. The recovery check at the end runs after any of these branches.
	/// </summary>
	private void UpdateFall()
	{
		bool bPrevGround	= IsGround();
		bool bCrackFloor		= CharaUtil.GetPlayerCrack();
		m_bFall = false;

		// フライトのジェット中
		if( m_fJetFallY > 0.0f ) {
			Vector3	vJetFall = GlobalParam.vZero;
			vJetFall.y = m_fJetFallY;
			// A lift of 0.1, as set by SetEnableObjectJetup, shrinks by 0.001 each frame, which
			// gives about 100 frames and a total rise of about 5 units at time scale 1.
			m_fJetFallY -= ( 0.001f * CharaManager.GetTimeScale() );
			AddPos( ref vJetFall );
			m_fFallTime = STEP_00;
			m_vForceMove = GlobalParam.vZero;
		} else if( bPrevGround == false && bCrackFloor == false ) {
			m_fFallTime -= GlobalParam.s_DeltaTime;
			if( m_fFallTime < STEP_00 ) {
				m_fFallTime = STEP_00;
				// 完全に落ちる
				Vector3 vUnder = GlobalParam.vZero;
				vUnder.y = -0.1f * CharaManager.GetTimeScale();
				AddPos( ref vUnder );
				if( m_vPos.y < 0.0f ) {
					// 落ちカメラにする
					ActionCamera.ForceStop();
					m_vForceMove	= GlobalParam.vZero;
					m_bFall			= true;
				}
				ChangeNoSilhouette();
				PlayFallSound( m_vPos.y );
			} else {
				if( m_bJumpSE == false ) {
					SoundManager.EasyPlaySE( SoundLabel.SE.JUMP01, GetGameObject(), true, 0.0f );
					m_bJumpSE = true;
				}
				// 少し浮き上がる
				Vector3 vPos = m_vPos;
				// During the grace time the player rises by 0.1 per frame, up to a height of 0.7,
				// before dropping.
				vPos.y += ( 0.1f * CharaManager.GetTimeScale() );
				if( vPos.y > 0.7f ) {
					vPos.y = 0.7f;
				}
				SetPos( ref vPos );
			}
		} else {
			m_fFallSafetyTime = 0.0f;
			// Landing is handled only near the floor (below 0.2). The player is then placed at
			// exactly y = 0, and the landing sound plays if a jump sound played before.
			if( m_vPos.y < 0.2f ) {
				if( m_bJumpSE == true ) {
					SoundManager.EasyPlaySE( SoundLabel.SE.LAND01, GetGameObject(), true, 0.0f );
					m_bJumpSE = false;
				}
				// 最終着地
				Vector3 vPos = m_vPos;
				vPos.y = 0.0f;
				SetPos( ref vPos );
			}
			if( bCrackFloor == true ) {
				m_fFallTime = STEP_00;
			} else {
				m_fFallTime = 0.4f;
			}
			ChangeNoSilhouette( false );
		}

		if( m_bFall ) {
			m_fFallSafetyTime += GlobalParam.s_DeltaTime;
		}

		// 落下？
		if( m_vPos.y < -10.0f || m_fFallSafetyTime > 3.0f ) {
			// Recovery runs below y = -10, or after 3 seconds of m_bFall. The player is moved to
			// the nearest floor and takes 20 fall damage. The chasing characters are released
			// first.
			MapManager cMap = MapManager.s_cInstance;
			Vector3	vMyPos	= m_vPos;
			if( cMap != null ) {
				cMap.NearestFloor( ref vMyPos );
			}
			SetPos( ref vMyPos );
			m_bFallSound		= false;
			m_fFallSafetyTime	= 0.0f;
			ChangeNoSilhouette( false );
			ActionCamera.ForceStop();
			StartPanicAll();
			ResetDamageColor();
			CalcDamage( 20, ECHARA_ATTACKTYPE.eFALL );
			if( IsDead() == false ) {
				EffectUtil.RecastEffect( m_cGameObject.transform, this );
			} else {
				// 全滅はしない
				SetLife( 1 );
				// A fall never kills: at zero life, life is set back to 1 and the player returns
				// to idle.
				m_eStatus = ECHARA_STATUS.eIDLE;
			}
			CharaManager.SetAllStopEnemy( 60 );
			GameParam.SetResultPlayerFall( true );
		}

		// キャラコンの肌の制約を受けて移動を制限されることがあるので、落下中は中心をずらしておく
		if( m_cCharaController != null ) {
			if( m_bFall ) {
				Vector3 vCenter			= m_cCharaController.center;
				vCenter.y				= 100.0f;
				m_cCharaController.center	= vCenter;
			} else {
				Vector3 vCenter			= m_cCharaController.center;
				vCenter.y				= 0.8f;
				m_cCharaController.center	= vCenter;
			}
		}
	}

	/// <summary>
	/// The mesh comes from CharaManager, not from this object, and the result is null when there is
	/// no manager.
	/// </summary>
	public override SkinnedMeshRenderer GetRenderer()
	{
		CharaManager cChara = MonoBehaviourSingleton<CharaManager>.Instance;

		if( cChara != null ) {
			return cChara.GetMeshBackerRenderer();
		}

		return null;
	}

	private void UpdateCutIn()
	{
		UpdatePlayerAction();
		UpdateColor();	//<! 毒とかのやつ
	}

	private void UpdateForceStop()
	{
		ActionStop();
		UpdateFall();
		UpdatePlayerAction();
		UpdateColor();	//<! 毒とかのやつ
	}

	/// <summary>
	/// When the motion reports a change of action, the weapon is shown again before the new action
	/// updates, which undoes any hide done by the previous action.
	/// </summary>
	private void UpdatePlayerAction()
	{
		if( m_cCharaMotion != null ) {
			if( m_cCharaMotion.IsChangeAction() ) {
				EndPlayerAction();
			}
		}
		UpdateAction();
	}

	private void EndPlayerAction()
	{
		DrawWeapon( true );
	}

	public float GetEulerRotY()
	{
		return m_fEulerRotY;
	}

	/// <summary>
	/// When no player data entry is loaded, the three accele getters fall back to fixed values.
	/// </summary>
	public float GetAcceleMax()
	{
		if( m_cPlayerDB != null ) {
			return m_cPlayerDB.GetAcceleMax();
		}
		return 12.0f;
	}

	public float GetAcceleStart()
	{
		if( m_cPlayerDB != null ) {
			return m_cPlayerDB.GetAcceleStart();
		}
		return 0.7f;
	}

	public float GetAcceleAdd()
	{
		if( m_cPlayerDB != null ) {
			return m_cPlayerDB.GetAcceleAdd();
		}
		return 0.01f;
	}

	/// <summary>
	/// Returns 1.0 unless the player's strong condition is the one asked for; this neutral value
	/// applies to both the condition and attribute getters.
	/// </summary>
	public float GetStrongConditionAvr( int nCondition )
	{
		float	fScale	= 1.0f;

		if( m_cPlayerDB != null ) {
			int		nStrongCondition	= m_cPlayerDB.GetStrongCondition();
			if( nStrongCondition == nCondition ) {
				fScale	= m_cPlayerDB.GetStrongConditionAvr();
			}
		}

		return fScale; 
	}

	public float GetPlayerStrongAttrAvrAttack( int nAttr )
	{
		float	fAvr	= 1.0f;

		if( m_cPlayerDB != null ) {
			int		nStrongAttr	= m_cPlayerDB.GetStrongAttr();
			if( nStrongAttr == nAttr ) {
				fAvr	= m_cPlayerDB.GetStrongAttrAvrAttack();
			}
		}

		return fAvr;
	}

	public float GetPlayerStrongAttrAvrDefense( int nAttr )
	{
		float	fAvr	= 1.0f;

		if( m_cPlayerDB != null ) {
			int		nStrongAttr	= m_cPlayerDB.GetStrongAttr();
			if( nStrongAttr == nAttr ) {
				fAvr	= m_cPlayerDB.GetStrongAttrAvrDefense();
			}
		}

		return fAvr;
	}

	public int GetWeaponAttr()
	{
		return m_nAttribute;
	}

	/// <summary>
	/// Base knockback from Start, scaled by the current combo step's power factor.
	/// </summary>
	public float GetPlayerKnockBackPower()
	{
		// プレイヤーのモーションによるの攻撃力補正
		return m_fKnockBackPower * CharaUtil.GetPlayerAttackVariationPower( m_cPlayerDB );
	}

	public bool IsFall()
	{
		return m_bFall;
	}

	/// <summary>
	/// Only true starts a lift; false leaves any lift already running unchanged.
	/// </summary>
	public void SetEnableObjectJetup( bool bFlag )
	{
		if( bFlag ) {
			m_fJetFallY = 0.1f * CharaManager.GetTimeScale();
		}
	}

	/// <summary>
	/// Raises the attack flag, so PlayerMotion plays an attack on the next frame.
	/// </summary>
	public void SetEnableObjectBreak( bool bFlag, ObjectBreak cBreakObj )
	{
		if( bFlag ) {
			if( cBreakObj != null ) {
				CharaUtil.SetPlayerAttack( true );
				cBreakObj.ActionObject();
			}
		}	
	}

	// 武器の振りタイプを返す.
	public EWEAPON_TYPE GetWeaponType()
	{
		return m_eWeaponType;
	}

	// 武器の攻撃タイプを返す.
	public int GetWeaponHitType()
	{
		if( m_cWeaponDB != null ) {
			return m_cWeaponDB.GetHItTypeID();
		}
		return 0;
	}

	public SoundLabel.SE GetDamageSE()
	{
		return m_eDamageSE;
	}

	public void SetSkateStopRate( float fRate )
	{
		// A rate below 1 damps the slide, and 0 stops it at once.
		m_vSkate = m_vSkate * fRate;
	}

	// 武器を設定して武器のジョイントを取得しておく
	public void SetWeaponGameObj( GameObject cWeapon )
	{
		// The child named null_effect becomes both the weapon effect joint and attach slot 2. If
		// no such child exists, both are set to null and the attack vector methods cannot read a
		// position.
		m_cWeaponGameObj = cWeapon;

		// 攻撃エフェクトのジョイントも取得
		if( cWeapon ) {
			m_cWeaponEffectPos	= cWeapon.transform.Find( "null_effect" );
			m_acAttachTrans[2]	= m_cWeaponEffectPos;
		}
	}

	public GameObject GetWeaponGameObj()
	{
		return m_cWeaponGameObj;
	}

	public override Transform GetWeaponEffectPos()
	{
		return m_cWeaponEffectPos;
	}

	//影用のシェーダー設定
	public void InitShader()
	{
		// Builds the no-silhouette set only once, one material per shared material of the mesh.
		// The original array is kept for ChangeNoSilhouette to restore. The map's shadow colour is
		// written into the original shared materials.
		if( m_cNoSilMaterials == null ) {
			// 陰部分の色を決める
			Vector4 vZero = GlobalParam.vZero4;

			Shader cNoSilShader = Shader.Find( "Custom/NoSilToonLightEdge" );
			if( cNoSilShader != null ) {
				CharaManager cChara = MonoBehaviourSingleton<CharaManager>.Instance;
				if( cChara != null ) {
					SkinnedMeshRenderer cMesh	= cChara.GetMeshBackerRenderer();
					if( cMesh ) {
						Color	cMapShadowColor	= Color.black;
						MapManager	cMapManager	= MapManager.s_cInstance;
						if( cMapManager != null ) {
							cMapManager.GetCharacterShadowColor( out cMapShadowColor );
						}

						m_cNoSilMaterials = new Material[ cMesh.sharedMaterials.Length ];
						for( int i = 0; i < cMesh.sharedMaterials.Length; ++i ) {
							m_cNoSilMaterials[ i ] = new Material( cNoSilShader );
							m_cNoSilMaterials[ i ].SetVector( "_SahdowColor", vZero );
							m_cNoSilMaterials[ i ].SetVector( "_OutlineColor", vZero );
							m_cNoSilMaterials[ i ].SetFloat( "_Hue", 0.0f );
							m_cNoSilMaterials[ i ].SetFloat( "_Saturation", 1.0f );
							m_cNoSilMaterials[ i ].SetFloat( "_Lightness", 1.0f );
							m_cNoSilMaterials[ i ].mainTexture = cMesh.sharedMaterials[ i ].mainTexture;

							m_cNoSilMaterials[ i ].SetTexture( "_BlendTex", cChara.GetBlendTexture() );
							m_cNoSilMaterials[ i ].SetTexture( "_Ramp", cChara.GetRampTexture() );
							// シェーダパラメータ設定
							cMesh.sharedMaterials[ i ].SetColor( "_SahdowColor", cMapShadowColor );
						}
						// テクスチャが無いマテリアルは前のマテリアルのテクスチャを使う
						for( int i = 1; i < cMesh.sharedMaterials.Length; ++i ) {
							// Slots with no texture borrow the one before them, and this runs in
							// order, so a run of empty slots all take the last texture found.
							if( m_cNoSilMaterials[ i ].mainTexture == null ) {
								m_cNoSilMaterials[ i ].mainTexture = m_cNoSilMaterials[ i - 1 ].mainTexture;
							}
						}
						if( m_cBaseMaterials == null ) {
							m_cBaseMaterials = cMesh.sharedMaterials;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Applies the player's hue, saturation and lightness to the mesh's first shared material only,
	/// and returns the hue.
	/// </summary>
	public float InitHue()
	{
		if( CharaManager.Instance != null ) {
			SkinnedMeshRenderer cMesh = CharaManager.Instance.GetMeshBackerRenderer();
			if( cMesh != null ) {
				cMesh.sharedMaterial.SetFloat( "_Hue", m_cParamDB.GetHue() );
				cMesh.sharedMaterial.SetFloat( "_Saturation", m_cParamDB.GetSaturation() );
				cMesh.sharedMaterial.SetFloat( "_Lightness", m_cParamDB.GetLightness() );
	 		}
		}
		return m_cParamDB.GetHue();
	}

	// 落下中はシルエット無しのマテリアルに切り替える
	public void ChangeNoSilhouette( bool bFlag = true )
	{
		// Compares the first material before swapping, so calling this every frame reassigns the
		// array only when the state changes. Before InitShader has run, there is nothing to switch
		// to or restore.
		SkinnedMeshRenderer cMesh = CharaManager.Instance.GetMeshBackerRenderer();
		if( cMesh ) {
			if( bFlag ) {
				// 切り替え
				if( m_cNoSilMaterials != null && cMesh.sharedMaterial != m_cNoSilMaterials[ 0 ] ) {
					cMesh.sharedMaterials	= m_cNoSilMaterials;
					cMesh.sharedMaterial	= m_cNoSilMaterials[ 0 ];	// 念のため最初のマテリアル情報も入れておく
				}
			} else {
				// 戻す
				if( m_cBaseMaterials != null && cMesh.sharedMaterial != m_cBaseMaterials[ 0 ] ) {
					cMesh.sharedMaterials	= m_cBaseMaterials;
					cMesh.sharedMaterial	= m_cBaseMaterials[ 0 ];
				}
			}
		}
	}

	/// <summary>
	/// While the timer is positive, Update routes through UpdateDodge. Three seconds is only an
	/// upper bound, because the end of the animation or a fall also ends the dodge.
	/// </summary>
	public void ActionDodge()
	{
		if( IsHoldSushi() || IsActionSkill() || IsDead() ) {
			return;
		}
		m_fDodgeTime	= 3.0f;	// 回避の最大継続時間
		SetAction( CharaActionID.m_nACT_DODGE, true );
	}

	/// <summary>
	/// Index 0 starts the first skill action and index 1 starts the second. The use event is raised
	/// even for other indices, which start nothing.
	/// </summary>
	public void ActionSkill( int nSkillIndex, bool bForce = false )
	{
		OccurEventUtility.OccurrenceUseSkill();

		if( nSkillIndex == 0 ) {
			StartActiveSkill( 0, CharaActionID.m_nACT_ACTIVE_SKILL1, bForce );
		} else if( nSkillIndex == 1 ) {
			StartActiveSkill( 1, CharaActionID.m_nACT_PASSIVE_SKILL1, bForce );
		}
	}

	/// <summary>
	/// Nothing happens unless the skill is both unlocked and usable. Pending damage and down flags
	/// are cleared so the skill is not cut short. Buff kinds last 20 seconds. A heal adds life max
	/// × heal rate, for example 1000 × 0.3 = 300.
	/// </summary>
	private void StartActiveSkill( int nSkillNo, int nActionID, bool bForce )
	{
		if( IsHoldSushi() ) {
			return;
		}
		if( GameParam.IsUnlockActiveSkill( nSkillNo ) == true && GameParam.IsUseActiveSkill( nSkillNo ) == true ) {
			CheckChainActiveSkill( nSkillNo );
			SetAction( nActionID, bForce );
			CharaUtil.ResetSkillGauge( nSkillNo );
			GameParam.SetResultUseActionSkill( true );
			CharaUtil.SetPlayerDamageFlag( false );
			CharaUtil.SetPlayerDownFlag( false );

			if( m_cPlayerDB != null ) {
				int	nSkillKind = nSkillNo == 0 ? m_cPlayerDB.GetActiveSkill01Kind() : m_cPlayerDB.GetActiveSkill02Kind();
				// 攻撃、防御、移動速度強化アクティブスキル
				if( nSkillKind == 1 || nSkillKind == 2 || nSkillKind == 3 ) {
					// バフ中に表示するエフェクト
					EffectUtil.PlayerPowerUp();
					m_fPowerUpSkill = 20.0f;
					m_nPowerUpSkillKind = nSkillKind;
				} else if( nSkillKind == 4 ) {
					// HP回復
					float	fHealValue	= GetLifeMax() * GameParam.GetActiveSkillHeal();
					SetLife( GetLife() + (int)fHealValue );
					EffectUtil.HealEffectPlayer();
					SoundManager.EasyPlaySE( SoundLabel.SE.CARE01, null, false, 0.0f );
				}
			}
		}
	}

	/// <summary>
	/// Only skill 0 with player ID 2 opens the chain; every other case keeps chain stage 0.
	/// </summary>
	private void CheckChainActiveSkill( int nSkillNo )
	{
		// スキル１番は寿司大名でチェインがある
		if( nSkillNo == 0 ) {
			if( m_cParamDB != null && m_cParamDB.GetPlayerID() == 2 ) {
				m_nActiveSkillChain = 1;
			}
		}
	}

	// スキル発動中であればtrue
	public bool IsActionSkill()
	{
		// The chain stage keeps this true between the two skill actions, including the special
		// attack actions of the chain.
		int nAction = GetAction();

		if( nAction == CharaActionID.m_nACT_ACTIVE_SKILL1 || 
			nAction == CharaActionID.m_nACT_PASSIVE_SKILL1 ||
			m_nActiveSkillChain != 0 ) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// The 20-second invulnerability is set again each frame, which keeps it above 10 during the
	/// dodge. EndDodge zeroes it, and UpdateNoDamage also drops it once the action falls back to
	/// walking. The dodge ends on timeout, on a fall or when the animation finishes.
	/// </summary>
	private void UpdateDodge()
	{
		m_fNoDamage	= 20.0f;

		CharaUtil.SetPlayerDamageFlag( false );
		CharaUtil.SetPlayerDownFlag( false );

		m_fDodgeTime	-= GlobalParam.s_DeltaTime;
		if( m_fDodgeTime < 0.0f ) {
			EndDodge();
		}

		UpdateFall();
		// 落下状態の時
		if( m_bFall ) {
			SetAction( CharaActionID.m_nACT_ROCKET, true );
			EndDodge();
		}

		UpdatePlayerAction();
		UpdateColor();
		if( IsAnimationFinish() ) {
			EndDodge();
		}
	}

	// 回避解除処理.
	public void EndDodge()
	{
		// Clears the pending damage and direction as well, so a hit queued during the dodge is not
		// applied afterward.
		Vector3 vMove	= GlobalParam.vZero;

		CharaUtil.SetPlayerDamageFlag( false );
		CharaUtil.SetPlayerDownFlag( false );
		CharaUtil.SetPlayerDamageVector( ref vMove );

		m_fDodgeTime	= 0.0f;
		m_fNoDamage		= 0.0f;
	}

	public bool IsDodge()
	{
		return m_fDodgeTime > 0.0f;
	}

	private void UpdateSkillAction()
	{
		// The skill's hit scale is set again every frame, and invulnerability is held at 2
		// seconds, so damage flags raised during the skill are dropped.
		CharaUtil.SetPlayerAttackScale( CalcSkillPower() );
		CharaUtil.SetPlayerDamageFlag( false );
		CharaUtil.SetPlayerDownFlag( false );
		m_fNoDamage	= 2.0f;
		// m_nActiveSkillUI goes to 1 while the event camera plays. It moves to 2 and shows the
		// cut-in only once the camera stops, and goes back to 0 when the skill ends.
		if( EventCamera.EasyIsPlay() ) {	//<! カメラが動いているときにスキルUIを出すのは禁止。
			if( m_nActiveSkillUI == 0 ) {
				m_nActiveSkillUI	= 1;
			}
		} else {
			if( m_nActiveSkillUI == 1 ) {
				m_nActiveSkillUI	= 2;
				BattleUIManager.ShowCutIn();
			}
		}

		// 和風刀のチェイン対応
		if( m_nActiveSkillChain == 2 ) {
			// Stage 2 keeps running with high-speed mode. SetAttackTime(999.9) opened it, and it
			// ends once m_fAttackTime has come down to 994.9 or less, that is after 5 units have
			// passed.
			MoveSkillAction( false );
			ActionCamera.SetHiSpeedMode( true );
			CharaUtil.SetPlayerRunning( true );
			// チェイン済みの場合はこのタイミングで終了
			if( m_fAttackTime <= 994.9f ) {
				// チェインのアクション待機状態を終了
				CharaUtil.SetPlayerRunning( false );
				SetAction( CharaActionID.m_nACT_SPECIAL_ATACK2, true );
				m_nActiveSkillChain	= 3;
			}
		} else if( m_nActiveSkillChain == 3 ) {
			// 最後カメラに戻らないようにしておく
			ActionCamera.SetFripEnable( false );
			// The final stage zeroes the tilt scale and moves only with live input, so the player
			// stops unless steered.
			ActionCamera.SetAcceleDown( true );
			ActionCamera.SetAcceleScale( 0.0f );
			// 少しキャラクターを動かす
			MoveSkillAction( true );
			if( IsAnimationFinish() ) {
				ActionStop();
				EndActiveSkill();
				m_nActiveSkillChain	= 0;
				m_nActiveSkillUI	= 0;
			}
		} else if( IsAnimationFinish() ) {
			// In stage 1, the end of the first animation opens the waiting stage instead of ending
			// the skill. EndActiveSkill still runs on both paths, and stage 2 turns high-speed
			// mode back on each frame.
			if( m_nActiveSkillChain == 1 ) {	// 1回スキル使用済みなら=和風刀装備時
				// 和風チェイン用の待機状態に
				SetAction( CharaActionID.m_nACT_SPECIAL_ATACK1, true );
				CharaUtil.SetPlayerRunning( true );
				m_fAttackTime = 999.9f;	// チェイン対応
				++m_nActiveSkillChain;
			} else {
				// 終了
				ActionStop();
				m_nActiveSkillUI	= 0;
			}
			EndActiveSkill();
		}

		// カットイン開始後も攻撃している最中はこれらの処理
		if( m_nActiveSkillUI >= 2 ) {
			// Auto-target steps, the moving hit point and pulling run only after the cut-in has
			// shown.
			UpdateAutoTargetActiveSkill();
			UpdateAttackMove();
			UpdateInhale();
		}

		// A fall during the skill cancels it and resets both the chain and the UI stage.
		UpdateFall();
		// 落下状態の時
		if( m_bFall ) {
			SetAction( CharaActionID.m_nACT_ROCKET, true );
			EndActiveSkill();
			m_nActiveSkillChain	= 0;
			m_nActiveSkillUI	= 0;
		}

		UpdatePlayerAction();
		UpdateColor();
	}

	// スキル解除処理
	private void EndActiveSkill()
	{
		// Undoes every override the skill made: hit size, flags, pending damage, camera modes, the
		// buff aura and the event camera. Invulnerability and the input hold are zeroed as well.
		Vector3 vMove	= GlobalParam.vZero;

		ResetFrontBigAttack();
		CharaUtil.SetPlayerHitDisOffset( 1.0f );
		CharaUtil.SetPlayerAttackScale( 1.0f );
		CharaUtil.SetPlayerAttack( false );
		CharaUtil.SetPlayerRunning( false );
		CharaUtil.SetPlayerDamageFlag( false );
		CharaUtil.SetPlayerDownFlag( false );
		CharaUtil.SetPlayerDamageVector( ref vMove );

		ActionCamera.SetHiSpeedMode( false );
		ActionCamera.SetFripEnable( true );	//<! スキルが終わったらカメラの動きを戻します。

		CharaManager.OnResume();
		// バフ効果の時のオーラを消す
		EffectManager.EasyDelCharaEffectExpt( this, EffectID.EEFECT_ID.eEF_BUFF_01 );

		EventCamera.FinishCamera();
		m_fNoDamage		= 0.0f;
		m_fInputTime	= 0.0f;
	}

	// 和風刀スキル発動時の移動処理
	private void MoveSkillAction( bool bStopFlag )
	{
		// Uses twice the normal movement scale, and facing snaps straight to the movement
		// direction without the gradual turn used in MovePlayer.
		float	fMoveScale			= GetPlayerMoveScale() * 2.0f;	// アクティブスキルは加速度が大きい
		Vector3	vAdd;
		Vector2	vAccele				= ActionCamera.GetAccele() * fMoveScale;

		// With no input in the waiting stage, a full tilt along the current facing is made up and
		// written back to the camera, so the player keeps running forward. In the final stage the
		// player just stays put.
		if( vAccele.x == 0.0f && vAccele.y == 0.0f ) {
			if( bStopFlag ) {
				return;
			}
			// チェイン用にとりあえず止まらないようにしておく
			Vector3	vForward	= GlobalParam.vForward;
			Vector3	vDir		= m_cGameObject.transform.rotation * vForward;
			vDir.Normalize();
			vDir *= CharaManager.GetAcceleScaleMax();
			vAccele.x	= -vDir.x;
			vAccele.y	= -vDir.z;
			ActionCamera.SetAccele( vAccele.x, vAccele.y );
		}

		vAdd.x = -vAccele.x * 0.008f * CharaManager.GetTimeScale();
		vAdd.y = 0.0f;
		vAdd.z = -vAccele.y * 0.008f * CharaManager.GetTimeScale();
		AddPos( ref vAdd );

		// 方向を顔が向く方向に変える
		// プレイヤーの現在の向きをベクトル型に
		Vector3		vFront	= new Vector3( 0.0f, 0.0f, 1.0f );

		// プレイヤーの移動ベクトルをベクトル型に
		Vector3		vNormal		= vAdd;
		vNormal.Normalize();
		// プレイヤーの向きと移動ベクトルの角度差を求める
		// だけど acos のように、0°～180°の値をとってしまうので、
		m_fEulerRotY	= Vector3.Angle( vFront, vNormal );
		// 移動ベクトルのX軸が0未満であれば
		if( vNormal.x < 0.0f ) {
			// 左回転確定なので回転を負の値に
			m_fEulerRotY = -m_fEulerRotY;
		}
		// この時点で、プレイヤーの向きに対して正面が０°で左右それぞれに指定の移動ベクトルへの角度の値
		// プレイヤーの体の向きはオイラー角だからそのまま使う

		// オイラー角度で回転させる
		m_cGameObject.transform.rotation = Quaternion.Euler( 0, (int)m_fEulerRotY, 0 );
	}

	/// <summary>
	/// A moving attack uses its travelling hit point, and a lance hits at the midpoint between the
	/// weapon joint and the body. Any other weapon hits at the joint itself.
	/// </summary>
	public void CalcAttackVector( out Vector3 vOut )
	{
		// 移動攻撃の時はここが攻撃判定
		if( IsAttackMove() ) {
			vOut	= m_vAttackPos;
		} else if( m_eWeaponType == EWEAPON_TYPE.eLANCE ) {
			vOut	= ( GetWeaponEffectPos().position + m_vPos ) * 0.5f;
		} else {
			vOut	= GetWeaponEffectPos().position;
		}
	}

	/// <summary>
	/// A hit or death can leave the hold action in place, so those statuses return false to let the
	/// damage and death branches in Update run.
	/// </summary>
	public bool IsHoldSushi()
	{
		// ダメージでアクションが塗り替えられたときため
		if( m_eStatus == ECHARA_STATUS.eDAMAGE || m_eStatus == ECHARA_STATUS.eDEAD ) {
			return false;
		}
		return GetAction() == CharaActionID.m_nACT_HOLD_SUSHI;
	}

	public void ActionHoldSushi()
	{
		SetAction( CharaActionID.m_nACT_HOLD_SUSHI, true );
	}

	/// <summary>
	/// Damage is still taken here. When UpdatePlayerDamage moves the status to eDAMAGE, IsHoldSushi
	/// turns false and the normal damage path takes over on the next frame.
	/// </summary>
	private void UpdateHoldSushi()
	{
		if( GetLife() <= 0 ) {
			SetAction( CharaActionID.m_nACT_DEAD, false );
			SetStatus( ECHARA_STATUS.eDEAD );
		}
		UpdatePlayerAction();
		UpdateColor();	//<! 毒とかのやつ
		UpdateDashEffect( false );
		UpdatePlayerDamage();
		CharaUtil.SetPlayerDamageFlag( false );
	}

	/// <summary>
	/// Returns the character registered just before the new one, or the player itself for the first
	/// entry. For example, adding A returns the player and adding B returns A. When all 5 slots are
	/// used it returns null and stores nothing.
	/// </summary>
	public CharaBase AddChaseList( CharaShop cChara )
	{
		if( m_nChaseListNum < 5 ) {
			m_acChaseList[ m_nChaseListNum ] = cChara;
			m_nChaseListNum++;
			if( m_nChaseListNum >= 2 ) {
				return m_acChaseList[ m_nChaseListNum - 2 ];
			}

			return this;
		}

		return null;
	}

	/// <summary>
	/// Removes only the first match, shifting later entries down so the slots stay filled from
	/// index 0.
	/// </summary>
	public void RemoveChaseList( CharaShop cChara )
	{
		if( m_nChaseListNum > 0 ) {
			bool bExist	= false;
			for( int i = 0; i < m_nChaseListNum; ++i ) {
				if( m_acChaseList[ i ] == cChara ) {
					for( int j = i; j < m_nChaseListNum - 1; ++j ) {
						m_acChaseList[ j ] = m_acChaseList[ j + 1 ];
					}
					m_acChaseList[ m_nChaseListNum - 1 ] = null;
					bExist	= true;
					break;
				}
			}
			if( bExist ) {
				--m_nChaseListNum;
			}
		}
	}

	/// <summary>
	/// Passing the first entry releases the whole list.
	/// </summary>
	public void StartPanicAll()
	{
		if( m_nChaseListNum > 0 && m_acChaseList[ 0 ] != null ) {
			StartPanic( m_acChaseList[ 0 ] );
		}
	}

	/// <summary>
	/// Every entry from the given character to the end is panicked and removed, and the entries
	/// ahead of it stay. Since the cut is at the tail, the count still matches the filled prefix.
	/// </summary>
	public void StartPanic( CharaBase cChara )
	{
		bool bInit	= false;	//<! 一度もセットされてない時はパニックを引き起こさない
		int nNum	= m_nChaseListNum;
		for( int i = 0; i < nNum; ++i ) {
			if( m_acChaseList[ i ] != null ) {
				if( m_acChaseList[ i ] == cChara ) {
					bInit	= true;
				}
				if( bInit ) {
					m_acChaseList[ i ].SetPanic();
					m_acChaseList[ i ] = null;
					--m_nChaseListNum;
				}
			}
		}

		// 1度でも走る指示を出したとき
		if( bInit ) {
			// 近くにいるときは音で知らせる
			Vector3 vRangeVec = m_vPos - cChara.m_vPos;
			float fLengthSQ = UtilMath.GetLengthSQXZ( ref vRangeVec );
			// The sound plays only when the character is within 4 units on the XZ plane, since 16
			// is the squared distance.
			if( fLengthSQ < 16.0f ) {
				SoundManager.EasyPlaySE( SoundLabel.SE.PANIC01, GetGameObject(), true, 0.0f );
			}
		}
	}

	public int GetChaseListNum()
	{
		return m_nChaseListNum;
	}

	public CharaShop GetChaseList( int nIndex )
	{
		if( nIndex >= 0 && nIndex < 5 ) {
			return m_acChaseList[ nIndex ];
		}
		return null;
	}

	public void RegistEffect()
	{
		if( m_cCharaMotion != null ) {
			m_cCharaMotion.RegistEffect();
		}
	}

	// クリティカル発動確認
	// プレイヤーの移動速度と振りの大きさによるクリティカル補正
	public bool CheckCritical()
	{
		// The movement and swing rates each pick a level from 0 to 3. The level's critical values
		// from the player and weapon entries, plus the bonus, are scaled by growth × 0.001 to give
		// a probability. For example, 50 + 30 + 20 = 100 with growth 1 gives 0.1, a 10% chance.
		int	nPlayerLevel	= GetCriticalLevel( m_fPlayerMoveRate );
		int	nWeaponLevel	= GetCriticalLevel( m_fPlayerRotRate );

		int	nCritical		= m_cPlayerDB.GetCritical( nPlayerLevel );
		int nWeaponCritical = m_cWeaponDB.GetCritical( nWeaponLevel );
		int	 nSkillCritical = nCritical + nWeaponCritical + m_nCriticalPower;

		float	fGrowwUp	= GameParam.GetScalePlayerGrowUpRealTime( (int)GameDefine.TYPE_STATUS.eCRITICAL, null );

		float	fCritical	= nSkillCritical * fGrowwUp * 0.001f;

		if( Random.value <= fCritical ) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// Returns false when there is no player character.
	/// </summary>
	public static bool EasyCheckCritical()
	{
		CharaPlayer cPlayer = CharaManager.GetPlayerChara();
		if( cPlayer != null ) {
			return cPlayer.CheckCritical();
		}
		return false;
	}

	/// <summary>
	/// Rates of 0.6, 0.75 and 0.9 are the level boundaries, and each boundary belongs to the higher
	/// level; 0.75 gives level 2.
	/// </summary>
	private int GetCriticalLevel( float fRate )
	{
		if( fRate < 0.6f ) {		// ~59%
			return 0;
		} else if( fRate < 0.75f ) {// 60%~74%
			return 1;
		} else if( fRate < 0.9f ) {	// 75%~89%
			return 2;
		} else {					// 90%~
			return 3;
		}
	}

	//<! 外部連携
	public override int GetCriticalPower()
	{
		return m_nCriticalPower;
	}
	public override void SetCriticalPower( int nCriticalSkillItem )
	{
		m_nCriticalPower = nCriticalSkillItem;
	}

	public override int GetSkillPower()
	{
		return m_nSkillPower;
	}
	public override void SetSkillPower( int nSkill )
	{
		m_nSkillPower = nSkill;
	}
	/// <summary>
	/// Also restarts the normal-attack auto-target window for the same time, so ending an attack
	/// (time 0) ends the targeting as well.
	/// </summary>
	public override void SetAttackTime( float fTime )
	{
		m_fAttackTime		= fTime;

		m_fAutoTargetTime	= fTime;
	}

	/// <summary>
	/// Hit scale is the data's base plus 1% per skill power point, for example 1.5 + 20 × 0.01 =
	/// 1.7.
	/// </summary>
	public override void SetBigAttack()
	{
		if( m_cPlayerDB != null ) {
			CharaUtil.SetPlayerAttackScale( m_cPlayerDB.GetSkillBigAttackScale() + GetSkillPower() * 0.01f );
			CharaUtil.SetPlayerHitDisOffset( m_cPlayerDB.GetSkillBigAttackDistance() );
			// 攻撃有効時間設定
			SetAttackTime( m_cPlayerDB.GetSkillBigAttackTime() );
		}
	}

	public override void SetFrontBigAttack()
	{
		// 攻撃判定の大きさ
		CharaUtil.SetPlayerAttackScale( m_cPlayerDB.GetSkillBigAttackScale() + GetSkillPower() * 0.01f );
		CharaUtil.SetPlayerHitDisOffset( m_cPlayerDB.GetSkillBigAttackDistance() );
		SetAttackTime( m_cPlayerDB.GetSkillBigAttackTime() );
		// The moving flag is cleared before CalcAttackVector, so the start point is read from the
		// weapon joint and not from the previous moving hit point.
		m_bAttackMove		= false;

		// 剣のジョイント座標を攻撃判定の開始位置として取得
		CalcAttackVector( out m_vAttackPos );

		// 動きをキャラの正面方向にする
		Vector3	vForward	= GlobalParam.vForward;
		Vector3	vDir		= m_cGameObject.transform.rotation * vForward;
		// The hit point then moves 0.3 per frame per time-scale unit along the facing, in
		// UpdateAttackMove.
		m_vAttackPosMove	= vDir * 0.3f;

		m_bAttackMove		= true;
	}
	public void ResetFrontBigAttack()
	{
		m_bAttackMove		= false;
	}

//	bFlagがfalseのときは武器を見えない位置に移動する
	public override void DrawWeapon( bool bFlag )
	{
		// A hidden weapon is shifted 500 down in local space. Showing it again sets the local
		// position to zero instead of adding 500 back, so zero is taken as its normal place.
		if( m_cWeaponGameObj != null ) {
			if( bFlag ) {
				// true で出す
				if( !m_bWeapoDraw ) {
					m_cWeaponGameObj.transform.localPosition = GlobalParam.vZero;
					m_bWeapoDraw = true;
				}
			} else {
				if( m_bWeapoDraw ) {
					// posY-500ならよこにかくしとく
					Vector3	vPos = m_cWeaponGameObj.transform.localPosition;
					vPos.y -= 500.0f;
					m_cWeaponGameObj.transform.localPosition = vPos;
					m_bWeapoDraw = false;
				}
			}
		}
	}

	public override void AutoTarget( int nType )
	{
		// Type 1 only turns the player toward the target, once. Other types also store a step of
		// 0.05 per time-scale unit toward the target and a 1-second window, which
		// UpdateAutoTargetActiveSkill uses to move.
		if( nType == 1 ) {	// スキルを使うときは１フレーム即座に
			Vector3 vAutoTargetPos = CharaManager.GetPlayerAutoTarget( 7.0f );
			vAutoTargetPos -= m_vPos;
			vAutoTargetPos.y = 0.0f;
			vAutoTargetPos.Normalize();
			m_cGameObject.transform.rotation = Quaternion.LookRotation( vAutoTargetPos );
		} else {	// 通常攻撃の
			m_vAutoTargetPos = CharaManager.GetPlayerAutoTarget( 7.0f );
			m_vAutoTargetPos = m_vAutoTargetPos - m_vPos;
			m_vAutoTargetPos.y = 0.0f;
			m_vAutoTargetPos.Normalize();
			m_cGameObject.transform.rotation = Quaternion.LookRotation( m_vAutoTargetPos );
			m_vAutoTargetPos = m_vAutoTargetPos * 0.05f * CharaManager.GetTimeScale();
			m_fAutoTargetTime = 1.0f;
		}
	}

	// かぎづめの攻撃中の敵を引き寄せる.
	public override void SkillInhale()
	{
		// Cleared in UpdateAttackTimePlayer once the attack time runs out.
		m_bInhale = true;
	}

	// パワーアップのアクティブスキルが発動中であれば true
	public override bool IsPowerUpSkill()
	{
		return m_fPowerUpSkill > 0.0f;
	}

	public override int GetPowerUpSkillKind()
	{
		return m_nPowerUpSkillKind;
	}

	/// <summary>
	/// ID 1 reads the second skill's charge, and any other ID reads the first skill's.
	/// </summary>
	public float GetActiveSkillCharge( int nSkillID )
	{
		if( nSkillID == 1 ) {
			return m_cPlayerDB.GetActiveSkill02Charge();
		}
		return m_cPlayerDB.GetActiveSkill01Charge();
	}

	/// <summary>
	/// Attack size resets only when the attack timer has finished at exactly zero. The buff timer
	/// also counts down here, and its expiry hides the aura and clears the kind.
	/// </summary>
	private void UpdateAttackTimePlayer()
	{
		bool	bFinish	= UpdateAttackTime();
		if( bFinish && m_fAttackTime == 0.0f ) {
			CharaUtil.SetPlayerHitDisOffset( 1.0f );
			CharaUtil.SetPlayerAttackScale( 1.0f );

			m_bInhale	= false;
		}

		if( m_fPowerUpSkill > 0.0f ) {
			m_fPowerUpSkill -= GlobalParam.s_DeltaTime;
			if( m_fPowerUpSkill < 0.0f ) {
				EffectUtil.HidePlayerPowerUp();
				m_fPowerUpSkill = 0.0f;
				m_nPowerUpSkillKind	= 0;
			}
		}
	}

	/// <summary>
	/// The stored step is applied while the window lasts; after that the timer stays at zero.
	/// </summary>
	private void UpdateAutoTargetActiveSkill()
	{
		m_fAutoTargetTime -= GlobalParam.s_DeltaTime;
		if( m_fAutoTargetTime < 0.0f ) {
			m_fAutoTargetTime = 0.0f;
		} else {
			AddPos( ref m_vAutoTargetPos );
		}
	}

	/// <summary>
	/// The target is looked up once per attack window, unless a tap already supplied one. The
	/// player turns toward it every frame while the window is open. Between attacks, a tapped
	/// target is kept only while its attack request is still pending.
	/// </summary>
	private void UpdateAutoTargetNormal()
	{
		if( IsAttackTime() ) {
			m_fAutoTargetTime -= GlobalParam.s_DeltaTime;
			if( m_fAutoTargetTime > 0.0f ) {
				if( m_cAutoTargetTrans == null && m_bAutoTargetInit == false ) {
					m_cAutoTargetTrans = CharaManager.GetPlayerAutoTarget( 7.0f, 60.0f );
					m_bAutoTargetInit  = true;
				}
				if( m_cAutoTargetTrans != null ) {
					// 対象がいるときだけ回転させる
					Vector3 vAutoTargetPos = m_cAutoTargetTrans.position;
					vAutoTargetPos -= m_vPos;
					vAutoTargetPos.y = 0.0f;
					vAutoTargetPos.Normalize();
					m_cGameObject.transform.rotation = Quaternion.LookRotation( vAutoTargetPos );
				}
			} else {
				m_fAutoTargetTime = 0.0f;
				m_cAutoTargetTrans = null;
				m_bAutoTargetInit = false;
			}
		} else {
			m_fAutoTargetTime = 0.0f;
			// 攻撃開始待ちの間はタップで指定した対象を保持する
			if( CharaUtil.GetPlayerAttack() == false ) {
				m_cAutoTargetTrans = null;
			}
			m_bAutoTargetInit = false;
		}
	}

	/// <summary>
	/// With a non-null target, the lookup in UpdateAutoTargetNormal is skipped, so the tapped
	/// target is used as is.
	/// </summary>
	public void TapAttack( Transform cTarget )
	{
		CharaUtil.SetPlayerAttack( true );
		m_cAutoTargetTrans = cTarget;
		m_bAutoTargetInit = false;
	}

	private void UpdateAttackMove()
	{
		if( m_bAttackMove ) {
			// プレイヤーより前方向にまっすぐ進ませる
			m_vAttackPos = m_vAttackPos + m_vAttackPosMove * CharaManager.GetTimeScale();
		}
	}

	private void UpdateInhale()
	{
		if( m_bInhale ) {
			CharaManager.UpdatePlayerInhale();
		}
	}

	private bool IsAttackMove()
	{
		return m_bAttackMove;
	}

	/// <summary>
	/// Same formula as the big attack, using the normal skill attack base: base + skill power ×
	/// 0.01.
	/// </summary>
	public float CalcSkillPower()
	{
		float	fDamage	= m_cPlayerDB.GetSkillNormalAttack() + GetSkillPower() * 0.01f;
		return fDamage;
	}
}
