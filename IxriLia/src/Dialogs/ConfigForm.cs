using IxriLia.Components;
using IxriLia.Properties;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace IxriLia.Dialogs
{
    /// <summary>
    /// Параметры программы. The tabs are, by index: 0 general, 1 proxy, 2 log, 3 hot keys. The
    /// controls are bound to Settings.Default but write back only on OK; the hot keys are edited on
    /// a copy that replaces HotKeysHelper's bindings on OK.
    /// </summary>
    public partial class ConfigForm : Form
    {
        /// <summary>
        /// Редактируемая копия горячих клавиш
        /// </summary>
        private readonly BindingList<Hkey> HKeys;

        public ConfigForm()
        {
            InitializeComponent();

            Bind(MinimizeToTrayCheckBox, "Checked", nameof(Settings.MinimizeToTray));
            Bind(TransactionTimeOutNumeric, "Value", nameof(Settings.TransactionTimeOut));
            Bind(OrderReceiveTimeOutNumeric, "Value", nameof(Settings.OrderReceiveTimeOut));
            Bind(LinkedOrderReceiveTimeOutNumeric, "Value", nameof(Settings.LinkedOrderReceiveTimeOut));
            Bind(TradesReceiveTimeOutNumeric, "Value", nameof(Settings.TradesReceiveTimeOut));

            Bind(ProxyUseCheckBox, "Checked", nameof(Settings.ProxyUse));
            Bind(ProxyHttpTextBox, "Text", nameof(Settings.ProxyHttp));
            Bind(ProxyHttpPortNumeric, "Value", nameof(Settings.ProxyHttpPort));
            Bind(ProxyUseLoginPasswordCheckBox, "Checked", nameof(Settings.ProxyUseLoginPassword));
            Bind(ProxyLoginTextBox, "Text", nameof(Settings.ProxyLogin));
            // The password is kept in base64 in the settings.
            var password = Bind(ProxyPasswordTextBox, "Text", nameof(Settings.ProxyPassword));
            password.Format += (s, e) => { e.Value = Crypt.base64Decode(e.Value as string ?? string.Empty); };
            password.Parse += (s, e) => { e.Value = Crypt.base64Encode(e.Value as string ?? string.Empty); };
            password.ReadValue();

            Bind(WinLogMaxRowsNumeric, "Value", nameof(Settings.WinLogMaxRows));
            Bind(NotifyExecutedOrderCheckBox, "Checked", nameof(Settings.NotifyExecutedOrder));
            Bind(LogSignalCheckBox, "Checked", nameof(Settings.LogSignal));
            Bind(LogReasonKillOrderCheckBox, "Checked", nameof(Settings.LogReasonKillOrder));

            Bind(AllowHotkeysCheckBox, "Checked", nameof(Settings.AllowHotkeys));
            HKeys = new BindingList<Hkey>(HotKeysHelper.HKeys.Select(a => new Hkey { Num = a.Num, ID = a.ID, Description = a.Description, KeyCode = a.KeyCode, Modifier = a.Modifier }).ToList());
            HotKeysDGV.DataSource = HKeys;
        }

        /// <summary>
        /// Binding that reads the setting now and writes it back only on OK.
        /// </summary>
        private Binding Bind(Control control, string property, string setting)
        {
            var binding = control.DataBindings.Add(property, Settings.Default, setting, true, DataSourceUpdateMode.Never);
            // Mono activates a binding only once its control has a window, which controls on tabs
            // not yet shown lack.
            var handle = control.Handle;
            return binding;
        }

        /// <summary>
        /// A key pressed on a row becomes that row's hot key; bare modifier keys are ignored. A
        /// combination already used by another row is refused, because every combination must be
        /// unique.
        /// </summary>
        private void HotKeysDGV_KeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = true;
            e.SuppressKeyPress = true;

            if (e.KeyCode == Keys.ShiftKey || e.KeyCode == Keys.ControlKey || e.KeyCode == Keys.Menu || HotKeysDGV.CurrentRow == null)
                return;

            var key = HKeys[HotKeysDGV.CurrentRow.Index];
            var used = HKeys.FirstOrDefault(a => a != key && a.KeyCode == e.KeyCode && a.Modifier == e.Modifiers);
            if (used != null)
            {
                MessageBox.Show(this, string.Format("Сочетание клавиш уже назначено:\n{0}", used.Description), "Горячие клавиши", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            key.KeyCode = e.KeyCode;
            key.Modifier = e.Modifiers;
            HKeys.ResetItem(HotKeysDGV.CurrentRow.Index);
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            foreach (var control in new Control[] { GeneralTabPage, ProxyTabPage, LogTabPage, HotKeysTabPage }.SelectMany(a => a.Controls.Cast<Control>()))
            {
                foreach (Binding binding in control.DataBindings)
                    binding.WriteValue();
            }
            Settings.Default.Save();

            HotKeysHelper.HKeys = HKeys;
            HotKeysHelper.Save();

            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
