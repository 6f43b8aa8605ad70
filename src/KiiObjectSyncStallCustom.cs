/*
 * Syncs the current user's stall customization object. Before creation it builds a StallCustomUsrd
 * with default flags for unlocked and owned parts, paints and weapons, then maps it into the
 * object. A received object is mapped back and stored in GameParam.
 */
using UnityEngine;
using KiiCorp.Cloud.Storage;

/// <summary>
/// 屋台カスタマイズ
/// </summary>
public class KiiObjectSyncStallCustom : KiiObjectSync 
{
    public KiiObjectSyncStallCustom( )
    :base( KiiUtil.GetUriUS
    (
             KiiDefine.BN_US_STALL_CUSTOM
            ,KiiDefine.OI_STALL_CUSTOM
            ,KiiUser.CurrentUser.ID
    ) )
    {
    }

    protected override void OnPreCreate( KiiObject preCreateObj )
    {
        //作成直後はデフォルト値で初期化する
        StallCustomUsrd cutomObj = new StallCustomUsrd( );

        // Each listed default part ID is used as a bit index. unlockStallType marks parts as
        // unlocked, while stallTypeFlags below marks the ones already owned.
        for( int i = 0 ; i < CommonDefine.DEFAULT_UNLOCK_STALL_PATRS.Length ; ++i )
        {
            BitFlagUtil.Set( cutomObj.unlockStallType , (int)CommonDefine.DEFAULT_UNLOCK_STALL_PATRS[i] , true );
        }
        for( int i = 0 ; i < CommonDefine.DEFAULT_OWNED_STALL_PATRS.Length ; ++i )
        {
            BitFlagUtil.Set( cutomObj.stallTypeFlags , (int)CommonDefine.DEFAULT_OWNED_STALL_PATRS[i] , true );
        }
        // Bits 0 through 29 of unlockStallPaint are set unconditionally, independent of any
        // default list.
        for( int i = 0 ; i < 30 ; ++i )
        {
            BitFlagUtil.Set( cutomObj.unlockStallPaint , i , true );
        }
        for( int i = 0 ; i < CommonDefine.DEFAULT_OWNED_STALL_COLOR.Length ; ++i )
        {
            // Unlike the other lists, these entries are passed as bit indices without a cast.
            BitFlagUtil.Set( cutomObj.stallPaintFlags , CommonDefine.DEFAULT_OWNED_STALL_COLOR[i] , true );
        }
        for( int i = 0 ; i < CommonDefine.DEFAULT_UNLOCK_STALL_WEAPON.Length ; ++i )
        {
            BitFlagUtil.Set( cutomObj.unlockStallWeapon , (int)CommonDefine.DEFAULT_UNLOCK_STALL_WEAPON[i] , true );
        }
        // Mapping runs last, so every flag set above is carried into the object being created.
        KiiObjectMapper.ToKiiObject( preCreateObj , cutomObj );
    }

    protected override void OnPostReceive( KiiObject recivedObj )
    {
        StallCustomUsrd stallCustom = KiiUtil.ToObject<StallCustomUsrd>( recivedObj );
        GameParam.SetStallCustomUsrd( stallCustom );
    }
}
