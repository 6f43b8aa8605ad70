/*
 * Operation reply holding the operation's id and, on length over, the next page offset.
 */
namespace KiiServerCodeDto
{
	public class Recv_ReqOperation : RecvBase
	{
		public int			offset		= 0;
		public string		opId		= string.Empty;
	}
}
