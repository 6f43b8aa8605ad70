using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// What the battle scene held beside SceneAction, built when it wakes: the camera, the battle HUD
/// (BattleUIManager and its parts, wired by the loader), the skill and dodge buttons, and the groups
/// the characters' shadows and the gimmicks go under. Also what residents held for the battle: the
/// player's Mesh Baker prefab (CharaManager) and the stall's projectile templates
/// (SushiStallWeaponBulletManager).
/// </summary>
public static class BattleScene
{
	public static void BeforeAwake(Component cComp)
	{
		if (cComp is SceneAction)
		{
			new GameObject(GameObjectDefine.CAMERA, typeof(Camera));
			Engine.CreateBootObject("BattleUIManager", typeof(BattleUIManager));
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

	static FieldInfo Field(object cObj, string strName)
	{
		return cObj.GetType().GetField(strName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
	}

	static void Set(object cObj, string strName, object cValue)
	{
		Field(cObj, strName).SetValue(cObj, cValue);
	}

	static T Get<T>(object cObj, string strName)
	{
		return (T)Field(cObj, strName).GetValue(cObj);
	}
}
