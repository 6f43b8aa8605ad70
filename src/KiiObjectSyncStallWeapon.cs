/*
 * Syncs one stall weapon object in the current user's weapon bucket. It is addressed either by a
 * master ID, which also seeds the new object's stallWeaponID, or by an existing object ID.
 * Received objects go to GameParam.SetStallWeapon.
 */
using UnityEngine;
using KiiCorp.Cloud.Storage;

/// <summary>
/// 屋台ウェポン
/// </summary>
public class KiiObjectSyncStallWeapon : KiiObjectSync
{
    /// <summary>
    /// Set only by the master-ID constructor. With the object-ID constructor it stays 0, so
    /// OnPreCreate would then write stallWeaponID 0.
    /// </summary>
    private int m_MstID;

    /// <summary>
    /// The object ID is the prefix with the master ID appended; for example, mstID 7 gives the
    /// prefix followed by "7".
    /// </summary>
    public KiiObjectSyncStallWeapon( int mstID )
    : base( KiiUtil.GetUriUS
    (
             KiiDefine.BN_US_STALL_WEAPON
            ,KiiDefine.OI_PREFIX_STALL_WEAPON + mstID
            ,KiiUser.CurrentUser.ID
    ) )
    {
        m_MstID = mstID;
    }

    public KiiObjectSyncStallWeapon( string kiiObjId )
    : base( KiiUtil.GetUriUS
    (
            KiiDefine.BN_US_STALL_WEAPON
        ,kiiObjId
        ,KiiUser.CurrentUser.ID
    ) )
    {
    }

    protected override void OnPreCreate( KiiObject preCreateObj )
    {
        StallWeaponUsrd stallWeaponUsrd = new StallWeaponUsrd( );
        stallWeaponUsrd.stallWeaponID = m_MstID;
        KiiObjectMapper.ToKiiObject( preCreateObj , stallWeaponUsrd );
    }
    
    protected override void OnPostReceive( KiiObject recivedObj )
    {
        StallWeaponUsrd stallWeaponUsrd = KiiUtil.ToObject<StallWeaponUsrd>( recivedObj );
        GameParam.SetStallWeapon( stallWeaponUsrd );
    }
}
