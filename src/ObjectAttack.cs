/*
 * Moves a fired projectile each frame and resolves what it hits. StartAttack places it at the
 * shooter, fixes a per-frame step along the shooter's facing and a 3-second life, then sets the
 * sky state. Update calls UpdateSky only in that state and only when the game is not paused.
 * UpdateSky tests, in order, shop characters, the player, the stall, an unbroken gate and the
 * nearest strong point. The first hit applies damage from the shooter's CalcAttack and retires the
 * projectile; with no hit it ages, steps forward and is retired on timeout, on dropping below 0.2
 * or on entering a cell that is neither walkable nor a fall cell.
 */
using UnityEngine;


public class ObjectAttack : ObjectBase {
	public const float ATTACK_DISTANCE = 0.5f;		// 攻撃判定距離
	private const float LIST_DISTANCE = 20f;		// ショップ配置位置判定
	private const float REMOVE_DISTANCE = 20f;		// 消滅位置判定


	/// <summary>
	/// Set by StartAttack; its CalcAttack supplies every damage value this projectile deals.
	/// </summary>
	private CharaBase m_cChara;
	private MotionData m_cAttackMotion;
	private float m_fTime;
	/// <summary>
	/// Displacement applied once per frame, not scaled by delta time: 0.2 units along the shooter's
	/// forward.
	/// </summary>
	private Vector3 m_vMove = GlobalParam.vZero;

	private ECHARA_ATTACKTYPE m_eAttackType = ECHARA_ATTACKTYPE.eOBJECT_BULLET;

	
	private void Start () {
		this.StartBase ();
		this.m_eType = EOBJECT_TYPE.eOBJECT_TYPE_ATTACK;
	}
	
	private void InitParam () {
		this.StartBase ();
	}
	
	private void Update () {
		if ( GameParam.GetPauseFlag() == true ){
			return;
		}
		
		switch( this.m_eStatus ){
		case EOBJECT_STATUS.eSKY:
			this.UpdateSky();
			break;
		case EOBJECT_STATUS.eLOST:
			break;
		}
	}

	/***********************************************************/

	void UpdateSky(){
		Vector3 vPos = this.transform.position;
		Vector3 vDiff = GlobalParam.vZero;

		CharaEnemy cWkShop = null;
		float fDistance=0.0f, fRad=0.0f;
		bool bHitFlag = false;


		// ショップキャラとの当たり判定 //

		if ( bHitFlag == false ){
			int nMax = CharaManager.GetShopNum();
			for( int i=0; i<nMax; i++ ){
				cWkShop = CharaManager.GetShopChara(i);
				if ( cWkShop.IsDead() == true ){
					continue;
				}
				
				vDiff = cWkShop.m_vPos - vPos;
				fDistance = UtilMath.GetLengthSQ(ref vDiff);
				// Hit radius is the shop's HRad plus 0.2, squared to match the squared distance:
				// HRad 0.5 gives 0.7, compared as 0.49.
				fRad = cWkShop.GetMasterParam().HRad + 0.2f;
				fRad *= fRad;
				if ( fDistance <= fRad ){	// 当たっている
					bHitFlag = true;
					break;
				}
			}
		}
		
		// ショップキャラと当たった
		if ( bHitFlag == true ){
			this.SetLost();
			this.SetStatus( EOBJECT_STATUS.eLOST );
			// cWkShop still holds the shop that was hit, because the loop breaks right after
			// setting the flag.
			cWkShop.SetStatus( ECHARA_STATUS.eDAMAGE );
			
			// ダメージ計算
			Vector3 vDamageDir = m_vMove*0.3f;
			// Knockback is horizontal only: 0.3 of the step with y cleared, so a level 0.2 step
			// gives a 0.06 push.
			vDamageDir.y = 0;
			int nDamage = this.m_cChara.CalcAttack( this.m_cChara, cWkShop );
			cWkShop.CalcObjectDamage( nDamage, ref vDamageDir, this.m_eAttackType );
			cWkShop.CheckConditionAttackMotion( this.m_cAttackMotion );
			
			return;
		}


		// プレイヤーとの当たり判定 //

		CharaBase cPlayer = CharaManager.GetPlayerChara();
		if ( cPlayer == null ){
			return;
		}

		vDiff = cPlayer.m_vPos - vPos;
		fDistance = UtilMath.GetLengthSQ(ref vDiff);
		// ATTACK_DISTANCE is compared with a squared distance, so the reach is about 0.71 units.
		if ( fDistance <= ATTACK_DISTANCE ){
			this.SetLost();
			this.SetStatus( EOBJECT_STATUS.eLOST );

			// ダメージ計算
			Vector3 vDamageDir = m_vMove*0.3f;
			vDamageDir.y = 0;
			int nDamage = this.m_cChara.CalcAttack( this.m_cChara, cPlayer );
			cPlayer.CalcObjectDamage( nDamage, ref vDamageDir, this.m_eAttackType );
			cPlayer.CheckConditionAttackMotion( this.m_cAttackMotion );
			
			bHitFlag = true;
			
			return;
		}
		
		
		// おにぎり台との当たり判定 //
		
		SushiStall cWkSushiStall = CharaManager.GetSushiStall();
		if ( cWkSushiStall != null ) {
			float rudius = cWkSushiStall.GetColliderRudius();
			float distSqr = cWkSushiStall.GetDistanceSQ( this.gameObject.transform.position );
			// The collider radius is squared so it can be compared with GetDistanceSQ.
			if ( distSqr <= rudius * rudius ) {
				//ダメージ計算
				int nDamage = this.m_cChara.CalcAttack( this.m_cChara );
				cWkSushiStall.AddDamage(nDamage, this.transform.position,
				                        ECHARA_ATTACKTYPE.eOBJECT_BULLET, UIDamageAnimType.EDAMAGE_NORMAL );
				this.SetLost();
				this.SetStatus( EOBJECT_STATUS.eLOST );
				bHitFlag = true;
				return;
			}
		}
		
		
		ObjectManager cWkObjManager = ObjectManager.s_cInstance;
		if ( cWkObjManager != null ) {
			
			// ゲート //
			ObjectEnemyHouse cWkEnemyHouse = cWkObjManager.GetEnemyHouse();
			if ( cWkEnemyHouse != null && !cWkEnemyHouse.GetEnemyHouseBroken() ) {
				vDiff = cWkEnemyHouse.m_vPosition - vPos;
				fDistance = UtilMath.GetLengthSQ(ref vDiff);
				// 18 is a squared distance, a reach of about 4.24 units from the gate position.
				if ( fDistance < 18f ) {
					int nDamage = this.m_cChara.CalcAttack( this.m_cChara );
					cWkEnemyHouse.AddDamage(nDamage, false);
					this.SetLost();
					this.SetStatus( EOBJECT_STATUS.eLOST );
					bHitFlag = true;
					return;
				}
			}
			
			// 拠点 //
			ObjectStrongPoint cWkStrongPoint = cWkObjManager.GetNearestStrongPoint(ref vPos);
			if( cWkStrongPoint != null) {
				// Only strong points whose m_nStrength is 3 or 1 take projectile damage; with any
				// other value the projectile passes on.
				if( cWkStrongPoint.m_nStrength == 3 || cWkStrongPoint.m_nStrength == 1 ) {
					vDiff = cWkStrongPoint.m_vPosition - vPos;
					fDistance = UtilMath.GetLengthSQ(ref vDiff);
					// 8 is squared, a reach of about 2.83 units.
					if( fDistance < 8f ) {
						int nDamage = this.m_cChara.CalcAttack( this.m_cChara );
						cWkStrongPoint.AddDamage(nDamage, false);
						this.SetLost();
						this.SetStatus( EOBJECT_STATUS.eLOST );
						bHitFlag = true;
						return;
					}
				}
			}
			
		}
		

		
		
		// 時間切れ チェック //
		
		m_fTime -= GlobalParam.s_DeltaTime;
		// Lifetime counts down from the 3 seconds set in StartAttack.
		if ( m_fTime < 0d ){
			this.SetLost();
			this.SetStatus( EOBJECT_STATUS.eLOST );
			return;
		}
		
		// The new position is checked before it is applied, so a projectile that would fall or
		// enter a block is retired without being drawn there.
		vPos += m_vMove;
		
		// 落下したら消滅
		if ( vPos.y < 0.2f ){
			this.SetLost();
			this.SetStatus( EOBJECT_STATUS.eLOST );
			return;
		}
		
		// ブロックに当たったら消滅
		if ( MapManager.s_cInstance != null ){
			// A cell blocks only when it is neither walkable nor a fall cell, so projectiles fly
			// on over holes.
			if ( MapManager.s_cInstance.CheckWalkAble( vPos ) == false && MapManager.s_cInstance.CheckFall( vPos ) == false ){
				this.SetLost();
				this.SetStatus( EOBJECT_STATUS.eLOST );
				return;
			}
		}
		
		this.transform.position = vPos;
	}

	/***********************************************************/

	public void StartAttack( CharaBase cChara, MotionData cAttackMotion = null ){
		// Spawns 0.3 above the shooter and copies its rotation. cAttackMotion may be null and is
		// passed unchanged to the target's CheckConditionAttackMotion.
		this.m_cChara = cChara;
		this.m_fTime = 3f;

		Vector3 vWkPos = cChara.m_vPos;
		vWkPos.y += 0.3f;
		this.gameObject.transform.position = vWkPos;
		this.gameObject.transform.rotation = cChara.GetGameObject().transform.rotation;
		m_vMove = cChara.GetGameObject().transform.forward*0.2f;
		
		this.m_eAttackType = cChara.GetAttackType();
		
		this.m_cAttackMotion = cAttackMotion;
		
		// Entering the sky state is what makes Update start calling UpdateSky.
		this.SetStatus( EOBJECT_STATUS.eSKY );
	}
}
