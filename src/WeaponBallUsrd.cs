/// <summary>
/// ウエポンボールユーザデータ (us_weapon_ball_tbl, ID は "wb_"…)
/// </summary>
public class WeaponBallUsrd : KiiUsrd
{
	/// <summary>
	/// 攻撃増加値 (0～100)
	/// </summary>
	public int			attack;

	/// <summary>
	/// 重さ変更値 (0～100)
	/// </summary>
	public int			weight;

	/// <summary>
	/// 属性 (CharaAttribute.ECharaAttribute)
	/// </summary>
	public int			attr;
	public int			attrPower;

	/// <summary>
	/// 合成回数と、その上限
	/// </summary>
	public int			mixCount;
	public int			mixLimit;

	/// <summary>
	/// 装備しているキャラのCharacterUsrd.ID。空文字は持ち主なし
	/// </summary>
	public string		charaID			= string.Empty;
}
