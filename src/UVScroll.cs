/*
 * Scrolls the renderer's main texture offset by a global time value multiplied by a speed for each
 * axis.
 */
using UnityEngine;

// UVスクロールコントロール
public class UVScroll : MonoBehaviour {

    //Uのスクロールスピード
    [SerializeField]
    float m_ScrollSpeedX;
 
   //Vのスクロールスピード
   [SerializeField]
    float m_ScrollSpeedY;

	// 統括するメソッド
	//
	// GlobalParam.s_Timeで時間を取得する
	//
	// x軸を時間×指定値に変更する
	//
	// y軸を時間×指定値に変更する
	// 
	// テクスチャのオフセット値にx軸のy軸値をセットする

    void Update () 
    {
         // Every instance reads the same static time.
         float t = GlobalParam.s_Time;
 
        // For example, at a time of 10 and a speed of 0.1 the U offset is 1.0.
        float ScrollValueX = t*m_ScrollSpeedX;
        float ScrollValueY = t*m_ScrollSpeedY;
 
        //マテリアルが複数ある場合はsharaedMaterialのほうがよさそう
        renderer.material.mainTextureOffset = new Vector2(ScrollValueX,ScrollValueY);
    }
}
