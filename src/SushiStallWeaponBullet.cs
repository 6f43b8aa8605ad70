/*
 * Runs one pooled projectile of a stall weapon through its flight, hit test and damage.
 * SetWeaponData binds the weapon record and its upgrade store, rebuilds the child model and parks
 * the object at HIDEPOS. StartShot then aims the bullet from a nozzle, snapshots living NPC
 * enemies and starts the effect and sound for its type. Each unpaused Update hands off by weapon
 * type to a routine that moves the bullet, tests enemies with IsNearTarget and applies damage.
 * When a shot ends, the routine returns the bullet to HIDEPOS and clears m_bEnable so the pool can
 * reuse it.
 */
using System.Collections.Generic;
using UnityEngine;

public class SushiStallWeaponBullet : MonoBehaviour
{
	/// <summary>
	/// Used as gravity in units per second squared for cannon shells, and as a divisor for fire
	/// spread.
	/// </summary>
	public const	float	CONNON_BULLET_DOWNSPEED		= 15;
	
	/// <summary>
	/// Extra reach added to an enemy's HRad before a cannon or missile detonates.
	/// </summary>
	private	const	float	ATK_DIS						= 0.3f;
	private	const	float	ATK_FIRE_DIS				= 0.7f;
	private const	float	LASER_SCALETIME				= 0.15f;
	
	private	bool					m_bEnable			= false;
	private SushiStallWeaponData	m_cData				= null;
	public	StallWeaponUsrd			m_cStore			= null;
	private CharaBase				m_cTarget			= null;
	
	private float					m_fTime				= 0;
	
	private	int						m_nEffectId			= 0;
	
	private	Transform				m_cNozzle			= null;
	
	private	GameObject				m_cLaserEffectPoint	= null;

	private	uint					m_unSEHandle		= 0;
	
	/// <summary>
	/// Filled by StartShot and reused for the whole flight; fire removes entries as it damages
	/// them.
	/// </summary>
	private	List<CharaEnemy>		m_acEnemy			= new List<CharaEnemy>(64);
	
	/// <summary>
	/// Parking spot for idle bullets, 50 units above the ground plane.
	/// </summary>
	private	static	Vector3			HIDEPOS				= new Vector3(0,50f,0);
	
	private	Vector3					m_vMove				= GlobalParam.vZero;
	/// <summary>
	/// Length along z of the laser model, used to turn a world length into a z scale.
	/// </summary>
	private	float					m_fLaserSize		= 1f;
	
	public bool GetEnable()
	{
		return m_bEnable;
	}
	
	public void SetWeaponData(ref SushiStallWeaponData cData)
	{
		// Rebinding the same record is skipped, so refreshes keep the existing model.
		if(m_cData == cData)	return;
		m_cData = cData;
		m_cStore = GameParam.GetSushiStallWeaponStoreByID(cData.ID);
		if( m_cStore == null)
		{
            GameParam.AddSushiStallWeaponStore(cData.ID);
            m_cStore = GameParam.GetSushiStallWeaponStoreByID(cData.ID);
		}
		
		// Destroy is deferred to the end of the frame, so the child count stays steady while this
		// loop runs.
		for(int i = 0;i < transform.childCount;++i)
		{
			Destroy(transform.GetChild(i).gameObject);
		}
		
		if(m_cData != null && cData.BMdl != string.Empty)
		{
			UnityEngine.Object obj = UnityEngine.Resources.Load(cData.GetBulletModelPath());
			GameObject cBulltet = Instantiate(obj, transform.position, transform.rotation) as GameObject;
			cBulltet.transform.parent = transform;
			cBulltet.transform.localPosition = GlobalParam.vZero;
			cBulltet.transform.localRotation = GlobalParam.qIdentity;
			cBulltet.transform.localScale = GlobalParam.vOne;
			
			transform.localPosition = HIDEPOS;
			
			if(m_cData.Typ == (int)ESUSHISTALL_WEAPON_TYPE.LASER && cBulltet.renderer != null)
			{
				// Measured once at load, while the bullet still has unit scale.
				m_fLaserSize = cBulltet.renderer.bounds.size.z;
			}
		}
		
		m_cNozzle = null;
		
		if(m_cData.Typ == (int)ESUSHISTALL_WEAPON_TYPE.LASER)
		{
			if(m_cLaserEffectPoint == null)
			{
				// Created under the bullet's parent rather than the bullet, so the stretched laser
				// scale does not distort the impact effect.
				m_cLaserEffectPoint = new GameObject();
				m_cLaserEffectPoint.transform.parent = transform.parent;
				m_cLaserEffectPoint.transform.localScale = GlobalParam.vOne;
			}
		}
		else if(m_cLaserEffectPoint != null)
		{
			Destroy(m_cLaserEffectPoint);
			m_cLaserEffectPoint = null;
		}
	}
	
	public void StartShot(Transform cTrn, CharaBase objTarget, float fAtkUpSpeed)
	{
		// Ignored until a weapon is bound, or while this bullet is still in flight.
		if(m_cData == null)	return;
		if(m_bEnable)		return;
		
		m_cNozzle = cTrn;

        transform.localScale = GlobalParam.vOne;
		
		m_unSEHandle = 0;
		
		//==================
		//Move
		Vector3 vMove = cTrn.rotation * GlobalParam.vForward;
		// Flattens the nozzle direction, sets its speed to Spd, then sets y to fAtkUpSpeed. With
		// Spd 10, a flat heading of (0.6,0,0.8) gives (6,fAtkUpSpeed,8).
		vMove.y = 0;
		vMove.Normalize();
		vMove *= m_cData.Spd;
		vMove.y = fAtkUpSpeed;
		m_vMove = vMove;
		
		m_cTarget = objTarget;
		
		m_bEnable = true;
		transform.localPosition = cTrn.position;
		
		m_fTime = 0;
		
		transform.localRotation = Quaternion.LookRotation(vMove);
		
		//==================
		//Enemyリスト
		m_acEnemy.Clear();
		// Only living NPC-type enemies can be hit, and ones that appear after firing are ignored.
		for(int i = 0;i < CharaManager.GetEnemyNum();++i)
		{
			CharaEnemy chr = CharaManager.GetEnemyChara(i);
			if(chr.IsDead())		continue;
			
			if(chr.GetCharaType() == ECHARA_TYPE.eNPC)
			{
				m_acEnemy.Add(chr);
			}
		}
		
		switch((ESUSHISTALL_WEAPON_TYPE)m_cData.Typ)
		{
		case ESUSHISTALL_WEAPON_TYPE.RAILGUN:
			EffectUtil.SushiStallRail(transform);
			break;
		case ESUSHISTALL_WEAPON_TYPE.MISSILE:
			m_nEffectId = EffectManager.EasyPlayEffect(EffectID.EEFECT_ID.eEF_YTI_HEIKI_MISSILE_01,transform,true);
			m_unSEHandle = SoundManager.EasyPlaySE(SoundLabel.SE.MISSILE01_L,gameObject,false,0);
			break;
		case ESUSHISTALL_WEAPON_TYPE.FIRE:
			m_nEffectId = EffectUtil.SushiStallFire(transform);
			// Adds a random spread of up to Spd/15 on each axis, so Spd 30 gives ±2.
			m_vMove.x += UnityEngine.Random.Range(-m_cData.Spd/CONNON_BULLET_DOWNSPEED,m_cData.Spd/CONNON_BULLET_DOWNSPEED);
			m_vMove.y += UnityEngine.Random.Range(-m_cData.Spd/CONNON_BULLET_DOWNSPEED,m_cData.Spd/CONNON_BULLET_DOWNSPEED);
			m_vMove.z += UnityEngine.Random.Range(-m_cData.Spd/CONNON_BULLET_DOWNSPEED,m_cData.Spd/CONNON_BULLET_DOWNSPEED);
			
			break;
		case ESUSHISTALL_WEAPON_TYPE.LASER:
			if(m_cLaserEffectPoint != null)
			{
				m_cLaserEffectPoint.transform.rotation = transform.localRotation;
			}
			break;
		}
	}
	
	void Update()
	{
		if(m_cData == null)	return;
		
		if(m_bEnable == false)	return;
		
		// Pausing also stops m_fTime, so laser timing resumes where it left off.
		if(GameParam.GetPauseFlag())	return;
		
		m_fTime += GlobalParam.s_DeltaTime;
		
		switch((ESUSHISTALL_WEAPON_TYPE)m_cData.Typ)
		{
		case ESUSHISTALL_WEAPON_TYPE.CANNON:
			Update_Cannon();
			break;
		case ESUSHISTALL_WEAPON_TYPE.MISSILE:
			Update_MISSILE();
			break;
		case ESUSHISTALL_WEAPON_TYPE.LASER:
			Update_LASER();
			break;
		case ESUSHISTALL_WEAPON_TYPE.FIRE:
			Update_Fire();
			break;
		case ESUSHISTALL_WEAPON_TYPE.RAILGUN:
			Update_RailGun();
			break;
		}
	}
	
	private void Update_Cannon()
	{
		// Gravity bends the velocity down each frame, and the facing follows it on the next line.
		m_vMove.y -= CONNON_BULLET_DOWNSPEED*GlobalParam.s_DeltaTime;
		
		transform.localPosition = transform.localPosition + m_vMove*GlobalParam.s_DeltaTime;
		transform.localRotation = Quaternion.LookRotation(m_vMove);
		
		// Reaching the ground plane counts as a hit, even with no enemy near.
		bool isHit = transform.localPosition.y <= 0;
		
		float fDistance;
		
		CharaEnemy	chr;
		Vector3		vMove;
		if(isHit == false)
		{
			// First pass only decides whether to detonate, using the small contact reach.
			for(int i = m_acEnemy.Count-1;i >= 0;--i)
			{
				chr = m_acEnemy[i];
				if(chr == null)	continue;
				
				fDistance = ATK_DIS + chr.GetMasterParam().HRad;
				
				if(IsNearTarget(chr.m_vPos,fDistance))
				{
					isHit = true;
					break;
				}
			}
		}
		
		if(isHit == true)
		{
			//播放Effect
			EffectUtil.SushiStallCannon(transform);
			
			// Second pass deals splash damage to every enemy within ExRng plus its radius of the
			// blast point.
			for(int i = m_acEnemy.Count-1;i >= 0;--i)
			{
				chr = m_acEnemy[i];
				if(chr == null)	continue;
				
				fDistance = m_cData.ExRng + chr.GetMasterParam().HRad;
				
				if(IsNearTarget(chr.m_vPos,fDistance))
				{
					// Knockback points horizontally away from the blast, scaled by KB and the
					// enemy's own factor.
					vMove = chr.m_vPos - transform.localPosition;
					vMove.y = 0;
					vMove.Normalize();
					vMove *= m_cData.KB;
					vMove *= chr.GetMasterParam().GetDamageKnockBack();
					
					int atk = chr.CalcAttack(ref m_cData,m_cStore.plusDamage,chr);
					chr.CalcObjectDamage(atk,ref vMove,ECHARA_ATTACKTYPE.eSUSHI_STALL);
				}
			}
			
			transform.localPosition = HIDEPOS;
			m_bEnable = false;
		}
	}
	
	private void Update_MISSILE()
	{
		// If the target is dead, the missile keeps accelerating along its current velocity.
		Vector3 vMove = m_vMove;
		if(m_cTarget.IsDead() == false)
		{
			// Steers toward the target by adding 10 units per second squared along the normalized
			// direction, so it turns gradually.
			vMove = m_cTarget.GetGameObject().transform.position - transform.localPosition;
		}
		
		vMove.Normalize();
		
		m_vMove += vMove*10*GlobalParam.s_DeltaTime;
		
		transform.localRotation = Quaternion.LookRotation(m_vMove);
		transform.localPosition = transform.localPosition + m_vMove*GlobalParam.s_DeltaTime;
		
		bool isHit = transform.localPosition.y <= 0;
		
		float fDistance;
		
		CharaEnemy	chr;
		Vector3		vKnockBack;
		if(isHit == false)
		{
			for(int i = m_acEnemy.Count-1;i >= 0;--i)
			{
				chr = m_acEnemy[i];
				if(chr == null)	continue;
				
				fDistance = ATK_DIS + chr.GetMasterParam().HRad;
				
				if(IsNearTarget(chr.m_vPos,fDistance))
				{
					isHit = true;
					break;
				}
			}
		}

		if(isHit == true)
		{
			//播放Effect
			EffectUtil.SushiStallCannon(transform);
			// The trail effect started in StartShot is hidden before the bullet is parked.
			EffectManager.EasyHideEffect(EffectID.EEFECT_ID.eEF_YTI_HEIKI_MISSILE_01, m_nEffectId);
			
			for(int i = m_acEnemy.Count-1;i >= 0;--i)
			{
				chr = m_acEnemy[i];
				if(chr == null)	continue;
				
				fDistance = m_cData.ExRng + chr.GetMasterParam().HRad;
				
				if(IsNearTarget(chr.m_vPos,fDistance))
				{
					vKnockBack = chr.m_vPos - transform.localPosition;
					vKnockBack.y = 0;
					vKnockBack.Normalize();
					vKnockBack *= m_cData.KB;
					vKnockBack *= chr.GetMasterParam().GetDamageKnockBack();
					
					int atk = chr.CalcAttack(ref m_cData,m_cStore.plusDamage,chr);
					chr.CalcObjectDamage(atk,ref vKnockBack,ECHARA_ATTACKTYPE.eSUSHI_STALL);
				}
			}
			
			transform.localPosition = HIDEPOS;
			m_bEnable = false;
			
			// The handle stays stored after this stop.
			SoundManager.EasyStopSE(m_unSEHandle, 0);
		}
	}
	
	private void Update_LASER()
	{
		// Without a nozzle, the beam stays frozen where it is.
		if(m_cNozzle == null)	return;
		
		Vector3 pos = m_cNozzle.position;
		transform.localPosition = pos;
		// Spins the beam five turns per second around the nozzle's forward axis.
		transform.rotation = Quaternion.AngleAxis(m_fTime*360*5,m_cNozzle.forward) * m_cNozzle.rotation;
		
		m_vMove = m_cNozzle.forward;
		
		Vector3 vNormalMove = m_vMove.normalized;
		
		// Stretches the unit direction until it reaches y = 0. From y = 3 with direction y = -0.5,
		// the factor is 6.
		vNormalMove *= Mathf.Abs(pos.y / vNormalMove.normalized.y);
		
		float fSize = UtilMath.GetLength(ref vNormalMove);
		
		Vector3 scl = GlobalParam.vOne;
		
		// A ground distance of 6 with a model length of 2 gives a z scale of 3.
		scl.z = fSize/m_fLaserSize;
		
		if(m_fTime < LASER_SCALETIME)
		{
			// Grows linearly to full length, reaching half length at 0.075 seconds.
			scl.z *= m_fTime/LASER_SCALETIME;
		}
		
		transform.localScale = scl;
		m_cLaserEffectPoint.transform.position = pos+vNormalMove;
		
		// True only on the frame where m_fTime first crosses LASER_SCALETIME, so the impact effect
		// starts once.
		if(m_fTime >= LASER_SCALETIME && m_fTime - GlobalParam.s_DeltaTime < LASER_SCALETIME )
		{
			m_nEffectId = EffectManager.EasyPlayEffect(EffectID.EEFECT_ID.eEF_YTI_HEIKI_LASER_02,m_cLaserEffectPoint.transform,true);
		}
		
		// Beam lifetime is CCnt times CDly, so 10 × 0.2 gives 2 seconds; it also ends when the
		// stall's life reaches zero.
		float fDrawTime = m_cData.CCnt*m_cData.CDly;
		
		if(m_fTime >= fDrawTime || GameParam.GetSushiStallLife() <= 0)
		{
			EffectManager.EasyHideEffect(EffectID.EEFECT_ID.eEF_YTI_HEIKI_LASER_02,m_nEffectId);
			transform.localPosition = HIDEPOS;
			m_bEnable = false;
		}
	}
	
	private void Update_Fire()
	{
		// Flame travels in a straight line with no gravity.
		transform.localPosition = transform.localPosition + m_vMove*GlobalParam.s_DeltaTime;
		
		bool isHit = transform.localPosition.y <= 0;
		
		float fDistance;
		
		CharaEnemy	chr;
		
		Vector3 vMove = m_vMove;
		vMove.y = 0;
		vMove.Normalize();
		// Flame knockback has a fixed size of 0.07 along the horizontal heading, not KB.
		vMove *= 0.07f;
		
		if(isHit == false)
		{
			for(int i = m_acEnemy.Count-1;i >= 0;--i)
			{
				chr = m_acEnemy[i];
				if(chr == null)	continue;
				
				fDistance = ATK_FIRE_DIS + chr.GetMasterParam().HRad;
				
				if(IsNearTarget(chr.m_vPos,fDistance))
				{
					int atk = chr.CalcAttack(ref m_cData,m_cStore.plusDamage,chr);
					Vector3 v = vMove*chr.GetMasterParam().GetDamageKnockBack();
					
					chr.CalcObjectDamage(atk,ref v,ECHARA_ATTACKTYPE.eSUSHI_STALL);
					// Removing while iterating backwards keeps indices valid, and each enemy is
					// burned at most once per shot.
					m_acEnemy.RemoveAt(i);
				}
			}

		}

		if(isHit == true)
		{
			//メガ炎が噴き出す
			EffectManager.EasyHideEffect(EffectID.EEFECT_ID.eEF_YTI_HEIKI_FIRE_01,m_nEffectId);
			
			Vector3 effPos = transform.localPosition;
			EffectManager.EasyPlayEffect(EffectID.EEFECT_ID.eEF_YTI_HEIKI_FIRE_02,ref effPos,true);
			
			transform.localPosition = HIDEPOS;
			m_bEnable = false;
		}
	}
	
	private void Update_RailGun()
	{
		// The frame's step is split into sub-steps so a fast slug cannot skip past an enemy.
		Vector3 d = m_vMove*GlobalParam.s_DeltaTime;
		transform.localPosition = transform.localPosition + d;
		
		float fSize = UtilMath.GetLength(ref d);
		
		// Keeps sample spacing at or below ExRng. A step of 2.5 with ExRng 1 gives 3 samples about
		// 0.83 apart.
		int cnt = (int)(fSize/m_cData.ExRng);
		cnt++;	//端数を考慮して１さらに足す
		
		d /= (float)cnt;
		
		CharaEnemy	chr;
		float fDistance;
		float fDistance2;
		Vector3 v;
		
		bool isHit = false;
		
		for(int i = m_acEnemy.Count-1;i >= 0;--i)
		{
			chr = m_acEnemy[i];
			if(chr == null)	continue;
			
			// A rough sphere check around the current position before the per-sample test.
			fDistance = m_cData.ExRng*cnt + chr.GetMasterParam().HRad;
			
			if(IsNearTarget(chr.m_vPos,fDistance))
			{
				fDistance = m_cData.ExRng + chr.GetMasterParam().HRad;
				fDistance *= fDistance;
				
				for(int j = 0;j < cnt;++j)
				{
					// Samples run from the current position backward, one sub-step at a time.
					v = transform.localPosition - d*j;
					v = chr.m_vPos - v;
					fDistance2 = UtilMath.GetLengthSQ(ref v);
					
					if(fDistance2 <= fDistance)
					{
						isHit = true;
						
						Vector3 vMove = m_vMove;
						vMove.y = 0;
						vMove.Normalize();
						vMove *= m_cData.KB;
						vMove *= chr.GetMasterParam().GetDamageKnockBack();
						
						int atk = chr.CalcAttack(ref m_cData,m_cStore.plusDamage,chr);
						
						chr.CalcObjectDamage(atk,ref vMove,ECHARA_ATTACKTYPE.eSUSHI_STALL);
						// A single hit ends the slug, so it damages at most one enemy.
						break;
					}
				}
				
				if(isHit == true)		break;
			}
		}
		
		if(isHit == false)
		{
			isHit = transform.localPosition.y <= 0;
		}
		
		if(isHit == true)
		{
			transform.localPosition = HIDEPOS;
			m_bEnable = false;
		}
	}
	
	/// <summary>
	/// Compares squared 3D distances, so no square root is taken; exact contact counts as near.
	/// </summary>
	private bool IsNearTarget(Vector3 vPos,float fDistance)
	{
		Vector3 v;
		float dis = fDistance*fDistance;
		
		v = vPos - transform.localPosition;
		
		return UtilMath.GetLengthSQ(ref v) <= dis;
	}
	
	public void StopSE()
	{
		// Acts only on a live shot that started a sound.
		if(m_cData == null)	return;
	
		if(m_bEnable == false)	return;
		
		if(m_unSEHandle != 0)
		{
			SoundManager.EasyStopSE(m_unSEHandle,0);
		}
	}
	
	public void RestartSE()
	{
		if(m_cData == null)	return;
	
		if(m_bEnable == false)	return;
		
		if(m_unSEHandle != 0)
		{
			// Only the missile replays its sound; the new handle replaces the old one.
			switch((ESUSHISTALL_WEAPON_TYPE)m_cData.Typ)
			{
			case ESUSHISTALL_WEAPON_TYPE.CANNON:
				break;
			case ESUSHISTALL_WEAPON_TYPE.MISSILE:
				m_unSEHandle = SoundManager.EasyPlaySE(SoundLabel.SE.MISSILE01_L,gameObject,false,0);
				break;
			case ESUSHISTALL_WEAPON_TYPE.LASER:
				break;
			case ESUSHISTALL_WEAPON_TYPE.FIRE:
				break;
			case ESUSHISTALL_WEAPON_TYPE.RAILGUN:
				break;
			}
		}
	}
}
