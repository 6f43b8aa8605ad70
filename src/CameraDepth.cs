/*
 * Asks the attached camera to render a depth texture, set again every frame.
 */
using UnityEngine;

public class CameraDepth : MonoBehaviour {

	// 統括するメソッド
	//
	// カメラやマテリアル情報で深度を取得するように変更します。 

   void Start () 
   {
      
   }

   void Update () 
   {
      camera.depthTextureMode = DepthTextureMode.Depth; 
   }
}
