/*
 * Animates a sea plane. Start sets a fixed height and builds a private material from either a
 * shadow shader or a non-shadow shader, and Update writes scroll offsets, wave height, textures
 * and colours to it. The MeshRenderer is looked up every frame instead of being cached, and the
 * material is assigned as its sharedMaterial before any property is set.
 */
using UnityEngine;

public class ToonWaveScroll : MonoBehaviour {

	//=====================
	// 海が波打つ
	//=====================
	
	private float m_fWaveSpeed = 0.2f ;
	
	
	// Basetextureのテクスチャを指定するためのオブジェクト
	private Material m_cSeaMaterial;
	
	//===========================
	// Shader元
	//===========================
	public Shader m_cSeaShader; 
	/// <summary>
	/// This shader is used in place of m_cSeaShader when the platform reports no shadow support.
	/// </summary>
	public Shader m_cSeaNonDepthShader; 

	// シャドウが使えるかどうか
	private bool m_bShadowFlag = true;
	
	//==============================
	// UVスクロールのパラメータ
	//==============================
	
	private float m_fWaveU;// 現在のUV取得するもの
	private float m_fWaveV;// 現在のUV取得するもの
	
	public float m_fSpeedU = 0.05f;//Uのスピード
	public float m_fSpeedV = 0.03f;//Vのスピード
	
	//======================
	
	//============================
	//波を動かすためのパラメータ
	//======================
	
	public float m_fOffsetHeight = -1.5f;
	
	
	/// <summary>
	/// This value is sent unchanged to _WaveHeight every frame.
	/// </summary>
	public float m_fWaveHeight = 1.0f;
	
	//================
	// テクスチャ情報
	//================
	public Texture m_cSeaBaseTex;
	public Texture m_cWaveTex;
	 
	public Texture m_cAddWaveTex;
	
	public Color m_fHighlightColor; 
	public Color m_fRegularColor;
	public Color m_fWaveColor;
	

	// 統括するメソッド
	//
	// 座標のオフセット値を取得して、セットする
	//
	// 海が波打つためのコントロール
	//
	// 表示しなければ抜ける
	//
	// 表示するマテリアルを取得する
	//
	// 加算されていくパラメータをセットする
	//
	// UVを取得してセットする
	//
	//テクスチャを取得してセットする
	//
	//色をセットする

	// 初期化
	void Start () 
   {
		Vector3 pos = gameObject.transform.position;
		// The height is replaced, not added to, so the y set in the scene is discarded.
		pos.y = m_fOffsetHeight;	
		gameObject.transform.position = pos;


		// シャドウが使えるならシャドウありのシェーダーに設定、無しのシェーダー設定してシャドウを消す
		m_bShadowFlag = SystemInfo.supportsShadows;
		// The material is built once here, and Update only changes its properties.
		if(m_bShadowFlag)
			m_cSeaMaterial = new Material(m_cSeaShader);
		else
			m_cSeaMaterial = new Material(m_cSeaNonDepthShader);
			
	
		
		
   }

	// 更新処理
   void Update () 
   {	
		// 表示しなければ抜ける
		MeshRenderer Sea = gameObject.GetComponent<MeshRenderer>();
		// Without a MeshRenderer the counter stops advancing, because this return comes before the
		// increment.
		if(!Sea)
			return;
		
		// 海が波打つためのコントロール
		m_fWaveSpeed += 0.01f;
		
		// Starting from 0.2, after 100 frames the counter is 1.2, giving 0.06 for U and 0.036 for
		// V.
		m_fWaveU = m_fWaveSpeed * m_fSpeedU;
		m_fWaveV = m_fWaveSpeed * m_fSpeedV; 

		// 表示するマテリアルを取得する
		Sea.sharedMaterial = m_cSeaMaterial;

		// UVセット
		m_cSeaMaterial.SetFloat ("_WaveU",		 	m_fWaveU); 
		m_cSeaMaterial.SetFloat ("_WaveV",		 	m_fWaveV); 
		// The raw counter is passed on as well as the scaled offsets.
		m_cSeaMaterial.SetFloat ("_WaveVec",		m_fWaveSpeed);
		
		// 水面がゆれるタイミング
		
		m_cSeaMaterial.SetFloat("_WaveHeight",m_fWaveHeight);
		
		
		// テクスチャセット
		m_cSeaMaterial.SetTexture ("_SeaTexture",		m_cSeaBaseTex);
		
		m_cSeaMaterial.SetTexture ("_WaveTexture",		m_cWaveTex);
		m_cSeaMaterial.SetTexture ("_AddWaveTexture",		m_cAddWaveTex);
		
		//色セット
		m_cSeaMaterial.SetColor("_HighlightColor",m_fHighlightColor);
		m_cSeaMaterial.SetColor("_RegularColor",m_fRegularColor);
		m_cSeaMaterial.SetColor("_WaveColor",m_fWaveColor);
	}

}
