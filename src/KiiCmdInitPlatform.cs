/*
 * Builds the "init_platform" server operation: one update to the user-basic object, carrying its
 * cached version, that sets platform to 1 and sends the device model and name from Unity's
 * SystemInfo.
 */
using UnityEngine;

public class KiiCmdInitPlatform : KiiCmdOpExec
{
	public KiiCmdInitPlatform() {}
	
	protected override EAPI_RESULT CreateSendDto( out KiiServerCodeDto.Send_ReqOperation sendDto )
	{
		sendDto = new KiiServerCodeDto.Send_ReqOperation( "init_platform" );

		UserBasicUsrd userBasicUsrd = GameParam.GetUserBasicUsrd();

		KiiOpCmd cmd = new KiiOpCmd();
		cmd.bucket = KiiDefine.BN_US_USER_BASIC;
		cmd.objId = KiiDefine.OI_USER_BASIC;
		cmd.objVer = userBasicUsrd.Version;
		cmd.opType = EKIIOP_TYPE.eUPDATE;
		cmd.requests.Add( "platform", 1 );
		cmd.requests.Add( "deviceModel", SystemInfo.deviceModel );
		cmd.requests.Add( "deviceName", SystemInfo.deviceName );
		sendDto.opList.Add( cmd );

		return EAPI_RESULT.eSUCCESS_RANGE_MIN;
	}
}
