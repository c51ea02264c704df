/*
 * Wraps MessageBox.Show: every argument, including the owner window, is passed on unchanged, and
 * the icon defaults to none when omitted.
 */
using System.Windows.Forms;

namespace IxriLia.Dialogs.Components
{
    /// <summary>
    /// Окно сообщения, привязанное к окну-владельцу
    /// </summary>
    public static class MessageBoxEx
    {
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon = MessageBoxIcon.None)
        {
            return MessageBox.Show(owner, text, caption, buttons, icon);
        }
    }
}
