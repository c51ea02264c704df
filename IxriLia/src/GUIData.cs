/*
 * Keeps the per-security values shown in one grid row: quotes, exchange parameters, position,
 * orders, signal and status, exposed as properties that raise PropertyChanged. Connector,
 * strategy, settings and UI events each pick the events that match this row's Settings and refresh
 * the related values. A thread-pool timer also polls every second, spreading slower refreshes over
 * multiples of its step counter. Values are read from the connector on the calling thread and then
 * assigned inside MainForm.Instance?.Invoke delegates, so bound controls see changes on the UI
 * thread. A disconnect or a switch to Disabled zeroes the values through ResetFields, and a later
 * CompleteAdding, terminal reconnect or re-enable reloads them through LoadData.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using IxriLia.Components;
using IxriLia.Components.AlgoOrders;
using IxriLia.Connector;
using IxriLia.Modules;
using IxriLia.Properties;

namespace IxriLia
{
    /// <summary>
    /// View model for one security row; it subscribes to static events in its constructor, so it
    /// stays reachable and keeps reacting until Dispose detaches those handlers and stops its
    /// timer.
    /// </summary>
    public class GUIData : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Cached maximum buy quantity; UpdateMaxBuySell writes it, and CalcQuantity passes it on
        /// as the cap for GUI_QuantityBuy when it is above zero.
        /// </summary>
        private int _DGMaxBuy = 0;
        /// <summary>
        /// Whether the max-buy column is displayed; together with IsSelectedSecurity it decides
        /// whether UpdateMaxBuySell pays for a CalcBuySell call for the buy side.
        /// </summary>
        private bool DGMaxBuy_Visible = false;
        private int _DGMaxSell = 0;
        private bool DGMaxSell_Visible = false;
        /// <summary>
        /// Price typed in the row's price box; it is overwritten with the last price while the box
        /// is empty or has been left unfocused for more than five seconds.
        /// </summary>
        private decimal _GUI_PriceInput = 0;
        private int _GUI_QuantityBuy = 0;
        private int _GUI_QuantitySell = 0;

        /// <summary>
        /// First active order as text, formatted by OrdersToString; empty when there are none or
        /// when the connector is not ready.
        /// </summary>
        private string _DGOrders = string.Empty;
        private string _DGAlgoOrders = string.Empty;
        private string _DGStopOrders = string.Empty;
        private string _DGTakeOrders = string.Empty;
        private string _DGTimeFrame = string.Empty;

        /// <summary>
        /// Colors of the price box; UpdateBackColor picks them from the DOM color settings by
        /// comparing the input price with the cached Bid and Offer.
        /// </summary>
        private Color _GUI_PriceBackColor = SystemColors.Window;
        private Color _GUI_PriceForeColor = SystemColors.WindowText;

        /// <summary>
        /// Signal icon and its tooltip, set by StrategyModule_OnSignalChanged; ResetFields leaves
        /// them untouched.
        /// </summary>
        private Image _DGSignalImg = Resources.empty_16;
        private string _DGSignalToolTip = string.Empty;

        private decimal _DGLastPrice = decimal.Zero;
        private decimal _DGLastChange = decimal.Zero;
        private decimal _DGChange = decimal.Zero;
        private decimal _DGPriceMin = decimal.Zero;
        private decimal _DGPriceMax = decimal.Zero;
        private string _DGCurrencyID = string.Empty;
        private decimal _DGLotSize = decimal.Zero;
        private decimal _DGLastLotPrice = decimal.Zero;
        /// <summary>
        /// Starts with the gray icon, the same one GetStatusImg returns for a Disabled status.
        /// </summary>
        private Image _DGStatusImg = Resources.button_blank_gray_10;
        private string _DGEveningSessionAllowed = string.Empty;
        private decimal _DGBuyDepo = decimal.Zero;
        private decimal _DGSellDepo = decimal.Zero;
        private decimal _DGStepPrice = decimal.Zero;
        /// <summary>
        /// Public field behind DGExpirationDate; writing it directly skips the PropertyChanged
        /// notification that the property setter raises.
        /// </summary>
        public DateTime _DGExpirationDate = DateTime.MinValue;
        /// <summary>
        /// Futures counters; each property getter falls back to the other field when its own value
        /// is not above zero.
        /// </summary>
        private long _DGNumContracts = 0;
        private long _DGOpenIntr = 0;
        private decimal _DGYield = decimal.Zero;
        private decimal _DGCouponValue = decimal.Zero;
        private int _DGCouponPeriod = 0;
        private decimal _DGAccruedInterest = decimal.Zero;
        /// <summary>
        /// Public fields behind DGMatDate and DGNextCouponDate; writing them directly raises no
        /// PropertyChanged.
        /// </summary>
        public DateTime _DGMatDate = DateTime.MinValue;
        public DateTime _DGNextCouponDate = DateTime.MinValue;
        private long _DGDuration = 0;
        private long _DGNominalPrice = 0;

        /// <summary>
        /// Position values; UpdatePosition, UpdatePositionPrice and UpdatePositionResult set them
        /// to zero whenever the terminal is down, the position is flat or the row is Disabled.
        /// </summary>
        private int _DGLots = 0;
        private decimal _DGPosPrice = decimal.Zero;
        private decimal _DGResultPosPrice = decimal.Zero;
        private decimal _DGFinResultOfPosition = decimal.Zero;
        private decimal _DGFinResultOfPositionInTicks = decimal.Zero;
        private decimal _DGFinResultOfPositionInPercents = decimal.Zero;
        private decimal _DGPositionValuation = decimal.Zero;

        /// <summary>
        /// Financial results for this security and for its account, refreshed by
        /// UpdateFinancialResults on every third timer step.
        /// </summary>
        private decimal _DGSecFinancialResults = decimal.Zero;
        private decimal _AccFinancialResults = decimal.Zero;
        private decimal _AccFinancialResultsPercent = decimal.Zero;

        /// <summary>
        /// Security description from the connector; null until UpdateSecInfo finds it, and set back
        /// to null by ResetFields so the next tick fetches it again.
        /// </summary>
        private StrategyInterface.ISecurityInfo _SecurityInfo = null;
        /// <summary>
        /// True while this row is the selected security; a selected row gets its max buy and sell
        /// computed even when those columns are hidden.
        /// </summary>
        private bool IsSelectedSecurity = false;

        private Settings_item Settings;

        /// <summary>
        /// Last known best bid and offer; they are not bound to any column and serve only as the
        /// thresholds in UpdateBackColor.
        /// </summary>
        private decimal Bid = decimal.Zero;
        private decimal Offer = decimal.Zero;

        /// <summary>
        /// Two static generators shared by all rows: one randomizes the timer's first delay, the
        /// other the starting step.
        /// </summary>
        private static System.Random rnd1 = new Random();
        private static System.Random rnd2 = new Random();

        private System.Threading.Timer timer;
        /// <summary>
        /// Tick counter that decides which refreshes run on a tick; it counts up to 999 and then
        /// wraps to 0.
        /// </summary>
        private int step;

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Handlers run on the thread that raises the event, so values fed from connector and timer
        /// threads are assigned inside Invoke delegates to keep bindings on the UI thread.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// Stores the value and raises PropertyChanged only when it differs under the type's
        /// default comparer; returns whether it changed, so repeated equal updates cause no redraw.
        /// </summary>
        protected bool SetField<T>(ref T field, T value, string propertyName)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return false;
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// Row caption: the configured SecCode until SecurityInfo arrives, then the full Name for
        /// FORTS and the ShortName for every other exchange; the SecurityInfo setter raises its
        /// change.
        /// </summary>
        public string DGSecName
        {
            get
            {
                if (SecurityInfo == null)
                {
                    return Settings.SecCode;
                }
                else if(Settings.Exchange != StrategyInterface.ExchangeType.FORTS)
                {
                    return SecurityInfo.ShortName;
                }
                else
                {
                    return SecurityInfo.Name;
                }
            }
        }

        /// <summary>
        /// Private setters here and below mean only this class updates these values; the grid only
        /// reads them through binding.
        /// </summary>
        public int DGMaxBuy
        {
            get { return _DGMaxBuy; }
            private set
            {
                SetField(ref _DGMaxBuy, value, "DGMaxBuy");
            }
        }

        public int DGMaxSell
        {
            get { return _DGMaxSell; }
            private set
            {
                SetField(ref _DGMaxSell, value, "DGMaxSell");
            }
        }

        public string DGOrders { 
            get { return _DGOrders; }
            private set
            {
                SetField(ref _DGOrders, value, "DGOrders");
            }
        }

        public string DGAlgoOrders
        {
            get { return _DGAlgoOrders; }
            private set
            {
                SetField(ref _DGAlgoOrders, value, "DGAlgoOrders");
            }
        }

        public string DGStopOrders
        {
            get { return _DGStopOrders; }
            private set
            {
                SetField(ref _DGStopOrders, value, "DGStopOrders");
            }
        }

        public string DGTakeOrders
        {
            get { return _DGTakeOrders; }
            private set
            {
                SetField(ref _DGTakeOrders, value, "DGTakeOrders");
            }
        }

        public string DGTimeFrame
        {
            get { return _DGTimeFrame; }
            private set
            {
                SetField(ref _DGTimeFrame, value, "DGTimeFrame");
            }
        }

        /// <summary>
        /// Setting the price always recolors the box, even when SetField finds the value unchanged,
        /// because UpdateBackColor runs unconditionally after it.
        /// </summary>
        public decimal GUI_PriceInput {
            get { return _GUI_PriceInput; }
            set
            {
                SetField(ref _GUI_PriceInput, value, "GUI_PriceInput");
                UpdateBackColor();
            }
        }

        public Color GUI_PriceBackColor
        {
            get { return _GUI_PriceBackColor; }
            private set
            {
                SetField(ref _GUI_PriceBackColor, value, "GUI_PriceBackColor");
            }
        }

        public Color GUI_PriceForeColor
        {
            get { return _GUI_PriceForeColor; }
            private set
            {
                SetField(ref _GUI_PriceForeColor, value, "GUI_PriceForeColor");
            }
        }
        /// <summary>
        /// Static, so the focus state of the price box is shared by every row; it starts at
        /// midnight of the start date, which is already more than five seconds in the past.
        /// </summary>
        private static DateTime _GUI_PriceFocusLeave = DateTime.Now.Date;
        private static bool _GUI_PriceFocused = false;
        public static DateTime GUI_PriceFocusLeave { get { return _GUI_PriceFocusLeave; } set { _GUI_PriceFocusLeave = value; } }
        /// <summary>
        /// Clearing the focus flag records the moment of leaving; UpdateLastPrice leaves the typed
        /// price alone until five seconds after that moment.
        /// </summary>
        public static bool GUI_PriceFocused
        {
            get { return _GUI_PriceFocused; }
            set
            {
                _GUI_PriceFocused = value;
                if (!value) GUI_PriceFocusLeave = DateTime.Now;
            }
        }
        /// <summary>
        /// Suggested order sizes, filled by CalcQuantity from TradeHelper.CalculateQuantity and
        /// capped by the cached maximum when one is known.
        /// </summary>
        public int GUI_QuantityBuy
        {
            get { return _GUI_QuantityBuy; }
            private set
            {
                SetField(ref _GUI_QuantityBuy, value, "GUI_QuantityBuy");
            }
        }

        public int GUI_QuantitySell
        {
            get { return _GUI_QuantitySell; }
            private set
            {
                SetField(ref _GUI_QuantitySell, value, "GUI_QuantitySell");
            }
        }

        public Image DGSignalImg
        {
            get { return _DGSignalImg; }
            private set
            {
                SetField(ref _DGSignalImg, value, "DGSignalImg");
            }
        }

        public string DGSignalToolTip
        {
            get { return _DGSignalToolTip; }
            private set
            {
                SetField(ref _DGSignalToolTip, value, "DGSignalToolTip");
            }
        }

        public Image DGStatusImg
        {
            get { return _DGStatusImg; }
            private set
            {
                SetField(ref _DGStatusImg, value, "DGStatusImg");
            }
        }

        public string DGEveningSessionAllowed
        {
            get { return _DGEveningSessionAllowed; }
            private set
            {
                SetField(ref _DGEveningSessionAllowed, value, "DGEveningSessionAllowed");
            }
        }

        /// <summary>
        /// Last trade price, falling back to the previous price when the connector reports zero;
        /// written by UpdateLastPrice and LoadParams.
        /// </summary>
        public decimal DGLastPrice
        {
            get { return _DGLastPrice; }
            private set
            {
                SetField(ref _DGLastPrice, value, "DGLastPrice");
            }
        }

        public decimal DGLastChange
        {
            get { return _DGLastChange; }
            set
            {
                SetField(ref _DGLastChange, value, "DGLastChange");
            }
        }

        public decimal DGChange
        {
            get { return _DGChange; }
            set
            {
                SetField(ref _DGChange, value, "DGChange");
            }
        }

        public decimal DGPriceMin
        {
            get { return _DGPriceMin; }
            set
            {
                SetField(ref _DGPriceMin, value, "DGPriceMin");
            }
        }

        public decimal DGPriceMax
        {
            get { return _DGPriceMax; }
            set
            {
                SetField(ref _DGPriceMax, value, "DGPriceMax");
            }
        }

        public string DGCurrencyID
        {
            get { return _DGCurrencyID; }
            private set
            {
                SetField(ref _DGCurrencyID, value, "DGCurrencyID");
            }
        }

        /// <summary>
        /// Lot size; UpdateLastPrice multiplies the last price by it, so until LoadParams or an
        /// OnParam update fills it, DGLastLotPrice stays zero.
        /// </summary>
        public decimal DGLotSize
        {
            get { return _DGLotSize; }
            set
            {
                SetField(ref _DGLotSize, value, "DGLotSize");
            }
        }

        public decimal DGLastLotPrice
        {
            get { return _DGLastLotPrice; }
            set
            {
                SetField(ref _DGLastLotPrice, value, "DGLastLotPrice");
            }
        }

        public decimal DGBuyDepo
        {
            get { return _DGBuyDepo; }
            set
            {
                SetField(ref _DGBuyDepo, value, "DGBuyDepo");
            }
        }

        public decimal DGSellDepo
        {
            get { return _DGSellDepo; }
            set
            {
                SetField(ref _DGSellDepo, value, "DGSellDepo");
            }
        }

        public decimal DGStepPrice
        {
            get { return _DGStepPrice; }
            set
            {
                SetField(ref _DGStepPrice, value, "DGStepPrice");
            }
        }

        public DateTime DGExpirationDate
        {
            get { return _DGExpirationDate; }
            set
            {
                SetField(ref _DGExpirationDate, value, "DGExpirationDate");
            }
        }

        /// <summary>
        /// Falls back to the open interest when the contract count is not above zero; e.g.
        /// NumContracts 0 and OpenIntr 1500 show 1500 in both columns. Because the other getter
        /// depends on this field, the setter also raises DGOpenIntr.
        /// </summary>
        public long DGNumContracts
        {
            get { return _DGNumContracts > 0 ? _DGNumContracts : _DGOpenIntr; }
            set
            {
                SetField(ref _DGNumContracts, value, "DGNumContracts");
                OnPropertyChanged("DGOpenIntr");
            }
        }

        /// <summary>
        /// Mirror of DGNumContracts: shows the contract count when open interest is not above zero,
        /// and its setter also notifies DGNumContracts.
        /// </summary>
        public long DGOpenIntr
        {
            get { return _DGOpenIntr > 0 ? _DGOpenIntr : _DGNumContracts; }
            set
            {
                SetField(ref _DGOpenIntr, value, "DGOpenIntr");
                OnPropertyChanged("DGNumContracts");
            }
        }

        /// <summary>
        /// True when the class code is in ConnectorHelper.MICEX_BOND_CODES; bond-only values are
        /// forced to zero or MinValue when it is false.
        /// </summary>
        public bool IsBond { get; private set; }

        public decimal DGYield
        {
            get { return _DGYield; }
            set
            {
                SetField(ref _DGYield, value, "DGYield");
            }
        }

        public decimal DGCouponValue
        {
            get { return _DGCouponValue; }
            set
            {
                SetField(ref _DGCouponValue, value, "DGCouponValue");
            }
        }

        public int DGCouponPeriod
        {
            get { return _DGCouponPeriod; }
            set
            {
                SetField(ref _DGCouponPeriod, value, "DGCouponPeriod");
            }
        }

        public decimal DGAccruedInterest
        {
            get { return _DGAccruedInterest; }
            set
            {
                SetField(ref _DGAccruedInterest, value, "DGAccruedInterest");
            }
        }

        public DateTime DGMatDate
        {
            get { return _DGMatDate; }
            set
            {
                SetField(ref _DGMatDate, value, "DGMatDate");
            }
        }

        public DateTime DGNextCouponDate
        {
            get { return _DGNextCouponDate; }
            set
            {
                SetField(ref _DGNextCouponDate, value, "DGNextCouponDate");
            }
        }

        public long DGDuration
        {
            get { return _DGDuration; }
            set
            {
                SetField(ref _DGDuration, value, "DGDuration");
            }
        }

        public long DGNominalPrice
        {
            get { return _DGNominalPrice; }
            set
            {
                SetField(ref _DGNominalPrice, value, "DGNominalPrice");
            }
        }

        public int DGLots
        {
            get { return _DGLots; }
            private set
            {
                SetField(ref _DGLots, value, "DGLots");
            }
        }

        public decimal DGPosPrice
        {
            get { return _DGPosPrice; }
            private set
            {
                SetField(ref _DGPosPrice, value, "DGPosPrice");
            }
        }

        public decimal DGResultPosPrice
        {
            get { return _DGResultPosPrice; }
            private set
            {
                SetField(ref _DGResultPosPrice, value, "DGResultPosPrice");
            }
        }

        public decimal DGFinResultOfPosition
        {
            get { return _DGFinResultOfPosition; }
            private set
            {
                SetField(ref _DGFinResultOfPosition, value, "DGFinResultOfPosition");
            }
        }

        public decimal DGFinResultOfPositionInTicks
        {
            get { return _DGFinResultOfPositionInTicks; }
            private set
            {
                SetField(ref _DGFinResultOfPositionInTicks, value, "DGFinResultOfPositionInTicks");
            }
        }

        public decimal DGFinResultOfPositionInPercents
        {
            get { return _DGFinResultOfPositionInPercents; }
            private set
            {
                SetField(ref _DGFinResultOfPositionInPercents, value, "DGFinResultOfPositionInPercents");
            }
        }

        public decimal DGPositionValuation
        {
            get { return _DGPositionValuation; }
            private set
            {
                SetField(ref _DGPositionValuation, value, "DGPositionValuation");
            }
        }

        public decimal DGSecFinancialResults
        {
            get { return _DGSecFinancialResults; }
            private set
            {
                SetField(ref _DGSecFinancialResults, value, "DGSecFinancialResults");
            }
        }

        public decimal AccFinancialResults
        {
            get { return _AccFinancialResults; }
            private set
            {
                SetField(ref _AccFinancialResults, value, "AccFinancialResults");
            }
        }

        public decimal AccFinancialResultsPercent
        {
            get { return _AccFinancialResultsPercent; }
            private set
            {
                SetField(ref _AccFinancialResultsPercent, value, "AccFinancialResultsPercent");
            }
        }

        /// <summary>
        /// Setting it notifies the three properties derived from it, so the caption, price scale
        /// and price step refresh together; no equality check is made.
        /// </summary>
        private StrategyInterface.ISecurityInfo SecurityInfo
        {
            get { return _SecurityInfo; }
            set
            {
               _SecurityInfo = value;
                OnPropertyChanged("GUI_ScalePrice");
                OnPropertyChanged("GUI_StepPrice");
                OnPropertyChanged("DGSecName");
            }
        }

        /// <summary>
        /// Number of decimals for prices; 0 while SecurityInfo is missing, which makes
        /// PriceToString fall back to the plain "F" format.
        /// </summary>
        public int GUI_ScalePrice
        {
            get
            {
                return SecurityInfo == null ? 0 : SecurityInfo.Scale;
            }
        }

        /// <summary>
        /// Price increment for the UI, with 1 as the default while SecurityInfo is missing.
        /// </summary>
        public decimal GUI_StepPrice
        {
            get
            {
                return SecurityInfo == null ? decimal.One : SecurityInfo.StepPrice;
            }
        }

        /// <summary>
        /// Static and shared by all rows; the constructor and every OnSelectedTabChanged overwrite
        /// it with the current tab.
        /// </summary>
        private static TabGroup SelectedTab = null;
        /// <summary>
        /// True when the selected tab is this row's tab group or, for a row with a marker other
        /// than None, when the tab carries the same marker; with no selected tab it is false, so
        /// UpdateMaxBuySell does nothing.
        /// </summary>
        private bool OnActiveTab
        {
            get
            {
                return SelectedTab != null && (SelectedTab.ID == Settings.TabGroupID || (Settings.Marker != MarkerColor.None && SelectedTab.Marker == Settings.Marker));
            }
        }

        public GUIData(Settings_item Settings)
        {
            // IsBond is computed from the class code here and recomputed on re-enable in
            // Settings_item_StatusChanged.
            this.Settings = Settings;
            IsBond = ConnectorHelper.MICEX_BOND_CODES.Contains(Settings.ClassCode);

            // All these events are static or belong to shared singletons; Dispose removes exactly
            // this set of handlers.
            StrategyModule.OnSignalChanged += StrategyModule_OnSignalChanged;

            ConnectorHelper.Connector.OnPrice += Connector_OnPrice;
            ConnectorHelper.Connector.OnParam += Connector_OnParam;
            ConnectorHelper.Connector.OnPositionChanged += Connector_OnPositionChanged;
            ConnectorHelper.Connector.CompleteAdding += Connector_CompleteAdding;
            ConnectorHelper.Connector.TerminalConnectionStateChanged += Connector_TerminalConnectionStateChanged;
            ConnectorHelper.Connector.StateChanged += Connector_StateChanged;
            ConnectorHelper.Connector.OnOrder += Connector_OnOrder;
            ConnectorHelper.Connector.OnStopOrder += Connector_OnStopOrder;
            AlgoOrdersHelper.OnAlgoOrder += AlgoOrdersHelper_OnAlgoOrder;

            Settings_item.StatusChanged += Settings_item_StatusChanged;
            SettingsHelper.OnSelectedSecurityChanged += SettingsHelper_OnSelectedSecurityChanged;
            SettingsFilterTabs.OnSelectedTabChanged += SettingsFilterTabs_OnSelectedTabChanged;

            MainForm.SecuritiesColumnStateChanged += MainForm_SecuritiesColumnStateChanged;

            // Callbacks run on thread-pool threads; the first fires after 500 to 2999 ms and then
            // every second, and with the random starting step of 0 to 30 this spreads the rows'
            // slower refreshes apart in time.
            timer = new System.Threading.Timer(OnTimedEvent, null, 500 + rnd1.Next(0, 2500), 1000);
            step = rnd2.Next(0, 31);
            DGStatusImg = GetStatusImg();

            // Column visibility is read from the current tab at creation; later changes arrive
            // through MainForm_SecuritiesColumnStateChanged. SingleOrDefault throws if a tab holds
            // two columns with the same property name.
            SelectedTab = SettingsFilterTabs.GetSelectedTab();
            if (SelectedTab != null)
            {
                DGMaxBuy_Visible = SelectedTab.Columns.SingleOrDefault(c => c.PropertyName == "Data_DGMaxBuy")?.Visible ?? false;
                DGMaxSell_Visible = SelectedTab.Columns.SingleOrDefault(c => c.PropertyName == "Data_DGMaxSell")?.Visible ?? false;
            }
        }

        /// <summary>
        /// Clears every connection-derived value on the UI thread; when MainForm.Instance is null
        /// nothing is reset. Invoke blocks the calling thread until the delegate has run.
        /// </summary>
        private void ResetFields()
        {
            MainForm.Instance?.Invoke(new Action(() =>
            {
                // Nulling SecurityInfo makes the next timer tick fetch it again through
                // UpdateSecInfo.
                SecurityInfo = null;

                DGSecFinancialResults = decimal.Zero;
                AccFinancialResults = decimal.Zero;
                AccFinancialResultsPercent = decimal.Zero;

                DGMaxBuy = 0;
                DGMaxSell = 0;
                DGOrders = string.Empty;
                DGAlgoOrders = string.Empty;
                DGStopOrders = string.Empty;
                DGTakeOrders = string.Empty;
                DGTimeFrame = string.Empty;

                DGLots = 0;
                DGPosPrice = decimal.Zero;
                DGResultPosPrice = decimal.Zero;
                DGFinResultOfPosition = decimal.Zero;
                DGFinResultOfPositionInTicks = decimal.Zero;
                DGFinResultOfPositionInPercents = decimal.Zero;
                DGPositionValuation = decimal.Zero;

                // The price input is zeroed before its colors are set: its setter recolors the
                // box, and the two lines after it then leave the default window colors in place.
                GUI_PriceInput = decimal.Zero;
                GUI_PriceBackColor = SystemColors.Window;
                GUI_PriceForeColor = SystemColors.WindowText;

                Bid = decimal.Zero;
                Offer = decimal.Zero;

                DGLastPrice = decimal.Zero;
                DGCurrencyID = string.Empty;
                DGLastChange = decimal.Zero;
                DGChange = decimal.Zero;
                DGPriceMin = decimal.Zero;
                DGPriceMax = decimal.Zero;

                DGLotSize = decimal.Zero;
                DGLastLotPrice = decimal.Zero;
                DGEveningSessionAllowed = string.Empty;

                DGSellDepo = decimal.Zero;
                DGBuyDepo = decimal.Zero;
                DGStepPrice = decimal.Zero;

                DGExpirationDate = DateTime.MinValue;
                DGNumContracts = 0;

                DGYield = decimal.Zero;
                DGCouponValue = decimal.Zero;
                DGCouponPeriod = 0;
                DGAccruedInterest = decimal.Zero;
                DGMatDate = DateTime.MinValue;
                DGNextCouponDate = DateTime.MinValue;
                DGDuration = 0;
                DGNominalPrice = 0;
            }));
        }
 
                /// <summary>
                /// Once the connector has finished loading its tables, an enabled row pulls all of
                /// its data at once.
                /// </summary>
                private void Connector_CompleteAdding()
        {
            if (Settings.Status != SecurityStatus.Disabled)
            {
                LoadData();
            }
        }

        /// <summary>
        /// A terminal connection change also triggers a full reload for enabled rows; LoadData
        /// itself checks IsTerminalConnected where it matters.
        /// </summary>
        private void Connector_TerminalConnectionStateChanged()
        {
            if (Settings.Status != SecurityStatus.Disabled)
            {
                LoadData();
            }
        }

        /// <summary>
        /// Only a transition to Disconnected is handled; the values are zeroed and come back
        /// through the CompleteAdding or connection events.
        /// </summary>
        private void Connector_StateChanged(object sender, global::Connector.ConnectorStateChangedEventArgs e)
        {
            switch (e.NewState)
            {
                case global::Connector.ConnectorState.Disconnected:
                    ResetFields();
                    break;
            }
        }

        /// <summary>
        /// StatusChanged is static and fires for every row, so the id check skips events meant for
        /// other rows.
        /// </summary>
        private void Settings_item_StatusChanged(object sender, StatusChangedEventArgs e)
        {
            if (Settings.id != e.Id)
            {
                return;
            }

            // Leaving Disabled reloads everything; entering Disabled clears it. Any other
            // transition, e.g. Active to Error, only swaps the status icon below.
            if (e.OldStatus == SecurityStatus.Disabled)
            {
                IsBond = ConnectorHelper.MICEX_BOND_CODES.Contains(Settings.ClassCode);
                LoadData();
            }
            else if (e.NewStatus == SecurityStatus.Disabled)
            {
                ResetFields();
            }

            DGStatusImg = GetStatusImg();
        }

        /// <summary>
        /// Runs on a thread-pool thread once per second and does nothing unless the connector is
        /// connected, has finished adding and the row is not Disabled.
        /// </summary>
        private void OnTimedEvent(Object state)
        {
            if (ConnectorHelper.Connector.ConnectorState == global::Connector.ConnectorState.Connected
                && ConnectorHelper.Connector.IsCompleteAdding
                && Settings.Status != SecurityStatus.Disabled)
            {
                // Step wraps from 999 to 0, so ticks 999 and 0 both satisfy the multiple-of-3
                // check in a row.
                step++;
                if (step == 1000)
                {
                    step = 0;
                }

                // Cheap when the description is already known, since UpdateSecInfo only queries
                // while SecurityInfo is null.
                UpdateSecInfo();

                // A pending fast request is served on the next multiple of 3 instead of waiting
                // for the 30-step refresh; e.g. from step 31 it runs at 33 rather than 60.
                if (step % 3 == 0 && MaxBuySell_FastUpdate)
                {
                    MaxBuySell_FastUpdate = false;
                    UpdateMaxBuySell();
                }

                // Every third tick refreshes quantities, financial results and position values;
                // e.g. step 30 runs this block, the time-frame check and the max buy/sell refresh.
                if (step % 3 == 0)
                {
                    CalcQuantity();
                    UpdateFinancialResults();
                    UpdatePositionPrice();
                    UpdatePositionResult();
                }

                if(step % 10 == 0)
                {
                    DetectTimeFrame();
                }

                if (step % 30 == 0)
                {
                    UpdateMaxBuySell();
                }
            }
        }

        /// <summary>
        /// Starts true so the first eligible tick computes max buy and sell; column, tab and
        /// selection changes set it again.
        /// </summary>
        private bool MaxBuySell_FastUpdate = true;
        /// <summary>
        /// Only changes of the Displayed state matter; the column's data property name has its
        /// "Data_" prefix stripped before matching. Showing a max column requests a fast
        /// recalculation, hiding it only stops later calculations for that side.
        /// </summary>
        private void MainForm_SecuritiesColumnStateChanged(object sender, DataGridViewColumnStateChangedEventArgs e)
        {
            if (e.StateChanged == DataGridViewElementStates.Displayed)
            {
                string PropertyName = e.Column.DataPropertyName.Replace("Data_", "");
                switch (PropertyName)
                {
                    case "DGMaxBuy":
                        DGMaxBuy_Visible = e.Column.Visible;
                        if(DGMaxBuy_Visible)
                        {
                            MaxBuySell_FastUpdate = true;
                        }
                        break;
                    case "DGMaxSell":
                        DGMaxSell_Visible = e.Column.Visible;
                        if (DGMaxSell_Visible)
                        {
                            MaxBuySell_FastUpdate = true;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Every row receives this event and writes the same tab into the static field; a fast max
        /// buy/sell refresh is only requested while the connector is ready and the row is enabled.
        /// </summary>
        private void SettingsFilterTabs_OnSelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
        {
            SelectedTab = e.Tab;

            if (ConnectorHelper.Connector.ConnectorState == global::Connector.ConnectorState.Connected
                && ConnectorHelper.Connector.IsCompleteAdding
                && Settings.Status != SecurityStatus.Disabled)
            {
                MaxBuySell_FastUpdate = true;
            }            
        }

        /// <summary>
        /// Handled only by the row that was just selected and the one that lost selection; the
        /// latter gets false and returns to computing max values only for visible columns.
        /// </summary>
        private void SettingsHelper_OnSelectedSecurityChanged(object sender, SelectedSecurityChangedEventArgs e)
        {
            if(e.ID == Settings.id || e.PrevID == Settings.id)
            {
                IsSelectedSecurity = e.ID == Settings.id;

                if (IsSelectedSecurity)
                {
                    MaxBuySell_FastUpdate = true;
                }
            }
        }

        /// <summary>
        /// Both results are read on the calling thread and assigned together on the UI thread;
        /// acc_fr is dereferenced there without a null check.
        /// </summary>
        private void UpdateFinancialResults()
        {
            decimal sec_fr = TradeHelper.GetSecurityFinancialResults(Settings);
            StrategyInterface.IAccountFinancialResult acc_fr = TradeHelper.GetAccountFinancialResult(Settings);
            MainForm.Instance?.Invoke(new Action(() =>
            {
                DGSecFinancialResults = sec_fr;
                AccFinancialResults = acc_fr.Currency;
                AccFinancialResultsPercent = acc_fr.Percent;
            }));
        }

        /// <summary>
        /// Maps a strategy signal to an icon and tooltip; the whole decision, including the
        /// position lookup, runs on the UI thread, and signals for other rows are ignored there.
        /// </summary>
        private void StrategyModule_OnSignalChanged(object sender, SignalChangedEventArgs e)
        {
            MainForm.Instance?.Invoke(new Action(() =>
            {
                if (Settings.id == e.Id)
                {
                    Image DGImg = null;
                    string DGToolTip = string.Empty;

                    // Only Active and Error rows show signals; every other status clears the icon
                    // and tooltip.
                    if (Settings.Status == SecurityStatus.Active
                        || Settings.Status == SecurityStatus.Error)
                    {
                        StrategyInterface.IPositionInfo pos = ConnectorHelper.Connector.getPosition(Settings);

                        // Open Buy without a long or both close gives the up icon; e.g. Open Buy,
                        // BlockDeal Buy and a position of 0 give the up-stop icon, while the same
                        // signal with a position of 5 gives the plain up icon.
                        if (e.Signal.Open == StrategyInterface.OpenSignal.Buy
                           && (e.Signal.Close != StrategyInterface.CloseSignal.Long)
                           && (e.Signal.Close != StrategyInterface.CloseSignal.Both))
                        {
                            if (e.BlockDeal == StrategyInterface.OpenSignal.Buy && pos.Quantity == 0)
                            {
                                DGImg = Resources.up_icon_stop_16;
                            }
                            else
                            {
                                DGImg = Resources.up_icon_16;
                            }
                            DGToolTip = "Лонг";
                        }
                        else if (e.Signal.Open == StrategyInterface.OpenSignal.Sell
                           && (e.Signal.Close != StrategyInterface.CloseSignal.Short)
                           && (e.Signal.Close != StrategyInterface.CloseSignal.Both))
                        {
                            if (e.BlockDeal == StrategyInterface.OpenSignal.Sell && pos.Quantity == 0)
                            {
                                DGImg = Resources.down_icon_stop_16;
                            }
                            else
                            {
                                DGImg = Resources.down_icon_16;
                            }
                            DGToolTip = "Шорт";
                        }
                        else if ((e.Signal.Close == StrategyInterface.CloseSignal.Long
                                || e.Signal.Close == StrategyInterface.CloseSignal.Both)
                                && e.Signal.Open != StrategyInterface.OpenSignal.Buy
                                && pos.Quantity > 0)
                        {
                            DGImg = Resources.down_icon_blue_16;
                            DGToolTip = "Закрыть лонг";
                        }
                        else if ((e.Signal.Close == StrategyInterface.CloseSignal.Short
                                || e.Signal.Close == StrategyInterface.CloseSignal.Both)
                                && e.Signal.Open != StrategyInterface.OpenSignal.Sell
                                && pos.Quantity < 0)
                        {
                            DGImg = Resources.up_icon_blue_16;
                            DGToolTip = "Закрыть шорт";
                        }
                        else
                        {
                            DGImg = Resources.empty_16;
                            DGToolTip = string.Empty;
                        }
                    }
                    else
                    {
                        DGImg = Resources.empty_16;
                        DGToolTip = string.Empty;
                    }

                    DGSignalImg = DGImg;
                    DGSignalToolTip = DGToolTip;
                }
            }));
        }

        /// <summary>
        /// Price ticks for other securities, and all ticks while the row is Disabled, are dropped.
        /// </summary>
        private void Connector_OnPrice(StrategyInterface.ILastPriceInfo price)
        {
            if (Settings.Status == SecurityStatus.Disabled)
            {
                return;
            }

            if (Settings.ClassCode == price.ClassCode && Settings.SecCode == price.SecCode)
            {
                UpdateLastPrice(price);
            }
        }

        /// <summary>
        /// Two stages: the typed value is read here on the calling thread, then assigned on the UI
        /// thread. A parameter name with no case leaves value null and nothing is posted.
        /// </summary>
        private void Connector_OnParam(StrategyInterface.IParamInfo param)
        {
            if (Settings.Status == SecurityStatus.Disabled)
            {
                return;
            }

            if (Settings.ClassCode == param.ClassCode && Settings.SecCode == param.SecCode)
            {
                object value = null;
                switch (param.ParamName)
                {
                    case StrategyInterface.SecurityParams.LotSize:
                        value = ConnectorHelper.Connector.getParam<decimal>(Settings.ClassCode, Settings.SecCode, param.ParamName);
                        break;
                    case StrategyInterface.SecurityParams.PriceMin:
                        value = ConnectorHelper.Connector.getParam<decimal>(Settings.ClassCode, Settings.SecCode, param.ParamName);
                        break;
                    case StrategyInterface.SecurityParams.PriceMax:
                        value = ConnectorHelper.Connector.getParam<decimal>(Settings.ClassCode, Settings.SecCode, param.ParamName);
                        break;
                    case StrategyInterface.SecurityParams.LastChange:
                        value = ConnectorHelper.Connector.getParam<decimal>(Settings.ClassCode, Settings.SecCode, param.ParamName);
                        break;
                    case StrategyInterface.SecurityParams.Change:
                        value = ConnectorHelper.Connector.getParam<decimal>(Settings.ClassCode, Settings.SecCode, param.ParamName);
                        break;
                    case StrategyInterface.SecurityParams.ExpirationDate:
                        value = ConnectorHelper.Connector.getParam<DateTime>(Settings.ClassCode, Settings.SecCode, param.ParamName);
                        break;
                    case StrategyInterface.SecurityParams.SellDeposit:
                        value = ConnectorHelper.Connector.getParam<decimal>(Settings.ClassCode, Settings.SecCode, param.ParamName);
                        break;
                    case StrategyInterface.SecurityParams.BuyDeposit:
                        value = ConnectorHelper.Connector.getParam<decimal>(Settings.ClassCode, Settings.SecCode, param.ParamName);
                        break;
                    case StrategyInterface.SecurityParams.StepPrice:
                        value = ConnectorHelper.Connector.getParam<decimal>(Settings.ClassCode, Settings.SecCode, param.ParamName);
                        break;
                    case StrategyInterface.SecurityParams.NumContracts:
                        value = ConnectorHelper.Connector.getParam<long>(Settings.ClassCode, Settings.SecCode, param.ParamName);
                        break;
                    case StrategyInterface.SecurityParams.OpenPosition:
                        value = ConnectorHelper.Connector.getParam<long>(Settings.ClassCode, Settings.SecCode, param.ParamName);
                        break;
                    case StrategyInterface.SecurityParams.CurrencyID:
                        value = ConnectorHelper.Connector.getParam<string>(Settings.ClassCode, Settings.SecCode, param.ParamName);
                        break;
                    case StrategyInterface.SecurityParams.CurrencyMain:
                        value = ConnectorHelper.Connector.getParam<string>(Settings.ClassCode, Settings.SecCode, param.ParamName);
                        break;
                    case StrategyInterface.SecurityParams.EveningSessionAllowed:
                        value = ConnectorHelper.Connector.getParam<bool>(Settings.ClassCode, Settings.SecCode, param.ParamName);
                        break;
                    case StrategyInterface.SecurityParams.Coupon:
                        value = ConnectorHelper.Connector.getParam<decimal>(Settings.ClassCode, Settings.SecCode, param.ParamName);
                        break;
                    case StrategyInterface.SecurityParams.CouponPeriod:
                        value = ConnectorHelper.Connector.getParam<int>(Settings.ClassCode, Settings.SecCode, param.ParamName);
                        break;
                    case StrategyInterface.SecurityParams.AccruedInterest:
                        value = ConnectorHelper.Connector.getParam<decimal>(Settings.ClassCode, Settings.SecCode, param.ParamName);
                        break;
                    case StrategyInterface.SecurityParams.MatDate:
                        value = ConnectorHelper.Connector.getParam<DateTime>(Settings.ClassCode, Settings.SecCode, param.ParamName);
                        break;
                    case StrategyInterface.SecurityParams.CoupondDate:
                        value = ConnectorHelper.Connector.getParam<DateTime>(Settings.ClassCode, Settings.SecCode, param.ParamName);
                        break;
                    case StrategyInterface.SecurityParams.Yield:
                        value = ConnectorHelper.Connector.getParam<decimal>(Settings.ClassCode, Settings.SecCode, param.ParamName);
                        break;
                    case StrategyInterface.SecurityParams.Duration:
                        value = ConnectorHelper.Connector.getParam<long>(Settings.ClassCode, Settings.SecCode, param.ParamName);
                        break;
                }

                // The value is boxed, so each cast below must name the same type that the matching
                // getParam call above used; unboxing to another type, e.g. long into int, throws
                // InvalidCastException.
                if (value != null)
                {
                    MainForm.Instance?.Invoke(new Action(() =>
                    {
                        // Futures-only parameters become zero or MinValue on other exchanges, and
                        // bond-only parameters become zero unless IsBond; e.g. a BuyDeposit update
                        // for a MICEX stock sets DGBuyDepo to 0.
                        bool IsFutures = Settings.Exchange == StrategyInterface.ExchangeType.FORTS;
                        switch (param.ParamName)
                        {
                            case StrategyInterface.SecurityParams.LotSize:
                                DGLotSize = (decimal)value;
                                break;
                            case StrategyInterface.SecurityParams.PriceMin:
                                DGPriceMin = (decimal)value;
                                break;
                            case StrategyInterface.SecurityParams.PriceMax:
                                DGPriceMax = (decimal)value;
                                break;
                            case StrategyInterface.SecurityParams.LastChange:
                                DGLastChange = (decimal)value;
                                break;
                            case StrategyInterface.SecurityParams.Change:
                                DGChange = (decimal)value;
                                break;
                            case StrategyInterface.SecurityParams.ExpirationDate:
                                DGExpirationDate = IsFutures ? (DateTime)value : DateTime.MinValue;
                                break;
                            case StrategyInterface.SecurityParams.SellDeposit:
                                DGSellDepo = IsFutures ? (decimal)value : decimal.Zero;
                                break;
                            case StrategyInterface.SecurityParams.BuyDeposit:
                                DGBuyDepo = IsFutures ? (decimal)value : decimal.Zero;
                                break;
                            case StrategyInterface.SecurityParams.StepPrice:
                                DGStepPrice = IsFutures ? (decimal)value : decimal.Zero;
                                break;
                            case StrategyInterface.SecurityParams.NumContracts:
                                DGNumContracts = IsFutures ? (long)value : 0;
                                break;
                            case StrategyInterface.SecurityParams.OpenPosition:
                                DGOpenIntr = IsFutures ? (long)value : 0;
                                break;
                            // CurrencyID and CurrencyMain both feed the same column, so whichever
                            // update arrives last is shown.
                            case StrategyInterface.SecurityParams.CurrencyID:
                                DGCurrencyID = (string)value;
                                break;
                            case StrategyInterface.SecurityParams.CurrencyMain:
                                DGCurrencyID = (string)value;
                                break;
                            // The evening-session flag is shown as the text "Да" when set and as
                            // an empty cell otherwise.
                            case StrategyInterface.SecurityParams.EveningSessionAllowed:
                                DGEveningSessionAllowed = (bool)value ? "Да" : string.Empty;
                                break;
                            case StrategyInterface.SecurityParams.Coupon:
                                DGCouponValue = IsBond ? (decimal)value : decimal.Zero;
                                break;
                            case StrategyInterface.SecurityParams.CouponPeriod:
                                DGCouponPeriod = IsBond ? (int)value : 0;
                                break;
                            case StrategyInterface.SecurityParams.AccruedInterest:
                                DGAccruedInterest = IsBond ? (decimal)value : decimal.Zero;
                                break;
                            case StrategyInterface.SecurityParams.MatDate:
                                DGMatDate = IsBond ? (DateTime)value : DateTime.MinValue;
                                break;
                            case StrategyInterface.SecurityParams.CoupondDate:
                                DGNextCouponDate = IsBond ? (DateTime)value : DateTime.MinValue;
                                break;
                            case StrategyInterface.SecurityParams.Yield:
                                DGYield = IsBond ? (decimal)value : decimal.Zero;
                                break;
                            case StrategyInterface.SecurityParams.Duration:
                                DGDuration = IsBond ? (long)value : 0;
                                break;
                            case StrategyInterface.SecurityParams.NominalPrice:
                                DGNominalPrice = IsBond ? (long)value : 0;
                                break;
                        }
                    }));
                }
            }
        }

        /// <summary>
        /// A position belongs to this row when account, class and security match; outside FORTS the
        /// client code must match too. The count, price, result and quantities are then refreshed
        /// in that order.
        /// </summary>
        private void Connector_OnPositionChanged(StrategyInterface.IPositionInfo pos)
        {
            if (Settings.Status == SecurityStatus.Disabled)
            {
                return;
            }

            if (Settings.Account == pos.Account && Settings.ClassCode == pos.ClassCode && Settings.SecCode == pos.SecCode)
            {
                if (Settings.Exchange == StrategyInterface.ExchangeType.FORTS
                    || Settings.ClientCode == pos.ClientCode)
                {
                    UpdatePosition(pos);
                    UpdatePositionPrice();
                    UpdatePositionResult();
                    // Passing true makes CalcQuantity recompute both sides without the cached
                    // maximum, since a position change can make the cached max stale.
                    CalcQuantity(true);
                }
            }
        }

        /// <summary>
        /// Same matching rule as for positions; only the first active order is rendered into the
        /// row.
        /// </summary>
        private void Connector_OnOrder(StrategyInterface.IOrder order, bool is_new)
        {
            if (Settings.Status == SecurityStatus.Disabled)
            {
                return;
            }

            if (Settings.Account == order.Account && Settings.ClassCode == order.ClassCode && Settings.SecCode == order.SecCode)
            {
                if (Settings.Exchange == StrategyInterface.ExchangeType.FORTS
                    || Settings.ClientCode == order.ClientCode)
                {
                    UpdateOrders();
                }
            }
        }

        /// <summary>
        /// Same matching rule; any change to a matching stop order redraws both the stop and the
        /// take text.
        /// </summary>
        private void Connector_OnStopOrder(StrategyInterface.IStopOrder order, bool is_new)
        {
            if (Settings.Status == SecurityStatus.Disabled)
            {
                return;
            }

            if (Settings.Account == order.Account && Settings.ClassCode == order.ClassCode && Settings.SecCode == order.SecCode)
            {
                if (Settings.Exchange == StrategyInterface.ExchangeType.FORTS
                    || Settings.ClientCode == order.ClientCode)
                {
                    UpdateStopOrders();
                }
            }
        }

        /// <summary>
        /// Queries the connector only while no description is cached; a null result leaves the
        /// field null so the next timer tick tries again.
        /// </summary>
        private void UpdateSecInfo()
        {
            if (SecurityInfo == null)
            {
                StrategyInterface.ISecurityInfo si = ConnectorHelper.Connector.getSecurityInfo(Settings.ClassCode, Settings.SecCode);
                if (si != null)
                {
                    MainForm.Instance?.Invoke(new Action(() =>
                    {
                        SecurityInfo = si;
                    }));

                }
            }
        }

        private void UpdateOrders()
        {
            string orders = OrdersToString(true);

            MainForm.Instance?.Invoke(new Action(() =>
            {
                DGOrders = orders;
            }));
        }

        /// <summary>
        /// Unlike the order and position handlers, algo orders also require a matching client code
        /// on FORTS.
        /// </summary>
        private void AlgoOrdersHelper_OnAlgoOrder(object sender, AlgoOrderChangedEventArgs e)
        {
            if (e.Order.SecCode == this.Settings.SecCode
                && e.Order.ClassCode == this.Settings.ClassCode
                && e.Order.Account == this.Settings.Account
                && e.Order.ClientCode == this.Settings.ClientCode)
            {
                UpdateAlgoOrders();
            }
        }

        /// <summary>
        /// Shows only the first active algo order's ToString text, or an empty cell when none are
        /// active.
        /// </summary>
        private void UpdateAlgoOrders()
        {
            StrategyInterface.IAlgoOrder[] Orders = AlgoOrdersHelper.GetActiveAlgoOrders(Settings);

            MainForm.Instance?.Invoke(new Action(() =>
            {
                DGAlgoOrders = Orders.Length == 0 ? string.Empty : Orders[0].ToString();
            }));
        }

        /// <summary>
        /// Both texts are built off the UI thread; a TakeProfitAndStopLimit order appears in both
        /// the stop and the take columns.
        /// </summary>
        private void UpdateStopOrders()
        {

            string stop_orders = StopOrderToString(true);
            string take_orders = TakeOrderToString(true);

            MainForm.Instance?.Invoke(new Action(() =>
            {
                DGStopOrders = stop_orders;
                DGTakeOrders = take_orders;
            }));
        }

        /// <summary>
        /// Full refresh after connect, load completion or re-enable. Security info and quotes come
        /// first; setting the fast flag makes the next multiple-of-3 tick compute max buy and sell,
        /// so CalcQuantity here only uses maxima cached before. LoadParams runs last and overwrites
        /// the quote, lot and parameter values.
        /// </summary>
        private void LoadData()
        {
            UpdateSecInfo();
            UpdateLastPrice();
            MaxBuySell_FastUpdate = true;
            CalcQuantity();
            UpdateOrders();
            UpdateStopOrders();
            DetectTimeFrame();
            UpdateFinancialResults();
            UpdatePosition();
            UpdatePositionPrice();
            UpdatePositionResult();
            LoadParams();
        }

        /// <summary>
        /// Maps the strategy's time frame to a short label: 1 to 60 become "M" plus the number (5
        /// gives M5), 120, 240, 1440 and 10080 give H2, H4, D and W, and anything else, e.g. 90 or
        /// 0, or a missing price key, gives an empty label.
        /// </summary>
        private void DetectTimeFrame()
        {
            string TimeFrame = string.Empty;
            if (Settings.StrategyPriceKey != null)
            {
                int TF = TradeHelper.GetTimeFrame((string)Settings.getControlValue(Settings.StrategyPriceKey));
                if (TF > 0)
                {
                    if (TF >= 1 && TF <= 60)
                    {
                        TimeFrame = String.Format("M{0}", TF);
                    }
                    else if (TF == 120)
                    {
                        TimeFrame = "H2";
                    }
                    else if (TF == 240)
                    {
                        TimeFrame = "H4";
                    }
                    else if (TF == 1440)
                    {
                        TimeFrame = "D";
                    }
                    else if (TF == 10080)
                    {
                        TimeFrame = "W";
                    }
                }
            }

            MainForm.Instance?.Invoke(new Action(() =>
            {
                DGTimeFrame = TimeFrame;
            }));
        }

        /// <summary>
        /// With a tick the values come from it; without one, as called from LoadData, they are read
        /// from the connector's parameters. A zero last price falls back to the previous price.
        /// </summary>
        private void UpdateLastPrice(StrategyInterface.ILastPriceInfo price = null)
        {
            decimal LastPrice = (price != null) ? price.LastPrice : ConnectorHelper.Connector.getParam<decimal>(Settings.ClassCode, Settings.SecCode, StrategyInterface.SecurityParams.Last);
            decimal Bid_p = (price != null) ? price.Bid : ConnectorHelper.Connector.getParam<decimal>(Settings.ClassCode, Settings.SecCode, StrategyInterface.SecurityParams.Bid);
            decimal Offer_p = (price != null) ? price.Offer : ConnectorHelper.Connector.getParam<decimal>(Settings.ClassCode, Settings.SecCode, StrategyInterface.SecurityParams.Offer);

            if (LastPrice == decimal.Zero)
            {
                LastPrice = ConnectorHelper.Connector.getParam<decimal>(Settings.ClassCode, Settings.SecCode, StrategyInterface.SecurityParams.PrevPrice);
            }

            MainForm.Instance?.Invoke(new Action(() =>
            {
                DGLastPrice = LastPrice;
                // Uses the lot size already cached on this row; e.g. last 250.5 with lot 10 gives
                // 2505.0, and with no lot size loaded yet it gives 0.
                DGLastLotPrice = Normalize(LastPrice * DGLotSize);
                Bid = Bid_p;
                Offer = Offer_p;
                // Replaces the typed price with the last price when the box is empty or when it is
                // unfocused and was left more than five seconds ago; e.g. left at 12:00:00, a tick
                // at 12:00:03 keeps the typed price and one at 12:00:06 replaces it.
                if (GUI_PriceInput == decimal.Zero || (!GUI_PriceFocused && GUI_PriceFocusLeave.AddSeconds(5) < DateTime.Now)) GUI_PriceInput = LastPrice;
            }));
        }

        /// <summary>
        /// Input at or above the offer gets the sell colors, at or below the bid the buy colors,
        /// anything between the spread colors; e.g. bid 100, offer 101: input 101 is sell, 100.5 is
        /// spread. With both quotes at zero, any non-negative input takes the sell colors.
        /// </summary>
        private void UpdateBackColor()
        {
            MainForm.Instance?.Invoke(new Action(() =>
            {
                if (GUI_PriceInput >= Offer)
                {
                    GUI_PriceBackColor = Properties.Settings.Default.DOMSellBackColor;
                    GUI_PriceForeColor = Properties.Settings.Default.DOMSellTextColor;
                }
                else if (GUI_PriceInput <= Bid)
                {
                    GUI_PriceBackColor = Properties.Settings.Default.DOMBuyBackColor;
                    GUI_PriceForeColor = Properties.Settings.Default.DOMBuyTextColor;
                }
                else
                {
                    GUI_PriceBackColor = Properties.Settings.Default.DOMSpreadBackColor;
                    GUI_PriceForeColor = Properties.Settings.Default.DOMSpreadTextColor;
                }
            }));
        }

        /// <summary>
        /// Runs only for rows on the active tab and only while the terminal is connected; a side
        /// that is neither visible nor selected is skipped and keeps its previous value.
        /// </summary>
        private void UpdateMaxBuySell()
        {
            if (!OnActiveTab)
            {
                return;
            }

            int? MaxBuy = null;
            int? MaxSell = null;
            if (ConnectorHelper.Connector.IsTerminalConnected)
            {
                if (DGMaxBuy_Visible || IsSelectedSecurity)
                {
                    // The buy maximum is evaluated at the current bid and the sell maximum at the
                    // current offer.
                    decimal Bid_p = ConnectorHelper.Connector.getParam<decimal>(Settings.ClassCode, Settings.SecCode, StrategyInterface.SecurityParams.Bid);
                    MaxBuy = ConnectorHelper.Connector.CalcBuySell(Settings, Bid_p, StrategyInterface.Operation.Buy).Quantity;
                }

                if (DGMaxSell_Visible || IsSelectedSecurity)
                {
                    decimal Offer_p = ConnectorHelper.Connector.getParam<decimal>(Settings.ClassCode, Settings.SecCode, StrategyInterface.SecurityParams.Offer);
                    MaxSell = ConnectorHelper.Connector.CalcBuySell(Settings, Offer_p, StrategyInterface.Operation.Sell).Quantity;
                }
            }

            if (MaxBuy.HasValue)
            {
                MainForm.Instance?.Invoke(new Action(() =>
                {
                    DGMaxBuy = MaxBuy.Value;
                }));
            }

            if (MaxSell.HasValue)
            {
                MainForm.Instance?.Invoke(new Action(() =>
                {
                    DGMaxSell = MaxSell.Value;
                }));
            }

        }

        /// <summary>
        /// With CalcMax the quantities are recomputed for both sides with -1 passed instead of the
        /// cached maximum; otherwise a side is recomputed only when its cached maximum is above
        /// zero, e.g. DGMaxBuy 0 leaves GUI_QuantityBuy unchanged.
        /// </summary>
        public void CalcQuantity(bool CalcMax = false)
        {
            MainForm.Instance?.Invoke(new Action(() =>
            {
                if (CalcMax || DGMaxBuy > 0)
                {
                    GUI_QuantityBuy = TradeHelper.CalculateQuantity(Settings, StrategyInterface.Operation.Buy, true, CalcMax ? -1 : DGMaxBuy);
                }

                if (CalcMax || DGMaxSell > 0)
                {
                    GUI_QuantitySell = TradeHelper.CalculateQuantity(Settings, StrategyInterface.Operation.Sell, true, CalcMax ? -1 : DGMaxSell);
                }
            }));
        }

        /// <summary>
        /// Uses the position from the event when given, otherwise asks the connector; when the
        /// terminal is down or the row is Disabled, zero lots are shown.
        /// </summary>
        private void UpdatePosition(StrategyInterface.IPositionInfo pos = null)
        {
            int Lots = 0;
            if (ConnectorHelper.Connector.IsTerminalConnected && Settings.Status != SecurityStatus.Disabled)
            {
                if (pos == null)
                {
                    pos = ConnectorHelper.Connector.getPosition(Settings);
                }

                Lots = pos.Quantity;
            }

            MainForm.Instance?.Invoke(new Action(() =>
            {
                DGLots = Lots;
            }));
        }

        /// <summary>
        /// Both prices stay zero unless the terminal is connected, the position is open and the row
        /// is enabled; the position is fetched again here even when an event just delivered it.
        /// </summary>
        private void UpdatePositionPrice()
        {
            decimal PosPrice = decimal.Zero;
            decimal ResultPosPrice = decimal.Zero;
            if (ConnectorHelper.Connector.IsTerminalConnected 
                && ConnectorHelper.Connector.getPosition(Settings).Quantity != 0
                && Settings.Status != SecurityStatus.Disabled)
            {
                PosPrice = TradeHelper.GetEffectivePricePosition(Settings);
                ResultPosPrice = TradeHelper.GetAveragePositionPrice(Settings);
            }

            MainForm.Instance?.Invoke(new Action(() =>
            {
                DGPosPrice = PosPrice;
                DGResultPosPrice = ResultPosPrice;
            }));
        }

        /// <summary>
        /// Same guard as UpdatePositionPrice; a flat position shows zero result in currency, ticks
        /// and percent and zero valuation.
        /// </summary>
        private void UpdatePositionResult()
        {
            decimal FinResultOfPosition = decimal.Zero;
            decimal FinResultOfPositionInTicks = decimal.Zero;
            decimal FinResultOfPositionInPercents = decimal.Zero;
            decimal PositionValuation = decimal.Zero;
            if (ConnectorHelper.Connector.IsTerminalConnected
                && ConnectorHelper.Connector.getPosition(Settings).Quantity != 0
                && Settings.Status != SecurityStatus.Disabled)
            {
                StrategyInterface.IPositionFinancialResult PosFinResult = TradeHelper.GetPositionFinancialResult(Settings);
                FinResultOfPosition = PosFinResult.Currency;
                FinResultOfPositionInTicks = PosFinResult.Ticks;
                FinResultOfPositionInPercents = PosFinResult.Percent;
                PositionValuation = TradeHelper.PositionValuation(Settings);
            }

            MainForm.Instance?.Invoke(new Action(() =>
            {
                DGFinResultOfPosition = FinResultOfPosition;
                DGFinResultOfPositionInTicks = FinResultOfPositionInTicks;
                DGFinResultOfPositionInPercents = FinResultOfPositionInPercents;
                DGPositionValuation = PositionValuation;
            }));
        }

        /// <summary>
        /// Reads all parameters off the UI thread and assigns them in one delegate; nothing happens
        /// while the terminal is disconnected. Futures-only and bond-only values are read only when
        /// they apply and are otherwise zero or MinValue.
        /// </summary>
        private void LoadParams()
        {
            if (ConnectorHelper.Connector.IsTerminalConnected)
            {
                bool IsFutures = Settings.Exchange == StrategyInterface.ExchangeType.FORTS;

                decimal Bid_p = ConnectorHelper.Connector.getParam<decimal>(Settings.ClassCode, Settings.SecCode, StrategyInterface.SecurityParams.Bid);
                decimal Offer_p = ConnectorHelper.Connector.getParam<decimal>(Settings.ClassCode, Settings.SecCode, StrategyInterface.SecurityParams.Offer);

                decimal LastPrice = ConnectorHelper.Connector.getParam<decimal>(Settings.ClassCode, Settings.SecCode, StrategyInterface.SecurityParams.Last);
                if(LastPrice == decimal.Zero)
                {
                    LastPrice = ConnectorHelper.Connector.getParam<decimal>(Settings.ClassCode, Settings.SecCode, StrategyInterface.SecurityParams.PrevPrice);
                }

                decimal LotSize = ConnectorHelper.Connector.getParam<decimal>(Settings.ClassCode, Settings.SecCode, StrategyInterface.SecurityParams.LotSize);
                decimal PriceMin = ConnectorHelper.Connector.getParam<decimal>(Settings.ClassCode, Settings.SecCode, StrategyInterface.SecurityParams.PriceMin);
                decimal PriceMax = ConnectorHelper.Connector.getParam<decimal>(Settings.ClassCode, Settings.SecCode, StrategyInterface.SecurityParams.PriceMax);
                decimal LastChange = ConnectorHelper.Connector.getParam<decimal>(Settings.ClassCode, Settings.SecCode, StrategyInterface.SecurityParams.LastChange);
                decimal Change = ConnectorHelper.Connector.getParam<decimal>(Settings.ClassCode, Settings.SecCode, StrategyInterface.SecurityParams.Change);

                DateTime ExpirationDate = IsFutures ? ConnectorHelper.Connector.getParam<DateTime>(Settings.ClassCode, Settings.SecCode, StrategyInterface.SecurityParams.ExpirationDate) : DateTime.MinValue;
                decimal SellDepo = IsFutures ? ConnectorHelper.Connector.getParam<decimal>(Settings.ClassCode, Settings.SecCode, StrategyInterface.SecurityParams.SellDeposit) : decimal.Zero;
                decimal BuyDepo = IsFutures ? ConnectorHelper.Connector.getParam<decimal>(Settings.ClassCode, Settings.SecCode, StrategyInterface.SecurityParams.BuyDeposit) : decimal.Zero;
                decimal StepPrice = IsFutures ? ConnectorHelper.Connector.getParam<decimal>(Settings.ClassCode, Settings.SecCode, StrategyInterface.SecurityParams.StepPrice) : decimal.Zero;
                long NumContracts = IsFutures ? ConnectorHelper.Connector.getParam<long>(Settings.ClassCode, Settings.SecCode, StrategyInterface.SecurityParams.NumContracts) : 0;
                long OpenIntr = IsFutures ? ConnectorHelper.Connector.getParam<long>(Settings.ClassCode, Settings.SecCode, StrategyInterface.SecurityParams.OpenPosition) : 0;
                // Futures take their currency from CurrencyID, everything else from CurrencyMain,
                // matching the two OnParam cases that feed the same column.
                string CurrencyID = IsFutures ? ConnectorHelper.Connector.getParam<string>(Settings.ClassCode, Settings.SecCode, StrategyInterface.SecurityParams.CurrencyID) : ConnectorHelper.Connector.getParam<string>(Settings.ClassCode, Settings.SecCode, StrategyInterface.SecurityParams.CurrencyMain);
                bool EveningSessionAllowed = ConnectorHelper.Connector.getParam<bool>(Settings.ClassCode, Settings.SecCode, StrategyInterface.SecurityParams.EveningSessionAllowed);

                decimal CouponValue = IsBond ? ConnectorHelper.Connector.getParam<decimal>(Settings.ClassCode, Settings.SecCode, StrategyInterface.SecurityParams.Coupon) : decimal.Zero;
                int CouponPeriod = IsBond ? ConnectorHelper.Connector.getParam<int>(Settings.ClassCode, Settings.SecCode, StrategyInterface.SecurityParams.CouponPeriod) : 0;
                decimal AccruedInterest = IsBond ? ConnectorHelper.Connector.getParam<decimal>(Settings.ClassCode, Settings.SecCode, StrategyInterface.SecurityParams.AccruedInterest) : decimal.Zero;
                DateTime MatDate = IsBond ? ConnectorHelper.Connector.getParam<DateTime>(Settings.ClassCode, Settings.SecCode, StrategyInterface.SecurityParams.MatDate) : DateTime.MinValue;
                DateTime NextCouponDate = IsBond ? ConnectorHelper.Connector.getParam<DateTime>(Settings.ClassCode, Settings.SecCode, StrategyInterface.SecurityParams.CoupondDate) : DateTime.MinValue;
                decimal Yield = IsBond ? ConnectorHelper.Connector.getParam<decimal>(Settings.ClassCode, Settings.SecCode, StrategyInterface.SecurityParams.Yield) : decimal.Zero;
                long Duration = IsBond ? ConnectorHelper.Connector.getParam<long>(Settings.ClassCode, Settings.SecCode, StrategyInterface.SecurityParams.Duration) : 0;
                long NominalPrice = IsBond ? ConnectorHelper.Connector.getParam<long>(Settings.ClassCode, Settings.SecCode, StrategyInterface.SecurityParams.NominalPrice) : 0;

                MainForm.Instance?.Invoke(new Action(() =>
                {
                    // Unlike UpdateLastPrice, this path does not touch GUI_PriceInput, so the box
                    // is only recolored on its next input change.
                    Bid = Bid_p;
                    Offer = Offer_p;

                    DGLastPrice = LastPrice;
                    DGLotSize = LotSize;
                    DGPriceMin = PriceMin;
                    DGPriceMax = PriceMax;
                    DGLastChange = LastChange;
                    DGChange = Change;

                    DGExpirationDate = ExpirationDate;
                    DGSellDepo = SellDepo;
                    DGBuyDepo = BuyDepo;
                    DGStepPrice = StepPrice;
                    DGNumContracts = NumContracts;
                    DGOpenIntr = OpenIntr;
                    DGCurrencyID = CurrencyID;
                    DGEveningSessionAllowed = EveningSessionAllowed ? "Да" : string.Empty;

                    // Must follow the DGLastPrice and DGLotSize assignments above, since it reads
                    // them back; only MICEX and FORTS_CURRENCY rows get a lot price, others get
                    // zero.
                    DGLastLotPrice = (Settings.Exchange == StrategyInterface.ExchangeType.MICEX || Settings.Exchange == StrategyInterface.ExchangeType.FORTS_CURRENCY) ? Normalize(DGLastPrice * DGLotSize) : decimal.Zero;

                    DGCouponValue = CouponValue;
                    DGCouponPeriod = CouponPeriod;
                    DGAccruedInterest = AccruedInterest;
                    DGMatDate = MatDate;
                    DGNextCouponDate = NextCouponDate;
                    DGYield = Yield;
                    DGDuration = Duration;
                    DGNominalPrice = NominalPrice;
                }));
            }
        }

        /// <summary>
        /// Maps the row status to its status icon; Error and ConnectionError share the red one, and
        /// any status not listed yields null.
        /// </summary>
        private Image GetStatusImg()
        {
            Image DGImg = null;
            switch (Settings.Status)
            {
                case SecurityStatus.Active:
                    DGImg = Resources.button_blank_green_10;
                    break;
                case SecurityStatus.Disabled:
                    DGImg = Resources.button_blank_gray_10;
                    break;
                case SecurityStatus.NoActiveSession:
                    DGImg = Resources.button_blank_blue_10;
                    break;
                case SecurityStatus.StoppedByRiskManagement:
                    DGImg = Resources.button_delete_10;
                    break;
                case SecurityStatus.Error:
                    DGImg = Resources.button_blank_red_10;
                    break;
                case SecurityStatus.ConnectionError:
                    DGImg = Resources.button_blank_red_10;
                    break;
            }

            return DGImg;
        }

        /// <summary>
        /// Formats with the security's scale when known, e.g. scale 2 turns 123.4 into "123.40";
        /// otherwise plain "F" uses the current culture's default number of decimals.
        /// </summary>
        private string PriceToString(decimal value)
        {
            return (SecurityInfo != null && GUI_ScalePrice > 0) ? value.ToString("F" + GUI_ScalePrice) : value.ToString("F");
        }

        /// <summary>
        /// The divisor equals one, so the value is unchanged; only the decimal's stored scale can
        /// differ, which changes how many trailing zeros ToString prints.
        /// </summary>
        private decimal Normalize(decimal value)
        {
            return value / 1.0000000000000000000000000000m;
        }

        /// <summary>
        /// Builds "B" or "S", the price and the remaining balance for each active order; with first
        /// only the first entry is returned without a newline, otherwise every entry, the last
        /// included, ends with "\n", e.g. "B 100.00 (5)\nS 101.00 (3)\n". Disabled rows and a
        /// connector that is not ready give an empty string.
        /// </summary>
        public string OrdersToString(bool first)
        {
            string orders = string.Empty;
            if (Settings.Status != SecurityStatus.Disabled)
            {
                if (ConnectorHelper.Connector.ConnectorState == global::Connector.ConnectorState.Connected
                    && ConnectorHelper.Connector.IsCompleteAdding)
                {
                    var Orders = ConnectorHelper.Connector.getActiveOrders(Settings);
                    if (Orders.Count() > 0)
                    {
                        foreach (var order in Orders)
                        {
                            orders += string.Format("{0} {1} ({2})", order.Operation == StrategyInterface.Operation.Buy ? "B" : "S", PriceToString(order.Price), order.Balance);
                            if (first)
                            {
                                break;
                            }

                            orders += "\n";
                        }
                    }
                }
            }

            return orders;
        }

        /// <summary>
        /// Same layout as OrdersToString for stop-limit, take-profit-and-stop-limit and
        /// trailing-stop orders, showing the stop price and the order quantity.
        /// </summary>
        public string StopOrderToString(bool first)
        {
            string orders = string.Empty;
            if (Settings.Status != SecurityStatus.Disabled)
            {
                if (ConnectorHelper.Connector.ConnectorState == global::Connector.ConnectorState.Connected
                    && ConnectorHelper.Connector.IsCompleteAdding)
                {
                    var Orders = ConnectorHelper.Connector.getActiveStopOrders(Settings).Where(a => a.StopOrderType == StrategyInterface.StopOrderType.StopLimit
                        || a.StopOrderType == StrategyInterface.StopOrderType.TakeProfitAndStopLimit
                        || a.StopOrderType == StrategyInterface.StopOrderType.TrailingStop).ToArray();
                    if (Orders.Count() > 0)
                    {
                        foreach (var order in Orders)
                        {
                            orders += string.Format("{0} {1} ({2})", order.Operation == StrategyInterface.Operation.Buy ? "B" : "S", PriceToString(order.StopPrice), order.Quantity);

                            if (first)
                            {
                                break;
                            }

                            orders += "\n";
                        }
                    }
                }
            }

            return orders;
        }

        /// <summary>
        /// Same layout for take-profit and take-profit-and-stop-limit orders, showing the take
        /// price and quantity.
        /// </summary>
        public string TakeOrderToString(bool first)
        {
            string orders = string.Empty;
            if (Settings.Status != SecurityStatus.Disabled)
            {
                if (ConnectorHelper.Connector.ConnectorState == global::Connector.ConnectorState.Connected
                    && ConnectorHelper.Connector.IsCompleteAdding)
                {
                    var Orders = ConnectorHelper.Connector.getActiveStopOrders(Settings).Where(a => a.StopOrderType == StrategyInterface.StopOrderType.TakeProfit
                    || a.StopOrderType == StrategyInterface.StopOrderType.TakeProfitAndStopLimit).ToArray();
                    if (Orders.Count() > 0)
                    {
                        foreach (var order in Orders)
                        {
                            orders += string.Format("{0} {1} ({2})", order.Operation == StrategyInterface.Operation.Buy ? "B" : "S", PriceToString(order.TakePrice), order.Quantity);

                            if (first)
                            {
                                break;
                            }

                            orders += "\n";
                        }
                    }
                }
            }

            return orders;
        }

        /// <summary>
        /// Removes the same handlers the constructor added, then stops the timer; a tick already
        /// running on a pool thread may still finish after this returns.
        /// </summary>
        public void Dispose()
        {
            StrategyModule.OnSignalChanged -= StrategyModule_OnSignalChanged;

            ConnectorHelper.Connector.OnPrice -= Connector_OnPrice;
            ConnectorHelper.Connector.OnParam -= Connector_OnParam;
            ConnectorHelper.Connector.OnPositionChanged -= Connector_OnPositionChanged;
            ConnectorHelper.Connector.CompleteAdding -= Connector_CompleteAdding;
            ConnectorHelper.Connector.TerminalConnectionStateChanged -= Connector_TerminalConnectionStateChanged;
            ConnectorHelper.Connector.StateChanged -= Connector_StateChanged;
            ConnectorHelper.Connector.OnOrder -= Connector_OnOrder;
            ConnectorHelper.Connector.OnStopOrder -= Connector_OnStopOrder;
            AlgoOrdersHelper.OnAlgoOrder -= AlgoOrdersHelper_OnAlgoOrder;

            Settings_item.StatusChanged -= Settings_item_StatusChanged;
            SettingsHelper.OnSelectedSecurityChanged -= SettingsHelper_OnSelectedSecurityChanged;
            SettingsFilterTabs.OnSelectedTabChanged -= SettingsFilterTabs_OnSelectedTabChanged;

            MainForm.SecuritiesColumnStateChanged -= MainForm_SecuritiesColumnStateChanged;

            timer.Dispose();
        }

    }
}
