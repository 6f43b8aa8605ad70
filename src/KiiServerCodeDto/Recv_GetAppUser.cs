/*
 * Reply to get_app_user with the paid point balances and payment total.
 */
namespace KiiServerCodeDto
{
	//サーバーコードから返ってくるJSONにより動的に作成される
	public class Recv_GetAppUser : RecvBase
	{
		public int paidPoint = 0;
		public int paidPointFree = 0;
		public int paymentTotal = 0;
	}
};
