using KiiCorp.Cloud.Storage;

/// <summary>
/// スキルアイテム情報のKii同期
/// </summary>
public class KiiObjectSyncSkillItem : KiiObjectSync  {

	/// <summary>
	/// スキルアイテム情報のKii同期 (指定スキルアイテム)
	/// </summary>
	/// <param name="kiiObjId">指定スキルアイテムKiiID</param>
	public KiiObjectSyncSkillItem(string kiiObjId) : base(KiiUtil.GetUriUS(KiiDefine.BN_US_SKILL_ITEM,kiiObjId,KiiUser.CurrentUser.ID)){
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
		// Local skill-item state is set from the received object.
		SkillItemUsrd skillItemUsrd = KiiUtil.ToObject<SkillItemUsrd>(recivedObj);
		GameParam.SetSkillItem(skillItemUsrd);
	}
}
