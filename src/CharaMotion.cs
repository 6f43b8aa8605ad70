/*
 * Plays one character's legacy Animation clips by action number and drives the events and root
 * movement tied to them. SetAction chooses an action by priority; each Update switches the clip
 * when the action changed, then tracks clip time and loop count, passes that time to a
 * MotionEventPlayer that fires timed events, and registers for LateUpdate when the motion moves
 * the character. LateUpdate turns the animated root's local displacement into world movement.
 */
using UnityEngine;

public class CharaMotion
{
	public void Init(CharaBase cCharaBase)
	{
		m_cCharaBase	= cCharaBase;
		m_cAnimation	= null;
		m_cAnimStatus	= null;
		
		// One slot per action index 0 to 36; a slot stays null where the action table gives no
		// positive data ID.
		m_cMotionData	= new MotionData[37];
		
	
		m_cMotionEvent = new MotionEventPlayer();
		m_cMotionEvent.SetOwner(cCharaBase);

		m_nMotionType	= 0;
		// -1 differs from the starting action 0, so the first UpdateAction treats action 0 as a
		// change and starts its clip.
		m_nOldAction	= -1;
		m_fTime			= 0.0f;
		m_nLoopCnt		= 0;
		m_nNowAction	= 0;
		m_nNowActionPriorty = 0;
		m_bSkipFlag		= false;

		if( cCharaBase != null ){
			
			//アニメーションステータスを取ってくる
			if( cCharaBase.GetGameObject() ){
				m_cAnimation = cCharaBase.GetGameObject().GetComponent<Animation>();
			}
			
			//キャラ毎のアクテーブルを取ってくる
			m_nMotionType = cCharaBase.GetMotionType();
		}
		
		//共有データから動作データを取ってくる
		CharaData cCharaData = CharaData.s_cInstance;
		if( cCharaData != null ){
			CharaActionData cCharaAction = cCharaData.GetActionTable(m_nMotionType);
			for( int i = 0; i < 37; i++ ){
				int nDataID = cCharaAction.GetMotion(i);
				if( nDataID > 0 ){
					m_cMotionData[i] = cCharaData.GetMotionData(nDataID);
				}
			}
		}
	}
	
	//メンバーリセット
	public void ResetMember()
	{
		m_cCharaBase	= null;
		m_cAnimation	= null;
		m_cAnimStatus	= null;
		m_cMotionData	= null;
		m_cMotionEvent	= null;
	}
	
	public void Update()
	{
		// Every path of CheckClipAnimation returns true; its effect is the mesh visibility it
		// sets. The clip must switch before time is read, and time must be current before events
		// use it.
		if( CheckClipAnimation() ){
			UpdateAction();
			UpdateMotionTime();
			UpdateMotionEvent();
			UpdateMove();
		}
	}
	private bool CheckClipAnimation()
	{
		bool bDraw = true;
		if( m_cCharaBase != null ){
			
			//描画フラグチェック
			if( !m_cCharaBase.GetDrawFlag() ){
				m_cCharaBase.SetMeshRenderEnable(false);
				return true;
			}
			
			//ボスは必ず表示
			CharaParamData cMasterParam = m_cCharaBase.GetMasterParam();
			if( cMasterParam != null && cMasterParam.GetBossFlag() == 1 ){
				return true;
			}
			
			//アニメーションオブジェクトのチェック
			if( m_cAnimation ){

				//画面外処理
				if( m_cCharaBase.GetStatus() != ECHARA_STATUS.eVIEWER ){
					if( m_cCharaBase.m_vPos.y > 30.0f || m_cCharaBase.m_vPos.y < -30.0f ){
						m_cCharaBase.SetMeshRenderEnable(false);
						return true;
					}
				}

				//自分とカメラの距離をチェック
				Vector3 vLength = ActionCamera.GetTargetPos() - m_cCharaBase.m_vPos;
				float fLengthSQXZ = UtilMath.GetLengthSQXZ(ref vLength);
				// Squared horizontal distance: 144 means within 12 units of the camera target; at
				// 12 units or more the mesh is hidden.
				if( fLengthSQXZ < 144.0f ){
					
					bool bFinishCamera = (GameParam.GetResultTimer()>0.5f);
					Vector3 vViewportPoint = GlobalParam.vZero;
					Camera cCamera = ActionCamera.EasyGetCamera();
					if( cCamera != null ){
						vViewportPoint = cCamera.WorldToViewportPoint(m_cCharaBase.m_vPos);
					}
					bool bEventCamera = EventCamera.EasyIsPlay();
					// Half a screen of margin on each side: viewport x 1.4 still counts as
					// visible, 1.6 does not. Without a camera the point stays zero, which is
					// inside.
					bool bOutVisible = (vViewportPoint.x<-0.5f||vViewportPoint.x>1.5f||vViewportPoint.y<-0.5f||vViewportPoint.y>1.5f);
					
					// Hidden only while the result timer is past 0.5, the point is outside the
					// margin and no event camera plays.
					if( bFinishCamera && bOutVisible && !bEventCamera ){
						m_cCharaBase.SetMeshRenderEnable(false);
					}
					else if( bDraw ){
						m_cCharaBase.SetMeshRenderEnable(true);
						CharaManager.AddDrawCharaNum();
					}
					return true;
				}
				else {
					//カメラの後ろで見えない時はメッシュをOFF
					m_cCharaBase.SetMeshRenderEnable(false);
					return true;
				}
			}
		}
		return true;
	}
	//動作変化したかチェック
	public bool IsChangeAction()
	{
		return !(m_nOldAction==m_nNowAction);
	}
	//動作更新
	private void UpdateAction()
	{
		if( m_nOldAction == m_nNowAction ){ return; }
		if( m_cAnimation == false ){ return; }

		//動作が変化した
		string pcName = null;
		// With no clip name found, nothing below runs and m_nOldAction lags behind, so the lookup
		// repeats every frame.
		CharaAction.GetMotionName( m_nNowAction, m_nMotionType, ref pcName );
		// With the baseline at zero, the first LateUpdate after a switch moves the character by
		// the root's whole local position.
		m_vMovePos = GlobalParam.vZero;

		if( pcName != null ){

			//古いアニメーションを停止
			m_cAnimation.Stop();

			//新しいアニメーションを再生
			m_cAnimation.Play( pcName );
			m_cAnimStatus = m_cAnimation[pcName];

			//モーションイベント再生
			m_cMotionEvent.Play( m_cMotionData[m_nNowAction] );

			//初期化
			m_fTime		= 0.0f;
			m_bSkipFlag	= false;
			m_nLoopCnt	= 0;
			
			//古いアクションを更新
			m_nOldAction = m_nNowAction;
		}
	}
	//モーションタイム更新
	private void UpdateMotionTime()
	{
		//経過時間を取ってくる
		if (m_cAnimStatus != null)
        {
			m_fTime = m_cAnimStatus.time;
			if (m_cAnimStatus.wrapMode == WrapMode.Loop)
            {
				// Clip time keeps growing across loops, so subtracting length times loops counted
				// gives time within this loop: length 2.0, one loop counted, time 4.2 gives 2.2,
				// which is over the length, so the count becomes 2 and the time 0.2.
				m_fTime = m_cAnimStatus.time - (m_cAnimStatus.length * m_nLoopCnt);
				if (m_fTime > m_cAnimStatus.length)
                {
					m_cMotionEvent.UpdateLoop();
					m_nLoopCnt++;
					// The last root position is cleared at the loop seam so the jump back is not
					// applied as movement.
					m_vMovePos = GlobalParam.vZero;
					m_fTime = m_cAnimStatus.time - (m_cAnimStatus.length * m_nLoopCnt);
				}
			}
		}
	}
	//モーションイベント更新
	private void UpdateMotionEvent()
	{
		m_cMotionEvent.Update( m_cAnimStatus, m_fTime, m_bSkipFlag );
	}
	//移動更新
	private void UpdateMove()
	{
		//動きがあるかチェックして登録
		if( m_nNowAction >= 0 && m_nNowAction < m_cMotionData.Length ){
			if( m_cMotionData[m_nNowAction] != null ){
				if( m_cMotionData[m_nNowAction].GetMoveFlag() ){
					// Repeated each frame while the current action's data has its move flag set;
					// empty slots never register.
					CharaManager.AddLateUpdate(this);
				}
			}
		}
	}
	//解析解かじゃない前のポジションを使って最後に移動
	public void LateUpdate()
	{
		//アニメーションのコンポーネントがあるか
		if( m_cCharaBase != null &&
			m_cCharaBase.GetGameObject() != null &&
			m_cCharaBase.GetTrTrans() ){
			
			//ループモーション対策
			if( m_cAnimStatus != null && m_cAnimStatus.wrapMode == WrapMode.Loop ){
				float fLoopTime = m_cAnimStatus.time - (m_cAnimStatus.length * m_nLoopCnt);
				if( fLoopTime > m_cAnimStatus.length ){
					m_vMovePos = GlobalParam.vZero;
				}
			}
			
			Transform trParent = m_cCharaBase.GetGameObject().transform;
			Transform trTrans  = m_cCharaBase.GetTrTrans();
			// Rotating by the parent turns local displacement into world movement: a step from z
			// 1.0 to 1.5 under a parent turned 90 degrees about y becomes 0.5 along world x.
			Vector3   vMove    = trTrans.localPosition - m_vMovePos;
			m_vMovePos         = trTrans.localPosition;
			
			vMove = trParent.rotation * vMove;
			m_cCharaBase.AddPos(ref vMove);
		}
	}
	
	//AnimationState取得
	public AnimationState GetAnimationStatus()
	{
		return m_cAnimStatus;
	}
	//モーションタイム取得
	public float GetMotionTime()
	{
		return m_fTime;
	}
	//ループした回数取得
	public int GetLoopCnt()
	{
		return m_nLoopCnt;
	}
	//動作の設定
	public void SetAction( int nAction, bool bForce=false )
	{
		// A lower priority than the current action is dropped unless forced or the clip has ended;
		// an equal or higher one replaces it. At priority 5, priority 3 is dropped.
		int nPriorty = CharaAction.GetPriorty( nAction );
		
		//動かない時は上書きしない
		if( IsAnimationFinish() ){
			bForce = true;
		}
		
		//強制的に変える場合以外は優先度を見る
		if( !bForce &&
			m_nNowActionPriorty > nPriorty ){
			return;
		}

		m_nNowAction		= nAction;
		m_nNowActionPriorty	= nPriorty;
	}
	//動作の取得
	public int GetAction()
	{
		return m_nNowAction;
	}
	//アニメーション終了しているか
	public bool IsAnimationFinish()
	{
		if (m_cAnimStatus != null)
			return m_cAnimStatus.time >= m_cAnimStatus.length;
		else
			return true;
	}
	//アニメーションの最大時間取得
	public float GetAnimationTime( int nAction )
	{
		if( m_cAnimation != null ){
			string pcName=null;
			CharaAction.GetMotionName( nAction, m_nMotionType, ref pcName );
			if( pcName != null ){
				AnimationState cAnimStatus = m_cAnimation[pcName];
				return cAnimStatus.length;
			}
		}
		return 0.0f;
	}
	//一時停止
	public void OnPause()
	{
		if (m_cAnimStatus != null)
			m_cAnimStatus.speed = 0.0f;
	}
	//ポーズ解除
	public void OnResume()
	{
		if (m_cAnimStatus != null)
			m_cAnimStatus.speed = 1.0f;
	}
	//中断
	public void Stop()
	{
		if( m_cAnimation ){
			m_cAnimation.Stop();
		}
	}
	//ポーズ中かどうか
	public bool IsPause()
	{
		if( m_cAnimStatus ){
			return( m_cAnimStatus.speed == 0.0f );
		}
		return false;
	}
	//モーションやり直し
	public void Replay()
	{
		if( m_cAnimation ){
			string pcName=null;
			CharaAction.GetMotionName( m_nNowAction, m_nMotionType, ref pcName );
			m_cAnimation.Stop();
			m_cAnimation.Play( pcName );
		}
	}
	//モーションイベントで使うエフェクトを先読み
	public void RegistEffect()
	{
		if( m_cMotionData != null && m_cMotionEvent != null ){
			int nCnt   = m_cMotionData.Length;
			for( int i = 0; i < nCnt; i++ ){
				m_cMotionEvent.RegistEffect(m_cMotionData[i]);
			}
		}
	}
	//モーションのダウンフラグ取得
	public int GetMotionDownFlag()
	{
		if( m_nNowAction >= 0 && m_nNowAction < m_cMotionData.Length &&
			m_cMotionData[m_nNowAction] != null ){
			return( m_cMotionData[m_nNowAction].GetDownFlag() );
		}
		return 0;
	}
	//モーション強制終了
	public void EndMotion()
	{
		if (m_cAnimStatus != null)
        {
			// At the clip's end IsAnimationFinish is true, so the next SetAction is forced; the
			// skip flag lets the passed-over events fire without their sounds and effects.
			m_cAnimStatus.time = m_cAnimStatus.length;
			m_bSkipFlag = true;
		}
	}
	
	
	private CharaBase m_cCharaBase;
	private Animation m_cAnimation;		//アニメーション取得
	private AnimationState m_cAnimStatus;	//アニメーションの状態取得
	private MotionData[] m_cMotionData;	//動作データ配列
	
	private MotionEventPlayer m_cMotionEvent;
	
	private int m_nLoopCnt;		//ループした回数
	private float m_fTime;		//時間
	
	private int m_nMotionType;	//モーションタイプ
	private int m_nNowAction;	//現在の動作
	private int m_nOldAction;	//以前の動作
	
	private int m_nNowActionPriorty;	//現在の動作の優先度
	
	private Vector3 m_vMovePos = GlobalParam.vZero;	//移動した座標
	private bool m_bSkipFlag;		//スキップフラグ
}
