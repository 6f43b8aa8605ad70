/*
 * Keeps the status scene object active while a request stands or while any of its ten panels for
 * skills, weapons and characters (detail, equip, sell, upgrade, character detail and change)
 * reports IsExec true. A static request, made through the instance registered in Awake, turns the
 * object on, and clearing the request lets Update turn it off once all assigned panels are idle.
 */
using UnityEngine;

public class SceneStatus : SceneObject {
    [SerializeField]
    private UISkillDetail m_cUISkillDetail = null;

    [SerializeField]
    private UISkillEquip m_cUISkillEquip = null;

    [SerializeField]
    private UIWeaponEquip m_cUIWeaponEquip = null;

    [SerializeField]
    private UIWeaponDetail m_cUIWeaponDetail = null;

    [SerializeField]
    private UISkillSell m_cUISkillSell = null;

    [SerializeField]
    private UIWeaponSell m_cUIWeaponSell = null;

    [SerializeField]
    private UISkillUpgrade m_cUISkillUpgrade = null;

    [SerializeField]
    private UIWeaponUpgrade m_cUIWeaponUpgrade = null;

    /// <summary>
    /// Holds a UICharaDetail, so the player character detail view is polled like the other panels.
    /// </summary>
    [SerializeField]
    private UICharaDetail m_cUIPlayerCharaDetail = null;

    [SerializeField]
    private UICharaChange m_cUICharaChange = null;

    static SceneStatus s_cInstance = null;
    bool m_bRequestSceneActive = false;

    protected override void Awake() {
        s_cInstance = this;
        base.Awake();
    }
    /// <summary>
    /// Only this object is activated; no child panel is switched on here.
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
    /// <summary>
    /// Because Unity does not call Update on an inactive object, once hidden this check stops
    /// running until the object is activated again.
    /// </summary>
    void Update() {
        // The ten checks run in field order and stop at the first true IsExec; for example, with
        // only the weapon sell panel busy, six panels are queried before the early return.
        if ( !m_bRequestSceneActive ) {
            //画面が有効ならスルー
            bool bExec = false;
            if(m_cUISkillDetail != null) {
                bExec = m_cUISkillDetail.IsExec();
                if(bExec == true) {
                    return;
                }
            }
            if(m_cUISkillEquip != null) {
                bExec = m_cUISkillEquip.IsExec();
                if(bExec == true) {
                    return;
                }
            }
            if(m_cUIWeaponEquip != null) {
                bExec = m_cUIWeaponEquip.IsExec();
                if(bExec == true) {
                    return;
                }
            }
            if(m_cUIWeaponDetail != null) {
                bExec = m_cUIWeaponDetail.IsExec();
                if(bExec == true) {
                    return;
                }
            }
            if(m_cUISkillSell != null) {
                bExec = m_cUISkillSell.IsExec();
                if(bExec == true) {
                    return;
                }
            }
            if(m_cUIWeaponSell != null) {
                bExec = m_cUIWeaponSell.IsExec();
                if(bExec == true) {
                    return;
                }
            }
            if(m_cUISkillUpgrade != null) {
                bExec = m_cUISkillUpgrade.IsExec();
                if(bExec == true) {
                    return;
                }
            }
            if(m_cUIWeaponUpgrade != null) {
                bExec = m_cUIWeaponUpgrade.IsExec();
                if(bExec == true) {
                    return;
                }
            }
            if(m_cUIPlayerCharaDetail != null) {
                bExec = m_cUIPlayerCharaDetail.IsExec();
                if(bExec == true) {
                    return;
                }
            }
            if (m_cUICharaChange != null) {
                bExec = m_cUICharaChange.IsExec();
                if (bExec == true) {
                    return;
                }
            }
            //自身を消す
            gameObject.SetActive(false);
        }
    }
}
