/*
 * Holds a character parameter ID with its wave, quest-target flag and position.
 */
using UnityEngine;

public class AddCharaInfo {

	public CharaParamID.ECHARA_PARAM_ID	m_eCharaID;
	public bool							m_bQuestTarget;
	public int							m_nWave;
	public Vector3						m_vPos = GlobalParam.vZero;
}
