/*
 * Keeps the in-game shop object active while a request stands or while any of its four panels
 * (shop, coral purchase, item purchase, age select dialog) reports IsExec true.
 */
using UnityEngine;

public class SceneInGameShop : SceneObject {
    [SerializeField]
    private UIShop m_cUIShop = null;

    [SerializeField]
    private UIShopBuyCoral m_cUIShopBuyCoral = null;

    [SerializeField]
    private UIShopBuyItem m_cUIShopBuyItem = null;
    [SerializeField]
    private UISystemDialogAgeSelect m_cUISystemDialogAgeSelect = null;

    /// <summary>
    /// Assigned in Awake before base.Awake runs; EasyRequestActive is ignored until then.
    /// </summary>
    static SceneInGameShop s_cInstance = null;
    bool m_bRequestSceneActive = false;

    protected override void Awake() {
        s_cInstance = this;
        base.Awake();
    }
    /// <summary>
    /// Passing false does not hide anything directly: the object stays visible until Update finds
    /// every assigned panel idle.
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
        // For example, after a false request while the age select dialog still reports IsExec
        // true, this returns each frame at that check, and hides the object on the first frame it
        // reports false.
        if ( !m_bRequestSceneActive ) {
            //画面が有効ならスルー
            bool bExec = false;
            if(m_cUIShop != null) {
                bExec = m_cUIShop.IsExec();
                if(bExec == true) {
                    return;
                }
            }
            if (m_cUIShopBuyCoral != null) {
                bExec = m_cUIShopBuyCoral.IsExec();
                if (bExec == true) {
                    return;
                }
            }
            if (m_cUIShopBuyItem != null) {
                bExec = m_cUIShopBuyItem.IsExec();
                if (bExec == true) {
                    return;
                }
            }
            if (m_cUISystemDialogAgeSelect != null) {
                bExec = m_cUISystemDialogAgeSelect.IsExec();
                if (bExec == true) {
                    return;
                }
            }
            //自身を消す
            gameObject.SetActive(false);
        }
	}
}
