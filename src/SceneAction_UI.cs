/*
 * Shows and hides two groups of in-game panels through static wrappers around one registered
 * instance: a pause group (pause menu and sushi stock) and a result group of five result panels.
 * Showing a group with bOpen also asks UISceneManager to switch to the matching UI type. Each
 * frame, Update hides the pause group once neither of its panels reports IsExec true.
 */
using UnityEngine;

public class SceneAction_UI : SceneObject {
    [SerializeField] private UIPauseMenu		m_UIPauseMenu;
    [SerializeField] private UISushiStock		m_UISushiStock;
	[SerializeField] private UIResult			m_UIResult;
	[SerializeField] private UIResultSalesDetail		m_UIResultSalesDetail;
	[SerializeField] private UIResultShipmentDetail		m_UIResultShipmentDetail;
	[SerializeField] private UIResultQuestDetail		m_UIResultQuestDetail;
	[SerializeField] private UIResultLevelUpStatus		m_UIResultLevelUpStatus;

	/// <summary>
	/// Set by Awake; the static Easy methods do nothing while it is null.
	/// </summary>
	private static SceneAction_UI s_Instance = null;
	protected override void Awake() {
		// A second instance only logs an error and then replaces the first as the static target.
		if(s_Instance != null) {
			DBGLog.Error("[ERROR] SceneAction_UI is Already Instance...");
		}

		s_Instance = this;
	}

	public static void EasySetActiveUIPauseTop(bool bTrue, bool bOpen) {
		if(s_Instance != null) {
			s_Instance.SetActiveUIPauseTop(bTrue, bOpen);
		}
	}

	public void SetActiveUIPauseTop(bool bTrue, bool bOpen) {
		if(m_UIPauseMenu != null) {
			m_UIPauseMenu.gameObject.SetActive(bTrue);
		}

		if(m_UISushiStock != null) {
			m_UISushiStock.gameObject.SetActive(bTrue);
		}

		// UIChange runs only when showing with bOpen true; bTrue false just hides, whatever bOpen
		// is.
		if(bTrue == true) {
			if(bOpen == true) {
				UISceneManager.UIChange(EUI_TYPE.eUIPAUSETOP, false);
			}
		}
	}

	public static void EasySetActiveUIResult(bool bTrue, bool bOpen) {
		if(s_Instance != null) {
			s_Instance.ActiveUIResult(bTrue, bOpen);
		}
	}

	public void ActiveUIResult(bool bTrue, bool bOpen) {
		if(m_UIResult != null) {
			m_UIResult.gameObject.SetActive(bTrue);
		}

		if(m_UIResultSalesDetail != null) {
			m_UIResultSalesDetail.gameObject.SetActive(bTrue);
		}

		if(m_UIResultShipmentDetail != null) {
			m_UIResultShipmentDetail.gameObject.SetActive(bTrue);
		}

		if(m_UIResultQuestDetail != null) {
			m_UIResultQuestDetail.gameObject.SetActive(bTrue);
		}

		if(m_UIResultLevelUpStatus != null) {
			m_UIResultLevelUpStatus.gameObject.SetActive(bTrue);
		}

		if(bTrue == true) {
			if(bOpen == true) {
				UISceneManager.UIChange(EUI_TYPE.eUIRESULT, false);
			}
		}
	}
	void Update() {
        bool bRet = false;
		if (m_UIPauseMenu != null) {
            bRet = m_UIPauseMenu.IsExec();
            // Both panels are hidden together only when each reports IsExec false; if the sushi
            // stock field is null, nothing is hidden.
            if(bRet == false) {
                if (m_UISushiStock != null) {
                    bRet = m_UISushiStock.IsExec();
                    if (bRet == false) {
                        m_UISushiStock.gameObject.SetActive(false);
                        m_UIPauseMenu.gameObject.SetActive(false);
                    }
                }
            }
		}
	}
}
