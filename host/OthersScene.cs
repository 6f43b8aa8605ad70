using static Inspector;
using System.Reflection;
using UnityEngine;

/// <summary>
/// What the other menu's scene held, set before its screens wake: each screen the scene and the
/// menu name (options, books and their details, gift box, information, balance, credit, user name)
/// is its own object under the scene, not inside the menu; each volume cursor of the options
/// carries its gauge and drag object; the books' grid icons are buttons with their colliders; the
/// balance labels' text holds the tags the screen fills.
/// </summary>
public static class OthersScene
{
	const BindingFlags FLAGS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	public static void BeforeAwake(Component cComp)
	{
		if (cComp is SceneOthers || cComp is UIOthersTop)
		{
			foreach (FieldInfo cField in cComp.GetType().GetFields(FLAGS))
			{
				if (cField.GetValue(cComp) is UIPartsBase cPanel && cPanel != cComp)
				{
					cPanel.transform.parent = cComp.transform.root;
				}
			}
		}
		if (cComp is UIOthersTop)
		{
			// the menu's entries, in the order of its CONTENTS_ numbers: "SelectNN" buttons with their colliders in the scroll view
			int nCount = (int)typeof(UIOthersTop).GetField("CONTENTS_MAX", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
			var acButton = new UIButton[nCount];
			var acCollider = new BoxCollider[nCount];
			for (int i = 0; i < nCount; i++)
			{
				var cEntry = new GameObject("Select" + i.ToString("00"));
				cEntry.transform.parent = Get<UIScrollView>(cComp, "m_cUIScrollViewMenu").transform;
				acButton[i] = cEntry.AddComponent<UIButton>();
				acCollider[i] = cEntry.AddComponent<BoxCollider>();
			}
			Set(cComp, "m_cUIButtonArray", acButton);
			Set(cComp, "m_cUIColliderButtonArray", acCollider);
		}
		if (cComp is UIOption)
		{
			foreach (string strSound in new[] { "BGM", "SE" })
			{
				GameObject cCursor = ((UISprite)Field(cComp, "m_cSprite" + strSound + "SpeakerCursor").GetValue(cComp)).gameObject;
				UIDragObject cDrag = cCursor.AddComponent<UIDragObject>();
				cDrag.target = cCursor.transform;
				cDrag.dragMovement = new Vector3(1f, 0f, 0f);	// along the track: the gauge reads and clamps x alone
				UIOptionGauge cGauge = cCursor.AddComponent<UIOptionGauge>();
				Field(cGauge, "m_cDragObject").SetValue(cGauge, cDrag);
				Field(cComp, "m_cDrag" + strSound + "SpeakerCursor").SetValue(cComp, cDrag);
				Field(cComp, "m_cGauge" + strSound + "SpeakerCursor").SetValue(cComp, cGauge);
			}
		}
		if (cComp is UISushiBookIcon || cComp is UIEnemyBookIcon)
		{
			// The books' grid icon, which each book clones per entry: a button, and the collider the
			// book switches off for an entry not yet collected.
			cComp.gameObject.AddComponent<UIButton>();
			Field(cComp, "m_ColliderIcon").SetValue(cComp, cComp.gameObject.AddComponent<BoxCollider>());
		}
		if (cComp is UIResourceConfirm cConfirm)
		{
			cConfirm.m_LabelText_ResourceAll.text = UIResourceConfirm.m_Replace_ResourceAllTag;
			cConfirm.m_LabelText_ResourceDetail.text = UIResourceConfirm.m_Replace_ResourceBuyTag + " / " + UIResourceConfirm.m_Replace_ResourceFreeTag;
		}
	}
}
