/// <summary>
/// キャラクターユーザデータ (us_character_tbl, ID は "ch_" + キャラマスタID)
/// </summary>
public class CharacterUsrd : KiiUsrd
{
	/// <summary>
	/// キャラマスタID
	/// </summary>
	public int			characterID;
	public int			level			= 1;
	public int			exp;

	/// <summary>
	/// レベル上限
	/// </summary>
	public int			levelCap		= LimitDefine.LEVEL_MAX;

	/// <summary>
	/// 装備スキルアイテムのID [テーブル][セット]。空文字は未装備
	/// </summary>
	public string[][]	equipSkillItemIDs	= CreateEquipSkillItemIDs();

	/// <summary>
	/// 装備ウエポンボールのID。空文字は未装備
	/// </summary>
	public string[]		equipWeaponBallIDs	= InitializerUtil.CreateArray<string>( LimitDefine.EQUIP_WEAPON_BALL_SET_MAX, string.Empty );

	/// <summary>
	/// 全テーブル未装備のスキルアイテム装備IDを作る
	/// </summary>
	private static string[][] CreateEquipSkillItemIDs()
	{
		string[][] ids = new string[ LimitDefine.EQUIP_SKILL_ITEM_TABLE_MAX ][];
		for( int i = 0; i < ids.Length; ++i )
		{
			ids[i] = InitializerUtil.CreateArray<string>( LimitDefine.EQUIP_SKILL_ITEM_SET_MAX, string.Empty );
		}
		return ids;
	}
}
