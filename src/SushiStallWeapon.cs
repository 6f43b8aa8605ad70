/*
 * Drives one side of the stall's turret. Setup or Reset builds the weapon model from master data
 * and finds its body, barrel and muzzle nodes, and Update then runs a per-frame state machine.
 * Each active weapon type cycles from IDLE (the nearest living enemy in range is chosen), through
 * LOCKON (the barrel swings toward it over a set time), to ATTACK (type-specific firing on a shot
 * schedule), and back to IDLE once the attack delay runs out. m_fOldStateTime and m_fStateTime
 * bracket each frame, so one-shot events fire on the frame that crosses their time.
 * SushiStallWeaponTargetState holds a per-enemy hit cooldown for the laser sweep.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pairs one enemy with a countdown. While the countdown is positive, the laser sweep skips that
/// enemy.
/// </summary>
public class SushiStallWeaponTargetState
{
	public CharaEnemy	m_cChara;								//!< キャラターゲット
	/// <summary>
	/// Starts at 0, so a newly captured enemy can be hit on the first sweep frame.
	/// </summary>
	public float		m_fNoHitTime;							//!< 攻撃しない時間

	//! コンストラクタ
	public SushiStallWeaponTargetState( ref CharaEnemy cChara )
	{
		m_cChara = cChara;
	}
}

/// <summary>
/// お寿司屋の武器クラス（片側）
/// </summary>
public class SushiStallWeapon
{
	
	private enum STATE{
		eIDLE,				//!< 待機（探索）
		eLOCKON,			//!< ロックオン準備
		eATTACK,			//!< 攻撃中
	}
	#region パラメータ
	/// <summary>
	/// Chooses slot 0 (front) or 1 (back) when the equipped weapon ID is read from GameParam.
	/// </summary>
	private bool 						m_bFront = true;					//!< 前か後ろか
	private STATE						m_eState = STATE.eIDLE;				//!< 状態
	private bool						m_bInitialized;						//!< 初期化済みフラグ
	private SushiStallWeaponData		m_cWeaponData;						//!< 武器データ
	private StallWeaponUsrd				m_cStore;							//!< 武器セーブデータ
	private GameObject					m_cRootObject;						//!< ルートノード
	private GameObject					m_cObjectBody;						//!< 本体
	private GameObject					m_cObjectArm;						//!< 砲身
	private GameObject					m_cObjectEffect;					//!< 発射位置
	private CharaBase					m_cTarget;							//!< キャラターゲット
	private float						m_fStateTime;						//!< 状態更新時間
	private float						m_fOldStateTime;					//!< 前回の状態更新時間
	/// <summary>
	/// Squared range, so it can be compared with squared distances without taking a root.
	/// </summary>
	private float						m_fAttackDistanceSquare;			//!< 攻撃範囲
	/// <summary>
	/// Shots fired in the current ATTACK. IsAttackTiming uses it to find the next shot time, and
	/// SetState resets it.
	/// </summary>
	private int							m_nAttakCount = 0;					//!< 攻撃回数
	private float						m_fRotTime = 0f;					//!< 砲台の回転にかかる時間
	/// <summary>
	/// Total ATTACK duration. For example, Dly 1, CDly 0.2 and CCnt 5 give 1 + 0.2 × 5 = 2.0
	/// seconds before returning to IDLE.
	/// </summary>
	private float						m_fAttackDelay;						//!< 攻撃後次の状態に戻るまでのDelay
	private float						m_fAtkUpSpeed;						//!< 砲弾の上方向角度計算用スピード
	/// <summary>
	/// World position of the weapon root, captured by Init. It is the origin for range checks,
	/// aiming and the laser line.
	/// </summary>
	private Vector3						m_vRootPosition = GlobalParam.vZero;
	private Vector3						m_vInitDirection = GlobalParam.vZero;//!< 行列計算用角度初期値
	/// <summary>
	/// Current aim direction. LockOn slerps it and LockAtTarget rewrites it.
	/// </summary>
	private Vector3						m_vOldDirection = GlobalParam.vZero;
	/// <summary>
	/// Refreshed each frame while the target lives, so once the target dies, attacks still aim at
	/// where it last stood.
	/// </summary>
	private Vector3						m_vLastTargetPos = GlobalParam.vZero;	//!< 最後のターゲット位置
	/// <summary>
	/// Snapshot of living enemies, taken when ATTACK starts for weapon types 4, 5 and 6.
	/// </summary>
	private List<SushiStallWeaponTargetState>	m_acTarget = new List<SushiStallWeaponTargetState>(64);	//!< キャラターゲット
	/// <summary>
	/// Handle of a playing looped or long sound. Zero means none is tracked.
	/// </summary>
	private uint						m_unSEHandle;						//!< SEハンドル
	/// <summary>
	/// Remembered so RestartSE can replay the same sound.
	/// </summary>
	private SoundLabel.SE				m_ePlaySE;			//!< 再生したSE
	#endregion
	#region セットアップ
	/// <summary>
	/// セットアップ
	/// </summary>
	public void		Setup( bool bFront, ref Transform trn, ref string strWeaponBody, ref string strWeaponArmName, ref string strWeaponEffectName )
	{
		// 前の情報を消す
		if( m_cRootObject != null ) {
			// Removes the previously built model before building the new one.
			GameObject.DestroyObject( m_cRootObject );
		}

		m_bFront = bFront;
		// 武器データ作成
		int nWeaponId = GameParam.GetSushiStallWeaponID( bFront?0:1 );
		// The equipped ID must exist in the weapon master, because the row is dereferenced on the
		// next line.
		m_cWeaponData = SushiStallDBManager.GetWeaponData(nWeaponId);
		string strModelName = m_cWeaponData.GetModelPath();
		// The model is spawned at the origin, then parented and given a zero local position and
		// rotation, so it sits exactly on trn.
		m_cRootObject = GameObject.Instantiate(Resources.Load(strModelName),GlobalParam.vZero,GlobalParam.qIdentity) as GameObject;
		m_cRootObject.transform.parent = trn;
		m_cRootObject.transform.localPosition = GlobalParam.vZero;
		m_cRootObject.transform.localRotation = GlobalParam.qIdentity;

		// オブジェクト探索
		SearchObject(m_cRootObject, ref strWeaponBody, ref strWeaponArmName, ref strWeaponEffectName);

		// データに武器で上書き
		m_fAttackDelay = m_cWeaponData.Dly+ m_cWeaponData.CDly*m_cWeaponData.CCnt;
		m_fAttackDistanceSquare = m_cWeaponData.Rng*m_cWeaponData.Rng;

		m_fStateTime = 0f;
		// A missing save record is created and then fetched again, so m_cStore is expected to be
		// non-null after this block.
		m_cStore = GameParam.GetSushiStallWeaponStoreByID(nWeaponId);
		if( m_cStore == null ) {
			GameParam.AddSushiStallWeaponStore(nWeaponId);
			m_cStore = GameParam.GetSushiStallWeaponStoreByID(nWeaponId);
		}

		// Defers Init to the next Update, which captures the root's world position.
		m_bInitialized = false;
	}
	/// <summary>
	/// リセット
	/// </summary>
	public void		Reset( ref string strWeaponBody, ref string strWeaponArmName, ref string strWeaponEffectName )
	{
		// Rebuilds only when a model already exists. It reuses the current parent and re-reads the
		// equipped weapon ID for the same side.
		if( m_cRootObject != null ) {
			Transform trn = m_cRootObject.transform.parent;
			// 武器作成
			GameObject.DestroyObject(m_cRootObject);

			// 武器データ作成
			int nWeaponId = GameParam.GetSushiStallWeaponID( m_bFront?0:1 );
			m_cWeaponData = SushiStallDBManager.GetWeaponData(nWeaponId);
			string strModelName = m_cWeaponData.GetModelPath();
			m_cRootObject = GameObject.Instantiate(Resources.Load(strModelName),GlobalParam.vZero,GlobalParam.qIdentity) as GameObject;
			m_cRootObject.transform.parent = trn;
			m_cRootObject.transform.localPosition = GlobalParam.vZero;
			m_cRootObject.transform.localRotation = GlobalParam.qIdentity;

			// オブジェクト探索
			SearchObject(m_cRootObject, ref strWeaponBody, ref strWeaponArmName, ref strWeaponEffectName);

			// データに武器で上書き
			m_fAttackDelay = m_cWeaponData.Dly + m_cWeaponData.CDly * m_cWeaponData.CCnt;
			m_fAttackDistanceSquare = m_cWeaponData.Rng * m_cWeaponData.Rng;

			m_cStore = GameParam.GetSushiStallWeaponStoreByID(nWeaponId);
			if( m_cStore == null ) {
				GameParam.AddSushiStallWeaponStore(nWeaponId);
				m_cStore = GameParam.GetSushiStallWeaponStoreByID(nWeaponId);
			}

			// Registers effects for the new weapon type, a step that Setup does not perform.
			SushiStall.RegisterEffectByType(m_cWeaponData.Typ);
		}

		m_bInitialized = false;
	}
	/// <summary>
	/// オブジェクト探索
	/// </summary>
	private void	SearchObject(GameObject cObject, ref string strWeaponBody, ref string strWeaponArmName, ref string strWeaponEffectName)
	{
		// Body and barrel need an exact name match, while the muzzle needs only a substring.
		// Because of the else-if, one node fills at most one role. The walk is depth-first, so a
		// later match overwrites an earlier one.
		if( cObject.name == strWeaponBody ) {
			m_cObjectBody = cObject;
		}
		else if( cObject.name == strWeaponArmName ) {
			m_cObjectArm = cObject;
		}
		else if( cObject.name.Contains(strWeaponEffectName) ) {
			m_cObjectEffect = cObject;
		}
		for( int n = 0 ; n < cObject.transform.childCount ; n++ ) {
			SearchObject( cObject.transform.GetChild(n).gameObject, ref strWeaponBody, ref strWeaponArmName, ref strWeaponEffectName );
		}
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public void		Init()
	{
		// Called from Update, not from Setup, so the position is taken once the model is parented
		// and placed.
		m_vRootPosition = m_cRootObject.transform.position;
		m_bInitialized = true;
	}
	#endregion
	#region 状態更新
	/// <summary>
	/// 状態を更新する
	/// </summary>
	private void		SetState( STATE eState )
	{
		// Every state change restarts the clock and the shot counter, and forgets the sound
		// handle. The shot schedule in IsAttackTiming counts from this reset.
		m_fStateTime = 0f;
		m_eState = eState;
		m_nAttakCount = 0;
		m_unSEHandle = 0;
		switch(m_eState)
		{
		case STATE.eIDLE:
			break;

		case STATE.eLOCKON:
			// The barrel's current facing becomes the start of the lock-on slerp.
			m_vOldDirection = m_cObjectArm.transform.forward;
			m_vInitDirection = m_vOldDirection;
			// Rot is the time, in state-time units, that the barrel takes to reach its aim.
			m_fRotTime = m_cWeaponData.Rot;
			break;

		case STATE.eATTACK:
			// For these types, every enemy alive at attack start is captured. Enemies that appear
			// later are not added until the next attack.
			if( m_cWeaponData.Typ == 4 || m_cWeaponData.Typ == 6 || m_cWeaponData.Typ == 5 ) {
				m_acTarget.Clear();
				for( int i=0 ; i<CharaManager.GetEnemyNum() ; i++ ) {
					CharaEnemy cChara = CharaManager.GetEnemyChara(i);
					if( cChara.IsDead() ) { continue; }
					m_acTarget.Add( new SushiStallWeaponTargetState(ref cChara) );
				}
			}
			break;
		}
	}

	/// <summary>
	/// 更新関数
	/// </summary>
	public void		Update()
	{
		// Does nothing until the character manager exists and a model has been built.
		if ( MonoBehaviourSingleton<CharaManager>.Instance == null || m_cRootObject == null ) {
			return;
		}

		// The first active frame only initialises, so state timing starts on the following frame.
		if ( !m_bInitialized ) {
			Init();
			return;
		}

		// A weapon type of 0 leaves the turret idle.
		if( m_cWeaponData.Typ == 0 ) {		//!< タイプ無し？
			return;
		}

		if( CharaManager.IsPlayerDead() || GameParam.GetRetryFlag() ||
		    GameParam.GetPauseFlag() ) {	// プレイヤ死亡、リトライ、ポーズ
			return;
		}

		// With the stall's life at zero, tracked sound is stopped and the handle cleared, so
		// RestartSE will not revive it.
		if( GameParam.GetSushiStallLife() <= 0 ) {
			StopSE();
			m_unSEHandle = 0;				//!< お寿司が死んだらStopしてるので
			return;
		}

		// @@@ 14/10/21 すしヤバイ タイトル時に動いてるかも
		if( !GameSceneManager.GetGameActionPlay() ) { return; }

		if( m_cWeaponData==null ) { return; }

		// Caches the target position only while the target lives. After death, the last known
		// position is kept.
		if( m_cTarget!=null && !m_cTarget.IsDead() ) {
			m_vLastTargetPos = m_cTarget.m_vPos;
		}

		// The previous and current state times form the window [old, new] that threshold checks
		// use to fire events exactly once.
		m_fOldStateTime = m_fStateTime;
		m_fStateTime += GlobalParam.s_DeltaTime;

		switch((ESUSHISTALL_WEAPON_TYPE)m_cWeaponData.Typ)
		{
		case ESUSHISTALL_WEAPON_TYPE.GUN:			// ガトリング
			UpdateGun();
			break;
		case ESUSHISTALL_WEAPON_TYPE.CANNON:		// 大砲
			UpdateCannon();
			break;
		case ESUSHISTALL_WEAPON_TYPE.MISSILE:		// ミサイル
			UpdateMissile();
			break;
		case ESUSHISTALL_WEAPON_TYPE.LASER:			// レーザー
			UpdateLaser();
			break;
		case ESUSHISTALL_WEAPON_TYPE.WAVE:			// 電子レンジ
			UpdateWave();
			break;
		case ESUSHISTALL_WEAPON_TYPE.FIRE:			//!< 火炎
			UpdateFire();
			break;
		case ESUSHISTALL_WEAPON_TYPE.RAILGUN:		//!< レールガン
			UpdateRailGun();
			break;
			
		}
	}

	/// <summary>
	/// ルートオブジェクトを返す
	/// </summary>
	public GameObject  GetRootObject()
	{
		return m_cRootObject;
	}

	/// <summary>
	/// ターゲットを探す
	/// </summary>
	private void		SearchTarget()
	{
		// Scans every enemy, skipping null or dead ones, and keeps the one closest to the root.
		CharaEnemy cEnemy = null;
		CharaEnemy cNear = null;
		Vector3 vDis = GlobalParam.vZero;
		float fDisSq = 0f;
		float fNearDisSq = 0f;
		int nEnemy = CharaManager.GetEnemyNum();
		for( int i=0 ; i<nEnemy ; i++ ) {
			cEnemy = CharaManager.GetEnemyChara(i);
			if( cEnemy==null || cEnemy.IsDead() ) { continue; }
			// The first living enemy seeds the nearest distance. A later enemy replaces it only
			// when strictly closer, so ties keep the lower index.
			if( cNear == null ) {
				cNear = cEnemy;
				vDis = m_vRootPosition - cEnemy.m_vPos;
				fNearDisSq = UtilMath.GetLengthSQ( ref vDis );
			}
			else {
				// 距離計算
				vDis = m_vRootPosition - cEnemy.m_vPos;
				fDisSq = UtilMath.GetLengthSQ( ref vDis );
				if( fDisSq < fNearDisSq ) {
					cNear = cEnemy;
					fNearDisSq = fDisSq;
				}
			}
		}

		// 一番近い敵をとる
		if( cNear != null && fNearDisSq < m_fAttackDistanceSquare ) {
			m_cTarget = cNear;
			SetState(STATE.eLOCKON);
		}
	}
	/// <summary>
	/// ターゲットにロックオン
	/// </summary>
	private void		LockOn( float fGravity = 0f )
	{
		// ターゲットがいなくなってしまった......
		if( m_cTarget.IsDead() ) {
			// A target that dies during lock-on sends the turret back to IDLE without firing.
			SetState(STATE.eIDLE);
			return;
		}

		// 計算途中
		float fFactor = m_fStateTime < m_fRotTime?m_fStateTime/m_fRotTime:1f;

		Vector3 vDirection = GlobalParam.vZero;
		// The muzzle-to-target vector is split into a height difference and a horizontal distance.
		// The flight time is that distance divided by the projectile speed Spd.
		Vector3 vTargetVec = m_vLastTargetPos - m_cObjectEffect.transform.position;
		float fTargetUpper = vTargetVec.y;
		vTargetVec.y = 0f;
		float fTargetPos = UtilMath.GetLength( ref vTargetVec );

		// かかる時間を計算
		float fTime = fTargetPos / m_cWeaponData.Spd;
		// 真っ直ぐ飛ぶ
		if( fGravity <= 0f ) {
			// A straight shot aims from the root at a point 0.2 above the target. The vertical
			// speed is the height difference divided by the flight time.
			Vector3 vTargetPos = m_vLastTargetPos;
			vTargetPos.y += 0.2f;
			vDirection = vTargetPos - m_vRootPosition;
			m_fAtkUpSpeed = fTargetUpper / fTime;
		}
		// 重力加速度にあわせて計算
		else {
			// Ballistic arc: vy = (h + g·t²/2)/t lands the shell at height h after time t. For
			// example, h 0, g 15 and a distance of 10 at Spd 10 give t 1 and vy 7.5.
			m_fAtkUpSpeed = (fTargetUpper + fGravity * fTime * fTime * 0.5f) / fTime;

			vDirection = vTargetVec;
			vDirection.Normalize();
			// The launch velocity combines horizontal speed Spd with vertical speed vy. It is then
			// normalised to a direction.
			vDirection *= m_cWeaponData.Spd;
			vDirection.y = m_fAtkUpSpeed;
		}

		vDirection.Normalize();
		// fFactor rises from 0 to 1 over Rot, so the barrel swings gradually from its initial
		// facing to the firing direction.
		m_vOldDirection = Vector3.Slerp(m_vInitDirection, vDirection, fFactor );

		Quaternion qRot = Quaternion.LookRotation(m_vOldDirection);
		Quaternion qRotY = qRot;
		// Zeroing x and z leaves a yaw-only quaternion for the body, and zeroing y and z leaves a
		// pitch-only one for the barrel's local rotation. The body therefore turns horizontally
		// while the barrel tilts vertically.
		qRotY.x = 0f;
		qRotY.z = 0f;
		Quaternion qRotXZ = qRot;
		qRotXZ.y = 0f;
		qRotXZ.z = 0f;

		m_cObjectBody.transform.rotation = qRotY;
		m_cObjectArm.transform.localRotation = qRotXZ;

		// ATTACK starts once the full rotation time has elapsed, even though the aim is re-solved
		// every frame.
		if( m_fStateTime >= m_fRotTime ) {
			SetState(STATE.eATTACK);
		}
	}

	/// <summary>
	/// 攻撃タイミングの判定
	/// </summary>
	private bool		IsAttackTiming()
	{
		// Shot n is due at n × CDly and fires on the one frame whose window crosses that time. For
		// example, with CDly 0.2 and two shots fired, shot 2 is due at 0.4 and fires on a frame
		// going from 0.38 to 0.41. Shot 0 fires on the first ATTACK frame because the old time is
		// 0.
		if( m_nAttakCount < m_cWeaponData.CCnt ) {
			float fNextAtk = m_nAttakCount * m_cWeaponData.CDly;
			if( m_fOldStateTime <= fNextAtk && m_fStateTime > fNextAtk ) {
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// 敵の方を向き続ける
	/// </summary>
	private void		LockAtTarget()
	{
		// Snaps body and barrel straight at the last target position with the same yaw/pitch split
		// as LockOn, without interpolation.
		if( m_cTarget == null || m_cTarget.IsDead() ) { return; }
		m_vOldDirection = m_vLastTargetPos - m_vRootPosition;
		Quaternion qRot = Quaternion.LookRotation(m_vOldDirection);
		Quaternion qRotY = qRot;
		qRotY.x = 0f;
		qRotY.z = 0f;
		Quaternion qRotXZ = qRot;
		qRotXZ.y = 0f;
		qRotXZ.z = 0f;

		m_cObjectBody.transform.rotation = qRotY;
		m_cObjectArm.transform.localRotation = qRotXZ;
	}

	/// <summary>
	/// 線分と点の距離を求める（二乗）
	/// </summary>
	private float		GetDisSQLockLineAndPoint( ref Vector3 vPoint )
	{
		// |a×b|² / |a|² gives the squared perpendicular distance from the point to the infinite
		// line through the root and the last target position.
		Vector3 vVec = m_vLastTargetPos - m_vRootPosition;
		Vector3 vPadVec = vPoint - m_vRootPosition;
		Vector3 vCumVec = Vector3.Cross( vVec, vPadVec );
		float fAreaSQ = UtilMath.GetLengthSQ( ref vCumVec );
		float fBottom = UtilMath.GetLengthSQ( ref vVec );
		return fAreaSQ / fBottom;	//!< 高さ
	}
	#endregion
	#region 武器更新
	/// <summary>
	/// ガトリングの更新
	/// </summary>
	private void		UpdateGun()
	{
		switch(m_eState)
		{
		case STATE.eIDLE:
			SearchTarget();
			break;
		case STATE.eLOCKON:
			LockOn();
			break;
		case STATE.eATTACK:
			UpdateGun_Attack();
			break;
		}
	}
	private void		UpdateGun_Attack()
	{
		if( IsAttackTiming() ) {
			m_nAttakCount++;
			// Each shot hits with probability HitR. A miss still plays the muzzle flash and the
			// sound.
			if( Random.Range(0f,1f) < m_cWeaponData.HitR ) {	//!< ヒット率
				// Knockback points horizontally from the root to the target. It is scaled by the
				// weapon's KB and the enemy's own knockback factor.
				Vector3 vKB = m_vLastTargetPos - m_vRootPosition;
				vKB.y = 0f;
				vKB.Normalize();
				vKB *= m_cWeaponData.KB;
				vKB *= m_cTarget.GetMasterParam().GetDamageKnockBack();
				int nDamage = m_cTarget.CalcAttack( ref m_cWeaponData, m_cStore.plusDamage, m_cTarget );
				m_cTarget.CalcObjectDamage( nDamage, ref vKB, ECHARA_ATTACKTYPE.eSUSHI_STALL );
			}
			EffectUtil.SushiStallGunMuzzle(m_cObjectEffect.transform);
			SoundManager.EasyPlaySE(SoundLabel.SE.GATLING01, m_cObjectArm, true);
		}

		// 発射角計算
		float fActionEnd = m_cWeaponData.CCnt * m_cWeaponData.CDly;
		// The barrel keeps tracking only while shots remain. It then holds still until the attack
		// delay ends.
		if( m_fStateTime <= fActionEnd ) {
			LockAtTarget();
		}
		if( m_fStateTime >= m_fAttackDelay ) {
			SetState(STATE.eIDLE);
		}
	}
	/// <summary>
	/// キャノンの更新
	/// </summary>
	private void		UpdateCannon()
	{
		switch(m_eState)
		{
		case STATE.eIDLE:
			SearchTarget();
			break;
		case STATE.eLOCKON:
			// A gravity of 15 makes LockOn solve a ballistic arc. The resulting upward speed is
			// passed to each spawned shell.
			LockOn( 15f );
			break;
		case STATE.eATTACK:
			UpdateCannon_Attack();
			break;
		}
	}
	private void		UpdateCannon_Attack()
	{
		if( IsAttackTiming() ) {
			m_nAttakCount++;
			EffectUtil.SushiStallCannonMuzzle(m_cObjectEffect.transform);
			SushiStallWeaponBulletManager.EasyStartShot(m_bFront, m_cObjectEffect.transform, m_cTarget, m_fAtkUpSpeed );
			SoundManager.EasyPlaySE(SoundLabel.SE.CANNON01, m_cObjectArm, true);
		}

		if( m_fStateTime >= m_fAttackDelay ) {
			SetState(STATE.eIDLE);
		}
	}
	/// <summary>
	/// ミサイルの更新
	/// </summary>
	private void		UpdateMissile()
	{
		switch(m_eState)
		{
		case STATE.eIDLE:
			SearchTarget();
			break;
		case STATE.eLOCKON:
			// Straight-line lock-on, with no gravity term.
			LockOn();
			break;
		case STATE.eATTACK:
			UpdateCannon_Attack();
			break;
		}
	}
	private void		UpdateMissile_Attack()
	{
		if( IsAttackTiming() ) {
			m_nAttakCount++;
			EffectUtil.SushiStallGunMuzzle(m_cObjectEffect.transform);
			SoundManager.EasyPlaySE(SoundLabel.SE.MISSILE01, m_cObjectArm, true);
			SushiStallWeaponBulletManager.EasyStartShot(m_bFront, m_cObjectEffect.transform, m_cTarget, m_fAtkUpSpeed );
		}

		if( m_fStateTime >= m_fAttackDelay ) {
			SetState(STATE.eIDLE);
		}
	}
	/// <summary>
	/// レーザーの更新
	/// </summary>
	private void		UpdateLaser()
	{
		switch(m_eState)
		{
		case STATE.eIDLE:
			SearchTarget();
			break;
		case STATE.eLOCKON:
			LockOn();
			break;
		case STATE.eATTACK:
			UpdateLaser_Attack();
			break;
		}
	}
	private void		UpdateLaser_Attack()
	{
		// An old time of exactly 0 marks the first ATTACK frame, so the beam projectile and its
		// sound start once.
		if(m_fOldStateTime == 0f ) {
			SushiStallWeaponBulletManager.EasyStartShot(m_bFront, m_cObjectEffect.transform, m_cTarget, m_fAtkUpSpeed );
			m_unSEHandle = SoundManager.EasyPlaySE(SoundLabel.SE.LASER01_L, m_cObjectArm, false );
			m_ePlaySE = SoundLabel.SE.LASER01_L;
		}
		// 発射角計算
		float fActionEnd = m_cWeaponData.CCnt * m_cWeaponData.CDly;
		// While the beam lasts, each snapshotted enemy whose cooldown has expired, within
		// horizontal range and within (hit radius + ExRng) of the aim line, takes damage. For
		// example, HRad 0.5 and ExRng 0.3 give a squared threshold of 0.64.
		if( m_fOldStateTime <= fActionEnd ) {
			Vector3 vDis = GlobalParam.vZero;
			float fDisSq = 0f;
			Vector3 vPos = m_vRootPosition;

			float fRadian = 0f;
			float fInLRad = 0f;
			for( int i=0 ; i<m_acTarget.Count ; i++ ) {
				SushiStallWeaponTargetState cTarget = m_acTarget[i];

				// The cooldown counts down by frame time, so a hit enemy is skipped for CDly
				// before it can be hit again.
				if( cTarget.m_fNoHitTime > 0f ) {
					cTarget.m_fNoHitTime -= GlobalParam.s_DeltaTime;
				}

				if( cTarget.m_fNoHitTime <= 0f ) {
					vDis = cTarget.m_cChara.m_vPos - vPos;
					fDisSq = UtilMath.GetLengthSQXZ( ref vDis );
					if( fDisSq < m_fAttackDistanceSquare ) {
						fRadian = cTarget.m_cChara.GetMasterParam().HRad;
						fRadian += m_cWeaponData.ExRng;
						fRadian *= fRadian;
						fInLRad = GetDisSQLockLineAndPoint( ref cTarget.m_cChara.m_vPos );
						// @@ 半径は僕のターゲットへ 14/06/26
						if( fInLRad <= fRadian ) {
							cTarget.m_fNoHitTime = m_cWeaponData.CDly;
							vDis.y = 0f;
							vDis.Normalize();
							vDis *= m_cWeaponData.KB;
							vDis *= m_cTarget.GetMasterParam().GetDamageKnockBack();
							int nDamage = cTarget.m_cChara.CalcAttack( ref m_cWeaponData, m_cStore.plusDamage, cTarget.m_cChara );
							cTarget.m_cChara.CalcObjectDamage( nDamage, ref vDis, ECHARA_ATTACKTYPE.eSUSHI_STALL );
						}
					}
				}
			}
		}

		// Stops the beam sound on the single frame that crosses the end of the beam.
		if( m_fOldStateTime <= fActionEnd && m_fStateTime > fActionEnd ) {
			SoundManager.EasyStopSE(m_unSEHandle);
			m_unSEHandle = 0;
		}

		// 発射角計算
		if( m_fStateTime <= fActionEnd ) {
			LockAtTarget();
		}
		if( m_fStateTime >= m_fAttackDelay ) {
			SetState(STATE.eIDLE);
		}
	}
	/// <summary>
	/// 電子レンジの更新
	/// </summary>
	private void		UpdateWave()
	{

	}
	/// <summary>
	/// 電子レンジの更新（攻撃）
	/// </summary>
	private void		UpdateWave_Attack()
	{

	}
	/// <summary>
	/// 電子レンジの更新（攻撃　移動減少）
	/// </summary>
	private void		UpdateWave_Attack_MoveDown()
	{

	}
	/// <summary>
	/// 電子レンジの更新（攻撃　攻撃力下げ）
	/// </summary>
	private void		UpdateWave_Attack_AtkDown()
	{
		if( m_fOldStateTime == 0f ) {
			EffectUtil.SushiStallMicro2(m_cTarget.GetGameObject().transform);
			SoundManager.EasyPlaySE( SoundLabel.SE.MICROWAVE01_L, m_cObjectArm, true );
		}
		// 発射角計算
		float fActionEnd = m_cWeaponData.CCnt * m_cWeaponData.CDly;
		{
			Vector3 vDis;
			float fDisSq;
			for( int i=0 ; i<m_acTarget.Count ; i++ ) {
				SushiStallWeaponTargetState cTarget = m_acTarget[i];
				vDis = cTarget.m_cChara.m_vPos - m_vLastTargetPos;
				fDisSq = UtilMath.GetLengthSQXZ( ref vDis );
				// Enemies near the last target position have their attack rate halved while the
				// attack lasts. All others, and everyone once the delay passes, are set back to 1.
				if( fDisSq < m_fAttackDistanceSquare && m_fStateTime < m_fAttackDelay ) {
					cTarget.m_cChara.SetAttackRate( 0.5f );
				} else {
					cTarget.m_cChara.SetAttackRate( 1f );
				}
			}
		}
		
		if( m_fStateTime <= fActionEnd ) {
			LockAtTarget();
		}
		// Hides the effect once, on the frame that crosses the end of the action.
		if( m_fOldStateTime <= fActionEnd && m_fStateTime > fActionEnd ) {
			EffectUtil.HideSushiStallMicro2();
		}
		if( m_fStateTime >= m_fAttackDelay ) {
			SetState(STATE.eIDLE);
		}
	}
	/// <summary>
	/// 電子レンジの更新（攻撃　攻撃遅延）
	/// </summary>
	private void		UpdateWave_Attack_AtkDelayDown()
	{
		if( m_fOldStateTime == 0f ) {
			EffectUtil.SushiStallMicro3(m_cTarget.GetGameObject().transform);
			SoundManager.EasyPlaySE( SoundLabel.SE.MICROWAVE01_L, m_cObjectArm, true );
		}
		// 発射角計算
		float fActionEnd = m_cWeaponData.CCnt * m_cWeaponData.CDly;
		{
			SushiStallWeaponTargetState cTarget = null;
			Vector3 vDis;
			float fDisSq;
			for( int i=0 ; i<m_acTarget.Count ; i++ ) {
				cTarget = m_acTarget[i];
				vDis = cTarget.m_cChara.m_vPos - m_vLastTargetPos;
				fDisSq = UtilMath.GetLengthSQXZ( ref vDis );
				// Enemies in range get their attack delay rate doubled for the attack's duration,
				// and the rate is restored to 1 otherwise.
				if( fDisSq < m_fAttackDistanceSquare && m_fStateTime < m_fAttackDelay ) {
					cTarget.m_cChara.SetAttackDelayRate( 2f );
				} else {
					cTarget.m_cChara.SetAttackDelayRate( 1f );
				}
			}
		}
		
		if( m_fStateTime <= fActionEnd ) {
			LockAtTarget();
		}
		if( m_fOldStateTime <= fActionEnd && m_fStateTime > fActionEnd ) {
			EffectUtil.HideSushiStallMicro3();
		}
		if( m_fStateTime >= m_fAttackDelay ) {
			SetState(STATE.eIDLE);
		}
	}
	/// <summary>
	/// 電子レンジの更新（寿司回復）
	/// </summary>
	private void		UpdateWave_Heal()
	{
		switch(m_eState)
		{
		case STATE.eIDLE:
			// Heals only below maximum life. It aims at the stall object and goes straight to
			// ATTACK without a lock-on swing.
			if( GameParam.GetSushiStallLife() < GameParam.GetSushiStallLifeMax() ) {
				m_cTarget = null;
				if( CharaManager.GetSushiStallObject() != null ) {
					m_vLastTargetPos = CharaManager.GetSushiStallObject().transform.position;
				}
				SetState(STATE.eATTACK);
			}
			break;
		case STATE.eLOCKON:
			// 計算途中
			float fFactor = m_fStateTime < m_fRotTime?m_fStateTime/m_fRotTime:1f;
			Vector3 vTargetPos = m_vLastTargetPos - m_vRootPosition;
			vTargetPos.Normalize();
			m_vOldDirection = Vector3.Slerp(m_vInitDirection, vTargetPos, fFactor );
			Quaternion qRot = Quaternion.LookRotation(m_vOldDirection);
			Quaternion qRotY = qRot;
			qRotY.x = 0f;
			qRotY.z = 0f;
			Quaternion qRotXZ = qRot;
			qRotXZ.y = 0f;
			qRotXZ.z = 0f;

			m_cObjectBody.transform.rotation = qRotY;
			m_cObjectArm.transform.localRotation = qRotXZ;

			if( m_fStateTime >= m_fRotTime ) {
				SetState(STATE.eATTACK);
			}
			break;
		case STATE.eATTACK:
			if(m_fOldStateTime == 0f)
			{
				EffectUtil.SushiStallMicro4(ref m_vLastTargetPos);
				SoundManager.EasyPlaySE( SoundLabel.SE.MICROWAVE01_L, m_cObjectArm, true );
			}
			if( IsAttackTiming() ) {
				// Each scheduled tick adds the weapon's calculated power, including the saved
				// bonus, to the life. The result is clamped to the maximum.
				int nHeal = GameParam.GetSushiStallLife() + m_cWeaponData.GetCalcAttack(m_cStore.plusDamage);
				GameParam.SetSushiStallLife( System.Math.Min( nHeal, GameParam.GetSushiStallLifeMax() ) );

				m_nAttakCount++;
			}
			// 発射角計算
			float fActionEnd = m_cWeaponData.CCnt * m_cWeaponData.CDly;
			if( m_fOldStateTime <= fActionEnd && m_fStateTime >fActionEnd ) {
				EffectUtil.HideSushiStallMicro4();
			}
			// Ends early once life is full, so no further ticks are spent. The effect is hidden
			// here as well.
			if( m_fStateTime >= m_fAttackDelay || GameParam.GetSushiStallLife() == GameParam.GetSushiStallLifeMax() ) {
				SetState(STATE.eIDLE);
				EffectUtil.HideSushiStallMicro4();
			}
			break;
		}
	}
	/// <summary>
	/// 火炎放射の更新
	/// </summary>
	private void		UpdateFire()
	{
		switch(m_eState)
		{
		case STATE.eIDLE:
			SearchTarget();
			break;
		case STATE.eLOCKON:
			LockOn();
			break;
		case STATE.eATTACK:
			UpdateFire_Attack();
			break;
		}
	}
	private void		UpdateFire_Attack()
	{
		if( IsAttackTiming() ) {
			m_nAttakCount++;
			SushiStallWeaponBulletManager.EasyStartShot(m_bFront, m_cObjectEffect.transform, m_cTarget, m_fAtkUpSpeed );
			// The first shot starts the looped flame sound. The shot that brings the count to CCnt
			// stops it.
			if( m_unSEHandle == 0 ) {
				m_unSEHandle = SoundManager.EasyPlaySE(SoundLabel.SE.FLAMETHROWER01_L, m_cObjectArm, true );
				m_ePlaySE = SoundLabel.SE.FLAMETHROWER01_L;
			} else if( m_nAttakCount == m_cWeaponData.CCnt ) {
				SoundManager.EasyStopSE( m_unSEHandle, 0f );
				m_unSEHandle = 0;
			}
		}
		// The handle is cleared before returning to IDLE. Until then, the barrel keeps tracking
		// the target for the whole attack.
		if( m_fStateTime >= m_fAttackDelay ) {
			m_unSEHandle = 0;
			SetState(STATE.eIDLE);
		} else {
			LockAtTarget();
		}
	}
	/// <summary>
	/// レールガンの更新
	/// </summary>
	private void		UpdateRailGun()
	{
		switch(m_eState)
		{
		case STATE.eIDLE:
			SearchTarget();
			break;
		case STATE.eLOCKON:
			LockOn();
			break;
		case STATE.eATTACK:
			UpdateRailGun_Attack();
			break;
		}
	}
	private void		UpdateRailGun_Attack()
	{
		// One projectile per scheduled shot, with muzzle effect and sound. Aim stays as it was at
		// the end of lock-on.
		if( IsAttackTiming() ) {
			m_nAttakCount++;
			
			EffectUtil.SushiStallRailMuzzle(m_cObjectEffect.transform);
			SushiStallWeaponBulletManager.EasyStartShot(m_bFront, m_cObjectEffect.transform, m_cTarget, m_fAtkUpSpeed );
			SoundManager.EasyPlaySE(SoundLabel.SE.RAILGUN01, m_cObjectArm, true);
		}

		if( m_fStateTime >= m_fAttackDelay ) {
			SetState(STATE.eIDLE);
		}
	}
	#endregion
	#region サウンド
	/// <summary>
	/// 音を止める
	/// </summary>
	public void		StopSE()
	{
		// レーザーの音を止める
		if( m_unSEHandle != 0 ) {
			// Acts only when a handle is tracked. The handle is kept, so RestartSE can later
			// replay the same sound.
			SoundManager.EasyStopSE(m_unSEHandle);
		}
	}
	/// <summary>
	/// 音を再度鳴らす
	/// </summary>
	public void		RestartSE()
	{
		// レーザーの音を再び鳴らす
		if( m_unSEHandle != 0 ) {
			// Replays the remembered sound only if a handle was tracked, and stores the new handle
			// in its place.
			m_unSEHandle = SoundManager.EasyPlaySE( m_ePlaySE, m_cObjectArm, false );
		}
	}
	#endregion
}
