/*
 * Builds an indicator settings dialog at run time from the controls the indicator returns. Each
 * control becomes a row in a group box picked by its Tag, with its dictionary key as the row
 * label. The form copies no values itself: OK and Cancel only set DialogResult, and the caller
 * reads the edited object from Indicator.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IxriLia.Components.Charting;

namespace IxriLia.Dialogs
{
    /// <summary>
    /// Параметры индикатора графика сделок. Элементы берутся из GetControls() индикатора и
    /// раскладываются по группам из Tag ("Group=params" - параметры, "Group=style" - вид);
    /// поле с "ColorSelector=1" получает кнопку выбора цвета. Существующий индикатор
    /// редактируется в копии, которая после OK доступна в Indicator.
    /// </summary>
    public class ChartIndicatorConfig : Form
    {
        public IChartIndicator Indicator { get; }

        public ChartIndicatorConfig(IChartIndicator indicator, bool isNew)
        {
            // The title and the controls both come from this object, so for an existing indicator
            // the controls are taken from the clone, not from the argument.
            Indicator = isNew ? indicator : indicator.Clone();

            Text = (isNew ? "Добавление индикатора: " : "Параметры индикатора: ") + Indicator.Name;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            var layout = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, WrapContents = false, Padding = new Padding(8) };
            Controls.Add(layout);

            Dictionary<string, Control> controls = Indicator.GetControls();
            foreach (var group in new[] { ("params", "Параметры"), ("style", "Стиль") })
            {
                // Convert.ToString turns a null Tag into an empty string, so a control without a
                // Tag falls into no group and is not shown.
                var items = controls.Where(c => Convert.ToString(c.Value.Tag).Contains("Group=" + group.Item1)).ToList();
                // A group without controls gets no box.
                if (items.Count == 0)
                    continue;

                var table = new TableLayoutPanel { ColumnCount = 3, AutoSize = true, Dock = DockStyle.Fill };
                // Each item fills one three-cell row: the label, the control, then either a color
                // button or an empty label that keeps the columns aligned.
                foreach (var item in items)
                {
                    table.Controls.Add(new Label { Text = item.Key, AutoSize = true, Anchor = AnchorStyles.Left, Margin = new Padding(3, 6, 3, 3) });
                    table.Controls.Add(item.Value);
                    if (Convert.ToString(item.Value.Tag).Contains("ColorSelector=1"))
                        table.Controls.Add(ColorButton(item.Value));
                    else
                        table.Controls.Add(new Label { AutoSize = true });
                }

                var box = new GroupBox { Text = group.Item2, AutoSize = true, MinimumSize = new Size(300, 0) };
                box.Controls.Add(table);
                layout.Controls.Add(box);
            }

            // The RightToLeft flow puts Cancel, which is added first, at the right edge and OK to
            // its left.
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Anchor = AnchorStyles.Right };
            var cancelButton = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancelButton);
            buttons.Controls.Add(okButton);
            layout.Controls.Add(buttons);

            // Enter and Escape trigger these buttons, and their DialogResult closes the form.
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        /// <summary>
        /// Opens a color picker seeded with the field's BackColor and writes the chosen color back
        /// there; cancelling the picker changes nothing.
        /// </summary>
        private Button ColorButton(Control colorBox)
        {
            var button = new Button { Text = "...", Width = 30 };
            button.Click += (s, e) =>
            {
                using (var dialog = new ColorDialog { Color = colorBox.BackColor, FullOpen = true })
                {
                    // привязка BackColor поля передает цвет в индикатор
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        colorBox.BackColor = dialog.Color;
                }
            };
            return button;
        }
    }
}
