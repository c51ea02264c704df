using System.Reflection;
using System.Windows.Forms;

namespace IxriLia.Dialogs
{
    /// <summary>
    /// О программе: name, version and copyright from the assembly attributes.
    /// </summary>
    public partial class AboutForm : Form
    {
        public AboutForm()
        {
            InitializeComponent();

            var assembly = Assembly.GetExecutingAssembly();
            // A missing attribute gives an empty string instead of null.
            var product = assembly.GetCustomAttribute<AssemblyProductAttribute>()?.Product ?? string.Empty;
            var copyright = assembly.GetCustomAttribute<AssemblyCopyrightAttribute>()?.Copyright ?? string.Empty;

            Text = "О программе " + product;
            ProductLabel.Text = product + " DEMO";
            VersionLabel.Text = "Версия " + assembly.GetName().Version;
            CopyrightLabel.Text = copyright;
        }
    }
}
