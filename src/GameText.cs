/*
 * Loads every game string from the gametext resource once into an array and serves it by index or
 * by EGAMETEXT value. The first CreateInstance or GetInstance call builds the singleton, and its
 * constructor runs Load. EasyGetText returns null until that has happened, because it does not
 * create the instance itself. DestoryInstance drops the reference, so the next access loads the
 * data again.
 */
using UnityEngine;
using System;

public class GameText {

	int dataNum;
	string[] m_strData;

	bool m_bLoaded = false;
	
	GameText()
	{
		Load();
	}
	
	static GameText m_Instance = null;
	public static GameText CreateInstance() {
		if (m_Instance == null)
		{
			m_Instance = new GameText();
		}
		
		return m_Instance;
	}
	public static GameText GetInstance() {
		if (m_Instance == null)
		{
			m_Instance = new GameText();
		}
		
		return m_Instance;
	}
	public static void DestoryInstance() {
		m_Instance = null;
	}

	/// <summary>
	/// EGAMETEXTで渡された文字列返す。外からアクセスするにはコレを使ってください。
	/// </summary>
	public static string EasyGetText( EGAMETEXT eType ) {
		if(m_Instance != null){	return m_Instance.GetText(eType);}
		return null;
	}
	/// <summary>
	/// GameText.xls のA列目の文字列か番号からtxtを渡す。
	/// </summary>
	public static string EasyGetText( int idx ) {
		if(m_Instance != null){	return m_Instance.GetText(idx);	}
		return null;
	}
	
	/// <summary>
	/// //を避けるためにEGAMETEXTEにて参照している。
	/// </summary>
	public string GetText(EGAMETEXT eType)
	{
		return m_strData[(int)eType];
	}

	// インデックスで指定する
	public string GetText(int idx)
	{
		return m_strData[idx];
	}

	public bool Load()
	{
		if( m_bLoaded ) { return true; }

		byte[] data;
		int pos, language_pos, next_language_pos;
		int i, j;
		
		UnityEngine.TextAsset abd = Resources.Load ("gametext") as UnityEngine.TextAsset;
		data = abd.bytes;

		//データ数
		dataNum = BitConverter.ToInt32 (data, 0);
		
		// 各データへのポインタのポインタ
		pos = BitConverter.ToInt32(data, 4);
		
		m_strData = new String[dataNum];
		// Header layout: an int32 entry count at offset 0 and, at offset 4, the int32 offset of a
		// table of int32 entry offsets. Each entry's text starts 8 bytes past its listed offset.
		next_language_pos = BitConverter.ToInt32(data, pos)+8;
		for(i=0; i<dataNum; i++)
		{
			// 言語コンバートデータ
			language_pos = next_language_pos;
			
			// ポインタをインクリメント
			pos+=4;
			
			// 次のポインタの位置 (なければファイルの最後) 
			if(i<dataNum-1) {
				next_language_pos = BitConverter.ToInt32(data, pos);
				next_language_pos+=8;// 0 0 0 0  izmsをスキップ
			} else {
				next_language_pos = data.Length;
			}
	
			// データを見る
			j=0;
			// Scans two bytes at a time for a 00 00 pair that ends a UTF-16LE string, leaving j as
			// its byte length; for example, "AB" stored as 41 00 42 00 00 00 stops at j = 4.
			while(data[language_pos+j]!=0 || data[language_pos+j+1]!=0)
			{
				j+=2;
			}
			m_strData[i] = System.Text.Encoding.Unicode.GetString(data, language_pos, j);
		
			// 次のデータへ移動
			language_pos=next_language_pos;
		}

		abd = null;
		data = null;

		m_bLoaded = true;

		return true;

	}

	public bool IsLoaded()
	{
		return m_bLoaded;
	}


}
