/*
 * Holds which module callback to run and the arguments to pass to it; because this is a struct,
 * its copies share the same Params array.
 */
namespace IxriLia.StrategyTester
{
    /// <summary>
    /// Элемент очереди вызовов модулей тестера
    /// </summary>
    public struct QueueItem
    {
        public CallbackName Callback { get; }
        public object[] Params { get; }
        public QueueItem(CallbackName Callback, object[] Params)
        {
            this.Callback = Callback;
            this.Params = Params;
        }
    }
}
