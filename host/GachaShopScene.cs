using static Inspector;
using System.Collections.Generic;
using System.Reflection;
using LitJson;
using UnityEngine;

/// <summary>
/// What the gacha and shop prefabs held, set before their screens wake: the age dialog's animation;
/// the skill draw's animation and result panel (the item's icons and labels, the two attribute rows, the star rows,
/// one particle system per draw type); the character draw's animation and star rows; the coral screen's pack panels; the item screen's row
/// template (its hide sprite off). And what the billing store's console held: the app's coral
/// packs, at the price of the charge-shop table.
/// </summary>
public static class GachaShopScene
{
	const int STAR_MAX = 5;

	public static void BeforeAwake(Component cComp)
	{
		if (cComp is APIManager)
		{
			JsonData cRows = JsonMapper.ToObject(Resources.Load<TextAsset>(ResourcesDefine.CHARGE_SHOP_DB).text)["data"];
			for (int i = 0; i < cRows.Count; i++)
			{
				GoogleIAB.AddSku((string)cRows[i]["ItemID"], (string)cRows[i]["ItemName"], (string)cRows[i]["DialogItemName"], (int)cRows[i]["Price"] * 1000000L);
			}
		}
		if (cComp is UISystemDialogAgeSelect)
		{
			cComp.gameObject.AddComponent<Animation>();
		}
		if (cComp is UISkillGacha)
		{
			cComp.gameObject.AddComponent<Animation>();
			Transform cItem = Get<GameObject>(cComp, "m_SkillItem").transform;
			foreach (string strName in new[] { "Sprite_SkillIcon", "Sprite_SushiIcon", "Sprite_Param00", "Sprite_Param01" })
			{
				Child(cItem, strName).AddComponent<UISprite>();
			}
			Child(cItem, "Label_Defense").AddComponent<UILabel>();
			Child(cItem, "Label_Attack").AddComponent<UILabel>();
			foreach (string strField in new[] { "m_cParamAt", "m_cParamType" })
			{
				Set(cComp, strField, new[] { Child(cComp.transform, strField + "00").AddComponent<UILabel>(), Child(cComp.transform, strField + "01").AddComponent<UILabel>() });
			}
			Stars(cComp);
			foreach (string strType in new[] { "Rare", "Normal" })
			{
				Get<List<ParticleSystem>>(cComp, "m_cParticle").Add(Child(cComp.transform, "Particle" + strType).AddComponent<ParticleSystem>());
			}
		}
		if (cComp is UICharaGacha)
		{
			cComp.gameObject.AddComponent<Animation>();
			Stars(cComp);
		}
		if (cComp is UIShopBuyCoral cCoral)
		{
			for (int i = 0; i < cCoral.m_nListCount; i++)
			{
				GameObject cPanel = Child(cComp.transform, "Panel" + i.ToString("00"));
				Plate(cPanel.transform);
				Child(cPanel.transform, "Select" + i.ToString("00")).AddComponent<UIButton>();
				Get<List<GameObject>>(cComp, "m_listPanel").Add(cPanel);
			}
		}
		if (cComp is UIShopBuyItem)
		{
			Transform cPlate = Get<GameObject>(cComp, "m_cPlateBase").transform;
			Plate(cPlate);
			Child(cPlate, "Icon").AddComponent<UISprite>();
			Child(cPlate, "Button").AddComponent<UIButton>();
			cPlate.Find("Hide_Sprite_UnSelect").GetComponent<UISprite>().enabled = false;
		}
	}

	/// <summary>A draw screen's two star rows (the rarity shown), STAR_MAX sprites each.</summary>
	static void Stars(Component cComp)
	{
		foreach (string strField in new[] { "m_lcSprite_StarBlack", "m_lcSprite_StarBlackAdd" })
		{
			for (int i = 0; i < STAR_MAX; i++)
			{
				Get<List<UISprite>>(cComp, strField).Add(Child(cComp.transform, strField + i).AddComponent<UISprite>());
			}
		}
	}

	/// <summary>A pack or item row: its name and price labels (the price label's text holds the price mark) and its hide sprite.</summary>
	static void Plate(Transform cPlate)
	{
		Child(cPlate, "InfoLabel").AddComponent<UILabel>();
		Child(cPlate, "MoneyLabel").AddComponent<UILabel>().text = "<num>";
		Child(cPlate, "Hide_Sprite_UnSelect").AddComponent<UISprite>();
	}

	static GameObject Child(Transform cParent, string strName)
	{
		var cChild = new GameObject(strName);
		cChild.transform.parent = cParent;
		return cChild;
	}
}
