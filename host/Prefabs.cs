using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// What the game's prefabs carried, for the placeholders that Resources.Load builds in their place
/// (Engine.OnPlaceholder): the components, children and inspector values, by resource path.
/// </summary>
public static class Prefabs
{
	static readonly Dictionary<string, Action<GameObject>> s_cTable = new Dictionary<string, Action<GameObject>>
	{
		// A map part: a mesh with a material under the part's root; a wall's root also holds the
		// collider that fills its cell (2 units square, as MapManager's part scale).
		{ "Map/MapPart", cObj => MapMesh(cObj) },
		{ "Map/MapWallPart", cObj =>
			{
				MapMesh(cObj);
				BoxCollider cBox = cObj.AddComponent<BoxCollider>();
				cBox.center = new Vector3(0f, 1f, 0f);
				cBox.size = new Vector3(2f, 2f, 2f);
			} },
		// The part set: each part list holds one part, a wall for the wall and sea shapes.
		{ "Map/MapPartData", cObj =>
			{
				MapPartData cPartData = cObj.GetComponent<MapPartData>();
				foreach (FieldInfo cField in typeof(MapPartData).GetFields())
				{
					if (cField.FieldType == typeof(List<GameObject>))
					{
						bool bWall = cField.Name.StartsWith("m_acWall") || cField.Name.StartsWith("m_acSea");
						((List<GameObject>)cField.GetValue(cPartData)).Add((GameObject)Resources.Load(bWall ? "Map/MapWallPart" : "Map/MapPart"));
					}
				}
			} },
		// The map set combines the parts with its Mesh Baker.
		{ "Map/1.0.0/MapSet", cObj => cObj.AddComponent<CombineMultiMeshSet>().m_cMeshBakerPrefab = BakerPrefab() },
		// An area's strong point: the three models it switches between.
		{ "object/1.0.0/gim_common/gim_strong_point", cObj =>
			{
				ObjectStrongPoint cPoint = cObj.AddComponent<ObjectStrongPoint>();
				cPoint.m_cEnemyNest = Model(cObj, "EnemyNest");
				cPoint.m_cNeutralRubble = Model(cObj, "NeutralRubble");
				cPoint.m_cNPCHouse = Model(cObj, "NPCHouse");
			} },
		// The characters' motions (names as motion_db gives them): the moves loop, the others hold
		// their last frame, so CharaMotion sees their time pass their length.
		{ "Motion/Animation", cObj =>
			{
				Animation cAnim = cObj.GetComponent<Animation>();
				foreach (string strMove in new[] { "idle", "walk", "run" })
				{
					cAnim.AddClip(new AnimationClip { name = strMove, length = 1f, wrapMode = WrapMode.Loop }, strMove);
				}
				cAnim.AddClip(new AnimationClip { name = "attack", length = 0.5f, wrapMode = WrapMode.ClampForever }, "attack");
				cAnim.AddClip(new AnimationClip { name = "damage", length = 0.3f, wrapMode = WrapMode.ClampForever }, "damage");
				cAnim.AddClip(new AnimationClip { name = "dead", length = 1f, wrapMode = WrapMode.ClampForever }, "dead");
			} },
		// The cut-in camera and the point it looks at, each moved by its animation.
		{ "CameraMotion/EvMotionObj", cObj => { cObj.AddComponent<Animation>(); cObj.AddComponent<EventCamera>(); } },
		{ "CameraMotion/EvMotionLookAtObj", cObj => cObj.AddComponent<Animation>() },
		// The stall bodies: four seats along the counter and the joints the two weapons sit on.
		{ "SushiStall/Parts/gim_yatai_01", StallBody },
		{ "SushiStall/Parts/gim_yatai_02", StallBody },
		// The stall weapons: a body, the arm that turns to its target and the muzzle.
		{ "SushiStall/Weapon/gim_heiki_non", StallWeapon },
		{ "SushiStall/Weapon/gim_heiki_gatling", StallWeapon },
		{ "SushiStall/Weapon/gim_heiki_laser", StallWeapon },
	};

	/// <summary>What every prefab in a folder carried.</summary>
	static readonly Dictionary<string, Action<GameObject>> s_cFolders = new Dictionary<string, Action<GameObject>>
	{
		// A character: its skeleton down to the wrists the weapons attach to, and a skinned mesh.
		{ "Chara/Model/1.0.0/", cObj =>
			{
				foreach (string strJoint in new[] { WeaponManager.c_strJointLeft, WeaponManager.c_strJointRight })
				{
					Transform cNode = cObj.transform;
					foreach (string strName in strJoint.Split('/'))
					{
						cNode = cNode.Find(strName) ?? Node(cNode.gameObject, strName, Vector3.zero).transform;
					}
				}
				GameObject cMesh = Node(cObj, "mesh", Vector3.zero);
				SkinnedMeshRenderer cSkin = cMesh.AddComponent<SkinnedMeshRenderer>();
				cSkin.sharedMesh = new Mesh { name = cObj.name, vertexCount = 500 };
				cSkin.sharedMaterial = new Material(Shader.Find("Chara")) { name = cObj.name };
			} },
		// A weapon: its mesh and the point its attack effects start from.
		{ "Weapon/Model/1.0.0/", cObj =>
			{
				Node(cObj, "null_effect", new Vector3(0f, 0f, 0.8f));
				cObj.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = cObj.name, vertexCount = 100 };
				cObj.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Weapon")) { name = cObj.name };
			} },
	};

	/// <summary>Adds what the prefab at that path carried to its placeholder.</summary>
	public static void OnPlaceholder(string strPath, GameObject cObj)
	{
		if (s_cTable.TryGetValue(strPath, out Action<GameObject> cSupply) || s_cFolders.TryGetValue(strPath.Substring(0, strPath.LastIndexOf('/') + 1), out cSupply))
		{
			cSupply(cObj);
		}
	}

	static void StallBody(GameObject cObj)
	{
		for (int i = 0; i < 4; i++)
		{
			Node(cObj, "seat" + i.ToString("00"), new Vector3(i - 1.5f, 0f, 1.2f));
		}
		Node(cObj, "weapon_front", new Vector3(0f, 1.5f, 1f));
		Node(cObj, "weapon_back", new Vector3(0f, 1.5f, -1f));
	}

	static void StallWeapon(GameObject cObj)
	{
		Node(Node(Node(cObj, "body", Vector3.zero), "arm", Vector3.zero), "effect", new Vector3(0f, 0f, 0.5f));
	}

	static void MapMesh(GameObject cObj)
	{
		GameObject cMesh = Node(cObj, "mesh", Vector3.zero);
		cMesh.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = cObj.name, vertexCount = 24 };
		cMesh.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("MapPart"));
	}

	/// <summary>An empty child at that local position.</summary>
	static GameObject Node(GameObject cParent, string strName, Vector3 vLocalPos)
	{
		var cChild = new GameObject(strName);
		cChild.transform.parent = cParent.transform;
		cChild.transform.localPosition = vLocalPos;
		return cChild;
	}

	/// <summary>A child with a model: a renderer with a material.</summary>
	static GameObject Model(GameObject cParent, string strName)
	{
		GameObject cChild = Node(cParent, strName, Vector3.zero);
		cChild.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find(strName));
		return cChild;
	}

	/// <summary>The Mesh Baker prefab that the map set and CharaManager held.</summary>
	public static GameObject BakerPrefab()
	{
		return Resources.Load<MB3_MeshBaker>("Map/MB3_MeshBaker").gameObject;
	}
}
