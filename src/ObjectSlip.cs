/*
	@class	ObjectSlip
	@brief	滑るものクラス
*/
public class ObjectSlip : ObjectGeoBase
{
	/*
		@brief		初期化
	*/
	void Start()
	{
		StartBase();
		m_eType = EOBJECT_TYPE.eOBJECT_TYPE_SLIP;
		// Slip floors need no per-frame update, so the component is disabled after setup.
		enabled	= false;
	}

	/*
		@brief		パラメタ設定
		@param[in]	cGimmickData:	地形情報データ
	*/
	public override void SettingParameter(MapGimmickData cGimmickData)
	{
		// 足元エフェクト
		EffectUtil.SetSlipFootEffect(
			cGimmickData.GetEffectID(),
			cGimmickData.GetSEID()
		);
	}
}
