using System;
using System.Windows.Forms;

namespace IxriLia.Dialogs
{
    public partial class TradeConfigForm : Form
    {
        /// <summary>
        /// Перечитывает поля окна, привязанные к изменившимся данным текущего инструмента
        /// </summary>
        private void Settings_item_GUIDataChanged(object sender, GUIDataChangedEventArgs e)
        {
            Settings_item S = BSource.Current as Settings_item;

            if (S == null || S.id != e.Id)
                return;

            Invoke(new Action(() =>
            {
                foreach (Control control in new Control[] { MaxLongText_TextBox, MaxShortText_TextBox, SecFinancialResultsBox, AccFinancialResultsBox })
                {
                    foreach (Binding binding in control.DataBindings)
                    {
                        string member = binding.BindingMemberInfo.BindingMember;
                        if (member == "Data_" + e.PropertyName || member == "Data." + e.PropertyName)
                            binding.ReadValue();
                    }
                }
            }));
        }

        /// <summary>
        /// Перекладывает и перерисовывает панель стратегии, построенную на скрытой вкладке
        /// </summary>
        private void PisitionCorrect()
        {
            MTC_Panel.PerformLayout();
            MTC_Panel.Invalidate(true);
        }

        /// <summary>
        /// Включить / выключить инструмент, как кнопка главного окна
        /// </summary>
        private void RunWorkButton_Click(object sender, EventArgs e)
        {
            Settings_item S = BSource.Current as Settings_item;
            if (S != null)
                MForm.SecEnableDisable(S);
        }

        /// <summary>
        /// Сохранение настроек: работающие модули получают изменения (SettingsManager.ApplySettings)
        /// </summary>
        private void ApplySettingsButton_Click(object sender, EventArgs e)
        {
            SettingsHelper.SaveSettings();
        }
    }
}
