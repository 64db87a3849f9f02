namespace IAPC.Metro.Util
{
    /// <summary>
    /// Order and names matter because ToString and callers compare these values; Succeeded is the
    /// default, so an unset Status reads as success.
    /// </summary>
    public enum ProductPurchaseStatuses
    {
        /*Transaction Successful */
        Succeeded,
        /* Product or app already purchased */
        AlreadyPurchased,
        /*NotFulfilled - Applies to Consumable items - probably Licence not given to the user*/
        NotFulfilled,
        /*Transaction In complete - Euro Country Specific Status . EC countries have a limit of 48 hours to cancel the pruchase. Test this on a device with Euro*/
        NotPurchased
    };

    /// <summary>
    /// Succeeded is value zero and therefore the default for an unset result.
    /// </summary>
    public enum FulfillmentResults
    {
        Succeeded,
        NothingToFulfill,
        PurchasePending,
        PurchaseReverted,
        ServerError
    }
}
