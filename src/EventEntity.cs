/// <summary>
/// イベント実行の結果 (BustupEventManager で作り、KiiCmdEventEntity で保存する)
/// </summary>
public class EventEntity
{
	/// <summary>
	/// 立てるイベントフラグと、変更するイベントパラメータのIDと値 (IDと値は同じ長さ)
	/// </summary>
	public int[]					m_anEventFlagID;
	public int[]					m_anEventParamID;
	public int[]					m_anEventParamValue;

	/// <summary>
	/// 出現させる屋台の種類/ペイント/武器のID (nullはなし)
	/// </summary>
	public int[]					m_anUnlockStallType;
	public int[]					m_anUnlockStallPaint;
	public int[]					m_anUnlockStallWeapon;
}
