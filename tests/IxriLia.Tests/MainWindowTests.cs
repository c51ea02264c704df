/*
 * Drives the program's main window end to end: the fixture starts the terminal process through
 * QuikStandInFixture, runs Program.Main by reflection on its own STA thread and waits until
 * MainForm.Instance is visible. Tests then read MainForm's private fields and call its private
 * handlers through the fixture, doing form work inside Run so it executes on that UI thread, and
 * poll connector and window state with QuikStandInFixture.WaitFor. One fixture instance serves
 * every test of the class, so each test puts back in finally the rows, settings and connector
 * state it changed. Modal dialogs the handlers open are found and answered by WinForms timers
 * created on the UI thread.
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
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace IxriLia.Tests
{
    /// <summary>
    /// Starts the program as Program.Main does (on its own UI thread) against the stand-in
    /// terminal, and closes it at the end.
    /// </summary>
    public class MainWindowFixture : IDisposable
    {
        /// <summary>
        /// The terminal process; it is killed in Dispose after the program has closed.
        /// </summary>
        private readonly Process standIn;
        /// <summary>
        /// The thread that runs Program.Main and its message loop.
        /// </summary>
        private readonly Thread ui;
        public readonly MainForm Form;

        public MainWindowFixture()
        {
            standIn = QuikStandInFixture.StartStandIn(QuikStandInFixture.Version.ToString());
            // Main is private and static, so it is found by reflection and called with no
            // arguments.
            ui = new Thread(() => typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null));
            // A WinForms UI thread needs a single-threaded apartment.
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            // The window is usable only once MainForm.Instance exists and is visible.
            QuikStandInFixture.WaitFor(() => MainForm.Instance != null && MainForm.Instance.Visible);
            Form = MainForm.Instance;
        }

        /// <summary>
        /// Runs f on the UI thread and waits for it (MainForm's own Invoke does not wait).
        /// </summary>
        public T Run<T>(Func<T> f) => (T)((Control)Form).Invoke(f);

        /// <summary>
        /// The same blocking call for an action: Control.Invoke returns only after the delegate has
        /// run on the UI thread.
        /// </summary>
        public void Run(Action a) => ((Control)Form).Invoke(a);

        /// <summary>
        /// Reads a private MainForm field; unlike Call, the read itself runs on the calling thread.
        /// </summary>
        public T Get<T>(string field) => (T)typeof(MainForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);

        /// <summary>
        /// Invokes a private MainForm method on the UI thread; args must match its parameters.
        /// </summary>
        public void Call(string method, params object[] args) =>
            Run(() => typeof(MainForm).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, args));

        public void Dispose()
        {
            Run(() => Form.Close());
            // Waits up to 10 seconds for the UI thread to end after the close.
            ui.Join(10000);
            // Closing reads DepthOfMarket_Form.Visible, which creates that window; it is closed as its
            // owner closes it, so it stops following Settings.Default.
            var dom = (DepthOfMarketForm)typeof(MainForm).GetField("_DepthOfMarket_Form", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
            if (dom != null)
                typeof(DepthOfMarketForm).GetMethod("DepthOfMarketForm_FormClosing", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(dom, new object[] { dom, new FormClosingEventArgs(CloseReason.FormOwnerClosing, false) });
            // The terminal is killed only after the program has closed, and WaitForExit lets it
            // end before anything else starts one.
            standIn.Kill();
            standIn.WaitForExit();
        }
    }

    /// <summary>
    /// The main window: start and connection, the instrument rows and their menu, the tab editor,
    /// hot keys and the log panel with its filter.
    /// </summary>
    [Collection("QUIK stand-in")]
    public class MainWindowTests : IClassFixture<MainWindowFixture>
    {
        /// <summary>
        /// The one fixture xUnit shares among all tests of this class; with the collection
        /// attribute, classes of the same collection do not run in parallel.
        /// </summary>
        private readonly MainWindowFixture w;

        public MainWindowTests(MainWindowFixture fixture) { w = fixture; }

        /// <summary>
        /// The bound rows with IsNotFake set, read on the UI thread; tests use an index into this
        /// array as the binding position.
        /// </summary>
        private Settings_item[] Rows() => w.Run(() => w.Get<BindingSource>("SettingsBindingSource").List.Cast<Settings_item>().Where(a => a.IsNotFake).ToArray());

        [Fact]
        public void ConnectsAndListsTheInstrumentsWithPricesFromTheTerminal()
        {
            // Waits for the status tooltip the window shows once connected.
            QuikStandInFixture.WaitFor(() => w.Run(() => w.Get<ToolStripStatusLabel>("ConnectorStatus").ToolTipText) == "Коннектор - подключен");

            var tab = SettingsFilterTabs.GetSelectedTab();
            // The grid lists exactly the selected tab's settings, in the same order.
            Assert.Equal(SettingsHelper.GetSettingsList(tab.ID).Select(a => a.id), Rows().Select(a => a.id));

            // An instrument of Trade.cfg (SBER/TQBR when there is none), switched on from its row
            // menu, shows the stand-in's last price.
            var grid = w.Get<DataGridView>("SecDataGridView");
            int column = w.Get<DataGridViewColumn>("DGLastPriceColumn").Index;
            // Any TQBR row for SBER or GAZP will do; the test fails if neither is present.
            int row = Array.FindIndex(Rows(), a => a.ClassCode == "TQBR" && (a.SecCode == "SBER" || a.SecCode == "GAZP"));
            Assert.True(row >= 0);
            var item = Rows()[row];
            // Positioning the binding source selects the row the menu handler acts on.
            w.Run(() => w.Get<BindingSource>("SettingsBindingSource").Position = row);
            // The handler toggles the row: this call switches it on and the one in finally
            // switches it off.
            w.Call("SecEnableMenuItem_Click", null, EventArgs.Empty);
            try
            {
                Assert.True(item.Enabled);
                // The cell holds a decimal above zero once the terminal's last price has reached
                // the row.
                QuikStandInFixture.WaitFor(() => w.Run(() => grid.Rows[row].Cells[column].Value) is decimal price && price > 0);
            }
            finally
            {
                w.Call("SecEnableMenuItem_Click", null, EventArgs.Empty);
            }
            // After the second toggle the row is off again.
            Assert.False(item.Enabled);
        }

        [Fact]
        public void RunButtonSwitchesTheRobotAndTheTradePanelFollowsAtOnce()
        {
            // The selected row stays selected: the button and the panel follow without a reselect
            int row = Array.FindIndex(Rows(), a => a.ClassCode == "TQBR" && (a.SecCode == "SBER" || a.SecCode == "GAZP"));
            Assert.True(row >= 0);
            var item = Rows()[row];
            var run = w.Get<Button>("RunWorkButton");
            // The trade panel counts as enabled only when both the limit-buy button and the market
            // group are.
            Func<bool> panelEnabled = () => w.Run(() => w.Get<Button>("BuyLimit").Enabled && w.Get<GroupBox>("MarketOptions").Enabled);
            w.Run(() => w.Get<BindingSource>("SettingsBindingSource").Position = row);
            // While the row is off the panel is disabled.
            Assert.False(panelEnabled());

            // This click switches the row on; the one in finally switches it off.
            w.Run(() => run.PerformClick());
            try
            {
                Assert.True(item.Enabled);
                // Button text and panel are polled together, since both must follow the row's
                // state.
                QuikStandInFixture.WaitFor(() => w.Run(() => run.Text) == "Выключить" && panelEnabled());
            }
            finally
            {
                w.Run(() => run.PerformClick());
            }
            Assert.False(item.Enabled);
            // After the second click the text changes back and the panel is disabled.
            QuikStandInFixture.WaitFor(() => w.Run(() => run.Text) == "Включить" && !panelEnabled());
        }

        [Fact]
        public void ButtonRowAndTradePanelHoldAllTheirControlsStillCentred()
        {
            // Mono scales the buttons and groups by the font; their floating panels must grow with them
            foreach (Panel panel in new[] { w.Get<Panel>("ControlFloatingPanel"), w.Get<Panel>("TradeFloatingPanel") })
                w.Run(() =>
                {
                    // Every child must lie inside its panel's bounds; the child's name is the
                    // failure message.
                    Assert.All(panel.Controls.Cast<Control>(), c => Assert.True(c.Right <= panel.Width && c.Bottom <= panel.Height, c.Name));
                    // Left margin minus right margin is Left × 2 + Width − parent width: a panel
                    // 300 wide at Left 100 in a parent of 500 gives 200 + 300 − 500 = 0, and up to
                    // 4 pixels either way is allowed.
                    Assert.InRange(panel.Left * 2 + panel.Width - panel.Parent.Width, -4, 4);
                });
        }

        [Fact]
        public void RowSavedOnRunsAfterARestartWithoutAClickAndARowSavedOffStaysOff()
        {
            // The connector must have finished loading before the settings list is swapped.
            QuikStandInFixture.WaitFor(() => ConnectorHelper.Connector.IsCompleteAdding);
            // The static settings list is replaced for the test and put back in finally.
            var list = typeof(SettingsHelper).GetField("Settings_list", BindingFlags.NonPublic | BindingFlags.Static);
            object running = list.GetValue(null);
            string file = Path.Combine(Program.ConfigPath, "Trade.cfg");
            // Trade.cfg is kept as bytes so it can be restored, or removed when it did not exist.
            byte[] kept = File.Exists(file) ? File.ReadAllBytes(file) : null;
            // A paper GAZP row that is on and an SBER row that is off, saved with Сохранить
            var saved = new List<Settings_item>
            {
                new Settings_item { SecCode = "GAZP", ClassCode = "TQBR", StrategyName = "Нет", GUI_TradeMode = (byte)TradeMode.Emulator, Enabled = true },
                new Settings_item { SecCode = "SBER", ClassCode = "TQBR", StrategyName = "Нет" },
            };
            // The rows are initialised before the save and disposed once it has written them.
            saved.ForEach(a => a.InitializeData());
            list.SetValue(null, saved);
            // The save handler writes the swapped list to Trade.cfg.
            w.Call("SaveData_Click", null, EventArgs.Empty);
            saved.ForEach(a => a.Dispose());

            // The restart: the program loads Trade.cfg, then its connector connects and loads the terminal's data
            var loaded = (List<Settings_item>)typeof(SettingsHelper).GetMethod("LoadSettings", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            list.SetValue(null, loaded);
            // The original file goes back as soon as the rows are loaded; the loaded rows are
            // separate objects.
            if (kept == null) File.Delete(file); else File.WriteAllBytes(file, kept);
            var log = new List<string>();
            // Collects only the log messages of the first loaded row, the GAZP one; the lock keeps
            // concurrent handlers from adding at the same time.
            EventHandler<LogEventArgs> handler = (s, e) => { if (e.Message.SecID == loaded[0].id) lock (log) log.Add(e.Message.Message); };
            LogHelper.OnLogEvent += handler;
            // The adapter's private connector object, whose IsCompleteAdding is reset below.
            object quik = typeof(EmulatorSupportAdapter).GetField("Connector", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ConnectorHelper.Connector);
            try
            {
                // Before the reconnect, the row saved on reports a connection error and the row
                // saved off is Disabled.
                Assert.Equal(new[] { SecurityStatus.ConnectionError, SecurityStatus.Disabled }, loaded.Select(a => a.Status).ToArray());
                ConnectorHelper.Connector.Stop();
                QuikStandInFixture.WaitFor(() => ConnectorHelper.Connector.ConnectorState == global::Connector.ConnectorState.Disconnected);
                // Reset so the restarted connector counts as not yet loaded.
                quik.GetType().GetProperty("IsCompleteAdding").SetValue(quik, false);
                ConnectorHelper.Connector.Start();

                // The row saved on becomes Active without a click and logs its start message.
                QuikStandInFixture.WaitFor(() => loaded[0].Status == SecurityStatus.Active && log.Contains("Начало работы (имитация)"));
                // A second's pause gives a repeated start time to appear before the count.
                Thread.Sleep(1000);
                // Exactly one start message: the row was started once.
                Assert.Single(log, "Начало работы (имитация)");
                // The row saved off stays Disabled after the reconnect.
                Assert.Equal(SecurityStatus.Disabled, loaded[1].Status);
            }
            finally
            {
                LogHelper.OnLogEvent -= handler;
                // The row is switched off before it is disposed.
                loaded[0].Enabled = false;
                loaded.ForEach(a => a.Dispose());
                list.SetValue(null, running);
                // Waits for the reconnected connector to finish loading before another test uses
                // it.
                QuikStandInFixture.WaitFor(() => ConnectorHelper.Connector.IsCompleteAdding);
            }
        }

        [Fact]
        public void RowMenuCopiesAndDeletesAnInstrumentAndAddAppendsOne()
        {
            int count = Rows().Length;
            // Adds one new row at the end of the list.
            w.Call("AddSecurity_Click", null, EventArgs.Empty);
            Assert.Equal(count + 1, Rows().Length);

            var source = Rows().Last();
            // The source gets a security code so the copy can be checked for it.
            source.SecCode = "GAZP";
            w.Call("SecCopyMenuItem_Click", null, EventArgs.Empty);
            var copy = Rows().Last();
            Assert.Equal(count + 2, Rows().Length);
            // The copy is a new row with its own id, and it becomes the current row.
            Assert.NotEqual(source.id, copy.id);
            Assert.Equal("GAZP", copy.SecCode);
            Assert.Same(copy, w.Run(() => w.Get<BindingSource>("SettingsBindingSource").Current));

            // The delete confirmation is answered Yes (the first of its Yes/No buttons) from a
            // UI-thread timer.
            foreach (var item in new[] { copy, source })
            {
                // The row to delete is selected first; IndexOf over a fresh Rows() gives its
                // position.
                w.Run(() => w.Get<BindingSource>("SettingsBindingSource").Position = Array.IndexOf(Rows(), item));
                w.Run(() =>
                {
                    var timer = new System.Windows.Forms.Timer { Interval = 200 };
                    timer.Tick += (s, e) =>
                    {
                        // Takes the first button of the first modal form other than the main
                        // window.
                        var yes = Application.OpenForms.Cast<Form>().Where(f => f != w.Form && f.Modal)
                            .SelectMany(f => f.Controls.OfType<Button>()).FirstOrDefault();
                        // The timer is disposed on its first click, so it answers one
                        // confirmation.
                        if (yes != null) { timer.Dispose(); yes.PerformClick(); }
                    };
                    timer.Start();
                });
                // The handler's modal confirmation runs inside this blocking call, and the timer
                // answers it there.
                w.Call("SecDeleteMenuItem_Click", null, EventArgs.Empty);
            }
            Assert.Equal(count, Rows().Length);
            // Neither row is left in the program's settings list.
            Assert.DoesNotContain(SettingsHelper.GetSettingsList(), a => a == copy || a == source);
        }

        [Fact]
        public void RowMenuTradesAndClearsTheRowAndEditsItsStopAndAlgoOrders()
        {
            var grid = w.Get<DataGridView>("SecDataGridView");
            int row = Array.FindIndex(Rows(), a => a.ClassCode == "TQBR" && a.SecCode == "SBER");
            Assert.True(row >= 0);
            var item = Rows()[row];
            // The row's account and client are kept and restored in finally.
            string account = item.Real_Account, client = item.ClientCode;
            T F<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

            // A right click on the row opens its menu; set runs just before the item is clicked.
            void Click(string menuItem, string text = null, Action set = null) => w.Run(() =>
            {
                // The click point is 2 pixels inside the row's last-price cell.
                Rectangle cell = grid.GetCellDisplayRectangle(w.Get<DataGridViewColumn>("DGLastPriceColumn").Index, row, false);
                // The mouse-down handler is called directly with the right button, as a right
                // click on that cell would.
                w.Call("SecDataGridView_MouseDown", grid, new MouseEventArgs(MouseButtons.Right, 1, cell.X + 2, cell.Y + 2, 0));
                // The menu is closed at once; the wanted item is clicked directly below.
                w.Get<ContextMenuStrip>("DGVContextMenu").Close();
                var parent = w.Get<ToolStripMenuItem>(menuItem);
                // set runs after the menu handler and before the click, so a value such as the
                // limit price is in place when the order goes out.
                set?.Invoke();
                (text == null ? parent : parent.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text.StartsWith(text))).PerformClick();
            });
            // The dialog the next click opens is handled from a UI-thread timer.
            void OnDialog(Action<Form> act) => w.Run(() =>
            {
                var timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    // The first modal form other than the main window is passed to act.
                    var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != w.Form && f.Modal);
                    if (dialog != null) { timer.Dispose(); act(dialog); }
                };
                timer.Start();
            });
            // The row's active orders on the given side.
            IOrder[] Active(Operation op) => ConnectorHelper.Connector.getActiveOrders(item).Where(o => o.Operation == op).ToArray();

            // The row gets this account and client for the orders; the originals return in
            // finally.
            item.Real_Account = "L01-00000F00";
            item.ClientCode = "10001";
            w.Run(() => w.Get<BindingSource>("SettingsBindingSource").Position = row);
            w.Call("SecEnableMenuItem_Click", null, EventArgs.Empty);
            try
            {
                decimal last = 0;
                // Waits for a last price to base the limit prices on.
                QuikStandInFixture.WaitFor(() => (last = ConnectorHelper.Connector.getParam<decimal>("TQBR", "SBER", SecurityParams.Last)) > 0);
                // Limits 10% below and above the last price, rounded: a last of 250 gives 225 and
                // 275.
                decimal low = Math.Round(last * 0.9m), high = Math.Round(last * 1.1m);

                // A market buy; the test waits for its trade.
                Click("BuyMenuItem", "Рыночная");
                QuikStandInFixture.WaitFor(() => ConnectorHelper.Connector.getTrades(item).Any(t => t.Operation == Operation.Buy));
                Click("BuyMenuItem", "Лимитированная", () => w.Get<NumericUpDown>("PriceLimit").Value = low);
                Click("SellMenuItem", "Лимитированная", () => w.Get<NumericUpDown>("PriceLimit").Value = high);
                // Both limit orders must be active at their prices.
                QuikStandInFixture.WaitFor(() => Active(Operation.Buy).Any(o => o.Price == low) && Active(Operation.Sell).Any(o => o.Price == high));

                // Cancels only the buy orders; the sell at the higher price stays.
                Click("KillOrderMenuItem", "На покупку");
                QuikStandInFixture.WaitFor(() => Active(Operation.Buy).Length == 0);
                Assert.Contains(Active(Operation.Sell), o => o.Price == high);

                // A stop-limit sell placed through the connector with prices low and low + 1; its
                // order number names the menu entry.
                long stop = ConnectorHelper.Connector.NewStopOrder(item, StopOrderType.StopLimit, Operation.Sell, TransOwner.User, "", low, low + 1, 0, 1);
                QuikStandInFixture.WaitFor(() => ConnectorHelper.Connector.getActiveStopOrders(item).Any(o => o.TransId == stop));
                long num = ConnectorHelper.Connector.getActiveStopOrders(item).Single(o => o.TransId == stop).OrderNum;
                // The modify dialog gets a stop of low + 2 and a price of low + 1 and is accepted.
                OnDialog(f =>
                {
                    F<NumericUpDown>(f, "StopPrice_NUD").Value = low + 2;
                    F<NumericUpDown>(f, "Price_NUD").Value = low + 1;
                    F<Button>(f, "AddButton").PerformClick();
                });
                // The submenu entry whose text starts with the stop order's number.
                Click("ModifyStopMenuItem", num.ToString());
                // One active stop order remains, now with stop price low + 2.
                QuikStandInFixture.WaitFor(() => ConnectorHelper.Connector.getActiveStopOrders(item).Select(o => o.StopPrice).SequenceEqual(new[] { low + 2 }));
                Click("KillStopMenuItem");
                QuikStandInFixture.WaitFor(() => ConnectorHelper.Connector.getActiveStopOrders(item).Length == 0);

                // A running iceberg whose first part of 2 is sent opens with its visible quantity and gets 4
                long iceberg = AlgoOrdersHelper.SendIcebergOrder(item, TransOwner.User, Operation.Buy, low, 10, 2, 0, 0, 60);
                // Total 10 with visible quantity 2; one active buy means the first part has been
                // sent.
                QuikStandInFixture.WaitFor(() => Active(Operation.Buy).Length == 1);
                decimal shown = 0;
                // The edit dialog's visible quantity is recorded, then set to 4 and accepted.
                OnDialog(f =>
                {
                    var visible = F<NumericUpDown>(f, "IcebergVisibleQuantityNumericUpDown");
                    shown = visible.Value;
                    visible.Value = 4;
                    F<Button>(f, "AddButton").PerformClick();
                });
                Click("EditAlgoOrderMenuItem", "А ");
                // The dialog opened with the visible quantity of 2.
                Assert.Equal(2, shown);
                // The part already sent keeps 2, and the remaining 8 are split into parts of the
                // new visible quantity, 4 and 4.
                Assert.Equal(new[] { 2, 4, 4 }, ((IcebergOrder)AlgoOrdersHelper.GetAlgoOrder(iceberg)).GetParts().Select(p => p.Quantity));
                Click("AlgoOrdersToolStripMenuItem");
                // The wait ends once the algo-orders item has removed the iceberg.
                QuikStandInFixture.WaitFor(() => AlgoOrdersHelper.GetAlgoOrder(iceberg) == null);
            }
            finally
            {
                // Cancels the row's orders, then switches the row off again.
                w.Call("KillAllMenuItem_Click", null, EventArgs.Empty);
                w.Call("SecEnableMenuItem_Click", null, EventArgs.Empty);
                item.Real_Account = account;
                item.ClientCode = client;
            }
        }

        [Fact]
        public void TabEditorAddsAndRenamesATab()
        {
            var tabs = w.Get<TabControl>("SecTabControl");
            // A random suffix keeps the tab name unique across runs.
            string name = "Тест " + Guid.NewGuid().ToString("N").Substring(0, 6);

            TabPage Edit(TabEditorForm editor, string text)
            {
                return w.Run(() =>
                {
                    // The editor is shown with the main window as owner; OK applies it, and the
                    // page is then looked up by its new text.
                    editor.Show(w.Form);
                    editor.Controls["NameTextBox"].Text = text;
                    ((Button)editor.Controls["OkButton"]).PerformClick();
                    return tabs.TabPages.Cast<TabPage>().SingleOrDefault(p => p.Text == text);
                });
            }

            var page = Edit(w.Run(() => new TabEditorForm()), name);
            Assert.NotNull(page);
            // The page name carries the tab id after "sec_tab_".
            uint id = uint.Parse(page.Name.Replace("sec_tab_", ""));
            Assert.Equal(name, SettingsFilterTabs.GetTab(id).Name);

            // Editing with an id renames the same page instead of adding one.
            Assert.Same(page, Edit(w.Run(() => new TabEditorForm(id)), name + "!"));
            Assert.Equal(name + "!", SettingsFilterTabs.GetTab(id).Name);
            // The test tab is removed from the settings.
            SettingsFilterTabs.RemoveTab(id);
        }

        [Fact]
        public void ClosingWhileMaximisedSavesTheWindowSettingsButTheSize()
        {
            int width = Settings.Default.WinWidth;
            bool onTop = w.Run(() => w.Form.TopMost);
            // The setting is made to differ from the form, so the save must write it back.
            Settings.Default.WinOnTop = !onTop;
            w.Run(() => w.Form.WindowState = FormWindowState.Maximized);
            try
            {
                // SaveWindowState is called directly, as closing would.
                w.Call("SaveWindowState");
                // WinOnTop is taken from the form again, while the width keeps its earlier value
                // despite the maximised size.
                Assert.Equal(onTop, Settings.Default.WinOnTop);
                Assert.Equal(width, Settings.Default.WinWidth);
            }
            finally { w.Run(() => w.Form.WindowState = FormWindowState.Normal); }
        }

        [Fact]
        public void HotKeysRunTheirActionsOnlyWhenAllowed()
        {
            var split = w.Get<SplitContainer>("SecAndLogSplitContainer");
            // The key code of hot key 15 comes from the helper's table.
            var f7 = new KeyEventArgs(HotKeysHelper.HKeys.Single(a => a.ID == 15).KeyCode); // журнал событий
            bool collapsed = w.Run(() => split.Panel2Collapsed);

            // With hot keys off, a release changes nothing.
            Settings.Default.AllowHotkeys = false;
            Thread.Sleep(150);
            w.Call("MainForm_KeyUp", w.Form, f7);
            Assert.Equal(collapsed, w.Run(() => split.Panel2Collapsed));

            Settings.Default.AllowHotkeys = true;
            Thread.Sleep(150);
            w.Call("MainForm_KeyUp", w.Form, f7);
            // With hot keys on, each release toggles the log panel, and the second release
            // restores it.
            Assert.Equal(!collapsed, w.Run(() => split.Panel2Collapsed));
            Thread.Sleep(150);
            w.Call("MainForm_KeyUp", w.Form, f7);
            Assert.Equal(collapsed, w.Run(() => split.Panel2Collapsed));
        }

        [Fact]
        public void AKeyReleaseRunsItsActionOnce()
        {
            // F3 opens the new-order dialog modally; a UI-thread timer closes each one that opens.
            QuikStandInFixture.WaitFor(() => w.Run(() => w.Get<ToolStripStatusLabel>("ConnectorStatus").ToolTipText) == "Коннектор - подключен");
            w.Run(() => w.Get<BindingSource>("SettingsBindingSource").Position = Array.FindIndex(Rows(), a => a.ClassCode == "TQBR"));
            // The key code of hot key 23 comes from the helper's table.
            var f3 = new KeyEventArgs(HotKeysHelper.HKeys.Single(a => a.ID == 23).KeyCode);
            int opened = 0;
            var timer = w.Run(() =>
            {
                var t = new System.Windows.Forms.Timer { Interval = 200 };
                // Counts and closes every AddOrderForm open at each tick.
                t.Tick += (s, e) => { foreach (var f in Application.OpenForms.OfType<AddOrderForm>().ToArray()) { opened++; f.Close(); } };
                t.Start();
                return t;
            });
            Settings.Default.AllowHotkeys = true;
            // The row is switched on for the key's action and off again in finally.
            w.Call("SecEnableMenuItem_Click", null, EventArgs.Empty);
            try
            {
                Thread.Sleep(150);
                // Control's protected OnKeyUp raises the form's KeyUp through its normal path, not
                // by calling the handler directly.
                w.Run(() => typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(w.Form, new object[] { f3 }));
            }
            finally
            {
                w.Run(() => timer.Dispose());
                w.Call("SecEnableMenuItem_Click", null, EventArgs.Empty);
            }
            // One release opened exactly one dialog.
            Assert.Equal(1, opened);
        }

        [Fact]
        public void LogPanelShowsConnectorMessagesUntilTheirFilterIsOff()
        {
            // True when the bound log holds a connector message whose text starts with the given
            // prefix.
            bool Shown() => w.Run(() => w.Get<BindingSource>("MainLogBindingSource").List.Cast<LogRow>()
                .Any(r => r.EType == EventType.Connector && r.Message.StartsWith("Соединение с терминалом QUIK")));

            var menu = w.Get<ToolStripMenuItem>("MainFilterStripMenuItem");
            // The connector filter item is found by the LogFilter in its Tag.
            var item = w.Run(() => menu.DropDownItems.OfType<ToolStripMenuItem>().Single(i => ((LogFilter)i.Tag).EType == EventType.Connector));
            // The filter state is saved between runs; switching it on reloads the log's history.
            if (!w.Run(() => item.Checked))
                w.Run(() => item.PerformClick());
            // Waits until the reloaded history contains the message.
            QuikStandInFixture.WaitFor(Shown);

            // Unchecking hides the messages at once, and checking again brings them back.
            w.Run(() => item.PerformClick());
            Assert.False(Shown());
            w.Run(() => item.PerformClick());
            Assert.True(Shown());
        }
    }
}
