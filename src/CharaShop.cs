/*
 * Runs a shop customer as a per-frame state machine. Update dispatches on m_eStatus to handlers
 * for waiting near the spawn point, walking to the sushi stall, eating, panicking after damage and
 * dying. Eating has its own sub-state, m_nEatStatus. NextEatStatus steps it and SetEatStatus jumps
 * it, and both reset the shared timer m_fEatWorkTime. Seat occupancy lives on the SushiStall
 * component, fetched from CharaManager on each use, so a seat must be claimed through CheckSit and
 * MoveSitSeat before SitSeat, and released by SeatOff on death, panic or leaving. In boss mode the
 * customer starts seated in seat 1 as a VIP whose life is refilled every frame.
 */
using UnityEngine;

public class CharaShop : CharaEnemy
{
	public const float FACE_ICON_OFFSET_Y = 1.7f;
	public const float FACE_ICON_WAIT_UI = 1.5f;
	public const float FACE_ICON_WAIT_AI = 2f;

	public const float ODER_THINK_TIME = 0f;

	public const float ANGER_TIME = 180f;

	/// <summary>
	/// Results of CheckSit: SIT_NG when there is no stall or it is farther than 5 units,
	/// SIT_NG_FULL when it is within range but no free seat was found.
	/// </summary>
	public const int SIT_NG = 0;
	public const int SIT_OK = 1;
	public const int SIT_NG_FULL = -1;

	/// <summary>
	/// Eating sub-states. Several run in numeric order so NextEatStatus can step with ++: 1→2→3,
	/// 5→6→7 and 8→9. STAND_WAIT, SEAT_MOVE, ANGER and NEXT_ODER are entered only through
	/// SetEatStatus.
	/// </summary>
	public const int EAT_STATUS_STAND_WAIT = -1;
	public const int EAT_STATUS_SEAT_MOVE = 0;
	public const int EAT_STATUS_SIT_START = 1;
	public const int EAT_STATUS_SIT_LP = 2;
	public const int EAT_STATUS_SIT_ODER = 3;
	public const int EAT_STATUS_SIT_ANGER = 4;
	public const int EAT_STATUS_SIT_EAT_START = 5;
	public const int EAT_STATUS_SIT_EAT_END = 6;
	public const int EAT_STATUS_SIT_NEXT_ODER = 7;
	public const int EAT_STATUS_SKY_START = 8;
	public const int EAT_STATUS_SKY_END = 9;

	/// <summary>
	/// Seconds spent in panic. Reaching 7 ends it, and it is set to 7 directly when the player
	/// comes close.
	/// </summary>
	private float m_fPanicTime;
	/// <summary>
	/// Countdown for the current panic heading. 0 means UpdatePanic picks a new random direction on
	/// its next frame.
	/// </summary>
	private float m_fPanicDir;
	/// <summary>
	/// Foods eaten since sitting. Outside boss mode, 3 satisfies IsClear.
	/// </summary>
	private int m_nEatNum;
	private bool m_bSitFlag;
	private bool m_bSkull;
	private bool m_bChangeDead;

	private bool m_bEatBossDrop;

	private bool m_bVIP;

	private int m_nEatStatus;

	private float m_fAngerTime;

	/// <summary>
	/// Timer for the current eating sub-state, reset by SetEatStatus and NextEatStatus.
	/// UpdateShopMove also reuses it as a walking-home timeout.
	/// </summary>
	private float m_fEatWorkTime;

	/// <summary>
	/// Accumulates while the customer is between 3 and 6 units from the stall. After 5 seconds
	/// UpdateWalkSushiStall moves the customer onto the stall.
	/// </summary>
	private float m_fWalkSafeTimer;

	/// <summary>
	/// Set the first time the player comes within 2 units. From then on UpdateShopMove keeps the
	/// customer facing the player until it leaves for the stall.
	/// </summary>
	private bool m_bTalkPlayer;

	/// <summary>
	/// -1 means no seat is held.
	/// </summary>
	private int m_nSeatID = -1;
	private int m_nEatID = -1;

	/// <summary>
	/// A face balloon is showing while m_cGameObject is non-null. m_nType holds its face id and
	/// m_fTime the remaining display time.
	/// </summary>
	private BallonInfo m_cBalloon = new BallonInfo();

	/// <summary>
	/// Point set through SetObjectPoint. Its find flag sends this customer to the stall. On death
	/// the point receives DeadSpawnCustomer and the link is cleared.
	/// </summary>
	private ObjectStrongPoint m_cObjectPoint;
	private int m_nObjectPointIndex = -1;

	private bool m_bToSushiStall;

	private int GetEatId() {
		return m_nEatID;
	}

	public ObjectStrongPoint GetObjectPoint() {
		return m_cObjectPoint;
	}

	public void SetObjectPoint(ObjectStrongPoint cPoint, int nIndex) {
		m_cObjectPoint = cPoint;
		m_nObjectPointIndex = nIndex;
	}

	public void StartRunSushiStall() {
		m_eStatus = ECHARA_STATUS.eRUN_SUSHI_STALL;
		m_cAITarget = null;
		m_bToSushiStall = true;
	}

	/// <summary>
	/// Resets all per-life state and parks the customer at m_vInitPos in eFORCE_STOP. StartShop is
	/// what later sets it moving.
	/// </summary>
	public override void Start() {
		base.Start();

		m_fPanicTime = 0.0f;
		m_fPanicDir = 0.0f;
		m_bSitFlag = false;
		m_nSeatID = 0;
		m_nEatNum = 0;
		m_nEatID = -1;
		m_bEatBossDrop = false;

		m_bSkull = false;
		m_bChangeDead = false;

		m_bVIP = false;

		m_fAngerTime = 0.0f;

		m_fEatWorkTime = 0.0f;
		m_fWalkSafeTimer = 0.0f;

		m_eType = ECHARA_TYPE.eSHOP;
		m_eStatus = ECHARA_STATUS.eFORCE_STOP;
		m_cGameObject.transform.position = m_vInitPos;
		m_cGameObject.transform.rotation = Quaternion.Euler(0.0f, ANGER_TIME, 0.0f);

		// In boss mode the customer is placed directly in seat 1 and enters eating as a VIP.
		// SitSeat runs even without a stall, so the eating flow still starts at SIT_START.
		if (GameParam.IsActionGameModeBoss()) {
			GameObject o = CharaManager.GetSushiStallObject();
			if (o != null) {
				m_nSeatID = 1;//座るのはフロアボスと決まって居るので固定
				SushiStall s = o.GetComponent<SushiStall>();
				if (s != null) {
					m_cGameObject.transform.position = s.GetSeatPos(m_nSeatID);
					s.SeatOnChara(m_nSeatID, this);
				}
			}
			SitSeat();
			m_eStatus = ECHARA_STATUS.eEAT;
			m_cAITarget = null;
			m_fNoDamage = 20f;
			m_bVIP = true;
		}
	}

	/// <summary>
	/// The order matters. A global force stop overrides the status before dispatch, and
	/// UpdateCommon can switch to eDEAD so that the death handler runs in the same frame. eVIEWER
	/// and eFORCE_STOP return early, which skips falling, colour, balloon and delete updates.
	/// </summary>
	public override void Update() {

		if (m_bSkip) {
			return;
		}

		if (CharaManager.GetAllForceStop()) {
			m_eStatus = ECHARA_STATUS.eFORCE_STOP;
		}

		if (m_bVIP) {
			UpdateVIP();
		}
		UpdateCommon();

		switch (m_eStatus) {
		case ECHARA_STATUS.eVIEWER:
			UpdateAction();
			return;
		case ECHARA_STATUS.eFORCE_STOP:
			UpdateForceStop();
			return;
		case ECHARA_STATUS.eMOVE:
			UpdateShopMove();
			break;
		case ECHARA_STATUS.eRUN_SUSHI_STALL:
			UpdateRunSushiStall();
			break;
		case ECHARA_STATUS.eEAT:
			UpdateShopEat();
			break;
		case ECHARA_STATUS.eDEAD:
			UpdateShopDead();
			break;
		case ECHARA_STATUS.eDAMAGE:
			UpdateShopDamage();
			break;
		case ECHARA_STATUS.ePANIC:
			UpdatePanic();
			break;
		}

		// Falling is not applied while eating, so a seated customer keeps the seat's height.
		if (m_eStatus != ECHARA_STATUS.eEAT) {
			UpdateFall();
		}

		UpdateColor();
		UpdateAction();
		UpdateBalloon();
		UpdateDelete();
	}

	/// <summary>
	/// All distances here are squared on the XZ plane, so 4.0 means 2 units.
	/// </summary>
	private void UpdateShopMove() {
		if (IsFall()) {
			return;
		}

		if (m_cPlayerChara == null ||
		    m_cGameObject == null) {
			return;
		}

		// プレイヤーと近づいたら
		Vector3 vLen = m_cPlayerChara.m_vPos - m_vPos;
		float fLen = UtilMath.GetLengthSQXZ(ref vLen);

		OccurEventUtility.CheckDiscoverCustomer(fLen);

		if (fLen < 4.0f && !m_bTalkPlayer) {
			OccurEventUtility.OccurrenceInviteCustomer();
			DropHealItem(DropFood.EDropFood.eTALK_CUSTOMER, false);
			StartBallonFace(1);
			m_bTalkPlayer = true;
		}

		// 立ち止まっている期間か
		if (m_bTalkPlayer) {
			bool bAction = false;
			bool bFinish = false;
			if (GetAction() == CharaActionID.m_nACT_GUEST1 || GetAction() == CharaActionID.m_nACT_GUEST2) {
				bAction = true;
			}

			bFinish = IsAnimationFinish();

			if (bAction && bFinish && m_cBalloon.m_cGameObject == null) {
				StartRunSushiStall();
				if (m_cObjectPoint != null) {
					m_cObjectPoint.SetFind(true);
					BattleUIManager.AddMiniMapHouse(m_nObjectPointIndex);
				}

				StartBallonFace(7);
				SoundManager.EasyPlaySE(SoundLabel.SE.GOTO_YATAI01, null);
			} else {
				vLen.y = 0;
				m_cGameObject.transform.rotation = Quaternion.LookRotation(vLen);
				// Picks one of the two guest actions at random, but only when neither is already
				// playing.
				if (!bAction) {
					if (Random.value < 0.5f) {
						SetAction(CharaActionID.m_nACT_GUEST1, false);
					} else {
						SetAction(CharaActionID.m_nACT_GUEST2, false);
					}
				}
				return;
			}
		} else {
			// Without meeting the player, the customer still heads to the stall once its point's
			// find flag is set.
			if (m_cObjectPoint != null) {
				if (m_cObjectPoint.GetFind()) {
					StartRunSushiStall();
				}
			}
		}

		// Otherwise it walks back toward m_vInitPos at 0.03 per frame while more than 2 units
		// away. After more than 10 seconds of walking it is snapped onto the spawn point.
		vLen = m_vInitPos - m_cGameObject.transform.position;
		fLen = UtilMath.GetLengthSQXZ(ref vLen);

		if (fLen > 4.0f) {
			m_vOldDir = vLen;
			m_vOldDir.Normalize();
			m_vOldDir = m_vOldDir * 0.03f;
			m_cGameObject.transform.rotation = Quaternion.LookRotation(m_vOldDir);
			AddPos(ref m_vOldDir);
			SetAction(CharaActionID.m_nACT_WALK, false);

			m_fEatWorkTime += GlobalParam.s_DeltaTime;
			if (m_fEatWorkTime > 10.0f) {
				m_cGameObject.transform.position = m_vInitPos;
				m_fEatWorkTime = 0.0f;
			}

		} else {
			SetAction(CharaActionID.m_nACT_IDLE, false);
		}
	}

	/// <summary>
	/// Both successful outcomes switch to eEAT, so UpdateShopEat drives the customer from then on.
	/// An immediately free seat goes to SEAT_MOVE, a full stall to STAND_WAIT.
	/// </summary>
	private void UpdateRunSushiStall() {
		if (IsFall()) {
			return;
		}

		int nNow = CheckSit();
		if (nNow == SIT_OK) {
			MoveSitSeat();
			m_eStatus = ECHARA_STATUS.eEAT;
			m_cAITarget = null;
		} else if (nNow == SIT_NG_FULL) {
			StandWait();
			m_eStatus = ECHARA_STATUS.eEAT;
			m_cAITarget = null;
		} else {
			UpdateWalkSushiStall();
		}
	}

	/// <summary>
	/// m_fDeadCnt of 0 marks the first frame of death. On it the customer plays the collapse action
	/// and sound and records the result (unless m_bChangeDead is set), releases its seat and
	/// notifies its point.
	/// </summary>
	private void UpdateShopDead() {
		if (m_fDeadCnt == 0) {
			if (!m_bChangeDead) {
				SetAction(CharaActionID.m_nACT_DEAD, true);
				SoundManager.EasyPlaySE(SoundLabel.SE.COLLAPSE01, GetGameObject(), true);
				AddDeadResult();
			}

			if (IsFall()) {
				Vector3 vPos = m_cGameObject.transform.position;
				vPos.y = 50.0f;
				m_cGameObject.transform.position = vPos;
			}

			SeatOff();
			if (m_cObjectPoint != null) {
				m_cObjectPoint.DeadSpawnCustomer();
				m_cObjectPoint = null;
				m_nObjectPointIndex = -1;
			}
		} else if (m_fDeadCnt >= 7.0f) {
			if (!m_bSkull && !m_bChangeDead) {
				CharaManager.EasyStartSkull(this);
				m_bSkull = true;
			}
			RemoveFromDead(false);
		}

		if (m_eStatus == ECHARA_STATUS.eDEAD) {
			m_fDeadCnt += GlobalParam.s_DeltaTime;
		}
	}

	/// <summary>
	/// Hides the customer at height 200 above the spawn XZ. A forced call lifts the counter to at
	/// least 7, so a death forced at 2 seconds continues from 7 toward the 30-second GotoSky check.
	/// </summary>
	override protected void RemoveFromDead(bool bForce) {

		Vector3 vPos = m_vInitPos;
		vPos.y = 200.0f;
		SetPos(ref vPos);

		if (bForce) {
			if (m_fDeadCnt < 7.0f) {
				m_fDeadCnt = 7.0f;
			}
		}

		if (m_fDeadCnt >= 30.0f) {
			GotoSky();
		}
	}

	/// <summary>
	/// A heading is picked when m_fPanicDir is 0 and held for about one second. Movement is 0.03
	/// per frame.
	/// </summary>
	private void UpdatePanic() {
		if (IsFall()) {
			return;
		}

		// パニック吹き出しだけは強制的に出す。
		if (m_cBalloon.m_nType != 3) {
			StartBallonFace(3);
		}

		if (m_fPanicDir == 0) {
			Vector3 vDir = new Vector3();
			vDir.x = Random.Range(-1.0f, 1.0f);
			vDir.y = 0.0f;
			vDir.z = Random.Range(-1.0f, 1.0f);
			m_vOldDir = vDir;
			m_vOldDir.Normalize();
			m_vOldDir = m_vOldDir * 0.03f;
			m_fPanicDir = 1.0f;
		}

		m_cGameObject.transform.rotation = Quaternion.LookRotation(m_vOldDir);

		AddPos(ref m_vOldDir);

		m_fPanicDir -= GlobalParam.s_DeltaTime;
		if (m_fPanicDir < 0) {
			m_fPanicDir = 0;
		}

		SetAction(CharaActionID.m_nACT_PANIC_RUN, true);
		SceneAction.SetActionPanicFlag(true);

		// After 0.7 seconds, a player within 5 units sets the time to 7. Adding the frame time
		// then pushes it past 7, so the panic ends in the same frame.
		if (m_fPanicTime > 0.7f) {
			if (m_cPlayerChara != null) {
				Vector3 vLen = m_cPlayerChara.m_vPos - m_cGameObject.transform.position;
				float fLen = UtilMath.GetLengthSQXZ(ref vLen);

				if (fLen < 25.0f) {
					m_fPanicTime = 7.0f;
				}
			}
		}

		m_fPanicTime += GlobalParam.s_DeltaTime;
		if (m_fPanicTime > 7.0f) {
			EndBalloon();
			m_fPanicTime = 0;
			m_fPanicDir = 0;
			ActionStop(true);
			// A customer that was already bound for the stall resumes that trip, and any other
			// returns to waiting.
			if (m_bToSushiStall) {
				StartRunSushiStall();
			} else {
				m_eStatus = ECHARA_STATUS.eMOVE;
			}
		}
	}

	/// <summary>
	/// m_fEatWorkTime is added at the end of every call, so each threshold below measures time
	/// spent in the current sub-state.
	/// </summary>
	private void UpdateShopEat() {

		switch (m_nEatStatus) {
		// Each time the irritated action finishes, the seats are rechecked. If still full, the
		// action restarts. If a seat is free, the customer moves to it. If out of range, it walks
		// toward the stall while staying in STAND_WAIT.
		case EAT_STATUS_STAND_WAIT:
		{
			if (GetAction() != CharaActionID.m_nACT_IRRITATED) {
				SetAction(CharaActionID.m_nACT_IRRITATED, true);
			} else if (GetShopActionFinish() == true) {
				int nNow = CheckSit();
				if (nNow == SIT_NG_FULL) {
					ForceLoopAction(CharaActionID.m_nACT_IRRITATED);
				} else if (nNow == SIT_OK) {
					MoveSitSeat();
				} else {
					UpdateWalkSushiStall();
				}
			}
		}
		break;
		case EAT_STATUS_SEAT_MOVE:
		{
			// Ends either on arrival or on UpdateWalkSeat's 7-second timeout, and SitSeat then
			// moves to SIT_START. The sound is skipped on the result scene.
			if (UpdateWalkSeat()) {
				if (GameSceneManager.GetScene() != GameSceneManager.ESCENE.eACTION_RESULT) {
					SoundManager.EasyPlaySE(SoundLabel.SE.SIT01, GetGameObject(), true);
				}
				SitSeat();
			}
		}
		break;
		case EAT_STATUS_SIT_START:
		{
			int nAction = GetAction();
			if (nAction != 16 && nAction != 17) {
				SetAction(CharaActionID.m_nACT_SIT, true);
			} else if (GetShopActionFinish() == true) {
				StartBallonFace(5);
				SetAction(CharaActionID.m_nACT_SIT_LP, true);
				//ここから寿司食うまで極端に短くする。
				NextEatStatus();
			}
		}
		break;
		case EAT_STATUS_SIT_LP:
		{
			if (GetBallonFinish() == true) {
				NextEatStatus();
			}
		}
		break;
		// With ODER_THINK_TIME at 0, this runs on the first frame whose timer is positive.
		case EAT_STATUS_SIT_ODER:
		{
			if (m_fEatWorkTime > ODER_THINK_TIME) {
				if (IsClear()) {
					SetEatStatus(EAT_STATUS_SIT_NEXT_ODER);
					return;
				} else {
					int nFoodNum = GameParam.GetSushiStallFoodNum();
					if (nFoodNum <= 0) {
						// m_fAngerTime only grows inside SIT_ANGER and keeps accumulating across
						// repeated anger cycles. Face 2 and the angry-result flag are triggered
						// only after more than 180 seconds in total, and then the count restarts.
						if (m_fAngerTime > ANGER_TIME) {
							StartBallonFace(2);
							GameParam.SetResultCustomerAngry(true);
							m_fAngerTime = 0;
						}
						SetAction(CharaActionID.m_nACT_SIT_IRRITATED, true);
						SetEatStatus(EAT_STATUS_SIT_ANGER);
					} else {
						m_fAngerTime = 0;
						StartBallonFace(4);
						SetEatStatus(EAT_STATUS_SIT_EAT_START);
					}
				}
			}
		}
		break;
		// Returns to ordering as soon as food appears or the irritated action finishes, with the
		// timer reset.
		case EAT_STATUS_SIT_ANGER:
		{
			m_fAngerTime += GlobalParam.s_DeltaTime;
			if (GetShopActionFinish() || GameParam.GetSushiStallFoodNum() > 0) {
				if (GameParam.GetSushiStallFoodNum() > 0) {
					SetAction(CharaActionID.m_nACT_SIT_LP, true);
				}
				SetEatStatus(EAT_STATUS_SIT_ODER);
				m_fEatWorkTime = 0; // 食べに来るまで少しウエイト
			}
		}
		break;
		case EAT_STATUS_SIT_EAT_START:
		{
			// For the first 2 seconds DoEat runs on every frame while food remains and IsClear is
			// false. Outside boss mode, several foods can be taken here until the count reaches 3.
			if (m_fEatWorkTime > 2.0f) {
				SetAction(CharaActionID.m_nACT_SIT_EAT, true);
				NextEatStatus();
			} else {
				if (GameParam.GetSushiStallFoodNum() > 0 && !IsClear()) {
					DoEat();
				}
			}
		}
		break;
		case EAT_STATUS_SIT_EAT_END:
		{
			// Replays the eat action each time it finishes until more than 5 seconds have passed,
			// then returns to the seated loop.
			if (GetShopActionFinish()) {
				if (m_fEatWorkTime > 5.0f) {
					SetAction(CharaActionID.m_nACT_SIT_LP, true);
					NextEatStatus();
				} else {
					ForceLoopAction(CharaActionID.m_nACT_SIT_EAT);
				}
			}
		}
		break;
		case EAT_STATUS_SIT_NEXT_ODER:
		{
			// The customer leaves when its own clear condition is met, or outside boss mode when
			// the total food sold reaches the clear target. In the latter case AllShopSky sends
			// every seated customer to SKY_START.
			bool bNormalClear = false;
			if (!GameParam.IsActionGameModeBoss()) {
				if (IsNormalGameClear()) {
					bNormalClear = true;
				}
			}

			if (IsClear() || bNormalClear) {
				StartBallonFace(4);
				SetEatStatus(EAT_STATUS_SKY_START);
				if (IsNormalGameClear()) {
					AllShopSky();
				}
			} else {
				SetEatStatus(EAT_STATUS_SIT_ODER);
			}
		}
		break;
		case EAT_STATUS_SKY_START:
		{
			if (m_fEatWorkTime > 2.0f) {
				SoundManager.EasyPlaySE(SoundLabel.SE.FLY01, GetGameObject(), true);
				SoundManager.EasyPlaySE(SoundLabel.SE.GOTO_HEVEN01, GetGameObject(), true);
				EffectUtil.ShopCharaSky(m_cMainTrans, this);
				SetAction(CharaActionID.m_nACT_ROCKET, true);
				NextEatStatus();
			}
		}
		break;
		case EAT_STATUS_SKY_END:
		{
			// Once the rocket action finishes, the customer drops a heal item, releases its seat
			// (which leaves m_nEatStatus at SEAT_MOVE), resets through GotoSky and counts a sky
			// result.
			if (GetShopActionFinish()) {
				if (IsNormalGameClear()) {
					SceneAction.SetClearSky(true);
				}
				DropHealItem(DropFood.EDropFood.eSKY_CUSTOMER, true);
				ResetEat();
				SeatOff();
				GotoSky();
				GameParam.AddResultSky();
			}
		}
		break;
		}

		m_fEatWorkTime += GlobalParam.s_DeltaTime;
	}

	/// <summary>
	/// Takes stall food at index 0, or the priciest for a VIP, then records its id and boss-drop
	/// flag and removes it from the stall. If the food is null, nothing changes and 0 is returned.
	/// </summary>
	private int DoEat() {
		int nPrice = 0;

		int nFoodIndex = 0;
		if (m_bVIP) {
			nFoodIndex = SearchFoodVIP();
		}
		ActionFood actFood = GameParam.GetSushiStallFood(nFoodIndex);

		if (actFood != null) {
			m_nEatID = actFood.m_nID;
			m_bEatBossDrop = actFood.m_bBossDrop;
			nPrice = GetFoodPrice(actFood);
			GameParam.SubSushiStallFood(nFoodIndex);
			m_nEatNum++;
			OccurEventUtility.OccurrenceSellFood();
		}

		return nPrice;
	}

	/// <summary>
	/// Returns 0 whenever the food, the database manager or the database entry is missing.
	/// </summary>
	private int GetFoodPrice(ActionFood cActFood) {
		if (cActFood == null) {
			return 0;
		}

		ShopDatabaseManager cManager = ShopDatabaseManager.GetInstance();
		if (cManager == null) {
			return 0;
		}
		ShopFood cShopFood = cManager.GetFood(cActFood.m_nID);
		if (cShopFood == null) {
			return 0;
		}

		return cShopFood.Price;
	}

	/// <summary>
	/// Beyond 3 units, the first call creates the AI target and routes to a random seat
	/// (Random.Range with int bounds excludes GetSeatCount), or to the stall centre when there is
	/// no SushiStall. Within 3 units the target is cleared and the customer stops.
	/// </summary>
	private void UpdateWalkSushiStall() {
		GameObject cObject = CharaManager.GetSushiStallObject();
		if (cObject != null) {
			Vector3 vLen = cObject.transform.position - m_cGameObject.transform.position;
			float fLen = UtilMath.GetLengthSQXZ(ref vLen);

			if (fLen > 9.0f) {// たどり着いてない
				if (m_cAITarget == null) {
					m_cAITarget = new CharaEnemyTarget(CharaManager.GetSushiStallObject(), null);
					SushiStall s = cObject.GetComponent<SushiStall>();
					if (s != null) {
						SearchAIRoute(s.GetSeatPos(Random.Range(0, s.GetSeatCount())), true);
					} else {
						SearchAIRoute(cObject.transform.position, true);
					}
				}

				UpdateAI_AppStall();
				SetAction(CharaActionID.m_nACT_WALK, false);
				if (fLen < 36.0f) {
					m_fWalkSafeTimer += GlobalParam.s_DeltaTime;
					if (m_fWalkSafeTimer > 5.0f) {
						Vector3 vPos = cObject.transform.position;
						vPos.z += 1.0f;
						m_cGameObject.transform.position = cObject.transform.position;
						m_fWalkSafeTimer = 0.0f;
					}
				}
			} else {
				m_cAITarget = null;
				ActionStop(false);
			}
		}
	}

	/// <summary>
	/// Walks in a straight line to seat m_nSeatID, or to the stall centre if the id is out of
	/// range. It arrives within about 0.71 units (squared 0.5). It returns true on arrival or after
	/// more than 7 seconds.
	/// </summary>
	private bool UpdateWalkSeat() {
		bool bReturn = false;
		GameObject cObject = CharaManager.GetSushiStallObject();
		if (cObject != null) {
			Vector3 vTarget = cObject.transform.position;
			SushiStall s = cObject.GetComponent<SushiStall>();
			if (s != null) {
				if (m_nSeatID >= 0 && m_nSeatID < s.GetSeatCount()) {
					vTarget = s.GetSeatPos(m_nSeatID);
				}
			}

			Vector3 vLen = vTarget - m_cGameObject.transform.position;
			float fLen = UtilMath.GetLengthSQXZ(ref vLen);
			if (fLen > 0.5f) {// たどり着いてない
				m_vOldDir = vLen;
				m_vOldDir.Normalize();
				m_vOldDir = m_vOldDir * 0.03f;
				m_cGameObject.transform.rotation = Quaternion.LookRotation(m_vOldDir);

				AddPos(ref m_vOldDir);
				SetAction(CharaActionID.m_nACT_WALK, false);
				bReturn = false;
			} else {
				ActionStop(false);
				bReturn = true;
			}
		}
		m_fEatWorkTime += GlobalParam.s_DeltaTime;
		if (m_fEatWorkTime > 7.0f) {
			ActionStop(false);
			bReturn = true;
		}

		return bReturn;
	}

	/// <summary>
	/// Places the customer, makes the given position its new home and starts the waiting behaviour.
	/// </summary>
	public void StartShop(ref Vector3 vPos) {
		SetPos(ref vPos);
		GetGameObject().transform.rotation = Quaternion.Euler(0.0f, ANGER_TIME, 0.0f);
		m_vInitPos = vPos;
		m_eStatus = ECHARA_STATUS.eMOVE;
	}

	/// <summary>
	/// Resets the counters and flags, parks the customer 200 units above its home with full life
	/// and stops it in eFORCE_STOP.
	/// </summary>
	public void GotoSky() {
		m_eStatus = ECHARA_STATUS.eFORCE_STOP;
		m_fPanicTime = 0.0f;
		m_fPanicDir = 0.0f;
		m_bSitFlag = false;
		m_nSeatID = 0;
		m_nEatNum = 0;
		m_nEatID = -1;
		m_bEatBossDrop = false;
		m_fEatWorkTime = 0.0f;
		m_fWalkSafeTimer = 0.0f;
		m_fAngerTime = 0.0f;
		m_fDeadCnt = 0.0f;

		m_bSkull = false;
		m_bChangeDead = false;

		Vector3 vPos = new Vector3(m_vInitPos.x, m_vInitPos.y + 200.0f, m_vInitPos.z);
		SetPos(ref vPos);
		m_cGameObject.transform.rotation = Quaternion.Euler(0.0f, ANGER_TIME, 0.0f);

		m_nLife = m_nLifeMax;
	}

	/// <summary>
	/// Relies on the consecutive numbering of the EAT_STATUS constants.
	/// </summary>
	private void NextEatStatus() {
		++m_nEatStatus;
		m_fEatWorkTime = 0;
	}

	private void SetEatStatus(int nStatus) {
		m_nEatStatus = nStatus;
		m_fEatWorkTime = 0;
	}

	public int GetEatStatus() {
		return m_nEatStatus;
	}

	/// <summary>
	/// In boss mode, clear means having eaten a food flagged as a boss drop. Otherwise it means 3
	/// foods eaten.
	/// </summary>
	private bool IsClear() {
		bool bReturn = false;

		if (GameParam.IsActionGameModeBoss()) {
			if (m_bEatBossDrop) {
				bReturn = true;
			}
		} else {
			if (m_nEatNum >= 3) {
				bReturn = true;
			}
		}

		return bReturn;
	}

	/// <summary>
	/// Keeps the first index with a strictly higher price. For prices 100, 300 and 300 it returns
	/// 1. It returns 0 when there is no manager or no positive price.
	/// </summary>
	private int SearchFoodVIP() {
		int nNum = GameParam.GetSushiStallFoodNum();
		int nMaxIndex = 0;
		int nPrice = 0;

		ShopDatabaseManager cManager = ShopDatabaseManager.GetInstance();

		if (cManager != null) {
			for (int i = 0; i < nNum; ++i) {
				ActionFood actFood = GameParam.GetSushiStallFood(i);
				if (actFood != null) {
					ShopFood cShopFood = cManager.GetFood(actFood.m_nID);
					if (cShopFood != null) {
						if (nPrice < cShopFood.Price) {
							nPrice = cShopFood.Price;
							nMaxIndex = i;
						}
					}
				}
			}
		}

		return nMaxIndex;
	}

	/// <summary>
	/// A non-looping animation counts as done when it finishes. A looping one counts as done once
	/// GetAnimationCount exceeds 1.
	/// </summary>
	private bool GetShopActionFinish() {
		if (!IsAnimationLoop()) {
			if (IsAnimationFinish()) {
				return true;
			}
		} else {
			if (GetAnimationCount() > 1) {
				return true;
			}
		}
		return false;
	}


	/// <summary>
	/// 攻撃に会った時の挙動
	/// </summary>
	private void UpdateShopDamage() {

		if (IsFall()) {
			return;
		}

		// A VIP ignores damage and goes straight back to eating.
		if (m_bVIP) {
			m_eStatus = ECHARA_STATUS.eEAT;
			return;
		}

		DamageResetCondition();

		if (m_bSitFlag) {
			SetAction(CharaActionID.m_nACT_SIT_DAMAGE, true);
		} else {
			SetAction(CharaActionID.m_nACT_DAMAGE, true);
		}

		int nAction = GetAction();
		// Once the damage action finishes, zero life leads to death. Otherwise the customer
		// panics, with a sound if the player is within 4 units.
		if (nAction == 20 || nAction == 6) {
			if (GetShopActionFinish()) {
				if (GetLife() <= 0) {

					m_eStatus = ECHARA_STATUS.eDEAD;
				} else {
					if (m_cPlayerChara != null) {
						Vector3 vLen = m_vPos - m_cPlayerChara.m_vPos;
						float fLen = UtilMath.GetLengthSQXZ(ref vLen);

						// パニック状態に
						if (fLen < 16.0f) {
							SoundManager.EasyPlaySE(SoundLabel.SE.PANIC01, GetGameObject(), true);
						}
					}

					StartPanic();
					m_eStatus = ECHARA_STATUS.ePANIC;
				}
			}
		}
	}

	/// <summary>
	/// Gives up any seat before panicking and registers with the player's panic handling.
	/// </summary>
	protected void StartPanic() {
		SeatOff();
		if (m_cPlayerChara != null) {
			m_cPlayerChara.StartPanic(this);
		}
	}

	/// <summary>
	/// Ignored while seated, so only standing customers can be panicked from outside.
	/// </summary>
	public void SetPanic() {
		if (!m_bSitFlag) {
			m_fPanicTime = 0.0f;
			m_fPanicDir = 0.0f;
			m_eStatus = ECHARA_STATUS.ePANIC;
		}
	}

	/// <summary>
	/// Within 5 units, claims the first free seat in index order by storing it in m_nSeatID. Within
	/// range but without a SushiStall component, the result is SIT_NG_FULL.
	/// </summary>
	private int CheckSit() {
		int nReturn = SIT_NG;
		GameObject cObject = CharaManager.GetSushiStallObject();

		if (cObject != null) {
			Vector3 vLen = cObject.transform.position - m_cGameObject.transform.position;
			float fLen = UtilMath.GetLengthSQXZ(ref vLen);

			if (fLen < 25.0f) {
				SushiStall s = cObject.GetComponent<SushiStall>();
				if (s != null) {
					int nSeatNum = s.GetSeatCount();
					for (int i = 0; i < nSeatNum; ++i) {
						if (!s.IsSeatSat(i)) {
							nReturn = SIT_OK;
							m_nSeatID = i;
							break;
						}
					}
				}
				if (nReturn == SIT_NG) {
					nReturn = SIT_NG_FULL;
				}
			}
		}

		return nReturn;
	}

	/// <summary>
	/// Overwrites m_nSeatID with the nearest free seat within 100 units (squared 10000). If no seat
	/// qualifies, the previous value is kept.
	/// </summary>
	private void CheckNearSitID() {
		GameObject cObject = CharaManager.GetSushiStallObject();

		if (cObject != null) {
			SushiStall s = cObject.GetComponent<SushiStall>();
			if (s != null) {
				float fLenMAX = 10000.0f;
				int nSeatNum = s.GetSeatCount();
				for (int i = 0; i < nSeatNum; ++i) {
					if (!s.IsSeatSat(i)) {
						Vector3 vLen = s.GetSeatPos(i) - m_cGameObject.transform.position;
						float fLen = UtilMath.GetLengthSQXZ(ref vLen);
						if (fLen < fLenMAX) {
							m_nSeatID = i;
							fLenMAX = fLen;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Stops the player from chasing this customer, reserves the nearest free seat on the stall and
	/// starts walking to it.
	/// </summary>
	private void MoveSitSeat() {
		if (m_cPlayerChara != null) {
			m_cPlayerChara.RemoveChaseList(this);
		}
		GameObject cObject = CharaManager.GetSushiStallObject();
		if (cObject != null) {
			SushiStall s = cObject.GetComponent<SushiStall>();
			if (s != null) {
				CheckNearSitID();
				s.SeatOnChara(m_nSeatID, this);
			}
		}
		SetEatStatus(EAT_STATUS_SEAT_MOVE);
	}

	/// <summary>
	/// Begins a fresh meal: the eaten count and the boss-drop flag are cleared so that IsClear
	/// starts over.
	/// </summary>
	private void SitSeat() {
		if (m_cPlayerChara != null) {
			m_cPlayerChara.RemoveChaseList(this);
		}
		m_nEatNum = 0;
		m_nEatID = -1;
		m_bEatBossDrop = false;
		m_bSitFlag = true;
		if (m_cGameObject != null) {
			SetEatStatus(EAT_STATUS_SIT_START);
		}
	}

	private void StandWait() {
		if (m_cPlayerChara != null) {
			m_cPlayerChara.RemoveChaseList(this);
		}
		SetEatStatus(EAT_STATUS_STAND_WAIT);
	}

	/// <summary>
	/// Finds its own seat through GetSitCharaIndex rather than m_nSeatID. The eat counters reset
	/// only when the stall exists, but m_bSitFlag is cleared in every case.
	/// </summary>
	private void SeatOff() {
		GameObject cObject = CharaManager.GetSushiStallObject();
		if (cObject != null) {
			SushiStall s = cObject.GetComponent<SushiStall>();
			if (s != null) {
				m_nEatNum = 0;
				m_nEatID = -1;
				m_bEatBossDrop = false;
				SetEatStatus(EAT_STATUS_SEAT_MOVE);
				int nIndex = s.GetSitCharaIndex(this);
				if (nIndex >= 0) {
					s.SeatOffChara(nIndex, this);
				}
				m_nSeatID = -1;
			}
		}
		m_bSitFlag = false;
	}

	private void ResetEat() {
		m_nEatNum = 0;
		m_nEatID = -1;
		m_bEatBossDrop = false;
	}

	private void RestartShop() {
		SetLife(GetLifeMax());
		m_vForceMove = GlobalParam.vZero;
		m_fDeadCnt = 0.0f;
		m_cGameObject.transform.rotation = GlobalParam.qIdentity;
		m_cGameObject.transform.position = m_vInitPos;
		m_cGameObject.transform.rotation = Quaternion.Euler(0.0f, ANGER_TIME, 0.0f);
		m_eStatus = ECHARA_STATUS.eMOVE;
	}

	/// <summary>
	/// Fills m_cDropItem for the given drop kind. When it yields heal items, the first is thrown
	/// from height 1.8, toward the player after a talk or backward for a sky exit, with an upward
	/// push of 8.
	/// </summary>
	private void DropHealItem(DropFood.EDropFood eDropFood, bool bSky) {
		DropManager.EasyCreateDropInfo(ref m_cDropItem, (int)eDropFood);

		DropItemInfo cInfo = m_cDropItem;
		if (cInfo != null) {
			int nHealNum = cInfo.m_nHealNum;

			if (nHealNum > 0) {
				Vector3 v = m_vPos;
				// 鮨屋娘の位置から10センチと現状の敵味方設定だと直撃すると外れるので少し高めに
				v.y = 1.8f;

				Vector3 vForce = GlobalParam.vZero;
				if (bSky) {
					vForce = m_cGameObject.transform.forward;
					vForce *= -1.0f;
				} else {
					CharaPlayer cPlayer = CharaManager.GetPlayerChara();
					if (cPlayer != null) {
						vForce = cPlayer.m_vPos - m_vPos;
					}
				}

				// 少しだけ動きをつける
				vForce.y = 8.0f;

				ObjectManager.DropHealItem(ref v, ref vForce, cInfo.m_anHeal[0]);
			}
		}
	}

	/// <summary>
	/// 風船ステイタスの開始
	/// </summary>
	private void StartBallonFace(int nFaceID) {
		// Only face ids 0 to 7 are accepted, and nothing is shown while the mesh renderer is
		// disabled. An active balloon is replaced, and its display time comes back through fTime.
		if (nFaceID < 0 || nFaceID >= 8) {
			return;
		}

		if (!GetMeshRenderEnable()) {
			return;
		}

		if (m_cBalloon.m_cGameObject != null) {
			EndBalloon();
		}

		BattleUIManager cManager = MonoBehaviourSceneSingleton<BattleUIManager>.SInstance;
		if (cManager != null) {
			float fTime = 0.0f;
			Vector3 vPos = m_cGameObject.transform.position;
			vPos.y += FACE_ICON_OFFSET_Y;
			m_cBalloon.m_cGameObject = BattleUIManager.ShowBalloonFace(nFaceID, GetGameObject().transform, 0.0f, ref fTime);
			m_cBalloon.m_nType = nFaceID;
			m_cBalloon.m_fTime = fTime;
			m_cBalloon.m_nMoney = 0;
		}

		// Faces 1 and 4 play the emotion sound when the player is within 4 units, except on the
		// result scene.
		if (GameSceneManager.GetScene() != GameSceneManager.ESCENE.eACTION_RESULT) {
			Vector3 v = m_vPos - m_cPlayerChara.m_vPos;
			float fLen = UtilMath.GetLengthSQXZ(ref v);
			if (fLen < 16.0f) {
				if (nFaceID == 4) {
					SoundManager.EasyPlaySE(SoundLabel.SE.EMOTION01, GetGameObject(), true);
				} else if (nFaceID == 1) {
					SoundManager.EasyPlaySE(SoundLabel.SE.EMOTION01, GetGameObject(), true);
				}
			}
		}
	}

	/// <summary>
	/// 吹き出しの更新
	/// </summary>
	private void UpdateBalloon() {
		// The balloon follows the customer, 0.8 higher while seated, and is ended when its time
		// runs out.
		if (m_cBalloon.m_cGameObject != null) {
			float fOffsetY = 0.0f;
			if (m_bSitFlag) {
				fOffsetY = 0.8f;
			}

			Vector3 vPos = m_cGameObject.transform.position;
			vPos.y += FACE_ICON_OFFSET_Y + fOffsetY;
			m_cBalloon.m_cGameObject.transform.position = vPos;

			m_cBalloon.m_fTime -= GlobalParam.s_DeltaTime;
			if (m_cBalloon.m_fTime < 0) {
				if (m_cBalloon.m_nMoney > 0) {
					BattleUIManager.MoneyShow(m_cBalloon.m_nMoney, 0, 1.0f, this);
				}
				EndBalloon();
			}
		}
	}

	/// <summary>
	/// 風船を終わらせる
	/// </summary>
	private void EndBalloon() {
		if (m_cBalloon.m_cGameObject != null) {
			m_cBalloon.m_cGameObject = null;
			m_cBalloon.m_nType = 0;
			m_cBalloon.m_fTime = 0.0f;
			m_cBalloon.m_nMoney = 0;
		}
	}

	private bool GetBallonFinish() {
		if (m_cBalloon.m_cGameObject == null) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Sets idle and runs one action update first, so the target action is set from a different
	/// current action rather than from itself.
	/// </summary>
	private void ForceLoopAction(int nActionID) {
		SetAction(CharaActionID.m_nACT_IDLE, true);
		UpdateAction();
		SetAction(nActionID, true);
	}

	public int GetEatNum() {
		return m_nEatNum;
	}

	/// <summary>
	/// Boss mode always reports 10. Otherwise it reports 3 minus foods eaten, so 1 eaten gives 2.
	/// </summary>
	public override int GetRestOderNum() {
		if (GameParam.IsActionGameModeBoss()) {
			return 10;
		} else {
			return 3 - m_nEatNum;
		}
	}

	/// <summary>
	/// While the boss-mode stall is alive, the VIP's life and m_fNoDamage are refilled every frame.
	/// </summary>
	private void UpdateVIP() {
		if (GameParam.IsActionGameModeBoss()) {
			if (!SceneAction.GetSushiStallDead()) {
				SetLife(GetLifeMax());
				m_fNoDamage = 20f;
			}
		}
	}

	private void UpdateCommon() {
		// Every customer dies when the stall is dead, and this repeats each frame, setting life to
		// -1 and status to eDEAD again.
		if (SceneAction.GetSushiStallDead()) {
			StartDead();
		}
	}

	/// <summary>
	/// Passing true skips the collapse action, sound, result and skull in UpdateShopDead.
	/// </summary>
	public void StartDead(bool bChangeDead = false) {
		SetLife(-1);
		m_bChangeDead = bChangeDead;
		m_eStatus = ECHARA_STATUS.eDEAD;
	}

	public override void SetStatus(ECHARA_STATUS eStatus) {
		base.SetStatus(eStatus);

		if (m_eStatus == ECHARA_STATUS.eDAMAGE) {
			// 敵反応シグナル
			BattleUIManager.AddMiniMapCharaDamage(this);
		}
	}

	/// <summary>
	/// Only seats holding a CharaShop are affected, and each jumps straight to SKY_START with its
	/// timer reset.
	/// </summary>
	private void AllShopSky() {
		GameObject cObject = CharaManager.GetSushiStallObject();
		if (cObject != null) {
			SushiStall s = cObject.GetComponent<SushiStall>();
			if (s != null) {
				int nSeatNum = s.GetSeatCount();
				for (int i = 0; i < nSeatNum; ++i) {
					CharaShop cShop = s.GetSeatChara(i) as CharaShop;
					if (cShop != null) {
						cShop.SetEatStatus(EAT_STATUS_SKY_START);
					}
				}
			}
		}
	}

	/// <summary>
	/// 今回は通常対戦でクリアしたか
	/// </summary>
	private bool IsNormalGameClear() {
		return GameParam.GetResultSellFoodNum() >= GameParam.GetClearFoodNum();
	}

	/// <summary>
	/// A zero vector is ignored. Otherwise m_vPos and the transform are both moved.
	/// </summary>
	public override void AddPos(ref Vector3 vAdd) {
		if (vAdd.x != 0.0f ||
		    vAdd.z != 0.0f ||
		    vAdd.y != 0.0f) {
			m_vPos += vAdd;
			if (m_cGameObject != null) {
				m_cGameObject.transform.position = m_vPos;
			}
		}
	}
}
