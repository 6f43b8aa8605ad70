/*
 * Turns mouse or touch drags into a flick vector that drives a trackball rotation and a camera
 * that follows the player. It keeps one shared instance, which Start sets, so the static members
 * act on nothing and return defaults until Start has run. Each Update first returns while paused.
 * While the player can move, UpdateFrip reads the input into m_vAccele, and RotateTrackBall then
 * accumulates m_vRot and decays m_vAccele in the same frame. After that, MoveCamera either eases
 * toward a point offset from the player or, in failure mode, jumps to a point above the stall.
 * Other code reads and changes the flick state through the static accessors.
 */
using UnityEngine;

/// <summary>
/// カメラクラス
/// </summary>
public class ActionCamera
{
	/// <summary>
	/// Values for m_nMode; MoveCamera acts only on these two values.
	/// </summary>
	public const int NORMAL_MODE			= 0;
	public const int FAILURE_CUTIN_MODE		= 1;
	/// <summary>
	/// Shared instance set in Start; every static member checks it for null first.
	/// </summary>
	private static ActionCamera s_cInstance = null;

	private GameObject	m_cEventCamPosPrefab	= null;
	private GameObject	m_cEventCamLokPrefab	= null;
	/// <summary>
	/// Recent pointer samples: 0 is the newest, 1 the one before, 2 the oldest. Samples shift each
	/// frame of a drag and are reseeded on press.
	/// </summary>
	private Vector2		m_vInputPosition0		= GlobalParam.vZero2;
	private Vector2		m_vInputPosition1		= GlobalParam.vZero2;
	private Vector2		m_vInputPosition2		= GlobalParam.vZero2;
	private Vector2		m_vFlickPos				= GlobalParam.vZero2;		// フリックの中心座標
	/// <summary>
	/// Current flick vector in screen-delta units. RotateTrackBall subtracts it from m_vRot each
	/// frame and decays it, and other code reads it through GetAccele.
	/// </summary>
	private Vector2		m_vAccele				= GlobalParam.vZero2;
	private Vector2		m_vRot					= GlobalParam.vZero2;
	/// <summary>
	/// When false, RotateTrackBall keeps m_vAccele constant; SetHiSpeedMode turns this off.
	/// </summary>
	private bool		m_bAccleDown			= true;
	private bool		m_bInputflag			= false;
	private bool		m_bInputAttack			= false;
	private bool		m_bHiSpeed				= false;
	private bool		m_bDodgeflag			= false;
	/// <summary>
	/// Consecutive frames the held pointer stayed exactly still; more than 10 calls ForceStop.
	/// </summary>
	private int			m_nStopCnt				= 0;				// 停止判定カウント
	/// <summary>
	/// Counts drag frames; release after a flick resets it to 0. Above 10, GetFlipDistance returns
	/// 0; above 2, IsPlayerRot is true.
	/// </summary>
	private float		m_fAcceleCnt			= 0.0f;
	private float		m_fAcceleDis			= 0.0f;
	/// <summary>
	/// Seconds since the last press; after 3 seconds the trackball help is shown again.
	/// </summary>
	private float		m_fFripTimeUI			= 0.0f;				// UI表示用
	/// <summary>
	/// Flick strength, clamped to between GetAcceleStart and 1 by CalcFlickAccele. It picks the
	/// decay rate in CalcAcceleDownMulti.
	/// </summary>
	private float		m_fAcceleScale			= 0.0f;
	/// <summary>
	/// Countdown that lowers m_fAcceleScale by 0.01 every 0.5 seconds without a press.
	/// </summary>
	private float		m_fAcceleDownTime		= 0.5f;
	/// <summary>
	/// Longest clipped flick so far; a shorter flick is stretched to this length until it is reset
	/// to 0.
	/// </summary>
	private float		m_fFlickLength			= 0.0f;				// フリック時の最長距離
	/// <summary>
	/// Fraction of the remaining distance the camera moves per call. Exactly 1.0 makes MoveCamera
	/// snap, and smooth following stays below 0.8.
	/// </summary>
	private float		m_fCameraMoveScale		= 1.0f;				// カメラ移動スケール
	public	GameObject	m_cTarget				= null;
	/// <summary>
	/// Camera rotation captured at start; FailureCamera and InitRotatation restore it.
	/// </summary>
	private Quaternion	m_qInitRot;
	private float		m_fInitFOV				= 0.0f;				// 初期FOV値
	private GameObject	m_cCamera				= null;
	private int			m_nMode					= NORMAL_MODE;
	private bool		m_bSkip					= false;
	private bool		m_bFripEnable			= true;
	/// <summary>
	/// Near-building result from the previous MoveCamera call; a change slows the follow speed.
	/// </summary>
	private bool		m_bNear					= false;

	/// <summary>
	/// 初期化
	/// </summary>
	public void Start ()
	{
		// Set before anything else so the static members work from this point on.
		ActionCamera.s_cInstance = this;
		m_nMode					= NORMAL_MODE;
		// Looked up by name, and InitTrackBall below uses it, so it must be assigned before that
		// call.
		m_cCamera				= GameObject.Find("Camera");
		m_vInputPosition0		= GlobalParam.vZero2;
		m_vInputPosition1		= GlobalParam.vZero2;
		m_vInputPosition2		= GlobalParam.vZero2;
		// Same screen point InitTrackBall uses, so the touch zone and the trackball target line
		// up.
		m_vFlickPos.x			= CharaUtil.GetScreenScaleX(118.5f);
		m_vFlickPos.y			= CharaUtil.GetScreenScaleY(80.0f);
		m_vAccele				= GlobalParam.vZero2;
		m_vRot					= GlobalParam.vZero2;
		m_bInputflag			= false;
		m_bInputAttack			= false;
		m_bAccleDown			= true;
		m_bHiSpeed				= false;
		m_fAcceleDis			= 0.0f;
		m_fFripTimeUI			= 0.0f;
		m_nStopCnt				= 0;				// 停止判定カウント
		m_fAcceleCnt			= 0.0f;
		m_fFlickLength			= 0.0f;				// フリック時の最長距離
		m_fAcceleDownTime		= 0.5f;
		m_bSkip					= false;
		InitTrackBall();
		InitEventCamera();
	}

	/// <summary>
	/// 更新処理
	/// </summary>
	public void Update ()
	{
		//----- スキップできないとき -----
		if (m_bSkip){ return; }

		//----- プレイヤー行動中なら -----
		if (CharaManager.IsPlayerMoveStatus())
		{
			// Runs before RotateTrackBall so this frame's input is applied this frame.
			UpdateFrip();				// トラックボールの入力更新
			RotateTrackBall();			// トラックボールのカメラ回転に使うパラメタ計算
		}

		//----- ゲーム本編かフレンドアクション後なら処理 -----
		if (GameSceneManager.GetGameActionPlay() || m_nMode == FAILURE_CUTIN_MODE)
		{
			// Failure mode moves the camera even when the game action is not playing.
			MoveCamera();				// カメラを動かす
		}
	}

	/// <summary>
	/// フリック更新
	/// </summary>
	private void UpdateFrip ()
	{
		//----- フリック無効なら処理をしない -----
		if (!m_bFripEnable){ return; }

		//----- フリック中は何もしない -----
		if (!Input.GetMouseButtonDown(0))
		{
			// Runs on every frame except the press frame, so the strength also decays while a
			// finger is held.
			DownAcceleScale();							// アクセルを下げる
			m_fFripTimeUI += GlobalParam.s_DeltaTime;	// UI用のフリック時間計算
			// After 3 seconds without a new press the help is shown, and then the timer starts
			// over.
			if (m_fFripTimeUI > 3.0f)
			{
				BattleUIManager.ShowTrackBallInfo();	// UIの説明を表示
				m_fFripTimeUI = 0.0f;
			}
		}else
		{
			m_fFripTimeUI = 0.0f;
		}

		if (Input.GetMouseButton(0))
		{
		    Vector2 vOutputPosition = Input.mousePosition;
			// m_vInputPosition0 is the last recorded sample, so equality means the pointer has not
			// moved since then.
			if (m_vInputPosition0.x == vOutputPosition.x &&
				m_vInputPosition0.y == vOutputPosition.y)
			{
				// 動かしてないのにStop判定されたらタップで止まったと判断し滑りを止める
				CharaManager.SetPlayerSkateStopRate(0.9f);		// 滑りを止める値として 0.9 を入れる（最大0.99f）
				// Only early in a drag (fewer than 10 drag frames) can holding still force a full
				// stop, after more than 10 still frames.
				if (m_fAcceleCnt < 10)
				{
					m_nStopCnt++;
					if (m_nStopCnt > 10)
					{
						ForceStop();
						return;
					}
				}
			}
		}else
		{
			// Releasing the pointer clears the still-frame count.
			m_nStopCnt = 0;
		}
		// In dodge mode, releasing the pointer makes the player dodge instead of ending a flick,
		// and the flick state is cleared.
		if (m_bDodgeflag)
		{
			//----- SE回避時のマウス処理 -----
			if (Input.GetMouseButtonUp(0)){
				CharaUtil.PlayerActionDodge();
				m_bDodgeflag = false;
				m_bInputflag = false;
				m_bInputAttack = false;
			}
		}else
		{
			if (!m_bInputflag)
			{
				//----- フリック開始時に処理 -----
				if (Input.GetMouseButtonDown(0))
				{
					//----- 通常攻撃初期化 -----
					CharaUtil.SetPlayerPowerAttack(false);
					
					//----- フリックの開始場所計算 -----
			    	m_vInputPosition0 = Input.mousePosition;
			   		// Seeds all three samples with the press point so GetFickVector has valid
			   		// fallbacks.
			   		m_vInputPosition1 = m_vInputPosition0;
			   		m_vInputPosition2 = m_vInputPosition0;

					float fFlickYPos = m_vInputPosition0.y;
					float fFlickXPos = m_vInputPosition0.x;
					float fYDiff	 = Mathf.Abs(fFlickYPos - m_vFlickPos.y);
					float fXDiff	 = Mathf.Abs(fFlickXPos - m_vFlickPos.x);

					// A press starts a flick only inside a box of ±200 by ±100 scaled pixels
					// around m_vFlickPos; presses elsewhere are ignored.
					if (fYDiff < CharaUtil.GetScreenScaleY(100.0f) && fXDiff < CharaUtil.GetScreenScaleX(200.0f))
					{
						m_bInputflag = true;
					}

					// A smaller ±45 box around the same centre makes the press eligible for a tap
					// attack.
					if (fYDiff < CharaUtil.GetScreenScaleY(45.0f) && fXDiff < CharaUtil.GetScreenScaleX(45.0f))
					{
						m_bInputAttack = true;
					}

					if (m_bDodgeflag)
					{
						m_bInputflag = false;
						m_bInputAttack = false;
					}
				}
			}else
			{
				//----- フリック終了時の長さ -----
				Vector2 vOutputPosition = Input.mousePosition;
				float fFlipDistance = GetFlipDistance(ref vOutputPosition);			// vOutputPositionにも結果が入る
				// A last-frame movement over 100 pixels ends the flick even before release, and it
				// doubles the strength gain in CalcFlickAccele.
				bool bFlipDistance = fFlipDistance > 100;

				bool bMouseUp = Input.GetMouseButtonUp(0);
				// A release that moved under 4 pixels is tried as a tap attack first. If that
				// succeeds, the flick is dropped without changing m_vAccele further.
				if (bMouseUp && fFlipDistance < 4.0f && CheckTapAttack())
				{
					m_bInputflag = false;
					m_bInputAttack = false;
				}else if (bMouseUp || bFlipDistance)
				{
					//----- フリックした方向にモデルを動かす予定なのでベクトルに -----
					Vector2 vFlickDistance = GetFickVector(ref vOutputPosition);
					float fClip = 100.0f;
					// Each axis is clipped to ±100 so one frame cannot produce an extreme flick.
					UtilMath.ClipValue(ref vFlickDistance.x, -fClip, fClip);
					UtilMath.ClipValue(ref vFlickDistance.y, -fClip, fClip);

					//----- フリックが終了したら最長距離を記憶しておく -----
					float fLen = UtilMath.GetLength(ref vFlickDistance);
					// A longer flick updates the record. A shorter one keeps its direction but
					// takes the record length: with a record of 80, (30,40) becomes (48,64).
					if (fLen > m_fFlickLength)
					{
						m_fFlickLength = fLen;
					}else
					{
						vFlickDistance.Normalize();
						vFlickDistance *= m_fFlickLength;
						UtilMath.ClipValue(ref vFlickDistance.x, -fClip, fClip);
						UtilMath.ClipValue(ref vFlickDistance.y, -fClip, fClip);
					}

					// Release starts a fresh count; a mid-drag strong flick keeps counting, so
					// later samples may exceed 10 and stop counting as flicks.
					if (Input.GetMouseButtonUp(0))
					{
						m_fAcceleCnt = 0.0f;
					}else
					{
						m_fAcceleCnt++;
					}

					//----- フリック終了 -----
					m_bInputflag = false;
					m_bInputAttack = false;
					
					//----- フリックによるカメラ移動値処理 -----
					CalcFlickAccele(ref vFlickDistance, bFlipDistance);
					
				}else
				{
					//----- フリック中 -----
					Vector2 vDiff = m_vInputPosition0 - vOutputPosition;
				    // While dragging, the flick is the frame delta from the previous sample.
				    // Anything over 70% of the maximum jumps to the full maximum: with a maximum
				    // of 10, a length of 8 becomes 10.
				    m_vAccele = vDiff;
					m_fAcceleDis = UtilMath.GetLength(ref m_vAccele);
					if (m_fAcceleDis > CharaManager.GetAcceleScaleMax() * 0.7f){
						m_vAccele.Normalize();
						m_vAccele = m_vAccele * CharaManager.GetAcceleScaleMax();
						m_fAcceleDis = CharaManager.GetAcceleScaleMax();
					}
					
					//----- 最終フリック位置更新 -----
					m_vInputPosition2 = m_vInputPosition1;
					m_vInputPosition1 = m_vInputPosition0;
					m_vInputPosition0 = Input.mousePosition;

					m_fAcceleCnt++;
				}

				// Rotation is cleared every frame the flick is active, so the trackball only turns
				// from stored accele outside a drag.
				m_vRot = GlobalParam.vZero2;
			}
		}
	}
	
	/// <summary>
	/// Sets dodge mode on the shared instance; UpdateFrip reads it on the next release.
	/// </summary>
	public static void EasySetDodge(bool bFlag = true)
	{
		if (ActionCamera.s_cInstance != null){
			ActionCamera.s_cInstance.m_bDodgeflag = bFlag;
		}
	}
	

	/// <summary>
	/// 指をはじいた距離を判定用にだす
	/// </summary>
	/// <returns>判定用の数値</returns>
	private float GetFlipDistance (ref Vector2 vOutputPosition)
	{
		// Drags longer than 10 frames give 0. That keeps bFlipDistance false, so only a release
		// ends such a drag.
		if (m_fAcceleCnt > 10){
			//----- はじかれたような速度がフリック中ではないと判断 -----
			return 0.0f;
		}

		//----- ここに来れば、最後のフリックで入力判定する -----
		Vector2 vDiff = GetFickVector(ref vOutputPosition);

		//----- この距離が大きいほど最後のフリック時の速度が速いと判断 -----
		float fDis = UtilMath.GetLength(ref vDiff);

		return fDis;
	}

	/// <summary>
	/// 最終フリック方向ベクトルをだす
	/// </summary>
	/// <returns>最終フリック方向ベクトル</returns>
	private Vector2 GetFickVector (ref Vector2 vOutputPosition)
	{
		// Uses the oldest sample for the longest span and falls back to newer ones when the
		// displacement is under 0.01 on both axes.
		Vector2 vDiff= m_vInputPosition2 - vOutputPosition;
		if (Mathf.Abs(vDiff.x) < 0.01f && Mathf.Abs(vDiff.y) < 0.01f)
		{
			vDiff = m_vInputPosition1 - vOutputPosition;
		}
		
		if (Mathf.Abs(vDiff.x) < 0.01f && Mathf.Abs(vDiff.y) < 0.01f)
		{
			vDiff = m_vInputPosition0 - vOutputPosition;
		}

		return vDiff;
	}

	/// <summary>
	/// フリックから必要なパラメタを出す
	/// </summary>
	/// <param name="vFlickDistance">フリック距離</param>
	private void CalcFlickAccele (ref Vector2 vFlickDistance, bool bFlipDistance)
	{
		// A strong flick adds twice the base gain, scaled by the game time scale.
		float fDistance = bFlipDistance == true ? 2.0f : 1.0f;
		m_fAcceleScale += CharaManager.GetAcceleAdd() * fDistance * CharaManager.GetTimeScale();
		// Clamped up to the start value first, then down to 1.
		if (m_fAcceleScale < CharaManager.GetAcceleStart() ){
			m_fAcceleScale = CharaManager.GetAcceleStart();
		}
		if (m_fAcceleScale > 1.0f){
			m_fAcceleScale = 1.0f;
		}
		// Restarts the decay timer so the strength does not drop right after a flick.
		m_fAcceleDownTime = 0.5f;

		// The net factor is 0.15: a clipped flick of (100,0) gives accele (15,0) with length 15.
		Vector2 vMoveDistance = vFlickDistance * 0.05f;
		m_vAccele = vMoveDistance * 3.0f;
		m_fAcceleDis = UtilMath.GetLength(ref m_vAccele);
		// Too long a vector, or a flick while the player attacks, is replaced by the direction
		// times maximum times strength: a maximum of 10 and a strength of 0.5 give length 5.
		if (m_fAcceleDis > CharaManager.GetAcceleScaleMax() ||
			CharaUtil.GetPlayerAttack()){
			vMoveDistance.Normalize();
			m_fAcceleDis = CharaManager.GetAcceleScaleMax() * m_fAcceleScale;
			m_vAccele = vMoveDistance * m_fAcceleDis;
		}
	}

	/// <summary>
	/// フリック後に時間によってアクセルを減算する処理
	/// </summary>
	private void DownAcceleScale ()
	{
		// Called once per frame without a press, so the decay step happens every 0.5 seconds.
		m_fAcceleDownTime -= GlobalParam.s_DeltaTime;
		if (m_fAcceleDownTime < 0.0f)
		{
			m_fAcceleDownTime = 0.5f;
			m_fAcceleScale -= 0.01f;
			if (m_fAcceleScale < CharaManager.GetAcceleStart())
			{
				m_fAcceleScale = CharaManager.GetAcceleStart();
			}

			// When the flick has all but stopped, strength and the remembered length drop to 0,
			// below the start value.
			if (m_fAcceleDis < 1.0f)
			{
				m_fAcceleScale = 0.0f;
				m_fFlickLength = 0.0f;
			}
		}
	}

	/// <summary>
	/// プレイヤーの攻撃モードならフリックしないでプレイヤーの攻撃をさせる
	/// </summary>
	/// <returns> タップ攻撃してたら true、してなかったら false</returns>
	private bool CheckTapAttack ()
	{
		// Only an almost motionless state allows a tap attack.
		if (m_fAcceleDis < 1.0f)
		{
			if (!m_bInputAttack){
				return false;
			}

			CharaPlayer cPlayer = CharaManager.GetPlayerChara();
			if (cPlayer == null) {
				return false;
			}

			if (cPlayer.IsAttackTime()){
				return false;
			}

			if (cPlayer.IsHoldSushi()){
				return false;
			}

			if (cPlayer.GetStatus() != ECHARA_STATUS.eIDLE){ 
				return false;
			}
			// Nothing happens unless a target is found.
			Transform target = CharaManager.GetPlayerAutoTarget(4.0f, 360.0f);
			if (target != null)
			{
				cPlayer.TapAttack( target );
				// Pushes the accele away from the target on the XZ plane with length 10.
				m_vAccele.x = cPlayer.m_vPos.x - target.position.x;
				m_vAccele.y = cPlayer.m_vPos.z - target.position.z;
				m_vAccele.Normalize();
				m_vAccele = m_vAccele * 10.0f;
				m_fAcceleDis = UtilMath.GetLength(ref m_vAccele);

				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// フリックに応じて座標計算を行う
	/// </summary>
	private void RotateTrackBall ()
	{
		//----- フリック入力に応じてカメラを回転させる情報に格納 -----
	   	m_vRot.y -= m_vAccele.x;
		m_vRot.x -= m_vAccele.y;
	
		//----- フリック入力終了後の自動結果移動スピードの減速処理 -----
		if (m_bAccleDown)
		{
			float fAcceleDownMulti = CalcAcceleDownMulti();
			// Raising the per-frame factor to the time scale keeps decay per game time steady: at
			// time scale 2, 0.95 becomes 0.9025.
			float fAcceleDownMultiTime = Mathf.Pow(fAcceleDownMulti, CharaManager.GetTimeScale());
			m_vAccele = m_vAccele * fAcceleDownMultiTime;
		}
		
		//----- 結果どれだけフリックされたかをみる -----
		float fAcceleDis = UtilMath.GetLength(ref m_vAccele);
		m_fAcceleDis = fAcceleDis;
		// Small motion resets everything, but only within the first 10 drag frames.
		if (fAcceleDis < 1.0f && m_fAcceleCnt < 10)
		{
			//----- ほとんどフリックされていない場合はカメラが動かないように及び状況初期化 -----
			m_vRot = GlobalParam.vZero2;
			m_vAccele = GlobalParam.vZero2;
			m_fAcceleDis = 0.0f;
			m_fFlickLength = 0.0f;
		}
	}

	/// <summary>
	/// フリック終了後のフリック減速処理を行う
	/// </summary>
	/// <returns>フリック減算値</returns>
	private float CalcAcceleDownMulti ()
	{
		//----- 減算値を直線で使うと戻り値が小さくなった時に、フリックのフィーリングが悪させ、カメラが動かなくなる -----
		//----- なので、元に戻す雰囲気を出さないようにするために戻り値を指数関数的に増加させる -----
		if (m_fAcceleScale < 0.7f)
		{
			// Weak flicks decay fastest (0.95 per frame) and strong ones barely decay (0.999).
			return 0.95f;
		}else if (m_fAcceleScale > 0.9f){
			return 0.999f;
		}

		float fCenter = 0.95f;
		// Linear between the two: the slope is 0.049 / 0.2 = 0.245, so a strength of 0.8 gives
		// 0.95 + 0.0245 = 0.9745.
		float fPitch = (0.999f - fCenter) / 0.2f;	// m_fAcceleScale= 0.7～0.9； 戻り値= 0.95～0.999
		float fMulti = fCenter + fPitch * (m_fAcceleScale - 0.7f);
		if (fMulti > 0.999f){
			fMulti = 0.999f;
		}

		return fMulti;
	}

	/// <summary>
	/// カメラを動かす
	/// </summary>
	public static void EasyUpdateCamera (bool bQuick = false)
	{
		if (ActionCamera.s_cInstance != null)
		{
			// A scale of 1.0 makes the next MoveCamera snap straight to its target.
			if (bQuick){
				//----- プレイヤー(カメラの注視対象)をおいかけるスピードを最大限にする -----
				ActionCamera.s_cInstance.m_fCameraMoveScale = 1.0f;
			}
			ActionCamera.s_cInstance.MoveCamera();
		}
	}
	
	/// <summary>
	/// カメラを動かす
	/// </summary>
	private void MoveCamera ()
	{
		if (this.m_cCamera)
		{
			if(this.m_nMode == NORMAL_MODE)
			{
				//----- ゲームスタート時（最初のカメラ位置合わせ） -----
				bool bQuick = (m_fCameraMoveScale == 1.0f) ? true : false;

				CharaPlayer cPlayer = CharaManager.GetPlayerChara();
				if (cPlayer != null)
				{
					bool bNear = GetNearBuilding(cPlayer);

					// The camera sits 12.5 units high and 15 units toward negative Z from the
					// player.
					Vector3 vCamPos = cPlayer.m_vPos;
					if (bNear){
						vCamPos.y = 12.5f;
						vCamPos.z -= 15.0f;
					}else{
						vCamPos.y = 12.5f;
						vCamPos.z -= 15.0f;
					}

					// Entering or leaving building range restarts smooth following at 20% per
					// call.
					if (bNear != m_bNear){
						m_fCameraMoveScale = 0.2f;
					}
					m_bNear = bNear;

				    //----- カメラをプレイヤーを追うように移動させる -----
					Vector3 vDiff = vCamPos - this.m_cCamera.transform.position;
					// Squared XZ distance, so height differences never count toward the snap test.
					float fDiffDis = UtilMath.GetLengthSQXZ(ref vDiff);
					if (fDiffDis < 0.001f || bQuick)
					{
						//----- プレイヤーとカメラの距離差分がほとんどなければ直に移動させておく -----
						this.m_cCamera.transform.position = vCamPos;
					}else
					{
						// Moves a fraction of the gap. The fraction grows by 0.001 times the time
						// scale per call up to 0.8, so from 0.2 it takes 600 calls at time scale
						// 1.
						this.m_cCamera.transform.position += vDiff * m_fCameraMoveScale;
						m_fCameraMoveScale += 0.001f * CharaManager.GetTimeScale();
						if (m_fCameraMoveScale > 0.8f)
						{
							m_fCameraMoveScale = 0.8f;
						}
					}
				}
			}else if(this.m_nMode == FAILURE_CUTIN_MODE)
			{
				//----- ゲーム本編前のカメラ位置 -----
				FailureCamera();
			}
		}
	}

	/// <summary>
	/// 失敗演出のカメラを動かす
	/// </summary>
	private void FailureCamera ()
	{
		//----- カメラの注視スケールを下げないようにする -----
		GameObject cSushiStall = CharaManager.GetSushiStallObject();
		if (cSushiStall != null)
		{
		    Vector3 vCameraPos = cSushiStall.transform.position;
			CharaPlayer cPlayer = CharaManager.GetPlayerChara();
			if (cPlayer != null)
			{
				//----- プレート位置とプレイヤーに距離差分があれば、差分が少なくなるようにプレート位置を補正する -----
				Vector3 vDiff = cPlayer.m_vPos - cSushiStall.transform.position;
				// Height is ignored. A squared distance under 100 means the player is within 10
				// units, and then the camera centres on the player instead.
				vDiff.y = 0;
				float fDiffDis = UtilMath.GetLengthSQXZ(ref vDiff);
				if (fDiffDis < 100)
				{
					vCameraPos = cPlayer.m_vPos;
				}
			}

			// Same 12.5-high, 15-back offset as normal mode, but placed immediately with no
			// easing.
			vCameraPos.y = 12.5f;
			vCameraPos.z -= 15.0f;
		    this.m_cCamera.transform.position = vCameraPos;

			// Rotation is forced back to the starting rotation each call.
			this.m_cCamera.transform.rotation = this.m_qInitRot;
		}
	}

	/// <summary>
	/// 自分が店から一定距離以内にいるかの判定用
	/// </summary>
	private bool GetNearBuilding (CharaPlayer cPlayer)
	{
		bool bNear = false;
		// The tutorial never counts as near.
		if (GameParam.IsActionGameModeTutorial()){ return bNear; }
		if (CharaManager.GetSushiStallObject() != null)
		{
			Vector3 vDiff = CharaManager.GetSushiStallObject().transform.position - cPlayer.m_vPos;
			float fDis = UtilMath.GetLengthSQXZ(ref vDiff);
			// Within 7 units on XZ (squared 49) of the stall or of an enemy house counts as near;
			// either one is enough.
			if (fDis < 7.0f * 7.0f){
				bNear = true;
			}
		}

		MapManager cMapMgr = MapManager.s_cInstance;
		if (cMapMgr != null && cMapMgr.GetIsEnemyHouse())
		{
			Vector3 vDiff = cMapMgr.GetEnemyHousePosition() - cPlayer.m_vPos;
			float fDis = UtilMath.GetLengthSQXZ(ref vDiff);
			if (fDis < 7.0f * 7.0f){
				bNear = true;
			}
		}

		return bNear;
	}

	/// <summary>
	/// フリックの入力を返す
	/// </summary>
	/// <returns>現在のフリック量（決定しているフリック方向）</returns>
	public static Vector2 GetAccele ()
	{
		if (ActionCamera.s_cInstance != null){
			return ActionCamera.s_cInstance.m_vAccele;
		}else{
			return GlobalParam.vZero2;
		}
	}
	
	/// <summary>
	/// フリック入力後に減速するか
	/// </summary>
	/// <param name="bFlag">減速するか(true:する, false:しない)</param>
	public static void SetAcceleDown (bool bFlag)
	{
		if (ActionCamera.s_cInstance != null){
			ActionCamera.s_cInstance.m_bAccleDown = bFlag;
		}
	}
	
	/// <summary>
	/// フリックの入力を返す
	/// </summary>
	/// <returns>現在のフリックの力を返す</returns>
	public static float GetAcceleDis ()
	{
		if (ActionCamera.s_cInstance != null){
			return ActionCamera.s_cInstance.m_fAcceleDis;
		}else{
			return 0.0f;
		}
	}
	
	/// <summary>
	/// トラックボールの回転軸（フリック方向に直交する軸）を返す
	/// </summary>
	public static void GetTraceBallRot (out Vector3 vAxis)
	{
		Vector2 vAccele = GetAccele();
		// Axis perpendicular to the flick in the XY plane: accele (1,0) gives (0,-1,0), and zero
		// accele gives a zero axis.
		vAxis = new Vector3(vAccele.y, -vAccele.x, 0.0f).normalized;
	}

	/// <summary>
	/// フリックの入力を設定する
	/// </summary>
	/// <param name="fDis">フリックぶん</param>
	public static void SetAcceleDis (float fDis)
	{
		if (ActionCamera.s_cInstance != null){
			ActionCamera.s_cInstance.m_fAcceleDis = fDis;
		}
	}
	
	/// <summary>
	/// プレイヤーの回転を判定するようにしておく
	/// </summary>
	public static bool IsPlayerRot ()
	{
		if (ActionCamera.s_cInstance != null){
			// More than 2 drag frames counts as rotating.
			return ActionCamera.s_cInstance.m_fAcceleCnt > 2.0f;
		}else{
			return false;
		}
	}
	
	/// <summary>
	/// フリックを強制的に停止させる
	/// </summary>
	public static void ForceStop ()
	{
		if (ActionCamera.s_cInstance != null)
		{
			// Clears all flick state and sets the skate stop rate to 0, unlike the 0.9 set when a
			// still finger is detected.
			ActionCamera.s_cInstance.m_vRot = GlobalParam.vZero2;		// 良く分からないキャラも回っているのを、止まらせるために追加
			ActionCamera.s_cInstance.m_vAccele = GlobalParam.vZero2;
			ActionCamera.s_cInstance.m_bInputflag = false;
			ActionCamera.s_cInstance.m_bInputAttack = false;
			ActionCamera.s_cInstance.m_fAcceleScale = 0.0f;
			ActionCamera.s_cInstance.m_nStopCnt = 0;
			ActionCamera.s_cInstance.m_fAcceleDis = 0.0f;
			ActionCamera.s_cInstance.m_fFlickLength = 0.0f;
			CharaManager.SetPlayerSkateStopRate(0.0f);
		}
	}
	
	/// <summary>
	/// フリックを強制的に減速させる
	/// </summary>
	/// <param name="fScale">減速倍率</param>
	public static void ForceSlow (float fScale)
	{
		if (ActionCamera.s_cInstance != null)
		{
			ActionCamera.s_cInstance.m_vRot = GlobalParam.vZero2;		// 良く分からないキャラも回っているのを、止まらせるために追加
			// Scales the flick and the remembered length, but sets the distance to 0;
			// RotateTrackBall recomputes it on its next run.
			ActionCamera.s_cInstance.m_vAccele = ActionCamera.s_cInstance.m_vAccele * fScale;
			ActionCamera.s_cInstance.m_fFlickLength *= fScale;
			ActionCamera.s_cInstance.m_bInputflag = false;
			ActionCamera.s_cInstance.m_bInputAttack = false;
			ActionCamera.s_cInstance.m_nStopCnt = 0;
			ActionCamera.s_cInstance.m_fAcceleDis = 0.0f;
			CharaManager.SetPlayerSkateStopRate(0.0f);
		}
	}
	
	/// <summary>
	/// フリック中の距離を等倍にして高速にRot移動するかどうか
	/// </summary>
	public static void SetHiSpeedMode (bool bFlag)
	{
		if (ActionCamera.s_cInstance != null){
			ActionCamera.s_cInstance.m_bHiSpeed = bFlag;
			// Turning it on stops decay and stretches the current direction to full length, while
			// a zero accele stays zero. Turning it off clears all flick state.
			if (bFlag)
			{
				ActionCamera.s_cInstance.m_bAccleDown = false;
				ActionCamera.s_cInstance.m_vAccele.Normalize();
				ActionCamera.s_cInstance.m_vAccele = ActionCamera.s_cInstance.m_vAccele * CharaManager.GetAcceleScaleMax();
				ActionCamera.s_cInstance.m_fAcceleDis = CharaManager.GetAcceleScaleMax();
			}else{
				ActionCamera.s_cInstance.m_bAccleDown = true;
				ActionCamera.s_cInstance.m_fAcceleDis = 0.0f;
				ActionCamera.s_cInstance.m_fFlickLength = 0.0f;
				ActionCamera.s_cInstance.m_nStopCnt = 0;
				ActionCamera.s_cInstance.m_vAccele = GlobalParam.vZero2;
				ActionCamera.s_cInstance.m_bInputflag = false;
				ActionCamera.s_cInstance.m_bInputAttack = false;
			}
		}
	}
	
	/// <summary>
	/// 高速Rot移動モードかどうかを返す
	/// </summary>
	public static bool GetHiSpeedMode ()
	{
		if (ActionCamera.s_cInstance != null){
			return ActionCamera.s_cInstance.m_bHiSpeed;
		}else{
			return false;
		}
	}
	
	/// <summary>
	/// アクセルスケールを返す
	/// </summary>
	public static float GetAcceleScale ()
	{
		if (ActionCamera.s_cInstance != null){
			return ActionCamera.s_cInstance.m_fAcceleScale;
		}else{
			return 0;
		}
	}
	
	/// <summary>
	/// アクセルスケールを設定する
	/// </summary>
	/// <param name="fScale">アクセルスケール</param>
	public static void SetAcceleScale (float fScale)
	{
		if (ActionCamera.s_cInstance != null){
			ActionCamera.s_cInstance.m_fAcceleScale = fScale;
		}
	}
	
	public static bool GetFripEnable ()
	{
		if (ActionCamera.s_cInstance != null){
			return ActionCamera.s_cInstance.m_bFripEnable;
		}else{
			return true;
		}
	}
	
	public static void SetFripEnable (bool bFlag)
	{
		if (ActionCamera.s_cInstance != null){
			ActionCamera.s_cInstance.m_bFripEnable = bFlag;
		}
	}
	
	/// <summary>
	/// トラックボールの座標を初期化
	/// </summary>
	private void InitTrackBall ()
	{
		//----- フリック入力の中点位置を指定
		Vector3 vPos;
		// Same centre as m_vFlickPos. A Z of 8 puts the target 8 world units in front of the
		// camera under that point.
		vPos.x = CharaUtil.GetScreenScaleX(118.5f);
		vPos.y = CharaUtil.GetScreenScaleY(80.0f);
		vPos.z = 8.0f;

		//----- トラックボール位置を調整 -----
		Camera cCamera = m_cCamera.GetComponent<Camera>();
		if(cCamera != null)
		{
			Vector3 vWorldPoint	 = cCamera.ScreenToWorldPoint(vPos);
			if (m_cTarget != null)
			{
				m_cTarget.transform.position = vWorldPoint;
			}
			
			// Saved here so InitRotatation, InitFOV and FailureCamera can restore them.
			m_qInitRot	= m_cCamera.transform.rotation;
			m_fInitFOV	= cCamera.fieldOfView;			// カメラのFOVを初期化用に保存しておく
		}
	}
	
	/// <summary>
	/// 演出カメラ初期化
	/// </summary>
	private void InitEventCamera ()
	{
		string	 strPosName   = "CameraMotion/EvMotionObj";
		string	 strLookName  = "CameraMotion/EvMotionLookAtObj";

		GameObject cEvPosCam = Resources.Load(strPosName, typeof(GameObject)) as GameObject;
		GameObject cEvLokCam = Resources.Load(strLookName, typeof(GameObject)) as GameObject;
		// Both resources must load before either is instantiated.
		if (cEvPosCam != null && cEvLokCam != null)
		{
			Quaternion qIdent = GlobalParam.qIdentity;
			this.m_cEventCamPosPrefab = (GameObject)GameObject.Instantiate(cEvPosCam, GlobalParam.vZero, qIdent);
			this.m_cEventCamLokPrefab = (GameObject)GameObject.Instantiate(cEvLokCam, GlobalParam.vZero, qIdent);
			if (this.m_cEventCamPosPrefab != null && this.m_cEventCamLokPrefab != null)
			{
				// Names are set to the resource base names.
				this.m_cEventCamPosPrefab.name = "EvMotionObj";
				this.m_cEventCamLokPrefab.name = "EvMotionLookAtObj";
			}
		}
	}

	/// <summary>
	/// 外部からフリック処理を行ったかどうかを参照する
	/// </summary>
	/// <returns>フリック処理したかどうか（フリック中:true, フリック中じゃない:false）</returns>
	public static bool GetInputFlag ()
	{
		if (ActionCamera.s_cInstance != null){
			return ActionCamera.s_cInstance.m_bInputflag;
		}else {
			return false;
		}
	}

	/// <summary>
	/// ポーズ中処理（必要な奴だけここに書く）
	/// </summary>
	public static void OnPause()
	{
		if (ActionCamera.s_cInstance != null){
			// Only Update checks this flag; the static setters and getters still work while
			// paused.
			ActionCamera.s_cInstance.m_bSkip = true;
		}
	}

	/// <summary>
	/// ポーズ解除処理（必要な奴だけここに書く）
	/// </summary>
	public static void OnResume()
	{
		if (ActionCamera.s_cInstance != null){
			ActionCamera.s_cInstance.m_bSkip = false;
		}
	}

	/// <summary>
	/// カメラを返す
	/// </summary>
	public static Camera EasyGetCamera	()
	{
		Camera cRet = null;
		if (ActionCamera.s_cInstance != null && ActionCamera.s_cInstance.m_cCamera != null){
			cRet = ActionCamera.s_cInstance.m_cCamera.GetComponent<Camera>();
		}
		return cRet;
	}

	/// <summary>
	/// カメラモードの切り替え
	/// </summary>
	public static void EasyChangeMode			(int nMode)
	{
		// The value is not checked; a value other than the two mode constants makes MoveCamera do
		// nothing.
		if (ActionCamera.s_cInstance != null){
			ActionCamera.s_cInstance.m_nMode = nMode;
		}
	}
	
	/// <summary>
	/// カメラモードの取得
	/// </summary>
	public static int EasyGetMode		()
	{
		if (ActionCamera.s_cInstance != null){
			return ActionCamera.s_cInstance.m_nMode;
		}else {
			return NORMAL_MODE;
		}
	}


	/// <summary>
	/// カメラの回転を初期化
	/// </summary>
	public static void InitRotatation ()
	{
		if (ActionCamera.s_cInstance != null){
			ActionCamera.s_cInstance.m_cCamera.transform.rotation = ActionCamera.s_cInstance.m_qInitRot;
		}
	}

	/// <summary>
	/// カメラのFOVを初期化
	/// </summary>
	public static void InitFOV ()
	{
		if (ActionCamera.s_cInstance != null){
			Camera cCamera = ActionCamera.s_cInstance.m_cCamera.GetComponent<Camera>();
			if(cCamera != null){
				 cCamera.fieldOfView = ActionCamera.s_cInstance.m_fInitFOV;
			}
		}
	}

	/// <summary>
	/// 外部から入力を入れてカメラを少しだけ動かしたいときに指定
	/// ※フリック入力はしないとき用
	/// </summary>
	/// <param name="fAcceleX">外部入力X</param>
	/// <param name="fAcceleY">外部入力Y</param>
	public static void SetAccele (float fAcceleX, float fAcceleY)
	{
		if (ActionCamera.s_cInstance != null){
			ActionCamera.s_cInstance.m_vAccele.x = fAcceleX;
			ActionCamera.s_cInstance.m_vAccele.y = fAcceleY;
			// Applies the value at once with RotateTrackBall. That decays it and may zero it when
			// its length is under 1 within the first 10 drag frames.
			ActionCamera.s_cInstance.RotateTrackBall();
		}
	}

	/// <summary>
	/// 演出カメラの注視対象のポジション返す
	/// </summary>
	public static Vector3 GetTargetPos ()
	{
		if (ActionCamera.s_cInstance != null){
			// Failure mode looks at the stall and normal mode at the player; the zero vector is
			// returned when neither exists.
			if (ActionCamera.s_cInstance.m_nMode == ActionCamera.FAILURE_CUTIN_MODE)
			{
				GameObject cSushiStall = CharaManager.GetSushiStallObject();
				if (cSushiStall != null)
				{
					return cSushiStall.transform.position;
				}
			}else
			{
				CharaPlayer cPlayer = CharaManager.GetPlayerChara();
				if (cPlayer != null){
					return cPlayer.m_vPos;
				}
			}
		}
		return GlobalParam.vZero;
	}
}
