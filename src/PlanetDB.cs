/*
 * Defines the planet master table and its JSON loader. Each PlanetData row describes one planet:
 * levels, map prefab and generator names, map size, counts of enemies, gimmicks, treasure,
 * objects, houses and nests, spawn timings, house and nest rates and lives, colors, pattern IDs,
 * the IDs of the placement tables it uses, effect and sound IDs, the clear reward ID and BGM ID.
 * Most getters return a field as stored; the color getters turn 0-255 integer channels into Unity
 * colors. LoadData stores the parsed table in m_cPlanetData and returns false if it is null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlanetMasterData {
	public string name;
	public string version;
	public List<PlanetData> data;
}

[Serializable]
public class PlanetData {
	public int ID;				// プラネットID
	public int PlntLv;			// プラネットレベル
	public int EnmyLv;			// エネミーレベル
	public int ClCnst;			// クリア制約
	public string MpPtNm;		// マップパーツセットプレハブ名
	public string MpGnNm;		// マップ生成方法名
	public string FxMpNm;		// 固定マップデータ名
	public int Height;			// マップ高さ
	public int Width;			// マップ幅
	public int EnmyNm;			// 敵数
	public int GimNm;			// ギミック数
	public int TreNm;			// お宝数
	public int ObjNm;			// オブジェクト配置数
	public int HusNm;			// エネミーハウス数
	public int NstNm;			// モンスターの巣数
	public int PopTm;			// 客湧き出し間隔時間
	public int SpwnTm;			// 出現間隔時間
	public int EHsRt;			// エネミーハウス出現率
	public int RENsRt;			// レア巣出現率
	public int EHsLf;			// エネミーハウスライフ
	public int ENsLf;			// 通常の巣ライフ
	public int RENsLf;			// レアモンスターの巣ライフ
	public int LhtR;			// 環境光ライトR値
	public int LhtG;			// 環境光ライトG値
	public int LhtB;			// 環境光ライトB値
	public int MapR;			// マップの色R値
	public int MapG;			// マップの色G値
	public int MapB;			// マップの色B値
	public int SdwR;			// 影の色R値
	public int SdwG;			// 影の色G値
	public int SdwB;			// 影の色B値
	public float EHusH;			// エネミーハウスの色H値
	public float EHusS;			// エネミーハウスの色S値
	public float EHusV;			// エネミーハウスの色V値
	public int MClWaR;			// ミニマップカラー 壁R
	public int MClWaG;			// ミニマップカラー 壁G
	public int MClWaB;			// ミニマップカラー 壁B
	public int MClSeR;			// ミニマップカラー 海R
	public int MClSeG;			// ミニマップカラー 海G
	public int MClSeB;			// ミニマップカラー 海B
	public int MClF1R;			// ミニマップカラー 通路R
	public int MClF1G;			// ミニマップカラー 通路G
	public int MClF1B;			// ミニマップカラー 通路B
	public int MClF2R;			// ミニマップカラー 通路裏R
	public int MClF2G;			// ミニマップカラー 通路裏G
	public int MClF2B;			// ミニマップカラー 通路裏B
	public int PlNmTx;			// プラネット名テキスト
	public int FlrID;			// 床パターンID
	public int ClffID;			// 崖パターンID
	public int StlID;			// 露店パターンID
	public int WallID;			// 壁パターンID
	public int VlgID;			// 村パターンID
	public int WaveID;			// 波パターンID
	public int GePlID;			// ギミックマスターデータID
	public int GmPlID;			// ギミック配置マスターデータID
	public int EnPlID;			// エネミーマスターデータID
	public int CsPlID;			// 客配置マスターデータID
	public int TrPlID;			// お宝マスターデータID
	public int ObPlID;			// オブジェクト配置マスターデータID
	public int BrcdID;			// バリケードID
	public int Ft01Ef;			// 足跡エフェクト01
	public int Ft02Ef;			// 足跡エフェクト02
	public int Ft01SE;			// 足跡SE01
	public int Ft02SE;			// 足跡SE02
	public int PndEf;			// 池ヒットエフェクトID
	public int RwdID;			// プラネットクリア時の報酬ID
	public int BGMID;			// プラネットBGMID
	
	//--------------------------------------------------
	// 各データ取得関数
	//--------------------------------------------------
	public int GetID(){ return ID; }
	public int GetPlanetLevel(){ return PlntLv; }
	public int GetEnemyLevel(){ return EnmyLv; }
	public int GetPlanetClearConstraint(){ return ClCnst; }
	public string GetMapPartSetPrefabName(){ return MpPtNm; }
	public string GetMapGeneratorPrefabName(){ return MpGnNm; }
	public string GetFixedMapDataName(){ return FxMpNm; }
	public int GetMapHeight(){ return Height; }
	public int GetMapWidth(){ return Width; }
	public int GetEnemyNum(){ return EnmyNm; }
	public int GetGimmickNum(){ return GimNm; }
	public int GetTreasureNum(){ return TreNm; }
	public int GetObjectNum(){ return ObjNm; }
	/// <summary>
	/// Returns HusNm, the field whose comment calls it the enemy house count.
	/// </summary>
	public int GetNPCHouseNum(){ return HusNm; }
	public int GetMonsterNestNum(){ return NstNm; }
	public int GetCustomerPopTime(){ return PopTm; }
	public int GetCustomerSpawnTime(){ return SpwnTm; }
	public int GetEnemyHouseRate(){ return EHsRt; }
	public int GetRareNestRate(){ return RENsRt; }
	public int GetEnemyHouseLife(){ return EHsLf; }
	public int GetEnemyNestLife(){ return ENsLf; }
	public int GetRareNestLife(){ return RENsLf; }
	/// <summary>
	/// Starts from white so alpha stays 1, then divides each channel by 255 as a float: LhtR 128
	/// gives r of about 0.502. Nothing clamps, so a value of 510 would give a channel of 2.
	/// </summary>
	public void GetLightColor(out Color cColor){ cColor = Color.white; cColor.r = LhtR / 255.0f; cColor.g = LhtG / 255.0f; cColor.b = LhtB / 255.0f; }
	public void GetMapColor(out Color cColor){ cColor = Color.white; cColor.r = MapR / 255.0f; cColor.g = MapG / 255.0f; cColor.b = MapB / 255.0f; }
	/// <summary>
	/// Starts from black, whose alpha in Unity is also 1, so the result matches the white-based
	/// getters except for the input channels; SdwR 255 gives r = 1.
	/// </summary>
	public void GetShadowColor(out Color cColor){ cColor = Color.black; cColor.r = SdwR / 255.0f; cColor.g = SdwG / 255.0f; cColor.b = SdwB / 255.0f; }
	/// <summary>
	/// The H, S and V floats are copied into x, y and z without any scaling, so they keep whatever
	/// range the data uses; all three components of the starting vector are overwritten.
	/// </summary>
	public void GetEnemyHouseColor(out Vector3 vHSVColor){ vHSVColor = GlobalParam.vZero; vHSVColor.x = EHusH; vHSVColor.y = EHusS; vHSVColor.z = EHusV; }
	public void GetMiniMapColorWall(out Color cColor){ cColor = Color.white; cColor.r = MClWaR / 255.0f; cColor.g = MClWaG / 255.0f; cColor.b = MClWaB / 255.0f; }
	/// <summary>
	/// Same conversion as the wall color on a black base; MClSeR 51 gives r = 0.2.
	/// </summary>
	public void GetMiniMapColorSea(out Color cColor){ cColor = Color.black; cColor.r = MClSeR / 255.0f; cColor.g = MClSeG / 255.0f; cColor.b = MClSeB / 255.0f; }
	public void GetMiniMapColorFloor1(out Color cColor){ cColor = Color.white; cColor.r = MClF1R / 255.0f; cColor.g = MClF1G / 255.0f; cColor.b = MClF1B / 255.0f; }
	public void GetMiniMapColorFloor2(out Color cColor){ cColor = Color.black; cColor.r = MClF2R / 255.0f; cColor.g = MClF2G / 255.0f; cColor.b = MClF2B / 255.0f; }
	public int GetNameTextID(){ return PlNmTx; }
	public int GetFloorPatternID(){ return FlrID; }
	public int GetCliffPatternID(){ return ClffID; }
	public int GetStallPatternID(){ return StlID; }
	public int GetWallPatternID(){ return WallID; }
	public int GetVillagePatternID(){ return VlgID; }
	public int GetWaveID(){ return WaveID; }
	/// <summary>
	/// GetGimmickGeoPlaceID returns GePlID and GetGimmickObjectPlaceID returns GmPlID; pair each
	/// method with its field by the code here, not by the similar names.
	/// </summary>
	public int GetGimmickGeoPlaceID(){ return GePlID; }
	public int GetGimmickObjectPlaceID(){ return GmPlID; }
	public int GetEnemyPlaceID(){ return EnPlID; }
	public int GetCustomerPlaceID(){ return CsPlID; }
	public int GetTreasurePlaceID(){ return TrPlID; }
	public int GetObjectPlaceID(){ return ObPlID; }
	public int GetBarricadeID(){ return BrcdID; }
	public int GetFootEffect01(){ return Ft01Ef; }
	public int GetFootEffect02(){ return Ft02Ef; }
	public int GetFootSE01(){ return Ft01SE; }
	public int GetFootSE02(){ return Ft02SE; }
	public int GetPondEffect(){ return PndEf; }
	public int GetClearRewardID(){ return RwdID; }
	public int GetBGMID(){ return BGMID; }
}

//プラネット
public class PlanetDB {

	//JSONデータの参照
	public PlanetMasterData m_cPlanetData;
	/// <summary>
	/// Replaces any earlier table; the field is null after a failed parse.
	/// </summary>
	public bool LoadData(string strJson){
		//JSON Decode
		m_cPlanetData = JsonUtil.Deserialize<PlanetMasterData>(strJson);
		
		if(m_cPlanetData == null){
			return false;
		}
		
		return true;
	}
}
