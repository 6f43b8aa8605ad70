/*
 * Holds one offset table row and the lookup of rows by ID. SetupOffset copies a row into an
 * EffectOffsetData for a given character.
 */
using UnityEngine;



//エフェクトオフセットテーブルのデータ
public class EffectOffset
{
	public int		ID;
	
	public float		OffX;
	public float		OffY;
	public float		OffZ;
	public float		RotX;
	public float		RotY;
	public float		RotZ;
	
	public int			Eff;
	public int			Jnt;

	public int			GetEffectID()
	{
		return	Eff;
	}

	public int			GetAttachJointID()
	{
		return	Jnt;
	}

	public void	SetupOffset(EffectOffsetData cOffsetData, CharaBase cChara)
	{
		cOffsetData.m_eEffectID = (EffectID.EEFECT_ID)Eff;
		cOffsetData.m_vOffset = new Vector3(OffX, OffY, OffZ);
		// Quaternion.Euler takes degrees, so RotX, RotY and RotZ are degree angles.
		cOffsetData.m_qOffset = Quaternion.Euler(RotX, RotY, RotZ);
		cOffsetData.m_cChara = cChara;
		// The joint ID is resolved into a transform by the character, so the same row can attach
		// to different characters.
		cOffsetData.m_cAttachTrans = cChara.GetAttachTrans(Jnt);
	}
}

//エフェクトオフセットＤＢ
public class EffectOffsetDB
{
    public EffectOffsetMstd m_cEffectOffset;

	public EffectOffsetDB()
	{
	}

	public bool LoadData(string strJson)
	{
		m_cEffectOffset = JsonUtil.Deserialize<EffectOffsetMstd>(strJson);
		if( m_cEffectOffset == null ){
			return false;
		}
		return true;
	}
	
	//指定ＩＤのオフセットデータを取得
	public EffectOffset	GetEffectOffsetData( int nOffsetID )
	{
		// IDs are 1-based: ID 1 reads data[0], while 0, negatives or IDs past the end return null.
		int		nSchID = nOffsetID-1;
		
		if( nSchID >= 0 && nSchID < m_cEffectOffset.data.Length ){
			return m_cEffectOffset.data[nSchID];
		}
		
		return	null;
	}
}
