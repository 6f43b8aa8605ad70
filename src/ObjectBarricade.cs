/*
 * A breakable barricade that reuses ObjectBreak's per-frame player range and attack checks, but
 * breaks on the first hit and opens its map cell. Its Start replaces the base one: it sets a 0.6
 * hit distance and collects the renderers of all children and of the lost parts. Update skips the
 * inherited checks while the post-damage timer runs down. ActionObject plays the configured sound
 * and effect and hides the parts. It then marks the object lost, tells MapManager to clear the
 * barricade at its start position, and disables the component and its collider.
 */
using UnityEngine;
using System.Collections.Generic;


public class ObjectBarricade : ObjectBreak {
	protected int m_nLife;					// ライフ
	protected float m_fDamagerTimer;		// 音と煙の間隔調整用タイマー
	
	public override void Start () {
		m_eType = EOBJECT_TYPE.eOBJECT_TYPE_BARRICADE;
		m_vPosition = this.transform.position;
		
		// This widens the base reach of 0.2, so the break check fires 0.4 units farther from the
		// player.
		OBJECT_HIT_DISTANCE = 0.6f;
		
		m_nLife = 65;			// 壊すのに必要な攻撃回数
		
		// 全子孫から、Renderer継承してるものを列挙
		m_acAllRenderer = this.GetComponentsInChildren<Renderer>();
		
		List<Renderer>	acWkRenderer = new List<Renderer>();
		GameObject	cWkObject = null;
		int nMax = m_acLostPart.Count;
		for( int i=0; i<nMax; i++ ){
			cWkObject = m_acLostPart[i];
			if ( cWkObject == null ){
				continue;
			}
			acWkRenderer.InsertRange(acWkRenderer.Count,cWkObject.GetComponentsInChildren<Renderer>());
		}
		m_acLostRenderer = acWkRenderer.ToArray();
	}
	
	public override void Update () {
		if ( GameParam.GetPauseFlag() == true ){
			return;
		}
		
		
		// While the timer is positive the inherited detection is skipped, so ActionObject cannot
		// fire again within 0.6 seconds.
		if( m_fDamagerTimer > 0.0f ) {
			// ダメージ後クールダウン
			m_fDamagerTimer -= GlobalParam.s_DeltaTime;
			
		} else {
			base.Update();

		}
	}
		
	// オブジェクト破壊
	public override void ActionObject( ) {
		// ライフが０ならバッキバキ
		m_nLife = 0;
		m_fDamagerTimer = 0.6f;
		
		if ( m_nLife <= 0 ){
			// SE再生
			if ( m_nBreakSEID != 0 ){
				SoundManager.EasyPlaySE((SoundLabel.SE)m_nBreakSEID, this.gameObject, true, 0f);
			}
			
			
			// エフェクト再生
			if ( m_nBreakEffectID != 0 ){
				EffectManager.EasyPlayEffect( (EffectID.EEFECT_ID)m_nBreakEffectID, ref m_vPosition, true, 1f );
			}

			int nMax = m_acLostRenderer.Length;
			for( int i = 0; i < nMax; i++ ){
				m_acLostRenderer[i].enabled = false;
			}
			
			m_eStatus = EOBJECT_STATUS.eLOST;
			m_bObjectEnable = false;
						
			// 通行フラグを進入許可にする
			MapManager cMapManager = MapManager.s_cInstance;
			if( cMapManager != null) {
				// Uses the start position recorded in Start.
				cMapManager.BreakBarricade(m_vPosition);
			}
			// バリケードの判定を消す			
			this.enabled = false;
			// Disabling the component stops Update, and disabling the collider takes the barricade
			// out of physics queries.
			this.collider.enabled = false;
		
		} else {
			// SE再生
			if ( m_nBreakSEID != 0 ){
				SoundManager.EasyPlaySE((SoundLabel.SE)m_nBreakSEID, this.gameObject, true, 0f);
			}
		}
		
	}
	
	/// <summary>
	/// Setups the parameter.ギミックの情報を読み込んで設定を行う
	/// </summary>
	/// <param name='cGimmickData'>ギミック情報.</param>
	/// ギミック個別の固定設定
	public override void SettingParameter(MapGimmickData cGimmickData) {
		
		// Gimmickデータがあったら設定を行う
		if(cGimmickData!=null) {
			
			// 回転指定
			int	eRotate = cGimmickData.GetRotate();
			switch(eRotate) {
			case (int)EOBJECT_ROTATE.eROTATE_RANDOM: {			// ランダムで回転させる
					// 回転量を求める
					Quaternion vRot = Quaternion.Euler(0.0f, Random.Range(0.0f, 360.0f), 0.0f);
					// 全ての部品を回転させる
					int nMax = m_acLostPart.Count;
					for( int i=0; i<nMax; i++ ){
						if ( m_acLostPart[i] == null ){
							continue;
						}
						m_acLostPart[i].transform.rotation = vRot;
					}
				}break;
			case (int)EOBJECT_ROTATE.eROTATE_RIGHT_ANGLE: {		// 直角方向に回転
					// With integer arguments Random.Range excludes the upper bound, so nRot is 0
					// to 3 and the yaw is 0, 90, 180 or 270 degrees. Every part gets the same
					// world rotation.
					int nRot = Random.Range(0, 4);	// 追加で回転する角度を求める
					Quaternion vRot = Quaternion.Euler(0.0f, 90.0f*nRot, 0.0f);
					// 全ての部品を回転させる
					int nMax = m_acLostPart.Count;
					for( int i=0; i<nMax; i++ ){
						if ( m_acLostPart[i] == null ){
							continue;
						}
						m_acLostPart[i].transform.rotation = vRot;
					}
				}break;
			}
				
			// 色指定
			Vector3	vHSVColor;
			cGimmickData.GetHSVColor(out vHSVColor);			
			// 見た目部分に色の設定を行う
			Renderer cRenderer = this.gameObject.GetComponentInChildren<Renderer>();
			if( cRenderer != null) {
				Material cMaterial = cRenderer.sharedMaterial;
				if( cMaterial !=null) {
					cMaterial.SetFloat("_Hue", vHSVColor.x);
					cMaterial.SetFloat("_Saturation", vHSVColor.y);
					cMaterial.SetFloat("_Lightness", vHSVColor.z);
				}
			}
			
			// 壊れた時のエフェクト
			m_nBreakEffectID = cGimmickData.GetEffectID();
			// The break effect is registered here so ActionObject can play it later.
			EffectManager.EasyRegisterEffect( (EffectID.EEFECT_ID)m_nBreakEffectID );
			
			// 壊れた時のＳＥ
			m_nBreakSEID = cGimmickData.GetSEID();
		}
		
	}
	
}
