// Stand-in for Mesh Baker (MB3_MeshBaker, MB3_TextureBaker, MB3_MeshCombiner, MB2_TextureBakeResults,
// MB_MultiMaterial), used by CombineMeshSet, CombineMultiMeshSet and CharaManager. It combines
// nothing and builds no atlas: the source objects keep their meshes and renderers. It only holds
// what the code sets and gives back what the code reads: after Apply the combiner's result object
// exists, with one child whose SkinnedMeshRenderer is the target renderer, drawing with the result materials.
using System.Collections.Generic;
using UnityEngine;

public class MB2_TextureBakeResults : ScriptableObject
{
	public Material[] materials;
	public MB_MultiMaterial[] resultMaterials;
	public Rect[] prefabUVRects;
	public bool doMultiMaterial;
	public Material resultMaterial;
}

public class MB_MultiMaterial
{
	public Material combinedMaterial;
	public List<Material> sourceMaterials = new List<Material>();
}

public class MB3_MeshCombiner
{
	public delegate void GenerateUV2Delegate(Mesh mesh);

	public GameObject resultSceneObject { get; set; }
	public Renderer targetRenderer { get; set; }
}

public class MB3_MeshBakerRoot : MonoBehaviour
{
	List<GameObject> m_objsToCombine = new List<GameObject>();

	public MB2_TextureBakeResults textureBakeResults { get; set; }

	/// <summary>The list itself, which callers fill.</summary>
	public virtual List<GameObject> GetObjectsToCombine() { return m_objsToCombine; }
}

public class MB3_MeshBakerCommon : MB3_MeshBakerRoot
{
	MB3_MeshCombiner m_meshCombiner = new MB3_MeshCombiner();

	public MB3_MeshCombiner meshCombiner { get { return m_meshCombiner; } }

	public void ClearMesh() { }

	public void DestroyMesh() { }

	/// <summary>Accepts the lists; nothing is merged and the source renderers stay as they are.</summary>
	public bool AddDeleteGameObjects(GameObject[] gos, GameObject[] deleteGOs, bool disableRendererInSource)
	{
		return true;
	}

	/// <summary>Makes the result object (a child of the baker) with one child carrying the target renderer, once;
	/// the target renderer draws with the bake results' materials.</summary>
	public void Apply(MB3_MeshCombiner.GenerateUV2Delegate uv2GenerationMethod = null)
	{
		if (m_meshCombiner.resultSceneObject == null)
		{
			var result = new GameObject("CombinedMesh-" + name);
			result.transform.parent = transform;
			var mesh = new GameObject(name + "-mesh");
			mesh.transform.parent = result.transform;
			m_meshCombiner.targetRenderer = mesh.AddComponent<SkinnedMeshRenderer>();
			m_meshCombiner.resultSceneObject = result;
		}
		MB2_TextureBakeResults r = textureBakeResults;
		if (r != null)
			m_meshCombiner.targetRenderer.sharedMaterials = r.doMultiMaterial
				? System.Array.ConvertAll(r.resultMaterials, m => m.combinedMaterial) : new[] { r.resultMaterial };
	}
}

public class MB3_MeshBaker : MB3_MeshBakerCommon
{
}

public class MB3_TextureBaker : MB3_MeshBakerRoot
{
	public Material resultMaterial;

	/// <summary>Builds no atlas; gives back the results object it holds.</summary>
	public MB2_TextureBakeResults CreateAtlases() { return textureBakeResults; }
}
