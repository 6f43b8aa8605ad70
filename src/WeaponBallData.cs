/*
 * Weapon-ball master records are loaded from JSON. WeaponBallDB.LoadData fills m_cWeaponBallData
 * and returns false only when deserialization yields null. Each WeaponBallData record can roll a
 * WeaponBallUsrd that raises one stat, chosen by percentage, and copies the mix limit.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponBallMasterData
{
	public string name;
	public string version;
	public List<WeaponBallData> data;
}

public class WeaponBallData
{
	public int ID;
	public int MixLim;
	public int AttrRt;
	public int AttrMn;
	public int AttrMx;
	public int AtkRt;
	public int AtkMn;
	public int AtkMx;
	public int WeitRt;
	public int WeitMn;
	public int WeitMx;
	public int AttrID;

	//ID取得.
	public int GetID()
	{
		return ID;
	}

	public WeaponBallUsrd GetRandomWeaponBall()
	{
		WeaponBallUsrd wb_ball = new WeaponBallUsrd();
		// The draw runs from 0 to 99. With AttrRt 20 and AtkRt 50, draws 0–19 set attribute and
		// power, 20–69 set attack, and 70–99 set weight.
		int rt = Random.Range(0, 100);

		int attr_rt = AttrRt;
		int atk_rt = AttrRt + AtkRt;

		if (rt < attr_rt)
		{
			wb_ball.attr = AttrID;
			wb_ball.attrPower = Random.Range(AttrMn, AttrMx);
		}
		else if (rt < atk_rt)
		{
			wb_ball.attack = Random.Range(AtkMn, AtkMx);
		}
		else
		{
			wb_ball.weight = Random.Range(WeitMn, WeitMx);
		}

		wb_ball.mixLimit = MixLim;

		return wb_ball;
	}
}

public class WeaponBallDB
{
	public WeaponBallMasterData m_cWeaponBallData;


	public bool LoadData(string strJson)
	{
		m_cWeaponBallData = JsonUtil.Deserialize<WeaponBallMasterData>(strJson); 
		if (m_cWeaponBallData == null)
		{
			return false;
		}

		return true;
	}
}
