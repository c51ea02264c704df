using System.Windows.Forms;

namespace IxriLia.Dialogs.Controls
{
    /// <summary>
    /// Поле ввода для панелей информации
    /// </summary>
    public class AdvanceTextBox : TextBox
    {
    }
}
