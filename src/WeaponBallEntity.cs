/// <summary>
/// ウエポンボール1個の実行時データ (一覧や装備画面用。Usrdはコピーを持つ)
/// </summary>
public class WeaponBallEntity
{
	public WeaponBallUsrd			m_cWeaponBallUsrd;

	/// <summary>
	/// 装備中か、と装備しているキャラのマスタ (未装備はnull)
	/// </summary>
	public bool						m_bEquipWeaponBall;
	public CharaParamData			m_cEquipParam;

	/// <summary>
	/// アイコン番号 (GameParamUtil.GetWeaponBallIconID)
	/// </summary>
	public int						m_nIconID;
}
