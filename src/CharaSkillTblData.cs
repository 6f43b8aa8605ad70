/// <summary>
/// スキルボードの1行（chara_skillset_db の data の要素）.
/// テーブル（五種類）ごとに、選択肢（三種類）のスキルID、必要ランク、金額、必要レベルを持つ.
/// </summary>
public class CharaSkillTblData
{
	public int[][]	st;		// スキルID [テーブル][選択肢]
	public int[]	rnk;	// テーブルに装備できるスキルアイテムのレア度の下限（0 は使えない）
	public int[]	mny;	// テーブルの装備金額
	public int[]	lv;		// テーブルが使えるレベル

	// スキルIDを取得
	public int GetSkillID( int nTable, int nOpen )
	{
		return st[nTable][nOpen];
	}

	// 装備金額を取得
	public int GetMoney( int nTable )
	{
		return mny[nTable];
	}

	// 必要レベルを取得
	public int GetLevel( int nTable )
	{
		return lv[nTable];
	}
}
