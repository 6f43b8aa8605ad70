/*
 * Commands for opening and deleting gift-box presents, running the paid-point purchase flow with
 * the server and the app store, recovering unfinished purchases, fetching information and flushing
 * queued operations. Each command's Call moves its state machine to a first state. On SIG_ENTER
 * that state starts a server call or a StoreManager request, and the callback records the result
 * and dispatches a success or fail signal back to the same state, which then calls FinishCommand.
 * Composite commands create inner commands, drive them with Update on the update signal and finish
 * once GetResult returns non-null. Subclasses of KiiCmdOpExec only build a list of versioned
 * update operations in CreateSendDto from the values GameParam holds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// ------------------------------------------------------------------------------------------------
/// プレゼントを開く
/// ------------------------------------------------------------------------------------------------
public class KiiCmdOpenPresent : KiiCmdBase
{
	/// プレゼントボックスデータ
	private PresentBoxUsrd	m_PresentBoxUsrd	= null;

	/// プレゼント開封コマンド
	private KiiCmdBase		m_OpenCmd			= null;


	/// コンストラクタ
	/// prarm	presentObjectID	プレゼントObjectのID
	public KiiCmdOpenPresent( string presentObjectID )
	{
		// The present is looked up once, at construction. If it is not found, both fields stay
		// null, and entering the state finishes with eERR_BAD_REQUEST before any inner command
		// runs.
		PresentBoxUsrd	presentBoxUsrd	= GameParam.GetPresentBox( presentObjectID );
		if( presentBoxUsrd != null )
		{
			m_PresentBoxUsrd	= presentBoxUsrd;

			// 課金プレゼントはサーバで
			if( presentBoxUsrd.presentType == EGIFT_TYPE.PAID_POINT ||
				presentBoxUsrd.presentType == EGIFT_TYPE.PAID_POINT_FREE )
			{
				// Both paid-point gift types go to the server-side command, whose callback writes
				// the returned paid-point balances into GameParam.
				m_OpenCmd	= new KiiCmdOpenPresentServer( presentObjectID );
			}
			else
			{
				// Every other type becomes a client-built operation list. That command accepts
				// only game money and the two boost types and returns bad request for anything
				// else.
				m_OpenCmd	= new KiiCmdOpenPresentClient( presentObjectID );
			}
		}
	}

	public override void Call()
	{
		m_Fsm.ChangeState( State_OpenPresent );
	}

	private void State_OpenPresent( int sig )
	{
		switch ( sig )
		{
			case FSM.SIG_ENTER:
			{
				if ( m_PresentBoxUsrd == null )
				{
					// A null present means the lookup in the constructor failed, so there is
					// nothing to open.
					FinishCommand( CreateResult( EAPI_RESULT.eERR_BAD_REQUEST ) );
					break;
				}
				// プレゼントの期限切れチェック
				long		serverTime	= GameParam.GetServerTime();
				// The cutoff is the server time minus 604800. For example, with a server time of
				// 1000000 the cutoff is 395200, so a present with openLimit and a sendDate of
				// 395199 is rejected as timed over.
				long		timeOver	= 604800L;
				serverTime	-= timeOver;
				// Presents without openLimit never expire here. The check runs before either inner
				// command is called, so an expired present never reaches the server.
				if ( m_PresentBoxUsrd.openLimit && m_PresentBoxUsrd.sendDate < serverTime )
				{
					FinishCommand( CreateResult( EAPI_RESULT.eERR_PRESENT_TIMEOVER ) );
					break;
				}
				if( m_OpenCmd != null )
				{
					// Only the inner command is started here. Its result is collected on the
					// update signal below.
					m_OpenCmd.Call();
				}
				else
				{
					FinishCommand( CreateResult( EAPI_RESULT.eERR_BAD_REQUEST ) );
				}
			}
			break;
			case FSM.SIG_EXIT:
			{
				// Only the present is cleared on exit. m_OpenCmd is kept because nothing reads it
				// after the state is left.
				m_PresentBoxUsrd	= null;
			}
			break;
			case FSM.SIGNAL_UPDATE:
			{
				// The inner command is advanced on each update, and its result is passed on
				// unchanged as soon as GetResult returns a non-null value.
				m_OpenCmd.Update();
				APIResult	apiResult	= m_OpenCmd.GetResult();
				if( apiResult != null )
				{
					FinishCommand( apiResult );
				}
			}
			break;
		}
	}
}



/// ▼▲▼▲▼▲▼▲▼▲▼▲▼▲▼▲▼▲▼▲▼▲▼▲▼▲▼▲▼▲▼▲▼▲▼
/// サーバでプレゼントを開ける
/// --------------------------------------------------------------------------
public class KiiCmdOpenPresentServer : KiiCmdServerCode
{
	/// サーバから帰ってきたデータ
	private KiiServerCodeDto.Recv_OpenPresent	m_RecvDto			= null;
	/// サーバAPIの結果
	EAPI_RESULT									m_eResult			= EAPI_RESULT.eSUCCESS_RANGE_MIN;

	private string								m_RequestID			= string.Empty;
	private string								m_PresentObectID	= string.Empty;


	/// コンストラクタ
	/// prarm	presentObjectID	プレゼントObject
	public KiiCmdOpenPresentServer( string presentObjectID )
	{
		// The request ID is created once per instance, so every entry into State_OpenPresent sends
		// the same ID for this present.
		m_RequestID			= Guid.NewGuid().ToString();
		m_PresentObectID	= presentObjectID;
	}


	public override void Call()
	{
		m_Fsm.ChangeState( State_OpenPresent );
	}

	/// プレゼントを開ける
	private void State_OpenPresent( int sig )
	{
		switch ( sig )
		{
			case FSM.SIG_ENTER:
			{
				// These are reset on every entry so that a result or a response from an earlier
				// attempt is not reused.
				m_eResult	= EAPI_RESULT.eSUCCESS_RANGE_MIN;
				m_RecvDto	= null;
				
				// 送信するデータを作成
				KiiServerCodeDto.Send_OpenPresent	dto	= new KiiServerCodeDto.Send_OpenPresent();
				dto.requestId			= m_RequestID;
				dto.presentObjectId		= m_PresentObectID;

				// The response arrives in CB_OpenPresent, which dispatches SIGNAL_API_SUCCESS or
				// SIGNAL_API_FAIL back into this state.
				KiiUtil.CallServerCode<KiiServerCodeDto.Send_OpenPresent, KiiServerCodeDto.Recv_OpenPresent>( 
					KiiDefine.EP_OPEN_PRESENT, dto,
					CB_OpenPresent );
			}
			break;

			// サーバ失敗
			case SIGNAL_API_FAIL:
			{
				// m_eResult holds the failing server code stored by the callback, so the caller
				// sees the server's own error.
				FinishCommand( CreateResult( m_eResult ) );
			}
			break;
			
			// サーバ成功
			case SIGNAL_API_SUCCESS:
			{
				// The refresh list returned by the server is handed to the base-class refresh step
				// with State_Finish as its next state. Success is therefore reported only after
				// that refresh step has run.
				InitRefreshList( m_RecvDto.refreshList, State_Finish );
				StateTran_RefreshList();
			}
			break;
		}
	}

	private void State_Finish( int sig )
	{
		switch ( sig )
		{
			case FSM.SIG_ENTER:
			{
				// This is reached only after a successful server call and the refresh step, so it
				// always reports success.
				FinishCommand( CreateResult( EAPI_RESULT.eSUCCESS_RANGE_MIN ) );
			}
			break;
		}
	}



	/// サーバAPI実行結果コールバック
	private void CB_OpenPresent( EAPI_RESULT result, KiiServerCodeDto.Recv_OpenPresent recvDto )
	{
		// The code is stored before either dispatch because the fail branch of State_OpenPresent
		// reports m_eResult.
		m_eResult	= result;
		if ( KiiUtil.IsServerCodeSuccess( result ) == true )
		{
			// Balances are applied in the callback before the success signal. recvDto is kept
			// because the success branch reads its refreshList.
			GameParam.SetPaidPoint( recvDto.paidPoint );
			GameParam.SetPaidPointFree( recvDto.paidPointFree );

			m_RecvDto	= recvDto;

			m_Fsm.Dispatch( SIGNAL_API_SUCCESS );
		}
		else
		{
			LogError( "CB_OpenPresent Fail: Result[{0}]", result );
			m_Fsm.Dispatch( SIGNAL_API_FAIL );
		}
	}
}



/// プレゼント開封コマンド
public class KiiCmdOpenPresentClient : KiiCmdOpExec
{
	/// ひらくプレゼントObject ID
	string						m_PresentObectID	= string.Empty;


	/// コンストラクタ
	/// param	presentObjectID	プレゼントObject ID
	public KiiCmdOpenPresentClient( string presentObjectID )
	{
		m_PresentObectID	= presentObjectID;
	}

	/// 送信用データを作成する
	protected override EAPI_RESULT CreateSendDto( out KiiServerCodeDto.Send_ReqOperation sendDto )
	{
		// sendDto is set to null first so that every early failure return leaves it null.
		sendDto	= null;
		
		// The present is read again at send time rather than taken from the constructor, so a
		// deletion or expiry since then is caught here.
		PresentBoxUsrd	presentBoxUsrd	= GameParam.GetPresentBox( m_PresentObectID );
		if( presentBoxUsrd == null )
		{
			LogError( "Present Not Found: ID[{0}]", m_PresentObectID );
			return EAPI_RESULT.eERR_BAD_REQUEST;
		}
		
		// 削除しているプレゼント
		if( presentBoxUsrd.deleteDate != 0 )
		{
			// A non-zero deleteDate marks a present as already removed or opened. This command
			// sets that same field below.
			LogError( "Present Is Deleted: DeleteDate[{0}] DeleteReason[{1}]", presentBoxUsrd.deleteDate, presentBoxUsrd.deleteReason );
			return EAPI_RESULT.eERR_BAD_REQUEST;
		}

		// プレゼントの期限切れチェック
		long		serverTime	= GameParam.GetServerTime();
		// This uses the same cutoff as KiiCmdOpenPresent, but an expired present is reported here
		// as eERR_BAD_REQUEST rather than eERR_PRESENT_TIMEOVER.
		long		timeOver	= 604800L;
		serverTime	-= timeOver;
		if ( presentBoxUsrd.openLimit && presentBoxUsrd.sendDate < serverTime )
		{
			LogError( "Present Is TimeOver: TimeOverDate[{0}] > PresentSendDate[{1}]", serverTime, presentBoxUsrd.sendDate );
			return EAPI_RESULT.eERR_BAD_REQUEST;
		}

		// Every operation added below goes out together in this one "open_present_client" request.
		sendDto	= new KiiServerCodeDto.Send_ReqOperation( "open_present_client" );

		UserBasicUsrd	basicData	= GameParam.GetUserBasicUsrd();

		/// アイテム以外に振り分け用
		int				money			= 0;
		// Only the variable that matches the present type becomes non-zero, so two of the three
		// additions below add nothing.
		int				expX2			= 0;
		int				moneyX2			= 0;

		// プレゼントの内容から排出するアイテムを決める
		switch( presentBoxUsrd.presentType )
		{
			// ゲームマネー
			case EGIFT_TYPE.GAME_MONEY :
			// presentParams[0] carries the amount for all three handled types.
			money	= presentBoxUsrd.presentParams[ 0 ];
			break;
			// ブーストアイテム　経験値X2
			case EGIFT_TYPE.BOOST_EXPERIENCE_TWO :
			expX2	= presentBoxUsrd.presentParams[ 0 ];
			break;
			// ブーストアイテム　マネーX2
			case EGIFT_TYPE.BOOST_MONEY_TWO :
			moneyX2	= presentBoxUsrd.presentParams[ 0 ];
			break;

			default:
			// Any other type, including the paid-point types, is rejected before any operation is
			// built.
			return EAPI_RESULT.eERR_BAD_REQUEST;
		}
		// The boost counts are cloned so the array held by GameParam is not changed before the
		// server accepts the update. Each count is then capped to 0..999: for example, 995 held
		// plus a gift of 10 gives 1005, which is clamped to 999, and the extra 6 are dropped.
		int[]	itemCounts	= basicData.boostItemCount.Clone() as int[];
		int		index		= (int)EBOOST_ITEM_TYPE.eEXP_X2;
		itemCounts[index]	+= expX2;
		itemCounts[index]	= Mathf.Clamp( itemCounts[index], 0, 999 );
		index				= (int)EBOOST_ITEM_TYPE.eGAME_MONEY_X2;
		itemCounts[index]	+= moneyX2;
		itemCounts[index]	= Mathf.Clamp( itemCounts[index], 0, 999 );

		// 所持金加算
		KiiOpCmd		basicCmd	= new KiiOpCmd();
		basicCmd.bucket				= KiiDefine.BN_US_USER_BASIC;
		basicCmd.objId				= KiiDefine.OI_USER_BASIC;
		basicCmd.objVer				= basicData.Version;	// バージョンチェック付き
		basicCmd.opType				= EKIIOP_TYPE.eUPDATE;
		// The new money total is also capped: 999999990 held plus 500 gives 999999999.
		basicCmd.requests.Add( "gameMoney",		Mathf.Clamp( GameParam.GetGameMoney() + money, 0, 999999999 ) );
		basicCmd.requests.Add( "boostItemCount",	itemCounts );

		// The user-basic update is queued before the present update, and both carry the object
		// versions read above.
		sendDto.opList.Add( basicCmd );

		// プレゼントを開いた
		KiiOpCmd		openCmd	= new KiiOpCmd();
		openCmd.bucket				= KiiDefine.BN_US_USER_PRESENTBOX_TBL;
		openCmd.objId				= presentBoxUsrd.ID;
		openCmd.objVer				= presentBoxUsrd.Version;	// バージョンチェック付き
		openCmd.opType				= EKIIOP_TYPE.eUPDATE;
		// Writing the server time into deleteDate with the USER_OPEN reason is what marks the
		// present as opened. The deleteDate checks elsewhere in this code then skip it.
		openCmd.requests.Add( "deleteDate",		GameParam.GetServerTime() );
		openCmd.requests.Add( "deleteReason",	EGIFT_DELETE_REASON.USER_OPEN );
		
		sendDto.opList.Add( openCmd );

		return EAPI_RESULT.eSUCCESS_RANGE_MIN;
	}
}


public class KiiCmdOpenAllPresentClient : KiiCmdOpExec
{
	/// コンストラクタ
	public KiiCmdOpenAllPresentClient()
	{
	}

	/// 送信用データを作成する
	protected override EAPI_RESULT CreateSendDto( out KiiServerCodeDto.Send_ReqOperation sendDto )
	{
		// This always returns success. If no present is accepted, the request holds only the
		// user-basic update, with the current values.
		sendDto	= new KiiServerCodeDto.Send_ReqOperation( "open_present_client" );

		List<PresentBoxUsrd>	itemPresentBoxList		= new List<PresentBoxUsrd>();	//< アイテムのみ受け取れるプレゼント
		// The running totals start from the amounts currently held, so each cap check below
		// includes what the user already has.
		int						money					= GameParam.GetGameMoney();
		int						takeBoostItemExp		= GameParam.GetBoostItem( EBOOST_ITEM_TYPE.eEXP_X2 );
		int						takeBoostItemMoney		= GameParam.GetBoostItem( EBOOST_ITEM_TYPE.eGAME_MONEY_X2 );

		List<PresentBoxUsrd>	presentBoxUsrdList		= GameParam.GetPresentBoxList();
		foreach( PresentBoxUsrd presentBoxUsrd in presentBoxUsrdList )
		{
			// すでにプレゼントは削除されているか
			if( presentBoxUsrd.deleteDate != 0 )
			{
				// Presents that are already deleted or opened are skipped without an error.
				continue;
			}
			// プレゼントの期限切れチェック
			long		serverTime	= GameParam.GetServerTime();
			long		timeOver	= 604800L;
			serverTime	-= timeOver;
			// Expired presents are skipped without an error and are not marked as deleted.
			if ( presentBoxUsrd.openLimit && presentBoxUsrd.sendDate < serverTime )
			{
				continue;
			}

			// プレゼントの内容から排出するアイテムを決める
			switch( presentBoxUsrd.presentType )
			{
				// ゲームマネー
				case EGIFT_TYPE.GAME_MONEY:
				{
					// A present is taken only if its whole amount fits under the cap. Otherwise it
					// stays unopened and later presents are still tried. For example, with
					// 999999000 held, a gift of 2000 is skipped and a later gift of 500 is taken.
					if( 999999999 >= ( money + presentBoxUsrd.presentParams[ 0 ] ) )	//< 受け取れるか？
					{
						money	+= presentBoxUsrd.presentParams[0];
						itemPresentBoxList.Add( presentBoxUsrd );
					}
				}
				break;

				// ブーストアイテム　経験値X2
				case EGIFT_TYPE.BOOST_EXPERIENCE_TWO :
				{
					// The same all-or-nothing rule applies to the boost count, with a cap of 999.
					if( 999 >= ( takeBoostItemExp + presentBoxUsrd.presentParams[ 0 ] ) )	//< 受け取れるか？
					{
						takeBoostItemExp	+= presentBoxUsrd.presentParams[0];
						itemPresentBoxList.Add( presentBoxUsrd );
					}
				}
				break;
					
				// ブーストアイテム　マネーX2
				case EGIFT_TYPE.BOOST_MONEY_TWO :
				{
					// There is no default case, so paid-point and any other types are left in the
					// box untouched.
					if( 999 >= ( takeBoostItemMoney + presentBoxUsrd.presentParams[ 0 ] ) )	//< 受け取れるか？
					{
						takeBoostItemMoney	+= presentBoxUsrd.presentParams[0];
						itemPresentBoxList.Add( presentBoxUsrd );
					}
				}
				break;
			}

		}
		
		UserBasicUsrd	basicData	= GameParam.GetUserBasicUsrd();
		int[]			itemCounts	= basicData.boostItemCount.Clone() as int[];
		// The totals replace the held counts rather than adding to them, because they already
		// began from the held amounts.
		itemCounts[(int)EBOOST_ITEM_TYPE.eEXP_X2]			= Mathf.Clamp( takeBoostItemExp, 0, 999 );
		itemCounts[(int)EBOOST_ITEM_TYPE.eGAME_MONEY_X2]	= Mathf.Clamp( takeBoostItemMoney, 0, 999 );
		// 所持金加算
		KiiOpCmd		basicCmd	= new KiiOpCmd();
		basicCmd.bucket				= KiiDefine.BN_US_USER_BASIC;
		basicCmd.objId				= KiiDefine.OI_USER_BASIC;
		basicCmd.objVer				= basicData.Version;	// バージョンチェック付き
		basicCmd.opType				= EKIIOP_TYPE.eUPDATE;
		// money already includes the held amount, so it is clamped rather than added to
		// GameParam's value again.
		basicCmd.requests.Add( "gameMoney",		Mathf.Clamp( money, 0, 999999999 ) );
		basicCmd.requests.Add( "boostItemCount",	itemCounts );

		sendDto.opList.Add( basicCmd );


		// One versioned update operation is added for each accepted present, so only presents
		// whose contents were counted get marked as opened.
		foreach( PresentBoxUsrd presentBoxUsrd in itemPresentBoxList )
		{
			// プレゼントを開いた
			KiiOpCmd		openCmd	= new KiiOpCmd();
			openCmd.bucket				= KiiDefine.BN_US_USER_PRESENTBOX_TBL;
			openCmd.objId				= presentBoxUsrd.ID;
			openCmd.objVer				= presentBoxUsrd.Version;	// バージョンチェック付き
			openCmd.opType				= EKIIOP_TYPE.eUPDATE;
			openCmd.requests.Add( "deleteDate",		GameParam.GetServerTime() );
			openCmd.requests.Add( "deleteReason",	EGIFT_DELETE_REASON.USER_OPEN );
		
			sendDto.opList.Add( openCmd );
		}

		return EAPI_RESULT.eSUCCESS_RANGE_MIN;
	}
}

/// プレゼント削除コマンド
public class KiiCmdDeletePresent : KiiCmdOpExec
{
	/// 削除するプレゼント
	private	PresentBoxUsrd[]		m_PresentBoxUsrdList	= null;
	/// 削除理由
	private	EGIFT_DELETE_REASON		m_eDeleteReason			= EGIFT_DELETE_REASON.TIME_OVER;


	/// コンストラクタ
	/// param	presentBoxUsrdList	削除するプレゼント
	public KiiCmdDeletePresent( PresentBoxUsrd[] presentBoxUsrdList, EGIFT_DELETE_REASON eDeleteReason )
	{
		// The array is kept as given, and the single reason applies to every present in it.
		m_PresentBoxUsrdList	= presentBoxUsrdList;
		m_eDeleteReason			= eDeleteReason;
	}
	
	/// 送信用データを作成する
	protected override EAPI_RESULT CreateSendDto( out KiiServerCodeDto.Send_ReqOperation sendDto )
	{
		// No deleteDate or expiry check is made here. Every listed present is marked with the
		// current server time, and an empty array gives a request with no operations.
		sendDto	= new KiiServerCodeDto.Send_ReqOperation( "delete_present" );

		foreach( PresentBoxUsrd presentBoxUsrd in m_PresentBoxUsrdList )
		{
			// プレゼントを開いた
			KiiOpCmd		openCmd	= new KiiOpCmd();
			openCmd.bucket				= KiiDefine.BN_US_USER_PRESENTBOX_TBL;
			openCmd.objId				= presentBoxUsrd.ID;
			openCmd.objVer				= presentBoxUsrd.Version;	// バージョンチェック付き
			openCmd.opType				= EKIIOP_TYPE.eUPDATE;
			openCmd.requests.Add( "deleteDate",		GameParam.GetServerTime() );
			openCmd.requests.Add( "deleteReason",	m_eDeleteReason );
			
			sendDto.opList.Add( openCmd );
		}

		return EAPI_RESULT.eSUCCESS_RANGE_MIN;
	}
}



/// プレゼントと課金プレゼントの購入コマンド

/// ------------------------------------------------------------------------------------------------
/// 課金処理を行う（2回目に呼ばれてもコマンドは作り直す
/// ------------------------------------------------------------------------------------------------
public class KiiCmdPurchaseConsume : KiiCmdBase
{
	/// 購入情報
	private PurchaseTransaction		m_Transaction			= null;

	/// サーバへのリクエストID
	/// サーバは課金の2重処理を防ぐのにIDでチェックする
	private string					m_RequestID				= string.Empty;

	/// 価格
	private string					m_Price					= string.Empty;

	/// <summary>
	/// This is written by CB_PurchasePaidPoint_Google and read when the server call fails.
	/// </summary>
	private EAPI_RESULT				m_eResult				= EAPI_RESULT.eSUCCESS_RANGE_MIN;

	/// コンストラクタ
	/// param	transaction	購入情報
	/// param	price		価格　ペイメントの送信に使う
	public KiiCmdPurchaseConsume( PurchaseTransaction transaction, string price )
	{
		// The ID is made once in the constructor. Re-entering the server state sends the same ID,
		// which the field comment says the server uses to avoid processing a charge twice.
		m_RequestID				= Guid.NewGuid().ToString();
		m_Transaction			= transaction;
		m_Price					= price;
	}

	public override void Call()
	{
		m_Fsm.ChangeState( State_PurchasePaidPointApServer );
	}

	/// サーバAPIを実行
	private void State_PurchasePaidPointApServer( int sig )
	{
		switch ( sig )
		{
			case FSM.SIG_ENTER:
			{
				// The result is reset on each entry so a failure code from an earlier attempt is
				// not reported.
				m_eResult	= EAPI_RESULT.eSUCCESS_RANGE_MIN;
				
				// 送信するデータを作成
				KiiServerCodeDto.Send_PurchasePaidPoint_Google	dto	= new KiiServerCodeDto.Send_PurchasePaidPoint_Google();
				dto.requestId			= m_RequestID;
				// The transaction's original JSON and signature are sent with the store price
				// string supplied by the caller.
				dto.signedData			= m_Transaction.originalJson;
				dto.signature			= m_Transaction.signature;
				dto.price				= m_Price;
				
				KiiUtil.CallServerCode<KiiServerCodeDto.Send_PurchasePaidPoint_Google, KiiServerCodeDto.Recv_PurchasePaidPoint_Google>( 
					KiiDefine.EP_PURCHASE_PAID_POINT_GOOGLE_PLAY, dto,
					CB_PurchasePaidPoint_Google );
			}
			break;
			
			// サーバ失敗
			case SIGNAL_API_FAIL:
			{
				FinishCommand( CreateResult( m_eResult ) );
			}
			break;
			
			// サーバ成功
			case SIGNAL_API_SUCCESS:
			{
				// サーバとの通信が成功したので、kpiを送る
				KpiUtil.SendPurchasePaidPoint( m_Price, m_Transaction.productId );

				// 消費して、プライスを使えるようにする
				m_Fsm.ChangeState( State_ConsumeProduct );
			}
			break;
		}
	}

	/// 課金アイテムを消費する
	private void State_ConsumeProduct( int sig )
	{
		switch ( sig )
		{
			case FSM.SIG_ENTER:
			{
				// Consumption is reached only after the server call succeeded and the balances
				// were updated in GameParam.
				StoreManager.ConsumeProduct( m_Transaction.transactionId, CB_ConsumeProductSuccess, CB_ConsumeProductError );
			}
			break;
			
			// A consume failure is reported as eERR_BAD_REQUEST even though the server step has
			// already succeeded.
			case SIGNAL_API_FAIL:
			{
				// 消費に失敗はエラー。2重処理を防ぐ
				FinishCommand( CreateResult( EAPI_RESULT.eERR_BAD_REQUEST ) );
			}
			break;
			
			// 成功
			case SIGNAL_API_SUCCESS:
			{
				FinishCommand( CreateResult( EAPI_RESULT.eSUCCESS_RANGE_MIN ) );
			}
			break;
		}
	}


	/// ーーー コールバック ーーー
	/// 課金情報をGoogle Playに通信したコールバック
	private void CB_PurchasePaidPoint_Google( EAPI_RESULT result, KiiServerCodeDto.Recv_PurchasePaidPoint_Google recvDto )
	{
		// The code is stored first because the fail branch reports m_eResult.
		m_eResult	= result;
		if ( KiiUtil.IsServerCodeSuccess( result ) == true )
		{
			// Paid points, free paid points and the payment total are all taken from the server
			// response before success is signalled.
			GameParam.SetPaidPoint( recvDto.paidPoint );
			GameParam.SetPaidPointFree( recvDto.paidPointFree );
			GameParam.SetPaymentTotal( recvDto.paymentTotal );
			
			m_Fsm.Dispatch( SIGNAL_API_SUCCESS );
		}
		else
		{
			LogError( "CB_PurchasePaidPoint_Google: Result[Fail] Code[{0}]", result );
			m_Fsm.Dispatch( SIGNAL_API_FAIL );
		}
	}

	/// 課金の消費が成功した
	private void CB_ConsumeProductSuccess( PurchaseTransaction transaction )
	{
		// Only the signal matters here. The transaction passed back by the store is not read.
		m_Fsm.Dispatch( SIGNAL_API_SUCCESS );
	}

	/// 課金の消費が失敗した
	private void CB_ConsumeProductError( string msg )
	{
		LogError( "CB_ConsumeProductError: Result[Fail] Msg[{0}]", msg );
		m_Fsm.Dispatch( SIGNAL_API_FAIL );
	}
}

/// ------------------------------------------------------------------------------------------------
/// 課金アイテムの状態を取ってくるコマンド
/// ------------------------------------------------------------------------------------------------
public class KiiCmdPurchaseGetProductData : KiiCmdBase
{
	public override void Call()
	{
		m_Fsm.ChangeState( State_GetProductData );
	}

	private void State_GetProductData( int sig )
	{
		switch ( sig )
		{
			case FSM.SIG_ENTER:
			{
				// If the manager or its charge list is missing, the command finishes with bad
				// request without querying the store.
				ShopDatabaseManager		managerIns		= ShopDatabaseManager.GetInstance();
				if( managerIns == null )
				{
					LogError( "ShopDatabaseManager is null" );
					FinishCommand( CreateResult( EAPI_RESULT.eERR_BAD_REQUEST ) );
					break;
				}

				ChargeShopData[]		chargeList		= managerIns.GetChargeShopList();
				if( chargeList == null )
				{
					LogError( "ChargeShopData[] is null" );
					FinishCommand( CreateResult( EAPI_RESULT.eERR_BAD_REQUEST ) );
					break;
				}


				// The 32 is only an initial capacity. Null entries are skipped, and the remaining
				// item IDs are passed to the store as product IDs.
				List<string>	productList		= new List<string>( 32 );
				foreach( ChargeShopData charge in chargeList )
				{
					if( charge != null )
					{
						productList.Add( charge.ItemID );
					}
				}

				StoreManager.GetProductData( productList.ToArray(), CB_GetProductDataSuccess, CB_GetProductDataError );
			}
			break;
			
			// エラー
			case SIGNAL_API_FAIL:
			{
				FinishCommand( CreateResult( EAPI_RESULT.eERR_BAD_REQUEST ) );
			}
			break;
			
			// 成功
			case SIGNAL_API_SUCCESS:
			{
				FinishCommand( CreateResult( EAPI_RESULT.eSUCCESS_RANGE_MIN ) );
			}
			break;
		}
	}


	/// GetProductData成功
	private void CB_GetProductDataSuccess( List<StoreProductInfo> productList )
	{
		m_Fsm.Dispatch( SIGNAL_API_SUCCESS );
	}

	/// GetProductData失敗
	private void CB_GetProductDataError( string msg )
	{
		LogError( "CB_GetProductData: Result[Fail] Msg[{0}]", msg );
		m_Fsm.Dispatch( SIGNAL_API_FAIL );
	}
}

/// ------------------------------------------------------------------------------------------------
/// 課金処理の初期化コマンド
/// ------------------------------------------------------------------------------------------------
public class KiiCmdPurchaseInit : KiiCmdBase
{
	public override void Call()
	{
		m_Fsm.ChangeState( State_StoreInit );
	}

	/// 課金処理初期化
	private void State_StoreInit( int sig )
	{
		switch ( sig )
		{
			case FSM.SIG_ENTER:
			{
				// Store initialisation reports through the two callbacks, which map to the success
				// and fail signals of this state.
				StoreManager.Init( CB_StoreManagerInitSuccess, CB_StoreManagerInitError );
			}
			break;
			
			// エラー
			case SIGNAL_API_FAIL:
			{
				FinishCommand( CreateResult( EAPI_RESULT.eERR_BAD_REQUEST ) );
			}
			break;
			
			// 成功
			case SIGNAL_API_SUCCESS:
			{
				FinishCommand( CreateResult( EAPI_RESULT.eSUCCESS_RANGE_MIN ) );
			}
			break;
		}
	}
	
	
	/// StoreManager Init成功
	private void CB_StoreManagerInitSuccess()
	{
		m_Fsm.Dispatch( SIGNAL_API_SUCCESS );
	}

	/// StoreManager Init失敗
	private void CB_StoreManagerInitError( string error )
	{
		// The error text from the store is logged before the fail signal.
		LogError( "CB_StoreManagerInitSuccess: Result[Fail], Error[{0}]", error );
		m_Fsm.Dispatch( SIGNAL_API_FAIL );
	}
}


/// ------------------------------------------------------------------------------------------------
/// 有料ポイントを購入
/// Core/Server/ServerCode/include/Code/Ctr/CtrPurchasePaidPoint.hを参照
/// ------------------------------------------------------------------------------------------------
public class KiiCmdPurchasePaidPoint : KiiCmdBase
{
	/// 途中キャンセル
	private const int				SIGNAL_API_CANCEL			= 16;


	// 中で使用するコマンド
	private KiiCmdBase				m_Cmd						= null;
	
	/// トランザクション
	private PurchaseTransaction		m_Transaction				= null;

	/// 商品ID
	private	string					m_ProductID					= string.Empty;
	
	/// 価格
	private	string					m_Price						= string.Empty;


	/// -------------------------------------------------------------------------------------
	/// コンストラクタ
	/// -------------------------------------------------------------------------------------
	/// 各種初期化処理
	/// param	productID	商品ID

	public KiiCmdPurchasePaidPoint( string productID )
	{
		m_ProductID			= productID;
	}


	public override void Call()
	{
		m_Fsm.ChangeState( State_BeginCall );
	}

	private	void	State_BeginCall( int sig )
	{
		switch( sig )
		{
		case FSM.SIG_ENTER:
			// The price comes from the store's product info before the server is contacted. If the
			// product is unknown, the command finishes at once.
			StoreProductInfo	storeProduct	= StoreManager.GetProductInfo( m_ProductID );
			if( storeProduct == null )
			{
				FinishCommand( CreateResult( EAPI_RESULT.eERR_BAD_REQUEST ) );
				// return skips State_InnerCmdReceive for this signal, since no inner command
				// exists yet.
				return;
			}
			m_Price							= storeProduct.price;

			m_Cmd	= new KiiCmdPurchasePaidPointBegin( m_ProductID );
			m_Cmd.Call();
			break;
		}

		// Every signal this state receives also goes to State_InnerCmdReceive, which handles the
		// exit and update signals for the inner command.
		State_InnerCmdReceive( sig, 
							   // 途中コマンド成功時
							   ( APIResult ret ) =>
							   {
								   // A successful begin call on the server leads to the store's
								   // payment dialog.
								   m_Fsm.ChangeState( State_OpenPaymentDialog );
							   },
							   // 失敗
							   ( APIResult ret ) =>
							   {
								   FinishCommandError( ret );
							   }
		);
	}

	/// 課金ダイアログを開く
	private void State_OpenPaymentDialog( int sig )
	{
		switch ( sig )
		{
		case FSM.SIG_ENTER:
			// The store reports through one of three callbacks: success with a transaction,
			// cancel, or error. Each maps to a signal below.
			StoreManager.OpenPaymentDialog( m_ProductID, CB_OpenPaymentDialogSuccess, CB_OpenPaymentDialogCancel, CB_OpenPaymentDialogError );
			break;

			// 決済処理をキャンセル
		case SIGNAL_API_FAIL:
		// Both a dialog error and a user cancel send the cancel notice to the server before the
		// command finishes.
		case SIGNAL_API_CANCEL:
			m_Fsm.ChangeState( State_CallCancel );
			break;

			// 成功
		case SIGNAL_API_SUCCESS:
			// 課金処理を行う
			m_Fsm.ChangeState( State_Purchase );
			break;
		}
	}

	/// 課金処理を行う
	private void State_Purchase( int sig )
	{
		switch ( sig )
		{
		case FSM.SIG_ENTER:
			// 課金処理を行う
			m_Cmd = new KiiCmdPurchaseConsume( m_Transaction, m_Price );
			m_Cmd.Call();
			break;

		// On exit, both the transaction here and m_Cmd in State_InnerCmdReceive are cleared,
		// because this switch runs before that handler.
		case FSM.SIG_EXIT:
			// 処理終了
			m_Transaction	= null;
			break;
		}

		// The consume command's own result is passed through on success. Failures are filtered by
		// FinishCommandError.
		State_InnerCmdReceive( sig,
							   // 成功
							   ( APIResult ret ) =>
							   {
								   // 戻り値はそのまま返す
								   FinishCommand( ret );
							   },
							   // 失敗
							   ( APIResult ret ) =>
							   {
								   FinishCommandError( ret );
							   }
		);
	}

	/// キャンセルを通知
	private void State_CallCancel( int sig )
	{
		switch ( sig )
		{
		case FSM.SIG_ENTER:
			// サーバへ連絡
			m_Cmd = new KiiCmdPurchasePaidPointCancel( m_ProductID );
			// The server is told about the cancel using the product ID given to the constructor.
			m_Cmd.Call();
			break;
		}

		State_InnerCmdReceive( sig, 
							   // 成功
							   ( APIResult ret ) =>
							   {
								   // Even when the server accepts the cancel, the whole command
								   // reports eERR_INVALID_PURCHASE so the caller treats the
								   // purchase as not completed.
								   FinishCommand( CreateResult( EAPI_RESULT.eERR_INVALID_PURCHASE ) );
							   },
							    // 失敗
							   ( APIResult ret ) =>
							   {
								   FinishCommandError( ret );
							   }
		);
	}

	/// 成功するまで実行
	private void State_InnerCmdReceive( int sig, Action<APIResult> onSuccess, Action<APIResult> onFail )
	{
		// This is the handler shared by the three states. On exit it drops the inner command, and
		// on update it advances that command and routes a finished result by IsServerCodeSuccess.
		switch ( sig )
		{
		case FSM.SIG_EXIT:
			// 処理終了
			m_Cmd	= null;
			break;

		case FSM.SIGNAL_UPDATE:
			m_Cmd.Update();
			APIResult	retCmd	= m_Cmd.GetResult();
			if( retCmd != null )
			{
				if( KiiUtil.IsServerCodeSuccess( retCmd.m_eApiResult ) == true )
				{
					// 成功
					onSuccess.Invoke( retCmd );
				}
				else
				{
					// エラー
					onFail.Invoke( retCmd );
				}
			}
			break;
		}
	}

	/// 戻り値が　IsServerCodeUnavailable( ret.m_eApiResult ) / IsServerCodeInvalidVersion を見て処理をわける
	private void FinishCommandError( APIResult ret )
	{
		// Unavailable and invalid-version codes pass through unchanged. Any other failure, such as
		// a begin-call error, is reported as eERR_INVALID_PURCHASE.
		if ( KiiUtil.IsServerCodeUnavailable( ret.m_eApiResult ) || KiiUtil.IsServerCodeInvalidVersion( ret.m_eApiResult ) )
		{
			FinishCommand( ret );
		}
		else
		{
			FinishCommand( CreateResult( EAPI_RESULT.eERR_INVALID_PURCHASE ) );
		}
	}



	/// 課金ダイアログを開くのに成功（購入成功ではない
	private void CB_OpenPaymentDialogSuccess( PurchaseTransaction transaction )
	{
		// The transaction is stored before the signal because State_Purchase reads it on entry.
		m_Transaction	= transaction;
		m_Fsm.Dispatch( SIGNAL_API_SUCCESS );
	}

	/// 課金ダイアログを開くのにキャンセル
	private void CB_OpenPaymentDialogCancel( string msg )
	{
		// The cancel message is not used; only the cancel signal is sent.
		m_Fsm.Dispatch( SIGNAL_API_CANCEL );
	}

	/// 課金ダイアログを開くのにエラー
	private void CB_OpenPaymentDialogError( string msg )
	{
		LogError( "CB_OpenPaymentDialogError: Result[Fail] Msg[{0}]", msg );
		m_Fsm.Dispatch( SIGNAL_API_FAIL );
	}
}

/// ------------------------------------------------------------------------------------------------
/// プレゼントと課金プレゼントの購入プロシージャ（サーバと通信をする）
/// ------------------------------------------------------------------------------------------------
public class KiiCmdPurchasePaidPointBegin : KiiCmdBase
{
	/// サーバへのリクエストID
	private string					m_RequestID				= string.Empty;

	/// 商品ID
	private	string					m_ProductID				= string.Empty;
	
	/// 結果
	private EAPI_RESULT				m_Result				= EAPI_RESULT.eSUCCESS_RANGE_MIN;	//< 成功で初期化しておく



	public KiiCmdPurchasePaidPointBegin( string productID )
	{
		m_RequestID				= Guid.NewGuid().ToString();
		m_ProductID				= productID;
	}

	public override void Call()
	{
		m_Fsm.ChangeState( State_PurchasePaidPointBegin );
	}

	private void State_PurchasePaidPointBegin( int sig )
	{
		switch ( sig )
		{
		case FSM.SIG_ENTER:
			// The result is reset on each entry so an earlier code is not carried over.
			m_Result = EAPI_RESULT.eSUCCESS_RANGE_MIN;
			
			// 送信するデータを作成
			KiiServerCodeDto.Send_PurchasePaidPointBegin	dto = new KiiServerCodeDto.Send_PurchasePaidPointBegin();
			dto.requestId				= m_RequestID;
			// The purchase platform from KiiUtil is sent with the product and a request ID made
			// once in the constructor.
			dto.platform				= KiiUtil.GetPurchasePlatform();
			dto.productId				= m_ProductID;
			
			KiiUtil.CallServerCode<KiiServerCodeDto.Send_PurchasePaidPointBegin, KiiServerCodeDto.Recv_PurchasePaidPointBegin>( 
				KiiDefine.EP_PURCHASE_PAID_POINT_BEGIN, dto,
				CB_PurchasePaidPointBegin );
			break;

		// -------------------------------------------------------------------------------------
		// ここで終了させる
		case SIGNAL_API_FAIL:
			{
				// Success and failure both finish with the stored server code. The only difference
				// between the two callback paths is the error log.
				FinishCommand( CreateResult( m_Result ) );
			}
			break;
		case SIGNAL_API_SUCCESS:
			{
				FinishCommand( CreateResult( m_Result ) );
			}
			break;
		}
	}

	private void CB_PurchasePaidPointBegin( EAPI_RESULT result, KiiServerCodeDto.Recv_PurchasePaidPointBegin recvDto )
	{
		// The code is stored before dispatch because both signal branches report m_Result.
		m_Result		= result;

		if ( KiiUtil.IsServerCodeSuccess( result ) == true )
		{
			m_Fsm.Dispatch( SIGNAL_API_SUCCESS );
		}
		else
		{
			LogError( "CB_PurchasePaidPointBegin: Result[Fail], Code[{0}]", result );
			m_Fsm.Dispatch( SIGNAL_API_FAIL );
		}
	}
}

/// ------------------------------------------------------------------------------------------------
/// プレゼントと課金プレゼントの購入プロシージャ（サーバと通信をする）
/// ------------------------------------------------------------------------------------------------
public class KiiCmdPurchasePaidPointCancel : KiiCmdBase
{
	/// サーバへのリクエストID
	private string					m_RequestID				= string.Empty;

	/// 商品ID
	private	string					m_ProductID				= string.Empty;
	
	/// 結果
	private EAPI_RESULT				m_Result				= EAPI_RESULT.eSUCCESS_RANGE_MIN;	//< 成功で初期化しておく


	public KiiCmdPurchasePaidPointCancel( string productID )
	{
		m_RequestID				= Guid.NewGuid().ToString();
		m_ProductID				= productID;
	}

	public override void Call()
	{
		m_Fsm.ChangeState( State_PurchasePaidPointCancel );
	}

	private void State_PurchasePaidPointCancel( int sig )
	{
		switch ( sig )
		{
		case FSM.SIG_ENTER:
			// The cancel call follows the same pattern as the begin call, with its own endpoint
			// and request ID.
			m_Result = EAPI_RESULT.eSUCCESS_RANGE_MIN;
			
			// 送信するデータを作成
			KiiServerCodeDto.Send_PurchasePaidPointCancel	dto = new KiiServerCodeDto.Send_PurchasePaidPointCancel();
			dto.requestId				= m_RequestID;
			dto.platform				= KiiUtil.GetPurchasePlatform();
			dto.productId				= m_ProductID;
			
			KiiUtil.CallServerCode<KiiServerCodeDto.Send_PurchasePaidPointCancel, KiiServerCodeDto.Recv_PurchasePaidPointCancel>( 
				KiiDefine.EP_PURCHASE_PAID_POINT_CANCEL, dto,
				CB_PurchasePaidPointCancel );
			break;

		// -------------------------------------------------------------------------------------
		// ここで終了させる
		case SIGNAL_API_FAIL:
			{
				// Whatever code the server returned is reported for both signals.
				FinishCommand( CreateResult( m_Result ) );
			}
			break;
		case SIGNAL_API_SUCCESS:
			{
				FinishCommand( CreateResult( m_Result ) );
			}
			break;
		}
	}

	private void CB_PurchasePaidPointCancel( EAPI_RESULT result, KiiServerCodeDto.Recv_PurchasePaidPointCancel recvDto )
	{
		// The code is stored first because both signal branches read m_Result.
		m_Result		= result;
		
		if ( KiiUtil.IsServerCodeSuccess( result ) == true )
		{
			m_Fsm.Dispatch( SIGNAL_API_SUCCESS );
		}
		else
		{
			LogError( "CB_PurchasePaidPointCancel: Result[Fail], Code[{0}]", result );
			m_Fsm.Dispatch( SIGNAL_API_FAIL );
		}
	}
}

/// ------------------------------------------------------------------------------------------------
/// 課金リカバリー
/// レスポンスが遅れていた課金処理を通知する
/// ------------------------------------------------------------------------------------------------
public class KiiCmdPurchasePaidPointRecovery : KiiCmdBase
{
	/// OKボタン
	private const int				SIGNAL_DIALOG_OK				= 16;

	// 購入情報
	private List<PurchaseTransaction>	m_UnfinishTransactionList		= null;

	// トランザクション
	private PurchaseTransaction		m_Transaction					= null;

	// 途中で使用するコマンド
	private KiiCmdBase				m_Cmd						= null;
	

	/// -------------------------------------------------------------------------------------
	/// コンストラクタ
	/// -------------------------------------------------------------------------------------
	public KiiCmdPurchasePaidPointRecovery()
	{
	}


	public override void Call()
	{
		m_Fsm.ChangeState( State_PurchaseRecovery );
	}

	private void State_PurchaseRecovery( int sig )
	{
		switch ( sig )
		{
		case FSM.SIG_ENTER:
			// 未処理の購入品があるか
			m_UnfinishTransactionList = StoreManager.GetUnfinishedTransactionList();
			if ( m_UnfinishTransactionList == null ||
				 m_UnfinishTransactionList.Count <= 0 )
			{
				FinishCommand( CreateResult( EAPI_RESULT.eSUCCESS_RANGE_MIN ) );
				break;
			}
			// 先頭を渡す
			m_Transaction = m_UnfinishTransactionList[0];
			// Only the first entry is handled in each pass, and the next pass fetches the list
			// anew.
			m_Fsm.ChangeState( State_Purchase );
			break;
		}
	}

	/// 処理をしながら成功するまで実行
	private void State_Purchase( int sig )
	{
		switch ( sig )
		{
		case FSM.SIG_ENTER:
			// The value passed to the consume command as its price comes from GetProductPrice,
			// which returns "0" for a product the store does not know.
			string	productID	= GetProductPrice( m_Transaction.productId );
			m_Cmd = new KiiCmdPurchaseConsume( m_Transaction, productID );
			m_Cmd.Call();
			break;
			
		case FSM.SIG_EXIT:
			m_Cmd	= null;
			break;
			
		case FSM.SIGNAL_UPDATE:
			m_Cmd.Update();
			APIResult	retCmd	= m_Cmd.GetResult();
			if ( retCmd != null )
			{
				// The first failure ends the whole recovery with that result, and any further
				// transactions stay unhandled.
				if ( KiiUtil.IsServerCodeSuccess( retCmd.m_eApiResult ) == true )
				{
					// 課金として排出した物があるか
					m_Fsm.ChangeState( State_PurchaseSuccess );
				}
				else
				{
					// エラー
					FinishCommand( retCmd );
				}
			}
			break;
		}
	}

	/// 処理をしながら成功するまで実行
	private void State_PurchaseSuccess( int sig )
	{
		switch ( sig )
		{
		case FSM.SIG_ENTER:
			// The UI block is lifted so the dialog can be pressed. It is set again on OK before
			// the next pass.
			APIManager.GetInstance().UIBlock( false );
			UISystemDialog	dialog	= MonoBehaviourSingleton<UIManager>.Instance.GetSystemDialog();
			// CB_Dialog dispatches OK whatever the button result is, so every close of the dialog
			// continues the loop.
			dialog.ShowButton1( string.Empty, GameText.EasyGetText( EGAMETEXT.PAID_POINT_RECOVERY ), GameText.EasyGetText( EGAMETEXT.YES ), CB_Dialog );
			break;

		case FSM.SIG_EXIT:
		{
			// トランザクションを初期化
			m_Transaction	= null;
		}
		break;

		case SIGNAL_DIALOG_OK:
			{
				APIManager.GetInstance().UIBlock( true );
				m_Fsm.ChangeState( State_PurchaseRecovery );
			}
			break;
		}
	}

	/// 価格を取得
	private string GetProductPrice( string productID )
	{
		StoreProductInfo	storeProduct	= StoreManager.GetProductInfo( productID );
		if ( storeProduct == null )
		{
			// A missing product gives "0" instead of null, so the consume request always has a
			// price string.
			return "0";
		}
		return storeProduct.price;
	}

	

	/// ーーー コールバック ーーー
	/// ダイアログ
	private void CB_Dialog( bool ret )
	{
		// The bool argument is ignored.
		m_Fsm.Dispatch( SIGNAL_DIALOG_OK );
	}
}





/// ------------------------------------------------------------------------------------------------ 
/// ゲイトウェイ情報を取得するコマンド
/// ------------------------------------------------------------------------------------------------ 
public class KiiCmdGetInformation : KiiCmdBase
{
	/// サーバAPIの結果
	EAPI_RESULT		m_eResult				= EAPI_RESULT.eSUCCESS_RANGE_MIN;


	/// コンストラクタ
	public KiiCmdGetInformation()
	{
	}

	public override void Call()
	{
		m_Fsm.ChangeState( State_GetInformation );
	}

	private void State_GetInformation( int sig )
	{
		switch ( sig )
		{
		case FSM.SIG_ENTER:
			{
				// サーバに送信するデータ
				KiiServerCodeDto.Send_GetInformation	sendDto = new KiiServerCodeDto.Send_GetInformation();

				KiiUtil.CallServerCode<KiiServerCodeDto.Send_GetInformation, KiiServerCodeDto.Recv_GetInformation>( 
					KiiDefine.EP_GET_INFORMATION, sendDto,
					CB_GetInformation );
			}
			break;

			// サーバ失敗
		case SIGNAL_API_FAIL:
		// Both signals finish with the code stored by CB_GetInformation, so a failure reports the
		// server's own error.
		case SIGNAL_API_SUCCESS:
			{
				FinishCommand( CreateResult( m_eResult ) );
			}
			break;
		}
	}

	/// サーバAPI実行結果コールバック
	private void CB_GetInformation( EAPI_RESULT result, KiiServerCodeDto.Recv_GetInformation recvDto )
	{
		m_eResult	= result;
		// The stored information is replaced only when the response has at least one entry, so an
		// empty response keeps the previous information.
		if ( KiiUtil.IsServerCodeSuccess( result ) == true )
		{
			// サーバーから配列が帰ってくると数が0でも配列が作られる
			if( recvDto.infoList != null &&
				0 < recvDto.infoList.Length )
			{
				GameParam.SetInformation( recvDto.infoList );
			}
			
			m_Fsm.Dispatch( SIGNAL_API_SUCCESS );
		}
		else
		{
			LogError( "CB_GetInformation: Result[Fail], Code[{0}]", result );
			m_Fsm.Dispatch( SIGNAL_API_FAIL );
		}
	}
}


/// 先行入力反映用コマンド
public class KiiCmdOpFlush : KiiCmdOpExec
{
	/// コンストラクタ
	public KiiCmdOpFlush()
	{
	}
	
	/// 送信用データを作成する
	protected override EAPI_RESULT CreateSendDto( out KiiServerCodeDto.Send_ReqOperation sendDto )
	{
		// The "flush" request has an empty opId and no operations added, and the method always
		// returns success.
		sendDto			= new KiiServerCodeDto.Send_ReqOperation( "flush" );
		sendDto.opId	= string.Empty;

		return EAPI_RESULT.eSUCCESS_RANGE_MIN;
	}
}
