/*
 * Drives enemy waves from two JSON databases, a wave system DB and a wave table DB. Start loads
 * both into arrays indexed directly by record ID and creates four ExecWaveData slots.
 * SetWaveSystem then picks one system record, caches its normal, big and rare nest data and its
 * time-wave schedule, registers every enemy those waves can spawn, and only then sets
 * m_bSetupWave. Update does nothing until that flag is set. After that it fires scheduled time
 * waves onto strength-3 strong points. GetSpawnEnemyInfo serves nests that ask which enemy to
 * spawn, choosing a wave by life rate and then an enemy by weighted random. End clears the flag
 * again.
 */
using UnityEngine;
using System.Collections.Generic;

///////////////////////////////////////////////////////////////////////////////
///
/// クラス
///		WaveManager
/// 用途
///		ウェーブ管理
///	
///////////////////////////////////////////////////////////////////////////////
public class WaveManager
{
	///////////////////////////////////////////////////////////////////////////
	///
	///		外部設定用変数定義
	///
	///////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// ウェーブタイプ最小値.
	/// </summary>
	public const int EWAVE_TYPE_MIN		= 0;
	/// <summary>
	/// ウェーブタイプ：Routine.
	/// </summary>
	public const int EWAVE_TYPE_ROUTINE	= 0;
	/// <summary>
	/// ウェーブタイプ：Time.
	/// </summary>
	public const int EWAVE_TYPE_TIME		= 1;
	/// <summary>
	/// ウェーブタイプ：Counter.
	/// </summary>
	public const int EWAVE_TYPE_COUNTER = 2;
	/// <summary>
	/// ウェーブタイプ：Break.
	/// </summary>
	public const int EWAVE_TYPE_BREAK   = 3;
	/// <summary>
	/// ウェーブタイプ最大値.
	/// </summary>
	public const int EWAVE_TYPE_MAX		= 4;

	/// <summary>
	/// ネストタイプ：ノーマル.
	/// </summary>
	public const int ENEST_TYPE_NORMAL= 0;
	/// <summary>
	/// ネストタイプ：ビック.
	/// </summary>
	public const int ENEST_TYPE_BIG = 1;
	/// <summary>
	///  ネストタイプ：レア.
	/// </summary>
	public const int ENEST_TYPE_RARE = 2;

	///////////////////////////////////////////////////////////////////////////
	///
	///		Enum
	///
	///////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// ウェーブステータス.
	/// </summary>
	public enum EWAVE_STATUS
	{
		/// <summary>
		/// 待機中
		/// </summary>
		eWAVE_STATUS_WAIT = 0,
		/// <summary>
		/// 準備中
		/// </summary>
		eWAVE_STATUS_READY,
		/// <summary>
		/// カウント発動中(旗戦エフェクト中)
		/// </summary>
		eWAVE_STATUS_COUNT,
		/// <summary>
		/// 実行中
		/// </summary>
		eWAVE_STATUS_EXEC,
	};

	///////////////////////////////////////////////////////////////////////////
	///
	///		多重初期化防止用.
	///
	///////////////////////////////////////////////////////////////////////////
	private bool m_bSetupWave;

	///////////////////////////////////////////////////////////////////////////
	///
	///		ネストDB関連.
	///
	///////////////////////////////////////////////////////////////////////////
	private WaveSystemDB m_cWaveSystemDB = new WaveSystemDB();
	/// ノーマルネスト
	private WaveData m_cNormalNest;
	/// ビッグネスト
	private WaveData m_cBigNest;
	/// レアネスト
	private WaveData m_cRareNest;

	///////////////////////////////////////////////////////////////////////////
	///
	///		ウェーブDB関連
	///
	///////////////////////////////////////////////////////////////////////////
	private WaveTableDB m_cWaveTableDB = new WaveTableDB();

	///////////////////////////////////////////////////////////////////////////
	///
	///		時間ウェーブDB関連.
	///
	///////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// 発動ウェーブID群.
	/// </summary>
	private int[] m_anTimeWaveID;
	/// <summary>
	/// 発動時間.
	/// </summary>
	private int[] m_anWakeupTime;
	/// <summary>
	/// 発動回数
	/// </summary>
	private  int m_nTimeWaveCount;

	/// <summary>
	/// 制限時間
	/// </summary>
	private float m_fTimeWaveTimer;

	///////////////////////////////////////////////////////////////////////////
	///
	///		実行中ウェーブデータ.
	///
	///////////////////////////////////////////////////////////////////////////
	private ExecWaveData[] m_acExecWaveData;

	///////////////////////////////////////////////////////////////////////////
	///
	///		ウェーブ制御半データ.
	///
	///////////////////////////////////////////////////////////////////////////
	private WaveSystemData[] m_acWaveSystemData;
	/// <summary>
	/// Slot i holds the wave table record whose ID is i. Empty slots stay null, and the array
	/// remains null if the table failed to load or was empty.
	/// </summary>
	private WaveTableData[] m_acWaveTableData;

	///////////////////////////////////////////////////////////////////////////
	///
	///		インスタンス
	///
	///////////////////////////////////////////////////////////////////////////
	public static WaveManager s_cInstance = null;

	/// <summary>
	/// 開始処理.
	/// </summary>
	///		この関数を抜けた時にWaveManagerが使用可能状態であることを保障する.
	public void Start()
	{
		// Sets the static instance first, then loads both databases. SetWaveSystem and
		// GetSpawnEnemyInfo read the arrays built here, so this must run before either of them.
		s_cInstance = this;

		///////////////////////////////////////////////////////////////////////
		///	データベース読み込み
		///////////////////////////////////////////////////////////////////////
		LoadWaveSystemDB();
		LoadWaveTableDB();

		///////////////////////////////////////////////////////////////////////
		///	ウェーブデータ作成
		///		RoutineWaveData, CounterWaveData, TimeWaveData, BreakWaveDataの4種作成.
		///////////////////////////////////////////////////////////////////////
		m_acExecWaveData = new ExecWaveData[EWAVE_TYPE_MAX];
		// There is one slot per wave type, from ROUTINE (0) to BREAK (3), so a wave-type constant
		// can index the array directly.
		for (int nCntWave = 0; nCntWave < EWAVE_TYPE_MAX; ++nCntWave)
		{
			m_acExecWaveData[nCntWave] = new ExecWaveData();
		}

		///////////////////////////////////////////////////////////////////////
		///		多重初期化防止.
		///////////////////////////////////////////////////////////////////////
		m_bSetupWave				= false;

	}

	/// <summary>
	/// 終了処理.
	/// </summary>
	public void End()
	{
		///////////////////////////////////////////////////////////////////////
		///		多重初期化防止処理書き換え.
		///////////////////////////////////////////////////////////////////////
		m_bSetupWave				= false;

		// Clearing m_bSetupWave makes Update return at once until SetWaveSystem runs again. Each
		// exec slot is put back to WAIT.
		for (int nCntWave = 0; nCntWave < EWAVE_TYPE_MAX; ++nCntWave)
		{
			m_acExecWaveData[nCntWave].m_eStatus = EWAVE_STATUS.eWAVE_STATUS_WAIT;
		}
	}

	/// <summary>
	/// 更新処理.
	/// </summary>
	public void Update()
	{
		///////////////////////////////////////////////////////////////////////
		///	WaveManagerの初期化処理が済んでいなければ、何もしない.
		///////////////////////////////////////////////////////////////////////
		if (m_bSetupWave == false)
		{
			return;
		}


		///////////////////////////////////////////////////////////////////////
		///	クラス内キャッシュ用変数.
		///////////////////////////////////////////////////////////////////////
		WaveTableData	cWaveTableData;

		//////////////////////////////////////////////////////////////
		/// 時間ウェーブ用
		//////////////////////////////////////////////////////////////
		if (m_anTimeWaveID == null || m_anWakeupTime == null)
		{
			return;
		}

		// m_nTimeWaveCount is the index of the next scheduled time wave. Once it reaches the
		// schedule length, no further time waves fire.
		int nTimeWaveCount = m_anTimeWaveID.Length;
		if (m_nTimeWaveCount < nTimeWaveCount)
		{
			///	タイマー加算
			m_fTimeWaveTimer		+= GlobalParam.s_DeltaTime;
			// The timer is never reset after a wave fires, so wakeup times count from
			// SetWaveSystem. With times 30 and 60, the waves fire about 30 s and 60 s in. At most
			// one wave fires per call.
			if (m_fTimeWaveTimer > m_anWakeupTime[m_nTimeWaveCount])
			{
				///	出現が該当するWaveをまず取得する
				int						nWaveID				= 0;

				int nCheckID = m_anTimeWaveID[m_nTimeWaveCount];
				// Returning here leaves the counter unchanged, so the same entry is checked again
				// on the next frame.
				if (nCheckID < 0 || nCheckID >= m_acWaveTableData.Length)
				{
					return;
				}

				///	ウェーブを取得
				cWaveTableData = m_acWaveTableData[nCheckID];
				if (cWaveTableData == null)
				{
					return;
				}

				// 出現キャラを囲っていく
				int nTotalRate = 0;   // 乱数の最大値を保持するのに使います.
				int[] anEnmyID = cWaveTableData.GetAppearEnemyID();
				int[] anEnmyRate = cWaveTableData.GetAppearEnemyRate();
				int nLen = anEnmyID.Length;

				///	停滞対策で一度割合だけを格納しとく
				int[] anTargetRate = new int[nLen];

				///	乱数で出現するモンスターを決める.
				for (int nCntEnemy = 0; nCntEnemy < nLen; ++nCntEnemy)
				{
					// Builds running totals of the rates, skipping zero IDs. With IDs 5, 0, 7 and
					// rates 30, x, 70, anTargetRate becomes 30, 0, 100 and nTotalRate is 100.
					if (anEnmyID[nCntEnemy] != 0)
					{
						nTotalRate += anEnmyRate[nCntEnemy];
						anTargetRate[nCntEnemy] = nTotalRate;
					}
				}

				////	0から取りうる範囲最大値の乱数・
				int nRandomValue = Random.Range(0, nTotalRate);

				///	最終的に出現対象になったレートが格納される
				int nRetRate = 0;

				///	処理速度向上のために一度の登録用テーブルを作成しそれを使う.
				///	より詳細に割合を計算する
				for (int nCntEnemy = 0; nCntEnemy < nLen; ++nCntEnemy)
				{
					// The first running total above the draw wins. Continuing the example, a draw
					// of 45 fails 30 and 0 but passes 100, so enemy 7 is chosen. Zero-ID slots
					// keep a total of 0 and can never match, because the draw is at least 0.
					if (nRandomValue < anTargetRate[nCntEnemy])
					{
						nRetRate = anEnmyID[nCntEnemy];
						break;
					}
				}

				///	出現対象を代入
				nWaveID				= nRetRate;

				///	スポーン情報を作成.
				SpawnEnemyInfo sInfo;
				sInfo							= new SpawnEnemyInfo();
				sInfo.m_nEnemyID				= nWaveID;
				// This uses the integer Random.Range, whose upper bound is exclusive.
				sInfo.m_nNum					= Random.Range(cWaveTableData.GetAppearNumMin(), cWaveTableData.GetAppearNumMax());
				sInfo.m_nTarget					= cWaveTableData.GetWaveTarget();

				///	時限スポーンだけなので、とりあえず難易度が3のものに登録する.
				ObjectStrongPoint[] aStrongPoint = ObjectManager.EasyGetStrongPoint();
				int nStrongPointLen = aStrongPoint.Length;

				///	登録できる候補を作成.
				List<ObjectStrongPoint> cList = new List<ObjectStrongPoint>(nStrongPointLen);

				///	ここでループを100回まわすのではなく、候補リストを作る.
				for (int nCntStrongPoint = 0; nCntStrongPoint < nStrongPointLen; ++nCntStrongPoint)
				{
					// Only non-null strong points whose m_nStrength is exactly 3 become
					// candidates.
					if (aStrongPoint[nCntStrongPoint] == null)
					{
						continue;
					}
					///	難易度は3で固定.
					if (aStrongPoint[nCntStrongPoint].m_nStrength != 3)
					{
						continue;
					}
					cList.Add(aStrongPoint[nCntStrongPoint]);
				}

				///	登録できる候補が無ければ無視.
				if (cList.Count == 0)
				{
					// はねるので飛ばす.
					return;
				}

				///	あらかじめ候補リストにチェックを引っ掛けているので、ここでは簡単にランダムをかける.
				int nRandomLocation = Random.Range(0, cList.Count);
				// One candidate is picked uniformly, and it receives the spawn info by reference.
				cList[nRandomLocation].SettingTimeWave(ref sInfo);

				// The counter advances only after a wave is placed. With no candidates, the early
				// return leaves this entry pending for later frames.
				m_nTimeWaveCount++;
			}
		}
	}

	/// <summary>
	/// カウンターウェーブ実行ワークデータ取得.
	/// </summary>
	/// <returns>The counter wave exec.</returns>
	[System.Obsolete("ExecWaveData plan delete")]
	public ExecWaveData GetCounterWaveExec()
	{
		// Returns the slot at index COUNTER of the array created in Start.
		return m_acExecWaveData[WaveManager.EWAVE_TYPE_COUNTER];
	}

	/// <summary>
	/// タイムウェーブ実行ワークデータ取得.
	/// </summary>
	/// <returns>The time wave exec.</returns>
	[System.Obsolete("ExecWaveData plan delete")]
	public ExecWaveData GetTimeWaveExec()
	{
		return m_acExecWaveData[WaveManager.EWAVE_TYPE_TIME];
	}

	/// <summary>
	/// ウェーブデータベースをロードする
	/// </summary>
	public bool LoadWaveSystemDB()
	{
		bool bResult = false;
		// If the asset is missing, the method returns false and m_acWaveSystemData keeps its
		// previous value, which is null on first use.
		TextAsset cAsset = (TextAsset)Resources.Load("wave/data/wave_system_db", typeof(TextAsset));
		if ((bool)cAsset)
		{
			bResult = m_cWaveSystemDB.LoadData(cAsset.text);
			if (bResult)
			{
				// The array is sized to the largest ID plus one. IDs 1, 4 and 2 give a five-slot
				// array, with slots 0 and 3 left null.
				int nMax = m_cWaveSystemDB.m_cWaveSystemData.data.Count;
				if (nMax > 0)
				{
					///	最大ID算出
					int nMaxID = 0;
					List<WaveSystemData> cList = m_cWaveSystemDB.m_cWaveSystemData.data;

					for (int nCnt = 0; nCnt < nMax; ++nCnt)
					{
						if (nMaxID < cList[nCnt].GetID())
						{
							nMaxID = cList[nCnt].GetID();
						}
					}

					///	最大IDに応じてテーブル作成
					m_acWaveSystemData = new WaveSystemData[nMaxID + 1];

					///	配列に展開してく
					for (int nCnt = 0; nCnt < nMax; ++nCnt)
					{
						// If two records share an ID, the later one in list order overwrites the
						// earlier.
						m_acWaveSystemData[cList[nCnt].GetID()] = cList[nCnt];
					}
				}
			}
			else
			{
				Debug.Log("WaveManager.LoadWaveSystemDB() : Error!!");
			}
		}
		return bResult;
	}

	/// <summary>
	/// ウェーブデータベースをロードする
	/// </summary>
	public bool LoadWaveTableDB()
	{
		bool bResult = false;
		TextAsset cAsset = (TextAsset)Resources.Load("wave/data/wave_table_db", typeof(TextAsset));
		if ((bool)cAsset)
		{
			bResult = m_cWaveTableDB.LoadData(cAsset.text);
			if (bResult)
			{
				int nMax = m_cWaveTableDB.m_cWaveTableData.data.Count;
				if (nMax > 0)
				{

					///	最大ID算出
					int nMaxID = 0;
					List<WaveTableData> cList = m_cWaveTableDB.m_cWaveTableData.data;

					for (int nCnt = 0; nCnt < nMax; ++nCnt)
					{
						if (nMaxID < cList[nCnt].GetID())
						{
							nMaxID = cList[nCnt].GetID();
						}
					}


					// Uses the same layout as the system table: sized to the largest ID plus one
					// and indexed by ID, with gaps left null and duplicate IDs won by the later
					// record.
					m_acWaveTableData = new WaveTableData[nMaxID + 1];

					for (int nCnt = 0; nCnt < nMax; ++nCnt)
					{
						m_acWaveTableData[cList[nCnt].GetID()] = cList[nCnt];
					}
				}
			}
			else
			{
				Debug.Log("WaveManager.LoadWaveTableDB() : Error!!");
			}
		}
		return bResult;
	}

	/// <summary>
	/// ネストウェーブデータ設定
	/// </summary>
	/// <param name="nWaveID">Wave system ID.</param>
	public void SetWaveSystem(int nWaveID)
	{
		// Any out-of-range ID, including negatives, falls back to system record 1.
		if (nWaveID < 0 || nWaveID >= m_acWaveSystemData.Length)
		{
			/// ネストシステムが読み込めていなければ、標準になる.
			nWaveID = 1;
		}
		
		var cData = m_acWaveSystemData[nWaveID];

		// These calls fill the three nest fields that the interval, border and spawn queries below
		// read.
		cData.GetNormalNestWaveData(out m_cNormalNest);
		cData.GetBigNestWaveData(out m_cBigNest);
		cData.GetRareNestWaveData(out m_cRareNest);

		///	時間ウェーブ読みとり
		m_anTimeWaveID = cData.GetTimeWaveID();
		m_anWakeupTime = cData.GetWakeupTime();

		///	旗戦エフェクト.
		EffectManager.EasyRegisterEffect(EffectID.EEFECT_ID.eEF_GEY_00);

		///	時限ウェーブカウントの初期Index
		m_nTimeWaveCount = 0;
		// Restarts the time-wave schedule from its first entry, with the timer at zero.
		m_fTimeWaveTimer = 0;

		///	スポーンしそうなネストのキャラクター一覧を生成する.

		///	レア(ネスト)
		RegistWaveCharacterList(m_cRareNest.m_anRWaveID, true);
		// Rare-nest lists are registered with bRareFlag true. The big-nest, normal-nest and
		// time-wave lists use the default false.
		RegistWaveCharacterList(m_cRareNest.m_anCWaveID, true);
		RegistWaveCharacterList(m_cRareNest.m_nBreakWaveID, true);

		///	ビッグ
		RegistWaveCharacterList(m_cBigNest.m_anRWaveID);
		RegistWaveCharacterList(m_cBigNest.m_anCWaveID);
		RegistWaveCharacterList(m_cBigNest.m_nBreakWaveID);

		///	ノーマル
		RegistWaveCharacterList(m_cNormalNest.m_anRWaveID);
		RegistWaveCharacterList(m_cNormalNest.m_anCWaveID);
		RegistWaveCharacterList(m_cNormalNest.m_nBreakWaveID);

		// Registration of every list finishes before the flag below lets Update start firing time
		// waves.
		RegistWaveCharacterList(m_anTimeWaveID);

		///	初期化済み.
		m_bSetupWave = true;
	}

	/// <summary>
	/// ウェーブを構成するキャラクターリストをゲーム開始時に登録する.
	/// </summary>
	/// <param name="anWaveID">An wave I.</param>
	public void RegistWaveCharacterList(int[] anWaveID, bool bRareFlag = false)
	{
		WaveTableData cData = null;
		// Each wave ID is used directly as an index into the wave table. Null slots are skipped,
		// and every nonzero enemy ID in a wave is passed to CharaManager.
		int nLen = anWaveID.Length;
		int[] anEnmys = null;
		int nEnmyLength = 0;

		for (int i = 0; i < nLen; ++i)
		{
			cData = m_acWaveTableData[anWaveID[i]];
			if (cData != null)
			{
				anEnmys = cData.EnmyID;
				nEnmyLength = anEnmys.Length;
				for (int j = 0; j < nEnmyLength; ++j)
				{
					if (anEnmys[j] != 0)
					{
						CharaManager.RegistWaveStartList(anEnmys[j], bRareFlag);
					}
				}
			}
		}
	}

	/// <summary>
	/// ネストを構成するキャラクターリストをゲーム開始時に登録する.
	/// </summary>
	/// <param name="nWaveID">Wave ID.</param>
	public void RegistWaveCharacterList(int nWaveID, bool bRareFlag = false)
	{
		// This is the single-ID form, used for the break waves. It looks up one table slot and
		// registers its nonzero enemy IDs.
		WaveTableData cData = m_acWaveTableData[nWaveID];
		int[] anEnmys = null;
		int nEnmyLength = 0;

		if (cData != null)
		{
			anEnmys = cData.EnmyID;
			nEnmyLength = anEnmys.Length;
			for (int i = 0; i < nEnmyLength; ++i)
			{
				if (anEnmys[i] != 0)
				{
					CharaManager.RegistWaveStartList(anEnmys[i], bRareFlag);
				}
			}
		}
	}

	//////////////////////////////////////////////////////////////////////////////
	/// <Summary>
	/// ウェーブ情報を取得する為のインターフェースを用意する.
	///
	///		1-1	ルーチンウェーブ制限時間
	///		1-2	カウンターウェーブ制限時間
	//////////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// Gets the routine wave interval.
	/// </summary>
	/// <returns>The routine wave interval.</returns>
	/// <param name="nNestType">Nest type.</param>
	public int GetRoutineWaveInterval(int nNestType)
	{
		int nRet = 0;

		switch (nNestType)
		{
			case ENEST_TYPE_NORMAL:
				// An unknown nest type logs a message and returns 0.
				nRet = m_cNormalNest.m_nRInterval;
				break;
			case ENEST_TYPE_BIG:
				nRet = m_cBigNest.m_nRInterval;
				break;
			case ENEST_TYPE_RARE:
				nRet = m_cRareNest.m_nRInterval;
				break;
			default:
				Debug.Log("GetRoutineWaveInterval() : UnkownNestType ...");
				break;
		}
		return nRet;
	}

	/// <summary>
	/// Gets the counter wave border.
	/// </summary>
	/// <returns>The counter wave border.</returns>
	/// <param name="nNestType">Nest type.</param>
	public int GetCounterWaveBorder(int nNestType)
	{
		int nRet = 0;

		switch (nNestType)
		{
			case ENEST_TYPE_NORMAL:
				// Returns the nest's counter attack count. An unknown nest type yields 0, as in
				// the interval query.
				nRet = m_cNormalNest.m_nCAttackCount;
				break;
			case ENEST_TYPE_BIG:
				nRet = m_cBigNest.m_nCAttackCount;
				break;
			case ENEST_TYPE_RARE:
				nRet = m_cRareNest.m_nCAttackCount;
				break;
			default:
				Debug.Log("GetCounterWaveBorder() : UnkownNestType ...");
				break;
		}
		return nRet;
	}

	/// <summary>
	/// Gets the spawn enemy info.
	/// </summary>
	/// <param name="nNestType">Nest type.</param>
	public void GetSpawnEnemyInfo(int nNestType, int nWaveType, int nLifeRate, ref SpawnEnemyInfo rsInfo)
	{
		///	作業用変数.
		WaveData cData = null;

		// For an unknown nest type, the method returns before touching rsInfo, so the caller's
		// values stay as they were.
		switch (nNestType)
		{
			case ENEST_TYPE_NORMAL:
				cData = m_cNormalNest;
				break;
			case ENEST_TYPE_BIG:
				cData = m_cBigNest;
				break;
			case ENEST_TYPE_RARE:
				cData = m_cRareNest;
				break;
			default:
				Debug.Log("GetSpawnEnemyInfo() : UnkownNestType ...");
				return;
		}

		///	該当すうちが0の場合は無効な出現なのでウェーブ指定しない.
		int nSelWaveID = 0;				/// 選択されたウェーブID.
		int nLen = 0;					/// 処理速度向上のために事前にフラグシーケンスを作っておく.
		List<int> cFlagBuffer = new List<int>(5);		///	ネストの分の5.

		///	基本は現在の体力を元に該当するウェーブを取得する.
		switch (nWaveType)
		{
			case EWAVE_TYPE_ROUTINE:

				///	ネストと連動している場合は、体力を元に敵を選出する.
				nLen = cData.m_anRWaveID.Length;
				for (int nCntRWaveID = 0; nCntRWaveID < nLen; ++nCntRWaveID)
				{
					///	敵IDが登録されていないものは飛ばす.
					if (cData.m_anRWaveID[nCntRWaveID] == 0)
					{
						continue;
					}
					// The life-rate window is inclusive at both ends. With windows 0–50 and 30–100
					// and nLifeRate 40, both waves qualify.
					if (cData.m_anRLifeRateMin[nCntRWaveID] <= nLifeRate
						&& cData.m_anRLifeRateMax[nCntRWaveID] >= nLifeRate)
					{
						cFlagBuffer.Add(cData.m_anRWaveID[nCntRWaveID]);
					}
				}
				if (cFlagBuffer.Count == 0)
				{
					///	出現対象が何もなければ無視する.
					Debug.Log("GetSpawnEnemyInfo() : NotEnableWave ...");
					return;
				}
				// One qualifying wave is chosen uniformly. If none qualify, the method returned
				// above and left rsInfo unchanged.
				nSelWaveID = cFlagBuffer[Random.Range(0, cFlagBuffer.Count)];
				break;
			case EWAVE_TYPE_COUNTER:
				nLen = cData.m_anCWaveID.Length;
				for (int nCntCWaveID = 0; nCntCWaveID < nLen; ++nCntCWaveID)
				{
					///	敵IDが登録されていないものは飛ばす.
					if (cData.m_anCWaveID[nCntCWaveID] == 0)
					{
						continue;
					}
					if (cData.m_anCLifeRateMin[nCntCWaveID] <= nLifeRate
						&& cData.m_anCLifeRateMax[nCntCWaveID] >= nLifeRate)
					{
						cFlagBuffer.Add(cData.m_anCWaveID[nCntCWaveID]);
					}
				}
				if (cFlagBuffer.Count == 0)
				{
					///	出現対象が何もなければ無視する.
					return;
				}
				nSelWaveID = cFlagBuffer[Random.Range(0, cFlagBuffer.Count)];
				break;
			case EWAVE_TYPE_BREAK:
				// Break waves skip the life-rate check and always use the nest's single break wave
				// ID.
				nSelWaveID = cData.m_nBreakWaveID;
				break;
			default:
				Debug.Log("GetSpawnEnemyInfo() : InvalidWaveType ...");
				return;
		}

		///	ウェーブIDが無効なものはとりあえず無視する.
		if (nSelWaveID < 0 || nSelWaveID >= m_acWaveTableData.Length)
		{
			return;
		}

		/// システムIDから、ウェーブIDを決定する.
		WaveTableData cWaveTableData = m_acWaveTableData[nSelWaveID];
		if (cWaveTableData == null)
		{
			return;
		}
		// 出現キャラを囲っていく
		int nTotalRate = 0;   // 乱数の最大値を保持するのに使います.
		int[] anEnmyID = cWaveTableData.GetAppearEnemyID();
		int[] anEnmyRate = cWaveTableData.GetAppearEnemyRate();
		int nEnmyLength = anEnmyID.Length;

		///	停滞対策で一度割合だけを格納しとく
		int[] anWaveRate = new int[nEnmyLength];

		///	乱数で出現するモンスターを決める.
		for (int nCntEnemy = 0; nCntEnemy < nEnmyLength; ++nCntEnemy)
		{
			// Uses the same cumulative-rate table as the time-wave path in Update. A wave whose
			// rates sum to zero leaves nEnemyID at 0.
			if (anEnmyID[nCntEnemy] != 0)
			{
				nTotalRate += anEnmyRate[nCntEnemy];
				anWaveRate[nCntEnemy] = nTotalRate;
			}
		}

		////	0から取りうる範囲最大値の乱数・
		int nRandomValue = Random.Range(0, nTotalRate);

		///	最終的に出現対象になった敵IDが格納される
		int nEnemyID = 0;

		///	処理速度向上のために一度の登録用テーブルを作成しそれを使う.
		///	より詳細に割合を計算する
		for (int nCntEnemy = 0; nCntEnemy < nEnmyLength; ++nCntEnemy)
		{
			// Returns the first enemy whose running total exceeds the draw.
			if (nRandomValue < anWaveRate[nCntEnemy])
			{
				nEnemyID = anEnmyID[nCntEnemy];
				break;
			}
		}

		///	スポーン情報を登録.
		rsInfo.m_nEnemyID			= nEnemyID;
		///	該当する数だけ出すために、randaomをかける.
		rsInfo.m_nNum				= Random.Range(
											cWaveTableData.GetAppearNumMin(),
											cWaveTableData.GetAppearNumMax());
		// Only this path writes rsInfo, and it sets all three fields together.
		rsInfo.m_nTarget			= cWaveTableData.GetWaveTarget();

		return;
	}

	/// <summary>
	/// Attackeds the enemy house.
	/// </summary>
	public void AttackedEnemyHouse()
	{
		//	何もしません
	}

}
