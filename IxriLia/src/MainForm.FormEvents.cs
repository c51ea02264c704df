/*
 * Builds and runs the main window. The constructor wires up the securities grid and its column
 * selector, the two log grids, the menus, and subscriptions to settings items, the connector and
 * the settings store. Load then starts logging and the connector, and Shown restores the child
 * windows. Connection-state and row-status updates go through a hidden Invoke that drops work once
 * closing has begun, and they repaint single rows instead of rebinding. The child windows are
 * created on first request and cached, and their menu checks follow their visibility. On closing,
 * layout, column, filter and per-tab ordering state is saved before handlers are detached. The
 * trade handlers act on SettingsBindingSource.Current, cap enabled items at ten and refuse to
 * enable a duplicate real-mode item.
 */
using IxriLia.Dialogs;
using IxriLia.Properties;
using IxriLia.Components;
using IxriLia.Connector;
using IxriLia.Components.Log;
using IxriLia.Dialogs.Components;
using IxriLia.Dialogs.Helpers;
using IxriLia.Strategy;

using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Connector;
using StrategyInterface;
using System.Data.SQLite;
using System.Reflection;
using System.Drawing;
using NLog;
using System.Threading;

namespace IxriLia
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Starts at construction time, so it holds a valid time before any key has been released.
        /// </summary>
        private DateTime LastKeyUp = DateTime.Now;    // Время последнего отпускания клавиши

        // Фильтры
        private LogFilterCollection MainLogFilter = new LogFilterCollection(false);
        /// <summary>
        /// The two filter collections differ only in the flag passed to the constructor. Their
        /// states are restored by LoadMainLogFilter and LoadSecLogFilter in the constructor and
        /// written back in SaveWindowState.
        /// </summary>
        private LogFilterCollection SecLogFilter = new LogFilterCollection(true);

        /// <summary>
        /// LogList backs SecLogBindingSource (the security log) despite its generic name, and
        /// MainLogList backs MainLogBindingSource. Both are attached in the constructor.
        /// </summary>
        BindingList<LogRow> LogList = new BindingList<LogRow>();
        BindingList<LogRow> MainLogList = new BindingList<LogRow>();

        // Mono, unlike .NET, scales no control's MinimumSize/MaximumSize by the font, so the two floating panels stayed
        // capped at their unscaled size and cut off the scaled buttons and groups; without the caps it scales them as .NET does
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            ControlFloatingPanel.MinimumSize = ControlFloatingPanel.MaximumSize = TradeFloatingPanel.MinimumSize = TradeFloatingPanel.MaximumSize = Size.Empty;
            base.ScaleControl(factor, specified);
        }

        /// <summary>
        /// The order below matters: InitializeComponent must create the controls before any of them
        /// are configured, and the column selectors must exist before the saved column state is
        /// restored into them.
        /// </summary>
        public MainForm()
        {
            // Naming the thread lets log output and debugging tell the UI thread apart from other
            // threads.
            Thread.CurrentThread.Name = "main";
            InitializeComponent();

            // DataSourceChanged is routed to the same handler as PositionChanged, so replacing the
            // list refreshes the dependent controls just as moving to another row does.
            SettingsBindingSource.PositionChanged += SettingsBindingSource_PositionChanged;
            SettingsBindingSource.DataSourceChanged += SettingsBindingSource_PositionChanged;

            // The title ends up as the designer text, then " DEMO", then a space and the assembly
            // version.
            Text += " DEMO";

            Text += " " + Assembly.GetExecutingAssembly().GetName().Version.ToString();

            // Установка максимальной длины TextBox для ввода цены
            ((TextBox)PriceLimit.Controls[1]).MaxLength = 10;
            ((TextBox)QuantityLimit.Controls[1]).MaxLength = 8;
            // The cast assumes the second child control is a TextBox and throws
            // InvalidCastException otherwise. The limits cap typed input at 10 characters for the
            // price and 8 for the quantity.
            SecDataGridView.SetDoubleBuffered();

            // Настройка толщины разделительных линий в заголовке
            SecDataGridView.AdvancedColumnHeadersBorderStyle.Top = DataGridViewAdvancedCellBorderStyle.None;
            // Without a top border and with a single bottom border, the header shows one dividing
            // line under it.
            SecDataGridView.AdvancedColumnHeadersBorderStyle.Bottom = DataGridViewAdvancedCellBorderStyle.Single;

            // Перемещение строк аналогично порядку по столбцу порядка
            new DataGridViewRowsReorderBehavior(SecDataGridView);

            #region Colomn Selector

            // Six groups feed the column selector dialog. Each group is a caption plus the current
            // grid indexes of its columns, looked up with IndexOf, which returns -1 for a column
            // the grid does not contain.
            ColumnSelectorGroup[] columnGroups = { new ColumnSelectorGroup("Основные", SecDataGridView.Columns.IndexOf(DGStatusImgColumn),
                                                                                       SecDataGridView.Columns.IndexOf(DGClientCodeColumn),
                                                                                       SecDataGridView.Columns.IndexOf(DGAccountColumn),
                                                                                       SecDataGridView.Columns.IndexOf(DGSecNameColumn), 
                                                                                       SecDataGridView.Columns.IndexOf(DGSecCodeColumn),
                                                                                       SecDataGridView.Columns.IndexOf(DGStrategyNameColumn),
                                                                                       SecDataGridView.Columns.IndexOf(DGTradeModeColumn),
                                                                                       SecDataGridView.Columns.IndexOf(DGSignalImgColumn), 
                                                                                       SecDataGridView.Columns.IndexOf(DGTimeFrameColumn),                                                                                       
                                                                                       SecDataGridView.Columns.IndexOf(DGMaxBuyColumn),
                                                                                       SecDataGridView.Columns.IndexOf(DGMaxSellColumn),
                                                                                       SecDataGridView.Columns.IndexOf(DGOrdersColumn),
                                                                                       SecDataGridView.Columns.IndexOf(DGAlgoOrdersColumn),                                                                                       
                                                                                       SecDataGridView.Columns.IndexOf(DGStopOrdersColumn), 
                                                                                       SecDataGridView.Columns.IndexOf(DGTakeOrdersColumn)),
                                                 new ColumnSelectorGroup("Цена", SecDataGridView.Columns.IndexOf(DGLastPriceColumn), 
                                                                                 SecDataGridView.Columns.IndexOf(DGCurrencyIDColumn),
                                                                                 SecDataGridView.Columns.IndexOf(DGPriceMinColumn),
                                                                                 SecDataGridView.Columns.IndexOf(DGPriceMaxColumn),
                                                                                 SecDataGridView.Columns.IndexOf(DGLastChangeColumn),                                                                                
                                                                                 SecDataGridView.Columns.IndexOf(DGChangeColumn)),
                                                 new ColumnSelectorGroup("Фондовый рынок", SecDataGridView.Columns.IndexOf(DGLotSizeColumn),
                                                                                               SecDataGridView.Columns.IndexOf(DGLastLotPriceColumn),
                                                                                               SecDataGridView.Columns.IndexOf(DGEveningSessionAllowedColumn)),
                                                 new ColumnSelectorGroup("Облигации", SecDataGridView.Columns.IndexOf(DGYieldColumn),
                                                                                    SecDataGridView.Columns.IndexOf(DGCouponValueColumn),
                                                                                    SecDataGridView.Columns.IndexOf(DGCouponPeriodColumn),
                                                                                    SecDataGridView.Columns.IndexOf(DGAccruedInterestColumn),
                                                                                    SecDataGridView.Columns.IndexOf(DGMatDateColumn),
                                                                                    SecDataGridView.Columns.IndexOf(DGNextCouponDateColumn),
                                                                                    SecDataGridView.Columns.IndexOf(DGDurationColumn),                                                                                    
                                                                                    SecDataGridView.Columns.IndexOf(DGNominalPriceColumn)),
                                                 new ColumnSelectorGroup("Срочный рынок", SecDataGridView.Columns.IndexOf(DGBuyDepoColumn),
                                                                                  SecDataGridView.Columns.IndexOf(DGSellDepoColumn),
                                                                                  SecDataGridView.Columns.IndexOf(DGStepPriceColumn),                                                                                                                                                                 
                                                                                  SecDataGridView.Columns.IndexOf(DGExpirationDateColumn),
                                                                                  SecDataGridView.Columns.IndexOf(DGNumContractsColumn)),
                                                 new ColumnSelectorGroup("Позиция", SecDataGridView.Columns.IndexOf(DGLotsColumn), 
                                                                                 SecDataGridView.Columns.IndexOf(DGPosPriceColumn),
                                                                                 SecDataGridView.Columns.IndexOf(DGResultPosPriceColumn),
                                                                                 SecDataGridView.Columns.IndexOf(DGSecFinancialResultsColumn),                                                                                                                                                                 
                                                                                 SecDataGridView.Columns.IndexOf(DGFinResultOfPositionColumn),
                                                                                 SecDataGridView.Columns.IndexOf(DGFinResultOfPositionInTicksColumn),                                                                                 
                                                                                 SecDataGridView.Columns.IndexOf(DGFinResultOfPositionInPercentsColumn), 
                                                                                 SecDataGridView.Columns.IndexOf(DGPositionValuationColumn))
                                                                                 
                                               };

            // The selector receives the grid, the groups, a count argument and a fixed dialog
            // size. It is stored in DGVColumnSelector, and its GetColumnConfig output is saved per
            // tab in SaveWindowState.
            DGVColumnSelector = new DataGridViewColumnSelector(SecDataGridView, columnGroups, 4, new Size(550, 370));

            #endregion

            #region Настройка таблицы журнала

            // The main log grid gets the same header borders as the securities grid.
            MainLogDGV.AdvancedColumnHeadersBorderStyle.Top = DataGridViewAdvancedCellBorderStyle.None;
            MainLogDGV.AdvancedColumnHeadersBorderStyle.Bottom = DataGridViewAdvancedCellBorderStyle.Single;
            MainLogColumnSelector = new DataGridViewColumnSelector(MainLogDGV);
            // Saved state is restored immediately. The matching GetColumnState call in
            // SaveWindowState writes it back, so column order and visibility survive restarts.
            MainLogColumnSelector.RestoreColumnState(Settings.Default.MainLogColumnsState);
            MainLogDGV.SetDoubleBuffered();

            SecLogDGV.AdvancedColumnHeadersBorderStyle.Top = DataGridViewAdvancedCellBorderStyle.None;
            SecLogDGV.AdvancedColumnHeadersBorderStyle.Bottom = DataGridViewAdvancedCellBorderStyle.Single;
            // The security log is set up in the same way but keeps its state in a separate
            // settings key.
            SecLogColumnSelector = new DataGridViewColumnSelector(SecLogDGV);
            SecLogColumnSelector.RestoreColumnState(Settings.Default.SecLogColumnsState);
            SecLogDGV.SetDoubleBuffered();

            #endregion

            // Tab setup runs before the menus and event subscriptions that follow.
            TabManager_Initialize();

            // Меню строки. Купить / Продать: команды торговой панели (лимитированная по цене панели и рыночная)
            BuyMenuItem.DropDownItems.Add("Лимитированная", null, BuyLimit_Click);
            // The limit items reuse the trade panel handlers below, so the menu and the panel send
            // the same order from the current row, price field and quantity field.
            BuyMenuItem.DropDownItems.Add("Рыночная", null, BuyMarket_Click);
            SellMenuItem.DropDownItems.Add("Лимитированная", null, SellLimit_Click);
            SellMenuItem.DropDownItems.Add("Рыночная", null, SellMarket_Click);
            // Снять заявки: все / на покупку / на продажу (как горячие клавиши 25-27)
            KillOrderMenuItem.DropDownItems.Add("Все", null, (o, a) => KillAllOrders());
            // Each lambda ignores its sender and arguments and only calls the matching kill
            // method.
            KillOrderMenuItem.DropDownItems.Add("На покупку", null, (o, a) => KillBuyOrders());
            KillOrderMenuItem.DropDownItems.Add("На продажу", null, (o, a) => KillSellOrders());

            // Both connector events call UpdateConnectionState, which does its UI work through
            // this form's Invoke rather than touching the status controls directly.
            ConnectorHelper.Connector.StateChanged += (s, e) => { UpdateConnectionState(); };
            ConnectorHelper.Connector.TerminalConnectionStateChanged += () => { UpdateConnectionState(); };

            // With KeyPreview set, the form receives key events before the focused control does.
            // The child windows also forward their KeyUp and KeyDown events to the same handlers.
            KeyPreview = true;
            // These two handlers repaint individual rows and cells when a settings item reports a
            // status or data change.
            Settings_item.StatusChanged += Settings_item_StatusChanged;
            Settings_item.GUIDataChanged += Settings_item_GUIDataChanged;
            SettingsHelper.OnSecListChanged += SettingsHelper_OnSecListChanged;

            Authorization.NewVersionAvailable += Authorization_NewVersionAvailable;

            Settings.Default.PropertyChanged += Default_PropertyChanged;

            LogHelper.OnLogEvent += LogHelper_OnLogEvent;

            // The grids are bound through binding sources, so adding rows to these lists updates
            // the log tables.
            SecLogBindingSource.DataSource = LogList;
            MainLogBindingSource.DataSource = MainLogList;

            CustomStrategyHelper.ConfigChanged += CustomStrategyHelper_ConfigChanged;

            // With formattingEnabled set to false, Enabled takes the Is_Imitation value of the
            // current settings item directly. It changes when the position moves or when the
            // bindings are reset.
            QuantityLimit.DataBindings.Add("Enabled", SettingsBindingSource, "Is_Imitation", false);
            ReverseButton.DataBindings.Add("Enabled", SettingsBindingSource, "Is_Imitation", false);

            // Both menu items start disabled, and nothing here enables them again.
            LicenceMenuItem.Enabled = false;
            ReverseMenuItem.Enabled = false;

            LoadMainLogFilter();
            LoadSecLogFilter();

            // View settings and the tray notification are set up last, after the filters have been
            // loaded.
            ViewSettingsLoad();

            Use_Notify();
        }

        /// <summary>
        /// Главная форма загружена
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            // Возвращаем видимость всех скрытых вкладок (костыль VS)
            foreach (TabPage tab in SystemLogTabControl.TabPages)
            {
                // Showing each page once makes every tab of the log tab control available again
                // after the designer hides them.
                tab.Show();
            }

            // Instance is assigned before logging is initialised and the connector is started, so
            // whatever those steps trigger can already find this form.
            Instance = this;
            LogHelper.Initialization();

            LoadSecLog();
            // The connector starts only after the security log has been loaded.
            ConnectorHelper.Connector.Start();            
            
            // Проверка обновления
            Authorization.CheckUpdateAsync();

            // Called directly so the status icons reflect the current state even if no connector
            // event fires after startup.
            UpdateConnectionState();
        }

        /// <summary>
        /// Shown fires after the form is first displayed, so the child windows restored here open
        /// over a visible owner.
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            // The log panel size is restored before the child windows.
            LoadLogWindowSize();
            RestoreWindowState();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The tray icon is disposed first so it disappears as soon as closing begins.
            NotifyIcon.Dispose();
            // The exit entry is added before the logging call below, so it is part of the final
            // log write.
            LogHelper.Add("Выход из программы", LogIcon.None);  // Запись в лог

            // Окончательная запись лог-файла
            NLog.LogManager.SuspendLogging().Dispose();
              
            // State is saved while the child forms and controls still report their real visibility
            // and sizes.
            SaveWindowState();               

            // Отписка от событий
            SettingsBindingSource.PositionChanged -= SettingsBindingSource_PositionChanged;
            // DataSourceChanged was attached to the PositionChanged handler in the constructor, so
            // it is detached here with the same handler.
            SettingsBindingSource.DataSourceChanged -= SettingsBindingSource_PositionChanged;
            Settings_item.StatusChanged -= Settings_item_StatusChanged;
            Settings_item.GUIDataChanged -= Settings_item_GUIDataChanged;
            SettingsHelper.OnSecListChanged -= SettingsHelper_OnSecListChanged;
            SettingsFilterTabs.OnTabChanged -= SettingsFilterTabs_OnTabChanged;
            Authorization.NewVersionAvailable -= Authorization_NewVersionAvailable;

            // Set last. From here on, both Invoke overloads drop every delegate, so late
            // background events no longer queue work for a closing form.
            FormIsClosing = true;
        }

        /// <summary>
        /// Declared with new, this hides Control.Invoke for calls made through a MainForm
        /// reference. The delegate is handed to TryBeginInvoke, so callers here do not wait for it
        /// to run.
        /// </summary>
        public new void Invoke(Delegate method)
        {
            if (!FormIsClosing) this.TryBeginInvoke(method); // Если форма этого потока закрывается, нет смысла ждать завершения
        }

        /// <summary>
        /// The overload with arguments follows the same rule and passes args through to
        /// TryBeginInvoke.
        /// </summary>
        public void Invoke(Delegate method, params object[] args)
        {
            if (!FormIsClosing) this.TryBeginInvoke(method, args); // Если форма этого потока закрывается, нет смысла ждать завершения
        }

        /// <summary>
        /// Opens only the child windows that SaveWindowState recorded as visible. Each property
        /// creates its form on first access.
        /// </summary>
        private void RestoreWindowState()
        {
            // Загружаем состояния окон
            if (Settings.Default.WinTradeConfigVisible) TradeConfig.Show();
            if (Settings.Default.WinDealsVisible) Deals_Form.Show();
            if (Settings.Default.WinOrdersVisible) Orders_Form.Show();
            if (Settings.Default.WinStopOrdersVisible) StopOrders_Form.Show();
            if (Settings.Default.WinDOMVisible) DepthOfMarket_Form.Show();
        }

        /// <summary>
        /// Nothing is saved while the form is hidden. The settings written here are read back by
        /// the constructor, RestoreWindowState and the child-form getters.
        /// </summary>
        private void SaveWindowState()
        {
            // Only the size, position and splitter are skipped when the window is minimised or
            // maximised at exit; the rest is saved in every state.
            if (Visible)
            {
                //Запоминание положения окон
                if (WindowState == FormWindowState.Normal)
                {
                    // Only the Normal state is stored, so a restart restores the last
                    // non-minimised, non-maximised bounds.
                    Settings.Default.WinHeight = Height;
                    Settings.Default.WinWidth = Width;
                    Settings.Default.WinStartPosition = this.Location;
                    Settings.Default.PanelSplitterDistance = SecAndLogSplitContainer.SplitterDistance;
                }

                // Запоминание состояния окон
                Settings.Default.WinTradeConfigVisible = TradeConfig.Visible;
                Settings.Default.WinDealsVisible = Deals_Form.Visible;
                Settings.Default.WinOrdersVisible = Orders_Form.Visible;
                Settings.Default.WinStopOrdersVisible = StopOrders_Form.Visible;
                Settings.Default.WinDOMVisible = DepthOfMarket_Form.Visible;
                // Log visibility is taken from whether the lower split panel is enabled, not from
                // its visibility.
                Settings.Default.WinLogVisible = SecAndLogSplitContainer.Panel2.Enabled;

                Settings.Default.WinControlPanelVisible = ControlPanel.Visible;
                Settings.Default.WinManualTradeVisible = TradePanel.Visible;

                // TopMost is saved here, and each child form copies it at creation in its getter.
                Settings.Default.WinOnTop = TopMost;

                //Сохранение порядка столбцов и видимости столбцов в логе
                Settings.Default.MainLogColumnsState = MainLogColumnSelector.GetColumnState();
                Settings.Default.SecLogColumnsState = SecLogColumnSelector.GetColumnState();

                //Сохранение фильтров лога
                Settings.Default.MainLogFilterState = MainLogFilter.GetState();
                Settings.Default.SecLogFilterState = SecLogFilter.GetState();

                // Применение настроек
                Settings.Default.Save();

                // Запись конфигурации выбранной вкладки
                SettingsFilterTabs.SetColumnsState(SelectedTab, DGVColumnSelector.GetColumnConfig());

                // If the data source is not an IList of Settings_item, the ordering write below is
                // skipped.
                var list = SettingsBindingSource.DataSource as IList<Settings_item>;

                // The sort key is the sorted column's DataPropertyName, or an empty string if no
                // column is sorted or it has no property name. The ids are stored in the current
                // list order, for example ids 7, 3, 9 for the rows shown top to bottom.
                if (list != null)
                {
                    // Запись порядка инструментов выбранной вкладки                
                    SettingsFilterTabs.SaveSecOrdering(SelectedTab,
                                                       SecDataGridView.SortedColumn != null && SecDataGridView.SortedColumn.DataPropertyName != string.Empty ? SecDataGridView.SortedColumn.DataPropertyName : string.Empty,
                                                       SecDataGridView.SortOrder,
                                                       list.Select(a => a.id).ToArray());
                }
            }
        }

        /// <summary>
        /// Обновление состояния подключения
        /// </summary>
        private void UpdateConnectionState()
        {
            // The whole body runs through the form's Invoke, so the status strip is only touched
            // on the UI thread, and not at all once the form is closing.
            Invoke(delegate ()
            {
                // Состояние подключения коннектора
                ConnectorState cs = ConnectorHelper.Connector.ConnectorState;

                // img stays null for any state outside the four cases, and the icon is then left
                // unchanged.
                Image img = null;

                switch (cs)
                {
                    case ConnectorState.Connected:
                        img = Resources.button_blank_green_10;
                        img.Tag = "button_blank_green_10";
                        ConnectorStatus.ToolTipText = "Коннектор - подключен";
                        break;
                    // Connecting and Disconnected share the red icon and differ only in their
                    // tooltip.
                    case ConnectorState.Connecting:
                        img = Resources.button_blank_red_10;
                        img.Tag = "button_blank_red_10";
                        ConnectorStatus.ToolTipText = "Коннектор - идет подключение";
                        break;
                    case ConnectorState.Disconnected:
                        img = Resources.button_blank_red_10;
                        img.Tag = "button_blank_red_10";
                        ConnectorStatus.ToolTipText = "Коннектор - отключен";
                        break;
                    case ConnectorState.Disconnecting:
                        img = Resources.button_blank_gray_10;
                        img.Tag = "button_blank_gray_10";
                        ConnectorStatus.ToolTipText = "Коннектор - отключение";
                        break;
                }

                // The tags are compared so the image is replaced only when the state actually
                // changes. A repeated event with the same state leaves the current icon in place.
                if (img != null && img.Tag != ConnectorStatus.Image.Tag) ConnectorStatus.Image = img;

                // Подключен ли коннектор терминала
                Image img2 = null;

                // The server icon depends on both values. A connected terminal gives green.
                // Otherwise it is red, with an explanatory tooltip only when the connector itself
                // is Connected, and an empty tooltip when it is not.
                if (ConnectorHelper.Connector.IsTerminalConnected)
                {
                    img2 = Resources.button_blank_green_10;
                    img2.Tag = "button_blank_green_10";
                    ServerStatus.ToolTipText = "Подключен к серверу QUIK";
                }
                else
                {
                    // Если коннектор подключен, но сервер еще не подключен
                    if (cs == ConnectorState.Connected)
                    {
                        img2 = Resources.button_blank_red_10;
                        img2.Tag = "button_blank_red_10";
                        ServerStatus.ToolTipText = "Отсутствует подключение к серверу QUIK";
                    }
                    else
                    {
                        img2 = Resources.button_blank_red_10;
                        img2.Tag = "button_blank_red_10";
                        ServerStatus.ToolTipText = "";
                    }
                }

                // As with the connector icon, the server icon is only swapped when its tag differs
                // from the current one.
                if (img2 != null && img2.Tag != ServerStatus.Image.Tag) ServerStatus.Image = img2;
            });
        }

        /// <summary>
        /// Creates the trade configuration window once and returns the cached instance afterwards.
        /// Only its height is restored from settings.
        /// </summary>
        private TradeConfigForm GetTradeConfig()
        {
            if (_TradeConfig == null)
            {
                // Окно торговли (Div#1)
                _TradeConfig = new TradeConfigForm(ref SettingsBindingSource, this);
                // As an owned form it stays above the main window and follows it when the main
                // window is minimised.
                _TradeConfig.Owner = this;
                _TradeConfig.Height = Settings.Default.WinTradeConfigHeight;
                _TradeConfig.TopMost = TopMost;

                // Forwarding keys makes the main form's hotkeys work while this window has focus.
                _TradeConfig.KeyUp += MainForm_KeyUp;
                _TradeConfig.KeyDown += MainForm_KeyDown;

                // Обработка события отображения / скрытия формы
                _TradeConfig.VisibleChanged += (o, e) => { TradePanelMenuItem.Checked = ((TradeConfigForm)o).Visible; };
            }

            return _TradeConfig;
        }

        /// <summary>
        /// Same lazy pattern as GetTradeConfig, but both width and height are restored from
        /// settings.
        /// </summary>
        private TradesForm GetDealsForm()
        {
            if (_Trades_Form == null)
            {
                // Объединенная таблица сделок
                _Trades_Form = new TradesForm(SettingsBindingSource);
                _Trades_Form.Owner = this;
                _Trades_Form.Height = Settings.Default.WinDealsHeight;
                _Trades_Form.Width = Settings.Default.WinDealsWidth;
                _Trades_Form.TopMost = TopMost;

                _Trades_Form.KeyUp += MainForm_KeyUp;
                _Trades_Form.KeyDown += MainForm_KeyDown;

                // Обработка события отображения / скрытия формы
                _Trades_Form.VisibleChanged += (o, e) => { DealsMenuItem.Checked = ((TradesForm)o).Visible; };
            }

            return _Trades_Form;
        }

        /// <summary>
        /// Orders window, created once and cached. Its size comes from its own settings keys.
        /// </summary>
        private OrdersForm GetOrdersForm()
        {
            if (_Orders_Form == null)
            {
                // Объединенная таблица заявок
                _Orders_Form = new OrdersForm(SettingsBindingSource);
                _Orders_Form.Owner = this;
                _Orders_Form.Height = Settings.Default.WinOrdersHeight;
                _Orders_Form.Width = Settings.Default.WinOrdersWidth;
                _Orders_Form.TopMost = TopMost;

                _Orders_Form.KeyUp += MainForm_KeyUp;
                _Orders_Form.KeyDown += MainForm_KeyDown;

                // Обработка события отображения / скрытия формы
                _Orders_Form.VisibleChanged += (o, e) => { OrdersMenuItem.Checked = ((OrdersForm)o).Visible; };
            }

            return _Orders_Form;
        }

        /// <summary>
        /// Stop-orders window, created once and cached, with the same wiring as the orders window.
        /// </summary>
        private StopOrdersForm GetStopOrdersForm()
        {
            if (_StopOrders_Form == null)
            {
                // Объединенная таблица стоп-заявок
                _StopOrders_Form = new StopOrdersForm(SettingsBindingSource);
                _StopOrders_Form.Owner = this;
                _StopOrders_Form.Height = Settings.Default.WinStopOrdersHeight;
                _StopOrders_Form.Width = Settings.Default.WinStopOrdersWidth;
                _StopOrders_Form.TopMost = TopMost;

                _StopOrders_Form.KeyUp += MainForm_KeyUp;
                _StopOrders_Form.KeyDown += MainForm_KeyDown;

                // Обработка события отображения / скрытия формы
                _StopOrders_Form.VisibleChanged += (o, e) => { StopOrdersMenuItem.Checked = ((StopOrdersForm)o).Visible; };
            }

            return _StopOrders_Form;
        }

        /// <summary>
        /// The order book window receives this form through its constructor and does not set Owner
        /// here. TopMost, size, visibility tracking and key forwarding are set up as for the other
        /// windows.
        /// </summary>
        private DepthOfMarketForm GetDOMForm()
        {
            if (_DepthOfMarket_Form == null)
            {
                // Стакан
                _DepthOfMarket_Form = new DepthOfMarketForm(this, SettingsBindingSource);

                _DepthOfMarket_Form.TopMost = TopMost;
                _DepthOfMarket_Form.Height = Settings.Default.WinDOMHeight;
                _DepthOfMarket_Form.Width = Settings.Default.WinDOMWidth;
                // Обработка события отображения / скрытия формы
                _DepthOfMarket_Form.VisibleChanged += (o, e) => { DOMToolStripMenuItem.Checked = ((DepthOfMarketForm)o).Visible; };
                _DepthOfMarket_Form.KeyUp += MainForm_KeyUp;
                _DepthOfMarket_Form.KeyDown += MainForm_KeyDown;
            }

            return _DepthOfMarket_Form;
        }

        /// <summary>
        /// Fake-mode items are ignored. For any other item, the row matching its list index is
        /// refreshed on the UI thread.
        /// </summary>
        private void Settings_item_StatusChanged(object sender, StatusChangedEventArgs e)
        {
            Settings_item Si = sender as Settings_item;

            if (Si.Mode == TradeMode.Fake) return;

            Invoke((Action)delegate
                {
                    // The index is looked up inside the delegate, so it reflects the list at the
                    // moment the delegate runs, not when the event was raised.
                    int index = SettingsBindingSource.List.IndexOf(Si);

                    // The bounds check skips items that are no longer in the list (index -1) and
                    // rows the grid has not created yet.
                    if (index >= 0 && SecDataGridView.Rows.Count > 0 && index < SecDataGridView.Rows.Count)
                    {
                        // Enabling or disabling the current row resets the bindings, so bound
                        // controls such as the trade panel re-read their enabled state. Any other
                        // status change only repaints the row.
                        if (SettingsBindingSource.Position == index && (e.NewStatus == SecurityStatus.Disabled ||
                                                                        e.OldStatus == SecurityStatus.Disabled))
                        {
                            // Mono's ResetCurrentItem doesn't re-read simple bindings; ResetBindings does
                            SettingsBindingSource.ResetBindings(false);
                        }
                        else
                        {
                            // InvalidateRow only repaints the row and does not rebind it.
                            SecDataGridView.InvalidateRow(index);
                        }
                    }
                });
        }

        /// <summary>
        /// Property names starting with DG map to grid cells. Five GUI_ names map to the price
        /// control's bindings. Any other name does nothing.
        /// </summary>
        private void Settings_item_GUIDataChanged(object sender, GUIDataChangedEventArgs e)
        {
            Settings_item si = sender as Settings_item;

            // Fake-mode items and items without data are ignored before any lookup.
            if (si.Mode == TradeMode.Fake || si.Data == null)  return;

            if (e.PropertyName.StartsWith("DG"))
            {
                int index = SettingsBindingSource.List.IndexOf(si);

                if (index >= 0 && SecDataGridView.Rows.Count > 0 && index < SecDataGridView.Rows.Count)
                {
                    foreach (DataGridViewColumn dgvColumn in SecDataGridView.Columns)
                    {
                        // The column is matched by the Data_ prefix plus the property name. For
                        // example, a change to DGAbc repaints only the cell bound to Data_DGAbc in
                        // that item's row.
                        if (dgvColumn.DataPropertyName == "Data_" + e.PropertyName)
                            SecDataGridView.InvalidateCell(dgvColumn.Index, index);
                    }
                }
            }
            else if (e.PropertyName == "GUI_PriceInput" || e.PropertyName == "GUI_StepPrice" || e.PropertyName == "GUI_ScalePrice" || e.PropertyName == "GUI_PriceBackColor" || e.PropertyName == "GUI_PriceForeColor") 
            {
                // Only bindings whose member equals Data_ plus the property name re-read their
                // value, so a change to GUI_StepPrice refreshes just the Data_GUI_StepPrice
                // binding.
                foreach (Binding binding in PriceLimit.DataBindings)
                {
                    if ("Data_" + e.PropertyName == binding.BindingMemberInfo.BindingMember) binding.ReadValue();
                }
            }
        }        

        private void CustomStrategyHelper_ConfigChanged(object sender, CSConfigChangedEventArgs e)
        {
            // A strategy config change can affect any row, so the whole grid is repainted.
            SecDataGridView.Refresh();
        }

        private void AddSecurity_Click(object sender, EventArgs e)
        {
            // The item is added to the selected tab's group. A false result is taken to mean the
            // item limit was reached and is only logged.
            if (!SettingsHelper.AddItem(GetSelectedTabGroup()))
            {
                LogHelper.Add("Невозможно добавить инструмент. Достигнут максимум инструментов!", LogIcon.Info); // Запись в лог
            }
        }

        private void DellSecurity_Click(object sender, EventArgs e)
        {
            // Current is the selected row. When the list is empty, DeleteSecurity does nothing.
            Settings_item S = (Settings_item)SettingsBindingSource.Current;
            DeleteSecurity(S);
        }

        private void DeleteSecurity(Settings_item S)
        {
            // The Count check keeps the dialog from reading SecCode when there is no current item.
            // Deletion happens only if the user answers Yes.
            if (SettingsBindingSource.Count > 0)
            {
                if (MessageBox.Show(this, string.Format("Вы действительно хотите удалить {0}?", S.SecCode),
                    "Подтверждение удаления", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    SettingsHelper.DeleteItem(S);
                }
            }
        }

        /// <summary>
        /// Сохранение настроек в файл
        /// </summary>
        private void SaveData_Click(object sender, EventArgs e)
        {
            // Saves the settings list through SettingsHelper, separately from the window settings
            // saved on exit.
            SettingsHelper.SaveSettings();
        }
      
        private void RunWorkButton_Click(object sender, EventArgs e)
        {
            Settings_item S = (Settings_item)SettingsBindingSource.Current;
            SecEnableDisable(S);
        }

        /// <summary>
        /// Toggles Enabled on S. Both checks apply only when S is about to be enabled, so disabling
        /// is always allowed.
        /// </summary>
        public void SecEnableDisable(Settings_item S)
        {
            // Enabled items are counted across the whole settings list, not just the selected tab.
            var enabled = SettingsHelper.GetSettingsList().Count(a => a.Enabled);

            // With 10 items enabled, enabling an 11th is refused, while disabling one of the 10
            // still works.
            if (!S.Enabled && enabled >= 10)
            {
                MessageBox.Show(this, "Невозможно начать работу по бумаге, т.к. достигнут максимум активных инструментов для демо версии (10).",
                                "Достигнут максимум активных инструметов", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }


            bool isConflict = false;

            // The conflict check covers only enabled items in TradeMode.Real with the same
            // security, class, account and client code. A match blocks enabling, and S itself is
            // excluded because it is still disabled.
            if (!S.Enabled && SettingsHelper.GetSettingsList().Count(a => a.Enabled && a.Mode == TradeMode.Real &&
                                                                          a.SecCode == S.SecCode && a.ClassCode == S.ClassCode && a.Account == S.Account && a.ClientCode == S.ClientCode) > 0)
            {
                // The client code is added to the message only for the MICEX, SPBXM and SMART
                // exchanges. For other exchanges the message shows only the security code and
                // account.
                MessageBox.Show(this, string.Format("Невозможно начать работу по инструменту,\nт.к. уже активен инструмент с аналогичными параметрами:\n(Реальные торги/{0}/{1}{2})", S.SecCode, S.Account,
                                                     S.Exchange == ExchangeType.MICEX |  S.Exchange == ExchangeType.SPBXM | S.Exchange == ExchangeType.SMART ? "/" + S.ClientCode : string.Empty), 
                                "Невозможно начать работу по инструменту", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                isConflict = true;
            }


            if (!isConflict)
            {
                // Enabled is toggled only when neither check has stopped it.
                S.Enabled = !S.Enabled;
                // Mono's ResetItem doesn't re-read simple bindings (the run button, the trade panel);
                // ResetBindings does
                SettingsBindingSource.ResetBindings(false);
            }
        }

        /// <summary>
        /// Buys at the price panel's limit price for the current row, after TradeHelper has
        /// adjusted the quantity to the risk limits.
        /// </summary>
        private void BuyLimit_Click(object sender, EventArgs e)
        {
            // Вычисление свободного доступа по счету            
            Settings_item S = (Settings_item)SettingsBindingSource.Current;

            string message;
            // CorrectQty2Risk returns the adjusted quantity and a message that is empty when no
            // adjustment or problem was reported.
            int qty = TradeHelper.CorrectQty2Risk(S, (int)QuantityLimit.Value, Operation.Buy, PriceLimit.Value, out message);

            // The message is logged as a warning when some quantity remains, and as an error when
            // the result is zero or less.
            if (message != string.Empty) LogHelper.Add(message, qty > 0 ? LogIcon.Warning : LogIcon.Error);

            // Отправка заявки
            ConnectorHelper.Connector.SendOrder(S, Operation.Buy, PriceLimit.Value, qty, TransOwner.Strategy, string.Empty);
        }

        /// <summary>
        /// Mirror of BuyLimit_Click with Operation.Sell: the same quantity correction, logging rule
        /// and order call.
        /// </summary>
        private void SellLimit_Click(object sender, EventArgs e)
        {
            // Вычисление свободного доступа по счету           
            Settings_item S = (Settings_item)SettingsBindingSource.Current;

            string message;
            int qty = TradeHelper.CorrectQty2Risk(S, (int)QuantityLimit.Value, Operation.Sell, PriceLimit.Value, out message);

            // The same rule applies: a warning if qty is positive, otherwise an error.
            if (message != string.Empty) LogHelper.Add(message, qty > 0 ? LogIcon.Warning : LogIcon.Error);

            // Отправка заявки
            ConnectorHelper.Connector.SendOrder(S, Operation.Sell, PriceLimit.Value, qty, TransOwner.Strategy, string.Empty);
        }
    }
}
