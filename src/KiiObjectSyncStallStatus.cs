/*
 * Syncs the current user's stall status object. A new object is filled from a StallStatusUsrd as
 * its constructor leaves it, and a received object is mapped back, with its ID and version, into
 * GameParam.
 */
using UnityEngine;
using KiiCorp.Cloud.Storage;

/// <summary>
/// 屋台状態
/// </summary>
public class KiiObjectSyncStallStatus : KiiObjectSync
{
    public KiiObjectSyncStallStatus( )
    : base( KiiUtil.GetUriUS
    (
             KiiDefine.BN_US_STALL_STATUS
            ,KiiDefine.OI_STALL_STATUS
            ,KiiUser.CurrentUser.ID
    ) )
    {

    }

    protected override void OnPreCreate( KiiObject preCreateObj )
    {
        //作成直後の初期値設定
        StallStatusUsrd stallStatus = new StallStatusUsrd( );

        // Whatever defaults the StallStatusUsrd constructor sets become the object's initial
        // values.
        KiiObjectMapper.ToKiiObject( preCreateObj , stallStatus );
    }

    protected override void OnPostReceive( KiiObject recivedObj )
    {
        StallStatusUsrd stallStatus = KiiUtil.ToObject<StallStatusUsrd>( recivedObj );
        GameParam.SetStallStatusUsrd( stallStatus );
    }
}
