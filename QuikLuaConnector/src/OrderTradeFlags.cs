using System;

namespace QuikLuaConnector
{
    /// <summary>
    /// Each member is a single bit and values combine. For example, 12 means IsSell plus IsLimit.
    /// </summary>
    [Flags]
    public enum OrderTradeFlags : int
    {
        Active = 1, //‘0’: Сделка исполнена, ‘1’: Сделка не исполнена (на внебиржевом рынке);
        Canceled = 2, //’0’: Сделка не отменена, ‘1’: Сделка отменена (на внебиржевом рынке);
        /// <summary>
        /// Trade.ParseFlags reads this bit to set Operation to Sell.
        /// </summary>
        IsSell = 4, //‘0’: Покупка, ‘1’: Продажа;
        IsLimit = 8, //‘0’: По рыночной цене, ‘1’: По лимитированной цене;
        AllowDiffPrice = 16, //‘0’: Со сведением по цене, ‘1’: Без сведения по цене;
        FillOrKill = 32, //‘0’: Обычный режим, ‘1’: Без права на задержку или неполное исполнение (только для рынка
        IsMarketMakerOrSent = 64, //‘0’: Обычный режим, ‘1’: Маркет-мейкер/сделка внесена;
        IsReceived = 128,
        IsKillBalance = 256, //‘0’: Обычный режим, ‘1’: Снять остаток (только для рынка FORTS);
        Iceberg = 512
    }
}
