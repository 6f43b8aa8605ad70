using static Inspector;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// What the status screens' prefabs held, set before they wake: each list's template cell (named
/// as the screen looks it up, a button, with the sprites and labels its cell class reads), the
/// fixed slots, the widget lists and arrays, and the holders of the open animations.
/// </summary>
public static class StatusScene
{
	static readonly string[] s_astrSkillCell =
	{
		"Sprite_SkillIcon", "Sprite_SushiIcon", "Sprite_PG", "Sprite_SkillBG", "Label_Defense", "Label_Attack", "Sprite_CheckIcon",
		"Sprite_UnSelect", "Sprite_SelectIcon", "Cursol", "Sprite_FixCursol", "Sprite_NewEquip", "Sprite_MixIcon",
		"Sprite_Skill_Icon_00", "Sprite_Skill_Icon_01",
	};
	static readonly string[] s_astrWeaponCell =
	{
		"Sprite_Weapon", "Label_IconParameter00", "Label_IconParameter01", "Label_IconParameter02", "Label_IconParameter03",
		"Label_IconParameter04", "Sprite_MixIcon", "Sprite_UnSelect", "Sprite_CheckIcon", "Sprite_SelectIcon", "Sprite_NewEquip",
		"Cursol", "Sprite_FixCursol",
	};
	static readonly string[] s_astrSkillRow =
	{
		"Label_Ability", "Label_Lank", "Label_Skill01", "Label_Skill02", "Sprite_CheckIcon01", "Sprite_CheckIcon02", "Label_Skill0_param1",
		"Label_Skill0_param2", "Label_Skill1_param1", "Label_Skill1_param2", "Label_Skill2_param1", "Label_Skill2_param2", "Sprite_Borad",
	};

	public static void BeforeAwake(Component cComp)
	{
		switch (cComp)
		{
		case UICharaChange c:
			GameObject cButton = Get<GameObject>(c, "m_objButton");
			cButton.name = "CharaSelect00";	// the one button of the list, inside the scroll view
			cButton.transform.parent = Get<GameObject>(c, "m_ScrollView").transform;
			cButton.AddComponent<UIButton>();
			Cell(cButton.transform, "LvLabel", "Gauge", "Icon");
			Fill(Get<List<UISprite>>(c, "m_cCharaRare"), c, "Rare", 5);
			Fill(Get<List<UISprite>>(c, "m_cPlusSpr"), c, "PlusSprite", 5);
			Fill(Get<List<UILabel>>(c, "m_cPlusVal"), c, "PlusLabel", 5);
			Get<UIButton>(c, "m_cButtonDecide").name = "Button_OK";
			break;
		case UICharaDetail c:
			Fill(Get<List<UISprite>>(c, "m_cCharaRare"), c, "Rare", 5);
			Set(c, "m_cCharaDetileMaterials", new Material(Shader.Find("CharaDetail")));	// the overlay the model is drawn with
			break;
		case UISkillDetail c:
			Transform cRow = Template(c, "Panel_Select00");
			Cell(cRow, s_astrSkillRow);
			for (int i = 0; i < 3; i++)
			{
				Cell(Child(cRow, "Sprite_CheckIcon" + i), "Sprite_CheckIconAdd");
			}
			Transform cList = Child(cRow, "SkillList");
			for (int i = 0; i < UISkillListButton.m_cnSkillCount; i++)
			{
				Cell(Child(cList, "SkillItem" + i.ToString("00")), s_astrSkillCell);
			}
			break;
		case UISkillEquip c:
			Cell(Template(c, "Button_Skill_Select0000"), s_astrSkillCell);
			for (int i = 0; i < 5; i++)
			{
				Cell(Child(Get<GameObject>(c, "m_cEquipPanel").transform, "SkillItem" + i.ToString("00")), s_astrSkillCell);
			}
			Set(c, "m_cCheckIcon", Widgets<UISprite>(c, "CheckIcon", 3));
			Set(c, "m_cSkillCheckIcon", Widgets<UISprite>(c, "SkillCheckIcon", 3));
			Set(c, "m_cOpenText", Widgets<UILabel>(c, "OpenText", 2));
			Set(c, "m_cOpenDenoText", Widgets<UILabel>(c, "OpenDenoText", 3));
			Set(c, "m_cOpenMolText", Widgets<UILabel>(c, "OpenMolText", 3));
			Set(c, "m_cSkillAnimObj", Widgets<Animation>(c, "SkillOpen", 3).Select(a => a.gameObject).ToArray());
			break;
		case UISkillSell c:
			Transform cSell = Template(c, "Button_Skill_Select0000");
			cSell.gameObject.AddComponent<UISprite>();
			Cell(cSell, s_astrSkillCell);
			break;
		case UISkillUpgrade c:
			Cell(Template(c, "Button_Skill_Select00"), s_astrSkillCell);
			Strength(c, "SkillList", s_astrSkillCell);
			break;
		case UIWeaponDetail c:
			Fill(Get<List<UILabel>>(c, "m_lcSkillText"), c, "SkillText", 3);
			Fill(Get<List<UILabel>>(c, "m_lcSkillRateText"), c, "SkillRateText", 3);
			for (int i = 0; i < LimitDefine.EQUIP_WEAPON_BALL_SET_MAX; i++)
			{
				Transform cSlot = Child(c.transform, "WeaponSlot_Select" + i.ToString("00"));
				cSlot.gameObject.AddComponent<UIButton>();
				Cell(cSlot, s_astrWeaponCell);
				Get<List<Transform>>(c, "m_lcWeaponSlot").Add(cSlot);
			}
			break;
		case UIWeaponEquip c:
			Cell(Template(c, "WeaponSelect0000"), s_astrWeaponCell);
			for (int i = 0; i < 5; i++)
			{
				Cell(Child(c.transform, "Equip_Weapon" + i.ToString("00")), s_astrWeaponCell);
			}
			Get<GameObject>(c, "m_cSkillAnimObj").AddComponent<Animation>();
			break;
		case UIWeaponSell c:
			Cell(Template(c, "WeaponSelect00"), s_astrWeaponCell);
			break;
		case UIWeaponUpgrade c:
			Cell(Template(c, "WeaponSelect00"), s_astrWeaponCell);
			Strength(c, "WeaponList", s_astrWeaponCell);
			break;
		}
	}

	/// <summary>The list's template cell: the screen's base object, named and placed in its list object, a button.</summary>
	static Transform Template(Component cUI, string strName)
	{
		GameObject cBase = Get<GameObject>(cUI, "m_cBaseObject");
		cBase.name = strName;
		cBase.transform.parent = Get<GameObject>(cUI, "m_cListObject").transform;
		cBase.AddComponent<UIButton>();
		return cBase.transform;
	}

	/// <summary>The two plates of an upgrade screen (base and material, buttons) and its result, each holding one cell.</summary>
	static void Strength(Component cUI, string strCell, string[] astrParts)
	{
		List<GameObject> lcPlate = Get<List<GameObject>>(cUI, "m_cStrength");
		for (int i = 0; i < 2; i++)
		{
			Transform cPlate = Child(cUI.transform, "Panel_Strength" + i.ToString("00"));
			cPlate.gameObject.AddComponent<UIButton>();
			Cell(Child(cPlate, strCell), astrParts);
			lcPlate.Add(cPlate.gameObject);
		}
		Cell(Child(Get<GameObject>(cUI, "m_cStrengthResult").transform, "WeaponList"), astrParts);	// both screens' result cell
	}

	/// <summary>Gives a cell its parts: a label where the name says so, otherwise a sprite.</summary>
	/// <summary>Children of these names: a label where the name says so, otherwise a sprite.</summary>
	internal static void Cell(Transform cCell, params string[] astrParts)
	{
		foreach (string strPart in astrParts)
		{
			GameObject cPart = Child(cCell, strPart).gameObject;
			if (strPart.Contains("Label"))
			{
				cPart.AddComponent<UILabel>();
			}
			else
			{
				cPart.AddComponent<UISprite>();
			}
		}
	}

	static void Fill<T>(List<T> lcList, Component cUI, string strName, int nCount) where T : Component
	{
		lcList.AddRange(Widgets<T>(cUI, strName, nCount));
	}

	static T[] Widgets<T>(Component cUI, string strName, int nCount) where T : Component
	{
		var acWidget = new T[nCount];
		for (int i = 0; i < nCount; i++)
		{
			acWidget[i] = Child(cUI.transform, strName + i.ToString("00")).gameObject.AddComponent<T>();
		}
		return acWidget;
	}

	static Transform Child(Transform cParent, string strName)
	{
		var cChild = new GameObject(strName).transform;
		cChild.parent = cParent;
		return cChild;
	}
}
