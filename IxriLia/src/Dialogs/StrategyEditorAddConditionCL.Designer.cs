using System.Drawing;
using System.Windows.Forms;

namespace IxriLia.Dialogs
{
    partial class StrategyEditorAddConditionCL
    {
        private ComboBox ConditionComboBox;
        private ComboBox IndicatorComboBox;
        private NumericUpDown IndexNumericUpDown;
        private ComboBox CurveComboBox;
        private NumericUpDown CandleNumericUpDown;
        private Label LevelLabel;
        private ComboBox LevelComboBox;
        private GroupBox GridGroupBox;
        private NumericUpDown NumCandlesNumericUpDown;
        private NumericUpDown NumLevelsNumericUpDown;
        private NumericUpDown NumOfTimesNumericUpDown;
        private Label DescriptionLabel;
        private Button AddButton;
        private Button CancelButton1;

        private void InitializeComponent()
        {
            ConditionComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DropDownWidth = 640, Name = "ConditionComboBox" };
            IndicatorComboBox = new ComboBox { DisplayMember = "Name", DropDownStyle = ComboBoxStyle.DropDownList, MaxDropDownItems = 20, Name = "IndicatorComboBox" };
            IndexNumericUpDown = new NumericUpDown { Maximum = 8, Name = "IndexNumericUpDown" };
            CurveComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Name = "CurveComboBox" };
            CandleNumericUpDown = new NumericUpDown { Maximum = 1000, Name = "CandleNumericUpDown" };
            LevelComboBox = new ComboBox { DisplayMember = "Name", DropDownStyle = ComboBoxStyle.DropDownList, Name = "LevelComboBox" };
            LevelLabel = new Label { AutoSize = true, Text = "Уровень:" };
            GridGroupBox = new GroupBox { Location = new Point(9, 174), Size = new Size(444, 100), Text = "Параметры сетки" };
            NumCandlesNumericUpDown = new NumericUpDown { Location = new Point(250, 19), Maximum = 1000, Minimum = 1, Size = new Size(60, 20), Value = 10 };
            NumLevelsNumericUpDown = new NumericUpDown { Location = new Point(250, 45), Maximum = 100, Minimum = 1, Size = new Size(60, 20), Value = 1 };
            NumOfTimesNumericUpDown = new NumericUpDown { Location = new Point(250, 71), Maximum = 1000, Minimum = 1, Size = new Size(60, 20), Value = 1 };
            GridGroupBox.Controls.AddRange(new Control[] {
                new Label { AutoSize = true, Location = new Point(6, 21), Text = "Количество свечей [M]:" }, NumCandlesNumericUpDown,
                new Label { AutoSize = true, Location = new Point(6, 47), Text = "Количество уровней [N]:" }, NumLevelsNumericUpDown,
                new Label { AutoSize = true, Location = new Point(6, 73), Text = "Количество раз [K]:" }, NumOfTimesNumericUpDown });
            DescriptionLabel = new Label { Anchor = AnchorStyles.Bottom | AnchorStyles.Left, Location = new Point(9, 280), Size = new Size(444, 30) };
            AddButton = new Button { Name = "AddButton", Anchor = AnchorStyles.Bottom | AnchorStyles.Left, Location = new Point(136, 316), Size = new Size(90, 27), Text = "Добавить", UseVisualStyleBackColor = true };
            CancelButton1 = new Button { Anchor = AnchorStyles.Bottom | AnchorStyles.Left, DialogResult = DialogResult.Cancel, Location = new Point(235, 316), Size = new Size(90, 27), Text = "Отмена", UseVisualStyleBackColor = true };
            ConditionComboBox.SelectedIndexChanged += new System.EventHandler(ConditionComboBox_SelectedIndexChanged);
            IndicatorComboBox.SelectedIndexChanged += new System.EventHandler(IndicatorComboBox_SelectedIndexChanged);
            AddButton.Click += new System.EventHandler(AddButton_Click);
            //
            // Строки «подпись - поле»
            //
            int y = 12;
            foreach (var row in new (Label, Control)[] { (new Label { AutoSize = true, Text = "Условие:" }, ConditionComboBox),
                (new Label { AutoSize = true, Text = "Индикатор:" }, IndicatorComboBox), (new Label { AutoSize = true, Text = "Номер индикатора:" }, IndexNumericUpDown),
                (new Label { AutoSize = true, Text = "Линия индикатора:" }, CurveComboBox), (new Label { AutoSize = true, Text = "Свеча (0 - текущая):" }, CandleNumericUpDown),
                (LevelLabel, LevelComboBox) })
            {
                row.Item1.Location = new Point(9, y + 3);
                row.Item2.Location = new Point(130, y);
                row.Item2.Size = new Size(row.Item2 is NumericUpDown ? 60 : 323, 21);
                row.Item2.TabIndex = Controls.Count;
                Controls.AddRange(new Control[] { row.Item1, row.Item2 });
                y += 27;
            }
            //
            // StrategyEditorAddConditionCL
            //
            AcceptButton = AddButton;
            CancelButton = CancelButton1;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(462, 352);
            Controls.AddRange(new Control[] { GridGroupBox, DescriptionLabel, AddButton, CancelButton1 });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "StrategyEditorAddConditionCL";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Добавление условия по уровню";
        }
    }
}
