/*
 * Static helpers around the Kii Cloud SDK: building and parsing object URIs, mapping KiiObjects
 * into Usrd records with their ID and version, calling server code and turning its reply into an
 * EAPI_RESULT, classifying those results, and logging. The sync classes build their URIs with
 * GetUriUS and read received objects through ToObject. CallServerCode is asynchronous and reports
 * only through its callback.
 */
using UnityEngine;
using System;
using KiiCorp.Cloud.Storage;
using JsonOrg;

/// <summary>
/// Kii用便利メソッド
/// </summary>
public static class KiiUtil 
{
    /// <summary>
    /// キーユーザーのIDを取得
    /// </summary>
    public static string GetKiiUserID()
    {
        // Kiiの初期化されていない場合
        if( string.IsNullOrEmpty( Kii.AppId ) )
        {
            // Both failure cases return an empty string rather than null.
            return string.Empty;
        }
        // Kiiユーザーが生成されていない場合
        if( KiiUser.CurrentUser == null )
        {
            return string.Empty;
        }
        return KiiUser.CurrentUser.ID;
    }
    
    /// <summary>
    /// 文字列のURIを作成(ASResource)
    /// </summary>
    public static string GetUriAS( string bucketName , string objectID )
    {
        return string.Format( "kiicloud://buckets/{0}/objects/{1}" , bucketName , objectID );
    }
    /// <summary>
    /// 文字列のURIを作成(GSResource)
    /// </summary>
    public static string GetUriGS( string bucketName , string objectID , string groupID )
    {
        return string.Format( "kiicloud://groups/{0}/buckets/{1}/objects/{2}" , groupID , bucketName , objectID );
    }
    /// <summary>
    /// 文字列のURIを作成(USResource)
    /// </summary>
    public static string GetUriUS( string bucketName , string objectID , string userID )
    {
        return string.Format( "kiicloud://users/{0}/buckets/{1}/objects/{2}" , userID , bucketName , objectID );
    }

    /// <summary>
    /// KiiObjectの_IDの取得
    /// </summary>
    public static string GetKiiObjectID( KiiObject obj )
    {
        string uri = obj.Uri.ToString( );
        return GetKiiObjectID( uri );
    }
    /// <summary>
    /// URIから_IDを取得
    /// </summary>
    public static string GetKiiObjectID( string uri )
    {
        // Takes everything after the last slash, so the URI above yields "o". A string without any
        // slash has LastIndexOf -1, so it starts at 0 and is returned whole.
        return uri.Substring( uri.LastIndexOf( '/' ) + 1 );
    }
    /// <summary>
    /// KiiObjectをUsrdに変換(_IDの取得)
    /// </summary>
    public static T ToObject<T>( KiiObject kiiObj )
    {
        // Any T is accepted. Only types deriving from KiiUsrd get ID and Version filled in; others
        // are returned as mapped.
        T obj = KiiObjectMapper.ToObject<T>( kiiObj );
        if( obj != null )
        {
            KiiUsrd usrdObj = obj as KiiUsrd;
            if( usrdObj != null )
            {
                usrdObj.ID = KiiUtil.GetKiiObjectID( kiiObj );
                // Version comes from the "_version" field, with 1 as the fallback when it is
                // absent.
                usrdObj.Version = kiiObj.GetInt( "_version" , 1 );
            }
        }
        return obj;
    }
    
    /// <summary>
    /// Yields the Status of a CloudException, and 0 for null or any other exception type.
    /// </summary>
    public static int GetCloudExceptionStatus( Exception e )
    {
        CloudException cloudException = e as CloudException;
        if( cloudException == null )
        {
            return 0;
        }
        return cloudException.Status;
    }

    /// <summary>
    /// ServerCode用呼び出し
    /// </summary>
    public static void CallServerCode<SendT,RecvT>( string entryName , SendT sendObj , System.Action<EAPI_RESULT,RecvT> resultCallback ) 
            where SendT : KiiServerCodeDto.SendBase
            where RecvT : KiiServerCodeDto.RecvBase
    {
        //Argument作成
        string serializedArg = JsonUtil.Serialize( sendObj );
        // The request goes through JSON text into a JsonObject, because the server-code argument
        // is built from a JsonObject.
        JsonObject jobj = new JsonObject( serializedArg );
        KiiServerCodeEntryArgument argument = KiiServerCodeEntryArgument.NewArgument( jobj );
        
        //ServerCode呼び出し
        KiiServerCodeEntry entry = Kii.ServerCodeEntry( entryName );
        // Execute is asynchronous. This lambda runs later with the entry, argument, execution
        // result and exception, and sorts the outcome into a transport failure (eERR_NETWORK), a
        // missing or unreadable reply (eERR_BAD_REQUEST), or the code the server returned.
        entry.Execute( argument , ( en , arg , exec , ex ) =>
        {
            try
            {
                //Exceptionがあるかどうか
                if( ex != null )
                {
                    CloudException cloudEx = ex as CloudException;
                    if( cloudEx != null )
                    {
                        //Cloud Exception
                        KiiUtil.LogError( "KiiUtil.CallServerCode : Cloud Exception Error[{0}] Status[{1}] Body[{2}]" , cloudEx.ToString( ) , cloudEx.Status , cloudEx.Body );
                    }
                    else
                    {
                        //Exception
                        KiiUtil.LogError( "KiiUtil.CallServerCode : Exception Error[{0}]" , ex.ToString( ) );
                    }
                    //通信ができなかった場合はエラーを返す
                    resultCallback( EAPI_RESULT.eERR_NETWORK , null );
                    return;
                }
                
                //Nullチェック
                if( exec == null || exec.ReturnedValue == null )
                {
                    KiiUtil.LogError( "KiiUtil.CallServerCode : ReturnedValue" );
                    resultCallback( EAPI_RESULT.eERR_NETWORK , null );
                    return;
                }

                // The reply is read as a JSON string under the "returnedValue" key, and an empty
                // string means there was no reply.
                string json = exec.ReturnedValue.OptString( "returnedValue" ,string.Empty );
                if( string.IsNullOrEmpty( json ) )
                {
                    //ReturnValueはなし
                    resultCallback( EAPI_RESULT.eERR_BAD_REQUEST , null );
                    return;
                }

                //ReturnValueからデシリアライズ
                RecvT recvObj = JsonUtil.Deserialize<RecvT>( json );
                if( recvObj  != null )
                {
                    //コード返却
                    EAPI_RESULT ret = GetServerCodeResult( recvObj.code );
                    resultCallback( ret , recvObj );
                }
                else
                {
                    //デシリアライズに失敗した場合はBAD REQUESTを返す
                    KiiUtil.LogError( "KiiUtil.CallServerCode : Json Deserialize Error[{0}]" , json );
                    resultCallback( EAPI_RESULT.eERR_BAD_REQUEST , null );
                }
                // Drops the lambda's reference to the caller's delegate once a result has been
                // delivered.
                resultCallback = null;
            }
            catch( Exception unknownEx )
            {
                //想定外の例外はBAD REQUESTを返す
                KiiUtil.LogError( "KiiUtil.CallServerCode : Unknown Exception[{0}]" , unknownEx.ToString( ) );
                // Exceptions thrown while parsing or mapping the reply end here and are reported
                // as eERR_BAD_REQUEST.
                resultCallback( EAPI_RESULT.eERR_BAD_REQUEST , null );
                resultCallback = null;
            }
        } );
    }

    /// <summary>
    /// サーバーコードで返却されたコードの情報取得
    /// @param Int code
    ///     サーバコードから返却されたint値
    /// </summary>
    public static EAPI_RESULT GetServerCodeResult( int code )
    {
        // Checks the raw int against the declared EAPI_RESULT values, so an unknown server code
        // never becomes an undeclared enum value.
        if( EnumUtil.IsDefinedValue( typeof( EAPI_RESULT ) , code ) )
        {
            return ( EAPI_RESULT )code;
        }
        return EAPI_RESULT.eERR_UNKNOWN;
    }
    
    /// <summary>
    /// サーバーコードで返却されたコードが成功かどうか判別する
    /// @param EAPI_RESULT result
    ///     判定したいEAPI_RESULT値
    /// </summary>
    public static bool IsServerCodeSuccess( EAPI_RESULT result )
    {
        // Success is the inclusive range 1000 to 1999: 1000 and 1999 pass, while 999 and 2000 do
        // not.
        if( ( int )result >= 1000 )
        {
            if( ( int )result <= 1999 )
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Kii側が現在使用不能かどうか
    /// </summary>
    public static bool IsServerCodeUnavailable( EAPI_RESULT result )
    {
        return result == EAPI_RESULT.eSYS_SERVICE_UNAVAILABLE 
            || result == EAPI_RESULT.eKII_SERVICE_UNAVAILABLE;
    }
    /// <summary>
    /// 不正なバージョンかどうか
    /// </summary>
    public static bool IsServerCodeInvalidVersion( EAPI_RESULT result )
    {
        return result == EAPI_RESULT.eAP_INVALID_VERSION
            || result == EAPI_RESULT.eKII_INVALID_VERSION;
    }

    public static EPLATFORM_TYPE GetPurchasePlatform()
    {
        // Returns eANDROID on every platform, without inspecting the running device.
        return EPLATFORM_TYPE.eANDROID;
    }

    /// <summary>
    /// Conditional("DEBUG") removes calls to this method from builds without DEBUG defined, and the
    /// body is empty anyway. These messages are never output, unlike LogError, which always goes
    /// through LogFormat.
    /// </summary>
    [System.Diagnostics.Conditional("DEBUG")]
    public static void Log( string format , params object[] args )
    {
    }
    [System.Diagnostics.Conditional("DEBUG")]
    public static void LogWarning( string format , params object[] args )
    {
    }
    public static void LogError ( string format , params object[] args )
    {
        LogFormat( LogType.Error , format , args );
    }
    public static void LogFormat( LogType type , string format , params object[] args )
    {
        // string.Format throws FormatException when the format refers to more arguments than were
        // passed, so format and args must match.
        string output = string.Format( format , args );
        switch( type )
        {
            // Any LogType other than Warning and Error, including Log, Assert and Exception, goes
            // to Debug.Log. Placing the default label first does not affect matching.
            default: Debug.Log( output ); break;
            case LogType.Warning: Debug.LogWarning( output ); break;
            case LogType.Error  : Debug.LogError(output) ; break ;
        }
    }
}
