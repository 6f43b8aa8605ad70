/*
 * A map base that behaves as an enemy nest, neutral rubble or a player NPC house, depending on
 * m_nStrength. SettingPointParameter configures it from map data. Each frame, Update shows or
 * hides the three renderer groups by distance to the player and spawns customers for player bases.
 * For enemy nests it also checks player contact and attacks and runs timed routine waves.
 * AddDamage drives counter waves and, when life runs out, turns the nest neutral, queues a break
 * wave and scatters drops. All wave paths share m_sSpawnInfo, m_fSpawnTimer and m_nExecWaveType,
 * and Update drains the queue one enemy at a time through SpawnEnemy.
 */
using UnityEngine;

/*
	@class	ObjectStrongPoint
	@brief	拠点オブジェクトクラス
*/
public class ObjectStrongPoint : ObjectBase
{
	// 侵食度
	public const int EAREA_STRENGTH_NONE	= 0;	// なし
	/// <summary>
	/// Neutral is the state a destroyed nest falls to; AddDamage writes the literal 1, which equals
	/// this value.
	/// </summary>
	public const int EAREA_STRENGTH_NEUTRAL	= 1;	// 中立
	public const int EAREA_STRENGTH_PLAYER	= 2;	// プレイヤー
	public const int EAREA_STRENGTH_ENEMY	= 3;	// 敵
	public const int EAREA_STRENGTH_VOID	= 4;	// ボイド
	public const int EAREA_STRENGTH_ALL		= -1;	// すべて
	
	/// <summary>
	/// Only one of these three groups is visible at a time, chosen by m_nStrength in
	/// UpdateStrongPointView.
	/// </summary>
	public GameObject m_cEnemyNest;					//! 敵の巣
	public GameObject m_cNeutralRubble;				//! 中立非開放時
	public GameObject m_cNPCHouse;					//! NPCの家
	
	/// <summary>
	/// Caps only invited customer spawns, checked against CharaManager.GetShopNum; the uninvited
	/// single spawn does not check it.
	/// </summary>
	const int CUSTOMER_APPEAR_MAX_IN_MAP	= 20;	//! マップ内の客の出現最大数
	/// <summary>
	/// Seconds between enemies of one wave; the first pops at once because every wave start zeroes
	/// m_fSpawnTimer, so a wave of 5 finishes after about 4 × 0.3 = 1.2 s.
	/// </summary>
	const float SPAWN_ENEMY_INTERVAL		= 0.3f;	//! 出現間隔

	/// <summary>
	/// Added to the player's swing or hit reach as this point's own radius; the direction value is
	/// the angle passed to CharaUtil.CheckDirection.
	/// </summary>
	const float POINT_HIT_DISTANCE			= 0.6f;		//!当たり判定の距離
	const float POINT_HIT_DIRECTION			= 45f;		//!当たり判定の角度

	/// <summary>
	/// Kept squared so it compares directly with UtilMath.GetLengthSQXZ without a square root;
	/// beyond 15 units on the XZ plane the renderers are hidden.
	/// </summary>
	const float POINT_DRAW_DISTANCE_SQUARE	= 15f * 15f;//! 非描画距離(二乗)

	/// <summary>
	/// DAMAGE_DRAW_VALUE is only the number shown in the popup; DAMAGE_HIT_VALUE is what life
	/// actually loses, so a 400-life nest takes 400 hits, each shown as 10.
	/// </summary>
	const int DAMAGE_DRAW_VALUE				= 10;
	const int DAMAGE_HIT_VALUE				= 1;
	
	private Renderer[] m_acNestRenderer;			//! 敵の巣のレンダラー
	private Renderer[] m_acRubbleRenderer;		//! 中立非開放時のレンダラー
	private Renderer[] m_acHouseRenderer;			//! NPCの家のレンダラー
	
	/// <summary>
	/// Counts down only while the base belongs to the player; the trigger interval is the retry
	/// delay after an uninvited spawn fails or its customer dies, and the customer interval is the
	/// gap between invited spawns. SettingPointParameter overwrites both defaults from PlanetData.
	/// </summary>
	private float m_fCustomerTimer;				//! 来客タイマー
	private float m_fCustomerTriggerInterval		= 10f;//! 来客トリガー時間
	private float m_fCustomerInterval				= 30f;//! 来客時間
	
	private AddCharaInfo m_cAddCharaInfo			= new AddCharaInfo();//! 敵追加情報
	
	/// <summary>
	/// Type of the wave currently queued, with 0 for routine, reset to ENEST_ATTACK_TYPE_NONE when
	/// the queue empties; each wave source compares it with &lt;= against its own threshold before
	/// overwriting m_sSpawnInfo.
	/// </summary>
	private int m_nExecWaveType;					///! 実行しているwaveの種類
	private bool m_bEnableRoutineWave;			///! ルーチンwaveできるか
	private float m_fRoutineWaveInterval;			///! ルーチンwaveインターバル
	private float m_fRoutineWaveTimer;			///! ルーチンwaveタイマー

	/// <summary>
	/// A counter wave starts after m_nCounterWaveBorder non-fatal hits; m_nAttackCount resets once
	/// the border is reached.
	/// </summary>
	private bool m_bEnableCounterWave;			///! カウンターwaveできるか
	private int m_nCounterWaveBorder;				///! カウンターwave条件値
	private int m_nAttackCount;					///! 攻撃に反応したカウント

	/// <summary>
	/// m_sSpawnInfo.m_nNum holds the enemies still to spawn; Update drains it through SpawnEnemy
	/// while m_fSpawnTimer is at or below zero.
	/// </summary>
	private float m_fSpawnTimer;					///! スポーンするまでの時間
	private SpawnEnemyInfo m_sSpawnInfo = new SpawnEnemyInfo();	///! 敵スポーン情報

	/// <summary>
	/// Life is turned into a percentage of m_nDefaultLife before it goes to WaveManager, e.g. 300
	/// of 400 gives 75.
	/// </summary>
	private int m_nDefaultLife		= 400;	///! LIFE初期値
	private int m_nLife				= 400;	///! LIFE現在値
	private int m_nNestType;					///! 巣の種類

	/// <summary>
	/// Written by SettingPointParameter and by AddDamage on destruction; the EAREA_STRENGTH
	/// constants above give its values.
	/// </summary>
	public int m_nStrength				= 1;	//! 0:無し 1:中立 2:プレイヤー 3:敵
	private int m_nAreaID;					//! エリアID
	
	private DropItemInfo m_cDropItem;			///! ドロップ情報
	
	/// <summary>
	/// Captured once in Start; all distance checks, drops and spawn points use it, so moving the
	/// transform afterwards does not move them.
	/// </summary>
	public Vector3 m_vPosition;					//! 出現位置
	/// <summary>
	/// m_bSpawnTrigger is set while an uninvited customer is out and cleared on spawn failure or
	/// that customer's death; m_bInvite switches the base to repeated invited spawns.
	/// </summary>
	public bool m_bSpawnTrigger				= false;	//! スポーントリガー
	public bool m_bInvite					= false;	//! 発見状態

	/// <summary>
	/// False while the player is out of draw range; UpdateStrongPointView does nothing then, so a
	/// strength change made off screen shows when SetView(true) calls it again.
	/// </summary>
	private bool m_bViewFlag				= true;

	/*
		@brief	Awake
	*/
	public void Awake()
	{
		// Renderers are cached here so that Start, UpdateStrongPointView and SetView can use them;
		// those methods read each array's Length without a null check, so all three objects are
		// expected to be assigned.
		if (m_cEnemyNest != null)
		{
			m_acNestRenderer = m_cEnemyNest.GetComponentsInChildren<Renderer>();
		}
		if (m_cNeutralRubble != null)
		{
			m_acRubbleRenderer = m_cNeutralRubble.GetComponentsInChildren<Renderer>();
		}
		
		if (m_cNPCHouse != null)
		{
			m_acHouseRenderer = m_cNPCHouse.GetComponentsInChildren<Renderer>();
		}
	}
	
	/*
		@brief	初期化
	*/
	public void Start()
	{
		// Runs after Awake, so m_acNestRenderer is already filled when the color step below reads
		// its first element.
		StartBase();
		m_eType = EOBJECT_TYPE.eOBJECT_TYPE_MIN;
		m_vPosition = transform.position;

		// 色設定
		{
			// The color goes onto the sharedMaterial of the nest's first renderer, so every
			// renderer using that material asset takes the same hue, saturation and lightness.
			MapManager cMapMgr = MapManager.s_cInstance;
			if (cMapMgr != null)
			{
				Vector3 vColor;
				cMapMgr.GetEnemyHouseColor(out vColor);

				Material material = m_acNestRenderer[0].sharedMaterial;
				if (material != null)
				{
					material.SetFloat("_Hue", vColor.x);
					material.SetFloat("_Saturation", vColor.y);
					material.SetFloat("_Lightness", vColor.z);
				}
			}
		}

		// レアの巣のエフェクト
		if (m_nNestType == WaveManager.ENEST_TYPE_RARE)
		{
			// m_nNestType is read here, so the rare effect only plays if SettingPointParameter ran
			// before Start.
			EffectManager.EasyPlayEffect(EffectID.EEFECT_ID.eEF_RARE_NEST_01, transform, true);
		}

		m_bInvite = false;
	}
		
	/*
		@brief	更新
	*/
	public void Update()
	{
		if (GameParam.GetPauseFlag())
		{
			return;
		}
		
		if (GameSceneManager.GetScene() != GameSceneManager.ESCENE.eACTION_GAMEPLAY)
		{
			return;
		}

		CharaPlayer cCharaPlayer = CharaManager.GetPlayerChara();
		if (cCharaPlayer == null)
		{
			return;
		}

		// vDiff points from the player to the base; its squared XZ length is used by both the
		// draw-range check and the contact check below.
		Vector3 vDiff = m_vPosition - cCharaPlayer.m_vPos;
		float fLengthSquare = UtilMath.GetLengthSQXZ(ref vDiff);
		// カメラの距離
		if (fLengthSquare > POINT_DRAW_DISTANCE_SQUARE)
		{
			// SetView is only called when the state changes, which keeps the renderer loops out of
			// most frames.
			if (m_bViewFlag)
			{
				SetView (false);
			}
		}
		else
		{
			if (!m_bViewFlag)
			{
				SetView (true);
			}
		}

		// The timer keeps falling below zero until reset. When invited, a customer spawns whenever
		// the timer is spent and fewer than 20 shops exist, and the timer resets to
		// m_fCustomerInterval. When not invited, one customer spawns and m_bSpawnTrigger blocks
		// more until SpawnCustomer fails or DeadSpawnCustomer reopens it.
		if (m_nStrength == EAREA_STRENGTH_PLAYER)
		{
			m_fCustomerTimer -= GlobalParam.s_DeltaTime;

			if (m_bInvite)
			{
				if (m_fCustomerTimer <= 0f && CharaManager.GetShopNum() < CUSTOMER_APPEAR_MAX_IN_MAP)
				{
					// 招待された客をスポーン
					SpawnCustomer();
					m_fCustomerTimer = m_fCustomerInterval;
				}
			}
			else
			{
				if (m_fCustomerTimer <= 0f && !m_bSpawnTrigger)
				{
					// 客をスポーン
					m_bSpawnTrigger = true;
					SpawnCustomer();
				}
			}
		}
		else if (m_nStrength == EAREA_STRENGTH_ENEMY)
		{
			//----------------------------------------------------------------------------
			// プレイヤーとの当たり判定
			//----------------------------------------------------------------------------
			if (!CharaUtil.GetPlayerAttack() && CharaUtil.GetPlayerRunning())	// プレイヤーがすでに攻撃中の場合は飛ばす
			{
				// Contact check: while the player runs and is not already attacking, reaching
				// within (swing + 0.6)² while facing the base starts the attack; with swing 1.4
				// that is 2.0² = 4 in squared XZ distance.
				float fSwingDis =
				(
					  CharaUtil.GetPlayerSwingDis()
					+ POINT_HIT_DISTANCE
				);
				
				fSwingDis *= fSwingDis;			// 二乗化

				if (fLengthSquare < fSwingDis)
				{
					// 向きチェック
					if (CharaUtil.CheckDirection(vDiff, cCharaPlayer.GetTrans().forward, POINT_HIT_DIRECTION))
					{
						CharaUtil.SetPlayerAttack(true);	// 命中
					}
				}
			}

			//----------------------------------------------------------------------------
			// 攻撃との判定
			//----------------------------------------------------------------------------
			if (cCharaPlayer.IsAttackTime())
			{
				// Hit check against the attack point, with reach (hit distance × offset + 0.6)
				// squared; an active skill skips the facing test, and vDiff is rebuilt from the
				// player position for that test.
				Vector3 vAttackPoint = GlobalParam.vZero;
				cCharaPlayer.CalcAttackVector(out vAttackPoint);
				
				vDiff = vAttackPoint - m_vPosition;
				fLengthSquare = UtilMath.GetLengthSQXZ(ref vDiff);

				float fHitDis =
				(
					  CharaUtil.GetPlayerHitDis()
					* CharaUtil.GetPlayerHitDisOffset()
					+ POINT_HIT_DISTANCE
				);
				
				fHitDis *= fHitDis;			// 二乗化

				if (fLengthSquare < fHitDis)
				{
					vDiff = m_vPosition - cCharaPlayer.m_vPos;
					// 向きチェック
					if (CharaUtil.IsPlayerActiveSkill() || CharaUtil.CheckDirection(vDiff, cCharaPlayer.GetTrans().forward, POINT_HIT_DIRECTION))
					{
						// The value from ExecObjectAttack is passed on, but AddDamage replaces it
						// with DAMAGE_HIT_VALUE.
						int nDamage = cCharaPlayer.ExecObjectAttack();
						AddDamage(nDamage, true);
					}
				}
			}

			//----------------------------------------------------------------------------
			// ルーチンWAVE処理
			//----------------------------------------------------------------------------
			if (m_fRoutineWaveTimer > 0f)
			{
				// When the routine timer runs out, the timer is refilled whether or not a wave was
				// queued. The wave is only queued if nothing of a higher type is pending
				// (m_nExecWaveType <= 0). If routine waves are disabled, the timer stays spent and
				// nothing happens.
				m_fRoutineWaveTimer -= GlobalParam.s_DeltaTime;
			}
			else
			{
				if (m_bEnableRoutineWave)
				{
					int nLife = (int)(((float)m_nLife / (float)m_nDefaultLife) * 100f);
					WaveManager cWaveMgr = WaveManager.s_cInstance;
					if (cWaveMgr != null)
					{
						if (m_nExecWaveType <= 0)
						{
							cWaveMgr.GetSpawnEnemyInfo(m_nNestType, 0, nLife, ref m_sSpawnInfo);
							m_fSpawnTimer = 0f;
							
							m_nExecWaveType = 0;	// ルーチン

							if (m_bViewFlag)
							{
								//隕石落下
								EffectManager.EasyPlayEffect(EffectID.EEFECT_ID.eEF_GEY_00, transform, true);
							}
						}
					}
					m_fRoutineWaveTimer = m_fRoutineWaveInterval;
				}
			}

			// Called every frame while the base is an enemy nest.
			OccurEventUtility.CheckDiscoverNest(ref m_vPosition);
		}
		
		//----------------------------------------------------------------------------
		// 敵の湧き出し処理
		//----------------------------------------------------------------------------
		if (m_nStrength != EAREA_STRENGTH_PLAYER && m_sSpawnInfo.m_nNum > 0)
		{
			// Runs for every strength but player, so a nest that has just turned neutral still
			// releases its break wave; at neutral each spawn also raises the wave notice.
			if (m_fSpawnTimer > 0f)
			{
				m_fSpawnTimer -= GlobalParam.s_DeltaTime;
			}
			else
			{
				SpawnEnemy();

				// 吹き出しの表示
				if (m_nStrength == EAREA_STRENGTH_NEUTRAL)
				{
					OccurEventUtility.OccurrenceExecWave();
				}
			}
		}
	}

	/*
		@brief	ダメージを加算
		@param[in]	nDamage:	ダメージ値
	*/
	public void AddDamage(int nDamage, bool bPlayer)
	{
		// 敵拠点のみ
		if (m_nStrength != EAREA_STRENGTH_ENEMY)
		{
			return;
		}

		// ダメージは固定値
		nDamage = DAMAGE_HIT_VALUE;
		// The nDamage argument was overwritten above, so every hit costs exactly DAMAGE_HIT_VALUE;
		// the popup appears only for player hits.
		m_nLife -= nDamage;

		if (bPlayer)
		{
			//ダメージ表示
			BattleUIManager.DamageShow(DAMAGE_DRAW_VALUE, m_vPosition, UIDamageAnimType.EDAMAGE_NORMAL);
		}

		// 破壊
		if (m_nLife <= 0)
		{
			// SE
			SoundManager.EasyPlaySE(SoundLabel.SE.NEST_DESTROY01, gameObject);

			// レアの巣のエフェクト削除
			if (m_nNestType == WaveManager.ENEST_TYPE_RARE)
			{
				EffectManager.EasyHideEffect(EffectID.EEFECT_ID.eEF_RARE_NEST_01);
			}

			// 敵の巣エフェクト
			EffectUtil.ChangeNest(ref m_vPosition);

			// On destruction the box collider is reshaped to 1.2 × 2.0 × 1.2 for the rubble form.
			BoxCollider boxCollider = collider as BoxCollider;
			if (boxCollider != null)
			{
				Vector3 size = GlobalParam.vZero;
				size.x = 1.2f;
				size.y = 2.0f;
				size.z = 1.2f;
				boxCollider.size = size;
			}
			
			// Set before UpdateStrongPointView and SetAreaStrength so both see the neutral state;
			// because it is no longer ENEMY, later AddDamage calls return early and Update stops
			// the nest logic.
			m_nStrength = 1;
			
			Vector3 vPos = m_vPosition;
			vPos.y = 2.2f;
			BattleUIManager.NestBreakShow(vPos);

			GameParam.AddResultNestBreakNum( 1 );

			// 表示更新
			UpdateStrongPointView();

			//----------------------------------------------------------------------------
			// 侵食度を中立に設定
			//----------------------------------------------------------------------------
			MapManager cMapMgr = MapManager.s_cInstance;
			if (cMapMgr != null)
			{
				cMapMgr.SetAreaStrength(m_nAreaID, m_nStrength);
			}

			//----------------------------------------------------------------------------
			// 巣が壊された時の出現処理(中立なので一回だけ)
			//----------------------------------------------------------------------------
			WaveManager cWaveMgr = WaveManager.s_cInstance;
			if (cWaveMgr != null)
			{
				// The break wave is queued with no type check, replacing any pending wave, with 0
				// as the life percentage; Update drains it because neutral is not player.
				cWaveMgr.GetSpawnEnemyInfo(m_nNestType, (int)ENEST_ATTACK_TYPE.ENEST_ATTACK_TYPE_BREAK, 0, ref m_sSpawnInfo);
				m_fSpawnTimer = 0f;

				m_nExecWaveType = (int)ENEST_ATTACK_TYPE.ENEST_ATTACK_TYPE_BREAK;
			}

			// 吹き出しの表示
			EffectManager.EasyPlayEffect(EffectID.EEFECT_ID.eEF_GEY_00, transform, true);			//隕石落下

			// ドロップ
			{
				// m_cDropItem is filled in SettingPointParameter only for normal and rare nests.
				// Drops go out in a ring: the toss vector is turned by 360/n degrees before each
				// drop, so with 4 items they leave at 90, 180, 270 and 360 degrees. anHeal must
				// hold at least nHealNum entries.
				int nHealNum = m_cDropItem.m_nHealNum;
				if (nHealNum > 0)
				{
					Vector3 vPoint	= m_vPosition;
					vPoint.y = 1.5f;
					Vector3 vToss	= new Vector3(0f, 8f, 1.8f);

					var rot = Quaternion.AngleAxis(360f / ((float)(nHealNum)), Vector3.up);

					int[] anHeal	= m_cDropItem.m_anHeal;

					for (int i = 0; i < nHealNum; i++)
					{
						vToss = rot * vToss;

						// ドロップ発生
						ObjectManager.DropHealItem(ref vPoint, ref vToss, anHeal[i]);
					}
				}
			}
		}
		else
		{
			// カウンターWAVE処理
			if (m_bEnableCounterWave)
			{
				// Each surviving hit counts toward the border. On reaching it, an attack wave is
				// queued only if the pending type allows, and the count resets either way.
				m_nAttackCount++;
				if (m_nAttackCount >= m_nCounterWaveBorder)
				{
					WaveManager cWaveMgr = WaveManager.s_cInstance;
					if (cWaveMgr != null)
					{
						if (m_nExecWaveType <= (int)ENEST_ATTACK_TYPE.ENEST_ATTACK_TYPE_ATTACK)
						{
							int nLife = (int)(((float)m_nLife / (float)m_nDefaultLife) * 100f);
							cWaveMgr.GetSpawnEnemyInfo(m_nNestType, (int)ENEST_ATTACK_TYPE.ENEST_ATTACK_TYPE_ATTACK, nLife, ref m_sSpawnInfo);
							m_fSpawnTimer = 0f;
							m_nExecWaveType = (int)ENEST_ATTACK_TYPE.ENEST_ATTACK_TYPE_ATTACK;
							
							// 吹き出しの表示
							EffectManager.EasyPlayEffect(EffectID.EEFECT_ID.eEF_GEY_00, transform, true);			//隕石落下
						}
					}
					m_nAttackCount = 0;
				}
			}

			// ダメージを受けたとき
			SoundManager.EasyPlaySE(SoundLabel.SE.NEST_ATTACK01, gameObject);
		}
	}
	
	/*
		@brief		WAVE設定
		@param[out]	sSpawnInfo:	WAVE情報
	*/
	public void SettingTimeWave(ref SpawnEnemyInfo sSpawnInfo)
	{
		// Takes a wave prepared elsewhere and accepts it only when the pending type is at most
		// ENEST_ATTACK_TYPE_TIME; nothing happens without a WaveManager instance. It records
		// ENEST_ATTACK_TYPE_ATTACK as the running type.
		WaveManager cWaveMgr = WaveManager.s_cInstance;
		if (cWaveMgr != null)
		{
			if (m_nExecWaveType <= (int)ENEST_ATTACK_TYPE.ENEST_ATTACK_TYPE_TIME)
			{
				m_sSpawnInfo = sSpawnInfo;
				m_fSpawnTimer = 0f;

				m_nExecWaveType = (int)ENEST_ATTACK_TYPE.ENEST_ATTACK_TYPE_ATTACK;
				
				// 吹き出しの表示
				EffectManager.EasyPlayEffect(EffectID.EEFECT_ID.eEF_GEY_00, transform, true);			//隕石落下
			}
		}
	}

	/*
		@brief		拠点パラメータ設定
		@param[in]	sParam:	拠点パラメータ
	*/
	public void SettingPointParameter(ref StrongPointParameter sParam)
	{
		// Intended to run before Update relies on these values. For enemy nests, routine waves
		// turn on when the interval is positive, and counter waves when the border is positive.
		// The first routine timer is random between half and the full interval, so with 20 the
		// first wave comes after 10 to 20 s. Player bases get a 0.1 s customer timer, so the first
		// customer comes almost at once.
		m_nAreaID				= sParam.m_nArea;
		m_nStrength				= sParam.m_nStrength;
		m_nDefaultLife			= sParam.m_nEnemyNestLife;
		m_nNestType				= sParam.m_nNestType;
		
		// WAVE
		if (m_nStrength == EAREA_STRENGTH_ENEMY)
		{
			WaveManager cWaveMgr = WaveManager.s_cInstance;
			if (cWaveMgr != null)
			{
				// routine
				m_bEnableRoutineWave = false;
				m_fRoutineWaveInterval = cWaveMgr.GetRoutineWaveInterval(m_nNestType);
				if (m_fRoutineWaveInterval > 0f)
				{
					m_bEnableRoutineWave = true;
				}

				// counter
				m_bEnableCounterWave = false;
				m_nCounterWaveBorder = cWaveMgr.GetCounterWaveBorder(m_nNestType);
				if (m_nCounterWaveBorder > 0)
				{
					m_bEnableCounterWave = true;
				}

				// timer
				m_fRoutineWaveTimer = UnityEngine.Random.Range(m_fRoutineWaveInterval/2f, m_fRoutineWaveInterval);
			}
			
			m_nLife = m_nDefaultLife;
		}
		// プレイヤー拠点の時に値設定
		else if (m_nStrength == EAREA_STRENGTH_PLAYER)
		{
			// 客スポーン間隔
			MapManager cMapMgr = MapManager.s_cInstance;
			if (cMapMgr != null)
			{
				PlanetData planetData = cMapMgr.GetPlanetData();
				if (planetData != null)
				{
					m_fCustomerTriggerInterval = planetData.GetCustomerPopTime();
					m_fCustomerInterval = planetData.GetCustomerSpawnTime();
				}
			}
			m_fCustomerTimer = 0.1f;
		}
		
		// ドロップ
		if (m_nNestType == WaveManager.ENEST_TYPE_NORMAL)
		{
			// The drop table id differs by nest type; other nest types leave m_cDropItem as it
			// was.
			DropManager.EasyCreateDropInfo(ref m_cDropItem, 75);
		}
		// レアが破壊時にドロップするもの
		else if (m_nNestType == WaveManager.ENEST_TYPE_RARE)
		{
			DropManager.EasyCreateDropInfo(ref m_cDropItem, 77);
		}
		
		UpdateStrongPointView();
	}
	
	/*
		@brief	表示更新
	*/
	public void UpdateStrongPointView()
	{
		// Each group is enabled only when m_nStrength matches it, so NONE, VOID or any other value
		// hides all three.
		if (!m_bViewFlag)
		{
			return;
		}
		int nRendererMax = m_acNestRenderer.Length;

		// 敵の巣
		for (int i = 0; i < nRendererMax; i++)
		{
			m_acNestRenderer[i].enabled = (m_nStrength == EAREA_STRENGTH_ENEMY);
		}
		
		nRendererMax = m_acRubbleRenderer.Length;
		
		// 中立瓦礫
		for (int i = 0; i < nRendererMax; i++)
		{
			m_acRubbleRenderer[i].enabled = (m_nStrength == EAREA_STRENGTH_NEUTRAL);
		}
		
		nRendererMax = m_acHouseRenderer.Length;

		// NPCの家
		for (int i = 0; i < nRendererMax; i++)
		{
			m_acHouseRenderer[i].enabled = (m_nStrength == EAREA_STRENGTH_PLAYER);
		}
	}
	
	/*
		@brief NPCのスポーン
	*/
	public void SpawnCustomer()
	{
		// マネージャーが無ければ終了
		CharaManager cCharaMgr = MonoBehaviourSingleton<CharaManager>.Instance;
		// All three managers and both data lookups must succeed, or the method returns with no
		// spawn and no retry timer set.
		MapManager cMapMgr = MapManager.s_cInstance;
		GalaxyManager cGalaxyMgr = GalaxyManager.s_cInstance;
		if (cCharaMgr == null || cMapMgr == null || cGalaxyMgr == null)
		{
			return;
		}
		
		// パラメータを取得できなかったら
		PlanetData cPlanetData = cMapMgr.GetPlanetData();
		if (cPlanetData == null)
		{
			return;
		}
		CustomerPlaceData cCustomerPlaceData = cGalaxyMgr.GetCustomerPlaceData(cPlanetData.GetCustomerPlaceID());
		if (cCustomerPlaceData == null)
		{
			return;
		}
		
		// 出現する客
		int nCharaNo = cCustomerPlaceData.GetSpawnCustomerID();
		
		// NPCの追加情報
		var cAddCharaInfo = m_cAddCharaInfo;
		// m_cAddCharaInfo is one reused object shared with SpawnEnemy; each call overwrites the
		// ID, wave and position fields.
		cAddCharaInfo.m_eCharaID = (CharaParamID.ECHARA_PARAM_ID)nCharaNo;
		cAddCharaInfo.m_nWave = 0;

		// 出現位置の設定
		float fSpawnRange = 2.0f;
		Vector3 vRandomVec = GlobalParam.vZero;
		vRandomVec.x = UnityEngine.Random.Range(-1.0f, 1.0f);
		vRandomVec.z = UnityEngine.Random.Range(-1.0f, 1.0f);
		// A zero random vector would normalize to zero and place the customer on the base itself,
		// so x is forced to 1; the result is 2 units from the base in a random XZ direction.
		if (vRandomVec.sqrMagnitude == 0.0f)
		{
			vRandomVec.x = 1.0f;
		}
		vRandomVec.Normalize();
		Vector3 vSpawnPoint = m_vPosition + vRandomVec * fSpawnRange;
		cAddCharaInfo.m_vPos = vSpawnPoint;
		
		// キャラ生成
		CharaShop cCharaShop = cCharaMgr.NewShopChara(cAddCharaInfo) as CharaShop;
		if (cCharaShop != null)
		{
			// 以前の拠点へNPCの破棄を通知
			ObjectStrongPoint objectPoint = cCharaShop.GetObjectPoint();
			// The customer may already belong to another base; that base is told through
			// DeadSpawnCustomer so it can schedule its own retry before this base claims it.
			if (objectPoint != null)
			{
				objectPoint.DeadSpawnCustomer();
			}

			cCharaShop.SetObjectPoint(this, m_nAreaID);
			
			// 招待時は屋台へ向かう
			if (m_bInvite)
			{
				cCharaShop.StartRunSushiStall();
			}
		}
		else
		{
			// 制限数を超えるとき
			if (!m_bInvite)
			{
				// 招かれたではないので、スポーンを再トリガーしてもらう
				m_bSpawnTrigger = false;
				// If the customer could not be created, for example over the limit, an uninvited
				// base retries after m_fCustomerTriggerInterval.
				m_fCustomerTimer = m_fCustomerTriggerInterval;
			}
		}
	}
	
	/*
		@brief 湧き出し処理
	*/
	public void SpawnEnemy()
	{
		CharaManager cCharaMgr = MonoBehaviourSingleton<CharaManager>.Instance;
		if (cCharaMgr == null)
		{
			return;
		}
		
		var cAddCharaInfo = m_cAddCharaInfo;
		cAddCharaInfo.m_eCharaID	= (CharaParamID.ECHARA_PARAM_ID)m_sSpawnInfo.m_nEnemyID;
		cAddCharaInfo.m_nWave		= 1;
		cAddCharaInfo.m_vPos = m_vPosition;

		// The rare flag lets CharaManager use rare wave settings for enemies from a rare nest.
		CharaEnemy cCharaChar = cCharaMgr.NewWaveChara(cAddCharaInfo, (m_nNestType == WaveManager.ENEST_TYPE_RARE)) as CharaEnemy;	//! レアならばレアWAVEを指定可能にしている
		if (cCharaChar != null)
		{
			int nTarget = m_sSpawnInfo.m_nTarget;
			// Random.Range with int bounds excludes the upper bound, so it returns 1 or 2, and the
			// target becomes 2 or 3.
			if (nTarget == 0)
			{
				// 0のときはランダム
				nTarget = UnityEngine.Random.Range(1, 3) + 1;
			}
			cCharaChar.SetTargetType((ENEMYTARGET_TYPE)nTarget);
			cCharaChar.ChangeAI(cCharaChar.GetMasterParam().GetWaveAI());
			
			// スポーン飛び出しセット
			Vector3 vSpawnPoint = GlobalParam.vZero;
			// The leap vector has a 1.5 unit horizontal part in a random direction, with the same
			// zero-vector fallback as SpawnCustomer, and a fixed upward 12.
			vSpawnPoint.x = UnityEngine.Random.Range(-1.0f, 1.0f);
			vSpawnPoint.z = UnityEngine.Random.Range(-1.0f, 1.0f);
			if (vSpawnPoint.sqrMagnitude == 0.0f)
			{
				vSpawnPoint.x = 1.0f;
			}
			vSpawnPoint.Normalize();
			vSpawnPoint *= 1.5f;
			vSpawnPoint.y = 12.0f;

			cCharaChar.StartJumpEnemy(ref vSpawnPoint);
		}
		
		// SE
		// 「ポップ01」
		SoundManager.EasyPlaySE(SoundLabel.SE.POP01, gameObject,true);
		
		// The count drops even when enemy creation failed, so a failed spawn still uses up a slot;
		// an empty queue resets the wave type so any wave source can queue again.
		m_sSpawnInfo.m_nNum--;
		m_fSpawnTimer = SPAWN_ENEMY_INTERVAL;

		// 残数なければ終了
		if (m_sSpawnInfo.m_nNum <= 0)
		{
			m_nExecWaveType = (int)ENEST_ATTACK_TYPE.ENEST_ATTACK_TYPE_NONE;
		}
	}
	
	/*
		@brief		体力獲得
	*/
	public int GetLife()
	{
		return m_nLife;
	}
	
	/*
		@brief		体力最大値獲得
	*/
	public int GetLifeMax()
	{
		return m_nDefaultLife;
	}
	
	/*
		@brief		NPCの家の発見を設定
		@param[in]	bFind:	発見状態
	*/
	public void SetFind(bool bFind)
	{
		// Only the change from undiscovered to discovered counts a visit and delays the first
		// invited customer by a full m_fCustomerInterval.
		if (!m_bInvite && bFind)
		{
			// 発見したら
			GameParam.AddResultVisitNPCHouseNum( 1 );
			//客がスポーンするまでの時間を遅らせる
			m_fCustomerTimer = m_fCustomerInterval;
		}
		m_bInvite = bFind;
	}
	
	/*
		@brief		NPCの家の発見状態を確認
	*/
	public bool GetFind()
	{
		return m_bInvite;
	}
	
	/*
		@brief		スポーンしたNPCが死んだ場合に呼ばれる
	*/
	public void DeadSpawnCustomer()
	{
		// Invited bases ignore deaths because their timer loop spawns on its own.
		if (!m_bInvite)
		{
			// 招かれたではないので、スポーンを再トリガーしてもらう
			m_bSpawnTrigger = false;
			m_fCustomerTimer = m_fCustomerTriggerInterval;
		}
	}

	/// <summary>
	/// The flag is set first because UpdateStrongPointView returns early while it is false; hiding
	/// turns off all three groups whatever the strength.
	/// </summary>
	public override void SetView(bool bView)
	{
		m_bViewFlag = bView;

		if (bView)
		{
			UpdateStrongPointView();
		}
		else
		{
			int nRendererMax = m_acNestRenderer.Length;
			
			// 敵の巣
			for (int i = 0; i < nRendererMax; i++)
			{
				m_acNestRenderer[i].enabled = (false);
			}
			
			nRendererMax = m_acRubbleRenderer.Length;
			
			// 中立瓦礫
			for (int i = 0; i < nRendererMax; i++)
			{
				m_acRubbleRenderer[i].enabled = (false);
			}
			
			nRendererMax = m_acHouseRenderer.Length;
			
			// NPCの家
			for (int i = 0; i < nRendererMax; i++)
			{
				m_acHouseRenderer[i].enabled = (false);
			}
		}
	}
}
