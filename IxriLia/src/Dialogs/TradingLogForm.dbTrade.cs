/*
 * Holds one row of the trades table as a mutable object. The constructor fills the stored trade
 * data, and read-only properties derive display text, the total trading-system commission and the
 * number of price decimals from it. Integer twins of Operation and Emulator expose the same values
 * as numbers. The public Trade_Operation_* fields carry how a trade is split into opening and
 * closing parts. Clone returns a shallow memberwise copy, so value fields are independent while
 * reference-typed fields such as the strings are shared.
 */
using System;
using System.Linq;
using StrategyInterface;

namespace IxriLia.Dialogs
{
    public partial class TradingLogForm
    {
        /// <summary>
        /// Строка таблицы Trades
        /// </summary>
        public class dbTrade : ICloneable
        {
            public long Id { get; set; }
            public long TradeNum { get; set; }
            public long OrderNum { get; set; }
            public string Account { get; set; }
            public string ClientCode { get; set; }
            public string ClassCode { get; set; }
            public string SecCode { get; set; }
            public decimal Price { get; set; }
            public int Quantity { get; set; }
            /// <summary>
            /// Объем сделки в деньгах
            /// </summary>
            public decimal Value { get; set; }
            public DateTime DateTime { get; set; }
            /// <summary>
            /// DateTimeMS returns the same value as DateTime; it has no separate field of its own.
            /// </summary>
            public DateTime DateTimeMS => DateTime;
            public Operation Operation { get; set; }
            /// <summary>
            /// Operation_int casts both ways with no range check, so a number outside the Operation
            /// values is stored as it is.
            /// </summary>
            public int Operation_int { get => (int)Operation; set => Operation = (Operation)value; }
            /// <summary>
            /// Every operation other than Buy is shown as a sale.
            /// </summary>
            public string Operation_Format => Operation == Operation.Buy ? "Покупка" : "Продажа";
            public decimal ClearingCommission { get; set; }
            public decimal ExchangeCommission { get; set; }
            /// <summary>
            /// Комиссия за технический доступ (trading_system_commission)
            /// </summary>
            public decimal TechCenterCommission { get; set; }
            public decimal BrokerCommission { get; set; }
            /// <summary>
            /// Комиссия торговой системы: клиринг + биржа + техдоступ
            /// </summary>
            public decimal TSCommission => ClearingCommission + ExchangeCommission + TechCenterCommission;
            /// <summary>
            /// Учитывается в расчетах (use_calculation)
            /// </summary>
            public bool Use { get; set; }
            public string Use_Format => Use ? "Да" : "Нет";
            public bool Emulator { get; set; }
            /// <summary>
            /// Only 1 maps to true; 0, 2 or any other number sets false. The getter only ever
            /// returns 0 or 1.
            /// </summary>
            public int Emulator_int { get => Emulator ? 1 : 0; set => Emulator = value == 1; }
            /// <summary>
            /// Число знаков после запятой в цене
            /// </summary>
            public int Decimals => Price.ToString("0.#############################").SkipWhile(c => ((c != ',') && (c != '.'))).Skip(1).Count();
            /// <summary>
            /// New rows start as an actual trade; Position_1 must be set explicitly after
            /// construction.
            /// </summary>
            public TransactionType Type { get; set; } = TransactionType.Position;

            // разбиение сделки на открывающую и закрывающую части при расчете трейдов
            public int Trade_Operation_Quantity;
            /// <summary>
            /// The constructor does not set these fields, so they start at zero.
            /// </summary>
            public long Trade_Operation_Open_Id;
            public int Trade_Operation_Open_Quantity;
            public long Trade_Operation_Close_Id;
            public int Trade_Operation_Close_Quantity;

            /// <summary>
            /// Copies the arguments into their properties under different names: number becomes
            /// TradeNum, volume becomes Value, trcommission becomes TechCenterCommission and
            /// usingcalculation becomes Use. No argument is checked.
            /// </summary>
            public dbTrade(long number, long order_number, long order_id, string account, string clientcode, string classcode, string seccode,
                decimal price, int quantity, DateTime dateTime, Operation operation, decimal volume, decimal clearingcommission,
                decimal exchangecommission, decimal trcommission, decimal brockercommission, long id, bool usingcalculation, bool emulator)
            {
                TradeNum = number;
                OrderNum = order_number;
                Account = account;
                ClientCode = clientcode;
                ClassCode = classcode;
                SecCode = seccode;
                Price = price;
                Quantity = quantity;
                DateTime = dateTime;
                Operation = operation;
                Value = volume;
                ClearingCommission = clearingcommission;
                ExchangeCommission = exchangecommission;
                TechCenterCommission = trcommission;
                BrokerCommission = brockercommission;
                Id = id;
                Use = usingcalculation;
                Emulator = emulator;
            }

            /// <summary>
            /// MemberwiseClone also copies Type and the Trade_Operation_* fields, so a clone starts
            /// with the same split state as its source.
            /// </summary>
            public object Clone()
            {
                return MemberwiseClone();
            }
        }
    }
}
