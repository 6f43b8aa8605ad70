/// <summary>
/// ネストが実行中のWAVE種別（優先度順：NONE < TIME < ATTACK < BREAK）.
/// TIME/ATTACK/BREAKはWaveManagerのWAVEタイプ（Time/Counter/Break）と同じ値.
/// </summary>
public enum ENEST_ATTACK_TYPE
{
	ENEST_ATTACK_TYPE_NONE		= WaveManager.EWAVE_TYPE_ROUTINE,	// 実行中のWAVEなし(ルーチンのみ)
	ENEST_ATTACK_TYPE_TIME		= WaveManager.EWAVE_TYPE_TIME,		// 時間WAVE
	ENEST_ATTACK_TYPE_ATTACK	= WaveManager.EWAVE_TYPE_COUNTER,	// 攻撃された時のカウンターWAVE
	ENEST_ATTACK_TYPE_BREAK		= WaveManager.EWAVE_TYPE_BREAK,		// 巣が壊された時のWAVE
}
