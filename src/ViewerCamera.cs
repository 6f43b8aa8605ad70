/*
 * Implements a fly camera that works while the right mouse button is held: W/S and A/D move it
 * along its own axes, and mouse motion turns it.
 */
using UnityEngine;

public class ViewerCamera : MonoBehaviour
{
	// 移動速度
	public float	MOVE_SPEED   	= 0.6f;
	// 回転速度
	public float	ROTATE_SPEED   	= 0.2f;
	
	// マウスの位置
	Vector3 m_vOldMousePos = GlobalParam.vZero;

	void Update()
	{
		Vector3	vPos;
			
		// 右ボタンを押した瞬間のマウスの位置を保存
		if(Input.GetMouseButtonDown(1))
		{
			m_vOldMousePos = Input.mousePosition;
		}
		
		if(Input.GetMouseButton(1))
		{
			vPos = this.transform.position;
			
			// カメラ移動
			if(Input.GetKey(KeyCode.W))
			{
				// W wins over S and A wins over D when both are held, because each pair uses
				// else-if, and each step is per frame rather than scaled by time.
				vPos += this.transform.forward * MOVE_SPEED;
			}else if(Input.GetKey(KeyCode.S))
			{
				vPos -= this.transform.forward * MOVE_SPEED;
			}
			if(Input.GetKey(KeyCode.A))
			{
				vPos -= this.transform.right * MOVE_SPEED;
			}else if(Input.GetKey(KeyCode.D))
			{
				vPos += this.transform.right * MOVE_SPEED;
			}
			
			this.transform.position = vPos;
			
			// カメラ回転
			Vector3 vMousePos = Input.mousePosition;
			// The delta is taken from the last frame's position, so 10 px right with ROTATE_SPEED
			// 0.2 yaws 2 degrees about world up.
			Vector3 vMoveMouse = vMousePos - m_vOldMousePos;
			vMoveMouse *= ROTATE_SPEED;
			// カメラを回転
			this.transform.Rotate( -vMoveMouse.y, 0.0f, 0.0f);
			this.transform.Rotate( Vector3.up, vMoveMouse.x, Space.World);
			// マウスの位置保存
			m_vOldMousePos = vMousePos;
		}
    }
	
	
	
}
