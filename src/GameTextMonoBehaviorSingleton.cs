/*
 * Creates the GameText singleton on Start and releases it on OnDestroy, so the strings stay loaded
 * as long as this object exists.
 */
using UnityEngine;


public class GameTextMonoBehaviorSingleton : MonoBehaviourSingleton<GameTextMonoBehaviorSingleton> {

	// Use this for initialization
	void Start () {
		if(GameText.GetInstance() == null){
			GameText.CreateInstance();
		}
	}

	// オブジェクトが消滅する際に呼ばれる。
	void OnDestroy() {
		if(GameText.GetInstance() != null){
			GameText.DestoryInstance();
		}
	}
}
