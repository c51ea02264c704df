/*
 * Draws a grid button cell that can be shown disabled, with a centered bitmap on top chosen by its
 * enabled state. When disabled, Paint draws the background, the border, a disabled push button and
 * gray text itself instead of calling the base painter. When enabled, the base cell paints
 * normally. In both cases the Icon bitmap is then drawn centered over the whole cell and disposed.
 * Clone copies the Enabled flag, so cells the grid clones from a column's template cell keep the
 * same state.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace IxriLia.Dialogs
{
    public class DataGridViewAdvancedButtonCell : DataGridViewButtonCell
    {
        /// <summary>
        /// Backing field read directly by Paint; the constructor sets it to true to match the
        /// DefaultValue attribute.
        /// </summary>
        private bool _Enabled;
        [DefaultValue(true)]
        public bool Enabled
        {
            get => _Enabled;
            set => _Enabled = value;
        }

        /// <summary>
        /// Chooses between two bitmap resources by Enabled; Paint reads it once per paint and
        /// disposes the result after drawing.
        /// </summary>
        public Bitmap Icon
        {
            get
            {
                if (!Enabled)
                {
                    return global::IxriLia.Properties.Resources.close_gray_16;
                }
                return global::IxriLia.Properties.Resources.close_all_red_16;
            }
        }

        public DataGridViewAdvancedButtonCell()
            : base()
        {
            _Enabled = true;
        }
        public override object Clone()
        {
            DataGridViewAdvancedButtonCell cell = (DataGridViewAdvancedButtonCell)base.Clone();
            cell.Enabled = this.Enabled;

            return cell;
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates elementState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            int width;
            int height;
            int x;
            int y;
            if (!_Enabled)
            {
                Rectangle buttonBounds;
                Rectangle borderWidths;
                if ((paintParts & DataGridViewPaintParts.Background) == DataGridViewPaintParts.Background)
                {
                    SolidBrush cellBackground = new SolidBrush(cellStyle.BackColor);
                    graphics.FillRectangle(cellBackground, cellBounds);
                    cellBackground.Dispose();
                }
                if ((paintParts & DataGridViewPaintParts.Border) == DataGridViewPaintParts.Border)
                {
                    PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);
                }

                // The button is inset by the border widths so the drawn button does not cover the
                // border painted just above.
                buttonBounds = cellBounds;
                borderWidths = BorderWidths(advancedBorderStyle);
                buttonBounds.X += borderWidths.X;
                buttonBounds.Y += borderWidths.Y;
                buttonBounds.Height -= borderWidths.Height;
                buttonBounds.Width -= borderWidths.Width;
                ButtonRenderer.DrawButton(graphics, buttonBounds, System.Windows.Forms.VisualStyles.PushButtonState.Disabled);

                // Draw the text
                if (this.FormattedValue is string)
                {
                    // Text uses the grid's font and the system gray text color, laid out inside
                    // the inset button bounds.
                    TextRenderer.DrawText(graphics, (string)this.FormattedValue, this.DataGridView.Font, buttonBounds, SystemColors.GrayText);
                }
            }
            else
            {
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            }

            Bitmap icon = Icon;
            width = icon.Width;
            height = icon.Height;
            // Centers the icon on the whole cell, not the inset button: a 100x22 cell with a 16x16
            // icon gives x = Left + 42 and y = Top + 3. Integer division rounds odd leftovers
            // down.
            x = cellBounds.Left + (cellBounds.Width - width) / 2;
            y = cellBounds.Top + (cellBounds.Height - height) / 2;
            graphics.DrawImage(icon, new Rectangle(x, y, width, height));
            icon.Dispose();
        }
    }
}
