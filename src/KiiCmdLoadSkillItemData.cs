/*
 * Loads the skill item bucket through KiiCmdLoadBucket: the stored skill items are cleared, then
 * each fetched KiiObject is converted to SkillItemUsrd and added to GameParam.
 */
using KiiCorp.Cloud.Storage;

public class KiiCmdLoadSkillItemData : KiiCmdLoadBucket
{
	public KiiCmdLoadSkillItemData() : base(KiiDefine.BN_US_SKILL_ITEM)
	{
	}
	
	//-------------------------------------------------------------
	// その他
	//-------------------------------------------------------------
	// データ初期化
	protected override void InitGameData()
	{
		GameParam.ClearSkillItems();
	}
	
	// 取得したデータを設定
	protected override void RegisterObject(KiiObject obj)
	{
		SkillItemUsrd skillItem = KiiUtil.ToObject<SkillItemUsrd>(obj);
		GameParam.SetSkillItem( skillItem );
	}
}
