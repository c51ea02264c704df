/*
 * Builds the whole settings window at run time instead of from designer code. InitializeComponent
 * uses reflection to create every component-typed field declared on TradeConfigForm that is still
 * null. It names each control after its field, takes its caption from Captions and applies
 * per-type defaults, and puts non-control components into components. Items then fills the combo
 * boxes, and Place positions named controls in rows and sizes each container to fit. Because Place
 * reads a child's current size, inner panels must be placed before the panels that hold them. Tab
 * pages are filled last, then the tab control and the bottom button panel are added and the
 * handlers and timer are wired.
 */
namespace IxriLia.Dialogs
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using IxriLia.Dialogs.Controls;

    public partial class TradeConfigForm : Form
    {
        /// <summary>
        /// Instance fields of any visibility. InitializeComponent uses it to enumerate the fields
        /// it creates, and Place uses it to find a field by name, so private fields are reachable
        /// by both.
        /// </summary>
        const BindingFlags FieldFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Подписи меток, флажков и групп по именам полей: что редактирует элемент рядом (свойство из Bindings())
        /// </summary>
        static readonly Dictionary<string, string> Captions = new Dictionary<string, string>
        {
            // «Инструмент»
            ["groupBox6"] = "Инструмент", ["SecCode"] = "Код бумаги:", ["label4"] = "Код класса:",
            ["groupBox7"] = "Торговый счет", ["ClientCode"] = "Код клиента:", ["Account"] = "Счет:",
            ["groupBox13"] = "Режим торговли", ["TradeMode_Label"] = "Режим:",
            ["LimitKind_GroupBox"] = "Фондовый рынок", ["LimitKind_label"] = "Вид лимита (T+):",
            ["ImitationGroupBox"] = "Имитация", ["EMU_LogDealsCheckBox"] = "Записывать сделки в журнал", ["EMU_SaveStateCheckBox"] = "Сохранять состояние имитации",
            ["groupBox1"] = "Комиссия", ["CalculateAvPriceCB"] = "Учитывать свою комиссию в цене позиции", ["label7"] = "Биржевая:", ["label23"] = "Брокерская:",
            ["label24"] = "Слева - за открытие, справа - за закрытие позиции",
            // «Торговля»
            ["TradeOptions_gp"] = "Сигналы и сделки", ["TradesOnBarClose_CheckBox"] = "Трейды на закрытии свечи:", ["BarCloseTime_Label"] = "Секунд до закрытия свечи:",
            ["OneWayDealEnable_CheckBox"] = "Однонаправленных сделок подряд:", ["SkipFirstDeal_CheckBox"] = "Пропуск первого сигнала после старта",
            ["ReversPosition_CheckBox"] = "Реверс позиции", ["SignalInversion_CheckBox"] = "Инверсия сигналов МТС", ["CloseByOpenSignal_CheckBox"] = "Закрытие по сигналу открытия",
            ["OneTradeOnBar_CheckBox"] = "Один трейд в течение свечи", ["TradeBlockingDisable_CheckBox"] = "Сброс блокировки сделок без сигнала",
            ["ExitByHighLow_CheckBox"] = "Выход по пробою High/Low", ["ExitByHighLowSpread_label"] = "Отступ:",
            ["OpenPositionTimeEnableCheckBox"] = "Время позиции не более:", ["label37"] = "сек.",
            ["PositionOptions_gp"] = "Позиция", ["PositionType"] = "Тип позиций:", ["QuantityType"] = "Объем в:",
            ["QuantityLong"] = "Лоты/объем для лонгов:", ["QuantityShort"] = "Лоты/объем для шортов:", ["IncreasePositionBySignal_CheckBox"] = "Увеличение позиции по новому сигналу",
            ["QuantityIncreaseLong_Label"] = "Макс. объем для лонгов:", ["QuantityIncreaseShort_Label"] = "Макс. объем для шортов:",
            // «Заявки»: подписи алго-заявок - как в окне новой заявки
            ["OpenOrder_GroupBox"] = "Заявки на открытие", ["CloseOrder_GroupBox"] = "Заявки на закрытие", ["PriceType"] = "Цена заявки:", ["label10"] = "Цена заявки:",
            ["OpenPriceCoefficientLabel"] = "Коэффициент:", ["label9"] = "Коэффициент:", ["Delta"] = "Проскальзывание:", ["label27"] = "Проскальзывание:",
            ["OpenOrderWaitingEnabled_CheckBox"] = "Ожидание исполнения, сек:", ["CloseOrderWaitingEnabled_CheckBox"] = "Ожидание исполнения, сек:",
            ["OpenOrderConfirmationCB"] = "Подтверждение сигнала, сек:", ["CloseOrderConfirmationCB"] = "Подтверждение сигнала, сек:",
            ["OpenOrderCheckMaxLotsCB"] = "Проверять доступные лоты", ["CloseOrderMinProfitCB"] = "Минимальная прибыль:",
            ["OpenOrderUseAlgo_CheckBox"] = "Алго-заявка:", ["CloseOrderUseAlgo_CheckBox"] = "Алго-заявка:",
            ["OpenOrderIcebergVisLabel"] = "Видимое кол-во:", ["CloseOrderIcebergVisLabel"] = "Видимое кол-во:",
            ["OpenOrderIcebergLotsScatter_Label"] = "Разброс лотов, %:", ["CloseOrderIcebergLotsScatter_Label"] = "Разброс лотов, %:",
            ["OpenOrderIcebergPricesScatter_Label"] = "Разброс цен, %:", ["CloseOrderIcebergPricesScatter_Label"] = "Разброс цен, %:",
            ["OpenOrderIcebergDelay_Label"] = "Интервал, сек:", ["CloseOrderIcebergDelay_Label"] = "Интервал, сек:",
            ["OpenOrderLadderDirection_Label"] = "Направление:", ["CloseOrderLadderDirection_Label"] = "Направление:",
            ["OpenOrderLadderInstantlyCreateOrders_CB"] = "Сразу создавать заявки против цены", ["CloseOrderLadderInstantlyCreateOrders_CB"] = "Сразу создавать заявки против цены",
            ["OpenOrderLadderFirstLevel_Label"] = "Лоты первой заявки:", ["CloseOrderLadderFirstLevel_Label"] = "Лоты первой заявки:",
            ["OpenOrderLadderStep_Label"] = "Шаг сигнальной цены:", ["CloseOrderLadderStep_Label"] = "Шаг сигнальной цены:",
            ["OpenOrderLadderIndent_Label"] = "Отступ цены заявки:", ["CloseOrderLadderIndent_Label"] = "Отступ цены заявки:",
            // «МТС»
            ["LabelStrategy"] = "Стратегия:", ["CustomStrategyLabel"] = "Конфигурация:",
            // «Стоп-лосс»
            ["SOParams_gp"] = "Стоп-лосс и тейк-профит", ["UseStops_lb"] = "Стоп-заявки:", ["StopType_lb"] = "Единицы:", ["StopPriceBase_lb"] = "База расчета цен:",
            ["StopExpire_lb"] = "Срок действия:", ["DeltaStop_lb"] = "Стоп-лосс:", ["StopSpreadT_lb"] = "Спред стоп-лимита:", ["StepStop_Label"] = "Шаг скользящего стопа:",
            ["TrailingStopNewDelta_CheckBox"] = "Новый отступ скользящего стопа:", ["TakeStop_lb"] = "Тейк-профит:", ["TakeOffsetT_lb"] = "Отступ от min (max):",
            ["TakeSpreadT_lb"] = "Защитный спред:",
            ["StopToZero_GroupBox"] = "Перенос стоп-лосса в безубыток", ["UseZeroStop_Label"] = "Безубыток:", ["PriceStop_Label"] = "При прибыли:",
            ["DealStep_Label"] = "Стоп от цены позиции:", ["UseDeltaStop2CheckBox"] = "Новый отступ стоп-лосса:",
            ["StopIndicator_GroupBox"] = "Стоп-лосс по индикатору", ["StopIndicatorID_lb"] = "Индикатор:", ["StopIndicator_lb"] = "Идентификатор графика:",
            ["StopIndicatorIndent_lb"] = "Отступ:", ["StopATRCoefficient_lb"] = "Коэффициент ATR:",
            ["TakeIndicator_GroupBox"] = "Тейк-профит по индикатору", ["TakeIndicatorID_lb"] = "Индикатор:", ["TakeIndicator_lb"] = "Идентификатор графика:",
            ["TakeIndicatorIndent_lb"] = "Отступ:", ["TakeATRCoefficient_lb"] = "Коэффициент ATR:",
            ["StopLossAdditionalParams_GroupBox"] = "Дополнительно", ["KillStopOrdersWithoutQuantityCheckBox"] = "Снимать стоп-заявки без позиции",
            // «Риск»
            ["RiskParams_gp"] = "Контроль прибыли и убытков", ["label19"] = "Контроль:",
            ["RiskSecResult_gp"] = "По инструменту, в валюте", ["ProfitLoss"] = "Макс. убыток:", ["label5"] = "Уровень прибыли:", ["label20"] = "Откат от максимума:", ["label17"] = "Текущий результат:",
            ["RiskAccResult_gp"] = "По счету", ["label18"] = "Единицы:", ["label15"] = "Макс. убыток:", ["label8"] = "Уровень прибыли:", ["label21"] = "Откат от максимума:", ["label16"] = "Текущий результат:",
            ["RiskPosition_gp"] = "Ограничение позиции по риску", ["RiskPosStrategy_cb"] = "Риск позиции задает стратегия", ["RiskPosUser_lb"] = "Риск позиции задает пользователь",
            ["RiskPosBaseEquity_lb"] = "Базовый капитал:", ["RiskPosByMts_cb"] = "По объему позиции", ["RiskPosLimit_lb"] = "Лимит, %:", ["RiskPosTradeValue_lb"] = "Риск, %:",
            ["RiskRangeStrategy_cb"] = "Диапазон риска задает стратегия", ["RiskRangeUser_lb"] = "Диапазон риска задает пользователь", ["RiskRangeMin_lb"] = "Диапазон риска (от, до):",
            ["RiskRangeUnits_label"] = "Единицы:", ["RiskIndicator_lb"] = "Индикатор риск цены:", ["RiskIndicatorName_lb"] = "Идентификатор графика:",
            ["RiskIndicatorKoef_lb"] = "Коэффициент:", ["RiskIndicatorOffset_lb"] = "Отступ:",
            // «Время»
            ["OpenPositionTime_GroupBox"] = "Открытие позиции", ["label12"] = "Начало:", ["label25"] = "Конец:",
            ["ClosePositionTime_GroupBox"] = "Закрытие позиции", ["label35"] = "Начало:", ["label36"] = "Конец:",
            ["ClearingTime"] = "Закрытие позиции по времени", ["CloseTimer1_CheckBox"] = "Время 1:", ["CloseTimer2_CheckBox"] = "Время 2:", ["CloseTimer3_CheckBox"] = "Время 3:",
            ["label26"] = "за, сек:", ["label22"] = "за, сек:", ["label6"] = "за, сек:",
            ["groupBox10"] = "Сервер", ["label2"] = "Время сервера:"
        };

        /// <summary>
        /// Создает объявленные элементы окна, раскладывает их по вкладкам и панелям строками
        /// (элементы строки - через пробел, строки - через "|") и подключает обработчики.
        /// Вложенные панели раскладываются раньше тех, в которые они входят.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();

            // Каждое объявленное поле-компонент получает свой экземпляр и имя поля
            foreach (FieldInfo f in GetType().GetFields(FieldFlags).Where(a => typeof(Component).IsAssignableFrom(a.FieldType) && a.DeclaringType == typeof(TradeConfigForm)))
            {
                if (f.GetValue(this) != null)
                    continue;

                object item = Activator.CreateInstance(f.FieldType);
                f.SetValue(this, item);
                if (!(item is Control))
                    components.Add((Component)item);

                if (item is Control c)
                {
                    c.Name = f.Name;
                    if (Captions.TryGetValue(f.Name, out string caption))
                        c.Text = caption;
                    if (c is Label || c is CheckBox)
                        c.AutoSize = true;
                    if (c is ComboBox cb)
                        cb.DropDownStyle = ComboBoxStyle.DropDownList;
                    if (c is PictureBox)
                        c.Size = new Size(16, 16);
                    if (c is Bevel)
                        c.Width = 300;
                    if (c is NumericUpDown nud)
                    {
                        nud.Maximum = 1000000000;
                        if (new[] { "Koef", "Coefficient", "Scatter", "MinProfitVal" }.Any(a => f.Name.Contains(a)))
                            nud.DecimalPlaces = 2;
                    }
                }
            }

            SuspendLayout();

            string[] Units = { "Пункты", "Проценты" };
            string[] Indicators = { "Нет", "SAR", "MA", "Ichimoku (Tenkan)", "Ichimoku (Kijun)", "Price Channel", "ATR", "Bollinger", "Envelopes",
                                    "Цена 1", "Цена 2", "Цена 3", "Цена 4", "Границы цены" };
            string[] Ladder = { "Одновременно", "Последовательно", "По нарастающей" };
            string[] Hours = Enumerable.Range(0, 24).Select(a => a.ToString("00")).ToArray();
            string[] Minutes = Enumerable.Range(0, 60).Select(a => a.ToString("00")).ToArray();

            // Индексы пунктов совпадают со значениями свойств, к которым привязан SelectedIndex
            Items(Units, OpenOrderSlippageTypeCB, CloseOrderSlippageTypeCB, OpenOrderLadderStepUnits_CB, OpenOrderLadderIndentUnits_CB,
                CloseOrderLadderStepUnits_CB, CloseOrderLadderIndentUnits_CB, StopTypeBox, StopSpreadUnitsCBox, TakeOffsetUnitsCBox,
                TakeSpreadUnitsCBox, RiskRangeUnits_box, RiskIndicatorOffsetUnits_box);
            Items(Indicators, StopLossIndicatorIDBox, TakeProfitIndicatorIDBox, RiskIndicatorID_box);
            Items(Ladder, OpenOrderLadderDirection_CB, CloseOrderLadderDirection_CB);
            Items(new[] { "x", "+", "-" }, OpenOrderLadderLotsMultiplierType_CB, CloseOrderLadderLotsMultiplierType_CB);
            Items(new[] { "Айсберг", "Лесенка" }, OpenOrderAlgo_CB, CloseOrderAlgo_CB);
            Items(new[] { "Лучшая цена", "Открытие свечи", "Закрытие свечи", "Типичная цена", "Коэффициент", "Последняя цена" }, OpenOrderPriceTypeBox, CloseOrderPriceTypeBox);
            Items(new[] { "В валюте", "В процентах" }, CloseOrderMinProfitUnitCB, AccLossProfitTypeBox);
            Items(new[] { "В процентах", "За контракт" }, CommissionTypeCB);
            Items(new[] { "Реальная торговля", "Имитация" }, TradeMode_ComboBox);
            Items(new[] { "Открытие", "Закрытие", "Открытие и закрытие" }, TradesOnBarCloseType_ComboBox);
            Items(new[] { "Запрет открытия и закрытия", "Только Long", "Только Short", "Long и Short", "Запрет открытия", "Запрет закрытия" }, PositionTypeBox);
            Items(new[] { "Контракты", "Деньги" }, QuantityTypeList);
            Items(new[] { "Нет", "Стоп-лимит и тейк-профит", "Скользящий стоп-лимит", "Тейк-профит", "Адаптивные стоп-лимит и тейк-профит",
                          "Адаптивный скользящий стоп-лимит", "Стоп-лимит со связанной заявкой", "Скользящий стоп-лимит со связанной заявкой" }, UseStopsBox);
            Items(new[] { "Эффективная цена позиции", "Цена последней заявки" }, StopPriceBase_CB);
            Items(new[] { "До отмены", "Сегодня", "Дней" }, StopExpireBox);
            Items(new[] { "Пункты", "Проценты", "Стоп" }, TakeSizeUnits_ComboBox);
            Items(new[] { "Нет", "Да" }, UseZeroStopBox);
            Items(new[] { "Нет", "По инструменту", "По счету", "По инструменту и счету" }, LossesControlBox);
            Items(Hours, OpenTimeBegin_Hour, OpenTimeEnd_Hour, CloseTimeBegin_Hour, CloseTimeEnd_Hour, CloseTimer1_Hour, CloseTimer2_Hour, CloseTimer3_Hour);
            Items(Minutes, OpenTimeBegin_Min, OpenTimeEnd_Min, CloseTimeBegin_Min, CloseTimeEnd_Min, CloseTimer1_Min, CloseTimer2_Min, CloseTimer3_Min,
                OpenTimeBegin_Sec, OpenTimeEnd_Sec, CloseTimeBegin_Sec, CloseTimeEnd_Sec, CloseTimer1_Sec, CloseTimer2_Sec, CloseTimer3_Sec);
            StrategyComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            ClassCodeBox.DropDownStyle = ClientCodeBox.DropDownStyle = AccountBox.DropDownStyle = ComboBoxStyle.DropDown;
            SecCodeBox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            SecCodeBox.AutoCompleteSource = AutoCompleteSource.CustomSource;

            // Вкладка «Инструмент»
            Place(groupBox6, "SecCode SecCodeBox | label4 ClassCodeBox");
            Place(groupBox7, "ClientCode ClientCodeBox | Account AccountBox");
            Place(groupBox13, "TradeMode_Label TradeMode_ComboBox");
            Place(LimitKind_GroupBox, "LimitKind_label LimitKind_NumericUpDown");
            Place(ImitationGroupBox, "EMU_AccountTextBox | EMU_LogDealsCheckBox | EMU_SaveStateCheckBox");
            Place(groupBox1, "CalculateAvPriceCB | CommissionTypeCB | label7 ExchangeCommissionOpenTextBox ExchangeCommissionCloseTextBox | label23 BrokerCommissionOpenTextBox BrokerCommissionCloseTextBox | label24");
            Place(SecurityScrollPanel, "groupBox6 | groupBox7 | groupBox13 | LimitKind_GroupBox | ImitationGroupBox | groupBox1");

            // Вкладка «Торговля»
            Place(TradeOptions_gp, "TradesOnBarClose_CheckBox TradesOnBarCloseType_ComboBox | BarCloseTime_Label BarCloseTime_NumericUpDown | OneWayDealEnable_CheckBox OneWayDealLimit_UpDown " +
                "| SkipFirstDeal_CheckBox | ReversPosition_CheckBox | SignalInversion_CheckBox | CloseByOpenSignal_CheckBox | OneTradeOnBar_CheckBox | TradeBlockingDisable_CheckBox " +
                "| ExitByHighLow_CheckBox ExitByHighLowSpread_label ExitByHighLowSpread_TextBox | OpenPositionTimeEnableCheckBox OpenPositionTimeUpDown label37");
            Place(PositionOptions_gp, "PositionType PositionTypeBox | QuantityType QuantityTypeList | QuantityLong QuantityLong_TextBox MaxLongText_TextBox " +
                "| QuantityShort QuantityShort_TextBox MaxShortText_TextBox | IncreasePositionBySignal_CheckBox | QuantityIncreaseLong_Label QuantityIncreaseLong_TextBox " +
                "| QuantityIncreaseShort_Label QuantityIncreaseShort_TextBox");
            Place(TradeOptions_pn, "TradeOptions_gp | PositionOptions_gp");

            // Вкладка «Заявки»
            Place(OpenOrderCoefficient_Panel, "OpenPriceCoefficientLabel OpenOrderPriceKoefBox");
            Place(OpenOrderType_Panel, "PriceType OpenOrderPriceTypeBox | OpenOrderCoefficient_Panel");
            Place(OpenOrderIceberg_Panel, "OpenOrderIcebergVisLabel OpenOrderIcebergVisibleQuantity_NUD | OpenOrderIcebergLotsScatter_Label OpenOrderIcebergLotsScatter_NUD " +
                "| OpenOrderIcebergPricesScatter_Label OpenOrderIcebergPricesScatter_NUD | OpenOrderIcebergDelay_Label OpenOrderIcebergDelay_NUD");
            Place(OpenOrderLadder_Panel, "OpenOrderLadderDirection_Label OpenOrderLadderDirection_CB | OpenOrderLadderInstantlyCreateOrders_CB " +
                "| OpenOrderLadderFirstLevel_Label OpenOrderLadderFirstLevelQuantity_NUD OpenOrderLadderLotsMultiplierType_CB OpenOrderLadderLotsMultiplier_NUD " +
                "| OpenOrderLadderStep_Label OpenOrderLadderStepValue_NUD OpenOrderLadderStepUnits_CB | OpenOrderLadderIndent_Label OpenOrderLadderIndent_NUD OpenOrderLadderIndentUnits_CB | bevel2");
            Place(OpenOrdersOptions_Panel, "Delta OpenOrderSlippageBox OpenOrderSlippageTypeCB | OpenOrderWaitingEnabled_CheckBox OpenOrderWaitingBox " +
                "| OpenOrderConfirmationCB OpenOrderConfirmationTimeNUD | OpenOrderCheckMaxLotsCB | bevel1 | OpenOrderUseAlgo_CheckBox OpenOrderAlgo_CB | OpenOrderIceberg_Panel | OpenOrderLadder_Panel");
            Place(OpenOrder_GroupBox, "OpenOrderType_Panel | OpenOrdersOptions_Panel");
            Place(CloseOrderCoefficient_Panel, "label9 CloseOrderPriceKoefBox");
            Place(CloseOrderType_Panel, "label10 CloseOrderPriceTypeBox | CloseOrderCoefficient_Panel");
            Place(CloseOrderIceberg_Panel, "CloseOrderIcebergVisLabel CloseOrderIcebergVisibleQuantity_NUD | CloseOrderIcebergLotsScatter_Label CloseOrderIcebergLotsScatter_NUD " +
                "| CloseOrderIcebergPricesScatter_Label CloseOrderIcebergPricesScatter_NUD | CloseOrderIcebergDelay_Label CloseOrderIcebergDelay_NUD");
            Place(CloseOrderLadder_Panel, "CloseOrderLadderDirection_Label CloseOrderLadderDirection_CB | CloseOrderLadderInstantlyCreateOrders_CB " +
                "| CloseOrderLadderFirstLevel_Label CloseOrderLadderFirstLevelQuantity_NUD CloseOrderLadderLotsMultiplierType_CB CloseOrderLadderLotsMultiplier_NUD " +
                "| CloseOrderLadderStep_Label CloseOrderLadderStepValue_NUD CloseOrderLadderStepUnits_CB | CloseOrderLadderIndent_Label CloseOrderLadderIndent_NUD CloseOrderLadderIndentUnits_CB | bevel4");
            Place(CloseOrdersOptions_Panel, "label27 CloseOrderSlippageBox CloseOrderSlippageTypeCB | CloseOrderWaitingEnabled_CheckBox CloseOrderWaitingBox " +
                "| CloseOrderConfirmationCB CloseOrderConfirmationTimeNUD | CloseOrderMinProfitCB CloseOrderMinProfitValNUD CloseOrderMinProfitUnitCB | bevel3 " +
                "| CloseOrderUseAlgo_CheckBox CloseOrderAlgo_CB | CloseOrderIceberg_Panel | CloseOrderLadder_Panel");
            Place(CloseOrder_GroupBox, "CloseOrderType_Panel | CloseOrdersOptions_Panel");
            Place(OrdersOptions_Panel, "OpenOrder_GroupBox | CloseOrder_GroupBox");

            // Вкладка «МТС»: строки панели выбора задают отступы полей стратегии (AddMTCPanel), а ширина подписей
            // выбора - место подписей этих полей (идентификаторы графиков стоят под списком стратегий);
            // версии справа от списка места не остается, она - отдельной строкой
            LabelStrategy.AutoSize = CustomStrategyLabel.AutoSize = false;
            LabelStrategy.Width = CustomStrategyLabel.Width = 270;
            Place(StrategySelectPanel, "LabelStrategy StrategyComboBox StrategyHelpButton | CustomStrategyLabel CustomStrategyConfigComboBox OpenEditorButton | StrategyVersionLabel");

            // Вкладка «Стоп-лосс»
            Place(SOParams_gp, "UseStops_lb UseStopsBox | StopType_lb StopTypeBox | StopPriceBase_lb StopPriceBase_CB | StopExpire_lb StopExpireBox StopExpireDays_NUD | TradeConfigSOBevel1 " +
                "| DeltaStop_lb DeltaStop_TextBox DeltaStopLock_PictureBox | StopSpreadT_lb StopSpread_TextBox StopSpreadUnitsCBox | StepStop_Label StepStop_TextBox " +
                "| TrailingStopNewDelta_CheckBox TrailingStopDelta_TextBox | TradeConfigSOBevel2 | TakeStop_lb TakeSize_TextBox TakeSizeUnits_ComboBox TakeSizeLock_PictureBox " +
                "| TakeOffsetT_lb TakeOffsetTBox TakeOffsetUnitsCBox | TakeSpreadT_lb TakeSpreadTBox TakeSpreadUnitsCBox");
            Place(UseZeroStop_Panel, "UseZeroStop_Label UseZeroStopBox");
            Place(ZeroStopParams_Panel, "PriceStop_Label PriceStopBox | DealStep_Label DealStepBox | UseDeltaStop2CheckBox DeltaStop2TextBox");
            Place(StopToZero_GroupBox, "UseZeroStop_Panel | ZeroStopParams_Panel");
            Place(StopLossIndicator_Panel, "StopIndicatorID_lb StopLossIndicatorIDBox");
            Place(StopLossIndicatorParams_Panel, "StopIndicator_lb StopIndicatorBox | StopIndicatorIndent_lb StopIndicator_Indent_TB | StopATRCoefficient_lb ATR_CoefficientNUD");
            Place(StopIndicator_GroupBox, "StopLossIndicator_Panel | StopLossIndicatorParams_Panel");
            Place(TakeIndicator_Panel, "TakeIndicatorID_lb TakeProfitIndicatorIDBox");
            Place(TakeIndicatorParams_Panel, "TakeIndicator_lb TakeIndicatorBox | TakeIndicatorIndent_lb TakeIndicator_Indent_TB | TakeATRCoefficient_lb ATR_Take_CoefficientNUD");
            Place(TakeIndicator_GroupBox, "TakeIndicator_Panel | TakeIndicatorParams_Panel");
            Place(StopLossAdditionalParams_GroupBox, "KillStopOrdersWithoutQuantityCheckBox");
            Place(StopOptions_Panel, "SOParams_gp | StopToZero_GroupBox | StopIndicator_GroupBox | TakeIndicator_GroupBox | StopLossAdditionalParams_GroupBox");

            // Вкладка «Риск»
            Place(RiskParams_gp, "label19 LossesControlBox");
            Place(RiskSecResult_gp, "ProfitLoss SecProfitLossBox | label5 SecMaxProfitBox | label20 SecProfitOffsetTextBox | label17 SecFinancialResultsBox");
            Place(RiskAccResult_gp, "label18 AccLossProfitTypeBox | label15 AccProfitLossBox | label8 AccMaxProfitBox | label21 AccProfitOffsetTextBox | label16 AccFinancialResultsBox");
            Place(RiskPosition_gp, "RiskPosStrategy_cb | RiskPosUser_lb | RiskPosBaseEquity_lb RiskPosBaseEquity_NUD RiskPosByMts_cb | RiskPosLimit_lb RiskPosLimit_NUD RiskPosLimit_infoBox " +
                "| RiskPosTradeValue_lb RiskPosTradeValue_NUD RiskPosTradeValue_infoBox | TradeConfigRiskBevel1 | RiskRangeStrategy_cb | RiskRangeUser_lb " +
                "| RiskRangeMin_lb RiskRangeMin_box RiskRangeMax_box | RiskRangeUnits_label RiskRangeUnits_box | TradeConfigRiskBevel2 | RiskIndicator_lb RiskIndicatorID_box " +
                "| RiskIndicatorName_lb RiskIndicatorName_box | RiskIndicatorKoef_lb RiskIndicatorKoef_NUD | RiskIndicatorOffset_lb RiskIndicatorOffset_box RiskIndicatorOffsetUnits_box");
            Place(RiskOptions_pn, "RiskParams_gp | RiskSecResult_gp | RiskAccResult_gp | RiskPosition_gp");

            // Вкладка «Время»
            Place(OpenPositionTime_GroupBox, "label12 OpenTimeBegin_Hour OpenTimeBegin_Min OpenTimeBegin_Sec | label25 OpenTimeEnd_Hour OpenTimeEnd_Min OpenTimeEnd_Sec");
            Place(ClosePositionTime_GroupBox, "label35 CloseTimeBegin_Hour CloseTimeBegin_Min CloseTimeBegin_Sec | label36 CloseTimeEnd_Hour CloseTimeEnd_Min CloseTimeEnd_Sec");
            Place(ClearingTime, "CloseTimer1_CheckBox CloseTimer1_Hour CloseTimer1_Min CloseTimer1_Sec label26 CloseTimer1_Period " +
                "| CloseTimer2_CheckBox CloseTimer2_Hour CloseTimer2_Min CloseTimer2_Sec label22 CloseTimer2_Period " +
                "| CloseTimer3_CheckBox CloseTimer3_Hour CloseTimer3_Min CloseTimer3_Sec label6 CloseTimer3_Period");
            Place(groupBox10, "label2 ServerTimeTextBox");

            foreach (Panel p in new Panel[] { SecurityScrollPanel, TradeOptions_pn, OrdersOptions_Panel, MTC_Panel, StopOptions_Panel, RiskOptions_pn })
            {
                p.Dock = DockStyle.Fill;
                p.AutoScroll = true;
            }
            StrategySelectPanel.Dock = DockStyle.Top;
            TimeOptions.AutoScroll = true;

            // Вкладки: порядок добавления задает стыковку (Fill раньше Top)
            Place(SecurityTabPage, "SecurityScrollPanel");
            Place(TradeOptions, "TradeOptions_pn");
            Place(OrdersOptions, "OrdersOptions_Panel");
            Place(MtsOptions, "MTC_Panel | StrategySelectPanel");
            Place(StopOptions, "StopOptions_Panel");
            Place(RiskOptions, "RiskOptions_pn");
            Place(TimeOptions, "OpenPositionTime_GroupBox | ClosePositionTime_GroupBox | ClearingTime | groupBox10");
            SecurityTabPage.Text = "Инструмент";
            TradeOptions.Text = "Торговля";
            OrdersOptions.Text = "Заявки";
            MtsOptions.Text = "МТС";
            StopOptions.Text = "Стоп-лосс";
            RiskOptions.Text = "Риск";
            TimeOptions.Text = "Время";
            Options.TabPages.AddRange(new[] { SecurityTabPage, TradeOptions, OrdersOptions, MtsOptions, StopOptions, RiskOptions, TimeOptions });
            Options.Dock = DockStyle.Fill;

            RunWorkButton.Text = "Включить";
            RunWorkButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            ApplySettingsButton.Text = "Применить";
            RunWorkButton.Width = ApplySettingsButton.Width = 110;
            Place(Buttons_DownPanel, "RunWorkButton ApplySettingsButton");
            Buttons_DownPanel.Dock = DockStyle.Bottom;
            Place(panel2, "Buttons_DownPanel");
            panel2.Dock = DockStyle.Bottom;
            Controls.Add(Options);
            Controls.Add(panel2);

            timer1.Interval = 1000;
            timer1.Enabled = true;
            timer1.Tick += Timer_Tick;
            SecCodeBox.TextChanged += SecCodeBox_TextChanged;
            StrategyHelpButton.Click += StrategyHelpButton_Click;
            OpenEditorButton.Click += OpenEditorButton_Click;
            Options.SelectedIndexChanged += Options_SelectedIndexChanged;
            RunWorkButton.Click += RunWorkButton_Click;
            ApplySettingsButton.Click += ApplySettingsButton_Click;
            Load += TradeConfigForm_Load;
            FormClosing += TradeConfigForm_FormClosing;

            Text = "Параметры торговли";
            ClientSize = new Size(460, 600);
            ShowInTaskbar = false;
            KeyPreview = true;
            ResumeLayout(false);
        }

        /// <summary>
        /// The string arrays are passed as object[] through array covariance. The order of items
        /// fixes the index each entry gets in every listed box.
        /// </summary>
        private static void Items(object[] items, params ComboBox[] boxes)
        {
            // Entries are appended after whatever the box already holds, so calling this twice for
            // one box would duplicate entries and shift the indices the bound properties rely on.
            // With no boxes given, nothing happens.
            foreach (var box in boxes)
                box.Items.AddRange(items);
        }

        /// <summary>
        /// Раскладывает элементы по строкам и подгоняет размер панели под них
        /// </summary>
        private void Place(Control parent, string rows)
        {
            // The first row starts 18 pixels down inside a GroupBox so it clears the group
            // caption, and 3 pixels down elsewhere. width keeps the right edge of the widest row.
            int y = parent is GroupBox ? 18 : 3, width = 0;

            // Each segment between '|' characters is one row. "a b | c" gives the rows "a b " and
            // " c". A segment with no names still moves y down by the 4-pixel gap.
            foreach (string row in rows.Split('|'))
            {
                // Every row restarts at the 6-pixel left margin and measures its own height.
                int x = 6, height = 0;
                // RemoveEmptyEntries makes extra spaces, including those around '|', harmless.
                foreach (string name in row.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // Each name must match a field of this form exactly. An unknown name makes
                    // GetField return null, and the GetValue call then throws a
                    // NullReferenceException.
                    Control c = (Control)GetType().GetField(name, FieldFlags).GetValue(this);
                    // The location is relative to parent.
                    c.Location = new Point(x, y);
                    // Adding a control to a new Controls collection removes it from its previous
                    // parent. This is how a panel built by an earlier Place call is moved into its
                    // container.
                    parent.Controls.Add(c);
                    // The next control starts 6 pixels to the right of this one. A 100-pixel label
                    // at x = 6 puts the next control at x = 112.
                    x += c.Width + 6;
                    // The row is as tall as its tallest control. A nested panel's height here is
                    // the one set by its own earlier Place call, so placing a container before its
                    // children would lay it out with the children's default sizes.
                    height = Math.Max(height, c.Height);
                }
                // x already includes the 6-pixel gap after the last control, which serves as the
                // right margin. Controls 100 and 50 wide give 6 → 112 → 168, so the row is 168
                // wide.
                width = Math.Max(width, x);
                // The next row starts 4 pixels below the tallest control of this one.
                y += height + 4;
            }

            // Tab pages take their size from the tab control and are left unsized. Any other
            // parent gets the widest row and a 3-pixel bottom margin. A GroupBox with one row of
            // 21-pixel controls ends with y = 18 + 21 + 4 = 43, so its height is 46. For the
            // panels docked afterwards in InitializeComponent, docking later replaces this size.
            if (!(parent is TabPage))
                parent.Size = new Size(width, y + 3);
        }
    }
}
