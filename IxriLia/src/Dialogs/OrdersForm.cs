/*
 * Shows the orders of the instrument picked in a shared settings binding source and keeps the grid
 * current. Position or data-source changes, the connector's order events and its CompleteAdding
 * signal all funnel into DataGridViewRefresh, which reloads through the form's own guarded Invoke.
 * The grid's context menu can cancel an active order through the connector, export the grid to CSV
 * or copy it to the clipboard. A user close only hides the form; on other closes it stops
 * listening to orders, saves its size and blocks later marshalled calls.
 */
using IxriLia.Connector;
using IxriLia.Dialogs.Components;
using IxriLia.Dialogs.Helpers;
using IxriLia.Properties;

using StrategyInterface;

using System;
using System.Linq;
using System.Windows.Forms;

namespace IxriLia.Dialogs
{
    /// <summary>
    /// Таблица заявок выбранного инструмента (the orders counterpart of StopOrdersForm).
    /// </summary>
    public partial class OrdersForm : Form
    {
        /// <summary>
        /// Привязка к источнику данных
        /// </summary>
        private BindingSource BSource;
        /// <summary>
        /// Окно закрыто?
        /// </summary>
        private bool FormIsClosing;

        /// <summary>
        /// The window appears without taking focus from the window that is active.
        /// </summary>
        protected override bool ShowWithoutActivation => true;

        /// <summary>
        /// BS is the shared source of trade settings; its Current item picks the orders shown.
        /// </summary>
        public OrdersForm(BindingSource BS)
        {
            BSource = BS;
            InitializeComponent();

            FormHelper.SetDoubleBuffered(OrdersDGV);

            // The grid follows whichever settings item is current, so any move or replacement of
            // the source reloads it.
            BSource.PositionChanged += (o, e) => { DataGridViewRefresh(); };
            BSource.DataSourceChanged += (o, e) => { DataGridViewRefresh(); };

            // Unsubscribed in OrdersForm_FormClosing once the form really closes.
            ConnectorHelper.Connector.OnOrder += Connector_OnOrder;
            ConnectorHelper.Connector.CompleteAdding += () => { DataGridViewRefresh(); };
        }

        #region Окно

        private void OrdersForm_Load(object sender, EventArgs e)
        {
            DataGridViewRefresh();
        }

        private void OrdersForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A user close only hides the window; the size is saved when the program closes.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Cancelling the close keeps the form and its subscriptions alive, so it can be
                // shown again later.
                e.Cancel = true;
                Visible = false;
                return;
            }

            ConnectorHelper.Connector.OnOrder -= Connector_OnOrder;

            // Reached only for non-user closes, such as program shutdown, so the size is saved
            // once, at the real close.
            Settings.Default.WinOrdersHeight = Height;
            Settings.Default.WinOrdersWidth = Width;
            Settings.Default.Save();

            // Set last, so refreshes that arrive from now on are dropped by Invoke.
            FormIsClosing = true;
        }

        /// <summary>
        /// Hides Form.Invoke for calls made through this class, so every refresh and order event
        /// goes through TryBeginInvoke and is skipped once the form is closing.
        /// </summary>
        public new void Invoke(Delegate method)
        {
            if (!FormIsClosing)
                this.TryBeginInvoke(method);
        }

        #endregion

        #region Таблица

        /// <summary>
        /// Reloads the orders of the current settings item (the last 1000). Safe from any thread.
        /// </summary>
        private void DataGridViewRefresh()
        {
            Invoke(new Action(() =>
            {
                Settings_item Sett = (Settings_item)BSource.Current;

                if (Sett != null && Sett.IsNotFake)
                {
                    var orders = ConnectorHelper.Connector.getOrders(Sett) ?? new IOrder[0];

                    // Keeps the newest 1000 orders: with 1500 orders, the first 500 are skipped.
                    if (orders.Length > 1000)
                        orders = orders.Skip(orders.Length - 1000).ToArray();

                    iOrderBindingSource.DataSource = orders.ToList();
                    // Moves to the last order in the list.
                    iOrderBindingSource.MoveLast();
                }
                else
                {
                    // A missing or fake settings item empties the grid.
                    iOrderBindingSource.DataSource = null;
                }
            }));
        }

        /// <summary>
        /// Only orders of the selected account, class and security refresh the table.
        /// </summary>
        private void Connector_OnOrder(IOrder order, bool is_new)
        {
            Invoke(new Action(() =>
            {
                Settings_item Sett = (Settings_item)BSource.Current;

                // Orders for other accounts, classes or securities are ignored; a match reloads
                // the whole list rather than one row.
                if (Sett != null && Sett.Account == order.Account && Sett.ClassCode == order.ClassCode && Sett.SecCode == order.SecCode)
                    DataGridViewRefresh();
            }));
        }

        private void OrdersDGV_MouseDown(object sender, MouseEventArgs e)
        {
            DataGridView.HitTestInfo hit_test = OrdersDGV.HitTest(e.X, e.Y);

            // Only right clicks outside the column headers open the menu.
            if (e.Button != MouseButtons.Right || hit_test.Type == DataGridViewHitTestType.ColumnHeader)
                return;

            // A click below the last row gives RowIndex −1, so Order is null and the menu still
            // opens with cancelling disabled.
            IOrder Order = hit_test.RowIndex >= 0 ? OrdersDGV.Rows[hit_test.RowIndex].DataBoundItem as IOrder : null;
            if (Order != null)
                OrdersDGV.Rows[hit_test.RowIndex].Selected = true;

            // Снять можно только активную заявку
            KillOrderMenu.Enabled = Order?.State == OrderState.Active;
            // The clicked order is kept on the menu item for KillOrderMenu_Click.
            KillOrderMenu.Tag = Order;

            DGVContextMenuStrip.Show(OrdersDGV, e.Location);
        }

        private void KillOrderMenu_Click(object sender, EventArgs e)
        {
            if (KillOrderMenu.Tag is IOrder Order)
            {
                // The cancel request is marked as coming from the user, with a note naming the
                // orders table as its source.
                ConnectorHelper.Connector.KillOrder(Order.Account, Order.ClassCode, Order.SecCode, Order.OrderNum, TransOwner.User, "таблица заявок, команда пользователя снять заявку");
            }
        }

        private void ExportStripMenuItem_Click(object sender, EventArgs e)
        {
            Settings_item Sett = (Settings_item)BSource.Current;

            // The default name is today's date plus the security code, for example
            // "2024.05.17_SBER"; with no current item, only the date and the underscore remain.
            SaveFileDialog.FileName = DateTime.Now.ToString("yyyy.MM.dd") + "_" + Sett?.SecCode;
            DataGridViewHelper.ExportToCSV(OrdersDGV, SaveFileDialog);
        }

        private void ClipboardStripMenuItem_Click(object sender, EventArgs e)
        {
            DataGridViewHelper.CopyToClipboard(OrdersDGV);
        }

        #endregion
    }
}
