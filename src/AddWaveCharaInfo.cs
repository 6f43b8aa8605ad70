/*
 * Value struct pairing an int parameter ID with a rare flag.
 */
using UnityEngine;

public struct AddWaveCharaInfo{
	public int m_nParamID;
	public bool m_bRareFlag;
}
