/*
 * Copies the label fields of a Product when constructed, FormattedPrice included, into get-only
 * properties; later edits to the product leave labels already built unchanged.
 */
using ElsaRia.class_models;

namespace ElsaRia.prints.barcode_print
{
    /// <summary>
    /// What the labels of one selected product show.
    /// </summary>
    public class BarcodeData
    {
        public BarcodeData(Product product)
        {
            Name = product.Name;
            Code = product.Code;
            FormattedPrice = product.FormattedPrice;
            QtyPrint = product.QtyPrint;
        }

        public string Name { get; }

        public string Code { get; }

        public string FormattedPrice { get; }

        public int QtyPrint { get; }
    }
}
