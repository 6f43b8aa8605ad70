/*
 * Shows a floating HP gauge or a found icon above the territory point nearest the player. Each
 * frame Update asks ObjectManager for the nearest point. If that point is new and has strength 2
 * or 3, the gauge moves above it, caches its life and hides all three sprites. After that, on
 * strength 1 or 3 a change in life shows the gauge for m_fHide_sec seconds, and on strength 2 the
 * found icon follows GetFind. The cached m_nLife is what detects damage, so it is reset whenever
 * the target changes.
 */
using UnityEngine;

public class UIHouseGauge : MonoBehaviour {

    //! HPゲージの画像
    [SerializeField]
    private UISprite m_Gauge;

    //! ゲージ背景の画像
    [SerializeField]
    private UISprite m_GaugeBack;

    //! 発見アイコン
    [SerializeField]
    private UISprite m_Find;

    //! ゲージ、アイコンの表示位置
    private Vector3 m_vPos;

    //! 対象の縄張りポイントの参照
    private ObjectStrongPoint m_cTargetPoint;

    //! 縄張りポイントのHP
    private int m_nLife;

    //! 表示時間
    private float m_fTime;

    //! ゲージ隠れるまで時間
    [SerializeField]
    private float m_fHide_sec = 5.0f;

    //! Y軸オフセット
    [SerializeField]
    private float m_fOffsetY = 2.0f;

    //! Use this for initialization
    private void Start () 
    {
        // Gauge and background start hidden and appear only after the target's life changes.
        m_Gauge.enabled = false;
        m_GaugeBack.enabled = false;
    }

    //! Update is called once per frame
    private void Update () 
    {
        // 最も近い縄張りポイントを見つける
        CharaPlayer pcChara = CharaManager.GetPlayerChara();
		if(pcChara != null && ObjectManager.s_cInstance != null)
		{
	        ObjectStrongPoint newPoint = ObjectManager.s_cInstance.GetNearestStrongPoint(ref pcChara.m_vPos);
	        // Retargeting needs a different, non-null point with strength 2 or 3, so a nearer
	        // strength-1 point never replaces the current target.
	        if (m_cTargetPoint != newPoint && newPoint != null)
	        {
	            // 前回と別のものが見つかれば、UIを表示
	            if (newPoint.m_nStrength == 3 || newPoint.m_nStrength == 2)
	            {
	                m_cTargetPoint = newPoint;
	                if (m_cTargetPoint != null)
	                {
	                    // The world position is copied and lifted by m_fOffsetY, 2 by default,
	                    // before this object is moved there.
	                    m_vPos = m_cTargetPoint.transform.position;
	                    m_vPos.y += m_fOffsetY; // Y軸オフセット
	                    this.transform.position = m_vPos;
	                    // HP更新
	                    m_nLife = m_cTargetPoint.GetLife();
	                    // 非表示
	                    m_fTime = 0.0f;
	                    m_Gauge.enabled = false;
	                    m_GaugeBack.enabled = false;
	                    m_Find.enabled = false;
	                }
	            }

	        }
		}

        // 表示時間に合わせて、HPゲージを表示させる
        if (m_cTargetPoint != null)
        {
            // Strength is read from the target every frame, so this branch also covers a target
            // whose strength has since changed to 1.
            if (m_cTargetPoint.m_nStrength == 1 || m_cTargetPoint.m_nStrength == 3)
            {
                // A life different from the cached value restarts the timer at m_fHide_sec. With
                // the default of 5, the gauge stays up until 5 seconds after the last change.
                if (m_nLife != m_cTargetPoint.GetLife())
                {
                    if (!m_Gauge.enabled)
                    {
                        m_Gauge.enabled = true;
                        m_GaugeBack.enabled = true;
                    }
                    m_fTime = m_fHide_sec;
                }
                if (m_fTime > 0.0f)
                {
                    // 時間表示
                    m_fTime -= GlobalParam.s_DeltaTime;
                    m_nLife = m_cTargetPoint.GetLife();
                    // Both operands are cast to float so the division is not truncated. For
                    // example, 30 life of 120 gives a fill of 0.25.
                    m_Gauge.fillAmount = (float)m_nLife / (float)m_cTargetPoint.GetLifeMax();
                }
                else
                {
                    // ゲージ非表示
                    m_Gauge.enabled = false;
                    m_GaugeBack.enabled = false;
                }

            }
            // 発見状態では発見マークを表示する
            else if (m_cTargetPoint.m_nStrength == 2)
            {
                // The icon tracks GetFind every frame while the target has strength 2.
                m_Find.enabled = m_cTargetPoint.GetFind();
            }
        }

    }
}
