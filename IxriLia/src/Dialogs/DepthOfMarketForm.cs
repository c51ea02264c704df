/*
 * Shows a live depth-of-market ladder for the instrument that is current in a shared
 * BindingSource, and turns grid clicks and toolbar buttons into orders, stop orders and
 * cancellations. Connector events (quotes, orders, stop orders, connection state) pass through
 * this form's own Invoke overloads and feed PrepareData. PrepareData builds buy-side and sell-side
 * DGV_Row lists from the level-2 quote, the position prices and the cached own orders and stop
 * orders. DataUpdate copies those lists into the fixed-size Rows list bound to the grid, resetting
 * only rows that changed, and CellFormatting colours cells from the CellStyles cache. Application
 * settings changes rebuild columns, row count, styles or window mode; a user close only hides the
 * form, and any other close saves layout and detaches the handlers the constructor attached.
 */
using IxriLia.Components.Log;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ISecurityInfo = StrategyInterface.ISecurityInfo;
using Operation = StrategyInterface.Operation;
using System.ComponentModel;

namespace IxriLia.Dialogs
{
    /// <summary>
    /// Стакан котировок
    /// </summary>
    public partial class DepthOfMarketForm : Form
    {
        /// <summary>
        /// Тип строки таблицы
        /// </summary>
        public enum RowType
        {
            /// <summary>
            /// Строка покупок
            /// </summary>
            Buy = 0,
            /// <summary>
            /// Строка продаж
            /// </summary>
            Sell = 1,
            /// <summary>
            /// Строка спрэда
            /// </summary>
            Spread = 2,
            /// <summary>
            /// Неизвестный тип строки
            /// </summary>
            Unknown = 3
        }

        /// <summary>
        /// Строка таблицы
        /// </summary>
        public class DGV_Row
        {
            /// <summary>
            /// Сумма объемов лучшей продажи
            /// </summary>
            public decimal TOTAL_SELL_VOLUME { get; set; }
            /// <summary>
            /// Собственный объем продажи
            /// </summary>
            public decimal OWN_SELL_VOLUME { get; set; }
            /// <summary>
            /// Объем для продажи
            /// </summary>
            public decimal SELL_VOLUME { get; set; }
            /// <summary>
            /// Цена строки для таблицы
            /// </summary>
            public decimal PRICE { get; set; }

            /// <summary>
            /// Buy and sell sides are kept in separate fields so view mode 1 can show them in their
            /// own columns. PrepareData fills only one side per row, so the combined getters below
            /// equal that side's value.
            /// </summary>
            public decimal BUY_VOLUME { get; set; }
            public decimal OWN_BUY_VOLUME { get; set; }
            public decimal TOTAL_BUY_VOLUME { get; set; }
            /// <summary>
            /// Signed stop-order quantity at this price: positive for buy stops, negative for sell
            /// stops (see PrepareData). The column format "#;#; " prints the magnitude without a
            /// sign and a blank for zero.
            /// </summary>
            public decimal STOP_VOLUME { get; set; }
            /// <summary>
            /// Read-only sums used by the combined view mode 0 columns. Example: SELL_VOLUME 0 and
            /// BUY_VOLUME 15 give VOLUME 15; they also drive the running totals and large-order
            /// colouring.
            /// </summary>
            public decimal VOLUME { get { return SELL_VOLUME + BUY_VOLUME; } }
            public decimal OWN_VOLUME { get { return OWN_SELL_VOLUME + OWN_BUY_VOLUME; } }
            public decimal TOTAL_VOLUME { get { return TOTAL_SELL_VOLUME + TOTAL_BUY_VOLUME; } }
            /// <summary>
            /// Является ли цена средней позиции
            /// </summary>

            public bool IS_AV_POS_PRICE { get; set; }
            /// <summary>
            /// Marks the row at the effective position price, rounded down to the price step in
            /// PrepareData; CellFormatting gives such a price cell the AverageWeightedPrice style.
            /// </summary>
            public bool IS_AW_PRICE { get; set; }
            /// <summary>
            /// Тип строки
            /// </summary>
            public RowType ROW_TYPE { get; set; }

            /// <summary>
            /// An empty row: all zeros, Unknown type, no marks. ChangeNumberOfRows fills Rows with
            /// these, and DataUpdate treats exactly this state as already cleared.
            /// </summary>
            public DGV_Row()
                : this(0, 0, 0, 0, 0, 0, 0, 0, RowType.Unknown, false, false)
            {
            }

            /// <summary>
            /// Positional order is total sell, own sell, sell, price, buy, own buy, total buy,
            /// stop, then type and the two marks. Every call in PrepareData depends on this order;
            /// swapping two arguments silently moves a quantity into the wrong column.
            /// </summary>
            public DGV_Row(decimal TOTAL_SELL_VOLUME, decimal OWN_SELL_VOLUME, decimal SELL_VOLUME, decimal PRICE, decimal BUY_VOLUME, decimal OWN_BUY_VOLUME, decimal TOTAL_BUY_VOLUME, decimal STOP_VOLUME, RowType ROW_TYPE, bool IsAvPos = false, bool IsAwPrice = false)
            {
                this.TOTAL_SELL_VOLUME = TOTAL_SELL_VOLUME;
                this.OWN_SELL_VOLUME = OWN_SELL_VOLUME;
                this.SELL_VOLUME = SELL_VOLUME;
                this.PRICE = PRICE;
                this.BUY_VOLUME = BUY_VOLUME;
                this.OWN_BUY_VOLUME = OWN_BUY_VOLUME;
                this.TOTAL_BUY_VOLUME = TOTAL_BUY_VOLUME;
                this.STOP_VOLUME = STOP_VOLUME;
                this.ROW_TYPE = ROW_TYPE;
                this.IS_AV_POS_PRICE = IsAvPos;
                this.IS_AW_PRICE = IsAwPrice;
            }

            /// <summary>
            /// Очистка строки
            /// </summary>
            public void Clear()
            {
                // Returns the row to the same state as the parameterless constructor. DataUpdate's
                // "is the row already empty" tests compare against these exact values, so a new
                // field must be reset here and checked there too.
                TOTAL_SELL_VOLUME = 0;
                OWN_SELL_VOLUME = 0;
                SELL_VOLUME = 0;
                PRICE = 0;
                BUY_VOLUME = 0;
                OWN_BUY_VOLUME = 0;
                TOTAL_BUY_VOLUME = 0;
                STOP_VOLUME = 0;
                ROW_TYPE = RowType.Unknown;
                IS_AV_POS_PRICE = false;
                IS_AW_PRICE = false;
            }
        }

        /// <summary>
        /// Группировка заявок в стакане для более ясного их восприятия
        /// </summary>
        public struct GroupOrderInfo
        {
            /// <summary>
            /// Количество объединенных заявок
            /// </summary>
            public readonly int Quantity;
            /// <summary>
            /// Цена для объединения заявок
            /// </summary>
            public readonly decimal Price;
            /// <summary>
            /// Тип операции объединенных заявок
            /// </summary>
            public readonly Operation Otype;

            #region CONSTRUCTOR

            /// <summary>
            /// Структура для хранения информации об группе заявок в стакане
            /// </summary>
            /// <param name="quantity">Количество объединенных заявок</param>
            /// <param name="price">Цена для объединения заявок</param>
            /// <param name="otype">Тип операции объединенных заявок</param>
            public GroupOrderInfo(int quantity, decimal price, Operation otype)
            {
                Quantity = quantity;
                Price = price;
                Otype = otype;
            }

            #endregion
        }

        /// <summary>
        /// Current instrument settings, taken from BSource.Current and replaced whenever the
        /// binding source position changes. Null when the source has no current item, which is why
        /// almost every handler checks it first.
        /// </summary>
        private Settings_item S;
        /// <summary>
        /// Security info for S from the connector; StepPrice and Scale drive price rounding and
        /// formatting. It may stay null until the connector has it, and UpdateTimer_Tick retries
        /// the lookup.
        /// </summary>
        private ISecurityInfo SInfo;
        /// <summary>
        /// External binding source shared with the caller; controls on this form bind to properties
        /// of its current Settings_item.
        /// </summary>
        private BindingSource BSource;
        /// <summary>
        /// Fixed set of row objects bound to the grid, sized to DOMRowsNum. Rows are mutated in
        /// place and announced with ResetItem instead of being replaced, so the grid keeps its row
        /// count and scroll position while quotes stream in.
        /// </summary>
        private BindingList<DGV_Row> Rows = new BindingList<DGV_Row>();
        /// <summary>
        /// Every column the designer created, captured once. SetColumnsViewMode clears the grid's
        /// columns and re-adds a subset, so without this list the columns of the other view mode
        /// would be lost.
        /// </summary>
        private List<DataGridViewColumn> Columns = new List<DataGridViewColumn>();

        private MainForm MForm;
        /// <summary>
        /// Created in Load, not in the constructor. SetWindowPostionParams dereferences it, so that
        /// method must not run before Load.
        /// </summary>
        private Dialogs.Components.Anchor2Form AnchorForm;
        /// <summary>
        /// Snapshot of the instrument's active orders, replaced wholesale by UpdateActiveOrders and
        /// read by PrepareData to fill the own-volume columns.
        /// </summary>
        private List<StrategyInterface.IOrder> ActiveOrders = new List<StrategyInterface.IOrder>();
        /// <summary>
        /// Snapshot of active stop orders, replaced by UpdateActiveStopOrders and read by
        /// PrepareData to fill STOP_VOLUME.
        /// </summary>
        private List<StrategyInterface.IStopOrder> ActiveStopOrders = new List<StrategyInterface.IStopOrder>();
        /// <summary>
        /// Named style cache read by CellFormatting with the keys Default, ClickedCell, DefBuy,
        /// DefSell, DefSpread, LargeBuy, LargeSell, AverageWeightedPrice and AveragePositionPrice.
        /// A missing key would throw during painting, so SetCellStyles runs in the constructor
        /// before rows are bound.
        /// </summary>
        private Dictionary<string, DataGridViewCellStyle> CellStyles = new Dictionary<string, DataGridViewCellStyle>();
        /// <summary>
        /// Saves and restores the grid's column order and widths as a StringCollection; disposed
        /// together with the form in Dispose.
        /// </summary>
        private DataGridViewColumnSelector DGVColumnSelector;

        /// <summary>
        /// Price of the first click in the two-click Shift take-profit and stop-limit gesture; 0
        /// means no first click is pending. CellFormatting highlights the empty stop cell at this
        /// price, and releasing Shift resets it.
        /// </summary>
        private decimal DownStopLimitPrice = 0;
        /// <summary>
        /// Price of the most recently clicked cell, shown in the ClickedCell style until
        /// UpdateTimer_Tick clears it; 0 means nothing is highlighted.
        /// </summary>
        private decimal CellClickPrice = 0;
        /// <summary>
        /// Data property of the clicked column, so only the cell in that column at CellClickPrice
        /// is highlighted, not the whole row.
        /// </summary>
        private string CellClickColl = string.Empty;
        private DateTime CellClickTime = DateTime.Now;

        /// <summary>
        /// Modifier state is tracked from both this form's and the main form's key events and read
        /// by the click and refresh logic.
        /// </summary>
        private bool _AltKeyIsDown;
        private bool _ControlKeyIsDown;
        private bool _ShiftKeyIsDown;
        /// <summary>
        /// Only stores the value; CellMouseDown reads it to shift order prices by DOMOrderOffset
        /// price steps.
        /// </summary>
        private bool AltKeyIsDown { get => _AltKeyIsDown; set { if (_AltKeyIsDown != value) { _AltKeyIsDown = value; } } }
        /// <summary>
        /// While Control is held, DataUpdate switches from the sliding ladder to a frozen tick
        /// view, RowPostPaint hides the middle line and PrepareData skips own-order trimming.
        /// </summary>
        private bool ControlKeyIsDown
        {
            get => _ControlKeyIsDown;
            set
            {
                // KeyDown repeats while a key is held, so the change check keeps auto-repeat from
                // refreshing the grid over and over.
                if (_ControlKeyIsDown != value)
                {
                    _ControlKeyIsDown = value;
                    // Only release redraws from the current quote, returning to the sliding
                    // layout; on press the rows keep their prices, which the tick view then
                    // reuses.
                    if (!value)
                    {
                        Refresh_DOM();
                    }
                    // Repaints the grid so the middle border line appears or disappears with the
                    // new state.
                    DOM_DataGridView.Refresh();
                }
            }
        }
        /// <summary>
        /// No change check here, so every Shift release cancels a pending first click of the
        /// take-profit gesture.
        /// </summary>
        private bool ShiftKeyIsDown
        {
            get => _ShiftKeyIsDown;
            set
            {
                _ShiftKeyIsDown = value;
                if (!value)
                {
                    DownStopLimitPrice = 0;
                    // Raises a list change for the binding source's current item so the grid can
                    // drop the pending-price highlight.
                    DGV_BindingSource.ResetCurrentItem();
                }
            }
        }

        /// <summary>
        /// Controls and columns created by InitializeComponent; the columns are named after their
        /// data properties and are also collected in Columns.
        /// </summary>
        private BindingSource DGV_BindingSource;
        private DataGridView DOM_DataGridView;
        private NumericUpDown QuantityNumericUpDown;
        private Button ReverseButton;
        private Button CloseAllButton;
        private Button SellKillButton;
        private Label QuantityLabel;
        private Button BuyButton;
        private Button SellButton;
        private Label PriceLabel;
        private NumericUpDown PriceNumericUpDown;
        private Button MarketBuyButton;
        private Button MarketSellButton;
        private Button BuyKillButton;
        private Button KillAllButton;
        private Button KillStopButton;
        private Button TakeSpreadButton;
        private Button ConfigButton;
        private Panel PricePanel;
        private Panel QuantityPanel;
        private Panel SpreadPanel;
        private Label SpreadLabel;
        private DataGridViewTextBoxColumn tOTALSELLVOLUMEDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn oWNSELLVOLUMEDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn sELLVOLUMEDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn pRICEDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn bUYVOLUMEDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn oWNBUYVOLUMEDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn tOTALBUYVOLUMEDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn TOTAL_VOLUME;
        private DataGridViewTextBoxColumn VOLUME;
        private DataGridViewTextBoxColumn OWN_VOLUME;
        private DataGridViewTextBoxColumn STOP_VOLUME;
        private DataGridViewTextBoxColumn ROW_TYPE;

        /// <summary>
        /// Флоу лайаут
        /// </summary>
        internal FlowLayoutPanel ToolsFlowLayoutPanel;
        private Button KillAllOrdersButton;
        private Button FrontBuyButton;
        private Button FrontSellButton;
        private Button KillAlgoOrdersButton;
        private Button AddOrderButton;
        private Button AddStopOrderButton;
        private Panel VolumePanel;
        private Label VolumeLabel;
        private Controls.AdvanceTextBox VolumeTextBox;
        private Controls.AdvanceTextBox SpreadTextBox;
        private Panel ResultPositionPanel;
        private Controls.AdvanceTextBox ResultPositionTextBox;
        private Label ResultPositionLabel;
        private Panel ResultPositionCurrencyPanel;
        private Controls.AdvanceTextBox ResultPositionCurrencyTextBox;
        private Label ResultPositionCurrencyLabel;
        /// <summary>
        /// Ticks every 250 ms from the start; it expires the click highlight and retries the
        /// security info lookup.
        /// </summary>
        private Timer UpdateTimer;
        private Panel AvWeightedPricePanel;
        private Controls.AdvanceTextBox EffectivePositionPriceTextBox;
        private Label EffectivePositionPriceLabel;
        private Panel AvPositionPricePanel;
        private Controls.AdvanceTextBox AvPositionPriceTextBox;
        private Label AvPositionPriceLabel;
        private Panel BOCoefficientPanel;
        private Controls.AdvanceTextBox BOCoefficientTextBox;
        private Label BOCoefficientLabel;
        /// <summary>
        /// Set at the end of a non-user close. From then on both Invoke overloads drop their
        /// delegates, so connector callbacks that arrive late do not touch controls being disposed.
        /// </summary>
        private bool FormIsClosing = false;

        /// <summary>
        /// Setup order matters: InitializeComponent creates the columns, they are captured, the
        /// column selector is made, then the view mode is applied, styles are cached and finally
        /// Rows is bound. Rows stays empty until Load calls ChangeNumberOfRows.
        /// </summary>
        public DepthOfMarketForm(MainForm MForm, BindingSource BS)
        {
            this.MForm = MForm;
            this.BSource = BS;

            // Taskbar and minimize settings depend on separate-window mode; SetWindowPostionParams
            // applies them again once Load runs.
            this.ShowInTaskbar = Properties.Settings.Default.DOMSeparateWindow;
            this.MinimizeBox = Properties.Settings.Default.DOMSeparateWindow;

            // The cast requires the current item to be a Settings_item or null; any other type
            // throws InvalidCastException here.
            this.S = (Settings_item)BS.Current;
            this.SInfo = S != null ? Connector.ConnectorHelper.Connector.getSecurityInfo(S.ClassCode, S.SecCode) : null;

            InitializeComponent();

            // Copies the designer columns before SetColumnsViewMode clears the grid's collection.
            foreach (DataGridViewColumn column in this.DOM_DataGridView.Columns)
            {
                Columns.Add(column);
            }
            // Must exist before SetColumnsViewMode, which calls RestoreColumnState on it without a
            // null check.
            this.DGVColumnSelector = new DataGridViewColumnSelector(this.DOM_DataGridView);

            SetColumnsViewMode();

            // RowTemplate only affects rows created later; rows that already exist are resized in
            // Default_PropertyChanged when DOMRowsHeight changes.
            this.DOM_DataGridView.RowTemplate.Height = Properties.Settings.Default.DOMRowsHeight;

            // Double buffering cuts flicker when rows are reset several times a second.
            Helpers.FormHelper.SetDoubleBuffered(DOM_DataGridView);
            // Styles are cached before the data source is set so CellFormatting finds every key on
            // the first paint.
            this.SetCellStyles();

            // Replaces the designer's DGV_Row type placeholder with the live Rows list.
            this.DGV_BindingSource.DataSource = this.Rows;

            // Grid lines follow DOMShowGrid; changes are picked up again in
            // Default_PropertyChanged.
            this.DOM_DataGridView.CellBorderStyle = Properties.Settings.Default.DOMShowGrid ? DataGridViewCellBorderStyle.Single : DataGridViewCellBorderStyle.None;

            ((TextBox)PriceNumericUpDown.Controls[1]).MaxLength = 10;
            ((TextBox)QuantityNumericUpDown.Controls[1]).MaxLength = 8;

            //bindingsource
            DataBindings.Add("Text", this.BSource, "SecCode");
            // Quantity and price are two-way, writing back on every change; increment and decimal
            // places only flow from the source. The Data_ prefix is what UpdateBinding rebuilds
            // from GUIDataChanged property names.
            QuantityNumericUpDown.DataBindings.Add("Value", this.BSource, "GUI_QuantityLimit", false, DataSourceUpdateMode.OnPropertyChanged);
            PriceNumericUpDown.DataBindings.Add("Value", this.BSource, "Data_GUI_PriceInput", false, DataSourceUpdateMode.OnPropertyChanged);
            PriceNumericUpDown.DataBindings.Add("Increment", this.BSource, "Data_GUI_StepPrice", false, DataSourceUpdateMode.Never);
            PriceNumericUpDown.DataBindings.Add("DecimalPlaces", this.BSource, "Data_GUI_ScalePrice", false, DataSourceUpdateMode.Never);
            // Display-only position fields; UpdateBinding forces them to re-read when the matching
            // GUIDataChanged event arrives.
            VolumeTextBox.DataBindings.Add("Text", this.BSource, "Data_DGLots", false, DataSourceUpdateMode.Never);
            AvPositionPriceTextBox.DataBindings.Add("Text", this.BSource, "Data_DGPosPrice", false, DataSourceUpdateMode.Never);
            EffectivePositionPriceTextBox.DataBindings.Add("Text", this.BSource, "Data_DGResultPosPrice", false, DataSourceUpdateMode.Never);
            ResultPositionTextBox.DataBindings.Add("Text", this.BSource, "Data_DGFinResultOfPositionInTicks", false, DataSourceUpdateMode.Never);
            ResultPositionCurrencyTextBox.DataBindings.Add("Text", this.BSource, "Data_DGFinResultOfPosition", false, DataSourceUpdateMode.Never);
            // Quantity input and the reverse button are enabled according to Is_Imitation of the
            // current item.
            QuantityNumericUpDown.DataBindings.Add("Enabled", this.BSource, "Is_Imitation", false, DataSourceUpdateMode.OnPropertyChanged);
            ReverseButton.DataBindings.Add("Enabled", this.BSource, "Is_Imitation", false, DataSourceUpdateMode.OnPropertyChanged);

            // Trade buttons and the price input follow the current item's Enabled flag;
            // PriceNumericUpDown_EnabledChanged resets the price colours when it turns off.
            BuyButton.DataBindings.Add("Enabled", this.BSource, "Enabled");
            MarketBuyButton.DataBindings.Add("Enabled", this.BSource, "Enabled");
            BuyKillButton.DataBindings.Add("Enabled", this.BSource, "Enabled");
            SellButton.DataBindings.Add("Enabled", this.BSource, "Enabled");
            MarketSellButton.DataBindings.Add("Enabled", this.BSource, "Enabled");
            SellKillButton.DataBindings.Add("Enabled", this.BSource, "Enabled");
            AddOrderButton.DataBindings.Add("Enabled", this.BSource, "Enabled");
            AddStopOrderButton.DataBindings.Add("Enabled", this.BSource, "Enabled");
            FrontBuyButton.DataBindings.Add("Enabled", this.BSource, "Enabled");
            FrontSellButton.DataBindings.Add("Enabled", this.BSource, "Enabled");
            CloseAllButton.DataBindings.Add("Enabled", this.BSource, "Enabled");
            KillAlgoOrdersButton.DataBindings.Add("Enabled", this.BSource, "Enabled");
            KillAllButton.DataBindings.Add("Enabled", this.BSource, "Enabled");
            TakeSpreadButton.DataBindings.Add("Enabled", this.BSource, "Enabled");
            KillAllOrdersButton.DataBindings.Add("Enabled", this.BSource, "Enabled");
            KillStopButton.DataBindings.Add("Enabled", this.BSource, "Enabled");
            PriceNumericUpDown.DataBindings.Add("Enabled", this.BSource, "Enabled");

            // Double buffering for text boxes that are rewritten on every quote or position
            // change.
            Helpers.FormHelper.SetDoubleBuffered(SpreadTextBox);
            Helpers.FormHelper.SetDoubleBuffered(ResultPositionCurrencyTextBox);
            Helpers.FormHelper.SetDoubleBuffered(ResultPositionTextBox);
            Helpers.FormHelper.SetDoubleBuffered(EffectivePositionPriceTextBox);
            Helpers.FormHelper.SetDoubleBuffered(BOCoefficientTextBox);

            // Both a position move and a replaced data source mean a possibly different
            // instrument, so both reload S and the order snapshots.
            this.BSource.PositionChanged += BSource_PositionChanged;
            this.BSource.DataSourceChanged += BSource_PositionChanged;

            // Each connector subscription is removed again in FormClosing; handlers that touch
            // controls go through this form's Invoke.
            Connector.ConnectorHelper.Connector.OnOrder += Connector_OnOrder;
            Connector.ConnectorHelper.Connector.OnStopOrder += Connector_OnStopOrder;
            Connector.ConnectorHelper.Connector.CompleteAdding += Connector_CompleteAdding;
            Connector.ConnectorHelper.Connector.TerminalConnectionStateChanged += Connector_TerminalConnectionStateChanged;
            Connector.ConnectorHelper.Connector.OnQuote += Connector_OnQuote;
            Connector.ConnectorHelper.Connector.StateChanged += Connector_StateChanged;

            // The main form's keys are routed here too, so Control, Shift and Alt gestures keep
            // working while the main window has focus.
            this.MForm.KeyUp += DepthOfMarketForm_KeyUp;
            this.MForm.KeyDown += DepthOfMarketForm_KeyDown;

            // Static events shared by all instruments; the handlers filter by S.id.
            Settings_item.GUIDataChanged += Settings_item_GUIDataChanged;
            Settings_item.StatusChanged += Settings_item_StatusChanged;

            // Any application setting change is dispatched by name in Default_PropertyChanged.
            Properties.Settings.Default.PropertyChanged += Default_PropertyChanged;
        }

        /// <summary>
        /// Load runs the steps that need AnchorForm or a filled row list: anchor, window mode,
        /// toolbar layout, row count, then the first draw.
        /// </summary>
        private void DepthOfMarketForm_Load(object sender, EventArgs e)
        {
            // The anchor object must exist before SetWindowPostionParams, which writes its
            // SeparateWindow property.
            this.AnchorForm = new Dialogs.Components.Anchor2Form(MForm, this, Properties.Settings.Default.WinDOMAnchor);

            SetWindowPostionParams();

            RestoreFlowLayoutPanelState();

            // Rows must reach DOMRowsNum before Refresh_DOM, because DataUpdate only fills rows
            // that already exist.
            ChangeNumberOfRows();


            // Removes any cell selection left after the rows were added, so no cell looks selected
            // before the first click.
            foreach (DataGridViewCell cell in DOM_DataGridView.SelectedCells)
            {
                cell.Selected = false;
            }

            // Loads both order snapshots before drawing so own orders and stops appear on the
            // first frame.
            UpdateActiveOrders(false);
            UpdateActiveStopOrders();
            Refresh_DOM();
            DOM_DataGridView.Focus();
        }

        /// <summary>
        /// A user close only hides the form and keeps all subscriptions, so the same instance can
        /// be shown again. Any other close reason saves size, anchor and column state, detaches
        /// handlers and blocks further Invoke calls.
        /// </summary>
        private void DepthOfMarketForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Visible = false;
            }
            else
            {
                // Layout values are copied into settings and written with Save.
                Properties.Settings.Default.WinDOMHeight = this.Height;
                Properties.Settings.Default.WinDOMWidth = this.Width;
                if (this.AnchorForm != null)
                {
                    Properties.Settings.Default.WinDOMAnchor = this.AnchorForm.GetAnchorPosition();
                }
                // Falls back to an empty collection so the stored value is never null.
                Properties.Settings.Default.WinDOMColumnsState = DGVColumnSelector != null ? DGVColumnSelector.GetColumnState() : new System.Collections.Specialized.StringCollection();
                Properties.Settings.Default.Save();

                // Mirrors the constructor's subscriptions one for one; a new subscription added
                // there needs its removal here, or the event source keeps referencing this form.
                this.BSource.PositionChanged -= BSource_PositionChanged;
                this.BSource.DataSourceChanged -= BSource_PositionChanged;

                Connector.ConnectorHelper.Connector.OnOrder -= Connector_OnOrder;
                Connector.ConnectorHelper.Connector.OnStopOrder -= Connector_OnStopOrder;
                Connector.ConnectorHelper.Connector.CompleteAdding -= Connector_CompleteAdding;
                Connector.ConnectorHelper.Connector.TerminalConnectionStateChanged -= Connector_TerminalConnectionStateChanged;
                Connector.ConnectorHelper.Connector.OnQuote -= Connector_OnQuote;
                Connector.ConnectorHelper.Connector.StateChanged -= Connector_StateChanged;

                this.MForm.KeyUp -= DepthOfMarketForm_KeyUp;
                this.MForm.KeyDown -= DepthOfMarketForm_KeyDown;

                Settings_item.GUIDataChanged -= Settings_item_GUIDataChanged;
                Settings_item.StatusChanged -= Settings_item_StatusChanged;

                Properties.Settings.Default.PropertyChanged -= Default_PropertyChanged;

                // Set last, after every handler is detached; from here on queued work passed to
                // Invoke is ignored.
                FormIsClosing = true;
            }
        }

        /// <summary>
        /// Reports the shown instrument's id as the active DOM, and 0 when hidden; because a user
        /// close only hides the form, hiding is what clears the active id.
        /// </summary>
        private void DepthOfMarketForm_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                if (S != null)
                {
                    SettingsHelper.SetActiveDOM(this.S.id);
                }
            }
            else
            {
                if (S != null)
                {
                    SettingsHelper.SetActiveDOM(0);
                }
            }
        }

        #region INVOKESOVERLOADS
        /// <summary>
        /// Declared with new, not override, so it replaces Control.Invoke only for calls made
        /// through a DepthOfMarketForm reference; code holding a plain Control still reaches the
        /// base method. The delegate goes to ControlExtension.TryBeginInvoke, or is dropped once
        /// FormIsClosing is set.
        /// </summary>
        public new void Invoke(Delegate method)
        {
            if (!FormIsClosing) Components.ControlExtension.TryBeginInvoke(this, method, Array.Empty<object>());
        }

        /// <summary>
        /// Same routing with arguments passed on to the delegate.
        /// </summary>
        public new void Invoke(Delegate method, params object[] args)
        {
            if (!FormIsClosing) Components.ControlExtension.TryBeginInvoke(this, method, args);
        }
        #endregion

        /// <summary>
        /// Two window modes. Attached: owned by the main form, same TopMost, no taskbar button, no
        /// minimize. Separate: no owner, TopMost from DOMOnTop, with taskbar button and minimize.
        /// Requires AnchorForm, so it only works after Load.
        /// </summary>
        private void SetWindowPostionParams()
        {
            if (!Properties.Settings.Default.DOMSeparateWindow)
            {
                this.TopMost = MForm.TopMost;
                this.Owner = MForm;
            }
            else
            {
                this.TopMost = Properties.Settings.Default.DOMOnTop;
                this.Owner = null;
            }
            this.ShowInTaskbar = Properties.Settings.Default.DOMSeparateWindow;
            this.MinimizeBox = Properties.Settings.Default.DOMSeparateWindow;

            this.AnchorForm.SeparateWindow = Properties.Settings.Default.DOMSeparateWindow;
        }

        /// <summary>
        /// Draws a black line under the last row of the upper half, separating the two sides of the
        /// ladder. For 20 rows, Ceiling(20 / 2) - 1 = 9, so the line sits under row index 9.
        /// </summary>
        private void DOM_DataGridView_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            DataGridView MyDGV = sender as DataGridView;
            int BorderLine = Convert.ToInt32(Math.Ceiling(MyDGV.RowCount / 2d)) - 1;
            // Hidden while Control is held, because the tick view does not split the ladder at the
            // middle.
            if (!ControlKeyIsDown && e.RowIndex == BorderLine)
            {
                // Total width of visible columns minus the horizontal scroll offset, so the line
                // ends at the last visible column instead of spanning empty background.
                var width = MyDGV.Columns.GetColumnsWidth(DataGridViewElementStates.Visible) - MyDGV.HorizontalScrollingOffset;
                e.Graphics.DrawLine(Pens.Black, e.RowBounds.Left, e.RowBounds.Bottom - 1, width, e.RowBounds.Bottom - 1);
            }
        }

        /// <summary>
        /// Switches the form to the newly current instrument: re-reads S and SInfo, marks it as the
        /// active DOM, blanks the rows, then reloads orders. Clearing first keeps the previous
        /// instrument's levels from staying on screen.
        /// </summary>
        private void BSource_PositionChanged(object sender, EventArgs e)
        {
            S = (Settings_item)BSource.Current;
            SInfo = S != null ? Connector.ConnectorHelper.Connector.getSecurityInfo(S.ClassCode, S.SecCode) : null;
            if (S != null)
            {
                SettingsHelper.SetActiveDOM(this.S.id);
            }
            ClearData();
            UpdateData();
        }

        /// <summary>
        /// KeyPreview is on, so this runs before child controls see the key; it is also attached to
        /// the main form. Alt is taken from the event's modifier state each time rather than from a
        /// key code.
        /// </summary>
        private void DepthOfMarketForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ControlKey)
            {
                ControlKeyIsDown = true;
            }
            if (e.KeyCode == Keys.ShiftKey)
            {
                ShiftKeyIsDown = true;
            }
            AltKeyIsDown = e.Alt;
        }

        /// <summary>
        /// Same routing as KeyDown; marking the event handled keeps the release from reaching other
        /// handlers of the form.
        /// </summary>
        private void DepthOfMarketForm_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ControlKey)
            {
                ControlKeyIsDown = false;
            }
            if (e.KeyCode == Keys.ShiftKey)
            {
                ShiftKeyIsDown = false;
            }
            AltKeyIsDown = e.Alt;
            e.Handled = true;
        }

        /// <summary>
        /// Once the form is inactive its KeyUp may not arrive, so the flags are reset to keep
        /// Control or Shift from sticking; resetting Control also redraws the sliding view.
        /// </summary>
        private void DepthOfMarketForm_Deactivate(object sender, EventArgs e)
        {
            ControlKeyIsDown = false;
            ShiftKeyIsDown = false;
        }

        /// <summary>
        /// Dispatches on the changed setting's name and re-applies only what depends on it; names
        /// not listed here are ignored.
        /// </summary>
        private void Default_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "DOMViewMode")
            {
                // Rebuilds the visible column set for the new view mode.
                SetColumnsViewMode();
            }
            else if (e.PropertyName == "DOMBuyOnTop" || e.PropertyName == "DOMDisperse")
            {
                // Row order and dispersed pricing are decided in PrepareData and DataUpdate, so a
                // redraw is enough.
                Refresh_DOM();
            }
            else if (e.PropertyName == "DOMRowsNum")
            {
                // Resizes Rows first so the redraw fills the new row count.
                ChangeNumberOfRows();
                Refresh_DOM();
            }
            else if (e.PropertyName == "DOMAlwaysShowOwnOrders")
            {
                Refresh_DOM();
            }
            else if (e.PropertyName == "DOMRowsHeight")
            {
                // RowTemplate only applies to new rows, so existing rows are resized one by one.
                foreach (DataGridViewRow row in this.DOM_DataGridView.Rows)
                {
                    row.Height = Properties.Settings.Default.DOMRowsHeight;
                }
            }
            else if (e.PropertyName == "DOMFlowLayoutPanelState" || e.PropertyName == "DOMFlowLayoutPanelPosition" || e.PropertyName == "DOMFlowLayoutPanelShowLabels")
            {
                // Toolbar order, dock side and label offsets are all re-applied by the same
                // routine.
                RestoreFlowLayoutPanelState();
            }
            else if (e.PropertyName == "DOMFont")
            {
                // Each cached style copies DOMFont, so the cache is rebuilt after the grid's own
                // font changes.
                DOM_DataGridView.RowsDefaultCellStyle.Font = Properties.Settings.Default.DOMFont;
                this.SetCellStyles();
            }
            else if (e.PropertyName == "DOMShowGrid")
            {
                // Toggles cell borders without touching the data.
                DOM_DataGridView.CellBorderStyle = Properties.Settings.Default.DOMShowGrid ? DataGridViewCellBorderStyle.Single : DataGridViewCellBorderStyle.None;
            }
            else if (e.PropertyName == "DOMBuyBackColor" ||
                e.PropertyName == "DOMBuyTextColor" ||
                e.PropertyName == "DOMSellBackColor" ||
                e.PropertyName == "DOMSellTextColor" ||
                e.PropertyName == "DOMSpreadBackColor" ||
                e.PropertyName == "DOMSpreadTextColor" ||
                e.PropertyName == "DOMLargeBuyOrderBackColor" ||
                e.PropertyName == "DOMLargeBuyOrderTextColor" ||
                e.PropertyName == "DOMLargeOrderBold" ||
                e.PropertyName == "DOMLargeSellOrderBackColor" ||
                e.PropertyName == "DOMLargeSellOrderTextColor" ||
                e.PropertyName == "DOMAverageWeightedPriceBackColor" ||
                e.PropertyName == "DOMAverageWeightedPriceTextColor" ||
                e.PropertyName == "DOMAverageWeightedPriceBold" ||
                e.PropertyName == "DOMAveragePositionPriceBackColor" ||
                e.PropertyName == "DOMAveragePositionPriceTextColor" ||
                e.PropertyName == "DOMAveragePositionPriceBold")
            {
                // Rebuilds the cached styles, then ResetBindings makes the grid re-format every
                // row with them.
                this.SetCellStyles();
                this.Rows.ResetBindings();
            }
            else if (e.PropertyName == "DOMMarkLargeOrders")
            {
                // Large-order marking only changes which cached style CellFormatting picks, so a
                // full rebind is enough.
                this.Rows.ResetBindings();
            }
            else if (e.PropertyName == "DOMSeparateWindow" ||
                e.PropertyName == "DOMOnTop")
            {
                // Window mode and always-on-top only affect owner, TopMost and taskbar settings.
                SetWindowPostionParams();
            }
        }

        /// <summary>
        /// Rebuilds the grid's columns from the saved Columns list. Mode 0 shows five combined
        /// columns: total, volume, price, own, stop. Any other mode shows eight split columns: own
        /// buy, total buy, buy, price, sell, total sell, own sell, stop. Saved order and widths are
        /// restored only when their count fits the mode.
        /// </summary>
        private void SetColumnsViewMode()
        {
            //Columns
            this.DOM_DataGridView.Columns.Clear();
            // The designer hides the split columns, so visibility is reset before re-adding.
            Columns.ForEach(a => a.Visible = true);


            // Single throws unless exactly one column has the data property; each appears once in
            // the designer.
            if (Properties.Settings.Default.DOMViewMode == 0)
            {
                this.DOM_DataGridView.Columns.Add(Columns.Single(a => a.DataPropertyName == "TOTAL_VOLUME"));
                this.DOM_DataGridView.Columns.Add(Columns.Single(a => a.DataPropertyName == "VOLUME"));
                this.DOM_DataGridView.Columns.Add(Columns.Single(a => a.DataPropertyName == "PRICE"));
                this.DOM_DataGridView.Columns.Add(Columns.Single(a => a.DataPropertyName == "OWN_VOLUME"));
                this.DOM_DataGridView.Columns.Add(Columns.Single(a => a.DataPropertyName == "STOP_VOLUME"));
            }
            else
            {
                this.DOM_DataGridView.Columns.Add(Columns.Single(a => a.DataPropertyName == "OWN_BUY_VOLUME"));
                this.DOM_DataGridView.Columns.Add(Columns.Single(a => a.DataPropertyName == "TOTAL_BUY_VOLUME"));
                this.DOM_DataGridView.Columns.Add(Columns.Single(a => a.DataPropertyName == "BUY_VOLUME"));
                this.DOM_DataGridView.Columns.Add(Columns.Single(a => a.DataPropertyName == "PRICE"));
                this.DOM_DataGridView.Columns.Add(Columns.Single(a => a.DataPropertyName == "SELL_VOLUME"));
                this.DOM_DataGridView.Columns.Add(Columns.Single(a => a.DataPropertyName == "TOTAL_SELL_VOLUME"));
                this.DOM_DataGridView.Columns.Add(Columns.Single(a => a.DataPropertyName == "OWN_SELL_VOLUME"));
                this.DOM_DataGridView.Columns.Add(Columns.Single(a => a.DataPropertyName == "STOP_VOLUME"));

                // Positions 1 and 5 in the split layout are TOTAL_BUY_VOLUME and
                // TOTAL_SELL_VOLUME, hidden by default.
                this.DOM_DataGridView.Columns[1].Visible = false;
                this.DOM_DataGridView.Columns[5].Visible = false;
            }
            // A saved state is used only when its entry count matches the mode: 5 for mode 0, 8
            // for mode 1. A state saved in the other mode falls through to the defaults.
            if (Properties.Settings.Default.WinDOMColumnsState != null && ((Properties.Settings.Default.DOMViewMode == 0 && Properties.Settings.Default.WinDOMColumnsState.Count == 5) || Properties.Settings.Default.DOMViewMode == 1 && Properties.Settings.Default.WinDOMColumnsState.Count == 8))
            {
                DGVColumnSelector.RestoreColumnState(Properties.Settings.Default.WinDOMColumnsState);
            }
            else
            {
                // Defaults: display order equals the order columns were added, every column 50
                // pixels wide.
                int index = 0;
                foreach (DataGridViewColumn column in this.DOM_DataGridView.Columns)
                {
                    column.DisplayIndex = index;
                    column.Width = 50;
                    index++;
                }
                // Stores the default layout in the settings object so the next restore finds a
                // state of the right size.
                Properties.Settings.Default.WinDOMColumnsState = DGVColumnSelector != null ? DGVColumnSelector.GetColumnState() : new System.Collections.Specialized.StringCollection();
            }
        }

        /// <summary>
        /// Восстановление состояния FlowLayoutPanel
        /// </summary>
        public void RestoreFlowLayoutPanelState()
        {
            //Элементы
            List<Control> AllControls = new List<Control>();
            // Rebuilds the toolbar from DOMFlowLayoutPanelState. Controls are collected, removed,
            // then re-added in the saved order with new TabIndex values; controls not named in the
            // state are appended at the end.
            foreach (Control control in ToolsFlowLayoutPanel.Controls)
            {
                AllControls.Add(control);
            }

            //Поочередная инициализация с позицией TabIndex
            ToolsFlowLayoutPanel.SuspendLayout();
            // Clear only detaches the controls; AllControls still holds them for re-adding.
            ToolsFlowLayoutPanel.Controls.Clear();
            // Tab order is renumbered from 1 in the order controls are re-added.
            int TabIndex = 1;

            // Each state entry is text of the form index,control name,visibility, for example
            // 3,BuyButton,False. A bad number or flag, or an entry with fewer than three fields,
            // throws; the empty catch then stops reading entries, and the remaining controls are
            // appended below.
            try
            {
                System.Collections.Specialized.StringCollection state = Properties.Settings.Default.DOMFlowLayoutPanelState;
                if (state != null)
                {
                    //Сравним два контрола по TabIndex и последовательность некоторого массива сравнения
                    System.Collections.Specialized.StringCollection ArrayCompare = state;
                    // Entries are copied to an array so they can be sorted as strings before
                    // processing.
                    string[] ArrayList = new string[ArrayCompare.Count];
                    ArrayCompare.CopyTo(ArrayList, 0);
                    Array.Sort(ArrayList);
                    for (int i = 0; i < ArrayList.Length; i++)
                    {
                        string[] ArrayItems = ArrayList[i].Split(',');
                        int OriginTabIndex = int.Parse(ArrayItems[0]);
                        // Looks the control up by Name among the ones not placed yet; unknown
                        // names are skipped.
                        Control FindedControl = AllControls.SingleOrDefault(x => x.Name == ArrayItems[1]);
                        if (FindedControl != null)
                        {
                            FindedControl.TabIndex = TabIndex;
                            TabIndex++;
                            // ConfigButton keeps its visibility regardless of the saved flag, so
                            // the button that opens the settings dialog cannot be hidden this way.
                            if (ArrayItems[1] != "ConfigButton")
                            {
                                FindedControl.Visible = bool.Parse(ArrayItems[2]);
                            }
                            ToolsFlowLayoutPanel.Controls.Add(FindedControl);
                            // Removal marks the control as placed so it is not appended again
                            // below.
                            AllControls.Remove(FindedControl);
                        }
                    }
                }
            }
            catch
            {
            }
            // Dock side of the toolbar comes from settings.
            ToolsFlowLayoutPanel.Dock = Properties.Settings.Default.DOMFlowLayoutPanelPosition;
            ToolsFlowLayoutPanel.ResumeLayout();

            //Если не был найден - установить данные по умолчанию, отображаем его в конце списка
            foreach (Control item in AllControls)
            {
                // Controls missing from the saved state keep their current visibility and take the
                // next tab indices.
                item.TabIndex = TabIndex;
                TabIndex++;
                ToolsFlowLayoutPanel.Controls.Add(item);
            }

            // With labels shown, inputs sit right of their labels at the designer offsets (16, 22
            // or 28 pixels); otherwise they move to x = 3.
            if (Properties.Settings.Default.DOMFlowLayoutPanelShowLabels)
            {
                PriceNumericUpDown.Location = new Point(16, PriceNumericUpDown.Location.Y);
                QuantityNumericUpDown.Location = new Point(16, QuantityNumericUpDown.Location.Y);
                SpreadTextBox.Location = new Point(16, SpreadTextBox.Location.Y);
                VolumeTextBox.Location = new Point(16, VolumeTextBox.Location.Y);
                ResultPositionCurrencyTextBox.Location = new Point(22, ResultPositionCurrencyTextBox.Location.Y);
                ResultPositionTextBox.Location = new Point(22, ResultPositionTextBox.Location.Y);
                AvPositionPriceTextBox.Location = new Point(22, AvPositionPriceTextBox.Location.Y);
                EffectivePositionPriceTextBox.Location = new Point(22, EffectivePositionPriceTextBox.Location.Y);
                BOCoefficientTextBox.Location = new Point(28, BOCoefficientTextBox.Location.Y);
            }
            else
            {
                PriceNumericUpDown.Location = new Point(3, PriceNumericUpDown.Location.Y);
                QuantityNumericUpDown.Location = new Point(3, QuantityNumericUpDown.Location.Y);
                SpreadTextBox.Location = new Point(3, SpreadTextBox.Location.Y);
                VolumeTextBox.Location = new Point(3, VolumeTextBox.Location.Y);
                ResultPositionCurrencyTextBox.Location = new Point(3, ResultPositionCurrencyTextBox.Location.Y);
                ResultPositionTextBox.Location = new Point(3, ResultPositionTextBox.Location.Y);
                AvPositionPriceTextBox.Location = new Point(3, AvPositionPriceTextBox.Location.Y);
                EffectivePositionPriceTextBox.Location = new Point(3, EffectivePositionPriceTextBox.Location.Y);
                BOCoefficientTextBox.Location = new Point(3, BOCoefficientTextBox.Location.Y);
            }
        }

        #region CONNECTOR EVENTS
        /// <summary>
        /// Disconnect blanks the ladder and connect reloads the order snapshots; other states are
        /// ignored.
        /// </summary>
        private void Connector_StateChanged(object sender, global::Connector.ConnectorStateChangedEventArgs e)
        {
            this.Invoke(new Action(() =>
            {
                switch (e.NewState)
                {
                    case global::Connector.ConnectorState.Disconnected:
                        {
                            ClearData();
                            break;
                        }
                    case global::Connector.ConnectorState.Connected:
                        {
                            UpdateData();
                            break;
                        }
                }
            }));
        }

        /// <summary>
        /// Reloads order snapshots when the connector signals CompleteAdding.
        /// </summary>
        private void Connector_CompleteAdding()
        {
            UpdateData();
        }

        /// <summary>
        /// Only the loss of the terminal connection is handled here: the ladder is blanked.
        /// </summary>
        private void Connector_TerminalConnectionStateChanged()
        {
            if (!Connector.ConnectorHelper.Connector.IsTerminalConnected)
            {
                ClearData();
            }
        }

        /// <summary>
        /// Reacts only to orders of the shown instrument and account, then reloads the whole
        /// active-order snapshot and redraws.
        /// </summary>
        private void Connector_OnOrder(StrategyInterface.IOrder order, bool is_new)
        {
            this.Invoke(new Action(() =>
            {
                if (S != null && S.SecCode == order.SecCode && S.ClassCode == order.ClassCode && S.Account == order.Account)
                {
                    UpdateActiveOrders();
                }
            }));
        }

        /// <summary>
        /// Same filter for stop orders, then reloads the stop snapshot and redraws.
        /// </summary>
        private void Connector_OnStopOrder(StrategyInterface.IStopOrder order, bool is_new)
        {
            this.Invoke(new Action(() =>
            {
                if (S != null && S.SecCode == order.SecCode && S.ClassCode == order.ClassCode && order.Account == S.Account)
                {
                    UpdateActiveStopOrders();
                }
            }));
        }

        /// <summary>
        /// The first reload skips its refresh and the second refreshes, so both snapshots are in
        /// place before a single redraw.
        /// </summary>
        private void UpdateData()
        {
            this.Invoke(new Action(() =>
            {
                UpdateActiveOrders(false);
                UpdateActiveStopOrders();
            }));
        }

        /// <summary>
        /// Replaces the snapshot; a null result from the connector leaves it empty. With no current
        /// instrument nothing changes, including the old list.
        /// </summary>
        private void UpdateActiveOrders(bool refresh = true)
        {
            if (this.S != null)
            {
                ActiveOrders.Clear();
                var aorders = Connector.ConnectorHelper.Connector.getActiveOrders(this.S);
                if (aorders != null)
                {
                    ActiveOrders.AddRange(aorders);
                }
                if (refresh == true)
                {
                    Refresh_DOM();
                }
            }
        }
        /// <summary>
        /// Stop-order counterpart of UpdateActiveOrders, with the same null and refresh rules.
        /// </summary>
        private void UpdateActiveStopOrders(bool refresh = true)
        {
            if (this.S != null)
            {
                ActiveStopOrders.Clear();
                var aso = Connector.ConnectorHelper.Connector.getActiveStopOrders(this.S);
                if (aso != null)
                {
                    ActiveStopOrders.AddRange(aso);
                }
                if (refresh == true)
                {
                    Refresh_DOM();
                }
            }
        }
        #endregion

        #region QUOTE_HANDLE
        /// <summary>
        /// Draws only quotes for the shown instrument and skips disabled instruments; position size
        /// and both position prices come from S.Data.
        /// </summary>
        private void Connector_OnQuote(StrategyInterface.IQuoteL2 quotes)
        {
            this.Invoke(new Action(() =>
            {
                if (S != null && quotes.ClassCode == S.ClassCode && quotes.SecCode == S.SecCode && S.Status != SecurityStatus.Disabled)
                {
                    PrepareData(quotes, SInfo, S.Data.DGLots, S.Data.DGPosPrice, S.Data.DGResultPosPrice);
                }
            }));
        }

        /// <summary>
        /// Pulls the latest level-2 quote on demand, used when orders or settings change without a
        /// new quote arriving. Only runs while connected and not disabled.
        /// </summary>
        private void Refresh_DOM()
        {
            if (S != null && S.Status != SecurityStatus.Disabled && Connector.ConnectorHelper.Connector.ConnectorState == global::Connector.ConnectorState.Connected)
            {
                var quote = Connector.ConnectorHelper.Connector.getQuoteLevel2(S.ClassCode, S.SecCode);
                if (quote != null)
                {
                    PrepareData(quote, SInfo, S.Data.DGLots, S.Data.DGPosPrice, S.Data.DGResultPosPrice);
                }
            }
        }

        /// <summary>
        /// Turns a level-2 quote into two row lists: S_Disp_Ob for the buy side and P_Disp_Ob for
        /// the sell side. Steps: base price levels, position price marks, own orders, stop orders,
        /// running totals, optional trimming; then DataUpdate and SetSpread. An empty quote blanks
        /// the ladder; a hidden form or missing step price returns and leaves the rows as they
        /// were.
        /// </summary>
        private void PrepareData(StrategyInterface.IQuoteL2 DOM_Data, StrategyInterface.ISecurityInfo Security, int Quantity, decimal AveragePositionPrice, decimal EffectivePositionPrice)
        {
            // Проверка и установка значений для пустого стакана
            if (DOM_Data == null || (DOM_Data.Bid.Count() == 0 && DOM_Data.Offer.Count() == 0))
            {
                ClearData();
                return;
            }

            // Процедура отображения стакана и проверка значений для его заполнения
            if (!this.Visible || Security == null || Security.StepPrice == 0)
                return;

            // Buy-side rows are collected in S_Disp_Ob, sell-side rows in P_Disp_Ob.
            List<DGV_Row> S_Disp_Ob = new List<DGV_Row>();
            List<DGV_Row> P_Disp_Ob = new List<DGV_Row>();

            // Формирование расширенных формы стакана
            // Начало формирование ценового выравнивания с заполнением рассчитыаемыми ценами
            decimal Pmax = DOM_Data.Bid.Count() > 0 ? DOM_Data.Bid.Max(a => a.Price) : (DOM_Data.Offer.Min(a => a.Price) - SInfo.StepPrice);
            // Pmax is the best bid and Pmin the best offer; a missing side sits one step from the
            // other. Example: best bid 100.5, no offers, step 0.5 gives Pmin 101.0.
            decimal Pmin = DOM_Data.Offer.Count() > 0 ? DOM_Data.Offer.Min(a => a.Price) : (Pmax + SInfo.StepPrice);
            // Dispersed mode lists every price step, DOMRowsNum / 2 per side, whether quoted or
            // not. Example: 20 rows, Pmax 100.0, step 0.5 gives bids 100.0, 99.5 … 95.5. Quotes
            // are matched by exact decimal price, so unquoted steps get zero volume.
            if (Properties.Settings.Default.DOMDisperse)
            {
                for (int i = 0; i < Properties.Settings.Default.DOMRowsNum / 2; i++)
                {
                    decimal Price = Pmax - Security.StepPrice * i;
                    StrategyInterface.IPriceQuantity q = DOM_Data.Bid.FirstOrDefault(x => x.Price == Price);
                    S_Disp_Ob.Add(new DGV_Row(0, 0, 0,
                       (q != null) ? q.Price : Price,
                       (q != null) ? q.Quantity : 0, 0, 0, 0, RowType.Buy));

                    Price = Pmin + Security.StepPrice * i;
                    StrategyInterface.IPriceQuantity a = DOM_Data.Offer.FirstOrDefault(x => x.Price == Price);
                    // The 1 passed as total sell volume is overwritten for every sell row when the
                    // running totals are computed below.
                    P_Disp_Ob.Add(new DGV_Row(1, 0,
                       (a != null) ? a.Quantity : 0,
                       (a != null) ? a.Price : Price, 0, 0, 0, 0, RowType.Sell));
                }
            }
            else
            {
                // Only quoted levels; GroupBy keeps the first entry per price, so duplicate levels
                // collapse without summing their quantities.
                S_Disp_Ob = DOM_Data.Bid.GroupBy(a => a.Price).Select(g => g.First()).Select(a => new DGV_Row(0, 0, 0, a.Price, a.Quantity, 0, 0, 0, RowType.Buy)).ToList();
                P_Disp_Ob = DOM_Data.Offer.GroupBy(a => a.Price).Select(g => g.First()).Select(a => new DGV_Row(0, 0, a.Quantity, a.Price, 0, 0, 0, 0, RowType.Sell)).ToList();
            }

            #region Получение цены средней позиции
            // Marks the average position price when enabled, a position is open and the price is
            // positive. It is floored to the step: 100.37 with step 0.05 gives Floor(2007.4) ×
            // 0.05 = 100.35. A row at or below the best bid is marked or added on the buy side, at
            // or above the best offer on the sell side.
            if (Properties.Settings.Default.DOMMarkAveragePositionPrice && Quantity != 0 && AveragePositionPrice > 0)
            {
                decimal avPosPrice = Math.Floor(AveragePositionPrice / Security.StepPrice) * Security.StepPrice;
                if (avPosPrice <= Pmax)
                {
                    DGV_Row row = S_Disp_Ob.SingleOrDefault(a => a.PRICE == avPosPrice);
                    if (row != null)
                    {
                        row.IS_AV_POS_PRICE = true;
                    }
                    else
                    {
                        S_Disp_Ob.Add(new DGV_Row(0, 0, 0, avPosPrice, 0, 0, 0, 0, RowType.Buy, true));
                    }

                }
                else if (avPosPrice >= Pmin)
                {
                    DGV_Row row = P_Disp_Ob.SingleOrDefault(a => a.PRICE == avPosPrice);
                    if (row != null)
                    {
                        row.IS_AV_POS_PRICE = true;
                    }
                    else
                    {
                        P_Disp_Ob.Add(new DGV_Row(0, 0, 0, avPosPrice, 0, 0, 0, 0, RowType.Sell, true));
                    }
                }
                else
                {
                    // A price strictly between best bid and best offer becomes a Spread row, kept
                    // in the buy list so it sorts by price with the bids.
                    DGV_Row row = S_Disp_Ob.SingleOrDefault(a => a.PRICE == avPosPrice);
                    if (row != null)
                    {
                        row.IS_AV_POS_PRICE = true;
                    }
                    else
                    {
                        S_Disp_Ob.Add(new DGV_Row(0, 0, 0, avPosPrice, 0, 0, 0, 0, RowType.Spread, true));
                    }
                }
            }
            #endregion

            #region Получение цены эффективной цены позиции
            // Same placement for the effective position price, setting IS_AW_PRICE instead.
            // Example: 99.99 with step 0.1 floors to 99.9.
            if (Properties.Settings.Default.DOMMarkAverageWeightedPrice && Quantity != 0 && EffectivePositionPrice > 0)
            {
                decimal avPosPrice = Math.Floor(EffectivePositionPrice / Security.StepPrice) * Security.StepPrice;
                if (avPosPrice <= Pmax)
                {
                    DGV_Row row = S_Disp_Ob.SingleOrDefault(a => a.PRICE == avPosPrice);
                    if (row != null)
                    {
                        row.IS_AW_PRICE = true;
                    }
                    else
                    {
                        S_Disp_Ob.Add(new DGV_Row(0, 0, 0, avPosPrice, 0, 0, 0, 0, RowType.Buy, false, true));
                    }
                }
                else if (avPosPrice >= Pmin)
                {
                    DGV_Row row = P_Disp_Ob.SingleOrDefault(a => a.PRICE == avPosPrice);
                    if (row != null)
                    {
                        row.IS_AW_PRICE = true;
                    }
                    else
                    {
                        P_Disp_Ob.Add(new DGV_Row(0, 0, 0, avPosPrice, 0, 0, 0, 0, RowType.Sell, false, true));
                    }
                }
                else
                {
                    DGV_Row row = S_Disp_Ob.SingleOrDefault(a => a.PRICE == avPosPrice);
                    if (row != null)
                    {
                        row.IS_AW_PRICE = true;
                    }
                    else
                    {
                        S_Disp_Ob.Add(new DGV_Row(0, 0, 0, avPosPrice, 0, 0, 0, 0, RowType.Spread, false, true));
                    }
                }
            }
            #endregion

            #region Обработка текущих активных ордеров
            // Заполнение собственных заявок
            if (ActiveOrders != null && ActiveOrders.Count() > 0)
            {
                // Own orders are placed by operation, not by price: buys always go to the buy
                // list, everything else to the sell list, creating a row when no row has that
                // exact price.
                foreach (var ord in ActiveOrders)
                {
                    if (ord.Operation == StrategyInterface.Operation.Buy)
                    {
                        DGV_Row a = S_Disp_Ob.SingleOrDefault(x => x.PRICE == ord.Price);
                        if (a != null)
                        {
                            // Balances at the same price accumulate: buys of 3 and 2 at 99.5 give
                            // OWN_BUY_VOLUME 5.
                            a.OWN_BUY_VOLUME += ord.Balance;
                        }
                        else
                        {
                            S_Disp_Ob.Add(new DGV_Row(0, 0, 0, ord.Price, 0, ord.Balance, 0, 0, RowType.Buy));
                        }
                    }
                    else
                    {
                        DGV_Row a = P_Disp_Ob.SingleOrDefault(x => x.PRICE == ord.Price);
                        if (a != null)
                        {
                            a.OWN_SELL_VOLUME += ord.Balance;
                        }
                        else
                        {
                            P_Disp_Ob.Add(new DGV_Row(0, ord.Balance, 0, ord.Price, 0, 0, 0, 0, RowType.Sell));
                        }
                    }
                }
            }
            #endregion

            #region Обработка стоп-заявок
            // Обработка стоп-заявок
            if (ActiveStopOrders != null && ActiveStopOrders.Count() > 0)
            {
                // Each stop order contributes up to two prices, the stop price (first pass) and
                // the take price (second pass). A zero price is skipped, and so is the take price
                // of an IfDoneSO order.
                foreach (var ord in ActiveStopOrders)
                {
                    for (int i = 1; i <= 2; i++)
                    {
                        decimal Price = i == 1 ? ord.StopPrice : ord.TakePrice;
                        if (Price == 0 || (i == 2 && ord.StopOrderType == StrategyInterface.StopOrderType.IfDoneSO))
                        {
                            continue;
                        }
                        // Side is chosen by price against the best bid, not by the order's
                        // operation.
                        if (Price <= Pmax)
                        {
                            // The PRICE > 0 test keeps rows without a price from matching.
                            DGV_Row a = S_Disp_Ob.SingleOrDefault(x => x.PRICE > 0 && x.PRICE == Price);
                            if (a != null)
                            {
                                // Magnitudes add up and the sign comes from the order being added:
                                // an existing −3 plus a buy stop of 2 gives (3 + 2) × 1 = 5.
                                a.STOP_VOLUME = (Math.Abs(a.STOP_VOLUME) + ord.Quantity) * (ord.Operation == StrategyInterface.Operation.Buy ? 1 : -1);
                            }
                            else
                            {
                                S_Disp_Ob.Add(new DGV_Row(0, 0, 0, Price, 0, 0, 0, (ord.Operation == StrategyInterface.Operation.Buy ? ord.Quantity : ord.Quantity * -1), RowType.Buy));
                            }
                        }
                        else
                        {
                            DGV_Row a = P_Disp_Ob.SingleOrDefault(x => x.PRICE > 0 && x.PRICE == Price);
                            if (a != null)
                            {
                                a.STOP_VOLUME = (Math.Abs(a.STOP_VOLUME) + ord.Quantity) * (ord.Operation == StrategyInterface.Operation.Buy ? 1 : -1);
                            }
                            else
                            {
                                P_Disp_Ob.Add(new DGV_Row(0, 0, 0, Price, 0, 0, 0, (ord.Operation == StrategyInterface.Operation.Buy ? ord.Quantity : ord.Quantity * -1), RowType.Sell));
                            }
                        }
                    }
                }
            }
            #endregion

            // Расчет суммы лучших плотностей
            decimal bid_total_volume = 0;
            // Running total from the best bid downward; rows with zero volume get 0 and add
            // nothing. Volumes 10, 0, 5 give totals 10, 0, 15. ToList makes a sorted copy, so the
            // list keeps its order while its row objects are updated.
            S_Disp_Ob.OrderByDescending(a => a.PRICE).ToList().ForEach(a => a.TOTAL_BUY_VOLUME = a.VOLUME == 0 ? 0 : bid_total_volume += a.VOLUME);

            // Расчет суммы лучших предложений
            decimal offer_total_volume = 0;
            // Same running total on the sell side, from the best offer upward.
            P_Disp_Ob.OrderBy(a => a.PRICE).ToList().ForEach(a => a.TOTAL_SELL_VOLUME = a.VOLUME == 0 ? 0 : offer_total_volume += a.VOLUME);

            // Дозаполнение данными в зависимости от настроек при отображении собственных заявок
            if (!ControlKeyIsDown && Properties.Settings.Default.DOMAlwaysShowOwnOrders)
            {
                // Keeps DOMRowsNum / 2 rows per side, preferring rows with own volume, then larger
                // stop volume, then prices nearest the spread, and re-sorts the survivors best
                // price first. Skipped while Control is held so the tick view sees every row.
                int Quantity_Rows = Properties.Settings.Default.DOMRowsNum / 2;
                S_Disp_Ob = S_Disp_Ob.OrderByDescending(a => a.OWN_VOLUME)
                    .ThenByDescending(a => Math.Abs(a.STOP_VOLUME))
                    .ThenByDescending(a => a.PRICE)
                    .Take(Quantity_Rows).OrderByDescending(a => a.PRICE).ToList();

                P_Disp_Ob = P_Disp_Ob.OrderByDescending(a => a.OWN_VOLUME)
                    .ThenByDescending(a => Math.Abs(a.STOP_VOLUME))
                    .ThenBy(a => a.PRICE)
                    .Take(Quantity_Rows).OrderBy(a => a.PRICE).ToList();
            }

            // The ladder is filled first; SetSpread reads the running totals from Rows afterwards.
            DataUpdate(S_Disp_Ob.ToArray(), P_Disp_Ob.ToArray(), Security.StepPrice);
            // Spread is best offer minus best bid: 101.00 − 100.50 gives 0.50, shown as 0.5 after
            // Normalize.
            SetSpread(Normalize(Pmin - Pmax));
        }

        /// <summary>
        /// Shows the spread and the buy/offer coefficient: largest displayed bid running total
        /// divided by largest offer running total. 300 / 200 gives 1.50 and buy colours; 0.8 gives
        /// sell colours; no offer total gives 0 and window colours.
        /// </summary>
        private void SetSpread(decimal spread)
        {
            SpreadTextBox.Text = spread.ToString();

            decimal maxbid = Rows.Max(a => a.TOTAL_BUY_VOLUME);
            decimal maxoffer = Rows.Max(a => a.TOTAL_SELL_VOLUME);
            decimal bopercent = ((maxoffer != 0) ? (maxbid / maxoffer) : 0);

            Color bg = SystemColors.Window;
            Color forc = SystemColors.WindowText;

            if (bopercent > 1)
            {
                bg = Properties.Settings.Default.DOMBuyBackColor;
                forc = Properties.Settings.Default.DOMBuyTextColor;
            }
            else if (bopercent <= 1 && bopercent > 0)
            {
                bg = Properties.Settings.Default.DOMSellBackColor;
                forc = Properties.Settings.Default.DOMSellTextColor;
            }

            BOCoefficientTextBox.Text = bopercent.ToString("F2");
            BOCoefficientTextBox.BackColor = bg;
            BOCoefficientTextBox.ForeColor = forc;
        }

        /// <summary>
        /// Keeps the row count but blanks every row, raising a reset per row, and empties the
        /// spread and coefficient boxes.
        /// </summary>
        private void ClearData()
        {
            this.Invoke(new Action(() =>
            {
                int index = 0;
                foreach (DGV_Row row in Rows)
                {
                    row.Clear();
                    Rows.ResetItem(index);
                    index++;
                }

                SpreadTextBox.Text = string.Empty;
                BOCoefficientTextBox.Text = string.Empty;
                BOCoefficientTextBox.BackColor = SystemColors.Window;
                BOCoefficientTextBox.ForeColor = SystemColors.WindowText;
            }));
        }

        /// <summary>
        /// Decimal division returns the smallest scale that holds the result exactly, so dividing
        /// by a one with a long scale drops trailing zeros: 0.0100 prints as 0.01.
        /// </summary>
        private decimal Normalize(decimal value)
        {
            return value / 1.0000000000000000000000000000m;
        }

        /// <summary>
        /// Runs every 250 ms. A click highlight is cleared on the first tick after it is 250 ms
        /// old, so it lasts between 250 and 500 ms. Example: a click 200 ms before a tick survives
        /// it and is cleared on the next one.
        /// </summary>
        private void UpdateTimer_Tick(object sender, EventArgs e)
        {
            if (CellClickPrice > 0)
            {
                if (CellClickTime < DateTime.Now.AddMilliseconds(-250))
                {
                    CellClickPrice = 0;
                    DOM_DataGridView.Refresh();
                }
            }

            // Retries the security info lookup while connected with an enabled instrument and no
            // info yet; without it PrepareData and clicks do nothing.
            if (S != null && S.Enabled && Connector.ConnectorHelper.Connector.ConnectorState == global::Connector.ConnectorState.Connected && SInfo == null)
            {
                SInfo = Connector.ConnectorHelper.Connector.getSecurityInfo(S.ClassCode, S.SecCode);
            }
        }

        /// <summary>
        /// Copies prepared rows into the bound Rows, raising ResetItem only for rows whose values
        /// changed so the grid repaints as little as possible. Control held: rows keep their prices
        /// and take data at the same price. Otherwise: the ladder slides so the best prices meet at
        /// the middle.
        /// </summary>
        private void DataUpdate(DGV_Row[] Bid, DGV_Row[] Offer, decimal StepPrice)
        {
            // Frozen tick view: the ladder does not move while the user aims a click at a price.
            if (ControlKeyIsDown)
            {
                #region Заполнение при нажатой клавише Control
                //------ Вывод активного тикового стакана

                List<DGV_Row> S = new List<DGV_Row>(Bid);
                // Merges both sides; GroupBy keeps the first row per price, so a buy row wins over
                // a sell row at the same price.
                S.AddRange(Offer);
                S = S.GroupBy(r => r.PRICE).Select(g => g.First()).ToList();

                // Best bid and best offer of the new data, each derived from the other side when
                // one side is empty.
                decimal pgora = Bid.Length > 0 ? Bid.Max(a => a.PRICE) : Offer.Min(a => a.PRICE) - StepPrice;
                decimal pdol = Offer.Length > 0 ? Offer.Min(a => a.PRICE) : pgora + StepPrice;

                foreach (DGV_Row R in Rows)
                {
                    // IndexOf gives the position needed by ResetItem.
                    int I = Rows.IndexOf(R);

                    DGV_Row NewRow = S.SingleOrDefault(a => a.PRICE == R.PRICE);
                    if (NewRow == null)
                    {
                        NewRow = new DGV_Row();
                        NewRow.PRICE = R.PRICE;
                        // Type for a price with no new data: strictly between best bid and offer
                        // is Spread, below the best bid Buy, above the best offer Sell, exactly on
                        // either best price Unknown. Example: best prices 100 and 100.5, row price
                        // 100.25 gives Spread.
                        NewRow.ROW_TYPE = R.PRICE > pgora && R.PRICE < pdol ? RowType.Spread : (R.PRICE < pgora ? RowType.Buy : (R.PRICE > pdol ? RowType.Sell : RowType.Unknown));
                    }

                    // Compares first and copies only on a difference, so an unchanged row raises
                    // no list change.
                    if (R.TOTAL_BUY_VOLUME != NewRow.TOTAL_BUY_VOLUME ||
                        R.BUY_VOLUME != NewRow.BUY_VOLUME ||
                        R.OWN_BUY_VOLUME != NewRow.OWN_BUY_VOLUME ||
                        R.SELL_VOLUME != NewRow.SELL_VOLUME ||
                        R.OWN_SELL_VOLUME != NewRow.OWN_SELL_VOLUME ||
                        R.TOTAL_SELL_VOLUME != NewRow.TOTAL_SELL_VOLUME ||
                        R.PRICE != NewRow.PRICE ||
                        R.STOP_VOLUME != NewRow.STOP_VOLUME ||
                        R.ROW_TYPE != NewRow.ROW_TYPE ||
                        R.IS_AV_POS_PRICE != NewRow.IS_AV_POS_PRICE)
                    {
                        R.TOTAL_BUY_VOLUME = NewRow.TOTAL_BUY_VOLUME;
                        R.BUY_VOLUME = NewRow.BUY_VOLUME;
                        R.OWN_BUY_VOLUME = NewRow.OWN_BUY_VOLUME;
                        R.SELL_VOLUME = NewRow.SELL_VOLUME;
                        R.OWN_SELL_VOLUME = NewRow.OWN_SELL_VOLUME;
                        R.TOTAL_SELL_VOLUME = NewRow.TOTAL_SELL_VOLUME;
                        R.PRICE = NewRow.PRICE;
                        R.STOP_VOLUME = NewRow.STOP_VOLUME;
                        R.ROW_TYPE = NewRow.ROW_TYPE;
                        R.IS_AV_POS_PRICE = NewRow.IS_AV_POS_PRICE;
                        Rows.ResetItem(I);
                    }
                }
                #endregion
            }
            else
            {
                #region Заполнение в скользящем режиме

                // The upper half takes BestAsk: bids when DOMBuyOnTop is set, offers otherwise;
                // the lower half takes the other side.
                DGV_Row[] BestAsk = Properties.Settings.Default.DOMBuyOnTop ? Bid : Offer;
                DGV_Row[] BestBid = Properties.Settings.Default.DOMBuyOnTop ? Offer : Bid;

                int BestAskCnt = BestAsk.Count();
                int BestBidCnt = BestBid.Count();
                // Row position p maps to I = Border − 1 − p. With 20 rows, Border 10: row 0 takes
                // BestAsk[9], row 9 BestAsk[0], row 10 BestBid[0], row 19 BestBid[9]. The mapping
                // puts index 0 next to the middle, so each array is expected best price first, as
                // the dispersed loop and the own-order trimming produce.
                int Border = Rows.Count / 2;
                int ShiftIndex = 0;

                foreach (DGV_Row R in Rows)
                {
                    int I = Border - 1 - ShiftIndex;
                    if (I >= 0)
                    {
                        // When the upper side has fewer levels than the half, the rows beyond it
                        // are blanked below.
                        if (BestAskCnt - 1 >= I)
                        {
                            int R_Cnt = I;
                            if (R.TOTAL_BUY_VOLUME != BestAsk[R_Cnt].TOTAL_BUY_VOLUME ||
                                R.BUY_VOLUME != BestAsk[R_Cnt].BUY_VOLUME ||
                                R.OWN_BUY_VOLUME != BestAsk[R_Cnt].OWN_BUY_VOLUME ||
                                R.SELL_VOLUME != BestAsk[R_Cnt].SELL_VOLUME ||
                                R.OWN_SELL_VOLUME != BestAsk[R_Cnt].OWN_SELL_VOLUME ||
                                R.TOTAL_SELL_VOLUME != BestAsk[R_Cnt].TOTAL_SELL_VOLUME ||
                                R.PRICE != BestAsk[R_Cnt].PRICE ||
                                R.STOP_VOLUME != BestAsk[R_Cnt].STOP_VOLUME ||
                                R.ROW_TYPE != BestAsk[R_Cnt].ROW_TYPE ||
                                R.IS_AV_POS_PRICE != BestAsk[R_Cnt].IS_AV_POS_PRICE ||
                                R.IS_AW_PRICE != BestAsk[R_Cnt].IS_AW_PRICE)
                            {
                                R.TOTAL_BUY_VOLUME = BestAsk[R_Cnt].TOTAL_BUY_VOLUME;
                                R.BUY_VOLUME = BestAsk[R_Cnt].BUY_VOLUME;
                                R.OWN_BUY_VOLUME = BestAsk[R_Cnt].OWN_BUY_VOLUME;
                                R.SELL_VOLUME = BestAsk[R_Cnt].SELL_VOLUME;
                                R.OWN_SELL_VOLUME = BestAsk[R_Cnt].OWN_SELL_VOLUME;
                                R.TOTAL_SELL_VOLUME = BestAsk[R_Cnt].TOTAL_SELL_VOLUME;
                                R.PRICE = BestAsk[R_Cnt].PRICE;
                                R.STOP_VOLUME = BestAsk[R_Cnt].STOP_VOLUME;
                                R.ROW_TYPE = BestAsk[R_Cnt].ROW_TYPE;
                                R.IS_AV_POS_PRICE = BestAsk[R_Cnt].IS_AV_POS_PRICE;
                                R.IS_AW_PRICE = BestAsk[R_Cnt].IS_AW_PRICE;
                                // ShiftIndex equals the row's position because foreach walks Rows
                                // in order.
                                Rows.ResetItem(ShiftIndex);
                            }
                        }
                        else
                        {
                            // Clears only rows not already empty, avoiding needless list changes.
                            if (R.TOTAL_BUY_VOLUME != 0 ||
                                R.BUY_VOLUME != 0 ||
                                R.OWN_BUY_VOLUME != 0 ||
                                R.PRICE != 0 ||
                                R.SELL_VOLUME != 0 ||
                                R.OWN_SELL_VOLUME != 0 ||
                                R.TOTAL_SELL_VOLUME != 0 ||
                                R.STOP_VOLUME != 0 ||
                                R.ROW_TYPE != RowType.Unknown ||
                                R.IS_AV_POS_PRICE ||
                                R.IS_AW_PRICE)
                            {
                                //очищение
                                R.Clear();
                                Rows.ResetItem(ShiftIndex);
                            }
                        }
                    }
                    else
                    {
                        // Lower half: |I| counts from 1 below the border, so R_Cnt = |I| − 1 picks
                        // the array element.
                        if (BestBidCnt >= Math.Abs(I))
                        {
                            int R_Cnt = Math.Abs(I) - 1;
                            if (R.TOTAL_BUY_VOLUME != BestBid[R_Cnt].TOTAL_BUY_VOLUME ||
                                R.BUY_VOLUME != BestBid[R_Cnt].BUY_VOLUME ||
                                R.OWN_BUY_VOLUME != BestBid[R_Cnt].OWN_BUY_VOLUME ||
                                R.PRICE != BestBid[R_Cnt].PRICE ||
                                R.SELL_VOLUME != BestBid[R_Cnt].SELL_VOLUME ||
                                R.OWN_SELL_VOLUME != BestBid[R_Cnt].OWN_SELL_VOLUME ||
                                R.TOTAL_SELL_VOLUME != BestBid[R_Cnt].TOTAL_SELL_VOLUME ||
                                R.STOP_VOLUME != BestBid[R_Cnt].STOP_VOLUME ||
                                R.ROW_TYPE != BestBid[R_Cnt].ROW_TYPE ||
                                R.IS_AV_POS_PRICE != BestBid[R_Cnt].IS_AV_POS_PRICE ||
                                R.IS_AW_PRICE != BestBid[R_Cnt].IS_AW_PRICE)
                            {
                                R.TOTAL_BUY_VOLUME = BestBid[R_Cnt].TOTAL_BUY_VOLUME;
                                R.BUY_VOLUME = BestBid[R_Cnt].BUY_VOLUME;
                                R.OWN_BUY_VOLUME = BestBid[R_Cnt].OWN_BUY_VOLUME;
                                R.PRICE = BestBid[R_Cnt].PRICE;
                                R.SELL_VOLUME = BestBid[R_Cnt].SELL_VOLUME;
                                R.OWN_SELL_VOLUME = BestBid[R_Cnt].OWN_SELL_VOLUME;
                                R.TOTAL_SELL_VOLUME = BestBid[R_Cnt].TOTAL_SELL_VOLUME;
                                R.STOP_VOLUME = BestBid[R_Cnt].STOP_VOLUME;
                                R.ROW_TYPE = BestBid[R_Cnt].ROW_TYPE;
                                R.IS_AV_POS_PRICE = BestBid[R_Cnt].IS_AV_POS_PRICE;
                                R.IS_AW_PRICE = BestBid[R_Cnt].IS_AW_PRICE;
                                Rows.ResetItem(ShiftIndex);
                            }
                        }
                        else
                        {
                            if (R.TOTAL_BUY_VOLUME != 0 ||
                                R.BUY_VOLUME != 0 ||
                                R.OWN_BUY_VOLUME != 0 ||
                                R.PRICE != 0 ||
                                R.SELL_VOLUME != 0 ||
                                R.OWN_SELL_VOLUME != 0 ||
                                R.TOTAL_SELL_VOLUME != 0 ||
                                R.STOP_VOLUME != 0 ||
                                R.ROW_TYPE != RowType.Unknown ||
                                R.IS_AV_POS_PRICE ||
                                R.IS_AW_PRICE)
                            {
                                //очищение
                                R.Clear();
                                Rows.ResetItem(ShiftIndex);
                            }
                        }
                    }
                    ShiftIndex++;
                }
                #endregion
            }
        }
        #endregion

        /// <summary>
        /// Static event for all instruments: reacts only to the shown instrument, outside Emulator
        /// mode and with data present. Position lots and prices also redraw the ladder because
        /// PrepareData uses them for the position marks; financial results only refresh their text
        /// boxes.
        /// </summary>
        private void Settings_item_GUIDataChanged(object sender, GUIDataChangedEventArgs e)
        {
            Settings_item a = sender as Settings_item;
            if (S != null && S.id == e.Id && a.Mode != StrategyInterface.TradeMode.Emulator && a.Data != null)
            {
                //Обработка изменения цены
                if (e.PropertyName == "GUI_PriceInput" ||
                    e.PropertyName == "GUI_ScalePrice" ||
                    e.PropertyName == "GUI_StepPrice" ||
                    e.PropertyName == "GUI_PriceBackColor" ||
                    e.PropertyName == "GUI_PriceForeColor")
                {
                    // Re-reads the price input's binding whose member matches the changed
                    // property.
                    UpdateBinding(this.PriceNumericUpDown, e.PropertyName);
                }

                if (e.PropertyName == "DGLots")
                {
                    UpdateBinding(this.VolumeTextBox, e.PropertyName);
                    // DGLots, DGPosPrice and DGResultPosPrice are passed to PrepareData, so the
                    // ladder is redrawn with them.
                    Refresh_DOM();
                }
                if (e.PropertyName == "DGPosPrice")
                {
                    UpdateBinding(this.AvPositionPriceTextBox, e.PropertyName);
                    Refresh_DOM();
                }
                if (e.PropertyName == "DGResultPosPrice")
                {
                    UpdateBinding(this.EffectivePositionPriceTextBox, e.PropertyName);
                    Refresh_DOM();
                }
                if (e.PropertyName == "DGFinResultOfPositionInTicks")
                {
                    UpdateBinding(this.ResultPositionTextBox, e.PropertyName);
                }
                if (e.PropertyName == "DGFinResultOfPosition")
                {
                    UpdateBinding(this.ResultPositionCurrencyTextBox, e.PropertyName);
                }
            }
        }

        /// <summary>
        /// Finds the bindings whose member is "Data_" plus the event's property name, for example
        /// DGLots becomes Data_DGLots on VolumeTextBox, and pulls the current source value into the
        /// control.
        /// </summary>
        private void UpdateBinding(Control Control, string PropertyName)
        {
            foreach (Binding item in Control.DataBindings)
            {
                if ("Data_" + PropertyName == item.BindingMemberInfo.BindingMember)
                {
                    item.ReadValue();
                }
            }
        }

        /// <summary>
        /// Update data when the security status changes
        /// </summary>
        private void Settings_item_StatusChanged(object sender, StatusChangedEventArgs e)
        {
            // Disabling clears both snapshots and blanks the ladder; leaving the Disabled state
            // reloads the snapshots. Moves between other statuses are ignored.
            ISettingsExtended a = sender as ISettingsExtended;
            if (a != null && S != null && a.id == S.id && S.Mode != StrategyInterface.TradeMode.Emulator)
            {
                if (e.NewStatus == SecurityStatus.Disabled)
                {
                    ActiveOrders.Clear();
                    ActiveStopOrders.Clear();
                    ClearData();
                }
                else if (e.OldStatus == SecurityStatus.Disabled)
                {
                    UpdateData();
                }
            }
        }

        /// <summary>
        /// Grows by appending empty rows and shrinks by removing from the front: going from 20 to
        /// 16 removes the first four rows. Contents are refilled on the next Refresh_DOM.
        /// </summary>
        private void ChangeNumberOfRows()
        {
            if (this.Rows.Count < Properties.Settings.Default.DOMRowsNum)
            {
                int AddedRows = Properties.Settings.Default.DOMRowsNum - this.Rows.Count;
                for (int i = 0; i < AddedRows; i++)
                {
                    Rows.Add(new DGV_Row());
                }
            }
            else if (this.Rows.Count > Properties.Settings.Default.DOMRowsNum)
            {
                int RemoveRows = this.Rows.Count - Properties.Settings.Default.DOMRowsNum;
                for (int i = 0; i < RemoveRows; i++)
                {
                    Rows.RemoveAt(0);
                }
            }
        }

        #region CELL PAINTING
        /// <summary>
        /// Rebuilds every named style as a copy of the grid's default style with colours and font
        /// from settings. Selection colours equal the normal ones so a selected cell looks like any
        /// other. Existing keys are replaced, not duplicated, so the method can run on every
        /// settings change.
        /// </summary>
        private void SetCellStyles()
        {
            if (CellStyles.ContainsKey("Default"))
            {
                CellStyles["Default"] = DOM_DataGridView.DefaultCellStyle;
            }
            else
            {
                CellStyles.Add("Default", DOM_DataGridView.DefaultCellStyle);
            }

            // Light yellow style for the briefly highlighted clicked cell and for the pending
            // first Shift-click stop price.
            var ClickedCell = new DataGridViewCellStyle(DOM_DataGridView.DefaultCellStyle)
            {
                BackColor = Color.LemonChiffon,
                SelectionBackColor = Color.LemonChiffon,
                ForeColor = SystemColors.WindowText,
                SelectionForeColor = SystemColors.WindowText,
                Font = Properties.Settings.Default.DOMFont
            };
            if (CellStyles.ContainsKey("ClickedCell"))
            {
                CellStyles["ClickedCell"] = ClickedCell;
            }
            else
            {
                CellStyles.Add("ClickedCell", ClickedCell);
            }

            DataGridViewCellStyle DefBuyStyle = new DataGridViewCellStyle(DOM_DataGridView.DefaultCellStyle)
            {
                BackColor = Properties.Settings.Default.DOMBuyBackColor,
                SelectionBackColor = Properties.Settings.Default.DOMBuyBackColor,
                ForeColor = Properties.Settings.Default.DOMBuyTextColor,
                SelectionForeColor = Properties.Settings.Default.DOMBuyTextColor,
                Font = Properties.Settings.Default.DOMFont
            };
            if (CellStyles.ContainsKey("DefBuy"))
            {
                CellStyles["DefBuy"] = DefBuyStyle;
            }
            else
            {
                CellStyles.Add("DefBuy", DefBuyStyle);
            }

            DataGridViewCellStyle DefSellStyle = new DataGridViewCellStyle(DOM_DataGridView.DefaultCellStyle)
            {
                BackColor = Properties.Settings.Default.DOMSellBackColor,
                SelectionBackColor = Properties.Settings.Default.DOMSellBackColor,
                ForeColor = Properties.Settings.Default.DOMSellTextColor,
                SelectionForeColor = Properties.Settings.Default.DOMSellTextColor,
                Font = Properties.Settings.Default.DOMFont
            };
            if (CellStyles.ContainsKey("DefSell"))
            {
                CellStyles["DefSell"] = DefSellStyle;
            }
            else
            {
                CellStyles.Add("DefSell", DefSellStyle);
            }

            DataGridViewCellStyle DefSpreadStyle = new DataGridViewCellStyle(DOM_DataGridView.DefaultCellStyle)
            {
                BackColor = Properties.Settings.Default.DOMSpreadBackColor,
                SelectionBackColor = Properties.Settings.Default.DOMSpreadBackColor,
                ForeColor = Properties.Settings.Default.DOMSpreadTextColor,
                SelectionForeColor = Properties.Settings.Default.DOMSpreadTextColor,
                Font = Properties.Settings.Default.DOMFont
            };
            if (CellStyles.ContainsKey("DefSpread"))
            {
                CellStyles["DefSpread"] = DefSpreadStyle;
            }
            else
            {
                CellStyles.Add("DefSpread", DefSpreadStyle);
            }

            DataGridViewCellStyle LargeBuyStyle = new DataGridViewCellStyle(DOM_DataGridView.DefaultCellStyle)
            {
                BackColor = Properties.Settings.Default.DOMLargeBuyOrderBackColor,
                SelectionBackColor = Properties.Settings.Default.DOMLargeBuyOrderBackColor,
                ForeColor = Properties.Settings.Default.DOMLargeBuyOrderTextColor,
                SelectionForeColor = Properties.Settings.Default.DOMLargeBuyOrderTextColor,
                Font = Properties.Settings.Default.DOMFont
            };
            // Bold is applied by building a new Font from the settings font.
            if (Properties.Settings.Default.DOMLargeOrderBold) LargeBuyStyle.Font = new Font(LargeBuyStyle.Font, FontStyle.Bold);
            if (CellStyles.ContainsKey("LargeBuy"))
            {
                CellStyles["LargeBuy"] = LargeBuyStyle;
            }
            else
            {
                CellStyles.Add("LargeBuy", LargeBuyStyle);
            }

            DataGridViewCellStyle LargeSellStyle = new DataGridViewCellStyle(DOM_DataGridView.DefaultCellStyle)
            {
                BackColor = Properties.Settings.Default.DOMLargeSellOrderBackColor,
                SelectionBackColor = Properties.Settings.Default.DOMLargeSellOrderBackColor,
                ForeColor = Properties.Settings.Default.DOMLargeSellOrderTextColor,
                SelectionForeColor = Properties.Settings.Default.DOMLargeSellOrderTextColor,
                Font = Properties.Settings.Default.DOMFont
            };
            if (Properties.Settings.Default.DOMLargeOrderBold) LargeSellStyle.Font = new Font(LargeSellStyle.Font, FontStyle.Bold);
            if (CellStyles.ContainsKey("LargeSell"))
            {
                CellStyles["LargeSell"] = LargeSellStyle;
            }
            else
            {
                CellStyles.Add("LargeSell", LargeSellStyle);
            }

            DataGridViewCellStyle AverageWeightedPriceStyle = new DataGridViewCellStyle(DOM_DataGridView.DefaultCellStyle)
            {
                BackColor = Properties.Settings.Default.DOMAverageWeightedPriceBackColor,
                SelectionBackColor = Properties.Settings.Default.DOMAverageWeightedPriceBackColor,
                ForeColor = Properties.Settings.Default.DOMAverageWeightedPriceTextColor,
                SelectionForeColor = Properties.Settings.Default.DOMAverageWeightedPriceTextColor,
                Font = Properties.Settings.Default.DOMFont
            };
            if (Properties.Settings.Default.DOMAverageWeightedPriceBold) AverageWeightedPriceStyle.Font = new Font(AverageWeightedPriceStyle.Font, FontStyle.Bold);
            if (CellStyles.ContainsKey("AverageWeightedPrice"))
            {
                CellStyles["AverageWeightedPrice"] = AverageWeightedPriceStyle;
            }
            else
            {
                CellStyles.Add("AverageWeightedPrice", AverageWeightedPriceStyle);
            }

            DataGridViewCellStyle AveragePositionPriceStyle = new DataGridViewCellStyle(DOM_DataGridView.DefaultCellStyle)
            {
                BackColor = Properties.Settings.Default.DOMAveragePositionPriceBackColor,
                SelectionBackColor = Properties.Settings.Default.DOMAveragePositionPriceBackColor,
                ForeColor = Properties.Settings.Default.DOMAveragePositionPriceTextColor,
                SelectionForeColor = Properties.Settings.Default.DOMAveragePositionPriceTextColor,
                Font = Properties.Settings.Default.DOMFont
            };
            if (Properties.Settings.Default.DOMAveragePositionPriceBold) AveragePositionPriceStyle.Font = new Font(AveragePositionPriceStyle.Font, FontStyle.Bold);
            if (CellStyles.ContainsKey("AveragePositionPrice"))
            {
                CellStyles["AveragePositionPrice"] = AveragePositionPriceStyle;
            }
            else
            {
                CellStyles.Add("AveragePositionPrice", AveragePositionPriceStyle);
            }
        }

        /// <summary>
        /// Chooses a cached style per cell. Priority: clicked cell; then for the price cell the
        /// effective price mark, then the average position mark; then row-type colours for quantity
        /// columns that hold a value, with large-order styles above DOMLargeOrder; own-order and
        /// signed stop colours; the pending stop-limit highlight. Cells matching none keep the grid
        /// default.
        /// </summary>
        private void DOM_DataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridView MyDGV = sender as DataGridView;
            BindingList<DGV_Row> MyData = ((MyDGV?.DataSource as BindingSource)?.DataSource as BindingList<DGV_Row>);
            // Ignores header cells and indices outside the bound list or column set.
            if (MyData == null || e.RowIndex < 0 || e.ColumnIndex < 0 || e.RowIndex > MyData.Count - 1 || e.ColumnIndex > MyDGV.Columns.Count - 1) return;

            DGV_Row MyRow = MyData[e.RowIndex];
            string CellProperty = MyDGV.Columns[e.ColumnIndex].DataPropertyName;

            string format = e.CellStyle.Format;
            if (CellProperty == "PRICE" && SInfo != null)
            {
                // Price text uses the security's decimal scale, e.g. Scale 2 gives "F2" and 100.5
                // prints as 100.50; ";;;" leaves a zero price blank.
                format = MyRow.PRICE != 0 ? "F" + SInfo.Scale : ";;;";
            }

            // The clicked cell overrides every other rule, then returns early.
            if (CellClickPrice > 0 && CellClickPrice == MyRow.PRICE && CellClickColl == CellProperty)
            {
                e.CellStyle = CellStyles["ClickedCell"];
                e.CellStyle.Format = format;
                return;
            }

            // Base colour from row type; Unknown rows keep Default.
            string cellstyle = "Default";
            if (MyRow.ROW_TYPE == RowType.Spread)
            {
                cellstyle = "DefSpread";
            }
            else if (MyRow.ROW_TYPE == RowType.Buy)
            {
                cellstyle = "DefBuy";
            }
            else if (MyRow.ROW_TYPE == RowType.Sell)
            {
                cellstyle = "DefSell";
            }

            // The effective price mark wins over the average position mark when both fall on the
            // same row.
            if (CellProperty == "PRICE" && Properties.Settings.Default.DOMMarkAverageWeightedPrice && MyRow.IS_AW_PRICE)
            {
                e.CellStyle = CellStyles["AverageWeightedPrice"];
            }
            else if (CellProperty == "PRICE" && Properties.Settings.Default.DOMMarkAveragePositionPrice && MyRow.IS_AV_POS_PRICE)
            {
                e.CellStyle = CellStyles["AveragePositionPrice"];
            }
            else
            {
                // Price, volume and total columns are always candidates; the split side columns
                // only when they hold a positive value.
                if ((CellProperty == "PRICE" ||
                    CellProperty == "VOLUME" ||
                    CellProperty == "TOTAL_VOLUME") ||
                    (CellProperty == "SELL_VOLUME" && MyRow.SELL_VOLUME > 0) ||
                    (CellProperty == "BUY_VOLUME" && MyRow.BUY_VOLUME > 0) ||
                    (CellProperty == "TOTAL_BUY_VOLUME" && MyRow.TOTAL_BUY_VOLUME > 0) ||
                    (CellProperty == "TOTAL_SELL_VOLUME" && MyRow.TOTAL_SELL_VOLUME > 0)
                    )
                {
                    // Colour only rows with volume and a running total, or Spread rows; empty
                    // dispersed levels stay uncoloured.
                    if ((MyRow.VOLUME > 0 && MyRow.TOTAL_VOLUME > 0) || MyRow.ROW_TYPE == RowType.Spread)
                    {
                        // Large orders use the per-instrument threshold: with DOMLargeOrder 100, a
                        // Buy row with volume 150 gets LargeBuy. Rows of other types get no large
                        // style.
                        if (Properties.Settings.Default.DOMMarkLargeOrders && MyRow.VOLUME >= S.DOMLargeOrder)
                        {
                            if (MyRow.ROW_TYPE == RowType.Buy)
                            {
                                e.CellStyle = CellStyles["LargeBuy"];
                            }
                            else if (MyRow.ROW_TYPE == RowType.Sell)
                            {
                                e.CellStyle = CellStyles["LargeSell"];
                            }
                        }
                        else
                        {
                            e.CellStyle = CellStyles[cellstyle];
                        }
                    }
                }
                else if (CellProperty == "OWN_BUY_VOLUME" && MyRow.OWN_BUY_VOLUME > 0)
                {
                    e.CellStyle = CellStyles[cellstyle];
                }
                else if (CellProperty == "OWN_SELL_VOLUME" && MyRow.OWN_SELL_VOLUME > 0)
                {
                    e.CellStyle = CellStyles[cellstyle];
                }
                else if (CellProperty == "OWN_VOLUME" && MyRow.OWN_VOLUME > 0)
                {
                    e.CellStyle = CellStyles[cellstyle];
                }
                else if (CellProperty == "STOP_VOLUME" && MyRow.STOP_VOLUME != 0)
                {
                    // Stop cells are coloured by sign: negative (sell stops) in sell colours,
                    // positive in buy colours.
                    if (MyRow.STOP_VOLUME < 0)
                        e.CellStyle = CellStyles["DefSell"];
                    else if (MyRow.STOP_VOLUME > 0)
                        e.CellStyle = CellStyles["DefBuy"];
                    else
                        e.CellStyle = CellStyles[cellstyle];
                }
                else if (CellProperty == "STOP_VOLUME" && MyRow.PRICE > 0 && MyRow.STOP_VOLUME == 0 && MyRow.PRICE == DownStopLimitPrice)
                {
                    // Highlights the empty stop cell at the first Shift-click price until the
                    // gesture is completed or Shift is released.
                    e.CellStyle = CellStyles["ClickedCell"];
                }
            }
            // The chosen style objects carry no price format, so the one computed above is applied
            // last.
            e.CellStyle.Format = format;

        }

        #endregion

        /// <summary>
        /// Position lots are bold when non-zero, red when short, green when long, black when flat.
        /// </summary>
        private void VolumeTextBox_TextChanged(object sender, EventArgs e)
        {
            Settings_item S = (Settings_item)BSource.Current;
            if (S != null)
            {
                VolumeTextBox.Font = S.Data.DGLots == 0 ? new Font(VolumeTextBox.Font, FontStyle.Regular) : new Font(VolumeTextBox.Font, FontStyle.Bold);
                VolumeTextBox.ForeColor = S.Data.DGLots == 0 ? Color.Black : (S.Data.DGLots < 0 ? Color.Red : Color.Green);
            }
        }

        /// <summary>
        /// Result in ticks: black at zero, red for a loss, green for a gain.
        /// </summary>
        private void ResultPositionTextBox_TextChanged(object sender, EventArgs e)
        {
            Settings_item S = (Settings_item)BSource.Current;
            if (S != null)
                if (S.Data.DGFinResultOfPositionInTicks == 0)
                {
                    ResultPositionTextBox.ForeColor = Color.Black;
                }
                else
                {
                    ResultPositionTextBox.ForeColor = S.Data.DGFinResultOfPositionInTicks < 0 ? Color.Red : Color.Green;
                }
        }

        /// <summary>
        /// Currency result coloured the same way.
        /// </summary>
        private void ResultPositionCurrencyTextBox_TextChanged(object sender, EventArgs e)
        {
            Settings_item S = (Settings_item)BSource.Current;
            if (S != null)
                if (S.Data.DGFinResultOfPosition == 0)
                {
                    ResultPositionCurrencyTextBox.ForeColor = Color.Black;
                }
                else
                {
                    ResultPositionCurrencyTextBox.ForeColor = S.Data.DGFinResultOfPosition < 0 ? Color.Red : Color.Green;
                }
        }

        /// <summary>
        /// Click-to-trade on the ladder. Only Buy and Sell rows trade; every click with a price is
        /// recorded for the highlight. Price column sends a counter order, own-volume columns place
        /// or cancel resting orders, the stop column places or cancels stop orders. Nothing is sent
        /// without a connection and a step price.
        /// </summary>
        private void DOM_DataGridView_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridView MyDGV = sender as DataGridView;
            BindingList<DGV_Row> MyData = ((MyDGV?.DataSource as BindingSource)?.DataSource as BindingList<DGV_Row>);
            if (MyData == null || e.RowIndex < 0 || e.ColumnIndex < 0 || e.RowIndex > MyData.Count - 1 || e.ColumnIndex > MyDGV.Columns.Count - 1) return;

            DGV_Row MyRow = MyData[e.RowIndex];
            string CellProperty = MyDGV.Columns[e.ColumnIndex].DataPropertyName;

            #region if connection NO
            if (S == null || Connector.ConnectorHelper.Connector.ConnectorState != global::Connector.ConnectorState.Connected)
            {
                return;
            }
            #endregion
            #region if data NULL
            if (SInfo == null || SInfo.StepPrice == 0)
            {
                return;
            }
            #endregion

            // Signed position in lots: negative short, positive long.
            int pos = S.Data.DGLots;

            if (MyRow.ROW_TYPE == RowType.Buy || MyRow.ROW_TYPE == RowType.Sell)
            {
                //ROW_QUICK_ORDER
                if (CellProperty == "PRICE" && MyRow.PRICE > 0)
                {
                    if (e.Button == MouseButtons.Left)
                    {
                        // Clicking a bid row sells into it and clicking an offer row buys from it,
                        // at the row's price.
                        Operation operation = MyRow.ROW_TYPE == RowType.Buy ? Operation.Sell : Operation.Buy;

                        decimal pricesend = MyRow.PRICE;
                        int qty = (int)QuantityNumericUpDown.Value;
                        string text2risk;
                        // The risk helper may reduce the quantity; its message is logged, as Ok
                        // when some quantity remains and as Error otherwise.
                        qty = IxriLia.Components.TradeHelper.CorrectQty2Risk(S, qty, operation, pricesend, out text2risk);
                        if (text2risk != string.Empty)
                        {
                            LogHelper.Add(text2risk, qty > 0 ? LogIcon.Ok : LogIcon.Error);
                        }
                        Connector.ConnectorHelper.Connector.SendOrder(S, operation, pricesend, qty, StrategyInterface.TransOwner.User, string.Empty);
                    }
                }
                else if (MyRow.PRICE > 0 && ((CellProperty == "OWN_VOLUME") || (CellProperty == "OWN_BUY_VOLUME" && MyRow.ROW_TYPE == RowType.Buy) || (CellProperty == "OWN_SELL_VOLUME" && MyRow.ROW_TYPE == RowType.Sell)))
                {
                    // Left click places a resting order on the row's own side: a bid row buys, an
                    // offer row sells.
                    if (e.Button == MouseButtons.Left)
                    {
                        Operation operation = MyRow.ROW_TYPE == RowType.Buy ? Operation.Buy : Operation.Sell;
                        // Alt moves the price DOMOrderOffset steps: up for a buy, down for a sell.
                        // Offset 2 and step 0.5 turn a buy at 100 into 101.
                        decimal pricesend = AltKeyIsDown ? MyRow.PRICE + S.DOMOrderOffset * SInfo.StepPrice * ((operation == Operation.Buy) ? 1 : -1) : MyRow.PRICE;
                        int qty = (int)QuantityNumericUpDown.Value;
                        string text2risk;
                        qty = IxriLia.Components.TradeHelper.CorrectQty2Risk(S, qty, operation, pricesend, out text2risk);
                        if (text2risk != string.Empty)
                        {
                            LogHelper.Add(text2risk, qty > 0 ? LogIcon.Ok : LogIcon.Error);
                        }
                        Connector.ConnectorHelper.Connector.SendOrder(S, operation, pricesend, qty, StrategyInterface.TransOwner.User, string.Empty);
                    }
                    else if (e.Button == MouseButtons.Middle)
                    {
                        // Middle click closes the position at that price: on a bid row only when
                        // short (buying back), on an offer row only when long (selling). Position
                        // −3 sends a buy of 3.
                        if ((MyRow.ROW_TYPE == RowType.Buy && pos < 0) || (MyRow.ROW_TYPE == RowType.Sell && pos > 0))
                        {
                            Operation operation = MyRow.ROW_TYPE == RowType.Buy ? Operation.Buy : Operation.Sell;
                            decimal pricesend = AltKeyIsDown ? MyRow.PRICE + S.DOMOrderOffset * SInfo.StepPrice * ((pos < 0) ? 1 : -1) : MyRow.PRICE;
                            int qty = Math.Abs(pos);
                            string text2risk;
                            qty = IxriLia.Components.TradeHelper.CorrectQty2Risk(S, qty, operation, pricesend, out text2risk);
                            if (text2risk != string.Empty)
                            {
                                LogHelper.Add(text2risk, qty > 0 ? LogIcon.Ok : LogIcon.Error);
                            }
                            Connector.ConnectorHelper.Connector.SendOrder(S, operation, pricesend, qty, StrategyInterface.TransOwner.User, string.Empty);
                        }
                    }
                    else if (e.Button == MouseButtons.Right)
                    {
                        // Right click cancels every active order at that exact price, whatever its
                        // side.
                        IEnumerable<StrategyInterface.IOrder> LastOrders = Connector.ConnectorHelper.Connector.getActiveOrders(S)?.Where(a => a.Price == MyRow.PRICE);
                        if (LastOrders != null)
                        {
                            foreach (var item in LastOrders)
                            {
                                Connector.ConnectorHelper.Connector.KillOrder(S.Account, S.ClassCode, S.SecCode, item.OrderNum, StrategyInterface.TransOwner.User, "таблица котировок, команда пользователя снять заявку");
                            }
                        }
                    }
                }
                else if (CellProperty == "STOP_VOLUME" && MyRow.PRICE > 0)
                {
                    // Left click uses the quantity box, middle click the absolute position size.
                    if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Middle)
                    {
                        int Quantity = e.Button == MouseButtons.Left ? (int)QuantityNumericUpDown.Value : Math.Abs(pos);
                        // Shift makes a two-click take-profit and stop-limit order. The first
                        // click stores a price; the second sends the order using both prices. The
                        // stored price is kept after sending until Shift is released; with a flat
                        // position the second click only clears it.
                        if (ShiftKeyIsDown) //take profit & stop limit
                        {
                            if (DownStopLimitPrice == 0)
                            {
                                DownStopLimitPrice = MyRow.PRICE;
                            }
                            else
                            {
                                decimal max_bid = 0, min_off = 0;
                                // Best bid and best offer come from the rows on screen, not from
                                // the quote; 0 when no such rows exist, which blocks sending.
                                var drows = DGV_BindingSource?.List.Cast<DGV_Row>();
                                if (drows != null)
                                {
                                    max_bid = drows.Where(a => a.ROW_TYPE == RowType.Buy).Select(a => a.PRICE).DefaultIfEmpty(0).Max();
                                    min_off = drows.Where(a => a.ROW_TYPE == RowType.Sell).Select(a => a.PRICE).DefaultIfEmpty(0).Min();
                                }
                                if (pos < 0)
                                {
                                    // Short position: the higher price becomes the stop, the lower
                                    // the take. Example: best offer 101, clicks at 103 then 99
                                    // give stop 103, take 99, accepted because 99 < 101 ≤ 103.
                                    decimal NewStopPrice = DownStopLimitPrice > MyRow.PRICE ? DownStopLimitPrice : MyRow.PRICE;
                                    decimal NewStopLimitPrice = CalculateSOPrice(Operation.Buy, NewStopPrice);
                                    decimal NewDownStopLimitPrice = DownStopLimitPrice > MyRow.PRICE ? MyRow.PRICE : DownStopLimitPrice;
                                    if (min_off > 0 && NewDownStopLimitPrice < min_off && NewStopPrice >= min_off)
                                    {
                                        Connector.ConnectorHelper.Connector.NewStopOrder(S,
                                            StrategyInterface.StopOrderType.TakeProfitAndStopLimit,
                                            StrategyInterface.Operation.Buy, StrategyInterface.TransOwner.User,
                                            string.Empty, NewStopLimitPrice, NewStopPrice, NewDownStopLimitPrice, Quantity, true);
                                    }
                                }
                                else if (pos > 0)
                                {
                                    // Long position: the lower price becomes the stop, the higher
                                    // the take; sent only when take > best bid ≥ stop.
                                    decimal NewStopPrice = DownStopLimitPrice < MyRow.PRICE ? DownStopLimitPrice : MyRow.PRICE;
                                    decimal NewStopLimitPrice = CalculateSOPrice(Operation.Sell, NewStopPrice);
                                    decimal NewDownStopLimitPrice = DownStopLimitPrice < MyRow.PRICE ? MyRow.PRICE : DownStopLimitPrice;
                                    if (max_bid > 0 && NewDownStopLimitPrice > max_bid && NewStopPrice <= max_bid)
                                    {
                                        Connector.ConnectorHelper.Connector.NewStopOrder(S,
                                            StrategyInterface.StopOrderType.TakeProfitAndStopLimit,
                                            StrategyInterface.Operation.Sell, StrategyInterface.TransOwner.User,
                                            string.Empty, NewStopLimitPrice, NewStopPrice, NewDownStopLimitPrice, Quantity, true);
                                    }
                                }
                                else
                                {
                                    DownStopLimitPrice = 0;
                                }
                            }
                        }
                        else if (ControlKeyIsDown) //trailing stop
                        {
                            // Control click places a trailing stop on the side opposite to the
                            // row, with the row price passed in the third price slot.
                            Operation operation = MyRow.ROW_TYPE == RowType.Buy ? Operation.Sell : Operation.Buy;
                            Connector.ConnectorHelper.Connector.NewStopOrder(S,
                                StrategyInterface.StopOrderType.TrailingStop,
                                operation, StrategyInterface.TransOwner.User,
                                string.Empty, 0, 0, MyRow.PRICE, Quantity, true);
                        }
                        else //stoploss
                        {
                            // Plain click places a stop-limit opposite to the row's side,
                            // triggering at the row price, with the limit price from
                            // CalculateSOPrice.
                            Operation operation = MyRow.ROW_TYPE == RowType.Buy ? Operation.Sell : Operation.Buy;
                            Connector.ConnectorHelper.Connector.NewStopOrder(S,
                                StrategyInterface.StopOrderType.StopLimit,
                                operation, StrategyInterface.TransOwner.User,
                                string.Empty, CalculateSOPrice(operation, MyRow.PRICE), MyRow.PRICE, 0, Quantity, true);
                        }
                    }
                    else if (e.Button == MouseButtons.Right)
                    {
                        // Right click cancels every stop order whose stop or take price equals the
                        // row price.
                        foreach (var item in Connector.ConnectorHelper.Connector.getActiveStopOrders(S)?.Where(a => a.StopPrice == MyRow.PRICE || a.TakePrice == MyRow.PRICE) ?? Enumerable.Empty<StrategyInterface.IStopOrder>())
                        {
                            Connector.ConnectorHelper.Connector.KillStopOrder(S.Account, S.ClassCode, S.SecCode, item.OrderNum, StrategyInterface.TransOwner.User, "таблица котировок, команда пользователя снять стоп-заявку");
                        }
                    }
                }
            }

            // Any left, middle or right click on a priced cell is recorded for the short
            // highlight, even when no order was sent.
            if (MyRow.PRICE > 0 && (e.Button == MouseButtons.Left || e.Button == MouseButtons.Middle || e.Button == MouseButtons.Right))
            {
                CellClickPrice = MyRow.PRICE;
                CellClickTime = DateTime.Now;
                CellClickColl = CellProperty;
            }
        }

        /// <summary>
        /// Header double-clicks: price toggles which side is on top, volume columns toggle
        /// large-order marking, own columns open the new-order dialog and the stop column opens the
        /// new-stop dialog. Settings changes reach the ladder through Default_PropertyChanged.
        /// </summary>
        private void DOM_DataGridView_ColumnHeaderMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            string CellProperty = (sender as DataGridView).Columns[e.ColumnIndex].DataPropertyName;
            if (e.Button == MouseButtons.Left && CellProperty == "PRICE")
            {
                Properties.Settings.Default.DOMBuyOnTop = !Properties.Settings.Default.DOMBuyOnTop;
                Properties.Settings.Default.Save();
            }
            else if (e.Button == MouseButtons.Left && (CellProperty == "VOLUME" || CellProperty == "TOTAL_BUY_VOLUME" || CellProperty == "TOTAL_SELL_VOLUME"))
            {
                Properties.Settings.Default.DOMMarkLargeOrders = !Properties.Settings.Default.DOMMarkLargeOrders;
                Properties.Settings.Default.Save();
            }
            else if (e.Button == MouseButtons.Left && (CellProperty == "OWN_VOLUME" || CellProperty == "OWN_BUY_VOLUME" || CellProperty == "OWN_SELL_VOLUME"))
            {
                AddOrderButton_Click(this, EventArgs.Empty);
            }
            else if (e.Button == MouseButtons.Left && CellProperty == "STOP_VOLUME")
            {
                AddStopOrderButton_Click(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Limit buy at the price shown in the price box, quantity from the quantity box after risk
        /// correction.
        /// </summary>
        private void BuyButton_Click(object sender, EventArgs e)
        {
            if (S != null)
            {
                string text2risk;
                int qty = (int)QuantityNumericUpDown.Value;
                decimal pricesend = PriceNumericUpDown.Value;
                qty = IxriLia.Components.TradeHelper.CorrectQty2Risk(S, qty, Operation.Buy, pricesend, out text2risk);
                if (text2risk != string.Empty)
                {
                    LogHelper.Add(text2risk, qty > 0 ? LogIcon.Ok : LogIcon.Error);
                }
                Connector.ConnectorHelper.Connector.SendOrder(S, Operation.Buy, pricesend, qty, StrategyInterface.TransOwner.User, string.Empty);
            }
        }

        /// <summary>
        /// Limit sell at the price box value.
        /// </summary>
        private void SellButton_Click(object sender, EventArgs e)
        {
            if (S != null)
            {
                string text2risk;
                int qty = (int)QuantityNumericUpDown.Value;
                decimal pricesend = PriceNumericUpDown.Value;
                qty = IxriLia.Components.TradeHelper.CorrectQty2Risk(S, qty, Operation.Sell, pricesend, out text2risk);
                if (text2risk != string.Empty)
                {
                    LogHelper.Add(text2risk, qty > 0 ? LogIcon.Ok : LogIcon.Error);
                }
                Connector.ConnectorHelper.Connector.SendOrder(S, Operation.Sell, pricesend, qty, StrategyInterface.TransOwner.User, string.Empty);
            }
        }

        /// <summary>
        /// Buy at a price computed by TradeHelper.CalculateMarketPrice instead of the price box.
        /// </summary>
        private void MarketBuyButton_Click(object sender, EventArgs e)
        {
            if (S != null)
            {
                string text2risk;
                int qty = (int)QuantityNumericUpDown.Value;
                decimal pricesend = IxriLia.Components.TradeHelper.CalculateMarketPrice(S, Operation.Buy);
                qty = IxriLia.Components.TradeHelper.CorrectQty2Risk(S, qty, Operation.Buy, pricesend, out text2risk);
                if (text2risk != string.Empty)
                {
                    LogHelper.Add(text2risk, qty > 0 ? LogIcon.Ok : LogIcon.Error);
                }
                Connector.ConnectorHelper.Connector.SendOrder(S, Operation.Buy, pricesend, qty, StrategyInterface.TransOwner.User, string.Empty);
            }
        }

        /// <summary>
        /// Sell at TradeHelper.CalculateMarketPrice's price.
        /// </summary>
        private void MarketSellButton_Click(object sender, EventArgs e)
        {
            if (S != null)
            {
                string text2risk;
                int qty = (int)QuantityNumericUpDown.Value;
                decimal pricesend = IxriLia.Components.TradeHelper.CalculateMarketPrice(S, Operation.Sell);
                qty = IxriLia.Components.TradeHelper.CorrectQty2Risk(S, qty, Operation.Sell, pricesend, out text2risk);
                if (text2risk != string.Empty)
                {
                    LogHelper.Add(text2risk, qty > 0 ? LogIcon.Ok : LogIcon.Error);
                }
                Connector.ConnectorHelper.Connector.SendOrder(S, Operation.Sell, pricesend, qty, StrategyInterface.TransOwner.User, string.Empty);
            }
        }

        /// <summary>
        /// Fetches a fresh list from the connector and cancels each buy order; ToList takes a copy
        /// before the cancellations start.
        /// </summary>
        private void BuyKillButton_Click(object sender, EventArgs e)
        {
            if (S != null)
            {
                Connector.ConnectorHelper.Connector.getActiveOrders(S).Where(a => a.Operation == Operation.Buy).ToList().ForEach(a =>
                {
                    Connector.ConnectorHelper.Connector.KillOrder(a.Account, a.ClassCode, a.SecCode, a.OrderNum, StrategyInterface.TransOwner.User, "таблица котировок, команда пользователя снять все заявки на покупку");
                });
            }
        }

        /// <summary>
        /// Cancels each active sell order the same way.
        /// </summary>
        private void SellKillButton_Click(object sender, EventArgs e)
        {
            if (S != null)
            {
                Connector.ConnectorHelper.Connector.getActiveOrders(S).Where(a => a.Operation == Operation.Sell).ToList().ForEach(a =>
                {
                    Connector.ConnectorHelper.Connector.KillOrder(a.Account, a.ClassCode, a.SecCode, a.OrderNum, StrategyInterface.TransOwner.User, "таблица котировок, команда пользователя снять все заявки на продажу");
                });
            }
        }

        /// <summary>
        /// Cancels regular and algorithmic orders; stop orders stay.
        /// </summary>
        private void KillAllOrdersButton_Click(object sender, EventArgs e)
        {
            if (S != null)
            {
                Connector.ConnectorHelper.Connector.KillAllOrders(S, StrategyInterface.TransOwner.User, "таблица котировок, команда пользователя снять все заявки");
                IxriLia.Components.AlgoOrders.AlgoOrdersHelper.KillAllAlgoOrders(StrategyInterface.TransOwner.User, S, "таблица котировок, команда пользователя снять все заявки");
            }
        }

        /// <summary>
        /// Cancels regular, stop and algorithmic orders.
        /// </summary>
        private void KillAllButton_Click(object sender, EventArgs e)
        {
            if (S != null)
            {
                Connector.ConnectorHelper.Connector.KillAllOrders(S, StrategyInterface.TransOwner.User, "таблица котировок, команда пользователя снять все");
                Connector.ConnectorHelper.Connector.KillAllStopOrders(S, StrategyInterface.TransOwner.User, "таблица котировок, команда пользователя снять все");
                IxriLia.Components.AlgoOrders.AlgoOrdersHelper.KillAllAlgoOrders(StrategyInterface.TransOwner.User, S, "таблица котировок, команда пользователя снять все");
            }
        }

        /// <summary>
        /// Cancels only stop orders.
        /// </summary>
        private void KillStopButton_Click(object sender, EventArgs e)
        {
            if (S != null)
            {
                Connector.ConnectorHelper.Connector.KillAllStopOrders(S, StrategyInterface.TransOwner.User, "таблица котировок, команда пользователя снять стоп-зявки");
            }
        }

        /// <summary>
        /// Cancels only algorithmic orders.
        /// </summary>
        private void KillAlgoOrdersButton_Click(object sender, EventArgs e)
        {
            if (S != null)
            {
                IxriLia.Components.AlgoOrders.AlgoOrdersHelper.KillAllAlgoOrders(StrategyInterface.TransOwner.User, S, "таблица котировок, команда пользователя снять алго-зявки");
            }
        }

        /// <summary>
        /// Reverses the position using the quantity box value.
        /// </summary>
        private void ReverseButton_Click(object sender, EventArgs e)
        {
            if (S != null)
            {
                IxriLia.Components.TradeHelper.ReversePosition(S, (int)QuantityNumericUpDown.Value, StrategyInterface.TransOwner.User, "форма, команда реверс позиции");
            }
        }

        /// <summary>
        /// Closes the whole position through TradeHelper.
        /// </summary>
        private void CloseAllButton_Click(object sender, EventArgs e)
        {
            if (S != null)
            {
                IxriLia.Components.TradeHelper.ClosePosition(S, StrategyInterface.TransOwner.User, "форма, команда закрыть всё");
            }
        }

        /// <summary>
        /// Quantity for TakeSpread comes from the quantity box.
        /// </summary>
        private void TakeSpreadButton_Click(object sender, EventArgs e)
        {
            if (S != null)
            {
                IxriLia.Components.TradeHelper.TakeSpread(S, (int)QuantityNumericUpDown.Value, StrategyInterface.TransOwner.User, "TakeSpread");
            }
        }

        /// <summary>
        /// Quantity for FrontSell comes from the quantity box.
        /// </summary>
        private void FrontSellButton_Click(object sender, EventArgs e)
        {
            if (S != null)
            {
                IxriLia.Components.TradeHelper.FrontSell(S, (int)QuantityNumericUpDown.Value, StrategyInterface.TransOwner.User, "FrontSell");
            }
        }

        /// <summary>
        /// Quantity for FrontBuy comes from the quantity box.
        /// </summary>
        private void FrontBuyButton_Click(object sender, EventArgs e)
        {
            if (S != null)
            {
                IxriLia.Components.TradeHelper.FrontBuy(S, (int)QuantityNumericUpDown.Value, StrategyInterface.TransOwner.User, "FrontBuy");
            }
        }

        /// <summary>
        /// Modal order dialog owned by this form with the same TopMost, so it stays in front of it;
        /// needs security info for prices.
        /// </summary>
        private void AddOrderButton_Click(object sender, EventArgs e)
        {
            if (S != null && S.Status != SecurityStatus.Disabled && SInfo != null)
            {
                using (Form add_order_form = new AddOrderForm(S, SInfo))
                {
                    add_order_form.Owner = this;
                    add_order_form.TopMost = this.TopMost;
                    add_order_form.StartPosition = FormStartPosition.CenterScreen;
                    add_order_form.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Modal stop-order dialog with the same preconditions as the order dialog.
        /// </summary>
        private void AddStopOrderButton_Click(object sender, EventArgs e)
        {
            if (S != null && S.Status != SecurityStatus.Disabled && SInfo != null)
            {
                using (Form add_stoporder_form = new AddStopOrderForm(S, SInfo))
                {
                    add_stoporder_form.Owner = this;
                    add_stoporder_form.TopMost = this.TopMost;
                    add_stoporder_form.StartPosition = FormStartPosition.CenterScreen;
                    add_stoporder_form.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Instrument-level DOM settings dialog; on save the grid is invalidated so cells repaint
        /// with the saved values.
        /// </summary>
        private void ConfigButton_Click(object sender, EventArgs e)
        {
            if (S != null)
            {
                using (DepthOfMarketFormConfig confForm = new DepthOfMarketFormConfig(S))
                {
                    confForm.Owner = this;
                    confForm.TopMost = true;
                    confForm.StartPosition = FormStartPosition.CenterScreen;
                    confForm.OnSave += (s, ea) => { this.DOM_DataGridView.Invalidate(); };
                    confForm.ShowDialog();
                }
            }
        }

        #region PRICE NUMERIC CONTROL
        /// <summary>
        /// A disabled price box drops any highlight colours.
        /// </summary>
        private void PriceNumericUpDown_EnabledChanged(object sender, EventArgs e)
        {
            if (!PriceNumericUpDown.Enabled)
            {
                PriceNumericUpDown.BackColor = SystemColors.Window;
                PriceNumericUpDown.ForeColor = SystemColors.WindowText;
            }
        }
        /// <summary>
        /// While the user edits the price box it uses the instrument's GUI colours; otherwise
        /// window defaults, assigned only when different.
        /// </summary>
        private void PriceNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (S != null && S.Data != null && PriceNumericUpDown.Focused)
            {
                PriceNumericUpDown.BackColor = S.Data.GUI_PriceBackColor;
                PriceNumericUpDown.ForeColor = S.Data.GUI_PriceForeColor;
            }
            else
            {
                if (PriceNumericUpDown.BackColor != SystemColors.Window)
                {
                    PriceNumericUpDown.BackColor = SystemColors.Window;
                }
                if (PriceNumericUpDown.ForeColor != SystemColors.WindowText)
                {
                    PriceNumericUpDown.ForeColor = SystemColors.WindowText;
                }
            }
        }
        /// <summary>
        /// Entering the box applies the GUI colours and sets the shared focus flag
        /// GUI_PriceFocused; leaving clears it.
        /// </summary>
        private void PriceNumericUpDown_Enter(object sender, EventArgs e)
        {
            if (S != null && S.Data != null)
            {
                PriceNumericUpDown.BackColor = S.Data.GUI_PriceBackColor;
                PriceNumericUpDown.ForeColor = S.Data.GUI_PriceForeColor;
            }
            GUIData.GUI_PriceFocused = true;
        }
        private void PriceNumericUpDown_Leave(object sender, EventArgs e)
        {
            GUIData.GUI_PriceFocused = false;
        }
        #endregion

        /// <summary>
        /// Limit price for a stop-limit order. StopSpreadUnits 0 offsets by StopSpread in price
        /// units, 1 by StopSpread percent, anything else by a fixed 2%. Sells go below the stop and
        /// are floored to the step; buys go above and are rounded. Example: sell, percent 0.5, stop
        /// 200, step 0.1 gives 0.995 × 200 = 199.0. Without an instrument or step the stop price is
        /// returned unchanged.
        /// </summary>
        private decimal CalculateSOPrice(Operation Operation, decimal stopprice)
        {
            decimal StopLimitPrice = stopprice;

            if (S != null && SInfo != null && SInfo.StepPrice != 0)
            {
                if (Operation == Operation.Sell)
                {
                    if (S.StopSpreadUnits == 0)
                    {
                        StopLimitPrice = stopprice - S.StopSpread;
                    }
                    else if (S.StopSpreadUnits == 1)
                    {
                        StopLimitPrice = (1 - S.StopSpread / 100) * stopprice;
                    }
                    else
                    {
                        StopLimitPrice = 0.98m * stopprice;
                    }

                    StopLimitPrice = Math.Floor(StopLimitPrice / SInfo.StepPrice) * SInfo.StepPrice;
                }
                else if (Operation == Operation.Buy)
                {
                    if (S.StopSpreadUnits == 0)
                    {
                        StopLimitPrice = stopprice + S.StopSpread;
                    }
                    else if (S.StopSpreadUnits == 1)
                    {
                        StopLimitPrice = (1 + S.StopSpread / 100) * stopprice;
                    }
                    else
                    {
                        StopLimitPrice = 1.02m * stopprice;
                    }

                    // Buy limit: stop 100.00, units 0, spread 0.33, step 0.1 gives 100.33 / 0.1 =
                    // 1003.3, rounded to 1003, so 100.3; Math.Round on decimal sends exact halves
                    // to the even neighbour.
                    StopLimitPrice = Math.Round(StopLimitPrice / SInfo.StepPrice) * SInfo.StepPrice;
                }
            }

            return StopLimitPrice;
        }
    }
}
