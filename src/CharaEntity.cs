/// <summary>
/// 所持キャラ1体の実行時データ
/// CharacterUsrd とそのキャラマスタ、レベルから計算したステータス、スキルアイテム/ウエポンボールの装備セット
/// (GameParamUtil.GetCharaEntity で作る)
/// </summary>
public class CharaEntity
{
	/// <summary>
	/// 元のユーザデータとキャラマスタ
	/// </summary>
	public CharacterUsrd			m_cCharaUsrd;
	public CharaParamData			m_cCharaParam;
	public int						m_nPlayerID;

	/// <summary>
	/// レベルと経験値 (リザルトで確定するまでUsrdとは別に動く)
	/// </summary>
	public int						m_nLevel;
	public int						m_nExp;

	/// <summary>
	/// ステータス (レベル計算の後に装備分が乗る)
	/// </summary>
	public int						m_nAttack;
	public int						m_nDefense;
	public int						m_nLife;
	public int						m_nSkill;
	public int						m_nCritical;

	/// <summary>
	/// スキルアイテム装備で上がった分 (CharaEntitySkillSet が計算する)
	/// </summary>
	public int						m_nPowerUpAttack;
	public int						m_nPowerUpDefense;
	public int						m_nPowerUpLife;
	public int						m_nPowerUpSkill;
	public int						m_nPowerUpCritical;

	/// <summary>
	/// アクティブスキルID [0]初期スキル [1]
	/// </summary>
	public int[]					m_nActiveSkillID;

	/// <summary>
	/// 確定した装備セットと、UIで編集中の装備セット
	/// </summary>
	public CharaEntitySkillSet		m_cSkillSet;
	public CharaEntitySkillSet		m_cUISkillSet;
	public CharaEntityWeaponSet		m_cWeaponSet;
	public CharaEntityWeaponSet		m_cUIWeaponSet;
}
