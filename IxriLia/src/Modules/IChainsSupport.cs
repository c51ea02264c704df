using StrategyInterface;

namespace IxriLia.Modules
{
    /// <summary>
    /// Цепочки транзакций инструмента: отслеживают отправленные заявки, стоп-заявки и их снятие
    /// до получения ответа терминала (реализует TransactionChains)
    /// </summary>
    public interface IChainsSupport
    {
        void OnStart();
        void OnStop();
        void OnTimer();
        void OnTransReply(ITransactionReply trans_info);
        void OnOrder(IOrder order);
        void OnStopOrder(IStopOrder stop_order);
        void OnTrade(ITrade trade);

        bool HaveActiveChain(ChainType ChainType);
        bool HaveActiveChain(ChainType ChainType, long OrderNum);
        bool HaveActiveChain(ChainType ChainType, Operation Operation);
        bool HaveActiveChain(ChainType ChainType, TransOwner Owner);
        bool WillSoonPositionChanged();
        bool HaveActivatedStopOrders();
    }
}
