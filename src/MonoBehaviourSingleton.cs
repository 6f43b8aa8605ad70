using UnityEngine;

/// <summary>
/// アプリ常駐のシングルトン基底。
/// Instance is the object whose Awake ran last; it is null while none exists or after that
/// object is destroyed. The object is kept across scene loads.
/// </summary>
public class MonoBehaviourSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T	s_cInstance	= null;

	public static T Instance
	{
		get { return s_cInstance; }
	}

	protected virtual void Awake()
	{
		s_cInstance = this as T;
		DontDestroyOnLoad( gameObject );
	}
}
