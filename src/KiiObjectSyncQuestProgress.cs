/*
 * Syncs the current user's quest-progress object. Creation seeds it with a default
 * QuestProgressUsrd, and each received object is mapped back, with its ID and version, and stored
 * through GameParam.SetQuestProgressUsrd.
 */
using UnityEngine;
using KiiCorp.Cloud.Storage;

public class KiiObjectSyncQuestProgress : KiiObjectSync
{
    public KiiObjectSyncQuestProgress()
    : base( KiiUtil.GetUriUS( KiiDefine.BN_US_QUEST_PROGRESS , KiiDefine.OI_QUEST_PROGRESS , KiiUser.CurrentUser.ID ) )
    {
    }

    protected override void OnPreCreate( KiiObject preCreateObj )
    {
        QuestProgressUsrd questProg = new QuestProgressUsrd();
        KiiObjectMapper.ToKiiObject( preCreateObj , questProg );
    }

    protected override void OnPostReceive( KiiObject recivedObj )
    {
        QuestProgressUsrd questProg = KiiUtil.ToObject<QuestProgressUsrd>( recivedObj );
        GameParam.SetQuestProgressUsrd( questProg );
    }
}
