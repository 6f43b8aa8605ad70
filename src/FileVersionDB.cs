/*
 * Loads a JSON list of master data names and versions from a resource and answers whether a given
 * master is at a given version. LoadData must run first, because CheckFileVersion scans the data
 * list it fills.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 データバージョンマスター
*/
public class FileVersionMasterData
{
	public string			name;
	public string			version;
	public List<FileVersionData>	data;
}

/**
 ファイルストレージバージョンデータ
*/
public class FileVersionData
{
	public int		ID;
	public string	masterName;
	public string	masterVersion;

	public int GetID()
	{
		return this.ID;
	}
	public string GetMasterName()
	{
		return this.masterName;
	}
	public int GetMasterVersion()
	{
		// The version is stored as a string and parsed on every call; text that is not numeric
		// makes Convert.ToInt32 throw FormatException.
		return System.Convert.ToInt32(this.masterVersion);
	}
}


/**
 ファイルストレージバージョンデータベース
*/
public class FileVersionDB
{
	public FileVersionMasterData	m_cFileVersionData;

	public bool LoadData()
	{
		// When no asset exists at this Resources path, nothing is loaded and the method still
		// returns true.
		TextAsset cDbFile = Resources.Load( "version/data_version", typeof(TextAsset) ) as TextAsset;
		if( cDbFile != null ){
			m_cFileVersionData = JsonUtil.Deserialize<FileVersionMasterData>( cDbFile.text );
			if( m_cFileVersionData == null ){
				Debug.Log("FileVersionDB.LoadData() : Error!!");
				return false;
			}
		}
		return true;
	}

	public bool CheckFileVersion( string strMasterName, int nVersion )
	{
		// Only the first entry with a matching name decides the result: an equal version gives
		// true and anything else gives false. No matching name also gives false.
		List<FileVersionData>	lstFileVersionData = m_cFileVersionData.data;
		int						nDataMax = lstFileVersionData.Count;
		for( int i = 0; i < nDataMax; i++ ){
			if( lstFileVersionData[i].GetMasterName() == strMasterName ){
				if( lstFileVersionData[i].GetMasterVersion() == nVersion ){
					return true;
				}else{
					return false;
				}
			}
		}
		return false;
	}
}
