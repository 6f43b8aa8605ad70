/*
 * Keeps the current user's enemy collection object in a per-user bucket in step with game state.
 * OnPreCreate fills a new object from a default EnemyCollectionUsrd, and OnPostReceive maps a
 * received object back and stores it in GameParam.
 */
using UnityEngine;
using KiiCorp.Cloud.Storage;

/// <summary>
/// 敵コレクション
/// </summary>
public class KiiObjectSyncCollectionEnemy : KiiObjectSync
{
    /// <summary>
    /// A current user must exist at construction, because its ID becomes part of the object URI.
    /// </summary>
    public KiiObjectSyncCollectionEnemy()
    : base(KiiUtil.GetUriUS
    (
        KiiDefine.BN_US_COLLECTION_ENEMY
       ,KiiDefine.OI_COLLECTION_ENEMY
       ,KiiUser.CurrentUser.ID
    ) )
    {
    }

    protected override void OnPreCreate( KiiObject preCreateObj )
    {
        EnemyCollectionUsrd enemyUsrd = new EnemyCollectionUsrd();

        KiiObjectMapper.ToKiiObject( preCreateObj , enemyUsrd );
    }

    protected override void OnPostReceive( KiiObject recivedObj )
    {
        EnemyCollectionUsrd enemyUsrd = KiiUtil.ToObject<EnemyCollectionUsrd>( recivedObj );
        GameParam.SetEnemyCollectionUsrd( enemyUsrd );
    }
}
