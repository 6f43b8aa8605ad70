/*
 * Runs one asynchronous server command per instance through its own FSM. A subclass's Call enters
 * its first state, and the owner calls Update to send the update signal to that state. Callbacks
 * report outcomes back into the states as signals. A state ends the command through FinishCommand,
 * which stores an APIResult and clears the FSM state. Static helpers turn exceptions or result
 * codes into APIResult objects, and LogError prefixes each message with the concrete class name.
 */
using UnityEngine;
using System;
using System.Diagnostics;

public abstract class KiiCmdBase
{
	// API成功
	protected const int SIGNAL_API_SUCCESS = 1;

	// API失敗
	protected const int SIGNAL_API_FAIL = 2;
	
	// API失敗(リソースが見つからない)
	protected const int SIGNAL_API_NOT_FOUND = 3;

	// API成功(処理を継続する)
	protected const int SIGNAL_API_CONTINUE = 4;

	// 作成完了
	protected const int SIG_FINISH_CREATE = 5;

	// 処理完了
	protected const int SIG_FINISH_OP = 6;

	/// <summary>
	/// Each command owns its FSM: subclasses switch state functions with ChangeState and feed
	/// callback outcomes in with Dispatch.
	/// </summary>
	protected FSM			m_Fsm			= new FSM();

	/// <summary>
	/// Stays null until FinishCommand runs, and ClearResult sets it back to null, so a non-null
	/// value marks a finished command.
	/// </summary>
	private APIResult		m_Result;

	//----------------------------------------------------------
	//----------------------------------------------------------
	//----------------------------------------------------------

	public abstract void Call();

	public void Update()
	{
		m_Fsm.Dispatch( FSM.SIGNAL_UPDATE );
	}

	public APIResult GetResult()
	{
		return m_Result;
	}

	public void ClearResult()
	{
		m_Result = null;
	}

	//----------------------------------------------------------
	//----------------------------------------------------------
	//----------------------------------------------------------

	protected void FinishCommand( APIResult result )
	{
		m_Result = result;
		m_Fsm.ChangeState( null );
	}

	//----------------------------------------------------------
	//----------------------------------------------------------
	//----------------------------------------------------------

	protected static EAPI_RESULT GetApiResultEnum( Exception e )
	{
		// A null exception maps to eSUCCESS_RANGE_MIN, which these commands use as the plain
		// success value. A positive status such as 404 maps to eERR_BAD_REQUEST, and zero or below
		// maps to eERR_NETWORK.
		if ( e == null )
		{
			// エラーはなし
			return EAPI_RESULT.eSUCCESS_RANGE_MIN;
		}

		// ステータスコードを取得
		int statusCode = KiiUtil.GetCloudExceptionStatus( e );
		if ( 0 < statusCode )
		{
			// ステータスコードがある場合
			return EAPI_RESULT.eERR_BAD_REQUEST;
		}

		// ネットワーク状態が悪い場合
		return EAPI_RESULT.eERR_NETWORK;
	}

	protected static APIResult CreateResult( EAPI_RESULT eResult )
	{
		return new APIResult() { m_eApiResult = eResult };
	}

	protected static T CreateResult<T>( EAPI_RESULT eResult ) where T : APIResult, new()
	{
		// The new() constraint guarantees a parameterless constructor, so CreateInstance builds T
		// the same way new T() would.
		T result = (T)Activator.CreateInstance(typeof(T));
 		result.m_eApiResult = eResult;
		return result;
	}

	protected static APIResult CreateResult( Exception e )
	{
		return CreateResult( GetApiResultEnum(e) );
	}

	protected static T CreateResult<T>( Exception e ) where T : APIResult, new()
	{
		return CreateResult<T>( GetApiResultEnum(e) );
	}

	//----------------------------------------------------------
	//----------------------------------------------------------
	//----------------------------------------------------------
	
	[Conditional("KIICMD_LOG_ENABLE")]
	protected void Log( string format, params object[] args )
	{
	}
	
	/// <summary>
	/// Calls to this method and to Log are removed at compile time unless KIICMD_LOG_ENABLE is
	/// defined; LogError is always compiled in.
	/// </summary>
	[Conditional("KIICMD_LOG_ENABLE")]
	protected void LogWarning( string format, params object[] args )
	{
	}
	
	protected void LogError( string format, params object[] args )
	{
		InnerLog( LogType.Error, format, args );
	}

	private void InnerLog( LogType type, string format, params object[] args )
	{
		// The class name is left-aligned in a 40-character field, so KiiCmdGetAppUser (16
		// characters) gets 24 padding spaces before the colon. A format string with unmatched
		// braces throws FormatException.
		string text = string.Format( "{0,-40} : ",GetType().FullName );
		text += string.Format( format, args );

		switch( type )
		{
		case LogType.Error:
			UnityEngine.Debug.LogError( text );
			break;
			
		case LogType.Exception:
		case LogType.Log:
		default:
			UnityEngine.Debug.Log( text );
			break;
			
		case LogType.Warning:
			UnityEngine.Debug.LogWarning( text );
			break;
		}
	}
}
