/*
 * Keeps the most recently woken instance in a static field so the static helpers can show or hide
 * its GameObject without a reference. Each helper does nothing, or returns false, when no instance
 * has woken yet.
 */
using UnityEngine;

//--------------------------------------------------
// GameObject.
//--------------------------------------------------
public class UILoading : MonoBehaviour
{
	//--------------------------------------------------
	// Mono.
	//--------------------------------------------------
	void Awake()
	{	
		s_Instance = this;
	}

	void Update () 
	{
	}

	//--------------------------------------------------
	// Easy.
	//--------------------------------------------------
	private static		UILoading		s_Instance = null;
	
	public static void Easy_Anime_Open()
	{
		if( s_Instance == null ) { return; }
		s_Instance.gameObject.SetActive( true );
	}
	
	public static void Easy_Anime_Close()
	{
		if( s_Instance == null ) { return; }
		s_Instance.gameObject.SetActive( false );
	}
	
	public static bool Easy_GetEnable()
	{
		if( s_Instance == null ) { return false; }
		
		// Reports the component's enabled flag, not whether the GameObject is active.
		return (s_Instance.enabled);
	}
}
