using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Root of the map object JSON text, filled by LoadData. Each entry in data describes one object.
/// </summary>
public class MapObjectMasterData
{
	public string name;
	public string version;
	public List<MapObjectData> data;
	public MapObjectMasterData(){}
}

//==============================================
/*!
 *	@brief	マップオブジェクトデータクラス.
 *	@note	マップオブジェクトのパラメータ.
 *	@date	2014/02/14
*/
//==============================================
public class MapObjectData
{
	public int ID;			//!< ID番号.
	public string PfNm;		//!< プレハブ名.
	/// <summary>
	/// ScMin and ScMax are returned as loaded. Nothing here keeps ScMin at or below ScMax.
	/// </summary>
	public float ScMin;		//!< スケール最小値.
	public float ScMax;		//!< スケール最大値.
	public bool RndRot;		//!< ランダム回転.
	/// <summary>
	/// The flag and the offset are separate fields. GetOffset returns FxOfX, FxOfY and FxOfZ
	/// whether or not this flag is set.
	/// </summary>
	public bool FxOfst;		//!< 固定オフセットフラグ.
	public float FxOfX;		//!< 固定オフセットX.
	public float FxOfY;		//!< 固定オフセットY.
	public float FxOfZ;		//!< 固定オフセットZ.
	public int SpCond;		//<! 特殊条件.

	//------------------------------------------
	/*!
	 *	@brief   	ID取得.
	 *	@return		ID.
	*/
	//------------------------------------------
	public int GetID(){ return this.ID; }

	//------------------------------------------
	/*!
	 *	@brief	    スケール倍率最小値取得.
	 *	@return		スケール倍率最小値.
	*/
	//------------------------------------------
	public float GetScaleMin(){ return this.ScMin; }

	//------------------------------------------
	/*!
	 *	@brief	    スケール倍率最大値取得.
	 *	@return		スケール倍率最大値.
	*/
	//------------------------------------------
	public float GetScaleMax(){ return this.ScMax; }

	//------------------------------------------
	/*!
	 *	@brief		プレハブ名取得.
	 *	@return		プレハブ名.
	*/
	//------------------------------------------
	public string GetPrefabName(){ return this.PfNm;}

	//------------------------------------------
	/*!
	 *	@brief		回転フラグ取得.
	 *	@return		ランダム回転フラグ.
	*/
	//------------------------------------------
	public bool GetRandomRotate(){ return this.RndRot; }

	//------------------------------------------
	/*!
	 *	@brief		固定オフセットフラグ取得.
	 *	@return		固定オフセットフラグ.
	*/
	//------------------------------------------
	public bool GetFixOffsetFlag() { return( FxOfst ); }

	//------------------------------------------
	/*!
	 *	@brief		固定オフセット取得.
	 *	@param[out]	vOffset	:	オフセットへ代入するベクトル3.
	*/
	//------------------------------------------
	public void GetOffset( out Vector3 vOffset )
	{
		// Every component is overwritten below. For example, FxOfX 0, FxOfY 0.5 and FxOfZ 0 give
		// (0, 0.5, 0).
		vOffset = GlobalParam.vZero;
		vOffset.x = FxOfX;
		vOffset.y = FxOfY;
		vOffset.z = FxOfZ;
	}

	//------------------------------------------
	/*!
	 *	@brief	    特殊条件.
	 *	@return		特殊条件.
	*/
	//------------------------------------------
	public int GetSpecialCondition(){ return this.SpCond; }
}

//==============================================
/*!
 *	@brief	マップオブジェクトDBクラス.
 *	@note	マップオブジェクトパラメータDBを管理する.
 *	@date	2014/02/14
*/
//==============================================
public class MapObjectDB
{
	public MapObjectMasterData m_cMapObjectData;		//!< マップギミックオブジェクトパラメータデータ.

	//------------------------------------------
	/*!
	 *	@brief	    マップオブジェクトパラメータのロード.
	 *	@param[in]	strJson	:	jsonのテキスト.
	 *	@return	    読み込みの成否.
	*/
	//------------------------------------------
	public bool LoadData( string strJson )
	{
		// The field is assigned before the null check, so a failed load drops earlier data. True
		// does not mean data holds any entries.
		m_cMapObjectData = JsonUtil.Deserialize<MapObjectMasterData>( strJson );
		if ( m_cMapObjectData == null )
			return ( false );

		return ( true );
	}
}
