using UnityEngine;

/// <summary>
/// What the stall customising prefabs held, set before their screens wake: the row template of
/// the stall type list and of the paint list (a button with its name and price labels, coin,
/// icon, lock, check and plate sprites) and the cell template of the weapon list (a button with
/// its icon, lock and the two equip marks, whose sprite names end in the slot digit).
/// </summary>
public static class StallScene
{
	public static void BeforeAwake(Component cComp)
	{
		if (cComp is UISushiStallChange cChange)
		{
			Row(cChange.m_cChangeButtonBase.transform);
		}
		if (cComp is UISushiStallColor cColor)
		{
			Row(cColor.m_cListBase.transform);
		}
		if (cComp is UISushiStallWeapon cWeapon)
		{
			Transform cCell = cWeapon.m_objListBase.transform;
			cCell.gameObject.AddComponent<UIButton>();
			Child(cCell, "Sprite_Icon").AddComponent<UISprite>();
			Child(cCell, "Sprite_Lock").AddComponent<UISprite>();
			Child(cCell, "Sprite_Equip").AddComponent<UISprite>().spriteName = "ui_equip_1";
			Child(cCell, "Sprite_Equip2").AddComponent<UISprite>().spriteName = "ui_equip_1";
		}
	}

	static void Row(Transform cRow)
	{
		cRow.gameObject.AddComponent<UIButton>();
		Child(cRow, "Label_Name").AddComponent<UILabel>();
		Child(cRow, "Label_Money").AddComponent<UILabel>();
		foreach (string strName in new[] { "Sprite_Money", "Sprite_Icon", "Sprite_Lock", "Sprite_Check", "Sprite_ChangeBG" })
		{
			Child(cRow, strName).AddComponent<UISprite>();
		}
	}

	static GameObject Child(Transform cParent, string strName)
	{
		var cChild = new GameObject(strName);
		cChild.transform.parent = cParent;
		return cChild;
	}
}
