/*
 * Loads one KiiObject by URI and hands it to the subclass through OnPostReceive. In create mode, a
 * 404 makes it build the object from OnPreCreate and save it, and that save's reply takes the same
 * path as a fetch. The callback and the create flag are per-instance fields set on each call, so a
 * second call before the first finishes replaces them.
 */
using System;
using KiiCorp.Cloud.Storage;

/// <summary>
/// KiiObject 1個のKii同期 (派生クラスが対象のURIと、ユーザデータへの反映を決める)
/// Sync はKiiから取得してOnPostReceiveに渡す
/// SyncOrCreate は無ければOnPreCreateで初期値を入れて作成(Save)し、それをOnPostReceiveに渡す
/// 結果はコールバックにEAPI_RESULTで返る
/// </summary>
public abstract class KiiObjectSync
{
	/// <summary>
	/// 見つからない時のHTTPステータス
	/// </summary>
	private const int			HTTP_NOT_FOUND		= 404;

	private readonly string		m_Uri;
	private bool				m_bCreate;
	private Action<EAPI_RESULT>	m_Callback;

	/// <summary>
	/// 対象KiiObjectのURI (KiiUtil.GetUriUS)
	/// </summary>
	protected KiiObjectSync( string uri )
	{
		m_Uri = uri;
	}

	/// <summary>
	/// Kiiから取得する
	/// </summary>
	public void Sync( Action<EAPI_RESULT> callback )
	{
		Refresh( callback, false );
	}

	/// <summary>
	/// Kiiから取得する。無ければ初期値で作成する
	/// </summary>
	public void SyncOrCreate( Action<EAPI_RESULT> callback )
	{
		Refresh( callback, true );
	}

	/// <summary>
	/// 新規作成(Save)前に初期値を入れる
	/// </summary>
	protected abstract void OnPreCreate( KiiObject preCreateObj );

	/// <summary>
	/// データが届いた後の処理 (ユーザデータに反映する)
	/// </summary>
	protected abstract void OnPostReceive( KiiObject recivedObj );

	private void Refresh( Action<EAPI_RESULT> callback, bool bCreate )
	{
		m_Callback	= callback;
		m_bCreate	= bCreate;
		KiiObject.CreateByUri( new Uri( m_Uri ) ).Refresh( CB_Refresh );
	}

	private void CB_Refresh( KiiObject obj, Exception e )
	{
		if( e != null )
		{
			// Clearing m_bCreate first means a failing Save reports its error instead of trying to
			// create again.
			if( m_bCreate && KiiUtil.GetCloudExceptionStatus( e ) == HTTP_NOT_FOUND )
			{
				// 無いので初期値で作成する。作成の結果は取得と同じに扱う
				m_bCreate	= false;
				obj			= KiiObject.CreateByUri( new Uri( m_Uri ) );
				OnPreCreate( obj );
				obj.Save( CB_Refresh );
				return;
			}
			FinishError( e );
			return;
		}

		OnPostReceive( obj );
		Finish( EAPI_RESULT.eSUCCESS_RANGE_MIN );
	}

	/// <summary>
	/// ステータスがあればサーバの返答(BAD REQUEST)、無ければ通信エラー
	/// </summary>
	private void FinishError( Exception e )
	{
		KiiUtil.LogError( "KiiObjectSync : Error[{0}] Uri[{1}]", e.ToString(), m_Uri );
		// A status above zero means the server answered, so it is reported as a bad request. No
		// status means the request never got a reply, so it is a network error.
		Finish( ( 0 < KiiUtil.GetCloudExceptionStatus( e ) ) ? EAPI_RESULT.eERR_BAD_REQUEST : EAPI_RESULT.eERR_NETWORK );
	}

	private void Finish( EAPI_RESULT result )
	{
		Action<EAPI_RESULT> callback = m_Callback;
		// The callback is cleared before it runs, so the callback may start another sync without
		// having its new callback wiped.
		m_Callback	= null;
		callback( result );
	}
}
