/*
 * Holds the complete configuration of one trading item: a security code, a strategy, and the
 * item's order, stop, risk, commission and time-window settings. These settings are written to and
 * read from XML and edited through a GUI. The constructor fills defaults, then properties are
 * assigned by the caller or by deserialization. InitializeData must run next: it loads the
 * strategy's controls, builds GUIData and ModulesManager outside Fake mode, and only then sets
 * Initialized, which several setters check before reacting. Mode gates many values, so in Real
 * mode quantities read 1 and several features read false. Status, mode, strategy and GUI-data
 * changes are raised through static events shared by all instances and carrying the item's id.
 */
namespace IxriLia
{
    using Custom.Xml.Serialization;
    using IxriLia.Components;
    using IxriLia.Components.AlgoOrders;
    using IxriLia.Components.Log;
    using IxriLia.Connector;
    using IxriLia.Dialogs.Components;
    using IxriLia.Modules;
    using IxriLia.Properties;
    using IxriLia.Strategy;
    using StrategyInterface;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Threading;
    using System.Xml.Serialization;

    [Serializable, Obfuscation(ApplyToMembers=true, Feature="renaming")]
    [TypeDescriptionProvider(typeof(MyTypeDescriptionProvider<GUIData>))]
    public sealed class Settings_item : SettingsFilter, ISettingsExtended, ISettings, ISecInfo, IDataErrorInfo, IXmlDeserializationCallback, IDisposable
    {
        /// <summary>
        /// The static events start with an empty handler, so raising them without a null check
        /// cannot throw when nobody has subscribed; subscribers receive events from every instance
        /// and tell items apart by the id in the arguments.
        /// </summary>
        public static event EventHandler<EventArgs> StrategyChanged = delegate (object sender, EventArgs e) {  };

        public static event EventHandler<StatusChangedEventArgs> StatusChanged = delegate (object sender, StatusChangedEventArgs e) {  };

        public static event EventHandler<TradeModeChangedEventArgs> TradeModeChanged = delegate (object sender, TradeModeChangedEventArgs e) {  };

        public static event EventHandler<GUIDataChangedEventArgs> GUIDataChanged = delegate (object sender, GUIDataChangedEventArgs e) {  };

        /// <summary>
        /// Shared counter for instance ids; because Interlocked.Increment returns the incremented
        /// value, the first item created gets id 2, the next 3, and so on.
        /// </summary>
        private static int lastId = 1;

        /// <summary>
        /// Fills every setting with its default. Several assignments go through property setters
        /// with side effects: ClassCode derives Exchange, and the indicator-ID setters do nothing
        /// because Initialized is not yet set. The strategy is only named here; InitializeData must
        /// be called later to load it.
        /// </summary>
        public Settings_item()
        {
            // Interlocked keeps ids unique when items are created on several threads; the id
            // setter also derives the emulator account name from this value.
            this.id = Interlocked.Increment(ref lastId);
            this.IsCopy = false;
            this.GUI_QuantityLimit = 1;
            this._Status = SecurityStatus.Disabled;
            this.ClientCode = "12345";
            this.Real_Account = "L01+00000F00";
            this.SecCode = "NEW";
            // Assigning ClassCode runs its setter, which recomputes Exchange from the empty class
            // code.
            this.ClassCode = string.Empty;
            this.LimitKind = 2;
            // Written to the field, so no mode-change event path runs during construction; because
            // the mode is Real here, the quantity setters further down store 1 whatever value they
            // are given.
            this._Mode = StrategyInterface.TradeMode.Real;
            this.EMU_Account = "EMU_000";
            this.EMU_LogDeals = false;
            this.SaveEmulatorState = false;
            this.StrategyName = "Нет";
            // Written to the field to bypass the CustomStrategyConfigId setter, which would try to
            // reload the strategy.
            this._CustomStrategyConfigId = 0;
            this.StrategyVersion = string.Empty;
            this.HelpAvailable = false;
            this.StrategyHelpFile = string.Empty;
            this.StrategyPriceKey = null;
            this.IsStrategyUsedOnQuote = false;
            this.OneWayDealEnable = false;
            this.OneWayDealLimit = 100;
            this.TradesOnBarClose = false;
            this.TradesOnBarCloseType = 1;
            this.BarCloseTime = 5;
            this.SkipFirstDeal = true;
            this.IncreasePositionBySignal = false;
            this.ReversPosition = false;
            this.SignalInversion = false;
            this.CloseByOpenSignal = false;
            this.ExitByHighLow = false;
            this.ExitByHighLowSpread = 0M;
            this.TradeBlockingDisable = false;
            this.OneTradeOnBar = false;
            this.PosType = 3;
            this.QuantityType = 0;
            this.QuantityLong = 1M;
            this.QuantityShort = 1M;
            this.OpenOrderPriceType = 0;
            this.OpenOrderPriceKoef = 0.5M;
            this.OpenOrderSlippageType = 0;
            this.OpenOrderSlippage = 0M;
            this.OpenOrderWaitingEnabled = true;
            this.OpenOrderWaiting = 10;
            this.OpenOrderCheckMaxLots = true;
            this.OpenOrderСonfirmation = false;
            this.OpenOrderСonfirmationTime = 0M;
            this.OpenOrderUseAlgo = false;
            this.OpenOrderAlgoType = AlgoOrderType.Iceberg;
            this.CloseOrderPriceType = 0;
            this.CloseOrderPriceKoef = 0.5M;
            this.CloseOrderSlippageType = 0;
            this.CloseOrderSlippage = 0M;
            this.CloseOrderWaitingEnabled = true;
            this.CloseOrderWaiting = 10;
            this.CloseOrderMinProfitVal = 0M;
            this.CloseOrderMinProfit = false;
            this.CloseOrderMinProfitUnit = 0;
            this.CloseOrderСonfirmation = false;
            this.CloseOrderСonfirmationTime = 0M;
            this.CloseOrderUseAlgo = false;
            this.CloseOrderAlgoType = AlgoOrderType.Iceberg;
            this.EnableStopLossModule = true;
            this.DisableStopLossStrategyOrdersManagement = false;
            this.UseStops = 0;
            this.StopType = 1;
            this.StopExpire = 0;
            this.StopExpireDays = 7;
            this.StopPriceBase = 0;
            this.DeltaStop = 1M;
            this.TrailingStopNewDelta = false;
            this.TrailingStopDelta = 1M;
            this.StopSpread = 2M;
            this.StopSpreadUnits = 1;
            this.StepStop = 1M;
            this.TakeStop = 3M;
            this.TakeStopUnits = 1;
            this.TakeSpread = 2M;
            this.TakeSpreadUnits = 1;
            this.TakeOffset = 0M;
            this.TakeOffsetUnits = 0;
            this.UseZeroStop = 0;
            this.PriceStop = 0M;
            this.DealStep = 0M;
            this.UseDeltaStop2 = false;
            this.DeltaStop2 = 1M;
            this.StopLossIndicatorID = 0;
            this.StopIndicator = "none";
            this.StopIndicator_Indent = 0M;
            this.ATR_Coefficient = 1M;
            this.TakeProfitIndicatorID = 0;
            this.TakeIndicator = "none";
            this.TakeIndicator_Indent = 0M;
            this.ATR_TakeCoefficient = 1M;
            this.KillStopOrdersWithoutQuantity = true;
            this.LossesControl = 0;
            this.SecProfitLoss = -10000M;
            this.SecMaxProfit = 10000M;
            this.SecProfitOffset = 0M;
            this.AccLossProfitType = 0;
            this.AccProfitLoss = -10000M;
            this.AccMaxProfit = 10000M;
            this.AccProfitOffset = 0M;
            this.RiskPosStrategy = false;
            this.RiskPosUser = false;
            this.RiskPosBaseEquity = 100000M;
            this.RiskPosByMts = false;
            this.RiskPosLimit = 100M;
            this.RiskPosTradeValue = 1M;
            this.RiskRangeStrategy = false;
            this.RiskRangeUser = false;
            this.RiskRangeMin = 0M;
            this.RiskRangeMax = 100M;
            this.RiskRangeUnits = 1;
            this.RiskIndicatorID = 0;
            this.RiskIndicatorName = "none";
            this.RiskIndicatorKoef = 1M;
            this.RiskIndicatorOffset = 0M;
            this.RiskIndicatorOffsetUnits = 1;
            this.OpenTimeBegin = new TimeSpan(0, 0, 0);
            // A TimeSpan of 23:59:59, so the default open and close windows cover the whole day
            // from 00:00:00.
            this.OpenTimeEnd = new TimeSpan(0x17, 0x3b, 0x3b);
            this.CloseTimeBegin = new TimeSpan(0, 0, 0);
            this.CloseTimeEnd = new TimeSpan(0x17, 0x3b, 0x3b);
            this.CloseTimer1Enabled = false;
            this.CloseTimer1Period = 10;
            // Default timer times are 14:00:00, 18:45:00 and 23:50:00; all three timers start
            // disabled.
            this.CloseTimer1Value = new TimeSpan(14, 0, 0);
            this.CloseTimer2Enabled = false;
            this.CloseTimer2Period = 10;
            this.CloseTimer2Value = new TimeSpan(0x12, 0x2d, 0);
            this.CloseTimer3Enabled = false;
            this.CloseTimer3Period = 10;
            this.CloseTimer3Value = new TimeSpan(0x17, 50, 0);
            this.OpenPositionTime = 0xc4e0;
            this.OpenPositionTimeEnable = false;
            this.USR_CommissionType = 0;
            this.USR_ExchangeCommissionOpen = 0M;
            this.USR_ExchangeCommissionClose = 0M;
            this.USR_BrokerCommissionOpen = 0M;
            this.USR_BrokerCommissionClose = 0M;
            this.USR_UseUserCommission = false;
            this.DOMLargeOrder = 100;
            this.DOMOrderOffset = 1;
            this.DOMTakeSpreadIndent = 1;
            this.DOMFrontRunIndent = 1;
            // Three separate AlgoOrdersConfig objects, so the general, open-order and close-order
            // algorithm settings never share one instance.
            this.AlgoOrdersConfig = new AlgoOrdersConfig();
            this.OpenAlgoOrdersSettings = new AlgoOrdersConfig();
            this.CloseAlgoOrdersSettings = new AlgoOrdersConfig();
        }

        /// <summary>
        /// Second stage of setup, called after construction or deserialization. It resets
        /// StrategyControls to an empty dictionary so SetControlColor has a dictionary even if no
        /// strategy is found, and ensures StrategyConfig is not null before the strategy is merged
        /// into it. Initialized is set last, so status, mode and strategy events, the
        /// indicator-name rebuilds and the quantity recalculation all stay silent during this
        /// setup.
        /// </summary>
        public void InitializeData()
        {
            this.StrategyControls = new Dictionary<string, S_Control>();
            if (this.StrategyConfig == null)
            {
                this.StrategyConfig = new DataSet();
            }
            this.InitializeStrategy();
            // Fake-mode items get no GUIData and no ModulesManager, so Data and ModulesManager
            // stay null and every user of them checks for null.
            if (this.Mode != StrategyInterface.TradeMode.Fake)
            {
                this.Data = new GUIData(this);
                // The handler is removed again in Dispose before Data is disposed.
                this.Data.PropertyChanged += new PropertyChangedEventHandler(this.Data_PropertyChanged);
                this.ModulesManager = new ModulesManager(this);
            }
            this.OpenAlgoOrdersSettings.Initialized = true;
            this.CloseAlgoOrdersSettings.Initialized = true;
            this.Initialized = true;
        }

        /// <summary>
        /// Forwards a GUIData property change to the static GUIDataChanged event with this item's
        /// id and the property name; copies made for editing stay silent so listeners only hear
        /// about live items.
        /// </summary>
        private void Data_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!this.IsCopy)
            {
                GUIDataChanged(this, new GUIDataChangedEventArgs(this.id, e.PropertyName));
            }
        }

        /// <summary>
        /// Hook called after XML deserialization; all post-load setup lives in InitializeData.
        /// </summary>
        public void OnXmlDeserialized()
        {
            this.InitializeData();
        }

        /// <summary>
        /// Normalizes the stored strategy before loading it. A "Конструктор" item whose nonzero
        /// config id no longer exists in CustomStrategyHelper's list falls back to "Нет" with id 0.
        /// Any non-custom strategy has its config id cleared. Both writes go to the field so the
        /// setter's ChangeStrategy call is skipped. UpdateStrategy then merges the saved config
        /// with the strategy's current definition.
        /// </summary>
        private void InitializeStrategy()
        {
            if ((this.StrategyName == "Конструктор") && ((this._CustomStrategyConfigId != 0) && !CustomStrategyHelper.GetConfigList().Exists(a => a.Id == this.CustomStrategyConfigId)))
            {
                this.StrategyName = "Нет";
                this._CustomStrategyConfigId = 0;
            }
            if (!this.Is_CustomStrategy())
            {
                this._CustomStrategyConfigId = 0;
            }
            this.UpdateStrategy();
        }

        /// <summary>
        /// Selects a strategy by its position in StrategyHelper.Strategy_List; an index past the
        /// end is ignored, and picking the strategy that is already set does nothing, so the
        /// existing config is kept.
        /// </summary>
        private void ChangeStrategy(int index)
        {
            if (StrategyHelper.Strategy_List.Count - 1 >= index)
            {
                string strategyName = StrategyHelper.Strategy_List[index].Name;
                if (this.StrategyName != strategyName)
                {
                    this.ChangeStrategy(strategyName);
                }
            }
        }

        /// <summary>
        /// Switches to the named strategy and replaces StrategyConfig with a freshly built config,
        /// discarding the previous control values, unlike UpdateStrategy, which merges. Ignored
        /// until Initialized. An unknown name leaves the current strategy and config untouched, but
        /// StrategyChanged is still raised outside Fake mode.
        /// </summary>
        private void ChangeStrategy(string name)
        {
            if (this.Initialized)
            {
                StrategyInfo byName = StrategyHelper.GetStrategyByName(name);
                if (byName != null)
                {
                    this.StrategyName = byName.Name;
                    this.StrategyConfig = byName.GetStrategyConfig(this.CustomStrategyConfigId, this.SecCode, this.Exchange);
                    this.LoadStrategy(byName);
                }
                if (this.Mode != StrategyInterface.TradeMode.Fake)
                {
                    StrategyChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Merges the existing StrategyConfig with the strategy's current definition through
        /// UpdateStrategyConfig and reloads the derived strategy data. If the merge reports any
        /// changed settings, it logs a system message and turns a running item off, so it never
        /// keeps trading with parameters it was not started with. An unknown strategy name leaves
        /// everything as is.
        /// </summary>
        public void UpdateStrategy()
        {
            StrategyInfo byName = StrategyHelper.GetStrategyByName(this.StrategyName);
            if (byName != null)
            {
                string[] settings;
                this.StrategyConfig = byName.UpdateStrategyConfig(this.StrategyConfig, this.CustomStrategyConfigId, this.SecCode, this.Exchange, out settings);
                this.LoadStrategy(byName);
                if (settings.Length > 0)
                {
                    LogHelper.Add(EventType.System, this, "Параметры МТС обновлены", LogIcon.None);
                    if (this.Status != SecurityStatus.Disabled)
                    {
                        // Goes through the Status setter, so StatusChanged is raised once the item
                        // is initialized; during InitializeData the flag is still false and the
                        // change is silent.
                        this.Status = SecurityStatus.Disabled;
                    }
                }
            }
            if (this.Mode != StrategyInterface.TradeMode.Fake)
            {
                StrategyChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Refreshes everything derived from the strategy: its controls and info boxes for the
        /// current custom config id, the price-control key, the version text, help availability and
        /// quote usage. It also applies the strategy's stop-loss policy, where a disabling policy
        /// also resets UseStops to 0 and a missing policy re-enables the module.
        /// </summary>
        private void LoadStrategy(StrategyInfo Strategy)
        {
            this.StrategyControls = Strategy.GetControls(this.CustomStrategyConfigId);
            this.InfoData = Strategy.GetInfoDataList(this.CustomStrategyConfigId);
            // Key of the first control that is an S_GraphID_TextBox of IndicatorType.Price; when
            // none matches, FirstOrDefault returns a default KeyValuePair whose Key is null, which
            // makes StrategyHasPriceControl false.
            this.StrategyPriceKey = Enumerable.FirstOrDefault<KeyValuePair<string, S_Control>>(this.StrategyControls, a => (a.Value is S_GraphID_TextBox) && (((S_GraphID_TextBox) a.Value).Itype == IndicatorType.Price)).Key;
            // For a strategy with Version 2 this yields "( версия: 2 )"; the "Нет" strategy gets
            // an empty string.
            this.StrategyVersion = (Strategy.Name != "Нет") ? ("( версия: " + Strategy.Version + " )") : string.Empty;
            this.HelpAvailable = Strategy.HelpFile != string.Empty;
            this.StrategyHelpFile = Strategy.HelpFile;
            this.IsStrategyUsedOnQuote = Strategy.IsUsedOnQuote;
            if (Strategy.StopLossConfig != null)
            {
                this.EnableStopLossModule = !Strategy.StopLossConfig.Disable;
                if (Strategy.StopLossConfig.Disable)
                {
                    this.UseStops = 0;
                }
                this.DisableStopLossStrategyOrdersManagement = Strategy.StopLossConfig.DisableStrategyOrdersManagement;
            }
            else
            {
                this.EnableStopLossModule = true;
                this.DisableStopLossStrategyOrdersManagement = false;
            }
        }

        /// <summary>
        /// Applies colors requested for a strategy control by name; unknown names are ignored, and
        /// each color is assigned only when it differs, so an unchanged color never reaches the
        /// control's setter.
        /// </summary>
        public void SetControlColor(ControlColorEventArgs e)
        {
            if (this.StrategyControls.ContainsKey(e.ControlName))
            {
                S_Control control = this.StrategyControls[e.ControlName];
                if (control.BackColor != e.BackColor)
                {
                    control.BackColor = e.BackColor;
                }
                if (control.TextColor != e.TextColor)
                {
                    control.TextColor = e.TextColor;
                }
            }
        }

        /// <summary>
        /// Same pattern as SetControlColor, for the label color only.
        /// </summary>
        public void SetControlLabelColor(ControlLabelColorEventArgs e)
        {
            if (this.StrategyControls.ContainsKey(e.ControlName))
            {
                S_Control control = this.StrategyControls[e.ControlName];
                if (control.LabelColor != e.LabelColor)
                {
                    control.LabelColor = e.LabelColor;
                }
            }
        }

        /// <summary>
        /// True only when the current StrategyName resolves to a StrategyInfo flagged as custom; an
        /// unknown name counts as not custom.
        /// </summary>
        private bool Is_CustomStrategy()
        {
            StrategyInfo byName = StrategyHelper.GetStrategyByName(this.StrategyName);
            return ((byName != null) && byName.IsCustomStrategy);
        }

        /// <summary>
        /// Returns one entry per column of the "controls" table, read from its first row, keyed by
        /// column name. An empty dictionary comes back when there is no config or no such table.
        /// </summary>
        public Dictionary<string, object> getControlsValues()
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            if ((this.StrategyConfig != null) && this.StrategyConfig.Tables.Contains("controls"))
            {
                foreach (DataColumn column in this.StrategyConfig.Tables["controls"].Columns)
                {
                    object obj2 = this.StrategyConfig.Tables["controls"].Rows[0][column.ColumnName];
                    dictionary.Add(column.ColumnName, obj2);
                }
            }
            return dictionary;
        }

        /// <summary>
        /// Reads one control's value from the first row of the "controls" table; returns null when
        /// the config, the table or the column is missing, so callers cannot tell a missing control
        /// from a stored null.
        /// </summary>
        public object getControlValue(string control_name)
        {
            object obj2 = null;
            if (((this.StrategyConfig != null) && this.StrategyConfig.Tables.Contains("controls")) && this.StrategyConfig.Tables["controls"].Columns.Contains(control_name))
            {
                obj2 = this.StrategyConfig.Tables["controls"].Rows[0][control_name];
            }
            return obj2;
        }

        /// <summary>
        /// Stores the new status and, for an initialized non-copy item, notifies listeners with the
        /// old and new values. Setting the current status again is a no-op, so no event fires.
        /// </summary>
        private void ChangeStatus(SecurityStatus NewStatus)
        {
            if (this._Status != NewStatus)
            {
                SecurityStatus oldValue = this._Status;
                this._Status = NewStatus;
                if (this.Initialized && !this.IsCopy)
                {
                    // Settings are pushed to the modules only when the item leaves Disabled (or the
                    // ConnectionError a loaded item waits in), so running modules start with the
                    // current values.
                    if ((oldValue == SecurityStatus.Disabled || oldValue == SecurityStatus.ConnectionError) && (this.ModulesManager != null))
                    {
                        this.ModulesManager.ApplySettings();
                    }
                    StatusChanged(this, new StatusChangedEventArgs(this.id, oldValue, NewStatus));
                }
            }
        }

        /// <summary>
        /// Raised from the Mode setter only after a real change, and only for initialized items
        /// that are not copies.
        /// </summary>
        private void OnModeChange(StrategyInterface.TradeMode nMode)
        {
            if (this.Initialized && !this.IsCopy)
            {
                TradeModeChanged(this, new TradeModeChangedEventArgs(this.id, nMode));
            }
        }

        /// <summary>
        /// Rebuilds StopIndicator from the security code and StopLossIndicatorID. It runs only
        /// after Initialized, and runs again whenever StopLossIndicatorID is assigned, but not when
        /// SecCode or ClassCode change.
        /// </summary>
        private void ChangeStopIndicator()
        {
            if (this.Initialized)
            {
                string str;
                // The prefix depends on the exchange: FORTS keeps the first 2 characters, SPBXM
                // the first 3, and TQOB drops the last 4 when the code has at least 5 characters.
                // For example, "ABCDEFGH" on TQOB gives "ABCD"; MICEX and other exchanges keep the
                // whole code.
                switch (this.Exchange)
                {
                    case ExchangeType.FORTS:
                        str = this.SecCode.Substring(0, 2);
                        break;

                    case ExchangeType.MICEX:
                        str = this.SecCode;
                        break;

                    case ExchangeType.SPBXM:
                        str = this.SecCode.Substring(0, 3);
                        break;

                    case ExchangeType.TQOB:
                        str = (5 <= this.SecCode.Length) ? this.SecCode.Substring(0, this.SecCode.Length - 4) : this.SecCode;
                        break;

                    default:
                        str = this.SecCode;
                        break;
                }
                // IDs 3 and 4 share the ICHIMOKU suffix and 9 to 12 share PRICE; with prefix "AB"
                // and ID 6 the result is "AB_ATR". Any other value, including 0 and 13, falls
                // through to "none".
                switch (this.StopLossIndicatorID)
                {
                    case 1:
                        this.StopIndicator = str + "_SAR";
                        return;

                    case 2:
                        this.StopIndicator = str + "_MA";
                        return;

                    case 3:
                        this.StopIndicator = str + "_ICHIMOKU";
                        return;

                    case 4:
                        this.StopIndicator = str + "_ICHIMOKU";
                        return;

                    case 5:
                        this.StopIndicator = str + "_PCHANNEL";
                        return;

                    case 6:
                        this.StopIndicator = str + "_ATR";
                        return;

                    case 7:
                        this.StopIndicator = str + "_BOLLINGER";
                        return;

                    case 8:
                        this.StopIndicator = str + "_ENVELOPES";
                        return;

                    case 9:
                        this.StopIndicator = str + "_PRICE";
                        return;

                    case 10:
                        this.StopIndicator = str + "_PRICE";
                        return;

                    case 11:
                        this.StopIndicator = str + "_PRICE";
                        return;

                    case 12:
                        this.StopIndicator = str + "_PRICE";
                        return;
                }
                this.StopIndicator = "none";
            }
        }

        /// <summary>
        /// Mirror of ChangeStopIndicator for TakeIndicator, driven by TakeProfitIndicatorID, with
        /// the same prefix rules and suffix table.
        /// </summary>
        private void ChangeTakeIndicator()
        {
            if (this.Initialized)
            {
                string str;
                switch (this.Exchange)
                {
                    case ExchangeType.FORTS:
                        str = this.SecCode.Substring(0, 2);
                        break;

                    case ExchangeType.MICEX:
                        str = this.SecCode;
                        break;

                    case ExchangeType.SPBXM:
                        str = this.SecCode.Substring(0, 3);
                        break;

                    case ExchangeType.TQOB:
                        str = (5 <= this.SecCode.Length) ? this.SecCode.Substring(0, this.SecCode.Length - 4) : this.SecCode;
                        break;

                    default:
                        str = this.SecCode;
                        break;
                }
                switch (this.TakeProfitIndicatorID)
                {
                    case 1:
                        this.TakeIndicator = str + "_SAR";
                        return;

                    case 2:
                        this.TakeIndicator = str + "_MA";
                        return;

                    case 3:
                        this.TakeIndicator = str + "_ICHIMOKU";
                        return;

                    case 4:
                        this.TakeIndicator = str + "_ICHIMOKU";
                        return;

                    case 5:
                        this.TakeIndicator = str + "_PCHANNEL";
                        return;

                    case 6:
                        this.TakeIndicator = str + "_ATR";
                        return;

                    case 7:
                        this.TakeIndicator = str + "_BOLLINGER";
                        return;

                    case 8:
                        this.TakeIndicator = str + "_ENVELOPES";
                        return;

                    case 9:
                        this.TakeIndicator = str + "_PRICE";
                        return;

                    case 10:
                        this.TakeIndicator = str + "_PRICE";
                        return;

                    case 11:
                        this.TakeIndicator = str + "_PRICE";
                        return;

                    case 12:
                        this.TakeIndicator = str + "_PRICE";
                        return;
                }
                this.TakeIndicator = "none";
            }
        }

        /// <summary>
        /// Mirror of ChangeStopIndicator for RiskIndicatorName, driven by RiskIndicatorID; ID 0 is
        /// matched explicitly but gives the same "none" as the fallthrough for out-of-table values.
        /// </summary>
        private void ChangeRiskIndicator()
        {
            if (this.Initialized)
            {
                string str;
                switch (this.Exchange)
                {
                    case ExchangeType.FORTS:
                        str = this.SecCode.Substring(0, 2);
                        break;

                    case ExchangeType.MICEX:
                        str = this.SecCode;
                        break;

                    case ExchangeType.SPBXM:
                        str = this.SecCode.Substring(0, 3);
                        break;

                    case ExchangeType.TQOB:
                        str = (5 <= this.SecCode.Length) ? this.SecCode.Substring(0, this.SecCode.Length - 4) : this.SecCode;
                        break;

                    default:
                        str = this.SecCode;
                        break;
                }
                switch (this.RiskIndicatorID)
                {
                    case 0:
                        this.RiskIndicatorName = "none";
                        return;

                    case 1:
                        this.RiskIndicatorName = str + "_SAR";
                        return;

                    case 2:
                        this.RiskIndicatorName = str + "_MA";
                        return;

                    case 3:
                        this.RiskIndicatorName = str + "_ICHIMOKU";
                        return;

                    case 4:
                        this.RiskIndicatorName = str + "_ICHIMOKU";
                        return;

                    case 5:
                        this.RiskIndicatorName = str + "_PCHANNEL";
                        return;

                    case 6:
                        this.RiskIndicatorName = str + "_ATR";
                        return;

                    case 7:
                        this.RiskIndicatorName = str + "_BOLLINGER";
                        return;

                    case 8:
                        this.RiskIndicatorName = str + "_ENVELOPES";
                        return;

                    case 9:
                        this.RiskIndicatorName = str + "_PRICE";
                        return;

                    case 10:
                        this.RiskIndicatorName = str + "_PRICE";
                        return;

                    case 11:
                        this.RiskIndicatorName = str + "_PRICE";
                        return;

                    case 12:
                        this.RiskIndicatorName = str + "_PRICE";
                        return;
                }
                this.RiskIndicatorName = "none";
            }
        }

        /// <summary>
        /// Releases the run-time parts created by InitializeData; either may be null for Fake items
        /// or items never initialized.
        /// </summary>
        public void Dispose()
        {
            if (this.ModulesManager != null)
            {
                this.ModulesManager.Dispose();
            }
            if (this.Data != null)
            {
                // Detaches this item's handler first so the disposed GUIData holds no reference
                // back to it.
                this.Data.PropertyChanged -= new PropertyChangedEventHandler(this.Data_PropertyChanged);
                this.Data.Dispose();
            }
        }

        /// <summary>
        /// Deep copy made by writing this item to XML in memory and reading it back, so only
        /// persisted members carry over. The copy gets a new id from its constructor and has IsCopy
        /// false; callers that need a silent copy must set IsCopy themselves.
        /// </summary>
        public Settings_item Clone()
        {
            Settings_item item;
            using (MemoryStream stream = new MemoryStream())
            {
                new XmlSerializer(typeof(Settings_item)).Serialize(stream, this);
                stream.Position = 0L;
                XmlSerializer serializer = new XmlSerializer(typeof(Settings_item));
                object obj2 = serializer.Deserialize(stream);
                item = obj2 as Settings_item;
            }
            // These two flags are XmlIgnore and would otherwise be lost in the round trip, so they
            // are copied by hand.
            item.EnableStopLossModule = this.EnableStopLossModule;
            item.DisableStopLossStrategyOrdersManagement = this.DisableStopLossStrategyOrdersManagement;
            return item;
        }

        /// <summary>
        /// In Real mode the limit always reads 1 and the setter stores 1; other modes keep the
        /// value given.
        /// </summary>
        private int _GUI_QuantityLimit;
        public int GUI_QuantityLimit
        {
            get
            {
                if (this.Mode != StrategyInterface.TradeMode.Real)
                {
                    return this._GUI_QuantityLimit;
                }
                return 1;
            }
            set
            {
                this._GUI_QuantityLimit = (this.Mode == StrategyInterface.TradeMode.Real) ? 1 : value;
            }
        }

        /// <summary>
        /// Not persisted; assigning it also sets the emulator account to "EMUACC_" plus the id, so
        /// id 7 gives "EMUACC_7".
        /// </summary>
        private int _id;
        [XmlIgnore]
        public int id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
                this._EmuAccount = string.Format("{0}_{1}", "EMUACC", this.id);
            }
        }

        /// <summary>
        /// Marks an item as a copy: copies raise no status, mode or GUI-data events, and leaving
        /// Disabled does not push settings to their modules.
        /// </summary>
        [XmlIgnore]
        public bool IsCopy { get; set; }

        /// <summary>
        /// Only items that are not Fake and are switched off may be deleted.
        /// </summary>
        [XmlIgnore]
        public bool CanDelete
        {
            get
            {
                return (this.IsNotFake && this.Disabled);
            }
        }

        private SecurityStatus _Status;
        /// <summary>
        /// The persisted on/off flag: true maps to Active and false to Disabled through the Status
        /// setter. Because of DefaultValue(false), XmlSerializer omits the element when the item is
        /// off. Any non-Disabled status, such as ConnectionError, reads as enabled.
        /// </summary>
        [DefaultValue(false)]
        public bool Enabled
        {
            get
            {
                return (this._Status != SecurityStatus.Disabled);
            }
            set
            {
                this.Status = value ? SecurityStatus.Active : SecurityStatus.Disabled;
            }
        }

        /// <summary>
        /// Not persisted; the finer status is rebuilt at run time, and all changes go through
        /// ChangeStatus.
        /// </summary>
        [XmlIgnore]
        public SecurityStatus Status
        {
            get
            {
                return this._Status;
            }
            set
            {
                this.ChangeStatus(value);
            }
        }

        [XmlIgnore]
        public bool Disabled
        {
            get
            {
                return !this.Enabled;
            }
        }

        [XmlIgnore]
        public StrategyInterface.ExchangeType Exchange { get; private set; }

        public string SecCode { get; set; }

        private string _ClassCode = string.Empty;
        /// <summary>
        /// Setting the class code derives Exchange through ConnectorHelper; for TQOB it also turns
        /// off the max-lots check, which GUI_CheckMaxLots_Enabled then greys out. Indicator names
        /// are not rebuilt here.
        /// </summary>
        public string ClassCode
        {
            get
            {
                return this._ClassCode;
            }
            set
            {
                this._ClassCode = value;
                this.Exchange = ConnectorHelper.GetExchange(this.ClassCode);
                if (this.Exchange == StrategyInterface.ExchangeType.TQOB)
                {
                    this.OpenOrderCheckMaxLots = false;
                }
            }
        }

        public string ClientCode { get; set; }

        private string _EmuAccount = string.Empty;
        [XmlIgnore]
        public string Account
        {
            get
            {
                if (this.Mode == StrategyInterface.TradeMode.Real)
                {
                    return this._Account;
                }
                return this._EmuAccount;
            }
        }

        private string _Account = string.Empty;
        public int LimitKind { get; set; }
        [XmlIgnore]
        public bool GUI_LimitKind_Enabled
        {
            get
            {
                return (this.Exchange != StrategyInterface.ExchangeType.FORTS);
            }
        }

        /// <summary>
        /// Persisted under the element name "Account", while the mode-dependent Account property is
        /// XmlIgnore.
        /// </summary>
        [XmlElement("Account")]
        public string Real_Account
        {
            get
            {
                return this._Account;
            }
            set
            {
                this._Account = value;
            }
        }

        private StrategyInterface.TradeMode _Mode;
        [XmlIgnore]
        public StrategyInterface.TradeMode Mode
        {
            get
            {
                return this._Mode;
            }
            set
            {
                if (this._Mode != value)
                {
                    this._Mode = value;
                    this.OnModeChange(value);
                }
            }
        }

        [Range(0, 1)]
        public byte GUI_TradeMode
        {
            get
            {
                return (byte) this.Mode;
            }
            set
            {
                int num;
                if (Enum.IsDefined(typeof(StrategyInterface.TradeMode), (int) value))
                {
                    num = value;
                }
                else
                {
                    num = 0;
                }
                this.Mode = (StrategyInterface.TradeMode) num;
            }
        }

        public bool Is_Imitation
        {
            get
            {
                return (this.Mode == StrategyInterface.TradeMode.Emulator);
            }
        }

        public bool EMU_LogDeals { get; set; }

        public string EMU_Account { get; set; }

        [DefaultValue(false)]
        public bool SaveEmulatorState { get; set; }

        [XmlIgnore]
        public int GUI_StrategyID
        {
            get
            {
                return StrategyHelper.GetStrategyIndexByName(this.StrategyName);
            }
            set
            {
                this.ChangeStrategy(value);
            }
        }

        public string StrategyName { get; set; }

        private int _CustomStrategyConfigId = 0;
        public DataSet StrategyConfig { get; set; }

        [XmlIgnore]
        public string StrategyPriceKey { get; set; }

        [XmlIgnore]
        public bool StrategyHasPriceControl
        {
            get
            {
                return (this.StrategyPriceKey != null);
            }
        }

        [DefaultValue(0)]
        public int CustomStrategyConfigId
        {
            get
            {
                return this._CustomStrategyConfigId;
            }
            set
            {
                if (this._CustomStrategyConfigId != value)
                {
                    this._CustomStrategyConfigId = value;
                    this.ChangeStrategy(this.StrategyName);
                }
            }
        }

        [XmlIgnore]
        public bool IsCustomStrategy
        {
            get
            {
                return this.Is_CustomStrategy();
            }
        }

        [XmlIgnore]
        public bool IsStrategyUsedOnQuote { get; private set; }

        [XmlIgnore]
        public Dictionary<string, StrategyInterface.S_Control> StrategyControls { get; private set; }

        [XmlIgnore]
        public List<InfoBoxData> InfoData { get; private set; }

        [XmlIgnore]
        public string StrategyVersion { get; private set; }

        [XmlIgnore]
        public bool HelpAvailable { get; private set; }

        [XmlIgnore]
        public Image StrategyHelpImg
        {
            get
            {
                if (!this.HelpAvailable)
                {
                    return new Bitmap(1, 1);
                }
                return Resources.button_help_16;
            }
        }

        [XmlIgnore]
        public string StrategyHelpFile { get; private set; }

        [DefaultValue(false)]
        public bool TradesOnBarClose { get; set; }

        [Range(0, 2)]
        public uint TradesOnBarCloseType { get; set; }

        public uint BarCloseTime { get; set; }

        [DefaultValue(false)]
        public bool OneWayDealEnable { get; set; }

        public uint OneWayDealLimit { get; set; }

        [DefaultValue(true)]
        public bool SkipFirstDeal { get; set; }

        private bool _IncreasePositionBySignal = false;
        private bool _ReversPosition = false;
        /// <summary>
        /// Position reversal is unavailable in Real mode: it reads false and stores false there.
        /// </summary>
        public bool ReversPosition
        {
            get
            {
                return ((this.Mode != StrategyInterface.TradeMode.Real) && this._ReversPosition);
            }
            set
            {
                this._ReversPosition = (this.Mode == StrategyInterface.TradeMode.Real) ? false : value;
            }
        }

        [DefaultValue(false)]
        public bool SignalInversion { get; set; }

        [DefaultValue(false)]
        public bool CloseByOpenSignal { get; set; }

        [DefaultValue(false)]
        public bool ExitByHighLow { get; set; }

        [DefaultValue(0)]
        public decimal ExitByHighLowSpread { get; set; }

        [DefaultValue(false)]
        public bool TradeBlockingDisable { get; set; }

        [DefaultValue(false)]
        public bool OneTradeOnBar { get; set; }

        [Range(0, 5)]
        public uint PosType { get; set; }

        private uint _QuantityType;
        [Range(0, 1)]
        public uint QuantityType
        {
            get
            {
                return 0;
            }
            set
            {
                this._QuantityType = value;
            }
        }

        private decimal _QuantityLong = 1M;
        [Range(0, 1000000000, ErrorMessage="Значение для «лоты/объем для лонгов» должно находиться между {1} и {2}.")]
        public decimal QuantityLong
        {
            get
            {
                if (this.Mode != StrategyInterface.TradeMode.Real)
                {
                    return this._QuantityLong;
                }
                return 1M;
            }
            set
            {
                this._QuantityLong = (this.Mode == StrategyInterface.TradeMode.Real) ? 1M : Math.Floor(value);
                if (this.Initialized && (this.Data != null))
                {
                    this.Data.CalcQuantity(false);
                }
            }
        }

        private decimal _QuantityShort = 1M;
        [Range(0, 1000000000, ErrorMessage="Значение для «лоты/объем для шортов» должно находиться между {1} и {2}.")]
        public decimal QuantityShort
        {
            get
            {
                if (this.Mode != StrategyInterface.TradeMode.Real)
                {
                    return this._QuantityShort;
                }
                return 1M;
            }
            set
            {
                this._QuantityShort = (this.Mode == StrategyInterface.TradeMode.Real) ? 1M : Math.Floor(value);
                if (this.Initialized && (this.Data != null))
                {
                    this.Data.CalcQuantity(false);
                }
            }
        }

        [DefaultValue(false)]
        public bool IncreasePositionBySignal
        {
            get
            {
                return ((this.Mode != StrategyInterface.TradeMode.Real) && this._IncreasePositionBySignal);
            }
            set
            {
                if ((((this.Mode != StrategyInterface.TradeMode.Real) && !this._IncreasePositionBySignal) && value) && (this._QuantityIncreaseLong == 0M))
                {
                    this._QuantityIncreaseLong = Math.Floor(this.QuantityLong * 2M);
                }
                if ((((this.Mode != StrategyInterface.TradeMode.Real) && !this._IncreasePositionBySignal) && value) && (this._QuantityIncreaseShort == 0M))
                {
                    this._QuantityIncreaseShort = Math.Floor(this.QuantityShort * 2M);
                }
                this._IncreasePositionBySignal = (this.Mode == StrategyInterface.TradeMode.Real) ? false : value;
            }
        }

        private decimal _QuantityIncreaseLong = 0M;

        [DefaultValue(0)]
        [Range(0, 1000000000, ErrorMessage="Значение для «максимальный объем для лонгов» должно находиться между {1} и {2}.")]
        public decimal QuantityIncreaseLong
        {
            get
            {
                if (!this.IncreasePositionBySignal)
                {
                    return 0M;
                }
                return this._QuantityIncreaseLong;
            }
            set
            {
                this._QuantityIncreaseLong = Math.Floor(value);
            }
        }

        private decimal _QuantityIncreaseShort = 0M;

        [DefaultValue(0)]
        [Range(0, 1000000000, ErrorMessage="Значение для «максимальный объем для шортов» должно находиться между {1} и {2}.")]
        public decimal QuantityIncreaseShort
        {
            get
            {
                if (!this.IncreasePositionBySignal)
                {
                    return 0M;
                }
                return this._QuantityIncreaseShort;
            }
            set
            {
                this._QuantityIncreaseShort = Math.Floor(value);
            }
        }

        [XmlIgnore]
        public bool GUI_CheckMaxLots_Enabled
        {
            get
            {
                return (this.Exchange != StrategyInterface.ExchangeType.TQOB);
            }
        }

        [Range(0, 5)]
        public uint OpenOrderPriceType { get; set; }

        public decimal OpenOrderPriceKoef { get; set; }

        [Range(0, 1)]
        public uint OpenOrderSlippageType { get; set; }

        public decimal OpenOrderSlippage { get; set; }

        public bool OpenOrderWaitingEnabled { get; set; }

        [Range(0, 0x15180)]
        public uint OpenOrderWaiting { get; set; }

        public bool OpenOrderCheckMaxLots { get; set; }

        public bool OpenOrderСonfirmation { get; set; }

        public decimal OpenOrderСonfirmationTime { get; set; }

        [Range(0, 5)]
        public uint CloseOrderPriceType { get; set; }

        public decimal CloseOrderPriceKoef { get; set; }

        [Range(0, 1)]
        public uint CloseOrderSlippageType { get; set; }

        public decimal CloseOrderSlippage { get; set; }

        public bool CloseOrderWaitingEnabled { get; set; }

        [Range(0, 0x15180)]
        public uint CloseOrderWaiting { get; set; }

        public decimal CloseOrderMinProfitVal { get; set; }

        public bool CloseOrderMinProfit { get; set; }

        [Range(0, 1)]
        public uint CloseOrderMinProfitUnit { get; set; }

        public bool CloseOrderСonfirmation { get; set; }

        public decimal CloseOrderСonfirmationTime { get; set; }

        [XmlIgnore]
        public bool EnableStopLossModule { get; set; }

        [XmlIgnore]
        public bool DisableStopLossStrategyOrdersManagement { get; set; }

        [Range(0, 7)]
        public uint UseStops { get; set; }

        [XmlIgnore]
        public bool GUI_UseStops
        {
            get
            {
                return (this.UseStops != 0);
            }
        }

        [XmlIgnore]
        public bool GUI_StopLossEnabled
        {
            // Stop loss is active for every UseStops value from 1 to 7 except 3, which is take
            // profit only.
            get
            {
                return (((((this.UseStops == 1) || (this.UseStops == 2)) || (this.UseStops == 4)) || (this.UseStops == 5)) || ((this.UseStops == 6) || (this.UseStops == 7)));
            }
        }

        [XmlIgnore]
        public bool GUI_TakeProfitEnabled
        {
            // Take profit is active for the values 3 to 7.
            get
            {
                return ((((this.UseStops == 3) || (this.UseStops == 4)) || (this.UseStops == 5)) || ((this.UseStops == 6) || (this.UseStops == 7)));
            }
        }

        [XmlIgnore]
        public bool GUI_TakeProfitOffsetEnabled
        {
            get
            {
                return (((this.UseStops == 3) || (this.UseStops == 4)) || (this.UseStops == 5));
            }
        }

        [Range(0, 1)]
        public uint StopType { get; set; }

        [Range(0, 1)]
        public uint StopPriceBase { get; set; }

        public decimal DeltaStop { get; set; }

        [XmlIgnore]
        public bool GUI_DeltaStopEnabled
        {
            // The fixed stop distance applies only when stop loss is active and no indicator
            // drives the stop.
            get
            {
                return (this.GUI_StopLossEnabled && !this.UseStopIndicator);
            }
        }

        public decimal StepStop { get; set; }

        [Range(0, 1)]
        public uint UseZeroStop { get; set; }

        [XmlIgnore]
        public bool GUI_UseZeroStop
        {
            get
            {
                return (this.UseZeroStop == 1);
            }
        }

        public decimal PriceStop { get; set; }

        public decimal DealStep { get; set; }

        [XmlIgnore]
        public bool GUI_TrailingStopEnabled
        {
            // Trailing is active only for the values 2, 5 and 7.
            get
            {
                return (((this.UseStops == 2) || (this.UseStops == 5)) || (this.UseStops == 7));
            }
        }

        [XmlIgnore]
        public bool GUI_TrailingStopNewDeltaEnabled
        {
            get
            {
                return (this.GUI_TrailingStopEnabled && this.TrailingStopNewDelta);
            }
        }

        public bool TrailingStopNewDelta { get; set; }

        public decimal TrailingStopDelta { get; set; }

        [Range(0.01, 1000000.0)]
        public decimal TakeStop { get; set; }

        [XmlIgnore]
        public bool GUI_TakeStopEnabled
        {
            // The fixed take distance applies only when take profit is active and no indicator
            // drives it.
            get
            {
                return (this.GUI_TakeProfitEnabled && !this.UseTakeIndicator);
            }
        }

        [Range(0, 2)]
        public uint TakeStopUnits { get; set; }

        public decimal DeltaStop2 { get; set; }

        public bool UseDeltaStop2 { get; set; }

        [Range(0, 2)]
        public uint StopExpire { get; set; }

        public uint StopExpireDays { get; set; }

        [XmlIgnore]
        public bool GUI_StopExpireDaysVisible
        {
            get
            {
                return (this.StopExpire == 2);
            }
        }

        public decimal TakeOffset { get; set; }

        [Range(0, 1)]
        public uint TakeOffsetUnits { get; set; }

        public decimal StopSpread { get; set; }

        [Range(0, 1)]
        public uint StopSpreadUnits { get; set; }

        public decimal TakeSpread { get; set; }

        [Range(0, 1)]
        public uint TakeSpreadUnits { get; set; }

        private uint _StopLossIndicatorID = 0;
        /// <summary>
        /// Assigning it rebuilds StopIndicator from the security code once initialized; only IDs 1
        /// to 12 map to an indicator name.
        /// </summary>
        [Range(0, 13)]
        public uint StopLossIndicatorID
        {
            get
            {
                return this._StopLossIndicatorID;
            }
            set
            {
                this._StopLossIndicatorID = value;
                this.ChangeStopIndicator();
            }
        }

        private uint _TakeProfitIndicatorID = 0;
        /// <summary>
        /// Assigning it rebuilds TakeIndicator the same way.
        /// </summary>
        [Range(0, 13)]
        public uint TakeProfitIndicatorID
        {
            get
            {
                return this._TakeProfitIndicatorID;
            }
            set
            {
                this._TakeProfitIndicatorID = value;
                this.ChangeTakeIndicator();
            }
        }

        public decimal StopIndicator_Indent { get; set; }

        public decimal TakeIndicator_Indent { get; set; }

        public decimal ATR_Coefficient { get; set; }

        public decimal ATR_TakeCoefficient { get; set; }

        public bool KillStopOrdersWithoutQuantity { get; set; }

        public string StopIndicator { get; set; }

        public string TakeIndicator { get; set; }

        [Range(0, 3)]
        public uint LossesControl { get; set; }

        /// <summary>
        /// LossesControl 1 limits by security, 2 by account, and 3 by both.
        /// </summary>
        [XmlIgnore]
        public bool LossesControlBySec
        {
            get
            {
                return ((this.LossesControl == 1) || (this.LossesControl == 3));
            }
        }

        [XmlIgnore]
        public bool LossesControlByAcc
        {
            get
            {
                return ((this.LossesControl == 2) || (this.LossesControl == 3));
            }
        }

        public decimal SecProfitLoss { get; set; }

        public decimal SecMaxProfit { get; set; }

        public decimal SecProfitOffset { get; set; }

        [Range(0, 1)]
        public uint AccLossProfitType { get; set; }

        public decimal AccProfitLoss { get; set; }

        public decimal AccMaxProfit { get; set; }

        public decimal AccProfitOffset { get; set; }

        public bool RiskPosStrategy { get; set; }

        public bool RiskPosUser { get; set; }

        public decimal RiskPosBaseEquity { get; set; }

        public bool RiskPosByMts { get; set; }

        public decimal RiskPosLimit { get; set; }

        public decimal RiskPosTradeValue { get; set; }

        public bool RiskRangeStrategy { get; set; }

        public bool RiskRangeUser { get; set; }

        public decimal RiskRangeMin { get; set; }

        public decimal RiskRangeMax { get; set; }

        [Range(0, 1)]
        public uint RiskRangeUnits { get; set; }

        private uint _RiskIndicatorID;
        /// <summary>
        /// Assigning it rebuilds RiskIndicatorName the same way as the stop and take indicators.
        /// </summary>
        [Range(0, 13)]
        public uint RiskIndicatorID
        {
            get
            {
                return this._RiskIndicatorID;
            }
            set
            {
                this._RiskIndicatorID = value;
                this.ChangeRiskIndicator();
            }
        }

        public string RiskIndicatorName { get; set; }

        public decimal RiskIndicatorKoef { get; set; }

        public decimal RiskIndicatorOffset { get; set; }

        [Range(0, 1)]
        public uint RiskIndicatorOffsetUnits { get; set; }

        [XmlIgnore]
        public int OpenTimeBeginHour { get; set; }

        [XmlIgnore]
        public int OpenTimeBeginMinute { get; set; }

        [XmlIgnore]
        public int OpenTimeBeginSecond { get; set; }

        /// <summary>
        /// Kept as separate hour, minute and second fields for the GUI; the TimeSpan form is the
        /// only one persisted, through XmlTimeSpan. The setter drops days and fractions, so
        /// 1.02:03:04.5 is stored as 02:03:04.
        /// </summary>
        [XmlElement(Type=typeof(XmlTimeSpan))]
        public TimeSpan OpenTimeBegin
        {
            get
            {
                return new TimeSpan(this.OpenTimeBeginHour, this.OpenTimeBeginMinute, this.OpenTimeBeginSecond);
            }
            set
            {
                this.OpenTimeBeginHour = value.Hours;
                this.OpenTimeBeginMinute = value.Minutes;
                this.OpenTimeBeginSecond = value.Seconds;
            }
        }

        [XmlIgnore]
        public int OpenTimeEndHour { get; set; }

        [XmlIgnore]
        public int OpenTimeEndMinute { get; set; }

        [XmlIgnore]
        public int OpenTimeEndSecond { get; set; }

        /// <summary>
        /// Same split storage as OpenTimeBegin, for the end of the opening window.
        /// </summary>
        [XmlElement(Type=typeof(XmlTimeSpan))]
        public TimeSpan OpenTimeEnd
        {
            get
            {
                return new TimeSpan(this.OpenTimeEndHour, this.OpenTimeEndMinute, this.OpenTimeEndSecond);
            }
            set
            {
                this.OpenTimeEndHour = value.Hours;
                this.OpenTimeEndMinute = value.Minutes;
                this.OpenTimeEndSecond = value.Seconds;
            }
        }

        [XmlIgnore]
        public int CloseTimeBeginHour { get; set; }

        [XmlIgnore]
        public int CloseTimeBeginMinute { get; set; }

        [XmlIgnore]
        public int CloseTimeBeginSecond { get; set; }

        /// <summary>
        /// Same split storage, for the start of the closing window.
        /// </summary>
        [XmlElement(Type=typeof(XmlTimeSpan))]
        public TimeSpan CloseTimeBegin
        {
            get
            {
                return new TimeSpan(this.CloseTimeBeginHour, this.CloseTimeBeginMinute, this.CloseTimeBeginSecond);
            }
            set
            {
                this.CloseTimeBeginHour = value.Hours;
                this.CloseTimeBeginMinute = value.Minutes;
                this.CloseTimeBeginSecond = value.Seconds;
            }
        }

        [XmlIgnore]
        public int CloseTimeEndHour { get; set; }

        [XmlIgnore]
        public int CloseTimeEndMinute { get; set; }

        [XmlIgnore]
        public int CloseTimeEndSecond { get; set; }

        /// <summary>
        /// Same split storage, for the end of the closing window.
        /// </summary>
        [XmlElement(Type=typeof(XmlTimeSpan))]
        public TimeSpan CloseTimeEnd
        {
            get
            {
                return new TimeSpan(this.CloseTimeEndHour, this.CloseTimeEndMinute, this.CloseTimeEndSecond);
            }
            set
            {
                this.CloseTimeEndHour = value.Hours;
                this.CloseTimeEndMinute = value.Minutes;
                this.CloseTimeEndSecond = value.Seconds;
            }
        }

        [DefaultValue(false)]
        public bool CloseTimer1Enabled { get; set; }

        [XmlIgnore]
        public int CloseTimer1Hour { get; set; }

        [XmlIgnore]
        public int CloseTimer1Minute { get; set; }

        [XmlIgnore]
        public int CloseTimer1Second { get; set; }

        [DefaultValue(10)]
        public int CloseTimer1Period { get; set; }

        /// <summary>
        /// Same split storage as the window times, for the first close timer.
        /// </summary>
        [XmlElement(Type=typeof(XmlTimeSpan))]
        public TimeSpan CloseTimer1Value
        {
            get
            {
                return new TimeSpan(this.CloseTimer1Hour, this.CloseTimer1Minute, this.CloseTimer1Second);
            }
            set
            {
                this.CloseTimer1Hour = value.Hours;
                this.CloseTimer1Minute = value.Minutes;
                this.CloseTimer1Second = value.Seconds;
            }
        }

        [DefaultValue(false)]
        public bool CloseTimer2Enabled { get; set; }

        [XmlIgnore]
        public int CloseTimer2Hour { get; set; }

        [XmlIgnore]
        public int CloseTimer2Minute { get; set; }

        [XmlIgnore]
        public int CloseTimer2Second { get; set; }

        [DefaultValue(10)]
        public int CloseTimer2Period { get; set; }

        /// <summary>
        /// Same split storage, for the second close timer.
        /// </summary>
        [XmlElement(Type=typeof(XmlTimeSpan))]
        public TimeSpan CloseTimer2Value
        {
            get
            {
                return new TimeSpan(this.CloseTimer2Hour, this.CloseTimer2Minute, this.CloseTimer2Second);
            }
            set
            {
                this.CloseTimer2Hour = value.Hours;
                this.CloseTimer2Minute = value.Minutes;
                this.CloseTimer2Second = value.Seconds;
            }
        }

        [DefaultValue(false)]
        public bool CloseTimer3Enabled { get; set; }

        [XmlIgnore]
        public int CloseTimer3Hour { get; set; }

        [XmlIgnore]
        public int CloseTimer3Minute { get; set; }

        [XmlIgnore]
        public int CloseTimer3Second { get; set; }

        [DefaultValue(10)]
        public int CloseTimer3Period { get; set; }

        /// <summary>
        /// Same split storage, for the third close timer.
        /// </summary>
        [XmlElement(Type=typeof(XmlTimeSpan))]
        public TimeSpan CloseTimer3Value
        {
            get
            {
                return new TimeSpan(this.CloseTimer3Hour, this.CloseTimer3Minute, this.CloseTimer3Second);
            }
            set
            {
                this.CloseTimer3Hour = value.Hours;
                this.CloseTimer3Minute = value.Minutes;
                this.CloseTimer3Second = value.Seconds;
            }
        }

        public bool OpenPositionTimeEnable { get; set; }

        public uint OpenPositionTime { get; set; }

        [Range(0, 1)]
        public int USR_CommissionType { get; set; }

        public decimal USR_ExchangeCommissionOpen { get; set; }

        public decimal USR_ExchangeCommissionClose { get; set; }

        public decimal USR_BrokerCommissionOpen { get; set; }

        public decimal USR_BrokerCommissionClose { get; set; }

        public bool USR_UseUserCommission { get; set; }

        [XmlIgnore]
        public string DGTradeMode
        {
            get
            {
                if (this.Mode == StrategyInterface.TradeMode.Real)
                {
                    return "Реальные торги";
                }
                return "Имитация";
            }
        }

        /// <summary>
        /// Custom strategies show as "* " followed by the name CustomStrategyHelper gives their
        /// config id; others show StrategyName unchanged.
        /// </summary>
        [XmlIgnore]
        public string DGStrategyName
        {
            get
            {
                if (!this.IsCustomStrategy)
                {
                    return this.StrategyName;
                }
                return ("* " + CustomStrategyHelper.GetStrategyName(this.CustomStrategyConfigId));
            }
        }

        [XmlIgnore]
        public string TesterStrategyName
        {
            // Combines the security and displayed strategy name, such as "ABC (* Name)" for a
            // custom strategy.
            get
            {
                return ((this.SecCode + " (") + this.DGStrategyName) + ")";
            }
        }

        /// <summary>
        /// The run button shows "turn off" for any status other than Disabled, matching Enabled.
        /// </summary>
        [XmlIgnore]
        public Image RunButtonImg
        {
            get
            {
                if (this.Status != SecurityStatus.Disabled)
                {
                    return Resources.button_turn_off_16;
                }
                return Resources.button_turn_on_16;
            }
        }

        [XmlIgnore]
        public string RunButtonText
        {
            get
            {
                if (this.Status != SecurityStatus.Disabled)
                {
                    return "Выключить";
                }
                return "Включить";
            }
        }

        [XmlIgnore]
        public bool EMU_AccountEnabled
        {
            // The emulator account can be edited only while the item is off and deal logging is
            // on.
            get
            {
                if ((this.Status != SecurityStatus.Disabled) || !this.EMU_LogDeals)
                {
                    return false;
                }
                return true;
            }
        }

        [XmlIgnore]
        public bool OpenOrderUseSlippage
        {
            // Slippage applies only to OpenOrderPriceType 0 and the coefficient only to type 4;
            // the close-order pair below follows the same rule.
            get
            {
                if (this.OpenOrderPriceType != 0)
                {
                    return false;
                }
                return true;
            }
        }

        [XmlIgnore]
        public bool OpenOrderUseСoefficient
        {
            get
            {
                if (this.OpenOrderPriceType != 4)
                {
                    return false;
                }
                return true;
            }
        }

        [XmlIgnore]
        public bool CloseOrderUseSlippage
        {
            get
            {
                if (this.CloseOrderPriceType != 0)
                {
                    return false;
                }
                return true;
            }
        }

        [XmlIgnore]
        public bool CloseOrderUseСoefficient
        {
            get
            {
                if (this.CloseOrderPriceType != 4)
                {
                    return false;
                }
                return true;
            }
        }

        [XmlIgnore]
        public bool UseStopIndicator
        {
            get
            {
                if (this.StopLossIndicatorID == 0)
                {
                    return false;
                }
                return true;
            }
        }

        [XmlIgnore]
        public bool NotUseStopIndicator
        {
            get
            {
                return !this.UseStopIndicator;
            }
        }

        [XmlIgnore]
        public bool UseTakeIndicator
        {
            get
            {
                if (this.TakeProfitIndicatorID == 0)
                {
                    return false;
                }
                return true;
            }
        }

        [XmlIgnore]
        public bool NotUseTakeIndicator
        {
            get
            {
                return !this.UseTakeIndicator;
            }
        }

        [XmlIgnore]
        public bool UseATRIndicator
        {
            // ID 6 is the one ChangeStopIndicator maps to the "_ATR" suffix, which is when
            // ATR_Coefficient applies.
            get
            {
                if (this.StopLossIndicatorID != 6)
                {
                    return false;
                }
                return true;
            }
        }

        [XmlIgnore]
        public bool UseATRTakeIndicator
        {
            get
            {
                if (this.TakeProfitIndicatorID != 6)
                {
                    return false;
                }
                return true;
            }
        }

        public int DOMLargeOrder { get; set; }

        public int DOMOrderOffset { get; set; }

        public int DOMTakeSpreadIndent { get; set; }

        public int DOMFrontRunIndent { get; set; }

        public AlgoOrdersConfig AlgoOrdersConfig { get; set; }

        private bool _OpenOrderUseAlgo;
        [DefaultValue(false)]
        public bool OpenOrderUseAlgo
        {
            // Algorithmic orders are unavailable in Real mode: it reads and stores false there, as
            // does CloseOrderUseAlgo.
            get
            {
                return ((this.Mode != StrategyInterface.TradeMode.Real) && this._OpenOrderUseAlgo);
            }
            set
            {
                this._OpenOrderUseAlgo = (this.Mode == StrategyInterface.TradeMode.Real) ? false : value;
            }
        }

        private bool _CloseOrderUseAlgo;
        [DefaultValue(false)]
        public bool CloseOrderUseAlgo
        {
            get
            {
                return ((this.Mode != StrategyInterface.TradeMode.Real) && this._CloseOrderUseAlgo);
            }
            set
            {
                this._CloseOrderUseAlgo = (this.Mode == StrategyInterface.TradeMode.Real) ? false : value;
            }
        }

        /// <summary>
        /// Not persisted directly; GUI_OpenOrderAlgoType stores it as an int under the element name
        /// "OpenOrderAlgoType".
        /// </summary>
        [XmlIgnore]
        public AlgoOrderType OpenOrderAlgoType { get; set; }

        [XmlIgnore]
        public AlgoOrderType CloseOrderAlgoType { get; set; }

        /// <summary>
        /// Integer view of the algorithm type for the GUI and XML; the value is cast without
        /// checking that it is defined.
        /// </summary>
        [Range(0, 1), XmlElement("OpenOrderAlgoType")]
        public int GUI_OpenOrderAlgoType
        {
            get
            {
                return (int) this.OpenOrderAlgoType;
            }
            set
            {
                this.OpenOrderAlgoType = (AlgoOrderType) value;
            }
        }

        [Range(0, 1), XmlElement("CloseOrderAlgoType")]
        public int GUI_CloseOrderAlgoType
        {
            get
            {
                return (int) this.CloseOrderAlgoType;
            }
            set
            {
                this.CloseOrderAlgoType = (AlgoOrderType) value;
            }
        }

        [XmlIgnore]
        public bool GUI_OpenOrderIcebergPanel
        {
            // The Iceberg or Ladder panel shows only when algorithmic orders are in use and the
            // matching type is selected, which never happens in Real mode.
            get
            {
                return (this.OpenOrderUseAlgo && (this.OpenOrderAlgoType == AlgoOrderType.Iceberg));
            }
        }

        [XmlIgnore]
        public bool GUI_OpenOrderLadderPanel
        {
            get
            {
                return (this.OpenOrderUseAlgo && (this.OpenOrderAlgoType == AlgoOrderType.Ladder));
            }
        }

        [XmlIgnore]
        public bool GUI_CloseOrderIcebergPanel
        {
            get
            {
                return (this.CloseOrderUseAlgo && (this.CloseOrderAlgoType == AlgoOrderType.Iceberg));
            }
        }

        [XmlIgnore]
        public bool GUI_CloseOrderLadderPanel
        {
            get
            {
                return (this.CloseOrderUseAlgo && (this.CloseOrderAlgoType == AlgoOrderType.Ladder));
            }
        }

        /// <summary>
        /// Interface view of OpenAlgoOrdersSettings. It is XmlIgnore because XmlSerializer cannot
        /// serialize interface-typed members, so the concrete property carries the
        /// "OpenAlgoOrdersConfig" element name instead.
        /// </summary>
        [XmlIgnore]
        public IAlgoOrdersConfig OpenAlgoOrdersConfig
        {
            get
            {
                return this.OpenAlgoOrdersSettings;
            }
        }

        [XmlElement("OpenAlgoOrdersConfig")]
        public AlgoOrdersConfig OpenAlgoOrdersSettings { get; set; }

        /// <summary>
        /// Interface view of CloseAlgoOrdersSettings, persisted through the concrete property under
        /// "CloseAlgoOrdersConfig".
        /// </summary>
        [XmlIgnore]
        public IAlgoOrdersConfig CloseAlgoOrdersConfig
        {
            get
            {
                return this.CloseAlgoOrdersSettings;
            }
        }

        [XmlElement("CloseAlgoOrdersConfig")]
        public AlgoOrdersConfig CloseAlgoOrdersSettings { get; set; }

        /// <summary>
        /// Created by InitializeData outside Fake mode and disposed in Dispose; null before
        /// initialization and for Fake items.
        /// </summary>
        [XmlIgnore]
        public GUIData Data { get; private set; }

        /// <summary>
        /// Created by InitializeData outside Fake mode and asked to apply settings when the item
        /// leaves Disabled; null for Fake items.
        /// </summary>
        [XmlIgnore]
        public ModulesManager ModulesManager { get; set; }

    }
}
