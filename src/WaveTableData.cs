using UnityEngine;
using System.Collections.Generic;

/**
 * ウェーブテーブルデータ
 */

public class WaveTableMasterData
{
	/// <summary>
	/// Filled from JSON by WaveTableDB.LoadData.
	/// </summary>
	public string	name;
	public string 	version;
	public List<WaveTableData>	data;
}

public class WaveTableData
{
	// テーブルID
	public int	ID;
	// 出現数最小
	public int	AprMin;
	// 出現数最大
	public int	AprMax;
	// ターゲットID
	public int	TrgtID;
	// 敵ID
	public int[]	EnmyID;
	// 出現率
	public int[]	Rate;

	/**
	 * テーブルIDのゲッタ
	 * @return テーブルID
	 */
	public int GetID()
	{
		return ID;
	}

	/**
	 * 出現数最小のゲッタ
	 * @return 出現数最小
	 */
	public int GetAppearNumMin()
	{
		return AprMin;
	}
	
	/**
	 * 出現数最大のゲッタ
	 * @return 出現数最大
	 */
	public int GetAppearNumMax()
	{
		return AprMax;
	}

	/**
	 * ウェーブターゲットのゲッタ
	 * @return ウェーブターゲット
	 */
	public int GetWaveTarget()
	{
		return TrgtID;
	}

	/**
	 * 出現敵IDテーブルのゲッタ
	 * @return 出現敵IDテーブル
	 */
	public int[] GetAppearEnemyID()
	{
		// Returns the stored array itself, not a copy.
		return EnmyID;
	}

	/**
	 * 出現率テーブルのゲッタ
	 * @return 出現率テーブル
	 */
	public int[] GetAppearEnemyRate()
	{
		return Rate;
	}
}

public class WaveTableDB
{
	// ウェーブテーブルデータ
	public WaveTableMasterData	m_cWaveTableData;
	
	/**
	 * データのロード
	 * @param strJson マスタデータ
	 * @retval true 成功
	 * @retval false 失敗
	 */
	public bool LoadData(string strJson)
	{
		// Overwrites any earlier table. On failure the field is left null.
		m_cWaveTableData = JsonUtil.Deserialize<WaveTableMasterData>( strJson );
		
		// 失敗
		if(m_cWaveTableData==null){
			return false;
		}

		// 成功
		return true;
	}
}

/**
 * 時間経過ウェーブデータ構造体
 */
public class TimeWaveData
{
	// 実行フラグ
	public bool				m_bExec;
	// ウェーブID
	public int				m_nID;
	// 起動タイマー
	public int				m_nWakeupTime;
	// ウェーブテーブルデータ
	public WaveTableData	m_cWaveTableData;
}

/**
 * 実行ウェーブデータ構造体
 */
public class ExecWaveData
{
	// 状態
	public WaveManager.EWAVE_STATUS	m_eStatus;
	public int						m_nExecWaveTableID;
	public WaveTableData			m_cExecWaveTable;
	// ウェーブ終了フラグ
	public bool						m_bWaveEnd;
	// 準備タイマー
	public float					m_fReadyTimer;
	// カウントタイマー
	public float					m_fCountTimer;
	// 出現インターバル
	public float					m_fNextSpawnTimer;
	// 次ウェーブまでの時間
	public float					m_fNextWaveTime;
	// スポーンインデックス
	public int						m_nSpawnIndex;
	// 残り沸き数のカウント
	public int						m_nWaveCount;
	// 敵ハウスの出現フラグ
	public bool						m_bSpawnEnemyHouse;
	public int						m_nRandomPoint;
}
