using UnityEngine;

/// <summary>
/// What the world map's prefab held, set before UIWorld wakes: under the galaxy parent one
/// "GalaxyNN" page per galaxy of the table, each with the planet buttons "Select00".."Select10"
/// and their parts (names as UIWorld.SetupGalaxyGameObject reads them); the stall root's move and
/// scale tweens; the boss button's animation; and the particle system of the stall's booster effect.
/// Beside the world UI, the money bar (UITop), the menu (UIMenuTop) and the quest detail panel
/// (UIWorldQuest) with its five challenge rows; and the
/// events of the page clips: UIWorld's page turn calls EventGalaxyChange, the background's clips
/// call their end events.
/// </summary>
public static class WorldScene
{
	public static void BeforeAwake(Component cComp)
	{
		if (cComp is UIWorldBG)
		{
			Clips(cComp, "ChangePageEndEvent", "UIBG_Next", "UIBG_Prev");
			Clips(cComp, "ChangePageFirstEndEvent", "UIBG_Start");
		}
		if (!(cComp is UIWorld cWorld) || GalaxyManager.s_cInstance == null)
		{
			return;
		}
		foreach (GalaxyData cGalaxy in GalaxyManager.s_cInstance.GetAllGalaxyData())
		{
			if (cGalaxy == null)
			{
				continue;	// the table is indexed by galaxy ID
			}
			Transform cPage = Child(cWorld.m_objGalaxyParent, "Galaxy" + cGalaxy.ID.ToString("00"));
			for (int i = 0; i < GalaxyManager.PLANETNUM_IN_GALAXY; i++)
			{
				Transform cSelect = Child(cPage, "Select" + i.ToString("00"));
				cSelect.localPosition = new Vector3(100f * i, 0f, 0f);
				cSelect.gameObject.AddComponent<UIButton>();
				if (i == GalaxyManager.PLANETNUM_IN_GALAXY - 1)
				{
					cSelect.gameObject.AddComponent<Animation>();
				}
				foreach (string strPart in new[] { "Planet", "Back", "Comp", "New", "Clear" })
				{
					Child(cSelect, strPart).gameObject.AddComponent<UISprite>();
				}
				Child(cSelect, "Rank").gameObject.AddComponent<UILabel>();
				Transform cGauge = Child(cSelect, "GaugeFrame");
				cGauge.gameObject.AddComponent<UISprite>();
				Child(cGauge, "Gauge").gameObject.AddComponent<UISprite>();
				Child(cSelect, "NumProgress").gameObject.AddComponent<UILabel>();
				Child(cSelect, "Obj_Blind").gameObject.AddComponent<UIWidget>();
			}
		}
		Clips(cWorld, "EventGalaxyChange", "UIPlanet_Page", "UIPlanet_PageL");
		// the page arrows, hidden with one galaxy, are buttons named as UIWorld.OnClick_Misc reads them
		Child(Inspector.Get<GameObject>(cWorld, "m_UINextGalaxy").transform, "Right").gameObject.AddComponent<UIButton>();
		Child(Inspector.Get<GameObject>(cWorld, "m_UIPrevGalaxy").transform, "Left").gameObject.AddComponent<UIButton>();
		Engine.CreateBootObject("UIWorldQuest", QuestRows, typeof(UIWorldQuest)).transform.parent = cWorld.transform.parent;
		foreach (string strBar in new[] { "m_UITop", "m_UIMenuTop" })
		{
			// the money bar and the menu are the scene's own panels, beside the world UI, so they stay in view under the sub-menus
			Component cBar = (Component)typeof(UIWorld).GetField(strBar, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(cWorld);
			cBar.transform.parent = cWorld.transform.parent;
		}
		cWorld.m_objSushiStallRoot.AddComponent<TweenPosition>();
		cWorld.m_objSushiStallRoot.AddComponent<TweenScale>();
		if (EffectManager.s_cInstance != null)
		{
			GameObject cBooster = EffectManager.s_cInstance.LoadResource(EffectID.EEFECT_ID.eEF_YTI_BOOSTER_01);
			if (cBooster != null && cBooster.GetComponent<ParticleSystem>() == null)
			{
				cBooster.AddComponent<ParticleSystem>();
			}
		}
	}

	static void QuestRows(Component cComp)
	{
		if (!(cComp is UIWorldQuest))
		{
			return;
		}
		var lstRow = (System.Collections.Generic.List<GameObject>)typeof(UIWorldQuest)
			.GetField("m_cQuestObject", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(cComp);
		for (int i = 0; i < GalaxyManager.CHALLENGE_NUM; i++)
		{
			Transform cRow = Child(cComp.transform, "Quest" + i.ToString("00"));
			foreach (string strLabel in new[] { "Label_QuestTitle", "Label_Count", "Label_RewradItem" })
			{
				Child(cRow, strLabel).gameObject.AddComponent<UILabel>();
			}
			foreach (string strSprite in new[] { "Sprite_CheckIcon", "Sprite_ItemIcon", "Sprite_giftIcon" })
			{
				Child(cRow, strSprite).gameObject.AddComponent<UISprite>();
			}
			lstRow.Add(cRow.gameObject);
		}
	}

	/// <summary>Clips of these names on the object's animation, each with the event calling the function at its start.</summary>
	static void Clips(Component cComp, string strFunction, params string[] astrClip)
	{
		Animation cAnim = cComp.GetComponent<Animation>();
		if (cAnim == null)
		{
			cAnim = cComp.gameObject.AddComponent<Animation>();
		}
		foreach (string strClip in astrClip)
		{
			var cClip = new AnimationClip();
			cClip.AddEvent(new AnimationEvent { functionName = strFunction });
			cAnim.AddClip(cClip, strClip);
		}
	}

	static Transform Child(Transform cParent, string strName)
	{
		var cChild = new GameObject(strName).transform;
		cChild.parent = cParent;
		return cChild;
	}
}
