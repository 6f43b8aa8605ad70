using UnityEngine;

public class UICameraObtavex : MonoBehaviourSingleton<UICameraObtavex> {
	public enum ECAMERA_TYPE
	{
		eNORMAL,
		eOVERLAY
	}

	public enum EREQUEST_TYPE
	{
		eDEBUG_MENU,
		eAPI_MANAGER,
	}

	[SerializeField]
	UICamera m_cCameraNormal;
	[SerializeField]
	UICamera m_cCameraOverlay;

	int m_DisableFlag;

	// Use this for initialization
	void Start () {
		m_cCameraNormal.cachedCamera.clearFlags = CameraClearFlags.Depth;
	}


	public void DisableInput(ECAMERA_TYPE camType, EREQUEST_TYPE reqType, bool isDisable)
	{
		//どっち操作するか
		UICamera cam = null;
		switch(camType){
		case ECAMERA_TYPE.eNORMAL: cam = m_cCameraNormal; break;
		case ECAMERA_TYPE.eOVERLAY: cam = m_cCameraOverlay; break;
		}


		//フラグ操作
		if(isDisable){
			// Each request type owns one bit, so one feature clearing its own request never undoes
			// a request made by another.
			m_DisableFlag = BitUtil.Set(m_DisableFlag, 1 << ((int)reqType + (int)camType * 16));
		}else{
			m_DisableFlag = BitUtil.Clear(m_DisableFlag, 1 << ((int)reqType + (int)camType * 16));
		}

		// Input returns only when no request type still holds a bit, and each camera owns its
		// own 16 bits of the flag.
		cam.enabled = (0 == (m_DisableFlag & (0xFFFF << ((int)camType * 16))));
	}

	public UICamera GetNormal() { return m_cCameraNormal; }
	public UICamera GetOverlay() { return m_cCameraOverlay; }
}
