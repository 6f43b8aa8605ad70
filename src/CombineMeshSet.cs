/*
 * Combines every mesh under this object into one mesh with a texture atlas, using a baker instance
 * made from a prefab. ExecCombineMeshSet creates that instance on first use, feeds it all child
 * meshes and this object's material, then builds the atlas and the combined mesh. Start
 * deactivates the object, which runs OnDisable and destroys the baker instance.
 */
using UnityEngine;

/// <summary>
/// シーンのメッシュ結合 データを保存＆ゲーム起動時は再構築に使用
/// </summary>
public class CombineMeshSet : MonoBehaviour
{
    public GameObject m_cMeshBakerPrefab;  //!< MeshBakerのﾌﾟﾚﾌｧﾌﾞ
    private GameObject m_cMeshBakerObject = null;  //!< 最終的に残していたりするオブジェクト(マージ)
    private MB3_MeshBaker m_cMeshBaker;    //!< 上2つの参照
    private MB3_TextureBaker m_cTextureBaker;

    /// <summary>
    /// Start
    /// </summary>
    void Start()
    {
        gameObject.SetActive(false);        // 実行時は結合作業したらもう使わないのでオフにする
    }
    /// <summary>
    /// 無効状態に（使用されなくなった？）
    /// </summary>
    public void OnDisable()
    {
        // Nulling the field after destroying it makes the next ExecCombineMeshSet create a fresh
        // baker instance from the prefab.
        GameObject.Destroy(m_cMeshBakerObject);
        m_cMeshBakerObject = null;
    }
    /// <summary>
    /// Arrange part 
    /// </summary>
    public void ExecCombineMeshSet()
    {
        //MB3_MeshCombinerSingle で試してみてもうまくいかなかった（ライトマップの位置があっておらず露出してた）ので、
        //やっぱり普通は使わないだろうけどTile対応してるMB3_MeshBakerを使います

        //初回のみ作成
        if (m_cMeshBakerObject == null)
        {
            //Prefabと一致する親のインスタンスを作る
            m_cMeshBakerObject = (GameObject)Instantiate(m_cMeshBakerPrefab, GlobalParam.vZero, GlobalParam.qIdentity);

            //管理オブジェクトの参照を持っておく
            m_cMeshBaker = m_cMeshBakerObject.GetComponent<MB3_MeshBaker>();
            m_cTextureBaker = m_cMeshBakerObject.GetComponent<MB3_TextureBaker>();
        }

        //全てのメッシュを整理（Bunkaを含む）
        MeshFilter[] aMeshFilter = GetComponentsInChildren<MeshFilter>();
        
        //結合対象のobjectの管理
        System.Collections.Generic.List<GameObject> acMergeObject = m_cTextureBaker.GetObjectsToCombine();

        //結合作業要員を登録
        for (int i = 0; i < aMeshFilter.Length; i++)
        {
            // Filters without a mesh are skipped and never reach the combine list.
            if (!aMeshFilter[i].sharedMesh)
            {
                continue;
            }

            // Objects go into the list the texture baker returns, so the atlas step sees them.
            acMergeObject.Add(aMeshFilter[i].gameObject);
        }

        //マテリアル
        Material cMaterial = renderer.sharedMaterial;
        // A new bake-results asset is created on every call, so one call's atlas data is never
        // reused by the next.
        m_cTextureBaker.textureBakeResults = ScriptableObject.CreateInstance<MB2_TextureBakeResults>();
        m_cTextureBaker.resultMaterial = new Material(cMaterial);   //新しく新規作成した方が複製元の影響受けないから良いかな、と

        //テクスチャの生成（Atlasづくり）
        m_cTextureBaker.CreateAtlases();

        //掃除
        m_cMeshBaker.ClearMesh();

        //MeshBakerで結合
        m_cMeshBaker.textureBakeResults = m_cTextureBaker.textureBakeResults;           //連携
        // Passing null as the delete list makes this call add objects only.
        m_cMeshBaker.AddDeleteGameObjects(acMergeObject.ToArray(), null, true);
        m_cMeshBaker.Apply(null);

        //完成！！
    }
}
