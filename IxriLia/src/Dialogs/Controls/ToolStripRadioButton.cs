using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace IxriLia.Dialogs.Controls
{
    /// <summary>
    /// Toolstrip button that acts as a radio button: checking it unchecks the buttons of the same
    /// group on the same toolstrip, and a click cannot uncheck it. The checked button is filled
    /// with a gradient from CheckedColor1 to CheckedColor2.
    /// </summary>
    public class ToolStripRadioButton : ToolStripButton
    {
        public Color CheckedColor1 { get; set; } = SystemColors.ButtonHighlight;

        public Color CheckedColor2 { get; set; } = SystemColors.ButtonHighlight;

        public int RadioButtonGroupId { get; set; }

        protected override void OnClick(EventArgs e)
        {
            // Повторное нажатие не снимает выбор
            if (Checked && CheckOnClick)
            {
                CheckOnClick = false;
                base.OnClick(e);
                CheckOnClick = true;
                return;
            }
            base.OnClick(e);
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            if (Checked && Parent != null)
            {
                foreach (ToolStripItem item in Parent.Items)
                {
                    if (item != this && item is ToolStripRadioButton rb && rb.RadioButtonGroupId == RadioButtonGroupId)
                        rb.Checked = false;
                }
            }
            base.OnCheckedChanged(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (Checked && Width > 0 && Height > 0)
            {
                using (var brush = new LinearGradientBrush(new Rectangle(Point.Empty, Size), CheckedColor1, CheckedColor2, LinearGradientMode.Vertical))
                {
                    e.Graphics.FillRectangle(brush, new Rectangle(Point.Empty, Size));
                }
                e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
            }
            base.OnPaint(e);
        }
    }
}
