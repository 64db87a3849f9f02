using System;
using System.Collections.Generic;
using System.Text;

namespace IAPC.Metro.Util
{
    /*
     Template Class to store info on a load complete Event/Delegate
     used internally
     */
    public class LoadCompleteTemplate : BaseOfCallbackTemplate
    {
        /// <summary>
        /// May be null; ToString checks for that, so callers reading Products should check as well.
        /// </summary>
        private Dictionary<string, ProductTemplate> products;
        /*
         Dictionary Containing information on the products related to the App which is initialized.
         Key is the productId 
         use the ProductTemplate class for reference
         Value contains information on the product of the application
         */ 
        public Dictionary<string,ProductTemplate> Products
        {
            get { return products; }
        }

        internal LoadCompleteTemplate(Dictionary<string, ProductTemplate> products,string error = null) : base(error)
        {
            this.products = products;
        }

        #region ToString
        public override string ToString()
        {
            StringBuilder strBuilder = new StringBuilder(base.ToString());
            strBuilder.AppendLine("Products : ");
            // A null dictionary is reported as "No products Found", while an empty dictionary
            // prints only the header.
            if (products == null)
            {
                strBuilder.AppendLine("No products Found");
                return strBuilder.ToString();
            }
            foreach (KeyValuePair<string, ProductTemplate> product in products)
            {
                // This prints the KeyValuePair, which shows as "[key, value]" and places the
                // product's multi-line ToString inside the brackets.
                strBuilder.AppendLine(product.ToString());
            }
            return strBuilder.ToString();
        }
        #endregion
    }
}
