/*
 * Checks how the server's JSON menu becomes Product objects, and how a selected Product becomes
 * the BarcodeData its labels print from.
 */
using System.Collections.Generic;
using ElsaRia.class_models;
using ElsaRia.prints.barcode_print;
using Newtonsoft.Json;
using Xunit;

namespace ElsaRia.Tests
{
    public class ProductTests
    {
        /// <summary>
        /// Reads the server's answer as MainWindow.GetProducts does.
        /// </summary>
        private static List<Product> ReadMenu(string body)
        {
            var products = new List<Product>();
            var responseJson = JsonConvert.DeserializeObject<Dictionary<string, object>>(body);
            // The value under "data" is a Newtonsoft JObject, read dynamically so that
            // data["menu"] gives the array of entries.
            dynamic data = responseJson["data"];

            foreach (var item in data["menu"])
            {
                // Newtonsoft matches the lowercase JSON keys to the properties without regard to
                // case; entries lacking isSelected or qtyPrint leave them false and 0.
                Product product = item.ToObject<Product>();
                products.Add(product);
            }
            return products;
        }

        [Fact]
        public void MenuEntriesBecomeProducts()
        {
            // The second entry's null code is the case BarcodeItem shows without a barcode.
            var products = ReadMenu("{\"data\": {\"menu\": [{\"name\": \"Kopi Susu\", \"code\": \"KS001\", \"price\": 15000}, {\"name\": \"Air Mineral\", \"code\": null, \"price\": 5000}]}}");

            Assert.Equal(2, products.Count);
            Assert.Equal("Kopi Susu", products[0].Name);
            Assert.Equal("KS001", products[0].Code);
            Assert.Equal(15000, products[0].Price);
            // Derived as 15000 giving "15.000", then "Rp " in front.
            Assert.Equal("Rp 15.000", products[0].FormattedPrice);
            Assert.Null(products[1].Code);
        }

        [Fact]
        public void BarcodeDataTakesTheSelectedProductsLabel()
        {
            // IsSelected is set but not copied; BarcodeData takes only the four label fields.
            var product = new Product { Name = "Kopi Susu", Code = "KS001", Price = 15000, IsSelected = true, QtyPrint = 5 };

            var barcodeData = new BarcodeData(product);

            Assert.Equal("Kopi Susu", barcodeData.Name);
            Assert.Equal("KS001", barcodeData.Code);
            Assert.Equal("Rp 15.000", barcodeData.FormattedPrice);
            Assert.Equal(5, barcodeData.QtyPrint);
        }
    }
}
