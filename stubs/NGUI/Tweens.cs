// Stand-in for the NGUI plug-in's tweens (UITweener, TweenPosition, TweenScale), written from how the game uses them.
// An enabled tween moves its factor toward its end by Time.deltaTime / duration each Update (at once when the
// duration is 0), applies it, and on reaching the end switches itself off and runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	[SerializeField] float mFactor;
	int mDirection = 1;

	/// <summary>Progress, 0 (from) .. 1 (to).</summary>
	public float tweenFactor { get { return mFactor; } set { mFactor = Mathf.Clamp01(value); } }

	public void PlayForward() { mDirection = 1; enabled = true; }
	public void PlayReverse() { mDirection = -1; enabled = true; }

	/// <summary>Makes del the only finished delegate.</summary>
	public void SetOnFinished(EventDelegate.Callback del) { EventDelegate.Set(onFinished, new EventDelegate(del)); }

	protected void Update()
	{
		float step = duration > 0f ? Time.deltaTime / duration : 1f;
		mFactor = Mathf.Clamp01(mFactor + mDirection * step);
		OnUpdate(mFactor);
		if (mDirection > 0 ? mFactor >= 1f : mFactor <= 0f)
		{
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	/// <summary>Applies the value at factor f.</summary>
	protected abstract void OnUpdate(float f);
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}
