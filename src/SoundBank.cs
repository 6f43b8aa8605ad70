/*
 * Plays pooled sounds by integer label through handles. Callers first load the JSON master with
 * LoadSoundMaster, which also builds the object pool. They then load clips with LoadSoundClips or
 * LoadSoundClip, and queue plays with PlayRequest, which returns a handle at once. Each
 * LateUpdate, UpdateRequestQueue starts queued requests label by label under a per-label cap and a
 * per-frame cap, drops the rest, and moves pooled SoundObjects into m_PlayingDic keyed by handle;
 * UpdatePlayingList then returns stopped, non-fading objects to the pool. Stop, Pause, SetVolume
 * and GetPlayDspTime act only on handles in m_PlayingDic.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundBank : MonoBehaviour
{
	//--------------------------------------------------------------
	//--			define
	//--------------------------------------------------------------
	private const string DEFAULT_SOUND_OBJECT_NAME = "SoundObject";

	/// <summary>
	/// Per label, at most this many queued requests start in one LateUpdate; with 5 queued and room
	/// for all, 3 start and 2 are dropped.
	/// </summary>
	private const int	NUM_OF_PLAY_ONE_FRAME = 3;	// 1フレーム内に再生するの数

	//--------------------------------------------------------------
	//-- 	local data
	//--------------------------------------------------------------
	private SoundMst			m_SoundMaster;

	private SoundSettingDictionary	m_SoundSettings		= new SoundSettingDictionary();
	private ClipDictionary			m_Clips 			= new ClipDictionary();
	private SoundObjectPool			m_ObjectPool 		= new SoundObjectPool();
	private PlayRequestDataListDictionary 
									m_PlayRequests 		= new PlayRequestDataListDictionary();
	private PlayObjectDictionary	m_PlayingDic		= new PlayObjectDictionary();

	/// <summary>
	/// Incremented before use, so the first handle is 1; being uint, it wraps to 0 after 2^32
	/// requests unless overflow checking is on.
	/// </summary>
	private uint					m_HandleGenerator;

	/// <summary>
	/// Applied to each object when it starts, and pushed to all playing objects by SetMasterVolume.
	/// </summary>
	private float					m_MasterVolume		= 0.7f;

	//======================================================
	//-- public method
	//======================================================
	void LateUpdate()
	{
		// Requests start before the playing list is swept, so objects that stop this frame return
		// to the pool only after this frame's requests have taken theirs.
		UpdateRequestQueue();
		UpdatePlayingList();
	}

	/// <summary>
	/// 再生リクエストを予約する。
	/// この関数内では実際の再生は行わない。
	/// LateUpdate()にて、NumOfPlayに記載された数の再生を行う。
	/// </summary>
	/// <param name="soundLabel">再生したいサウンドのラベル</param>
	/// <param name="cGO">再生する位置の指標にするゲームオブジェクト</param>
	/// <param name="fadeInSec">フェードインの長さ[秒]</param>
	public uint PlayRequest(int soundLabel, GameObject cGO, bool bTrace, float fadeInSec=0.0f, float delaySec=0.0f, double fPlayDSPTime=0.0)
	{
		// ハンドル情報の生成
		m_HandleGenerator += 1;

		PlayRequestData data 		= new PlayRequestData();
		data.m_SoundHandle	= m_HandleGenerator;
		data.m_SoundLabel	= soundLabel;
		data.m_FadeInSec	= fadeInSec;
		data.m_delaySec		= delaySec;
		data.m_fPlayDSPTime = fPlayDSPTime;
		data.m_cObject		= cGO;
		data.m_bTrace		= bTrace;
		
		// 再生情報リスト辞書に登録
		PlayRequestDataList dataList = null;
		// Requests are grouped by label, so UpdateRequestQueue can apply each label's caps to one
		// list.
		if( !m_PlayRequests.TryGetValue( soundLabel, out dataList ) ) {
			dataList = new PlayRequestDataList();
			m_PlayRequests.Add( soundLabel, dataList );
		}
		dataList.Add( data );

		// The handle is absent from m_PlayingDic until LateUpdate starts the request, so Stop,
		// Pause and SetVolume return false for it until then, and always if the request is
		// dropped.
		return m_HandleGenerator;
	}

	/// <summary>
	/// サウンドを停止する
	/// </summary>
	/// <returns><c>true</c> は、再生中であった場合、停止出来たことを指しています。 <c>false</c> は、再生中でなかった場合、停止出来なかったことを指しています。</returns>
	/// <param name="fadeOutSec">フェードアウトの長さ[秒]</param>
	public bool Stop( uint soundHandle, float fadeOutSec=0.0f )
	{
		SoundObject soundObj = GetSoundObject( soundHandle );
		if( soundObj == null ) {
			return false;
		}
		
		// サウンド停止
		soundObj.Stop( fadeOutSec );
		return true;
	}
	
	/// <summary>
	/// すべてのサウンドを停止する
	/// </summary>
	/// <param name="fadeOutSec">フェードアウトの長さ[秒]</param>
	public void StopAll(float fadeOutSec=0.0f)
	{
		// 再生待ちになっている再生要求も破棄する
		m_PlayRequests.Clear();

		// Stopped objects stay in m_PlayingDic until UpdatePlayingList finds them stopped with no
		// fade running.
		foreach( SoundObject soundObj in m_PlayingDic.Values ) {
			// サウンド停止
			soundObj.Stop( fadeOutSec );
		}
	}

	/// <summary>
	/// 指定したサウンドオブジェクトを一時停止する
	/// </summary>
	/// <returns><c>true</c> は、再生中であった場合、一時停止出来たことを指しています。 <c>false</c> は、サウンドが再生中でなかった場合、一時停止出来なかったことを指しています。</returns>
	/// <param name="soundHandle">Sound handle.</param> 
	public bool Pause( uint soundHandle )
	{
		SoundObject soundObj = GetSoundObject( soundHandle );
		if( soundObj == null ) {
			return false;
		}
		
		// 一時停止
		soundObj.Pause();
		return true;
	}

	/// <summary>
	/// 音量変更
	/// </summary>
	/// <param name="vol">音量（ 0 ～ 1.0f ）</param>
	/// <param name="fadeSec">フェード時間（秒）</param>
	public bool SetVolume( uint soundHandle, float vol, float fadeSec=0.0f )
	{
		SoundObject soundObj = GetSoundObject( soundHandle );
		if( soundObj == null ) {
			return false;
		}
		
		// 音量変更
		soundObj.SetVolume( vol, fadeSec );
		return true;
	}


	/// <summary>
	/// サウンドのマスターボリュームを取得する
	/// </summary>
	/// <returns>マスターボリューム</returns>
	public float	GetMasterVolume(){
		return m_MasterVolume;
	}

	/// <summary>
	/// サウンドのマスターボリュームを設定する
	/// </summary>
	/// <param name="volume">Volume.</param>
	public void	SetMasterVolume(float volume){
		m_MasterVolume = volume;
		// Objects started later get the new value in InnerPlay.
		foreach( SoundObject soundObj in m_PlayingDic.Values ) {
			// サウンドの音量を操作
			soundObj.SetMasterVolume( volume );
		}
	}

	/// <summary>
	/// サウンドを再生した時間を取得する。
	/// </summary>
	public double GetPlayDspTime( uint soundHandle )
	{
		SoundObject soundObj = GetSoundObject( soundHandle );
		if( soundObj == null ) {
			// 0 also covers handles still queued, dropped or already returned to the pool.
			return 0;
		}
		
		// 再生した時間を取得
		return soundObj.GetPlayDspTime();
	}

	/// <summary>
	/// サウンドのAudioClipを取得する。
	/// </summary>
	/// <returns>The audio clip.</returns>
	/// <param name="soundLabel">ラベル</param>
	public AudioClip GetAudioClip( int soundLabel ) {

		SoundSetting setting = null;
		// Two lookups: label to setting, then the setting's clip name to a loaded clip; if either
		// is missing, the result is null.
		if (!m_SoundSettings.TryGetValue(soundLabel, out setting))
		{
			return null;
		}
		
		AudioClip clip = null;
		if (!m_Clips.TryGetValue(setting.AudioClipName, out clip))
		{
			return null;
		}
		return clip;

	}

	//======================================================
	//-- load, release
	//======================================================
	
	/// <summary>
	/// マスターラベルリストのロード
	/// </summary>
	public bool LoadSoundMaster( string json, int nSoundMax ) {
		// Settings are cleared first, so a failed parse leaves no master loaded rather than the
		// old one.
		ReleaseSoundMaster();

		// jsonをデシリアライズ
		SoundMst master = JsonUtil.Deserialize<SoundMst>( json );
		if( master == null )	return false;

		m_SoundMaster = master;

		// デシリアライズした情報を辞書型に変換
		foreach (SoundSetting setting in m_SoundMaster.data) {
			// Dictionary.Add throws on a repeated ID. The pool built below grows by nSoundMax on
			// every successful call and keeps objects from earlier calls.
			m_SoundSettings.Add(setting.ID, setting);
		}
		
		// サウンドオブジェクトのプールを作成する
		CreateSoundObjectPool( nSoundMax );
		
		return true;
	}

	/// <summary>
	/// マスターラベルリストの解放
	/// </summary>
	public void ReleaseSoundMaster()
	{
		m_SoundMaster = null;
		m_SoundSettings.Clear();
	}

	/// <summary>
	/// サウンドクリップをすべてロードします
	/// </summary>
	public bool LoadSoundClips( bool bBGM )
	{
		Object[] clips = null;
		string strResPath = null;

		// All clips are cleared first, so only one folder, BGM or SE, is loaded at a time.
		ReleaseSoundClips();

		if( m_SoundMaster == null ) {
			DBGLog.Error( "SoundMst not loading" );
			return false;
		}

		//--------------------
		// AudioClipをResourceからロード
		if( bBGM )	strResPath = "Sound/BGM";
		else		strResPath = "Sound/SE";
		clips = Resources.LoadAll( strResPath, typeof(AudioClip));
		if( clips == null ) {
			DBGLog.Error( "Resources.LoadAll Error = " + strResPath);
			return false;
		}

		//--------------------
		// ロードしたAudioClipをdictionaryに登録
		foreach(AudioClip clip in clips)
		{
			// Clips are keyed by clip.name; two clips with the same name under the folder make Add
			// throw.
			m_Clips.Add(clip.name, clip);
		}

		return true;
	}

	/// <summary>
	/// 指定したサウンドクリップをロードします
	/// </summary>
	public bool LoadSoundClip( bool bBGM, int nSoundID )
	{
		string strResPath = null;

		// This also clears every loaded clip, leaving only the requested one afterwards.
		ReleaseSoundClips();

		if( m_SoundMaster == null ) {
			Debug.LogError( "SoundMst not loading" );
			return false;
		}

		//--------------------
		// 指定のサウンドデータを検索
		SoundSetting pSetting = null;
		foreach (SoundSetting setting in m_SoundMaster.data) {
			if( setting.ID == nSoundID ) {
				pSetting = setting;
				break;
			}
		}
		if( pSetting == null ) {
			Debug.LogError( "Not Found SoundID = " + nSoundID);
			return false;
		}


		//--------------------
		// AudioClipをResourceからロード
		if( bBGM )	strResPath = "Sound/BGM";
		else		strResPath = "Sound/SE";
		// The setting's clip name is used as a path below the BGM or SE folder.
		AudioClip clip = Resources.Load( strResPath + "/" + pSetting.AudioClipName, typeof(AudioClip)) as AudioClip;
		if( clip == null ) {
			Debug.LogError( "Resources.Load Error = " + pSetting.AudioClipName);
			return false;
		}

		//--------------------
		// ロードしたAudioClipをdictionaryに登録
		m_Clips.Add(clip.name, clip);

		return true;
	}
	
	/// <summary>
	/// サウンドクリップをすべて解放します
	/// </summary>
	public void ReleaseSoundClips()
	{
		m_Clips.Clear();
	}
	
	//======================================================
	//-- private method
	//======================================================

	/// <summary>
	/// LateUpdate()で呼びだす。
	/// </summary>
	void UpdateRequestQueue()
	{
		foreach( PlayRequestDataList dataList in m_PlayRequests.Values ) {

			SoundSetting setting = null;
			// Each list holds one label, so its first entry stands for the list; labels with no
			// setting are skipped, and their requests are dropped by the Clear below.
			if( !m_SoundSettings.TryGetValue( dataList[0].m_SoundLabel, out setting ) ) {
				Debug.LogWarning("SoundSetting Not Found = " + dataList[0].m_SoundLabel );
				continue;
			}

			// 再生中の数が規定数に達していたら再生しない
			int playCount = 0;
			foreach( KeyValuePair<uint, SoundObject> pair in m_PlayingDic ) {
				if( pair.Value.GetSoundLabel() == dataList[0].m_SoundLabel ) {
					playCount += 1;
				}
			}
			// Example: NumOfPlay 5 with 3 already playing and 4 queued. The first two start, then
			// 3 + 2 reaches 5 and the loop stops; the other 2 are dropped.
			if( playCount >= setting.NumOfPlay ) {
				continue;
			}

			int playFrameCount = 0;
			foreach(PlayRequestData data in dataList)
			{
				// A request counts toward both caps even when InnerPlay starts nothing because the
				// clip is not loaded or the pool is empty.
				InnerPlay( data.m_SoundHandle, setting, data.m_cObject, data.m_bTrace, data.m_FadeInSec, data.m_delaySec, data.m_fPlayDSPTime );
				playFrameCount += 1;

				// 1フレーム内に再生できる数を制限
				if( playFrameCount >= NUM_OF_PLAY_ONE_FRAME || playCount + playFrameCount >= setting.NumOfPlay ) {
					break;
				}
			}
		}

		// Requests not started this frame are discarded, not carried over.
		m_PlayRequests.Clear();
	}

	void UpdatePlayingList()
	{
		// Handles are gathered first because removing from a Dictionary while enumerating it
		// throws.
		List<uint> removeHandles = new List<uint>();
		foreach( KeyValuePair<uint, SoundObject> pair in m_PlayingDic ) {
			// An object still fading is kept, even if IsStop is true.
			if( pair.Value.IsStop() && !pair.Value.IsFade() ) {
				ReleaseSoundObjectPool( pair.Value );
				removeHandles.Add( pair.Key );
			}
		}

		foreach( uint handle in removeHandles ) {
			m_PlayingDic.Remove( handle );
		}
	}

	/// <summary>
	/// 再生リクエストを再生する
	/// </summary>
	/// <param name="soundSetting">再生するサウンドの設定</param>
	/// <param name="fadeInSec">フェードインの長さ[秒]</param>
	void InnerPlay( uint handle, SoundSetting soundSetting, GameObject cPos, bool bTrace, float fadeInSec, float delaySec, double fPlayDSPTime )
	{
		AudioClip clip = null;
		// If the clip is missing or the pool is empty, nothing plays and the handle never enters
		// m_PlayingDic.
		if (m_Clips.TryGetValue(soundSetting.AudioClipName, out clip))
		{
			SoundObject soundObj = GetSoundObjectPool();
			if (soundObj != null)
			{
				soundObj.name = clip.name + " - " + handle;
				soundObj.Init(clip, soundSetting, cPos, bTrace);
				soundObj.Play(fadeInSec, delaySec, fPlayDSPTime);
				soundObj.SetMasterVolume( m_MasterVolume );
				m_PlayingDic.Add( handle, soundObj );
			}
		}
	}

	SoundObject GetSoundObject( uint handle ) {
		SoundObject soundObj = null;
		if( m_PlayingDic.TryGetValue( handle, out soundObj ) ) {
			return soundObj;
		}
		return null;
	}

	/// <summary>
	/// SoundObjectのプールを作成する
	/// </summary>
	/// <param name="num">サウンドを再生する最大数</param>
	void CreateSoundObjectPool( int num )
	{
		for(int i=0; i<num; i++)
		{
			GameObject GO = new GameObject();
			SoundObject soundObj = GO.AddComponent<SoundObject>();
			// Releasing a fresh object parents it under this bank, resets its transform,
			// deactivates it and adds it to the pool.
			ReleaseSoundObjectPool( soundObj );
		}
	}

	/// <summary>
	/// SoundObjectをプールから取得する
	/// </summary>
	SoundObject GetSoundObjectPool()
	{
		if( m_ObjectPool.Count <= 0) {
			Debug.LogWarning( "Pool Object Not Found" );
			return null;
		}

		// Taking from the end makes the pool last-in first-out and keeps RemoveAt cheap.
		int lastIndex = m_ObjectPool.Count - 1;
		SoundObject o = m_ObjectPool[lastIndex];
		m_ObjectPool.RemoveAt( lastIndex );
		
		o.gameObject.SetActive(true);

		return o;
	}
	
	/// <summary>
	/// SoundObjectをプールに戻す
	/// </summary>
	void ReleaseSoundObjectPool( SoundObject soundObj )
	{
		GameObject	GO = soundObj.gameObject;
		GO.name = DEFAULT_SOUND_OBJECT_NAME;
		
		// Reparenting and resetting the transform undo any placement made while the object was
		// playing.
		GO.transform.parent = this.transform;
		GO.transform.localPosition = GlobalParam.vZero;
		GO.transform.localRotation = GlobalParam.qIdentity;
		GO.transform.localScale = GlobalParam.vOne;
		
		GO.SetActive(false);
		m_ObjectPool.Add( soundObj );
	}
	
	//======================================================
	//-- Inner Class
	//======================================================


	// 再生リクエストデータ
	class PlayRequestData {
		public uint	m_SoundHandle;		// サウンドハンドル
		public int	m_SoundLabel = -1;	// サウンドのラベル
		public float m_FadeInSec;		// フェードインの長さ
		public float m_delaySec;		// 再生するまでの遅延
		public double m_fPlayDSPTime;	// サウンドを鳴らす時間
		public GameObject	m_cObject;	// 再生する位置指標にしているゲームオブジェクト
		public bool m_bTrace;			// 再生位置指標にしているゲームオブジェクトを追跡するか
	}

	// Dictionaryクラスのラップ
	class SoundSettingDictionary : Dictionary<int, SoundSetting>
	{}
	
	class ClipDictionary : Dictionary<string, AudioClip> 
	{}
		
	class SoundObjectPool : List<SoundObject>
	{}

	class PlayRequestDataList : List<PlayRequestData>
	{}

	class PlayRequestDataListDictionary : Dictionary<int, PlayRequestDataList>
	{}

	class PlayObjectDictionary : Dictionary<uint, SoundObject>
	{}
	
}
