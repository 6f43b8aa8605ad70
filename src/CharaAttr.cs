/*
 * Holds attribute multiplier tables loaded from JSON; AttributeDB looks up one CharaAttrData per
 * attribute number.
 */
using UnityEngine;

//属性の倍率
public class CharaAttrMstd
{
    public string name;
    public string version;
    public CharaAttrData[] data;
}
public class CharaAttrData
{
    public float[]  Col;    // 属性適合度
    public float[]  Avr;    // コンディション
    public int      name;   // 属性名
    public float GetAttributeAvr( int nAvr )
    {
        // An out-of-range index returns 0.0f.
        if (nAvr >= 0 && nAvr < Avr.Length) {
            return Avr[nAvr];
        }
        return 0.0f;
    }
    public int GetNameID(){ return name; }
}

//--------------------
// 属性のデータテーブル
//--------------------
public class AttributeDB
{
    public CharaAttrMstd m_cAttrMstd;

    // テーブルデータ読み込み
    public bool LoadData( string strJson )
    {
        m_cAttrMstd = JsonUtil.Deserialize<CharaAttrMstd> (strJson);
        if( m_cAttrMstd == null ) { return false; }
        return true;
    }

    // 属性のデータを取り出す
    public CharaAttrData GetAttrData( int nAttr )
    {
        // Attribute numbers are 1-based: nAttr 3 reads data[2], both 0 and 1 read data[0], and a
        // number past the array returns null.
        int i = nAttr - 1;
        if( i < 0 ){ i = 0; }
        if( i < m_cAttrMstd.data.Length)
        {
            return m_cAttrMstd.data[i];
        }
        return null;
    }
}
