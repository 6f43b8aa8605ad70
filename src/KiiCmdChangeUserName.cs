/// <summary>
/// Sends a change_user_name operation holding one update for the user's basic object, stamped with
/// the locally held object version and the new name. KiiCmdOpExec does the sending, paging,
/// refreshing and deletion.
/// </summary>
public class KiiCmdChangeUserName : KiiCmdOpExec
{
	private string		m_UserName	= string.Empty;
	
	public KiiCmdChangeUserName(string userName)
	{
		m_UserName	= userName;
	}

	protected override EAPI_RESULT CreateSendDto( out KiiServerCodeDto.Send_ReqOperation sendDto )
	{
		sendDto = new KiiServerCodeDto.Send_ReqOperation("change_user_name");

		KiiOpCmd opCmd	= new KiiOpCmd();
		opCmd.bucket	= KiiDefine.BN_US_USER_BASIC;
		opCmd.objId		= KiiDefine.OI_USER_BASIC;
		opCmd.objVer	= GameParam.GetUserBasicUsrd().Version;
		opCmd.opType	= EKIIOP_TYPE.eUPDATE;
		opCmd.requests.Add( "userName", m_UserName );
		
		sendDto.opList.Add( opCmd );
		return EAPI_RESULT.eSUCCESS_RANGE_MIN;
	}
}
