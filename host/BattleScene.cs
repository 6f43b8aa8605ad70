using static Inspector;
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// What the battle scene held beside SceneAction, built when it wakes: the camera, the battle HUD
/// (BattleUIManager and its parts, wired by the loader), the skill and dodge buttons, and the groups
/// the characters' shadows and the gimmicks go under; the result screen's plates, challenge icons and
/// buttons, its tab panels' rows and the level-up panel's stat rows; the pause menu's minimap house
/// icon and challenge rows.
/// Also what residents held for the battle: the icon atlases (UIManager), the player's Mesh Baker
/// prefab (CharaManager) and the stall's projectile templates (SushiStallWeaponBulletManager).
/// </summary>
public static class BattleScene
{
	/// <summary>The HUD's pools of units: the part, its field and the number of units.</summary>
	static readonly (Type, string, int)[] s_acPools =
	{
		(typeof(UIEnemyGauge), "m_GaugeUnits", 4), (typeof(UIDamage), "m_Damages", 8), (typeof(UIExp), "m_cExp", 8),
		(typeof(UINestBreak), "m_cNestBreak", 2), (typeof(UIPay), "m_cUIPayUnit", 4), (typeof(UIPredationTarget), "m_TargetUnits", 4),
		(typeof(UIGameInfo), "m_cMasctChara", 3), (typeof(UIGameInfo), "m_cInfoLabel", 3), (typeof(UIGameInfo), "m_cAnimation", 3),
		(typeof(UITrackBallRing), "m_arrRings", 8), (typeof(UITrackBallRing), "m_arrRingsAdd", 8),
	};

	public static void BeforeAwake(Component cComp)
	{
		if (cComp is SceneAction)
		{
			new GameObject(GameObjectDefine.CAMERA, typeof(Camera));
			// The HUD's parts each play their show and hide animations; the pooled ones hold their units.
			foreach (MonoBehaviour cPart in Engine.CreateBootObject("BattleUIManager", typeof(BattleUIManager)).GetComponentsInChildren<MonoBehaviour>())
			{
				if (cPart.GetComponent<Animation>() == null)
				{
					cPart.gameObject.AddComponent<Animation>();
				}
				foreach ((Type cType, string strField, int nCount) in s_acPools)
				{
					if (cPart.GetType() == cType)
					{
						Pool(cPart, strField, nCount);
					}
				}
				// The clips the code plays by name: the stall's countdown, once a second, and the
				// banners' show, which the clear waits out before the cut-in (placeholder lengths).
				if (cPart is UIShopInfo)
				{
					Clip(Get<Animation>(cPart, "m_cCountDownAnim"), "UIActionInfo_CountDown_In");
				}
				if (cPart is UIActionBanner)
				{
					Clip(cPart.GetComponent<Animation>(), "UIActionBanner_Show", 2f);
				}
			}
			// The skill button's two slots (gauge, full overlay, animation) and the dodge button's two cooldown sprites.
			UISkillButton cSkill = Engine.CreateBootObject<UISkillButton>("UISkillButton");
			cSkill.m_cGaugeSprite = Parts<UISprite>(cSkill, "Gauge");
			cSkill.m_cAddSprite = Parts<UISprite>(cSkill, "Add");
			Set(cSkill, "m_cAnim", Parts<Animation>(cSkill, "Anim"));
			UIDodgeButton cDodge = Engine.CreateBootObject<UIDodgeButton>("UIDodgeButton");
			cDodge.m_cDeActiveSprite = Parts<UISprite>(cDodge, "DeActive");
			// The stall: the names of its model's seats and weapon nodes (see Prefabs), the point its
			// distance is measured from, and the two route points customers walk round it by.
			SushiStall cStall = Engine.CreateBootObject<SushiStall>("SushiStall");
			BoxCollider cBox = cStall.gameObject.AddComponent<BoxCollider>();
			cBox.center = new Vector3(0f, 1f, 0f);
			cBox.size = new Vector3(4f, 2f, 2f);
			Set(cStall, "m_strSeatName", "seat");
			Set(cStall, "m_strWeaponBodyName", "body");
			Set(cStall, "m_strWeaponArmName", "arm");
			Set(cStall, "m_strWeaponEffectName", "effect");
			Set(cStall, "m_strWeaponFrontJointName", "weapon_front");
			Set(cStall, "m_strWeaponBackJointName", "weapon_back");
			Get<List<GameObject>>(cStall, "m_acColliderPos").Add(Child<Transform>(cStall.transform, "Collider", Vector3.zero).gameObject);
			Get<List<GameObject>>(cStall, "m_RoutePos").Add(Child<Transform>(cStall.transform, "RouteL", new Vector3(-3f, 0f, 0f)).gameObject);
			Get<List<GameObject>>(cStall, "m_RoutePos").Add(Child<Transform>(cStall.transform, "RouteR", new Vector3(3f, 0f, 0f)).gameObject);
			new GameObject("Group_ShdowChara");
			new GameObject("Group_Gimmick");
		}
		if (cComp is UIResult cResult)
		{
			// The result's count plates (clear time, kills, experience, sales), each with its count
			// label, light, boost mark and count-up clip, and one icon per challenge with its sushi icon, light and clip.
			for (int i = 0; i < 4; i++)
			{
				Animation cPlate = Clip(Child<Animation>(cResult.transform, "Plate" + i), "CountUp");
				Child<UILabel>(cPlate.transform, "Label_Count");
				Child<UISprite>(cPlate.transform, "Hide_Sprite_addlight_01");
				Child<UISprite>(cPlate.transform, "Sprite_Doubling");
				Get<List<GameObject>>(cResult, "m_cParentResult").Add(cPlate.gameObject);
			}
			for (int i = 0; i < GalaxyManager.CHALLENGE_NUM; i++)
			{
				UISprite cIcon = Child<UISprite>(cResult.transform, "Quest" + i);
				Clip(cIcon.gameObject.AddComponent<Animation>(), "Check");
				Child<UISprite>(Child<UISprite>(cIcon.transform, "SushiIcon").transform, "AddLight");
				Get<List<UISprite>>(cResult, "m_cQuestParent").Add(cIcon);
			}
			// Its buttons: OK and the four tabs, named as UIPartsBase routes them (OnClick_OK, OnClick_Select).
			foreach ((string strField, string strName) in new[] { ("m_cOkBuuton", "OK"), ("m_cGetItemBuuton", "Select00"),
				("m_cSalesBuuton", "Select01"), ("m_cShipmentBuuton", "Select02"), ("m_cChallengeBuuton", "Select03") })
			{
				GameObject cButton = Get<GameObject>(cResult, strField);
				cButton.name = strName;
				cButton.AddComponent<UIButton>();
			}
		}
		// The result's tab panels: each list's plate (the parts its row class looks up by name, the
		// labels holding the tags it fills), and the item panel, which the scene held beside the others.
		if (cComp is SceneAction_UI)
		{
			Engine.CreateBootObject("UIResultGetItemDetail", BeforeAwake, typeof(UIResultGetItemDetail));
		}
		if (cComp is UIResultGetItemDetail)
		{
			StatusScene.Cell(Get<GameObject>(cComp, "m_cPlateBase").transform, "Sprite_Icon", "Label_Name", "Label_DetailLeft", "Label_IconLeft", "Label_IconRight");
			Get<GameObject>(cComp, "m_cPlateBase").transform.Find("Label_DetailLeft").GetComponent<UILabel>().text = "<name> <num>";
		}
		if (cComp is UIResultSalesDetail || cComp is UIResultShipmentDetail)
		{
			Transform cPlate = Get<GameObject>(cComp, "m_cPlateBase").transform;
			StatusScene.Cell(cPlate, "Sprite_ShushiIcon", "Label_Name", "Label_MoneyCount", cComp is UIResultSalesDetail ? "Label_StockCount" : "Label_SalesCount");
			cPlate.Find("Label_MoneyCount").GetComponent<UILabel>().text = "<num1>×<num2>";
		}
		if (cComp is UIResultQuestDetail)
		{
			for (int i = 0; i < GalaxyManager.CHALLENGE_NUM; i++)
			{
				Transform cRow = Child<Transform>(cComp.transform, "Quest" + i);
				StatusScene.Cell(cRow, "Sprite_CheckIcon", "Label_QuestTitle", "Label_Count", "Label_RewradItem", "Sprite_ItemIcon", "Sprite_giftIcon");
				Get<List<GameObject>>(cComp, "m_cQuestObject").Add(cRow.gameObject);
			}
		}
		if (cComp is UIResultLevelUpStatus)
		{
			// The level-up panel's five stat rows (life, attack, defense, critical, skill attack): value, gain, up icon.
			for (int i = 0; i < 5; i++)
			{
				Transform cRow = Child<Transform>(cComp.transform, "Status" + i);
				StatusScene.Cell(cRow, "Label_Val", "Label_PlusVal", "Sprite_PlusIcon");
				Get<List<GameObject>>(cComp, "m_cParent").Add(cRow.gameObject);
			}
		}
		if (cComp is UIPauseMenu cPause)
		{
			// The minimap's NPC house icon, the template of the found houses' icons and the first of
			// the list (which the placing skips), and one challenge row per challenge, holding at the
			// places the menu reads its food icon, detail, progress, reward, money and item icons.
			Get<List<UISprite>>(cPause, "m_cMinimapNPCHouse").Add(Get<GameObject>(cPause, "m_cMiniMapNPCObject").AddComponent<UISprite>());
			for (int i = 0; i < GalaxyManager.CHALLENGE_NUM; i++)
			{
				Transform cRow = Child<Transform>(cPause.transform, "Quest" + i);
				StatusScene.Cell(cRow, "Sprite0", "Sprite1", "Sprite2", "Sprite_Food", "Label_Detail", "Sprite5", "Label_Progress", "Label_Reward", "Sprite_Money", "Sprite_Item");
				Get<List<GameObject>>(cPause, "m_cQuestObject").Add(cRow.gameObject);
			}
		}
		if (cComp is UIManager)
		{
			// The icon atlases the resident UIManager held: common, status and character.
			foreach (string strAtlas in new[] { "AtlasCommon", "AtlasStatus", "AtlasChara" })
			{
				Get<List<UIAtlas>>(cComp, "m_listIconAtlas").Add(Child<UIAtlas>(cComp.transform, strAtlas));
			}
		}
		if (cComp is CharaManager cCharaManager)
		{
			cCharaManager.m_cMeshBakerPrefab = Prefabs.BakerPrefab();
		}
		if (cComp is SushiStallWeaponBulletManager cBullets)
		{
			cBullets.m_listFrontBullet.Add(Child<SushiStallWeaponBullet>(cBullets.transform, "FrontBullet"));
			cBullets.m_listBackBullet.Add(Child<SushiStallWeaponBullet>(cBullets.transform, "BackBullet"));
		}
	}

	/// <summary>Two children "name0", "name1" under the part, each with a T.</summary>
	static T[] Parts<T>(Component cOwner, string strName) where T : Component
	{
		return new[] { Child<T>(cOwner.transform, strName + "0"), Child<T>(cOwner.transform, strName + "1") };
	}

	static T Child<T>(Transform cParent, string strName, Vector3 vLocalPos = default) where T : Component
	{
		var cChild = new GameObject(strName);
		cChild.transform.parent = cParent;
		cChild.transform.localPosition = vLocalPos;
		return cChild.GetComponent<T>() ?? cChild.AddComponent<T>();
	}

	/// <summary>Fills a pool (an array or a list of parts) with parts built and wired as the loader does.</summary>
	static void Pool(Component cOwner, string strField, int nCount)
	{
		FieldInfo cField = Field(cOwner, strField);
		Type cType = cField.FieldType.IsArray ? cField.FieldType.GetElementType() : cField.FieldType.GetGenericArguments()[0];
		Array acPart = Array.CreateInstance(cType, nCount);
		for (int i = 0; i < nCount; i++)
		{
			GameObject cObj = Engine.CreateBootObject(strField + i, cType);
			cObj.transform.parent = cOwner.transform;
			foreach (Transform cNode in cObj.GetComponentsInChildren<Transform>())
			{
				if (cNode.GetComponent<Animation>() == null)
				{
					cNode.gameObject.AddComponent<Animation>();
				}
			}
			acPart.SetValue(cObj.GetComponent(cType), i);
		}
		cField.SetValue(cOwner, cField.FieldType.IsArray ? acPart : Activator.CreateInstance(cField.FieldType, acPart));
	}

	/// <summary>The animation with a clip of that name, half a second long unless another length is given.</summary>
	static Animation Clip(Animation cAnim, string strName, float fLength = 0.5f)
	{
		cAnim.AddClip(new AnimationClip { name = strName, length = fLength }, strName);
		return cAnim;
	}
}
