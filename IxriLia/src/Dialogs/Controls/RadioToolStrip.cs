using System;
using System.Windows.Forms;

namespace IxriLia.Dialogs.Controls
{
    /// <summary>
    /// ToolStrip of radio buttons whose Tag holds a number. Selected is the number of the checked
    /// button, and can be bound (SelectedChanged lets the binding write it back).
    /// </summary>
    public class RadioToolStrip : ToolStrip
    {
        private int _Selected;

        public event EventHandler SelectedChanged;

        public int Selected
        {
            get { return _Selected; }
            set
            {
                _Selected = value;
                foreach (ToolStripItem item in Items)
                {
                    if (item is ToolStripRadioButton rb && TagValue(rb) == value && !rb.Checked)
                        rb.Checked = true;
                }
            }
        }

        private static int TagValue(ToolStripItem item)
        {
            int.TryParse(Convert.ToString(item.Tag), out int value);
            return value;
        }

        protected override void OnItemClicked(ToolStripItemClickedEventArgs e)
        {
            base.OnItemClicked(e);

            if (e.ClickedItem is ToolStripRadioButton rb)
            {
                int value = TagValue(rb);
                if (value != _Selected)
                {
                    Selected = value;
                    SelectedChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }
    }
}
