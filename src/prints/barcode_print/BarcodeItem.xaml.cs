using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ZXing;
using ZXing.Common;

namespace ElsaRia.prints.barcode_print
{
    /// <summary>
    /// Shows QtyPrint labels for each BarcodeData, in the order given.
    /// </summary>
    public partial class BarcodeItem
    {
        private static readonly ZXing.Presentation.BarcodeWriter barcodeWriter = new ZXing.Presentation.BarcodeWriter
        {
            Format = BarcodeFormat.CODE_128,
            Options = new EncodingOptions { Width = 200, Height = 50, Margin = 0, PureBarcode = true }
        };

        public BarcodeItem(List<BarcodeData> barcodeDatas)
        {
            InitializeComponent();
            labelItems.ItemsSource = barcodeDatas.SelectMany(barcodeData => Enumerable.Repeat(barcodeData, barcodeData.QtyPrint)).ToList();
        }

        /// <summary>
        /// ZXing refuses empty content, so a product without a code gets its labels without a
        /// barcode.
        /// </summary>
        private void Barcode_Loaded(object sender, RoutedEventArgs e)
        {
            Image image = sender as Image;
            BarcodeData barcodeData = image.DataContext as BarcodeData;

            if (!string.IsNullOrEmpty(barcodeData.Code))
                image.Source = barcodeWriter.Write(barcodeData.Code);
        }
    }
}
