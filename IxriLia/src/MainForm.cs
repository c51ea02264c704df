/*
 * Holds the state of the program's main window, a Windows Forms Form. The state covers a public
 * static Instance slot, a closing flag, Win32 window-message constants, a uint tab index,
 * references to child windows, three column selectors, and the fields for the controls on the
 * form. Five child windows are reached through private read-only properties whose getters call a
 * Get method on every read instead of returning their underscore-prefixed backing field. No field
 * here has an initializer, so each one is null, false or zero until something assigns it; only the
 * three constants carry values.
 */
using System.ComponentModel;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.Xml.Serialization;

using IxriLia.Dialogs;

using QuikLuaConnector;


namespace IxriLia
{
    /// <summary>
    /// Главное окно программы
    /// </summary>
    public partial class MainForm : Form
    {

        #region Переменные

        #region Частные

        /// <summary>
        /// Public and static, so any code can reach the window as MainForm.Instance. It is a single
        /// shared slot: it reads null until assigned, and a later assignment replaces the earlier
        /// one.
        /// </summary>
        public static MainForm Instance;

        /// <summary>
        /// Для определения закрывается ли программа
        /// </summary>
        private bool FormIsClosing;
        #region WindowsMessage

        // Код сообщения 
        const int WM_SYSCOMMAND = 0x112;
        /// <summary>
        /// WM_SHOWWINDOW (0x18) is the Win32 message for a window about to be shown or hidden, with
        /// a nonzero wParam for show and zero for hide. Win32 reserves the low four bits of a
        /// WM_SYSCOMMAND wParam, so matching one against SC_MINIMIZE takes wParam &amp; 0xFFF0
        /// first.
        /// </summary>
        const int WM_SHOWWINDOW = 0x00000018;

        // Значение параметра WM_SYSCOMMAND для команды минимизировать 
        const int SC_MINIMIZE = 0xF020;
        #endregion

        /// <summary>
        /// Unsigned, so it starts at 0 and cannot store -1. TabControl.SelectedIndex is an int that
        /// uses -1 for no selection, so moving a value between the two needs a cast and a separate
        /// rule for that case.
        /// </summary>
        private uint SelectedTab;

        /// <summary>
        /// Backing slot for TradeConfig. The property does not return this field but calls
        /// GetTradeConfig on every read, so whatever that method checks runs on each access, and
        /// code that reads _TradeConfig directly skips it.
        /// </summary>
        private TradeConfigForm _TradeConfig;
        private TradeConfigForm TradeConfig
        {
            get { return GetTradeConfig(); }
        }

        /// <summary>
        /// The backing field is named _Trades_Form, but its property is Deals_Form and its getter
        /// calls GetDealsForm, so a search for one of these names will not find the others.
        /// </summary>
        private TradesForm _Trades_Form;
        private TradesForm Deals_Form
        {
            get { return GetDealsForm(); }
        }

        /// <summary>
        /// Same pattern as TradeConfig: _Orders_Form is read through Orders_Form, which calls
        /// GetOrdersForm on each access.
        /// </summary>
        private OrdersForm _Orders_Form;
        private OrdersForm Orders_Form
        {
            get { return GetOrdersForm(); }
        }

        /// <summary>
        /// _StopOrders_Form is read through StopOrders_Form, whose getter calls GetStopOrdersForm
        /// every time.
        /// </summary>
        private StopOrdersForm _StopOrders_Form;
        private StopOrdersForm StopOrders_Form
        {
            get { return GetStopOrdersForm(); }
        }

        /// <summary>
        /// DepthOfMarket_Form's getter calls GetDOMForm, whose name shortens the type name, so a
        /// search by the full name will not find it.
        /// </summary>
        private DepthOfMarketForm _DepthOfMarket_Form;
        private DepthOfMarketForm DepthOfMarket_Form
        {
            get { return GetDOMForm(); }
        }

        /// <summary>
        /// Unlike the five windows above, these three have no wrapping property, so code uses the
        /// fields directly and must expect null before they are assigned.
        /// </summary>
        private StrategyEditor Strategy_Editor;
        private TesterForm Tester_Form;
        private TradingLogForm Trading_Log_Form;

        /// <summary>
        /// Three independent selector fields, one per grid going by their names; each is null until
        /// assigned.
        /// </summary>
        private DataGridViewColumnSelector DGVColumnSelector;
        private DataGridViewColumnSelector MainLogColumnSelector;
        private DataGridViewColumnSelector SecLogColumnSelector;

        #endregion

        #endregion

        #region Элементы формы

        /// <summary>
        /// In the usual Windows Forms designer pattern, components placed in this container are
        /// disposed together with it when the form is disposed.
        /// </summary>
        private IContainer components;
        private StatusStrip StatusStrip;
        /// <summary>
        /// Name and status label pairs for the status strip; ConnectorStatus and ServerStatus
        /// further down are two more labels of the same type.
        /// </summary>
        private ToolStripStatusLabel DDEname;
        private ToolStripStatusLabel DDEStatus;
        private ToolStripStatusLabel ConnectionName;
        private ToolStripStatusLabel ConnectionStatus;
        private ToolStripDropDownButton toolStripDropDownButton1;
        /// <summary>
        /// These columns keep designer default names, as do the numbered image columns below;
        /// nothing in the declarations ties them to a particular grid.
        /// </summary>
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        /// <summary>
        /// The field has the same name as its type, like StatusStrip, SaveFileDialog,
        /// OpenFileDialog and NotifyIcon. C# resolves such a name to either the field or the type
        /// depending on the member accessed after it.
        /// </summary>
        private ErrorProvider ErrorProvider;
        private Panel ControlPanel;
        private Button RunWorkButton;
        private Button AddSecurity;
        private Button LogButton;
        /// <summary>
        /// DellSecurity and SettinsButton keep these spellings, so searches must use the exact
        /// names.
        /// </summary>
        private Button DellSecurity;
        private Button SettinsButton;
        private Button SaveData;
        private Panel TradePanel;
        private GroupBox groupClose;
        private Button buttonCloseAll;
        private GroupBox LimitOptions;
        /// <summary>
        /// QuantityLimit and PriceLimit are NumericUpDown controls, so their Value is a decimal
        /// kept between each control's Minimum and Maximum.
        /// </summary>
        private NumericUpDown QuantityLimit;
        private NumericUpDown PriceLimit;
        private Button SellLimit;
        private Button BuyLimit;
        private Label label2;
        private Label label1;
        private GroupBox MarketOptions;
        private Button SellMarket;
        private Button BuyMarket;
        private GroupBox KillsOptions;
        private Button KillStopOrders;
        private Button KillOrders;
        private Panel MainPanel;
        /// <summary>
        /// Two file dialogs are declared here, and LogExportSaveFileDialog further down is a
        /// separate save dialog, so settings made on one do not carry over to the others.
        /// </summary>
        private SaveFileDialog SaveFileDialog;
        private OpenFileDialog OpenFileDialog;
        /// <summary>
        /// A NotifyIcon shows an icon in the notification area, and a visible one can remain there
        /// until it is hidden or disposed.
        /// </summary>
        private NotifyIcon NotifyIcon;
        private SplitContainer SecAndLogSplitContainer;
        private DataGridViewImageColumn dataGridViewImageColumn1;
        private DataGridViewImageColumn dataGridViewImageColumn2;
        private ContextMenuStrip DGVContextMenu;
        private ToolStripMenuItem SecEnableMenuItem;
        private ToolStripMenuItem DomOpenMenuItem;
        private ToolStripSeparator toolStripSeparator0;
        private ToolStripMenuItem SecDeleteMenuItem;
        private ToolStripDropDownButton ViewMenu;
        private ContextMenuStrip ViewMenuStrip;
        private ToolStripMenuItem ControlPanelMenuItem;
        private ToolStripMenuItem ManualTradeMenuItem;
        private ToolStripMenuItem LogPanelMenuItem;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem OnTopMenuItem;
        private ContextMenuStrip ServiceMenuStrip;
        private ToolStripMenuItem AboutToolStripMenuItem;
        private ToolStripMenuItem HelpToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem StrategyFolderToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem ImportToolStripMenu;
        private ToolStripMenuItem ExportToolStripMenu;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem PropertiesToolStripMenuItem;
        private ToolStripMenuItem LogToolStripMenuItem;
        private ToolStripMenuItem HotKeysToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem SecImortMenuItem;
        private ToolStripMenuItem SecExportMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem LogFolderToolStripMenuItem;
        private DataGridViewImageColumn dataGridViewImageColumn3;
        private DataGridViewImageColumn dataGridViewImageColumn4;
        private ToolStripMenuItem KillOrderMenuItem;
        private ToolStripMenuItem CloseAllMenuItem;
        private ToolStripMenuItem BuyMenuItem;
        private ToolStripMenuItem SellMenuItem;
        private ToolStripMenuItem ReverseMenuItem;
        private ToolStripMenuItem KillAllMenuItem;
        /// <summary>
        /// Kill, close, buy, sell and reverse actions each appear as menu items here and also as
        /// panel buttons above, so changing one action may touch both.
        /// </summary>
        private ToolStripMenuItem KillStopMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripMenuItem ReverseCurrentMenuItem;
        private ToolStripMenuItem ReverseSetVolMenuItem;
        private DataGridViewImageColumn dataGridViewImageColumn5;
        private DataGridViewImageColumn dataGridViewImageColumn6;
        /// <summary>
        /// Two floating panels are declared next to TradePanel and ControlPanel; the names pair
        /// them, but nothing in the declarations links them.
        /// </summary>
        private Panel TradeFloatingPanel;
        private Panel ControlFloatingPanel;
        private Button AddStopOrderButton;
        private ContextMenuStrip SysTrayMenuStrip;
        private ToolStripMenuItem OpenMenuItem;
        private ToolStripMenuItem ExitMenuItem;
        private ToolStripSeparator toolStripSeparator9;
        private GroupBox groupBox1;
        private Button AddOrderButton;
        private Button ReverseButton;
        private ToolStripMenuItem AlgoOrdersToolStripMenuItem;
        private ToolStripMenuItem ModifyStopMenuItem;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripMenuItem LicenceMenuItem;
        private DataGridViewImageColumn dataGridViewImageColumn7;
        private DataGridViewImageColumn dataGridViewImageColumn8;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripMenuItem SecCopyMenuItem;
        private DataGridViewImageColumn dataGridViewImageColumn9;
        private DataGridViewImageColumn dataGridViewImageColumn10;
        private ToolStripStatusLabel ConnectorStatus;
        private ToolStripStatusLabel ServerStatus;
        private ToolStripMenuItem TradePanelMenuItem;
        private ToolStripMenuItem DealsMenuItem;
        private ToolStripMenuItem OrdersMenuItem;
        private ToolStripMenuItem DOMToolStripMenuItem;
        /// <summary>
        /// The form holds four BindingSource fields: this one and the three log sources below.
        /// </summary>
        private BindingSource SettingsBindingSource;
        private ToolStripMenuItem StopOrdersMenuItem;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripSeparator toolStripSeparator14;
        private ToolStripSeparator toolStripSeparator15;
        /// <summary>
        /// The log area has two tab pages, LogAll_TabPage and LogBySec_TabPage, with a grid, a
        /// binding source, a context menu and a column selector declared for each.
        /// </summary>
        private TabControl SystemLogTabControl;
        private TabPage LogAll_TabPage;
        private TabPage LogBySec_TabPage;
        private DataGridView SecLogDGV;
        private BindingSource SecLogBindingSource;
        private BindingSource MainLogBindingSource;
        private DataGridView MainLogDGV;
        private ContextMenuStrip DGVMainLogContextMenuStrip;
        private ToolStripMenuItem MainFilterStripMenuItem;
        private ToolStripSeparator toolStripSeparator16;
        private ToolStripMenuItem MainLogExportStripMenuItem;
        /// <summary>
        /// The "С" in this name, and in SecLogClipboardStripMenuItem, is a Cyrillic letter.
        /// Searching with a Latin C will not find these members.
        /// </summary>
        private ToolStripMenuItem MainLogClipboardStripMenuItem;
        /// <summary>
        /// The securities-log context menu mirrors the main-log one with a filter item, a
        /// separator, an export item and a clipboard item.
        /// </summary>
        private ContextMenuStrip DGVSecLogContextMenuStrip;
        private ToolStripMenuItem SecFilterStripMenuItem;
        private ToolStripSeparator toolStripSeparator17;
        private ToolStripMenuItem SecLogExportStripMenuItem;
        private ToolStripMenuItem SecLogClipboardStripMenuItem;
        private DataGridViewImageColumn dataGridViewImageColumn11;
        private DataGridViewImageColumn dataGridViewImageColumn12;
        private DataGridViewImageColumn dataGridViewImageColumn13;
        /// <summary>
        /// Separate from SaveFileDialog above, so log exports keep their own dialog settings.
        /// </summary>
        private SaveFileDialog LogExportSaveFileDialog;
        private ToolStripMenuItem TesterMenuItem;
        private ToolStripMenuItem StrategyEditorMenuItem;
        private ToolStripMenuItem TradingLogMenuItem;
        private ToolStripMenuItem EditAlgoOrderMenuItem;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn9;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn10;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn11;
        private DataGridViewImageColumn IconDataGridViewImageColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn12;
        /// <summary>
        /// These columns are named after log entry properties: local and server time, mode,
        /// security code, strategy, module, icon and message.
        /// </summary>
        private DataGridViewTextBoxColumn localTimeDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn serverTimeDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn modeTextDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn secCodeDataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn strategyNameDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn moduleNameDataGridViewTextBoxColumn;
        private DataGridViewImageColumn IconDataGridViewImageColumn;
        private DataGridViewTextBoxColumn messageDataGridViewTextBoxColumn;
        /// <summary>
        /// Written as Dialogs.Controls.DraggableTabControl. Inside namespace IxriLia this resolves
        /// to IxriLia.Dialogs.Controls, because the using directive for IxriLia.Dialogs does not
        /// import its nested namespaces.
        /// </summary>
        private Dialogs.Controls.DraggableTabControl SecTabControl;
        /// <summary>
        /// sec_tab_0 is the only securities tab page held in a field; any other page must be
        /// reached through SecTabControl.TabPages.
        /// </summary>
        private TabPage sec_tab_0;
        private ContextMenuStrip TabManagerMenuStrip;
        private ToolStripMenuItem TabManager_AddMenuItem;
        private ToolStripMenuItem TabManager_RenameMenuItem;
        private ToolStripMenuItem TabManager_RemoveMenuItem;
        private ToolStripSeparator toolStripSeparator18;
        private DataGridViewImageColumn dataGridViewImageColumn14;
        private DataGridViewImageColumn dataGridViewImageColumn15;
        private DataGridViewImageColumn dataGridViewImageColumn16;
        private DataGridViewImageColumn dataGridViewImageColumn17;
        private ToolStripSeparator toolStripSeparator19;
        private ToolStripMenuItem SecGroupMenuItem;
        private ToolStripMenuItem SecMarkerMenuItem;
        private DataGridViewImageColumn dataGridViewImageColumn18;
        private DataGridViewImageColumn dataGridViewImageColumn19;
        /// <summary>
        /// The marker submenu has a None entry, a separator, then seven colours from Red to Pink.
        /// </summary>
        private ToolStripMenuItem MarkerNone_MenuItem;
        private ToolStripSeparator toolStripSeparator20;
        private ToolStripMenuItem MarkerRed_MenuItem;
        private ToolStripMenuItem MarkerBlue_MenuItem;
        private ToolStripMenuItem MarkerGreen_MenuItem;
        private ToolStripMenuItem MarkerYellow_MenuItem;
        private ToolStripMenuItem MarkerPurple_MenuItem;
        private ToolStripMenuItem MarkerCyan_MenuItem;
        private ToolStripMenuItem MarkerPink_MenuItem;
        private ImageList TabImageList;
        /// <summary>
        /// The securities grid's columns follow: 45 fields prefixed DG, of which DGStatusImgColumn
        /// and DGSignalImgColumn are image columns and the other 43 are text columns.
        /// </summary>
        private DataGridView SecDataGridView;
        private DataGridViewImageColumn DGStatusImgColumn;
        private DataGridViewTextBoxColumn DGClientCodeColumn;
        private DataGridViewTextBoxColumn DGAccountColumn;
        private DataGridViewTextBoxColumn DGSecCodeColumn;
        private DataGridViewTextBoxColumn DGSecNameColumn;
        private DataGridViewTextBoxColumn DGStrategyNameColumn;
        private DataGridViewTextBoxColumn DGTradeModeColumn;
        private DataGridViewImageColumn DGSignalImgColumn;
        private DataGridViewTextBoxColumn DGTimeFrameColumn;
        private DataGridViewTextBoxColumn DGLotsColumn;
        private DataGridViewTextBoxColumn DGMaxBuyColumn;
        private DataGridViewTextBoxColumn DGMaxSellColumn;
        private DataGridViewTextBoxColumn DGLastPriceColumn;
        private DataGridViewTextBoxColumn DGCurrencyIDColumn;
        private DataGridViewTextBoxColumn DGPriceMinColumn;
        private DataGridViewTextBoxColumn DGPriceMaxColumn;
        private DataGridViewTextBoxColumn DGChangeColumn;
        private DataGridViewTextBoxColumn DGLastChangeColumn;
        private DataGridViewTextBoxColumn DGLotSizeColumn;
        private DataGridViewTextBoxColumn DGLastLotPriceColumn;
        private DataGridViewTextBoxColumn DGEveningSessionAllowedColumn;
        private DataGridViewTextBoxColumn DGOrdersColumn;
        private DataGridViewTextBoxColumn DGAlgoOrdersColumn;
        private DataGridViewTextBoxColumn DGStopOrdersColumn;
        private DataGridViewTextBoxColumn DGTakeOrdersColumn;
        private DataGridViewTextBoxColumn DGYieldColumn;
        private DataGridViewTextBoxColumn DGCouponValueColumn;
        private DataGridViewTextBoxColumn DGCouponPeriodColumn;
        private DataGridViewTextBoxColumn DGAccruedInterestColumn;
        private DataGridViewTextBoxColumn DGMatDateColumn;
        private DataGridViewTextBoxColumn DGNextCouponDateColumn;
        private DataGridViewTextBoxColumn DGDurationColumn;
        private DataGridViewTextBoxColumn DGNominalPriceColumn;
        private DataGridViewTextBoxColumn DGBuyDepoColumn;
        private DataGridViewTextBoxColumn DGSellDepoColumn;
        private DataGridViewTextBoxColumn DGStepPriceColumn;
        private DataGridViewTextBoxColumn DGExpirationDateColumn;
        private DataGridViewTextBoxColumn DGNumContractsColumn;
        private DataGridViewTextBoxColumn DGPosPriceColumn;
        private DataGridViewTextBoxColumn DGResultPosPriceColumn;
        private DataGridViewTextBoxColumn DGSecFinancialResultsColumn;
        /// <summary>
        /// The three FinResultOfPosition columns differ only by suffix: none, InTicks and
        /// InPercents.
        /// </summary>
        private DataGridViewTextBoxColumn DGFinResultOfPositionColumn;
        private DataGridViewTextBoxColumn DGFinResultOfPositionInTicksColumn;
        private DataGridViewTextBoxColumn DGFinResultOfPositionInPercentsColumn;
        private DataGridViewTextBoxColumn DGPositionValuationColumn;

        #endregion
    }
}
