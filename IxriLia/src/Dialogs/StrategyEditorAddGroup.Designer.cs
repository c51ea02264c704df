using System.Drawing;
using System.Windows.Forms;

namespace IxriLia.Dialogs
{
    partial class StrategyEditorAddGroup
    {
        private Label label1;
        private TextBox NameTextBox;
        private Button AddButton;
        private Button CancelButton1;

        private void InitializeComponent()
        {
            label1 = new Label { AutoSize = true, Location = new Point(9, 15), Text = "Название:" };
            NameTextBox = new TextBox { Location = new Point(80, 12), Size = new Size(240, 20), TabIndex = 0 };
            AddButton = new Button { Name = "AddButton", Location = new Point(74, 46), Size = new Size(90, 27), TabIndex = 1, Text = "Добавить", UseVisualStyleBackColor = true };
            AddButton.Click += new System.EventHandler(AddButton_Click);
            CancelButton1 = new Button { DialogResult = DialogResult.Cancel, Location = new Point(173, 46), Size = new Size(90, 27), TabIndex = 2, Text = "Отмена", UseVisualStyleBackColor = true };
            //
            // StrategyEditorAddGroup
            //
            AcceptButton = AddButton;
            CancelButton = CancelButton1;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(332, 82);
            Controls.AddRange(new Control[] { label1, NameTextBox, AddButton, CancelButton1 });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "StrategyEditorAddGroup";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Добавление группы условий";
        }
    }
}
