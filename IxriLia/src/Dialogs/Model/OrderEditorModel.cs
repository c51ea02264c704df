/*
 * Backs the new-order dialog, which sends a plain order, an iceberg or a ladder, or changes an
 * algo order that has already been placed. Nearly every setter stores its value and calls
 * Recalculate. Recalculate keeps the parts whose AllowEdit is false, asks AlgoOrdersHelper for
 * parts covering the rest, and raises PropertyChanged with an empty name so bindings re-read
 * everything. Algo parameters live in an AlgoOrdersConfig. SaveConfig stores it per instrument id
 * in a static dictionary, and the next new-order dialog for that instrument reuses it. SendOrder
 * turns the current Parts, or the plain quantity and price, into one call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using IxriLia.Components;
using IxriLia.Components.AlgoOrders;
using IxriLia.Connector;
using StrategyInterface;

namespace IxriLia.Dialogs.Model
{
    /// <summary>
    /// Модель окна новой заявки (AddOrderForm): простая заявка, айсберг или лесенка, а также
    /// изменение выставленной алго-заявки. Части алго-заявки пересчитываются при каждом изменении
    /// параметров; исполненные части остаются как есть.
    /// </summary>
    public class OrderEditorModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Параметры алго-заявок окна, запомненные по инструменту (до закрытия программы)
        /// </summary>
        private static readonly Dictionary<int, AlgoOrdersConfig> Configs = new Dictionary<int, AlgoOrdersConfig>();

        private readonly Settings_item S;
        private readonly ISecurityInfo SI;
        /// <summary>
        /// Taken by reference from the static dictionary when one was remembered, so edits here
        /// change the remembered settings even before SaveConfig runs.
        /// </summary>
        private readonly AlgoOrdersConfig Config;
        /// <summary>
        /// Refreshed only when Direction is set or SetMaxQuantity runs.
        /// </summary>
        private int MaxLot;

        /// <summary>
        /// A BindingList, so a bound grid follows each Clear and Add made by SetParts and
        /// RemovePart.
        /// </summary>
        public BindingList<AlgoOrderPart> Parts { get; } = new BindingList<AlgoOrderPart>();
        public bool AlgoOrderEditMode { get; }
        public long AlgoOrderNumber { get; }

        public OrderEditorModel(Settings_item Security, ISecurityInfo SecurityInfo) : this(Security, SecurityInfo, null)
        {
        }

        public OrderEditorModel(Settings_item Security, ISecurityInfo SecurityInfo, IAlgoOrder AlgoOrder)
        {
            S = Security;
            SI = SecurityInfo;

            // Изменение алго-заявки не трогает запомненные параметры окна
            if (AlgoOrder != null || !Configs.TryGetValue(S.id, out Config))
                Config = new AlgoOrdersConfig();
            // Set on both fresh and remembered configs, so a remembered config always carries this
            // dialog's security info.
            Config.SInfo = SI;

            // Written to the backing field, so no Recalculate runs while the object is still being
            // built.
            _Price = ConnectorHelper.Connector.getParam<decimal>(S.ClassCode, S.SecCode, SecurityParams.Last);

            if (AlgoOrder != null)
            {
                AlgoOrderEditMode = true;
                AlgoOrderNumber = AlgoOrder.OrderNum;
                // The backing field is used so that MaxLot is not computed and no parts are
                // rebuilt before the order's own parts are loaded.
                _Direction = AlgoOrder.Operation == Operation.Buy ? 1 : 2;
                // Prefers the helper's current copy of the order and falls back to the passed
                // object; OnAlgoOrderChanged sets the iceberg or ladder flag and loads parts,
                // quantity and price.
                OnAlgoOrderChanged(AlgoOrdersHelper.GetAlgoOrder(AlgoOrder.OrderNum) ?? AlgoOrder);
                // Видимое кол-во айсберга - его наибольшая часть (разброс лотов части только уменьшает)
                if (Iceberg) Config.IcebergVisibleQuantity = Parts.Max(p => p.Quantity);
            }
        }

        #region Направление, цена, количество
        private int _Direction;
        /// <summary>
        /// 1 - покупка, 2 - продажа, 0 - не выбрано
        /// </summary>
        public int Direction
        {
            get { return _Direction; }
            set
            {
                // Must be stored before CalculateMaxLot, which reads DirectionSelected and
                // Operation through OrderPrice.
                _Direction = value;
                MaxLot = CalculateMaxLot();
                Recalculate();
            }
        }

        public bool DirectionSelected => _Direction != 0;
        /// <summary>
        /// Any value other than 1, including 0, yields Sell, so callers check DirectionSelected
        /// first.
        /// </summary>
        public Operation Operation => _Direction == 1 ? Operation.Buy : Operation.Sell;

        private decimal _Price;
        public decimal Price
        {
            get { return _Price; }
            set { _Price = value; Recalculate(); }
        }

        private bool _UseMarketPrice;
        public bool UseMarketPrice
        {
            get { return _UseMarketPrice; }
            set { _UseMarketPrice = value; Recalculate(); }
        }

        /// <summary>
        /// Starts at one lot.
        /// </summary>
        private decimal _Quantity = 1;
        public decimal Quantity
        {
            get { return _Quantity; }
            set { _Quantity = value; Recalculate(); }
        }

        /// <summary>
        /// Объем в деньгах, из которого считается количество лотов
        /// </summary>
        public string Volume { get; set; } = string.Empty;

        public string GUI_MaxLot => $"Max: {MaxLot}";
        // В реальной торговле количество не меняется
        public bool GUI_MaxEnabled => DirectionSelected && S.Mode != TradeMode.Real;
        public bool GUI_PriceEnabled => !UseMarketPrice;
        public bool GUI_GridOrdersEnabled => Iceberg || Ladder;
        /// <summary>
        /// A plain price must be positive unless the market price is used.
        /// </summary>
        public bool AddButtonEnabled => DirectionSelected && Quantity > 0 && (UseMarketPrice || Price > 0);

        /// <summary>
        /// Цена заявки: заданная или рыночная
        /// </summary>
        private decimal OrderPrice => UseMarketPrice && DirectionSelected ? TradeHelper.CalculateMarketPrice(S, Operation) : Price;

        /// <summary>
        /// Example: Volume 10000, OrderPrice 250, LotSize 10 gives LotPrice 2500 and Quantity 4;
        /// Volume 1000 gives Floor(0.4) = 0, raised to 1. With no price, LotPrice is 0 and Quantity
        /// is left unchanged. Setting Quantity triggers Recalculate.
        /// </summary>
        public void CalculateQuantityFromVolume(decimal Volume)
        {
            decimal LotPrice = OrderPrice * SI.LotSize;
            if (LotPrice > 0)
                Quantity = Math.Max(1, Math.Floor(Volume / LotPrice));
        }

        /// <summary>
        /// A MaxLot of 0 (no direction, or CalcBuySell returned null) leaves Quantity as it was.
        /// </summary>
        public void SetMaxQuantity()
        {
            MaxLot = CalculateMaxLot();
            if (MaxLot > 0)
                Quantity = MaxLot;
        }

        private int CalculateMaxLot()
        {
            if (!DirectionSelected)
                return 0;
            IMaxBuySell max = ConnectorHelper.Connector.CalcBuySell(S, OrderPrice, Operation, UseMarketPrice);
            return max != null ? max.Quantity : 0;
        }
        #endregion

        #region Айсберг
        private bool _Iceberg;
        public bool Iceberg
        {
            get { return _Iceberg; }
            set
            {
                _Iceberg = value;
                // Writes _Ladder directly so only one Recalculate runs; clearing Iceberg leaves
                // Ladder untouched.
                if (value) _Ladder = false;
                Recalculate();
            }
        }

        public bool GUI_IcebergEnabled => Iceberg && DirectionSelected;

        public decimal IcebergVisibleQuantity
        {
            get { return Config.IcebergVisibleQuantity; }
            // The cast truncates, so 2.7 becomes 2.
            set { Config.IcebergVisibleQuantity = (int)value; Recalculate(); }
        }

        public decimal IcebergLotsScatter
        {
            get { return Config.IcebergLotsScatter; }
            set { Config.IcebergLotsScatter = value; Recalculate(); }
        }

        public decimal IcebergPricesScatter
        {
            get { return Config.IcebergPricesScatter; }
            set { Config.IcebergPricesScatter = value; Recalculate(); }
        }

        public decimal IcebergDelay
        {
            get { return Config.IcebergDelay; }
            // No Recalculate: the delay does not enter part calculation and is only passed on when
            // sending.
            set { Config.IcebergDelay = (int)value; }
        }

        /// <summary>
        /// The average of the current parts is formatted with SI.Scale decimals, for example "F2".
        /// </summary>
        public string IcebergAveragePrice => AlgoOrdersHelper.CalculateAveragePrice(SI.StepPrice, Parts.ToArray()).ToString("F" + SI.Scale);
        #endregion

        #region Лесенка
        private bool _Ladder;
        public bool Ladder
        {
            get { return _Ladder; }
            set
            {
                _Ladder = value;
                // Mirrors Iceberg: the two modes exclude each other without a second Recalculate.
                if (value) _Iceberg = false;
                Recalculate();
            }
        }

        public bool GUI_LadderEnabled => Ladder && DirectionSelected;

        public int LadderDirection
        {
            get { return Config.GUI_LadderDirection; }
            set { Config.GUI_LadderDirection = value; Recalculate(); }
        }

        public bool LadderInstantlyCreateOrders
        {
            get { return Config.LadderInstantlyCreateOrders; }
            // Used only at send time, so parts are not rebuilt.
            set { Config.LadderInstantlyCreateOrders = value; }
        }

        public bool LadderInstantlyCreateOrdersEnabled => Config.GUI_LadderInstantlyCreateOrdersEnabled;

        public decimal LadderFirstLevelQuantity
        {
            get { return Config.LadderFirstLevelQuantity; }
            // Truncated to whole lots like IcebergVisibleQuantity.
            set { Config.LadderFirstLevelQuantity = (int)value; Recalculate(); }
        }

        public int LadderLotsMultiplierType
        {
            get { return Config.GUI_LadderLotsMultiplierType; }
            set { Config.GUI_LadderLotsMultiplierType = value; Recalculate(); }
        }

        public decimal LadderLotsMultiplierValue
        {
            get { return Config.LadderLotsMultiplier; }
            set { Config.LadderLotsMultiplier = value; Recalculate(); }
        }

        /// <summary>
        /// Read-only values for the numeric controls' step and decimal places.
        /// </summary>
        public decimal LadderLotsMultiplierIncrement => Config.LadderLotsMultiplierIncrement;
        public int LadderLotsMultiplierPlaces => Config.LadderLotsMultiplierPlaces;

        public decimal LadderStepValue
        {
            get { return Config.LadderStepValue; }
            set { Config.LadderStepValue = value; Recalculate(); }
        }

        public int LadderStepUnits
        {
            get { return Config.GUI_LadderStepUnits; }
            set { Config.GUI_LadderStepUnits = value; Recalculate(); }
        }

        public decimal LadderStepIncrement => Config.LadderStepIncrement;
        public int LadderStepPlaces => Config.LadderStepPlaces;
        public decimal LadderStepMaximum => Config.LadderStepMaximum;

        public decimal LadderOrdersIndentValue
        {
            get { return Config.LadderOrdersIndentValue; }
            set { Config.LadderOrdersIndentValue = value; Recalculate(); }
        }

        public int LadderOrdersIndentUnits
        {
            get { return Config.GUI_LadderOrdersIndentUnits; }
            set { Config.GUI_LadderOrdersIndentUnits = value; Recalculate(); }
        }

        public decimal LadderOrdersIndentIncrement => Config.LadderOrdersIndentIncrement;
        public int LadderOrdersIndentPlaces => Config.LadderOrdersIndentPlaces;
        public decimal LadderOrdersIndentMinimun => Config.LadderOrdersIndentMinimun;
        public decimal LadderOrdersIndentMaximum => Config.LadderOrdersIndentMaximum;
        #endregion

        #region Части алго-заявки
        /// <summary>
        /// Пересчитывает неисполненные части алго-заявки
        /// </summary>
        private void Recalculate()
        {
            if (DirectionSelected && (Iceberg || Ladder))
            {
                // Parts with AllowEdit false are kept in place and only the rest is rebuilt.
                List<AlgoOrderPart> Sent = Parts.Where(p => !p.AllowEdit).ToList();
                // Example: Quantity 100 with kept parts of 30 and 30 passes Done = 60 along with
                // the full 100.
                int Done = Sent.Sum(p => p.Quantity);
                decimal OPrice = OrderPrice;

                IAlgoOrderPart[] New = Iceberg ?
                    AlgoOrdersHelper.CalculateIcebergParts(S, Operation, OPrice, (int)Quantity, Config.IcebergVisibleQuantity,
                        Config.IcebergLotsScatter, Config.IcebergPricesScatter, Done) :
                    AlgoOrdersHelper.CalculateLadderParts(SI.StepPrice, Operation, OPrice, (int)Quantity, Config.LadderFirstLevelQuantity,
                        Config.LadderLotsMultiplier, Config.LadderLotsMultiplierType, Config.LadderStepValue, Config.LadderStepUnits,
                        Config.LadderOrdersIndentValue, Config.LadderOrdersIndentUnits, Config.LadderDirection, Done, Sent.LastOrDefault()?.Quantity ?? 0);

                // Numbers continue after the kept parts: with 2 kept, the new parts get 3, 4 and
                // so on.
                SetParts(Sent.Concat(New.Select((p, i) => new AlgoOrderPart(Sent.Count + i + 1, p))));
            }
            else if (!AlgoOrderEditMode)
            {
                // In edit mode the loaded parts stay even without a direction or an algo mode.
                Parts.Clear();
            }

            // An empty property name tells bindings that every property may have changed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
        }

        private void SetParts(IEnumerable<AlgoOrderPart> NewParts)
        {
            Parts.Clear();
            // The sequence is materialised before Clear, so a lazy source that reads Parts still
            // sees the old items.
            foreach (var p in NewParts.ToArray())
                Parts.Add(p);
        }

        public void RemovePart(int Index)
        {
            // No Recalculate, so the part stays removed until the next parameter change rebuilds
            // the editable parts. An invalid index throws ArgumentOutOfRangeException.
            Parts.RemoveAt(Index);
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IcebergAveragePrice)));
        }

        /// <summary>
        /// Обновляет части изменяемой алго-заявки
        /// </summary>
        public void OnAlgoOrderChanged(IAlgoOrder Order)
        {
            // Backing fields are set directly so Recalculate does not replace the order's parts
            // with ones computed from Config.
            if (Order is IcebergOrder iceberg)
            {
                _Iceberg = true;
                Config.IcebergDelay = iceberg.IcebergDelay;
                SetParts(iceberg.GetParts());
            }
            else if (Order is LadderOrder ladder)
            {
                _Ladder = true;
                Config.LadderDirection = ladder.Direction;
                Config.LadderInstantlyCreateOrders = ladder.InstantlyCreateOrders;
                SetParts(ladder.GetParts());
            }

            // Quantity becomes the sum of all parts and Price that of the first part; with no
            // parts both keep their values.
            if (Parts.Count > 0)
            {
                _Quantity = Parts.Sum(p => p.Quantity);
                _Price = Parts.First().Price;
            }
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
        }
        #endregion

        /// <summary>
        /// Запоминает параметры алго-заявок окна для инструмента
        /// </summary>
        public void SaveConfig()
        {
            // In edit mode Config is a fresh instance, so the remembered settings are not
            // replaced.
            if (!AlgoOrderEditMode)
                Configs[S.id] = Config;
        }

        /// <summary>
        /// Отправляет заявку, айсберг или лесенку, или меняет изменяемую алго-заявку
        /// </summary>
        public void SendOrder()
        {
            // A snapshot, so later changes to Parts do not affect what is sent.
            AlgoOrderPart[] parts = Parts.ToArray();

            if (AlgoOrderEditMode)
            {
                // Edit mode changes the order under AlgoOrderNumber; only an iceberg also takes
                // the delay.
                if (Iceberg)
                    AlgoOrdersHelper.ChangeIcebergOrder(AlgoOrderNumber, parts, Config.IcebergDelay);
                else
                    AlgoOrdersHelper.ChangeLadderOrder(AlgoOrderNumber, parts);
            }
            else if (Iceberg)
                AlgoOrdersHelper.SendIcebergOrder(S, TransOwner.User, Operation, parts, Config.IcebergDelay);
            else if (Ladder)
                AlgoOrdersHelper.SendLadderOrder(S, TransOwner.User, Operation, parts, Config.LadderDirection, Config.LadderInstantlyCreateOrders);
            else
                ConnectorHelper.Connector.SendOrder(S, Operation, OrderPrice, (int)Quantity, TransOwner.User, string.Empty);
        }
    }
}
