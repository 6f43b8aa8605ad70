/*
 * A breakable object checked against the player each frame. Start records the start position, a
 * drop position taken from the first non-null part, and the renderers of the whole object and of
 * its detachable parts. Update hides the object beyond 15 units on the XZ plane. It also starts a
 * player attack when the running player comes close in front of it, and calls ActionObject when
 * the attack point lands near enough during attack time. ActionObject hides the parts, disables
 * the object, counts it for results and scatters item drops and heal drops in a ring.
 */
using UnityEngine;
using System.Collections.Generic;


public class ObjectBreak : ObjectBase {
	/// <summary>
	/// 225 is squared, so the view radius is 15 units.
	/// </summary>
	private const float OBJECT_DRAW_DISTANCE_SQUARE = 225f;	// 見た目表示の半径の2乗
	
	protected bool		m_bPlayerInObject;			// 攻撃範囲にいるならtrue
	protected float		OBJECT_HIT_DISTANCE = 0.2f;	// 攻撃距離
	protected float		OBJECT_HIT_DIRECTION = 45f;	// 攻撃方向
	protected bool		m_bObjectEnable = true;		// 動作中ならtrue
	
	protected Vector3	m_vPosition;				// 初期位置
	protected Vector3	m_vDropPosition;			// ドロップ位置
		
	protected int	m_nBreakEffectID;				// 壊れた時のパーティクルID
	protected int	m_nBreakSEID;					// 壊れた時のSEID
	
	protected DropItemInfo	m_cDropItem;			// ドロップ品
	
	protected bool	m_bDropItemColorChange;			// ドロップ品の色を変えるならtrue
	protected Vector3 m_vHSVColor = GlobalParam.vZero;	// ドロップ品の色を変える時のHSV
	
	protected Renderer[]	m_acAllRenderer;		// 全体の本体モデルを構成するRendererリスト
	protected Renderer[]	m_acLostRenderer;		// 部品Rendererリスト
	[SerializeField]
	protected List<GameObject>	m_acLostPart = new List<GameObject>();			// 部品リスト
	
	[SerializeField]
	protected List<GameObject>	m_acColorChangePart = new List<GameObject>();	// 色変更の親オブジェクト
	
	private bool	m_bViewFlag = true;				// 表示フラグ
			
    public virtual void Start () {
		m_eType = EOBJECT_TYPE.eOBJECT_TYPE_BREAK;
		m_vPosition = this.transform.position;
		m_vDropPosition = GlobalParam.vZero;
		
		// ドロップ位置を計算する (ドロップ位置は壊れる物体の位置を利用する)
		// 最初に見つかった物体の位置
		{
			GameObject cWkObj = null;
			int nPartMax = m_acLostPart.Count;
			if( nPartMax>0 ) {
				for( int i=0; i<nPartMax; i++ ){
					cWkObj = m_acLostPart[i];
					if ( cWkObj != null ){
						m_vDropPosition = cWkObj.transform.position;
						break;
					}
				}
			} else {
				m_vDropPosition = m_vPosition;	// 見つからなかったら、表示対象のオブジェクトの位置にする
			}
		}
		
		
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
			// InsertRange at Count appends, so renderers are gathered in part order.
			acWkRenderer.InsertRange(acWkRenderer.Count,cWkObject.GetComponentsInChildren<Renderer>());
		}

		m_acLostRenderer = acWkRenderer.ToArray();
    }
	
    public virtual void Update () {
		if ( GameParam.GetPauseFlag() == true ){
			return;
		}
		
		if( GameSceneManager.GetScene() != GameSceneManager.ESCENE.eACTION_GAMEPLAY ) {
			return;
		}
		
		if ( m_bObjectEnable == false ){
			return;
		}

		CharaPlayer cPlayer = CharaManager.GetPlayerChara();
		if ( cPlayer == null ){
			return;
		}
		
		
		// 距離計算 //
		
		Vector3 vDiffPos = m_vPosition - cPlayer.m_vPos;
		// Squared distance on XZ only, so height is ignored; the value is reused by the attack
		// trigger below.
		float fLength = UtilMath.GetLengthSQXZ(ref vDiffPos);
		if ( fLength > OBJECT_DRAW_DISTANCE_SQUARE ){		// 描画しないなら
			if ( m_bViewFlag == true ){
				SetView( false );
			}
		} else {											// 描画するなら
			if ( m_bViewFlag == false ){
				SetView( true );
			}
		}
		
		
		// 破壊処理 //
		
		if ( CharaUtil.GetPlayerAttack() == false && CharaUtil.GetPlayerRunning() == true ){
			float fRad = CharaUtil.GetPlayerSwingDis() + OBJECT_HIT_DISTANCE;
			// Example: a swing distance of 1.0 plus the 0.2 reach gives 1.2, compared as 1.44
			// against the squared distance.
			fRad *= fRad;
			if ( fLength < fRad
				&& CharaUtil.CheckDirection( vDiffPos, cPlayer.GetTrans().forward, OBJECT_HIT_DIRECTION )==true )
			{
				CharaUtil.SetPlayerAttack( true );
			}
		}
		
		if ( cPlayer.IsAttackTime() == true ){
			Vector3 vAttackPos = GlobalParam.vZero;
			cPlayer.CalcAttackVector( out vAttackPos );
			vDiffPos = vAttackPos - m_vPosition;
			fLength = UtilMath.GetLengthSQXZ(ref vDiffPos);
			// Reach is the player's hit distance times its offset, plus this object's reach,
			// squared.
			float fRad = CharaUtil.GetPlayerHitDis() * CharaUtil.GetPlayerHitDisOffset() + OBJECT_HIT_DISTANCE;
			fRad *= fRad;
			if ( fLength < fRad ){
				Vector3 vWkDiff = m_vPosition - cPlayer.m_vPos;
				// An active skill hits regardless of facing. Otherwise the object must lie in the
				// player's forward direction, measured from the player position rather than the
				// attack point.
				if ( CharaUtil.IsPlayerActiveSkill() == true
					|| CharaUtil.CheckDirection( vWkDiff, cPlayer.GetTrans().forward, OBJECT_HIT_DIRECTION )==true ){
					ActionObject();
				}
			}
		}
    }
	
	// オブジェクト破壊
	public override void ActionObject( ) {
		// SE再生
		if ( m_nBreakSEID != 0 ){
			SoundManager.EasyPlaySE((SoundLabel.SE)m_nBreakSEID, this.gameObject, true, 0f);
		}
		
		// エフェクト再生
		if ( m_nBreakEffectID != 0 ){
			EffectManager.EasyPlayEffect( (EffectID.EEFECT_ID)m_nBreakEffectID, ref m_vDropPosition, true, 1f );
		}
		
		// Only the detachable parts are hidden; the rest of the model stays visible as the
		// remains.
		int nMax = m_acLostRenderer.Length;
		for( int i = 0; i < nMax; i++ ){
			m_acLostRenderer[i].enabled = false;
		}
		
		m_eStatus = EOBJECT_STATUS.eLOST;
		m_bObjectEnable = false;
				
		// Disabling the component stops Update, so an object breaks at most once.
		this.enabled = false;
		
		
		// ドロップ処理 //
		GameParam.AddResultBreakObjectNum(1);
		if ( m_cDropItem == null ){
			return;
		}
		
		
		// アイテムを複数ドロップする場合 //
		nMax = m_cDropItem.m_nNum;
		if ( nMax > 0 ){
			Vector3 vDropPos = m_vDropPosition;
			vDropPos.y = 1.5f;
			
			// Each drop starts from a launch vector of 8 up and 1.5 forward, rotated before every
			// drop. With 4 items the vectors turn 90, 180, 270 and 360 degrees around Y.
			Vector3 vDir = new Vector3( 0f, 8f, 1.5f );
			Quaternion qRot = Quaternion.Euler( 0f, 360f/nMax, 0f );
			// The loop reads anID[i] for every i below m_nNum, so the array must hold at least
			// that many IDs.
			int[] anID = m_cDropItem.m_anID;
			for( int i=0; i<nMax; i++ ){
				vDir = qRot * vDir;
				ObjectItem cItemObject = ObjectManager.DropItem( ref vDropPos, ref vDir, anID[i] );	// アイテム
				if ( cItemObject != null && m_bDropItemColorChange == true ){
					cItemObject.SetColor(ref m_vHSVColor);
				}
			}
		}
		
		
		// おにぎりを複数ドロップする場合 //
		nMax = m_cDropItem.m_nHealNum;
		if ( nMax > 0 ){
			Vector3 vDropPos = m_vDropPosition;
			vDropPos.y = 1.5f;
			
			Vector3 vDir = new Vector3( 0f, 8f, 1.5f );
			Quaternion qRot = Quaternion.Euler( 0f, 360f/nMax, 0f );
			int[] anHeal = m_cDropItem.m_anHeal;
			for( int i=0; i<nMax; i++ ){
				vDir = qRot * vDir;
				ObjectManager.DropHealItem( ref vDropPos, ref vDir, anHeal[i] );
			}
		}
		
	}
		
	
	/// <summary>
	/// Setups the parameter.ギミックの情報を読み込んで設定を行う
	/// </summary>
	/// <param name='cGimmickData'>ギミック情報.</param>
	/// ギミック個別の固定設定
	public override void SettingParameter(MapGimmickData cGimmickData) {
		// ドロップテーブルID
		DropManager.EasyCreateDropInfo( ref m_cDropItem, cGimmickData.GetDropTableID() );
		
		// 壊れた時のエフェクト
		m_nBreakEffectID = cGimmickData.GetEffectID();
		// Registered in advance so ActionObject can play it.
		EffectManager.EasyRegisterEffect( (EffectID.EEFECT_ID)m_nBreakEffectID );
		
		// 壊れた時のＳＥ
		m_nBreakSEID = cGimmickData.GetSEID();
		
		int nColorChangePartMax = m_acColorChangePart.Count;
		// The tint and the drop-item recolor are set only when color parts are listed; otherwise
		// drops keep their own color.
		if ( nColorChangePartMax > 0 ){
			int nChildNum = 0;
			Renderer[] cWkList = null;
			Vector3 vHSVColor = GlobalParam.vZero;
			cGimmickData.GetHSVColor(out vHSVColor);
			
			for( int i=0; i<nColorChangePartMax; i++ ){
				cWkList = m_acColorChangePart[i].GetComponentsInChildren<Renderer>();
				if ( cWkList == null ) {
					continue;
				}
				nChildNum = cWkList.Length;
				for( int j=0; j<nChildNum; j++ ){
					// sharedMaterial is edited, so every renderer sharing that material is tinted
					// as well.
					Material	cMat = cWkList[j].sharedMaterial;
					if( cMat == null) {
						continue;
					}
					cMat.SetFloat("_Hue", vHSVColor.x);
					cMat.SetFloat("_Saturation", vHSVColor.y);
					cMat.SetFloat("_Lightness", vHSVColor.z);
				}
			}
			
			m_bDropItemColorChange = cGimmickData.GetDropItemColorChange();
			m_vHSVColor = vHSVColor;
		}
		
		
		// リザルト用情報
		GameParam.AddResultBreakObjectMax(1);
	}
	
	// 破壊可能かどうかを取得する
	public bool GetBreakEnable() {
		return(m_bObjectEnable);
	}
	
	// 見た目表示設定
	public override void SetView(bool bView) {
		m_bViewFlag = bView;
		
		if( bView == true ) {
			// 表示する場合、
			int	nMax = m_acAllRenderer.Length; 		// 見た目用オブジェクトの数を求める
			for( int i=0; i<nMax; i++ ){
				m_acAllRenderer[i].enabled = bView;
			}
			
			// オブジェクトが壊れているなら、分離されている部品は表示を行わない
			if( m_bObjectEnable == false ){
				nMax = m_acLostRenderer.Length;		// 分離性部品数を求める
				for( int i=0; i<nMax; i++ ){
					m_acLostRenderer[i].enabled = false;
				}
			}
		} else {
			// 表示しない場合は、分離状態に関係なく、見た目用は全て表示しない
			int	nMax = m_acAllRenderer.Length; 		// 見た目用オブジェクトの数を求める
			for( int i=0; i<nMax; i++ ){
				m_acAllRenderer[i].enabled = bView;
			}

		}

	}	
}
