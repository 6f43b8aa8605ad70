/*
 * Reply to delete_operation; only the shared reply fields are read.
 */
namespace KiiServerCodeDto
{
	public class Recv_DelOperation : RecvBase
	{
	}
}
