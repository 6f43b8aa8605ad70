/**
 * @file UIPredationTarget.cs
 * @brief 狩猟ターゲット管理UIクラス
 */

using UnityEngine;

/**
 * @brief 狩猟ターゲット管理UIクラス
 */
public class UIPredationTarget : MonoBehaviour {

    //! ターゲットオブジェ
	[SerializeField]
	private UIPredationTargetUnit[] m_TargetUnits;
	
    /**
     * @brief 初期化
     */
	public void Init()
	{
	}

    /**
     * @brief 空のターゲットユニットを探して取得
     * @return   なし、見つかったユニット
     */
    public UIPredationTargetUnit GetHideUnit()
    {
        //! 未使用中のUnitを探索して表示開始
        for (int i = 0; i < m_TargetUnits.Length; i++)
        {
            // The first hidden unit is reused; returns null when every unit is showing.
            if (m_TargetUnits[i].GetEnable() == false)
            {
                return m_TargetUnits[i];
            }
        }
        //! 空が無ければ取れない
        return null;
    }
}
