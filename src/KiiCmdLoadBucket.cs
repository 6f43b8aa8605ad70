/*
 * Loads every object in one bucket of the current user through a small state machine, paging
 * through query results and handing each object to the subclass. Call enters State_LoadData, which
 * runs an unfiltered query. The callback registers that page's objects and dispatches a next,
 * complete or failed signal back into the same state. There the next page is fetched, or the
 * command finishes with the last API result.
 */
using System;
using KiiCorp.Cloud.Storage;

public abstract class KiiCmdLoadBucket : KiiCmdBase
{
	/// <summary>
	/// These custom signals share one switch with the FSM's enter and exit signals, so their values
	/// must stay distinct from those.
	/// </summary>
	private const int SIG_LOAD_NEXT     = 4;
	private const int SIG_LOAD_COMPLETE = 1;
	private const int SIG_LOAD_FAILED   = 2;

	/// <summary>
	/// バケット名
	/// </summary>
	private readonly string m_BucketName = string.Empty;

	private EAPI_RESULT m_eResult = EAPI_RESULT.eSUCCESS_RANGE_MIN;
	private KiiQueryResult<KiiObject> m_QueryResult;

	protected KiiCmdLoadBucket( string bucketName )
	{
		m_BucketName = bucketName;
	}

	public override void Call()
	{
		m_Fsm.ChangeState( State_LoadData );
	}

	private void State_LoadData( int sig )
	{
		switch( sig )
		{
		case (int)FSM.eSIGNAL.eENTER:
			m_eResult = EAPI_RESULT.eSUCCESS_RANGE_MIN;
			InitGameData();
			KiiCorp.Cloud.Storage.KiiBucket bucket = KiiUser.CurrentUser.Bucket( m_BucketName );
			KiiQuery query = new KiiQuery();
			bucket.Query( query , CB_LoadData );
			break;
		case (int)FSM.eSIGNAL.eEXIT:
			m_QueryResult = null;
			break;
		case SIG_LOAD_NEXT:
			m_eResult = EAPI_RESULT.eSUCCESS_RANGE_MIN;
			m_QueryResult.GetNextQueryResult( CB_LoadData );
			break;
		case SIG_LOAD_COMPLETE:
		case SIG_LOAD_FAILED:
			FinishCommand( CreateResult( m_eResult ) );
			break;
		}
	}

	void CB_LoadData( KiiQueryResult<KiiObject> result, Exception e )
	{
		m_eResult = GetApiResultEnum( e );

		if( e != null )
		{
			LogError( "CB_LoadData: Result[Fail] Exception[{0}]", e );
			m_Fsm.Dispatch( SIG_LOAD_FAILED );
			return;
		}

		m_QueryResult = result;

		foreach( KiiObject obj in result )
		{
			RegisterObject( obj );
		}
		
		if( result.HasNext )
		{
			LogError( "CB_LoadData: Result[Continue]" );
			m_Fsm.Dispatch( SIG_LOAD_NEXT );
			return;
		}

		m_Fsm.Dispatch( SIG_LOAD_COMPLETE );
	}

	protected abstract void InitGameData();
	protected abstract void RegisterObject( KiiObject obj );
}
