/*
 * Reply to a skill item lottery purchase with point balances and object id.
 */
namespace KiiServerCodeDto
{
	public class Recv_BuyLotterySkillItem : RecvBase
	{
		public int		paidPoint		= 0;
		public int		paidPointFree	= 0;
		public string	objId			= string.Empty;
	}
}
