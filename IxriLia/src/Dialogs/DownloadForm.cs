/*
 * Shows a new-version notice from a LastVersion: the constructor fills the label and description,
 * and the download button hands its Url to Process.Start, then closes the form.
 */
using IxriLia.Components;
using IxriLia.Components.Log;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;

namespace IxriLia.Dialogs
{
    /// <summary>
    /// Сообщение о новой версии: shows the new version and its description and opens the download
    /// link in the browser.
    /// </summary>
    public partial class DownloadForm : Form
    {
        private readonly LastVersion VersionInfo;

        public DownloadForm(LastVersion VersionInfo)
        {
            InitializeComponent();
            this.VersionInfo = VersionInfo;

            VersionLabel.Text = string.Format("Доступна новая версия {0} (установлена {1})", VersionInfo.Version, Assembly.GetExecutingAssembly().GetName().Version);
            // CRLF is first folded to LF so each break becomes exactly one Environment.NewLine,
            // which the multiline TextBox needs.
            DescriptionTextBox.Text = (VersionInfo.Description ?? string.Empty).Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
        }

        private void DownloadButton_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start(VersionInfo.Url);
            }
            catch (Exception ex)
            {
                // A failed launch is only logged; the form still closes below.
                LogHelper.WarnException(ex.Message, ex);
            }
            Close();
        }
    }
}
