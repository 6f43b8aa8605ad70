/*
 * Result objects that APIManager passes to request callbacks; the subclasses add lottery details.
 */
using UnityEngine;


public class APIResult
{
	public EAPI_CL_RESULT	m_eClientResult;
	/// <summary>
	/// APIManager sets m_eClientResult; m_eApiResult starts at eSUCCESS_RANGE_MIN.
	/// </summary>
	public EAPI_RESULT		m_eApiResult	= EAPI_RESULT.eSUCCESS_RANGE_MIN;

	public APIResult(){}
}

public class APIResultLotteryChara : APIResult
{
	public enum ETYPE
	{
		eGET_CHARA = 0,
		eLEVEL_CAP_RELEASE,
		eCOMPLETE,
	}

	public ETYPE	m_eType		= ETYPE.eGET_CHARA;

	public string	m_UsrdID	= string.Empty;

	public APIResultLotteryChara(){}
}

public class APIResultLotterySkillItem : APIResult
{
	public string	m_UsrdID	= string.Empty;
	
	public APIResultLotterySkillItem(){}
}
