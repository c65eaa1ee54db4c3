/*
 * Shows a barcode preview that the caller passes in and prints it to the printer named in
 * AppState. When it closes, it empties its container so the caller can put the item back where it
 * came from.
 */
using System.Windows;
using System.Windows.Controls;
using System.Printing;
using ElsaRia.prints.barcode_print;
using ElsaRia.class_models.utilities;

namespace ElsaRia
{
    public partial class ViewerWindow
    {
        public ViewerWindow(BarcodeItem item)
        {
            InitializeComponent();
            // The item must have no parent when it is passed in, because an element can have only
            // one parent.
            contentContainer.Children.Add(item);
        }

        private void closeButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void PrintButton_Click(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            button.IsEnabled = false;

            PrintDialog pd = new PrintDialog();

            // Prints straight to the configured printer without showing the print dialog.
            // The server and queue are released once the document has been sent.
            using (PrintServer printServer = new PrintServer())
            using (pd.PrintQueue = new System.Printing.PrintQueue(printServer, AppState.Printer.PrinterName))
                PrintHelper.PrintNoPreview(pd, PrintHelper.GetFixedDocument(contentContainer, pd));
            button.IsEnabled = true;
        }

        private void Window_Closed(object sender, System.EventArgs e)
        {
            // This releases the item so the main window's Closed handler can add it back to its
            // own container.
            contentContainer.Children.Clear();
        }
    }
}
