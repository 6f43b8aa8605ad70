/**
 * @file UIPredationTargetUnit.cs
 * @brief 狩猟ターゲット表示用クラス
 */

using UnityEngine;

/**
 * @brief 狩猟ターゲット表示用クラス
 */
public class UIPredationTargetUnit : MonoBehaviour {

    //! UI表示に必要なスプライト
	[SerializeField]
	private UISprite m_Target;
    //! 表示してからの経過時間
	private float m_fTime;
    //! 敵のY座標にプラスする表示用のオフセット
    private const float OFFSET_Y = 1.25f;	
	/**
     * @brief 初期化
     */
	public void Start () 
	{
		Hide();
	}

    /**
     * @brief 表示開始
     * @param vPos 表示地点
     * @param fTime 表示時間
     */
	public void Show(ref Vector3 vPos,float fTime)
	{
		// Copy so the caller's vector is not moved by the offset despite being passed by ref.
		Vector3 vTmp = vPos;
		vTmp.y += OFFSET_Y;
		transform.position = vTmp;
		m_fTime = fTime;
        m_Target.enabled = true;
	}

    /**
     * @brief 更新
     */
	public void Update () 
	{
        // The countdown freezes while paused, so the mark stays up.
        if (GameParam.GetPauseFlag())
        {
            return;
        }
		//! 表示時刻になったら除去
		if(m_fTime > 0f)
		{
			m_fTime -= GlobalParam.s_DeltaTime;
			// A time of zero or less at Show never hides the mark through this countdown.
			if(m_fTime <= 0f)
				Hide();
		}
	}

    /**
     * @brief 表示終了
     */
	public void Hide()
	{
        //! 敵マークの非表示
        m_Target.enabled = false;
	}

    /**
     * @brief 表示されているか取得
     * return true 表示中 false 非表示
     */
    public bool GetEnable()
    {
        // Being visible is the only "in use" flag that GetHideUnit checks.
        return m_Target.enabled;
    }
	
}
