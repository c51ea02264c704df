/*
 * Handles the context menu of the instruments grid and part of the main log window. A right-click
 * on a cell moves the binding source to that row and rebuilds the menu for it. The click handlers
 * then read SettingsBindingSource.Current, so they depend on that position having been set first.
 * Several commands just forward to existing form handlers. Log filter items toggle a LogFilter and
 * redraw the log.
 */
using IxriLia.Components;
using IxriLia.Components.AlgoOrders;
using IxriLia.Components.Log;
using IxriLia.Connector;
using IxriLia.Dialogs;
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
            // Rows that are not a Settings_item, and fake items, open no menu; the position change
            // above stays in effect anyway.
            if (item == null || item.IsFake)
                return;

            // The enable item is relabelled and its icon switched on each right-click, so it
            // offers the opposite of the instrument's current state.
            SecEnableMenuItem.Text = item.Enabled ? "Выключить" : "Включить";
            SecEnableMenuItem.Image = item.Enabled ? Resources.button_turn_off_16 : Resources.button_turn_on_16;

            // Вкладки: только обычные (маркерные вкладки заполняются маркером)
            SecGroupMenuItem.Tag = item;
            // The tab submenu is rebuilt on every right-click, so tabs added or renamed since the
            // last one appear, with the instrument's current tab checked.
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
            // Marker items are not created here, only re-checked. An item is checked when its Tag
            // string equals the enum name of the instrument's marker, such as "Red"; an item whose
            // Tag is not a string stays unchecked.
            foreach (var marker in SecMarkerMenuItem.DropDownItems.OfType<ToolStripMenuItem>())
            {
                marker.Checked = marker.Tag as string == item.Marker.ToString();
            }

            // Активные стоп-заявки инструмента
            ModifyStopMenuItem.DropDownItems.Clear();
            foreach (var order in ConnectorHelper.Connector.getActiveStopOrders(item))
            {
                // Each stop order is shown as its number, B or S, the stop price and the quantity
                // in brackets, for example 12345 B 250.5 (3). The order object is kept in Tag for
                // EditOrderItem_Click.
                ModifyStopMenuItem.DropDownItems.Add(new ToolStripMenuItem(string.Format("{0} {1} {2} ({3})", order.OrderNum, order.Operation == Operation.Buy ? "B" : "S", order.StopPrice, order.Quantity), null, EditOrderItem_Click) { Tag = order });
            }
            // An empty submenu is disabled, not hidden.
            ModifyStopMenuItem.Enabled = ModifyStopMenuItem.DropDownItems.Count > 0;

            // Активные алго-заявки инструмента
            EditAlgoOrderMenuItem.DropDownItems.Clear();
            foreach (var order in AlgoOrdersHelper.GetActiveAlgoOrders(item))
            {
                EditAlgoOrderMenuItem.DropDownItems.Add(new ToolStripMenuItem(order.ToString(), null, EditOrderItem_Click) { Tag = order });
            }
            EditAlgoOrderMenuItem.Enabled = EditAlgoOrderMenuItem.DropDownItems.Count > 0;

            // The menu is shown at the mouse location on the grid only after all submenus are
            // rebuilt.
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
            // The reverse is given the absolute size of the current position, so a short of -5 and
            // a long of 5 both pass 5.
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

        private void KillAlgoMenuItem_Click(object sender, EventArgs e)
        {
            KillAllAlgoOrders();
        }

        //Замена стоп-заявки (то же окно, что в таблице стоп-заявок) или изменение алго-заявки
        private void EditOrderItem_Click(object sender, EventArgs e)
        {
            // The instrument comes from the binding source, not from the menu item, so it relies
            // on the position set by the right-click.
            var item = (Settings_item)SettingsBindingSource.Current;
            var order = ((ToolStripItem)sender).Tag;
            ISecurityInfo secInfo = ConnectorHelper.Connector.getSecurityInfo(item.ClassCode, item.SecCode);
            // No form opens without security info for the instrument. An IStopOrder in Tag opens
            // the stop-order form; any other Tag is cast to IAlgoOrder, matching the items built
            // in SecDataGridView_MouseDown.
            if (secInfo != null)
                using (Form F = order is IStopOrder ? new AddStopOrderForm(item, secInfo, (IStopOrder)order) : new AddOrderForm(item, secInfo, (IAlgoOrder)order))
                {
                    // Owned by this form and copying its TopMost, the dialog stays above the main
                    // window; the using block disposes it once ShowDialog returns.
                    F.Owner = this;
                    F.TopMost = this.TopMost;
                    F.StartPosition = FormStartPosition.CenterScreen;
                    F.ShowDialog();
                }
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
            // The check mark is flipped first and then copied to the filter, so the menu and the
            // filter state stay equal before the log is redrawn.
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
            // Each Add raises its own list-changed notification, so the grid is updated once per
            // row.
            foreach (var row in rows)
                list.Add(row);
        }

        #endregion
    }
}
