using UnityEngine;

/// <summary>
/// 武器ボール装備画面の1枠. Used both for the equip slots and for the cells of the stock list; the
/// widgets are looked up by child name under the cell.
/// </summary>
public class UIWeaponStore
{
	public Transform m_cObject;
	public UISprite m_cWeaponItem;		// 武器ボールアイコン
	public UILabel m_cValTextLeft;		// 基礎値
	public UILabel m_cValTextRight;
	public UILabel m_cValTextSyn;		// 限界突破数
	public UILabel m_cMixMaxCount;		// 限界突破最大数
	public UISprite m_cMixIcon;			// 限界突破アイコン
	public UISprite m_cCUnSelect;		// 選択不可
	public UISprite m_cCheck;			// 装備中
	public UISprite m_cCSelectIcon;		// ハイライト
	public UISprite m_cCNewEquip;		// 新しく装備

	//--------------------------------------
	// 初期化
	//--------------------------------------
	public void CreateObject( Transform objButton )
	{
		m_cObject = objButton;

		m_cWeaponItem	= FindWidget<UISprite>( objButton, "Sprite_Weapon" );
		m_cValTextLeft	= FindWidget<UILabel>( objButton, "Label_IconParameter00" );
		m_cValTextRight	= FindWidget<UILabel>( objButton, "Label_IconParameter01" );
		m_cValTextSyn	= FindWidget<UILabel>( objButton, "Label_IconParameter02" );
		m_cMixMaxCount	= FindWidget<UILabel>( objButton, "Label_IconParameter04" );
		m_cMixIcon		= FindWidget<UISprite>( objButton, "Sprite_MixIcon" );
		m_cCUnSelect	= FindWidget<UISprite>( objButton, "Sprite_UnSelect" );
		m_cCheck		= FindWidget<UISprite>( objButton, "Sprite_CheckIcon" );
		m_cCSelectIcon	= FindWidget<UISprite>( objButton, "Sprite_SelectIcon" );
		m_cCNewEquip	= FindWidget<UISprite>( objButton, "Sprite_NewEquip" );
	}

	private static T FindWidget<T>( Transform objButton, string strName ) where T : Component
	{
		Transform childTransform = objButton.FindChild( strName );
		if( childTransform != null )
		{
			return childTransform.GetComponent<T>();
		}
		return null;
	}

	/// <summary>
	/// 武器ボール枠の表示、非表示. The check, highlight, unselect, new-equip and mix marks are left as
	/// they are.
	/// </summary>
	public void SetSkillItemEnable( bool bEnable )
	{
		m_cWeaponItem.enabled	= bEnable;
		m_cValTextLeft.enabled	= bEnable;
		m_cValTextRight.enabled	= bEnable;
		m_cValTextSyn.enabled	= bEnable;
		m_cMixMaxCount.enabled	= bEnable;
	}
}
