/*
 * Loads the product list from the server when the window opens, sorts it by name and filters it
 * with a search that waits for typing to pause. Clicking a product selects or deselects it and
 * updates its highlight; selectedProducts keeps the selection in the order it was made. One shared
 * label quantity, held in the static qtyPrint, is copied onto every selected product, and the
 * total is that quantity times the number of selected products. The preview button builds a
 * barcode item from the selection, and clicking the preview opens it in ViewerWindow for printing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using ElsaRia.class_models;
using ElsaRia.class_models.utilities;
using ElsaRia.prints.barcode_print;
using MaterialDesignThemes.Wpf;
using Newtonsoft.Json;

namespace ElsaRia
{
    public partial class MainWindow
    {
        /// <summary>
        /// Full list from the last load, sorted by name. The search filters from it, while
        /// productListBox shows only the matching subset.
        /// </summary>
        private List<Product> products = new List<Product>();
        /// <summary>
        /// Debounce timer: each keystroke restarts it, so SearchTimer_Tick fires once, 700 ms after
        /// the last change.
        /// </summary>
        private DispatcherTimer searchTimer = new DispatcherTimer();
        /// <summary>
        /// Kept in selection order. Its last entry is the product shown in the name and price
        /// panel.
        /// </summary>
        private List<Product> selectedProducts = new List<Product>();
        /// <summary>
        /// Label count per product, shared by all selected products. A product that is selected
        /// later copies this value in Product_Select.
        /// </summary>
        internal static int qtyPrint = 0;
        public MainWindow()
        {
            InitializeComponent();

            searchTimer.Interval = TimeSpan.FromMilliseconds(700);
            searchTimer.Tick += SearchTimer_Tick;
            // Shows the total for an empty selection before any product is picked.
            ShowTotalPrint();
        }

        /// <summary>
        /// The setter writes the value to every product selected right now, so they all share one
        /// count. A product that was deselected earlier keeps the count it had then.
        /// </summary>
        private int QtyPrint
        {
            get => qtyPrint;
            set
            {
                selectedProducts.ForEach(product => product.QtyPrint = value);
                qtyPrint = value;
                ShowTotalPrint();
            }
        }

        /// <summary>
        /// For example, 3 selected products at 5 labels each gives a total of 15.
        /// </summary>
        private int TotalPrint => QtyPrint * selectedProducts.Count;

        private void ShowTotalPrint()
        {
            printQueueText.Text = "Total: " + FormatUtils.formatCurrency(TotalPrint) + " label";
        }

        /// <summary>
        /// Stopping the timer here keeps the search to one run per pause in typing.
        /// </summary>
        private void SearchTimer_Tick(object sender, EventArgs e)
        {
            SearchProduct(searchTextBox.Text);
            ((DispatcherTimer)sender).Stop();
        }

        /// <summary>
        /// Makes one BarcodeData per selected product, in selection order. Clearing the container
        /// first leaves the new BarcodeItem as its only child, which is the child
        /// printContainer_MouseUp reads at index 0.
        /// </summary>
        private void showBarcodeButton_Click(object sender, RoutedEventArgs e)
        {
            List<BarcodeData> barcodeDatas = new List<BarcodeData>();

            foreach (Product product in selectedProducts)
            {
                BarcodeData barcodeData = new BarcodeData(product);
                barcodeDatas.Add(barcodeData);
            }
            printContainer.Children.Clear();
            printContainer.Children.Add(new BarcodeItem(barcodeDatas));
        }

        /// <summary>
        /// Opens the preview in the viewer, from which it is printed. The item leaves
        /// printContainer while the viewer holds it, since an element has one parent, and comes
        /// back when the viewer closes.
        /// </summary>
        private void printContainer_MouseUp(object sender, MouseButtonEventArgs e)
        {
            BarcodeItem barcodeItem = printContainer.Children[0] as BarcodeItem;
            printContainer.Children.Clear();

            ViewerWindow viewerWindow = new ViewerWindow(barcodeItem) { Owner = this };
            // Re-adding works only once the item has no parent. ViewerWindow.Window_Closed clears
            // the viewer's container for this.
            viewerWindow.Closed += (s, args) => printContainer.Children.Add(barcodeItem);
            // The viewer is modal, so the main window waits here until it closes.
            viewerWindow.ShowDialog();
        }

        private void exitButton_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            GetProducts();
        }

        /// <summary>
        /// The inner try catches parse failures, and the outer one catches network failures and
        /// timeouts; each case shows a message box. Both paths fall through to the code after the
        /// catches, so a failed load still hides the loader and replaces the list, possibly with an
        /// empty one.
        /// </summary>
        private async void GetProducts()
        {
            loadingGrid.Visibility = Visibility.Visible;
            var products = new List<Product>();
            HttpResponseMessage responseMessage = null;

            try
            {
                responseMessage = await HttpUtils.httpClient.GetAsync(HttpUtils.baseUrl + "/api/master/menujuals/desktop");
                if (responseMessage != null)
                {
                    try
                    {
                        if (responseMessage.StatusCode == System.Net.HttpStatusCode.OK)
                        {
                            // Expects a JSON object with a "data" object whose "menu" array holds
                            // the products. Newtonsoft stores the nested values as JToken objects,
                            // which is why ToObject can be called on each item.
                            var responseJson = JsonConvert.DeserializeObject<Dictionary<string, object>>(await responseMessage.Content.ReadAsStringAsync());
                            dynamic data = responseJson["data"];

                            // If one item fails to convert, the items added before it are kept.
                            // They are then sorted and shown.
                            foreach (var item in data["menu"])
                            {
                                Product product = item.ToObject<Product>();
                                products.Add(product);
                            }
                        }

                        else
                        {
                            // Any status other than 200, including other 2xx codes, counts as a
                            // failure, and the list stays empty.
                            MessageBox.Show("Error: " + responseMessage.StatusCode.ToString(), "Gagal Memuat Data", MessageBoxButton.OK, MessageBoxImage.Hand);
                        }
                    }

                    catch (Exception e)
                    {
                        MessageBox.Show("Error: " + e.Message, "Gagal Memuat Data", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
            }

            // A request that times out is cancelled rather than failed.
            catch (Exception ex) when (ex is HttpRequestException || ex is OperationCanceledException)
            {
                MessageBox.Show(ex.Message);
            }

            loadingGrid.Visibility = Visibility.Collapsed;

            products = products.OrderBy(q => q.Name).ToList();
            this.products = products;

            // Shows the whole new list, even if the search box already holds text.
            productListBox.Items.Clear();
            products.ForEach(product => productListBox.Items.Add(product));
        }

        /// <summary>
        /// Every keystroke shows the loader and restarts the wait. The loader is hidden again when
        /// SearchProduct finishes.
        /// </summary>
        private void searchTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            searchLoading(true);
            ResetTimer(searchTimer);
        }
        /// <summary>
        /// Calling Stop before Start resets the elapsed time, so the 700 ms counts again from this
        /// keystroke.
        /// </summary>
        private void ResetTimer(DispatcherTimer dispatcherTimer)
        {
            dispatcherTimer.Stop();
            dispatcherTimer.Start();
        }

        private void searchLoading(bool isLoading)
        {
            if (isLoading)
            {
                searchIcon.Visibility = Visibility.Hidden;
                searchLoader.Visibility = Visibility.Visible;
            }

            else
            {
                searchIcon.Visibility = Visibility.Visible;
                searchLoader.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Empty text restores the full list. Otherwise a product matches if its name contains the
        /// text, ignoring case, or if its code contains the text, matching case exactly. For
        /// example, "abc" matches the name "ABC Soap", while a code "A12" is matched by "A1" but
        /// not by "a1".
        /// </summary>
        private void SearchProduct(string text)
        {
            productListBox.Items.Clear();
            if (string.IsNullOrEmpty(text))
            {
                products.ForEach(product => productListBox.Items.Add(product));
                searchLoading(false);
                return;
            }

            foreach (var product in products)
            {
                var isMatch = product.Name.ToLower().Contains(searchTextBox.Text.ToLower());

                if (product.Code != null && product.Code.Contains(searchTextBox.Text))
                    isMatch = true;

                if (isMatch)
                    productListBox.Items.Add(product);
            }
            searchLoading(false);
            ControlsUtils.ResetScrollPosition(productListBox);
        }

        /// <summary>
        /// Item containers are created again whenever the list box is refilled, for example after a
        /// search. This handler restores each item's highlight from product.IsSelected. The item
        /// template is expected to be a Grid whose first child is a Border.
        /// </summary>
        private void Product_Loaded(object sender, RoutedEventArgs e)
        {
            var container = sender as Grid;
            var border = container.Children[0] as Border;
            var product = container.DataContext as Product;

            if (product.IsSelected)
            {
                border.BorderBrush = new SolidColorBrush(Colors.RoyalBlue);
                border.Background = (SolidColorBrush)new BrushConverter().ConvertFromString("#DEDEFF");

                // Shows the most recently selected product, not necessarily the item being loaded.
                var pr = selectedProducts[selectedProducts.Count - 1];
                productNameText.Text = pr.Name;
                productPriceText.Text = pr.FormattedPrice;
            }

            else
            {
                border.BorderBrush = new SolidColorBrush(Colors.Transparent);
                border.Background = new SolidColorBrush(Colors.Transparent);
            }
        }

        private void Product_Select(object sender, MouseButtonEventArgs e)
        {
            var container = sender as Grid;
            var border = container.Children[0] as Border;
            Product product = container.DataContext as Product;

            // Toggles the selection. Selecting appends the product to selectedProducts with the
            // current shared count, and deselecting removes it.
            product.IsSelected = !product.IsSelected;

            if (product.IsSelected)
            {
                border.BorderBrush = new SolidColorBrush(Colors.RoyalBlue);
                border.Background = (SolidColorBrush)new BrushConverter().ConvertFromString("#DEDEFF");

                productNameText.Text = product.Name;
                productPriceText.Text = product.FormattedPrice;

                // The QtyPrint setter updated only the products that were already selected, so a
                // new one needs the current value copied in here.
                product.QtyPrint = QtyPrint;
                selectedProducts.Add(product);
            }

            else
            {
                border.BorderBrush = new SolidColorBrush(Colors.Transparent);
                border.Background = new SolidColorBrush(Colors.Transparent);

                selectedProducts.Remove(product);
            }

            // Updates the count badge and the total. The badge's StackPanel is hidden when nothing
            // is selected.
            productsSelectedText.Text = selectedProducts.Count.ToString();
            ShowTotalPrint();
            (productsSelectedText.Parent as StackPanel).Visibility = selectedProducts.Count > 0 ? Visibility.Visible : Visibility.Hidden;

            // After a deselect, the panel falls back to the product selected before it.
            if (selectedProducts.Count > 0)
            {
                var pr = selectedProducts[selectedProducts.Count - 1];
                productNameText.Text = pr.Name;
                productPriceText.Text = pr.FormattedPrice;
            }

            else
            {
                // This branch is reached only when nothing is selected, so the panel is cleared.
                if(product == null || product.IsSelected == false)
                {
                    productNameText.Text = string.Empty;
                    productPriceText.Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// While hovered, the border turns blue. The tint is darker for a selected item and lighter
        /// for an unselected one.
        /// </summary>
        private void Border_MouseEnter(object sender, MouseEventArgs e)
        {
            var border = sender as Border;
            var product = border.DataContext as Product;

            if (product == null)
                return;

            var background = new SolidColorBrush(Colors.Transparent);
            var borderC = new SolidColorBrush(Colors.RoyalBlue);

            if (product.IsSelected)
                background = (SolidColorBrush)new BrushConverter().ConvertFromString("#CDCDFF");

            else
                background = (SolidColorBrush)new BrushConverter().ConvertFromString("#EAEAFF");

            border.Background = background;
            border.BorderBrush = borderC;
        }

        /// <summary>
        /// Restores the resting look used in Product_Loaded and Product_Select: blue border and
        /// tint if the item is selected, transparent if not.
        /// </summary>
        private void Border_MouseLeave(object sender, MouseEventArgs e)
        {
            var border = sender as Border;
            var product = border.DataContext as Product;

            if (product == null)
                return;

            var background = new SolidColorBrush(Colors.Transparent);
            var borderC = new SolidColorBrush(Colors.Transparent);

            if (product.IsSelected)
            {
                background = (SolidColorBrush)new BrushConverter().ConvertFromString("#DEDEFF");
                borderC = new SolidColorBrush(Colors.RoyalBlue);
            }

            border.Background = background;
            border.BorderBrush = borderC;
        }

        /// <summary>
        /// The quantity box is the second child of the button's StackPanel. Writing its Text raises
        /// TextChanged, which is where the value is stored and checked.
        /// </summary>
        private void plusButton_Click(object sender, RoutedEventArgs e)
        {
            var parent = VisualTreeHelper.GetParent(sender as Button) as StackPanel;
            TextBox qtyTextBox = parent.Children[1] as TextBox;

            var newQty = (int)FormatUtils.parseCurrency(qtyTextBox.Text) + 1;
            qtyTextBox.Text = FormatUtils.formatCurrency(newQty);
        }

        private void minusButton_Click(object sender, RoutedEventArgs e)
        {
            var parent = VisualTreeHelper.GetParent(sender as Button) as StackPanel;
            TextBox qtyTextBox = parent.Children[1] as TextBox;

            // This can produce -1 from 0. qtyPrintTextBox_TextChanged then resets the box to 0.
            var newQty = (int)FormatUtils.parseCurrency(qtyTextBox.Text) - 1;
            qtyTextBox.Text = FormatUtils.formatCurrency(newQty);
        }

        /// <summary>
        /// Empty text is ignored so the user can clear the box and type a new number; QtyPrint
        /// keeps its old value until then. Negative values are reset to 0. Writing the formatted
        /// text back raises this handler again with the same number.
        /// </summary>
        private void qtyPrintTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox.Text == string.Empty)
                return;

            if (FormatUtils.parseCurrency(textBox.Text) < 0)
            {
                textBox.Text = "0";
                QtyPrint = 0;
                return;
            }

            QtyPrint = (int)FormatUtils.parseCurrency(textBox.Text);
            textBox.Text = FormatUtils.formatCurrency(textBox.Text);
        }

        /// <summary>
        /// Putting back "0" raises TextChanged, which sets QtyPrint to 0.
        /// </summary>
        private void qtyPrintTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox.Text == string.Empty)
                textBox.Text = "0";
        }

        /// <summary>
        /// Places the caret at the end, so typing adds digits after the existing ones.
        /// </summary>
        private void qtyPrintTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            (sender as TextBox).CaretIndex = (sender as TextBox).Text.Length;
        }

        /// <summary>
        /// Moving focus to the list makes the box lose focus, which runs qtyPrintTextBox_LostFocus.
        /// </summary>
        private void qtyPrintTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                productListBox.Focus();
        } 

        /// <summary>
        /// Matches any character that is not a digit or '+'. Marking such input as handled stops it
        /// before it reaches the box: "5" gets through, while "a" or "-" is dropped.
        /// </summary>
        private static readonly System.Text.RegularExpressions.Regex _regex = new System.Text.RegularExpressions.Regex("[^+0-9]");
        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = _regex.IsMatch(e.Text);
        }

        /// <summary>
        /// The printer confirmed in the dialog becomes the one the viewer prints to; Cancel keeps
        /// the current one.
        /// </summary>
        private void editPrinterButton_Click(object sender, RoutedEventArgs e)
        {
            // If the dialog is cancelled, the printer name stays as it was.
            PrintDialog printDialog = new PrintDialog();
            if (printDialog.ShowDialog() == true)
                AppState.Printer.PrinterName = printDialog.PrintQueue.FullName;
        }

        private void pageButton_MouseLeave(object sender, MouseEventArgs e)
        {
        }

        private void pageButton_MouseEnter(object sender, MouseEventArgs e)
        {
        }
    }
}
