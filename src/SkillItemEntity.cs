/// <summary>
/// スキルアイテム1個の実行時データ (一覧や装備画面用。Usrdはコピーを持つ)
/// </summary>
public class SkillItemEntity
{
	public SkillItemUsrd			m_cSkillItemUsrd;

	/// <summary>
	/// 装備中か、と装備しているキャラのマスタ (未装備はnull)
	/// </summary>
	public bool						m_bEquipSkillItem;
	public CharaParamData			m_cEquipParam;
}
