/*
 * Shows a marker 1.25 units above a character's m_vPos, or hides it when given null.
 */
using UnityEngine;

public class UIQuestTargetUnit : MonoBehaviour
{
    // ターゲットアイコン
    [SerializeField]
    private UISprite m_Target;

    private const float OFFSET_Y = 1.25f;

    public void Show( CharaBase charaBase)
    {
        if(charaBase == null)
        {
            Hide();
            return;
        }

        // Vector3 is a struct, so raising the copy leaves the character's own m_vPos unchanged.
        Vector3 offset = charaBase.m_vPos;
        offset.y += OFFSET_Y;
        transform.position = offset;
        m_Target.enabled = true;
    }

    public void Hide()
    {
        m_Target.enabled = false;
    }
}
