/*
 * Rolls random drops from one drop table record. Food and heal items each follow the same two
 * steps: first roll a count, then roll one ID per slot from cumulative weights. Food weights rise
 * with the action's drop difficulty and with matches against the player's current weapon attribute
 * and weapon type. Heal weights rise with difficulty and with a size correction supplied by the
 * caller.
 */
using UnityEngine;

//ドロップ情報計算処理
public class DropItemData
{
	public int			ID;				//Drop Table ID
	public int			FdMin;			//Food Min
	public int			FdMax;			//Food Max
	public int			FdAtte;			//Food Attenuation Rate
	public int[]		FdID;			//Food Item ID1～6
	public int[]		FdRate;			//Food Item Rate1～6
	public int[]		ReAttr;			//Revision Weapon Attribute
	public int[]		ReType;			//Revision Weapon Type
	public int			HlMin;			//Heal Min
	public int			HlMax;			//Heal Max
	public int[]		HlVl;			//ＨＰ回復アイテム　バリエーション
	public int[]		HlRate;			//ＨＰ回復アイテム　ドロップレート

	public DropItemData()
	{
	}

	public int	GetID()
	{
		return ID;
	}
	
	//先に食材アイテムの個数を確定する
	public int	GetDropFoodNum()
	{
		// The count starts at FdMin and gains one per successful roll, for at most FdMax extra
		// rolls. The first failed roll ends it.
		int		nNum = FdMin;
		float	fRate = 100.0f;
		int		nRand = 0;
	
		for( int i = 0; i < FdMax; i++ )
		{
			// The rate is attenuated before every roll, including the first. With FdAtte 50 the
			// chances are 50, 25, 12.5 and so on. Random.Range(0,100) yields 0..99.
			fRate *= ((float)FdAtte)/100;
			
			nRand = Random.Range( 0, 100 );
			if( nRand < fRate )
			{//加算する
				nNum++;
			}
			else
			{//終了
				break;
			}
		}
		
		return nNum;
	}
	
	//実際にドロップする食材アイテムIDを確定
	public int	GetDropFood()
	{
		int i = 0;
	
		int nLvl = GameParam.GetActionDropDifficulty();
		WeaponManager	cWM = WeaponManager.s_cInstance;
		WeaponData cWpn = GameParam.GetActionPlayerWeapon();
		int		nPlWpTyp = 0;
		int		nPlWpAtr = 0;
		int		nPlWpLvl = 0;
		if( cWM != null && cWpn != null )
		{
			WeaponDB cWpnDB = cWM.GetWeaponDB( cWpn.GetID() );
			if( cWpnDB != null )
			{
				// Weapon types are folded into the groups used by ReType: 1 for sword or great
				// sword, 2 for lance or rapier, 3 for hammer. Any other type, or a missing weapon,
				// stays 0 and matches no entry.
				EWEAPON_TYPE eType = (EWEAPON_TYPE)cWpnDB.GetWeaponType();
				switch( eType )
				{
				case EWEAPON_TYPE.eSWORD:		//片手剣
				case EWEAPON_TYPE.eGREAT_SWORD:	//太剣
					nPlWpTyp = 1;
					break;
				case EWEAPON_TYPE.eLANCE:		//槍
				case EWEAPON_TYPE.eRAPIER:		//細剣
					nPlWpTyp = 2;
					break;
				case EWEAPON_TYPE.eHAMMER:		//鎚
					nPlWpTyp = 3;
					break;
				}
			}		
			
			nPlWpAtr = cWpn.GetAttributes();
			nPlWpLvl = cWpn.GetAttrLevel();
		}

		int[]	anID = FdID;
		int[]	anRate = FdRate;
		int[]	anRevAtr = ReAttr;
		int[]	anRevTyp = ReType;

		// FdRate, ReAttr and ReType are indexed in step with FdID, so they must be at least as
		// long.
		int		nNum = anID.Length;
		int		nValue = 0;
		int[]	anVal = new int[nNum];
		
		for( i = 0; i < nNum; i++ )
		{
			// Builds running totals. Example: rates {50,30}, both IDs nonzero, difficulty 2, no
			// weapon match gives anVal {52,84}.
			nValue += anRate[i];
			if( anID[i] != 0 )
			{//修正値を反映させる
				nValue += nLvl;
				if( anRevAtr[i] != 0 && anRevAtr[i] == nPlWpAtr )
				{
					// An attribute match adds 5 plus the weapon's attribute level. A nonzero
					// ReAttr or ReType is required, so entries with 0 never match.
					nValue += 5+nPlWpLvl;
				}
				if( anRevTyp[i] != 0 && anRevTyp[i] == nPlWpTyp )
				{
					nValue += 5;
				}

			}
			anVal[i] = nValue;
		}
		
		int		nRes = 0;
		// The roll falls in 0..nValue-1, and the first slot whose running total exceeds it wins.
		// In the example, rolls 0..51 pick slot 0 and 52..83 pick slot 1. If no slot is picked,
		// nRes stays 0 and anID[0] is returned.
		int		nRand = Random.Range( 0, nValue );
		for( i = 0; i < nNum; i++ )
		{
			if( nRand < anVal[i] )
			{
				nRes = i;
				break;
			}
		}

		return anID[nRes];
	}

	//回復アイテム個数を確定する
	public int	GetDropHealNum()
	{
		// The integer overload excludes its maximum, so the +1 makes HlMax reachable.
		return	Random.Range( HlMin, HlMax+1 );
	}

	//実際にドロップする回復アイテムIDを確定
	public int	GetDropHeal(int nSizeRev)
	{
		int i = 0;
	
		int nLvl = GameParam.GetActionDropDifficulty();

		int[]	anID = HlVl;
		int[]	anRate = HlRate;
		
		int		nNum = anID.Length;
		int		nValue = 0;
		int[]	anVal = new int[nNum];
		
		for( i = 0; i < nNum; i++ )
		{
			nValue += anRate[i];
			// Only entries with both a nonzero ID and a nonzero rate receive the difficulty and
			// size bonuses.
			if( anID[i] != 0 && anRate[i] != 0 )
			{//修正値を反映させる
				nValue += nLvl;
				nValue += nSizeRev;
			}
			anVal[i] = nValue;
		}

		// Raising the total to 100 leaves a gap above the last running total that maps to no slot.
		// Example: rates {20,10}, no bonuses gives totals {20,30}, so rolls 30..99 return 0,
		// meaning no item.
		if( nValue < 100 )
		{//確率が合計値未満の場合は100を下限とする
			nValue = 100;
		}
		
		int		nRes = 0;
		bool	bAvailable = false;
		int		nRand = Random.Range( 0, nValue );
		for( i = 0; i < nNum; i++ )
		{
			if( nRand < anVal[i] )
			{
				bAvailable = true;
				nRes = i;
				break;
			}
		}

		if( !bAvailable )
		{//アイテムを配置することができない場合は抽選に外れる
			return	0;			
		}

		return anID[nRes];
	}
	
}
