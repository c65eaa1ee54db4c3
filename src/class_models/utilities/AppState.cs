using System.Drawing.Printing;

namespace ElsaRia.class_models.utilities
{
    public static class AppState
    {
        /// <summary>
        /// The printer the labels go to; a new PrinterSettings names the system's default printer.
        /// </summary>
        public static PrinterSettings Printer = new PrinterSettings();
    }
}
