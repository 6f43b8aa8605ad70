/*
 * Marks the falling piece as a fall object and keeps a link to the parent ObjectFall, which
 * ObjectFall.Start passes in through SettingParent.
 */
using UnityEngine;

public class ObjectFallBullet : ObjectBase
{
	private GameObject	m_cObjectFallParent	= null;
	private ObjectFall	m_cObjectFall	= null;
	
	// Use this for initialization
	void Start ()
	{
		m_eType	= EOBJECT_TYPE.eOBJECT_TYPE_FALL;
	}
	
	// 親オブジェクト情報をセット
	public void SettingParent( GameObject cParent )
	{
		m_cObjectFallParent	= cParent;
		m_cObjectFall	= cParent.GetComponent<ObjectFall>();
		
		if( m_cObjectFallParent == null ||
			m_cObjectFall == null )
		{
			Debug.Log("ObjectFallBullet.SettingParent() : Invalid Data");
		}
	}
}
