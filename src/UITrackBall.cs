/*
 * Spins the track ball model from the camera's acceleration while the player is idle or taking
 * damage, and leaves it still in other states or while the game is paused.
 */
using UnityEngine;

public class UITrackBall : MonoBehaviour {

	void Start () {
	}

	void Update () {
		ECHARA_STATUS eStatus = CharaManager.GetPlayerStatus ();
	
		/// <summary>
		/// ステータス
		/// 	WAIT,				// 待機中
		/// 	DAMAGE, 			// ダメージ中 : やられて吹き飛んでいる最中
		/// 	RUN,				// 攻撃中
		/// 	JUMP,				// ジャンプ中
		/// 	JUMPRUN,			// 攻撃中_ジャンプ中
		/// </summary>

		if( (eStatus == ECHARA_STATUS.eIDLE ) ||
		    (eStatus == ECHARA_STATUS.eDAMAGE) ){

			UpdateTracBallRot ();

		}
	}

	private void UpdateTracBallRot(){
		
		if (GameParam.GetPauseFlag ()) {
			return;
		}

		float fAccDis = ActionCamera.GetAcceleDis () * ActionCamera.GetAcceleScale();

		//加速度の方向はカメラを回したときのベクトル
		Vector3 cAccVec;
		ActionCamera.GetTraceBallRot ( out cAccVec );

		// Pre-multiplying applies the turn about the camera-derived axis in the parent's space;
		// the angle, in degrees, is twice the scaled acceleration distance.
		transform.localRotation = Quaternion.AngleAxis( fAccDis*2.0f , cAccVec ) * transform.localRotation;
	}
}
