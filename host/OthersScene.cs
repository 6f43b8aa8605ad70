using static Inspector;
using System.Reflection;
using UnityEngine;

/// <summary>
/// What the other menu's scene held, set before its screens wake: each screen the scene and the
/// menu name (options, books and their details, gift box, information, balance, credit, user name)
/// is its own object under the scene, not inside the menu; each volume cursor of the options
/// carries its gauge and drag object; the balance labels' text holds the tags the screen fills.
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
		if (cComp is UIOption)
		{
			foreach (string strSound in new[] { "BGM", "SE" })
			{
				GameObject cCursor = ((UISprite)Field(cComp, "m_cSprite" + strSound + "SpeakerCursor").GetValue(cComp)).gameObject;
				UIDragObject cDrag = cCursor.AddComponent<UIDragObject>();
				UIOptionGauge cGauge = cCursor.AddComponent<UIOptionGauge>();
				Field(cGauge, "m_cDragObject").SetValue(cGauge, cDrag);
				Field(cComp, "m_cDrag" + strSound + "SpeakerCursor").SetValue(cComp, cDrag);
				Field(cComp, "m_cGauge" + strSound + "SpeakerCursor").SetValue(cComp, cGauge);
			}
		}
		if (cComp is UIResourceConfirm cConfirm)
		{
			cConfirm.m_LabelText_ResourceAll.text = UIResourceConfirm.m_Replace_ResourceAllTag;
			cConfirm.m_LabelText_ResourceDetail.text = UIResourceConfirm.m_Replace_ResourceBuyTag + " / " + UIResourceConfirm.m_Replace_ResourceFreeTag;
		}
	}
}
