/*
 * Static helpers for Windows Forms code: turning on double buffering through reflection, checking
 * an e-mail address with a regular expression, blending two colors, formatting a byte count with a
 * unit suffix, reading the Windows version from WMI, and sizing tab headers by sending tab-control
 * messages to a TabControl's window handle. The methods share no state, and the two message
 * constants serve only the tab methods.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Management;

namespace IxriLia.Dialogs.Helpers
{
    /// <summary>
    /// Вспомогательные функции для форм
    /// </summary>
    public static class FormHelper
    {
        /// <summary>
        /// TCM_FIRST (0x1300) plus an offset gives the tab-control message that sets the minimum
        /// tab width and, below, the one that sets tab padding.
        /// </summary>
        private const Int32 TCM_SETMINTABWIDTH = 0x1300 + 49;
        private const int TCM_SETPADDING = 0x1300 + 43;
        public static void SetDoubleBuffered(this Control control)
        {
            // DoubleBuffered is protected on Control, so it is set through reflection with
            // NonPublic binding, which works on any control without subclassing it.
            typeof(Control).InvokeMember("DoubleBuffered", BindingFlags.SetProperty | BindingFlags.Instance | BindingFlags.NonPublic, null, control, new object[] { true });
        }

        /// <summary>
        /// Проверяет корректность e-mail
        /// </summary>
        public static bool MailIsValid(String email)
        {

            // The local part is dot-separated runs of word characters and the listed symbols. The
            // domain is either dotted labels ending in a 2 to 4 letter top-level name, or four
            // dot-separated groups of 1 to 3 digits.
            Regex regex = new Regex(@"^[\w!#$%&'*+\-/=?\^_`{|}~]+(\.[\w!#$%&'*+\-/=?\^_`{|}~]+)*@((([\-\w]+\.)+[a-zA-Z]{2,4})|(([0-9]{1,3}\.){3}[0-9]{1,3}))$");
            Match match = regex.Match(email);
            return match.Success;
        }


        /// <summary>
        /// Делает цвет прозрачным на определенное значение
        /// </summary>
        /// <param name="color">Цвет</param>
        /// <param name="backColor">Прозрачный цвет</param>
        /// <param name="amount">Значение прозрачности</param>
        public static Color BlendColors(Color color, Color backColor, double amount)
        {
            // amount weights color and 1 - amount weights backColor; for amount 0.25, an R of 200
            // over 0 gives 50. FromArgb with three components makes the result opaque.
            byte r = (byte)((color.R * amount) + (backColor.R * (1 - amount)));
            byte g = (byte)((color.G * amount) + (backColor.G * (1 - amount)));
            byte b = (byte)((color.B * amount) + (backColor.B * (1 - amount)));
            return Color.FromArgb(r, g, b);
        }

        /// <summary>
        /// Перекодирует байты в удобный для чтения формат
        /// </summary>
        /// <returns>Читаемый формат данных</returns>
        public static string BytesToString(Int64 byteCount)
        {

            string[] suf = { "Б", "Кбайт", "Мбайт", "Гбайт", "Тбайт", "Пбайт", "Эбайт" }; //Long.MaxValue

            if (byteCount == 0)
                return "0 " + suf[0];

            Int64 bytes = Math.Abs(byteCount);
            // The base-1024 logarithm picks the suffix: 1536 gives log 1.06, floor 1, and 1536 /
            // 1024 rounds to 1.5 with suffix index 1.
            Int32 place = System.Convert.ToInt32(Math.Floor(Math.Log(bytes, 1024)));
            Double num = Math.Round(bytes / Math.Pow(1024, place), 1);

            // The sign is reapplied after formatting the magnitude, so -2048 gives -2 with the
            // same suffix as 2048.
            return (Math.Sign(byteCount) * num) + " " + suf[place];

        }

        /// <summary>
        /// Получение версии операционной системы
        /// </summary>
        public static Version GetWindowsVersion()
        {
            Version win_ver = new Version();
            string win_ver_string = string.Empty;
            string win_name = string.Empty;

            try
            {

                // Only the first Win32_OperatingSystem instance is read, and any WMI exception is
                // swallowed by the empty catch.
                using (var mos = new ManagementClass("Win32_OperatingSystem"))
                {
                    using (var moc = mos.GetInstances())
                    {
                        foreach (var mo in moc)
                        {
                            win_ver_string = mo["Version"] as string;
                            win_name = mo["Caption"] as string;
                            break;
                        }
                    }
                }

            }
            catch { }

            // When WMI gave nothing parsable, the version reported by Environment.OSVersion is
            // used instead.
            if (!Version.TryParse(win_ver_string, out win_ver))
            {
                win_ver = Environment.OSVersion.Version;
            }

            return win_ver;
        }




        public static void TabControlSetMinWidth(TabControl tab, int width)
        {
            // Reading tab.Handle creates the window handle if it does not exist yet; lParam
            // carries the minimum tab width.
            NativeMethods.SendMessage(tab.Handle, TCM_SETMINTABWIDTH, 0, (IntPtr)width);
        }

        public static void TabControlSetPadding(TabControl tab, int padding)
        {
            // TCM_SETPADDING reads the horizontal padding from the low word of lParam and the
            // vertical padding from the high word, so padding 6 sets 6 horizontally and 0
            // vertically.
            NativeMethods.SendMessage(tab.Handle, TCM_SETPADDING, 0, (IntPtr)padding);
        }
    }
}
