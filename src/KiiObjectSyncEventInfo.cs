/*
 * Syncs the current user's event-info object. A new object gets the fields of a default
 * EventInfoUsrd, and a received one is mapped to EventInfoUsrd, with its ID and version, and
 * handed to GameParam.
 */
using UnityEngine;
using KiiCorp.Cloud.Storage;

/// <summary>
/// 開催イベント情報
/// </summary>
public class KiiObjectSyncEventInfo : KiiObjectSync
{
    public KiiObjectSyncEventInfo()
    : base(KiiUtil.GetUriUS
    (
        KiiDefine.BN_US_EVENT_INFO
       ,KiiDefine.OI_EVENT_INFO
       ,KiiUser.CurrentUser.ID
    ) )
    {
    }

    protected override void OnPreCreate( KiiObject preCreateObj )
    {
        EventInfoUsrd usrd = new EventInfoUsrd();

        KiiObjectMapper.ToKiiObject( preCreateObj , usrd );
    }

    protected override void OnPostReceive( KiiObject recivedObj )
    {
        EventInfoUsrd usrd = KiiUtil.ToObject<EventInfoUsrd>( recivedObj );
        GameParam.SetEventInfoUsrd( usrd );
    }
}
