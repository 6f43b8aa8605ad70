/*
 * Tracks the current game scene in a static field that any code can set or read without an
 * instance. Awake keeps the object across scene loads, registers it as the instance and resets the
 * scene to eUNDEFINE, so a scene set before Awake runs is overwritten.
 */
using UnityEngine;

public class GameSceneManager : MonoBehaviour
{
	public enum ESCENE{
		eMIN = 0,
		eUNDEFINE = eMIN,
		eTITLE_ACQLOGO,
		eTITLE,
		eTITLE_INIT_MASTER,
		eTITLE_INIT_SERVER,
		eTITLE_INPUT_USER_NAME,
		eTITLE_LOGIN,
		eUPDATE,
		eGALAXY,
		eGALAXY_EVENT,
		eACTION_READY,
		eACTION_GAMESTART_EVENT,
		eACTION_GAMEPLAY_EVENT,
		eACTION_GAMEPLAY,
		eACTION_RESULT,
		eACTION_AFTER_RESULT_EVENT,
		eACTION_BEFORE_RESULT_EVENT,
		eACTION_GAMEOVER,
		eACTION_END,
		eMAX,
	};
	static ESCENE s_eScene;
	static GameSceneManager s_cInstance = null;
	public static GameSceneManager GetInstance()
	{
		return s_cInstance;
	}
	protected void Awake()
	{
		DontDestroyOnLoad(this);
		s_cInstance = this;
		s_eScene = ESCENE.eUNDEFINE;
	}

	protected void Update()
	{

	}

	public static void SetScene(ESCENE eName)
	{
		s_eScene = eName;
	}
	
	public static ESCENE GetScene()
	{
		return s_eScene;
	}

	/// <summary>
	/// ゲームプレイ中か
	/// </summary>
	/// <returns><c>true</c>, if game action play was gotten, <c>false</c> otherwise.</returns>
	public static bool GetGameActionPlay()
	{
		bool bRet = false;
		// Only the two gameplay scenes count as playing; every other scene, including the result
		// and game-over scenes, returns false.
		switch(s_eScene)
		{
		case ESCENE.eACTION_GAMEPLAY_EVENT:
		case ESCENE.eACTION_GAMEPLAY:
			bRet = true;
			break;
		}
		return bRet;
	}

	public static void DrawSceneName()
	{
	}
}
