/*
 * Holds one nest's wave settings as plain public fields, filled by WaveSystemData.
 */
using UnityEngine;

/**
 * ウェーブデータ
 */
public class WaveData
{
	// 出現間隔
	public int m_nRInterval;
	public int[] m_anRWaveID;
	public int[] m_anRLifeRateMin;
	public int[] m_anRLifeRateMax;
	// 攻撃回数
	public int m_nCAttackCount;
	public int[] m_anCWaveID;
	public int[] m_anCLifeRateMin;
	public int[] m_anCLifeRateMax;
	// 巣の破壊時のID
	public int m_nBreakWaveID;
}
