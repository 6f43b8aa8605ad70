/*
 * Reads the current user's present box into GameParam after pruning it on the server. When
 * constructed with isRecvPresent, KiiCmdRecvAllPresent runs first. State_LoadData pages through
 * presents whose deleteDate is 0, keyed by ID. State_DeleteInit sorts them oldest first and splits
 * off expired ones and those beyond a 200-item cap. The two delete states send these in batches of
 * DELETE_COUNT_MAX through KiiCmdDeletePresent, and State_Finish stores the kept presents. The
 * lists are instance fields shared across states, and a failed step ends the command with that
 * step's result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using KiiCorp.Cloud.Storage;
using UnityEngine;

public class KiiCmdLoadPresentBoxData : KiiCmdBase
{
	//-------------------------------------------------------------
	// 定数
	//-------------------------------------------------------------
	private const int	DELETE_COUNT_MAX				= 10;			//＜ ギフト削除の最大数

	//-------------------------------------------------------------
	// 変数宣言
	//-------------------------------------------------------------
	private KiiQueryResult<KiiObject> m_QueryResult = null;		// クエリリザルト
	/// <summary>
	/// Keyed by present ID, so a present seen on more than one page is kept once, as its latest
	/// copy.
	/// </summary>
	private Dictionary< string, PresentBoxUsrd >	m_RecvPresentList	= new Dictionary<string, PresentBoxUsrd>( 200 );	//＜ 受信したギフト情報
	private List<PresentBoxUsrd>		m_DelPresent_TimeOver		= new List<PresentBoxUsrd>(200);					//＜ 削除するギフト:時間切れ
	private List<PresentBoxUsrd>		m_DelPresent_CapacityOver	= new List<PresentBoxUsrd>(200);					//＜ 削除するギフト:容量超過
	/// <summary>
	/// Presents kept after both pruning passes; State_DeleteInit sets it and State_Finish reads it.
	/// </summary>
	private List<PresentBoxUsrd>		m_GetPresent				= null;												//＜ 取得したギフト
	/// <summary>
	/// Size of the batch in flight, used to remove exactly that many entries from the front of the
	/// delete list.
	/// </summary>
	private int							m_DeleteCount				= 0;												//＜ 削除試行数
	private bool						m_IsRecvPresent;																//＜ ギフトを受信するかどうかのフラグ
	private KiiCmdDeletePresent			m_CmdDeletePresent			= null;												//＜ ギフト削除コマンド
	private KiiCmdBase					m_Cmd						= null;
	private Exception					m_ResultException			= null;												//＜ 結果の例外

	public KiiCmdLoadPresentBoxData( bool isRecvPresent )
	{
		m_IsRecvPresent = isRecvPresent;
	}
	
	//-------------------------------------------------------------
	// 実行
	//-------------------------------------------------------------
	public override void Call()
	{
		if( m_IsRecvPresent )
		{
			m_Fsm.ChangeState( this.State_RecvAllPresent );		//＜ 全ギフトの受信
		}
		else
		{
			m_Fsm.ChangeState( this.State_LoadData );
		}

	}

	/// <summary>
	/// 全ギフトの受信
	/// </summary>
	/// <param name="sig">Signal.</param>
	private void State_RecvAllPresent( int sig )
	{
		switch( sig )
		{
		case FSM.SIG_ENTER:		// 開始
		{
			m_Cmd = new KiiCmdRecvAllPresent();
			m_Cmd.Call();
		}
		break;

		case FSM.SIG_EXIT:		// 終了
		{
			m_Cmd = null;
		}
		break;

		case FSM.SIGNAL_UPDATE:		// 更新
		{
			// The sub-command is advanced on this command's update signal and polled until
			// GetResult returns a result.
			m_Cmd.Update();

			APIResult ret = m_Cmd.GetResult();
			if( ret != null )
			{
				// Loading starts only after receiving all presents succeeded; a failure ends the
				// command with the sub-command's result unchanged.
				if( true == KiiUtil.IsServerCodeSuccess( ret.m_eApiResult ) )
				{
					m_Fsm.ChangeState( this.State_LoadData );
				} else {
					FinishCommand( ret );
				}
			}
		}
		break;
		}
	}
	
	/// <summary>
	/// プレゼントデータ読み込みステート
	/// </summary>
	/// <param name='sig'>
	/// Signal
	/// </param>
	private void State_LoadData(int sig)
	{
		switch(sig){
		case FSM.SIG_ENTER:
			{
				this.m_ResultException = null;
				// Both the stored presents and the ID map are emptied so a reload starts from
				// nothing.
				GameParam.ClearPresentBox();								//＜ プレゼント情報の消去
				m_RecvPresentList.Clear();

				KiiBucket			presentBox	= KiiUser.CurrentUser.Bucket( KiiDefine.BN_US_USER_PRESENTBOX_TBL );
				KiiQuery allQuery	= new KiiQuery( KiiClause.Equals("deleteDate", 0 ));		// deleteDate = 0の条件
				presentBox.Query(allQuery, CB_LoadData);			// 非同期処理
			}
			break;
		case FSM.SIG_EXIT:
			this.m_QueryResult = null;							// リザルトは不要な為、Nullを入れとく				
			break;
		case SIG_FINISH_OP:					// 処理完了
			{
				this.m_ResultException = null;
				this.m_QueryResult.GetNextQueryResult(this.CB_LoadData);	// 次のリストを取りに行く
			}
			break;
		case FSM.SIG_ONERROR:
			// Finishes with the exception saved by CB_LoadData; it is cleared before each query so
			// an earlier one is not reported.
			FinishCommand(CreateResult(this.m_ResultException) );		// ギフト受信エラー
			break;
		case SIG_FINISH_CREATE:						// 作成完了
			{
				m_Fsm.ChangeState( this.State_DeleteInit );
			}
			break;
		}
	}

	/// <summary>
	/// ギフト削除準備ステート
	/// </summary>
	/// <param name="sig"></param>
	private void State_DeleteInit( int sig )
	{
		switch( sig )
		{
		case FSM.SIG_ENTER:
		{
			List<PresentBoxUsrd>		presentList		= new List<PresentBoxUsrd>( m_RecvPresentList.Values );	// ギフトをリストに変換
			m_RecvPresentList.Clear();																				// もういらない
			
			// Oldest first, so both pruning passes pick the oldest presents.
			presentList.Sort( PresentBoxUsrdSortComp_SendDateLess );												// 送信日時が古い順に
			
			// 時間切れチェック
			long			limitDate	= GameParam.GetServerTime();								// 現在時刻
			// The cutoff is now minus 604800, that is seven days of seconds. For example, a now of
			// 1000000 gives 395200, so a limited present sent at 395199 counts as expired.
			limitDate -= 7 * 24 * 60 * 60;		// 7日以上は削除

			foreach( PresentBoxUsrd present in presentList )
			{
				// Presents with openLimit false are never pruned, either by age or by capacity.
				if( present.openLimit == false ){
					continue;			//!< 無期限で消えない物はパス
				}
				
				if( present.sendDate < limitDate )
				{
					m_DelPresent_TimeOver.Add( present );
				}
			}

			// 時間切れギフトを削除
			foreach( PresentBoxUsrd present in m_DelPresent_TimeOver )
			{
				// Expired presents are removed before counting, so they do not count toward the
				// cap.
				presentList.Remove( present );
			}

			// 容量超過チェック(先に古くなった物を消す)
			int deleteCapacityOverCount = Mathf.Max( presentList.Count - 200, 0 );

			// The count is how far the box is over 200: 215 remaining gives 15, while 180 gives 0
			// and the loop stops at once. If fewer presents than that have openLimit set, fewer
			// are removed and the box can stay above 200.
			for( int i = 0; i < presentList.Count; ++i )
			{
				if( deleteCapacityOverCount <= 0 ){
					break;		// 今回の容量超過分は満たした
				}

				if( presentList[i].openLimit == false ){
					continue;			//!< 無期限で消えない物はパス
				}

				m_DelPresent_CapacityOver.Add( presentList[i] );
				--deleteCapacityOverCount;			// あと何回消せばいいの？
			}

			// 容量オーバーギフトをリストから除外
			foreach( PresentBoxUsrd present in m_DelPresent_CapacityOver )
			{
				presentList.Remove( present );
			}

			// What remains is the kept set; it is stored in GameParam only after both delete lists
			// have been sent.
			m_GetPresent				= presentList;
			m_Fsm.ChangeState( this.State_DeleteTimeOver );
		}
		break;
		}
	}

	/// <summary>
	/// 削除: 時間切れ
	/// </summary>
	/// <param name="sig"></param>
	private void State_DeleteTimeOver( int sig )
	{
		// Expired presents are deleted first, then the capacity overflow, then State_Finish runs.
		InnerState_Delete( sig, m_DelPresent_TimeOver, EGIFT_DELETE_REASON.TIME_OVER, this.State_DeleteCapacity );

	}

	/// <summary>
	/// 削除: 容量オーバー
	/// </summary>
	/// <param name="sig"></param>
	private void State_DeleteCapacity( int sig )
	{
		InnerState_Delete( sig, m_DelPresent_CapacityOver, EGIFT_DELETE_REASON.CAPACITY_OVER, this.State_Finish );

	}

	/// <summary>
	/// 処理終了
	/// </summary>
	/// <param name="sig"></param>
	private void State_Finish( int sig )
	{
		switch( sig )
		{
		case FSM.SIG_ENTER:		// 開始
		{
			// Only the kept presents are stored; the box in GameParam was cleared when loading
			// began.
			foreach( PresentBoxUsrd present in m_GetPresent )
			{
				GameParam.SetPresentBox( present );
			}

			FinishCommand(CreateResult(EAPI_RESULT.eSUCCESS_RANGE_MIN ) );		// 正常結果
		}
		break;
		}
	}


	#region ステートヘルパー関数

	/// <summary>
	/// 削除ヘルパー
	/// </summary>
	/// <param name="sig"></param>
	/// <param name="orgList"></param>
	/// <param name="eDeleteReason"></param>
	/// <param name="nextState"></param>
	private void InnerState_Delete( int sig, List<PresentBoxUsrd> orgList, EGIFT_DELETE_REASON eDeleteReason, FSM.StateFunction nextState)
	{
		switch( sig )
		{
		case FSM.SIG_ENTER:
		{
			// An empty list, whether at the start or once every batch has gone, moves straight to
			// nextState.
			if( orgList.Count <= 0 )
			{
				m_Fsm.ChangeState( nextState );		// 次のステートへ
				return;
			}

			List<PresentBoxUsrd>		deleteList	= new List<PresentBoxUsrd>( DELETE_COUNT_MAX );					//!< 削除ギフトリスト(10件)

			// Takes at most DELETE_COUNT_MAX entries from the front; 23 items give batches of 10,
			// 10 and 3.
			for( int i = 0; i < DELETE_COUNT_MAX; ++i )	// 削除リスト拡張　
			{
				if( i >= orgList.Count ){
					break;		// もう終わっちゃった
				}
				deleteList.Add( orgList[i] );
			}
			m_DeleteCount			= deleteList.Count;				// 削除試行回数記録
			
			// 削除リクエストを飛ばす
			m_CmdDeletePresent		= new KiiCmdDeletePresent( deleteList.ToArray(), eDeleteReason );
			m_CmdDeletePresent.Call();
		}
		break;
			
		case FSM.SIG_EXIT:		// 終了
			m_DeleteCount = 0;
			break;
			
		case FSM.SIGNAL_UPDATE:
		{
			m_CmdDeletePresent.Update(); // コマンドを進める
			
			APIResult ret = m_CmdDeletePresent.GetResult();
			if( ret != null )
			{
				// orgList is the shared field list itself, so this shrinks m_DelPresent_TimeOver
				// or m_DelPresent_CapacityOver directly.
				orgList.RemoveRange( 0, m_DeleteCount );				// 削除成功しようが失敗しようが、削除処理に駆り出されたので削除する

				if( ret.m_eApiResult == EAPI_RESULT.eSUCCESS_RANGE_MIN )
				{
					// Changing to the current state again lets the enter branch take the next
					// batch from the shortened list; once it is empty, the enter branch moves on
					// to nextState.
					m_Fsm.ChangeState( m_Fsm.CurrentState );			// 削除に成功したので継続
				}
				else
				{
					// A failed batch ends the command: the remaining batches are not sent and
					// State_Finish does not store the presents.
					FinishCommand( ret );								// 削除失敗
				}
			}
		}
		break;
		}
	}

	#endregion
	
	#region PresentBox内で使うSortComp
	/// <summary>
	/// PresentBoxを送信日時が早い順にソートするデリゲート
	/// </summary>
	/// <param name="lhs"></param>
	/// <param name="rhs"></param>
	/// <returns></returns>
	private int PresentBoxUsrdSortComp_SendDateLess(PresentBoxUsrd lhs, PresentBoxUsrd rhs)
	{
		// The sign of the difference is returned rather than a cast of it, so a large long gap
		// cannot overflow int.
		long			time	= lhs.sendDate - rhs.sendDate;
		
		if( time > 0 )
		{
			return	1;		// lhsが遅い日時なので後ろに
		}

		if( time < 0 )
		{
			return	-1;		// lhsが早いので前に
		}

		return	 0;			// 日時が同じ（処理系依存）
	}

	#endregion

	#region コールバック
	/// <summary>
	/// プレゼントデータ読込コールバック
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
		{													// エラー発生時
			this.LogError ("CB_LoadData: Result[Fail] Exception[{0}]", e);		// エラー結果
			this.m_ResultException = e;
			this.m_Fsm.Dispatch (FSM.SIG_ONERROR);								// エラー結果
		}
		else
		{												// 成功時
			this.m_QueryResult = result;							// リザルトのリスト
			foreach( KiiObject obj in result)
			{											// オブジェクトをすべて取得
				PresentBoxUsrd		present	= KiiUtil.ToObject<PresentBoxUsrd>(obj);
				// A later page's copy replaces an earlier one with the same ID.
				if( m_RecvPresentList.ContainsKey( present.ID ) )
				{
					m_RecvPresentList[ present.ID ] = present;
				}
				else
				{
					m_RecvPresentList.Add( present.ID, present );
				}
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
	#endregion
}
