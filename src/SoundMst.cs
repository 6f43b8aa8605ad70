/*
 * Describes the sound master read from JSON: a name, a version string and a list of SoundSetting
 * entries, which SoundBank indexes by ID. Default resets the common, 3D and 2D groups in that
 * order. ID, AudioClipName, RandomVolume and RandomPitch are left untouched by every Default
 * method.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// サウンドマスター
/// </summary>
public class SoundMst
{
	public  string name;
	public  string version;
	public  List< SoundSetting > data;
}

/// <summary>
/// サウンドの設定アイテム
/// </summary>
[Serializable]
public class SoundSetting
{
	public SoundSetting() {}


	public static readonly int DEFAULT_PRIORITY      = 128;
	/// <summary>
	/// Caps concurrent instances per label; SoundBank starts no more requests for a label once its
	/// playing count reaches NumOfPlay.
	/// </summary>
	public static readonly int DEFAULT_NUM_OF_PLAY   = 3;
	public static readonly float DEFAULT_ROLLOFF_MIN_DISTANCE  = 1.0f;
	public static readonly float DEFAULT_ROLLOFF_MAX_DISTANCE  = 50.0f;
	
	
	public int ID {
		get;
		set;
	}
	public string AudioClipName {
		get;
		set;
	}
	
	public bool Loop {
		get;
		set;
	}

	public bool NoiseCut { 
		get;
		set;
	}
	
	public int Priority {
		get;
		set;
	}
	public float Volume {
		get;
		set;
	}

	public float RandomVolume {
		get;
		set;
	}

	public float Pitch {
		get;
		set;
	}
	
	public float RandomPitch {
		get;
		set;
	}

	public int NumOfPlay  {
		get;
		set;
	}
	
	public AudioRolloffMode RolloffMode  {
		get;
		set;
	}
	public float RolloffMinDistance {
		get;
		set;
	}

	public float RolloffMaxDistance {
		get;
		set;
	}

	public float Pan {
		get;
		set;
	}

	public void Default ()
	{
		DefaultCommonSetting();
		Default3DSetting();
		Default2DSetting();
	}

	public void DefaultCommonSetting ()
	{
		Loop = false;
		
		NoiseCut = false;
		
		Priority = DEFAULT_PRIORITY;
		Volume   = 1.0f;
		Pitch    = 1.0f;
		NumOfPlay= DEFAULT_NUM_OF_PLAY;
	}

	public void Default3DSetting ( )
	{
		RolloffMode		 = AudioRolloffMode.Logarithmic;
		RolloffMinDistance = DEFAULT_ROLLOFF_MIN_DISTANCE;
		RolloffMaxDistance = DEFAULT_ROLLOFF_MAX_DISTANCE;
	}

	public void Default2DSetting ( )
	{
		Pan = 0.0f;
	}

}
