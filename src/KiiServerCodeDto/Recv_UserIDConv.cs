/*
 * A reply type that adds no fields to the shared reply fields.
 */
namespace KiiServerCodeDto
{
	public class Recv_UserIDConv : RecvBase
	{
	}
}
