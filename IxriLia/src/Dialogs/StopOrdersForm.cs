/*
 * Shows the stop orders of the settings item that is current in the shared BindingSource passed to
 * the constructor, filtered by state and capped at the newest 1000. A refresh is triggered by a
 * change of the current item or data source, by connector stop-order and completion events, by
 * status or trade-mode changes of the current item, and by filter toggles. Each refresh and event
 * handler body goes through the form's own Invoke, which queues work to the UI thread and drops it
 * once closing has begun. CellFormatting turns enums and zero values into display text, and the
 * context menu offers cancel, modify, export and clipboard copy. A user close only hides the form;
 * any other close saves layout and filter to Settings.Default.
 */
using IxriLia.Connector;
using IxriLia.Dialogs.Components;
using IxriLia.Dialogs.Helpers;
using IxriLia.Properties;

using StrategyInterface;

using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace IxriLia.Dialogs
{
    public partial class StopOrdersForm : Form
    {
        /// <summary>
        /// Якорь
        /// </summary>
        Anchor2Form AnchorForm;
        /// <summary>
        /// Привязка к источнику данных
        /// </summary>
        private BindingSource BSource;
        /// <summary>
        /// DataGridViewColumnSelector
        /// </summary>
        DataGridViewColumnSelector DGVColumnSelector;
        /// <summary>
        /// Фильтр заявок
        /// </summary>
        private OrdersFilter Filter;
        /// <summary>
        /// Окно закрыто?
        /// </summary>
        private bool FormIsClosing;

        /// <summary>
        /// Returning true lets the form be shown without taking focus away from the window that is
        /// active at the time.
        /// </summary>
        protected override bool ShowWithoutActivation => true;


        public StopOrdersForm(BindingSource BS)
        {
            // BSource is stored before anything else because every refresh, event handler and menu
            // action reads BSource.Current as the Settings_item to show.
            BSource = BS;
            InitializeComponent();

            // The argument order is Active, Canceled, Executed, which matches the OrdersFilter
            // constructor, not the order of the menu items.
            Filter = new OrdersFilter(Settings.Default.WinStopOrdersFilterShowActive, Settings.Default.WinStopOrdersFilterShowCanceled, Settings.Default.WinStopOrdersFilterShowExecuted);

            FormHelper.SetDoubleBuffered(StopOrdersDGV);

            // The selector needs the grid built by InitializeComponent, and the state it restores
            // here is the one written by GetColumnState in StopOrdersForm_FormClosing.
            DGVColumnSelector = new DataGridViewColumnSelector(StopOrdersDGV);
            DGVColumnSelector.RestoreColumnState(Settings.Default.WinStopOrdersColumnsState);

            // Any move to another settings item or a swap of the whole data source reloads the
            // grid for the new current item.
            BSource.PositionChanged += (o, e) => { DataGridViewRefresh(); };
            BSource.DataSourceChanged += (o, e) => { DataGridViewRefresh(); };

            // Connector events may arrive off the UI thread; DataGridViewRefresh and
            // Connector_OnStopOrder both pass their work through this form's Invoke, so the grid
            // is touched only on the UI thread.
            ConnectorHelper.Connector.OnStopOrder += Connector_OnStopOrder;
            ConnectorHelper.Connector.CompleteAdding += () => { DataGridViewRefresh(); };

            // These two handlers on Settings_item are removed in StopOrdersForm_FormClosing when
            // the form really closes.
            Settings_item.StatusChanged += Settings_item_StatusChanged;
            Settings_item.TradeModeChanged += Settings_item_TradeModeChanged;
        }


        #region Окно

        private void StopOrdersForm_Load(object sender, EventArgs e)
        {
            // The anchor is created from Owner, so the owner must be assigned before the form
            // loads; AnchorForm stays null until then, which is why the closing handler checks it.
            AnchorForm = new Anchor2Form(Owner, this, Settings.Default.WinStopOrdersAnchor);
            DataGridViewRefresh();
        }

        private void StopOrdersForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A user close is cancelled and the form is hidden, so it keeps its subscriptions and
            // can be shown again; settings are saved only for other close reasons, such as the
            // owner closing.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Visible = false;
                return;
            }

            Settings_item.StatusChanged -= Settings_item_StatusChanged;
            Settings_item.TradeModeChanged -= Settings_item_TradeModeChanged;

            Settings.Default.WinStopOrdersHeight = Height;
            Settings.Default.WinStopOrdersWidth = Width;
            if (AnchorForm != null)
            {
                Settings.Default.WinStopOrdersAnchor = AnchorForm.GetAnchorPosition();
            }
            Settings.Default.WinStopOrdersColumnsState = DGVColumnSelector.GetColumnState();
            Settings.Default.WinStopOrdersFilterShowActive = Filter.Active;
            Settings.Default.WinStopOrdersFilterShowCanceled = Filter.Canceled;
            Settings.Default.WinStopOrdersFilterShowExecuted = Filter.Executed;
            Settings.Default.Save();

            // Set after saving so that from here on the Invoke overloads drop every queued refresh
            // instead of touching a form that is going away.
            FormIsClosing = true;
        }

        /// <summary>
        /// Hides Control.Invoke: the delegate is queued with TryBeginInvoke and not awaited, so a
        /// caller cannot rely on the work being done when this returns, and nothing is queued once
        /// FormIsClosing is true.
        /// </summary>
        public new void Invoke(Delegate method)
        {
            if (!FormIsClosing)
                this.TryBeginInvoke(method);
        }

        public new void Invoke(Delegate method, params object[] args)
        {
            if (!FormIsClosing)
                this.TryBeginInvoke(method, args);
        }

        #endregion

        #region Таблица

        /// <summary>
        /// Reloads the grid on the UI thread from the connector's stop orders for the current
        /// settings item, after setting price formats from the security's Scale.
        /// </summary>
        private void DataGridViewRefresh()
        {
            Invoke(new Action(() =>
            {
                Settings_item Sett = (Settings_item)BSource.Current;

                if (Sett != null)
                {
                    ISecurityInfo secInfo = ConnectorHelper.Connector.getSecurityInfo(Sett.ClassCode, Sett.SecCode);
                    if (secInfo != null)
                    {
                        // With Scale 2 the format is "F2", so 1234.5 shows as 1234.50; with Scale
                        // 0 the format is empty and the default formatting is used.
                        string format = secInfo.Scale > 0 ? $"F{secInfo.Scale}" : "";

                        priceDataGridViewTextBoxColumn.DefaultCellStyle.Format = format;
                        StopPriceDataGridViewTextBoxColumn.DefaultCellStyle.Format = format;
                        TakePriceDataGridViewTextBoxColumn.DefaultCellStyle.Format = format;
                        coOrderPriceDataGridViewTextBoxColumn.DefaultCellStyle.Format = format;
                    }

                    // An order passes only when its state is Active, Killed or Complete and the
                    // matching filter flag is set; any other state is always dropped.
                    var orders = ConnectorHelper.Connector.getStopOrders(Sett)
                        .Where(a =>
                        {
                            if (Filter.Active && a.State == OrderState.Active)
                                return true;
                            if (Filter.Canceled && a.State == OrderState.Killed)
                                return true;
                            if (Filter.Executed && a.State == OrderState.Complete)
                                return true;
                            return false;
                        }).ToArray();

                    // Keeps only the newest 1000 entries: for 1500 orders, Skip(500) leaves the
                    // last 1000.
                    if (orders.Length > 1000)
                        orders = orders.Skip(orders.Length - 1000).Take(1000).ToArray();

                    // A fresh List is bound each time; StopOrdersDGV_CellFormatting casts the data
                    // source back to List<IStopOrder>, so the bound type must stay a List.
                    // MoveLast selects the last, newest row.
                    iStopOrderBindingSource.DataSource = orders.ToList();
                    iStopOrderBindingSource.MoveLast();
                }
                else
                {
                    // With no current settings item the grid is emptied.
                    iStopOrderBindingSource.DataSource = null;
                }
            }));
        }

        /// <summary>
        /// Refreshes only when the current item trades in Real or Emulator mode and the order's
        /// account, class code and security code all equal the item's; orders for anything else are
        /// ignored.
        /// </summary>
        private void Connector_OnStopOrder(IStopOrder order, bool is_new)
        {
            Invoke(new Action(() =>
            {
                Settings_item Sett = (Settings_item)BSource.Current;

                if (Sett != null)
                    if (Sett.Mode == TradeMode.Real || Sett.Mode == TradeMode.Emulator)
                        if (Sett.Account == order.Account && Sett.ClassCode == order.ClassCode && Sett.SecCode == order.SecCode)
                            DataGridViewRefresh();
            }));
        }

        private void Settings_item_StatusChanged(object sender, StatusChangedEventArgs e)
        {
            Settings_item Sett = (Settings_item)BSource.Current;

            // Reacts only to a status change of the current item (matched by id), and not while
            // that item is in Fake mode.
            if (Sett != null && Sett.id == e.Id)
                if (Sett.Mode != TradeMode.Fake)
                    DataGridViewRefresh();
        }

        private void Settings_item_TradeModeChanged(object sender, TradeModeChangedEventArgs e)
        {
            Settings_item Sett = (Settings_item)BSource.Current;

            // Checks the mode carried in the event arguments rather than Sett.Mode, so switching
            // the current item into Fake mode does not trigger a reload.
            if (Sett != null && Sett.id == e.Id)
                if (e.Mode != TradeMode.Fake)
                    DataGridViewRefresh();
        }

        /// <summary>
        /// Takes the order from the bound list by row index, so the row order must match the list;
        /// returns without change when the source is not a List&lt;IStopOrder&gt; or the row or
        /// column index is out of range.
        /// </summary>
        private void StopOrdersDGV_CellFormatting(object sender, System.Windows.Forms.DataGridViewCellFormattingEventArgs e)
        {
            DataGridView dgv = sender as DataGridView;
            var data = (dgv?.DataSource as BindingSource)?.DataSource as System.Collections.Generic.List<IStopOrder>;

            if (data == null || e.RowIndex < 0 || e.RowIndex > data.Count - 1 || e.ColumnIndex < 0 || e.ColumnIndex > dgv.Columns.Count - 1)
                return;

            IStopOrder Order = data[e.RowIndex];
            string columnName = dgv.Columns[e.ColumnIndex].DataPropertyName;

            // Colours the whole row by state: red for active, blue for executed, black for
            // cancelled, with the same colours kept when selected.
            switch (Order.State)
            {
                case OrderState.Active:
                    e.CellStyle.ForeColor = Color.Red;
                    e.CellStyle.SelectionForeColor = Color.Red;
                    e.CellStyle.SelectionBackColor = Color.LemonChiffon;
                    break;
                case OrderState.Complete:
                    e.CellStyle.ForeColor = Color.Blue;
                    e.CellStyle.SelectionForeColor = Color.Blue;
                    e.CellStyle.SelectionBackColor = Color.LemonChiffon;
                    break;
                case OrderState.Killed:
                    e.CellStyle.ForeColor = Color.Black;
                    e.CellStyle.SelectionForeColor = Color.Black;
                    e.CellStyle.SelectionBackColor = Color.LemonChiffon;
                    break;
            }

            // Enum values are replaced by Russian text; a value with no matching case keeps its
            // original value.
            if (e.Value is Operation)
            {
                switch ((Operation)e.Value)
                {
                    case Operation.Buy:
                        e.Value = "Покупка";
                        break;
                    case Operation.Sell:
                        e.Value = "Продажа";
                        break;
                }
            }
            else if (e.Value is OrderState)
            {
                switch ((OrderState)e.Value)
                {
                    case OrderState.Active:
                        e.Value = "Активна";
                        break;
                    case OrderState.Complete:
                        e.Value = "Исполнена";
                        break;
                    case OrderState.Killed:
                        e.Value = "Снята";
                        break;
                }
            }
            else if (e.Value is StopOrderType)
            {
                switch ((StopOrderType)e.Value)
                {
                    case StopOrderType.TakeProfit:
                        e.Value = "Тейк-профит";
                        break;
                    case StopOrderType.TakeProfitActiveOrder:
                        e.Value = "Тейк-профит по исполнению активной заявки";
                        break;
                    case StopOrderType.StopLimit:
                        e.Value = "Стоп-лимит";
                        break;
                    case StopOrderType.StopLimitActiveOrder:
                        e.Value = "Стоп-лимит по исполнению активной заявки";
                        break;
                    case StopOrderType.ConditionForAnotherTool:
                        e.Value = "Условие по другому инструменту";
                        break;
                    case StopOrderType.WithLinkedLimitOrder:
                        e.Value = "Стоп-лимит со связанной заявкой";
                        break;
                    case StopOrderType.TakeProfitAndStopLimit:
                        e.Value = "Тейк-профит и стоп-лимит";
                        break;
                    case StopOrderType.None:
                        e.Value = "Неизвестено";
                        break;
                }
            }

            // Spread and offset apply only to the three take-profit types; for other types the
            // cell is blank.
            if (columnName == "Spread")
            {
                if (Order.StopOrderType != StopOrderType.TakeProfit &&
                    Order.StopOrderType != StopOrderType.TakeProfitActiveOrder &&
                    Order.StopOrderType != StopOrderType.TakeProfitAndStopLimit)
                {
                    e.Value = string.Empty;
                    return;
                }

                // A non-zero percentage gets a suffix: a spread of 0.5 with SpreadIsPercent set
                // shows as "0.5%", while 0 keeps no suffix.
                if (Order.Spread != 0 && Order.SpreadIsPercent)
                {
                    e.Value += "%";
                    return;
                }
            }
            else if (columnName == "Offset")
            {
                if (Order.StopOrderType != StopOrderType.TakeProfit &&
                    Order.StopOrderType != StopOrderType.TakeProfitActiveOrder &&
                    Order.StopOrderType != StopOrderType.TakeProfitAndStopLimit)
                {
                    e.Value = string.Empty;
                    return;
                }

                if (Order.Offset != 0 && Order.OffsetIsPercent)
                {
                    e.Value += "%";
                    return;
                }
            }
            else if (columnName == "StopPrice" && Order.StopPrice == 0)
            {
                e.Value = string.Empty;
                return;
            }
            else if (columnName == "Price" && Order.Price == 0)
            {
                e.Value = string.Empty;
                return;
            }
            else if (columnName == "TakePrice" && Order.TakePrice == 0)
            {
                e.Value = string.Empty;
                return;
            }
            else if (columnName == "CoOrderNum" && Order.CoOrderNum == 0)
            {
                e.Value = string.Empty;
                return;
            }
            else if (columnName == "CoOrderPrice" && Order.CoOrderPrice == 0)
            {
                e.Value = string.Empty;
                return;
            }
            else if (columnName == "LinkedOrder" && Order.LinkedOrder == 0)
            {
                e.Value = string.Empty;
                return;
            }
            else if (columnName == "MinMaxCalculation")
            {
                if (Order.State == OrderState.Active)
                {
                    if (Order.IsWaitingActivation)
                    {
                        e.Value = "Ждет активации";
                        return;
                    }

                    if (Order.MinMaxCalculation)
                    {
                        e.Value = "Рассчитывается min/max";
                        return;
                    }
                    else
                    {
                        e.Value = string.Empty;
                        return;
                    }
                }
                else if (Order.State == OrderState.Complete)
                {
                    if (Order.Rejected)
                    {
                        e.Value = "Отвергнута ТС";
                        return;
                    }

                    if (Order.Rejected)
                    {
                        e.Value = "Не прошла контроль лимитов";
                        return;
                    }

                    if (Order.CanceledBecauseLinkedOrderIsExecuted)
                    {
                        e.Value = "Связ. заявка исполнена";
                        return;
                    }

                    e.Value = "Выставлена заявка в ТС";
                    return;
                }
                else if (Order.State == OrderState.Killed)
                {
                    if (Order.CanceledBecauseLinkedOrderIsCanceled)
                    {
                        e.Value = "Связ. заявка снята";
                        return;
                    }

                    e.Value = "Снята";
                    return;
                }

            }
        }

        /// <summary>
        /// Only a right click outside the column header opens the menu. On an empty area both order
        /// actions are disabled and their Tags cleared; on a row the row is selected, the actions
        /// are enabled only for an active order, and the order number and the order are left in the
        /// Tags for the click handlers.
        /// </summary>
        private void StopOrdersDGV_MouseDown(object sender, MouseEventArgs e)
        {
            DataGridView.HitTestInfo hit_test = StopOrdersDGV.HitTest(e.X, e.Y);

            if (hit_test.RowIndex < 0 || hit_test.RowIndex > StopOrdersDGV.Rows.Count - 1)
            {
                if (e.Button == MouseButtons.Right &&
                    StopOrdersDGV.HitTest(e.X, e.Y).Type != DataGridViewHitTestType.ColumnHeader)
                {
                    KillOrderMenu.Enabled = false;
                    KillOrderMenu.Tag = null;
                    ModifyStopMenuItem.Enabled = false;

                    ModifyStopMenuItem.Tag = null;

                    DGVContextMenuStrip.Show(StopOrdersDGV, new System.Drawing.Point(e.X, e.Y));
                }
            }
            else
            {
                IStopOrder Order = StopOrdersDGV.Rows[hit_test.RowIndex].DataBoundItem as IStopOrder;

                if (e.Button == MouseButtons.Right && StopOrdersDGV.HitTest(e.X, e.Y).Type != DataGridViewHitTestType.ColumnHeader)
                {
                    StopOrdersDGV.Rows[hit_test.RowIndex].Selected = true;

                    KillOrderMenu.Enabled = Order?.State == OrderState.Active;
                    KillOrderMenu.Tag = Order.OrderNum;

                    ModifyStopMenuItem.Enabled = Order?.State == OrderState.Active;
                    ModifyStopMenuItem.Tag = Order;

                    DGVContextMenuStrip.Show(StopOrdersDGV, new System.Drawing.Point(e.X, e.Y));
                }
            }
        }

        #endregion


        private void FilterStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            // Check marks are copied from Filter each time the sub-menu opens, since the click
            // handlers change only Filter and not the items' Checked state.
            FilterMenuShowActive.Checked = Filter.Active;
            FilterMenuShowCanceled.Checked = Filter.Canceled;
            FilterMenuShowExecuted.Checked = Filter.Executed;
        }

        private void FilterMenuShowActive_Click(object sender, EventArgs e)
        {
            // Toggles one state flag and reloads; the new check mark shows the next time the
            // sub-menu opens.
            Filter.Active = !Filter.Active;
            DataGridViewRefresh();
        }

        private void FilterMenuShowExecuted_Click(object sender, EventArgs e)
        {
            Filter.Executed = !Filter.Executed;
            DataGridViewRefresh();
        }

        private void FilterMenuShowCanceled_Click(object sender, EventArgs e)
        {
            Filter.Canceled = !Filter.Canceled;
            DataGridViewRefresh();
        }

        private void KillOrderMenu_Click(object sender, EventArgs e)
        {
            Settings_item Sett = (Settings_item)BSource.Current;

            if (Sett != null)
                if (KillOrderMenu.Tag is long order_num)
                {
                    ConnectorHelper.Connector.KillStopOrder(Sett.Account, Sett.ClassCode, Sett.SecCode, order_num, TransOwner.User, "таблица стоп-заявок, команда пользователя снять стоп-заявку");
                }
        }

        private void ModifyStopMenuItem_Click(object sender, EventArgs e)
        {
            Settings_item Sett = (Settings_item)BSource.Current;

            if (Sett != null)
            {
                // Opens the stop-order dialog modally with the selected order; it needs the
                // security info, and the using block disposes the dialog after it closes.
                if (ModifyStopMenuItem.Tag is IStopOrder Order)
                {
                    ISecurityInfo s = ConnectorHelper.Connector.getSecurityInfo(Sett.ClassCode, Sett.SecCode);
                    if (s != null)
                        using (Form Form = new AddStopOrderForm(Sett, s, Order))
                        {
                            Form.Owner = this;
                            // The dialog copies this form's TopMost so it is not hidden behind the
                            // table when the table is top-most.
                            Form.TopMost = TopMost;

                            Form.StartPosition = FormStartPosition.CenterScreen;
                            Form.ShowDialog();
                        }
                }
            }
        }

        private void ExportStripMenuItem_Click(object sender, EventArgs e)
        {
            Settings_item Sett = (Settings_item)BSource.Current;

            // The suggested name is today's date as yyyy.MM.dd, an underscore and the security
            // code; with no current item it ends at the underscore.
            SaveFileDialog.FileName = DateTime.Now.ToString("yyyy.MM.dd") + "_" + Sett?.SecCode;
            DataGridViewHelper.ExportToCSV(StopOrdersDGV, SaveFileDialog);
        }

        private void ClipboardStripMenuItem_Click(object sender, EventArgs e)
        {
            DataGridViewHelper.CopyToClipboard(StopOrdersDGV);
        }

        /// <summary>
        /// Фильтр заявок
        /// </summary>
        private class OrdersFilter
        {
            /// <summary>
            /// The three flags choose which order states DataGridViewRefresh keeps; they are loaded
            /// from and saved to Settings.Default by the form.
            /// </summary>
            public bool Active { get; set; }
            public bool Canceled { get; set; }
            public bool Executed { get; set; }

            public OrdersFilter(bool Active, bool Canceled, bool Executed)
            {
                this.Active = Active;
                this.Canceled = Canceled;
                this.Executed = Executed;
            }
        }
    }
}
