/*
 * Skill item lottery request: lottery id, game money, item count and request id.
 */
namespace KiiServerCodeDto
{
	public class Send_BuyLotterySkillItem : SendBase
	{
		public int		lotteryId		= 0;
		public int		gameMoney		= 0;
		public int		skillItemCount	= 0;
		public string	requestId		= string.Empty;
	}
}
