/*
 * Groups every child mesh by its shared material into separate baker instances and combines each
 * group. Four lists kept in step share one index per group: the baker object, its source objects,
 * its material and its running vertex count. ExecCombineMeshSet calls AssignBakeObject for each
 * child mesh, then bakes each group. The Delete methods then strip the source meshes in different
 * ways. SetMeshView, GetBakeResultMesh and SetAmbientColorForMap act on the baked groups or their
 * materials afterwards.
 */
using UnityEngine;

/// <summary>
/// シーンのメッシュ結合 データを保存＆ゲーム起動時は再構築に使用
/// </summary>
public class CombineMultiMeshSet : MonoBehaviour
{
	/// <summary>
	/// Vertex limit checked before a mesh joins a group, so a group may pass it by one mesh's
	/// count.
	/// </summary>
	private const int COMBINE_VERTEX_MAX = 60000;

	public GameObject m_cMeshBakerPrefab;  //!< MeshBakerのﾌﾟﾚﾌｧﾌﾞ
	private System.Collections.Generic.List<GameObject> m_acMeshBakerObject = new System.Collections.Generic.List<GameObject>(8);  //!< 最終的に残していたりするオブジェクト(マージ)

	// ベイク物体管理
	private System.Collections.Generic.List<System.Collections.Generic.List<GameObject>> m_acBakeObject = new System.Collections.Generic.List<System.Collections.Generic.List<GameObject>>(8);
	private System.Collections.Generic.List<Material> m_acBakeMaterial = new System.Collections.Generic.List<Material>(8);
	private System.Collections.Generic.List<int> m_anBakeVertex = new System.Collections.Generic.List<int>(8);

	/// <summary>
	/// Start
	/// </summary>
	void Start()
	{
		// Only this component is disabled; the object and its children stay active.
		enabled = false;
	}

	/// <summary>
	/// 無効状態に（使用されなくなった？）
	/// </summary>
	public void OnDestroy()
	{
		// baker破棄
		for (int i = 0, l = m_acMeshBakerObject.Count; i < l; i++) {
			GameObject.Destroy(m_acMeshBakerObject[i]);
		}
		m_acMeshBakerObject.Clear();
		m_acMeshBakerObject = null;
	}

	/// <summary>
	/// Arrange part 
	/// </summary>
	public void ExecCombineMeshSet()
	{
		//全てのメッシュを整理（Bunkaを含む）
		MeshFilter[] aMeshFilter = GetComponentsInChildren<MeshFilter>();
		
		// 物体ごとにマッピング
		for (int i = 0, l = aMeshFilter.Length; i < l; i++) {
			AssignBakeObject(aMeshFilter[i]);
		}

		//結合作業要員を登録
		MB3_MeshBaker meshBaker = null;
		// Index i matches the same group in all four parallel lists.
		for (int i = 0, l = m_acMeshBakerObject.Count; i < l; i++) {
			//MeshBakerとの連携
			meshBaker = m_acMeshBakerObject[i].GetComponent<MB3_MeshBaker>();

			//掃除
			meshBaker.ClearMesh();
			
			//multimatのオブジェクじゃないけど、専用bakerだとmulti貼り合わせが起こらないので、あえて１つでmultiにする。
			meshBaker.textureBakeResults = ScriptableObject.CreateInstance<MB2_TextureBakeResults>();
			// One material with a UV rect covering the whole texture (0,0 to 1,1) keeps the
			// meshes' original UVs, so no atlas is built.
			meshBaker.textureBakeResults.materials = new Material[1];
			meshBaker.textureBakeResults.materials[0] = m_acBakeMaterial[i];
			meshBaker.textureBakeResults.resultMaterial = m_acBakeMaterial[i];//もしかしたらIDが違ってるからエディタ再生すると見えないのかも
			meshBaker.textureBakeResults.doMultiMaterial = false;	// なのでfalseで強引に多重マテリアル化NG
			meshBaker.textureBakeResults.prefabUVRects = new Rect[1];
			meshBaker.textureBakeResults.prefabUVRects[0] = new Rect(0.0f, 0.0f, 1.0f, 1.0f);
			

			//MeshBakerで結合
			meshBaker.AddDeleteGameObjects(m_acBakeObject[i].ToArray(), null, true);
			meshBaker.Apply(null);
		}
	}

	/// <summary>
	/// マップ用のオブジェクト削除
	/// </summary>
	public void DeleteChildrenForMap()
	{
		//全てのメッシュを整理（Bunkaを含む）
		MeshFilter[] aMeshFilter = GetComponentsInChildren<MeshFilter>();
		GameObject cParent = null;
		Collider cColl = null;
		
		// 物体ごとにマッピング
		for (int i = 0, l = aMeshFilter.Length; i < l; i++) {
			Transform cParentTransform = aMeshFilter[i].gameObject.transform.parent;
			cParent = (null != cParentTransform) ? cParentTransform.gameObject : null;
			// If the parent has no Collider, the whole parent with its children goes. Otherwise
			// only the mesh object goes, and the collider stays. Destroy is deferred, so the array
			// stays valid for the rest of the loop.
			if(null != cParent) {
				cColl = cParent.GetComponent<Collider>();
				if(null == cColl) {
					GameObject.Destroy(cParent);
				}
				else {
					GameObject.Destroy(aMeshFilter[i].gameObject);
				}
			}
			else {
				GameObject.Destroy(aMeshFilter[i].gameObject);
			}
		}
	}

	/// <summary>
	/// マップ用の明るさ設定
	/// </summary>
	public void SetAmbientColorForMap(ref Color cColor)
	{
		for (int i = 0, l = m_acBakeMaterial.Count; i < l; i++ ) {
			// These are shared materials, so every renderer using one of them gets the new colour.
			m_acBakeMaterial[i].SetColor("_AmbColor", cColor);
		}
	}

	/// <summary>
	/// プレイヤー達用のオブジェクト削除(Colliderある単体ﾓﾃﾞﾙはBakeしない)
	/// </summary>
	public void DeleteChildrenForObject()
	{
		GameObject cObject = null;
		Collider cColl = null;
		MeshFilter[] aMeshFilter = GetComponentsInChildren<MeshFilter>();
		for (int i = 0, l = aMeshFilter.Length; i < l; i++) {
			cObject = aMeshFilter[i].gameObject;
			cColl = cObject.GetComponent<Collider>();
			// Objects with a Collider lose only their MeshFilter and MeshRenderer, so they stay as
			// collision-only objects.
			if (null== cColl) {
				GameObject.Destroy(cObject);
			}
			else {
				GameObject.Destroy(aMeshFilter[i]);
				GameObject.Destroy(cObject.GetComponent<MeshRenderer>());
			}
		}
	}

	/// <summary>
	/// GeoGimmick用のオブジェクト削除
	/// </summary>
	public void DeleteChildrenForGeoGimmick()
	{
		//全てのメッシュを整理（Bunkaを含む）
		MeshFilter[] aMeshFilter = GetComponentsInChildren<MeshFilter>();
		GameObject cObject = null;

		for (int i = 0, l = aMeshFilter.Length; i < l; i++) {
			cObject = aMeshFilter[i].gameObject;
			GameObject.Destroy(cObject);
		}
	}
	/// <summary>
	/// ベイク物体割り当て
	/// </summary>
	public void AssignBakeObject(MeshFilter cBakeMesh)
	{
		GameObject cBakeObject = cBakeMesh.gameObject;
		// Objects without a renderer or shared material are left out of every group.
		if(null == cBakeObject || null == cBakeObject.renderer || null == cBakeObject.renderer.sharedMaterial) {
			return;
		}
		Material cBakeMaterial = cBakeObject.renderer.sharedMaterial;

		// 物体に合うbakerを検索
		int i = 0;
		int l = m_acMeshBakerObject.Count;
		
		bool bFind = false;
		for (i = 0; i < l; i++) {
			// The first group with the same material and fewer than 60000 vertices wins. For
			// example, a group at 59000 takes a 5000-vertex mesh and reaches 64000. The next mesh
			// with that material then starts a new group.
			if(m_acBakeMaterial[i] == cBakeMaterial && m_anBakeVertex[i] < COMBINE_VERTEX_MAX) {
				bFind = true;
				break;
			}
		}

		if(bFind) {
			m_acBakeObject[i].Add(cBakeObject);
			m_anBakeVertex[i] += cBakeMesh.sharedMesh.vertexCount;
		}
		else {
			//見つからなければ新規作成
			GameObject cBakerObject = (GameObject)Instantiate(m_cMeshBakerPrefab, GlobalParam.vZero, GlobalParam.qIdentity);

			m_acBakeObject.Add(new System.Collections.Generic.List<GameObject>());
			// When no match is found the loop ends with i equal to the old count, which is the
			// index of the list just added.
			m_acBakeObject[i].Add(cBakeObject);
			m_acBakeMaterial.Add(cBakeMaterial);

			m_acMeshBakerObject.Add(cBakerObject);
			m_anBakeVertex.Add(cBakeMesh.sharedMesh.vertexCount);
		}
	}

	/// <summary>
	/// ベイク結果から１つ目のメッシュを返す
	/// </summary>
	public GameObject GetBakeResultMesh()
	{
		GameObject cBakerMesh = null;
		if (null != m_acMeshBakerObject[0]) {
			MB3_MeshBaker cMeshBaker = m_acMeshBakerObject[0].GetComponent<MB3_MeshBaker>();
			// Expects ExecCombineMeshSet to have run, and returns the first child of group 0's
			// result object.
			cBakerMesh = cMeshBaker.meshCombiner.resultSceneObject.transform.GetChild(0).gameObject;
		}

		return cBakerMesh;
	}

	/// <summary>
	/// メッシュ表示/非表示
	/// </summary>
	public void SetMeshView(bool bView)
	{
		// OnDestroy sets the list to null, which this check covers.
		if (null!=m_acMeshBakerObject) {
			GameObject cBakerMesh = null;
			MB3_MeshBaker cMeshBaker = null;
			for (int i = 0, l = m_acMeshBakerObject.Count; i < l; i++) {
				cMeshBaker = m_acMeshBakerObject[i].GetComponent<MB3_MeshBaker>();
				if (null != cMeshBaker) {
					cBakerMesh = cMeshBaker.meshCombiner.resultSceneObject.transform.GetChild(0).gameObject;
					if(null != cBakerMesh && null != cBakerMesh.renderer) {
						cBakerMesh.renderer.enabled = bView;
					}
				}
			}
		}
	}
}
