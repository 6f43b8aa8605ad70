/*
 * Persistent component that copies Unity's timing values into static fields once per frame, so
 * other code can read them without a reference. It also provides shared constant vectors and
 * random helpers. Awake keeps it across scene loads and zeroes the scaled time fields, and Update
 * refreshes them every frame.
 */
using UnityEngine;
using System;

public class GlobalParam : MonoBehaviour
{

	// 1フレームの時間計測用
	public static long s_lPrevTick = 0;
	public static long s_lGameTick = 0;

	private const float DELTA_TIME_MAX = (1f/25f);

	// 変数
	public static float s_Time;
	public static float s_DeltaTime;
	public static float s_SmoothDeltaTime;
	public static int	s_FrameCount;

	// リアルタイム
	public static float s_RealCurrentTime;
	public static float s_RealDeltaTime;
	public static float s_RealPrevTime;

	// ドロップ情報の識別ID(ドロップテーブルID)
	public static class EIDENTIFIER_TYPE_FOR_DROPINFO
	{
		public const int eIDENTIFIER_TYPE_FOR_DROPINFO_ENEMYHOUSE = 76;	// 敵の家
	}

	// 固定パラメータ //

	// UnityEngine.System より移植
	public static readonly Vector3 vZero = Vector3.zero;
	public static readonly Vector3 vOne = Vector3.one;
	public static readonly Vector3 vUp = Vector3.up;
	public static readonly Vector3 vDown = Vector3.down;
	public static readonly Vector3 vForward = Vector3.forward;
	public static readonly Vector3 vBack = Vector3.back;
	public static readonly Vector3 vRight = Vector3.right;
	public static readonly Quaternion qIdentity = Quaternion.identity;
	public static readonly Vector3	vHalf = Vector3.one*0.5f;
	public static readonly Vector4 vZero4 = Vector4.zero;
	public static readonly Vector2 vZero2 = Vector2.zero;
	public static readonly Vector4 vOne4 = Vector4.one;



	void Awake()
	{
		GameObject cGameObject = this.gameObject;
		DontDestroyOnLoad(cGameObject);
		s_DeltaTime = 0.0f;
		s_SmoothDeltaTime = 0.0f;
		s_Time = 0.0f;
		s_FrameCount = 0;
	}

	void Update()
	{
		s_Time = Time.time;
		s_DeltaTime = Time.deltaTime;
		// Game delta time is capped at 1/25 s (0.04 s), so a 0.1 s hitch advances game logic by
		// only 0.04 s; the smoothed delta is not capped.
		if(s_DeltaTime > DELTA_TIME_MAX) { s_DeltaTime = DELTA_TIME_MAX; }
		s_SmoothDeltaTime = Time.smoothDeltaTime;
		s_FrameCount = Time.frameCount;

		s_RealCurrentTime = Time.realtimeSinceStartup;
		// Real-time delta is clamped to 0..1 s. On the first Update s_RealPrevTime is 0, so the
		// delta equals the time since startup, capped at 1.
		s_RealDeltaTime = Mathf.Clamp01(s_RealCurrentTime - s_RealPrevTime);
		s_RealPrevTime = s_RealCurrentTime;
		return;
	}

	public static int Random(int nMin, int nMax)
	{
		// Unity's int overload excludes nMax, so Random(0, 3) gives 0..2; the float overload below
		// includes fMax.
		return UnityEngine.Random.Range(nMin,nMax);
	}

	public static float Random( float fMin, float fMax)
	{
		return UnityEngine.Random.Range(fMin,fMax);
	}

}
