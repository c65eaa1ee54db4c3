using ElsaRia.class_models.utilities;

namespace ElsaRia.class_models
{
    /// <summary>
    /// One entry of the server's menu, e.g. {"name": "Kopi Susu", "code": "KS001", "price": 15000}.
    /// </summary>
    public class Product
    {
        public string Name { get; set; }

        /// <summary>
        /// May be null when the product has no code.
        /// </summary>
        public string Code { get; set; }

        public int Price { get; set; }

        /// <summary>
        /// The price as the list shows it, e.g. "Rp 15.000".
        /// </summary>
        public string FormattedPrice => "Rp " + FormatUtils.formatCurrency(Price);

        public bool IsSelected { get; set; }

        /// <summary>
        /// Number of labels printed for this product.
        /// </summary>
        public int QtyPrint { get; set; }
    }
}
