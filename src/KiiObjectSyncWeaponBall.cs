using KiiCorp.Cloud.Storage;

/// <summary>
/// 武器玉情報のKii同期
/// </summary>
public class KiiObjectSyncWeaponBall : KiiObjectSync  {

	/// <summary>
	/// 武器玉情報のKii同期 (指定武器玉)
	/// </summary>
	/// <param name="kiiObjId">指定武器玉KiiID</param>
	public KiiObjectSyncWeaponBall(string kiiObjId) : base(KiiUtil.GetUriUS(KiiDefine.BN_US_WEAPON_BALL,kiiObjId,KiiUser.CurrentUser.ID)){
	}
	
	/// <summary>
	/// Empty: no starting values are mapped, and local state is untouched.
	/// </summary>
	protected override void OnPreCreate(KiiObject preCreateObj)
	{
	}
	
	/// <summary>
	/// データが届いた後の処理。
	/// </summary>
	/// <param name="recivedObj"></param>
	protected override void OnPostReceive(KiiObject recivedObj)
	{
		// Local weapon-ball state is set from the received object.
		WeaponBallUsrd wBallUsrd = KiiUtil.ToObject<WeaponBallUsrd>(recivedObj);
		GameParam.SetWeaponBall(wBallUsrd);
	}
}
