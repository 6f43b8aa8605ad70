//----------------------------------------------------------------------------
/*!
	@file	KiiCmdBuyBox.cs
	@brief	ガチャボックス.
	@date			2013/09/23
	@date updated	2013/09/24
*/
//----------------------------------------------------------------------------

public class		KiiCmdBuyBox	: KiiCmdBase
{
	//========================================================================
	//		PrivateVariable.
	//========================================================================
	#region PrivateVariable.
	// 購入するボックスタイプ.
    EBOX_TYPE m_eBoxType;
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
    //!	@brief	購入するガチャを指定する.
    //----------------------------------------------------
	public KiiCmdBuyBox(EBOX_TYPE eBoxType)
    {
        // A new GUID is made once per command object, so every send from this instance carries the
        // same requestId.
        m_RequestID = System.Guid.NewGuid().ToString();
        m_eBoxType = eBoxType;
	}
	#endregion	// PublicMethod.

    //----------------------------------------------------
    //!	@brief	状態遷移関数(純粋仮想関数).
    //----------------------------------------------------
    public override void Call()
    {
        // Switching into State_BuyBox starts the purchase. Its -3 branch builds and sends the
        // request.
        m_Fsm.ChangeState(State_BuyBox);
    }
	
	//----------------------------------------------------
	//!	@brief	ガチャ購入状態.
	//----------------------------------------------------
	private	void	State_BuyBox
	(
		int		sig
	)
	{
		// Signal -3 sends the request. Signals 1 and 2 come only from CB_BuyBox, for success and
		// failure.
		switch( sig )
		{
		// m_eResult is reset before each send, so a result left over from an earlier run cannot
		// leak into this one.
		case -3:
			// 結果を初期化する.
			m_eResult	= EAPI_RESULT.eSUCCESS_RANGE_MIN;

			// パラメータを作成する.
			KiiServerCodeDto.Send_BuyBox	sendDto		= new KiiServerCodeDto.Send_BuyBox();
			sendDto.requestId	= m_RequestID;
			sendDto.boxType		= m_eBoxType;

			// サーバコード実行.
			KiiUtil.CallServerCode<KiiServerCodeDto.Send_BuyBox, KiiServerCodeDto.Recv_BuyBox>( KiiDefine.EP_BUY_BOX, sendDto, CB_BuyBox );
			break;

		// Success and failure both finish with the stored m_eResult. The split matters only
		// because the paid points are updated before signal 1.
		case 1:
			FinishCommand( CreateResult( m_eResult ) );
			break;

		case 2:
			FinishCommand( CreateResult( m_eResult ) );
			break;
		}
	}

	//----------------------------------------------------
    //!	@brief	ガチャ購入コールバック.
    //----------------------------------------------------
	private	void	CB_BuyBox
	(
		EAPI_RESULT				result,
		KiiServerCodeDto.Recv_BuyBox	recvDto
	)
	{
		// 結果を保存する.
		m_eResult	= result;

		// 成功したらPaidPointを更新する.
		if( KiiUtil.IsServerCodeSuccess( result ) )
		{
			// Paid points are stored before Dispatch(1), so they are already current when
			// FinishCommand runs.
			GameParam.SetPaidPoint( recvDto.paidPoint );
			GameParam.SetPaidPointFree( recvDto.paidPointFree );
			m_Fsm.Dispatch( 1 );
		}
		else
		{
			// The failing code is logged before signal 2 finishes the command with that same code.
			LogError( "CB_BuyBox: Result[Fail] Code[{0}]", result );
			m_Fsm.Dispatch( 2 );
		}
	}
}
