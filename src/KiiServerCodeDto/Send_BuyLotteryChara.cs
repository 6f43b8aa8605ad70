/*
 * Character lottery request: a lottery id plus a request id string.
 */
namespace KiiServerCodeDto
{
	public class Send_BuyLotteryChara : SendBase
	{
		public int			lotteryId	= 0;
		public string		requestId	= string.Empty;
	}
}
