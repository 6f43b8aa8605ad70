/*
 * Animates sushi flying from a drop point to the stall; on arrival, each piece is added to the
 * stall's stock through GameParam. The sprite slots form a ring buffer: AddSushi writes at
 * m_nAddIndex, and Update walks the m_nCount live slots from oldest to newest. Arrived pieces are
 * handed over one at a time with a short pause between them so the pickup sound does not overlap.
 * When every slot is busy, a new piece goes straight to the stall.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISushiStallSupply : UIPartsBase {
	protected const float		m_fMoveTime = 0.8f;
	[SerializeField]
	protected List<UISprite>	m_cSprite = new List<UISprite>();

	protected List<ActionFood>	m_acFood = new List<ActionFood>();
	/// <summary>
	/// Seconds each slot has been in flight.
	/// </summary>
	protected List<float>		m_fTime = new List<float>();

	protected List<Vector3>		m_vStartPos = new List<Vector3>();
	protected List<Vector3>		m_vEndPos = new List<Vector3>();
	protected List<Vector3>		m_vInterPos = new List<Vector3>();
	protected Vector3			m_vHidePos = new Vector3( 0.0f, -50.0f, 0.0f);

	protected int				m_nAddIndex = 0;
	/// <summary>
	/// Number of slots in flight or waiting for handover; these are the m_nCount slots just before
	/// m_nAddIndex.
	/// </summary>
	protected int				m_nCount = 0;

	/// <summary>
	/// Shared countdown between handovers, reset to 0.2 seconds after each one.
	/// </summary>
	protected float				m_fWaitTime = 0.2f;

	protected uint				m_unSound = 0;			//SE再生で返ったID格納しておく

	protected bool				m_bAllHide = false;		//Hideできているかどうか

	protected void Start(){

		for( int i=0;i<transform.childCount;i++ ){
			m_cSprite.Add(transform.GetChild(i).GetComponent<UISprite>() );
		}

		// Capacities are set first; each list is then filled with one entry per sprite so every
		// slot can be indexed.
		m_fTime.Capacity		= m_cSprite.Count;		//寿司が飛んでいる時間が 0.8 秒固定
		m_vStartPos.Capacity	= m_cSprite.Count;		//寿司の開始位置
		m_vEndPos.Capacity		= m_cSprite.Count;		//寿司の終了位置
		m_vInterPos.Capacity	= m_cSprite.Count;		//寿司の経由地点
		m_acFood.Capacity		= m_cSprite.Count;

		m_fWaitTime				= 0.2f;					//SEが被ってほしくないので、ちょっと待つ

		for( int i=0;i<m_cSprite.Count;i++ ){
			m_fTime.Add( 0.0f );
			m_vStartPos.Add( GlobalParam.vZero );
			m_vEndPos.Add( GlobalParam.vZero );
			m_vInterPos.Add( GlobalParam.vZero );

			//間を空けたインスタンスを生成しておく
			m_acFood.Add( new ActionFood() );
		}
	}

	void Update () {

		if (GameParam.GetPauseFlag ()) {
			return;
		}

		// Once nothing is in flight, every sprite is moved off screen a single time; AddSushi
		// clears the flag.
		if (m_nCount <= 0 && !m_bAllHide) {
			AllHide ();
			m_bAllHide = true;
		}

		// Handed-over slots are counted here and subtracted from m_nCount after the loop; they are
		// always the oldest, so shrinking the count drops them from the window.
		int nHitCount = 0;		// 当たった数

		for(int i = m_nCount-1;i >= 0;i-- ){
			// Counts back from the newest slot: with 4 slots, m_nAddIndex 1 and m_nCount 3, i = 2,
			// 1, 0 gives slots 2, 3, 0, so the oldest slot is handled first.
			int index = ( m_nAddIndex-1-i + m_cSprite.Count )%m_cSprite.Count;
			m_fTime[index] += GlobalParam.s_DeltaTime;

			//たどり着いた時に板前さんに加算して、寿司を消す
			if( m_fTime[index] >= m_fMoveTime ){
				// Only slots that have arrived decrement the shared wait, so after one handover
				// the next arrival waits about another 0.2 seconds.
				m_fWaitTime -= GlobalParam.s_DeltaTime;
				if( m_fWaitTime < 0.0f ){
					//イメージを消して
					m_cSprite[index].enabled = false;
					//DisableインスタンスがVector3を返さないので仕方なく直接代入
					m_cSprite[index].transform.position = m_vHidePos;
					//板前が取ったようにして、板前側のストックに加算
					GameParam.AddSushiStallFoodNum( m_acFood[index].m_nID, 1, m_acFood[index].m_bBossDrop );

					++nHitCount;
					
					//音再生
					//音の再生で帰るIDが前回の再生で返ってきた物と同じだと再生されない
					//なのでいったん消してあげる。ただ、フェードアウト掛けていると音が残るから変...と思いきや、何故か音が消える
					if( m_unSound != 0 ){
						SoundManager.EasyStopSE(m_unSound);
					}
					m_unSound = SoundManager.EasyPlaySE (SoundLabel.SE.GET01);
						
					//削ったら次の出現時間まで待機時間を差し込む
					m_fWaitTime = 0.2f;
				}
			} else {
				// Flight progress from 0 to 1; for example, 0.4 seconds in gives 0.5.
				float fTimeRate = m_fTime[index]/m_fMoveTime;

				//スタート地点とゴール地点のベクトルを取って補完
				Vector3 vPos = Vector3.Lerp(m_vStartPos[index],m_vEndPos[index],fTimeRate);
				// The sine adds an arc that peaks 2 units high at mid-flight; at a rate of 0.5,
				// the lift is 2 and the scale below is 0.225.
				vPos.y += Mathf.Sin(Mathf.PI * fTimeRate) * 2.0f;

				m_cSprite[index].transform.position = vPos;

				//0.3f から 0.15f になるようにサイズ変異
				m_cSprite[index].transform.localScale = GlobalParam.vOne * (0.3f - (fTimeRate * 0.15f));
			}
		}

		//ヒットさせた分を引く
		m_nCount -= nHitCount;
	}

	/// <summary>
	/// 寿司を追加する
	/// </summary>
	/// <param name="SushiID">Sushi I.</param>
	/// <param name="BossDrop">If set to <c>true</c> boss drop.</param>
	/// <param name="vPos">V position.</param>
	/// <param name="vEnd">V end.</param>
	public void AddSushi(int SushiID, bool bBossDrop, Vector3 vPos, Vector3 vEnd) {

		//配列Max以上に投げられた時は即座に板前に渡す
		if (m_nCount == m_cSprite.Count) {
			// When every slot is busy, the piece skips the flight and goes to the stall stock at
			// once, with the same sound handling as a normal arrival.
			GameParam.AddSushiStallFoodNum( SushiID, 1, bBossDrop );
			if( m_unSound != 0 ){
				SoundManager.EasyStopSE(m_unSound);
			}
			m_unSound = SoundManager.EasyPlaySE (SoundLabel.SE.GET01);
		} else {

			m_fTime[m_nAddIndex] = 0.0f;
			m_vStartPos[m_nAddIndex] = vPos;
			m_vEndPos[m_nAddIndex] = vEnd;
			m_acFood[m_nAddIndex].m_nID = SushiID;
			m_acFood[m_nAddIndex].m_bBossDrop = bBossDrop;
			m_vInterPos[m_nAddIndex] = GlobalParam.vUp;

			//投げられたきっかけがターゲットィングの真上に超えたとしても、写真より下を見るはずなので
			vEnd.y -= 0.5f;

			// The sprite image changes only when both the shop database and the food entry are
			// found; otherwise the slot keeps its previous image.
			if( ShopDatabaseManager.GetInstance() != null ){
				ShopFood food = ShopDatabaseManager.GetInstance().GetFood( SushiID );

				if( food != null ){
					m_cSprite[m_nAddIndex].spriteName = food.TexName;
					m_cSprite[m_nAddIndex].enabled = true;
				}
			}

			m_bAllHide = false;

			m_nCount++;
			m_nAddIndex++;
			// Wraps the write position so the slots are reused in a circle.
			if( m_nAddIndex >= m_cSprite.Count ){
				m_nAddIndex = 0;
			}
		}
	}

	//アクションに戻るとき用にカウントを返す
	public int GetSushiCount(){
		// Counts pieces still in flight or waiting for handover.
		return m_nCount;
	}

	public void AllHide(){
		for( int i = 0; i < m_cSprite.Count; ++i ){
			if( m_cSprite[i] != null ){
				//DisableインスタンスがVector3を返さないので仕方なく直接代入
				m_cSprite[i].transform.position = m_vHidePos;
			} else {
				// Stops at the first null sprite, so sprites after it are not moved.
				break;
			}
		}
	}
}
