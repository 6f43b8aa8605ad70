/*
 * A character for UI display: it starts as a player, tints its skinned mesh, and from then on each
 * frame only advances its animation.
 */
using UnityEngine;

//----------------------------------------
// ＵＩ用クラス
//----------------------------------------
public class CharaUI : CharaPlayer
{
    public override void Start()
    {
        base.Start();

        // 着せ替え設定
        InitShaderUIChara();
    }

    /// <summary>
    /// Skips CharaPlayer's Update entirely; ActionStop(false) is re-applied each frame so the
    /// animation is never left paused.
    /// </summary>
    public override void Update()
    {
        //アニメーションを止めない
        ActionStop( false );
        UpdateAction();
    }

    //-------------------------------------
    // プレイヤーのシェーダー初期化
    //-------------------------------------
    private void InitShaderUIChara()
    {
        // スキンメッシュがなかったらつけない
        if ( m_cSkinMeshRenderer != null)
        {
            // Writes to the shared material, so every renderer using it gets the same tint.
            m_cSkinMeshRenderer.sharedMaterial.SetFloat( "_Hue",        m_cParamDB.GetHue() );
            m_cSkinMeshRenderer.sharedMaterial.SetFloat( "_Saturation", m_cParamDB.GetSaturation() );
            m_cSkinMeshRenderer.sharedMaterial.SetFloat( "_Lightness",  m_cParamDB.GetLightness() );
        }
    }
}
