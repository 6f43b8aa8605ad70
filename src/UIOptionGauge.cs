/*
 * Turns the horizontal position of a dragged cursor into a volume value between 0 and 1, which
 * UIOption reads every frame. Each Update clamps the position to the configured bounds and
 * recomputes the value. The press and drag callbacks do the same and also play a tick sound each
 * time the value moves far enough from the last tick.
 */
using UnityEngine;

/// <summary>
/// UIゲージ操作.
/// </summary>
public class UIOptionGauge : MonoBehaviour
{
    // 定数
    [SerializeField] private float VOLUME_MIN_POS_X = 0.0f;				// 音量カーソル位置.
	[SerializeField] private float VOLUME_MAX_POS_X = 290.0f;			// 音量カーソル位置.
	[SerializeField] private UIDragObject m_cDragObject					= null;	// ドラッグオブジェクト.
	/// <summary>
	/// Minimum value change, on the 0..1 scale, between two tick sounds.
	/// </summary>
	[SerializeField] private float GAUGE_SE_INTERVAL = 0.05f;			// ゲージが変わったときに音を鳴らす間隔.
	public float m_fGaugeValue = 0.0f;									// ゲージの値.
	/// <summary>
	/// True only from an OnDrag call until the next LateUpdate clears it.
	/// </summary>
	public bool m_bChangeValue = false;									// 値から変更されたか.
	public bool m_bPress = false;                                       // 押したか.
	public float m_fStartValue = 0.0f;									// 押したときのゲージの値を格納について.
	
	// 開始動作.
	void Start()
    {
	}
	
	// 更新.
	void Update()
    {
		// Keeps the cursor inside the bounds even when something other than a drag moves it. When
		// the cursor is not pressed, the drag object's remaining movement is cancelled, so it
		// stops pushing against the edge.
		if (transform.localPosition.x < VOLUME_MIN_POS_X) {
			transform.localPosition = new Vector3(VOLUME_MIN_POS_X, transform.localPosition.y, transform.localPosition.z);
			if( !m_bPress && m_cDragObject != null )
				m_cDragObject.CancelMovement();
		}
		if (VOLUME_MAX_POS_X < transform.localPosition.x) {
			transform.localPosition = new Vector3(VOLUME_MAX_POS_X, transform.localPosition.y, transform.localPosition.z);
			if( !m_bPress && m_cDragObject != null )
				m_cDragObject.CancelMovement();
		}
		// With bounds 0 and 290, x = 72.5 gives 0.25. The two bounds must differ for this division
		// to give a usable value.
		m_fGaugeValue = (transform.localPosition.x - VOLUME_MIN_POS_X) / (VOLUME_MAX_POS_X - VOLUME_MIN_POS_X);
		if( m_fGaugeValue < 0.0f ) {
			m_fGaugeValue = 0.0f;
		} else
		if( 1.0f < m_fGaugeValue ) {
			m_fGaugeValue = 1.0f;
		}
	}

	// 遅延更新.
	void LateUpdate()
    {
		m_bChangeValue = false;
	}

	// 押した.
	void OnPress(bool isDown)
    {
		m_bPress = isDown;	// 押したか.
		UpdateValue();		// 値の更新.
		// The tick baseline is reset to the press point, so the first sound of a new drag comes
		// only after moving the full interval from there.
		m_fStartValue = m_fGaugeValue;	// 値の取得.
	}

	// 値の更新.
	private void UpdateValue()
    {
		// ゲージ制限.
		if (transform.localPosition.x < VOLUME_MIN_POS_X) {
			transform.localPosition = new Vector3(VOLUME_MIN_POS_X, transform.localPosition.y, transform.localPosition.z);
		}
		if (VOLUME_MAX_POS_X < transform.localPosition.x) {
			transform.localPosition = new Vector3(VOLUME_MAX_POS_X, transform.localPosition.y, transform.localPosition.z);
		}
		// ゲージ座標から値の取得.
		m_fGaugeValue = (transform.localPosition.x - VOLUME_MIN_POS_X) / (VOLUME_MAX_POS_X - VOLUME_MIN_POS_X);
		if( m_fGaugeValue < 0.0f ) {
			m_fGaugeValue = 0.0f;
		} else
		if( 1.0f < m_fGaugeValue ) {
			m_fGaugeValue = 1.0f;
		}

		// ゲージが変わったときに音を鳴らす.
		float val = m_fStartValue - m_fGaugeValue;
		val = Mathf.Abs(val);
		if (val >= GAUGE_SE_INTERVAL) {
			// ゲージ音.
			SoundManager.EasyPlaySE(SoundLabel.SE.COUNT01, null, false, 0.0f);
			m_fStartValue = m_fGaugeValue;
		}
	}

	// ドラッグに反応.
	private void OnDrag(Vector2 delta)
	{
		UpdateValue();
		m_bChangeValue = true;	// ドラッグして変更された.
	}
}
