/*
 * Keeps the others menu scene object active while a request stands or while any of its ten panels,
 * such as options, gift box, information, user name input and the enemy and sushi books with their
 * detail views, reports IsExec true. EasyRequestActive(true) activates both this object and the
 * top panel, and EasyRequestActive(false) only clears the flag. Update then hides the object on
 * the first frame with no request and no panel reporting IsExec true.
 */
using UnityEngine;

public class SceneOthers : SceneObject {
    [SerializeField]
    private UIOthersTop m_cUIOthersTop = null;

    [SerializeField]
    private UIOption m_cUIOption = null;

    [SerializeField]
    private UIGiftBox m_cUIGiftBox = null;

    [SerializeField]
    private UIInformation m_cUIInformation = null;

    [SerializeField]
    private UIResourceConfirm m_cUIResourceConfirm = null;

    [SerializeField]
    private UIInputUserName m_cUIInputUserName = null;

    [SerializeField]
    private UIEnemyBook m_cUIEnemyBook = null;

    [SerializeField]
    private UIEnemyBookDetail m_cUIEnemyBookDetail = null;

    [SerializeField]
    private UISushiBook m_cUISushiBook = null;

    [SerializeField]
    private UISushiBookDetail m_cUISushiBookDetail = null;

    /// <summary>
    /// Assigned in Awake; until then EasyRequestActive has no effect.
    /// </summary>
    static SceneOthers s_cInstance = null;
    bool m_bRequestSceneActive = false;

    public static void EasyRequestActive(bool bTrue) {
        if (s_cInstance != null) {
            s_cInstance.m_bRequestSceneActive = bTrue;
            if (bTrue == true) {
                s_cInstance.gameObject.SetActive(bTrue);
                // Only the top panel is opened on request; the other panels are not touched here.
                if(s_cInstance.m_cUIOthersTop != null) {
                    s_cInstance.m_cUIOthersTop.gameObject.SetActive(bTrue);
                }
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
        // The flag is checked first, so while a request stands no panel is queried and the object
        // stays active even if every panel is idle.
        if ( !m_bRequestSceneActive ) {
            //画面が有効ならスルー
            bool bExec = false;
            // Each check returns at the first panel reporting IsExec true; null fields are
            // skipped. For example, with only the gift box busy, the top and option checks pass
            // and the return happens at the gift box.
            if(m_cUIOthersTop != null) {
                bExec = m_cUIOthersTop.IsExec();
                if(bExec == true) {
                    return;
                }
            }
            if(m_cUIOption != null) {
                bExec = m_cUIOption.IsExec();
                if(bExec == true) {
                    return;
                }
            }
            if(m_cUIGiftBox != null) {
                bExec = m_cUIGiftBox.IsExec();
                if(bExec == true) {
                    return;
                }
            }
            if(m_cUIInformation != null) {
                bExec = m_cUIInformation.IsExec();
                if(bExec == true) {
                    return;
                }
            }
            if(m_cUIResourceConfirm != null) {
                bExec = m_cUIResourceConfirm.IsExec();
                if(bExec == true) {
                    return;
                }
            }
            if(m_cUIInputUserName != null) {
                bExec = m_cUIInputUserName.IsExec();
                if(bExec == true) {
                    return;
                }
            }
            if(m_cUIEnemyBook != null) {
                bExec = m_cUIEnemyBook.IsExec();
                if(bExec == true) {
                    return;
                }
            }
            if (m_cUIEnemyBookDetail != null) {
                bExec = m_cUIEnemyBookDetail.IsExec();
                if (bExec == true) {
                    return;
                }
            }
            if (m_cUISushiBook != null) {
                bExec = m_cUISushiBook.IsExec();
                if (bExec == true) {
                    return;
                }
            }
            if (m_cUISushiBookDetail != null) {
                bExec = m_cUISushiBookDetail.IsExec();
                if (bExec == true) {
                    return;
                }
            }
            //自身を消す
            gameObject.SetActive(false);
        }
    }
}
