/*
 * Read-only view of one trade: its trade, order and transaction numbers, time, direction, price,
 * quantity, value, and account and instrument codes.
 */
using System;

namespace StrategyInterface
{
    public interface ITrade
    {
        long TradeNum { get; }
        long OrderNum { get; }
        long TransID { get; }
        DateTime DateTime { get; }
        Operation Operation { get; }
        decimal Price { get; }
        int Quantity { get; }
        decimal Value { get; }
        string Account { get; }
        string ClientCode { get; }
        string ClassCode { get; }
        string SecCode { get; }
        string FirmId { get; }
        /// <summary>
        /// Commissions come in five decimal parts: broker, clearing, exchange, tech-center and TS.
        /// </summary>
        decimal BrokerCommission { get; }
        decimal ClearingCommission { get; }
        decimal ExchangeCommission { get; }
        decimal TechCenterCommission { get; }
        decimal TSCommission { get; }
    }
}
