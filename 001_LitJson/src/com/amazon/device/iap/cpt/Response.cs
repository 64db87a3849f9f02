/*
 * Declares callback delegates, each taking one response object for user data, product data or
 * purchase updates.
 */
namespace com.amazon.device.iap.cpt
{
    public delegate void GetUserDataResponseDelegate (GetUserDataResponse eventName);
    public delegate void GetProductDataResponseDelegate (GetProductDataResponse eventName);
    public delegate void GetPurchaseUpdatesResponseDelegate (GetPurchaseUpdatesResponse eventName);
}
