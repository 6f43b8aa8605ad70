/*
	@class	ObjectSlow
	@brief	移動力ダウンする床クラス
*/
public class ObjectSlow : ObjectGeoBase
{
	/*
		@brief		開始
	*/
	void Start()
	{
		StartBase();
		m_eType = EOBJECT_TYPE.eOBJECT_TYPE_SLOW;
		// Slow floors need no per-frame update, so the component is disabled after setup.
		enabled = false;
	}

	/*
		@brief		パラメタ設定
		@param[in]	cGimmickData:	地形情報データ
	*/
	public override void SettingParameter(MapGimmickData cGimmickData)
	{
		// 足元エフェクト
		EffectUtil.SetSlowFootEffect(
			cGimmickData.GetEffectID(),
			cGimmickData.GetSEID()
		);
	}

	/*
		@brief		効果値を設定
		@param[in]	nValue:	効果値
	*/
	public override void SettingEffectiveValue(int nValue)
	{
		// 減速設定
		CharaManager.EasySetSlowFloorScale((100 - nValue) / 100f);
	}
}
