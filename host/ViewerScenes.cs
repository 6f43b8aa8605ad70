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
			// The map viewer's prefabs: the random generator, the part set and the map set (see Prefabs);
			// the minimap board is a plane.
			cViewer.m_cMapGeneratorPrefab = Resources.Load<MapGeneratorRandom>("Map/MapGeneratorRandom").gameObject;
			cViewer.m_cPartDataPrefab = (GameObject)Resources.Load("Map/MapPartData");
			cViewer.m_cMapSetPrefab = (GameObject)Resources.Load("Map/1.0.0/MapSet");
			cViewer.m_cMiniMapBoard.AddComponent<MeshRenderer>();
		}
	}
}
