using IxriLia.Components;
using System;
using System.Windows.Forms;

namespace IxriLia.Dialogs
{
    /// <summary>
    /// Ввод имени вкладки: without an ID it adds a new tab, with an ID it renames that tab.
    /// </summary>
    public partial class TabEditorForm : Form
    {
        /// <summary>
        /// Идентификатор переименовываемой вкладки, null для новой
        /// </summary>
        private readonly uint? TabID;

        public TabEditorForm()
        {
            InitializeComponent();
            Text = "Новая вкладка";
            NameTextBox.Text = "Новая вкладка";
        }

        public TabEditorForm(uint tabGroupId) : this()
        {
            TabID = tabGroupId;
            Text = "Переименовать вкладку";
            NameTextBox.Text = SettingsFilterTabs.GetTab(tabGroupId)?.Name ?? string.Empty;
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            string name = NameTextBox.Text.Trim();
            // An empty name is not accepted; the dialog stays open.
            if (name == string.Empty)
                return;

            if (TabID.HasValue)
                SettingsFilterTabs.RenameTab(TabID.Value, name);
            else
                SettingsFilterTabs.AddTab(name);

            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
