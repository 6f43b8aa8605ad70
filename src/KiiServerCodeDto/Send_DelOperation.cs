/*
 * Delete request naming the operation id that request_operation returned.
 */
namespace KiiServerCodeDto
{
	public class Send_DelOperation : SendBase
	{
		public string		opId		= string.Empty;
	}
}
