/*
 * Lets a toolstrip button take part in WinForms data binding by implementing IBindableComponent;
 * the bindings collection and the binding context are each created lazily on first access.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace IxriLia.Dialogs.Controls
{
    /// <summary>
    /// ToolStripButton whose properties (Checked) can be data-bound like a control's.
    /// </summary>
    public class BindableToolStripButton : ToolStripButton, IBindableComponent
    {
        private ControlBindingsCollection _DataBindings;
        private BindingContext _BindingContext;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ControlBindingsCollection DataBindings
        {
            // Created on first read and then kept, so every caller adds to the same collection.
            get { return _DataBindings ?? (_DataBindings = new ControlBindingsCollection(this)); }
        }

        [Browsable(false)]
        public BindingContext BindingContext
        {
            get { return _BindingContext ?? (_BindingContext = new BindingContext()); }
            set { _BindingContext = value; }
        }
    }
}
