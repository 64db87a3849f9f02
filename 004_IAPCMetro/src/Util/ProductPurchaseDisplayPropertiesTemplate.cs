/*
 * Holds a product's display name, description and image location as settable properties, filled in
 * after construction or by name alone.
 */
using System;

namespace IAPC.Metro.Util
{
    public class ProductPurchaseDisplayPropertiesTemplate
    {
        /// <summary>
        /// Leaves all three properties null until they are assigned.
        /// </summary>
        public ProductPurchaseDisplayPropertiesTemplate()
        {
        }

        public ProductPurchaseDisplayPropertiesTemplate(string name)
        {
            this.Name = name;
        }

        public string Description { get; set; }
        public Uri Image { get; set; }
        public string Name { get; set; }
    }
}
