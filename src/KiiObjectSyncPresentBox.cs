/*
 * Syncs one present-box entry, addressed by the given object ID in the current user's bucket.
 * Nothing is written into a new object, and each received entry is either stored in or removed
 * from GameParam.
 */
using KiiCorp.Cloud.Storage;

/// <summary>
/// プレゼントボックス
/// </summary>
public class KiiObjectSyncPresentBox : KiiObjectSync
{
    public KiiObjectSyncPresentBox( string kiiObjId )
    : base( KiiUtil.GetUriUS( KiiDefine.BN_US_USER_PRESENTBOX_TBL , kiiObjId , KiiUser.CurrentUser.ID ) )
    {
    }

    protected override void OnPreCreate( KiiObject preCreateObj )
    {
    }

    protected override void OnPostReceive( KiiObject recivedObj )
    {
        var presentBox = KiiUtil.ToObject<PresentBoxUsrd>( recivedObj );
        // A deleteDate of zero marks a live entry to store. Any other value removes the entry
        // whose ID comes from the object's URI.
        if( presentBox.deleteDate == 0L )
        {
            GameParam.SetPresentBox( presentBox );
        }
        else
        {
            GameParam.RemovePesentBox( presentBox.ID );
        }
    }
}
