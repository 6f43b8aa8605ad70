using UnityEngine;


// ダメージ床

public class ObjectDamage : ObjectGeoBase {
	
	void Start () {
		this.StartBase ();
		m_eType = EOBJECT_TYPE.eOBJECT_TYPE_DAMAGE;
		this.enabled = false;
	}
		
	
	/// <summary>
	/// Setups the parameter.ギミックの情報を読み込んで設定を行う
	/// </summary>
	/// <param name='cGimmickData'>ギミック情報.</param>
	/// ギミック個別の固定設定
	public override void SettingParameter(MapGimmickData cGimmickData) {
		// 踏んだ時のエフェクトの設定
		EffectUtil.SetDamageFootEffect(cGimmickData.GetEffectID(), cGimmickData.GetSEID());
		
		// 床の種類を設定
		ObjectManager.EasySetDamageFloorType( cGimmickData.GetDamageFloorType() );
	}
	
	/// <summary>
	/// Settings the effective value.効果値の設定
	/// </summary>
	/// <param name="nValue">プレイヤーに与える効果値.</param>
	public override void SettingEffectiveValue(int nValue) {
		float	fDifficulty = MapManager.EasyGetPlanetDifficulty();
		// The floor damage is scaled by planet difficulty and truncated; 10 at difficulty 1.5
		// gives 15.
		CharaManager.EasySetFloorDamage((int)(nValue*fDifficulty));
	}
}
