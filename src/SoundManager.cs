/*
 * Routes game requests for background music and sound effects to two SoundBank components, one per
 * category, behind static Easy* wrappers that do nothing or return zero when no singleton instance
 * exists. Volume is layered: UpdateVolume multiplies the master, config and optional pause factors
 * and pushes each product to its bank. PlayBGM stops the previous track and schedules the new one
 * on the audio DSP clock. For tracks with an intro, it also schedules the loop part so that it
 * overlaps the intro's final second. The current track is kept in one static SoundBGMPlayInfo
 * whose elapsed time LateUpdate advances, and a static bit flag can disable BGM stops or SE plays.
 */
using UnityEngine;

public class SoundManager : MonoBehaviourSingleton<SoundManager>
{
	/// <summary>
	/// Shape of the single static record s_cSoundBGMPlayInfo, which holds the track PlayBGM last
	/// started. StopBGM zeroes it, and EasyGetPlayBGMID reads m_eBGM from it without needing an
	/// instance.
	/// </summary>
	public class SoundBGMPlayInfo
	{
		public SoundLabel.BGM	m_eBGM;				// 現在再生中のBGM
		public SoundLabel.BGM	m_eNextBGM;			// 次のBGM(からループ)
		public double			m_fLength;			// BGMの長さ
		public double			m_fFadeoutTime;		// 中断を切替点
		public double			m_fTime;			// BGMの再生時間
		public double			m_fStartTime;		// 再生し始めた時間
		public bool				m_bResultSuccess;	// 曲リクエストの成功結果
	};

	/// <summary>
	/// With no instance the result is 0. Otherwise the BGM bank looks up the DSP time it recorded
	/// for a handle returned by an earlier play request.
	/// </summary>
	public static double EasyGetPlayDSPTimeBGM(uint unHandle)
	{
		if( MonoBehaviourSingleton<SoundManager>.Instance == null )
		{
			return 0.0f;
		}

		return MonoBehaviourSingleton<SoundManager>.Instance.InnerGetPlayDspTimeBGM(unHandle);
	}

	/// ************************************************
	/// ポーズ時のBGMなど
	/// ************************************************

	public static void EasySetPauseVolume(bool bTrue)
	{
		if( MonoBehaviourSingleton<SoundManager>.Instance == null )
		{
			return;
		}
		MonoBehaviourSingleton<SoundManager>.Instance.SetPauseVolume(bTrue);
	}
	/// <summary>
	/// Only toggles whether the pause factors apply. With the defaults of 0.3 for BGM and 1.0 for
	/// SE, pausing lowers music and leaves effects at their level.
	/// </summary>
	public void SetPauseVolume(bool bTrue)
	{
		m_bPauseVolume = bTrue;
		UpdateVolume();
	}
	public static void EasySetConfigVolumeBGM(float fVolume)
	{
		if( MonoBehaviourSingleton<SoundManager>.Instance == null )
		{
			return;
		}
		MonoBehaviourSingleton<SoundManager>.Instance.SetConfigVolumeBGM(fVolume);
	}
	/// <summary>
	/// The config value is kept apart from the master value, and UpdateVolume recombines them, so
	/// changing one never loses the other.
	/// </summary>
	public void SetConfigVolumeBGM(float fVolume)
	{
		m_fConfigVolumeBGM = fVolume;
		UpdateVolume();
	}

	public static void EasySetConfigVolumeSE(float fVolume)
	{
		if( MonoBehaviourSingleton<SoundManager>.Instance == null )
		{
			return;
		}
		MonoBehaviourSingleton<SoundManager>.Instance.SetConfigVolumeSE(fVolume);
	}
	public void SetConfigVolumeSE(float fVolume)
	{
		m_fConfigVolumeSE = fVolume;
		UpdateVolume();
	}

	/// <summary>
	/// Recomputes both effective volumes from the stored factors, so repeated calls never compound.
	/// Example with defaults: BGM is 1.0 × 0.7 = 0.7, or 0.7 × 0.3 = 0.21 while paused; SE stays
	/// 1.0 × 1.0 × 1.0 = 1.0.
	/// </summary>
	public void UpdateVolume()
	{
		m_fCurrentVolumeBGM = m_fMasterVolumeBGM * m_fConfigVolumeBGM;
		if( m_bPauseVolume == true )
		{
			m_fCurrentVolumeBGM = m_fCurrentVolumeBGM * m_fPauseVolumeBGM;
		}
		// The product becomes the whole BGM bank's master volume and replaces any value set
		// earlier through the static SetMasterVolumeBGM.
		InnerSetMasterVolumeBGM(m_fCurrentVolumeBGM);

		m_fCurrentVolumeSE = m_fMasterVolumeSE * m_fConfigVolumeSE;
		if( m_bPauseVolume == true )
		{
			m_fCurrentVolumeSE = m_fCurrentVolumeSE * m_fPauseVolumeSE;
		}
		InnerSetMasterVolumeSE(m_fCurrentVolumeSE);
	}

	/// ************************************************
	/// 各種情報取得
	/// ************************************************

	/// <summary>
	/// 再生中のBGM取得
	/// </summary>
	public static SoundLabel.BGM EasyGetPlayBGMID()
	{
		// Reads the static record directly, so it works without an instance. It returns 0 after
		// StopBGM or before any track has started.
		return s_cSoundBGMPlayInfo.m_eBGM;
	}

	/// ************************************************
	/// インスタンス関数
	/// ************************************************
	private const string		BGM_MASTER_PATH = "Sound/SoundDB_BGM";
	/// <summary>
	/// Limits passed as the second argument to each bank's LoadSoundMaster.
	/// </summary>
	private const int			BGM_SOUND_MAX = 5;
	private const string		SE_MASTER_PATH = "Sound/SoundDB_SE";
	private const int			SE_SOUND_MAX = 32;
	/// <summary>
	/// Overlap in seconds between the end of an intro clip and the start of its loop clip; PlayBGM
	/// schedules the loop this long before the intro ends.
	/// </summary>
	private const double		INTRO_LOOP_CROSS_SEC = 1.0;

	/// <summary>
	/// Assigned in the Inspector. Every BGM operation goes to _bgmBank and every SE operation to
	/// _seBank through the Inner* helpers below.
	/// </summary>
	[SerializeField] private SoundBank _bgmBank;
	[SerializeField] private SoundBank _seBank;

	private float				m_fMasterVolumeBGM = 1.0f;		// マスターボリューム
	private float				m_fConfigVolumeBGM		= 0.7f;	// コンフィグによる音量
	private float				m_fPauseVolumeBGM		= 0.3f;	// ポーズ音量

	private float				m_fMasterVolumeSE		= 1.0f;	// マスターボリューム
	private float				m_fConfigVolumeSE		= 1.0f;	// コンフィグによる音量
	private float				m_fPauseVolumeSE		= 1.0f;	// ポーズ音量

	/// <summary>
	/// Last values UpdateVolume pushed to the banks; the static SetMasterVolume* methods change the
	/// banks without updating these.
	/// </summary>
	private float				m_fCurrentVolumeBGM;
	private float				m_fCurrentVolumeSE;

	private bool				m_bPauseVolume;
		
	/// <summary>
	/// Bit set of FLAG_PLAY_BGM and FLAG_PLAY_SE, both enabled at start. Clearing a bit makes
	/// StopBGM or PlaySE return early. LateUpdate advances BGM time only when the value is exactly
	/// FLAG_PLAY_BGM or FLAG_PLAY_ALL.
	/// </summary>
	private static int			s_nPlayFlag = (FLAG_PLAY_BGM|FLAG_PLAY_SE);

	public const int			FLAG_PLAY_BGM = (1 << 0);
	public const int			FLAG_PLAY_SE = (1 << 1);
	public const int			FLAG_PLAY_ALL = (FLAG_PLAY_BGM|FLAG_PLAY_SE);

	private static SoundBGMPlayInfo s_cSoundBGMPlayInfo = new SoundBGMPlayInfo();
	/// <summary>
	/// Static game-time clock in seconds, advanced only in LateUpdate. PlayBGM stores it as the
	/// track's start time, and LateUpdate subtracts that start to get m_fTime.
	/// </summary>
	private static float m_fCurrentTime = 0;							// ゲーム開始からの合計時間

	/// <summary>
	/// 初期化・終了
	/// </summary>
	void Start()
	{
		// The master text data is read before any clip is loaded. UpdateVolume runs last so that
		// both banks receive the combined volume.
		LoadSoundMaster() ;

		LoadSoundClipsTitleBGM();
		LoadSoundClipsTitleSE();

		UpdateVolume();
	}

	void LateUpdate()
	{
		// Time.deltaTimeはUpdateからコールされていないと取れないのでここで足す
		m_fCurrentTime += UnityEngine.Time.deltaTime;

		// Example: a track started when the clock read 12.5 has m_fTime 3.0 once the clock reaches
		// 15.5. Any other flag value, including one with extra bits set, leaves m_fTime at its
		// last value.
		switch( SoundManager.GetPlayFlag() )
		{
		case SoundManager.FLAG_PLAY_BGM:
		case SoundManager.FLAG_PLAY_ALL:
			s_cSoundBGMPlayInfo.m_fTime = m_fCurrentTime - s_cSoundBGMPlayInfo.m_fStartTime;
			break;
		}
	}

	/// <summary>
	/// Loads every clip of both banks in one call. IsLoadEnd reports no progress and returns true
	/// in every state.
	/// </summary>
	public static void LoadStart()
	{
		if (MonoBehaviourSingleton<SoundManager>.Instance != null)
		{
			MonoBehaviourSingleton<SoundManager>.Instance.LoadSoundClipsBGM() ;
			MonoBehaviourSingleton<SoundManager>.Instance.LoadSoundClipsSE() ;
		}
	}
	public static bool IsLoadEnd()
	{
		return true;
	}

	/// ************************************************
	/// BGM用関数
	/// ************************************************

	public static void EasyPlayBGM(SoundLabel.BGM soundLabel, bool bForceReStart = false, float fadeOutSec = 0.0f, float fadeInSec = 0.0f)
	{
		if (MonoBehaviourSingleton<SoundManager>.Instance == null)
		{
			return;
		}
		MonoBehaviourSingleton<SoundManager>.Instance.PlayBGM(soundLabel, bForceReStart, fadeOutSec, fadeInSec);
	}
	/// <summary>
	/// PlayBGM does not test s_nPlayFlag itself. With the BGM bit clear, StopBGM returns early, yet
	/// the new track is still requested and recorded.
	/// </summary>
	public void PlayBGM(SoundLabel.BGM soundLabel, bool bForceReStart = false, float fadeOutSec = 0.0f, float fadeInSec = 0.0f)
	{
		// バグ対処法。同じBGMの再生中に同じ曲のリクエスト来た時、特定の曲だといなくなる。。。タイミングの問題？原因追求しきれず
		if (bForceReStart == false && soundLabel == s_cSoundBGMPlayInfo.m_eBGM)
		{
			return;
		}

		// 以前再生したBGMを止める
		StopBGM(fadeOutSec);

		// dspはLateUpdateで行っている処理の際は動かない
		double currentTime = UnityEngine.AudioSettings.dspTime + 0.1;

		// BGMを流開始
		InnerPlayRequestBGM(soundLabel, fadeInSec, 0, currentTime);

		// もし流したBGMに、intro-Loopがあった場合、Loopを流す予約を入れる
		switch( soundLabel )
		{
		// Only these four labels have a follow-up track. Every other label sets m_eNextBGM to 0,
		// which the check further down treats as having no follow-up.
		case SoundLabel.BGM.TITLE:					s_cSoundBGMPlayInfo.m_eNextBGM = SoundLabel.BGM.EVENT_02;				break;
		case SoundLabel.BGM.BATTLE_NORMAL_02:		s_cSoundBGMPlayInfo.m_eNextBGM = SoundLabel.BGM.BATTLE_NORMAL_02_LOOP;	break;
		case SoundLabel.BGM.BATTLE_BOSS_01:			s_cSoundBGMPlayInfo.m_eNextBGM = SoundLabel.BGM.BATTLE_BOSS_01_LOOP;	break;
		case SoundLabel.BGM.BATTLE_EVENT_01:		s_cSoundBGMPlayInfo.m_eNextBGM = SoundLabel.BGM.BATTLE_EVENT_01_LOOP;	break;
		default:									s_cSoundBGMPlayInfo.m_eNextBGM = 0;										break;
		}

		// 再生可能なBGMかチェック
		AudioClip audioClip = GetAudioClip(_bgmBank, (int)soundLabel);

		// A label whose clip the bank cannot return is still recorded as current, so later
		// same-label requests are ignored. Its length, fade-out point and start time stay 0, and
		// m_bResultSuccess is false.
		if (audioClip == null)
		{
			s_cSoundBGMPlayInfo.m_eBGM				= soundLabel;
			s_cSoundBGMPlayInfo.m_fTime				= 0;
			s_cSoundBGMPlayInfo.m_fLength			= 0;
			s_cSoundBGMPlayInfo.m_fFadeoutTime		= 0;
			s_cSoundBGMPlayInfo.m_fStartTime		= 0;
			s_cSoundBGMPlayInfo.m_bResultSuccess	= false;
		}
		else
		{
			s_cSoundBGMPlayInfo.m_eBGM				= soundLabel;
			s_cSoundBGMPlayInfo.m_fTime				= 0;
			s_cSoundBGMPlayInfo.m_fLength			= audioClip.length;
			// Example: a 30.0 s intro gives a fade-out point of 29.0 s.
			s_cSoundBGMPlayInfo.m_fFadeoutTime		= audioClip.length - INTRO_LOOP_CROSS_SEC;
			s_cSoundBGMPlayInfo.m_fStartTime		= m_fCurrentTime;
			s_cSoundBGMPlayInfo.m_bResultSuccess	= true;
		}

		// The loop is queued on the DSP clock at once rather than later from LateUpdate. Example:
		// a base of 100.0 and a 30.0 s intro put the loop at 129.0, one second before the intro
		// ends at 130.0. With no clip the fade-out point is 0, so the loop is scheduled at the
		// same moment as the first request.
		if( s_cSoundBGMPlayInfo.m_eNextBGM != 0 )
		{
			// Cross分ずらす
			double nextTime = currentTime + s_cSoundBGMPlayInfo.m_fFadeoutTime;
			InnerPlayRequestBGM(s_cSoundBGMPlayInfo.m_eNextBGM, 0, 0, nextTime);
		}
	}

	public static void EasyStopBGM(float fadeOutSec = 0.0f)
	{
		if (MonoBehaviourSingleton<SoundManager>.Instance == null)
		{
			return;
		}
		MonoBehaviourSingleton<SoundManager>.Instance.StopBGM(fadeOutSec);
	}
	/// <summary>
	/// With the BGM bit clear nothing is stopped and the record keeps its values. Otherwise the
	/// record is zeroed before the bank stops every BGM source, so m_eBGM reads 0 while a fade-out
	/// is still audible.
	/// </summary>
	public void StopBGM(float fadeOutSec = 0.0f)
	{
		if( (s_nPlayFlag & FLAG_PLAY_BGM) == 0 )
		{
			return;
		}

		s_cSoundBGMPlayInfo.m_eBGM			= 0;
		s_cSoundBGMPlayInfo.m_fTime			= 0;
		s_cSoundBGMPlayInfo.m_fLength		= 0;
		s_cSoundBGMPlayInfo.m_fFadeoutTime	= 0;
		s_cSoundBGMPlayInfo.m_fStartTime	= 0;

		InnerStopAllBGM(fadeOutSec);
	}

	/// ************************************************
	/// SE用関数
	/// ************************************************

	public static uint EasyPlaySE(SoundLabel.SE soundLabel, GameObject cGO = null, bool bTrace = false, float fadeInSec = 0.0f)
	{
		if (MonoBehaviourSingleton<SoundManager>.Instance == null)
		{
			return 0;
		}
		return MonoBehaviourSingleton<SoundManager>.Instance.PlaySE(soundLabel, cGO, bTrace, fadeInSec);
	}

	/// <summary>
	/// Overload for callers holding a plain integer. The value is cast straight to SoundLabel.SE
	/// and then follows the same path as the enum overload.
	/// </summary>
	public static uint EasyPlaySE(int soundLabel, GameObject cGO = null, bool bTrace = false, float fadeInSec = 0.0f)
	{
		if (MonoBehaviourSingleton<SoundManager>.Instance == null)
		{
			return 0;
		}
		return MonoBehaviourSingleton<SoundManager>.Instance.PlaySE((SoundLabel.SE)soundLabel, cGO, bTrace, fadeInSec);
	}

	/// <summary>
	/// Returns 0 without playing when the SE bit is clear. Otherwise it returns the handle the SE
	/// bank issues, which StopSE accepts later.
	/// </summary>
	public uint PlaySE(SoundLabel.SE soundLabel, GameObject cGO, bool bTrace, float fadeInSec = 0.0f)
	{
		if( (s_nPlayFlag & FLAG_PLAY_SE) == 0 )
		{
			return 0;
		}
		return InnerPlayRequestSE(soundLabel, cGO, bTrace, fadeInSec);
	}

	public static void EasyStopAllSE(float fadeOutSec = 0.0f)
	{
		if (MonoBehaviourSingleton<SoundManager>.Instance == null)
		{
			return;
		}
		MonoBehaviourSingleton<SoundManager>.Instance.StopAllSE(fadeOutSec);
	}
	public void StopAllSE(float fadeOutSec = 0.0f)
	{
	}

	public static void EasyStopSE(uint handle, float fadeOutSec = 0.0f)
	{
		if (MonoBehaviourSingleton<SoundManager>.Instance == null)
		{
			return;
		}
		MonoBehaviourSingleton<SoundManager>.Instance.StopSE(handle, fadeOutSec);
	}
	public void StopSE(uint handle, float fadeOutSec = 0.0f)
	{
		InnerStopSE(handle, fadeOutSec);
	}

	/// <summary>
	/// Returns 0 when there is no instance, the same value a muted bank would report.
	/// </summary>
	public static float GetMasterVolumeBGM()
	{
		if (MonoBehaviourSingleton<SoundManager>.Instance != null)
		{
			return InnerGetMasterVolume(MonoBehaviourSingleton<SoundManager>.Instance._bgmBank);
		}
		return 0;
	}

	/// <summary>
	/// Writes straight to the BGM bank, skipping the config and pause factors. The next
	/// UpdateVolume call replaces this value with the combined product.
	/// </summary>
	public static void SetMasterVolumeBGM(float volume)
	{
		if (MonoBehaviourSingleton<SoundManager>.Instance != null)
		{
			MonoBehaviourSingleton<SoundManager>.Instance.InnerSetMasterVolumeBGM(volume);
		}
	}

	public static float GetMasterVolumeSE()
	{
		if (MonoBehaviourSingleton<SoundManager>.Instance != null)
		{
			return InnerGetMasterVolume(MonoBehaviourSingleton<SoundManager>.Instance._seBank);
		}
		return 0;
	}

	public static void SetMasterVolumeSE(float volume)
	{
		if (MonoBehaviourSingleton<SoundManager>.Instance != null)
		{
			MonoBehaviourSingleton<SoundManager>.Instance.InnerSetMasterVolumeSE(volume);
		}
	}

	/// ************************************************
	/// サウンド管理
	/// ************************************************

	public static void SetPlayFlag( int nFlag )
	{
		// Replaces the whole bit set rather than adding bits; passing FLAG_PLAY_ALL enables both
		// again.
		s_nPlayFlag = nFlag;
	}
	public static int GetPlayFlag( )
	{
		return s_nPlayFlag;
	}

	/// <summary>
	/// BGM requests always pass a null GameObject and no tracing, unlike SE requests, which forward
	/// the caller's object.
	/// </summary>
	private uint InnerPlayRequestBGM(SoundLabel.BGM soundLabel, float fadeInSec = 0.0f, float delaySec = 0.0f, double fPlayDSPTime = 0.0)
	{
		return InnerPlayRequest(_bgmBank, null, false, (int)soundLabel, fadeInSec, delaySec, fPlayDSPTime);
	}

	private bool InnerStopBGM(uint soundHandle, float fadeOutSec = 0.0f)
	{
		return InnerStop(_bgmBank, soundHandle, fadeOutSec);
	}

	private void InnerStopAllBGM(float fadeOutSec = 0.0f)
	{
		InnerStopAll(_bgmBank, fadeOutSec);
	}

	private bool InnerPauseBGM(uint soundHandle)
	{
		return InnerPause(_bgmBank, soundHandle);
	}

	private bool InnerSetVolumeBGM(uint soundHandle, float vol, float fadeSec = 0.0f)
	{
		return InnerSetVolume(_bgmBank , soundHandle, vol, fadeSec);
	}

	private void InnerSetMasterVolumeBGM(float volume)
	{
		InnerSetMasterVolume(_bgmBank , volume);
	}

	private double InnerGetPlayDspTimeBGM(uint soundHandle)
	{
		return InnerGetPlayDspTime(_bgmBank , soundHandle);
	}

	/// <summary>
	/// SE requests are never delayed or scheduled on the DSP clock, because the delay and the DSP
	/// time are always passed as zero.
	/// </summary>
	private uint InnerPlayRequestSE(SoundLabel.SE soundLabel, GameObject cGO, bool bTrace, float fadeInSec = 0.0f)
	{
		return InnerPlayRequest(_seBank, cGO, bTrace, (int)soundLabel, fadeInSec, 0.0f, 0.0);
	}

	private bool InnerStopSE(uint soundHandle, float fadeOutSec = 0.0f)
	{
		return InnerStop(_seBank, soundHandle, fadeOutSec);
	}
		
	private void InnerStopAllSE(float fadeOutSec = 0.0f)
	{
		InnerStopAll(_seBank, fadeOutSec);
	}
	
	private bool InnerPauseSE(uint soundHandle)
	{
		return InnerPause(_seBank, soundHandle);
	}

	private bool InnerSetVolumeSE(uint soundHandle, float vol, float fadeSec = 0.0f)
	{
		return InnerSetVolume(_seBank, soundHandle, vol, fadeSec);
	}
		
	private void InnerSetMasterVolumeSE(float volume)
	{
		InnerSetMasterVolume(_seBank, volume);
	}

	/// ************************************************
	/// SoundMaster関係
	/// ************************************************
			
	// ------------------------------------------------
	// サウンドマスター＆本体読み込み処理
	// ------------------------------------------------
	public bool LoadSoundMaster()
	{
		// master
		var  textAsset = Resources.Load(BGM_MASTER_PATH, typeof(TextAsset)) as TextAsset;

		// A missing BGM text ends the load before the SE text is read. A null _bgmBank is skipped,
		// and that half still counts as success.
		if (textAsset != null)
		{
			Debug.Log(textAsset.text);

			// BGM
			if (_bgmBank && !_bgmBank.LoadSoundMaster(textAsset.text, BGM_SOUND_MAX))
			{
				return false;
			}
		}
		else
		{
			DBGLog.Error("Load Error SoundManster = " + BGM_MASTER_PATH);
			return false;
		}
		// se
		textAsset = Resources.Load(SE_MASTER_PATH, typeof(TextAsset)) as TextAsset;

		// Returns true only when both texts were found and each bank load that ran reported
		// success.
		if (textAsset != null)
		{
			if (!_seBank.LoadSoundMaster(textAsset.text, SE_SOUND_MAX))
			{
				return false;
			}
		}
		else
		{
			DBGLog.Error("Load Error SoundManster = " + SE_MASTER_PATH);
			return false;
		}

		return true;
	}

	public void LoadSoundClipsBGM()
	{
		_bgmBank.LoadSoundClips(true);
	}

	public void ReleaseSoundClipsBGM()
	{
		_bgmBank.ReleaseSoundClips();
	}

	public void LoadSoundClipsSE()
	{
		_seBank.LoadSoundClips(false);
	}

	public void ReleaseSoundClipsSE()
	{
		_seBank.ReleaseSoundClips();
	}

	/// <summary>
	/// Start uses these narrower loads, and LoadStart later loads the full banks through
	/// LoadSoundClipsBGM and LoadSoundClipsSE.
	/// </summary>
	public void LoadSoundClipsTitleBGM()
	{
		_bgmBank.LoadSoundClip(true, 2);
	}
	
	public void LoadSoundClipsTitleSE()
	{
		_seBank.LoadSoundClip(false, 3);
	}

	// ------------------------------------------------
	// InnerPlayRequest
	// ------------------------------------------------
	static uint InnerPlayRequest(SoundBank soundBank, GameObject cGO, bool bTrace, int soundLabel, float fadeInSec, float delaySec, double fPlayDSPTime = 0.0)
	{
		// Each static helper takes the bank as an argument, so the BGM and SE wrappers above share
		// one code path per operation.
		return soundBank.PlayRequest(soundLabel, cGO, bTrace, fadeInSec, delaySec, fPlayDSPTime);
	}

	// ------------------------------------------------
	// InnerStop
	// ------------------------------------------------
	static bool InnerStop(SoundBank soundBank, uint soundHandle, float fadeOutSec)
	{
		return soundBank.Stop(soundHandle, fadeOutSec);
	}
		
	// ------------------------------------------------
	// InnerStopAll
	// ------------------------------------------------
	static void InnerStopAll(SoundBank soundBank, float fadeOutSec)
	{
		soundBank.StopAll(fadeOutSec);
	}
	
	// ------------------------------------------------
	// InnerPause
	// ------------------------------------------------
	static bool InnerPause(SoundBank soundBank, uint soundHandle)
	{
		return soundBank.Pause(soundHandle);
	}
	
	// ------------------------------------------------
	// InnerSetVolume
	// ------------------------------------------------
	static bool InnerSetVolume(SoundBank soundBank, uint soundHandle, float vol, float fadeSec)
	{
		return soundBank.SetVolume(soundHandle, vol, fadeSec);
	}
	
	// ------------------------------------------------
	// InnerGetMasterVolume
	// ------------------------------------------------
	static float InnerGetMasterVolume(SoundBank soundBank)
	{
		return soundBank.GetMasterVolume();
	}
	
	// ------------------------------------------------
	// InnerSetMasterVolume
	// ------------------------------------------------
	static void InnerSetMasterVolume(SoundBank soundBank, float volume)
	{
		soundBank.SetMasterVolume(volume);
	}

	// ------------------------------------------------
	// InnerGetPlayDspTime
	// ------------------------------------------------
	double InnerGetPlayDspTime(SoundBank soundBank, uint soundHandle)
	{
		return soundBank.GetPlayDspTime(soundHandle);
	}

	// ------------------------------------------------
	// 音取得
	// ------------------------------------------------
	static AudioClip GetAudioClip(SoundBank soundBank, int soundLabel)
	{
		// PlayBGM uses this only to read a clip's length and to check whether the label has a
		// clip; playback itself goes through PlayRequest.
		return soundBank.GetAudioClip(soundLabel);
	}
}
