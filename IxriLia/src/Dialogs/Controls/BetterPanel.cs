using System.Windows.Forms;

namespace IxriLia.Dialogs.Controls
{
    /// <summary>
    /// Панель без мерцания при прокрутке
    /// </summary>
    public class BetterPanel : Panel
    {
        public BetterPanel()
        {
            DoubleBuffered = true;
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
        }
    }
}
