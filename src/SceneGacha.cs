/*
 * Keeps the gacha scene object alive while it is requested or while any of its three gacha panels
 * reports IsExec true, and deactivates it otherwise.
 */
using UnityEngine;

public class SceneGacha : SceneObject {
    [SerializeField]
    private UIGachaTop m_cUIGachaTop = null;

    [SerializeField]
    private UICharaGacha m_cUICharaGacha = null;

    [SerializeField]
    private UISkillGacha m_cUISkillGacha = null;

    static SceneGacha s_cInstance = null;
    bool m_bRequestSceneActive = false;

    protected override void Awake() {
        s_cInstance = this;
        base.Awake();
    }
    /// <summary>
    /// True sets the request flag and activates the object; false only clears the flag, leaving
    /// Update to deactivate it once no panel reports IsExec true.
    /// </summary>
    public static void EasyRequestActive(bool bTrue) {
        if (s_cInstance != null) {
            s_cInstance.m_bRequestSceneActive = bTrue;
            if (bTrue == true) {
                s_cInstance.gameObject.SetActive(bTrue);
            }
        }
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
    void Update () {
        // Panels are checked in order and the first true IsExec returns early; null fields are
        // skipped, so with all three null the object is hidden on the first frame after the
        // request is cleared.
        if ( !m_bRequestSceneActive ) {
            //画面が有効ならスルー
            bool bExec = false;
            if(m_cUIGachaTop != null) {
                bExec = m_cUIGachaTop.IsExec();
                if(bExec == true) {
                    return;
                }
            }
            if (m_cUICharaGacha != null) {
                bExec = m_cUICharaGacha.IsExec();
                if (bExec == true) {
                    return;
                }
            }
            if(m_cUISkillGacha != null) {
                bExec = m_cUISkillGacha.IsExec();
                if(bExec == true) {
                    return;
                }
            }
            //自身を消す
            gameObject.SetActive(false);
        }
	}
}
