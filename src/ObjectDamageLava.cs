/*
 * A lava damage floor that does no per-frame work, since Start disables the component.
 * ExecCombineMeshSet merges the child meshes; if a combined mesh results, it attaches a
 * LavaMapChip that carries this object's three tuning values. The remaining settings pass the
 * effect, sound and floor type to shared managers, and set the floor damage scaled by planet
 * difficulty.
 */
using UnityEngine;


// 溶岩ダメージ床

public class ObjectDamageLava : ObjectGeoBase {
	public float	m_fAddHeight = 0.01f;
	public float	m_fHeightOffset = 0.1f;
	public float	m_fAddSpeed = 0.01f;

	void Start () {
		this.StartBase ();
		m_eType = EOBJECT_TYPE.eOBJECT_TYPE_DAMAGE;
		this.enabled = false;
	}
		
	public override void ExecCombineMeshSet() {
		CombineMultiMeshSet cCombineMultiMeshSet = gameObject.GetComponent<CombineMultiMeshSet>();
		if( cCombineMultiMeshSet !=null) {
			// メッシュの結合を行う
			cCombineMultiMeshSet.ExecCombineMeshSet();
			// ゲームに必要の無くなるオブジェクトへの参照を切る
			cCombineMultiMeshSet.DeleteChildrenForGeoGimmick();
			GameObject objResult = cCombineMultiMeshSet.GetBakeResultMesh();
			if( objResult!=null) {
				LavaMapChip cLavaMapChip = objResult.AddComponent<LavaMapChip>();
				cLavaMapChip.m_fAddHeight = m_fAddHeight;
				cLavaMapChip.m_fHeightOffset = m_fHeightOffset;
				cLavaMapChip.m_fAddSpeed = m_fAddSpeed;
			}
		}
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
		// The product is truncated: a value of 10 at difficulty 1.25 gives 12.
		CharaManager.EasySetFloorDamage((int)(nValue*fDifficulty));
	}
}
