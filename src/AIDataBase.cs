/*
 * Holds the two AI tables, AI types with their states and switch conditions, and each state's
 * actions, read from JSON by LoadData; the lookups scan a table's list by ID and return the first
 * match, or null when none matches.
 */
using System.Collections.Generic;

/// <summary>
/// AIタイプテーブルのマスターデータ（AI/AIStateDB）.
/// </summary>
public class AIStateTypeMstd
{
	public string				name;
	public string				version;
	public List<AIStateType>	data;
}

/// <summary>
/// AIの状態の行動テーブルのマスターデータ（AI/AIStateActionDB）.
/// </summary>
public class AIStateMstd
{
	public string			name;
	public string			version;
	public List<AIState>	data;
}

/// <summary>
/// AIデータ. AIタイプ（状態と切り替え条件）と、状態ごとの行動を持つ.
/// </summary>
public class AIDataBase
{
	public AIStateTypeMstd	m_cStateType;		// AIタイプ
	public AIStateMstd		m_cState;			// 状態ごとの行動

	// テーブルデータ読み込み
	public bool LoadData( string strStateJson, string strActionJson )
	{
		m_cStateType	= JsonUtil.Deserialize<AIStateTypeMstd>( strStateJson );
		m_cState		= JsonUtil.Deserialize<AIStateMstd>( strActionJson );
		// Both fields are assigned before this check, so a failed load still replaces any earlier
		// tables.
		if( m_cStateType == null || m_cState == null ){ return false; }
		return true;
	}

	// AIタイプを取得（ないタイプは null）
	public AIStateType GetAIStateType( EAISTATETYPE_TYPE eType )
	{
		// Needs a prior LoadData; until then the table field is null and this line throws.
		foreach( AIStateType cType in m_cStateType.data )
		{
			if( cType.ID == (int)eType ){ return cType; }
		}
		return null;
	}

	// 状態の行動を取得（ない状態は null）
	public AIState GetAIState( EAISTATE_TYPE eState )
	{
		foreach( AIState cState in m_cState.data )
		{
			if( cState.ID == (int)eState ){ return cState; }
		}
		return null;
	}
}
