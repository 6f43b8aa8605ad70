/*
 * Loads galaxy, planet, challenge and placement tables from text resources into arrays indexed by
 * row ID. It then derives per-session state from those tables and the saved progress in GameParam.
 * The class derives from nothing, so Start must be called explicitly; it publishes the instance in
 * s_cInstance and runs each Load method once. InitGalaxyList builds three parallel arrays for the
 * galaxies that are currently enabled: the galaxies themselves, their mark counts, and the open
 * flag of each planet slot. The planet lookup methods search these arrays by index. For a stage,
 * InitChallengeList fills the five challenge slots, UpdateChallengeList advances them from
 * GameParam result counters during play, and PlanetClear runs a final update and turns cleared
 * challenges and a random planet reward into result rewards.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class GalaxyManager
{
	/// <summary>
	/// Number of planet slots in every galaxy row. The planet, challenge and constraint arrays from
	/// GalaxyData are read at indexes 0 to 10 by slot, and a planet ID of 0 marks an empty slot.
	/// </summary>
	public const int PLANETNUM_IN_GALAXY = (11);
	/// <summary>
	/// Number of challenges in one challenge set. Every per-set array from ChallengeData is read at
	/// indexes 0 to 4, and m_acChallengeParameter has this many slots.
	/// </summary>
	public const int CHALLENGE_NUM       = (5);


	//	static members


	static public GalaxyManager s_cInstance = null;




	//	member variables


	private GalaxyData [] m_acGalaxyData    = null;
	/// <summary>
	/// The table arrays from here down are indexed directly by row ID and built by the Load
	/// methods. Slots for IDs that no row uses stay null, and each array stays null until its Load
	/// method finds at least one row.
	/// </summary>
	private PlanetData [] m_acPlanetData    = null;
	private ChallengeData []     m_acChallengeData     = null;
	private ChallengeTypeData [] m_acChallengeTypeData = null;
	private EnemyPlaceData    [] m_acEnemyPlaceData    = null;
	private CustomerPlaceData [] m_acCustomerPlaceData = null;
	private GeoPlaceData      [] m_acGeoPlaceData      = null;
	private GimmickPlaceData  [] m_acGimmickPlaceData  = null;
	private TreasurePlaceData [] m_acTreasurePlaceData = null;
	private ObjectPlaceData   [] m_acObjectPlaceData   = null;
	private ClearRewardData   [] m_acClearRewardData   = null;

	/// <summary>
	/// Galaxies that passed the constraint and time-window checks in InitGalaxyList, in ID order.
	/// Index i here matches index i of m_acGalaxyParameter and m_acPlanetParameter.
	/// </summary>
	private GalaxyData [] m_acEnableGalaxyData = null;


	/// <summary>
	/// Mark count and mark maximum for each enabled galaxy, aligned with m_acEnableGalaxyData.
	/// </summary>
	private GalaxyParameter    [] m_acGalaxyParameter    = null;
	/// <summary>
	/// One row per enabled galaxy, each with PLANETNUM_IN_GALAXY entries; the entries for empty
	/// slots stay null.
	/// </summary>
	private PlanetParameter [][] m_acPlanetParameter     = null;
	/// <summary>
	/// The current stage's five challenges. InitChallengeList replaces the entries as a whole and
	/// UpdateChallengeList updates them in place.
	/// </summary>
	private ChallengeParameter []     m_acChallengeParameter    = new ChallengeParameter[CHALLENGE_NUM];
	/// <summary>
	/// Set name ID of the challenge set chosen by the last InitChallengeList call that found a set.
	/// </summary>
	private int m_nChallengeSetNameID = 0;
	/// <summary>
	/// Every PARAMETER_UP reward across all challenge sets, gathered once by LoadChallengeDB.
	/// </summary>
	private CharaParameterUpInfo [] m_acCharaParameterUpInfo = null;

	/// <summary>
	/// These DB objects parse the text assets. The ID-indexed arrays above hold references to the
	/// rows in their data lists.
	/// </summary>
	private GalaxyDB m_cGalaxyDB = new GalaxyDB();
	private PlanetDB m_cPlanetDB = new PlanetDB();
	private ChallengeDB     m_cChallengeDB     = new ChallengeDB();
	private ChallengeTypeDB m_cChallengeTypeDB = new ChallengeTypeDB();
	private EnemyPlaceDB    m_cEnemyPlaceDB    = new EnemyPlaceDB();
	private CustomerPlaceDB m_cCustomerPlaceDB = new CustomerPlaceDB();
	private GeoPlaceDB      m_cGeoPlaceDB      = new GeoPlaceDB();
	private GimmickPlaceDB  m_cGimmickPlaceDB  = new GimmickPlaceDB();
	private TreasurePlaceDB m_cTreasurePlaceDB = new TreasurePlaceDB();
	private ObjectPlaceDB   m_cObjectPlaceDB   = new ObjectPlaceDB();
	private ClearRewardDB   m_cClearRewardDB   = new ClearRewardDB();


	//	function


	public void Start()
	{
		// Set before any table loads. Each Load method logs its own failure, so all eleven run
		// whatever the earlier results, and their return values are ignored here. InitGalaxyList
		// is not called from here.
		s_cInstance = this;

		LoadGalaxyDB();
		LoadPlanetDB();
		LoadChallengeDB();
		LoadChallengeTypeDB();
		LoadEnemyPlaceDB();
		LoadCustomerPlaceDB();
		LoadGeoPlaceDB();
		LoadGimmickPlaceDB();
		LoadTreasurePlaceDB();
		LoadObjectPlaceDB();
		LoadClearRewardDB();
	}

	public bool LoadGalaxyDB()
	{
		bool bResult = false;
		// Resources.Load gives null when no asset exists at the path; the if then skips parsing
		// and bResult stays false.
		TextAsset file = Resources.Load("galaxy/data/galaxy_db", typeof(TextAsset)) as TextAsset;
		if(file) {
			bResult = m_cGalaxyDB.LoadData(file.text);
			if(!bResult) {
				Debug.Log("GalaxyManager.LoadGalaxyDB() : Error!!");
			}
		}

		// The index array is built from whatever the DB holds, even when LoadData reported
		// failure. With no rows the array stays null.
		if(m_cGalaxyDB != null && m_cGalaxyDB.m_cGalaxyData != null) {
			int nLength = m_cGalaxyDB.m_cGalaxyData.data.Count;
			if(nLength > 0) {
				// Two passes: the first finds the largest ID to size the array, and the second
				// stores each row at its own ID. For IDs 1, 2 and 5 the array has length 6 with
				// slots 0, 3 and 4 null; a repeated ID keeps the later row.
				int i, nMax = 0;
				List<GalaxyData> list = m_cGalaxyDB.m_cGalaxyData.data;
				for(i = 0; i < nLength; i++) {
					if(nMax < list[i].GetID()) {
						nMax = list[i].GetID();
					}
				}
				m_acGalaxyData = new GalaxyData[nMax + 1];
				for(i = 0; i < nLength; i++) {
					m_acGalaxyData[list[i].ID] = list[i];
				}
			}
		}

		return bResult;
	}

	public bool LoadChallengeDB()
	{
		bool bResult = false;
		TextAsset file = Resources.Load("galaxy/data/challenge_db", typeof(TextAsset)) as TextAsset;
		if(file) {
			bResult = m_cChallengeDB.LoadData(file.text);
			if(!bResult) {
				Debug.Log("GalaxyManager.LoadChallengeDB() : Error!!");
			}
		}

		if(m_cChallengeDB != null && m_cChallengeDB.m_cChallengeData != null) {
			int nLength = m_cChallengeDB.m_cChallengeData.data.Count;
			if(nLength > 0) {
				int                         nMax = 0;
				List<ChallengeData>         challenge_list = m_cChallengeDB.m_cChallengeData.data;
				List<CharaParameterUpInfo>  info_list   = new List<CharaParameterUpInfo>(nLength);
				CharaParameterUpInfo        info  = null;
				int [] challenge_unique_id_list = null;
				int [] challenge_reward_type_list = null;
				int [] challenge_reward_param_list = null;
				int [] challenge_reward_num_list = null;
				// One pass both finds the largest set ID and gathers PARAMETER_UP rewards. All
				// CHALLENGE_NUM entries of a row are checked, so every row must carry at least
				// five entries in each list.
				for(int i = 0; i < nLength; i++) {
					if(nMax < challenge_list[i].GetID()) {
						nMax = challenge_list[i].GetID();
					}

					challenge_unique_id_list = challenge_list[i].GetChallengeUniqueID();
					challenge_reward_type_list  = challenge_list[i].GetRewardType();
					challenge_reward_param_list = challenge_list[i].GetRewardParameter();
					challenge_reward_num_list   = challenge_list[i].GetRewardNum();
					for(int j = 0; j < CHALLENGE_NUM; j++) {
						// Only PARAMETER_UP rewards are gathered. Each entry records the
						// challenge's unique ID with the reward parameter and amount, in row order
						// and then slot order.
						if(challenge_reward_type_list[j] == (int)EGIFT_TYPE.PARAMETER_UP) {
							info = new CharaParameterUpInfo();
							info.m_nID    = challenge_unique_id_list[j];
							info.m_nParam = challenge_reward_param_list[j];
							info.m_nValue = challenge_reward_num_list[j];
							info_list.Add(info);
						}
					}
				}
				m_acChallengeData = new ChallengeData[nMax + 1];
				for(int i = 0; i < nLength; i++) {
					m_acChallengeData[challenge_list[i].ID] = challenge_list[i];
				}
				// Unlike the data arrays, this array is not indexed by ID; it holds one entry per
				// qualifying challenge.
				m_acCharaParameterUpInfo = info_list.ToArray();
			}
		}

		return bResult;
	}
	
	public bool LoadChallengeTypeDB()
	{
		bool bResult = false;
		TextAsset file = Resources.Load("galaxy/data/challengetype_db", typeof(TextAsset)) as TextAsset;
		if(file) {
			bResult = m_cChallengeTypeDB.LoadData(file.text);
			if(!bResult) {
				Debug.Log("GalaxyManager.LoadChallengeTypeDB() : Error!!");
			}
		}
		
		if(m_cChallengeTypeDB != null && m_cChallengeTypeDB.m_cChallengeTypeData != null) {
			int nLength = m_cChallengeTypeDB.m_cChallengeTypeData.data.Count;
			if(nLength > 0) {
				int nMax = 0;
				List<ChallengeTypeData> list = m_cChallengeTypeDB.m_cChallengeTypeData.data;
				for(int i = 0; i < nLength; i++) {
					if(nMax < list[i].GetID()) {
						nMax = list[i].GetID();
					}
				}
				// Indexed by challenge type value, which InitChallengeList uses directly as an
				// index.
				m_acChallengeTypeData = new ChallengeTypeData[nMax + 1];
				for(int i = 0; i < nLength; i++) {
					m_acChallengeTypeData[list[i].ID] = list[i];
				}
			}
		}
		
		return bResult;
	}



	public bool LoadPlanetDB()
	{
		bool bResult = false;
		TextAsset file = Resources.Load("galaxy/data/planet_db", typeof(TextAsset)) as TextAsset;
		if(file != null) {
			bResult = m_cPlanetDB.LoadData(file.text);
			if(!bResult) {
				Debug.Log("GalaxyManager.LoadPlanetDB() : Error!!");
			}
			else {
				// Here the index array is built only when LoadData succeeded. A failed parse
				// leaves m_acPlanetData as it was.
				int nLength = m_cPlanetDB.m_cPlanetData.data.Count;
				if(nLength > 0) {
					int nMax = 0;
					List<PlanetData> list = m_cPlanetDB.m_cPlanetData.data;
					for(int i = 0; i < nLength; i++) {
						if(nMax < list[i].GetID()) {
							nMax = list[i].GetID();
						}
					}
					m_acPlanetData = new PlanetData[nMax + 1];
					for(int i = 0; i < nLength; i++) {
						m_acPlanetData[list[i].GetID()] = list[i];
					}
				}
			}
		}
		return bResult;
	}

	public bool LoadEnemyPlaceDB()
	{
		bool bResult = false;
		// Same two-pass ID indexing as LoadGalaxyDB; GetEnemyPlaceData reads the result by place
		// ID.
		TextAsset file = Resources.Load("galaxy/data/enemy_place_db", typeof(TextAsset)) as TextAsset;
		if(file) {
			bResult = m_cEnemyPlaceDB.LoadData(file.text);
			if(!bResult) {
				Debug.Log("GalaxyManager.LoadEnemyPlaceDB() : Error!!");
			}
		}
		
		if(m_cEnemyPlaceDB != null && m_cEnemyPlaceDB.m_cEnemyPlaceData != null) {
			int nLength = m_cEnemyPlaceDB.m_cEnemyPlaceData.data.Count;
			if(nLength > 0) {
				int nMax = 0;
				List<EnemyPlaceData> list = m_cEnemyPlaceDB.m_cEnemyPlaceData.data;
				for(int i = 0; i < nLength; i++) {
					if(nMax < list[i].GetID()) {
						nMax = list[i].GetID();
					}
				}
				m_acEnemyPlaceData = new EnemyPlaceData[nMax + 1];
				for(int i = 0; i < nLength; i++) {
					m_acEnemyPlaceData[list[i].ID] = list[i];
				}
			}
		}
		
		return bResult;
	}
	
	public bool LoadCustomerPlaceDB()
	{
		bool bResult = false;
		// Same ID indexing; GetCustomerPlaceData reads the result by place ID.
		TextAsset file = Resources.Load("galaxy/data/customer_place_db", typeof(TextAsset)) as TextAsset;
		if(file) {
			bResult = m_cCustomerPlaceDB.LoadData(file.text);
			if(!bResult) {
				Debug.Log("GalaxyManager.LoadCustomerPlaceDB() : Error!!");
			}
		}
		
		if(m_cCustomerPlaceDB != null && m_cCustomerPlaceDB.m_cCustomerPlaceData != null) {
			int nLength = m_cCustomerPlaceDB.m_cCustomerPlaceData.data.Count;
			if(nLength > 0) {
				int nMax = 0;
				List<CustomerPlaceData> list = m_cCustomerPlaceDB.m_cCustomerPlaceData.data;
				for(int i = 0; i < nLength; i++) {
					if(nMax < list[i].GetID()) {
						nMax = list[i].GetID();
					}
				}
				m_acCustomerPlaceData = new CustomerPlaceData[nMax + 1];
				for(int i = 0; i < nLength; i++) {
					m_acCustomerPlaceData[list[i].ID] = list[i];
				}
			}
		}
		
		return bResult;
	}
	
	public bool LoadGeoPlaceDB()
	{
		bool bResult = false;
		// Same ID indexing; GetGeoPlaceData reads the result by place ID.
		TextAsset file = Resources.Load("galaxy/data/geo_place_db", typeof(TextAsset)) as TextAsset;
		if(file) {
			bResult = m_cGeoPlaceDB.LoadData(file.text);
			if(!bResult) {
				Debug.Log("GalaxyManager.LoadGeoPlaceDB() : Error!!");
			}
		}
		
		if(m_cGeoPlaceDB != null && m_cGeoPlaceDB.m_cGeoPlaceData != null) {
			int nLength = m_cGeoPlaceDB.m_cGeoPlaceData.data.Count;
			if(nLength > 0) {
				int nMax = 0;
				List<GeoPlaceData> list = m_cGeoPlaceDB.m_cGeoPlaceData.data;
				for(int i = 0; i < nLength; i++) {
					if(nMax < list[i].GetID()) {
						nMax = list[i].GetID();
					}
				}
				m_acGeoPlaceData = new GeoPlaceData[nMax + 1];
				for(int i = 0; i < nLength; i++) {
					m_acGeoPlaceData[list[i].ID] = list[i];
				}
			}
		}
		
		return bResult;
	}
	
	public bool LoadGimmickPlaceDB()
	{
		bool bResult = false;
		// Same ID indexing; GetGimmickPlaceData reads the result by place ID.
		TextAsset file = Resources.Load("galaxy/data/gimmick_place_db", typeof(TextAsset)) as TextAsset;
		if(file) {
			bResult = m_cGimmickPlaceDB.LoadData(file.text);
			if(!bResult) {
				Debug.Log("GalaxyManager.LoadGimmickPlaceDB() : Error!!");
			}
		}
		
		if(m_cGimmickPlaceDB != null && m_cGimmickPlaceDB.m_cGimmickPlaceData != null) {
			int nLength = m_cGimmickPlaceDB.m_cGimmickPlaceData.data.Count;
			if(nLength > 0) {
				int nMax = 0;
				List<GimmickPlaceData> list = m_cGimmickPlaceDB.m_cGimmickPlaceData.data;
				for(int i = 0; i < nLength; i++) {
					if(nMax < list[i].GetID()) {
						nMax = list[i].GetID();
					}
				}
				m_acGimmickPlaceData = new GimmickPlaceData[nMax + 1];
				for(int i = 0; i < nLength; i++) {
					m_acGimmickPlaceData[list[i].ID] = list[i];
				}
			}
		}
		
		return bResult;
	}
	
	public bool LoadTreasurePlaceDB()
	{
		bool bResult = false;
		// Same ID indexing; GetTreasurePlaceData reads the result by place ID.
		TextAsset file = Resources.Load("galaxy/data/treasure_place_db", typeof(TextAsset)) as TextAsset;
		if(file) {
			bResult = m_cTreasurePlaceDB.LoadData(file.text);
			if(!bResult) {
				Debug.Log("GalaxyManager.LoadTreasurePlaceDB() : Error!!");
			}
		}
		
		if(m_cTreasurePlaceDB != null && m_cTreasurePlaceDB.m_cTreasurePlaceData != null) {
			int nLength = m_cTreasurePlaceDB.m_cTreasurePlaceData.data.Count;
			if(nLength > 0) {
				int nMax = 0;
				List<TreasurePlaceData> list = m_cTreasurePlaceDB.m_cTreasurePlaceData.data;
				for(int i = 0; i < nLength; i++) {
					if(nMax < list[i].GetID()) {
						nMax = list[i].GetID();
					}
				}
				m_acTreasurePlaceData = new TreasurePlaceData[nMax + 1];
				for(int i = 0; i < nLength; i++) {
					m_acTreasurePlaceData[list[i].ID] = list[i];
				}
			}
		}
		
		return bResult;
	}
	
	public bool LoadObjectPlaceDB()
	{
		bool bResult = false;
		TextAsset file = Resources.Load("galaxy/data/object_place_db", typeof(TextAsset)) as TextAsset;
		if(file != null) {
			bResult = m_cObjectPlaceDB.LoadData(file.text);
			if(!bResult) {
				Debug.Log("GalaxyManager.LoadObjectPlaceDB() : Error!!");
			}
			else {
				// As in LoadPlanetDB, the array is built only after a successful parse.
				int nLength = m_cObjectPlaceDB.m_cObjectPlaceData.data.Count;
				if(nLength > 0) {
					int nMax = 0;
					List<ObjectPlaceData> list = m_cObjectPlaceDB.m_cObjectPlaceData.data;
					for(int i = 0; i < nLength; i++) {
						if(nMax < list[i].GetID()) {
							nMax = list[i].GetID();
						}
					}
					m_acObjectPlaceData = new ObjectPlaceData[nMax + 1];
					for(int i = 0; i < nLength; i++) {
						m_acObjectPlaceData[list[i].ID] = list[i];
					}
				}
			}
		}
		return bResult;
	}

	public bool LoadClearRewardDB()
	{
		// Starts true, so a missing asset makes the method return true; only a failed parse
		// returns false.
		bool bResult = true;
		TextAsset file = Resources.Load("galaxy/data/clear_reward_db", typeof(TextAsset)) as TextAsset;
		if(file != null) {
			bResult = m_cClearRewardDB.LoadData(file.text);
			if(!bResult) {
                Debug.Log("GalaxyManager.LoadClearRewardDB() : Error!! m_cClearRewardDB.LoadData();");
			}
			else {
				// Built only after a successful parse. PlanetClear reads it through
				// GetClearRewardData, using each planet's clear reward ID.
				int nLength = m_cClearRewardDB.m_cClearRewardData.data.Count;
				if(nLength > 0) {
					int nMax = 0;
					List<ClearRewardData> list = m_cClearRewardDB.m_cClearRewardData.data;
					for(int i = 0; i < nLength; i++) {
						if(nMax < list[i].GetID()) {
							nMax = list[i].GetID();
						}
					}
					m_acClearRewardData = new ClearRewardData[nMax + 1];
					for(int i = 0; i < nLength; i++) {
						m_acClearRewardData[list[i].GetID()] = list[i];
					}
				}
			}
		}
		return bResult;
	}


	public void InitGalaxyList()
	{
		// Requires LoadGalaxyDB to have filled m_acGalaxyData. The loop walks that array in ID
		// order, so the enabled arrays come out sorted by galaxy ID.
		int nLength = m_acGalaxyData.Length;
		// Server time, compared with each galaxy's open start and open end. A bound of 0 means no
		// limit on that side.
		long msecTime = GameParam.GetServerTime();
		long msecTmp  = 0L;
		int  nIndex   = 0;
		GalaxyData          galaxy = null;
		List<GalaxyData>    galaxy_list = new List<GalaxyData>(nLength);
		List<GalaxyParameter>    param_list = new List<GalaxyParameter>(nLength);
		List<PlanetParameter []> planet_param_list = new List<PlanetParameter []>(nLength);
		int    [] mark_list;
		int    [] param_id_list, param_num_list;
		int    [] planet_list;
		PlanetParameter    []             planet_param;
		PlanetParameter                   planet_param_child;
		GalaxyParameter                   galaxy_param_child;
		bool   bResult = true;
		int    nTmp = 0, nTmpMax = 0;
		for(int i = 0; i < nLength; i++) {
			galaxy = m_acGalaxyData[i];
			if(galaxy == null) {
				continue;
			}
			// A nonzero constraint is a planet ID that must be cleared before the galaxy is
			// listed.
			nIndex = galaxy.GetGalaxyConstraint();
			if(nIndex != 0 && !GameParam.GetPlanetClear(nIndex)) {
				continue;
			}
			msecTmp = galaxy.GetGalaxyOpenStart();
			// With start 1000 and end 5000, the galaxy is listed only when 1000 <= now <= 5000;
			// both bounds are inclusive.
			if(msecTmp > 0L && msecTime < msecTmp) {
				continue;
			}
			msecTmp = galaxy.GetGalaxyOpenEnd();
			if(msecTmp > 0L && msecTime > msecTmp) {
				continue;
			}
			
			// From here the three lists grow together, one entry per listed galaxy, which keeps
			// their indexes aligned.
			galaxy_list.Add(galaxy);
			planet_list    = galaxy.GetPlanetID();
			nTmp = 0;
			nTmpMax = 0;
			// Counts marks across the whole galaxy. Each nonzero unique ID in each slot's
			// challenge set adds one to the maximum and, if cleared, one to the count. Two sets
			// with 5 and 3 nonzero IDs and 4 cleared give count 4 and max 8.
			for(int j = 0; j < PLANETNUM_IN_GALAXY; j++) {
				if(planet_list[j] == 0) {
					continue;
				}
				// A planet slot whose challenge set ID has no row in m_acChallengeData (such as
				// set 0) adds no challenges to the count.
				ChallengeData challenge = m_acChallengeData[galaxy.GetChallenge()[j]];
				if(challenge == null) {
					continue;
				}
				int[] uniq_id_list = challenge.GetChallengeUniqueID();
				foreach (int each in uniq_id_list)
				{
					if (each != 0)
					{
						if (GameParam.GetChallengeClear(each))
						{
							nTmp++;
						}
						nTmpMax++;
					}
				}
			}
			galaxy_param_child = new GalaxyParameter();
			galaxy_param_child.m_nID = galaxy.GetID();
			galaxy_param_child.m_nMarkCount = nTmp;
			galaxy_param_child.m_nMarkMax = nTmpMax;
			param_list.Add(galaxy_param_child);

			// Per-slot open constraints, read by the same slot index j as the planet list.
			mark_list       = galaxy.GetConstraintSushiMarkNum();
			param_id_list   = galaxy.GetConstraintEventParamID();
			param_num_list  = galaxy.GetConstraintEventParamValue();
			int  [] planet_opendd_list = galaxy.GetConstraintPlanetClear();
			int  [] challenge_opend_list = galaxy.GetConstraintChallengeClear();
			planet_param = new PlanetParameter[PLANETNUM_IN_GALAXY];
			for(int j = 0; j < PLANETNUM_IN_GALAXY; j++) {
				if(planet_list[j] == 0) {
					continue;
				}
				planet_param_child = new PlanetParameter();
				planet_param_child.m_nID = planet_list[j];
				
				// A planet is open only if every nonzero constraint holds, and a zero entry turns
				// that check off. The mark check uses the galaxy-wide count nTmp: with a
				// requirement of 6 and 4 marks earned, the planet stays closed. The event check
				// needs the parameter to reach at least the listed value.
				bResult = true;
				if(mark_list[j] != 0 && nTmp < mark_list[j]) {
					bResult = false;
				}
				if(param_id_list[j] != 0 && GameParam.GetEventParam(param_id_list[j]) < param_num_list[j]) {
					bResult = false;
				}
				if(planet_opendd_list[j] != 0 && !GameParam.GetPlanetClear(planet_opendd_list[j])) {
					bResult = false;
				}
				if(challenge_opend_list[j] != 0 && !GameParam.GetChallengeClear(challenge_opend_list[j])) {
					bResult = false;
				}
				planet_param_child.m_bOpen = bResult;
				// Empty slots are never assigned, so those entries stay null and every reader must
				// null-check them.
				planet_param[j] = planet_param_child;
			}
			planet_param_list.Add(planet_param);
		}
		m_acEnableGalaxyData = galaxy_list.ToArray();
		m_acGalaxyParameter     = param_list.ToArray();
		m_acPlanetParameter  = planet_param_list.ToArray();
	}

	public GalaxyData [] GetAllGalaxyData()
	{
		return m_acGalaxyData;
	}

	public GalaxyData [] GetEnableGalaxy()
	{
		return m_acEnableGalaxyData;
	}

	public GalaxyParameter [] GetEnableGalaxyParameter()
	{
		return m_acGalaxyParameter;
	}

	/// <summary>
	/// Linear search over the enabled galaxies by ID; the index found selects the planet row from
	/// the parallel array. Returns null before InitGalaxyList has run or when the galaxy is not
	/// enabled.
	/// </summary>
	public PlanetParameter [] GetPlanetParameter(int nGalaxyID)
	{
		if(m_acPlanetParameter != null) {
			int nLength = m_acEnableGalaxyData.Length;
			int nIndex  = 0;
			bool bResult = false;
			for(int i = 0; i < nLength; i++) {
				if(m_acEnableGalaxyData[i].GetID() == nGalaxyID) {
					nIndex = i;
					bResult = true;
					break;
				}
			}
			if(bResult) {
				return m_acPlanetParameter[nIndex];
			}
			return null;
		}
		return null;
	}

	public GalaxyData GetGalaxyBelongPlanet(int nPlanet)
	{
		// Scans every enabled galaxy's slots and returns the first galaxy that holds the planet,
		// or null.
		if(m_acPlanetParameter != null) {
			PlanetParameter [] param = null;
			int nGalaxyNum	= m_acPlanetParameter.Length;
			int nPlanetNum	= 0;
			for(int i = 0; i < nGalaxyNum; i++) {
				param = m_acPlanetParameter[i];
				nPlanetNum = param.Length;
				for(int j = 0; j < nPlanetNum; j++) {
					// Planet rows contain null entries for empty slots, which are skipped.
					if(param[j] != null && param[j].m_nID == nPlanet) {
						return m_acEnableGalaxyData[i];
					}
				}
			}
		}
		return null;
	}

	public bool IsPlanetOpened(int nPlanet)
	{
		// Requires InitGalaxyList to have run. Returns the open flag of the first slot holding the
		// planet, and false when no enabled galaxy contains it.
		for(int i = 0; i < m_acEnableGalaxyData.Length; i++) {
			PlanetParameter [] param = GetPlanetParameter(m_acEnableGalaxyData[i].GetID());
			for(int j = 0; j < param.Length; j++) {
				if(param[j] != null && param[j].m_nID == nPlanet) {
					return param[j].m_bOpen;
				}
			}
		}
		return false;
	}

	public int GetPlanetOpenedBegin()
	{
		// A stored last-played planet takes priority over the open flags, and whether it is open
		// is not checked.
		if (GameParam.GetLocalLastPlayPlanetID() != 0)
		{
			return GameParam.GetLocalLastPlayPlanetID();
		}

		// Otherwise the first open slot wins, in galaxy ID order and then slot order; 0 means
		// nothing is open.
		for(int i = 0; i < m_acEnableGalaxyData.Length; i++) {
			PlanetParameter [] param = GetPlanetParameter(m_acEnableGalaxyData[i].GetID());
			for(int j = 0; j < param.Length; j++) {
				if(param[j] != null && param[j].m_bOpen) {
					return param[j].m_nID;
				}
			}
		}
		return 0;
	}

	public PlanetData GetPlanetData(int nPlanetID)
	{
		// Returns null for IDs outside the table as well as for unused IDs inside it.
		if (nPlanetID < 0 || nPlanetID >= m_acPlanetData.Length)
		{
			return null;
		}
		return m_acPlanetData[nPlanetID];
	}

	public PlanetData[] GetAllPlanetData()
	{
		return m_acPlanetData;
	}

	public void PlanetClear()
	{
		// The planet is marked cleared before the final update. UpdateChallengeList(true) then
		// settles every still-active challenge as cleared or failed.
		int nPlanetID = GameParam.GetActionPlanetID();
		GameParam.SetPlanetClear(nPlanetID);
		UpdateChallengeList(true);
		ChallengeParameter  param   = null;
		RewardData reward = null;
		// InitChallengeList set m_bEnable false for challenges cleared on an earlier run, so only
		// newly cleared ones yield a reward here.
		for(int j = 0; j < CHALLENGE_NUM; j++) {
			param = m_acChallengeParameter[j];
			if(param == null) {
				continue;
			}
			if(!param.m_bEnable) {
				continue;
			}
			if(param.m_bClear) {
				// PARAMETER_UP rewards produce no RewardData but are still recorded as cleared.
				// The result slot index matches the challenge slot j.
				if(param.m_eRewardType != EGIFT_TYPE.PARAMETER_UP) {
					reward	            = new RewardData();
					reward.m_eType      = param.m_eRewardType;
					reward.m_nNum       = param.m_nRewardNum;
					reward.m_eReason    = EREWARD_REASON.CHALLENGE;
					reward.m_nID        = param.m_nUniqueID;
					reward.m_nPresentID = param.m_nRewardPresentID;
					GameParam.SetResultChallengeReward(reward, j);
				}
				GameParam.SetChallengeClear(param.m_nUniqueID);
			}
		}

		//	惑星クリア報酬

		WeaponManager cWeaponManager = WeaponManager.s_cInstance;
		// The planet reward needs WeaponManager, the planet row and its clear reward row. If any
		// is missing, no planet reward is set, but the challenge results above still stand.
		if(cWeaponManager == null) {
			return;
		}
		PlanetData cPlanetData = GetPlanetData(nPlanetID);
		if(cPlanetData == null) {
			return;
		}
		int           nClearRewardID = cPlanetData.GetClearRewardID();
		ClearRewardData cClearReward   = GetClearRewardData(nClearRewardID);
		if(cClearReward == null) {
			return;
		}
		int [] nTypeList         = cClearReward.GetRewardType();
		int [] nRateList         = cClearReward.GetRewardRate();
		int [] nAddNumList       = cClearReward.GetAddNum();
		int [] nWeaponBallIDList = cClearReward.GetWeaponBallID();
		int    nListNum          = nTypeList.Length;
		bool   bGet              = false;
		int    i                 = 0;
		// Random.Range with int arguments excludes the upper bound, so the draw is 0 to 99. It is
		// drawn once and matched against running rate totals.
		int    nRate             = UnityEngine.Random.Range(0, 100);
		int    nTotalRate        = 0;
		// The first entry whose cumulative rate exceeds the draw wins. With rates 30 and 50 and a
		// draw of 45, the totals are 30 and then 80, so entry 1 wins. Draws of 80 to 99 give no
		// reward, because the rates sum to less than 100.
		for(i = 0; i < nListNum; i++) {
			nTotalRate += nRateList[i];
			if(nRate < nTotalRate) {
				bGet = true;
				break;
			}
		}
		if(!bGet) {
			return;
		}
		reward = new RewardData();
		// A weapon ball reward creates a new ball from the entry's ID and always counts one. Other
		// types take their amount from the add-number list.
		if(nTypeList[i] == (int)EGIFT_TYPE.GAME_WEAPON_BALL) {
			WeaponBallUsrd     weaponball  = cWeaponManager.CreateWeaponBall(nWeaponBallIDList[i]);
			WeaponBallEntity   entity      = GameParamUtil.CreateWeaponBallEntity(weaponball);
			reward.m_eType       = EGIFT_TYPE.GAME_WEAPON_BALL;
			reward.m_nNum        = 1;
			reward.m_cWeaponBall = entity;
		}
		else {
			reward.m_eType  = (EGIFT_TYPE)nTypeList[i];
			reward.m_nNum   = nAddNumList[i];
		}
		reward.m_eReason    = EREWARD_REASON.PLANET;
		// For planet rewards, the reward ID is the planet being played.
		reward.m_nID        = GameParam.GetActionPlanetID();
		GameParam.SetResultClearReward(reward);
	}

	public void InitChallengeList(int nPlanetID)
	{
		// Returns at once, leaving the old challenge slots in place, when the shop database
		// manager or the CharaData instance is absent.
		ShopDatabaseManager cDBManager = ShopDatabaseManager.GetInstance();
		if(cDBManager == null) {
			return;
		}
		CharaData cCharaData = CharaData.s_cInstance;
		if(cCharaData == null) {
			return;
		}
		int nLength = m_acGalaxyData.Length;
		GalaxyData cGalaxyData = null;
		int [] nPlanetList;
		int nChallenge = 0;
		bool bResult = false;
		// Finds the first galaxy, in ID order, with a slot holding the planet and takes that
		// slot's challenge set ID. All loaded galaxies are searched, not only enabled ones.
		for(int i = 0; i < nLength; i++) {
			cGalaxyData = m_acGalaxyData[i];
			if(cGalaxyData == null) {
				continue;
			}
			nPlanetList = cGalaxyData.GetPlanetID();
			for(int j = 0; j < PLANETNUM_IN_GALAXY; j++) {
				if(nPlanetList[j] != nPlanetID) {
					continue;
				}
				nChallenge = cGalaxyData.GetChallenge()[j];
				bResult = true;
				break;
			}
			if(bResult) {
				break;
			}
		}

		// With no matching slot, or set 0, every slot gets a blank parameter marked failed. Its
		// m_nID stays 0, which makes GetChallengeParameter skip it.
		if(!bResult || nChallenge == 0) {
			for(int i = 0; i < CHALLENGE_NUM; i++) {
				m_acChallengeParameter[i] = new ChallengeParameter();
				m_acChallengeParameter[i].m_bFailed = true;
			}
			return;
		}

		ChallengeData cChallengeData = m_acChallengeData[nChallenge];
		if(cChallengeData == null) {
			return;
		}
		ChallengeParameter      cParam   = null;
		ChallengeTypeData       cTypeDat = null;
		string                  sName    = string.Empty;

		int [] id_list          = cChallengeData.GetChallengeUniqueID();
		int [] type_list        = cChallengeData.GetChallengeType();
		int [] diffi_list       = cChallengeData.GetDifficulty();
		int [] food_list        = cChallengeData.GetSuhiIconID();
		int [] target_1_list    = cChallengeData.GetTargetCharacterID();
		int [] target_2_list    = cChallengeData.GetTargetStallWeaponID();
		int [] target_3_list    = cChallengeData.GetTargetCharacterWeaponTypeID();
		int [] target_4_list    = cChallengeData.GetTargetWeaponAttributeID();
		int [] num_1_list       = cChallengeData.GetTargetNum1();
		int [] reward_type_list = cChallengeData.GetRewardType();
		int [] reward_rew_list  = cChallengeData.GetRewardPresentID();
		int [] reward_num_list  = cChallengeData.GetRewardNum();
		m_nChallengeSetNameID   = cChallengeData.GetSetNameID();
		for(int i = 0; i < CHALLENGE_NUM; i++) {
			cParam = new ChallengeParameter();
			cParam.m_nID                = nChallenge;
			cParam.m_nUniqueID          = id_list[i];
			cParam.m_eDifficulty        = (ECHALLENGE_DIFFICULTY)diffi_list[i];
			cParam.m_bClear             = GameParam.GetChallengeClear(id_list[i]);
			// A challenge cleared on an earlier run is shown as cleared but disabled, so neither
			// UpdateChallengeList nor PlanetClear handles it again.
			cParam.m_bEnable            = !cParam.m_bClear;
			cParam.m_bFailed            = false;
			cParam.m_eType              = (ChallengeTypeID.CHALLENGE_TYPE_ID)type_list[i];
			cParam.m_nFoodID            = food_list[i];
			// The type value is used directly as an index into m_acChallengeTypeData.
			cTypeDat                    = m_acChallengeTypeData[ type_list[i] ];
			cParam.m_nCount             = 0;
			cParam.m_nConstraint		= 0;
			cParam.m_nMax               = num_1_list[i];
			// Three types take their maximum from the current map rather than from the table: the
			// breakable object total, the enemy nest count and the NPC house count.
			if(cParam.m_eType == ChallengeTypeID.CHALLENGE_TYPE_ID.eCHTYPE_ALL_BREAK) {
				cParam.m_nMax = GameParam.GetResultBreakObjectMax();
			}
			else if(cParam.m_eType == ChallengeTypeID.CHALLENGE_TYPE_ID.eCHTYPE_PERFECT) {
				cParam.m_nMax = ObjectManager.EasyGetStrongPointTypeNum(MapGenerator.EAREA_STRENGTH_ENEMY_NEST);
			}
			else if(cParam.m_eType == ChallengeTypeID.CHALLENGE_TYPE_ID.eCHTYPE_ALL_VISIT_HOUSE) {
				cParam.m_nMax = ObjectManager.EasyGetStrongPointTypeNum(MapGenerator.EAREA_STRENGTH_NPC_HOUSE);
			}
			// [Num1] is replaced before the time conversion further down, so a 3-minute limit
			// reads 3 in this text while m_nMax becomes 180.
			cParam.m_cDetail            = GameText.EasyGetText(cTypeDat.GetExplanationText());
			cParam.m_cDetail            = cParam.m_cDetail.Replace("[Num1]", cParam.m_nMax.ToString());
			// For target types, the matching target list supplies the target ID, and its display
			// name fills [Target]. A target of 0 leaves the tag in the text.
			switch(cParam.m_eType) {
			case ChallengeTypeID.CHALLENGE_TYPE_ID.eCHTYPE_KILLING_SPENEMY:
			case ChallengeTypeID.CHALLENGE_TYPE_ID.eCHTYPE_KILLING_SPENEMY_SELF:
			case ChallengeTypeID.CHALLENGE_TYPE_ID.eCHTYPE_BOSS_DOWN:
			case ChallengeTypeID.CHALLENGE_TYPE_ID.eCHTYPE_BOSS_DOWN_TIMELIMIT:
				cParam.m_nTargetID      = target_1_list[i];
				if(target_1_list[i] != 0) {
					sName                = cCharaData.GetCharaParam(target_1_list[i]).GetName();
					cParam.m_cDetail     = cParam.m_cDetail.Replace("[Target]", sName);
				}
				break;
			case ChallengeTypeID.CHALLENGE_TYPE_ID.eCHTYPE_KILLING_STALL_SPWEAPON:
				cParam.m_nTargetID      = target_2_list[i];
				if(target_2_list[i] != 0) {
					sName                = SushiStallDBManager.GetWeaponData(target_2_list[i]).Name;
					cParam.m_cDetail     = cParam.m_cDetail.Replace("[Target]", sName);
				}
				break;
			case ChallengeTypeID.CHALLENGE_TYPE_ID.eCHTYPE_CHARA_SPWEAPON_TYPE:
				cParam.m_nTargetID      = target_3_list[i];
				if(target_3_list[i] != 0) {
					sName				= GameText.EasyGetText(WeaponManager.EasyGetWeaponTypeName((EWEAPON_TYPE)target_3_list[i]));
					cParam.m_cDetail     = cParam.m_cDetail.Replace("[Target]", sName);
				}
				break;
			case ChallengeTypeID.CHALLENGE_TYPE_ID.eCHTYPE_CHARA_SPATTR_TYPE:
				cParam.m_nTargetID      = target_4_list[i];
				if(target_4_list[i] != 0) {
					sName = CharaData.GetAttrName(target_4_list[i]);
					cParam.m_cDetail     = cParam.m_cDetail.Replace("[Target]", sName);
				}
				break;
			default:
				break;
			}
			// Cleared challenges get the fixed succeeded text. The rest start from the type's
			// progress text with [Num1] filled in, and GetChallengeParameter fills [Count] later.
			if(cParam.m_bClear) {
				cParam.m_cProgressTemplate = GameText.EasyGetText(EGAMETEXT.CHALLENGE_PROGRESS_SUCCEEDED);
			}
			else {
				cParam.m_cProgressTemplate  = GameText.EasyGetText(cTypeDat.GetProgressText());
				cParam.m_cProgressTemplate = cParam.m_cProgressTemplate.Replace("[Num1]", cParam.m_nMax.ToString());

				// Some types can fail before play starts, based on the loadout chosen for this
				// run.
				switch(cParam.m_eType) {
				case ChallengeTypeID.CHALLENGE_TYPE_ID.eCHTYPE_CHARA_SPWEAPON_TYPE:
					{
						//	技別スペシャルアタック
						WeaponDB wp_db = null;
						WeaponManager cWeaponManager = WeaponManager.s_cInstance;
						if(cWeaponManager != null) {

							wp_db = cWeaponManager.GetWeaponDB(GameParam.GetActionPlayerWeaponID());
							// The player's weapon type must equal the target type. With no
							// WeaponManager or no weapon DB, the check is skipped and the
							// challenge stays enabled.
							if(wp_db != null && cParam.m_nTargetID != wp_db.GetWeaponType()) {
								cParam.m_bEnable = false;
								cParam.m_bFailed = true;
								cParam.m_cProgressTemplate = GameText.EasyGetText(EGAMETEXT.CHALLENGE_PROGRESS_FAILED);
								break;
							}
						}
					}
					break;
				case ChallengeTypeID.CHALLENGE_TYPE_ID.eCHTYPE_KILLING_STALL_SPWEAPON:
					{
						//	店特定の武器攻撃
						int nWeaponID = 0;
						cParam.m_bEnable = false;
						// Enabled only if one of the two stall weapon slots holds the target
						// weapon.
						for(int j = 0; j < 2; j++) {
							nWeaponID = GameParam.GetSushiStallWeaponID(j);
							if(cParam.m_nTargetID == nWeaponID) {
								cParam.m_bEnable = true;
								break;
							}
						}
						if(!cParam.m_bEnable) {
							cParam.m_bFailed = true;
							cParam.m_cProgressTemplate = GameText.EasyGetText(EGAMETEXT.CHALLENGE_PROGRESS_FAILED);
						}
					}
					break;
				case ChallengeTypeID.CHALLENGE_TYPE_ID.eCHTYPE_NO_STALL_WEAPON:
					{
						//	店特定の武器使用不可
                        for (int j = 0; j < 2; j++)
                        {
							// Fails as soon as either stall weapon slot is not NONE.
							if(GameParam.GetSushiStallWeaponID(j) != (int)ESUSHISTALLWEAPON.NONE) {
								cParam.m_bEnable = false;
								cParam.m_bFailed = true;
								cParam.m_cProgressTemplate = GameText.EasyGetText(EGAMETEXT.CHALLENGE_PROGRESS_FAILED);
								break;
							}
						}
					}
					break;

				case ChallengeTypeID.CHALLENGE_TYPE_ID.eCHTYPE_CHARA_SPATTR_TYPE:
					{
						//	属性別スペシャルアタック
						if(cParam.m_nTargetID != GameParam.GetActionPlayerWeaponAttr()) {
							cParam.m_bEnable = false;
							cParam.m_bFailed = true;
							cParam.m_cProgressTemplate = GameText.EasyGetText(EGAMETEXT.CHALLENGE_PROGRESS_FAILED);
						}
						break;
					}
				// Time limits are converted here so that UpdateChallengeList can compare m_nMax
				// with the result timer and the boss kill time.
				case ChallengeTypeID.CHALLENGE_TYPE_ID.eCHTYPE_BOSS_DOWN_TIMELIMIT:
				case ChallengeTypeID.CHALLENGE_TYPE_ID.eCHTYPE_TIMELIMIT:
					cParam.m_nMax *= 60;	//	分から秒に変換
					break;

				default:
					break;
				}
			}
			// Reward text is set for four types, with [Num] as the amount. Only the diamond and
			// the two boost items also carry a present ID; PARAMETER_UP and other types get empty
			// text.
			cParam.m_eRewardType        = (EGIFT_TYPE)reward_type_list[i];
			cParam.m_nRewardNum         = reward_num_list[i];
			cParam.m_cReward            = string.Empty;
			if(cParam.m_eRewardType == EGIFT_TYPE.GAME_MONEY) {
				cParam.m_cReward        = GameText.EasyGetText(EGAMETEXT.CHALLENGE_REWARD_MONEY);
				cParam.m_cReward        = cParam.m_cReward.Replace("[Num]", reward_num_list[i].ToString());
			}
			else if(cParam.m_eRewardType == EGIFT_TYPE.PAID_POINT_FREE) {
				cParam.m_cReward        = GameText.EasyGetText(EGAMETEXT.CHALLENGE_REWARD_DIAMOND);
				cParam.m_cReward        = cParam.m_cReward.Replace("[Num]", reward_num_list[i].ToString());
				cParam.m_nRewardPresentID = reward_rew_list[i];
			}
			else if(cParam.m_eRewardType == EGIFT_TYPE.BOOST_EXPERIENCE_TWO) {
				cParam.m_cReward        = GameText.EasyGetText(EGAMETEXT.CHALLENGE_REWARD_EXP_ITEM);
				cParam.m_cReward        = cParam.m_cReward.Replace("[Num]", reward_num_list[i].ToString());
				cParam.m_nRewardPresentID = reward_rew_list[i];
			}
			else if(cParam.m_eRewardType == EGIFT_TYPE.BOOST_MONEY_TWO) {
				cParam.m_cReward        = GameText.EasyGetText(EGAMETEXT.CHALLENGE_REWARD_MONEY_ITEM);
				cParam.m_cReward        = cParam.m_cReward.Replace("[Num]", reward_num_list[i].ToString());
				cParam.m_nRewardPresentID = reward_rew_list[i];
			}
			else if(cParam.m_eRewardType == EGIFT_TYPE.PARAMETER_UP) {
				cParam.m_cReward        = string.Empty;
			}
			m_acChallengeParameter[i] = cParam;
		}
	}

	public void UpdateChallengeList(bool bResult = false)
	{
		// bResult false is a mid-stage update from the current result counters; true is the final
		// update from PlanetClear. Only slots that are enabled, not cleared and not failed are
		// touched, so once a slot clears or fails it stays that way.
		ChallengeParameter   cParam;
		ResultKillChara      cKillChara;
		for(int i = 0; i < CHALLENGE_NUM; i++) {
			cParam = m_acChallengeParameter[i];
			if(cParam == null) {
				continue;
			}
			if(!cParam.m_bEnable) {
				continue;
			}
			if(cParam.m_bClear) {
				continue;
			}
			if(cParam.m_bFailed) {
				continue;
			}
			switch(cParam.m_eType) {
			case ChallengeTypeID.CHALLENGE_TYPE_ID.eCHTYPE_KILLING_TOTAL:
				//	合計討伐数
				cParam.m_nCount = 0;
				// Sums the kills made by the player and by stalls over every killed-character
				// entry. When the count reaches m_nMax it is capped and the slot clears: 12 kills
				// against a maximum of 10 show 10.
				int nKillCharaNum = GameParam.GetResultKillCharaNum();
				for(int j = 0; j < nKillCharaNum; j++) {
					cKillChara = GameParam.GetResultKillChara(j);
					cParam.m_nCount += cKillChara.m_nKillPlayer;
					cParam.m_nCount += cKillChara.m_nKillSuishiStall;
				}
				if(cParam.m_nCount >= cParam.m_nMax) {
					cParam.m_nCount = cParam.m_nMax;
					cParam.m_bClear = true;
				}
				break;
			case ChallengeTypeID.CHALLENGE_TYPE_ID.eCHTYPE_KILLING_SPENEMY:
				//	特定敵討伐数
				nKillCharaNum = GameParam.GetResultKillCharaNum();
				for(int j = 0; j < nKillCharaNum; j++) {
					cKillChara = GameParam.GetResultKillChara(j);
					if(cParam.m_nTargetID == cKillChara.m_nID) {
						cParam.m_nCount = cKillChara.m_nNum;
						break;
					}
				}
				if(cParam.m_nCount >= cParam.m_nMax) {
					cParam.m_nCount = cParam.m_nMax;
					cParam.m_bClear = true;
				}
				break;
			case ChallengeTypeID.CHALLENGE_TYPE_ID.eCHTYPE_KILLING_SELF:
				//	自キャラ討伐数
				cParam.m_nCount = 0;
				// Counts only the kills made by the player, over all characters.
				nKillCharaNum = GameParam.GetResultKillCharaNum();
				for(int j = 0; j < nKillCharaNum; j++) {
					cKillChara = GameParam.GetResultKillChara(j);
					cParam.m_nCount += cKillChara.m_nKillPlayer;
				}
				if(cParam.m_nCount >= cParam.m_nMax) {
					cParam.m_nCount = cParam.m_nMax;
					cParam.m_bClear = true;
				}
				break;
			case ChallengeTypeID.CHALLENGE_TYPE_ID.eCHTYPE_KILLING_SPENEMY_SELF:
				//	特定の敵のみ自キャラ討伐
				nKillCharaNum = GameParam.GetResultKillCharaNum();
				for(int j = 0; j < nKillCharaNum; j++) {
					cKillChara = GameParam.GetResultKillChara(j);
					if(cParam.m_nTargetID == cKillChara.m_nID) {
						cParam.m_nCount = cKillChara.m_nKillPlayer;
						break;
					}
				}
				if(cParam.m_nCount >= cParam.m_nMax) {
					cParam.m_nCount = cParam.m_nMax;
					cParam.m_bClear = true;
				}
				break;
			case ChallengeTypeID.CHALLENGE_TYPE_ID.eCHTYPE_KILLING_STALL:
				//	すし台討伐
				cParam.m_nCount = 0;
				// Counts only the kills made by stalls, over all characters.
				nKillCharaNum = GameParam.GetResultKillCharaNum();
				for(int j = 0; j < nKillCharaNum; j++) {
					cKillChara = GameParam.GetResultKillChara(j);
					cParam.m_nCount += cKillChara.m_nKillSuishiStall;
				}
				if(cParam.m_nCount >= cParam.m_nMax) {
					cParam.m_nCount = cParam.m_nMax;
					cParam.m_bClear = true;
				}
				break;
			case ChallengeTypeID.CHALLENGE_TYPE_ID.eCHTYPE_KILLING_STALL_SPWEAPON:
				//	指定武器によるすし台討伐
				cParam.m_nCount = 0;
				// Counts every stall kill without checking the weapon. The weapon condition was
				// settled in InitChallengeList, which disables the slot unless a stall carries the
				// target weapon.
				nKillCharaNum = GameParam.GetResultKillCharaNum();
				for(int j = 0; j < nKillCharaNum; j++) {
					cKillChara = GameParam.GetResultKillChara(j);
					cParam.m_nCount += cKillChara.m_nKillSuishiStall;
				}
				if(cParam.m_nCount >= cParam.m_nMax) {
					cParam.m_nCount = cParam.m_nMax;
					cParam.m_bClear = true;
				}
				break;
			case ChallengeTypeID.CHALLENGE_TYPE_ID.eCHTYPE_BOSS_DOWN:
				//	ボス討伐
				nKillCharaNum = GameParam.GetResultKillCharaNum();
				for(int j = 0; j < nKillCharaNum; j++) {
					cKillChara = GameParam.GetResultKillChara(j);
					if(cParam.m_nTargetID == cKillChara.m_nID) {
						CharaData cCharaData    = CharaData.s_cInstance;
						CharaParamData cCharaDat  = cCharaData.GetCharaParam(cKillChara.m_nID);
						if(cCharaDat.GetBossFlag() != 0) {
							cParam.m_bClear = true;
						}
						break;
					}
				}
				break;
			case ChallengeTypeID.CHALLENGE_TYPE_ID.eCHTYPE_BOSS_DOWN_TIMELIMIT:
				//	ボス討伐(制限時間内)
				nKillCharaNum = GameParam.GetResultKillCharaNum();
				for(int j = 0; j < nKillCharaNum; j++) {
					cKillChara = GameParam.GetResultKillChara(j);
					if(cParam.m_nTargetID == cKillChara.m_nID) {
						CharaData cCharaData    = CharaData.s_cInstance;
						CharaParamData cCharaDat  = cCharaData.GetCharaParam(cKillChara.m_nID);
						if(cCharaDat.GetBossFlag() != 0) {

							// The boss must have been killed within m_nMax seconds.
							float fKillTime = GameParam.GetResultBossKillTime();
							if(fKillTime <= (float)cParam.m_nMax) {
								cParam.m_bClear = true;
							}
						}
						break;
					}
				}
				// The elapsed timer is checked after the search whatever the search found. Past
				// the limit the slot fails; otherwise the remaining time sets the progress text
				// and the count.
				float fResultTimer = GameParam.GetResultTimer();
				if(fResultTimer > cParam.m_nMax) {
					cParam.m_nCount = 0;
					cParam.m_bFailed = true;
				}
				else {
					cParam.m_cProgressTemplate = CreateTimeLimitTimeText(cParam.m_nMax - (int)fResultTimer, ref cParam.m_nCount);
				}
				break;
			case ChallengeTypeID.CHALLENGE_TYPE_ID.eCHTYPE_FULL_STALL:
				// Clears once the result reports a full stall.
				if(GameParam.GetResultSushiStallFullSeat()) {
					cParam.m_bClear = true;
				}
				break;
			case ChallengeTypeID.CHALLENGE_TYPE_ID.eCHTYPE_BREAK_NEST:
				//	ネスト破壊
				cParam.m_nCount = GameParam.GetResultNestBreakNum();
				if(cParam.m_nCount >= cParam.m_nMax) {
					cParam.m_nCount = cParam.m_nMax;
					cParam.m_bClear = true;
				}
				break;
			case ChallengeTypeID.CHALLENGE_TYPE_ID.eCHTYPE_TIMELIMIT:
				//	制限時間以内フィニッシュ
				if(!bResult) {
					// Example: m_nMax 180 and a timer of 65.4 leave 180 - 65 = 115 seconds, shown
					// as 1 minute 55 with a count of 1.
					float fTimer = GameParam.GetResultTimer();
					if(fTimer > cParam.m_nMax) {
						cParam.m_nCount = 0;
						cParam.m_bFailed = true;
					}
					else {
						cParam.m_cProgressTemplate = CreateTimeLimitTimeText(cParam.m_nMax - (int)fTimer, ref cParam.m_nCount);
					}
				}
				else {
					cParam.m_bClear = true;
				}
				break;
			case ChallengeTypeID.CHALLENGE_TYPE_ID.eCHTYPE_PERFECT:
				//	完全破壊
				cParam.m_nCount = GameParam.GetResultNestBreakNum();
				if(cParam.m_nCount >= cParam.m_nMax) {
					cParam.m_nCount = cParam.m_nMax;
					cParam.m_bClear = true;
				}
				break;
			case ChallengeTypeID.CHALLENGE_TYPE_ID.eCHTYPE_LOWER_SELF_DAMAGE:
				//	被ダメージ制限内フィニッシュ
				if(!bResult) {
					int nPlayerDamage = GameParam.GetResultPlayerDamage();
					if(nPlayerDamage > cParam.m_nMax) {
						cParam.m_nCount = 0;
						cParam.m_bFailed = true;
					}
					else {
						// The count is the damage budget left: a limit of 100 with 30 taken gives
						// 70.
						cParam.m_nCount = cParam.m_nMax - nPlayerDamage;
					}
				}
				else {
					cParam.m_bClear = true;
				}
				break;
			case ChallengeTypeID.CHALLENGE_TYPE_ID.eCHTYPE_LOWER_STALL_DAMAGE:
				//	すしダメージ制限内フィニッシュ
				if(!bResult) {
					// Same budget rule, applied to the damage the stalls took.
					int nStallDamage = GameParam.GetResultSushiStallDamage();
					if(nStallDamage > cParam.m_nMax) {
						cParam.m_nCount = 0;
						cParam.m_bFailed = true;
					}
					else {
						cParam.m_nCount = cParam.m_nMax - nStallDamage;
					}
				}
				else {
					cParam.m_bClear = true;
				}
				break;
			case ChallengeTypeID.CHALLENGE_TYPE_ID.eCHTYPE_NO_ANGRY:
				//	怒る客ゼロ
				if(!bResult) {
					if(GameParam.GetResultCustomerAngry()) {
						cParam.m_bFailed = true;
					}
				}
				else {
					cParam.m_bClear = true;
				}
				break;
			case ChallengeTypeID.CHALLENGE_TYPE_ID.eCHTYPE_ALL_BREAK:
				// Compared with the map's breakable object total, set as m_nMax in
				// InitChallengeList.
				cParam.m_nCount = GameParam.GetResultBreakObjectNum();
				if(cParam.m_nCount >= cParam.m_nMax) {
					cParam.m_nCount = cParam.m_nMax;
					cParam.m_bClear = true;
				}
				break;
			case ChallengeTypeID.CHALLENGE_TYPE_ID.eCHTYPE_NO_FALL:
				//	落下ゼロ
				if(!bResult) {
					if(GameParam.GetResultPlayerFall()) {
						cParam.m_bFailed = true;
					}
				}
				else {
					cParam.m_bClear = true;
				}
				break;
			case ChallengeTypeID.CHALLENGE_TYPE_ID.eCHTYPE_NO_SKILL:
				//	スペシャルゼ路
				if(!bResult) {
					if(GameParam.GetResultUseActionSkill()) {
						cParam.m_bFailed = true;
					}
				}
				else {
					cParam.m_bClear = true;
				}
				break;
		    case ChallengeTypeID.CHALLENGE_TYPE_ID.eCHTYPE_VISIT_HOUSE:
				//	ノーマルネスト破壊
				cParam.m_nCount = GameParam.GetResultVisitNPCHouseNum();
				if(cParam.m_nCount >= cParam.m_nMax) {
					cParam.m_nCount = cParam.m_nMax;
					cParam.m_bClear = true;
				}
				break;
		    case ChallengeTypeID.CHALLENGE_TYPE_ID.eCHTYPE_ALL_VISIT_HOUSE:
				//	ノーマルネスト完全破壊
				cParam.m_nCount = GameParam.GetResultVisitNPCHouseNum();
				if(cParam.m_nCount >= cParam.m_nMax) {
					cParam.m_nCount = cParam.m_nMax;
					cParam.m_bClear = true;
				}
				break;
			default:
				break;
			}
			// On the final update anything not cleared fails, which covers count types still short
			// of their maximum.
			if(bResult && !cParam.m_bClear) {
				cParam.m_bFailed = true;
			}

			if(cParam.m_bClear) {
				// A clear during play raises the quest clear flag; a clear on the final update
				// does not raise it.
				if(!bResult) {
					SceneAction.SetQuestClearFlag(true);
				}
				// Success or failure text replaces the progress template, so [Count] no longer
				// appears for finished slots.
				cParam.m_cProgressTemplate = GameText.EasyGetText(EGAMETEXT.CHALLENGE_PROGRESS_SUCCESS);
			}
			else if(cParam.m_bFailed) {
				cParam.m_cProgressTemplate = GameText.EasyGetText(EGAMETEXT.CHALLENGE_PROGRESS_FAILED);
			}
		}
	}

	private string CreateTimeLimitTimeText(int nRemainSecond, ref int nRefCount)
	{
		// Splits the remaining seconds: 125 gives 2 minutes and 5 seconds, shown as 2 and 05.
		int nSecond = nRemainSecond % 60;
		int nMinute = nRemainSecond / 60;
		string sSentence = GameText.EasyGetText(EGAMETEXT.CHALLENGE_PROGRESS_TIMELIMIT_002);
		string sMinute   = nMinute.ToString();
		string sSecond   = nSecond.ToString("D2");
		// nRefCount receives the minutes while a minute or more remains, and the seconds
		// otherwise, so the [Count] shown switches units below one minute.
		if(nMinute > 0) {
			sSentence = GameTextUtil.ConvTextTag(sSentence, "<mm>", sMinute);
			nRefCount = nMinute;
		}
		else {
			sSentence = GameTextUtil.ConvTextTag(sSentence, "<mm>", sMinute);
			nRefCount = nSecond;
		}
		if(nSecond > 0) {
			sSentence = GameTextUtil.ConvTextTag(sSentence, "<ss>", sSecond);
		}
		else {
			sSentence = GameTextUtil.ConvTextTag(sSentence, "<ss>", sSecond);
		}
		return sSentence;
	}

	public ChallengeData GetAllChallengeData(int nSetID)
	{
		// Direct index by set ID, with no range check.
		return m_acChallengeData[nSetID];
	}

	public ChallengeData [] GetAllChallengeData()
	{
		return m_acChallengeData;
	}
	
	public ChallengeParameter [] GetChallengeParameter()
	{
		ChallengeParameter   cParam = null;
		for(int i = 0; i < CHALLENGE_NUM; i++) {
			cParam = m_acChallengeParameter[i];
			if(cParam == null) {
				continue;
			}
			// Blank slots from InitChallengeList have m_nID 0 and no template, so they are
			// skipped.
			if(cParam.m_nID == 0) {
				continue;
			}
			// Builds the display string from the template on every call and leaves the template
			// intact for later updates.
			cParam.m_cProgress = cParam.m_cProgressTemplate.Replace("[Count]", cParam.m_nCount.ToString());
		}
		return m_acChallengeParameter;
	}

	public int GetChallengeSetNameID()
	{
		return m_nChallengeSetNameID;
	}

	public int GetChallengeSetNameID(int nSetID)
	{
		// Direct index by set ID, with no range check; an unused ID gives a null row.
		return m_acChallengeData[nSetID].GetSetNameID();
	}

	//	ユニークIDからSetIDとチャレンジ番号を取得
	public void GetChallengeIDFromUniqueID(int nUniqueID, ref int rnSetID, ref int rnNumber)
	{
		// Unique IDs are numbered from 1 in blocks of CHALLENGE_NUM per set. Unique ID 7 becomes
		// 6, giving set 6 / 5 + 1 = 2 and number 6 % 5 + 1 = 2; ID 5 gives set 1, number 5.
		nUniqueID -= 1;
		rnSetID   = nUniqueID / CHALLENGE_NUM + 1;
		rnNumber  = nUniqueID % CHALLENGE_NUM + 1;
	}
	


	/// <summary>
	/// Returns the array built by LoadChallengeDB, or null if no challenge rows were loaded.
	/// </summary>
	public CharaParameterUpInfo [] GetParameterUpInfo()
	{
		return m_acCharaParameterUpInfo;
	}

	public EnemyPlaceData GetEnemyPlaceData(int nPlaceID)
	{
		// These range-checked lookups return null for IDs outside the table and for unused IDs
		// inside it. Each needs its Load method to have built the array.
		if(nPlaceID < 0 || nPlaceID >= m_acEnemyPlaceData.Length) {
			return null;
		}
		return m_acEnemyPlaceData[nPlaceID];
	}

	public CustomerPlaceData GetCustomerPlaceData(int nPlaceID)
	{
		if(nPlaceID < 0 || nPlaceID >= m_acCustomerPlaceData.Length) {
			return null;
		}
		return m_acCustomerPlaceData[nPlaceID];
	}

	public GeoPlaceData GetGeoPlaceData(int nPlaceID)
	{
		if(nPlaceID < 0 || nPlaceID >= m_acGeoPlaceData.Length) {
			return null;
		}
		return m_acGeoPlaceData[nPlaceID];
	}

	public GimmickPlaceData GetGimmickPlaceData(int nPlaceID)
	{
		if(nPlaceID < 0 || nPlaceID >= m_acGimmickPlaceData.Length) {
			return null;
		}
		return m_acGimmickPlaceData[nPlaceID];
	}
	
	public ObjectPlaceData GetObjectPlaceData(int nPlaceID)
	{
		if(nPlaceID < 0 || nPlaceID >= m_acObjectPlaceData.Length) {
			return null;
		}
		return m_acObjectPlaceData[nPlaceID];
	}

	public TreasurePlaceData GetTreasurePlaceData(int nPlaceID)
	{
		if(nPlaceID < 0 || nPlaceID >= m_acTreasurePlaceData.Length) {
			return null;
		}
		return m_acTreasurePlaceData[nPlaceID];
	}
	
	public ClearRewardData GetClearRewardData(int nRewardID)
	{
		// Used by PlanetClear with the planet's clear reward ID.
		if(nRewardID < 0 || nRewardID >= m_acClearRewardData.Length) {
			return null;
		}
		return m_acClearRewardData[nRewardID];
	}

	public int GetGalaxyIdByPlanetId(int nPlanetId)
	{
		// Relies on the enabled arrays sharing indexes: the index of the row holding the planet
		// picks the galaxy ID from m_acGalaxyParameter. Returns 0 when the planet is not found or
		// before InitGalaxyList has run.
		if(m_acPlanetParameter != null) {
			int nLength = m_acEnableGalaxyData.Length;
			for(int i = 0; i < nLength; i++) {
				if(m_acPlanetParameter[i] != null) {
					for(int j = 0; j < m_acPlanetParameter[i].Length; j++) {
						if(m_acPlanetParameter[i][j] != null && m_acPlanetParameter[i][j].m_nID == nPlanetId) {
							return m_acGalaxyParameter[i].m_nID;
						}
					}
				}
			}
		}
		return 0;
	}
}
