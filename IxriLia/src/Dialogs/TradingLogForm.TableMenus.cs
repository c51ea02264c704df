/*
 * Wires the trading log form's context menus, quick date-range buttons, loading overlays and
 * trade-table paging to shared menu items and data sources. Mouse-down handlers on the grids store
 * the clicked grid and the selected trade ids in menu item Tags, and the click handlers later read
 * those Tags back, so the last mouse-down decides what each menu command acts on. Commands that
 * change trades write to the SQLite Trades table and then call TablesUpdateAsync, often after
 * setting AnchorTradeId. Overlay show and hide methods marshal through Invoke so background
 * loaders can call them.
 */
using System;
using System.Linq;
using IxriLia.Dialogs.Helpers;
using IxriLia.Dialogs.Components;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using NLog;
using IxriLia.Components;
using IxriLia.Components.Charting;
using IxriLia.Connector;
using System.Windows.Forms.DataVisualization.Charting;
using System.Text.RegularExpressions;

namespace IxriLia.Dialogs
{
    /// <summary>
    /// Торговый журнал
    /// </summary>
    public partial class TradingLogForm : Form
    {
        private void AG_CopyToClipboard_toolStripMenuItem_Click(object sender, EventArgs e)
        {
            AccountGraph.ExtensionCopyToClipboard();
        }

        private void AG_PrintPreview_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AccountGraph.ExtensionPrintPreview();
        }

        private void AG_Print_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AccountGraph.ExtensionPrint();
        }

        /// <summary>
        /// Each tick swaps in the next animation frame; the tick only runs while LoadingPanel is
        /// visible, because the handler below switches the timer with the panel's visibility.
        /// </summary>
        private void LoadingAnimationTimer_Tick(object sender, EventArgs e)
        {
            LoadingPictureBox.Image = LoadingImage.GetNextFrame();
        }

        /// <summary>
        /// Ties the animation timer to the panel's visibility, so frames advance only while the
        /// overlay is shown. The sender is cast to Panel, so this handler must only be attached to
        /// panels.
        /// </summary>
        private void LoadingPanel_VisibleChanged(object sender, EventArgs e)
        {
            if (((Panel)sender).Visible)
            {
                LoadingAnimationTimer.Enabled = true;
                return;
            }

            LoadingAnimationTimer.Enabled = false;
        }

        /// <summary>
        /// Invoke runs the lambda on the UI thread and blocks the caller until it finishes, so this
        /// can be called from a worker thread.
        /// </summary>
        private void ShowLoadingPanel()
        {
            Invoke(new Action(() =>
            {
                //Контроль вкладки, где данные загружать необходимости не имеют
                if (LoadingPanel.Visible || TradingLogTabControl.SelectedTab == tabPage9)
                    return;

                // Centres the overlay in DataPanel with integer division; e.g. DataPanel 800x600
                // and LoadingPanel 200x100 give (400-100, 300-50) = (300, 250).
                LoadingPanel.Location = new Point(Convert.ToInt32(DataPanel.Width / 2 - LoadingPanel.Width / 2), Convert.ToInt32(DataPanel.Height / 2 - LoadingPanel.Height / 2));
                LoadingPanel.Visible = true;
            }));
        }

        private void HideLoadingPanel()
        {
            Invoke(new Action(() =>
            {
                LoadingPanel.Visible = false;
            }));
        }

        private void ChartLoadingAnimationTimer_Tick(object sender, EventArgs e)
        {
            ChartLoadingPictureBox.Image = ChartLoadingImage.GetNextFrame();
        }

        private void ChartLoadingPanel_VisibleChanged(object sender, EventArgs e)
        {
            if (((Panel)sender).Visible)
            {
                ChartLoadingAnimationTimer.Enabled = true;
                return;
            }

            ChartLoadingAnimationTimer.Enabled = false;
        }

        /// <summary>
        /// show_progress_bar decides whether the progress bar and the stop button appear; both are
        /// hidden when it is false.
        /// </summary>
        private void ShowChartLoadingPanel(bool show_progress_bar)
        {
            Invoke(new Action(() =>
            {
                // An already visible overlay returns early, so a second call neither re-centres it
                // nor resets the progress bar of a running download.
                if (ChartLoadingPanel.Visible)
                    return;

                ChartLoadingPanel.Location = new Point(Convert.ToInt32(chart1.Width / 2 - ChartLoadingPanel.Width / 2), Convert.ToInt32(chart1.Height / 2 - ChartLoadingPanel.Height / 2));
                ChartLoadingPanel.Visible = true;

                // The bar restarts from zero on each fresh show, and progress reports then
                // overwrite it.
                ChartLoadingProgressBar.Value = 0;
                ChartLoadingProgressBar.Visible = show_progress_bar;
                ChartLoadingStopButton.Visible = show_progress_bar;

                // Chart and history controls stay disabled while loading, which blocks new chart
                // requests until HideChartLoadingPanel re-enables them.
                HistoryGraphFlowLayoutPanel.Enabled = false;
                chart1.Enabled = false;
            }));
        }

        /// <summary>
        /// Undoes ShowChartLoadingPanel: hides the overlay and re-enables exactly the two controls
        /// that method disabled.
        /// </summary>
        private void HideChartLoadingPanel()
        {
            Invoke(new Action(() =>
            {
                ChartLoadingPanel.Visible = false;

                HistoryGraphFlowLayoutPanel.Enabled = true;
                chart1.Enabled = true;
            }));
        }

        /// <summary>
        /// Progress events are marshalled to the UI thread; ProgressPercentage goes straight into
        /// Value, so it must lie within the bar's Minimum..Maximum or the ProgressBar setter
        /// throws.
        /// </summary>
        private void QuotesHistory_DownloadProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            Invoke(new Action(() =>
            {
                ChartLoadingProgressBar.Value = e.ProgressPercentage;
            }));
        }

        private void ChartLoadingStopButton_Click(object sender, EventArgs e)
        {
            QuotesHistory.CancelDownload();
        }

        private void TurnButton_Click(object sender, EventArgs e)
        {
            FilterPanel.Visible = !FilterPanel.Visible;
        }

        /// <summary>
        /// Sets the filter to 10:00–18:45 of the server's current date; e.g. server time 14:30
        /// gives start 10:00 and end 18:45 on that same day.
        /// </summary>
        private void SetDayButton_Click(object sender, EventArgs e)
        {
            // Notify is off while the checkboxes and pickers change and back on before the single
            // explicit table and chart refresh at the end.
            TFilter.Notify = false;

            if (!StartCheckBox.Checked)
                StartCheckBox.Checked = true;
            if (!EndCheckBox.Checked)
                EndCheckBox.Checked = true;

            // ServerDateTime.Date drops the time of day, so the range is built from midnight of
            // the server date, not the local clock.
            StartDateTimePicker.Value = Connector.ConnectorHelper.Connector.ServerDateTime.Date.Add(new TimeSpan(10, 0, 0));
            EndDateTimePicker.Value = Connector.ConnectorHelper.Connector.ServerDateTime.Date.Add(new TimeSpan(18, 45, 0));

            TFilter.Notify = true;

            TablesUpdateAsync();
            UpdateChartData();
        }

        /// <summary>
        /// Same pattern as the day preset, with the range 19:00–23:59:59 of the server date.
        /// </summary>
        private void SetEveningButton_Click(object sender, EventArgs e)
        {
            TFilter.Notify = false;

            if (!StartCheckBox.Checked)
                StartCheckBox.Checked = true;
            if (!EndCheckBox.Checked)
                EndCheckBox.Checked = true;

            StartDateTimePicker.Value = Connector.ConnectorHelper.Connector.ServerDateTime.Date.Add(new TimeSpan(19, 0, 0));
            EndDateTimePicker.Value = Connector.ConnectorHelper.Connector.ServerDateTime.Date.Add(new TimeSpan(23, 59, 59));

            TFilter.Notify = true;

            TablesUpdateAsync();
            UpdateChartData();
        }

        /// <summary>
        /// Covers the whole server day, 00:00:00 to 23:59:59, with both bounds enabled.
        /// </summary>
        private void SetTodayButton_Click(object sender, EventArgs e)
        {
            TFilter.Notify = false;

            if (!StartCheckBox.Checked)
                StartCheckBox.Checked = true;
            if (!EndCheckBox.Checked)
                EndCheckBox.Checked = true;

            StartDateTimePicker.Value = Connector.ConnectorHelper.Connector.ServerDateTime.Date.Add(new TimeSpan(0, 0, 0));
            EndDateTimePicker.Value = Connector.ConnectorHelper.Connector.ServerDateTime.Date.Add(new TimeSpan(23, 59, 59));

            TFilter.Notify = true;

            TablesUpdateAsync();
            UpdateChartData();
        }

        /// <summary>
        /// Unlike the daily presets, the end bound is switched off, so only the start seven days
        /// back at midnight constrains the range. The end picker is still filled in for the case
        /// the user re-enables it.
        /// </summary>
        private void SetWeekButton_Click(object sender, EventArgs e)
        {
            TFilter.Notify = false;

            if (!StartCheckBox.Checked)
                StartCheckBox.Checked = true;
            if (EndCheckBox.Checked)
                EndCheckBox.Checked = false;

            StartDateTimePicker.Value = Connector.ConnectorHelper.Connector.ServerDateTime.Date.AddDays(-7);
            EndDateTimePicker.Value = Connector.ConnectorHelper.Connector.ServerDateTime.Date.Add(new TimeSpan(23, 59, 59));

            TFilter.Notify = true;

            TablesUpdateAsync();
            UpdateChartData();
        }

        /// <summary>
        /// AddMonths clamps to the month's last day, e.g. a server date of 31 March gives a start
        /// of 28 or 29 February at midnight. The end bound is unchecked, as in the week preset.
        /// </summary>
        private void SetMonthButton_Click(object sender, EventArgs e)
        {
            TFilter.Notify = false;

            if (!StartCheckBox.Checked)
                StartCheckBox.Checked = true;
            if (EndCheckBox.Checked)
                EndCheckBox.Checked = false;

            StartDateTimePicker.Value = Connector.ConnectorHelper.Connector.ServerDateTime.Date.AddMonths(-1);
            EndDateTimePicker.Value = Connector.ConnectorHelper.Connector.ServerDateTime.Date.Add(new TimeSpan(23, 59, 59));

            TFilter.Notify = true;

            TablesUpdateAsync();
            UpdateChartData();
        }

        #region Таблица "Сделки"

        /// <summary>
        /// The Tag holds the grid last clicked in ShowTradesContextMenu. A paged list goes through
        /// the helper that takes the PagedList; any other bound source is exported straight from
        /// the grid, and a grid without a BindingSource exports nothing.
        /// </summary>
        private void TradesExportStripMenuItem_Click(object sender, EventArgs e)
        {
            if (TradesExportStripMenuItem.Tag is DataGridView)
            {
                var dgv = TradesExportStripMenuItem.Tag as DataGridView;
                var source = dgv.DataSource as BindingSource;
                if (source != null)
                {
                    if (source.DataSource is PagedList<dbTrade>)
                    {
                        var list = source.DataSource as PagedList<dbTrade>;
                        if (list != null)
                        {
                            SaveFileDialog.FileName = "Таблица сделок";
                            DataGridViewHelper.ExportPagedListToCSV(list, dgv, SaveFileDialog);
                        }
                    }
                    else
                    {
                        SaveFileDialog.FileName = "Таблица сделок";
                        dgv.ExportToCSV(SaveFileDialog);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the export item's Tag; ShowTradesContextMenu sets both Tags to the same grid, so
        /// either would do.
        /// </summary>
        private void TradesClipboardStripMenuItem_Click(object sender, EventArgs e)
        {
            if (TradesExportStripMenuItem.Tag is DataGridView)
            {
                (TradesExportStripMenuItem.Tag as DataGridView).CopyToClipboard();
            }
        }

        /// <summary>
        /// This handler and the two after it all pass add_delete = true, so the add and delete
        /// items appear for every trades grid.
        /// </summary>
        private void TradesDGV_MouseDown(object sender, MouseEventArgs e)
        {
            var dgv = sender as DataGridView;
            ShowTradesContextMenu(dgv, e, true);
        }

        private void TOTradesDGV_MouseDown(object sender, MouseEventArgs e)
        {
            var dgv = sender as DataGridView;
            ShowTradesContextMenu(dgv, e, true);
        }

        private void OpenPositionsTradesDGV_MouseDown(object sender, MouseEventArgs e)
        {
            var dgv = sender as DataGridView;
            ShowTradesContextMenu(dgv, e, true);
        }

        /// <summary>
        /// Shows the trades context menu for a right click outside the column header and fills each
        /// item's Enabled, Visible and Tag from the click position and the current selection. Empty
        /// space gives a menu with row actions disabled; a row click gives actions for the selected
        /// trades.
        /// </summary>
        private void ShowTradesContextMenu(DataGridView dgv, MouseEventArgs e, bool add_delete)
        {
            var hti = dgv.HitTest(e.X, e.Y);
            if (add_delete)
            {
                AddTradeToolStripMenuItem.Visible = true;
                AddBasedOnSelectedToolStripMenuItem.Visible = true;
                DeleteTradeToolStripMenuItem.Visible = true;
            }
            else
            {
                AddTradeToolStripMenuItem.Visible = false;
                AddBasedOnSelectedToolStripMenuItem.Visible = false;
                DeleteTradeToolStripMenuItem.Visible = false;
            }
            // Tags are set on every mouse-down, left clicks included, so export and clipboard
            // always target the most recently clicked grid.
            TradesExportStripMenuItem.Tag = dgv;
            TradesClipboardStripMenuItem.Tag = dgv;
            // RowIndex is -1 when the click misses any row, which takes the first branch.
            if (hti.RowIndex < 0 || hti.RowIndex > dgv.Rows.Count - 1)
            {
                if (e.Button == MouseButtons.Right && hti.Type != DataGridViewHitTestType.ColumnHeader)
                {
                    // Row actions get cleared Tags, so their click handlers' type checks fail even
                    // if an item is reached. Only the "use" item stays visible, disabled; the add
                    // item keeps its state.
                    UseTradeToolStripMenuItem.Visible = true;
                    UseTradeToolStripMenuItem.Enabled = false;
                    UseTradeToolStripMenuItem.Tag = null;
                    NotUseToolStripMenuItem.Enabled = false;
                    NotUseToolStripMenuItem.Visible = false;
                    NotUseToolStripMenuItem.Tag = null;
                    AddBasedOnSelectedToolStripMenuItem.Enabled = false;
                    AddBasedOnSelectedToolStripMenuItem.Tag = null;
                    EditToolStripMenuItem.Enabled = false;
                    EditToolStripMenuItem.Tag = null;                    
                    DeleteTradeToolStripMenuItem.Enabled = false;
                    DeleteTradeToolStripMenuItem.Tag = null;
                    TradesContextMenuStrip.Show(dgv, new Point(e.X, e.Y));
                    return;
                }
            }
            else
            {
                if (e.Button == MouseButtons.Right && hti.Type != DataGridViewHitTestType.ColumnHeader)
                {
                    // A right click on an unselected row replaces the selection with that row. A
                    // click inside an existing multi-row selection keeps it, so the menu acts on
                    // all of those rows.
                    if (!dgv.SelectedRows.Contains(dgv.Rows[hti.RowIndex]))
                    {
                        dgv.ClearSelection();
                        dgv.Rows[hti.RowIndex].Selected = true;
                    }
                    if (dgv.SelectedRows.Count > 0)
                    {
                        var trades = dgv.SelectedRows.Cast<DataGridViewRow>().Select(a => a.DataBoundItem as dbTrade).ToList();

                        // These ids are shared as the Tag of the use, not-use and delete items, so
                        // all three act on the same rows.
                        long[] trade_ids = trades.Select(a => a.Id).ToArray();
                        bool select_used = false;
                        bool select_not_used = false;
                        // With one trade exactly one of use/not-use is offered, and add-based-on
                        // and edit get its single id.
                        if (trades.Count == 1)
                        {
                            var trade = trades[0];
                            select_used = trade.Use;
                            select_not_used = !select_used;

                            AddBasedOnSelectedToolStripMenuItem.Enabled = true;
                            AddBasedOnSelectedToolStripMenuItem.Tag = trade.Id;

                            EditToolStripMenuItem.Enabled = true;
                            EditToolStripMenuItem.Tag = trade.Id;
                        }
                        else
                        {
                            // With several trades each item appears if any trade has the matching
                            // state; e.g. Use flags true, false, true show both items. Edit and
                            // add-based-on need a single trade and are disabled.
                            select_used = trades.Any(a => a.Use);
                            select_not_used = trades.Any(a => !a.Use);

                            AddBasedOnSelectedToolStripMenuItem.Enabled = false;
                            AddBasedOnSelectedToolStripMenuItem.Tag = null;

                            EditToolStripMenuItem.Enabled = false;
                            EditToolStripMenuItem.Tag = null;
                        }
                        DeleteTradeToolStripMenuItem.Enabled = true;
                        DeleteTradeToolStripMenuItem.Tag = trade_ids;

                        if (select_used)
                        {
                            NotUseToolStripMenuItem.Visible = true;
                            NotUseToolStripMenuItem.Enabled = true;
                            NotUseToolStripMenuItem.Tag = trade_ids;
                        }
                        else
                        {
                            NotUseToolStripMenuItem.Visible = false;
                            NotUseToolStripMenuItem.Enabled = false;
                            NotUseToolStripMenuItem.Tag = null;
                        }
                        if (select_not_used)
                        {
                            UseTradeToolStripMenuItem.Visible = true;
                            UseTradeToolStripMenuItem.Enabled = true;
                            UseTradeToolStripMenuItem.Tag = trade_ids;
                        }
                        else
                        {
                            UseTradeToolStripMenuItem.Visible = false;
                            UseTradeToolStripMenuItem.Enabled = false;
                            UseTradeToolStripMenuItem.Tag = null;
                        }

                        // Counts are refreshed even on hidden items, so their text is always
                        // correct when they next appear.
                        AddItemsCount(NotUseToolStripMenuItem, trades.Count);
                        AddItemsCount(UseTradeToolStripMenuItem, trades.Count);
                        AddItemsCount(DeleteTradeToolStripMenuItem, trades.Count);

                        TradesContextMenuStrip.Show(dgv, new Point(e.X, e.Y));
                    }
                }
            }
        }        

        /// <summary>
        /// The regex strips a trailing suffix of one whitespace plus a parenthesised number before
        /// any new one is added, so counts don't pile up across openings. E.g. "Delete (3)" with
        /// count 1 becomes "Delete"; with count 2 it becomes "Delete (2)".
        /// </summary>
        private void AddItemsCount(ToolStripMenuItem menu, int count)
        {
            menu.Text = Regex.Replace(menu.Text, "(\\s{1}\\(\\d+\\))$", "");
            if (count > 1)
            {
                menu.Text += " (" + count + ")";
            }
        }

        /// <summary>
        /// Sets use_calculation to 0 for every id from the Tag. The ids are longs, so the joined IN
        /// list holds only numbers, e.g. {5, 8} gives "id IN(5, 8)".
        /// </summary>
        private void NotUseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (NotUseToolStripMenuItem.Tag is long[])
            {
                var ids = (long[])NotUseToolStripMenuItem.Tag;
                string sql_query = string.Format("UPDATE Trades SET use_calculation = 0 WHERE id IN({0});", string.Join(", ", ids));
                SQLiteDB.db.ExecuteNonQuery(sql_query);

                // The first selected id is stored in AnchorTradeId before the reload.
                AnchorTradeId = ids[0];

                TablesUpdateAsync();
            }
        }

        /// <summary>
        /// Mirror of the handler above, setting use_calculation to 1 for the tagged ids.
        /// </summary>
        private void UseTradeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (UseTradeToolStripMenuItem.Tag is long[])
            {
                var ids = (long[])UseTradeToolStripMenuItem.Tag;
                string sql_query = string.Format("UPDATE Trades SET use_calculation = 1 WHERE id IN({0});", string.Join(", ", ids));
                SQLiteDB.db.ExecuteNonQuery(sql_query);

                AnchorTradeId = ids[0];

                TablesUpdateAsync();
            }
        }

        /// <summary>
        /// The dialog is disposed by the using block, so its result is captured inside it, and the
        /// tables reload only after OK.
        /// </summary>
        private void AddTradeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DialogResult box_result = DialogResult.None;
            using (var box = new Dialogs.TradingLogAddTrade())
            {
                box.Owner = this;
                box.TopMost = this.TopMost;
                box.StartPosition = FormStartPosition.CenterParent;
                box_result = box.ShowDialog();
            }

            if (box_result == DialogResult.OK)
            {
                TablesUpdateAsync();
            }
        }

        private void AddBasedOnSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Looks the trade up in dbTradeBS's list, whatever grid opened the menu. If the id
            // isn't in that list, or the source isn't a PagedList, nothing happens.
            var pl = dbTradeBS.DataSource as PagedList<dbTrade>;

            if (pl != null)
            {
                if(AddBasedOnSelectedToolStripMenuItem.Tag is long)
                {
                    var id = (long)AddBasedOnSelectedToolStripMenuItem.Tag;

                    // SingleOrDefault throws if two entries share the id, so ids in BaseList must
                    // be unique.
                    var trade = pl.BaseList.SingleOrDefault(a => a.Id == id);
                    if (trade != null)
                    {
                        // The clone keeps the listed object unchanged. Trade and order numbers are
                        // zeroed so the new record doesn't carry the source trade's numbers; the
                        // dialog gets false here and true when editing.
                        var new_trade = (dbTrade)trade.Clone();
                        new_trade.TradeNum = 0;
                        new_trade.OrderNum = 0;

                        DialogResult box_result = DialogResult.None;
                        using (var box = new Dialogs.TradingLogAddTrade(new_trade, false))
                        {
                            box.Owner = this;
                            box.TopMost = this.TopMost;
                            box.StartPosition = FormStartPosition.CenterParent;
                            box_result = box.ShowDialog();
                        }

                        if (box_result == DialogResult.OK)
                        {
                            TablesUpdateAsync();
                        }
                    }
                }                              
            }
        }

        /// <summary>
        /// Edits a clone of the trade, so a cancelled dialog leaves the listed object as it was. On
        /// OK the edited trade's id becomes the anchor and the tables reload.
        /// </summary>
        private void EditToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var pl = dbTradeBS.DataSource as PagedList<dbTrade>;
            if (pl != null)
            {
                if (EditToolStripMenuItem.Tag is long)
                {
                    var id = (long)EditToolStripMenuItem.Tag;

                    var trade = pl.BaseList.SingleOrDefault(a => a.Id == id);
                    if (trade != null)
                    {
                        var new_trade = (dbTrade)trade.Clone();

                        DialogResult box_result = DialogResult.None;
                        using (var box = new Dialogs.TradingLogAddTrade(new_trade, true))
                        {
                            box.Owner = this;
                            box.TopMost = this.TopMost;
                            box.StartPosition = FormStartPosition.CenterParent;
                            box_result = box.ShowDialog();
                        }

                        if (box_result == DialogResult.OK)
                        {
                            AnchorTradeId = trade.Id;

                            TablesUpdateAsync();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes all tagged ids after confirmation, then takes the anchor from the in-memory
        /// list, which still holds the deleted rows at this point.
        /// </summary>
        private void DeleteTradeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (DeleteTradeToolStripMenuItem.Tag is long[])
            {
                var ids = (long[])DeleteTradeToolStripMenuItem.Tag;

                if (MessageBox.Show(this, "Подтверждаете удаление " + (ids.Length == 1 ? "сделки?" : " " + ids.Length + " сделок?"), "Подтверждение операции", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                {
                    string sql_query = string.Format("DELETE FROM Trades WHERE id IN({0});", string.Join(", ", ids));
                    SQLiteDB.db.ExecuteNonQuery(sql_query);

                    //Из положения удалённого трейда вычитается единица, выставляется якорь позиции
                    if (dbTradeBS.DataSource is PagedList<dbTrade>)
                    {
                        var pl = dbTradeBS.DataSource as PagedList<dbTrade>;

                        // The anchor is the entry just before the smallest deleted id in BaseList
                        // order; e.g. ids [3, 7, 9, 12] with {9, 12} deleted gives index 2 - 1 =
                        // 1, so the anchor is 7.
                        var trade = pl.BaseList.SingleOrDefault(a => a.Id == ids.Min());
                        if (trade != null)
                        {
                            int index = pl.BaseList.IndexOf(trade) - 1;
                            // If the smallest deleted id is the first entry, the index is -1 and
                            // AnchorTradeId keeps its old value.
                            if (index >= 0)
                            {
                                AnchorTradeId = pl.BaseList[index].Id;
                            }
                        }
                    }

                    TablesUpdateAsync();
                }
            }

        }
        #endregion

        #region Таблица "Трейды"

        /// <summary>
        /// This grid has its own menu, with no row selection logic; any right click outside the
        /// header opens it.
        /// </summary>
        private void TradeOperationDGV_MouseDown(object sender, MouseEventArgs e)
        {
            var dgv = sender as DataGridView;
            var hti = dgv.HitTest(e.X, e.Y);
            if (e.Button == MouseButtons.Right && hti.Type != DataGridViewHitTestType.ColumnHeader)
            {
                TOContextMenuStrip.Show(dgv, new Point(e.X, e.Y));
            }
        }

        /// <summary>
        /// Exports only when TradeOperationBS holds a PagedList; otherwise the click does nothing.
        /// </summary>
        private void TOExportStripMenuItem_Click(object sender, EventArgs e)
        {
            var pl = TradeOperationBS.DataSource as PagedList<TradeOperation>;
            if (pl != null)
            {
                SaveFileDialog.FileName = "Трейды";
                DataGridViewHelper.ExportPagedListToCSV(pl, TradeOperationDGV, SaveFileDialog);
            }
        }

        private void TOClipboardStripMenuItem_Click(object sender, EventArgs e)
        {
            TradeOperationDGV.CopyToClipboard();
        }
        #endregion

        #region Контекстное меню других таблиц
        /// <summary>
        /// Shared by the summary, history, commission and open-position grids. Tags are stored on
        /// every mouse-down, so export and clipboard act on the grid pressed last.
        /// </summary>
        private void ShowDGVContextMenu(DataGridView dgv, MouseEventArgs e)
        {
            var hti = dgv.HitTest(e.X, e.Y);

            ExportDGVContextMenu.Tag = dgv;
            ClipboardDGVContextMenu.Tag = dgv;

            if (e.Button == MouseButtons.Right && hti.Type != DataGridViewHitTestType.ColumnHeader)
            {
                DGVContextMenu.Show(dgv, new Point(e.X, e.Y));
            }
        }

        /// <summary>
        /// These grids are exported straight from the DataGridView, with a generic file name.
        /// </summary>
        private void ExportDGVContextMenu_Click(object sender, EventArgs e)
        {
            if (ExportDGVContextMenu.Tag is DataGridView)
            {
                var dgv = ExportDGVContextMenu.Tag as DataGridView;
                SaveFileDialog.FileName = "Таблица";
                dgv.ExportToCSV(SaveFileDialog);
            }
        }

        private void ClipboardDGVContextMenu_Click(object sender, EventArgs e)
        {
            if (ClipboardDGVContextMenu.Tag is DataGridView)
            {
                (ClipboardDGVContextMenu.Tag as DataGridView).CopyToClipboard();
            }
        }
        #endregion

        #region Обработчики нажатия мыши в прочих таблицах
        private void SummaryInformationByAccount_MouseDown(object sender, MouseEventArgs e)
        {
            var dgv = sender as DataGridView;
            ShowDGVContextMenu(dgv, e);
        }

        private void SummaryInformationBySecurity_MouseDown(object sender, MouseEventArgs e)
        {
            var dgv = sender as DataGridView;
            ShowDGVContextMenu(dgv, e);
        }

        private void HistoryInfoDGV_MouseDown(object sender, MouseEventArgs e)
        {
            var dgv = sender as DataGridView;
            ShowDGVContextMenu(dgv, e);
        }

        private void HistoryInfoByDateDGV_MouseDown(object sender, MouseEventArgs e)
        {
            var dgv = sender as DataGridView;
            ShowDGVContextMenu(dgv, e);
        }

        private void CommissionDGV_MouseDown(object sender, MouseEventArgs e)
        {
            var dgv = sender as DataGridView;
            ShowDGVContextMenu(dgv, e);
        }

        private void OpenPositionsDGV_MouseDown(object sender, MouseEventArgs e)
        {
            var dgv = sender as DataGridView;
            ShowDGVContextMenu(dgv, e);
        }
        #endregion

        #region Кнопки постраничной навигации
        /// <summary>
        /// Предыдущая страница
        /// </summary>
        private void TradesPreviosPageToolStripButton_Click(object sender, EventArgs e)
        {
            // Paging is done by PagedList; after each move the label shows "current/total", e.g.
            // "2/5".
            if (dbTradeBS.DataSource is PagedList<dbTrade>)
            {
                var pl = dbTradeBS.DataSource as PagedList<dbTrade>;

                pl.PreviousPage();

                TradesPageNavigatorToolStripLabel.Text = string.Format("{0}/{1}", pl.CurrentPageNumber, pl.TotalPages);
            }
        }

        /// <summary>
        /// Следующая страница
        /// </summary>
        private void TradesNextPageToolStripButton_Click(object sender, EventArgs e)
        {
            if (dbTradeBS.DataSource is PagedList<dbTrade>)
            {
                var pl = dbTradeBS.DataSource as PagedList<dbTrade>;

                pl.NextPage();

                TradesPageNavigatorToolStripLabel.Text = string.Format("{0}/{1}", pl.CurrentPageNumber, pl.TotalPages);
            }
        }

        /// <summary>
        /// Первая страница
        /// </summary>
        private void TradesStartPageToolStripButton_Click(object sender, EventArgs e)
        {
            if (dbTradeBS.DataSource is PagedList<dbTrade>)
            {
                var pl = dbTradeBS.DataSource as PagedList<dbTrade>;

                // Jumps to page 1 by setting the page number directly, without PreviousPage.
                pl.CurrentPageNumber = 1;

                TradesPageNavigatorToolStripLabel.Text = string.Format("{0}/{1}", pl.CurrentPageNumber, pl.TotalPages);
            }
        }

        /// <summary>
        /// Последняя страница
        /// </summary>
        private void TradesEndPageToolStripButton_Click(object sender, EventArgs e)
        {
            if (dbTradeBS.DataSource is PagedList<dbTrade>)
            {
                var pl = dbTradeBS.DataSource as PagedList<dbTrade>;

                // Jumps to the last page by setting the number to TotalPages.
                pl.CurrentPageNumber = pl.TotalPages;

                TradesPageNavigatorToolStripLabel.Text = string.Format("{0}/{1}", pl.CurrentPageNumber, pl.TotalPages);
            }
        }

        /// <summary>
        /// Установка нужного размера страницы
        /// </summary>
        private void TradesPageSizeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (dbTradeBS.DataSource is PagedList<dbTrade>)
            {
                var pl = dbTradeBS.DataSource as PagedList<dbTrade>;

                // SelectedItem is cast to string, so the combo box items must be strings.
                string str = (string)TradesPageSizeComboBox.SelectedItem;

                int count = 0;
                // TryParse leaves count at 0 for text that isn't a number, and the zero check then
                // skips it, so only numeric items change the page size.
                int.TryParse(str, out count);
                if (count != 0)
                {
                    pl.PageSize = count;

                    TradesPageNavigatorToolStripLabel.Text = string.Format("{0}/{1}", pl.CurrentPageNumber, pl.TotalPages);

                    // The chosen size, e.g. "100" → 100, is saved to the TradingLogTradesLimit
                    // user setting right away, so it lasts between sessions.
                    Properties.Settings.Default.TradingLogTradesLimit = count;
                    Properties.Settings.Default.Save();
                }
            }
        }

        #endregion Кнопки постраничной навигации
    }
}
