using System;
using System.Text;

namespace IAPC.Metro.Util
{
    /*
     * Template Class to store info on a particualar product from the store.
     * Information in this file is availablke only if you initialize the Plugin
     * Only General product Informatuon is povided here. To get receipt information and append information like Offer ID , use PurchaseTemplate
     */
    public class ProductTemplate
    {
        /**
         * Product Types
         */
        public enum ProductTypes
        {
            /// <summary>
            /// First member, so it is the default when a receipt has no ProductType or
            /// ReceiptParser gets no receipt.
            /// </summary>
            Unknown,
            /**
             * Durable App Product. For further information refer to  http://msdn.microsoft.com/en-in/library/windows/apps/hh465419
             */
            Durable,
            /**
             * Consumable App Product. For further information refer to http://msdn.microsoft.com/en-in/library/windows/apps/hh465418
             */
            Consumable
        }

        #region ToString
        /**
         * Prints the Product Information. Primarily for Debugging purpose
         * Returns String
         */
        public override string ToString()
        {
            StringBuilder strBuilder = new StringBuilder();
            // Null fields print as blank so debug output never throws on a missing value.
            strBuilder.AppendLine(String.Format("FormattedPrice : {0}",FormattedPrice != null ?  FormattedPrice : string.Empty));
            strBuilder.AppendLine(String.Format("Name : {0}",Name != null ? Name : string.Empty));
            strBuilder.AppendLine(String.Format("ProductId : {0}",ProductId != null ? ProductId : string.Empty));
            strBuilder.AppendLine(String.Format("IsActive : {0}",IsActive));
            return strBuilder.ToString();
        }
        #endregion

        /**
         * Fromatted Price in local price of the product which also includes currency
         * Sample : Rs. 10
         * Sample : $ 0.10
         */
        public string FormattedPrice { get; private set; }
        /**
         * Name of the product given by Developer 
         */
        public string Name { get; private set; }
        /**
         * Product Id Of the Product
         */
        public string ProductId { get; private set; }
        /**
         * Flag to determine if the product has active state.
         * For further notes see IsProductLicenseActive in main class
         */
        public bool IsActive { get; private set; }

        /**
         * Expiration date for product if its not durable
         * For further notes see documentation http://msdn.microsoft.com/en-in/library/windows.applicationmodel.store.licenseinformation.expirationdate.aspx
         */
        public DateTimeOffset ExpirationDate { get; private set; }
    }
}
