// Stand-in for the framework's chart library (System.Windows.Forms.DataVisualization), which Mono
// leaves unimplemented. Prints the chart, or shows a print preview of it, scaled to the page.

using System.Drawing;
using System.Drawing.Printing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class PrintingManager
    {
        private readonly Chart chart;

        internal PrintingManager(Chart chart)
        {
            this.chart = chart;
        }

        public void PrintPreview()
        {
            using (PrintDocument document = CreateDocument())
            using (var dialog = new PrintPreviewDialog { Document = document })
            {
                dialog.ShowDialog(chart.FindForm());
            }
        }

        public void Print(bool showPrintDialog)
        {
            using (PrintDocument document = CreateDocument())
            {
                if (showPrintDialog)
                {
                    using (var dialog = new PrintDialog { Document = document })
                    {
                        if (dialog.ShowDialog(chart.FindForm()) != DialogResult.OK)
                            return;
                    }
                }
                document.Print();
            }
        }

        /// <summary>
        /// A new PrintDocument is made for each call in this stub; the library's PrintingManager
        /// has a PrintDocument property that keeps its page settings between calls.
        /// </summary>
        private PrintDocument CreateDocument()
        {
            var document = new PrintDocument();
            document.PrintPage += (sender, e) =>
            {
                Rectangle bounds = e.MarginBounds;
                float scale = Math.Min((float)bounds.Width / Math.Max(1, chart.Width), (float)bounds.Height / Math.Max(1, chart.Height));
                e.Graphics.TranslateTransform(bounds.X, bounds.Y);
                e.Graphics.ScaleTransform(scale, scale);
                chart.Draw(e.Graphics, chart.Size);
            };
            return document;
        }
    }
}
