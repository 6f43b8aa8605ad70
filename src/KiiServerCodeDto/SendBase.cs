/*
 * Every request carries the app version and the user id, both read when the request object is
 * constructed.
 */
namespace KiiServerCodeDto
{
	public class SendBase
	{
		public string		ver			= AppDefine.APP_VERSION;
		public int			appUserId	= GameParam.GetUserID();
	}
}
