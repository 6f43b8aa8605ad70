/// <summary>
/// GameParamChecker の結果コード名.
/// </summary>
public static class GPC
{
	/// <summary>
	/// The values are the ClientResultDefine codes that GPCResult.m_nResultCord carries.
	/// </summary>
	public enum Error
	{
		PLAYER_POINT_NOT_ENOUGH			= ClientResultDefine.NO_GAMEMONEY,			// ゲーム内通貨不足
		PLAYER_PAID_POINT_NOT_ENOUGH	= ClientResultDefine.NO_POINT,				// 有償ポイント不足
		PLAYER_SKILL_BOX_NOT_ENOUGH		= ClientResultDefine.BOX_OVERFLOW,			// スキルアイテム所持数オーバー
		PLAYER_CHARA_MAX_OF_LV			= ClientResultDefine.ALL_CHARA_LEVEL_MAX,	// 全キャラLVMAX
	}
}
