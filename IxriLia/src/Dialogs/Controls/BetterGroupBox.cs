using System.Windows.Forms;

namespace IxriLia.Dialogs.Controls
{
    /// <summary>
    /// Группа элементов стратегии без мерцания
    /// </summary>
    public class BetterGroupBox : GroupBox
    {
        public BetterGroupBox()
        {
            DoubleBuffered = true;
        }
    }
}
