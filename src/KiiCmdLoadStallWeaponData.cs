/*
 * Loads every stall weapon of the current user into GameParam, page by page, and creates the
 * default one when none exists. State_LoadData queries the whole bucket. CB_LoadData registers
 * each page and dispatches SIG_FINISH_OP for the next page or SIG_FINISH_CREATE at the end. An
 * empty result leads to State_Create, which syncs or creates a weapon numbered
 * DEFAULT_EQUIP_STALL_WEAPON and finishes with the code CB_Create stored.
 */
using System;
using KiiCorp.Cloud.Storage;

public class KiiCmdLoadStallWeaponData : KiiCmdBase
{
	//-------------------------------------------------------------
	// 変数宣言
	//-------------------------------------------------------------
	private KiiQueryResult<KiiObject> m_QueryResult = null;		// クエリリザルト
	private KiiObjectSync m_ObjSync = null;
	private Exception m_ResultException;
	private EAPI_RESULT m_eResult = EAPI_RESULT.eSUCCESS_RANGE_MIN;
	
	//-------------------------------------------------------------
	// 実行
	//-------------------------------------------------------------
	public override void Call()
	{
		m_Fsm.ChangeState( this.State_LoadData );
	}
	
	/// <summary>
	/// 屋台武器読み込みステート
	/// </summary>
	/// <param name='sig'>
	/// Signal
	/// </param>
	private void State_LoadData(int sig)
	{
		switch(sig){
		case FSM.SIG_ENTER:
			{
				// Cleared so that any error reported later comes from this query and not from an
				// earlier run.
				this.m_ResultException = null;
				// Local weapons are cleared first, so the count checked at the end reflects only
				// this load.
				GameParam.ClearStallWeapon();
				KiiBucket stallWeaponHd = KiiUser.CurrentUser.Bucket(KiiDefine.BN_US_STALL_WEAPON);			
				KiiQuery allQuery = new KiiQuery();		// すべてが検索条件
				stallWeaponHd.Query(allQuery, CB_LoadData);			// 非同期処理
			}
			break;
		case FSM.SIG_EXIT:
			this.m_QueryResult = null;							// リザルトは不要な為、Nullを入れとく				
			break;
		case SIG_FINISH_OP:					// 処理完了
			this.m_ResultException = null;
			// Fetches the next page from the result CB_LoadData stored; a failure on any page ends
			// in the error branch.
			this.m_QueryResult.GetNextQueryResult(this.CB_LoadData);	// 次のリストを取りに行く
			break;
		case FSM.SIG_ONERROR:
			// Reports the exception saved by CB_LoadData.
			FinishCommand(CreateResult(this.m_ResultException) );		// 屋台武器のロードの失敗エラー
			break;
		case SIG_FINISH_CREATE:						// 作成完了
			// Zero weapons after the last page means none exist yet, so the default weapon is
			// created.
			if( GameParam.GetStallWeaponList().Count > 0 ){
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
				// 屋台武器の作成
				this.m_ObjSync = new KiiObjectSyncStallWeapon((int)CommonDefine.DEFAULT_EQUIP_STALL_WEAPON);
				this.m_ObjSync.SyncOrCreate( this.CB_Create );
			}
			break;
		case FSM.SIG_ONERROR:
		// Both signals finish with m_eResult, which CB_Create set to the success or failure code.
		case SIG_FINISH_CREATE:
			FinishCommand(CreateResult(m_eResult));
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
			// Saved before the dispatch so the error branch can report it.
			this.m_ResultException = e;
			this.LogError ("CB_LoadData: Result[Fail] Exception[{0}]",e);	// エラー結果
			this.m_Fsm.Dispatch (FSM.SIG_ONERROR);								// エラー結果
		}
		else
		{												// 成功時
			this.m_QueryResult = result;								// リザルトのリスト
			foreach (KiiObject obj in result)
			{											// オブジェクトをすべて取得
				this.RegisterObject (obj);					// 設定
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
		// Each KiiObject is converted to StallWeaponUsrd and passed to GameParam one at a time.
		StallWeaponUsrd stallweapon = KiiUtil.ToObject<StallWeaponUsrd>(obj);
		GameParam.SetStallWeapon(stallweapon);
	}
}
