/*
 * Makes a renderer's shared material flicker by writing a squared sine into its _BlendPower float,
 * but only on frames that pass a randomly moving threshold.
 */
using UnityEngine;

public class ElectricityBlink : MonoBehaviour {

	// ブレンド強さコントロール
	
	private Material m_cBlinkMaterial;//マテリアルを取得する
						
							//0~1
	private float m_fPower = 0.0f;//現在のパワー用

	public float m_fAddSpeed = 0.25f ;//加算する度合いを決定する
	public float m_fCountSpeed = 0.1f;//時間加算用
	

	// 時間加算用
	private float m_fTime = 0.0f;
	public float m_fRandumCount = 0.5f;
	
	// 統括するメソッド
	//
	// モデルを表示しているならモデルのデータを取得し更新する
	// モデルを表示していないならすぐに抜ける
	//
	// モデルのレンダラーを取得する
	// シェーダーの振ブレンドが符号型の数値以上なら
	// 数値の真空を計算する
	// 符号型の数値が負ならプラスに変更する
	// 符号型をデフォルト値に変更する
	//
	private MeshRenderer m_cModel;


	// 初期化
	private void Start () 
	{
		m_cModel = gameObject.GetComponent<MeshRenderer>();
	}
	
	// 更新処理
	private void Update () 
	{
		if (!m_cModel)
		{
			return;
		}

		// This is fetched every frame and is the shared material, so the write reaches every
		// object that uses it.
		m_cBlinkMaterial = m_cModel.sharedMaterial;

		m_fTime += m_fRandumCount;
		m_fPower += m_fAddSpeed;

		// With a threshold of 0.5, the blend changes only while the sine of the accumulated time
		// is above 0.5.
		if(Mathf.Sin(m_fTime) > m_fRandumCount)
		{
			float fPower = Mathf.Sin(m_fPower);

			// Squaring keeps the value between 0 and 1 whatever the sign of the sine.
			m_cBlinkMaterial.SetFloat("_BlendPower",fPower * fPower);

			// The new value also changes the next time step, because m_fRandumCount is added to
			// m_fTime each frame.
			m_fRandumCount = Random.Range (0.2f,0.7f);
			m_fAddSpeed = Random.Range (0.1f,0.25f);
		}

	}
}
