/*
 * Turns a laid-out WPF element into a paged FixedDocument and prints it. GetFixedDocument takes
 * its page size from the dialog's printable area, so the same dialog should go on to
 * PrintNoPreview. The element must already be measured and arranged, because its ActualHeight sets
 * the page count.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;

namespace ElsaRia.class_models.utilities
{
    public static class PrintHelper
    {
        /// <summary>
        /// Cuts the element, as it is laid out, into pages of the dialog's printable size, top to
        /// bottom, with as many pages as its height needs.
        /// </summary>
        public static FixedDocument GetFixedDocument(FrameworkElement toPrint, PrintDialog printDialog)
        {
            Size pageSize = new Size(printDialog.PrintableAreaWidth, printDialog.PrintableAreaHeight);
            FixedDocument document = new FixedDocument();
            document.DocumentPaginator.PageSize = pageSize;

            // For example, an ActualHeight of 2500 with a page height of 1000 gives Ceiling(2.5) =
            // 3 pages; an element not yet laid out has height 0 and yields a document with no
            // pages.
            int pageCount = (int)Math.Ceiling(toPrint.ActualHeight / pageSize.Height);
            for (int i = 0; i < pageCount; i++)
            {
                FixedPage page = new FixedPage { Width = pageSize.Width, Height = pageSize.Height };
                // The brush's Viewbox picks out band i of the element. Stretch None with top-left
                // alignment keeps it at 1:1 scale, so page i = 1 shows y from 1000 to 2000 and the
                // bands meet without gaps.
                page.Children.Add(new Rectangle
                {
                    Width = pageSize.Width,
                    Height = pageSize.Height,
                    Fill = new VisualBrush(toPrint)
                    {
                        Stretch = Stretch.None,
                        AlignmentX = AlignmentX.Left,
                        AlignmentY = AlignmentY.Top,
                        ViewboxUnits = BrushMappingMode.Absolute,
                        Viewbox = new Rect(0, i * pageSize.Height, pageSize.Width, pageSize.Height)
                    }
                });

                // The page is attached through IAddChild before the PageContent joins the
                // document.
                PageContent pageContent = new PageContent();
                ((IAddChild)pageContent).AddChild(page);
                document.Pages.Add(pageContent);
            }

            return document;
        }

        /// <summary>
        /// Prints to the dialog's PrintQueue without showing the dialog.
        /// </summary>
        public static void PrintNoPreview(PrintDialog printDialog, FixedDocument document)
        {
            // "Barcode" is the job name the print queue shows.
            printDialog.PrintDocument(document.DocumentPaginator, "Barcode");
        }
    }
}
