/// <summary>
/// オプション設定。
/// Volumes run from 0 to 1. The defaults match SoundManager's starting config volumes; AppSaveData
/// uses them too.
/// </summary>
public class OptionLcld
{
	public const float	DEFAULT_VOLUME_BGM		= 0.7f;
	public const float	DEFAULT_VOLUME_SE		= 1.0f;
	public const float	DEFAULT_VOLUME_VOICE	= 1.0f;

	public float	m_fVolumeBGM	= DEFAULT_VOLUME_BGM;	// BGM音量
	public float	m_fVolumeSE		= DEFAULT_VOLUME_SE;	// SE音量
	public float	m_fVolumeVoice	= DEFAULT_VOLUME_VOICE;	// ボイス音量
	public bool		m_bQualityHigh	= true;					// 高画質
	public bool		m_bPlayCutin	= true;					// カットイン再生
	public bool		m_bReserveFlag2	= true;					// 予備
}
