/*
 * Shows a TesterGraphSettings object alphabetically in a property grid that edits that same
 * instance; the OK button only closes the dialog with DialogResult.OK.
 */
using System.Drawing;
using System.Windows.Forms;
using IxriLia.StrategyTester;

namespace IxriLia.Dialogs
{
    /// <summary>
    /// Настройки графика цены тестера. Изменения применяются к графику сразу.
    /// </summary>
    public class TesterChartConfig : Form
    {
        private PropertyGrid SettingsGrid;
        private Button OkButton;

        public TesterChartConfig(TesterGraphSettings Settings)
        {
            InitializeComponent();
            SettingsGrid.SelectedObject = Settings;
        }

        private void InitializeComponent()
        {
            SettingsGrid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false, PropertySort = PropertySort.Alphabetical };
            OkButton = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Text = "Настройки графика";
            ClientSize = new Size(360, 460);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = OkButton;
            Controls.Add(SettingsGrid);
            Controls.Add(OkButton);
        }
    }
}
