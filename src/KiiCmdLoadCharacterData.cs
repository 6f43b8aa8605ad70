/*
 * Loads every object in the current user's character bucket into GameParam, page by page, and
 * creates one when none exists. State_LoadData starts the query. CB_LoadData registers each page
 * and signals the state machine to fetch the next page or to finish. When the finished load holds
 * no characters, State_Create runs KiiObjectSyncCharacter, and its callback decides the command's
 * result. m_QueryResult carries the last page from the callback to the next-page request.
 */
using System;
using KiiCorp.Cloud.Storage;

public class KiiCmdLoadCharacterData : KiiCmdBase
{
	//-------------------------------------------------------------
	// 変数宣言
	//-------------------------------------------------------------
	private KiiQueryResult<KiiObject> m_QueryResult = null;		// クエリリザルト
	private KiiObjectSync m_ObjSync = null;
	private EAPI_RESULT m_eResult = EAPI_RESULT.eSUCCESS_RANGE_MIN;
	
	//-------------------------------------------------------------
	// 実行
	//-------------------------------------------------------------
	public override void Call()
	{
		m_Fsm.ChangeState( this.State_LoadData );
	}
	
	/// <summary>
	/// キャラクターデータ読み込みステート
	/// </summary>
	/// <param name='sig'>
	/// Signal
	/// </param>
	private void State_LoadData(int sig)
	{
		switch(sig){
		case FSM.SIG_ENTER:
			{
				// The local list is emptied first, so the pages only add to an empty set and the
				// count checked at the end reflects this load alone.
				GameParam.ClearCharacter();
				KiiBucket charHd = KiiUser.CurrentUser.Bucket(KiiDefine.BN_US_CHARACTER);			
				KiiQuery allQuery = new KiiQuery();		// すべてが検索条件
				charHd.Query(allQuery, CB_LoadData);			// 非同期処理
			}
			break;
		case FSM.SIG_EXIT:
			this.m_QueryResult = null;							// リザルトは不要な為、Nullを入れとく				
			break;
		case SIG_FINISH_OP:					// 処理完了
			// Uses the page that CB_LoadData stored; this signal is only dispatched after a page
			// with HasNext was kept.
			this.m_QueryResult.GetNextQueryResult(this.CB_LoadData);	// 次のリストを取りに行く
			break;
		case FSM.SIG_ONERROR:
			// A query failure on the first page or on any later page ends the command as a network
			// error.
			FinishCommand(CreateResult(EAPI_RESULT.eERR_NETWORK ) );		// ネットワークエラー
			break;
		case SIG_FINISH_CREATE:						// 作成完了
			int nNum = GameParam.GetCharacterCount();
			// Zero characters after the last page means the user has none yet, so one is created
			// instead of finishing.
			if( nNum > 0 ){
				FinishCommand(CreateResult(EAPI_RESULT.eSUCCESS_RANGE_MIN ) );		
			}else{
				this.m_Fsm.ChangeState( this.State_Create );	// 作成開始へ
			}
			break;
		}
	}
	
	private void State_Create(int sig)
	{
		switch( sig )
		{
		case FSM.SIG_ENTER:
			{
				this.m_eResult = EAPI_RESULT.eSUCCESS_RANGE_MIN;
				// Builds the sync for a single character with argument 1; CB_Create reports back
				// when it is done.
				this.m_ObjSync = new KiiObjectSyncCharacter(1);
				this.m_ObjSync.SyncOrCreate( this.CB_Create );
			}
			break;
		case FSM.SIG_ONERROR:
			// m_eResult holds the failing code that CB_Create stored before it dispatched the
			// error.
			FinishCommand(CreateResult(m_eResult));
			break;
		case SIG_FINISH_CREATE:
			FinishCommand(CreateResult(EAPI_RESULT.eSUCCESS_RANGE_MIN));
			break;
		}
	}


	#region コールバック
	/// <summary>
	/// Cbs the load data.
	/// </summary>
	/// <param name='result'>
	/// クエリリザルト
	/// </param>
	/// <param name='e'>
	/// エラー情報
	/// </param>
	private void CB_LoadData(KiiQueryResult<KiiObject> result, Exception e)
	{
		if (e != null)
		{									// エラー発生時
			this.LogError ("CB_LoadData: Result[Fail] Exception[{0}]",e);	// エラー結果
			this.m_Fsm.Dispatch (FSM.SIG_ONERROR);								// エラー結果
		}
		else
		{												// 成功時
			this.m_QueryResult = result;								// リザルトのリスト
			foreach (KiiObject obj in result)
			{											// オブジェクトをすべて取得
				this.RegisterObject (obj);						// 設定		
			}
			
			if (result.HasNext == true)
			{											// 次がある場合
				this.LogError("CB_LoadData: Result[Continue]");
				this.m_Fsm.Dispatch (SIG_FINISH_OP);							// 処理結果
			}
			else
			{											// 次がない場合
				m_Fsm.Dispatch(SIG_FINISH_CREATE);								// 正常結果
			}
		}
	}
	
	
	private void CB_Create(EAPI_RESULT result)
	{
		// Stored before dispatching so the error branch of State_Create can report this exact
		// code.
		m_eResult = result;
		
		if( KiiUtil.IsServerCodeSuccess(result) ){
			m_Fsm.Dispatch(SIG_FINISH_CREATE);								// 正常結果
		}
		else{
			this.LogError("CB_Create: Result[Fail] Code[{0}]", result);	// エラー結果
			m_Fsm.Dispatch( FSM.SIG_ONERROR );
		}
	}
	#endregion
	

	
	
	//-------------------------------------------------------------
	// その他
	//-------------------------------------------------------------
	private void RegisterObject(KiiObject obj)
	{
		// Each KiiObject is converted to CharacterUsrd and handed to GameParam one at a time.
		CharacterUsrd character = KiiUtil.ToObject<CharacterUsrd>(obj);
		GameParam.SetCharacter(character);
	}

}
