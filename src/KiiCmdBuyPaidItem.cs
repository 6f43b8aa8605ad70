//----------------------------------------------------------------------------
/*!
	@file	KiiCmdBuyPaidItem.cs
	@brief	PaidItem.
	@date			2013/09/23
	@date updated	2013/09/24
*/
//----------------------------------------------------------------------------

public class		KiiCmdBuyPaidItem	: KiiCmdServerCode
{
	//========================================================================
	//		PrivateVariable.
	//========================================================================
	#region PrivateVariable.
    // 購入アイテムタイプ.
    private int             m_ID;
	
	// Recv保存.
	KiiServerCodeDto.Recv_BuyPaidItem	m_RecvDto	= null;

	// リクエストID
	private	string	m_RequestID		= string.Empty;
	// サーバーに行った結果.
	private	EAPI_RESULT	m_eResult	= EAPI_RESULT.eSUCCESS_RANGE_MIN;

	#endregion	// PrivateVariable.

	//========================================================================
    //		PublicMethod.
    //========================================================================
	#region PublicMethod.
    //----------------------------------------------------
    //!	@brief	購入するPaidItemを指定する.
    //----------------------------------------------------
	public KiiCmdBuyPaidItem(int id)
    {
        // One GUID per command object, reused as requestId whenever the -3 branch sends.
        m_RequestID	= System.Guid.NewGuid().ToString();
        m_ID		= id;
    }
	#endregion	// PublicMethod.

    //----------------------------------------------------
    //!	@brief	状態遷移関数(純粋仮想関数).
    //----------------------------------------------------
    public override void Call()
    {
        // Entering State_BuyPaidItem starts the purchase through its -3 branch.
        m_Fsm.ChangeState(State_BuyPaidItem);
    }
	
	//----------------------------------------------------
	//!	@brief	PaidItem購入状態.
	//----------------------------------------------------
	private	void	State_BuyPaidItem
	(
		int		sig
	)
	{
		// Signal -3 sends the request. CB_BuyPaidItem dispatches 1 on success and 2 on failure.
		switch( sig )
		{
		// m_RecvDto and m_eResult are cleared before sending, so case 1 can only see data from
		// this request's callback.
		case -3:
			// リスト問い合わせ結果を初期化する.
			m_RecvDto		= null;

			// 結果を初期化する.
			m_eResult	= EAPI_RESULT.eSUCCESS_RANGE_MIN;

			// パラメータを作成する.
			KiiServerCodeDto.Send_BuyPaidItem	sendDto		= new KiiServerCodeDto.Send_BuyPaidItem();
			sendDto.requestId	= m_RequestID;
			sendDto.id			= m_ID;

			// サーバコード実行.
			KiiUtil.CallServerCode<KiiServerCodeDto.Send_BuyPaidItem, KiiServerCodeDto.Recv_BuyPaidItem>( KiiDefine.EP_BUY_PAID_ITEM, sendDto, CB_BuyPaidItem );
			break;

		// On failure the command ends with the server's error code and no list refresh.
		case 2:
			FinishCommand( CreateResult( m_eResult ) );
			break;
		
		// On success the refresh list from the response is loaded first. After that, State_Finish
		// ends the command with a fixed eSUCCESS_RANGE_MIN rather than m_eResult.
		case 1:
			// 複数オペレーション版でのデフォルトCB登録.
			// 完了状態へ行かないので、ここでパラメータを渡しておく.
			InitRefreshList( m_RecvDto.refreshList, State_Finish );

			// リスト読込み.
			StateTran_RefreshList();
			break;
		}
	}

	//----------------------------------------------------
	//!	@brief	完了状態.
	//----------------------------------------------------
	private	void	State_Finish
	(
		int		sig
	)
	{
		switch( sig )
		{
		// Finishing here reports plain success, regardless of which success code the server
		// returned.
		case -3:
			FinishCommand( CreateResult( EAPI_RESULT.eSUCCESS_RANGE_MIN ) );
			break;
		}
	}

	//----------------------------------------------------
	//!	@brief	PaidItem購入コールバック.
	//----------------------------------------------------
	private	void	CB_BuyPaidItem
	(
		EAPI_RESULT				result,
		KiiServerCodeDto.Recv_BuyPaidItem	recvDto
	)
	{
		// 結果を保存する.
		m_eResult	= result;

		// 成功したらPaidPointを更新し、受信結果を保存する.
		if( KiiUtil.IsServerCodeSuccess( result ) )
		{
			GameParam.SetPaidPoint( recvDto.paidPoint );
			GameParam.SetPaidPointFree( recvDto.paidPointFree );
			// The response must be stored before Dispatch(1), because case 1 reads
			// m_RecvDto.refreshList. On failure it stays null, and case 2 never reads it.
			m_RecvDto = recvDto;
			m_Fsm.Dispatch( 1 );
		}
		else
		{
			LogError( "CB_BuyPaidItem: Result[Fail] Code[{0}]", result );
			m_Fsm.Dispatch( 2 );
		}
	}
}
