using System;
using System.Windows.Forms;

namespace IxriLia.Dialogs.Components
{
    /// <summary>
    /// Расширения для элементов управления
    /// </summary>
    public static class ControlExtension
    {
        /// <summary>
        /// Posts the call to the control's UI thread without waiting. Nothing is posted when the
        /// control has no handle or is being disposed, so late events from other threads are dropped.
        /// </summary>
        public static void TryBeginInvoke(this Control control, Delegate method, params object[] args)
        {
            if (control == null || control.IsDisposed || control.Disposing || !control.IsHandleCreated)
                return;

            try
            {
                control.BeginInvoke(method, args);
            }
            catch (InvalidOperationException)
            {
                // Окно закрылось между проверкой и вызовом
            }
        }
    }
}
