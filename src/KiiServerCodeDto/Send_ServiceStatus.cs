/*
 * Service status request, which sends only the shared version and user id.
 */
namespace KiiServerCodeDto
{
	public class Send_ServiceStatus : SendBase
	{
	}
}
