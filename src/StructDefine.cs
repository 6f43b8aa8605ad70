/*
 * エフェクトの再生データ
 */
public struct EffectPlayData
{
	// 始点ID
	public int m_nStartID;

	// 終点ID
	public int m_nEndID;

	// 再生ID
	public int m_nPlayID;

	// 有効
	public bool m_bEnable;

	// 対象を追従するか
	public bool m_bTrace;
};

/*
 * エフェクトの対象を追従する
 */
public struct EffectTrace
{
	// 再生中
	public bool m_bEnable;

	// 追従対象
	public CharaBase m_cChara;
	/// <summary>
	/// Both a character and a raw Transform can be held as the follow target. As a struct, every
	/// copy carries its own m_bEnable flag.
	/// </summary>
	public UnityEngine.Transform m_cTransform;

	// オフセットフラグ
	public bool m_bOffset;

	// 位置オフセット
	public UnityEngine.Vector3 m_vOffsetPos;

	// 角度オフセット
	public UnityEngine.Quaternion m_qOffsetRot;
};
