/*
 * Keeps the front and back pools of stall bullets and gives each shot to the first idle bullet on
 * the requested side. RefreshData looks up both equipped weapons and clones the first bullet of
 * each list to fill the pool. It then binds every bullet to its side's weapon. Each list needs at
 * least one bullet already assigned before Start runs it. Sound pause and resume are passed on to
 * every bullet.
 */
using System.Collections.Generic;
using UnityEngine;

public class SushiStallWeaponBulletManager : MonoBehaviourSingleton<SushiStallWeaponBulletManager>
{
	private	SushiStallWeaponData	m_cFrontWaponData	= null;
	private	SushiStallWeaponData	m_cBackWaponData	= null;
	
	public	List<SushiStallWeaponBullet>	m_listFrontBullet	= new List<SushiStallWeaponBullet>(64);
	public	List<SushiStallWeaponBullet>	m_listBackBullet	= new List<SushiStallWeaponBullet>(64);
	
	void Start()
	{
		RefreshData();
	}
	
	public static void EasyStartShot(bool bFront,Transform cTrn,CharaBase objTarget,float fAtkUpSpeed)
	{
		// Does nothing when no manager instance exists.
		if(MonoBehaviourSingleton<SushiStallWeaponBulletManager>.Instance != null)
		{
			MonoBehaviourSingleton<SushiStallWeaponBulletManager>.Instance.StartShot(bFront,cTrn,objTarget,fAtkUpSpeed);
		}
	}
	
	public void StartShot(bool bFront,Transform cTrn,CharaBase objTarget,float fAtkUpSpeed)
	{
		// If every bullet on that side is in flight, the shot is dropped.
		if(bFront == true)
		{
			for(int i = 0;i < m_listFrontBullet.Count;++i)
			{
				if(m_listFrontBullet[i].GetEnable() == false)
				{
					m_listFrontBullet[i].StartShot(cTrn,objTarget,fAtkUpSpeed);
					break;
				}
			}
		}
		else
		{
			for(int i = 0;i < m_listBackBullet.Count;++i)
			{
				if(m_listBackBullet[i].GetEnable() == false)
				{
					m_listBackBullet[i].StartShot(cTrn,objTarget,fAtkUpSpeed);
					break;
				}
			}
		}
	}
	
	public void RefreshData()
	{
		int nFrontWaponIndex = GameParam.GetSushiStallWeaponID(0);
		m_cFrontWaponData = SushiStallDBManager.GetWeaponData(nFrontWaponIndex);
		
		int nBackWaponIndex = GameParam.GetSushiStallWeaponID(1);
		m_cBackWaponData = SushiStallDBManager.GetWeaponData(nBackWaponIndex);
		
		// The front template's pose is used for both pools' clones.
		Vector3 pos = m_listFrontBullet[0].transform.position;
		Quaternion rot = m_listFrontBullet[0].transform.rotation;
		
		GameObject obj;
		int nCreateCount;
		
		nCreateCount = GetBulletCloneCount(m_cFrontWaponData);
		// One fewer than the count, because element 0 already exists. CCnt 5 gives 4 clones, and
		// each call adds that many again.
		for(int i = 0;i < nCreateCount - 1;++i)
		{
			obj = Instantiate(m_listFrontBullet[0].gameObject,pos,rot) as GameObject;
			
			if(obj != null)
			{
				obj.transform.parent = m_listFrontBullet[0].gameObject.transform.parent;
				m_listFrontBullet.Add(obj.GetComponent<SushiStallWeaponBullet>());
			}
		}
		
		nCreateCount = GetBulletCloneCount(m_cBackWaponData);
		for(int i = 0;i < nCreateCount - 1;++i)
		{
			obj = Instantiate(m_listBackBullet[0].gameObject,pos,rot) as GameObject;
			
			if(obj != null)
			{
				obj.transform.parent = m_listBackBullet[0].gameObject.transform.parent;
				m_listBackBullet.Add(obj.GetComponent<SushiStallWeaponBullet>());
			}
		}
		
		// Bullets already bound to the same record skip rebuilding inside SetWeaponData.
		for(int i = 0;i < m_listFrontBullet.Count;++i)
		{
			m_listFrontBullet[i].SetWeaponData(ref m_cFrontWaponData);
		}
		
		for(int i = 0;i < m_listBackBullet.Count;++i)
		{
			m_listBackBullet[i].SetWeaponData(ref m_cBackWaponData);
		}
	}
	
	private int GetBulletCloneCount(SushiStallWeaponData cData)
	{
		// A missing weapon or a non-projectile type creates no clones.
		if(cData == null)			return 0;
		
		switch((ESUSHISTALL_WEAPON_TYPE)cData.Typ)
		{
		case ESUSHISTALL_WEAPON_TYPE.CANNON:
		case ESUSHISTALL_WEAPON_TYPE.MISSILE:
		case ESUSHISTALL_WEAPON_TYPE.FIRE:
		case ESUSHISTALL_WEAPON_TYPE.RAILGUN:
			return cData.CCnt;
		case ESUSHISTALL_WEAPON_TYPE.GUN:
		case ESUSHISTALL_WEAPON_TYPE.LASER:
		case ESUSHISTALL_WEAPON_TYPE.WAVE:
		default:
			return 0;
		}
	}
	
	public void StopSE()
	{
		for(int i = 0;i < m_listBackBullet.Count;++i)
		{
			m_listBackBullet[i].StopSE();
		}
		
		for(int i = 0;i < m_listFrontBullet.Count;++i)
		{
			m_listFrontBullet[i].StopSE();
		}
	}
	
	public void RestartSE()
	{
		for(int i = 0;i < m_listBackBullet.Count;++i)
		{
			m_listBackBullet[i].RestartSE();
		}
		
		for(int i = 0;i < m_listFrontBullet.Count;++i)
		{
			m_listFrontBullet[i].RestartSE();
		}
	}
}
