using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Text;

namespace IAPC.Metro.Util
{
    /*
     * Template Class to store info Purchase Events/ Delegates
     * This class contains receipt and extra related Information to a purchase. 
     */
    public class PurchaseTemplate : BaseOfCallbackTemplate
    {
        /*
         Gets the Receipt for the pruchase in XML Format. Not applicable for Full Application/Product Purchase on Windows Phone 8.0 ( Not supported until 8.0 update 2 )
         Given the reeipt , use ReceiptParser utility class to get necessaryu product Information like , PublisherName ,  PublisherUserName, Purchase Date etc..
         */
        public string Receipt { get; private set; }

        /*
         Product id for which the purchase has been successfull
         */
        public string ProductId { get; private set; }

        /*
         Gets a UI based offer Id - Windows Phone 8.0 Purchases have this feature for i8 and beyond
         */
        public string OfferId { get; private set; }
        
        /**
         * see @ MSDN : http://msdn.microsoft.com/en-us/library/windows/apps/windows.applicationmodel.store.productpurchasestatus.aspx
         * Purchase Status
         */
        public ProductPurchaseStatuses Status { get; private set; }
        /**
         * see @ MSDN : http://msdn.microsoft.com/en-us/library/windows/apps/windows.applicationmodel.store.produc
         * tlicenseinformation.transactionid.aspx
         * See Also ConsumablesTemplate
         */
        public Guid TransactionId { get; private set; }
        /// <summary>
        /// Status, OfferId and TransactionId are never set here and keep their defaults, which are
        /// Succeeded, null and Guid.Empty.
        /// </summary>
        internal PurchaseTemplate(string productId,string receipt, string error) : base(error)
        {
            this.Receipt = receipt;
            this.ProductId = productId;
        }

        #region ReceiptParser

        public ReceiptParser ParsedReceipt
        {
            get
            {
                // A new parser is built on every read, so the XML is parsed again each time; cache
                // the result when reading several fields.
                return new ReceiptParser(Receipt);
            }
        }


        /*
         Utility class to apprehend information about the product receipt from the Information Given in the XML format in the Receipt Area
         */ 
        public class ReceiptParser
        {
            /*
             Price given by the publisher  for the Product
             */
            public string PurchasePrice { get; private set; }
            /*
             Date of Purchase 
             */
            public DateTime PurchaseDate { get; private set; }
            /*
             Receipt ID - UUID for internal usage. 
             */
            public string Id { get; private set; }
            /*
             App Id with which the product is associated with
             */
            public string AppId { get; private set; }
            /*
             Product id which the product is associated with
             */
            public string ProductId { get; private set; }
            /*
             Product Type , Durable or Consumable
             */
            public ProductTemplate.ProductTypes ProductType { get; private set; }
            /*
             Publisher User Name of the Publisher of the App
             */
            public string PublisherUserId { get; private set; }
            /*
             Device Id of the Publisher 
             */
            public string PublisherDeviceId { get; private set; }
            /*
             * Microsoft Product ID Some other Random ID 
             */
            public string MicrosoftProductId { get; private set; }
            /*
             App ID for the unique ID for the App
             */
            public string MicrosoftAppId { get; private set; }

            /*
             Initialize the Parser and parse information from the given receipt.
             Receipt can be null. In that case all the properties will give some default values
             */
            public ReceiptParser(string receipt)
            {
                // Null or empty receipts leave every property at its default: null strings,
                // DateTime.MinValue and ProductType Unknown.
                if (String.IsNullOrEmpty(receipt)) return;

                Dictionary<string, string> keyValuePairs = new Dictionary<string, string>();
                // XDocument.Parse throws on malformed XML, and nothing here catches that
                // exception.
                foreach (XElement element in XDocument.Parse(receipt).Descendants())
                {
                    // Matches on local name only, so a namespaced ProductReceipt element is still
                    // found.
                    if (element.Name.LocalName.Equals("ProductReceipt"))
                    {
                        foreach (XAttribute attr in element.Attributes())
                        {
                            // Dictionary.Add throws on a duplicate key, so two ProductReceipt
                            // elements carrying the same attribute make the constructor throw.
                            keyValuePairs.Add(attr.Name.LocalName, attr.Value);
                        }
                    }
                }

                if (keyValuePairs.ContainsKey("PurchasePrice"))
                    this.PurchasePrice = keyValuePairs["PurchasePrice"];
                if (keyValuePairs.ContainsKey("PurchaseDate"))
                    this.PurchaseDate = Convert.ToDateTime(keyValuePairs["PurchaseDate"]);
                if (keyValuePairs.ContainsKey("Id"))
                    this.Id = keyValuePairs["Id"];
                if (keyValuePairs.ContainsKey("AppId"))
                    this.AppId = keyValuePairs["AppId"];
                if (keyValuePairs.ContainsKey("ProductId"))
                    this.ProductId = keyValuePairs["ProductId"];
                if (keyValuePairs.ContainsKey("ProductType"))
                {
                    // Matching is exact and case-sensitive, so "durable" maps to Unknown.
                    switch (keyValuePairs["ProductType"])
                    {
                        case "Durable":
                            this.ProductType = ProductTemplate.ProductTypes.Durable;
                            break;
                        case "Consumable":
                            this.ProductType = ProductTemplate.ProductTypes.Consumable;
                            break;
                        default:
                            this.ProductType = ProductTemplate.ProductTypes.Unknown;
                            break;
                    }
                }
                if (keyValuePairs.ContainsKey("PublisherUserId"))
                    this.PublisherUserId = keyValuePairs["PublisherUserId"];
                if (keyValuePairs.ContainsKey("PublisherDeviceId"))
                    this.PublisherDeviceId = keyValuePairs["PublisherDeviceId"];
                if (keyValuePairs.ContainsKey("MicrosoftProductId"))
                    this.MicrosoftProductId = keyValuePairs["MicrosoftProductId"];
                if (keyValuePairs.ContainsKey("MicrosoftAppId"))
                    this.MicrosoftAppId = keyValuePairs["MicrosoftAppId"];
            }
        }
        #endregion

        #region ToString

        public override string ToString()
        {
            StringBuilder strBuilder = new StringBuilder(base.ToString());
            strBuilder.AppendLine(String.Format("ProductId : {0}", ProductId == null ? String.Empty : ProductId));
            strBuilder.AppendLine(String.Format("Receipt : {0}", Receipt == null ? String.Empty : Receipt));
            strBuilder.AppendLine(String.Format("Status : {0}", Status));
            strBuilder.AppendLine(String.Format("OfferId : {0}", OfferId == null ? String.Empty : OfferId));
            strBuilder.AppendLine(String.Format("TransactionId : {0}", TransactionId.ToString()));
            return strBuilder.ToString();
        }

        #endregion
    }
}
