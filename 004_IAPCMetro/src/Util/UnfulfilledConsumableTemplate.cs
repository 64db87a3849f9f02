using System;

namespace IAPC.Metro.Util
{
    /*
     List of Products of a Consumable type which user has purchased , but unfilifiled. 
     */
    public class UnfulfilledConsumableTemplate
    {
        /// <summary>
        /// These fields are never assigned, so every property reads null or Guid.Empty.
        /// </summary>
        private string offerId;
        private string productId;
        private Guid transactionId;
        public string OfferId { get { return offerId; } }
        public string ProductId { get { return productId; } }
        public Guid TransactionId { get { return transactionId; } }
    }
}
