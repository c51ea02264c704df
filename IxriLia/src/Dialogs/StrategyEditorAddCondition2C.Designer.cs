using System.Drawing;
using System.Windows.Forms;

namespace IxriLia.Dialogs
{
    partial class StrategyEditorAddCondition2C
    {
        private ComboBox ConditionComboBox;
        private GroupBox Indicator1GroupBox;
        private GroupBox Indicator2GroupBox;
        private ComboBox Indicator1ComboBox;
        private ComboBox Indicator2ComboBox;
        private NumericUpDown Index1NumericUpDown;
        private NumericUpDown Index2NumericUpDown;
        private ComboBox Curve1ComboBox;
        private ComboBox Curve2ComboBox;
        private NumericUpDown Candle1NumericUpDown;
        private NumericUpDown Candle2NumericUpDown;
        private ComboBox Modifier1ComboBox;
        private ComboBox Modifier2ComboBox;
        private NumericUpDown ModifierValue1NumericUpDown;
        private NumericUpDown ModifierValue2NumericUpDown;
        private Label DescriptionLabel;
        private Button AddButton;
        private Button CancelButton1;

        private void InitializeComponent()
        {
            ConditionComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DropDownWidth = 640, Location = new Point(80, 12), Name = "ConditionComboBox", Size = new Size(523, 21) };
            Indicator1GroupBox = new GroupBox { Location = new Point(9, 42), Size = new Size(294, 190), Text = "Индикатор 1" };
            Indicator2GroupBox = new GroupBox { Location = new Point(309, 42), Size = new Size(294, 190), Text = "Индикатор 2" };
            Indicator1ComboBox = new ComboBox { DisplayMember = "Name", DropDownStyle = ComboBoxStyle.DropDownList, MaxDropDownItems = 20, Name = "Indicator1ComboBox" };
            Indicator2ComboBox = new ComboBox { DisplayMember = "Name", DropDownStyle = ComboBoxStyle.DropDownList, MaxDropDownItems = 20, Name = "Indicator2ComboBox" };
            Index1NumericUpDown = new NumericUpDown { Maximum = 8 };
            Index2NumericUpDown = new NumericUpDown { Maximum = 8 };
            Curve1ComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            Curve2ComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            Candle1NumericUpDown = new NumericUpDown { Maximum = 1000 };
            Candle2NumericUpDown = new NumericUpDown { Maximum = 1000 };
            Modifier1ComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            Modifier2ComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            ModifierValue1NumericUpDown = new NumericUpDown { DecimalPlaces = 4, Maximum = 1000000, Minimum = -1000000 };
            ModifierValue2NumericUpDown = new NumericUpDown { DecimalPlaces = 4, Maximum = 1000000, Minimum = -1000000 };
            DescriptionLabel = new Label { Location = new Point(9, 240), Size = new Size(594, 30) };
            AddButton = new Button { Name = "AddButton", Location = new Point(212, 276), Size = new Size(90, 27), Text = "Добавить", UseVisualStyleBackColor = true };
            CancelButton1 = new Button { DialogResult = DialogResult.Cancel, Location = new Point(311, 276), Size = new Size(90, 27), Text = "Отмена", UseVisualStyleBackColor = true };
            ConditionComboBox.SelectedIndexChanged += new System.EventHandler(ConditionComboBox_SelectedIndexChanged);
            Indicator1ComboBox.SelectedIndexChanged += new System.EventHandler(IndicatorComboBox_SelectedIndexChanged);
            Indicator2ComboBox.SelectedIndexChanged += new System.EventHandler(IndicatorComboBox_SelectedIndexChanged);
            AddButton.Click += new System.EventHandler(AddButton_Click);
            //
            // Строки «подпись - поле» в обеих группах
            //
            foreach (var side in new (GroupBox, Control[])[] {
                (Indicator1GroupBox, new Control[] { Indicator1ComboBox, Index1NumericUpDown, Curve1ComboBox, Candle1NumericUpDown, Modifier1ComboBox, ModifierValue1NumericUpDown }),
                (Indicator2GroupBox, new Control[] { Indicator2ComboBox, Index2NumericUpDown, Curve2ComboBox, Candle2NumericUpDown, Modifier2ComboBox, ModifierValue2NumericUpDown }) })
            {
                string[] labels = { "Индикатор:", "Номер индикатора:", "Линия индикатора:", "Свеча (0 - текущая):", "Модификатор:", "Значение:" };
                for (int i = 0; i < labels.Length; i++)
                {
                    side.Item1.Controls.Add(new Label { AutoSize = true, Location = new Point(6, 22 + i * 27), Text = labels[i] });
                    side.Item2[i].Location = new Point(120, 19 + i * 27);
                    side.Item2[i].Size = new Size(side.Item2[i] is NumericUpDown ? 90 : 165, 21);
                    side.Item2[i].TabIndex = i;
                    side.Item1.Controls.Add(side.Item2[i]);
                }
            }
            //
            // StrategyEditorAddCondition2C
            //
            AcceptButton = AddButton;
            CancelButton = CancelButton1;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(612, 312);
            Controls.AddRange(new Control[] { new Label { AutoSize = true, Location = new Point(9, 15), Text = "Условие:" }, ConditionComboBox,
                Indicator1GroupBox, Indicator2GroupBox, DescriptionLabel, AddButton, CancelButton1 });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "StrategyEditorAddCondition2C";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Добавление универсального условия";
        }
    }
}
