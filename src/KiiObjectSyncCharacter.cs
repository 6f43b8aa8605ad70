/*
 * Syncs one character record between the current user's Kii bucket and local game state. The base
 * class gets a URI built from the bucket, an ID prefix plus master ID (or a raw Kii ID), and the
 * user's ID; its hooks either fill a new object with defaults or convert a received one, then pass
 * the result to GameParam.
 */
using KiiCorp.Cloud.Storage;

/// <summary>
/// キャラ情報のKii同期
/// </summary>
public class KiiObjectSyncCharacter : KiiObjectSync  {

	/// <summary>
	/// Stays 0 when built from a Kii ID string.
	/// </summary>
	int m_MstID;
	
	/// <summary>
	/// キャラ情報のKii同期 (指定キャラ)
	/// </summary>
	/// <param name="mstID">指定キャラマスタID</param>
	public KiiObjectSyncCharacter(int mstID) : base(KiiUtil.GetUriUS(KiiDefine.BN_US_CHARACTER,KiiDefine.OI_PREFIX_CHARACTER+mstID,KiiUser.CurrentUser.ID)){
		m_MstID = mstID;
	}
	
	/// <summary>
	/// キャラ情報のKii同期 (指定キャラ)
	/// </summary>
	/// <param name="kiiObjId">指定キャラKiiID</param>
	public KiiObjectSyncCharacter(string kiiObjId) : base(KiiUtil.GetUriUS(KiiDefine.BN_US_CHARACTER,kiiObjId,KiiUser.CurrentUser.ID)){
	}
	
	
	/// New方式の場合、該当KiiObject取得時なければ新規に作成されたものができる。

	/// （なお作成と言っても、kiiObject.Save()をやったわけではない）

	/// すでに先でデータをローカルに保存してしまっているので、HttpRequest…を呼ぶ必要がない。
	protected override void OnPreCreate(KiiObject preCreateObj)
	{
		CharacterUsrd characterUsrd = new CharacterUsrd();
		// Matches the object ID in the int constructor's URI.
		characterUsrd.ID = KiiDefine.OI_PREFIX_CHARACTER + m_MstID;
		characterUsrd.characterID = m_MstID;
		
		// Only master ID 1 gets a level cap of 50.
		if(m_MstID == 1){
			characterUsrd.levelCap = 50;	
		}
		
		KiiObjectMapper.ToKiiObject(preCreateObj,characterUsrd);
		GameParam.SetCharacter(characterUsrd);
	}
	
	/// <summary>
	/// データが届いた後の処理。
	/// </summary>
	/// <param name="recivedObj"></param>
	protected override void OnPostReceive(KiiObject recivedObj)
	{
		CharacterUsrd characterUsrd = KiiUtil.ToObject<CharacterUsrd>(recivedObj);
		GameParam.SetCharacter(characterUsrd);
	}
}
