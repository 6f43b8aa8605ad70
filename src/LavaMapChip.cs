/*
 * Drives a lava material each frame with a wave height that climbs and wraps between 0 and 1, a
 * fixed offset and speed, and a squared sine pulse. All of these go to the renderer's shared
 * material, which is fetched every frame from the renderer cached in Start.
 */
using UnityEngine;

public class LavaMapChip : MonoBehaviour {

	// ブレンド強さコントロール
	
	private Material m_cLavaMaterial;//マテリアルを取得する
	
	/// <summary>
	/// Added to the wave height each frame; starting at 0.2, the height reaches about 0.99 after 79
	/// frames, then Mathf.Repeat wraps it to about 0.
	/// </summary>
	public float m_fAddHeight = 0.01f;//加算する度合いを決定する
	
	public float m_fHeightOffset = 0.1f;
	
	//0~1
	private float m_fWaveHeight = 0.2f;//加算する値
	
	// 縦揺れ
	private float m_fWaveSpeed = 1.0f;
	
	
	//0~1
	private float m_fPower = 0.0f;//現在のパワー用
	/// <summary>
	/// This is the pulse phase step, and at 0.01 per frame the squared sine repeats about every 314
	/// frames, since its period is pi.
	/// </summary>
	public float m_fAddSpeed = 0.01f;//加算する度合いを決定する
	

	// 統括するメソッド
	//
	// モデルを表示しているならモデルのデータを取得し更新する
	// モデルを表示していないならすぐに抜ける
	//
	// モデルのレンダラーを取得する
	//
	// 溶岩の高さを変更するパメータの為に足し算をしたパラメーターをセットする
	//
	// 溶岩にセットする高さをセットする
	//
	// 溶岩にセットする高さのオフセットをセットする
	// 
	// 波のはやさをセットする
	//
	//
	// 溶岩の中にあるフォングラデーション用パラメータに足し算をしたパラメーターをセットする
	//
	// 時に流れた度合いによって動きを変える
	
	private MeshRenderer m_cModel;


	// 初期化
	private void Start () 
	{
		m_cModel = gameObject.GetComponent<MeshRenderer>();
	}
	
	// 更新処理
	private void Update () 
	{
		// Start found no MeshRenderer, so there is nothing to drive.
		if (!m_cModel)
		{
			return;
		}

		m_cLavaMaterial = m_cModel.sharedMaterial;
		
		//高さを変更するパメータの為に足し算をしたパラメーターをセット
		m_fWaveHeight = Mathf.Repeat(m_fWaveHeight + m_fAddHeight, 1.0f);
		
		//パラメーター
		m_fPower += m_fAddSpeed;
		
		//溶岩にセットする高さをセット
		m_cLavaMaterial.SetFloat ("_WaveHeight",		 	m_fWaveHeight); 
		
		// 溶岩にセットする高さのオフセットをセット
		m_cLavaMaterial.SetFloat ("_WaveHeightOffset",	 	m_fHeightOffset); 
		
		// 波のはやさをセットする
		m_cLavaMaterial.SetFloat ("_WaveSpeed",		 	 	m_fWaveSpeed); 
		

		
		//　時に流れた度合いによって動きを変える
		float fPower = Mathf.Sin(m_fPower);
		// Squaring gives the shader a value from 0 to 1.
		m_cLavaMaterial.SetFloat("_AddPower",fPower * fPower);
		
	}
}
