/*
 * Keeps the current user's sushi collection object in a per-user bucket in step with game state.
 * OnPreCreate fills a new object from a default SushiCollectionUsrd, and OnPostReceive maps a
 * received object back and stores it in GameParam.
 */
using UnityEngine;
using KiiCorp.Cloud.Storage;

/// <summary>
/// 寿司コレクション
/// </summary>
public class KiiObjectSyncCollectionSushi : KiiObjectSync
{
    /// <summary>
    /// The URI is fixed at construction from the current user's ID, so this object cannot follow a
    /// later user change.
    /// </summary>
    public KiiObjectSyncCollectionSushi()
    : base(KiiUtil.GetUriUS
    (
        KiiDefine.BN_US_COLLECTION_SUSHI
       ,KiiDefine.OI_COLLECTION_SUSHI
       ,KiiUser.CurrentUser.ID
    ) )
    {
    }

    protected override void OnPreCreate( KiiObject preCreateObj )
    {
        SushiCollectionUsrd sushiUsrd = new SushiCollectionUsrd();

        KiiObjectMapper.ToKiiObject( preCreateObj , sushiUsrd );
    }

    protected override void OnPostReceive( KiiObject recivedObj )
    {
        SushiCollectionUsrd sushiUsrd = KiiUtil.ToObject<SushiCollectionUsrd>( recivedObj );
        GameParam.SetSushiCollectionUsrd( sushiUsrd );
    }
}
