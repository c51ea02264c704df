/*
 * Backs the stop-order dialog, which places a new stop order or replaces an existing one by
 * killing it and sending a new one. The constructor fills defaults from the security settings, the
 * last price and the position, then overwrites them with the existing order's values. Each setter
 * with a backing field calls Changed, which tells bindings that every property changed. The
 * percent properties convert between absolute prices and percentages of Base, snapping to the
 * price step. SendOrder picks the prices that the chosen type uses and the expiry form, then calls
 * NewStopOrder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using IxriLia.Components;
using IxriLia.Connector;
using StrategyInterface;

namespace IxriLia.Dialogs.Model
{
    /// <summary>
    /// Модель окна стоп-заявки (AddStopOrderForm): новая стоп-заявка или замена выставленной.
    /// Цены задаются в абсолютных значениях или в процентах от базовой цены.
    /// </summary>
    public class StopOrderEditorModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Тип стоп-заявки в списке выбора
        /// </summary>
        public class StopTypeItem
        {
            public string Name { get; set; }
            public StopOrderType Type { get; set; }
        }

        private readonly Settings_item S;
        private readonly ISecurityInfo SI;
        private readonly IStopOrder StopOrder;
        /// <summary>
        /// Read once in the constructor, so percentages stay relative to that snapshot.
        /// </summary>
        private readonly decimal LastPrice;
        /// <summary>
        /// Zero means there is no position price, which disables it as a base.
        /// </summary>
        private readonly decimal PositionPrice;

        /// <summary>
        /// GUI_StopType is an index into this list, so the order of the entries matters.
        /// </summary>
        public List<StopTypeItem> StopTypesList { get; } = new List<StopTypeItem>
        {
            new StopTypeItem { Name = "Стоп-лимит", Type = StopOrderType.StopLimit },
            new StopTypeItem { Name = "Тейк-профит", Type = StopOrderType.TakeProfit },
            new StopTypeItem { Name = "Тейк-профит и стоп-лимит", Type = StopOrderType.TakeProfitAndStopLimit },
            new StopTypeItem { Name = "Со связанной заявкой", Type = StopOrderType.WithLinkedLimitOrder },
        };
        // Индексы совпадают со значениями StopExpire настроек инструмента
        public List<string> StopExpireList { get; } = new List<string> { "До отмены", "Сегодня", "Дней" };
        /// <summary>
        /// Index 1 selects the position price in Base.
        /// </summary>
        public List<string> PricesBaseList { get; } = new List<string> { "Последняя цена", "Цена позиции" };

        public bool OrderEditMode => StopOrder != null;

        public StopOrderEditorModel(Settings_item Security, ISecurityInfo SecurityInfo) : this(Security, SecurityInfo, null)
        {
        }

        public StopOrderEditorModel(Settings_item Security, ISecurityInfo SecurityInfo, IStopOrder Order)
        {
            S = Security;
            SI = SecurityInfo;
            StopOrder = Order;

            LastPrice = ConnectorHelper.Connector.getParam<decimal>(S.ClassCode, S.SecCode, SecurityParams.Last);
            // Without a ModulesManager, the position price stays 0.
            PositionPrice = S.ModulesManager != null ? TradeHelper.GetAveragePositionPrice(S) : 0;
            // A missing position counts as 0.
            int Position = ConnectorHelper.Connector.getPosition(S)?.Quantity ?? 0;

            // Example: a short position of 5 gives 5; a flat position gives 1.
            Quantity = Math.Max(1, Math.Abs(Position));
            // Each setter in the chain raises Changed, and all four prices start at the last
            // price.
            StopPrice = Price = TakePrice = LinkedOrderPrice = LastPrice;
            Expire = (int)S.StopExpire;
            ExpireDays = S.StopExpireDays;
            // Stored as the 0/1 index of GUI_PriceOffsetType.
            GUI_PriceOffsetType = (int)S.TakeOffsetUnits;
            TakePriceOffset = S.TakeOffset;
            GUI_SpreadType = (int)S.TakeSpreadUnits;
            TakeSpread = S.TakeSpread;

            if (Order != null)
            {
                _Direction = Order.Operation == Operation.Buy ? 1 : 2;
                // FindIndex returns -1 for a type not in the list; Math.Max turns that into 0, the
                // stop-limit entry.
                GUI_StopType = Math.Max(0, StopTypesList.FindIndex(a => a.Type == Order.StopOrderType));
                Quantity = Order.Quantity;
                Price = Order.Price;
                StopPrice = Order.StopPrice;
                TakePrice = Order.TakePrice;
                // A CoOrderPrice of 0 falls back to the take price.
                LinkedOrderPrice = Order.CoOrderPrice != 0 ? Order.CoOrderPrice : Order.TakePrice;
                TakePriceOffset = Order.Offset;
                GUI_PriceOffsetType = Order.OffsetIsPercent ? 1 : 0;
                TakeSpread = Order.Spread;
                GUI_SpreadType = Order.SpreadIsPercent ? 1 : 0;
            }
        }

        /// <summary>
        /// A GUI_StopType outside 0–3 makes the List indexer throw.
        /// </summary>
        private StopOrderType StopType => StopTypesList[GUI_StopType].Type;

        #region Направление и количество
        private int _Direction;
        /// <summary>
        /// 1 - покупка, 2 - продажа, 0 - не выбрано
        /// </summary>
        public int Direction
        {
            get { return _Direction; }
            set { _Direction = value; Changed(); }
        }

        public bool DirectionSelected => _Direction != 0;
        public Operation Operation => _Direction == 1 ? Operation.Buy : Operation.Sell;

        /// <summary>
        /// Raises no notification, unlike the prices.
        /// </summary>
        public decimal Quantity { get; set; }
        // В реальной торговле количество не меняется
        public bool QuantityCanEdit => S.Mode != TradeMode.Real;

        /// <summary>
        /// True only when the instrument is enabled, its stop-loss module is on and UseStops is
        /// nonzero.
        /// </summary>
        public bool ModuleStopLossIsActive => S.Enabled && S.EnableStopLossModule && S.UseStops != 0;

        public string GUI_Title => OrderEditMode ? $"Замена стоп-заявки №{StopOrder.OrderNum} ({SI.Name})" : $"Новая стоп-заявка ({SI.Name})";
        #endregion

        #region Тип и срок
        private int _GUI_StopType;
        public int GUI_StopType
        {
            get { return _GUI_StopType; }
            set { _GUI_StopType = value; Changed(); }
        }

        /// <summary>
        /// True for every type except TakeProfit, including WithLinkedLimitOrder.
        /// </summary>
        public bool GUI_Use_StopLimit => StopType != StopOrderType.TakeProfit;
        public bool GUI_Use_TakeProfit => StopType == StopOrderType.TakeProfit || StopType == StopOrderType.TakeProfitAndStopLimit;
        public bool GUI_Use_LinkedOrder => StopType == StopOrderType.WithLinkedLimitOrder;

        private int _Expire;
        public int Expire
        {
            get { return _Expire; }
            set { _Expire = value; Changed(); }
        }

        public decimal ExpireDays { get; set; }
        /// <summary>
        /// Index 2 is "Дней", the only choice that needs a day count.
        /// </summary>
        public bool GUI_ExpireDaysVisible => Expire == 2;
        #endregion

        #region Базовая цена
        private int _PricesBaseIndex;
        public int PricesBaseIndex
        {
            get { return _PricesBaseIndex; }
            set { _PricesBaseIndex = value; Changed(); }
        }

        /// <summary>
        /// The position price is used only when chosen and nonzero; otherwise the last price is
        /// used.
        /// </summary>
        private decimal Base => PricesBaseIndex == 1 && PositionPrice != 0 ? PositionPrice : LastPrice;
        public string PricesBase => Base.ToString("F" + SI.Scale);
        public bool GUI_PricesBase_Enabled => PositionPrice != 0;

        // Проценты, совпадающие с текущей ценой, цену не меняют: иначе поле процентов, перечитав
        // округленное значение, сдвигало бы заданную цену
        private decimal ToPercent(decimal Value) => Base != 0 ? Math.Round((Value / Base - 1) * 100, 2) : 0;

        /// <summary>
        /// Example: Base 100, StepPrice 0.25 and 1.3 % give 101.3 / 0.25 = 405.2, rounded to 405,
        /// so 101.25. ToPercent of 101.25 reads back 1.25. Decimal Math.Round sends midpoints to
        /// the even neighbour. With no positive step the result is not rounded.
        /// </summary>
        private decimal FromPercent(decimal Percent) => SI.StepPrice > 0 ? Math.Round(Base * (1 + Percent / 100) / SI.StepPrice) * SI.StepPrice : Base * (1 + Percent / 100);
        #endregion

        #region Цены
        private decimal _StopPrice;
        public decimal StopPrice
        {
            get { return _StopPrice; }
            set { _StopPrice = value; Changed(); }
        }

        public decimal StopPriceInPercent
        {
            get { return ToPercent(StopPrice); }
            // Example: Base 300 and StopPrice 301 read as 0.33 %; writing 0.33 back would give
            // 300.99, so the guard keeps 301.
            set { if (value != ToPercent(StopPrice)) StopPrice = FromPercent(value); }
        }

        private decimal _Price;
        public decimal Price
        {
            get { return _Price; }
            set { _Price = value; Changed(); }
        }

        private bool _StopUseMarketPrice;
        public bool StopUseMarketPrice
        {
            get { return _StopUseMarketPrice; }
            set { _StopUseMarketPrice = value; Changed(); }
        }

        public bool GUI_PriceEnabled => !StopUseMarketPrice;

        private decimal _TakePrice;
        public decimal TakePrice
        {
            get { return _TakePrice; }
            set { _TakePrice = value; Changed(); }
        }

        public decimal TakePriceInPercent
        {
            get { return ToPercent(TakePrice); }
            // Same guard as StopPriceInPercent.
            set { if (value != ToPercent(TakePrice)) TakePrice = FromPercent(value); }
        }

        private decimal _LinkedOrderPrice;
        public decimal LinkedOrderPrice
        {
            get { return _LinkedOrderPrice; }
            set { _LinkedOrderPrice = value; Changed(); }
        }

        public decimal LinkedOrderPricePercent
        {
            get { return ToPercent(LinkedOrderPrice); }
            // Same guard as StopPriceInPercent.
            set { if (value != ToPercent(LinkedOrderPrice)) LinkedOrderPrice = FromPercent(value); }
        }

        /// <summary>
        /// On by default and passed to both forms of NewStopOrder.
        /// </summary>
        public bool Kill_if_linked_order_partly_filled { get; set; } = true;
        #endregion

        #region Отступ и защитный спред тейк-профита
        private int _GUI_PriceOffsetType;
        /// <summary>
        /// 0 - в пунктах, 1 - в процентах
        /// </summary>
        public int GUI_PriceOffsetType
        {
            get { return _GUI_PriceOffsetType; }
            set { _GUI_PriceOffsetType = value; Changed(); }
        }

        public decimal TakePriceOffset { get; set; }
        /// <summary>
        /// Percent offsets step by 0.01; offsets in points step by the price step.
        /// </summary>
        public decimal GUI_Offset_Increment => GUI_PriceOffsetType == 1 ? 0.01M : SI.StepPrice;
        public int GUI_Offset_DecimalPlaces => GUI_PriceOffsetType == 1 ? 2 : SI.Scale;
        /// <summary>
        /// With no direction selected, Operation is Sell, so the maximum label is shown.
        /// </summary>
        public string GUI_PriceOffsetLabel => Operation == Operation.Sell ? "Отступ от максимума" : "Отступ от минимума";

        private int _GUI_SpreadType;
        public int GUI_SpreadType
        {
            get { return _GUI_SpreadType; }
            set { _GUI_SpreadType = value; Changed(); }
        }

        public decimal TakeSpread { get; set; }
        /// <summary>
        /// Same rule as the offset increment.
        /// </summary>
        public decimal GUI_Spread_Increment => GUI_SpreadType == 1 ? 0.01M : SI.StepPrice;
        public int GUI_Spread_DecimalPlaces => GUI_SpreadType == 1 ? 2 : SI.Scale;

        private bool _MarketSpread;
        /// <summary>
        /// Исполнение тейк-профита по рынку, без защитного спреда
        /// </summary>
        public bool MarketSpread
        {
            get { return _MarketSpread; }
            set { _MarketSpread = value; Changed(); }
        }

        public bool GUI_SpreadEnabled => !MarketSpread;
        #endregion

        private void Changed()
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
        }

        /// <summary>
        /// Выставляет стоп-заявку; при замене сначала снимает заменяемую
        /// </summary>
        public bool SendOrder()
        {
            // Nothing is sent and nothing is killed without a direction.
            if (!DirectionSelected)
                return false;

            decimal price = Price;
            if (StopUseMarketPrice)
            {
                // По рынку: цена исполнения на границе ценового коридора
                price = ConnectorHelper.Connector.getParam<decimal>(S.ClassCode, S.SecCode, Operation == Operation.Buy ? SecurityParams.PriceMax : SecurityParams.PriceMin);
                if (price == 0)
                    price = StopPrice;
            }
            // Only the parts the type uses are sent, as the depth of market does: a stop-limit with a take price
            // fired as a take profit, a take profit with a stop price as a stop
            decimal take = StopType == StopOrderType.WithLinkedLimitOrder ? LinkedOrderPrice : GUI_Use_TakeProfit ? TakePrice : 0;
            // Zero for TakeProfit, so no stop part is sent with it.
            decimal stop = GUI_Use_StopLimit ? StopPrice : 0;
            decimal spread = MarketSpread ? 0 : TakeSpread;

            // The kill request goes out before the new order, and its result is not checked.
            if (OrderEditMode)
                ConnectorHelper.Connector.KillStopOrder(S, StopOrder.OrderNum, TransOwner.User, "окно стоп-заявки, замена стоп-заявки");

            // For "Дней" the expiry is the server's date at midnight plus ExpireDays, for example
            // plus 3 days. Otherwise a flag is sent: Expire 1 ("Сегодня") gives true and Expire 0
            // ("До отмены") gives false.
            long TransId = Expire == 2 ?
                ConnectorHelper.Connector.NewStopOrder(S, StopType, Operation, TransOwner.User, string.Empty, price, stop, take, (int)Quantity,
                    TakePriceOffset, GUI_PriceOffsetType == 1, spread, GUI_SpreadType == 1, ConnectorHelper.Connector.ServerDateTime.Date.AddDays((double)ExpireDays), Kill_if_linked_order_partly_filled) :
                ConnectorHelper.Connector.NewStopOrder(S, StopType, Operation, TransOwner.User, string.Empty, price, stop, take, (int)Quantity,
                    TakePriceOffset, GUI_PriceOffsetType == 1, spread, GUI_SpreadType == 1, Expire == 1, Kill_if_linked_order_partly_filled);

            // A nonzero transaction id counts as success.
            return TransId != 0;
        }
    }
}
