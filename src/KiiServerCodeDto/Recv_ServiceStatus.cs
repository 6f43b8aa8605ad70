/*
 * Service status reply holding the server timestamp as a long.
 */
namespace KiiServerCodeDto
{
	public class Recv_ServiceStatus : RecvBase
	{
		// サーバ日時
		public long					ts	= 0;
	}
}
