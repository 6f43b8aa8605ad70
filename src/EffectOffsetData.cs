/*
 * Placement for one effect, filled by EffectOffset.SetupOffset: effect ID, offset position and
 * rotation, attach transform and firing character.
 */
using UnityEngine;

public class EffectOffsetData
{
	#region メンバー変数
	public EffectID.EEFECT_ID		m_eEffectID;		//エフェクトのＩＤ
	public Vector3					m_vOffset;			//オフセット座標
	public Quaternion				m_qOffset;			//オフセット回転量
	public Transform				m_cAttachTrans;		//アタッチ先のトランスフォーム
	public CharaBase				m_cChara;			//発射キャラ情報
	#endregion
}
