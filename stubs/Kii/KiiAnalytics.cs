// Stand-in for the Kii Cloud SDK's analytics namespace (KiiCorp.Cloud.Analytics). The game imports
// the namespace but calls none of its classes; nothing is recorded.
namespace KiiCorp.Cloud.Analytics
{
	public static class KiiAnalytics
	{
	}
}
