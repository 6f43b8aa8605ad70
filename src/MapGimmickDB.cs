using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Root of the gimmick JSON text, filled by LoadData. Each entry in data describes one gimmick.
/// </summary>
public class MapGimmickMasterData
{
	public string name;
	public string version;
	public List<MapGimmickData> data;
	public MapGimmickMasterData(){}
}

//==============================================
/*!
 *	@brief	マップギミックパラメータクラス.
 *	@note	マップギミックのパラメータ.
 *	@date	2014/02/12
*/
//==============================================
public class MapGimmickData
{
	public int ID;				//!< マップギミックID.
	public string PfNm;			//!< マップギミックプレハブ名.
	/// <summary>
	/// Damage and Intr are returned exactly as loaded. No range is checked here, so zero or
	/// negative values pass through.
	/// </summary>
	public int Damage;			//!< ギミックダメージ.
	public int Intr;			//!< ギミックがダメージ与える間隔.
	public float ClrH;			//!< 色相.
	public float ClrS;			//!< 彩度.
	public float ClrV;			//!< 明度.
	public int GmType;			//!< ギミックプレハブタイプ.
	public int DmType;			//!< ダメージを与えるプレハブのタイプセット.
	public int Rotate;			//!<	設置時に最初にかかっている回転.
	public int SpCond;			//!< 特殊条件.
	public bool DrpClr;			//!< ドロップアイテムの色変更フラグ.
	public int DropID;			//!< ドロップテーブルID.
	public int EfctID;			//!< エフェクトID.
	public int SeID;			//!< サウンドID.

	//------------------------------------------
	/*!
	 *	@brief   	マップギミックID取得.
	 *	@return		マップギミックID.
	*/
	//------------------------------------------
	public int GetID(){ return this.ID; }

	//------------------------------------------
	/*!
	 *	@brief	    マップギミックプレハブ名取得.
	 *	@return		マップギミックプレハブ名.
	*/
	//------------------------------------------
	public string GetPrefabName(){ return this.PfNm; }

	//------------------------------------------
	/*!
	 *	@brief	    ギミックプレハブタイプ取得.
	 *	@return		ギミックプレハブタイプ.
	*/
	//------------------------------------------
	public int GetGimmickType(){ return this.GmType; }

	//------------------------------------------
	/*!
	 *	@brief	    ダメージを与えるプレハブのタイプセット取得.
	 *	@return		ダメージを与えるプレハブのタイプセット.
	*/
	//------------------------------------------
	public int GetDamageFloorType(){ return this.DmType; }

	//------------------------------------------
	/*!
	 *	@brief		ギミックダメージ取得.
	 *	@return		ギミックダメージ.
	*/
	//------------------------------------------
	public int GetGimmickDamage(){ return ( Damage ); }

	//------------------------------------------
	/*!
	 *	@brief		ギミックがダメージ与える間隔取得.
	 *	@return		ギミックがダメージ与える間隔.
	*/
	//------------------------------------------
	public int GetGimmickInterval(){ return ( Intr ); }

	//------------------------------------------
	/*!
	 *	@brief		色設定取得.
	 *	@param[out]	vHSVColor	:	HSV値が格納されたベクトル3.
	*/
	//------------------------------------------
	public void GetHSVColor( out Vector3 vHSVColor )
	{
		// Every component is overwritten below, so this starting value never reaches the caller.
		// It only gives the out parameter a value first.
		vHSVColor = GlobalParam.vZero; 
		// x holds hue, y saturation and z value. ClrH 0.5, ClrS 1 and ClrV 1 give (0.5, 1, 1),
		// with no clamping.
		vHSVColor.x = ClrH;
		vHSVColor.y = ClrS;
		vHSVColor.z = ClrV;
	}

	//------------------------------------------
	/*!
	 *	@brief	    配置時の回転取得.
	 *	@return		設置時に最初にかかっている回転.
	*/
	//------------------------------------------
	public int GetRotate(){ return this.Rotate; }

	//------------------------------------------
	/*!
	 *	@brief		ドロップアイテムの色変更フラグ取得.
	 *	@return		ドロップアイテムの色変更フラグ.
	*/
	//------------------------------------------
	public bool GetDropItemColorChange(){ return ( DrpClr ); }

	//------------------------------------------
	/*!
	 *	@brief		ドロップテーブルID取得.
	 *	@return		ドロップテーブルID.
	*/
	//------------------------------------------
	public int GetDropTableID(){ return ( DropID ); }

	//------------------------------------------
	/*!
	 *	@brief	    マップギミックの特殊条件.
	 *	@return		マップギミックの特殊条件.
	*/
	//------------------------------------------
	public int GetSpecialCondition(){ return this.SpCond; }

	//------------------------------------------
	/*!
	 *	@brief		エフェクトID取得.
	 *	@return		エフェクトID.
	*/
	//------------------------------------------
	public int GetEffectID(){ return ( EfctID ); }

	//------------------------------------------
	/*!
	 *	@brief		サウンドID取得.
	 *	@return		サウンドID.
	*/
	//------------------------------------------
	public int GetSEID(){ return ( SeID ); }
}

//==============================================
/*!
 *	@brief	    マップギミックDBクラス.
 *	@note	    マップギミックパラメータDBを管理する.
 *	@date	    2014/02/12
*/
//==============================================
public class MapGimmickDB
{
	/// <summary>
	/// Replaced on every LoadData call, and left null when that load fails.
	/// </summary>
	public MapGimmickMasterData m_cMapGimmickData;		//!< マップギミックのパラメータデータ.

	//------------------------------------------
	/*!
	 *	@brief	    マップギミックパラメータのロード.
	 *	@param[in]	strJson	:	jsonのテキスト.
	 *	@return	    読み込みの成否.
	*/
	//------------------------------------------
	public bool LoadData( string strJson )
	{
		// The field is assigned before the null check, so a failed load also drops the data from
		// an earlier successful load. True only means the root object was created; data may still
		// be null or empty.
		m_cMapGimmickData = JsonUtil.Deserialize<MapGimmickMasterData>( strJson );
		if ( m_cMapGimmickData == null )
			return ( false );

		return ( true );
	}
}
