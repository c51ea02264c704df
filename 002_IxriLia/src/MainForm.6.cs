using IxriLia.Components;
using IxriLia.Components.Log;
using IxriLia.Connector;
using IxriLia.Properties;
using StrategyInterface;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace IxriLia
{
    public partial class MainForm
    {
        #region Контекстное меню таблицы инструментов

        //нажата правая кн. мыши на таблице инструментов
        private void SecDataGridView_MouseDown(object sender, MouseEventArgs e)
        {
            var hitTest = SecDataGridView.HitTest(e.X, e.Y);
            // Header clicks belong to the column selector.
            if (e.Button != MouseButtons.Right || hitTest.Type != DataGridViewHitTestType.Cell)
                return;

            // The row under the mouse becomes current, so every menu command acts on it.
            SettingsBindingSource.Position = hitTest.RowIndex;
            var item = SettingsBindingSource.Current as Settings_item;
            if (item == null || item.IsFake)
                return;

            SecEnableMenuItem.Text = item.Enabled ? "Выключить" : "Включить";
            SecEnableMenuItem.Image = item.Enabled ? Resources.button_turn_off_16 : Resources.button_turn_on_16;

            // Вкладки: только обычные (маркерные вкладки заполняются маркером)
            SecGroupMenuItem.Tag = item;
            SecGroupMenuItem.DropDownItems.Clear();
            foreach (var tab in SettingsFilterTabs.GetTabs().Where(a => a.Marker == MarkerColor.None))
            {
                SecGroupMenuItem.DropDownItems.Add(new ToolStripMenuItem(tab.Name, null, SecGroupItem_Click)
                {
                    Tag = tab,
                    Checked = tab.ID == item.TabGroupID
                });
            }

            // Маркеры
            SecMarkerMenuItem.Tag = item;
            foreach (var marker in SecMarkerMenuItem.DropDownItems.OfType<ToolStripMenuItem>())
            {
                marker.Checked = marker.Tag as string == item.Marker.ToString();
            }

            DGVContextMenu.Show(SecDataGridView, e.Location);
        }

        private void SecEnableMenuItem_Click(object sender, EventArgs e)
        {
            SecEnableDisable((Settings_item)SettingsBindingSource.Current);
        }

        private void DomOpenMenuItem_Click(object sender, EventArgs e)
        {
            if (!DepthOfMarket_Form.Visible) DepthOfMarket_Form.Show();
        }

        private void ReverseCurrentMenuItem_Click(object sender, EventArgs e)
        {
            var item = (Settings_item)SettingsBindingSource.Current;
            TradeHelper.ReversePosition(item, Math.Abs(ConnectorHelper.Connector.getPosition(item).Quantity), TransOwner.User, "форма, команда реверс позиции");
        }

        private void ReverseSetVolMenuItem_Click(object sender, EventArgs e)
        {
            ReverseButton_Click(sender, e);
        }

        private void CloseAllMenuItem_Click(object sender, EventArgs e)
        {
            buttonCloseAll_Click(sender, e);
        }

        private void KillAllMenuItem_Click(object sender, EventArgs e)
        {
            KillAllOrders();
        }

        private void SecImortMenuItem_Click(object sender, EventArgs e)
        {
            ImportToolStripMenu__Click(sender, e);
        }

        private void SecExportMenuItem_Click(object sender, EventArgs e)
        {
            ExportToolStripMenu__Click(sender, e);
        }

        private void SecCopyMenuItem_Click(object sender, EventArgs e)
        {
            SettingsHelper.CloneItem((Settings_item)SettingsBindingSource.Current);
        }

        private void SecDeleteMenuItem_Click(object sender, EventArgs e)
        {
            DeleteSecurity((Settings_item)SettingsBindingSource.Current);
        }

        #endregion

        #region Окно общего журнала

        //Загрузка фильтров общего журнала
        private void LoadMainLogFilter()
        {
            MainLogFilter.RestoreState(Settings.Default.MainLogFilterState);
            FillLogFilterMenu(MainLogFilter, MainFilterStripMenuItem, MainLogFilter_Click);
        }

        //Выбран пункт фильтра общего журнала
        private void MainLogFilter_Click(object sender, EventArgs e)
        {
            var menuItem = sender as ToolStripMenuItem;
            var filter = menuItem.Tag as LogFilter;
            menuItem.Checked = !menuItem.Checked;
            filter.Enabled = menuItem.Checked;
            UpdateMainLog();
        }

        /// <summary>
        /// Replaces the rows of a bound log list: emptied first, then added row by row, the two
        /// changes Mono's grid follows (it fails on a reset to a longer or shorter list).
        /// </summary>
        private static void Refill(BindingList<LogRow> list, IList<LogRow> rows)
        {
            list.Clear();
            foreach (var row in rows)
                list.Add(row);
        }

        #endregion
    }
}
