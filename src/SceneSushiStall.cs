/*
 * Keeps the sushi stall scene object active while a request stands or while any of its four panels
 * (top, weapon, change, color) reports IsExec true, and deactivates it otherwise.
 */
using UnityEngine;

public class SceneSushiStall : SceneObject {
    [SerializeField]
    private UISushiStallTop m_cUISushiStallTop = null;

    [SerializeField]
    private UISushiStallWeapon m_cUISushiStallWeapon = null;

    [SerializeField]
    private UISushiStallChange m_cUISushiStallChange = null;

    [SerializeField]
    private UISushiStallColor m_cUISushiStallColor = null;

    /// <summary>
    /// Registered in Awake; if several instances wake, the last one becomes the target of
    /// EasyRequestActive.
    /// </summary>
    static SceneSushiStall s_cInstance = null;
    bool m_bRequestSceneActive = false;

    /// <summary>
    /// With true, sets the flag and activates the object; with false, only clears the flag.
    /// </summary>
    public static void EasyRequestActive(bool bTrue) {
        if (s_cInstance != null) {
            s_cInstance.m_bRequestSceneActive = bTrue;
            if (bTrue == true) {
                s_cInstance.gameObject.SetActive(bTrue);
            }
        }
    }

    protected override void Awake() {
        s_cInstance = this;
        base.Awake();
    }

    /// <summary>
    /// Sceneが有効になった
    /// </summary>
    public override void OnEnableScene() {
    }
    /// <summary>
    /// Sceneが無効になった
    /// </summary>
    public override void OnDisableScene() {
    }
    // Update is called once per frame
    void Update() {
        // With the flag cleared and, say, the color panel reporting IsExec true, the first three
        // checks pass and the fourth returns; on the first frame it reports false, the object
        // deactivates itself.
        if ( !m_bRequestSceneActive ) {
            //画面が有効ならスルー
            bool bExec = false;
            if(m_cUISushiStallTop != null) {
                bExec = m_cUISushiStallTop.IsExec();
                if(bExec == true) {
                    return;
                }
            }
            if(m_cUISushiStallWeapon != null) {
                bExec = m_cUISushiStallWeapon.IsExec();
                if(bExec == true) {
                    return;
                }
            }
            if(m_cUISushiStallChange != null) {
                bExec = m_cUISushiStallChange.IsExec();
                if(bExec == true) {
                    return;
                }
            }
            if (m_cUISushiStallColor != null) {
                bExec = m_cUISushiStallColor.IsExec();
                if (bExec == true) {
                    return;
                }
            }
            //自身を消す
            gameObject.SetActive(false);
        }
    }
}
