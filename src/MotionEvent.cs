/*
 * Defines the integer codes for motion event kinds, attack variants and effect types, and the
 * player that fires a motion's timed events against its owning character. Play or UpdateLoop reset
 * a cursor into the MotionData's event list. Each Update fires the entries whose time the clip
 * time has passed, caching the next entry's time, kind and value. ExecMotionEvent dispatches on
 * the kind, and the cached value means a sound ID, effect offset ID, camera motion ID, attack
 * variant or scale, depending on that kind.
 */
using UnityEngine;

//イベント種類
public class MotionEventKind
{
	public const int ATTACK			= 1;	//攻撃判定
	public const int PG_EFFECT		= 2;	//PGエフェクト
	public const int PLAY_SE			= 3;	//SE再生
	public const int PLAY_EFFECT		= 4;	//エフェクト再生
	public const int SWITCH_WEAPON	= 5;	//武器切り替え
	public const int EV_CAMERA		= 6;	//イベントカメラ設定
	public const int EV_CAMERA_FIN	= 7;	//イベントカメラ終了
	public const int DRAW_WEAPON		= 8;	//武器を見えるor見えなくする
	public const int TARGET			= 9;	//ターゲティング
	public const int INHALE			= 10;	//吸い込みスキル
	public const int GUARD			= 11;	//ガードに移行
	public const int SE_BOSS			= 12;	//ボスの場合だけSE再生
	public const int SE_ZAKO			= 13;	//ザコキャラの場合だけSE再生
	public const int EF_BOSS_SIZE	= 14;	//ボスの場合だけエフェクトサイズを指定

};

//エフェクト種類
public class MotionEventEffect
{
	public const int FOOT = 1;	//足跡
};

//攻撃フラグ
public class MotionEventAttack
{
	public const int NEAR_A = 1;	//近距離A
	public const int NEAR_B = 2;	//近距離B (ハサミを振り下ろすやつとか)
	public const int FAR_A  = 3;	//遠距離A (玉を投げる)
	public const int FALL_A = 4;	//遠距離B　(飛んでくる玉)
	public const int NEAR_START = 5;	//近距離スタート (参加キャラが攻撃を始めると画面にパラメータが表示される)
	public const int NEAR_END = 6;	//近距離エンド

	public const int NEAR_BIG = 7;	//近距離だけど、ふきとばし
	public const int NEAR_FRONT_BIG = 8;	//近距離だけど、一瞬横に飛んで、ドカーン
}

public class MotionEventPlayer
{
	public MotionEventPlayer()
	{
		m_nPlayDataID	= -1;
	}
	public void SetOwner(CharaBase cCharaBase)
	{
		m_cCharaBase = cCharaBase;
	}
	public void Play(MotionData cData)
	{
		m_cData			= cData;
		m_nDataID		= 0;
		// -1 matches no index, so the reload below fetches entry 0 even when the previous motion
		// also stood at 0.
		m_nPlayDataID	= -1;
		
		UpdateMotionEventData();
	}
	public void Update(AnimationState cAnimStatus, float fTime, bool bSkip)
	{
		// Events fire only once the clip time is strictly above the cached entry's time, so an
		// event at 0 waits until the clip time leaves 0.
		if( cAnimStatus != null && m_cData != null ){
			
			//最低でも1個のデータが必要
			if( m_cData.GetMotionEventDataNum() > 0 ){
			
				//配列番号の最大を超えていない
				if( m_nDataID < m_cData.GetMotionEventDataNum() ){
					
					//再生時間を超えているか
					if( m_fPlayTime < fTime ){
					
						//イベント実行
						for( int i = 0; i < m_cData.GetMotionEventDataNum(); i++ ){
							// Entries fire in array order, and the walk stops at the first one
							// later than the clip time, so the list is treated as sorted by time.
							// With events at 0.1, 0.2 and 0.5 and clip time 0.3, the first two
							// fire and the cursor rests on 0.5.
							ExecMotionEvent(bSkip);
							
							m_nDataID++;
							UpdateMotionEventData();
							
							//破は見ないでおく。
							if( m_fPlayTime > fTime ){
								break;
							}
							
							//強引修正
							if( m_nDataID >= m_cData.GetMotionEventDataNum() ){
								break;
							}
						}
					}
				}
			}
		}
	}
	public void UpdateLoop()
	{
		m_nDataID		= 0;
		m_nPlayDataID	= -1;
		
		UpdateMotionEventData();
	}
	
	//モーションイベントのデータを更新
	private void UpdateMotionEventData()
	{
		// Reloads only when the cursor moved, so the cached time, kind and value stay in step with
		// m_nDataID.
		if( m_nPlayDataID != m_nDataID ){
			if( m_cData != null ){
				m_cData.GetMotionEventData( m_nDataID, ref m_fPlayTime, ref m_nPlayKind, ref m_nPlayVal );
				m_nPlayDataID = m_nDataID;
			}
		}
	}
	
	//イベント実行
	private void ExecMotionEvent(bool bSkip)
	{
		switch( m_nPlayKind ){
		case MotionEventKind.ATTACK:		//アタック
			ExecEvent_Attack();
			break;
		case MotionEventKind.PG_EFFECT:		//PGエフェクト
			ExecEvent_PGEffect(bSkip);
			break;
		case MotionEventKind.PLAY_SE:		//SE再生
			ExecEvent_EasyPlaySE(bSkip);
			break;
		case MotionEventKind.PLAY_EFFECT:	//エフェクト再生
			ExecEvent_PlayEffect(bSkip);
			break;
		case MotionEventKind.SWITCH_WEAPON:	//武器切り替え
			ExecEvent_SwitchWeapon();
			break;
		case MotionEventKind.EV_CAMERA:		//カメラモーション設定
			ExecEvent_MotionCamera();
			break;
		case MotionEventKind.EV_CAMERA_FIN:	//カメラ終了
			ExecEvent_FinishCamera();
			break;
		case MotionEventKind.DRAW_WEAPON:	//武器表示オンオフ
			ExecEvent_DrawWeapon();
			break;
		case MotionEventKind.TARGET:		//ターゲットオート
			ExecEvent_AutoTarget();
			break;
		case MotionEventKind.INHALE:		//吸い込み開始イベント
			ExecEvent_Inhale();
			break;
		case MotionEventKind.GUARD:			//ガード
			ExecEvent_Guard();
			break;
		case MotionEventKind.SE_BOSS:		//ボス専用SEイベント
			ExecEvent_PlaySE_Boss(bSkip);
			break;
		case MotionEventKind.SE_ZAKO:		//ザコ専用SEイベント
			ExecEvent_PlaySE_Zako(bSkip);
			break;
		case MotionEventKind.EF_BOSS_SIZE:	//ボス専用エフェクトサイズセット
			ExecEvent_BossEffectSize(bSkip);
			break;
		}
	}
	//攻撃イベント
	private void ExecEvent_Attack()
	{
		//攻撃判定中
		switch( m_nPlayVal ){
		// NEAR_A, NEAR_B and NEAR_START differ only in the value passed to SetAttackTime (0.2,
		// 0.4, 999.9); NEAR_END passes 0.0 without setting the condition attack.
		case MotionEventAttack.NEAR_A:		//近距離A
			m_cCharaBase.SetAttackTime( 0.2f );
			m_cCharaBase.SetConditionAttack(m_cData);
			break;

		case MotionEventAttack.NEAR_B:		//近距離B
			m_cCharaBase.SetAttackTime( 0.4f );
			m_cCharaBase.SetConditionAttack(m_cData);
			break;

		case MotionEventAttack.FAR_A:		//遠距離A
			m_cCharaBase.StartAttackBall(m_cData);
			break;
			
		case MotionEventAttack.FALL_A:		//遠距離B
			m_cCharaBase.StartFallBall(m_cData);
			break;
			
		case MotionEventAttack.NEAR_START:	//近距離スタート
			m_cCharaBase.SetAttackTime( 999.9f );
			m_cCharaBase.SetConditionAttack(m_cData);
			break;
		
		case MotionEventAttack.NEAR_END:	//近距離終了
			m_cCharaBase.SetAttackTime( 0.0f );
			break;

		case MotionEventAttack.NEAR_BIG:	//近距離で大の字
			m_cCharaBase.SetBigAttack();
			break;

		case MotionEventAttack.NEAR_FRONT_BIG:	//近距離で大の字
			m_cCharaBase.SetFrontBigAttack();
			break;

		}
	}
	//PGエフェクトイベント
	private void ExecEvent_PGEffect(bool bSkip)
	{
		// When skipping, the cursor still advances past this entry, so the effect is lost rather
		// than deferred.
		if( bSkip ){return;}
		
		switch( m_nPlayVal ){
		case MotionEventEffect.FOOT:		//足跡
			
			//足跡つける
				EffectUtil.FootEffect(m_cCharaBase);

			break;
		}
	}
	//サウンドイベント
	private void ExecEvent_EasyPlaySE(bool bSkip)
	{
		if( bSkip ){return;}
		
		if( m_cCharaBase != null ){
			SoundManager.EasyPlaySE(
				m_nPlayVal,
				m_cCharaBase.GetGameObject(),
				true,
				0.0f );
		}else{
			SoundManager.EasyPlaySE(
				m_nPlayVal,
				null,
				false,
				0.0f );
		}
	}
	//エフェクトイベント
	private void ExecEvent_PlayEffect(bool bSkip)
	{
		if( bSkip ){return;}
		
		if( m_cCharaBase != null ){
			// Effects are dropped, not delayed, while the character's mesh is hidden.
			if( !m_cCharaBase.GetMeshRenderEnable() ){
				return;
			}
		}
		
		//エフェクトをアタッチすべきキャラのスケールをとってくる
		float fScale = m_fEffectSize>0.0f ? m_fEffectSize : m_cCharaBase.GetScale();
		
		//エフェクトサイズは実行時にクリアする
		m_fEffectSize = 0.0f;
		
		//探すためのIDに変換
		EffectOffsetID.EEFECT_OFFSET_ID nOffsetID = (EffectOffsetID.EEFECT_OFFSET_ID)m_nPlayVal;

		//エフェクト再生
		EffectManager.EasyPlayEffectOffset( nOffsetID, m_cCharaBase, true, fScale );
	}
	//武器の切り替えメッセージを送る
	private void ExecEvent_SwitchWeapon()
	{
		WeaponManager.SwitchWeaponPlayer( (WeaponManager.EWEAPON_HAND)m_nPlayVal );
	}
	//キャラクター強制移動イベント開始
	private void ExecEvent_MotionCamera()
	{
		// When a cut-in camera is not allowed, the pause is applied without the camera: the cut-in
		// motion pause is set, and effects and characters are paused through the pause-cutin calls
		// with this character.
		if (!CheckPlayCamera()) {

			CharaManager.SetCutInMotionPause(true);

			EffectManager.OnPauseCutin(m_cCharaBase);
			CharaManager.OnPauseCutin(m_cCharaBase);
			return;
		}
		
		EventCamera cEvent = EventCamera.s_cInstance;
		if( cEvent != null ){
			cEvent.Init();
			
			//プレイヤー以外の場合は自分を注視させる
			if( m_cCharaBase.GetCharaType() != ECHARA_TYPE.ePLAYER ){
				cEvent.SetLookAtChara( m_cCharaBase );
			}
			
			//カメライベント開始
			cEvent.Play( (CamMotionID.ECAMERA_MOTION_ID)m_nPlayVal );
		}
	}
	//カメラ終了イベント
	private void ExecEvent_FinishCamera()
	{
		// Resumes effects and characters, then ends the event camera.
		EffectManager.OnResume();
		CharaManager.OnResume();
		EventCamera.FinishCamera();
	}
	
	//ボスの場合のエフェクトサイズセット
	private void ExecEvent_BossEffectSize(bool bSkip)
	{
		if( bSkip ){return;}
		
		if( m_cCharaBase != null ){
			
			//ボスキャラならセット。
			CharaParamData cParam = m_cCharaBase.GetMasterParam();
			if( cParam != null && cParam.GetBossFlag() != 0 ){
				// Stored as hundredths: a value of 150 gives 1.5, which the next PLAY_EFFECT uses
				// in place of the character's scale and then clears.
				m_fEffectSize = (float)m_nPlayVal/100.0f;
			}
		}
	}
	
	//カメラポーズのON/OFF判定
	private bool CheckPlayCamera()
	{
		MapManager cMap = MapManager.s_cInstance;
		ObjectManager cObject = ObjectManager.s_cInstance;
		// A missing character, map manager or object manager refuses the camera.
		if( m_cCharaBase == null ){ return false; }
		if( cMap == null ){ return false; }
		if( cObject == null ){ return false; }
		
		//設定で無効なら不可。
		if( GameParam.GetOptionPlayCutin() == false ){ return false; }

		//ポーズ中・変身カメラ演出中はON不可
		if( EventCamera.EasyIsPlay() ){ return false; }
		
		//すぐ後ろに壁があれば不可
		if( cMap.CheckAroundWall( m_cCharaBase.m_vPos ) ){ return false; }
		
		//プレイヤーなら、施設に近くないか判定
		if( m_cCharaBase.GetCharaType() == ECHARA_TYPE.ePLAYER ){
			
			//施設に近づきすぎているなら不可。
			ObjectStrongPoint cObjStrongPoint = cObject.GetNearestStrongPoint(ref m_cCharaBase.m_vPos);
			if( cObjStrongPoint != null ){
				Vector3 vPos = cObjStrongPoint.gameObject.transform.position;
				Vector3 vLength = vPos - m_cCharaBase.m_vPos;
				float fLengthSQXZ = UtilMath.GetLengthSQXZ(ref vLength);
				// Squared threshold 4.0, so a strong point or enemy house within 2 units
				// horizontally refuses the camera.
				if( fLengthSQXZ < 4.0f ){
					return false;
				}
			}
			
			//敵アジトに近づきすぎていれば不可。
			ObjectEnemyHouse cObjHouse = cObject.GetEnemyHouse();
			if( cObjHouse != null ){
				Vector3 vPos = cObjHouse.transform.position;
				Vector3 vLength = vPos - m_cCharaBase.m_vPos;
				float fLengthSQXZ = UtilMath.GetLengthSQXZ(ref vLength);
				if( fLengthSQXZ < 4.0f ){
					return false;
				}
			}
		}
		
		//巨大寿司に重なっていなかったら、カメラポーズをonにできない
		GameObject cSushi = CharaManager.GetSushiStallObject();
		if( null != cSushi ){
			// The stall only counts while its height is between -5 and 5; then 4 × 4 = 16 squared
			// means a stall within 4 units horizontally refuses the camera.
			if (cSushi.transform.position.y > -5.0f) {
				if (cSushi.transform.position.y < 5.0f) {
					Vector3 vSushiLength = cSushi.transform.position - m_cCharaBase.m_vPos;
					float fLength = UtilMath.GetLengthSQXZ(ref vSushiLength);
					if (fLength < 4.0f * 4.0f) {
						return false;
					}
				}
			}
		}

		return true;
	}
	
	//武器の見せるor見せないメッセージを送る
	private void ExecEvent_DrawWeapon()
	{
		m_cCharaBase.DrawWeapon( m_nPlayVal!=0 );
	}
	//ターゲットイベント
	private void ExecEvent_AutoTarget()
	{
		m_cCharaBase.AutoTarget( m_nPlayVal );
	}
	//吸い込みスキル開始イベント
	private void ExecEvent_Inhale()
	{
		m_cCharaBase.SkillInhale();
	}
	//ガードイベント
	private void ExecEvent_Guard()
	{
		m_cCharaBase.SetGuradAction();
	}
	//ボス専用SEイベント
	private void ExecEvent_PlaySE_Boss(bool bSkip)
	{
		if( bSkip ){return;}
		
		if( m_cCharaBase != null ){
			//ボスならSEを再生する
			CharaParamData cParam = m_cCharaBase.GetMasterParam();
			if( cParam != null && cParam.GetBossFlag() != 0 ){
				SoundManager.EasyPlaySE(
					m_nPlayVal,
					m_cCharaBase.GetGameObject(),
					true,
					0.0f );
			}
		}
	}
	//ザコ専用SEイベント
	private void ExecEvent_PlaySE_Zako(bool bSkip)
	{
		if( bSkip ){return;}
		
		if( m_cCharaBase != null ){
			//ボス以外ならSEを再生する
			CharaParamData cParam = m_cCharaBase.GetMasterParam();
			if( cParam != null && cParam.GetBossFlag() == 0 ){
				SoundManager.EasyPlaySE(
					m_nPlayVal,
					m_cCharaBase.GetGameObject(),
					true,
					0.0f );
			}
		}
	}
	
	//エフェクト先読み
	public void RegistEffect(MotionData cMotionData)
	{
		// Reads every entry regardless of time; only PLAY_EFFECT entries are converted from offset
		// ID to effect ID and registered ahead of play.
		if( cMotionData != null && cMotionData.GetMotionEventDataNum() > 0 ){
			int nCnt = cMotionData.GetMotionEventDataNum();
			for( int i = 0; i < nCnt; i++ ){
				float fTime		= 0;
				int	  nKind		= 0;
				int   nVal		= 0;
				cMotionData.GetMotionEventData( i, ref fTime, ref nKind, ref nVal );
				
				//エフェクト再生に先読みを登録する
				if( nKind == MotionEventKind.PLAY_EFFECT ){
					EffectOffsetID.EEFECT_OFFSET_ID	nOffsetEffect = (EffectOffsetID.EEFECT_OFFSET_ID)nVal;
					int	nEffect = EffectManager.EasyChangeEffectID(nOffsetEffect);
					EffectManager.EasyRegisterEffect( (EffectID.EEFECT_ID)nEffect );
				}
			}
		}
	}
	
	
	
	private CharaBase	m_cCharaBase;
	
	private MotionData m_cData;		//モーションデータ
	
	private int   m_nDataID;		//モーションイベントデータ配列番号
	private float m_fPlayTime;		//再生時間
	private int	  m_nPlayKind;		//再生する種類
	private int   m_nPlayVal;		//再生した値
	/// <summary>
	/// 0 means use the character's scale; a nonzero value lasts for one PLAY_EFFECT.
	/// </summary>
	private float m_fEffectSize;	//エフェクトサイズ（演出で使用

	private int   m_nPlayDataID;	//前回再生した配列IDをチェック
}
