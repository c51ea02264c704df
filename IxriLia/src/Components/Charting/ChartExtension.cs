/*
 * Extension methods that let a WinForms Chart be saved as an image file, copied to the clipboard
 * or printed. Each call is independent of the others.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace IxriLia.Components.Charting
{
    /// <summary>
    /// Сохранение, копирование и печать графика из контекстных меню
    /// </summary>
    public static class ChartExtension
    {
        public static void ExtensionSaveImage(this Chart chart)
        {
            // The using block disposes the dialog, and "Chart" is the suggested file name.
            using (var dialog = new SaveFileDialog { Filter = "PNG (*.png)|*.png|JPEG (*.jpg)|*.jpg|BMP (*.bmp)|*.bmp|GIF (*.gif)|*.gif", FileName = "Chart" })
            {
                if (dialog.ShowDialog(chart.FindForm()) != DialogResult.OK)
                    return;

                ChartImageFormat format;
                // The format follows the extension actually typed, not the selected filter. Both
                // ".jpg" and ".jpeg" map to JPEG, and any other or missing extension saves as PNG.
                switch (Path.GetExtension(dialog.FileName).ToLowerInvariant())
                {
                    case ".jpg": case ".jpeg": format = ChartImageFormat.Jpeg; break;
                    case ".bmp": format = ChartImageFormat.Bmp; break;
                    case ".gif": format = ChartImageFormat.Gif; break;
                    default: format = ChartImageFormat.Png; break;
                }

                // A failed save is reported in a message box over the chart's form, not thrown.
                try
                {
                    chart.SaveImage(dialog.FileName, format);
                }
                catch (Exception e)
                {
                    MessageBox.Show(chart.FindForm(), e.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        public static void ExtensionCopyToClipboard(this Chart chart)
        {
            using (var stream = new MemoryStream())
            {
                // The chart is rendered into memory as BMP and read back as an Image for the
                // clipboard. Errors here are not caught.
                chart.SaveImage(stream, ChartImageFormat.Bmp);
                Clipboard.SetImage(Image.FromStream(stream));
            }
        }

        public static void ExtensionPrintPreview(this Chart chart)
        {
            chart.Printing.PrintPreview();
        }

        public static void ExtensionPrint(this Chart chart)
        {
            // Passing true shows the print dialog before printing.
            chart.Printing.Print(true);
        }
    }
}
