/*
 * Keeps the trade settings dialog in step with its data: it refreshes the account and client-code
 * lists from the saved settings, loads security codes from the connector once it is connected, and
 * rebuilds the custom strategy selector bound to BSource. Handlers that may be raised off the UI
 * thread (connector state, strategy changes) go through Invoke before touching controls. Both
 * security loading and list refreshes leave existing contents alone when there is nothing new to
 * show.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using IxriLia.Strategy;
using IxriLia.Connector;
using IxriLia.Components.Log;
using System.ComponentModel;
using StrategyInterface;
using System.IO;
using System.Diagnostics.Contracts;
using Connector;

namespace IxriLia.Dialogs
{
    public partial class TradeConfigForm : Form
    {
        /// <summary>
        /// Each box is rebuilt only when the settings hold a value the box lacks. The check runs
        /// one way: settings {A,B} against box {A,B,C} gives an empty Except, so C stays listed
        /// until some new value forces a rebuild.
        /// </summary>
        void UpdateAccountsList()
        {
            List<Settings_item> list = SettingsHelper.GetSettingsList();

            //Update account box
            var t1 = list.GroupBy(g => g.Real_Account).Select(g => g.Key).ToArray();
            var t2 = AccountBox.Items.Cast<string>().Distinct().ToArray();

            if (t1.Except(t2).ToArray().Length != 0)
            {
                AccountBox.Items.Clear();
                AccountBox.Items.AddRange(t1);
            }

            //Update client code box
            t1 = list.GroupBy(g => g.ClientCode).Select(g => g.Key).ToArray();
            t2 = ClientCodeBox.Items.Cast<string>().Distinct().ToArray();
            if (t1.Except(t2).ToArray().Length != 0)
            {
                ClientCodeBox.Items.Clear();
                ClientCodeBox.Items.AddRange(t1);
            }
        }

        /// <summary>
        /// Runs whenever the current settings item in BSource changes, so the lists are refreshed
        /// before the panel is rebuilt.
        /// </summary>
        private void BSource_PositionChanged(object sender, EventArgs e)
        {
            UpdateAccountsList();
            AddMTCPanel();
        }

        private void Connector_StateChanged(object sender, global::Connector.ConnectorStateChangedEventArgs e)
        {
            if (e.NewState == ConnectorState.Connected)
            {
                // Invoke blocks until the autocomplete source has been rebuilt on the form's
                // thread.
                Invoke(new Action(() =>
                {
                    SetSecCodeAutoComplete();
                }));
            }
        }

        /// <summary>
        /// If the connector is not connected or returns no class codes, Securities and the
        /// autocomplete source keep their previous contents. Otherwise Securities is cleared and
        /// each security is paired with its class. A code listed under two classes gives two
        /// ClassSec entries and appears twice in the autocomplete list.
        /// </summary>
        void SetSecCodeAutoComplete()
        {
            if (ConnectorHelper.Connector.ConnectorState == ConnectorState.Connected)
            {
                var class_codes = ConnectorHelper.Connector.getClassesList(TradeMode.Real);

                if (class_codes != null && class_codes.Length != 0)
                {
                    Securities.Clear();
                    var autoc = new AutoCompleteStringCollection();

                    foreach (string cc in class_codes)
                    {
                        var sln = ConnectorHelper.Connector.getClassSecurities(TradeMode.Real, cc);
                        if (sln != null)
                        {
                            autoc.AddRange(sln);
                            foreach (var sl in sln)
                            {
                                Securities.Add(new ClassSec(sl, cc));
                            }
                        }
                    }
                    SecCodeBox.AutoCompleteCustomSource = autoc;
                }
            }
        }

        private void SecCodeBox_TextChanged(object sender, EventArgs e)
        {
        }

        private void CustomStrategyHelper_ConfigChanged(object sender, CSConfigChangedEventArgs e)
        {
            SetCustomStrategyDataSource();
        }

        /// <summary>
        /// Called again on every config change, so the fixed Id 0 entry is prepended and any helper
        /// config with Id 0 is dropped. This keeps exactly one entry for that value.
        /// </summary>
        void SetCustomStrategyDataSource()
        {
            List<CustomStrategyConfig> cscl = CustomStrategyHelper.GetConfigList();

            List<CustomStrategyConfig> dataSource = new List<CustomStrategyConfig>
            {
                new CustomStrategyConfig
                {
                    Id = 0,
                    Name = "Нет"
                }
            };
            dataSource.AddRange(cscl.Where(a => a.Id != 0));

            // Clearing first matters on repeated calls: WinForms throws if a second binding
            // targets a property that is already bound.
            CustomStrategyConfigComboBox.DataBindings.Clear();
            CustomStrategyConfigComboBox.ValueMember = "Id";
            CustomStrategyConfigComboBox.DisplayMember = "Name";
            CustomStrategyConfigComboBox.DataSource = dataSource;
            CustomStrategyConfigComboBox.DataBindings.Add("Enabled", BSource, "Disabled", true);
            // OnPropertyChanged writes the chosen Id back to the current settings item as soon as
            // the selection changes.
            CustomStrategyConfigComboBox.DataBindings.Add("SelectedValue", BSource, "CustomStrategyConfigId", false, DataSourceUpdateMode.OnPropertyChanged);
            CustomStrategyConfigComboBox.DataBindings.Add("Visible", BSource, "IsCustomStrategy", false);

            // A stored Id that matches no listed config leaves SelectedValue null, so the
            // selection falls back to the Id 0 entry.
            if (CustomStrategyConfigComboBox.SelectedValue == null)
            {
                CustomStrategyConfigComboBox.SelectedValue = 0;
            }
        }

        private void StrategyHelpButton_Click(object sender, EventArgs e)
        {
            var stg = (Settings_item)BSource.Current;
            // Nothing happens when no item is current or the help file path does not exist.
            if (stg != null && File.Exists(stg.StrategyHelpFile))
            {
                try
                {
                    Process.Start(stg.StrategyHelpFile);
                }
                catch (Win32Exception we)
                {
                    if (Path.GetExtension(stg.StrategyHelpFile) == ".pdf")
                    {
                        MessageBox.Show(this, "Для открытия файла требуется Adobe Acrobat Reader.", "Невозможно открыть PDF файл", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        LogHelper.WarnException(we.Message, we);
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.WarnException(ex.Message, ex);
                }
            }
        }

        private void OpenEditorButton_Click(object sender, EventArgs e)
        {
            ((MainForm)Owner).ShowStrategyEditor();
        }

        /// <summary>
        /// Items in Emulator mode do not trigger a panel rebuild.
        /// </summary>
        private void S_StrategyChanged(object sender, EventArgs e)
        {
            if (((Settings_item)sender).Mode != TradeMode.Emulator)
            {
                Invoke(new Action(() =>
                {
                    AddMTCPanel();
                }));
            }
        }
    }
}
