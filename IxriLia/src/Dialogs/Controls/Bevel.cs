using System.Drawing;
using System.Windows.Forms;

namespace IxriLia.Dialogs.Controls
{
    /// <summary>
    /// Разделительная линия: an etched horizontal line along the middle of the control.
    /// </summary>
    public class Bevel : Control
    {
        public Bevel()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            Height = 2;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            int y = Height / 2 - 1;
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, y, Width, y);
            e.Graphics.DrawLine(SystemPens.ControlLightLight, 0, y + 1, Width, y + 1);
            base.OnPaint(e);
        }
    }
}
