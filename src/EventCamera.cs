using UnityEngine;

/// <summary>
/// イベントカメラクラス
/// </summary>
public class EventCamera : MonoBehaviour
{
	private const float m_cfCameraFildOfView = 37.85f;		// カメラの視野角（画角）
    private Transform m_mTerget;
    private Camera m_cCamera;
    private CharaBase m_cChara;
    private GameObject m_cLookAtObj;
    private CamMotionID.ECAMERA_MOTION_ID m_eMotionID = CamMotionID.ECAMERA_MOTION_ID.eMOTION_PL_SWD_WIN_CAM;
	private Vector3 m_vPos = GlobalParam.vZero;
	private Quaternion	m_qRot = GlobalParam.qIdentity;
	private bool m_bPlayFlag;
	private Camera		m_c3DUICamera	= null;		// 3D_UI用のカメラ

    public static EventCamera s_cInstance = null;

    // Use this for initialization
	void Start ()
	{
	    // Only the first instance becomes the shared one; later ones keep running but the static
	    // methods ignore them.
	    if(EventCamera.s_cInstance == null)
	    {
	        EventCamera.s_cInstance = this;
	    }
		
		//----- アニメーションの初期化 -----
		animation.Stop();
				
		//----- 見る対象の初期化 -----
		m_cLookAtObj = GameObject.Find("EvMotionLookAtObj");
		if(m_cLookAtObj != null){
			m_cLookAtObj.animation.Stop();
		}
		
		m_bPlayFlag = false;
	}
	
	/// <summary>
	/// シーンに依存する部分初期化
	/// </summary>
	public void Init ()
	{
		GameObject cCamera = GameObject.Find("Camera");
		if(cCamera != null)
		{
			m_cCamera = cCamera.GetComponent<Camera>();
			
			
			//--- 3DUI用カメラ取得 -----
			for (int i = 0; i < this.m_cCamera.transform.childCount; ++i)
			{
			if (m_cCamera.transform.GetChild(i).name == "3DUI_Camera")
				{
					m_c3DUICamera = m_cCamera.transform.GetChild(i).GetComponent<Camera>();
					break;
				}
			}
		}
		
		CharaManager cCharaManager = CharaManager.Instance;
		if (cCharaManager != null)
		{
	        m_cChara = CharaManager.GetPlayerChara();
			if (m_cChara != null && m_cChara.GetGameObject() != null)
			{
				GameObject cWork = m_cChara.GetGameObject();
		    	// The look target is the mn_c_main node under the move node of the character.
		    	this.m_mTerget = cWork.transform.Find("move");
		    	this.m_mTerget = this.m_mTerget.transform.Find("mn_c_main");
		    	// The character position and rotation are stored so motion data made around the
		    	// origin is placed and turned to match the character.
		    	this.m_vPos = cWork.transform.position;
				this.m_qRot = cWork.transform.rotation;
			}
		}
		
		m_bPlayFlag = false;
	}
	
	/// <summary>
	/// 演出を行うキャラを登録する
	/// </summary>
	/// <param name="cChara">演出を行う対象のChara</param>
	public void SetLookAtChara (CharaBase cChara)
	{
		m_cChara = cChara;
		if (m_cChara != null && m_cChara.GetGameObject() != null)
		{
			GameObject cWork = m_cChara.GetGameObject();
	    	this.m_mTerget = cWork.transform.Find("move");
	    	this.m_mTerget = this.m_mTerget.transform.Find("mn_c_main");
			this.m_vPos = cWork.transform.position;
			this.m_qRot = cWork.transform.rotation;
		}
	}

	/// <summary>
	/// 演出を行うキャラを返す
	/// </summary>
	/// <returns>演出を行う対象のChara</returns>
	public CharaBase GetLookAtChara ()
	{
		return m_cChara;
	}

	/// <summary>
	/// 演出を行うキャラを返す
	/// </summary>
	/// <returns>演出を行う対象のChara</returns>
	public static CharaBase EasyGetLookAtChara ()
	{
		if (EventCamera.s_cInstance != null)
		{
			return EventCamera.s_cInstance.m_cChara;
		}else{
			return null;
		}
	}

	/// <summary>
	/// 演出のカメラが終了してるか調べる
	/// </summary>
	public bool IsEnd (CamMotionID.ECAMERA_MOTION_ID motionID)
	{
		// Before any Play the motion is never reported as ended.
		if (!m_bPlayFlag){ return false; }
		if (CharaData.s_cInstance != null)
		{
			CamMotionData cMotion = CharaData.s_cInstance.GetCamMotionData(motionID);
			
		    if(cMotion == null)
		    {
		        // A missing motion entry can happen when the step changes before the animation
		        // ends, so it is not treated as ended.
		        Debug.Log("[WARNING] EventCamera::CamMotionData is null... [ID] " + motionID);
				//  アニメーションの再生が終わる前に、ステップが移ったときはここに来る
				//  IDが設定されていなくてNULLとなってるわけでないので、ステータスを終了状態とはしない
				return false;
		    }
			
			AnimationState xAnim = animation[cMotion.GetCamAnimName()];
			if (xAnim == null)
			{
				return false;
			}
			// The motion ends only when time reaches its length; skipping sets time to the length
			// to end it at once.
			if (xAnim.length > xAnim.time)
			{
				return false;
			}
		}
		// Without CharaData the motion counts as ended once playing.
		return true;
	}
	
	/// <summary>
	/// 自分が終了してるか調べる
	/// </summary>
	public static bool EasyIsEnd	()
	{
		// The static check also needs a look target and a character, so it returns false after
		// FinishCamera.
		if (EventCamera.s_cInstance != null && EventCamera.s_cInstance.m_mTerget != null && EventCamera.s_cInstance.m_cChara != null)
		{
			return EventCamera.s_cInstance.IsEnd(EventCamera.s_cInstance.m_eMotionID);
		}
		return false;
	}

	/// <summary>
	/// 演出の指定をする
	/// </summary>
	public void Play (CamMotionID.ECAMERA_MOTION_ID motionID)
	{
		//----- 指定の演出をセットする -----
	    if (CharaData.s_cInstance != null)//null参照例外が出てた時があったので、対策を行う
	    {
	        //----- データ取得 -----
	        CamMotionData cMotion = CharaData.s_cInstance.GetCamMotionData(motionID);
		
		    //----- 再生 -----
		    m_cLookAtObj.animation.Play(cMotion.GetCameraLookName());
		    // The camera and the look object animations are started together so they stay in step;
		    // the ID is kept for EasyIsEnd and EasySkipCamera.
		    animation.Play(cMotion.GetCamAnimName());
			this.m_eMotionID = motionID;			// 自身の再生終了確認用のステータスにモーションIDを記録させる

			m_bPlayFlag = true;

			//--- 3DUIカメラの切り替え ---
			if (m_c3DUICamera != null)
			{
				// The 3D UI camera is turned off for boss characters and on otherwise.
				bool bIsEnable = true;
				if (m_cChara != null)
				{
					//--- ボスの場合は無効にする ---
					if (m_cChara.GetMasterParam().GetBossFlag() != 0)
					{
						bIsEnable = false;
					}
				}
				m_c3DUICamera.enabled = bIsEnable;
			}
	    }
	}

	/// <summary>
	/// 終了
	/// </summary>
	public void Stop ()
	{
		//----- 再生中のキリが良いとこで停止 -----
		animation.Stop();
		m_cLookAtObj.animation.Stop();
		
		//----- 初期化 -----
		m_bPlayFlag = false;

		//--- 演出終了 ---
		if (m_c3DUICamera != null)
		{
			// Stopping always turns the 3D UI camera back on.
			m_c3DUICamera.enabled = true;
			
		}
	}

    // Update is called once per frame
	void Update ()
	{
		if (m_mTerget != null)
		{
			if (m_cChara != null)
			{
		    	// The camera follows the animated object placed around the character, and is then
		    	// turned toward the look target, so the final rotation comes from LookAt.
		    	m_cCamera.transform.position = CalcPlayPos(base.gameObject.transform.position);
		    	m_cCamera.transform.rotation = CalcPlayRot(base.gameObject.transform.rotation);
		    	// The FOV is fixed at 37.85 every frame while the cutscene runs, and InitFOV
		    	// restores the saved value after it.
		    	m_cCamera.fieldOfView = m_cfCameraFildOfView;			// カメラの視野角（画角）が突然変化すると怖いので、カメラの視野角（画角）を直接変えないようにする
		    
		    	m_mTerget.position = CalcPlayPos(m_cLookAtObj.transform.position);
		    	m_cCamera.transform.LookAt(m_mTerget);
			}
		}
	}
	
	/// <summary>
	/// エディター上で作った演出をプレイヤーの位置分足す
	/// </summary>
	private Vector3 CalcPlayPos (Vector3 vPos)
	{
		// Rotates the motion offset by the character rotation, then adds the character position.
		return (m_qRot * vPos) + m_vPos;
	}
	
	/// <summary>
	/// エディター上で作った演出をプレイヤーの角度分足す
	/// </summary>
	private Quaternion CalcPlayRot (Quaternion qRot)
	{
		return m_qRot * qRot;
	}
	
	public static void ChangePlayer(CharaPlayer cPlayer)
	{
	}
	
	/// <summary>
	/// 演出カメラ終了処理
	/// </summary>
	public static void FinishCamera	()
	{
		if (EventCamera.s_cInstance != null)
		{
			EventCamera.s_cInstance.animation.Stop();
			EventCamera.s_cInstance.m_cLookAtObj.animation.Stop();
			// Clearing the target and character stops Update from moving the camera.
			EventCamera.s_cInstance.m_mTerget = null;
			EventCamera.s_cInstance.m_cChara = null;
			EventCamera.s_cInstance.m_bPlayFlag = false;
			
			//----- カメラメイン回転を維持する -----
			//----- この回転にそぐわないものが出ると怖いので、リユースの時だけ使うようにする-----
			ActionCamera.InitRotatation();
			ActionCamera.InitFOV();
			
			//--- 演出終了 ---
			if(EventCamera.s_cInstance.m_c3DUICamera != null)
			{
				EventCamera.s_cInstance.m_c3DUICamera.enabled = true;
			}
		}
	}
	
	/// <summary>
	/// 演出カメラスキップ処理
	/// </summary>
	public static void EasySkipCamera	()
	{
		//----- 流し込んであるスキップする演出を最後に飛ばす -----
		CharaData cData = CharaData.s_cInstance;
		if (EventCamera.s_cInstance != null && cData != null)
		{
			CamMotionID.ECAMERA_MOTION_ID xMotionID = EventCamera.s_cInstance.m_eMotionID;
			CamMotionData cMotion = cData.GetCamMotionData( xMotionID );
		    if(cMotion == null)
		    {
		        Debug.Log("[WARNING] EasySkipCamera::CamMotionData is null... [" + xMotionID.ToString() + "]");
		        return;
		    }
		   	AnimationState xAnim = EventCamera.s_cInstance.animation[cMotion.GetCamAnimName()];
		   	if (xAnim != null)
		   	{
				// Setting time to the length jumps the camera and look object motions to their
				// final frames so the end check passes.
				xAnim.time = xAnim.length;
			}
			if (EventCamera.s_cInstance.m_cLookAtObj != null)
			{
		    	CamMotionData cMotion2 = CharaData.s_cInstance.GetCamMotionData( xMotionID );
	        	if (cMotion2 != null)
	        	{
	        		string strName = cMotion2.GetCameraLookName();
		   			AnimationState xAnim2 = EventCamera.s_cInstance.m_cLookAtObj.animation[strName];
		   			if (xAnim2 != null)
		   			{
						xAnim2.time = xAnim2.length;
					}
				}
			}
		}
	}

	/// <summary>
	/// 演出のカメラが動いてるか調べる
	/// </summary>
	public static bool EasyIsPlay ()
	{
		if (EventCamera.s_cInstance != null)
		{
			return EventCamera.s_cInstance.m_bPlayFlag;
		}
		return false;
	}
}
