/*
 * Runs a reusable item object through a small state machine. SettingParameter hides and disables
 * it, and a Set*Item call picks the reward type before StartDrop or StartSky arms it. Update then
 * dispatches on the status each frame. A dropped item bounces in eDROP, eNORMAL fixes a spiral
 * path and switches straight to eTAKE, and eTAKE spirals the item into the player. eSKY arcs it
 * toward the sushi stall object instead. TakeItem grants the reward for the item's type and
 * disarms the object.
 */
using UnityEngine;

public class ObjectItem : ObjectBase {
	/// <summary>
	/// Compared against a squared XZ length, so the real pickup radius is 3 units.
	/// </summary>
	public const float TAKEABLE_DISTANCE = 9; 
	public const float DROP_ITEM_OFFSET_Y = 0.45f; 
	public const int DROP_BOUND_MAX = 3; 
	/// <summary>
	/// Status leaves eDROP once the bounce count exceeds this, which is on the second landing.
	/// </summary>
	public const int TAKEABLE_BOUND_NUM = 1; 
	public const float TAKEABLE_TIME = 1.3f; 
	public const float BOUND_SPEED_ATTENUATION = 0.8f; 
	public const float BOUND_ACCEL_Y = 7.0f; 
	public const float DROP_ITEM_GRAVITY = -0.8f;
	public const float DROP_ITEM_TAKE_ROT_ACCEL = -4.5f;
	public const float FORCE_TAKEUP_TIME = 4.0f;
	/// <summary>
	/// Also compared against a squared length, so an item is taken within about 0.55 units.
	/// </summary>
	public const float TAKEUP_DISTANCE = 0.3f;

	public enum EITEMTYPE
	{
		eITEMTYPE_FOOD,
		eITEMTYPE_HEAL,
		eITEMTYPE_EXP,
		eITEMTYPE_SUSHISTALL,
	}
	// 基本情報.
	private EITEMTYPE m_eItemType;
	private int m_nHealValue = 0;
	private int m_nExpValue = 0;
	private int m_nFoodID = 0;
	private bool m_bBossDrop = false;
	// 落下.
	private float m_fDropTime = 0;
	private int m_nBoundCount = 0;
	private Vector3 m_vDropMove = GlobalParam.vZero;
	// 取りに行く.
	private float m_fTakeRotate = 0;
	private float m_fSafetyTimer = 0;
	private float m_fTakeUpTimer = 0;
	private Quaternion m_qRotate;
	private Vector3 m_vPosition = GlobalParam.vZero;
	private float m_fBase = 0;

	private Renderer m_cRenderer = null;
	/// <summary>
	/// Gates Update. StartDrop and StartSky set it, and TakeItem clears it.
	/// </summary>
	private bool m_bExecDrop = false;
	private int m_nGimmickID = 0;
	private float m_fExecTime = 0.0f;

	// Use this for initialization
	void Start () {
		m_eType = EOBJECT_TYPE.eOBJECT_TYPE_ITEM;
	}
	
	// Update is called once per frame
	void Update () {
		if (GameParam.GetPauseFlag()) {
			return;
		}
		if (!m_bExecDrop) {
			return;
		}

		if (m_eItemType == EITEMTYPE.eITEMTYPE_FOOD) {
			//素材の例外処理
			if (m_nFoodID == 0) {
				m_bExecDrop = false;
				this.enabled = false;
				return;
			}
		}

		// Quick-take mode grants the reward at once and skips every movement phase.
		if (ObjectManager.EasyGetQuickTakeItem()){
			TakeItem();
			return;
		}

		switch( m_eStatus ) {
		case EOBJECT_STATUS.eDROP:
			UpdateDrop();
			break;
		case EOBJECT_STATUS.eNORMAL:
			UpdateNormal();
			break;
		case EOBJECT_STATUS.eTAKE:
			UpdateTake();
			break;
		case EOBJECT_STATUS.eSKY:
			UpdateSky();
			break;
		default:
			break;
		}

		// Counts only armed, unpaused frames. StartDrop resets it.
		m_fExecTime += GlobalParam.s_DeltaTime;
	}
	// 落下中の更新.
	private void UpdateDrop() {
		m_fDropTime += GlobalParam.s_DeltaTime;
		// 位置は更新して.
		Vector3 vPos = transform.position;
		// バウンド中.
		if( m_nBoundCount < DROP_BOUND_MAX ) {
			// Gravity is added once per frame without delta scaling, while the move itself is
			// scaled.
			m_vDropMove.y += DROP_ITEM_GRAVITY;
			vPos += (m_vDropMove * GlobalParam.s_DeltaTime);
			// 下についた.
			if( vPos.y <= DROP_ITEM_OFFSET_Y ) {
				vPos.y = DROP_ITEM_OFFSET_Y;
				m_vDropMove *= BOUND_SPEED_ATTENUATION;
				// Each landing scales horizontal speed by 0.8 and sets upward speed to 7·0.8^n,
				// giving 7, 5.6, then 4.48 on landings 0, 1 and 2.
				m_vDropMove.y = BOUND_ACCEL_Y * Mathf.Pow(BOUND_SPEED_ATTENUATION,m_nBoundCount);
				// バウンドカウントして.
				m_nBoundCount++;
			}
		}
		// ある程度バウンドしたら待機モードに.
		if( m_nBoundCount > TAKEABLE_BOUND_NUM ) {
			SetStatus(EOBJECT_STATUS.eNORMAL);
		}

		if( m_nBoundCount > 0 ) {
			MapManager cMapManager = MapManager.s_cInstance;
			if( cMapManager != null ) {
				// 落下中に壁に突っ込んだら平常に戻す.
				if( !cMapManager.CheckWalkAble(vPos) ) {
					SetStatus(EOBJECT_STATUS.eNORMAL);
				}
			}
			// 獲得可能な時間まで経過したら、一定範囲に近づいたら飛んでいくモードに.
			if( m_fDropTime > TAKEABLE_TIME ) {
				CharaPlayer cPlayer = CharaManager.GetPlayerChara();
				if( cPlayer != null ) {
					Vector3 vPlayerDistance = m_vPosition - cPlayer.m_vPos;
					if( UtilMath.GetLengthSQXZ( ref vPlayerDistance ) < TAKEABLE_DISTANCE ) {
						// プレイヤーが近づいたら吸われる
						SetStatus(EOBJECT_STATUS.eNORMAL);
					}
				}
			}
		}

		transform.position = vPos;
	}
	// 獲得待機モードの更新.
	private void UpdateNormal() {
		// 速度と落下時間を初期化.
		m_vDropMove = GlobalParam.vZero;
		m_fDropTime = 0.0f;
		m_fSafetyTimer = 0.0f;
		m_fTakeUpTimer = 0.0f;
		// とりあえずバウンド座標を取っておいて.
		m_vPosition = transform.position;
		m_vPosition.y = DROP_ITEM_OFFSET_Y;

		// Status changes before the player lookup. If there is no player, the base and rotation
		// from the last call stay in place.
		SetStatus(EOBJECT_STATUS.eTAKE);

		// プレイヤーの位置を取得して.
		CharaPlayer cPlayer = CharaManager.GetPlayerChara();
		if( cPlayer != null ) {
			Vector3 vPlayerDistance = m_vPosition - cPlayer.m_vPos;
			vPlayerDistance.y = 0.0f;
			float fDistance = Mathf.Sqrt(UtilMath.GetLengthSQXZ( ref vPlayerDistance ));
			vPlayerDistance.Normalize();
			// プレイヤーの位置と自分の位置から回転方向と対数螺旋の底を求める.
			// 近いほど多く回転.
			m_fBase = fDistance > 8.0f ? 2.0f : 1.2f;
			m_fTakeRotate = Mathf.Log(fDistance, m_fBase);
			Vector3 vFrom = GlobalParam.vZero;
			vFrom.x = Mathf.Cos(m_fTakeRotate);
			vFrom.z = Mathf.Sin(m_fTakeRotate);
			// Rotates the unrotated spiral's start direction onto the real offset, so the path
			// begins at the item and not at some other point on the circle.
			m_qRotate = Quaternion.FromToRotation(vFrom,vPlayerDistance);
		}
	}
	// 獲得中の更新.
	private void UpdateTake() {
		m_fSafetyTimer += GlobalParam.s_DeltaTime;
		// 一定時間で強制獲得.
		if( m_fSafetyTimer > FORCE_TAKEUP_TIME ) {
			TakeItem();
		} else {
			CharaPlayer cPlayer = CharaManager.GetPlayerChara();
			if( cPlayer != null ) {
				// 獲得タイマー更新.
				m_fTakeUpTimer += 2.0f * GlobalParam.s_DeltaTime;
				// プレイヤーの位置と自分の位置から、相対位置座標を出して.
				Vector3 vPlayerDistance = m_vPosition - cPlayer.m_vPos;

				// The angle falls quadratically and the radius base^angle shrinks with it. At a
				// timer of 1 (half a second) the angle has dropped 4.5 rad, which with base 2 cuts
				// the radius about 22.6 times.
				float fTempTakeRotate = m_fTakeRotate + DROP_ITEM_TAKE_ROT_ACCEL * m_fTakeUpTimer * m_fTakeUpTimer;
				float fTempBase = Mathf.Pow(m_fBase, fTempTakeRotate);
				vPlayerDistance.x = fTempBase * Mathf.Cos(fTempTakeRotate);
				vPlayerDistance.z = fTempBase * Mathf.Sin(fTempTakeRotate);
				vPlayerDistance = m_qRotate * vPlayerDistance;

				m_vPosition = cPlayer.m_vPos + vPlayerDistance;
				m_vPosition.y = DROP_ITEM_OFFSET_Y;
				transform.position = m_vPosition;

				// Recomputed because Y was overwritten and the distance must come from the final
				// position.
				vPlayerDistance = m_vPosition - cPlayer.m_vPos; 
				float fDistance = UtilMath.GetLengthSQXZ( ref vPlayerDistance );
				// 一定距離以下まで近づいたら獲得.
				if( fDistance < TAKEUP_DISTANCE ) {
					TakeItem();
					// アイテム獲得SE.
					PlayTakeItemEffect();
				}
			}
		}
	}

	public void UpdateSky() {

		m_fTakeUpTimer += GlobalParam.s_DeltaTime;

		// Reaches 1 after about 0.67 seconds. The lerp runs from the current position each frame,
		// so the item eases toward the target.
		float fTakeTimer = m_fTakeUpTimer * 1.5f;
		Vector3 vPosition = transform.position;
		// With no stall object, the item flies to the world origin.
		Vector3 vTargetPos = GlobalParam.vZero;

		GameObject cTarget = CharaManager.GetSushiStallObject();
		if (cTarget != null) {
			vTargetPos = cTarget.transform.position;
		}

		vPosition = Vector3.Lerp(vPosition, vTargetPos, fTakeTimer);
		// The height traces a tent from 1 up to 4 at the midpoint and back down to 1.
		vPosition.y = 1f + (0.5f - Mathf.Abs(fTakeTimer - 0.5f)) * 6.0f; 

		transform.position = vPosition;

		if (fTakeTimer > 1f) {
			TakeItem();
		}
	}

	// 寿司桶を回復する
	public void HealSushiStall() {
		int nLife = GameParam.GetSushiStallLife();
		int nLifeMax = GameParam.GetSushiStallLifeMax();
		// The clamp keeps life within the max. For example, 8 plus 5 with a max of 10 gives 10.
		nLife = Mathf.Min(nLife + m_nHealValue, nLifeMax);
		GameParam.SetSushiStallLife(nLife);

		if (!ObjectManager.EasyGetQuickTakeItem()){
			

			BattleUIManager.ShowShopAnim(ESHOP_ANIM_TYPE.eSHOP_HEAL);
		
			SoundManager.EasyPlaySE( SoundLabel.SE.CARE02 );
		}
	}

	// アイテムをとった時の処理.
	public void TakeItem() {
		switch( m_eItemType ) {
		case EITEMTYPE.eITEMTYPE_FOOD:
			//クエスト用。
			GameParam.AddActionFood(m_nFoodID,1, m_bBossDrop);
			break;
		case EITEMTYPE.eITEMTYPE_HEAL:
			GameParam.AddHealItemList(m_nHealValue);
			break;
		case EITEMTYPE.eITEMTYPE_EXP:
			GameParam.AddResultExp(m_nExpValue);
			break;
		case EITEMTYPE.eITEMTYPE_SUSHISTALL:
			HealSushiStall();
			break;
		default:
			break;
		}

		if( m_cRenderer != null ) {
			m_cRenderer.enabled = false;
		}

		// eLOST together with the cleared flag and the disabled component stop all further updates
		// until a start call.
		SetStatus(EOBJECT_STATUS.eLOST);
		// 処理停止.
		m_bExecDrop = false;
		enabled = false;
		m_fTakeUpTimer = 0;
	}
	/// <summary>
	/// Called only after the spiral arrival in UpdateTake. The sushi stall type has no case here
	/// because HealSushiStall plays its own feedback.
	/// </summary>
	public void PlayTakeItemEffect() {
		CharaPlayer cPlayer = CharaManager.GetPlayerChara();
		if(cPlayer == null){
			return;
		}
		switch (m_eItemType) {
		case EITEMTYPE.eITEMTYPE_FOOD:
			SoundManager.EasyPlaySE(SoundLabel.SE.GET01, gameObject, true, 0f);
			EffectUtil.ItemEffect();
			break;
		case EITEMTYPE.eITEMTYPE_HEAL:
			SoundManager.EasyPlaySE(SoundLabel.SE.GET01, gameObject, true, 0f);
			break;
		case EITEMTYPE.eITEMTYPE_EXP:
			BattleUIManager.ExpShow(m_nExpValue, cPlayer);
			break;
		default:
			break;
		}
	}

	public void StartDrop(ref Vector3 rvPos,ref Vector3 vAccel) {
		transform.position = rvPos;
		m_vDropMove = vAccel;
		m_nBoundCount = 0;
		// A random head start of 0 to 0.6 seconds against TAKEABLE_TIME staggers when nearby items
		// begin flying to the player.
		m_fDropTime = Random.Range(0.0f,0.6f);
		m_fExecTime = 0.0f;

		SetStatus(EOBJECT_STATUS.eDROP);

		if( m_cRenderer != null ) {
			m_cRenderer.enabled = true;
		}

		enabled = true;
		m_bExecDrop = true;
	}

	/// <summary>
	/// Does not reset the bounce or drop fields, because eSKY never reads them.
	/// </summary>
	public void StartSky(ref Vector3 rvPos, int nHealValue) {
		transform.position = rvPos;

		if (m_cRenderer != null) {
			m_cRenderer.enabled = true;
		}

		enabled = true;
		m_bExecDrop = true;
		m_fTakeUpTimer = 0;

		m_nHealValue = nHealValue;
		m_eItemType = EITEMTYPE.eITEMTYPE_SUSHISTALL;

		SetStatus(EOBJECT_STATUS.eSKY);
	}
	public void SetFoodID(int nID, bool bBossDrop) {
		m_eItemType = EITEMTYPE.eITEMTYPE_FOOD;
		m_nFoodID = nID;
		m_bBossDrop = bBossDrop;
	}
	public void SetHealItem(int nValue) {
		m_eItemType = EITEMTYPE.eITEMTYPE_HEAL;
		m_nHealValue = nValue;
	}
	public void SetExpItem(int nValue) {
		m_eItemType = EITEMTYPE.eITEMTYPE_EXP;
		m_nExpValue = nValue;
	}
	// HSV指定カラーを入れる
	public void SetColor(ref Vector3 vHSVColor) {
		// Writes to sharedMaterial, so every renderer using that material changes color too.
		Renderer cRenderer = gameObject.GetComponentInChildren<Renderer>();
		if( cRenderer != null ) {
			Material cMat = cRenderer.sharedMaterial;
			if( cMat != null ) {
				cMat.SetFloat("_Hue",vHSVColor.x);
				cMat.SetFloat("_Saturation",vHSVColor.y);
				cMat.SetFloat("_Lightness",vHSVColor.z);
			}
		}
	}

	public override void SettingParameter( MapGimmickData cGimmickData ) {
		m_nGimmickID = cGimmickData.GetID();
		// レンダラー探してくる.
		m_cRenderer = gameObject.GetComponentInChildren<Renderer>();
		if( m_cRenderer != null ) {
			m_cRenderer.enabled = false;
		}
		m_bExecDrop = false;
		enabled = false;
	}

	public int GetGimmickID() {
		return m_nGimmickID;
	}
	// 使われているか.
	public bool GetDropExec() {
		return m_bExecDrop;
	}

	public bool GetBossDrop()
	{
		return m_bBossDrop;
	}

	public float GetExecTime()
	{
		return m_fExecTime;
	}
}
