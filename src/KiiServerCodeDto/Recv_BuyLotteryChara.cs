/*
 * Reply to a character lottery purchase: level cap, point balances and object id.
 */
namespace KiiServerCodeDto
{
	public class Recv_BuyLotteryChara : RecvBase
	{
		public int		levelCap		= 0;
		public int		paidPoint		= 0;
		public int		paidPointFree	= 0;
		public string	objId			= string.Empty;
	}
}
