using System;
using System.IO;
using System.Windows.Forms;

namespace IxriLia
{
    static class Program
    {
        /// <summary>
        /// Folder of the program's own configuration files (Trade.cfg, Tabs.cfg, HotKeys.cfg,
        /// CustomStrategy.cfg) and databases, beside the exe. Main creates it before anything reads
        /// it.
        /// </summary>
        public static readonly string ConfigPath = Path.Combine(Application.StartupPath, "config");

        /// <summary>
        /// Главная точка входа для приложения.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Directory.CreateDirectory(ConfigPath);
            // MainForm names the UI thread and reaches SettingsHelper before ConnectorHelper, so
            // nothing else is started here.
            Application.Run(new MainForm());
        }
    }
}
