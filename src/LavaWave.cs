/*
 * Animates a lava plane by giving its renderer a private material and pushing scroll, wave,
 * texture and colour inputs to it every frame. Start moves the object to a fixed height, caches
 * the MeshRenderer and builds the material from one of two shaders, chosen by shadow support.
 * Update swings an amplitude between a minimum and a maximum, advances a scroll counter and then
 * assigns the material as sharedMaterial before writing its properties. Update relies on the
 * material Start created.
 */
using UnityEngine;

public class LavaWave : MonoBehaviour {

	//=====================
	// 溶岩が波打つ
	//=====================
	
	private float m_fWaveSpeed = 0.2f ;
	
	
	// Basetextureのテクスチャを指定するためのオブジェクト
	private Material m_cLavaMaterial;
	
	//===========================
	// Shader元
	//===========================
	public Shader m_cLavaShader; 
	/// <summary>
	/// This shader is used in place of m_cLavaShader when the platform reports no shadow support.
	/// </summary>
	public Shader m_cLavaNonDepthShader; 

	// シャドウが使えるかどうか
	private bool m_bShadowFlag = true;
	
	//==============================
	// UVスクロールのパラメータ
	//==============================
	
	private float m_fWaveU;// 現在のUV取得するもの
	private float m_fWaveV;// 現在のUV取得するもの
	
	public float m_fSpeedU = 0.05f;//Uのスピード
	public float m_fSpeedV = 0.03f;//Vのスピード
	
	
	private float m_fAddSpeed;//加算するスピード
	//======================
	
	//============================
	//波を動かすためのパラメータ
	//======================
	
	public float m_fOffsetHeight = -1.5f;
	 
	//================
	// テクスチャ情報
	//================
	public Texture m_cSeaBaseTex;
	public Texture m_cWaveTex;
	 
	public Texture m_cAddWaveTex;
	
	public Color m_fHighlightColor; 
	public Color m_fRegularColor;
	public Color m_fWaveColor;
	
	
	public float m_fAddPawerMax = 8.5f;
	public float m_fAddPawerMin = 5.5f;
	private float m_fAddPawer = 1.5f;
	private float m_fAddVec = 0.01f;

	// 統括するメソッド
	//
	// 座標のオフセット値を取得して、セットする
	//
	// 溶岩が波打つためのコントロール
	//
	// 0~1の値に拡張する
	// 
	// 表示しなければ抜ける
	//
	// 1ずつ加算されていくので変数に格納する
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
	private void Start ()
	{
		Vector3 pos = gameObject.transform.position;
		// The height is replaced, not added to, so the y set in the scene is discarded.
		pos.y = m_fOffsetHeight;	
		gameObject.transform.position = pos;
	
		m_cLavaPlane = gameObject.GetComponent<MeshRenderer>();	
		
		// UVスクロールパラメータの初期化
		
		// 振りパラメーター
		m_fAddPawer = m_fAddPawerMin;
		
		// シャドウが使えるならシャドウありのシェーダーに設定、無しのシェーダー設定してシャドウを消す
		m_bShadowFlag = SystemInfo.supportsShadows;
		// The material is built once here, and Update only changes its properties.
		if(m_bShadowFlag)
			m_cLavaMaterial = new Material(m_cLavaShader);
		else
			m_cLavaMaterial = new Material(m_cLavaNonDepthShader);
			
	
		
		
	}
	
	/// <summary>
	/// The amplitude is computed before the renderer check, so it keeps swinging without a
	/// renderer. The sine is mapped from -1..1 to 0..1, so with 5.5 and 8.5 the result is 5.5 at
	/// sin -1, 7.0 at sin 0 and 8.5 at sin 1.
	/// </summary>
	private void Update () 
	{
		
		// 溶岩が波打つためのコントロール
		m_fAddSpeed += m_fAddVec;
		
		// 0~1の値に拡張してから振る
		m_fAddPawer = m_fAddPawerMin + (m_fAddPawerMax - m_fAddPawerMin) * (Mathf.Sin(m_fAddSpeed) * 0.5f + 0.5f);
		
		
		// 表示しなければ抜ける
		if(!m_cLavaPlane)
		{
			return;
		}
		
		// Starting from 0.2, after 100 frames the counter is 1.2, giving 0.06 for U and 0.036 for
		// V.
		m_fWaveSpeed += 0.01f;
		
		m_fWaveU = m_fWaveSpeed * m_fSpeedU;
		m_fWaveV = m_fWaveSpeed * m_fSpeedV; 

		// 表示するマテリアルを取得する
		m_cLavaPlane.sharedMaterial = m_cLavaMaterial;

		// UVセット
		m_cLavaMaterial.SetFloat ("_WaveU",		 	m_fWaveU); 
		m_cLavaMaterial.SetFloat ("_WaveV",		 	m_fWaveV); 
		// The raw counter is passed on as well as the scaled offsets.
		m_cLavaMaterial.SetFloat ("_WaveVec",		m_fWaveSpeed);
		
		// 水面がゆれるタイミング
		
		m_cLavaMaterial.SetFloat("_AddPawer",m_fAddPawer);
		
		
		// テクスチャセット
		m_cLavaMaterial.SetTexture ("_SeaTexture",		m_cSeaBaseTex);
		
		// The textures and colours are sent again every frame, so changes made in the inspector
		// show while the game runs.
		m_cLavaMaterial.SetTexture ("_WaveTexture",		m_cWaveTex);
		m_cLavaMaterial.SetTexture ("_AddWaveTexture",		m_cAddWaveTex);
		
		//色セット
		m_cLavaMaterial.SetColor("_HighlightColor",m_fHighlightColor);
		m_cLavaMaterial.SetColor("_RegularColor",m_fRegularColor);
		m_cLavaMaterial.SetColor("_WaveColor",m_fWaveColor);
	}
	/// <summary>
	/// This is cached in Start, and while it is null Update skips every material write.
	/// </summary>
	private MeshRenderer m_cLavaPlane;

}
