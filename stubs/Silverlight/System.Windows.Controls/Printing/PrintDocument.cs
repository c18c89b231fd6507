// Stand-in for Silverlight 5's System.Windows.Printing: PrintDocument raises PrintPage for each page
// and prints the page's visual through WPF's PrintDialog, then raises EndPrint.
using System.Windows.Controls;

namespace System.Windows.Printing
{
    public sealed class PrinterFallbackSettings
    {
        public bool ForceVector { get; set; }

        public double OpacityThreshold { get; set; }
    }

    public sealed class PrintPageEventArgs : EventArgs
    {
        internal PrintPageEventArgs(Size printableArea)
        {
            PrintableArea = printableArea;
        }

        public Size PrintableArea { get; private set; }

        public UIElement PageVisual { get; set; }

        public bool HasMorePages { get; set; }
    }

    public sealed class EndPrintEventArgs : EventArgs
    {
        public Exception Error { get; internal set; }
    }

    public sealed class PrintDocument
    {
        public event EventHandler<PrintPageEventArgs> PrintPage;

        public event EventHandler<EndPrintEventArgs> EndPrint;

        public void Print(string documentName, PrinterFallbackSettings printerFallbackSettings, bool useDefaultPrinter)
        {
            EndPrintEventArgs end = new EndPrintEventArgs();
            try
            {
                PrintDialog dialog = new PrintDialog();
                if (useDefaultPrinter || dialog.ShowDialog() == true)
                {
                    Size area = new Size(dialog.PrintableAreaWidth, dialog.PrintableAreaHeight);
                    PrintPageEventArgs e;
                    do
                    {
                        e = new PrintPageEventArgs(area);
                        if (PrintPage != null)
                            PrintPage(this, e);
                        if (e.PageVisual != null)
                        {
                            e.PageVisual.Measure(area);
                            e.PageVisual.Arrange(new Rect(area));
                            dialog.PrintVisual(e.PageVisual, documentName);
                        }
                    }
                    while (e.HasMorePages);
                }
            }
            catch (Exception ex)
            {
                end.Error = ex;
            }
            if (EndPrint != null)
                EndPrint(this, end);
        }
    }
}
