using System.Drawing;
using System.Windows.Forms;

namespace IxriLia.Dialogs
{
    partial class StrategyEditorAddCondition
    {
        private ComboBox IndicatorComboBox;
        private NumericUpDown IndexNumericUpDown;
        private ComboBox ConditionComboBox;
        private NumericUpDown CandleNumericUpDown;
        private ComboBox CurveComboBox;
        private Label DescriptionLabel;
        private Button AddButton;
        private Button CancelButton1;

        private void InitializeComponent()
        {
            IndicatorComboBox = new ComboBox { DisplayMember = "Name", DropDownStyle = ComboBoxStyle.DropDownList, MaxDropDownItems = 20, Name = "IndicatorComboBox" };
            IndexNumericUpDown = new NumericUpDown { Maximum = 8, Name = "IndexNumericUpDown" };
            ConditionComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DropDownWidth = 640, Name = "ConditionComboBox" };
            CandleNumericUpDown = new NumericUpDown { Maximum = 1000, Name = "CandleNumericUpDown" };
            CurveComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Name = "CurveComboBox" };
            DescriptionLabel = new Label { Location = new Point(9, 147), Size = new Size(440, 30) };
            AddButton = new Button { Name = "AddButton", Location = new Point(136, 184), Size = new Size(90, 27), Text = "Добавить", UseVisualStyleBackColor = true };
            CancelButton1 = new Button { DialogResult = DialogResult.Cancel, Location = new Point(235, 184), Size = new Size(90, 27), Text = "Отмена", UseVisualStyleBackColor = true };
            IndicatorComboBox.SelectedIndexChanged += new System.EventHandler(IndicatorComboBox_SelectedIndexChanged);
            ConditionComboBox.SelectedIndexChanged += new System.EventHandler(ConditionComboBox_SelectedIndexChanged);
            AddButton.Click += new System.EventHandler(AddButton_Click);
            //
            // Строки «подпись - поле»
            //
            int y = 12;
            foreach (var row in new (string, Control)[] { ("Индикатор:", IndicatorComboBox), ("Номер индикатора:", IndexNumericUpDown),
                ("Условие:", ConditionComboBox), ("Свеча (0 - текущая):", CandleNumericUpDown), ("Линия индикатора:", CurveComboBox) })
            {
                Controls.Add(new Label { AutoSize = true, Location = new Point(9, y + 3), Text = row.Item1 });
                row.Item2.Location = new Point(130, y);
                row.Item2.Size = new Size(row.Item2 is NumericUpDown ? 60 : 320, 21);
                row.Item2.TabIndex = Controls.Count;
                Controls.Add(row.Item2);
                y += 27;
            }
            //
            // StrategyEditorAddCondition
            //
            AcceptButton = AddButton;
            CancelButton = CancelButton1;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(462, 220);
            Controls.AddRange(new Control[] { DescriptionLabel, AddButton, CancelButton1 });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "StrategyEditorAddCondition";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Добавление условия";
        }
    }
}
