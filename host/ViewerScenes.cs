using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// What the debug viewers' scenes held in their inspectors, set before the viewer wakes.
/// </summary>
public static class ViewerScenes
{
	public static void BeforeAwake(Component cComp)
	{
		if (cComp is MapViewer cViewer)
		{
			// The map viewer's prefabs: the random generator, the part set (each part list holds one
			// part, a mesh with a material) and the map set with its Mesh Baker; the minimap board is a plane.
			cViewer.m_cMapGeneratorPrefab = Resources.Load<MapGeneratorRandom>("Map/MapGeneratorRandom").gameObject;
			GameObject cPart = (GameObject)Resources.Load("Map/MapPart");
			cPart.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = "MapPart", vertexCount = 24 };
			cPart.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("MapPart"));
			MapPartData cPartData = Resources.Load<MapPartData>("Map/MapPartData");
			cViewer.m_cPartDataPrefab = cPartData.gameObject;
			foreach (FieldInfo cField in typeof(MapPartData).GetFields())
			{
				if (cField.FieldType == typeof(List<GameObject>))
				{
					((List<GameObject>)cField.GetValue(cPartData)).Add(cPart);
				}
			}
			CombineMultiMeshSet cMapSet = Resources.Load<CombineMultiMeshSet>("Map/CombineMultiMeshSet");
			cMapSet.m_cMeshBakerPrefab = Resources.Load<MB3_MeshBaker>("Map/MB3_MeshBaker").gameObject;
			cViewer.m_cMapSetPrefab = cMapSet.gameObject;
			cViewer.m_cMiniMapBoard.AddComponent<MeshRenderer>();
		}
	}
}
