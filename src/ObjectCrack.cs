/*
 * Cracked floor tiles that give way after the player stands on them. CreateGeoObject takes a grid
 * in which 2 marks a crack, keeps that grid as the live state, and creates a child part and a
 * timer for each crack cell; it must run before LateUpdate. Each LateUpdate starts a 3-second
 * countdown for the cell under the player, then ticks every active cell. At zero the cell becomes
 * 1, the effect and sound play and the part starts sinking; 0.3 seconds later the part is moved
 * away and the cell leaves the active list. While still cracking, the part shakes.
 */
using UnityEngine;
using System.Collections.Generic;


// ひび

public class ObjectCrack : ObjectGeoBase {
	private const float CRACK_TIME = 3f;			// ひびが割れるまでの猶予


	public GameObject	m_cCrackObject;				// ひびオブジェクト
	
	/// <summary>
	/// This is the array passed to CreateGeoObject itself, so the change from 2 to 1 is visible to
	/// any other holder of that array.
	/// </summary>
	private byte[,]		m_aeCrackData;				// 状態
	private int			m_nCrackPartNum;			// ひび数
	private GameObject[,]	m_acCrackPart;
	
	/// <summary>
	/// Cells whose countdown is running, in the order they were triggered.
	/// </summary>
	private List<Point>	m_asCountPoint;				// タイマー動作中の位置

	private float[,]	m_afCrackTimer;				// タイマー
	
	private int		m_nBreakEffectID;				// 壊れた時のパーティクルID
	private int		m_nBreakSEID;					// 壊れた時のSEID
	
	private void Start () {
		this.StartBase ();
		m_eType = EOBJECT_TYPE.eOBJECT_TYPE_CRACK;
	}
	
	// 更新
	public void LateUpdate (){
		if( GameParam.GetPauseFlag() == true ){
			return;
		}
		
		int nHeight = 0;
		int nWidth = 0;
		
		List<Point> asCountPoint = m_asCountPoint;
		byte[,]	aeCrackData = m_aeCrackData;
		float[,] afCrackTimer = m_afCrackTimer;

		// プレイヤー取得
		CharaPlayer	cPlayer = CharaManager.GetPlayerChara();
		if ( cPlayer != null ){
			Vector3 vWkPos = cPlayer.m_vPos;
			
			// プレイヤー座標をひび配列座標に変換
			Point	sPoint = MapManager.EasyPositionToPoint(vWkPos);
			nHeight = sPoint.height;
			nWidth = sPoint.width;
			
			// プレイヤーがひびブロックの上にいるならタイマー起動
			if ( aeCrackData[nHeight,nWidth] == 2 && afCrackTimer[nHeight,nWidth] == 0f ){
				asCountPoint.Add(sPoint);
				afCrackTimer[nHeight,nWidth] = CRACK_TIME;
			}
		}
	
		if ( asCountPoint.Count != 0 ){		// 何かひびが動作中なら
			Point	sPoint;
			Vector3 vWkPos;
			// Collects the list indices to remove after the loop.
			List<int> aRemoveIndex = new List<int>(m_nCrackPartNum);	// 消す数が分からないから、機能する全数
			GameObject[,]	acCrackPart = m_acCrackPart; 	// フィールド上のひびの配列を渡す
			
			int nMax = asCountPoint.Count;
			for( int i=0; i<nMax; i++ ){
				sPoint = asCountPoint[i];
			
				nHeight = sPoint.height;
				nWidth = sPoint.width;
				
				if ( acCrackPart[nHeight,nWidth] == null ){
					continue;
				}

				// ひび位置の時間更新
				afCrackTimer[nHeight,nWidth] -= GlobalParam.s_DeltaTime;
				
				// 割れ処理
				if ( aeCrackData[nHeight,nWidth] == 1 ){			// 割れたらタイマー終了
					// A broken cell keeps counting past zero. At -0.3, which is 0.3 seconds after
					// breaking, its part is moved to height 100 and the cell leaves the list.
					if ( afCrackTimer[nHeight,nWidth] <= -0.3f ){
						vWkPos = MapManager.EasyPointToPosition(sPoint);
						vWkPos.y = 100;
						acCrackPart[nHeight,nWidth].transform.localPosition = vWkPos;
						aRemoveIndex.Add(i);
					}	
					
				} else {											// ひび割れたら
					
					if ( afCrackTimer[nHeight,nWidth] <= 0f ){		// 割れた
						aeCrackData[nHeight,nWidth] = 1;
						
						// 壊れた時のエフェクト
						if ( m_nBreakEffectID != 0 ){
							vWkPos = MapManager.EasyPointToPosition( sPoint, true );
							vWkPos.y = 0;
							EffectManager.EasyPlayEffect( (EffectID.EEFECT_ID)m_nBreakEffectID, ref vWkPos, true, 1f );
						}
						
						// 壊れた時のＳＥ
						if ( m_nBreakSEID != 0 ){
							SoundManager.EasyPlaySE((SoundLabel.SE)m_nBreakSEID, this.gameObject, false, 0f);
						}
					}
												
				}

					
				// 描画
				if ( aeCrackData[nHeight,nWidth] == 2 ){		// ひび中なら
					// ゆれによる表現
					vWkPos = MapManager.EasyPointToPosition(sPoint);
					vWkPos.x += UnityEngine.Random.Range(-0.02f, 0.02f);	// ゆれさせる
					vWkPos.y += UnityEngine.Random.Range(-0.02f, 0.02f);	// ゆれさせる
					vWkPos.z += UnityEngine.Random.Range(-0.02f, 0.02f);	// ゆれさせる
					acCrackPart[nHeight,nWidth].transform.localPosition = vWkPos;
				} else {
					// After breaking, the part sinks 0.1 per frame in local space until it is
					// moved away.
					vWkPos = acCrackPart[nHeight,nWidth].transform.localPosition;
					vWkPos.y -= 0.1f;
					acCrackPart[nHeight,nWidth].transform.localPosition = vWkPos;
				}

			}
			int nRemoveMax = aRemoveIndex.Count;
			// Removing from the highest index down keeps the lower stored indices valid.
			for( int i=nRemoveMax-1; i>=0; i-- ){
				asCountPoint.RemoveAt( aRemoveIndex[i] );
			}
		}

	}
	
	// ひび生成
	public override void CreateGeoObject( byte[,] anGeoData ){
		
		///////////////
		// 幾何を生成 //
		///////////////
		int height = anGeoData.GetLength(0);
		int width = anGeoData.GetLength(1);
		
		m_aeCrackData = anGeoData;							// 占有データ

		m_acCrackPart = new GameObject[height,width]; 	// フィールド上のひびの配列

		if ( m_acCrackPart == null ){
			DBGLog.Print("[ERROR] ObjectCrack.CreateGeoObject() : new error...");
			return;
		}
		
		// タイマー作成
		m_afCrackTimer = new float[height,width]; 		// フィールド上のひびの配列
		if ( m_afCrackTimer == null ){
			DBGLog.Print("[ERROR] ObjectCrack.CreateGeoObject() : new error...");
			return;
		}

			
		// 作成ループ

		Quaternion vNowRot = GlobalParam.qIdentity;
		Vector3 vNowPos = GlobalParam.vZero;
		GameObject cNowObj = null;
		GameObject cPartObj = this.m_cCrackObject;

		int nWidthLoop = 0;
		int nHeightLoop = 0;
		GameObject[,]	acCrackPart = m_acCrackPart; 	// フィールド上のひびの配列
		float[,]		afCrackTimer = m_afCrackTimer;

		
		m_nCrackPartNum = 0;
		
		for( nHeightLoop = 0; nHeightLoop < height; nHeightLoop++ ){
			for ( nWidthLoop = 0; nWidthLoop < width; nWidthLoop++ ){
				
				// Only value 2 creates a part; every other cell gets a null part, which LateUpdate
				// skips.
				if ( anGeoData[nHeightLoop, nWidthLoop] == 2 ){		// ひび
					vNowPos = MapManager.EasyPointToPosition(nHeightLoop,nWidthLoop);
					// Each crack cell gets its own copy of m_cCrackObject, parented to this
					// object.
					cNowObj = (GameObject)GameObject.Instantiate(cPartObj,vNowPos,vNowRot);
					cNowObj.transform.parent = this.gameObject.transform;
					acCrackPart[nHeightLoop,nWidthLoop] = cNowObj;
					afCrackTimer[nHeightLoop,nWidthLoop] = 0f;
					m_nCrackPartNum ++;
				} else {
					acCrackPart[nHeightLoop,nWidthLoop] = null;
					afCrackTimer[nHeightLoop,nWidthLoop] = 0f;
				}
			}
		}
		
		// リストは念のため、最高値で作成
		m_asCountPoint = new List<Point>(m_nCrackPartNum);
	}
		
	/// <summary>
	/// Left empty so that each crack part stays a separate object that can shake and sink on its
	/// own.
	/// </summary>
	public override void ExecCombineMeshSet() {
		// 幾何ギミックの場合、子オブジェクトを結合されてはならない。
	}

	/// <summary>
	/// Setups the parameter.ギミックの情報を読み込んで設定を行う
	/// </summary>
	/// <param name='cGimmickData'>ギミック情報.</param>
	/// ギミック個別の固定設定
	public override void SettingParameter(MapGimmickData cGimmickData) {
		// 壊れた時のエフェクト
		m_nBreakEffectID = cGimmickData.GetEffectID();
		EffectManager.EasyRegisterEffect( (EffectID.EEFECT_ID)m_nBreakEffectID );
		
		// 壊れた時のＳＥ
		m_nBreakSEID = cGimmickData.GetSEID();
	}

	// 表示・非表示処理
	public override void SetView(bool bView) {
		if( m_acCrackPart == null) {
			return;
		}
		// ひびオブジェクトの取得
		GameObject[,]	acIngoingPart = m_acCrackPart;
		
		// オブジェクトの数を求める
		int	nBlockNumHeight = acIngoingPart.GetLength(0);
		int	nBlockNumWidth = acIngoingPart.GetLength(1);
		
		for( int j=0; j<nBlockNumHeight; j++ ){
			for( int i=0; i<nBlockNumWidth; i++ ){
				// Null cells and parts without a renderer are skipped.
				if( acIngoingPart[j,i] != null && acIngoingPart[j,i].renderer!=null) {
					// 表示設定を行う
					acIngoingPart[j,i].renderer.enabled = bView;
				}
			}
		}
	}
}
