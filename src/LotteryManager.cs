/*
 * Creates random test items, stores each one through GameParam and returns it. Both generators
 * share one counter that numbers their IDs.
 */
using UnityEngine;

/// <summary>
/// 抽選用クラス
/// </summary>
public class LotteryManager
{
	// classr
	public static LotteryManager s_cInstance = null;
	public static LotteryManager CreateInstance()
	{
		if(s_cInstance == null)
		{
			s_cInstance = new LotteryManager();
		}
		return s_cInstance;
	}
	
	// function
	public void LoadData()
	{
	}

	// debugr
	static int s_nDebugIndex = 0;
	/// <summary>
	/// ランダムでスキルアイテムを作る
	/// </summary>
	static public SkillItemUsrd AddRandomSkillItem()
	{
		SkillItemUsrd item = new SkillItemUsrd();

		int nMin = 0;
		int nMax = 0;
		
		// レアリティ
		int rndRare = Random.Range(0,100);
		// rndRare is 0..99, giving rarity 1 for 50%, 2 for 20%, 3 for 15%, 4 for 10% and 5 for 5%;
		// each higher rarity raises nMax by 3.
		if(rndRare < 50)
		{
			item.rare = 1;
			nMin = 0;
			nMax = 3;
		}
		else if( rndRare < 70)
		{
			item.rare = 2;
			nMin = 0;
			nMax = 6;
		}
		else if(rndRare < 85)
		{
			item.rare = 3;
			nMin = 0;
			nMax = 9;
		}
		else if(rndRare < 95)
		{
			item.rare = 4;
			nMin = 0;
			nMax = 12;
		}
		else
		{
			item.rare = 5;
			nMin = 0;
			nMax = 15;
		}
		item.ID = "skl_" + s_nDebugIndex;
		item.attack = Random.Range(nMin,nMax);
		// attack is 0..nMax-1, so attack plus defense always equals nMax; for example, rarity 3
		// with attack 4 gives defense 5.
		item.defense = (nMax-item.attack);
		item.life = 0;
		item.skill = 0;
		item.critical = 0;
		
		GameParam.SetSkillItem(item);
		s_nDebugIndex++;

		return item;
	}


	public static WeaponBallUsrd AddRandomWeaponBall()
	{
		WeaponBallUsrd item = new WeaponBallUsrd();
		item.ID = "WeaponBall_" + s_nDebugIndex;
		
		int r = Random.Range(0,3);
		// Exactly one stat group is rolled: attack 1..9, weight 1..9, or attr 2..6 with attrPower
		// 1..9.
		switch(r)
		{
		case 0:
			item.attack	 = Random.Range(1,10);
			break;
		case 1:
			item.weight	 = Random.Range(1,10);
			break;
		default:
			item.attr	 = Random.Range(2,7);
			item.attrPower	 = Random.Range(1,10);
			break;
		}
		GameParam.SetWeaponBall(item);
		s_nDebugIndex++;
		
		return item;
	}
}
