// Stand-in for the Amazon in-app purchasing Unity plugin: the plain response types 001's delegates take.
// No store is reached, so no response is ever made.
namespace com.amazon.device.iap.cpt
{
	public class GetUserDataResponse
	{
	}

	public class GetProductDataResponse
	{
	}

	public class GetPurchaseUpdatesResponse
	{
	}
}
