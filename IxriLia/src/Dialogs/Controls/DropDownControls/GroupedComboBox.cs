using System.Windows.Forms;

namespace IxriLia.Dialogs.Controls.DropDownControls
{
    /// <summary>
    /// ComboBox whose items belong to groups: GroupMember names the item property that holds the
    /// group, and the list shows each item as "group / item".
    /// </summary>
    public class GroupedComboBox : ComboBox
    {
        private string _GroupMember = string.Empty;

        public string GroupMember
        {
            get { return _GroupMember; }
            set
            {
                _GroupMember = value ?? string.Empty;
                RefreshItems();
            }
        }

        protected override void OnFormat(ListControlConvertEventArgs e)
        {
            base.OnFormat(e);

            if (_GroupMember != string.Empty && e.ListItem != null)
            {
                var prop = System.ComponentModel.TypeDescriptor.GetProperties(e.ListItem).Find(_GroupMember, true);
                if (prop != null)
                    e.Value = prop.GetValue(e.ListItem) + " / " + e.Value;
            }
        }
    }
}
