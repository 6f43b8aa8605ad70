/*
 * Colors eight rings around the player by how close the nearest living enemy is in each 45-degree
 * direction, and fills a gauge with the player's remaining life. While the UI is open, each frame
 * sorts enemies into sectors by their XZ angle and keeps the nearest one per sector. That distance
 * is then mapped onto three threshold colors.
 */
using UnityEngine;

public class UITrackBallRing : UIPartsBase
{
	protected const int m_nRingCount = 8;

	public Camera m_cCamera;

	[SerializeField]
	private UISprite m_PlayerGauge;

	/// <summary>
	/// Distances are expected in ascending order, each paired with the color at the same index.
	/// </summary>
	[SerializeField]
	protected float[] m_fThresholdLength = new float[3];
	//距離と色
	[SerializeField]
	protected Color[] m_fThresholdColor = new Color[3];
	[SerializeField]
	protected UISprite[] m_arrRings = new UISprite[m_nRingCount];
	[SerializeField]
	protected UISprite[] m_arrRingsAdd = new UISprite[m_nRingCount];

	// プレイヤーステータス
	CharaBase m_cCharaBase;

	/// <summary>
	/// Per sector, the nearest squared XZ distance while enemies are binned, replaced afterwards by
	/// its square root.
	/// </summary>
	protected float[] m_fEnemyLengthSquare = new float[m_nRingCount];
	protected float[] m_fAngleThreshold = new float[m_nRingCount];

	protected void Start ()
	{
		const float PI = Mathf.PI;
		const float fPI2 = PI * 2;
		float fAngle = fPI2 / m_nRingCount;
		float fAngleHalf = fAngle / 2;
		for (int i = 0; i < m_nRingCount; i++) {
			// Upper bound of sector i: 22.5 degrees plus 45 degrees per step, in radians; angles
			// past 337.5 fall back to sector 0.
			m_fAngleThreshold [i] = (fAngle * i) + fAngleHalf;
		}
	}
	
	protected void Update ()
	{
		if (GetState () != STATE.Open) {
			return;
		}

		// プレイヤーやられ判定ゲージ更新
		UpdatePlayerLife ();

		for (int i = 0; i < m_nRingCount; ++i) {
			// Reset each frame; a sector with no enemy keeps MaxValue and ends up with the last
			// color.
			m_fEnemyLengthSquare [i] = float.MaxValue;
		}

		if (CharaManager.GetPlayerGameObj() == null) {
			return;
		}

		//プレイヤーとの距離で輪に色塗ってくぜ
		Vector3 v3PlayerPos = CharaManager.GetPlayerGameObj().transform.position;
		{
			int nEnemyNum = CharaManager.GetEnemyNum ();
			for (int i = 0; i < nEnemyNum; ++i) {
				CharaEnemy cEnemy = CharaManager.GetEnemyChara (i);
				if (cEnemy.IsDead()) {
					continue;
				}
				Vector3 v3Dif = cEnemy.m_vPos - v3PlayerPos;
				//Distance借りてもSQRTやらHipotを計算してるっぽい
				float fDistance =  UtilMath.GetLengthSQXZ( ref v3Dif );

				float fAngle = Mathf.Atan2( v3Dif.z, v3Dif.x );	
				// Subtracting 90 degrees makes the +Z direction angle 0; for example, an enemy on
				// +X gives 0 - 90 + 360 = 270 degrees, which lands in sector 6 (247.5 to 292.5).
				fAngle -= 90.0f * Mathf.Deg2Rad;
				if (fAngle < 0.0f) {
					const float PI = Mathf.PI;
					const float fPI2 = PI * 2;
					fAngle += fPI2;
				}

				int nSelIndex;
				for (nSelIndex = 0; nSelIndex < m_nRingCount; ++nSelIndex) {
					if (fAngle < m_fAngleThreshold[nSelIndex]) {
						break;
					}
				}
				// Wraps angles beyond the last bound into sector 0.
				if (nSelIndex == m_nRingCount) {
					nSelIndex = 0;
				}

				//一番近い距離だけ保存しておく
				if (fDistance < m_fEnemyLengthSquare[nSelIndex]) {
					m_fEnemyLengthSquare [nSelIndex] = fDistance;
				}
			}
		}

		for (int i = 0; i < m_nRingCount; i++) {
			if (m_fEnemyLengthSquare [i] != float.MaxValue) {
				m_fEnemyLengthSquare [i] = Mathf.Sqrt(m_fEnemyLengthSquare [i]);
			}
		}

		//色設定
		Color cColor = new Color();
		for( int i = 0; i < m_nRingCount; ++i ){
			
			bool IsSet = false;
			for( int index2 = 0; index2 < 3; ++index2 ){	
				// The first threshold the distance falls within picks the band; with thresholds 5,
				// 10, 20 and a distance of 8, band 1 is picked and the color moves toward color 0
				// by the square root of (10 - 8) / (10 - 5) = 0.4, about 0.63.
				if (m_fEnemyLengthSquare[i] <= m_fThresholdLength[index2]) {
					cColor = m_fThresholdColor[index2];
					
					if( index2 != 0 ){
						float fRate = m_fThresholdLength[index2] - m_fEnemyLengthSquare[i];
						fRate /= (m_fThresholdLength[index2] - m_fThresholdLength[index2-1]);
						fRate = Mathf.Sqrt(fRate);
						cColor = Color.Lerp(cColor, m_fThresholdColor[index2 - 1], fRate);
					}

					m_arrRings[i].color = cColor;
					m_arrRingsAdd[i].color = cColor;
					IsSet = true;
					break;
				}
			}
			
			// A distance beyond every threshold gets the last color.
			if (!IsSet) {
				m_arrRings[i].color = m_fThresholdColor[2];
				m_arrRingsAdd[i].color = m_fThresholdColor[2];
			}
		}
	}

	private void UpdatePlayerLife() {
		// The player chara is fetched lazily and retried each frame until it is found.
		if (m_cCharaBase == null) {
			m_cCharaBase = CharaManager.GetPlayerChara();
		}
		if (m_cCharaBase != null) {
			// Fill is the ratio of current life to maximum life.
			m_PlayerGauge.fillAmount = ((float)m_cCharaBase.GetLife ()) / ((float)m_cCharaBase.GetLifeMax ());
		}
	}
}
