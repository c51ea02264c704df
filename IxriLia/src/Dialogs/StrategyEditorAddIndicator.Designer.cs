using System.Drawing;
using System.Windows.Forms;

namespace IxriLia.Dialogs
{
    partial class StrategyEditorAddIndicator
    {
        private Label label1;
        private Label label2;
        private Label label3;
        private TextBox NameTextBox;
        private TextBox PrefixTextBox;
        private CheckBox IsPriceCheckBox;
        private TextBox CurvesTextBox;
        private Button AddButton;
        private Button CancelButton1;

        private void InitializeComponent()
        {
            label1 = new Label { AutoSize = true, Location = new Point(9, 15), Text = "Название:" };
            NameTextBox = new TextBox { Location = new Point(110, 12), Size = new Size(210, 20), TabIndex = 0 };
            label2 = new Label { AutoSize = true, Location = new Point(9, 41), Text = "Идентификатор:" };
            PrefixTextBox = new TextBox { Location = new Point(110, 38), Size = new Size(210, 20), TabIndex = 1 };
            IsPriceCheckBox = new CheckBox { AutoSize = true, Location = new Point(110, 64), TabIndex = 2, Text = "Строится на графике цены", UseVisualStyleBackColor = true };
            label3 = new Label { AutoSize = true, Location = new Point(9, 90), Text = "Линии (по одной в строке):" };
            CurvesTextBox = new TextBox { AcceptsReturn = true, Name = "CurvesTextBox", Location = new Point(12, 108), Multiline = true, ScrollBars = ScrollBars.Vertical, Size = new Size(308, 80), TabIndex = 3 };
            AddButton = new Button { Name = "AddButton", Location = new Point(74, 198), Size = new Size(90, 27), TabIndex = 4, Text = "Добавить", UseVisualStyleBackColor = true };
            AddButton.Click += new System.EventHandler(AddButton_Click);
            CancelButton1 = new Button { DialogResult = DialogResult.Cancel, Location = new Point(173, 198), Size = new Size(90, 27), TabIndex = 5, Text = "Отмена", UseVisualStyleBackColor = true };
            //
            // StrategyEditorAddIndicator
            //
            CancelButton = CancelButton1;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(332, 234);
            Controls.AddRange(new Control[] { label1, NameTextBox, label2, PrefixTextBox, IsPriceCheckBox, label3, CurvesTextBox, AddButton, CancelButton1 });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "StrategyEditorAddIndicator";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Добавление индикатора";
        }
    }
}
