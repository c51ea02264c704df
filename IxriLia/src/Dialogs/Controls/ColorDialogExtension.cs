using System.Drawing;
using System.Windows.Forms;

namespace IxriLia.Dialogs.Controls
{
    /// <summary>
    /// Диалог выбора цвета с заголовком и начальным положением
    /// </summary>
    public class ColorDialogExtension : ColorDialog
    {
        /// <summary>
        /// Where the caller wants the dialog; kept for the platform dialog, which places itself.
        /// </summary>
        public Point Location { get; set; }

        public string Title { get; set; }
    }
}
