/*
 * Exercises the trading dialogs end to end through xUnit, sharing one MainWindowFixture whose Run
 * executes a delegate on the program's UI thread and returns its result. Each test builds a fresh
 * Settings_item with Item, wraps it in a single-item BindingSource when a form needs one, and
 * shows the form owned by the main window. It then drives the form's private controls and handlers
 * by reflection and polls the connector with WaitFor until the expected order, stop order or trade
 * appears. Tests that set Enabled put it back in a finally block, so a failed assertion does not
 * leave the instrument running for later tests.
 */
using CysaNix;
using CysaNix.Config;
using IxriLia.Connector;
using IxriLia.Dialogs;
using IxriLia.Strategy;
using StrategyInterface;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace IxriLia.Tests
{
    /// <summary>
    /// Trading dialogs on the running program's UI thread against the stand-in terminal: the trade
    /// config, the order and stop-order editors, the depth of market and the trades and stop-order
    /// tables. SBER holds 10 lots, GAZP nothing.
    /// </summary>
    [Collection("QUIK stand-in")]
    public class TradingDialogsTests : IClassFixture<MainWindowFixture>
    {
        /// <summary>
        /// Item stamps every settings item with Client, and the connector queries below pass Client
        /// and Account again, so what the dialogs send is found under the same codes.
        /// </summary>
        private const string Client = "10001", Account = "L01-00000F00";
        /// <summary>
        /// Incremented atomically before use, so the first item gets 9701 and each later item a
        /// distinct id, even though xUnit builds a new class instance per test.
        /// </summary>
        private static int lastId = 9700;
        /// <summary>
        /// Shared across this class's tests through IClassFixture; every control access goes
        /// through its Run because the forms live on the UI thread.
        /// </summary>
        private readonly MainWindowFixture w;

        public TradingDialogsTests(MainWindowFixture fixture) { w = fixture; }

        /// <summary>
        /// The setup delegate runs before InitializeData, so fields it changes, such as the trade
        /// mode or the strategy, are already in place when the item initializes its data.
        /// </summary>
        private static Settings_item Item(string secCode, string classCode, string account, Action<Settings_item> setup = null)
        {
            var S = new Settings_item { id = Interlocked.Increment(ref lastId), SecCode = secCode, ClassCode = classCode, Real_Account = account, ClientCode = Client, StrategyName = "Нет" };
            setup?.Invoke(S);
            S.InitializeData();
            return S;
        }

        /// <summary>
        /// Reads a private instance field declared on the form's own type; a wrong name makes
        /// GetField return null and the call throw, and a wrong T throws on the cast.
        /// </summary>
        private static T F<T>(object form, string name) => (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        /// <summary>
        /// Invokes a private event handler directly; an exception inside it arrives wrapped in a
        /// TargetInvocationException.
        /// </summary>
        private static void Call(object form, string method, params object[] args) =>
            form.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);

        /// <summary>
        /// A one-element list makes S the BindingSource's current item, which is what the forms
        /// bind to.
        /// </summary>
        private static BindingSource Source(Settings_item S) => new BindingSource { DataSource = new List<Settings_item> { S } };

        private static ISecurityInfo Info(Settings_item S) => ConnectorHelper.Connector.getSecurityInfo(S.ClassCode, S.SecCode);

        /// <summary>
        /// Both creation and Show run on the UI thread, so the form's handle belongs to that thread
        /// and later Run calls can touch its controls.
        /// </summary>
        private T Show<T>(Func<T> create) where T : Form => w.Run(() => { T f = create(); f.Show(w.Form); return f; });

        [Fact]
        public void TradeConfigEditsTheInstrumentAndApplyReachesItsRunningModules()
        {
            Settings_item S = Item("SBER", "TQBR", Account);
            // A missing transaction yields a null owner through ?., which never equals StopLoss,
            // so unmatched stop orders simply do not count.
            Func<bool> stopLossPlaced = () => ConnectorHelper.Connector.getStopOrders(S)
                .Any(o => o.Operation == Operation.Sell && ConnectorHelper.Connector.getTransaction(Account, o.TransId)?.Owner == TransOwner.StopLoss);
            // The instrument must be enabled for its modules to run at all; finally resets this to
            // false.
            S.Enabled = true;
            try
            {
                BindingSource bs = Source(S);
                TradeConfigForm form = Show(() => new TradeConfigForm(ref bs, w.Form));
                // Index 1 flows into S through the binding, which the next assertion confirms as
                // UseStops equal to 1.
                w.Run(() => F<ComboBox>(form, "UseStopsBox").SelectedIndex = 1);
                Assert.Equal(1u, S.UseStops);
                // The stop fields open to the user as the stop type is chosen
                Assert.True(w.Run(() => F<ComboBox>(form, "StopTypeBox").Enabled && F<TextBox>(form, "StopSpread_TextBox").Enabled));
                // After a pause of 1.5 seconds with no stop loss placed, the edit alone has not
                // reached the running modules; only Apply below may do that.
                Thread.Sleep(1500);
                Assert.False(stopLossPlaced());

                // The modules work on a copy of the settings that Apply refreshes
                w.Run(() => F<Button>(form, "ApplySettingsButton").PerformClick());
                // Polls until the sell stop owned by StopLoss appears, which shows that Apply
                // handed the new settings to the running modules.
                QuikStandInFixture.WaitFor(stopLossPlaced);
                w.Run(() => form.Dispose());
            }
            finally
            {
                S.Enabled = false;
            }
        }

        [Fact]
        public void ChoosingTheConstructorOffersItsStrategyListAtOnce()
        {
            Settings_item S = Item("GAZP", "TQBR", Account);
            BindingSource bs = Source(S);
            TradeConfigForm form = Show(() => new TradeConfigForm(ref bs, w.Form));
            ComboBox strategies = F<ComboBox>(form, "StrategyComboBox"), configs = F<ComboBox>(form, "CustomStrategyConfigComboBox");
            // The user is on the strategy (МТС) page
            w.Run(() => form.Options.SelectedTab = form.Options.TabPages.Cast<TabPage>().Single(p => p.Contains(strategies)));
            // The config list starts hidden for an item whose strategy is not the constructor.
            Assert.False(w.Run(() => configs.Visible));

            // The assertions that follow run without any wait, so the list must become visible
            // within this same UI call.
            w.Run(() => strategies.SelectedIndex = StrategyHelper.GetStrategyIndexByName("Конструктор"));
            Assert.True(S.IsCustomStrategy);
            Assert.True(w.Run(() => configs.Visible && F<Label>(form, "CustomStrategyLabel").Visible));
        }

        [Fact]
        public void TradeConfigShowsOnlyTheSelectedTabPage()
        {
            BindingSource bs = Source(Item("SBER", "TQBR", Account));
            TradeConfigForm form = Show(() => new TradeConfigForm(ref bs, w.Form));
            // A TabControl shows only its selected page, so the single visible page must be the
            // first one, named "Инструмент".
            Assert.Equal(new[] { "Инструмент" }, w.Run(() => form.Options.TabPages.Cast<TabPage>().Where(p => p.Visible).Select(p => p.Text).ToArray()));
            w.Run(() => form.Dispose());
        }

        [Fact]
        public void TradeConfigCaptionsItsFieldsRatherThanShowingTheirNames()
        {
            BindingSource bs = Source(Item("GAZP", "TQBR", Account));
            TradeConfigForm form = Show(() => new TradeConfigForm(ref bs, w.Form));
            w.Run(() =>
            {
                // Recursive depth-first walk over every descendant control; it is lazy and
                // enumerated inside this UI-thread delegate.
                IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(a => new[] { a }.Concat(All(a)));
                // Text equal to Name marks a caption left at its designer default; the names are
                // collected so a failure lists every such control.
                Assert.Empty(All(form).Where(c => (c is Label || c is CheckBox || c is GroupBox || c is Button) && c.Text == c.Name).Select(c => c.Name));
                form.Dispose();
            });
        }

        [Fact]
        public void TradeConfigCommissionListNamesTheUnitTheCommissionIsChargedIn()
        {
            Settings_item S = Item("GAZP", "TQBR", Account);
            BindingSource bs = Source(S);
            TradeConfigForm form = Show(() => new TradeConfigForm(ref bs, w.Form));
            ComboBox type = F<ComboBox>(form, "CommissionTypeCB");
            // A rate of 2 on a trade of 4 lots worth 10000
            Assert.Equal("В процентах", w.Run(() => type.Text));
            // Percentage mode: 2 percent of a trade worth 10000 is 200, and the 4 lots do not
            // enter the result.
            Assert.Equal(200m, TradeEmulator.CalculateCommission(new TradeEmulator.CommissionsInfo(S), 4, 10000m, 2m));

            // Index 1 changes the commission type of S through the binding, and the
            // CommissionsInfo built after it reads the new type: 4 contracts at 2 each give 8.
            w.Run(() => type.SelectedIndex = 1);
            Assert.Equal("За контракт", w.Run(() => type.Text));
            Assert.Equal(8m, TradeEmulator.CalculateCommission(new TradeEmulator.CommissionsInfo(S), 4, 10000m, 2m));
            w.Run(() => form.Dispose());
        }

        [Fact]
        public void TradeConfigStrategyTabKeepsChartIdLabelsOffTheirBoxes()
        {
            // A config with Id 80 holding one RSI indicator condition on the long entry, so the
            // strategy tab has an indicator id field to lay out.
            var config = new CustomStrategyConfig { Id = 80, Name = "Подписи" };
            config.OpenLong.Add(new ConditionID(config, ConditionType.indicator, 1000, 0, 0, new IndParams(IndicatorType.RSI, 0, 0, 0, 0)));
            // Any stored config with Id 80 is dropped before the new one is added, so repeated
            // runs keep a single config with that id.
            CustomStrategyHelper.Save(CustomStrategyHelper.GetConfigList().Where(a => a.Id != 80).Concat(new[] { config }).ToList());
            BindingSource bs = Source(Item("GAZP", "TQBR", Account, s => { s.StrategyName = "Конструктор"; s.CustomStrategyConfigId = 80; }));
            TradeConfigForm form = Show(() => new TradeConfigForm(ref bs, w.Form));
            w.Run(() =>
            {
                // The fields sit one level down: each child of MTC_Panel is a container whose
                // controls are flattened into one list.
                List<Control> fields = F<Control>(form, "MTC_Panel").Controls.Cast<Control>().SelectMany(p => p.Controls.Cast<Control>()).ToList();
                Assert.Contains(fields, c => c is Label && c.Text.StartsWith("Идентификатор Relative Strength Index"));
                // Each label is paired with every text box in the same parent whose vertical span
                // overlaps its own; strict comparisons mean boxes that only touch its top or
                // bottom edge are skipped.
                foreach (Label label in fields.OfType<Label>())
                    foreach (TextBox box in fields.OfType<TextBox>().Where(b => b.Parent == label.Parent && b.Top < label.Bottom && label.Top < b.Bottom))
                        Assert.True(label.Right <= box.Left, $"«{label.Text}» covers {box.Name}");
                form.Dispose();
            });
        }

        [Fact]
        public void OrderEditorSendsALimitOrderAndLocksTheQuantityInRealMode()
        {
            Settings_item S = Item("GAZP", "TQBR", Account);
            // The item keeps its default trade mode, which the test treats as real trading.
            AddOrderForm form = Show(() => new AddOrderForm(S, Info(S)));
            w.Run(() =>
            {
                F<RadioButton>(form, "BuyRadioButton").Checked = true;
                F<NumericUpDown>(form, "PriceNumericUpDown").Value = 152.00m;
            });
            // In real mode the quantity cannot be edited, and the iceberg option is closed as
            // well.
            Assert.False(w.Run(() => F<NumericUpDown>(form, "QuantityNumericUpDown").Enabled));
            Assert.False(w.Run(() => F<CheckBox>(form, "IcebergCheckBox").Enabled));

            w.Run(() => F<Button>(form, "AddButton").PerformClick());
            // The limit order counts once the terminal lists it as active, with the buy side and
            // the price typed in.
            QuikStandInFixture.WaitFor(() => ConnectorHelper.Connector.getActiveOrders(Client, Account, "TQBR", "GAZP")
                .Any(o => o.Operation == Operation.Buy && o.Price == 152.00m));
        }

        [Fact]
        public void IcebergFromTheOrderEditorSendsItsFirstVisiblePart()
        {
            // Imitation: the quantity and the algo orders are open to the user
            Settings_item S = Item("GAZP", "TQBR", Account, s => s.GUI_TradeMode = (byte)TradeMode.Emulator);
            AddOrderForm form = Show(() => new AddOrderForm(S, Info(S)));
            w.Run(() =>
            {
                F<RadioButton>(form, "BuyRadioButton").Checked = true;
                F<NumericUpDown>(form, "PriceNumericUpDown").Value = 152.00m;
                // A quantity of 5 shown 2 at a time splits into the parts 2, 2 and 1, which the
                // grid lists next.
                F<NumericUpDown>(form, "QuantityNumericUpDown").Value = 5;
                F<CheckBox>(form, "IcebergCheckBox").Checked = true;
                F<NumericUpDown>(form, "IcebergVisibleQuantityNumericUpDown").Value = 2;
            });
            Assert.Equal(new[] { 2, 2, 1 }, w.Run(() => F<DataGridView>(form, "OrdersDGV").Rows.Cast<DataGridViewRow>().Select(r => Convert.ToInt32(r.Cells["quantityDataGridViewTextBoxColumn"].Value)).ToArray()));

            w.Run(() => F<Button>(form, "AddButton").PerformClick());
            // Assert.Single fails if more than one order exists at that moment, so only the first
            // visible part may have been sent.
            QuikStandInFixture.WaitFor(() => ConnectorHelper.Connector.getOrders(S).Any());
            IOrder part = Assert.Single(ConnectorHelper.Connector.getOrders(S));
            Assert.Equal(2, part.Quantity);
            Assert.Equal(152.00m, part.Price);
        }

        [Fact]
        public void StopOrderFromItsEditorShowsInTheTableAndIsCancelledFromThere()
        {
            Settings_item S = Item("SBER", "TQBR", Account);
            // SBER holds a long position, which is why the editor chooses selling on its own.
            AddStopOrderForm editor = Show(() => new AddStopOrderForm(S, Info(S)));
            // Long position: the editor offers the selling stop
            Assert.True(w.Run(() => F<RadioButton>(editor, "SellRadioButton").Checked));
            w.Run(() =>
            {
                // The stop triggers at 245.00 and then places a limit at 244.50.
                F<NumericUpDown>(editor, "StopPrice_NUD").Value = 245.00m;
                F<NumericUpDown>(editor, "Price_NUD").Value = 244.50m;
                F<Button>(editor, "AddButton").PerformClick();
            });

            StopOrdersForm table = Show(() => new StopOrdersForm(Source(S)));
            DataGridView grid = F<DataGridView>(table, "StopOrdersDGV");
            int row = -1;
            // The assignment inside the lambda keeps the last index found; DefaultIfEmpty(-1)
            // gives -1 while the table does not yet show the stop order, so polling continues.
            QuikStandInFixture.WaitFor(() => (row = w.Run(() => grid.Rows.Cast<DataGridViewRow>()
                .Where(r => (r.DataBoundItem as IStopOrder)?.StopPrice == 245.00m).Select(r => r.Index).DefaultIfEmpty(-1).First())) >= 0);
            // The order number is read now, so the later state check does not depend on the row's
            // position after the table reloads.
            long num = w.Run(() => ((IStopOrder)grid.Rows[row].DataBoundItem).OrderNum);

            w.Run(() =>
            {
                Rectangle cell = grid.GetCellDisplayRectangle(0, row, false);
                // The handler gets a right-button press two pixels inside the row's first cell,
                // the point a real click would deliver.
                Call(table, "StopOrdersDGV_MouseDown", grid, new MouseEventArgs(MouseButtons.Right, 1, cell.X + 2, cell.Y + 2, 0));
                F<ToolStripMenuItem>(table, "KillOrderMenu").PerformClick();
                // The context menu opened by the simulated press is closed before the table is
                // disposed.
                F<ContextMenuStrip>(table, "DGVContextMenuStrip").Close();
            });
            QuikStandInFixture.WaitFor(() => ConnectorHelper.Connector.getStopOrders(S).Single(o => o.OrderNum == num).State == OrderState.Killed);
            w.Run(() => table.Dispose());
        }

        [Fact]
        public void ClickOnTheDepthOfMarketPriceBuysAtThatPriceAndTheTradesTableListsTheTrade()
        {
            Settings_item S = Item("GAZP", "TQBR", Account);
            S.Enabled = true;
            try
            {
                BindingSource bs = Source(S);
                DepthOfMarketForm dom = Show(() => new DepthOfMarketForm(w.Form, bs));
                DataGridView grid = F<DataGridView>(dom, "DOM_DataGridView");
                // The grid's rows come from this BindingList behind its BindingSource, so prices
                // and row types are read from the data, not from the cells.
                BindingList<DepthOfMarketForm.DGV_Row> rows = (BindingList<DepthOfMarketForm.DGV_Row>)((BindingSource)grid.DataSource).DataSource;
                int row = -1;
                // The highest offer is the first selling row: a buy there fills at the best offer even when the book moves up a step meanwhile
                QuikStandInFixture.WaitFor(() => (row = w.Run(() => rows.Select((r, i) => r.ROW_TYPE == DepthOfMarketForm.RowType.Sell && r.PRICE > 0 ? i : int.MaxValue).Min())) < int.MaxValue);

                decimal price = w.Run(() =>
                {
                    // The price column is found by its bound property rather than by its position.
                    int column = grid.Columns.Cast<DataGridViewColumn>().First(c => c.DataPropertyName == "PRICE").Index;
                    Call(dom, "DOM_DataGridView_CellMouseDown", grid, new DataGridViewCellMouseEventArgs(column, row, 1, 1, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0)));
                    // The price is read in the same UI call as the click, so it is the price that
                    // was clicked even if the book moves right after.
                    return rows[row].PRICE;
                });
                IOrder order = null;
                // The resulting order is matched by side and by the clicked price.
                QuikStandInFixture.WaitFor(() => (order = ConnectorHelper.Connector.getOrders(S).FirstOrDefault(o => o.Operation == Operation.Buy && o.Price == price)) != null);

                TradesForm trades = Show(() => new TradesForm(bs));
                DataGridView deals = F<DataGridView>(trades, "DealsDGV");
                // Finds the table row bound to a trade from that order; it reads grid rows, so it
                // is only called inside w.Run.
                Func<DataGridViewRow> Deal = () => deals.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => (r.DataBoundItem as ITrade)?.OrderNum == order.OrderNum);
                QuikStandInFixture.WaitFor(() => w.Run(Deal) != null);
                // The row's cells show the trade's own fields; the row is read in the same UI call, as a later trade reloads the table
                w.Run(() =>
                {
                    DataGridViewRow deal = Deal();
                    ITrade trade = (ITrade)deal.DataBoundItem;
                    // The date and the time columns both hold the trade's full DateTime.
                    Assert.Equal(trade.DateTime, deal.Cells["dATEDataGridViewTextBoxColumn"].Value);
                    Assert.Equal(trade.DateTime, deal.Cells["timeDataGridViewTextBoxColumn"].Value);
                    Assert.Equal(trade.Price, deal.Cells["priceDataGridViewTextBoxColumn"].Value);
                    // The formatted value is checked here because the cell shows the operation as
                    // the word "Покупка".
                    Assert.Equal("Покупка", deal.Cells["operationDataGridViewTextBoxColumn"].FormattedValue);
                    Assert.Equal(trade.Quantity, deal.Cells["quantityDataGridViewTextBoxColumn"].Value);
                });
                // Closed as MainForm closes it, so the form drops its subscriptions (Dispose alone does not)
                w.Run(() => { trades.Dispose(); Call(dom, "DepthOfMarketForm_FormClosing", dom, new FormClosingEventArgs(CloseReason.FormOwnerClosing, false)); dom.Dispose(); });
            }
            finally
            {
                S.Enabled = false;
            }
        }

        [Fact]
        public void PaperTradeShowsItsOwnFieldsInTheTradesTable()
        {
            Settings_item S = Item("GAZP", "TQBR", Account, s => s.GUI_TradeMode = (byte)TradeMode.Emulator);
            S.Enabled = true;
            try
            {
                // An emulator buy of 2 lots at 170, sent straight through the connector rather
                // than through a dialog.
                ConnectorHelper.Connector.SendOrder(S, Operation.Buy, 170m, 2, TransOwner.User, string.Empty);
                ITrade trade = null;
                QuikStandInFixture.WaitFor(() => (trade = ConnectorHelper.Connector.getTrades(S).FirstOrDefault()) != null);

                TradesForm trades = Show(() => new TradesForm(Source(S)));
                DataGridView deals = F<DataGridView>(trades, "DealsDGV");
                // Waits for exactly one row, which is the trade made above.
                QuikStandInFixture.WaitFor(() => w.Run(() => deals.Rows.Count) == 1);
                w.Run(() =>
                {
                    DataGridViewRow deal = deals.Rows[0];
                    Assert.Equal(trade.DateTime, deal.Cells["dATEDataGridViewTextBoxColumn"].Value);
                    Assert.Equal(trade.Price, deal.Cells["priceDataGridViewTextBoxColumn"].Value);
                    Assert.Equal("Покупка", deal.Cells["operationDataGridViewTextBoxColumn"].FormattedValue);
                    Assert.Equal(2, deal.Cells["quantityDataGridViewTextBoxColumn"].Value);
                });
                w.Run(() => trades.Dispose());
            }
            finally
            {
                S.Enabled = false;
            }
        }

        [Fact]
        public void PaperOrderAndStopOrderShowTheirOwnFieldsInTheirTables()
        {
            Settings_item S = Item("GAZP", "TQBR", Account, s => s.GUI_TradeMode = (byte)TradeMode.Emulator);
            S.Enabled = true;
            try
            {
                // A buy of 3 at 100.00 that the test then expects to stay active in the orders
                // table.
                ConnectorHelper.Connector.SendOrder(S, Operation.Buy, 100.00m, 3, TransOwner.User, string.Empty);
                AddStopOrderForm editor = Show(() => new AddStopOrderForm(S, Info(S)));
                w.Run(() =>
                {
                    // The sell side is set explicitly rather than taken from the editor's default.
                    F<RadioButton>(editor, "SellRadioButton").Checked = true;
                    F<NumericUpDown>(editor, "StopPrice_NUD").Value = 150.00m;
                    F<NumericUpDown>(editor, "Price_NUD").Value = 149.50m;
                    F<Button>(editor, "AddButton").PerformClick();
                });

                OrdersForm orders = Show(() => new OrdersForm(Source(S)));
                StopOrdersForm stops = Show(() => new StopOrdersForm(Source(S)));
                DataGridView og = F<DataGridView>(orders, "OrdersDGV"), sg = F<DataGridView>(stops, "StopOrdersDGV");
                // Both tables must show their single row before the cells are compared.
                QuikStandInFixture.WaitFor(() => w.Run(() => og.Rows.Count == 1 && sg.Rows.Count == 1));
                w.Run(() =>
                {
                    DataGridViewRow o = og.Rows[0], so = sg.Rows[0];
                    // The order number cell must equal the number of the order bound to that row.
                    Assert.Equal(((IOrder)o.DataBoundItem).OrderNum, o.Cells["orderNumDataGridViewTextBoxColumn"].Value);
                    Assert.Equal(100.00m, o.Cells["priceDataGridViewTextBoxColumn"].Value);
                    Assert.Equal(3, o.Cells["quantityDataGridViewTextBoxColumn"].Value);
                    Assert.Equal(Operation.Buy, o.Cells["operationDataGridViewTextBoxColumn"].Value);
                    Assert.Equal(OrderState.Active, o.Cells["stateDataGridViewTextBoxColumn"].Value);
                    Assert.Equal(150.00m, so.Cells["StopPriceDataGridViewTextBoxColumn"].Value);
                    Assert.Equal(149.50m, so.Cells["priceDataGridViewTextBoxColumn"].Value);
                    // A stop-limit carries no take price, or the emulator fires it as a take profit
                    Assert.Equal(0m, so.Cells["TakePriceDataGridViewTextBoxColumn"].Value);
                    Assert.Equal(Operation.Sell, so.Cells["operationDataGridViewTextBoxColumn"].Value);
                });
                w.Run(() => { orders.Dispose(); stops.Dispose(); });
            }
            finally
            {
                S.Enabled = false;
            }
        }
    }
}
