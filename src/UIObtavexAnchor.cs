#if !BATTLE_SERVER

using UnityEngine;

[ExecuteInEditMode] 
public class UIObtavexAnchor : MonoBehaviour {
	/// <summary>
	/// 垂直タイプ.
	/// </summary>
	public enum EANCHOR_V_TYPE {
		TOP = 0,
		MIDDLE,
		BOTTOM,
	}

	/// <summary>
	/// 水平タイプ.
	/// </summary>
	public enum EANCHOR_H_TYPE {
		LEFT = 0,
		CENTER,
		RIGHT,
	}

	private int	m_nScreenHeight;
	private int	m_nScreenWidth;

	[SerializeField]
	private EANCHOR_V_TYPE m_eAchorVType = EANCHOR_V_TYPE.MIDDLE;
	[SerializeField]
	private EANCHOR_H_TYPE m_eAchorHType = EANCHOR_H_TYPE.CENTER;

	/// <summary>
	/// 垂直アンカータイプ.
	/// </summary>
	public EANCHOR_V_TYPE AnchorVType {
		get {
			return m_eAchorVType;
		}
		set {
			m_eAchorVType = value;
			RefreshPosition();
		}
	}

	/// <summary>
	/// 水平アンカータイプ.
	/// </summary>
	public EANCHOR_H_TYPE AnchorHType {
		get {
			return m_eAchorHType;
		}
		set {
			m_eAchorHType = value;
			RefreshPosition();
		}
	}

	/// <summary>
	/// 初期化.
	/// </summary>
	void Awake() {
		m_nScreenHeight = Screen.height;
		m_nScreenWidth = Screen.width;
		RefreshPosition();
	}

	/// <summary>
	/// 座標更新.
	/// </summary>
	public void RefreshPosition() {
		UIRoot cRoot = GetUIRoot(transform);
		if (cRoot != null) {
			float fRate = (float)cRoot.manualHeight / (float)cRoot.manualWidth;
			float fScrRate = (float)m_nScreenHeight / (float)m_nScreenWidth;
			float fScaleY = 1;

			if (m_nScreenHeight == 0 || m_nScreenWidth == 0)
			{
				return;
			}

			fScaleY = fScrRate / fRate;
			if (fScaleY < 1.0f) {
				fScaleY = 1.0f;
			}
			float fScaleAchorV = 0.0f;
			switch (m_eAchorVType) {
			case EANCHOR_V_TYPE.MIDDLE:
				break;
			case EANCHOR_V_TYPE.TOP:
			case EANCHOR_V_TYPE.BOTTOM:
				fScaleAchorV = fScaleY * (float)cRoot.manualHeight / 2.0f;
				if (m_eAchorVType == EANCHOR_V_TYPE.BOTTOM) {
					fScaleAchorV = -fScaleAchorV;
				}
				break;
			}

			fScaleY = fRate / fScrRate;
			if (fScaleY < 1.0f) {
				fScaleY = 1.0f;
			}
			float fScaleAchorH = 0.0f;
			switch (m_eAchorHType) {
			case EANCHOR_H_TYPE.CENTER:
				break;
			case EANCHOR_H_TYPE.LEFT:
			case EANCHOR_H_TYPE.RIGHT:
				fScaleAchorH = fScaleY * (float)cRoot.manualWidth / 2.0f;
				if (m_eAchorHType == EANCHOR_H_TYPE.LEFT) {
					fScaleAchorH = -fScaleAchorH;
				}
				break;
			}

			this.transform.localPosition = new Vector3(fScaleAchorH, fScaleAchorV, 0); 
		}
	}
	
	public UIRoot GetUIRoot(Transform cTrn)
	{
		UIRoot cUIRoot = cTrn.GetComponent<UIRoot>();
		if (cUIRoot != null)
		{
			return cUIRoot;
		}
		if (cTrn.parent != null)
		{
			return GetUIRoot(cTrn.parent);
		}
		else
		{
			return null;
		}
	}
}
#endif
