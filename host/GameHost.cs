using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Does Unity's part for the game's scripts and no more: builds the boot objects that the first
/// scene held, runs frames, takes typed commands and prints what the screen would show.
/// </summary>
public class GameHost
{
	/// <summary>The resident objects of the first scene, in the order the scene held them.</summary>
	static readonly string[] s_astrBootObjects =
	{
		"GlobalParam", "GameSceneManager", "APIManager", "NoahHandler", "BustupEventManager", "UIBustupEventWindow",
		"UIManager", "UISceneManager", "SoundManager", "GameDataManager", "CharaManager",
		"GameTextMonoBehaviorSingleton", "UICameraObtavex", "NGUICamera", "AudioListenerManager",
		"SushiStallWeaponBulletManager", "AssetBundleManager", "SceneManager",
	};

	/// <summary>The scene groups of SceneManager: the world sub-scenes load with SceneWorld, the battle UI with SceneAction.</summary>
	static readonly string[][] s_astrSceneGroups =
	{
		new[] { "SceneWorld", "SceneStatus", "SceneSushiStall", "SceneGacha", "SceneInGameShop", "SceneOthers" },
		new[] { "SceneAction", "SceneAction_UI" },
	};

	static readonly Assembly s_cGame = typeof(SceneManager).Assembly;

	readonly TextWriter m_cOut;

	public GameHost(TextWriter cOut)
	{
		m_cOut = cOut;
		Engine.Log = Print;
	}

	void Print(string strLine)
	{
		m_cOut.WriteLine(strLine);
	}

	/// <summary>Finds a game class (or an NGUI/engine class) by its name.</summary>
	public static Type FindType(string strName)
	{
		Type cType = s_cGame.GetType(strName);
		if (cType != null)
		{
			return cType;
		}
		foreach (Assembly cAsm in AppDomain.CurrentDomain.GetAssemblies())
		{
			cType = cAsm.GetType(strName);
			if (cType != null)
			{
				return cType;
			}
		}
		return null;
	}

	/// <summary>
	/// Builds the boot objects and, with a scene name, starts on that scene or on the class of that
	/// name (as the editor does for the debug viewers) instead of SceneAppStart.
	/// </summary>
	public void Boot(string strScene = null)
	{
		Engine.SceneBeforeAwake = BeforeAwake;
		Engine.OnPlaceholder = Prefabs.OnPlaceholder;
		foreach (string strName in s_astrBootObjects)
		{
			if (strScene != null && strName == "SceneManager")
			{
				continue;
			}
			Type cType = FindType(strName);
			if (cType == null)
			{
				Print("[host] boot object " + strName + ": no such class in the build");
				continue;
			}
			GameObject cObj = strName == "NoahHandler" ? Engine.CreateBootObject("Noah", BeforeAwake, cType) : Engine.CreateBootObject(strName, BeforeAwake, cType);
		}
		if (strScene != null)
		{
			Type cType = FindType(strScene);
			if (cType != null && !typeof(SceneObject).IsAssignableFrom(cType))
			{
				Engine.CreateBootObject(strScene, BeforeAwake, cType);
			}
			else
			{
				Engine.LoadScene(strScene);
			}
		}
	}

	/// <summary>What the scenes' inspectors held for the boot objects and the scenes' objects.</summary>
	static void BeforeAwake(Component cComp)
	{
		if (cComp is SceneManager)
		{
			var acGroup = s_astrSceneGroups.Select(astrScene => new SceneManager.SceneGroup
			{
				groupName = astrScene[0],
				sceneInfos = astrScene.Select(s => new SceneManager.SceneInfo { sceneName = s }).ToArray(),
			}).ToArray();
			Inspector.Set(cComp, "m_SceneGroups", acGroup);
		}
		if ((cComp is UISystemDialog || cComp is UISystemDialogItemInfo) && cComp.GetComponent<Animation>() == null)
		{
			cComp.gameObject.AddComponent<Animation>();	// the dialog prefabs carry their open/close clips
		}
		if (cComp is UIInputUserName)
		{
			Inspector.Set(cComp, "m_FobbidunTextAsset", Resources.Load<TextAsset>("UI/NGWord"));	// the name entry's NG-word list
		}
		if (cComp is SoundManager)
		{
			GameObject cSeBank = new GameObject("_seBank");	// the prefab held two banks: BGM and SE
			cSeBank.transform.parent = cComp.transform;
			Inspector.Set(cComp, "_seBank", cSeBank.AddComponent<SoundBank>());
		}
		ViewerScenes.BeforeAwake(cComp);
		WorldScene.BeforeAwake(cComp);
		StatusScene.BeforeAwake(cComp);
		BattleScene.BeforeAwake(cComp);
		GachaShopScene.BeforeAwake(cComp);
		StallScene.BeforeAwake(cComp);
		OthersScene.BeforeAwake(cComp);
	}

	public void Frames(int nCount)
	{
		for (int i = 0; i < nCount; i++)
		{
			Engine.RunFrame();
		}
	}

	/// <summary>Runs frames until the condition holds or the count runs out; true when it held.</summary>
	public bool FramesUntil(Func<bool> cCond, int nMax)
	{
		for (int i = 0; i < nMax; i++)
		{
			if (cCond())
			{
				return true;
			}
			Engine.RunFrame();
		}
		return cCond();
	}

	/// <summary>Runs one typed command; false on quit.</summary>
	public bool Execute(string strLine)
	{
		string[] astr = strLine.Trim().Split((char[])null, 4, StringSplitOptions.RemoveEmptyEntries);
		if (astr.Length == 0 || astr[0].StartsWith("#"))
		{
			return true;
		}
		try
		{
			switch (astr[0])
			{
				case "frames": Frames(astr.Length > 1 ? int.Parse(astr[1]) : 1); break;
				case "tap": Tap(astr[1], astr[2]); break;
				case "drag":
					string[] astrMove = astr[3].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
					Drag(astr[1], astr[2], ParseFloat(astrMove[0]), ParseFloat(astrMove[1]));
					break;
				case "call": Call(astr[1], astr[2], astr.Length > 3 ? astr[3] : null); break;
				case "set": Set(astr[1], astr[2], astr.Length > 3 ? astr[3] : ""); break;
				case "gui": Gui(strLine.Trim().Substring(3).Trim()); break;
				case "touch": Engine.SetMouse(ParseFloat(astr[1]), ParseFloat(astr[2]), true, astr.Length > 3 ? int.Parse(astr[3]) : 0); break;
				case "key": Engine.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), astr[1]), astr.Length < 3 || astr[2] != "up"); break;
				case "release": Engine.SetMouse(Input.mousePosition.x, Input.mousePosition.y, false); break;
				case "show": Print(Show()); break;
				case "quit": return false;
				default: Print("[host] unknown command: " + astr[0]); break;
			}
		}
		catch (Exception e) when (!(e is OutOfMemoryException))
		{
			Print("[host] " + strLine.Trim() + ": " + (e is TargetInvocationException && e.InnerException != null ? e.InnerException : e));
		}
		return true;
	}

	/// <summary>`gui <text> [n]`: the n-th button with that text (the first when no n) answers in the next OnGUI pass.</summary>
	static void Gui(string strArgs)
	{
		int nSpace = strArgs.LastIndexOf(' ');
		if (nSpace > 0 && int.TryParse(strArgs.Substring(nSpace + 1), out int nNth))
		{
			Engine.SetGuiClick(strArgs.Substring(0, nSpace).TrimEnd(), nNth);
		}
		else
		{
			Engine.SetGuiClick(strArgs);
		}
	}

	static float ParseFloat(string str)
	{
		return float.Parse(str, CultureInfo.InvariantCulture);
	}

	/// <summary>The live, active component of a class by its name.</summary>
	public static Component Find(string strClass)
	{
		Type cType = FindType(strClass);
		if (cType == null)
		{
			throw new ArgumentException("no class " + strClass);
		}
		Component cComp = Engine.Roots.SelectMany(r => r.GetComponentsInChildren<Component>(true))
			.Where(c => cType.IsInstanceOfType(c))
			.OrderByDescending(c => c.gameObject.activeInHierarchy).FirstOrDefault();
		if (cComp == null)
		{
			throw new ArgumentException("no live " + strClass);
		}
		return cComp;
	}

	/// <summary>
	/// A click on the active object of that name under the UI part: its onClick runs. One that is
	/// hidden, or whose button or collider is switched off, is refused as a touch would miss it; only
	/// where the UI holds no object of that name is a button added and the click delivered as
	/// UIPartsBase's registration would.
	/// </summary>
	public void Tap(string strClass, string strButton)
	{
		Component cUI = Find(strClass);
		if (!FindChildren(cUI.transform, strButton).Any())
		{
			Transform cNew = new GameObject(strButton).transform;
			cNew.parent = cUI.transform;
			UIButton cButton = cNew.gameObject.AddComponent<UIButton>();
			EventDelegate cEv = new EventDelegate((MonoBehaviour)cUI, "OnClick");
			cEv.parameters[0] = new EventDelegate.Parameter(cNew.gameObject, "obj");
			EventDelegate.Add(cButton.onClick, cEv);
		}
		GameObject cBtn = Touched("tap", cUI, strButton);
		if (cBtn != null && !UICamera.Click(cBtn))
		{
			Print("[host] tap " + strButton + ": input is blocked");
		}
	}

	/// <summary>A finger pressed on the active object of that name, moved by dx dy screen pixels and lifted, as NGUI's camera delivers it.</summary>
	public void Drag(string strClass, string strName, float fX, float fY)
	{
		GameObject cObj = Touched("drag", Find(strClass), strName);
		if (cObj != null && !UICamera.Drag(cObj, new Vector2(fX, fY)))
		{
			Print("[host] drag " + strName + ": input is blocked");
		}
	}

	/// <summary>The shown object of that name under the UI part that a touch reaches, or null (said why) where none does.</summary>
	GameObject Touched(string strCommand, Component cUI, string strName)
	{
		Transform[] acNamed = FindChildren(cUI.transform, strName).ToArray();
		Transform cObj = acNamed.FirstOrDefault(t => t.gameObject.activeInHierarchy);
		string strRefused = acNamed.Length == 0 ? "no object of that name"
			: cObj == null ? "not shown"
			: cObj.GetComponent<UIButton>() != null && !cObj.GetComponent<UIButton>().isEnabled ? "its button is disabled"
			: cObj.GetComponent<Collider>() != null && !cObj.GetComponent<Collider>().enabled ? "its collider is disabled" : null;
		if (strRefused != null)
		{
			Print("[host] " + strCommand + " " + strName + ": " + strRefused + ", a touch does not press it");
			return null;
		}
		return cObj.gameObject;
	}

	/// <summary>The objects of that name under the parent, depth first.</summary>
	static IEnumerable<Transform> FindChildren(Transform cParent, string strName)
	{
		foreach (Transform cChild in cParent)
		{
			if (cChild.name == strName)
			{
				yield return cChild;
			}
			foreach (Transform cFound in FindChildren(cChild, strName))
			{
				yield return cFound;
			}
		}
	}

	/// <summary>Calls a handler bound in the inspector (or a static method of the class).</summary>
	public object Call(string strClass, string strMethod, string strArg)
	{
		Type cType = FindType(strClass) ?? throw new ArgumentException("no class " + strClass);
		const BindingFlags FLAGS = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
		MethodInfo cMethod = cType.GetMethods(FLAGS | BindingFlags.Instance | BindingFlags.Static)
			.Where(m => m.Name == strMethod && m.GetParameters().Count(p => !p.IsOptional) <= (strArg == null ? 0 : 1) && m.GetParameters().Length >= (strArg == null ? 0 : 1))
			.FirstOrDefault() ?? throw new ArgumentException("no method " + strClass + "." + strMethod);
		object cTarget = cMethod.IsStatic ? null : Find(strClass);
		object[] acArg = cMethod.GetParameters().Select(p => p.DefaultValue).ToArray();	// optional parameters keep their defaults
		if (strArg != null)
		{
			acArg[0] = Convert(strArg, cMethod.GetParameters()[0].ParameterType, cTarget as Component);
		}
		object cRet = cMethod.Invoke(cTarget, acArg);
		if (cMethod.ReturnType != typeof(void))
		{
			Print("[host] " + strClass + "." + strMethod + " = " + (cRet is Array acRet ? "[" + string.Join(",", acRet.Cast<object>()) + "]" : cRet));
		}
		return cRet;
	}

	static object Convert(string str, Type cType, Component cOwner)
	{
		if (cType == typeof(GameObject))
		{
			Transform cChild = cOwner != null ? FindChildren(cOwner.transform, str).FirstOrDefault() : null;
			return cChild != null ? cChild.gameObject : new GameObject(str);
		}
		if (cType.IsEnum)
		{
			return Enum.Parse(cType, str);
		}
		return System.Convert.ChangeType(str, cType, CultureInfo.InvariantCulture);
	}

	/// <summary>What a text input writes into its label (or a plain field).</summary>
	public void Set(string strClass, string strField, string strText)
	{
		Component cComp = Find(strClass);
		FieldInfo cField = FindField(cComp.GetType(), strField) ?? throw new ArgumentException("no field " + strClass + "." + strField);
		object cValue = cField.GetValue(cComp);
		if (cValue is UILabel cLabel)
		{
			cLabel.text = strText;
		}
		else
		{
			cField.SetValue(cComp, Convert(strText, cField.FieldType, cComp));
		}
	}

	internal static FieldInfo FindField(Type cType, string strName)
	{
		for (; cType != null; cType = cType.BaseType)
		{
			FieldInfo cField = cType.GetField(strName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (cField != null)
			{
				return cField;
			}
		}
		return null;
	}

	static UIPartsBase OwnerOf(Component cComp)
	{
		for (Transform t = cComp.transform; t != null; t = t.parent)
		{
			UIPartsBase cUI = t.GetComponent<UIPartsBase>();
			if (cUI != null)
			{
				return cUI;
			}
		}
		return null;
	}

	/// <summary>The scene, the open UI parts and the text of their visible labels.</summary>
	public string Show()
	{
		var cSb = new StringBuilder();
		SceneObject cScene = SceneManager.GetCurrentSceneObject();
		cSb.Append("scene: ").Append(cScene != null ? cScene.name : Application.loadedLevelName);
		if (cScene != null)
		{
			FieldInfo cState = cScene.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
				.FirstOrDefault(f => f.FieldType.IsEnum && (f.Name.Contains("State") || f.Name.Contains("Step") || f.Name.Contains("Sequence") || f.Name.Contains("Status")));
			if (cState != null)
			{
				cSb.Append(" (").Append(cState.GetValue(cScene)).Append(')');
			}
		}
		cSb.AppendLine();
		foreach (UIPartsBase cUI in Engine.Roots.SelectMany(r => r.GetComponentsInChildren<UIPartsBase>()))
		{
			cSb.Append("  ui ").Append(cUI.GetType().Name).Append(" [").Append(cUI.GetState()).AppendLine("]");
			foreach (UILabel cLabel in cUI.GetComponentsInChildren<UILabel>())
			{
				if (cLabel.enabled && !string.IsNullOrEmpty(cLabel.text) && OwnerOf(cLabel) == cUI)
				{
					cSb.Append("    ").Append(cLabel.name).Append(": ").AppendLine(cLabel.text.Replace("\n", " / "));
				}
			}
			foreach (UITexture cTex in cUI.GetComponentsInChildren<UITexture>())
			{
				if (cTex.enabled && cTex.mainTexture != null && OwnerOf(cTex) == cUI)
				{
					cSb.Append("    ").Append(cTex.name).Append(": [").Append(cTex.mainTexture.name).AppendLine("]");
				}
			}
		}
		foreach (UISystemDialog cDialog in Engine.Roots.SelectMany(r => r.GetComponentsInChildren<UISystemDialog>()))
		{
			cSb.Append("  dialog ").AppendLine(string.Join(" | ", cDialog.GetComponentsInChildren<UILabel>()
				.Where(l => l.enabled && !string.IsNullOrEmpty(l.text)).Select(l => l.name + ": " + l.text.Replace("\n", " / "))));
		}
		if (Engine.GuiTexts.Count > 0)
		{
			cSb.Append("  gui: ").AppendLine(string.Join(" | ", Engine.GuiTexts.Select(s => s.Replace("\n", " / "))));
		}
		if (Engine.PlayedClips.Count > 0)
		{
			cSb.Append("  played: ").AppendLine(string.Join(", ", Engine.PlayedClips));
		}
		return cSb.ToString().TrimEnd();
	}
}
