using UnityEngine;

/*
	@class	ObjectSkull
	@brief	ドクロオブジェクト
*/
public class ObjectSkull : ObjectBase
{
	/// <summary>
	/// After StartSkull the marker stays drawn for this many seconds of GlobalParam.s_DeltaTime
	/// before LostSkull hides it.
	/// </summary>
	protected const float DISAPPER_TIME		= 60f;		//! 消去までの時間
	
	protected float m_fDisapperTimer;	//! 消去までの時間
	protected bool m_bDrawFlag = true;	//! 描画フラグ
	
	/*
		@brief	初期化
	*/
	public virtual void Start()
	{
		m_eType = EOBJECT_TYPE.eOBJECT_TYPE_SKULL;
		// Starts hidden off-map until StartSkull places it.
		LostSkull();
	}
	
	/*
		@brief	開始
	*/
	public void StartSkull(ref Vector3 vPos)
	{
		//位置設定
		transform.position = vPos;
		
		//削除タイマー
		m_fDisapperTimer = DISAPPER_TIME;
		m_bDrawFlag = true;
	}
	
	/*
		@brief	更新
	*/
	public virtual void Update()
	{
		if (m_bDrawFlag)
		{
			if (m_fDisapperTimer > 0f)
			{
				m_fDisapperTimer -= GlobalParam.s_DeltaTime;
			}
			else
			{
				LostSkull();
			}
		}
	}
	
	/*
		@brief	ドクロ状態解除
	*/
	public void LostSkull()
	{
		// Parking the marker far below the map hides it without disabling the object, so it can be
		// reused by StartSkull.
		var vPos = new Vector3(-50f, -100f, -50f);
		transform.position = vPos;
		m_bDrawFlag = false;
	}
}
