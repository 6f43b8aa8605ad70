using UnityEngine;

// planet data.
public class PlanetParameter {
	/// <summary>
	/// Runtime per-planet state, kept apart from the read-only PlanetData master.
	/// </summary>
	public int		m_nID;		// planet ID
	public bool		m_bOpen;	// open flag
}

// galaxy data
public class GalaxyParameter {
	public int		m_nID;			// galaxy ID
	/// <summary>
	/// Galaxy progress counts marks from zero up to m_nMarkMax.
	/// </summary>
	public int		m_nMarkCount;	// current mark count
	public int		m_nMarkMax;		// max mark count
}

// challenge data
public class ChallengeParameter {
	public int							m_nID;					// ID
	/// <summary>
	/// Pairs with the per-challenge UnqID values in ChallengeData.
	/// </summary>
	public int							m_nUniqueID;			// UniqueID
	public bool							m_bClear;				// clear flag
	public bool							m_bFailed;				// failure flag
	public bool							m_bEnable;				// current challenge flag
	public int							m_nFoodID;				// required food material ID
	public int							m_nCount;				// count
	public int							m_nMax;					// max
	/// <summary>
	/// What this ID refers to depends on m_eType: a weapon, a customer or a mutant type.
	/// </summary>
	public int							m_nTargetID;			// target weapon ID / target customer ID / target mutant type ID
	public int							m_nConstraint;			// constraint
	public float						m_fTime;				// timer
	public EGIFT_TYPE					m_eRewardType;			// reward type
	public int							m_nRewardNum;			// reward number
	public int							m_nRewardPresentID;		// reward present ID
	public string						m_cDetail;				// challenge detail
	/// <summary>
	/// Template used to build m_cProgress.
	/// </summary>
	public string						m_cProgressTemplate;	// progress text
	public string						m_cProgress;			// msg
	public string						m_cReward;				// reward msg
	/// <summary>
	/// Defaults to total kills and easy difficulty until set from master data.
	/// </summary>
	public ChallengeTypeID.CHALLENGE_TYPE_ID	m_eType = ChallengeTypeID.CHALLENGE_TYPE_ID.eCHTYPE_KILLING_TOTAL;						// challenge type
	public ECHALLENGE_DIFFICULTY		m_eDifficulty = ECHALLENGE_DIFFICULTY.eDIFFICULTY_EASY;	// easy / nomal / hard
}

// character param ups
public class CharaParameterUpInfo {
	public int m_nID;		// ID
	public int m_nParam;	// parameter ID
	public int m_nValue;	// parameter value
}
