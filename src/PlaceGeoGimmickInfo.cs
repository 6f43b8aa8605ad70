/// <summary>
/// Settings record for one terrain gimmick: an enable flag, ID, object type, a 2D byte map and
/// numeric tuning values.
/// </summary>
public class PlaceGeoGimmickInfo
{
	public bool m_bEnable;
	public int m_nGimmickID;
	public EOBJECT_TYPE m_eType;
	public byte[,] m_anMap;
	public int m_nCount;
	public int m_nSize;
	public float m_fRate;
	public bool m_bSplash;
	public int m_nEfValue;
	public int m_nSpecialCondition;
};
