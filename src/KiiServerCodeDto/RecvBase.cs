/*
 * Fields every server code reply shares: result code, changed objects and server error text.
 */
namespace KiiServerCodeDto
{
	public class RecvBase
	{
		// 結果コード
		public int						code			= 0;

		// 更新オブジェクト一覧
		public KiiOpRefreshInfo[]		refreshList;

		// サーバ側が独自に定義したエラーメッセージ
		public string					errMessage		= string.Empty;
	}
}
