/*
 * Hosts a DateTimePicker on a toolstrip; the DateTimePicker property exposes the hosted control
 * for reading and setting dates.
 */
using System.Windows.Forms;

namespace IxriLia.Dialogs.Controls
{
    /// <summary>
    /// Выбор даты на панели инструментов
    /// </summary>
    public class ToolStripDateTimePicker : ToolStripControlHost
    {
        public ToolStripDateTimePicker() : base(new DateTimePicker())
        {
        }

        public DateTimePicker DateTimePicker
        {
            get { return Control as DateTimePicker; }
        }
    }
}
