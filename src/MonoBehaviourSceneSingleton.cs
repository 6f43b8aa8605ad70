using UnityEngine;

/// <summary>
/// シーン単位のシングルトン基底。
/// SInstance is the object whose Awake ran last; it lives with its scene, so it is null again
/// once that scene is unloaded.
/// </summary>
public class MonoBehaviourSceneSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T	s_cInstance	= null;

	public static T SInstance
	{
		get { return s_cInstance; }
	}

	protected virtual void Awake()
	{
		s_cInstance = this as T;
	}
}
