/*
 * Reply to the app user id lookup, holding a single integer id.
 */
namespace KiiServerCodeDto
{
	public class Recv_GetAppUserID : RecvBase
	{
		// GameParamのuserIDと等しいのでレスポンスに書き込んでおく必要がある
		public int					appUserId = 0;
	}
}
