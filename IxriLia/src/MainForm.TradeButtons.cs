/*
 * Handles the main form's trading buttons, hotkeys, tray icon and the securities grid's drawing.
 * Trading actions read the row currently selected in SettingsBindingSource and pass it, with
 * TransOwner.User and a reason text, to TradeHelper, AlgoOrdersHelper or the shared
 * ConnectorHelper.Connector. MainForm_KeyDown swallows any mapped hotkey, and MainForm_KeyUp then
 * runs the action whose ID matches, often by calling the same click handlers the buttons use. The
 * grid handlers format, colour, blank and add tooltips to cells per row, with security status,
 * exchange and bond flag deciding which columns show values. WndProc and the tray handlers
 * together hide the form on minimize and bring it back on a tray click.
 */
using System;
using System.Windows.Forms;
using IxriLia.Components;
using IxriLia.Components.Log;
using IxriLia.Connector;
using StrategyInterface;
using System.Collections.Generic;
using System.Linq;
using IxriLia.Dialogs;
using IxriLia.Properties;
using System.Drawing;
using System.ComponentModel;
using System.Collections;
using IxriLia.Strategy;
using System.Management;
using System.Reflection;
using System.Security.Permissions;

namespace IxriLia
{
    public partial class MainForm : Form
    {
	    #region События

        private void BuyMarket_Click(object sender, EventArgs e)
        {
            // The selected grid row drives the order; price comes from it, and quantity comes from
            // it together with the QuantityLimit spinner.
            Settings_item Current_SecInfo = (Settings_item)SettingsBindingSource.Current;
            // Получим рыночную цену
            decimal Price = TradeHelper.CalculateMarketPrice(Current_SecInfo, Operation.Buy);
            string strMessage;
            // CorrectQty2Risk trims the requested QuantityLimit value to the risk settings and may
            // explain why in strMessage; an empty message means nothing to report.
            int Qty = TradeHelper.CorrectQty2Risk(Current_SecInfo, (int)QuantityLimit.Value, Operation.Buy, Price, out strMessage);
            // The message is logged as information when some quantity remains, and as a warning
            // when the result is zero or less.
            if (strMessage != string.Empty)
                LogHelper.Add(strMessage, Qty > 0 ? LogIcon.Information : LogIcon.Warning);
            // A price of zero or less blocks the order; the risk message above is still logged
            // either way.
            if (Price > 0)
                ConnectorHelper.Connector.SendOrder(Current_SecInfo, Operation.Buy, Price, Qty, TransOwner.User, string.Empty);
        }

        /// <summary>
        /// Mirror of BuyMarket_Click for the sell side; keep the two in step when changing either.
        /// </summary>
        private void SellMarket_Click(object sender, EventArgs e)
        {
            Settings_item Current_SecInfo = (Settings_item)SettingsBindingSource.Current;
            // Получим рыночную цену
            decimal Price = TradeHelper.CalculateMarketPrice(Current_SecInfo, Operation.Sell);
            string strMessage;
            int Qty = TradeHelper.CorrectQty2Risk(Current_SecInfo, (int)QuantityLimit.Value, Operation.Sell, Price, out strMessage);
            if (strMessage != string.Empty)
                LogHelper.Add(strMessage, Qty > 0 ? LogIcon.Information : LogIcon.Warning);
            if (Price > 0)
                ConnectorHelper.Connector.SendOrder(Current_SecInfo, Operation.Sell, Price, Qty, TransOwner.User, string.Empty);
        }

        /// <summary>
        /// Cancels the selected security's algo orders through AlgoOrdersHelper first, then its
        /// exchange orders through the connector; stop orders stay in place here, unlike in
        /// KillAllOrders.
        /// </summary>
        private void KillOrders_Click(object sender, EventArgs e)
        {
            Settings_item Current_SecInfo = (Settings_item)SettingsBindingSource.Current;

            IxriLia.Components.AlgoOrders.AlgoOrdersHelper.KillAllAlgoOrders(TransOwner.User, Current_SecInfo, "форма, команда снять заявки");

            ConnectorHelper.Connector.KillAllOrders(Current_SecInfo, TransOwner.User, "форма, команда снять заявки");
        }

        /// <summary>
        /// Only stop orders of the selected security are cancelled; regular and algo orders stay.
        /// </summary>
        private void KillStopOrders_Click(object sender, EventArgs e)
        {
            Settings_item Current_SecInfo = (Settings_item)SettingsBindingSource.Current;
            ConnectorHelper.Connector.KillAllStopOrders(Current_SecInfo, TransOwner.User, "форма, команда снять стоп-заявки");
        }

        /// <summary>
        /// Target of hotkey 24: cancels algo orders only, with its own reason text.
        /// </summary>
        private void KillAllAlgoOrders()
        {
            Settings_item Current_SecInfo = (Settings_item)SettingsBindingSource.Current;
            IxriLia.Components.AlgoOrders.AlgoOrdersHelper.KillAllAlgoOrders(TransOwner.User, Current_SecInfo, "форма, команда снять все алго-заявки");
        }

        /// <summary>
        /// Target of hotkey 25: cancels algo orders, then regular orders, then stop orders for the
        /// selected security, all with one shared reason text.
        /// </summary>
        private void KillAllOrders()
        {
            Settings_item Current_SecInfo = (Settings_item)SettingsBindingSource.Current;

            IxriLia.Components.AlgoOrders.AlgoOrdersHelper.KillAllAlgoOrders(TransOwner.User, Current_SecInfo, "форма, команда снять все заявки");

            ConnectorHelper.Connector.KillAllOrders(Current_SecInfo, TransOwner.User, "форма, команда снять все заявки");
            ConnectorHelper.Connector.KillAllStopOrders(Current_SecInfo, TransOwner.User, "форма, команда снять все заявки");
        }

        private void KillBuyOrders()
        {
            Settings_item Current_SecInfo = (Settings_item)SettingsBindingSource.Current;
            // Only buy-side active orders are picked. ToList materializes the filter so that
            // ForEach walks a fixed list, and each order is cancelled one by one by its own
            // account, class, code and order number.
            ConnectorHelper.Connector.getActiveOrders(Current_SecInfo).Where(a => a.Operation == Operation.Buy).ToList().ForEach(a =>
            {
                ConnectorHelper.Connector.KillOrder(a.Account, a.ClassCode, a.SecCode, a.OrderNum, TransOwner.User, "форма, команда снять все заявки на покупку");
            });
        }

        /// <summary>
        /// Same as KillBuyOrders, with the filter flipped to Operation.Sell and its own reason
        /// text.
        /// </summary>
        private void KillSellOrders()
        {
            Settings_item Current_SecInfo = (Settings_item)SettingsBindingSource.Current;
            ConnectorHelper.Connector.getActiveOrders(Current_SecInfo).Where(a => a.Operation == Operation.Sell).ToList().ForEach(a =>
            {
                ConnectorHelper.Connector.KillOrder(a.Account, a.ClassCode, a.SecCode, a.OrderNum, TransOwner.User, "форма, команда снять все заявки на продажу");
            });
        }

        /// <summary>
        /// Closing is handed whole to TradeHelper.ClosePosition for the selected row.
        /// </summary>
        private void buttonCloseAll_Click(object sender, EventArgs e)
        {
            TradeHelper.ClosePosition((Settings_item)SettingsBindingSource.Current, TransOwner.User, "форма, команда закрыть всё");
        }

        private void ReverseButton_Click(object sender, EventArgs e)
        {
            // Reverses by the QuantityLimit value; hotkey 21 passes the absolute current position
            // size instead.
            TradeHelper.ReversePosition((Settings_item)SettingsBindingSource.Current, (int)QuantityLimit.Value, TransOwner.User, "форма, команда реверс позиции");
        }

        private void AddStopOrderButton_Click(object sender, EventArgs e)
        {
            Settings_item qs = (Settings_item)SettingsBindingSource.Current;

            // A null security info from the connector, or a disabled row, makes the click do
            // nothing and shows no message.
            ISecurityInfo secInfo = ConnectorHelper.Connector.getSecurityInfo(qs.ClassCode, qs.SecCode);

            if (secInfo != null && qs.Status != SecurityStatus.Disabled)
            {
                // The dialog is modal and owned by this form, copies its TopMost setting, and is
                // disposed by the using block once it closes.
                using (Form F = new AddStopOrderForm(qs, secInfo))
                {
                    F.Owner = this;
                    F.TopMost = this.TopMost;
                    F.StartPosition = FormStartPosition.CenterScreen;
                    F.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Same guard and dialog setup as AddStopOrderButton_Click, but it opens AddOrderForm.
        /// </summary>
        private void AddOrderButton_Click(object sender, EventArgs e)
        {
            Settings_item qs = (Settings_item)SettingsBindingSource.Current;

            ISecurityInfo secInfo = ConnectorHelper.Connector.getSecurityInfo(qs.ClassCode, qs.SecCode);

            if (secInfo != null && qs.Status != SecurityStatus.Disabled)
            {
                using (Form F = new AddOrderForm(qs, secInfo))
                {
                    F.Owner = this;
                    F.TopMost = this.TopMost;
                    F.StartPosition = FormStartPosition.CenterScreen;
                    F.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Toggles the TradeConfig panel's visibility; hotkey 16 reaches it too.
        /// </summary>
        private void SettinsButton_Click(object sender, EventArgs e)
        {
            if (TradeConfig.Visible)
                TradeConfig.Hide();
            else
                TradeConfig.Show();
        }

        /// <summary>
        /// Reuses LogPanelMenuItem_Click so the button and the menu item behave the same.
        /// </summary>
        private void LogButton_Click(object sender, EventArgs e)
        {
            LogPanelMenuItem_Click(sender, e);
        }

        private void Use_Notify()
        {
            // The tray tooltip text is the assembly's product name, or empty when that attribute
            // is missing.
            var AppAttributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
            string aTitle = AppAttributes.Length == 0 ? String.Empty : ((AssemblyProductAttribute)AppAttributes[0]).Product;

            NotifyIcon.Visible = true;
            NotifyIcon.Text = aTitle;
        }

        /// <summary>
        /// Static, so other code can raise a tray balloon without a form reference. Invoke marshals
        /// the call onto the UI thread of Instance and blocks the caller until it returns, so
        /// Instance must already have a window handle; 1000 is the balloon timeout in milliseconds.
        /// </summary>
        public static void NotifyMessage(string Title, string Text)
        {
            Instance.Invoke((MethodInvoker)delegate
            {
                Instance.NotifyIcon.ShowBalloonTip(1000, Title, Text, ToolTipIcon.Info);
            });
        }

        /// <summary>
        /// Only a left click restores the window; other buttons do nothing in this handler.
        /// </summary>
        private void NotifyIcon_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.OpenMenuItem_Click(this, EventArgs.Empty);
            }
        }

        private void ExitMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Restores the window to normal from minimized or maximized, shows it again if WndProc hid
        /// it for the tray, and brings it to the front.
        /// </summary>
        private void OpenMenuItem_Click(object sender, EventArgs e)
        {
            if (this.WindowState != FormWindowState.Normal)
            {
                this.WindowState = FormWindowState.Normal;
            }
            if (this.Visible == false)
                base.Show();
            this.Activate();
        }

        /// <summary>
        /// Intercepts minimize. The window state is saved first; with MinimizeToTray set, the form
        /// is hidden and the message is not passed to base, so the window never actually minimizes
        /// and comes back through OpenMenuItem_Click. All other messages reach base.WndProc
        /// unchanged.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_SYSCOMMAND)
            {
                if (m.WParam.ToInt32() == SC_MINIMIZE)
                {
                    // Saved before the tray check, so the state is recorded whether or not the
                    // form goes to the tray.
                    SaveWindowState();

                    if (Settings.Default.MinimizeToTray)
                    {
                        this.Hide();
                        return;
                    }
                }
            }
            else if (m.Msg == WM_SHOWWINDOW)
            {
                m.WParam.ToInt32();
            }
            base.WndProc(ref m);
        }

        private void MainForm_KeyUp(object sender, KeyEventArgs e)
        {
            // Key-ups within 100 ms of the previous one are dropped; for example, a release 50 ms
            // after the last is ignored. The timestamp is updated before the AllowHotkeys check,
            // so the 100 ms window also runs while hotkeys are off.
            if (LastKeyUp.AddMilliseconds(100) > DateTime.Now)
                return;
            LastKeyUp = DateTime.Now;

            if (!Settings.Default.AllowHotkeys)
                return;

            // SingleOrDefault throws InvalidOperationException when two hotkeys share the same key
            // and modifiers, so bindings must be unique; no match means no action.
            Hkey hk = HotKeysHelper.HKeys.SingleOrDefault(a => a.KeyCode == e.KeyCode && a.Modifier == e.Modifiers);
            if (hk != null)
            {
                // The row is read once here for the cases that call TradeHelper directly; the
                // click handlers read it again themselves.
                Settings_item item = (Settings_item)SettingsBindingSource.Current;
                // IDs map to fixed actions; cases 17 and 18 do nothing, and an ID outside 0 to 31
                // matches no case.
                switch (hk.ID)
                {
                    case 0:
                        BuyLimit_Click(this, System.EventArgs.Empty);
                        break;
                    case 1:
                        SellLimit_Click(this, System.EventArgs.Empty);
                        break;
                    case 2:
                        BuyMarket_Click(this, System.EventArgs.Empty);
                        break;
                    case 3:
                        SellMarket_Click(this, System.EventArgs.Empty);
                        break;
                    case 4:
                        KillOrders_Click(this, System.EventArgs.Empty);
                        break;
                    case 5:
                        KillStopOrders_Click(this, System.EventArgs.Empty);
                        break;
                    case 6:
                        buttonCloseAll_Click(this, System.EventArgs.Empty);
                        break;
                    case 7:
                        RunWorkButton_Click(this, System.EventArgs.Empty);
                        break;
                    case 8:
                        SaveData_Click(this, System.EventArgs.Empty);
                        break;
                    case 9:
                        // IDs 9 to 14 select a TradeConfig tab and show the panel if it is hidden,
                        // but never hide it, unlike ID 16.
                        TradeConfig.Options.SelectedTab = TradeConfig.TradeOptions;
                        if (!TradeConfig.Visible)
                            TradeConfig.Show();
                        break;
                    case 10:
                        TradeConfig.Options.SelectedTab = TradeConfig.OrdersOptions;
                        if (!TradeConfig.Visible)
                            TradeConfig.Show();
                        break;
                    case 11:
                        TradeConfig.Options.SelectedTab = TradeConfig.MtsOptions;
                        if (!TradeConfig.Visible)
                            TradeConfig.Show();
                        break;
                    case 12:
                        TradeConfig.Options.SelectedTab = TradeConfig.StopOptions;
                        if (!TradeConfig.Visible)
                            TradeConfig.Show();
                        break;
                    case 13:
                        TradeConfig.Options.SelectedTab = TradeConfig.RiskOptions;
                        if (!TradeConfig.Visible)
                            TradeConfig.Show();
                        break;
                    case 14:
                        TradeConfig.Options.SelectedTab = TradeConfig.TimeOptions;
                        if (!TradeConfig.Visible)
                            TradeConfig.Show();
                        break;
                    case 15:
                        LogPanelMenuItem_Click(this, System.EventArgs.Empty);
                        break;
                    case 16:
                        SettinsButton_Click(this, System.EventArgs.Empty);
                        break;
                    case 17:
                        break;
                    case 18:
                        break;
                    case 19:
                        DealsMenuItem_Click(this, System.EventArgs.Empty);
                        break;
                    case 20:
                        AddStopOrderButton_Click(this, System.EventArgs.Empty);
                        break;
                    case 21:
                        // Reverses by the current position size, e.g. a position of -5 gives 5,
                        // rather than the QuantityLimit value used by case 22.
                        TradeHelper.ReversePosition(item, Math.Abs(ConnectorHelper.Connector.getPosition(item).Quantity), TransOwner.User, "форма, команда реверс позиции");
                        break;
                    case 22:
                        TradeHelper.ReversePosition(item, (int)QuantityLimit.Value, TransOwner.User, "форма, команда реверс позиции");
                        break;
                    case 23:
                        AddOrderButton_Click(this, System.EventArgs.Empty);
                        break;
                    case 24:
                        KillAllAlgoOrders();
                        break;
                    case 25:
                        KillAllOrders();
                        break;
                    case 26:
                        KillBuyOrders();
                        break;
                    case 27:
                        KillSellOrders();
                        break;
                    case 28:
                        // Cases 28 to 30 pass the QuantityLimit value with a short English reason
                        // text.
                        TradeHelper.TakeSpread(item, (int)QuantityLimit.Value, TransOwner.User, "TakeSpread");
                        break;
                    case 29:
                        TradeHelper.FrontBuy(item, (int)QuantityLimit.Value, TransOwner.User, "FrontBuy");
                        break;
                    case 30:
                        TradeHelper.FrontSell(item, (int)QuantityLimit.Value, TransOwner.User, "FrontSell");
                        break;
                    case 31:
                        DOMToolStripMenuItem_Click(this, System.EventArgs.Empty);
                        break;
                }
            }
        }

        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            // Any mapped key is swallowed on key-down, even with AllowHotkeys off, so the focused
            // control does not also act on it; the action itself runs on key-up.
            if (HotKeysHelper.HKeys.SingleOrDefault(a => a.KeyCode == e.KeyCode && a.Modifier == e.Modifiers) != null)
            {
                e.SuppressKeyPress = true;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Opens the download dialog for the version info carried by the event.
        /// </summary>
        private void Authorization_NewVersionAvailable(object sender, NewVersionEventArgs e)
        {
            DownloadNewVersion(e.VersionInfo);
        }

        private void DownloadNewVersion(LastVersion VersionInfo)
        {
            // Invoke runs the modal DownloadForm on the form's UI thread and blocks the raising
            // thread until the dialog closes.
            Invoke(new Action(() => {
                using (Form F = new DownloadForm(VersionInfo))
                {
                    F.Owner = this;
                    F.TopMost = this.TopMost;
                    F.StartPosition = FormStartPosition.CenterScreen;
                    F.ShowDialog();
                }
            }));
        }

        private void SecDataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Rows map to BindingList items by RowIndex; any other data source, or an out-of-range
            // row or column, leaves the cell unformatted.
            DataGridView dg = sender as DataGridView;
            BindingList<Settings_item> SecInfos = dg?.DataSource is BindingSource BS ? BS.DataSource as BindingList<Settings_item> : null;
            if (SecInfos == null || e.RowIndex < 0 || e.RowIndex > SecInfos.Count - 1 || e.ColumnIndex < 0 || e.ColumnIndex > dg.Columns.Count - 1)
                return;
            Settings_item Settings = SecInfos[e.RowIndex];
            // Stripping the Data_ prefix lets columns bound with or without it share the same name
            // checks below.
            string Column = dg.Columns[e.ColumnIndex].DataPropertyName.Replace("Data_", "");


            if (Column == "SecCode")
            {
                e.CellStyle.Padding = new Padding(2, 0, 0, 0);
            }

            // Enabled rows get number formats, green or red colouring and per-market blanking;
            // disabled rows skip all of that and have their data columns emptied in the else
            // branch.
            if (Settings.Status != SecurityStatus.Disabled)
            {
                if (Column == "DGLastPrice" || Column == "DGPriceMin" || Column == "DGPriceMax" || Column == "DGPosPrice" || Column == "DGResultPosPrice")
                {
                    // Prices show GUI_ScalePrice decimals, e.g. a scale of 2 gives format F2.
                    e.CellStyle.Format = "F" + Settings.Data.GUI_ScalePrice;
                }

                if (Column == "DGLastLotPrice")
                {
                    // Lot prices lose one decimal for each extra digit in the rounded-up lot size:
                    // with scale 2 and a lot size that prints as 10, length 2 gives 2 - 1 = 1 and
                    // format F1; a lot size of 1000 gives 2 - 3 = -1, clamped to F0.
                    if (Settings.Data.DGLotSize > 1)
                    {
                        decimal df = Math.Ceiling(Settings.Data.DGLotSize);
                        int size = df.ToString().Length;
                        int newscale = Settings.Data.GUI_ScalePrice - (size - 1);
                        e.CellStyle.Format = "F" + (newscale > 0 ? newscale : 0);
                    }
                    else
                    {
                        e.CellStyle.Format = "F" + Settings.Data.GUI_ScalePrice;
                    }
                }

                // Position lots are coloured by sign in bold; zero keeps the default style.
                if (Column == "DGLots")
                {
                    if (e.Value is int)
                    {
                        int q = (int)e.Value;
                        SetPositiveNegativeCellStyle(e.CellStyle, q, true);
                    }
                }

                if (Column == "DGOrders")
                {
                    // Order text starting with B or b counts as buy and shows green; any other
                    // first letter shows red.
                    if (e.Value is string s && s.Length > 0)
                        SetPositiveNegativeCellStyle(e.CellStyle, s[0] == 'B' || s[0] == 'b' ? 1 : -1);
                }

                if (Column == "DGAlgoOrders")
                {
                    // Algo order text shows green when it contains the name of Operation.Buy
                    // anywhere, and red otherwise.
                    if (e.Value is string s && s.Length > 0)
                        SetPositiveNegativeCellStyle(e.CellStyle, s.Contains(Operation.Buy.ToString()) ? 1 : -1);
                }

                if (Column == "DGStopOrders" || Column == "DGTakeOrders")
                {
                    if (e.Value is string s && s.Length > 0)
                        SetPositiveNegativeCellStyle(e.CellStyle, s[0] == 'B' || s[0] == 'b' ? 1 : -1);
                }

                // Changes and results are coloured by sign, and yield is coloured only for bonds;
                // zero values stay uncoloured through the decimal overload.
                if (Column == "DGLastChange" || Column == "DGChange" || Column == "DGSecFinancialResults" || Column == "DGFinResultOfPosition" || Column == "DGFinResultOfPositionInTicks" || Column == "DGFinResultOfPositionInPercents" || (Column == "DGYield" && Settings.Data.IsBond))
                {
                    if (e.Value is decimal)
                    {
                        decimal q = (decimal)e.Value;
                        SetPositiveNegativeCellStyle(e.CellStyle, q);
                    }
                }

                // With no lots held, position price, result and valuation cells are shown empty
                // whatever value is bound.
                if (Settings.Data.DGLots == 0)
                {
                    if (Column == "DGPosPrice" || Column == "DGResultPosPrice" || Column == "DGFinResultOfPosition" || Column == "DGFinResultOfPositionInTicks" || Column == "DGFinResultOfPositionInPercents" || Column == "DGPositionValuation")
                    {
                        e.Value = "";
                    }
                }

                // A zero security result shows as empty rather than as 0.
                if (Settings.Data.DGSecFinancialResults == 0 && Column == "DGSecFinancialResults")
                {
                    e.Value = "";
                }

                // Bond-only columns are emptied for securities that are not bonds.
                if (Settings.Data.IsBond == false)
                {
                    if (Column == "DGYield" || Column == "DGCouponValue" || Column == "DGCouponPeriod" || Column == "DGAccruedInterest" || Column == "DGMatDate" || Column == "DGNextCouponDate" || Column == "DGDuration" || Column == "DGNominalPrice")
                    {
                        e.Value = "";
                    }
                }

                // Futures-only fields such as deposits, step price and expiration are blanked
                // outside FORTS.
                if (Settings.Exchange != ExchangeType.FORTS)
                {
                    if (Column == "DGBuyDepo" || Column == "DGSellDepo" || Column == "DGStepPrice" || Column == "DGExpirationDate" || Column == "DGNumContracts")
                    {
                        e.Value = "";
                    }
                }

                // Lot fields keep values only for MICEX and SPBXM; the early return ends
                // formatting for those cells, as this is the last check anyway.
                if (Settings.Exchange != ExchangeType.MICEX && Settings.Exchange != ExchangeType.SPBXM)
                {
                    if (Column == "DGLotSize" || Column == "DGLastLotPrice" || Column == "DGEveningSessionAllowed")
                    {
                        e.Value = "";
                        return;
                    }
                }
            }
            else
            {
                // A disabled row empties every data column listed here, leaving the code, name and
                // any unlisted columns as they are.
                if (Column == "DGLots" ||
                    Column == "DGLastPrice" || Column == "DGCurrencyID" ||
                    Column == "DGChange" || Column == "DGLastChange" ||
                    Column == "DGLotSize" || Column == "DGPriceMin" || Column == "DGPriceMax" ||
                    Column == "DGMaxBuy" || Column == "DGMaxSell" ||
                    Column == "DGOrders" || Column == "DGAlgoOrders" || Column == "DGStopOrders" || Column == "DGTakeOrders" ||
                    Column == "DGSecFinancialResults" || Column == "DGFinResultOfPosition" || Column == "DGFinResultOfPositionInTicks" || Column == "DGFinResultOfPositionInPercents" || Column == "DGPositionValuation" || Column == "DGPosPrice" || Column == "DGResultPosPrice" ||
                    Column == "DGLotSize" || Column == "DGLastLotPrice" || Column == "DGEveningSessionAllowed" ||
                    Column == "DGYield" || Column == "DGCouponValue" || Column == "DGCouponPeriod" || Column == "DGAccruedInterest" || Column == "DGMatDate" || Column == "DGNextCouponDate" || Column == "DGDuration" || Column == "DGNominalPrice" ||
                    Column == "DGBuyDepo" || Column == "DGSellDepo" || Column == "DGStepPrice" || Column == "DGExpirationDate" || Column == "DGNumContracts")
                {
                    e.Value = "";
                }
            }
        }

        /// <summary>
        /// Reduces a decimal to its sign so both overloads share one styling path; zero changes
        /// nothing.
        /// </summary>
        private void SetPositiveNegativeCellStyle(DataGridViewCellStyle CellStyle, decimal Value, bool bold = false)
        {
            if (Value > 0)
                SetPositiveNegativeCellStyle(CellStyle, 1, bold);
            else if (Value < 0)
                SetPositiveNegativeCellStyle(CellStyle, -1, bold);
        }

        /// <summary>
        /// Positive values turn green and negative values red, also while the row is selected; a
        /// new Font built from the grid's font sets bold or regular.
        /// </summary>
        private void SetPositiveNegativeCellStyle(DataGridViewCellStyle CellStyle, int Value, bool bold = false)
        {
            if (Value > 0)
            {
                CellStyle.Font = new Font(SecDataGridView.Font, bold ? FontStyle.Bold : FontStyle.Regular);
                CellStyle.ForeColor = Color.Green;
                CellStyle.SelectionForeColor = Color.Green;
            }
            else if (Value < 0)
            {
                CellStyle.Font = new Font(SecDataGridView.Font, bold ? FontStyle.Bold : FontStyle.Regular);
                CellStyle.ForeColor = Color.Red;
                CellStyle.SelectionForeColor = Color.Red;
            }
        }

        private void SecDataGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            DataGridView dg = sender as DataGridView;
            // The first visible column drops its left border so it does not double the outer frame
            // drawn by SecDataGridView_Paint.
            DataGridViewColumn FirstCol = dg.Columns.GetFirstColumn(DataGridViewElementStates.Visible);
            if (FirstCol != null)
            {
                if (e.ColumnIndex == FirstCol.Index)
                {
                    e.AdvancedBorderStyle.Left = DataGridViewAdvancedCellBorderStyle.None;
                }
            }

            // Same row lookup as CellFormatting but through IList; invalid indices stop here after
            // the border change, so header cells still get it.
            IList<Settings_item> SecInfos = dg?.DataSource is BindingSource BS ? BS.DataSource as IList<Settings_item> : null;
            if (SecInfos == null || e.RowIndex < 0 || e.RowIndex > SecInfos.Count - 1 || e.ColumnIndex < 0 || e.ColumnIndex > dg.Columns.Count - 1)
                return;
            Settings_item Settings = SecInfos[e.RowIndex];
            string Column = dg.Columns[e.ColumnIndex].DataPropertyName.Replace("Data_", "");

            // A non-zero Marker draws a 7-pixel triangle in MColor at the top-left corner of the
            // code and name cells, edged by a diagonal in the grid colour.
            if (Settings.Marker != 0)
            {
                if (Column == "SecCode" || Column == "DGSecName")
                {
                    using (Brush bg = new SolidBrush(dg.GridColor))
                    {
                        using (Brush br = new SolidBrush(Settings.MColor))
                        {
                            using (Pen p = new Pen(bg))
                            {
                                // Background and content are painted by hand first, because
                                // Handled set to true below stops the grid's own painting of this
                                // cell.
                                e.PaintBackground(e.ClipBounds, true);
                                e.PaintContent(e.ClipBounds);
                                e.Graphics.FillPolygon(br, new[]
                                {
                                    new PointF(e.CellBounds.X, e.CellBounds.Y),
                                    new PointF(e.CellBounds.X + 7, e.CellBounds.Y),
                                    new PointF(e.CellBounds.X, e.CellBounds.Y + 7),
                                });
                                e.Graphics.DrawLine(p, new PointF(e.CellBounds.X + 7, e.CellBounds.Y), new PointF(e.CellBounds.X, e.CellBounds.Y + 7));
                                e.Handled = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws a one-pixel solid frame around the whole grid in its grid colour.
        /// </summary>
        private void SecDataGridView_Paint(object sender, PaintEventArgs e)
        {
            DataGridView dg = sender as DataGridView;
            ControlPaint.DrawBorder(e.Graphics, dg.ClientRectangle,
                                dg.GridColor, ButtonBorderStyle.Solid);
        }

        /// <summary>
        /// Tooltips use the same row lookup as CellFormatting; each matched column returns at once,
        /// and columns not matched here get no text from this handler.
        /// </summary>
        private void SecDataGridView_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {
            DataGridView dg = sender as DataGridView;
            BindingList<Settings_item> SecInfos = dg?.DataSource is BindingSource BS ? BS.DataSource as BindingList<Settings_item> : null;
            if (SecInfos == null || e.RowIndex < 0 || e.RowIndex > SecInfos.Count - 1 || e.ColumnIndex < 0 || e.ColumnIndex > dg.Columns.Count - 1)
                return;
            Settings_item Settings = SecInfos[e.RowIndex];
            string Column = dg.Columns[e.ColumnIndex].DataPropertyName.Replace("Data_", "");

            // The name and code cells each show the other identifier, then client code and account
            // on separate lines.
            if (Column == "DGSecName")
            {
                e.ToolTipText = string.Format("{0}\nклиент: {1}\nсчет: {2}", Settings.SecCode, Settings.ClientCode, Settings.Account);
                return;
            }

            if (Column == "SecCode")
            {
                e.ToolTipText = string.Format("{0}\nклиент: {1}\nсчет: {2}", Settings.Data.DGSecName, Settings.ClientCode, Settings.Account);
                return;
            }

            if (Column == "DGStrategyName")
            {
                // The strategy tooltip lists each info entry whose key has a strategy control, as
                // the control's label without colons, the value and a newline; entries without a
                // control are skipped.
                if (Settings.InfoData != null && Settings.StrategyControls != null)
                {
                    foreach (InfoBoxData a in Settings.InfoData)
                    {
                        if (Settings.StrategyControls.ContainsKey(a.Key))
                        {
                            e.ToolTipText += Settings.StrategyControls[a.Key].LabelText.Replace(":", "") + ": " + a.Value + "\n";
                        }
                    }
                }
                return;
            }

            if (Column == "DGSignalImg")
            {
                // Signal and order tooltips fall back to empty when the row has no Data.
                e.ToolTipText = Settings.Data != null ? Settings.Data.DGSignalToolTip : string.Empty;
                return;
            }

            if (Column == "DGOrders")
            {
                e.ToolTipText = Settings.Data != null ? Settings.Data.OrdersToString(false) : string.Empty;
                return;
            }

            if (Column == "DGStopOrders")
            {
                e.ToolTipText = Settings.Data != null ? Settings.Data.StopOrderToString(false) : string.Empty;
                return;
            }

            if (Column == "DGTakeOrders")
            {
                e.ToolTipText = Settings.Data != null ? Settings.Data.TakeOrderToString(false) : string.Empty;
                return;
            }
        }
	    #endregion
    }
}
