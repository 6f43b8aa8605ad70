/*
 * Shows payment popups by handing each Show call to the next unit in the serialized list, wrapping
 * back to the first after the last.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPay : UIPartsBase
{
	[SerializeField]
	private List<UIPayUnit> m_cUIPayUnit;
	private int				m_nNextId;

	public float m_fDefaultShowtime = 1.0f;

	protected void Start(){

	}

	private void Update(){

	}

	public bool Show( CharaBase cParent , int nMoney , int nChip , float fTime ){
		m_cUIPayUnit[m_nNextId].Show( cParent , nMoney , nChip , fTime );
		m_nNextId++;
		if( m_nNextId == m_cUIPayUnit.Count ){
			m_nNextId	= 0;
		}

		return true;
	}
}
