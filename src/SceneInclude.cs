/*
 * Loads the listed scenes additively once for each GameObject name, registering the object in a
 * static dictionary; a later object with the same name destroys itself, so reloading the host
 * scene does not load the scenes twice.
 */
using System.Collections.Generic;
using UnityEngine;

public class SceneInclude : MonoBehaviour
{

	public static Dictionary<string, SceneInclude> m_LoadedDic = new Dictionary<string, SceneInclude>();

	[SerializeField]
	private bool m_DontDestroyObject = false;

	[SerializeField]
	private List<string> m_IncludeScenes;

	private bool m_MainMerger;

	void Awake()
	{
		// シーン取り込み
		IncludeScene();
	}

	void OnDestroy()
	{
		RemoveLoadedObject();
	}

	void IncludeScene()
	{
		// 既に取り込まれていたら削除する
		if (m_LoadedDic.ContainsKey(name))
		{
			Destroy(gameObject);
			return;
		}

		Debug.Log("Scene Include: " + Application.loadedLevelName );

		// シーンを追加しヒエラルキーに表示
		foreach (var sceneName in m_IncludeScenes)
		{
			// 現在のシーンと同じなら飛ばす
			if (Application.loadedLevelName == sceneName)
			{
				continue;
			}

			Application.LoadLevelAdditive(sceneName);
		}

		m_LoadedDic.Add(name, this);
		// Marks the registered instance, so that a destroyed duplicate does not remove the
		// original's entry.
		m_MainMerger = true;

		// 削除を防止する
		if (m_DontDestroyObject)
		{
			DontDestroyOnLoad(gameObject);
		}
	}

	private void RemoveLoadedObject()
	{
		if (m_MainMerger && m_LoadedDic.ContainsKey(name))
		{
			m_LoadedDic.Remove(name);
		}
	}
}
