/// <summary>
/// スキルアイテムユーザデータ (us_skill_item_tbl, ID は "si_"…)
/// </summary>
public class SkillItemUsrd : KiiUsrd
{
	/// <summary>
	/// レア度 (1～LimitDefine.SKILL_ITEM_RARE_MAX)
	/// </summary>
	public int			rare;

	public int			attack;
	public int			defense;
	public int			life;
	public int			skill;
	public int			critical;

	/// <summary>
	/// アイコン (ShopDatabaseManagerのフードID)
	/// </summary>
	public int			icon;

	/// <summary>
	/// 合成回数
	/// </summary>
	public int			mixCount;

	/// <summary>
	/// 装備しているキャラのCharacterUsrd.ID。空文字は持ち主なし
	/// </summary>
	public string		charaID			= string.Empty;
}
