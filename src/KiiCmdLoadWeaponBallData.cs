/*
 * Loads the weapon ball bucket through KiiCmdLoadBucket: the stored weapon balls are cleared, then
 * each fetched KiiObject is converted to WeaponBallUsrd and added to GameParam.
 */
using KiiCorp.Cloud.Storage;

public class KiiCmdLoadWeaponBallData : KiiCmdLoadBucket
{
	public KiiCmdLoadWeaponBallData() : base(KiiDefine.BN_US_WEAPON_BALL)
	{
	}
	
	//-------------------------------------------------------------
	// その他
	//-------------------------------------------------------------
	// データ初期化
	protected override void InitGameData()
	{
		GameParam.ClearWeaponBall();
	}
	
	// 取得したデータを設定
	protected override void RegisterObject(KiiObject obj)
	{
		WeaponBallUsrd weaponBall = KiiUtil.ToObject<WeaponBallUsrd>(obj);
		GameParam.SetWeaponBall( weaponBall );
	}
}
