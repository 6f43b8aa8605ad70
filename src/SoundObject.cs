/*
 * Wraps one AudioSource in a small state machine whose states are methods (State_Stop, State_Play,
 * State_Pause) that receive integer signals. The public Play, Stop and Pause methods store request
 * values in fields and dispatch an action signal to the current state. Each frame, Update moves
 * the object to its target when tracing is on and then sends SIGNAL_UPDATE, which steps fades and
 * detects the end of a clip. The heard volume is always the base volume times the master volume.
 * Init must run first: until then the current state is null and every dispatch is dropped.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundObject : MonoBehaviour
{
    /// <summary>
    /// The state machine sends the signals below 10 itself; the public action methods send 10 and
    /// above.
    /// </summary>
    const int SIGNAL_ENTER = 0;
    const int SIGNAL_EXIT = 1;
    const int SIGNAL_UPDATE = 2;

    const int SIGNAL_ACT_PLAY = 10;
    const int SIGNAL_ACT_STOP = 11;
    const int SIGNAL_ACT_PAUSE = 12;

    public int GetSoundLabel()
    {
        return 	m_SoundSetting.ID;
    }
    public bool IsPlay()
    {
        return 	(m_CurrentState == State_Play);
    }
    
    public bool IsStop()
    {
        return 	(m_CurrentState == State_Stop);
    }
    
    public bool IsPause()
    {
        return 	(m_CurrentState == State_Pause);
    }
    
    public bool IsFade()
    {
        return 	(m_FadeType != FadeType.NONE);
    }

	public void Init(AudioClip audioClip, SoundSetting soundSetting, GameObject cPos = null, bool bTrace = false)
	{
        // Example: Volume 0.8 with RandomVolume 0.3 draws an offset from -0.3 to 0.3, giving 0.5
        // to 1.1, and the clamp caps the result at 1.0. Pitch gets a similar offset but is not
        // clamped.
        float rndVol = Random.Range(-soundSetting.RandomVolume, soundSetting.RandomVolume);
        m_BaseVolume = Mathf.Clamp01(soundSetting.Volume + rndVol);

        float rndPitch = Random.Range(-soundSetting.RandomPitch, soundSetting.RandomPitch);

		this.audio.clip = audioClip;
		this.audio.loop = soundSetting.Loop;
		this.audio.priority = soundSetting.Priority;
		this.audio.volume = m_BaseVolume * m_MasterVolume;
		this.audio.pitch = soundSetting.Pitch + rndPitch;

		m_cPos = cPos;
		m_bTrace = bTrace;
		UpdatePose(true);

		// A sound tied to an object uses its setting's 3D rolloff. One without an object gets
		// Linear rolloff with both distances at 10000, so within that range distance does not
		// lower its volume.
		if(cPos != null)
		{
			this.audio.rolloffMode = soundSetting.RolloffMode;
			this.audio.minDistance = soundSetting.RolloffMinDistance;
			this.audio.maxDistance = soundSetting.RolloffMaxDistance;
		}
		else
		{
			this.audio.rolloffMode = AudioRolloffMode.Linear;
			this.audio.minDistance = 10000;
			this.audio.maxDistance = 10000;
		}

		this.audio.pan = soundSetting.Pan;

		if (soundSetting.NoiseCut)
		{
			// Playback then begins at this sample offset rather than at sample 0.
			this.audio.timeSamples = SoundDefine.SOUND_NOISE_CUT_SAMPLE;
		}

        m_SoundSetting = soundSetting;

		// Entering State_Stop from the null state runs only the Stop enter handler. On a fresh
		// object m_ReqFadeSec is 0, so that handler clears the fade and stops the source.
		StateChange(State_Stop);
    }

    /// <summary>
    /// delaySec only holds back fade steps in UpdateFade; the source itself starts at once or at
    /// fPlayDSPTime. A call while already playing changes nothing audible, since State_Play has no
    /// case for SIGNAL_ACT_PLAY.
    /// </summary>
    public void Play(float fadeInSec = 0.0f, float delaySec = 0.0f, double fPlayDSPTime = 0.0)
    {
        m_ReqFadeSec = fadeInSec;
        m_DelaySec = delaySec;
		m_fPlayDSPTime = fPlayDSPTime;
        StateDispatch(SIGNAL_ACT_PLAY);
    }

    public void Stop(float fadeOutSec = 0.0f)
    {
        m_ReqFadeSec = fadeOutSec;
        // Resetting the delay lets a fade-out begin on the next frame even if a fade-in delay was
        // still pending.
        m_DelaySec = 0.0f;
        StateDispatch(SIGNAL_ACT_STOP);
    }

    public void Pause()
    {
        // Only State_Play handles this signal; a stopped or already paused object ignores it.
        StateDispatch(SIGNAL_ACT_PAUSE);
    }

    /// <summary>
    /// Ignored unless playing; a fade is chosen by comparing the target with the current base
    /// volume.
    /// </summary>
    public void SetVolume(float vol, float fadeSec = 0.0f)
    {
        if(IsPlay())
        {
            if(fadeSec > 0.0f)
            {
                // Example: a base of 0.4 with a target of 0.9 fades in at 1/fadeSec volume per
                // second until it reaches 0.9.
                FadeType fTypeCur = (m_BaseVolume < vol) ? FadeType.FADE_IN : FadeType.FADE_OUT;
                SetFadeProperty(fTypeCur, vol, fadeSec);
            }
            else
            {
                // Clearing the fade first keeps a running fade from moving the volume away from
                // the value set here.
                ClearFade();
                m_BaseVolume = vol;
                this.audio.volume = m_BaseVolume * m_MasterVolume;
            }
        }
    }
    /// <summary>
    /// Applied in any state, and later fade steps keep multiplying by this value.
    /// </summary>
    public void SetMasterVolume(float vol)
    {
        m_MasterVolume = vol;
        this.audio.volume = m_BaseVolume * m_MasterVolume;
    }

	public double GetPlayDspTime()
	{
		return m_fPlayDSPTime;
	}

    // =========================================================================
    // MonoBehaviour
    // =========================================================================
    void Update()
    {
		// Init already placed the object once, so without tracing it stays where the target was at
		// that moment.
		UpdatePose(m_bTrace);
		StateDispatch(SIGNAL_UPDATE);
    }

    void OnApplicationPause(bool pause)
    {
        // State_Play reads this flag, so a source that stops reporting isPlaying while the
        // application is paused is not treated as finished.
        m_ApplicationPause = pause;
    }

    // =========================================================================
    // インスタンス関数
    // =========================================================================
    void UpdatePose(bool bUpdate)
    {
        if(bUpdate && m_cPos != null)
        {
            this.gameObject.transform.position =  m_cPos.transform.position;
        }
    }

	// ------------------------------------------------
	// ステート変更
	// ------------------------------------------------
    void StateChange(StateFunction newStateFunc)
    {
        // オールドステートの終了
        StateTrigger(m_CurrentState, SIGNAL_EXIT);

        // ニューステートの開始
        StateTrigger(newStateFunc, SIGNAL_ENTER);

        // ステート更新
        m_CurrentState = newStateFunc;
    }

	// ------------------------------------------------
	// ステートディスパッチ
	// ------------------------------------------------
    bool StateDispatch(int signal)
    {
        // StateChange sends exit to the old state and enter to the new one before assigning
        // m_CurrentState. A signal dispatched from inside an enter handler would therefore still
        // reach the old state.
        return StateTrigger(m_CurrentState, signal);
    }

	// ------------------------------------------------
	// ステートトリガー
	// ------------------------------------------------
    bool StateTrigger(StateFunction stateFunc, int signal)
    {
        // A null state, as before Init, turns every trigger into a no-op that returns false. No
        // state handles SIGNAL_EXIT, so StateChange's exit call has no effect.
        if(stateFunc != null)
        {
            stateFunc(signal);
            return true;
        }
        return false;
    }

	// ------------------------------------------------
	// ステート[再生中]
	// ------------------------------------------------
    void State_Play(int sig)
    {
        switch(sig)
        {
            case SIGNAL_ENTER:
                // m_ReqFadeSec is consumed here, since both SetFadeProperty and ClearFade reset it
                // to 0. A fade-in starts from silence and targets the setting's Volume, not the
                // randomized base from Init.
                if(m_ReqFadeSec > 0.0f)
                {
                    SetFadeProperty(FadeType.FADE_IN, m_SoundSetting.Volume, m_ReqFadeSec);
                    m_BaseVolume = 0.0f;
                    this.audio.volume = m_BaseVolume * m_MasterVolume;
                }
                else
                {
                    ClearFade();
                }
				// 0 means play now. Any other value is an absolute DSP time handed to
				// PlayScheduled, such as the start SoundManager computes for BGM.
				if (m_fPlayDSPTime == 0.0f)
				{
                    this.audio.Play();
				}
				else
				{
					this.audio.PlayScheduled(m_fPlayDSPTime);
				}
                break;

            case SIGNAL_UPDATE:
                UpdateFade();

                // A non-looping clip that has ended moves to State_Stop. m_ReqFadeSec is already 0
                // by then, so the stop is immediate.
                if((this.audio.isPlaying == false) && (m_ApplicationPause == false))
                {
                    StateChange(State_Stop);
                }
                break;
            case SIGNAL_ACT_STOP:
                StateChange(State_Stop);
                break;
            case SIGNAL_ACT_PAUSE:
                StateChange(State_Pause);
                break;
        }
    }

	// ------------------------------------------------
	// ステート[停止中]
	// ------------------------------------------------
    void State_Stop(int sig)
    {
        switch(sig)
        {
            case SIGNAL_ENTER:
                // Example: a 2 s fade-out from base 1.0 at 1/60 s per frame lowers the volume by
                // about 0.0083 each frame and ends after 120 frames.
                if(m_ReqFadeSec > 0.0f)
                {
                    SetFadeProperty(FadeType.FADE_OUT, 0.0f, m_ReqFadeSec);
                }
                else
                {
                    ClearFade();
                    this.audio.Stop();
                }
                break;

            case SIGNAL_UPDATE:
                UpdateFade();

                // The source keeps sounding during a fade-out and is stopped once UpdateFade
                // clears the fade. The call then repeats on every later frame while the object
                // stays stopped.
                if(m_FadeType == FadeType.NONE)
                {
                    this.audio.Stop();
                }
                break;

            case SIGNAL_ACT_PLAY:
                StateChange(State_Play);
                break;
            // A second Stop re-enters State_Stop, so a new fade-out restarts from the current base
            // volume.
            case SIGNAL_ACT_STOP:
                StateChange(State_Stop);
                break;
        }
    }

	// ------------------------------------------------
	// ステート[一時停止]
	// ------------------------------------------------
    void State_Pause(int sig)
    {
        switch(sig)
        {
            case SIGNAL_ENTER:
                // This state has no update case, so fades and any pending delay stay frozen until
                // Play or Stop arrives.
                this.audio.Pause();
                break;

            case SIGNAL_ACT_PLAY:
                StateChange(State_Play);
                break;
            case SIGNAL_ACT_STOP:
                StateChange(State_Stop);
                break;
        }
    }

	// ------------------------------------------------
	// フェード解除
	// ------------------------------------------------
    void ClearFade()
    {
        m_FadeType = FadeType.NONE;
        m_FadeVolume = 0.0f;
        m_FadeSec = 0.0f;
        m_ReqFadeSec = 0.0f;
    }

	// ------------------------------------------------
	// フェード開始
	// ------------------------------------------------
    void SetFadeProperty(FadeType fadeType, float fadeVolume, float fadeSec)
    {
        m_FadeType = fadeType;
        m_FadeVolume = fadeVolume;
        m_FadeSec = fadeSec;
        m_ReqFadeSec = 0.0f;
    }

	// ------------------------------------------------
	// フェード更新
	// ------------------------------------------------
    void UpdateFade()
    {
        // A delay set by Play keeps both the fade and the volume unchanged until it counts down to
        // 0 or below.
        if(m_DelaySec > 0.0f)
        {
            m_DelaySec -= GlobalParam.s_DeltaTime;
            return;
        }

        switch(m_FadeType)
        {
            case FadeType.FADE_IN:
                if(m_BaseVolume < m_FadeVolume)
                {
                    // The step is the frame delta divided by the fade length, so the volume moves
                    // at 1/m_FadeSec per second whatever the start value. SetFadeProperty is only
                    // called with a positive length, so this never divides by 0.
                    m_BaseVolume += GlobalParam.s_DeltaTime / m_FadeSec;
                    // Overshoot is clamped to the target, and the fade is cleared in the same
                    // frame.
                    if(m_BaseVolume >= m_FadeVolume)
                    {
                        m_BaseVolume = m_FadeVolume;
                        ClearFade();
                    }
                    this.audio.volume = m_BaseVolume * m_MasterVolume;
                }
                break;

            case FadeType.FADE_OUT:
                if(m_BaseVolume > m_FadeVolume)
                {
                    m_BaseVolume -= GlobalParam.s_DeltaTime / m_FadeSec;
                    if(m_BaseVolume <= m_FadeVolume)
                    {
                        m_BaseVolume = m_FadeVolume;
                        ClearFade();
                    }
                    this.audio.volume = m_BaseVolume * m_MasterVolume;
                }
                break;
        }
    }

	// ------------------------------------------------
	// フェードタイプ
	// ------------------------------------------------
    enum FadeType
    {
        NONE,
        FADE_IN,
        FADE_OUT,
    }

	// ------------------------------------------------
	// ステート関数
	// ------------------------------------------------
    delegate void StateFunction(int sig);

    // メンバ変数
    SoundSetting m_SoundSetting;
    StateFunction m_CurrentState;
    
    FadeType m_FadeType;

    float m_FadeVolume;

    float m_FadeSec;
    /// <summary>
    /// Fade length requested by Play or Stop. The next enter handler reads it, and it is reset to 0
    /// whenever a fade is set or cleared.
    /// </summary>
    float m_ReqFadeSec;

    float m_DelaySec;

    /// <summary>
    /// Volume before the master factor; the AudioSource always receives m_BaseVolume ×
    /// m_MasterVolume.
    /// </summary>
    float m_BaseVolume;
    float m_MasterVolume = 1.0f;

    bool m_ApplicationPause;

	double m_fPlayDSPTime;			// ディバイスでの再生時間

	GameObject m_cPos;				// 追従先バイナリ
	/// <summary>
	/// When true, Update copies m_cPos's position every frame; when false, the position set in Init
	/// is kept.
	/// </summary>
	bool m_bTrace;
}
